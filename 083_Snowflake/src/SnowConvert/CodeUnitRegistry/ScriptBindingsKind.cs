using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Text.Json;
using System.Text.Json.Serialization;
using System;

namespace Snowflake.SnowConvert.CodeUnitRegistry
{
    [GeneratedCode("NJsonSchema", "11.5.2.0 (Newtonsoft.Json v13.0.0.0)")]
    public enum ScriptBindingsKind
    {
        [System.Runtime.Serialization.EnumMember(Value = @"string")]
        String = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"file")]
        File = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"database")]
        Database = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"schema")]
        Schema = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"table")]
        Table = 4,
        // Members below are used by the callers and missing from this enum; a spelling variant of a member is an alias of it.
        [System.Runtime.Serialization.EnumMember(Value = @"boolean")]
        Boolean = 5,
        [System.Runtime.Serialization.EnumMember(Value = @"object")]
        Object = 6,
    }
}
