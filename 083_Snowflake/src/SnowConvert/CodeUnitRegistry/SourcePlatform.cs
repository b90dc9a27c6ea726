using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.CodeUnitRegistry
{
    [GeneratedCode("NJsonSchema", "11.5.2.0 (Newtonsoft.Json v13.0.0.0)")]
    public enum SourcePlatform
    {
        [System.Runtime.Serialization.EnumMember(Value = @"ansi")]
        Ansi = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"apacheHop")]
        ApacheHop = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"azureSynapse")]
        AzureSynapse = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"bigQuery")]
        BigQuery = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"databricksSql")]
        DatabricksSql = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"dataStage")]
        DataStage = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"db2")]
        Db2 = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"druid")]
        Druid = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"greenplum")]
        Greenplum = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"hive")]
        Hive = 9,

        [System.Runtime.Serialization.EnumMember(Value = @"informatica")]
        Informatica = 10,

        [System.Runtime.Serialization.EnumMember(Value = @"netezza")]
        Netezza = 11,

        [System.Runtime.Serialization.EnumMember(Value = @"oracle")]
        Oracle = 12,

        [System.Runtime.Serialization.EnumMember(Value = @"pentaho")]
        Pentaho = 13,

        [System.Runtime.Serialization.EnumMember(Value = @"postgres")]
        Postgres = 14,

        [System.Runtime.Serialization.EnumMember(Value = @"redshift")]
        Redshift = 15,

        [System.Runtime.Serialization.EnumMember(Value = @"snowflake")]
        Snowflake = 16,

        [System.Runtime.Serialization.EnumMember(Value = @"spark")]
        Spark = 17,

        [System.Runtime.Serialization.EnumMember(Value = @"sqlServer")]
        SqlServer = 18,

        [System.Runtime.Serialization.EnumMember(Value = @"ssis")]
        Ssis = 19,

        [System.Runtime.Serialization.EnumMember(Value = @"sybaseIq")]
        SybaseIq = 20,

        [System.Runtime.Serialization.EnumMember(Value = @"teradata")]
        Teradata = 21,

        [System.Runtime.Serialization.EnumMember(Value = @"vertica")]
        Vertica = 22,
        // Members below are used by the callers and missing from this enum; a spelling variant of a member is an alias of it.
        SSIS = Ssis,
        SybaseIQ = SybaseIq,
        [System.Runtime.Serialization.EnumMember(Value = @"dbt")]
        Dbt = 23,
        [System.Runtime.Serialization.EnumMember(Value = @"etl")]
        ETL = 24,
        [System.Runtime.Serialization.EnumMember(Value = @"etL_SSIS")]
        ETL_SSIS = 25,
        [System.Runtime.Serialization.EnumMember(Value = @"iics")]
        IICS = 26,
        [System.Runtime.Serialization.EnumMember(Value = @"informaticaPowerCenter")]
        InformaticaPowerCenter = 27,
        INFORMATICA_POWERCENTER = InformaticaPowerCenter,
        [System.Runtime.Serialization.EnumMember(Value = @"odi")]
        ODI = 28,
        [System.Runtime.Serialization.EnumMember(Value = @"t12Data")]
        T12Data = 29,
        [System.Runtime.Serialization.EnumMember(Value = @"fabric")]
        Fabric = 30,
        [System.Runtime.Serialization.EnumMember(Value = @"powerQuery")]
        PowerQuery = 31,
        [System.Runtime.Serialization.EnumMember(Value = @"sqlServerSsis")]
        SqlServerSsis = 32,
    }
}
