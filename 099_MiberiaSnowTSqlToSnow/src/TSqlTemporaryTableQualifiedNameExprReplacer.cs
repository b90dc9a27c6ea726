using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replaces a qualified name ending in a temporary table name by that name,
    /// when it is the left part of a further qualified name.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlTemporaryTableQualifiedNameExprReplacer
        : TSqlSingleReplaceAstDelegate<TSqlQualifiedNameExpr, SqlExprName, TSqlToSnowContext>
    {
        /// <inheritdoc/>
        public override PriorityLevel SCPriority => PriorityLevel.Normal;


        /// <inheritdoc/>
        protected override bool IsApplicable(TSqlQualifiedNameExpr node, TSqlToSnowContext context)
        {
            // Both tests must hold; a temporary table as the last or only part of a name is left
            // to other paths.
            return TSqlNameProvider.IsTemporaryTableName(node.Right) && IsQualifierOfAFurtherPart(node, context);
        }

        /// <inheritdoc/>
        protected override SqlExprName NewNode(TSqlQualifiedNameExpr node, TSqlToSnowContext ctx)
        {
            return node.Right;
        }

        private static bool IsQualifierOfAFurtherPart(TSqlQualifiedNameExpr node, TSqlToSnowContext context)
        {
            // Reference equality makes sure this node is the qualifier itself and not another part
            // of the parent that happens to be equal by value.
            return context.Parent is ISqlQualifiedName parentName
                   && ReferenceEquals(parentName.GetLeftPart(), node);
        }
    }
}
