/*
 * Holds two fixed lookup tables, keyed case-insensitively by a T-SQL catalog object name, used
 * when converting T-SQL that reads SQL Server catalog views to Snowflake. The first table maps a
 * name to an ObjectMapping that holds a Snowflake view name, a map from each source column to one
 * or more target columns, the issue to report, and three flags. The second table maps names that
 * have no equivalent to the issue to report instead. Both tables are built once by the static
 * constructor from chained immutable Add calls and are published to static fields only when it
 * ends. Every instance, including the one exported through MEF as ISystemCatalogMapper, therefore
 * reads the same two dictionaries through the virtual properties.
 */
namespace Miberia.Snow.TSqlToSnow;

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using static Miberia.Snow.Common.ISystemCatalogMapper;

/// <summary>
/// T-SQL → Snowflake implementation of <see cref="ISystemCatalogMapper"/>.
/// </summary>
[Export(typeof(ISystemCatalogMapper))]
public partial class TSqlSystemCatalogMapper : ISystemCatalogMapper
{
    /// <summary>
    /// Returns the static table, so every instance hands back the same dictionary object unless a
    /// subclass overrides this property. A key is the whole dotted name compared with
    /// OrdinalIgnoreCase, so "sys.Tables" finds the SYS.TABLES entry. The prefix is part of the
    /// key, though: SYSCONSTRAINTS and SYS.SYSCONSTRAINTS are two separate entries with different
    /// column maps, and a name written with brackets or a database part will not match any entry as
    /// stored.
    /// </summary>
    public virtual ImmutableDictionary<string, ObjectMapping> EquivalenceMapping => Mapping;

    /// <summary>
    /// Returns the static table of names with no target view. Each value is only an IssueName, so
    /// callers can report the issue but have nothing to rewrite the reference to. None of the shown
    /// names appears in both tables, so a given name leads either to a mapping or to an issue,
    /// never to both.
    /// </summary>
    public virtual ImmutableDictionary<string, IssueName> UnconvertibleObjectIssues => UnconvertibleObjects;

    /// <summary>
    /// Assigned once at the end of the static constructor and never replaced. Its keys are dotted
    /// catalog names and its values carry the target view, the column map, the issue and the three
    /// flags.
    /// </summary>
    private static readonly ImmutableDictionary<string, ObjectMapping> Mapping;
    /// <summary>
    /// Assigned alongside Mapping at the end of the static constructor. It uses the same
    /// case-insensitive key comparer, so lookups behave the same way in both tables.
    /// </summary>
    private static readonly ImmutableDictionary<string, IssueName> UnconvertibleObjects;

