using System.Collections.Generic;
using Newtonsoft.Json;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models
{
    /// <summary>
    /// Configuration options for the CodeDeployment workflow.
    /// </summary>
    public class CodeDeploymentOptions()
    {
        /// <summary>
        /// Gets or sets the credentials identifier for database connection.
        /// </summary>
        [JsonProperty(PropertyName = "credentialsId", Required = Required.Always)]
        public required string CredentialsId { get; set; }

        /// <summary>
        /// Gets or sets the type of database.
        /// </summary>
        [JsonProperty(PropertyName = "databaseType", Required = Required.Always)]
        public required DbType DatabaseType { get; set; }

        /// <summary>
        /// Gets or sets the optional timeout in milliseconds.
        /// </summary>
        [JsonProperty(PropertyName = "timeoutMs")]
        public int? TimeoutMs { get; set; }

        /// <summary>
        /// Gets or sets the number of retry attempts for failed deployments.
        /// </summary>
        [JsonProperty(PropertyName = "retryAttempts")]
        public int? RetryAttempts { get; set; }

        /// <summary>
        /// Gets or sets whether to continue on error.
        /// </summary>
        [JsonIgnore]
        public bool ContinueOnError { get; set; } = true;

        /// <summary>
        /// Gets or sets a WHERE clause filter for object queries.
        /// </summary>
        [JsonIgnore]
        public string WhereFilter { get; set; }

        /// <summary>
        /// Gets the list of objects to be deployed.
        /// </summary>
        [JsonProperty(PropertyName = "objects", Required = Required.Always)]
        public required IReadOnlyList<CodeDeploymentObject> Objects { get; init; }

        /// <summary>
        /// Maximum number of deployment units (standalone objects and ETL
        /// packages) processed concurrently.
        /// </summary>
        [JsonProperty(PropertyName = "parallelism")]
        public int? Parallelism { get; init; }

        /// <summary>
        /// JSON <see cref="IReadOnlyDictionary{TKey, TValue}"/> of project source database/schema to snowflake target database.
        /// </summary>
        /// <remarks>
        /// Keys are lowercase and fully qualified (of the form '{database}.{schema}').
        /// </remarks>
        [JsonProperty(PropertyName = "databaseBindings")]
        public IReadOnlyDictionary<string, string> DatabaseBindings { get; init; }

        /// <summary>
        /// Whether cross-package ETL placeholders are seeded per unit.
        /// </summary>
        [JsonProperty(PropertyName = "etlCrossPackagePlaceholders")]
        public bool EtlCrossPackagePlaceholders { get; init; }

        /// <summary>
        /// Warehouse the ETL objects run on.
        /// </summary>
        [JsonProperty(PropertyName = "etlWarehouse")]
        public string EtlWarehouse { get; init; }

        /// <summary>
        /// Activate the deployed tasks. Off by default.
        /// </summary>
        [JsonProperty(PropertyName = "activate")]
        public bool Activate { get; init; }

        /// <summary>
        /// JSON <see cref="IReadOnlyDictionary{TKey, TValue}"/> of project source database/schema identity tokens to snowflake target database/schema identity tokens.
        /// </summary>
        /// <remarks>
        /// Keys are lowercase and fully qualified like <see cref="DatabaseBindings"/> (of the form '{database}.{schema}').
        /// Values are 'DB.SCHEMA'
        /// </remarks>
        [JsonIgnore]
        public IReadOnlyDictionary<string, string> IdentityBindings { get; init; }

        /// <summary>
        /// The one database picked for a multi-database container, if any.
        /// </summary>
        [JsonProperty(PropertyName = "selectedDatabase")]
        public string SelectedDatabase { get; init; }

        /// <summary>
        /// Deploy target.
        /// </summary>
        [JsonProperty(PropertyName = "deployTarget")]
        public DeployTarget DeployTarget { get; init; }

        /// <summary>
        /// Whether dynamic SQL of each deployed object is checked. Off by default.
        /// </summary>
        [JsonProperty(PropertyName = "checkDynamicSql")]
        public bool CheckDynamicSql { get; init; }

        /// <summary>
        /// ETL package SQL objects to deploy.
        /// </summary>
        [JsonProperty(PropertyName = "etlObjects")]
        public IReadOnlyList<EtlDeploymentObject> EtlObjects { get; init; } =
            System.Array.Empty<EtlDeploymentObject>();

        /// <summary>
        /// EXTERNAL_SSIS_PACKAGES package rows to activate.
        /// </summary>
        [JsonProperty(PropertyName = "etlLinkedPackages")]
        public IReadOnlyList<EtlLinkedPackage> EtlLinkedPackages { get; init; } =
            System.Array.Empty<EtlLinkedPackage>();

        /// <summary>
        /// Supporting artifacts (file appends, seed tables, COPY INTO) keyed
        /// to packages.
        /// </summary>
        [JsonProperty(PropertyName = "supportingArtifacts")]
        public IReadOnlyList<SupportingArtifact> EtlSupportingArtifacts { get; init; } =
            System.Array.Empty<SupportingArtifact>();

        /// <summary>
        /// ETL CREATE-time replace-in-place toggle. Default false.
        /// </summary>
        [JsonProperty(PropertyName = "replace")]
        public bool Replace { get; init; }

        /// <summary>
        /// Represents a single deploy unit with its ordering information.
        /// </summary>
        public record CodeDeploymentObject
        {
            /// <summary>
            /// Gets the path to the SQL source file for this object.
            /// </summary>
            [JsonProperty(PropertyName = "filePath")]
            public required string FilePath { get; init; }

            /// <summary>
            /// Gets the object name.
            /// </summary>
            [JsonProperty(PropertyName = "name")]
            public required string Name { get; init; }

            /// <summary>
            /// Gets the object type.
            /// </summary>
            [JsonProperty(PropertyName = "type")]
            public required TopLevelObjectType Type { get; init; }

            /// <summary>
            /// Gets or sets the deployment order (lower values are deployed first).
            /// Null leaves ordering to the executor.
            /// </summary>
            [JsonProperty(PropertyName = "deploymentOrder")]
            public int? DeploymentOrder { get; set; }

            /// <summary>
            /// Code unit this object deploys as, if any.
            /// </summary>
            [JsonProperty(PropertyName = "codeUnitId")]
            public string CodeUnitId { get; init; }

            /// <summary>
            /// Argument types of a procedure or function, in declaration order.
            /// </summary>
            [JsonIgnore]
            public IReadOnlyList<string> ProcFuncArgTypes { get; init; }

            /// <summary>Project Database to Database.</summary>
            [JsonIgnore]
            public string Database { get; init; }

            /// <summary>Project Database to Schema.</summary>
            [JsonIgnore]
            public string Schema { get; init; }

            /// <summary>
            /// The object's source name, which can differ from <see cref="Name"/>;
            /// null falls back to Name.
            /// </summary>
            [JsonIgnore]
            public string SourceName { get; init; }

            /// <summary>
            /// Whether the object is a member of a foreign key cycle.
            /// </summary>
            [JsonProperty(PropertyName = "isForeignKeyCycleMember")]
            public bool IsForeignKeyCycleMember { get; init; }
        }
    }
}
