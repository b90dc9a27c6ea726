using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.CodeUnitRegistry
{
    [GeneratedCode("NJsonSchema", "11.5.2.0 (Newtonsoft.Json v13.0.0.0)")]
    public enum ScriptIoFormat
    {
        [System.Runtime.Serialization.EnumMember(Value = @"text")]
        Text = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"binary")]
        Binary = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"delimited")]
        Delimited = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"structured")]
        Structured = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"opaque")]
        Opaque = 4,
        // Members below are used by the callers and missing from this enum; a spelling variant of a member is an alias of it.
        [System.Runtime.Serialization.EnumMember(Value = @"fastLoad")]
        FastLoad = 5,
        [System.Runtime.Serialization.EnumMember(Value = @"output")]
        Output = 6,
    }
}
