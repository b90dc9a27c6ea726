using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Warns on SERVERPROPERTY() calls whose property id is not a string literal.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlServerPropertyNonLiteralFunctionReplacer : TSqlServerPropertyFunctionReplacerBase
    {
        /// <summary>
        /// Starts last in the server-property priority chain.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Lowest;

        /// <inheritdoc/>
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // This is the exact complement of the literal replacer's check, so each SERVERPROPERTY
            // call is handled by exactly one of the two.
            return TSqlPropertyLiteralDispatch.IsStringLiteral(node, 0) == false;
        }

        /// <inheritdoc/>
        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // The function name is passed into the warning text, and the call itself stays
            // unchanged.
            EwiProcessor.AddEwiDecoration(node, ctx, Issues.IssueName.PROPERTY_FUNCTION_NOT_SUPPORTED, CommentPos.NodeTop, node.GetFunctionName(NameFormat.DefaultName));
            return node;
        }
    }
}
