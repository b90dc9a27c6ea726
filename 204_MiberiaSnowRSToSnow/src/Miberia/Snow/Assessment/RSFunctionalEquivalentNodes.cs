/*
 * Holds the type names of Redshift nodes that count as functionally equivalent in Snowflake. The
 * assessment configuration looks up a node's runtime type name in this set. A match marks the node
 * as supported without further checks.
 */
using System.Collections.Generic;
using Miberia.Pg.SymbolTable;

namespace Miberia.Snow.Assessment
{
    /// <summary>
    /// A list of names of functionally equivalent common nodes between Redshift and Snowflake
    /// </summary>
    public class RSFunctionalEquivalentNodes
    {
        public RSFunctionalEquivalentNodes(){}

        /// <summary>
        /// Entries must match Type.Name exactly, with no namespace, because that is the string
        /// IsNodeSupported passes to Contains. The HashSet uses default ordinal comparison, so
        /// "RSTopClause" matches but "RsTopClause" does not.
        /// </summary>
        public static ISet<string> RStoSql = new HashSet<string>() {
            "PgForQueryOrExecute",
            "PgAsColumnDefinition",
            "PgLocalVariableDeclare",
            "RSAsSelectTableContent",
            "RSAutoRefreshMaterializedOption",
            "RSDistkeyOption",
            "RSPivotUnPivotQuery",
            "RSPivotUnpivotBody",
            "RSPivotingForClause",
            "RSPivotingInClause",
            "RSPriorColumnExpr",
            "RSStat",
            "RSTopClause",
            "SqlAlterRename",
            "SqlAlterTableRename",
            "SqlConnectBy",
            "SqlCreateSchema",
            "SqlDropColumnDefinition",
            "SqlDropTableAction",
            "SqlEmptyGroupingSet",
            "SqlIncludeExcludeNulls",
            "SqlLocalVariableDeclare",
            "PgNameWithAsterisk",
            "SqlRestrictDropBehavior",
            "SqlSelectExpr",
        };
    }
}
