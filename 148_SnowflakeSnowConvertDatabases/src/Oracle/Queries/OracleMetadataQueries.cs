/*
 * Builds the Oracle catalog queries that list schemas and top-level objects for extraction. Each
 * listing reads an ALL_* dictionary view and selects the object name plus its owner under the
 * shared parent-column alias. It then appends one WHERE fragment from BuildSchemaFilterClause,
 * which drops Oracle-maintained, system and E-Business Suite schemas and can restrict the result
 * to requested schemas. Concepts Oracle lacks, such as databases, stages, macros and join indexes,
 * return an empty query instead. Filter values are inlined as upper-cased, quote-doubled literals
 * rather than passed as bound parameters.
 */
using System.Collections.Frozen;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Queries;

namespace Snowflake.SnowConvert.Databases.Oracle.Queries;

/// <summary>
/// Keeps no per-instance state beyond the frozen SupportedObjectTypes set, and every query string
/// is rebuilt on each call.
/// </summary>
public class OracleMetadataQueries : IMetadataQueries
{
    // Oracle EBS markers: core FND_* tables.
    // If any are present in ALL_OBJECTS, the instance is treated as an EBS instance.
    private const string EbsSignatureObjects = "'FND_PRODUCT_INSTALLATIONS','FND_PRODUCT_INSTALLATIONS_ALL','FND_APPLICATION','FND_APPL_SYS_INFO'";

    /// <summary>
    /// Returns empty SQL with null parameters and ignores the filters, since schemas are the top
    /// level on Oracle. Callers therefore get an empty command text rather than an exception.
    /// </summary>
    public ParameterizedQuery GetDatabasesQuery(List<string>? databaseFilters = null)
        => new("", null); // no database concept

    /// <summary>
    /// Ignores the criteria string and returns the same empty query.
    /// </summary>
    public ParameterizedQuery GetDatabasesWithFilteringQuery(string databaseFilterCriteria)
        => new("", null); // no database concept

    /// <summary>
    /// Each Oracle user is reported as a schema and is also aliased as its own parent database,
    /// because there is no database level above it. The databaseFilters argument is ignored:
    /// BuildSchemaFilterClause receives null, so only the exclusion rules apply.
    /// </summary>
    public ParameterizedQuery GetSchemasQuery(List<string>? databaseFilters = null)
        => ParameterizedQuery.FromRawSql($"""
            SELECT
                USERNAME AS name,
                USERNAME AS {DdoColumnAliases.ParentDatabaseColumn}
            FROM ALL_USERS
            WHERE {BuildSchemaFilterClause("USERNAME", null)}
            ORDER BY USERNAME
            """);

    /// <summary>
    /// IOT_TYPE NULL keeps heap tables and 'IOT' keeps index-organized tables, while their overflow
    /// and mapping segments are dropped. NESTED = 'NO' drops nested-table storage tables, and
    /// SECONDARY = 'N' drops secondary tables created for domain indexes.
    /// </summary>
    public ParameterizedQuery GetTablesQuery(List<string>? schemaFilters = null)
        => ParameterizedQuery.FromRawSql($"""
            SELECT
                TABLE_NAME AS name,
                OWNER AS {DdoColumnAliases.ParentSchemaColumn}
            FROM ALL_TABLES
            WHERE (IOT_TYPE IS NULL OR IOT_TYPE = 'IOT')
            AND NESTED = 'NO'
            AND SECONDARY = 'N'
            AND {BuildSchemaFilterClause("OWNER", schemaFilters)}
            ORDER BY OWNER, TABLE_NAME
            """);

    public ParameterizedQuery GetViewsQuery(List<string>? schemaFilters = null)
        => ParameterizedQuery.FromRawSql($"""
            SELECT
                VIEW_NAME AS name,
                OWNER AS {DdoColumnAliases.ParentSchemaColumn}
            FROM ALL_VIEWS
            WHERE {BuildSchemaFilterClause("OWNER", schemaFilters)}
            ORDER BY OWNER, VIEW_NAME
            """);

    public ParameterizedQuery GetMaterializedViewsQuery(List<string>? schemaFilters = null)
        => ParameterizedQuery.FromRawSql($"""
            SELECT
                MVIEW_NAME AS name,
                OWNER AS {DdoColumnAliases.ParentSchemaColumn}
            FROM ALL_MVIEWS
            WHERE {BuildSchemaFilterClause("OWNER", schemaFilters)}
            ORDER BY OWNER, MVIEW_NAME
            """);

