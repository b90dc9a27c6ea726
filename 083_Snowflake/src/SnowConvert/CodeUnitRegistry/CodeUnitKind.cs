using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.CodeUnitRegistry
{
    [GeneratedCode("NJsonSchema", "11.5.2.0 (Newtonsoft.Json v13.0.0.0)")]
    public enum CodeUnitKind
    {
        [System.Runtime.Serialization.EnumMember(Value = @"databaseObject")]
        DatabaseObject = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"script")]
        Script = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"etl")]
        Etl = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"parameterizedReference")]
        ParameterizedReference = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"custom")]
        Custom = 4,
    }
}
