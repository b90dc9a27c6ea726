/*
 * Renames calls to the Sy functions listed in Mappings to their Snowflake names; GetSelectionKeys
 * offers the dictionary keys as selectors, and NewNode looks up the call's name to build the
 * replacement.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.SyToSnow.Rules
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyNowFunctionReplacer: SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, SyToSnowContext>
    {
        protected override object[] GetSelectionKeys()
        {
            var keys = Mappings.Keys.ToArray();
            return keys;
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, SyToSnowContext ctx)
        {

            var oldId = node.GetName().GetName();

            // Lookup ignores case, so "today" still maps to CURRENT_DATE; an unlisted name would
            // throw KeyNotFoundException.
            var newId = Mappings[oldId];

            // The new call gets an empty argument list, so any original arguments are dropped.
            return node.Copy(Sql.SingleNameExpr((SqlIdent) newId), Sql.ArgumentList(), ctx);
        }

        private Dictionary<string, string> Mappings = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase)
        {
            { "TODAY", "CURRENT_DATE" }
        };
    }
}