    /// <summary>
    /// Returns an empty query, and both filter lists are ignored.
    /// </summary>
    public ParameterizedQuery GetStagesQuery(List<string>? schemaFilters = null, List<string>? databaseFilters = null)
        => new("", null); // no stage concept

    /// <summary>
    /// Standalone procedures and functions share GetRoutinesQuery and differ only in the
    /// OBJECT_TYPE keyword.
    /// </summary>
    public ParameterizedQuery GetProceduresQuery(List<string>? schemaFilters = null)
        => GetRoutinesQuery("PROCEDURE", schemaFilters);

    public ParameterizedQuery GetFunctionsQuery(List<string>? schemaFilters = null)
        => GetRoutinesQuery("FUNCTION", schemaFilters);

    public ParameterizedQuery GetSequencesQuery(List<string>? schemaFilters = null)
        => ParameterizedQuery.FromRawSql($"""
            SELECT
                SEQUENCE_NAME AS name,
                SEQUENCE_OWNER AS {DdoColumnAliases.ParentSchemaColumn}
            FROM ALL_SEQUENCES
            WHERE {BuildSchemaFilterClause("SEQUENCE_OWNER", schemaFilters)}
            ORDER BY SEQUENCE_OWNER, SEQUENCE_NAME
            """);

    public ParameterizedQuery GetTableTypesQuery(List<string>? schemaFilters = null)
        => new("", null); // no table types concept

    public ParameterizedQuery GetAliasTypesQuery(List<string>? schemaFilters = null)
        => new("", null); // no alias types concept

    public ParameterizedQuery GetMacrosQuery(List<string>? schemaFilters = null)
        => new("", null); // no macro concept

    public ParameterizedQuery GetJoinIndexesQuery(List<string>? schemaFilters = null)
        => new("", null); // no join index concept

    /// <summary>
    /// Only ENABLED triggers are listed, so a disabled trigger is never extracted even when its
    /// schema is selected.
    /// </summary>
    public ParameterizedQuery GetTriggersQuery(List<string>? schemaFilters = null)
        => ParameterizedQuery.FromRawSql($"""
            SELECT
                TRIGGER_NAME AS name,
                OWNER AS {DdoColumnAliases.ParentSchemaColumn}
            FROM ALL_TRIGGERS
            WHERE STATUS = 'ENABLED'
            AND {BuildSchemaFilterClause("OWNER", schemaFilters)}
            ORDER BY OWNER, TRIGGER_NAME
            """);

    /// <summary>
    /// Packages and user types are read from ALL_OBJECTS with OBJECT_TYPE 'PACKAGE' or 'TYPE'.
    /// These values match the specification rows, not the separate 'PACKAGE BODY' and 'TYPE BODY'
    /// rows.
    /// </summary>
    public ParameterizedQuery GetPackagesQuery(List<string>? schemaFilters = null)
        => GetDbaObjectsQuery("PACKAGE", schemaFilters);

    /// <summary>
    /// OWNER &lt;&gt; 'PUBLIC' leaves out public synonyms, keeping only synonyms owned by a schema.
    /// </summary>
    public ParameterizedQuery GetSynonymsQuery(List<string>? schemaFilters = null)
        => ParameterizedQuery.FromRawSql($"""
            SELECT
                SYNONYM_NAME AS name,
                OWNER AS {DdoColumnAliases.ParentSchemaColumn}
            FROM ALL_SYNONYMS
            WHERE OWNER <> 'PUBLIC'
            AND {BuildSchemaFilterClause("OWNER", schemaFilters)}
            ORDER BY OWNER, SYNONYM_NAME
            """);

    public ParameterizedQuery GetUserTypesQuery(List<string>? schemaFilters = null)
        => GetDbaObjectsQuery("TYPE", schemaFilters);

    /// <summary>
    /// objectType is inlined between quotes as it stands, so only the fixed keywords passed by this
    /// class belong here. STATUS = 'VALID' skips objects whose last compilation failed.
    /// </summary>
    private ParameterizedQuery GetDbaObjectsQuery(string objectType, List<string>? schemaFilters)
        => ParameterizedQuery.FromRawSql($"""
            SELECT
                OBJECT_NAME AS name,
                OWNER AS {DdoColumnAliases.ParentSchemaColumn}
            FROM ALL_OBJECTS
            WHERE OBJECT_TYPE = '{objectType}'
            AND STATUS = 'VALID'
            AND {BuildSchemaFilterClause("OWNER", schemaFilters)}
            ORDER BY OWNER, OBJECT_NAME
            """);

