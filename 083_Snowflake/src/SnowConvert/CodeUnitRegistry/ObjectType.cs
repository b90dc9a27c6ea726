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
    public enum ObjectType
    {
        [System.Runtime.Serialization.EnumMember(Value = @"database")]
        Database = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"schema")]
        Schema = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"table")]
        Table = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"externalTable")]
        ExternalTable = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"view")]
        View = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"materializedView")]
        MaterializedView = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"dynamicView")]
        DynamicView = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"function")]
        Function = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"procedure")]
        Procedure = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"macro")]
        Macro = 9,

        [System.Runtime.Serialization.EnumMember(Value = @"stage")]
        Stage = 10,

        [System.Runtime.Serialization.EnumMember(Value = @"udfHelper")]
        UdfHelper = 11,

        [System.Runtime.Serialization.EnumMember(Value = @"sequence")]
        Sequence = 12,

        [System.Runtime.Serialization.EnumMember(Value = @"tableType")]
        TableType = 13,

        [System.Runtime.Serialization.EnumMember(Value = @"temporalTable")]
        TemporalTable = 14,

        [System.Runtime.Serialization.EnumMember(Value = @"trigger")]
        Trigger = 15,

        [System.Runtime.Serialization.EnumMember(Value = @"index")]
        Index = 16,

        [System.Runtime.Serialization.EnumMember(Value = @"joinIndex")]
        JoinIndex = 17,

        [System.Runtime.Serialization.EnumMember(Value = @"synonym")]
        Synonym = 18,

        [System.Runtime.Serialization.EnumMember(Value = @"type")]
        Type = 19,

        [System.Runtime.Serialization.EnumMember(Value = @"typeBody")]
        TypeBody = 20,

        [System.Runtime.Serialization.EnumMember(Value = @"package")]
        Package = 21,

        [System.Runtime.Serialization.EnumMember(Value = @"packageBody")]
        PackageBody = 22,

        [System.Runtime.Serialization.EnumMember(Value = @"dbLink")]
        DbLink = 23,

        [System.Runtime.Serialization.EnumMember(Value = @"job")]
        Job = 24,

        [System.Runtime.Serialization.EnumMember(Value = @"constraint")]
        Constraint = 25,

        [System.Runtime.Serialization.EnumMember(Value = @"role")]
        Role = 26,

        [System.Runtime.Serialization.EnumMember(Value = @"grant")]
        Grant = 27,

        [System.Runtime.Serialization.EnumMember(Value = @"pipe")]
        Pipe = 28,

        [System.Runtime.Serialization.EnumMember(Value = @"stream")]
        Stream = 29,

        [System.Runtime.Serialization.EnumMember(Value = @"task")]
        Task = 30,

        [System.Runtime.Serialization.EnumMember(Value = @"workflow")]
        Workflow = 31,

        [System.Runtime.Serialization.EnumMember(Value = @"mapping")]
        Mapping = 32,

        [System.Runtime.Serialization.EnumMember(Value = @"sequenceJob")]
        SequenceJob = 33,

        [System.Runtime.Serialization.EnumMember(Value = @"parallelJob")]
        ParallelJob = 34,

        [System.Runtime.Serialization.EnumMember(Value = @"sharedContainer")]
        SharedContainer = 35,

        [System.Runtime.Serialization.EnumMember(Value = @"fileFormat")]
        FileFormat = 36,

        [System.Runtime.Serialization.EnumMember(Value = @"policy")]
        Policy = 37,

        [System.Runtime.Serialization.EnumMember(Value = @"tag")]
        Tag = 38,

        [System.Runtime.Serialization.EnumMember(Value = @"alert")]
        Alert = 39,

        [System.Runtime.Serialization.EnumMember(Value = @"integration")]
        Integration = 40,

        [System.Runtime.Serialization.EnumMember(Value = @"query")]
        Query = 41,

        [System.Runtime.Serialization.EnumMember(Value = @"other")]
        Other = 42,
        // Members below are used by the callers and missing from this enum; a spelling variant of a member is an alias of it.
        FUNCTION = Function,
        MACRO = Macro,
        PROCEDURE = Procedure,
        TABLE = Table,
        [System.Runtime.Serialization.EnumMember(Value = @"brinIndex")]
        BrinIndex = 43,
        [System.Runtime.Serialization.EnumMember(Value = @"btreeIndex")]
        BtreeIndex = 44,
        [System.Runtime.Serialization.EnumMember(Value = @"collection")]
        Collection = 45,
        [System.Runtime.Serialization.EnumMember(Value = @"createFunction")]
        CreateFunction = 46,
        [System.Runtime.Serialization.EnumMember(Value = @"dbtModel")]
        DbtModel = 47,
        [System.Runtime.Serialization.EnumMember(Value = @"dbtProject")]
        DbtProject = 48,
        [System.Runtime.Serialization.EnumMember(Value = @"domain")]
        Domain = 49,
        [System.Runtime.Serialization.EnumMember(Value = @"dynamicTable")]
        DynamicTable = 50,
        [System.Runtime.Serialization.EnumMember(Value = @"etlTriggerClause")]
        ETLTriggerClause = 51,
        [System.Runtime.Serialization.EnumMember(Value = @"expression")]
        Expression = 52,
        [System.Runtime.Serialization.EnumMember(Value = @"external")]
        External = 53,
        [System.Runtime.Serialization.EnumMember(Value = @"folder")]
        Folder = 54,
        [System.Runtime.Serialization.EnumMember(Value = @"ginIndex")]
        GinIndex = 55,
        [System.Runtime.Serialization.EnumMember(Value = @"gistIndex")]
        GistIndex = 56,
        [System.Runtime.Serialization.EnumMember(Value = @"hashIndex")]
        HashIndex = 57,
        [System.Runtime.Serialization.EnumMember(Value = @"informaticaMapping")]
        InformaticaMapping = 58,
        [System.Runtime.Serialization.EnumMember(Value = @"informaticaWorkflow")]
        InformaticaWorkflow = 59,
        [System.Runtime.Serialization.EnumMember(Value = @"inlineFunction")]
        InlineFunction = 60,
        [System.Runtime.Serialization.EnumMember(Value = @"manuallyApproved")]
        ManuallyApproved = 61,
        [System.Runtime.Serialization.EnumMember(Value = @"maskingPolicyFunction")]
        MaskingPolicyFunction = 62,
        [System.Runtime.Serialization.EnumMember(Value = @"materialization")]
        Materialization = 63,
        [System.Runtime.Serialization.EnumMember(Value = @"metadata")]
        Metadata = 64,
        [System.Runtime.Serialization.EnumMember(Value = @"notebook")]
        Notebook = 65,
        [System.Runtime.Serialization.EnumMember(Value = @"procedureMacro")]
        ProcedureMacro = 66,
        [System.Runtime.Serialization.EnumMember(Value = @"project")]
        Project = 67,
        [System.Runtime.Serialization.EnumMember(Value = @"redshiftExternalFunction")]
        RedshiftExternalFunction = 68,
        [System.Runtime.Serialization.EnumMember(Value = @"redshiftExternalSchema")]
        RedshiftExternalSchema = 69,
        [System.Runtime.Serialization.EnumMember(Value = @"script")]
        Script = 70,
        [System.Runtime.Serialization.EnumMember(Value = @"secureView")]
        SecureView = 71,
        [System.Runtime.Serialization.EnumMember(Value = @"sequenceColumn")]
        SequenceColumn = 72,
        [System.Runtime.Serialization.EnumMember(Value = @"ssisPackage")]
        SsisPackage = 73,
        [System.Runtime.Serialization.EnumMember(Value = @"storedProcedure")]
        StoredProcedure = 74,
        [System.Runtime.Serialization.EnumMember(Value = @"synapseView")]
        SynapseView = 75,
        [System.Runtime.Serialization.EnumMember(Value = @"tableFunction")]
        TableFunction = 76,
        [System.Runtime.Serialization.EnumMember(Value = @"tableValuedFunction")]
        TableValuedFunction = 77,
        [System.Runtime.Serialization.EnumMember(Value = @"udf")]
        Udf = 78,
        [System.Runtime.Serialization.EnumMember(Value = @"udt")]
        Udt = 79,
        [System.Runtime.Serialization.EnumMember(Value = @"undefinedType")]
        UndefinedType = 80,
        [System.Runtime.Serialization.EnumMember(Value = @"unknown")]
        Unknown = 81,
        [System.Runtime.Serialization.EnumMember(Value = @"userDefinedType")]
        UserDefinedType = 82,
        [System.Runtime.Serialization.EnumMember(Value = @"webApp")]
        WebApp = 83,
        [System.Runtime.Serialization.EnumMember(Value = @"documentationText")]
        DocumentationText = 84,
        [System.Runtime.Serialization.EnumMember(Value = @"plainText")]
        PlainText = 85,
    }
}
