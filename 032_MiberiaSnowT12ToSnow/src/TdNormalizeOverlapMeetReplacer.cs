/*
 * Rewrites a TD_NORMALIZE_OVERLAP_MEET table-function call over a common table expression into
 * plain SQL nested derived tables that merge overlapping or touching DATE periods per key.
 * IsApplicable checks the call's shape, its options and the symbol types, and records the source,
 * period column, key columns and output names in Input. NewNode uses that Input to build four
 * nested queries: distinct key/begin/end rows, the latest earlier end per key, a running island
 * number, and a GROUP BY of keys and island that rebuilds one period per island. The period column
 * becomes a constructed period of the island's earliest begin and latest end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdNormalizeOverlapMeetReplacer : TdSingleReplaceAstDelegate<TdTableFunction, SqlFromElement, T12ToSnowReplacerContext, TdNormalizeOverlapMeetReplacer.Input>
    {
        /// <summary>
        /// Column names used inside the generated subqueries; output columns are renamed to the
        /// caller's names at the last step.
        /// </summary>
        private const string BeginColumn = "ssc_normalize_begin";
        private const string EndColumn = "ssc_normalize_end";
        private const string PriorColumn = "ssc_normalize_prior";
        private const string IslandColumn = "ssc_normalize_island";

        /// <summary>
        /// Accepts the node only when every check below passes, so any unusual form is left
        /// untouched; on failure input stays default.
        /// </summary>
        protected override bool IsApplicable(TdTableFunction node, T12ToSnowReplacerContext ctx, out Input input)
        {
            input = default;
            // The rewrite emits PERIOD_BEGIN/PERIOD_CONSTRUCT and needs symbol lookups, so both
            // the period setting and a resolver are required.
            if (!ctx.UsePeriodDatatype || ctx.SymbolResolver == null)
            {
                return false;
            }

            // The exact-type test rejects subclasses of SqlFunctionExpr, which may carry extra
            // syntax this rewrite would drop.
            if (node.Function is not SqlFunctionExpr function || function.GetType() != typeof(SqlFunctionExpr))
            {
                return false;
            }

            if (!IsBuiltIn(function, ctx)
                || function.ArgumentList.Arguments.Count != 2
                || function.ArgumentList.Arguments.Any(argument => argument is not SqlArgument))
            {
                return false;
            }

            // Expected shape is NEW VARIANT_TYPE(src.a, src.b, ...) with at least one column, then
            // src.period, plus an AS clause whose name is reused on the replacement table.
            if (FunctionArgumentUtils.GetExpression(function.ArgumentList.Arguments[0]) is not SqlNewExpr source
                || !SameName(source.Name, "VARIANT_TYPE", ctx)
                || !source.ArgumentList.Arguments.Any()
                || source.ArgumentList.Arguments.Any(argument => argument is not SqlArgument)
                || FunctionArgumentUtils.GetExpression(function.ArgumentList.Arguments[1]) is not SqlQualifiedNameExpr period
                || period.Left is not SqlSingleNameExpr sourceName
                || !node.AsClause.HasValue)
            {
                return false;
            }

            var sourceKey = ctx.SymbolResolver.KeyFactory.CreateKey(sourceName.GetName(NameFormat.Normalized));
            // The source name must resolve to a CTE, and the period argument must type as a period
            // of DATE.
            if (ctx.SymbolResolver.GetSymbol(sourceKey) is not ICommonTableExpressionSymbol
                || ctx.TypeSolver.GetType(period, symbolKey => ctx.SymbolResolver.GetSymbol(symbolKey)) is not TdPeriodSymbolType { DateTime: { Value: SqlType.Date } })
            {
                return false;
            }

            // Exactly three options, in this order: RETURNS with a column list, HASH BY, and LOCAL
            // ORDER BY.
            if (node.Options.Count != 3
                || node.Options[0] is not TdReturnsNameOrList { ReturnsValue.HasValue2: true } returns
                || node.Options[1] is not TdHashBy hashBy
                || node.Options[2] is not TdLocalOrderBy orderBy
                || !orderBy.Local.HasValue)
            {
                return false;
            }

            var output = returns.ReturnsValue.Value2.Columns.ToList();
            var arguments = source.ArgumentList.Arguments.Select(argument => FunctionArgumentUtils.GetExpression(argument)).ToList();
            // RETURNS must list one column per key plus a trailing DATE period; with two keys that
            // is three columns, and LOCAL ORDER BY must then name three columns too.
            if (output.Count != arguments.Count + 1
                || !output[output.Count - 1].DataType.HasValue
                || output[output.Count - 1].DataType.Value is not TdPeriodType { DateTime: { Value: SqlType.Date } }
                || orderBy.Columns.Count != output.Count
                || !hashBy.Columns.Any())
            {
                return false;
            }

            var names = output.Select(column => column.ColumnName).ToList();
            var keys = new List<SqlExpr>();
            for (var index = 0; index < arguments.Count; index++)
            {
                if (arguments[index] is not SqlQualifiedNameExpr column || column.Left is not SqlSingleNameExpr table || !SameName(table, sourceName, ctx)
                    || !output[index].DataType.HasValue)
                {
                    return false;
                }

                var groupingType = GetGroupingType(column, ctx);
                var outputSymbolType = ctx.SymbolResolver.KeyFactory.TypeAnalyzer.CreateType(output[index].DataType.Value);
                // Each key's source type must equal its RETURNS type and be DATE, INTEGER or
                // VARCHAR; for VARCHAR the sizes must also match, e.g. VARCHAR(10) against
                // VARCHAR(20) rejects the node.
                if (groupingType is null || outputSymbolType is null || groupingType.Value != outputSymbolType.Value
                    || (outputSymbolType.Value switch
                    {
                        SqlType.Date or SqlType.Integer or SqlType.Varchar => false,
                        _ => true
                    })
                    || (outputSymbolType.Value == SqlType.Varchar
                        && !object.Equals(groupingType.Size, outputSymbolType.Size)))
                {
                    return false;
                }

                // A declared character set is accepted only when its alias is Unicode, compared
                // without case.
                if (output[index].CharacterSet.HasValue
                    && !string.Equals(output[index].CharacterSet.Value.ServerCharacterSet.Alias.Text, "Unicode", StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }

                keys.Add(column);
            }

            // HASH BY may name only key output columns, and LOCAL ORDER BY must list the RETURNS
            // columns in their exact order.
            if (hashBy.Columns.Any(column => !names.Take(arguments.Count).Any(name => SameName(column, name, ctx)))
                || orderBy.Columns.Where((column, index) => column.Expr is not ISqlName name || !SameName(name, names[index], ctx)).Any())
            {
                return false;
            }

            // An AS column list overrides the RETURNS names and must have one simple name per
            // output column.
            if (node.AsClause.Value is TdAsClause { ColumnNameList.HasValue: true } asClause)
            {
                var aliases = asClause.ColumnNameList.Value.ColumnNames;
                if (aliases.Count != names.Count || aliases.Any(alias => alias is not SqlSimpleName))
                {
                    return false;
                }

                names = aliases.ToList();
            }
            else if (node.ColumnNamesSequence.HasValue)
            {
                // Otherwise a separate column-name sequence can rename the output, again one
                // single name per column.
                var aliases = node.ColumnNamesSequence.Value.ColumnNames;
                if (aliases.Count != names.Count || aliases.Any(alias => alias is not SqlSingleNameExpr))
                {
                    return false;
                }

                // Single-name expressions are turned into simple names so both alias paths give
                // the same SqlName list.
                names = aliases.OfType<SqlSingleNameExpr>().Select(alias => Sql.SimpleName(alias.Name)).ToList<SqlName>();
            }

            // Keys are the original qualified column expressions; Names ends with the period
            // column's name.
            input = new Input { Source = sourceName, Period = period, Keys = keys, Names = names };
            return true;
        }

        /// <summary>
        /// The whole table function is replaced by NewNode, so the visitor does not descend into
        /// its children.
        /// </summary>
        protected override void BeforeChildren(TdTableFunction node, T12ToSnowReplacerContext ctx, ref Input input)
        {
            ctx.Visitor.SkipChildren();
        }

        /// <summary>
        /// Builds the replacement from the inside out; each layer reads the previous one through an
        /// aliased derived table.
        /// </summary>
        protected override SqlFromElement NewNode(TdTableFunction node, T12ToSnowReplacerContext ctx, ref Input input)
        {
            // Keys are renamed ssc_normalize_key_0, _1, ... so later layers can partition and
            // group by them without the source table name.
            var keyNames = input.Keys.Select((key, index) => $"ssc_normalize_key_{index}").ToList();
            var keysWithNames = keyNames.Select<string, SqlExpr>(name => Sql.SingleNameExpr(name)).ToList();
            var priorKeys = input.Keys.Select((key, index) => Alias(key, Sql.SimpleName(keyNames[index]))).ToList();

            // The period is split into begin and end columns so the window functions can order by
            // and compare dates.
            priorKeys.Add(Alias(Call("PERIOD_BEGIN", input.Period), Sql.SimpleName(BeginColumn)));
            priorKeys.Add(Alias(Call("PERIOD_END", input.Period), Sql.SimpleName(EndColumn)));

            var source = Sql.TableOrQueryFactor(Sql.SimpleName(input.Source.Name), null);
            // DISTINCT removes repeated key/begin/end rows before the windows run.
            var priorNamesQuery = Select(priorKeys, source);
            priorNamesQuery = priorNamesQuery.Copy(
                priorNamesQuery.SelectBody.Copy(Sequence.Create<ISqlSelectBodyStartOption>(Sql.SetQuantifierDistinct()), null, null, ctx),
                null, null, null, ctx);

            // ROWS BETWEEN UNBOUNDED PRECEDING AND 1 PRECEDING covers only earlier rows, so the
            // first row of each key gets a null MAX.
            var priorFrame = Sql.WindowFrameClause(Sql.RowsUnit(), Sql.WindowFrameExtent(
                Sql.WindowFrameBetween(Sql.UnboundedPreceding(), Sql.WindowFramePreceding(Sql.LiteralExpr(1)))), null);
            // PriorColumn holds the largest end among earlier rows of the same keys, in the
            // begin/end order set by Window.
            var priorQuery = Select(new List<SqlExpr>
            {
                Sql.SingleNameExpr("*"),
                Alias(Window("MAX", Sql.SingleNameExpr(EndColumn), keysWithNames, priorFrame), Sql.SimpleName(PriorColumn))
            }, Wrap(priorNamesQuery, "ssc_normalize_input"));
            var begin = Sql.SingleNameExpr(BeginColumn);
            var prior = Sql.SingleNameExpr(PriorColumn);
            // Flags rows that start a new island: the first branch tests begin for null and yields
            // 0, and the second yields 1 when prior passes its null test or begin is strictly
            // after prior. For [1,3), [2,5), [7,8): row two has prior 3 and begin 2, flag 0; row
            // three has prior 5 and begin 7, flag 1. A begin equal to prior is not greater, so
            // meeting periods join one island.
            var isNewIsland = Sql.CaseExpr(null,
                Sequence.Create<SqlCaseOption>(
                    Sql.CaseWhen(
                        Sql.NullPredicate(begin, Sql.NullPredicateIsNotNull(null)),
                        Sql.LiteralExpr(0)),
                    Sql.CaseWhen(
                        Sql.Or(
                            Sql.NullPredicate(prior, Sql.NullPredicateIsNotNull(null)),
                            Sql.Gt(begin, prior, null)
                        ),
                        Sql.LiteralExpr(1)),
                    Sql.CaseElse(Sql.LiteralExpr(0))
                )
            );

            // A running SUM of the flags over the same partition and order numbers islands; flags
            // 1,0,1 give 1,1,2.
            var islands = Window("SUM", isNewIsland, keysWithNames,
                Sql.WindowFrameClause(Sql.RowsUnit(), Sql.WindowFrameExtent(
                        Sql.UnboundedPreceding()), null));

            var withIslands = Select(new List<SqlExpr>
            {
                Sql.SingleNameExpr("*"),
                Alias(islands, Sql.SimpleName(IslandColumn))
            }, Wrap(priorQuery, "ssc_normalize_prior_ends"));

            var outputNames = input.Names;

            // Generated key names are mapped back to the caller's names by position; the period
            // output takes the last name.
            var output = keysWithNames.Select((key, index) => Alias(key, outputNames[index])).ToList();
            output.Add(Alias(Call("PERIOD_CONSTRUCT", Call("MIN", begin), Call("MAX", Sql.SingleNameExpr(EndColumn))),
                input.Names[input.Names.Count - 1]));

            // Grouping by keys plus island number yields one row per merged period.
            var islandsWithNames = keysWithNames.ToList();
            islandsWithNames.Add(Sql.SingleNameExpr(IslandColumn));

            var select = Select(output, Wrap(withIslands, "ssc_normalize_islands"),
                Sql.GroupBy(Sequence.Create<SqlGroupingElement, SqlComma>(
                    islandsWithNames.Select<SqlExpr, SqlGroupingElement>(expression => Sql.GroupingExpr(expression)).ToList(), null, false), null));
            // Marks the original function as transformed for assessment reports, only when the
            // original node still has a plain function expression.
            if (ctx.OriginalNode is TdTableFunction { Function: SqlFunctionExpr resolvedFunction })
            {
                resolvedFunction.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);
            }

            // The result is a parenthesized derived table with the original AS clause's name and
            // its Aas flag.
            return Sql.DerivedTableFactor(Sql.SubQuery(select, true, true),
                TableFactorOptionEmitter.CreateSequence(new ISqlTableFactorOption[]
                {
                    Sql.AsCorrelationName((bool)node.AsClause.Value.Aas, node.AsClause.Value.Name)
                }));
        }

        /// <summary>
        /// Matches TD_NORMALIZE_OVERLAP_MEET either unqualified or qualified by TD_SYSFNLIB, using
        /// resolver name comparison.
        /// </summary>
        private static bool IsBuiltIn(SqlFunctionExpr function, T12ToSnowReplacerContext ctx)
        {
            if (function.Name is SqlSingleNameExpr single && SameName(single, "TD_NORMALIZE_OVERLAP_MEET", ctx))
            {
                return true;
            }

            return function.Name is SqlQualifiedNameExpr
            {
                Left: SqlSingleNameExpr database
            } qualified && SameName(database, "TD_SYSFNLIB", ctx)
            && SameName(qualified.Right, "TD_NORMALIZE_OVERLAP_MEET", ctx);
        }

        /// <summary>
        /// Compares two names via the normalized form of the right one.
        /// </summary>
        private static bool SameName(ISqlName left, ISqlName right, T12ToSnowReplacerContext ctx)
        {
            return SameName(left, right.GetName(NameFormat.Normalized), ctx);
        }

        /// <summary>
        /// Names are equal when their resolver keys are equal; a null key from the left name counts
        /// as different.
        /// </summary>
        private static bool SameName(ISqlName left, string right, T12ToSnowReplacerContext ctx)
        {
            return ctx.SymbolResolver.KeyFactory.CreateKey(left.GetName(NameFormat.Normalized))
                ?.Equals(ctx.SymbolResolver.KeyFactory.CreateKey(right)) == true;
        }

        /// <summary>
        /// Finds the type of a source column for the key type check; returns null when a lazy
        /// column reference cannot be resolved.
        /// </summary>
        private static SqlSymbolType GetGroupingType(SqlQualifiedNameExpr column, T12ToSnowReplacerContext ctx)
        {
            var key = ctx.SymbolResolver.KeyFactory.CreateKey(column.GetName(NameFormat.Normalized));
            var symbol = ctx.SymbolResolver.GetSymbol(key);
            // A lazy column symbol is replaced by the column it points to before the checks below.
            if (symbol is ILazyColumnNameSymbol lazyColumn
                && (symbol = lazyColumn.GetReferencedColumn()) is null)
            {
                return null;
            }

            // A column defined by CAST takes the cast's target type, which keeps its declared size
            // for the VARCHAR comparison.
            if (symbol is ILazyColumnExpressionSymbol { NodeReference: SqlCastSpecification
                {
                    Target: SqlCastTargetType
                        {
                            TypeTarget: { } target
                        }
                    }
                })
            {
                return ctx.SymbolResolver.KeyFactory.TypeAnalyzer.CreateType(target);
            }

            // Anything else is typed by the type solver, resolving symbols through the same
            // resolver.
            return ctx.TypeSolver.GetType(column, symbolKey => ctx.SymbolResolver.GetSymbol(symbolKey));
        }

        /// <summary>
        /// Wraps an expression as "expr AS name".
        /// </summary>
        private static SqlExpr Alias(SqlExpr expression, SqlName name)
        {
            return Sql.ExprAlias(expression, Sql.AsClause(name, true));
        }

        /// <summary>
        /// Builds name(arg1, arg2, ...) with the arguments comma-separated in the given order.
        /// </summary>
        private static SqlFunctionExpr Call(string name, params SqlExpr[] arguments)
        {
            return Sql.FunctionExpr(Sql.SingleNameExpr(name),
                Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(
                    arguments.Select<SqlExpr, SqlArgumentBase>(argument => Sql.Argument(argument)).ToList(), null, false)));
        }

        /// <summary>
        /// Builds SELECT columns FROM source, appending an optional clause such as GROUP BY after
        /// FROM.
        /// </summary>
        private static SqlSelect Select(List<SqlExpr> columns, SqlFromElement source,
            SqlSelectBodyClause extra = null)
        {
            var clauses = new List<SqlSelectBodyClause> { Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(source)) };
            if (extra != null) clauses.Add(extra);

            return Sql.Select(Sql.SelectBody(null, Sequence.Create<SqlExpr, SqlComma>(columns, null, false), clauses));
        }

        /// <summary>
        /// Turns a query into a parenthesized subquery with a correlation name, so the next layer
        /// can select from it.
        /// </summary>
        private static SqlDerivedTableFactor Wrap(SqlSelect query, string alias)
        {
            return Sql.DerivedTableFactor(Sql.SubQuery(query, true, true),
                TableFactorOptionEmitter.CreateSequence(new ISqlTableFactorOption[]
                {
                    Sql.AsCorrelationName(null, Sql.SimpleName(alias))
                }));
        }

        /// <summary>
        /// Builds name(argument) OVER (PARTITION BY keys ORDER BY begin, end NULLS LAST frame);
        /// both windows in NewNode share this order, so prior ends and island numbers follow the
        /// same row sequence.
        /// </summary>
        private static SqlExpr Window(string name, SqlExpr argument,
            List<SqlExpr> keys,
            SqlWindowFrameClause frame)
        {
            var specification = Sql.WindowSpecification(null,
                Sql.WindowPartitionClause(null, (Sequence<SqlExpr, SqlComma>)keys),
                Sql.OrderBy(Sequence.Create<SqlOrderByValue, SqlComma>(
                    Sql.OrderDirection(Sql.SingleNameExpr(BeginColumn), null,
                        Sql.NullsFirstLast(NullDirection.Last)),
                    Sql.OrderDirection(Sql.SingleNameExpr(EndColumn), null,
                        Sql.NullsFirstLast(NullDirection.Last)))),
                frame
            );
            return Sql.CompositeFunction(Sql.SingleNameExpr(name),
                Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(Sql.Argument(argument))),
                Sequence.Create<ISqlPostFunction>(Sql.OverExpression(specification))
            );
        }

        /// <summary>
        /// Holds what IsApplicable found for NewNode: the CTE name, the period column, one
        /// qualified key column per VARIANT_TYPE argument, and the output names with the period
        /// name last.
        /// </summary>
        public struct Input
        {
            public SqlSingleNameExpr Source;
            public SqlQualifiedNameExpr Period;
            public List<SqlExpr> Keys;
            public List<SqlName> Names;
        }
    }
}
