using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.CodeUnitRegistry
{
    [GeneratedCode("NJsonSchema", "11.5.2.0 (Newtonsoft.Json v13.0.0.0)")]
    public enum TargetFormat
    {
        [System.Runtime.Serialization.EnumMember(Value = @"dbt")]
        Dbt = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"java")]
        Java = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"javascriptInSnowflakeSQL")]
        JavascriptInSnowflakeSQL = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"python")]
        Python = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"scala")]
        Scala = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"snowflakeSQL")]
        SnowflakeSQL = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"snowflakeScripting")]
        SnowflakeScripting = 6,
    }
}
