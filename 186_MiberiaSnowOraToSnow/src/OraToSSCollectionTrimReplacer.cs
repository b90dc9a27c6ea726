/*
 * Rewrites a supported dense TRIM call into a statement that assigns the collection variable a
 * slice of itself, so the trailing elements are dropped. The variable name read from the call node
 * is used both inside the slice and as the assignment target.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>Lowers supported dense <c>TRIM</c> to SnowFlake array slice assignment.</summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSCollectionTrimReplacer : OraToSSSingleReplaceAstDelegate<OraPlCollectionMethodOptionalParam, SqlStat, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool CustomIsApplicable(OraPlCollectionMethodOptionalParam node, OraToSnowContext context)
        {
            return OraCollectionHelper.IsSupportedDenseTrim(node, context.SymbolResolver);
        }

        protected override SqlStat NewNode(OraPlCollectionMethodOptionalParam node, OraToSnowContext ctx)
        {
            string collectionVariableName = OraCollectionHelper.GetCollectionMethodTargetName(node);

            // The slice end is the array size minus the TRIM count, and the count comes from
            // GetBoundCountExprOrDefault on the node. For an array of size 5 and TRIM(2) this
            // expression evaluates to 3.
            SqlMinus removeCount = Sql.Minus(
                OraCollectionExpressionBuilder.BuildArraySize(
                    OraCollectionHelper.BoundCollectionVariable(collectionVariableName)),
                OraCollectionHelper.GetBoundCountExprOrDefault(
                    node));

            // The slice starts at literal 0 and ends at the computed count, so it always begins at
            // the first element.
            SqlExpr expr = OraCollectionExpressionBuilder.BuildArraySlice(OraCollectionHelper.BoundCollectionVariable(collectionVariableName), Sql.LiteralExpr(0), removeCount);

            // Assigning the slice back to the same name turns the TRIM call into an assignment
            // statement.
            return Sf.AssignStat(Sql.SimpleName((SqlIdent)collectionVariableName), expr);
        }
    }
}
