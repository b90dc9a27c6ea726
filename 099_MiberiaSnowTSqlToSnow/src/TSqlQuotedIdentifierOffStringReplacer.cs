/*
 * Rewrites a single-name expression that TSqlDecorations marks as a QUOTED_IDENTIFIER OFF string
 * into a character literal. Both methods read the context's original node when it is a single
 * name, and fall back to the node passed in.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(DelegateCatalog.SyContracts.SyToSnow, typeof(IExtensibleAstDelegate))]
    [Export(DelegateCatalog.TSqlContracts.TSqlToSnow, typeof(IExtensibleAstDelegate))]
    public class TSqlQuotedIdentifierOffStringReplacer :
        TSqlSingleReplaceAstDelegate<TSqlSingleNameExpr, SqlLiteralExpr, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Important;
        protected override bool IsApplicable(TSqlSingleNameExpr node, TSqlToSnowContext context)
        {
            // Resolve against the original node rather than the in-progress replacement.
            TSqlSingleNameExpr singleName = context.OriginalNode as TSqlSingleNameExpr ?? node;
            return TSqlDecorations.IsQuotedIdentifierOffString(singleName, context.ItemInstance);
        }
        protected override SqlLiteralExpr NewNode(TSqlSingleNameExpr node, TSqlToSnowContext ctx)
        {
            TSqlSingleNameExpr singleName = ctx.OriginalNode as TSqlSingleNameExpr ?? node;
            // The double-quote delimiters are removed by the helper before the value becomes a
            // single-quoted literal.
            string value = TSqlSessionOptionRewriteAdmission.UnquoteDoubleQuotedIdent(singleName.Name);
            // Each single quote is doubled so it stays literal inside the single-quoted output.
            // For example, it's becomes 'it''s'.
            SqlLiteral atomString = Sql.Literal(value.Replace("'", "''", StringComparison.Ordinal));
            SqlLiteralExpr atomLiteral = Sql.LiteralExpr(atomString);
            return atomLiteral;
        }
    }
}