    /// <summary>
    /// Runs once, before the first use of the type. Any exception thrown here, such as a duplicate
    /// key in one of the Add chains, surfaces as a TypeInitializationException on every later
    /// access to the class. One bad entry therefore breaks all lookups, not just the lookup for
    /// that name.
    /// </summary>
    static TSqlSystemCatalogMapper()
    {
        // The comparer given here is carried into every dictionary that Add derives from this one.
        // Starting from this empty instance is therefore what makes the whole finished table
        // case-insensitive.
        var mapping = ImmutableDictionary.Create<string, ObjectMapping>(StringComparer.OrdinalIgnoreCase);
        // Same as above: this empty instance fixes OrdinalIgnoreCase for every dictionary the
        // unconvertible chain derives from it.
        var unconvertible = ImmutableDictionary.Create<string, IssueName>(StringComparer.OrdinalIgnoreCase);

        // Shorthand that fills the fourth ObjectMapping argument with null and defaults isKey,
        // isWindow and isMicrosoft to false. Callers set a flag by name, which keeps the three
        // positional booleans from being swapped. In the chain below, isKey is set only on
        // SYS.FOREIGN_KEYS, and isMicrosoft only on SYS.DATABASES, SYS.SYSDATABASES and
        // SYS.DM_EXEC_REQUESTS. isWindow is set on INFORMATION_SCHEMA.TABLE_CONSTRAINTS,
        // SYS.KEY_CONSTRAINTS, SYS.SYSCOLUMNS and the three DM_EXEC views.
        ObjectMapping Im(string info, Dictionary<string, IReadOnlyList<string>> cols, IssueName issue, bool isKey = false, bool isWindow = false, bool isMicrosoft = false)
            => new(info, cols, issue, null, isKey, isWindow, isMicrosoft);

        // Each Add returns a new dictionary rather than changing the receiver, so the whole chain
        // must be reassigned to mapping. Adding a key that is already present with a different
        // value throws ArgumentException. Because keys compare case-insensitively, adding
        // "sys.tables" here would collide with "SYS.TABLES". Several source columns may share one
        // target: in SYS.TABLES, NAME and OBJECT_ID both map to TABLE_NAME, and CREATE_DATE and
        // CRDATE both map to CREATED. SYS.DATABASE_ROLE_MEMBERS and SYS.DATABASE_PERMISSIONS carry
        // empty column maps, so only their view name changes. SYS.ALL_PARAMETERS and
        // SYS.PARAMETERS take their mapping from ParametersMapping instead of Im.
        mapping = mapping
            .Add("SYS.TABLES",
                Im("INFORMATION_SCHEMA.TABLES",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["NAME"] = Cols("TABLE_NAME"), ["SCHEMA_ID"] = Cols("TABLE_SCHEMA"), ["OBJECT_ID"] = Cols("TABLE_NAME"),
                        ["CREATE_DATE"] = Cols("CREATED"), ["CRDATE"] = Cols("CREATED"), ["MODIFY_DATE"] = Cols("LAST_ALTERED"),
                        ["TYPE"] = Cols("TABLE_TYPE"), ["UID"] = Cols("TABLE_SCHEMA"),
                    },
                    IssueName.TSqlSysTableUsage))
            .Add("SYS.INDEXES",
                Im("INFORMATION_SCHEMA.INDEXES",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["NAME"] = Cols("NAME"), ["OBJECT_ID"] = Cols("TABLE_NAME"), ["IS_UNIQUE"] = Cols("IS_UNIQUE"),
                    },
                    IssueName.TSqlSysIndexUsage))
            .Add("SYS.INDEX_COLUMNS",
                Im("INFORMATION_SCHEMA.INDEX_COLUMNS",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["OBJECT_ID"] = Cols("TABLE_NAME"), ["KEY_ORDINAL"] = Cols("KEY_SEQUENCE"),
                    },
                    IssueName.TSqlSysIndexColumnUsage))
            .Add("SYS.SYSINDEXES",
                Im("INFORMATION_SCHEMA.INDEXES",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["NAME"] = Cols("NAME"),
                    },
                    IssueName.TSqlSysIndexUsage))
            .Add("INFORMATION_SCHEMA.TABLES",
                Im("INFORMATION_SCHEMA.TABLES",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["TABLE_CATALOG"] = Cols("TABLE_CATALOG"), ["TABLE_SCHEMA"] = Cols("TABLE_SCHEMA"),
                        ["TABLE_NAME"] = Cols("TABLE_NAME"), ["TABLE_TYPE"] = Cols("TABLE_TYPE"),
                    },
                    IssueName.TSqlSysTableUsage))
            .Add("INFORMATION_SCHEMA.COLUMNS",
                Im("INFORMATION_SCHEMA.COLUMNS",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["TABLE_CATALOG"] = Cols("TABLE_CATALOG"), ["TABLE_SCHEMA"] = Cols("TABLE_SCHEMA"),
                        ["TABLE_NAME"] = Cols("TABLE_NAME"), ["COLUMN_NAME"] = Cols("COLUMN_NAME"),
                        ["ORDINAL_POSITION"] = Cols("ORDINAL_POSITION"), ["COLUMN_DEFAULT"] = Cols("COLUMN_DEFAULT"),
                        ["IS_NULLABLE"] = Cols("IS_NULLABLE"), ["DATA_TYPE"] = Cols("DATA_TYPE"),
                        ["CHARACTER_MAXIMUM_LENGTH"] = Cols("CHARACTER_MAXIMUM_LENGTH"), ["CHARACTER_OCTET_LENGTH"] = Cols("CHARACTER_OCTET_LENGTH"),
                        ["NUMERIC_PRECISION"] = Cols("NUMERIC_PRECISION"), ["NUMERIC_PRECISION_RADIX"] = Cols("NUMERIC_PRECISION_RADIX"),
                        ["NUMERIC_SCALE"] = Cols("NUMERIC_SCALE"), ["DATETIME_PRECISION"] = Cols("DATETIME_PRECISION"),
                        ["CHARACTER_SET_CATALOG"] = Cols("CHARACTER_SET_CATALOG"), ["CHARACTER_SET_SCHEMA"] = Cols("CHARACTER_SET_SCHEMA"),
                        ["CHARACTER_SET_NAME"] = Cols("CHARACTER_SET_NAME"), ["COLLATION_CATALOG"] = Cols("COLLATION_CATALOG"),
                        ["COLLATION_SCHEMA"] = Cols("COLLATION_SCHEMA"), ["COLLATION_NAME"] = Cols("COLLATION_NAME"),
                        ["DOMAIN_CATALOG"] = Cols("DOMAIN_CATALOG"), ["DOMAIN_SCHEMA"] = Cols("DOMAIN_SCHEMA"),
                        ["DOMAIN_NAME"] = Cols("DOMAIN_NAME"),
                    },
                    IssueName.TSqlSysTableUsage))
            .Add("INFORMATION_SCHEMA.TABLE_CONSTRAINTS",
                Im("INFORMATION_SCHEMA.TABLE_CONSTRAINTS",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["CONSTRAINT_CATALOG"] = Cols("CONSTRAINT_CATALOG"), ["CONSTRAINT_SCHEMA"] = Cols("CONSTRAINT_SCHEMA"),
                        ["CONSTRAINT_NAME"] = Cols("CONSTRAINT_NAME"), ["TABLE_CATALOG"] = Cols("TABLE_CATALOG"),
                        ["TABLE_SCHEMA"] = Cols("TABLE_SCHEMA"), ["TABLE_NAME"] = Cols("TABLE_NAME"),
                        ["CONSTRAINT_TYPE"] = Cols("CONSTRAINT_TYPE"), ["IS_DEFERRABLE"] = Cols("IS_DEFERRABLE"),
                    },
                    IssueName.TSqlSysTableUsage, isWindow: true))
            .Add("SYS.ALL_VIEWS",
                Im("INFORMATION_SCHEMA.VIEWS",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["CREATE_DATE"] = Cols("CREATED"), ["MODIFY_DATE"] = Cols("LAST_ALTERED"),
                    },
                    IssueName.TSqlSysTableUsage))
            .Add("SYS.ALL_COLUMNS",
                Im("INFORMATION_SCHEMA.COLUMNS",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["NAME"] = Cols("COLUMN_NAME"), ["OBJECT_ID"] = Cols("TABLE_NAME"),
                        ["COLUMN_ID"] = Cols("ORDINAL_POSITION"), ["SYSTEM_TYPE_ID"] = Cols("DATA_TYPE"), ["USER_TYPE_ID"] = Cols("DATA_TYPE"),
                    },
                    IssueName.TSqlSysTableUsage))
            .Add("SYS.COLUMNS",
                Im("INFORMATION_SCHEMA.COLUMNS",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["NAME"] = Cols("COLUMN_NAME"), ["OBJECT_ID"] = Cols("TABLE_NAME"), ["COLUMN_ID"] = Cols("ORDINAL_POSITION"),
                        ["SYSTEM_TYPE_ID"] = Cols("DATA_TYPE"), ["USER_TYPE_ID"] = Cols("DATA_TYPE"), ["SCALE"] = Cols("NUMERIC_SCALE"),
                        ["IS_NULLABLE"] = Cols("IS_NULLABLE"), ["IS_COMPUTED"] = Cols("KIND"),
                    },
                    IssueName.TSqlSysTableUsage))
            .Add("SYS.OBJECTS",
                Im("INFORMATION_SCHEMA.OBJECT_PRIVILEGES",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["NAME"] = Cols("OBJECT_NAME"), ["SCHEMA_ID"] = Cols("OBJECT_SCHEMA"),
                        ["OBJECT_ID"] = Cols("OBJECT_CATALOG", "OBJECT_SCHEMA", "OBJECT_NAME"),
                        ["CREATE_DATE"] = Cols("CREATED"), ["MODIFY_DATE"] = Cols("LAST_ALTERED"), ["TYPE_DESC"] = Cols("OBJECT_TYPE"),
                    },
                    IssueName.TSqlSysTableUsage))
            .Add("SYS.SYSOBJECTS",
                Im("INFORMATION_SCHEMA.OBJECT_PRIVILEGES",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["NAME"] = Cols("OBJECT_NAME"), ["CRDATE"] = Cols("CREATED"), ["UID"] = Cols("OBJECT_SCHEMA"),
                    },
                    IssueName.TSqlSysobjectsUsage))
            .Add("SYS.PROCEDURES",
                Im("INFORMATION_SCHEMA.PROCEDURES",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["NAME"] = Cols("PROCEDURE_NAME"), ["SCHEMA_ID"] = Cols("PROCEDURE_SCHEMA"),
                        ["CREATE_DATE"] = Cols("CREATED"), ["CRDATE"] = Cols("CREATED"), ["MODIFY_DATE"] = Cols("LAST_ALTERED"),
                        ["UID"] = Cols("PROCEDURE_SCHEMA"),
                    },
                    IssueName.TSqlSysTableUsage))
            .Add("SYS.FUNCTIONS",
                Im("INFORMATION_SCHEMA.FUNCTIONS",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["NAME"] = Cols("FUNCTION_NAME"), ["SCHEMA_ID"] = Cols("FUNCTION_SCHEMA"),
                        ["CREATE_DATE"] = Cols("CREATED"), ["CRDATE"] = Cols("CREATED"), ["MODIFY_DATE"] = Cols("LAST_ALTERED"),
                        ["UID"] = Cols("FUNCTION_SCHEMA"),
                    },
                    IssueName.TSqlSysTableUsage))
            .Add("SYS.SEQUENCES",
                Im("INFORMATION_SCHEMA.SEQUENCES",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["NAME"] = Cols("SEQUENCE_NAME"), ["SCHEMA_ID"] = Cols("SEQUENCE_SCHEMA"),
                        ["START_VALUE"] = Cols("START_VALUE"), ["INCREMENT"] = Cols("\"INCREMENT\""),
                        ["CREATE_DATE"] = Cols("CREATED"), ["MODIFY_DATE"] = Cols("LAST_ALTERED"),
                    },
                    IssueName.TSqlSysTableUsage))
            .Add("SYS.SCHEMAS",
                Im("INFORMATION_SCHEMA.SCHEMATA",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["NAME"] = Cols("SCHEMA_NAME"), ["SCHEMA_ID"] = Cols("SCHEMA_NAME"),
                    },
                    IssueName.TSqlSysTableUsage))
            .Add("SYS.ALL_OBJECTS",
                Im("INFORMATION_SCHEMA.OBJECT_PRIVILEGES",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["NAME"] = Cols("OBJECT_NAME"), ["SCHEMA_ID"] = Cols("OBJECT_SCHEMA"),
                        ["OBJECT_ID"] = Cols("OBJECT_CATALOG", "OBJECT_SCHEMA", "OBJECT_NAME"),
                        ["CREATE_DATE"] = Cols("CREATED"), ["MODIFY_DATE"] = Cols("LAST_ALTERED"), ["TYPE_DESC"] = Cols("OBJECT_TYPE"),
                    },
                    IssueName.TSqlSysTableUsage))
            .Add("SYS.VIEWS",
                Im("INFORMATION_SCHEMA.VIEWS",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["NAME"] = Cols("TABLE_NAME"), ["SCHEMA_ID"] = Cols("TABLE_SCHEMA"),
                        ["CREATE_DATE"] = Cols("CREATED"), ["CRDATE"] = Cols("CREATED"), ["MODIFY_DATE"] = Cols("LAST_ALTERED"),
                        ["UID"] = Cols("TABLE_SCHEMA"),
                    },
                    IssueName.TSqlSysTableUsage))
            .Add("SYS.FOREIGN_KEYS",
                Im("INFORMATION_SCHEMA.TABLE_CONSTRAINTS",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["NAME"] = Cols("CONSTRAINT_NAME"), ["CREATE_DATE"] = Cols("CREATED"), ["MODIFY_DATE"] = Cols("LAST_ALTERED"),
                    },
                    IssueName.TSqlSysTableUsage, isKey: true))
            .Add("SYS.KEY_CONSTRAINTS",
                Im("INFORMATION_SCHEMA.TABLE_CONSTRAINTS",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["NAME"] = Cols("CONSTRAINT_NAME"),
                    },
                    IssueName.TSqlSysTableUsage, isWindow: true))
            .Add("SYS.DEFAULT_CONSTRAINTS",
                Im("INFORMATION_SCHEMA.COLUMNS",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["DEFINITION"] = Cols("COLUMN_DEFAULT"),
                    },
                    IssueName.TSqlSysTableUsage))
            .Add("SYSCONSTRAINTS",
                Im("INFORMATION_SCHEMA.TABLE_CONSTRAINTS",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["NAME"] = Cols("CONSTRAINT_NAME"),
                    },
                    IssueName.TSqlSysTableUsage))
            .Add("SYS.SYSCONSTRAINTS",
                Im("INFORMATION_SCHEMA.TABLE_CONSTRAINTS",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["NAME"] = Cols("CONSTRAINT_NAME"), ["SCHEMA_ID"] = Cols("CONSTRAINT_SCHEMA"),
                        ["CREATE_DATE"] = Cols("CREATED"), ["CRDATE"] = Cols("CREATED"), ["MODIFY_DATE"] = Cols("LAST_ALTERED"),
                    },
                    IssueName.TSqlSysTableUsage))
            .Add("SYS.SYSCOLUMNS",
                Im("INFORMATION_SCHEMA.COLUMNS",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["NAME"] = Cols("COLUMN_NAME"),
                    },
                    IssueName.TSqlSysColumnUsage, isWindow: true))
            .Add("SYS.ALL_PARAMETERS", ParametersMapping())
            .Add("SYS.PARAMETERS", ParametersMapping())
            .Add("SYS.DATABASES",
                Im("INFORMATION_SCHEMA.DATABASES",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["NAME"] = Cols("DATABASE_NAME"), ["CREATE_DATE"] = Cols("CREATED"), ["PHYSICAL_DATABASE_NAME"] = Cols("DATABASE_NAME"),
                    },
                    IssueName.TSqlSysDatabasesUsage, isMicrosoft: true))
            .Add("SYS.SYSDATABASES",
                Im("INFORMATION_SCHEMA.DATABASES",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["NAME"] = Cols("DATABASE_NAME"), ["CRDATE"] = Cols("CREATED"),
                    },
                    IssueName.TSqlSysDatabasesUsage, isMicrosoft: true))
            .Add("SYS.DATABASE_PRINCIPALS",
                Im("SNOWFLAKE.ACCOUNT_USAGE.USERS",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["NAME"] = Cols("NAME"),
                    },
                    IssueName.TSqlSysDatabasePrincipalsUsage))
            .Add("SYS.DATABASE_ROLE_MEMBERS",
                Im("SNOWFLAKE.ACCOUNT_USAGE.GRANTS_TO_USERS",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase),
                    IssueName.TSqlSysDatabasePrincipalsUsage))
            .Add("SYS.DATABASE_PERMISSIONS",
                Im("SNOWFLAKE.ACCOUNT_USAGE.GRANTS_TO_ROLES",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase),
                    IssueName.TSqlSysDatabasePrincipalsUsage))
            .Add("SYS.DM_EXEC_QUERY_STATS",
                Im("INFORMATION_SCHEMA.QUERY_HISTORY",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["TOTAL_ELAPSED_TIME"] = Cols("EXECUTION_TIME"),
                        ["TOTAL_LOGICAL_READS"] = Cols("BYTES_SCANNED"),
                    },
                    IssueName.TSqlSysTableUsage, isWindow: true))
            .Add("SYS.DM_EXEC_SESSIONS",
                Im("SNOWFLAKE.ACCOUNT_USAGE.SESSIONS",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["SESSION_ID"] = Cols("SESSION_ID"), ["LOGIN_NAME"] = Cols("USER_NAME"),
                        ["LOGIN_TIME"] = Cols("CREATED_ON"), ["PROGRAM_NAME"] = Cols("CLIENT_ENVIRONMENT"),
                    },
                    IssueName.TSqlSysTableUsage, isWindow: true))
            .Add("SYS.DM_EXEC_REQUESTS",
                Im("SNOWFLAKE.ACCOUNT_USAGE.QUERY_HISTORY",
                    new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
                    {
                        ["SESSION_ID"] = Cols("SESSION_ID"), ["START_TIME"] = Cols("START_TIME"),
                        ["TOTAL_ELAPSED_TIME"] = Cols("TOTAL_ELAPSED_TIME"),
                        ["REQUEST_ID"] = Cols("QUERY_ID"), ["SQL_HANDLE"] = Cols("QUERY_ID"),
                    },
                    IssueName.TSqlSysQueryViewUsage, isWindow: true, isMicrosoft: true));

        // Built the same way as the mapping chain, with the same duplicate-key rule, but each
        // value is only an issue name. Several names share one issue. The six DBO SQL Agent job
        // and schedule tables all report TSqlSqlAgentJobsUsage, and SYS.TRACES and
        // SYS.TRACE_EVENTS both report TSqlSysTracesUsage. The SYS.ALLOCATION_UNITS pair shares
        // the generic UnconvertibleTsqlTableOrViewUsage, while the other entries have issues of
        // their own.
        unconvertible = unconvertible
            .Add("SYS.ALLOCATION_UNITS", IssueName.UnconvertibleTsqlTableOrViewUsage)
            .Add("SYS.SYSTEM_INTERNALS_ALLOCATION_UNITS", IssueName.UnconvertibleTsqlTableOrViewUsage)
            .Add("SYS.PARTITIONS", IssueName.TSqlSysPartitionsUsage)
            .Add("SYS.PARTITION_RANGE_VALUES", IssueName.TSqlSysPartitionRangeValuesUsage)
            .Add("SYS.DESTINATION_DATA_SPACES", IssueName.TSqlSysDestinationDataSpacesUsage)
            .Add("SYS.FILEGROUPS", IssueName.TSqlSysFilegroupsUsage)
            .Add("SYS.DATA_SPACES", IssueName.TSqlSysDataSpacesUsage)
            .Add("SYS.DATABASE_FILES", IssueName.TSqlSysDatabaseFilesUsage)
            .Add("SYS.MASTER_FILES", IssueName.TSqlSysMasterFilesUsage)
            .Add("SYS.DM_EXEC_PROCEDURE_STATS", IssueName.TSqlSysDmExecProcedureStatsUsage)
            .Add("SYS.SYSPROCESSES", IssueName.TSqlSysProcessesUsage)
            .Add("SYS.SYSLOCKINFO", IssueName.TSqlSysLockInfoUsage)
            .Add("SYS.SYSCOMMENTS", IssueName.TSqlSysCommentsUsage)
            .Add("SYS.SYSTYPES", IssueName.TSqlSysTypesUsage)
            .Add("SYS.DM_TRAN_SESSION_TRANSACTIONS", IssueName.TSqlSysDmTranSessionTransactionsUsage)
            .Add("SYS.DM_TRAN_DATABASE_TRANSACTIONS", IssueName.TSqlSysDmTranDatabaseTransactionsUsage)
            .Add("SYS.DM_TRAN_ACTIVE_TRANSACTIONS", IssueName.TSqlSysDmTranActiveTransactionsUsage)
            .Add("SYS.DM_OS_SYS_INFO", IssueName.TSqlSysDmOsSysInfoUsage)
            .Add("SYS.DM_EXEC_QUERY_MEMORY_GRANTS", IssueName.TSqlSysDmExecQueryMemoryGrantsUsage)
            .Add("SYS.SERVERS", IssueName.TSqlSysServersUsage)
            .Add("SYS.TRACES", IssueName.TSqlSysTracesUsage)
            .Add("SYS.TRACE_EVENTS", IssueName.TSqlSysTracesUsage)
            .Add("SYS.SQL_LOGINS", IssueName.TSqlSysSqlLoginsUsage)
            .Add("SYS.DATABASE_MIRRORING_ENDPOINTS", IssueName.TSqlSysDatabaseMirroringEndpointsUsage)
            .Add("SYS.DM_SERVER_SERVICES", IssueName.TSqlSysDmServerServicesUsage)
            .Add("SYS.SECURITY_POLICIES", IssueName.TSqlSysSecurityPoliciesUsage)
            .Add("SYS.EXTENDED_PROPERTIES", IssueName.TSqlSysExtendedPropertiesUsage)
            .Add("DBO.SYSJOBHISTORY", IssueName.TSqlSysJobHistoryUsage)
            .Add("DBO.SYSJOBS", IssueName.TSqlSqlAgentJobsUsage)
            .Add("DBO.SYSJOBSTEPS", IssueName.TSqlSqlAgentJobsUsage)
            .Add("DBO.SYSJOBS_VIEW", IssueName.TSqlSqlAgentJobsUsage)
            .Add("DBO.SYSCATEGORIES", IssueName.TSqlSqlAgentJobsUsage)
            .Add("DBO.SYSJOBSCHEDULES", IssueName.TSqlSqlAgentJobsUsage)
            .Add("DBO.SYSSCHEDULES", IssueName.TSqlSqlAgentJobsUsage)
            .Add("DBO.SYSMAIL_ACCOUNT", IssueName.TSqlSysMailAccountUsage)
            .Add("DBO.SYSJOBACTIVITY", IssueName.TSqlSysJobActivityUsage)
            .Add("DBO.SYSOPERATORS", IssueName.TSqlSysOperatorsUsage)
            .Add("DBO.SYSALERTS", IssueName.TSqlSysAlertsUsage)
            .Add("DBO.SYSMAIL_PROFILE", IssueName.TSqlSysMailProfileUsage)
            .Add("DBO.SYSSESSIONS", IssueName.TSqlSysSessionsUsage)
            .Add("DBO.SYSSSISPACKAGES", IssueName.TSqlSysSsisPackagesUsage);

        // The fields are assigned only after both chains have finished, so neither one can be seen
        // holding a partly built table. A static readonly field can be assigned only here or in
        // its initializer.
        Mapping = mapping;
        UnconvertibleObjects = unconvertible;
    }

    /// <summary>
    /// Returns the params array itself as the list, so the order of the arguments is the order of
    /// the targets. For example, Cols("OBJECT_CATALOG", "OBJECT_SCHEMA", "OBJECT_NAME") gives
    /// SYS.OBJECTS' OBJECT_ID three targets in that order, while most calls give a single element.
    /// Strings are stored verbatim: "\"INCREMENT\"" keeps its double quotes and so names a
    /// delimited SQL identifier, whereas every other target is bare.
    /// </summary>
    private static IReadOnlyList<string> Cols(params string[] columns)
        => columns;

    /// <summary>
    /// Supplies the entry for both SYS.ALL_PARAMETERS and SYS.PARAMETERS. Each call builds a fresh
    /// ObjectMapping and a fresh column dictionary, so the two keys never share one column-map
    /// instance. Its target, PUBLIC.ALL_PARAMETERS_VIEW, sits in the PUBLIC schema rather than
    /// INFORMATION_SCHEMA or SNOWFLAKE.ACCOUNT_USAGE like the other entries.
    /// </summary>
    private static ObjectMapping ParametersMapping()
    {
        // The column keys are written in lowercase, unlike the rest of the table, but the
        // OrdinalIgnoreCase comparer still matches "OBJECT_ID" or "Parameter_Id" against them.
        // "ALL_PARAMETERS_VIEW" fills the fourth constructor position, which Im always sets to
        // null, so this is the only mapping with a value there. The three trailing false values
        // match Im's defaults for isKey, isWindow and isMicrosoft.
        return new ObjectMapping(
            "PUBLIC.ALL_PARAMETERS_VIEW",
            new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase)
            {
                ["object_id"] = Cols("OBJECT_ID"), ["name"] = Cols("NAME"), ["parameter_id"] = Cols("PARAMETER_ID"),
                ["SYSTEM_TYPE_ID"] = Cols("DATA_TYPE"), ["USER_TYPE_ID"] = Cols("DATA_TYPE"),
            },
            IssueName.TSqlSysAllParametersViewUsage, "ALL_PARAMETERS_VIEW", false, false, false);
    }
}
