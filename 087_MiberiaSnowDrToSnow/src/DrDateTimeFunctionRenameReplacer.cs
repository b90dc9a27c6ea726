/*
 * Renames Druid date and time function calls to their Snowflake names and keeps their arguments.
 * The Renames dictionary supplies both the selection keys and the target names. EXTRACT and
 * DATE_TRUNC map to themselves.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Druid.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.DrToSnow
{
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrDateTimeFunctionRenameReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, DrToSnowContext>
    {
        protected override object[] GetSelectionKeys() => SelectionKeys;

        /// <summary>
        /// The lookup is case-insensitive. It throws KeyNotFoundException if the function name is
        /// not a key.
        /// </summary>
        protected override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
            => node.Copy(Sql.SingleNameExpr(Renames[FunctionArgumentUtils.GetFunctionName(node)]), null, ctx);

        private static readonly Dictionary<string, string> Renames =
            new(StringComparer.OrdinalIgnoreCase)
            {
                { "TIMESTAMPADD",              "DATEADD" },
                { "TIMESTAMPDIFF",             "DATEDIFF" },
                { "EXTRACT",                   "EXTRACT" },
                { "DATE_TRUNC",                "DATE_TRUNC" },
            };

        /// <summary>
        /// This field must stay declared after Renames: static initializers run in textual order,
        /// so Renames would otherwise still be null here.
        /// </summary>
        private static readonly object[] SelectionKeys = [.. Renames.Keys];
    }
}
