/*
 * Rewrites a table-function factor whose argument is an APPEND call. A single datasource becomes a
 * plain table reference, and several become a derived table built from SELECT * queries joined by
 * UNION ALL. Any correlation alias is carried over in both cases. IsApplicable only checks the
 * function name. NewNode extracts the function and its datasource names a second time, and returns
 * the original node if either step fails.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.DrToSnow
{
    /// <summary>
    /// <c>TABLE(APPEND(ds1, ds2, ...))</c> -> a query over the union of every datasource:
    /// <c>(SELECT * FROM ds1 UNION ALL SELECT * FROM ds2 ...)</c>.
    /// </summary>
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrTableAppendReplacer : SingleReplaceAstDelegate<SqlTableFunctionFactor, SqlTableFactor, DrToSnowContext>
    {
        protected override bool IsApplicable(SqlTableFunctionFactor node, DrToSnowContext ctx)
        {
            // The name match ignores case, so append(...) and APPEND(...) both qualify.
            return node.TableArguments.GetExpr() is SqlFunctionExpr fn
                && "APPEND".Equals(FunctionArgumentUtils.GetFunctionName(fn), System.StringComparison.OrdinalIgnoreCase);
        }

        protected override SqlTableFactor NewNode(SqlTableFunctionFactor node, DrToSnowContext ctx)
        {
            // If the datasource names can't be extracted, the factor is returned unchanged, so the
            // APPEND call stays as written.
            if (!(node.TableArguments.GetExpr() is SqlFunctionExpr fn)
                || DrSqlHelper.TryGetAppendDatasourceNames(fn) is not { } names)
            {
                return node;
            }

            var alias = node.GetOption<SqlAsCorrelationName>();

            // One datasource needs no union, and this branch adds no issue decoration.
            if (names.Count == 1)
            {
                return alias is not null
                    ? Sql.TableOrQueryFactor(Sql.SimpleName(names[0]), TableFactorOptionEmitter.CreateSequence(alias))
                    : Sql.TableOrQueryFactor(Sql.SimpleName(names[0]));
            }

            // The same UNION ALL operator instance is passed to every later part.
            var unionAll = Sql.Union(Sql.SetQuantifierAll());
            var first = BuildSelectStarFrom(names[0]);
            // For APPEND(a, b, c), first is SELECT * FROM a and parts holds two UNION ALL parts,
            // for b and c.
            var parts = names.Skip(1).Select(d => Sql.SetOperationPart(unionAll, BuildSelectStarFrom(d))).ToArray();
            var union = Sql.SetOperation(first, parts);
            var derived = Sql.SubQuery(union);

            // The alias moves from the function factor to the derived table, so outer references
            // to it still resolve.
            var emitted = alias is null
                ? Sql.DerivedTableFactor(derived)
                : Sql.DerivedTableFactor(derived, TableFactorOptionEmitter.CreateSequence(alias));

            // Only the multi-datasource rewrite is flagged with DrTableAppend.
            EwiProcessor.AddEwiDecoration(emitted, ctx, IssueName.DrTableAppend, CommentPos.Right);
            return emitted;
        }

        private static SqlSelect BuildSelectStarFrom(string tableName) =>
            Sql.Select(
                Sql.SelectBody(
                    null,
                    new List<SqlExpr> { Sql.SingleNameExpr("*") },
                    new List<SqlSelectBodyClause> { Sql.FromClause(true, new List<SqlFromElement> { Sql.TableOrQueryFactor(Sql.SimpleName(tableName)) }) }));
    }
}
