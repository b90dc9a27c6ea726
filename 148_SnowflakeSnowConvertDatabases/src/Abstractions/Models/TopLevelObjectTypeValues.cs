/*
 * Holds the fixed lowercase strings that name each kind of database object, in a singular list and
 * a matching plural list. Multiword kinds are joined with hyphens, and the plural changes only the
 * final word. Being const, each value is copied into calling assemblies at compile time, so
 * changing one means rebuilding every project that reads it.
 */
namespace Snowflake.SnowConvert.Databases.Abstractions.Models
{
    /// <summary>
    /// Constant string values for TopLevelObjectType.
    /// These are used in YAML/JSON configuration and mapped column properties.
    /// Singular for schema levels: "database", "schema".
    /// Plural for data containers: "tables", "views".
    /// </summary>
    public static class TopLevelObjectTypeValues
    {
        // Schema levels - singular
        public const string Database = "database";
        public const string Schema = "schema";

        // Data containers - singular
        public const string Table = "table";
        public const string View = "view";
        /// <summary>
        /// Example of the joining rule: MaterializedView is "materialized-view", and
        /// MaterializedViewsPlural pluralizes only the last word, giving "materialized-views".
        /// </summary>
        public const string MaterializedView = "materialized-view";
        public const string Function = "function";
        public const string Procedure = "procedure";
        public const string Stage = "stage";
        public const string UdfHelper = "udf-helper";
        /// <summary>
        /// OtherPlural holds this same "other" text, so a string compared against either constant
        /// matches both and cannot show which form was meant.
        /// </summary>
        public const string Other = "other";
        /// <summary>
        /// "sequence" is a prefix of "sequence-job", and "table" of "table-type", so a prefix or
        /// StartsWith test would match both kinds; only whole-value comparison keeps them apart.
        /// </summary>
        public const string Sequence = "sequence";
        public const string TableType = "table-type";
        public const string AliasType = "alias-type";
        public const string Trigger = "trigger";
        /// <summary>
        /// Its plural, EtlPlural, is "etls", made by appending s to the whole token.
        /// </summary>
        public const string Etl = "etl";
        public const string Macro = "macro";
        public const string Package = "package";
        public const string Synonym = "synonym";
        public const string UserType = "user-type";
        public const string JoinIndex = "join-index";
        /// <summary>
        /// Index and JoinIndex take the plural "-indexes" in IndexesPlural and JoinIndexesPlural.
        /// </summary>
        public const string Index = "index";
        public const string ExternalTable = "external-table";
        public const string ExternalDataSource = "external-data-source";
        public const string DynamicView = "dynamic-view";
        public const string TemporalTable = "temporal-table";
        /// <summary>
        /// TypeBody and PackageBody pluralize the last word as "bodies", giving "type-bodies" and
        /// "package-bodies".
        /// </summary>
        public const string TypeBody = "type-body";
        public const string PackageBody = "package-body";
        public const string DbLink = "db-link";
        public const string Job = "job";
        public const string Constraint = "constraint";
        public const string Role = "role";
        public const string Grant = "grant";
        public const string Pipe = "pipe";
        public const string Stream = "stream";
        public const string Task = "task";
        public const string FileFormat = "file-format";
        public const string Policy = "policy";
        public const string Tag = "tag";
        public const string Alert = "alert";
        public const string Integration = "integration";
        public const string Mapping = "mapping";
        public const string Workflow = "workflow";
        /// <summary>
        /// Words ending in a consonant plus y switch to "ies" in the plural list, as in "policies"
        /// for Policy and "queries" for Query.
        /// </summary>
        public const string Query = "query";
        public const string ParallelJob = "parallel-job";
        public const string SequenceJob = "sequence-job";
        /// <summary>
        /// The singular list ends here; each singular entry has a plural counterpart below, in the
        /// same order for most entries.
        /// </summary>
        public const string SharedContainer = "shared-container";

        // Data containers - plural (for URL/API usage)
        public const string DatabasesPlural = "databases";
        public const string SchemasPlural = "schemas";
        public const string TablesPlural = "tables";
        public const string ViewsPlural = "views";
        public const string MaterializedViewsPlural = "materialized-views";
        public const string FunctionsPlural = "functions";
        public const string ProceduresPlural = "procedures";
        public const string StagesPlural = "stages";
        public const string UdfHelpersPlural = "udf-helpers";
        /// <summary>
        /// Same value as Other; this kind has no separate plural form.
        /// </summary>
        public const string OtherPlural = "other";
        public const string SequencesPlural = "sequences";
        public const string TableTypesPlural = "table-types";
        public const string AliasTypesPlural = "alias-types";
        public const string TriggersPlural = "triggers";
        public const string MacrosPlural = "macros";
        public const string EtlPlural = "etls";
        public const string PackagesPlural = "packages";
        public const string SynonymsPlural = "synonyms";
        public const string UserTypesPlural = "user-types";
        public const string JoinIndexesPlural = "join-indexes";
        public const string IndexesPlural = "indexes";
        public const string ExternalTablesPlural = "external-tables";
        public const string ExternalDataSourcesPlural = "external-data-sources";
        public const string DynamicViewsPlural = "dynamic-views";
        public const string TemporalTablesPlural = "temporal-tables";
        public const string TypeBodiesPlural = "type-bodies";
        public const string PackageBodiesPlural = "package-bodies";
        public const string DbLinksPlural = "db-links";
        public const string JobsPlural = "jobs";
        public const string ConstraintsPlural = "constraints";
        public const string RolesPlural = "roles";
        public const string GrantsPlural = "grants";
        public const string PipesPlural = "pipes";
        public const string StreamsPlural = "streams";
        public const string TasksPlural = "tasks";
        public const string FileFormatsPlural = "file-formats";
        public const string PoliciesPlural = "policies";
        public const string TagsPlural = "tags";
        public const string AlertsPlural = "alerts";
        public const string IntegrationsPlural = "integrations";
        public const string MappingsPlural = "mappings";
        public const string WorkflowsPlural = "workflows";
        public const string QueriesPlural = "queries";
        public const string ParallelJobsPlural = "parallel-jobs";
        public const string SequenceJobsPlural = "sequence-jobs";
        /// <summary>
        /// The plural list ends here, with one entry for each singular constant above, so the two
        /// lists have the same count.
        /// </summary>
        public const string SharedContainersPlural = "shared-containers";
    }
}
