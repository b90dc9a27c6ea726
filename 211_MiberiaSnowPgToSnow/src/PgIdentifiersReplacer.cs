/*
 * Removes the double quotes from quoted identifiers that Snowflake can accept bare, for the four
 * exported dialect pairs. IsApplicable unquotes the text, checks it against both reserved-keyword
 * lists, and checks it against PgBareSnowflakeIdentifier's pattern. NewNode then rebuilds the
 * identifier.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class PgIdentifiersReplacer : SingleReplaceAstDelegate<SqlIdent, SqlIdent, PgToSnowContext>
    {
        public override PriorityLevel SCPriority => (PriorityLevel)(-10); // Forcing PriorityLevel to run in the last group

        protected override bool IsApplicable(SqlIdent node, PgToSnowContext context)
        {
            var keyword = LiteralEmitterUtils.RemoveQuotes(node.Text);
            
            var snowflakeReservedKeywords = SnowflakeReservedKeywords.Instance;
            var isReserverKeyword = snowflakeReservedKeywords.IsReservedKeyword(keyword);
            var isColumnReserverKeyword = snowflakeReservedKeywords.IsASnowflakeReservedColumnName(keyword);
            var isBareSnowflakeIdentifier = PgBareSnowflakeIdentifier.IsMatch(keyword);

            // Because | binds tighter than &&, this reads as: quoted, and (not reserved or a
            // reserved column name), and matching the bare pattern. For example, "a b" fails the
            // pattern and keeps its quotes.
            return IsQuoted(node.Text) && !isReserverKeyword | isColumnReserverKeyword && isBareSnowflakeIdentifier;
        }

        protected override SqlIdent NewNode(SqlIdent node, PgToSnowContext ctx)
        {
            var originalName = node.Text;
            var name = LiteralEmitterUtils.RemoveQuotes(node.Text);

            // A reserved column name keeps its quotes but is lowercased, so "X" becomes "x". Every
            // other match loses its quotes and keeps its case.
            if (SnowflakeReservedKeywords.Instance.IsASnowflakeReservedColumnName(name))
                return Sql.Ident(originalName.ToLower());
            return Sql.Ident(name);
        }

        //Snow identifiers are case insensitive and do not require double quotes.
        private static bool IsQuoted(string name)
        {
            return CommonUtils.StartsAndEndsWithDoubleQuotes(name);
        }
    }
}
