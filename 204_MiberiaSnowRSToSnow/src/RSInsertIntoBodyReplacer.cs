/*
 * Rewrites INSERT ... DEFAULT VALUES into an insert that names one column and gives it DEFAULT.
 * The column is the first symbol the resolver reports for the target table. For example, INSERT
 * INTO t DEFAULT VALUES, where t has columns a and b, becomes an insert into column a with the
 * value DEFAULT.
 */
using Zenletia.Common.AST;
using Miberia.RS.Script.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class RSInsertIntoBodyReplacer : SingleReplaceAstDelegate<SqlInsertIntoBody, SqlInsertIntoBody, RSToSnowContext>
    {
        protected override bool IsApplicable(SqlInsertIntoBody node, RSToSnowContext context)
        {
            // Requiring a resolvable column here means the repeated lookup in NewNode finds a
            // column rather than null.
            return IsDefaultValuesClause(node) && GetAnyColumnName(node, context) != null;
        }

        protected override SqlInsertIntoBody NewNode(SqlInsertIntoBody node, RSToSnowContext ctx)
        {
            var column = GetAnyColumnName(node, ctx);
            var columns = new List<SqlExpr> { Sql.SingleNameExpr(column.Name) };
            var expressions = new List<SqlExpr> { Sql.SingleNameExpr("DEFAULT") };
            var by = Sql.InsertValuesConstructor(Sql.InsertColumnList(columns), tableValueConstructor: expressions);
            return node.Copy(insertBody: by);
        }

        private static bool IsDefaultValuesClause(SqlInsertIntoBody node)
        {
            var insertBody = node.InsertBody;
            return insertBody.HasValue && insertBody.Value is SqlInsertValuesDefaultValues;
        }

        private static IColumnSymbol GetAnyColumnName(SqlInsertIntoBody node, RSToSnowContext ctx)
        {
            // Null when the table does not resolve, has no symbols, or its first symbol is not a
            // column symbol.
            return ctx.SymbolResolver.GetSymbol<ITableSymbol>(GetTargetName(node))?.Symbols?.FirstOrDefault() as IColumnSymbol;
        }

        private static string GetTargetName(SqlInsertIntoBody node)
        {

            // Any target other than a plain name yields an empty string instead of a name.
            if (!(node.InsertionTarget is SqlInsertionTargetName target))
            {
                return string.Empty;
            }

            return target.InsertionTarget.GetName(NameFormat.SimpleQualified);
        }
    }
}
