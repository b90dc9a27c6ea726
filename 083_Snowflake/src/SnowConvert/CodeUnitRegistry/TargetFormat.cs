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
        // Members below are used by the callers and missing from this enum; a spelling variant of a member is an alias of it.
        DBT = Dbt,
        [System.Runtime.Serialization.EnumMember(Value = @"code")]
        Code = 7,
        [System.Runtime.Serialization.EnumMember(Value = @"custom")]
        Custom = 8,
        [System.Runtime.Serialization.EnumMember(Value = @"dataflow")]
        Dataflow = 9,
        [System.Runtime.Serialization.EnumMember(Value = @"dbtProject")]
        DbtProject = 10,
        [System.Runtime.Serialization.EnumMember(Value = @"executionNode")]
        ExecutionNode = 11,
        [System.Runtime.Serialization.EnumMember(Value = @"oracle")]
        Oracle = 12,
        [System.Runtime.Serialization.EnumMember(Value = @"packageNoState")]
        PackageNoState = 13,
        [System.Runtime.Serialization.EnumMember(Value = @"postgres")]
        Postgres = 14,
        [System.Runtime.Serialization.EnumMember(Value = @"procedure")]
        Procedure = 15,
        [System.Runtime.Serialization.EnumMember(Value = @"snowflake")]
        Snowflake = 16,
        [System.Runtime.Serialization.EnumMember(Value = @"snowflakeSQLTask")]
        SnowflakeSQLTask = 17,
        [System.Runtime.Serialization.EnumMember(Value = @"snowscript")]
        Snowscript = 18,
        [System.Runtime.Serialization.EnumMember(Value = @"sql")]
        Sql = 19,
        [System.Runtime.Serialization.EnumMember(Value = @"sqlCode")]
        SqlCode = 20,
        [System.Runtime.Serialization.EnumMember(Value = @"sqlServer")]
        SqlServer = 21,
        [System.Runtime.Serialization.EnumMember(Value = @"task")]
        Task = 22,
        [System.Runtime.Serialization.EnumMember(Value = @"transactSSIS")]
        TransactSSIS = 23,
        [System.Runtime.Serialization.EnumMember(Value = @"versionFiles")]
        VersionFiles = 24,
        [System.Runtime.Serialization.EnumMember(Value = @"file")]
        file = 25,
    }
}
