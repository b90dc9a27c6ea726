/*
 * Detects procedures whose body runs EXECUTE statements and decorates the procedure with the names
 * of the queries they execute. Visit takes the compound statement from a dollar-quoted body. It
 * collects EXECUTE statements from that body and from nested compound statements, marking each as
 * a dynamic SQL usage along the way. It then reduces them to simple-qualified query names and sets
 * the decoration only when at least one name was found.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{

    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class PgDynamicSqlWithVariablePreProcess : BaseSearchAstDelegate<SqlCreateProcedure, PgToSnowPreProcessContext>
    {
        private readonly IPgDynamicSqlUsagesHelper PgDynamicSqlUsagesHelper;

        [ImportingConstructor]
        public PgDynamicSqlWithVariablePreProcess([Import(AllowDefault = true)] IPgDynamicSqlUsagesHelper pgDynamicSqlUsagesHelper)
        {
            PgDynamicSqlUsagesHelper = pgDynamicSqlUsagesHelper;
        }

        protected override void Visit(SqlCreateProcedure node, PgToSnowPreProcessContext ctx)
        {
            // Procedures without a dollar-quoted compound body are skipped.
            var compoundStat = GetCompoundBody(node.RoutineBody);
            if (compoundStat is null) return;

            var execsInBody = GetExecutes(compoundStat, ctx);

            var queryNames = GetExecuteQueryNames(execsInBody, ctx);
            if (queryNames.Count > 0)
            {
                PgDecorations.SetProcedureWithDynamicSql(node, ctx.ItemInstance, queryNames);
            }
        }

        private HashSet<SqlExecute> GetExecutes(SqlCompoundStat compoundStat, PgToSnowPreProcessContext ctx)
        {
            var executes = new HashSet<SqlExecute>();

            // Items that are not PgStat are skipped, and statements whose inner node is neither an
            // EXECUTE nor a compound statement are not searched further.
            foreach (var item in compoundStat.Statements)
            {
                if (item is not PgStat stat) continue;

                if (stat.Stat is SqlExecute execute)
                {
                    executes.Add(execute);
                    PgDynamicSqlUsagesHelper.MarkDynamicSqlUsage(execute, ctx);
                    continue;
                }

                if (stat.Stat is SqlCompoundStat nestedCompoundStat)
                {
                    // The recursion merges nested results into one set, so each EXECUTE node
                    // appears once.
                    executes.UnionWith(GetExecutes(nestedCompoundStat, ctx));
                }
            }

            return executes;
        }

        private HashSet<string> GetExecuteQueryNames(HashSet<SqlExecute> executes, PgToSnowPreProcessContext ctx)
        {
            var queryNames = new HashSet<string>();

            foreach (var execute in executes)
            {
                // Only EXECUTE forms with a named body contribute a query name.
                if (execute.ExecuteBody is not SqlExecuteBodyName executeBody) continue;

                if (executeBody.Name is ISqlName sqlName)
                {
                    queryNames.Add(sqlName.GetName(NameFormat.SimpleQualified));
                }
                else
                {
                    // When the name is not an ISqlName, it is recovered from the source through
                    // the current file locator. A null or empty result adds nothing.
                    var recoveredName = SqlAstUtils.RecoverGraftedExecuteName(executeBody, ctx.CurrentFileLocator);
                    if (!string.IsNullOrEmpty(recoveredName))
                    {
                        queryNames.Add(recoveredName);
                    }

                }
            }

            return queryNames;
        }

        private SqlCompoundStat? GetCompoundBody(SqlRoutineBody routineBody)
        {
            if (routineBody is SqlRoutineBodyDefinition bodyDefinition
                && bodyDefinition.RoutineOptions is SqlRoutineBodyDollarQuote dollarQuote)
            {
                // Only the first PgStat that wraps a compound statement is used; other statements
                // in the dollar-quoted body are ignored.
                var pgStat = dollarQuote.Statements
                    .FirstOrDefault(stat => stat is PgStat candidate && candidate.Stat is SqlCompoundStat) as PgStat;

                return pgStat?.Stat as SqlCompoundStat;
            }

            return null;
        }
    }

}
