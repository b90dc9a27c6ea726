/*
 * Applies a remove-node replacer for Oracle partition extension clauses only to clauses whose
 * parent node is a MERGE statement.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Drops the MERGE statement's PARTITION clause.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraMergePartitionClauseReplacer
        : BaseRemoveNodeReplacer<OraPartitionExtensionClause, OraToSnowContext>
    {
        /// <summary>
        /// Only the immediate parent is checked, so a partition clause nested deeper inside a MERGE
        /// does not match here.
        /// </summary>
        protected override bool IsApplicable(OraPartitionExtensionClause node, OraToSnowContext context) =>
            context.Parent is OraMergeStatement;
    }
}
