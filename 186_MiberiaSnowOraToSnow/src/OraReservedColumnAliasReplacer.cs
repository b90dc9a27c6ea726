/*
 * Quotes a column alias whose unquoted name is an ANSI or Snowflake reserved keyword. It runs at
 * low priority and only touches AS clauses directly under an expression alias.
 */
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.SymbolTable;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.SqlSymbolTable;
using Zenletia.Matchine.Runtime;
using Miberia.Common.SymbolTable;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;
using System.Numerics;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using PriorityLevel = Miberia.Snow.Common.PriorityLevel;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraReservedColumnAliasReplacer : OraSingleReplaceAstDelegate<SqlAsClause, SqlAsClause, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override bool IsApplicable(SqlAsClause node,OraToSnowContext context)
        {
            // Only process as clauses for aliases.
            if (context.Parent is not SqlExprAlias)
                return false;

            // An AS clause without a name has nothing to quote.
            if (node.Name is null)
                return false;

            var name = node.Name.GetName(NameFormat.Unquoted);
            // Empty names and names already wrapped in double quotes are skipped, so quoting is
            // never applied twice.
            if (string.IsNullOrEmpty(name)
                || CommonUtils.StartsAndEndsWithDoubleQuotes(name))
                return false;

            return SnowflakeReservedKeywords.Instance.IsAnAnsiOrSnowflakeReservedKeyword(name);
        }

        protected override SqlAsClause NewNode(SqlAsClause node, OraToSnowContext ctx)
        {
            // Only the name changes; Copy keeps the rest of the AS clause.
            var name = CommonUtils.QuoteIfReservedKeyword(node.Name.GetName(NameFormat.Unquoted));

            return node.Copy(null, Sql.SimpleName(name), ctx);
        }
    }
}
