/*
 * Rewrites an aliased UNNEST table factor into a TABLE(FLATTEN(INPUT => expr)) table function call
 * that carries the same alias name. Only the first UNNEST argument is used. It passes through
 * DrSqlHelper.UnwrapMvToArray before it becomes the INPUT named argument.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.DrToSnow
{
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrUnnestFunctionReplacer : SingleReplaceAstDelegate<SqlCollectionDerivedTableFactor, SqlTableFactor, DrToSnowContext>
    {
        protected override SqlTableFactor NewNode(SqlCollectionDerivedTableFactor node, DrToSnowContext ctx)
        {
            // If there are no arguments, the first argument is not an expression, or there is no
            // table alias, the factor is left unchanged.
            if (node.UnnestFunction.ArgList.Arguments.Count == 0 || node.UnnestFunction.ArgList.Arguments.First.GetExpr() is not SqlExpr expr || node.GetTableAlias() is not ISqlName alias)
            {
                return node;
            }

            // The alias is rebuilt from its simple name form.
            string tableAliasName = alias.GetName(NameFormat.Simple);

            var flattenFunctionCall = Sql.FunctionExpr(
                Sql.SingleNameExpr("FLATTEN"),
                Sql.ArgumentList(new List<SqlArgumentBase> {
                    Sql.NamedArgument(Sql.SimpleName("INPUT"), DrSqlHelper.UnwrapMvToArray(expr))}));

            var lateralArgs = Sql.ArgumentList(new List<SqlArgumentBase> {
                Sql.Argument(flattenFunctionCall)});

            List<ISqlTableFactorOption> lateralOptions = [Sql.AsCorrelationName(true, Sql.SimpleName(tableAliasName))];

            var tableFactor = Sql.TableValuedFunctionCall(
                    Sql.SimpleName("TABLE"),
                    lateralArgs,
                    lateralOptions
                );
                
            return tableFactor;
        }
    }
}
