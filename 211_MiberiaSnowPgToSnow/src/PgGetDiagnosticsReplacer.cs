/*
 * Rewrites a PL/pgSQL GET DIAGNOSTICS statement that reads ROW_COUNT into one or more Snowflake
 * assignments from SQLROWCOUNT. IsApplicable lets a statement through when at least one of its
 * items reads ROW_COUNT. NewNodes then turns each such item into its own statement and drops every
 * other item. Both methods match items with the same helper, ValidateInformationItem.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PgGetDiagnosticsReplacer : MultiReplaceAstDelegate<PgStat, PgStat, PgToSnowContext>
    {
        private static readonly PgEmit Pg = PgEmit.Instance;
        private const string snowrowcount = "SQLROWCOUNT";
        private const string pgrowcount = "ROW_COUNT";

        protected override void EnterNode(PgStat node, PgToSnowContext ctx)
        {
            // Passing false to SkipChildren keeps the statement's children in the traversal.
            ctx.Visitor.SkipChildren(false);
        }

        protected override bool IsApplicable(PgStat node, PgToSnowContext context)
        {
            // Any other statement, or a GET DIAGNOSTICS with no ROW_COUNT item, is left unchanged.
            return node.Stat is SqlGetDiagnosticsStatement diagnosticsStatement
                   && ValidatePgRowCount(diagnosticsStatement.DiagnosticsInformation);
        }

        protected override PgStat[] NewNodes(PgStat node, PgToSnowContext ctx)
        {
            List<PgStat> newStats = new List<PgStat>();
            foreach (var diagnosticsInformation in ((SqlGetDiagnosticsStatement)node.Stat).DiagnosticsInformation)
            {
                if (ValidateInformationItem(diagnosticsInformation))
                {
                    var left = ((SqlInformationItem)diagnosticsInformation).Left as SqlSimpleValueSpecificationName;
                    // For example, GET DIAGNOSTICS n = ROW_COUNT, x = RESULT_OID yields the single
                    // statement n = SQLROWCOUNT, and the RESULT_OID item is dropped. The target
                    // uses its simple qualified name.
                    PgStat newStat = Pg.Stat(Pg.AssignStat(Sql.SingleNameExpr(left.ParameterReference.GetName(NameFormat.SimpleQualified)),
                        Sql.AssignOperator(AssignOperators.Equal), Sql.SingleNameExpr(snowrowcount)), true);
                    newStats.Add(newStat);
                }
            }

            return newStats.ToArray();
        }


        private bool ValidatePgRowCount(Sequence<SqlDiagnosticsInformation, SqlComma> diagnosticsInformation)
        {
            return diagnosticsInformation.Any(item=>ValidateInformationItem(item));
        }

        private bool ValidateInformationItem(SqlDiagnosticsInformation diagnosticsInformation)
        {
            // The item name must equal ROW_COUNT. The comparison ignores case, so row_count also
            // matches.
            return diagnosticsInformation is SqlInformationItem item
                   && item.Right.GetName(NameFormat.SimpleQualified).Equals(pgrowcount, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
