using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;
using Miberia.Hv.Script.Ast;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment
{
    /// <summary>
    /// Names in this set are compared against node type names by the Hive assessment config; any
    /// listed node counts as supported regardless of what the base check says.
    /// </summary>
    public class HvFunctionalEquivalentNodes
    {
        // Hv constructions that do not require conversion or obsolete nodes that should not affect the assessment.
        // These nodes involve language-specific directives or non-executable code that can be safely ignored during assessment

        public static ISet<string> HvToSql = new HashSet<string>
        {
            // Fixes the issue that the DML operator `INSERT INTO` was not being translated.
            // Now, the operator is properly handled and translated.
            // Reference point: np
            nameof(HvInsertIntoBody),

            // Fixes issues with DML statements where the SQL alias is not properly translated,
            // resulting in missing or incorrect alias handling after conversion to Snowflake SQL.
            // The fix ensures proper translation of SQL aliases during the DMLs.
            // Reference point: BX-941
            nameof(SqlAsNamePostArgument),

            // Handles the `VALUES` clause in `SqlFromValues` which is commonly used in INSERT statements You can notify this scenario provides a virtual table from constant values  same as the `UNION`. This allows `FROM (VALUES (...))` to work correctly.
            // Addresses an issue where this clause was omitted during the translation of INSERT statements, causing syntax errors or missing values after conversion to Snowflake SQL.
            // The fix ensures that the `VALUES` clause is preserved and correctly translated into equivalent Snowflake SQL syntax.
            // Reference point: EXA-7319
            nameof(SqlFromValues),

            // Fixes the issue that the DML operator `INSERT INTO` was not being translated.
            // Now, the operator is properly handled and translated.
            // Reference point: np
            nameof(SqlInsertIntoBody),

            // Fixes issues with DML statements in DBX where column name replacements and expression replacements were not handled correctly.
            // These elements are now properly translated to their Snowflake SQL equivalents.
            nameof(SqlNameReplacement),   // e.g.: DBXBQ-19
            nameof(SqlNameReplacementExpr),  //e.g. DBXBQ-1157

            // Handles the `SqlVariantType` within Hv (DBX) scripts which was not being translated due to missing handling in the dispatcher.
            // This previously caused DML statements with `cast` expressions to be omitted, leading to incorrect SQL generation.
            // The fix ensures that the `SqlVariantType` is correctly recognized and translated during conversion.
            // Reference point: EXA-7472
            nameof(SqlVariantType),

            // Fixes issues where SqlCreateExternalTableStart from hv does not support to build their respective Snowflake statement. 
            // Point of Reference: EXA-9163
            nameof(SqlCreateExternalTableStart),
            
            // Fixes the issue where the the statement `CREATE TABLE ... AS SELECT ...` was not being parsed correctly,
            // that node indicates an warning in Hv enhancer, but is correctly translated to Snowflake SQL,
            // so we just suppress the warning.
            // This way it does not affect the assessment.
            // Point of Reference: MAP-9846
            nameof(HvAsSelectTableContent),

            // Fixes issue DXBQ-102: suppress the missing node type when a DROP TABLE statement is used in a HQL query.
            // The fix is to allow the assessment to be performed without further processing.
            // Point of Reference: MAP-10695
            nameof(SqlDropTableStatement),

            // MERGE INTO ... USING ... ON ... WHEN [NOT] MATCHED THEN ... reads in Snowflake as written.
            nameof(SqlMergeStatement),

            // TRUNCATE TABLE t reads in Snowflake as written (Hive, Spark and Databricks alike).
            nameof(SqlTruncateTableStatement),
        };
    }

    /// <summary>
    /// These script-level node names are matched by type name the same way; a renamed node class
    /// silently drops out of the set unless its nameof entry follows.
    /// </summary>
    public class HvsFunctionalEquivalentNodes
    {

        // HvS Nodes that are equivalent to Sql nodes for asssessment.
        public static ISet<string> HvsToSql = new HashSet<string>
        {
            // Fixes issue where `SET` statements were causing errors or warnings in the Hv (DBX) assessment process.
            // The added `HvsEmtpyStat` node helps exclude these irrelevant statements from the assessment,
            // ensuring they don't impact the evaluation of executable queries.
            nameof(HvsEmtpyStat),
            
            // Resolves `NotSupportedNodeException` for node `HvsStatWithTermination`.
            // Analyzed: 8/3/2025.
            // Bug: BXSP-24130
            nameof(HvsStatWithTermination),
            // Resolves `NotSupportedNodeException` for node `HvsUnit`.
            nameof(HvsUnit)
        };
    }
}
