/*
 * Rewrites NEXT_DAY calls for the PostgreSQL-family dialects. When the second argument is one of
 * the single-letter day abbreviations in dateFormatMappings, the call is rebuilt with the first
 * argument and the three-letter day name. Every call, rewritten or not, is tagged with the
 * IncompatibleFunctionNextDay issue.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]

    public class PgNextDayReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, PgToSnowContext>
    {
        protected override object SelectionKey => PgFunctions.NEXT_DAY;

        /// <summary>
        /// Lookup ignores case, so 'm' and 'M' both map to Mon; other day names are left as
        /// written.
        /// </summary>
        private readonly Dictionary<string, string> dateFormatMappings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "M", "Mon" },
            { "W", "Wed" },
            { "F", "Fri" }
        };
        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, PgToSnowContext ctx)
        {
            var node1 = node;
            var dayName = FunctionArgumentUtils.ExtractLiteralArgument(node, 1);
            // Example: NEXT_DAY(d, 'W') becomes NEXT_DAY(d, 'Wed'); arguments after the second are
            // not carried over into the rebuilt list.
            if (dateFormatMappings.ContainsKey(dayName))
            {
                var args = node.ArgumentList.Arguments;
                var argumentList = new List<SqlArgumentBase>()
                                                {
                                                    args[0],
                                                    Sql.Argument(
                                                        Sql.LiteralExpr(
                                                            dateFormatMappings.GetValueOrDefault(dayName)))
                                                };

                node1 = node.Copy(null, Sql.ArgumentList(argumentList), ctx);
            }
            // The decoration goes on node1, which is still the original node when no mapping
            // applied.
            EwiProcessor.AddEwiDecoration(node1, ctx, IssueName.IncompatibleFunctionNextDay, CommentPos.Right);
            return node1;
        }
    }
}
