using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.HvToSnow
{
    /// <summary>
    /// Transform string literal delimited with quotation
    /// into string literal delimited with single quotation
    /// </summary>
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof( IExtensibleAstDelegate ))]
    [Export("Dbx->Snow", typeof( IExtensibleAstDelegate ))]
    public class HvDoubleQuotedStringLiteralReplacer : SingleReplaceAstDelegate<SqlSingleNameExpr, SqlLiteralExpr, HvToSnowContext>
    {
        /// <summary>
        /// High priority lets this run before other replacers that would treat a double-quoted
        /// token as an identifier.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.High;
        protected override bool IsApplicable(SqlSingleNameExpr node, HvToSnowContext context)
        {
            // Only the first character is checked; the last is assumed to be the closing quote.
            return node.Name.Text.StartsWith('"');
        }
        /// <summary>
        /// Convert a node of type SqlSingleNameExpr whose name starts with a double quote into a node of type SqlLiteralExpr.
        /// </summary>
        protected override SqlLiteralExpr NewNode(SqlSingleNameExpr node, HvToSnowContext ctx)
        {
            //removing one extra characters from the last position makes the process easier
            var sqlText = node.Name.Text;
            // The first and last characters are cut off, so "abc" becomes abc. A name shorter than
            // two characters makes Substring throw. Single quotes inside are escaped with a
            // backslash, so it's becomes it\'s.
            var textUnquoted = sqlText.Substring(1, sqlText.Length - 1 - 1).Replace("'","\\'");
            SqlNlString nLString = Sql.NlString(textUnquoted);
            return Sql.LiteralExpr(nLString);
        }
    }
}
