using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.CodeUnitRegistry
{
    [GeneratedCode("NJsonSchema", "11.5.2.0 (Newtonsoft.Json v13.0.0.0)")]
    public enum IssueSeverity
    {
        [System.Runtime.Serialization.EnumMember(Value = @"low")]
        Low = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"medium")]
        Medium = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"high")]
        High = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"critical")]
        Critical = 3,
        // Members below are used by the callers and missing from this enum; a spelling variant of a member is an alias of it.
        [System.Runtime.Serialization.EnumMember(Value = @"info")]
        Info = 4,
    }
}
