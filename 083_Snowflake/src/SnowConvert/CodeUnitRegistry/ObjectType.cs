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
    }
}
