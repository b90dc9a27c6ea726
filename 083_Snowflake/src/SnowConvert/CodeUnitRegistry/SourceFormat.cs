using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.CodeUnitRegistry
{
    [GeneratedCode("NJsonSchema", "11.5.2.0 (Newtonsoft.Json v13.0.0.0)")]
    public enum SourceFormat
    {
        [System.Runtime.Serialization.EnumMember(Value = @"bteq")]
        Bteq = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"dtsx")]
        Dtsx = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"fload")]
        Fload = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"hql")]
        Hql = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"mload")]
        Mload = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"plsql")]
        Plsql = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"sql")]
        Sql = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"sqlPlus")]
        SqlPlus = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"tpump")]
        Tpump = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"tpt")]
        Tpt = 9,

        [System.Runtime.Serialization.EnumMember(Value = @"tSql")]
        TSql = 10,

        [System.Runtime.Serialization.EnumMember(Value = @"xml")]
        Xml = 11,
        // Members below are used by the callers and missing from this enum; a spelling variant of a member is an alias of it.
        FLOAD = Fload,
        MLOAD = Mload,
        [System.Runtime.Serialization.EnumMember(Value = @"tpumpscript")]
        TPUMPSCRIPT = 12,
    }
}
