/*
 * Handles TRUNC outside CREATE TABLE statements. Cases the base class treats as unsupported are
 * sent to the TRUNC_UDF helper function instead of being rewritten in place.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraTruncFunctionReplacer : OraTruncBaseReplacer
    {
        private const string TRUNCUDFNAME = "TRUNC_UDF";

        [ImportingConstructor]
        public OraTruncFunctionReplacer([Import(AllowDefault = true)] IOraSymbolTypeHelper symbolTypeHelper)
                    : base(symbolTypeHelper)
        {
        }

        protected override string UnsupportedAction => $"CUSTOM UDF '{TRUNCUDFNAME}' INSERTED";

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            // This IsInCreateTable test is the opposite of the one in the column-default replacer,
            // so at most one of the two TRUNC replacers claims a given call.
            return base.IsApplicable(node, context) && !context.IsInCreateTable;
        }

        protected override SqlFunctionExpr HandleUnsupportedCase(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // The UDF receives the call's argument list as it stands. Decorations of the replaced
            // node are copied onto the invocation so they stay with the result.
            var truncUdfInvocation = ctx.UdfManager.GetUdfInvocation(TRUNCUDFNAME, node.ArgumentList, ctx);
            ctx.CurrentItem.SourceBuilder.CopyDecorations(truncUdfInvocation, node, true);
            return truncUdfInvocation;
        }
    }
}