    /// <summary>
    /// PROCEDURE_NAME IS NULL keeps the row that describes the top-level routine itself rather than
    /// rows describing subprograms.
    /// </summary>
    private ParameterizedQuery GetRoutinesQuery(string objectType, List<string>? schemaFilters)
        => ParameterizedQuery.FromRawSql($"""
            SELECT
                OBJECT_NAME AS name,
                OWNER AS {DdoColumnAliases.ParentSchemaColumn}
            FROM ALL_PROCEDURES
            WHERE OBJECT_TYPE = '{objectType}'
            AND PROCEDURE_NAME IS NULL
            AND {BuildSchemaFilterClause("OWNER", schemaFilters)}
            ORDER BY OWNER, OBJECT_NAME
            """);

    // Excludes Oracle-maintained schemas via ALL_USERS and system schemas via an explicit list.
    // An explicit schema list restricts the result to those schemas.
    // On EBS instances, EBS module schemas and owners of the EBS marker tables are excluded too.
    private static string BuildSchemaFilterClause(string column, List<string>? schemaFilters)
    {
        // Four conditions are ANDed. The owner must be a user with ORACLE_MAINTAINED = 'N', and
        // its upper-cased name must not be in the system list. Where any EBS marker object is
        // visible, it must not be an EBS module schema. It must also own no marker object.
        // Example: where APPLSYS owns FND_APPLICATION, both GL and APPLSYS are dropped. With no
        // marker objects, NOT EXISTS is true and the last subquery is empty, so a schema named GL
        // is kept.
        var excludeClause = $$"""
                                {{column}} IN (SELECT USERNAME FROM ALL_USERS WHERE ORACLE_MAINTAINED = 'N')
                                AND UPPER({{column}}) NOT IN ({{SystemSchemaExclusion}})
                                AND (
                                    NOT EXISTS (SELECT 1 FROM ALL_OBJECTS
                                                WHERE OBJECT_NAME IN ({{EbsSignatureObjects}}))
                                    OR UPPER({{column}}) NOT IN ({{EbsModuleSchemas}})
                                )
                                AND {{column}} NOT IN (
                                    SELECT DISTINCT OWNER FROM ALL_OBJECTS
                                    WHERE OBJECT_NAME IN ({{EbsSignatureObjects}})
                                )
                                """;

        // A null or empty list means no restriction, so every non-excluded schema is returned.
        // Otherwise the inclusion is ANDed with the exclusions, so naming an excluded schema does
        // not bring it back. For example, filters ["hr", "SYS"] give UPPER(OWNER) IN ('HR', 'SYS')
        // AND …, which always drops SYS and drops HR only on an EBS instance, where HR is a module
        // schema.
        if (schemaFilters is { Count: > 0 })
        {
            // Both sides are upper-cased, so requested names match case-insensitively, whereas the
            // ALL_USERS check in the exclusion compares the column as stored.
            return $"UPPER({column}) {CreateInlineInClause(schemaFilters)} AND {excludeClause}";
        }

        return excludeClause;
    }

