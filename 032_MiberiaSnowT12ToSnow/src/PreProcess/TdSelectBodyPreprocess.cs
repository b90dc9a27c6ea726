/*
 * Attaches decorations to each select body as the tree is walked, using two scope stacks held on
 * the shared context. BeforeChildren pushes a named-alias scope and a projected-column scope for
 * the body and records the derived tables and row-source references. Visit marks period-typed
 * columns and runs the fixed-interval plan reader. AfterChildren pops both scopes, stores the
 * alias indexes, and saves the projected-column data. Each push in BeforeChildren must be matched
 * by a pop in AfterChildren, or sibling and parent bodies would read the wrong scope.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using SnowFlake.Common.Script.Ast;
using System.Linq;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdSelectBodyPreprocess : BaseSearchAstDelegate<SqlSelectBody, T12PreProcessContext>
    {
        /// <summary>
        /// Matched case-insensitively against function call names in IsPeriodValue, so a
        /// PERIOD(...) constructor counts as a period value without type resolution.
        /// </summary>
        private const string TdPeriodConstructorName = "PERIOD";

        private readonly TdBindingTransformer tdBindingTransformer;
        private readonly ITdFixedIntervalExpandOnPlanReader fixedIntervalExpandOnPlanReader;

        [ImportingConstructor]
        public TdSelectBodyPreprocess(
            TdBindingTransformer tdBindingTransformer,
            ITdFixedIntervalExpandOnPlanReader fixedIntervalExpandOnPlanReader)
        {
            this.tdBindingTransformer = tdBindingTransformer;
            this.fixedIntervalExpandOnPlanReader = fixedIntervalExpandOnPlanReader;
        }

        protected override void BeforeChildren(SqlSelectBody node, T12PreProcessContext ctx)
        {
            ctx.NamedSelectAliasScopes.Push(new TdNamedSelectAliasScope(node));
            // The peek must happen before this body pushes its own scope, or TryPeek would return
            // the new scope. A parent that is still inside its FROM clause records this body as
            // one of its row sources.
            if (ctx.ProjectedColumnReferenceScopes.TryPeek(out TdProjectedColumnReferenceScope parentScope) &&
                parentScope.IsInFromClause)
            {
                parentScope.AddFromClauseSelectBody(node);
            }
            ctx.ProjectedColumnReferenceScopes.Push(new TdProjectedColumnReferenceScope(node));
            // Only references that resolve to tables in this body's own FROM clause are marked.
            DecorateRowSourceColumnReferencePositions(node, ctx);
            TdSelectBodyNameSourceCollector.Decorate(node, ctx);
            TdFormatCastConsumer.SaveSortsByProjectedColumn(node, ctx.ItemInstance);
        }

        protected override void AfterChildren(SqlSelectBody node, T12PreProcessContext ctx)
        {
            if (node is TdSelectBody tdSelectBody)
            {
                // These two decorations run even when the scope stacks are empty and the method
                // returns early below.
                TdBareActivityCountInto.Decorate(tdSelectBody, ctx, tdBindingTransformer);
                TdHandlerCapturedSqlCodeErrorText.Decorate(tdSelectBody, ctx, tdBindingTransformer);
            }

            // Guards against popping an empty stack. When this happens, no alias indexes or
            // projected-column data are stored for this node.
            if (ctx.NamedSelectAliasScopes.Count == 0 ||
                ctx.ProjectedColumnReferenceScopes.Count == 0)
            {
                return;
            }

            var scope = ctx.NamedSelectAliasScopes.Pop();
            TdDecorations.SetNamedSelectAliasColumnIndexes(node, ctx.ItemInstance, scope.Indexes);

            var projectedColumnScope = ctx.ProjectedColumnReferenceScopes.Pop();

            // The popped scope is saved only if it was pushed for this same node. Otherwise it is
            // dropped, and the inliner and the classifier do not run.
            if (ReferenceEquals(projectedColumnScope.SelectBody, node))
            {
                projectedColumnScope.Save(ctx.ItemInstance);
                TdPictureProjectionReferenceInliner.Decorate(
                    node,
                    ReadsNoOuterQuery(node, ctx),
                    ctx.SymbolResolver,
                    ctx.ItemInstance);
                TdDerivedPictureReaderClassifier.Decorate(node, ctx.ItemInstance);
            }
        }

        protected override void Visit(SqlSelectBody node, T12PreProcessContext ctx)
        {
            // Only the first period-typed column gets the decoration, at its position in the full
            // column list.
            if (TryGetFirstPeriodColumnIndex(node.Columns, ctx, out int periodColumnIndex))
            {
                Decorations.SetDecorationFirstPeriodColumn(node.Columns[periodColumnIndex], ctx.ItemInstance);
            }

            fixedIntervalExpandOnPlanReader.Decorate(node, ctx);
            DecorateNormalizePeriodColumn(node, ctx);
        }

        private static void DecorateNormalizePeriodColumn(SqlSelectBody node, T12PreProcessContext ctx)
        {
            // Acts only on a select with a NORMALIZE start option. Only the first column that
            // holds a period value is marked.
            if (!node.StartOptions.OfType<TdNormalizeSetQuantifier>().Any())
            {
                return;
            }

            foreach (SqlExpr column in node.Columns)
            {
                var value = column;
                // An alias is unwrapped so that its inner expression is checked, but the
                // decoration is still set on the alias column itself.
                if (column is SqlExprAlias alias)
                {
                    value = alias.Expr;
                }

                // Error columns are skipped, so they are never marked even if they would type as a
                // period.
                if (!value.IsError &&
                    IsPeriodValue(value, ctx))
                {
                    TdDecorations.SetNormalizePeriodColumn(column, ctx.ItemInstance);
                    return;
                }
            }
        }

        private static bool IsPeriodValue(SqlExpr value, T12PreProcessContext ctx)
        {
            if (value is SqlFunctionExpr functionExpr &&
                functionExpr.GetNodeName().Equals(TdPeriodConstructorName, System.StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            // When the expression is not a PERIOD constructor call, the type solver decides,
            // resolving names through the context's symbol resolver.
            return TdTypeSolver.Instance.GetType(value, key => ctx.SymbolResolver.GetSymbol(key)) == (SqlType)TdType.Period;
        }

        /// <summary>
        /// Returns false as soon as any WITH ancestor is found. A select body ancestor also returns
        /// false unless a FROM clause was passed since the walk began or since the previous select
        /// body. For example, a body nested under another select body with no FROM clause between
        /// them gives false.
        /// </summary>
        private static bool ReadsNoOuterQuery(SqlSelectBody node, T12PreProcessContext ctx)
        {
            var crossedFromClause = false;

            foreach (Compound ancestor in ctx.GetParents())
            {
                // The node itself can appear among the parents. It is skipped so that it is not
                // treated as an enclosing query.
                if (ReferenceEquals(ancestor, node))
                {
                    continue;
                }

                switch (ancestor)
                {
                    case SqlWithCte:
                        return false;
                    case SqlFromClause:
                        crossedFromClause = true;
                        continue;
                    case SqlSelectBody when !crossedFromClause:
                        return false;
                    case SqlSelectBody:
                        // Passing an enclosing select body through its FROM clause resets the
                        // flag. The next select body must again be reached through a FROM clause.
                        crossedFromClause = false;
                        continue;
                }
            }

            return true;
        }

        private static void DecorateRowSourceColumnReferencePositions(
            SqlSelectBody node,
            T12PreProcessContext ctx)
        {
            if (node.FromClause is null)
            {
                return;
            }

            // The table names come only from this body's FROM clause, not from any enclosing
            // query.
            var rowSourceTableNames = TdSqlNameResolution.CollectRowSourceTableNames(new Compound[]
            {
                node.FromClause
            });

            foreach (var column in node.Columns)
            {
                TdSqlNameResolution.MarkRowSourceColumnReferencePositions(
                    column,
                    rowSourceTableNames,
                    ctx.ItemInstance);
            }

            foreach (var clause in node.SelectBodyClauses)
            {
                // INTO clauses are excluded, so their targets never get a row-source position
                // decoration.
                if (clause is SqlInto)
                {
                    continue;
                }

                TdSqlNameResolution.MarkRowSourceColumnReferencePositions(
                    clause,
                    rowSourceTableNames,
                    ctx.ItemInstance);
            }
        }

        /// <summary>
        /// The returned index counts every column, error columns included, so the caller can index
        /// the full column list. For example, with columns [error, a, p] where p is a period, the
        /// result is 2.
        /// </summary>
        private static bool TryGetFirstPeriodColumnIndex(
            IEnumerable<SqlExpr> columnList,
            T12PreProcessContext ctx,
            out int periodColumnIndex)
        {
            var columnIndex = 0;
            foreach (var columnExpr in columnList)
            {
                if (columnExpr.IsError)
                {
                    columnIndex++;
                    continue;
                }

                if (TdTypeSolver.Instance.GetType(columnExpr, key => ctx.SymbolResolver.GetSymbol(key)) == (SqlType)TdType.Period)
                {
                    periodColumnIndex = columnIndex;
                    return true;
                }

                columnIndex++;
            }

            // The -1 value goes with a false result. The caller reads the index only when the
            // method returns true.
            periodColumnIndex = -1;
            return false;
        }
    }
}
