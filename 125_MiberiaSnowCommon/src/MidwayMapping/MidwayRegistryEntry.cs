namespace Miberia.Snow.Common.MidwayMapping
{
    /// <summary>
    /// Lightweight adapter between the caller's intermediate model
    /// and MidwayMatchingService. Capture-only: carries already-computed
    /// values (canonical IDs, paths) without any AST/SQL analysis logic.
    /// </summary>
    public class MidwayRegistryEntry
    {
        /// <summary>
        /// Stable ID of the code unit (schema.name[/inputParams]).
        /// </summary>
        public required string CodeUnitId { get; init; }

        /// <summary>
        /// Canonical ID in source casing: "SCHEMA.NAME".
        /// </summary>
        public required string SourceCanonicalId { get; init; }

        /// <summary>
        /// Canonical ID in Snowflake casing: "SCHEMA.NAME". Used for Sub-Stage B matching.
        /// </summary>
        public required string SnowflakeCanonicalId { get; init; }

        /// <summary>
        /// Relative source file path from project root (e.g., "SQLServer/Stored Procedures/DBO.MY_PROC.sql").
        /// </summary>
        public required string SourcePath { get; init; }

        /// <summary>
        /// Deterministic Snowflake-side relative file path (e.g., "SNOWCONVERT/PACKAGE BODY/DBO/MY_PROC.SQL").
        /// Used for Sub-Stage A and C matching.
        /// </summary>
        public required string DeterministicConvertedPath { get; init; }

        /// <summary>
        /// The SnowConvert object type (e.g., "PROCEDURE", "VIEW", "TABLE", "FUNCTION").
        /// </summary>
        public string ObjectType { get; init; }
    }
}
