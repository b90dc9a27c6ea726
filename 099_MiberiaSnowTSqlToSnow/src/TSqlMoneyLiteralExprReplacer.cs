/*
 * Replaces a SqlDollarExpression with a plain numeric literal built from its number text.
 * GetNewTextForLiteral strips trailing suffix letters and appends .00 when the text has no decimal
 * point.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(DelegateCatalog.TSqlContracts.TSqlToSnow, typeof(IExtensibleAstDelegate))]
    [Export(DelegateCatalog.SyContracts.SyToSnow, typeof(IExtensibleAstDelegate))]
    public class TSqlMoneyLiteralExprReplacer : TSqlSingleReplaceAstDelegate<SqlDollarExpression, SqlLiteralExpr, TSqlToSnowContext>
    {
        private const string DEFAULTDECIMALPART = ".00";
        protected override SqlLiteralExpr NewNode(SqlDollarExpression node, TSqlToSnowContext ctx)
        {
            string text = GetNewTextForLiteral(node.Number.Text);
            SqlLiteral sqlLiteral = Sql.Literal(text, LiteralKind.Number);
            return Sql.LiteralExpr(sqlLiteral);
        }
        private static string GetNewTextForLiteral(string text)
        {
            // TrimEnd removes any run of these letters from the end, for example 5d becomes 5.
            string newText = text.TrimEnd(new char[] { 'd', 'D', 'f', 'F' });
            // The original text is tested, but a trimmed letter is never a dot, so the outcome is
            // the same. For example, 12 becomes 12.00, while 12.5 stays 12.5.
            if (!text.Contains("."))
            {
                newText = newText + DEFAULTDECIMALPART;
            }
            return newText;
        }
    }
}
