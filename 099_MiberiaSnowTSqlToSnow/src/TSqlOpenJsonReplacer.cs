/*
 * Rewrites a T-SQL OPENJSON table source into a TABLE(...) call that wraps an OPENJSON_UDF
 * invocation. IsApplicable picks the node by a case-insensitive name match, and NewNode hands the
 * original argument list unchanged to the UDF manager.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlOpenJsonReplacer : SingleReplaceAstDelegate<SqlTableValuedFunctionCall, SqlTableFactor, TSqlToSnowContext>
    {
        private const string OpenJson = "OPENJSON";
        private const string OpenJsonUdf = "OPENJSON_UDF";

        /// <summary>
        /// Calls that carry a TSqlWithTableHintClause option are left unconverted.
        /// </summary>
        protected override bool IsApplicable(
            SqlTableValuedFunctionCall node,
            TSqlToSnowContext context
        ) => node.Name.GetName(NameFormat.ForceCase).Equals(OpenJson, System.StringComparison.OrdinalIgnoreCase)
            && node.GetOption<Miberia.Transact.Sql.Ast.TSqlWithTableHintClause>() == null;

        protected override SqlTableFactor NewNode(
            SqlTableValuedFunctionCall node,
            TSqlToSnowContext ctx
        )
        {
            // When ctx has no UdfManager, the null-conditional call yields null, and that null
            // becomes the single argument.
            var SFArguments = new System.Collections.Generic.List<SqlArgumentBase>
            {
                Sql.Argument(
                     ctx.UdfManager?.GetUdfInvocation(
                                OpenJsonUdf,
                                node.ArgumentList,
                                ctx
                            )
                )
            };

            // Only the alias carries over. For example, OPENJSON(@j) AS j becomes
            // TABLE(OPENJSON_UDF(@j)) AS j, and any other table-factor options are dropped.
            var correlation = node.GetOption<SqlAsCorrelationName>();
            System.Collections.Generic.List<ISqlTableFactorOption>? options =
                correlation != null ? new System.Collections.Generic.List<ISqlTableFactorOption>
                {
                    correlation
                } : null;

            return Sql.TableValuedFunctionCall(
                Sql.SimpleName("TABLE"),
                Sql.ArgumentList(SFArguments),
                options
            );
        }

    }
}