    /// <summary>
    /// Called only with a non-empty list, and each value becomes an upper-cased SQL string literal.
    /// For example, ["hr", "o'neil"] gives IN ('HR', 'O''NEIL').
    /// </summary>
    private static string CreateInlineInClause(List<string> values)
    {
        // Doubling each single quote keeps a name that contains an apostrophe inside its literal
        // instead of ending the literal there.
        var escaped = values.Select(v => $"'{v.ToUpperInvariant().Replace("'", "''")}'");
        return $"IN ({string.Join(", ", escaped)})";
    }

    /// <summary>
    /// Lists the same eleven types that OracleObjectDefinitionOperations.SupportsObjectType
    /// accepts. The frozen set is built once per instance and cannot be changed afterwards.
    /// </summary>
    public IReadOnlySet<TopLevelObjectType> SupportedObjectTypes { get; } = new[]
    {
        TopLevelObjectType.Schema,
        TopLevelObjectType.Table,
        TopLevelObjectType.View,
        TopLevelObjectType.Procedure,
        TopLevelObjectType.Function,
        TopLevelObjectType.Sequence,
        TopLevelObjectType.Trigger,
        TopLevelObjectType.MaterializedView,
        TopLevelObjectType.Package,
        TopLevelObjectType.Synonym,
        TopLevelObjectType.UserType,
    }.ToFrozenSet();

    // System schemas (Oracle core + Oracle optional-feature schemas).
    // References: ADB19 schema listing, 21c Security Guide Appendix A, SECADMIN_DOC.
    private static readonly string SystemSchemaExclusion = string.Join(", ", new[]
    {
        // Core administrative accounts
        "SYS", "SYSTEM",
        // Common Oracle-installer-provisioned accounts
        "DBSNMP", "OUTLN", "APPQOSSYS", "DBSFWUSER", "GGSYS",
        // Oracle optional-feature accounts
        "ANONYMOUS", "CTXSYS", "DVSYS", "DVF", "GSMADMIN_INTERNAL", "MDSYS",
        "OLAPSYS", "XDB", "WMSYS", "ORDSYS", "ORDDATA", "LBACSYS",
        "OJVMSYS", "REMOTE_SCHEDULER_AGENT", "ORACLE_OCM", "SI_INFORMTN_SCHEMA",
        "AUDSYS", "DIP", "ORDPLUGINS", "SYSMAN", "XS$NULL",
        // Additional Oracle administrative role accounts
        "SYSBACKUP", "SYSDG", "SYSKM", "SYSRAC", "SYS$UMF",
        // Global Data Services accounts
        "GSMCATUSER", "GSMUSER"
    }.Select(s => $"'{s}'"));

    // Oracle EBS module schemas (EBS 12.2 product short names), used as a naming-convention
    // signal that a schema belongs to Oracle E-Business Suite. They are only excluded when the
    // instance has the EBS marker tables, so same-named schemas on other instances are kept.
    private static readonly string EbsModuleSchemas = string.Join(", ", new[]
    {
        "APPS", "APPLSYS", "APPS_NE", "APPLSYSPUB", "EBS_USER",  // Other Core EBS Schemas ("Functional Foundation")
        "FND", "ABM", "AHL", "AHM", "AK", "ALR", "AMF", "AMS", "AMV", "AMW",
        "AP", "AR", "ASF", "ASG", "ASL", "ASN", "ASO", "ASP", "AST", "AX",
        "AZ", "BEN", "BIC", "BIL", "BIM", "BIS", "BIV", "BIX", "BNE", "BOM",
        "BSC", "CCT", "CE", "CLN", "CN", "CRP", "CS", "CSC", "CSD", "CSE",
        "CSF", "CSI", "CSL", "CSM", "CSP", "CSR", "CSS", "CUA", "CUE", "CUF",
        "CUG", "CUI", "CUN", "CUP", "CUS", "CZ", "DDD", "DDR", "DNA", "DOM",
        "DPP", "EAA", "EAM", "EC", "ECX", "EDR", "EGO", "ENG", "ENI", "EVM",
        "FA", "FEM", "FII", "FLM", "FPA", "FPT", "FRM", "FTE", "FTP", "FUN",
        "FV", "GCS", "GHG", "GL", "GMA", "GMD", "GME", "GMF", "GMI", "GML",
        "GMO", "GMP", "GMS", "GR", "HR", "HRI", "HXC", "HXT", "IA", "IBA",
        "IBC", "IBE", "IBP", "IBU", "IBW", "IBY", "ICX", "IEB", "IEC", "IEM",
        "IEO", "IES", "IEU", "IEX", "IGC", "IGF", "IGI", "IGS", "IGW", "IMC",
        "IMT", "INL", "INV", "IPA", "IPD", "IPM", "ISC", "ITA", "ITG", "IZU",
        "JA", "JE", "JG", "JL", "JMF", "JTF", "JTM", "JTS", "LNS", "ME",
        "MFG", "MRP", "MSC", "MSD", "MSO", "MSR", "MST", "MTH", "MWA", "OE",
        "OKB", "OKC", "OKE", "OKI", "OKL", "OKO", "OKR", "OKS", "OKX", "ONT",
        "OPI", "OSM", "OTA", "OZF", "OZP", "OZS", "PA", "PFT", "PJI", "PJM",
        "PMI", "PN", "PO", "POA", "POM", "PON", "POS", "PRP", "PSA",
        "PSB", "PSP", "PV", "QA", "QOT", "QP", "QPR", "QRM", "RG", "RHX",
        "RLA", "RLM", "RRS", "SSP", "VEA", "VEH", "WIP", "WMS", "WPS", "WSH",
        "WSM", "XDO", "XDP", "XLA", "XLE", "XNB", "XNC", "XNI", "XNM", "XNP",
        "XNS", "XTR", "ZFA", "ZPB", "ZSA", "ZX"
    }.Select(s => $"'{s}'"));
}
