/*
 * Classifies the operands of composite bitwise expressions once their children are done, recording
 * the results on the item through two leaf resolvers that consult the preprocess context. Inside a
 * dynamic SQL block, an expression that reads a variable directly, through single parentheses, or
 * through AND, OR or XOR operands is skipped.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// Classifies the operands of composite bitwise expressions after their
    /// children have been visited.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlBitwiseOperandPreprocess : BaseSearchAstDelegate<SqlExpr, TSqlPreProcessContext>
    {
        /// <summary>
        /// Only expressions the classifier calls composite are handled by this delegate.
        /// </summary>
        protected override bool IsApplicable(SqlExpr node, TSqlPreProcessContext context)
        {
            return TSqlBitwiseOperandClassifier.IsComposite(node);
        }

        protected override void AfterChildren(SqlExpr node, TSqlPreProcessContext context)
        {
            if (context.DynamicSqlBlock.IsInside && ReadsVariable(node))
            {
                // Inside a dynamic SQL block, expressions that read a variable
                // are left unclassified.
                return;
            }

            // One resolver handles single leaves and the other binary leaves; both close over the
            // context.
            TSqlBitwiseOperandClassifier.Classify(
                node,
                context.ItemInstance,
                source => TSqlBitwiseOperandClassifier.ResolveLeaf(source, context),
                source => TSqlBitwiseOperandClassifier.ResolveBinaryLeaf(source, context));
        }

        private static bool ReadsVariable(SqlExpr node)
        {
            switch (node)
            {
                case TSqlAtNameExpr:
                    return true;
                case SqlParenthesizedExpr { Expr: { Count: 1 } parenthesized }:
                    return ReadsVariable(parenthesized[0]);
                case SqlCalculationOperation logical and (SqlLogicalAnd or SqlLogicalOr):
                    return ReadsVariable(logical.Left) || ReadsVariable(logical.Right);
                case TSqlBitwiseExclusiveOr exclusiveOr:
                    return ReadsVariable(exclusiveOr.Left) || ReadsVariable(exclusiveOr.Right);
                default:
                    return false;
            }
        }
    }
}
