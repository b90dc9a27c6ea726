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
        // Members below are used by the callers and missing from this enum; a spelling variant of a member is an alias of it.
        [System.Runtime.Serialization.EnumMember(Value = @"other")]
        Other = 5,
        OTHER = Other,
        ETL = Etl,
        [System.Runtime.Serialization.EnumMember(Value = @"artifact")]
        Artifact = 6,
        [System.Runtime.Serialization.EnumMember(Value = @"code")]
        Code = 7,
        [System.Runtime.Serialization.EnumMember(Value = @"database")]
        Database = 8,
        [System.Runtime.Serialization.EnumMember(Value = @"ddl")]
        Ddl = 10,
        [System.Runtime.Serialization.EnumMember(Value = @"declaration")]
        Declaration = 11,
        [System.Runtime.Serialization.EnumMember(Value = @"etlMigrationHelper")]
        ETLMigrationHelper = 13,
        [System.Runtime.Serialization.EnumMember(Value = @"elt")]
        Elt = 14,
        [System.Runtime.Serialization.EnumMember(Value = @"etlCodeUnit")]
        EtlCodeUnit = 15,
        [System.Runtime.Serialization.EnumMember(Value = @"etlWorkflow")]
        EtlWorkflow = 16,
        [System.Runtime.Serialization.EnumMember(Value = @"executable")]
        Executable = 17,
        [System.Runtime.Serialization.EnumMember(Value = @"file")]
        File = 18,
        [System.Runtime.Serialization.EnumMember(Value = @"folder")]
        Folder = 19,
        [System.Runtime.Serialization.EnumMember(Value = @"fullProcedure")]
        FullProcedure = 20,
        [System.Runtime.Serialization.EnumMember(Value = @"function")]
        Function = 21,
        [System.Runtime.Serialization.EnumMember(Value = @"object")]
        Object = 22,
        [System.Runtime.Serialization.EnumMember(Value = @"orchestration")]
        Orchestration = 24,
        [System.Runtime.Serialization.EnumMember(Value = @"package")]
        Package = 25,
        [System.Runtime.Serialization.EnumMember(Value = @"powerShellScript")]
        PowerShellScript = 26,
        [System.Runtime.Serialization.EnumMember(Value = @"procedure")]
        Procedure = 27,
        [System.Runtime.Serialization.EnumMember(Value = @"process")]
        Process = 28,
        [System.Runtime.Serialization.EnumMember(Value = @"routineEtlUnit")]
        RoutineEtlUnit = 29,
        [System.Runtime.Serialization.EnumMember(Value = @"sqlFile")]
        SqlFile = 30,
        [System.Runtime.Serialization.EnumMember(Value = @"sqlObject")]
        SqlObject = 31,
        [System.Runtime.Serialization.EnumMember(Value = @"ssis")]
        Ssis = 32,
        [System.Runtime.Serialization.EnumMember(Value = @"ssisTable")]
        SsisTable = 33,
        [System.Runtime.Serialization.EnumMember(Value = @"statement")]
        Statement = 34,
        [System.Runtime.Serialization.EnumMember(Value = @"syntax")]
        Syntax = 35,
        [System.Runtime.Serialization.EnumMember(Value = @"top")]
        Top = 36,
        [System.Runtime.Serialization.EnumMember(Value = @"workflow")]
        Workflow = 37,
        [System.Runtime.Serialization.EnumMember(Value = @"bi")]
        Bi = 38,
        [System.Runtime.Serialization.EnumMember(Value = @"unsupported")]
        Unsupported = 39,
        [System.Runtime.Serialization.EnumMember(Value = @"packagedEtlUnit")]
        PackagedEtlUnit = 40,
    }
}
