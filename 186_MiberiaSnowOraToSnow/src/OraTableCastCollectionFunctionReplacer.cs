using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Replaces an Oracle TABLE(...) collection function in a table position.
    ///
    /// When TABLE(...) flattens a collection value (a collection cast or a
    /// MULTISET over a subquery), it is translated with Snowflake's
    /// FLATTEN( INPUT => expr ) table function:
    ///   * If the source reads no names from outside its own scope, the result is
    ///     a derived table whose single column is VALUE aliased "COLUMN_VALUE":
    ///     ( SELECT VALUE AS COLUMN_VALUE FROM TABLE( FLATTEN( INPUT => expr ) ) )
    ///   * If the source is correlated and contains a subquery, the node is kept
    ///     and an issue is reported.
    ///   * Otherwise the node becomes TABLE( FLATTEN( INPUT => expr ) ) keeping
    ///     its correlation name.
    /// TABLE(...) under an UPDATE statement and any other TABLE(...) are left as is.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraTableCastCollectionFunctionReplacer
        : OraSingleReplaceAstDelegate<SqlTableFunctionFactor, SqlTableFactor, OraToSnowContext>
    {
        protected override SqlTableFactor NewNode(SqlTableFunctionFactor node, OraToSnowContext ctx)
        {
            // TABLE(...) directly under an UPDATE statement is not rewritten.
            if (ctx.Parent is SqlUpdateStatement)
            {
                // An UPDATE target keeps Oracle's TABLE(...) form, so no FLATTEN is produced
                // there.
                return node;
            }

            if (IsCollectionUnnest(node, ctx))
            {
                var source = GetFlattenInput(node);
                if (source != null)
                {
                    // The scope check runs on the node as it was before this pass, because the
                    // current argument may already have been rewritten. If the original has no
                    // expression, the source is treated as reading nothing from outside.
                    var originalSource = ((ctx.OriginalNode as SqlTableFunctionFactor) ?? node).TableArguments.GetExpr();
                    if (originalSource == null || !ReadsNamesFromOutsideItsOwnScope(originalSource, ctx))
                    {
                        // An uncorrelated source becomes a derived table exposing COLUMN_VALUE, so
                        // references to COLUMN_VALUE keep resolving.
                        return BuildFlattenDerivedTable(node, source);
                    }

                    if (ContainsSubQuery(originalSource))
                    {
                        // A correlated source with a subquery has no rewrite. The node is kept and
                        // the issue is attached before it.
                        EwiProcessor.AddEwiDecoration(node, ctx,
                            IssueName.CorrelatedCollectionTableFunctionNotSupported, CommentPos.Before);
                        return node;
                    }

                    // A correlated source without a subquery is flattened in place, keeping its
                    // correlation name.
                    return BuildFlattenTableFunction(node, source);
                }
            }

            return node;
        }

        /// <summary>
        /// True when the expression contains a subquery marked as correlated, or
        /// a qualified name whose qualifier is not a range variable visible in
        /// its own scope.
        /// </summary>
        private static bool ReadsNamesFromOutsideItsOwnScope(SqlExpr expr, OraToSnowContext ctx)
        {
            // Correlation of subqueries is taken from decorations set by an earlier pass. Any
            // subquery anywhere in the expression, including the root itself, marked Correlated or
            // CorrelatedScalar is enough.
            if (SelfAndDescendants(expr).OfType<SqlSubQuery>()
                .Any(subQuery => IsCorrelatedByPreProcess(subQuery, ctx)))
            {
                return true;
            }

            // The root scope starts with no inherited names. Range variables are compared
            // ordinally after OraIdentifierUtils normalization, so a qualifier only matches when
            // the two spellings normalize to the same string.
            return ScopeReadsNameFromOutside(expr, new HashSet<string>(StringComparer.Ordinal));
        }

        private static bool ScopeReadsNameFromOutside(ICompound scopeRoot, HashSet<string> namesFromEnclosingScopes)
        {
            IReadOnlyList<SqlSelectBody> nestedBlocks;
            var ownNodes = SplitScope(scopeRoot, out nestedBlocks);

            // This is a copy, so names added in this scope never reach sibling or enclosing
            // scopes.
            var visibleNames = new HashSet<string>(namesFromEnclosingScopes, StringComparer.Ordinal);
            // Reference equality is used so that only the exact name node of a function call is
            // excluded. Another node with the same text elsewhere is still checked.
            var calleeNames = new HashSet<ICompound>(ReferenceEqualityComparer.Instance);
            var qualifiedReferences = new List<SqlExprName>();

            foreach (var ownNode in ownNodes)
            {
                if (ownNode is ISqlTableReference tableReference)
                {
                    AddVisibleRangeVariables(visibleNames, tableReference);
                }
                else if (ownNode is SqlAsCorrelationName correlationName)
                {
                    OraIdentifierUtils.AddRangeVariable(visibleNames, correlationName.CorrelationName.Value);
                }
                else if (ownNode is SqlFunctionExpr functionExpr)
                {
                    calleeNames.Add(functionExpr.Name);
                }

                // Only names with two or more parts are checked. A bare column name is never
                // treated as reading from outside. For example, a.x is checked against "a", and
                // pkg.f is checked too unless it is the callee of a function call.
                if (ownNode is SqlExprName exprName && exprName.Names.Skip(1).Any())
                {
                    qualifiedReferences.Add(exprName);
                }
            }

            // The first part of a qualified name is normalized before lookup, so it matches range
            // variables stored through AddRangeVariable.
            if (qualifiedReferences.Any(reference =>
                !calleeNames.Contains(reference)
                && !visibleNames.Contains(OraIdentifierUtils.NormalizeIdentifier(reference.Names.First()))))
            {
                return true;
            }

            // Blocks inside a FROM clause do not see the range variables of their siblings.
            var blocksBlindToTheirSiblings = CollectBlocksBlindToTheirSiblings(ownNodes);
            // Each outermost nested block is checked recursively. A block inside a FROM clause
            // inherits only the enclosing scopes' names. Any other nested block, for example one
            // in WHERE, also sees this scope's range variables.
            return nestedBlocks.Any(block => ScopeReadsNameFromOutside(
                block,
                blocksBlindToTheirSiblings.Contains(block) ? namesFromEnclosingScopes : visibleNames));
        }

        private static HashSet<ICompound> CollectBlocksBlindToTheirSiblings(IReadOnlyList<ICompound> ownNodes)
        {
            var blocks = new HashSet<ICompound>(ReferenceEqualityComparer.Instance);
            foreach (var fromClause in ownNodes.OfType<SqlFromClause>())
            {
                // All select bodies under the FROM clause are collected at any depth. Only the
                // outermost ones are later looked up here.
                foreach (var block in fromClause.DescendentCompounds(false).OfType<SqlSelectBody>())
                {
                    blocks.Add(block);
                }
            }

            return blocks;
        }

        /// <summary>
        /// Splits the nodes under the scope root into the nodes owned by this scope
        /// and the outermost select blocks nested into it.
        /// </summary>
        private static IReadOnlyList<ICompound> SplitScope(ICompound scopeRoot, out IReadOnlyList<SqlSelectBody> nestedBlocks)
        {
            var allNodes = SelfAndDescendants(scopeRoot).ToList();
            var blocks = allNodes.OfType<SqlSelectBody>()
                .Where(block => !ReferenceEquals(block, scopeRoot))
                .ToList();

            var insideANestedBlock = new HashSet<ICompound>(ReferenceEqualityComparer.Instance);
            foreach (var block in blocks)
            {
                // The block itself is skipped, so an outermost block is never marked as nested.
                // Blocks under it are marked as nested, and their nodes are left to the recursive
                // call.
                foreach (var descendant in block.DescendentCompounds(false)
                    .Where(descendant => !ReferenceEquals(descendant, block)))
                {
                    insideANestedBlock.Add(descendant);
                }
            }

            // Only blocks not inside another nested block are returned. Deeper blocks are reached
            // through recursion.
            nestedBlocks = blocks.Where(block => !insideANestedBlock.Contains(block)).ToList();
            // Select bodies themselves are never own nodes. A nested block's contents belong to
            // that block's scope, not to this one.
            return allNodes
                .Where(ownNode => !(ownNode is SqlSelectBody) && !insideANestedBlock.Contains(ownNode))
                .ToList();
        }

        private static bool IsCorrelatedByPreProcess(SqlSubQuery subQuery, OraToSnowContext ctx)
        {
            var subQueryType = Decorations.GetDecorationSubQueryType(subQuery, ctx.ItemInstance);
            return subQueryType == SubQueryTypes.CorrelatedNonScalar || subQueryType == SubQueryTypes.CorrelatedScalar;
        }

        private static bool ContainsSubQuery(SqlExpr expr)
        {
            return SelfAndDescendants(expr).Any(compound => compound is SqlSubQuery);
        }

        private static void AddVisibleRangeVariables(HashSet<string> rangeVariables, ISqlTableReference tableReference)
        {
            // When a table has an alias, only the alias becomes visible, not the table name.
            var alias = tableReference.GetTableAlias();
            if (alias != null)
            {
                OraIdentifierUtils.AddRangeVariable(rangeVariables, alias);
                return;
            }

            OraIdentifierUtils.AddRangeVariable(rangeVariables, tableReference.GetName());
        }

        private static IEnumerable<ICompound> SelfAndDescendants(ICompound root)
        {
            return root.DescendentCompounds(false).Prepend<ICompound>(root);
        }

        private static SqlTableFactor BuildFlattenTableFunction(
            SqlTableFunctionFactor node, SqlExpr sourceExpr)
        {
            var newArgList = Sql.ArgumentList(new List<SqlArgumentBase> {
                Sql.Argument(BuildFlattenCall(sourceExpr))});

            var options = new List<ISqlTableFactorOption>();
            // The alias is rebuilt from its emitted text as a new simple name, with AS. The
            // derived-table form reuses the original option node instead.
            var aliasName = node.GetOption<SqlAsCorrelationName>()?
                .CorrelationName.Value?
                .GetName(NameFormat.Emit);
            if (aliasName != null)
            {
                options.Add(Sql.AsCorrelationName(true, Sql.SimpleName(aliasName)));
            }

            return Sql.TableValuedFunctionCall(
                Sql.SimpleName("TABLE"), newArgList, options);
        }

        private static SqlExpr BuildFlattenCall(SqlExpr sourceExpr)
        {
            return Sql.FunctionExpr(
                Sql.SingleNameExpr("FLATTEN"),
                Sql.ArgumentList(new List<SqlArgumentBase> {
                    Sql.NamedArgument(Sql.SimpleName("INPUT"), sourceExpr)}));
        }

        /// <summary>
        /// True when the node flattens a collection value: a cast to a collection
        /// type, a collection aggregate cast, or a MULTISET cast over a subquery.
        /// </summary>
        private static bool IsCollectionUnnest(SqlTableFunctionFactor node, OraToSnowContext ctx)
        {
            var tableArgumentsExpr = node.TableArguments.GetExpr();

            // A SYS_REFCURSOR cast target is checked on the current node, not on the pre-pass
            // original.
            var multisetOfCollectionSource = (tableArgumentsExpr as SqlCastSpecification)
                ?.Target as SqlCastTargetType;
            if (multisetOfCollectionSource != null
                && multisetOfCollectionSource.TypeTarget.Value == SqlType.Cursor)
            {
                return true;
            }

            // The cast is looked up on the node as it was before this pass.
            var originalProjection = ((ctx.OriginalNode as SqlTableFunctionFactor) ?? node).TableArguments.GetExpr();

            var collectionCast = originalProjection as OraCastFunction;
            if (collectionCast != null && CastUtilities.IsMultisetCast(collectionCast))
            {
                // A MULTISET cast only counts when the current argument is already a subquery.
                // Otherwise the result is false, without falling through to the collection-cast
                // check.
                return tableArgumentsExpr is SqlSubQuery; // MULTISET over a query
            }

            return IsCollectionCast(originalProjection);
        }

        /// <summary>
        /// A collection-producing cast: CAST(<anything> AS <collection type>), or
        /// a subquery whose single projected column is such a cast.
        /// </summary>
        private static bool IsCollectionCast(SqlExpr expr)
        {
            var cast = expr as OraCastFunction;
            if (cast != null)
            {
                return CastUtilities.IsCollectionAggregateCast(cast);
            }

            var subQuery = expr as SqlSubQuery;
            if (subQuery != null)
            {
                // A subquery counts only when it projects exactly one column. Nested subqueries
                // are followed recursively.
                var projection = CastUtilities.GetSingleProjectedColumn(subQuery);
                if (projection != null)
                {
                    return IsCollectionCast(projection.GetExpr());
                }
            }

            return false;
        }

        /// <summary>
        /// The expression to feed into FLATTEN(INPUT => ...).
        ///
        /// The operand of a cast is used in place of the cast. A subquery without
        /// its own parentheses is rebuilt as a parenthesized subquery.
        /// </summary>
        private static SqlExpr GetFlattenInput(SqlTableFunctionFactor node)
        {
            var sourceExpr = node.TableArguments.GetExpr();

            var cast = sourceExpr as SqlCastSpecification;
            if (cast != null)
            {
                // The cast is dropped and its operand is used, because FLATTEN takes the value
                // itself.
                sourceExpr = cast.CastOperand.Operand.Value1;
            }

            var subQuery = sourceExpr as SqlSubQuery;
            // A bare subquery is wrapped in parentheses so it is valid as the INPUT argument.
            return subQuery != null && !subQuery.Lpar.HasValue
                ? Sql.SubQuery(subQuery.QueryExpression, true, true)
                : sourceExpr;
        }

        /// <summary>
        /// Replaces TABLE(<cast source>) with a derived table around the FLATTEN call,
        /// keeping the node's correlation name:
        ///
        ///   ( SELECT VALUE AS COLUMN_VALUE
        ///       FROM TABLE( FLATTEN( INPUT => <source> ) ) )
        /// </summary>
        private static SqlTableFactor BuildFlattenDerivedTable(
            SqlTableFunctionFactor node, SqlExpr sourceExpr)
        {
            var projectedItem = Sql.ExprAlias(
                Sql.SingleNameExpr("VALUE"),
                Sql.AsClause(Sql.SimpleName("COLUMN_VALUE"), true));

            var tableValuedFunctionCall = Sql.TableValuedFunctionCall(
                Sql.SimpleName("TABLE"),
                Sql.ArgumentList(new List<SqlArgumentBase> {
                    Sql.Argument(BuildFlattenCall(sourceExpr))}));

            var fromClause = Sql.FromClause(true,
                Sequence.Create<SqlFromElement, SqlComma>(tableValuedFunctionCall));

            var querySpec = Sql.Select(
                Sql.SelectBody(null,
                    Sequence.Create<SqlExpr, SqlComma>(projectedItem),
                    Sequence.Create<SqlSelectBodyClause>(fromClause)),
                null, null, null);

            var options = new List<ISqlTableFactorOption>();
            var aliasName = node.GetOption<SqlAsCorrelationName>();
            if (aliasName != null)
            {
                // The original correlation-name option is attached to the derived table, so outer
                // references to the alias still resolve.
                options.Add(aliasName);
            }

            return Sql.DerivedTableFactor(
                Sql.SubQuery(querySpec, true, true), options);
        }
    }
}
