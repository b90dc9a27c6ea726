/*
 * Replaces a reference to a SQL Server catalog view column that Snowflake lacks with a constant,
 * or declines so the caller keeps the reference. TryBuild looks the object and column up in
 * FixedValueColumns. BuildLiteral then picks the literal: NULL, the entry's text, a zero, or, for
 * booleans, 1/0 or TRUE/FALSE. The boolean form depends on what ConsumerOf finds while walking the
 * enclosing nodes from ctx.GetParents() outward, where index 0 is nearest. A reference in an ORDER
 * BY that may name another select item is never replaced. Set operation branch lists are gathered
 * lazily, once per set operation, in a weak cache shared by all calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Collections;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// A built-in catalog view column SQL Server carries but Snowflake does not. The column holds a
    /// fixed value for all data - a feature flag, a feature state, the constant table kind behind
    /// <c>sys.tables.temporal_type</c>. <see cref="FixedValueColumns"/> names each such column and
    /// the value that replaces a reference to it.
    /// </summary>
    public static class SystemCatalogFeatureAbsentColumn
    {
        /// <summary>
        /// Text of the integer literal emitted for a boolean that is on and consumed as a number.
        /// </summary>
        public const string OneText = "1";

        private const string FalseText = "FALSE";

        private const string NullText = "NULL";

        private const string ZeroText = "0";

        private const string TrueText = "TRUE";

        /// <summary>
        /// Already quoted, so it is emitted as a string literal exactly as written.
        /// </summary>
        private const string NonTemporalTableText = "'NON_TEMPORAL_TABLE'";

        /// <summary>
        /// Shared node factory behind every literal and cast built here.
        /// </summary>
        private static readonly SqlEmit Sql = SqlEmit.Instance;

        /// <summary>
        /// The branch list of each set operation already collected, so that it is gathered once per
        /// set operation rather than once per query asking.
        /// </summary>
        private static readonly ConditionalWeakTable<SqlSetOperation, Lazy<SetOperationBranchList>> BranchListsBySetOperation = new();

        /// <summary>
        /// The source object, then each of its columns Snowflake omits, with the value SQL Server
        /// reports in that column.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, FixedValue>> FixedValueColumns =
            new(StringComparer.OrdinalIgnoreCase)
            {
                ["SYS.DATABASES"] = new(StringComparer.OrdinalIgnoreCase)
                {
                    ["IS_PUBLISHED"] = new(LiteralKind.Boolean),
                    ["IS_SUBSCRIBED"] = new(LiteralKind.Boolean),
                    ["IS_MERGE_PUBLISHED"] = new(LiteralKind.Boolean),
                    ["IS_DISTRIBUTOR"] = new(LiteralKind.Boolean),
                    ["IS_IN_STANDBY"] = new(LiteralKind.Boolean),
                    ["IS_AUTO_SHRINK_ON"] = new(LiteralKind.Boolean),
                    ["IS_DATE_CORRELATION_ON"] = new(LiteralKind.Boolean),
                    ["IS_NUMERIC_ROUNDABORT_ON"] = new(LiteralKind.Boolean),
                    ["IS_BROKER_ENABLED"] = new(LiteralKind.Boolean),
                    ["IS_AUTO_CLOSE_ON"] = new(LiteralKind.Boolean),
                    ["IS_TRUSTWORTHY_ON"] = new(LiteralKind.Boolean),
                    ["SNAPSHOT_ISOLATION_STATE"] = new(LiteralKind.Integer),
                    ["SOURCE_DATABASE_ID"] = new(LiteralKind.Null),
                    ["GROUP_DATABASE_ID"] = new(LiteralKind.Null),
                },
                ["SYS.INDEX_COLUMNS"] = new(StringComparer.OrdinalIgnoreCase)
                {
                    ["PARTITION_ORDINAL"] = new(LiteralKind.Integer),
                },
                ["SYS.TABLES"] = new(StringComparer.OrdinalIgnoreCase)
                {
                    ["TEMPORAL_TYPE"] = new(LiteralKind.Integer, Issue: IssueName.TemporalTableAttributeAsFixedValue),
                    ["TEMPORAL_TYPE_DESC"] = new(LiteralKind.String, Text: NonTemporalTableText, Issue: IssueName.TemporalTableAttributeAsFixedValue),
                    ["IS_TRACKED_BY_CDC"] = new(LiteralKind.Boolean, Issue: IssueName.TableFeatureAttributeAsFixedValue, Stored: true),
                    ["IS_MEMORY_OPTIMIZED"] = new(LiteralKind.Boolean, Issue: IssueName.TableFeatureAttributeAsFixedValue, Stored: true),
                    ["IS_REPLICATED"] = new(LiteralKind.Boolean, Issue: IssueName.TableFeatureAttributeAsFixedValue, Stored: true),
                    ["IS_FILETABLE"] = new(LiteralKind.Boolean, Issue: IssueName.TableFeatureAttributeAsFixedValue, Stored: true),
                    ["FILESTREAM_DATA_SPACE_ID"] = new(LiteralKind.Null, Issue: IssueName.TableFeatureAttributeAsFixedValue),
                },
                ["SYS.INDEXES"] = new(StringComparer.OrdinalIgnoreCase)
                {
                    ["IS_PADDED"] = new(LiteralKind.Boolean),
                    ["IGNORE_DUP_KEY"] = new(LiteralKind.Boolean),
                    ["IS_DISABLED"] = new(LiteralKind.Boolean),
                    ["FILL_FACTOR"] = new(LiteralKind.Integer),
                    ["FILTER_DEFINITION"] = new(LiteralKind.Null),
                    ["ALLOW_PAGE_LOCKS"] = new(LiteralKind.Boolean, On: true),
                    ["ALLOW_ROW_LOCKS"] = new(LiteralKind.Boolean, On: true),
                },
            };

        /// <summary>
        /// Builds the constant that replaces a reference to a catalog column Snowflake omits, and
        /// decorates it with the column's issue when it has one.
        /// </summary>
        public static bool TryBuild(string sourceObjectName, string sourceColumnName, SqlExpr reference, TSqlToSnowContext ctx, IEwiProcessor ewiProcessor, out SqlExpr? constant)
        {
            // Cleared first so every false return leaves the out value null.
            constant = null;
            // A miss on the object or on the column, looked up case-insensitively after
            // CommonUtils.StripIdentifierDelimiters, means the column is not fixed-valued and the
            // reference stays.
            if (string.IsNullOrEmpty(sourceObjectName) ||
                !FixedValueColumns.TryGetValue(sourceObjectName, out var objectColumns) ||
                !objectColumns.TryGetValue(CommonUtils.StripIdentifierDelimiters(sourceColumnName), out var fixedValue))
            {
                return false;
            }

            // Null here means the ORDER BY check failed or a boolean's consumer could not be
            // classified; in both cases nothing is replaced.
            var literal = BuildLiteral(fixedValue, reference, sourceColumnName, ctx);
            if (literal is null)
            {
                return false;
            }

            // The returned and decorated expression is the result of
            // SystemColumnProjectedName.KeepWhenProjected on the literal and the source column
            // name, not the bare literal.
            constant = SystemColumnProjectedName.KeepWhenProjected(literal, sourceColumnName, ctx);
            if (fixedValue.Issue is { } issue)
            {
                // Only the sys.tables entries carry an issue, so only those constants get an EWI
                // decoration, at the default comment position.
                ewiProcessor.AddEwiDecoration(constant, ctx, issue, default(CommentPos));
            }

            return true;
        }

        /// <summary>
        /// Whether the reference sits in an ORDER BY that may resolve it to another select item of
        /// the owning query, where a constant would change what is sorted.
        /// </summary>
        public static bool MayNameAnotherSelectItem(SqlExpr reference, string sourceColumnName, TSqlToSnowContext ctx)
        {
            // Parents run outward from the reference, so the first ORDER BY met is the innermost
            // one holding it.
            var parents = ctx.GetParents();
            for (var i = 0; i < parents.Count; i++)
            {
                switch (parents[i])
                {
                    case SqlOrderBy orderBy:
                        // An ORDER BY that is not the owning select body's own clause gives no
                        // index and is treated as naming no other item.
                        if (OwningQueryOf(orderBy, parents, i) is not { } bodyIndex)
                        {
                            return false;
                        }

                        // A branch of a set operation is refused outright rather than analysed.
                        if (IsSetOperationBranch(parents, bodyIndex))
                        {
                            return true;
                        }

                        // A qualified reference such as t.col is not checked against select items,
                        // so only a single-part name goes on.
                        if (reference is not TSqlSingleNameExpr || parents[bodyIndex] is not SqlSelectBody body)
                        {
                            return false;
                        }

                        // Keys are built with the symbol resolver's key factory, so "Is_Published"
                        // and "[is_published ]" compare as the same name when the factory
                        // canonicalizes them alike.
                        var names = new IdentifierNameComparer(ctx.SymbolResolver.KeyFactory);
                        var columnKey = ResolutionKey(sourceColumnName, names);
                        // True when any select item may be what the name resolves to: an alias
                        // with the same key, a qualified asterisk, or a multi-part name ending in
                        // that key.
                        return body.Columns.Any(item => MayProjectUnderOtherBinding(item, columnKey, names));
                    // Reaching a query boundary before any ORDER BY means the reference is not in
                    // a sort key of its own query.
                    case SqlSelectBody or SqlSubQuery:
                        return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Combines the ORDER BY guard with a choice by literal kind; booleans are the only kind
        /// whose form depends on context.
        /// </summary>
        private static SqlExpr? BuildLiteral(FixedValue value, SqlExpr reference, string sourceColumnName, TSqlToSnowContext ctx)
        {
            // Checked before the kind, so no fixed value of any kind is substituted where it could
            // change which item is sorted.
            if (MayNameAnotherSelectItem(reference, sourceColumnName, ctx))
            {
                return null;
            }

            if (value.Kind == LiteralKind.Null)
            {
                return Sql.LiteralExpr(Sql.Literal(NullText, LiteralKind.Null, default));
            }

            // Only TEMPORAL_TYPE_DESC has text, giving 'NON_TEMPORAL_TABLE'; integers such as
            // FILL_FACTOR have none and become a zero.
            if (value.Kind is LiteralKind.String or LiteralKind.Integer)
            {
                return value.Text is not null
                    ? Sql.LiteralExpr(Sql.Literal(value.Text, value.Kind, default))
                    : BuildZero(ctx);
            }

            // Example: in "WHERE is_published = 1", is_published has On false, so the equality
            // path yields Boolean and FALSE is emitted. The same comparison on allow_page_locks,
            // which has On true, yields Number and 1 is emitted. Unknown returns null and keeps
            // the reference.
            return ConsumerOf(reference, value.Stored, value.On, ctx) switch
            {
                Consumer.Number => Sql.LiteralExpr(Sql.Literal(value.On ? OneText : ZeroText, LiteralKind.Integer, default)),
                Consumer.Boolean => Sql.LiteralExpr(Sql.Literal(value.On ? TrueText : FalseText, LiteralKind.Boolean, default)),
                _ => null,
            };
        }

        /// <summary>
        /// A zero; cast inside a sort or grouping key so that it is not read as a column position.
        /// </summary>
        private static SqlExpr BuildZero(TSqlToSnowContext ctx)
        {
            // Only integer entries without text reach here, so a string literal is never cast.
            var zero = Sql.LiteralExpr(Sql.Literal(ZeroText, LiteralKind.Integer, default));
            // Outside a sort or grouping key a bare 0 is emitted. Inside one, "ORDER BY
            // fill_factor" becomes "ORDER BY CAST(0 AS INT)".
            if (!IsInSortOrGroupingKey(ctx))
            {
                return zero;
            }

            return Sql.CastSpecification(
                Sql.CastOperand(zero),
                Sql.CastTargetType(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Int, default), null)),
                default);
        }

        /// <summary>
        /// The walk stops at the nearest select body or subquery, so an ORDER BY or GROUP BY of an
        /// outer query does not count.
        /// </summary>
        private static bool IsInSortOrGroupingKey(TSqlToSnowContext ctx)
        {
            foreach (var parent in ctx.GetParents())
            {
                switch (parent)
                {
                    case SqlOrderBy or SqlGroupBy:
                        return true;
                    case SqlSelectBody or SqlSubQuery:
                        return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the index of the first select body above the ORDER BY, but only when that body
        /// holds this very ORDER BY node as its ORDER BY clause.
        /// </summary>
        private static int? OwningQueryOf(SqlOrderBy orderBy, ArrayList<Compound>.Array parents, int orderByIndex)
        {
            for (var i = orderByIndex + 1; i < parents.Count; i++)
            {
                if (parents[i] is SqlSelectBody body)
                {
                    return ReferenceEquals(body.OrderByClause, orderBy) ? i : null;
                }
            }

            return null;
        }

        /// <summary>
        /// True when a set operation encloses the body before any subquery boundary is crossed.
        /// </summary>
        private static bool IsSetOperationBranch(ArrayList<Compound>.Array parents, int bodyIndex)
        {
            for (var i = bodyIndex + 1; i < parents.Count; i++)
            {
                switch (parents[i])
                {
                    case SqlSetOperation:
                        return true;
                    case SqlSubQuery:
                        return false;
                }
            }

            return false;
        }

        /// <summary>
        /// A single-part name item gives false, but a multi-part name whose last part matches gives
        /// true. A qualified asterisk is assumed to possibly project the column.
        /// </summary>
        private static bool MayProjectUnderOtherBinding(SqlExpr item, string columnKey, IdentifierNameComparer names)
        {
            return item switch
            {
                SqlExprAliasBase alias => ResolutionKey(alias.GetAliasName(), names).Equals(columnKey, StringComparison.Ordinal),
                TSqlSingleNameExpr => false,
                SqlQualifiedAsterisk => true,
                SqlExprName name => ResolutionKey(name.Names.LastOrDefault(), names).Equals(columnKey, StringComparison.Ordinal),
                _ => false,
            };
        }

        /// <summary>
        /// When the canonical key is bracketed and longer than "[]", trailing spaces inside the
        /// brackets are dropped and the result is canonicalized again. For example, a canonical
        /// "[col  ]" becomes the canonical form of "[col]".
        /// </summary>
        private static string ResolutionKey(string name, IdentifierNameComparer names)
        {
            var key = names.Canonicalize(name);
            if (key.Length > 2 && key[0] == '[' && key[^1] == ']')
            {
                return names.Canonicalize("[" + key[1..^1].TrimEnd(' ') + "]");
            }

            return key;
        }

        /// <summary>
        /// Classifies how the enclosing expressions consume the column: as a number, as a boolean,
        /// or in a way that is not safe to replace.
        /// </summary>
        private static Consumer ConsumerOf(SqlExpr reference, bool stored, bool on, TSqlToSnowContext ctx)
        {
            // Walks outward keeping child as the node just below parents[i]. The walk stops at the
            // first node that consumes the value, and the type partners gathered on the way must
            // all be compatible with the chosen form.
            var parents = ctx.GetParents();
            // afterPartners are checked at whichever consumer ends the walk. beforePartners are
            // checked only when the column reaches a statement result.
            var afterPartners = new List<SqlExpr>();
            var beforePartners = new List<SqlExpr>();
            Compound? child = reference;
            // Remembers the argument node on the path so a COALESCE or ISNULL step can exclude the
            // column's own argument from the others.
            SqlArgument? pathArgument = null;
            for (var i = 0; i < parents.Count; i++)
            {
                switch (parents[i])
                {
                    // Wrappers that pass the column's value through unchanged
                    case SqlParenthesizedExpr { Expr.Count: 1 }:
                    case SqlArgumentList:
                    case SqlExprAliasBase:
                    case SqlCaseElse:
                        break;
                    // A WHEN result passes the value through unchanged.
                    case SqlCaseWhen { Expr: var whenResult } when whenResult == child:
                        break;
                    // The operand passes through; the conversion itself is judged at the enclosing
                    // SqlCastSpecification.
                    case SqlCastOperand:
                        break;
                    case SqlArgument argument:
                        pathArgument = argument;
                        break;
                    // A CASE result: the other results share the column's type
                    case SqlCaseExpr caseExpr when child is SqlCaseOption:
                        AddOtherCaseResults(caseExpr, child, afterPartners);
                        AddOtherCaseResults(caseExpr, child, beforePartners);
                        break;
                    // COALESCE / ISNULL: the other arguments share the column's type
                    case SqlFunctionExpr { IsNullCoalescing: true } function when child is SqlArgumentList:
                        AddOtherArguments(function, pathArgument, afterPartners);
                        // SQL Server's ISNULL takes its result type from its checked argument, so
                        // when the column is that argument the fallback is kept out of
                        // beforePartners.
                        if (IsIsNullCheckedValue(function, pathArgument))
                        {
                            break;
                        }

                        AddOtherArguments(function, pathArgument, beforePartners);
                        break;
                    case SqlOrderDirection { Expr: var expr } when expr == child:
                        // A sort key takes the boolean form whenever the partners allow it,
                        // whatever the value of On.
                        return BooleanWhenSafe(afterPartners, ctx);
                    // A grouping key converts only under a GROUP BY without a grouping strategy
                    case SqlGroupingExpr { Expr: var groupExpr } when groupExpr == child:
                        // The grouping expression must sit directly under a GROUP BY whose
                        // Strategy has no value; anything else is refused.
                        if (i + 1 >= parents.Count || parents[i + 1] is not SqlGroupBy { Strategy.HasValue: false })
                        {
                            return Consumer.Unknown;
                        }

                        return BooleanWhenSafe(afterPartners, ctx);
                    case SqlBetweenPredicatePart2 between:
                        // The column is a bound, so the other bound becomes a partner. The walk
                        // then reaches SqlBetweenPredicate with this part as child and adds the
                        // tested value.
                        afterPartners.Add(SystemColumnPredicateOperands.OtherOf(between.Expr, between.Expr2, child));
                        break;
                    case SqlCalculationOperation or ITSqlBitwiseOperation:
                        // Arithmetic and bitwise operators need a number, and every partner
                        // gathered so far must be a numeric or null literal.
                        return NumberWhenSafe(afterPartners);
                    case SqlComparisonOperation ordered:
                        // A boolean that is on becomes 1, so its comparison operand must be a
                        // numeric literal, as in "allow_row_locks = 1".
                        if (on)
                        {
                            afterPartners.Add(SystemColumnPredicateOperands.OtherOf(ordered.Left, ordered.Right, child));
                            return NumberWhenSafe(afterPartners);
                        }

                        // With On false, equality tests check the other operand with
                        // IsEqualitySafe. Ordering tests such as < add it as a partner that must
                        // be 0, 1, null or bit-valued.
                        if (ordered is SqlEql or SqlDifferent or SqlNotEq)
                        {
                            return EqualityWhenSafe([SystemColumnPredicateOperands.OtherOf(ordered.Left, ordered.Right, child)], afterPartners, ctx);
                        }

                        afterPartners.Add(SystemColumnPredicateOperands.OtherOf(ordered.Left, ordered.Right, child));
                        return BooleanWhenSafe(afterPartners, ctx);
                    // The IN list values stand in for the other operand, in the same way as for a
                    // comparison.
                    case SqlInPredicate list when on && list.RowValuePredicand == child:
                        afterPartners.AddRange(SystemColumnPredicateOperands.InListValues(list));
                        return NumberWhenSafe(afterPartners);
                    case SqlInPredicate list when list.RowValuePredicand == child:
                        return EqualityWhenSafe(SystemColumnPredicateOperands.InListValues(list), afterPartners, ctx);
                    case ISqlNullCheck isNull when on && isNull.GetNullCheckOperand() == child:
                        return NumberWhenSafe(afterPartners);
                    case ISqlNullCheck isNull when isNull.GetNullCheckOperand() == child:
                        return BooleanWhenSafe(afterPartners, ctx);
                    // Only casts to an exact number, or of a bit-valued operand to characters, are
                    // handled; any other cast is passed over and the walk goes on.
                    case SqlCastSpecification cast when on && CastsFalseToNumberOrDigit(cast, ctx):
                        return NumberWhenSafe(afterPartners);
                    case SqlCastSpecification cast when CastsFalseToNumberOrDigit(cast, ctx):
                        return BooleanWhenSafe(afterPartners, ctx);
                    // BETWEEN: the bounds when the column is the tested value, else the tested value
                    case SqlBetweenPredicate betweenPredicate:
                        if (betweenPredicate.LeftExpr == child)
                        {
                            afterPartners.Add(betweenPredicate.BetweenPredicatePart2.Expr);
                            afterPartners.Add(betweenPredicate.BetweenPredicatePart2.Expr2);
                        }
                        else
                        {
                            afterPartners.Add(betweenPredicate.LeftExpr);
                        }

                        // Reached when the column is the tested value of a BETWEEN directly, or
                        // one of its bounds after part 2 already added the other bound.
                        return on ? NumberWhenSafe(afterPartners) : BooleanWhenSafe(afterPartners, ctx);
                    case SqlSelectBody body:
                        // A result returned by the statement takes the boolean form only when the
                        // earlier partners are bit-typed as well as the later ones being
                        // boolean-safe.
                        if (SystemColumnResultConsumer.IsStatementResult(body, parents, ctx))
                        {
                            // Only converts when every earlier partner is bit-typed
                            if (!beforePartners.TrueForAll(partner => IsBitTyped(partner, ctx)))
                            {
                                return Consumer.Unknown;
                            }

                            return BooleanWhenSafe(afterPartners, ctx);
                        }

                        if (SystemColumnResultConsumer.IsCursorQuery(body, parents, ctx))
                        {
                            return NumberWhenSafe(afterPartners);
                        }

                        // An item inserted into a table column through INSERT ... SELECT
                        if (stored && IsInsertedItem(body, child, parents, i, ctx))
                        {
                            return NumberWhenSafe(afterPartners);
                        }

                        // Any other select body lets the walk continue upward, with the body as
                        // child.
                        break;
                }

                child = parents[i];
            }

            // Falling off the end means no recognised consumer was found, so nothing is replaced.
            return Consumer.Unknown;
        }

        /// <summary>
        /// Whether the item is a select item of a query that feeds an INSERT's value list, directly
        /// or through a set operation whose other branches fill the same position with numbers.
        /// A query with an INTO clause does not qualify.
        /// </summary>
        private static bool IsInsertedItem(SqlSelectBody body, Compound item, ArrayList<Compound>.Array parents, int bodyIndex, TSqlToSnowContext ctx)
        {
            // The node below the body must be one of its select items; otherwise the column is
            // nested deeper inside an item.
            if (item is not SqlExpr select || body.Columns.IndexOf(select) < 0)
            {
                return false;
            }

            // The body must be held by a SqlSelect directly above it, and that select must have no
            // INTO clause.
            if (bodyIndex + 1 >= parents.Count ||
                parents[bodyIndex + 1] is not SqlSelect feed ||
                feed.SelectBody != body ||
                feed.TryGetIntoClause(out _))
            {
                return false;
            }

            Compound query = feed;
            SqlSetOperation? pendingSetOperation = null;
            // Climbs through set operation parts and set operations containing the query; any
            // other node ends the search with false.
            for (var i = bodyIndex + 2; i < parents.Count; i++)
            {
                switch (parents[i])
                {
                    case SqlSetOperationPart part when part.Query == query:
                        continue;
                    case SqlSetOperation setOperation when
                        setOperation.Left == query || setOperation.Parts.OfType<SqlSetOperationPart>().Any(part => part.Query == query):
                        pendingSetOperation = setOperation;
                        query = setOperation;
                        continue;
                    case SqlInsertValuesSubQuery { QueryExpression: var subQuery } when subQuery == query:
                        // A plain INSERT ... SELECT qualifies directly. Under a set operation, the
                        // item's position in its own branch is checked against every other branch.
                        return pendingSetOperation is null || OtherBranchesFillWithNumbers(pendingSetOperation, feed, body.Columns.IndexOf(select), ctx);
                    default:
                        return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Whether every other branch of the set operation fills the same position with a number.
        /// </summary>
        private static bool OtherBranchesFillWithNumbers(SqlSetOperation setOperation, SqlSelect branch, int position, TSqlToSnowContext ctx)
        {
            // The Lazy defers SetOperationBranchList.Collect until Value is read and runs it once
            // even if callers race. The weak table keeps no set operation alive.
            return BranchListsBySetOperation.GetValue(
                setOperation,
                static operation => new Lazy<SetOperationBranchList>(() => SetOperationBranchList.Collect(operation))).Value.OtherBranchesFill(branch, position, ctx);
        }

        /// <summary>
        /// Whether the projected value reads a built-in catalog column of this guard whose fixed
        /// value is a number, a null, or a stored boolean.
        /// </summary>
        private static bool IsCatalogNumberColumn(SqlExpr value, SqlSelect select, TSqlToSnowContext ctx)
        {
            // The projected value must trace to exactly one source symbol.
            if (!TSqlProjectedColumnSource.TryGetSource(value, select, out var columnName, out var symbol) ||
                symbol.Count != 1)
            {
                return false;
            }

            var resolved = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(symbol[0]);
            // Only built-in tables or views are looked up, so a user table with the same schema
            // and name does not match.
            if (resolved is not ((ITableSymbol or IViewSymbol) and { IsBuiltInElement: true }))
            {
                return false;
            }

            // The key is built as "schema.object" to match the FixedValueColumns keys such as
            // "SYS.TABLES", compared case-insensitively.
            if (FixedValueColumns.TryGetValue($"{resolved.SchemaName}.{resolved.ObjectName}", out var objectColumns) &&
                objectColumns.TryGetValue(CommonUtils.StripIdentifierDelimiters(columnName), out var fixedValue))
            {
                return fixedValue.Kind switch
                {
                    LiteralKind.Integer or LiteralKind.Null => true,
                    LiteralKind.Boolean => fixedValue.Stored,
                    _ => false,
                };
            }

            return false;
        }

        /// <summary>
        /// Whether the cast turns the value into an exact number, or into characters from a
        /// bit-valued operand.
        /// </summary>
        private static bool CastsFalseToNumberOrDigit(SqlCastSpecification cast, TSqlToSnowContext ctx)
        {
            // A cast whose target is not a plain type is not considered a conversion here.
            if (cast.Target is not SqlCastTargetType { TypeTarget: { } target })
            {
                return false;
            }

            // Either the cast target is an exact number, or the target is a character type and the
            // operand's first value is bit-valued.
            return SystemColumnResultConsumer.CastsToExactNumber(cast) ||
                   (TSqlBitCharacterRendering.IsCharacter(TSqlTypeAnalyzer.Instance.CreateType(target)) &&
                    cast.CastOperand.Operand is { HasValue1: true } operand &&
                    TSqlBitCharacterRendering.IsBitValued(operand.Value1, ctx));
        }

        private static void AddOtherCaseResults(SqlCaseExpr caseExpr, Compound pathOption, List<SqlExpr> partners)
        {
            // Each other option contributes its result: a WHEN's result expression, not its
            // condition, or the ELSE expression.
            foreach (var option in caseExpr.CaseOption)
            {
                if (option == pathOption)
                {
                    continue;
                }

                switch (option)
                {
                    case SqlCaseWhen { Expr: var when }:
                        partners.Add(when);
                        break;
                    case SqlCaseElse { Expr: var caseElse }:
                        partners.Add(caseElse);
                        break;
                }
            }
        }

        private static void AddOtherArguments(SqlFunctionExpr function, SqlArgument? pathArgument, List<SqlExpr> partners)
        {
            foreach (var argument in function.GetArguments())
            {
                if (!ReferenceEquals(argument, pathArgument))
                {
                    // SqlArgument wrappers are unwrapped to their expression so the partner checks
                    // see the value itself.
                    partners.Add(argument is SqlArgument { Expr: var expr } ? expr : argument);
                }
            }
        }

        private static Consumer BooleanWhenSafe(List<SqlExpr> partners, TSqlToSnowContext ctx)
        {
            // An empty list passes, since TrueForAll is true on no elements, so a consumer with no
            // partners takes the boolean form.
            return partners.TrueForAll(partner => IsBooleanSafe(partner, ctx))
                ? Consumer.Boolean
                : Consumer.Unknown;
        }

        /// <summary>
        /// Whether the path argument is the checked (first) argument of an ISNULL call.
        /// </summary>
        private static bool IsIsNullCheckedValue(SqlFunctionExpr function, SqlArgument? pathArgument)
        {
            // The function name is compared case-insensitively, and the first argument is compared
            // by reference with the path argument.
            return pathArgument is not null &&
                   "ISNULL".Equals(function.GetNodeName(), StringComparison.OrdinalIgnoreCase) &&
                   object.ReferenceEquals(function.GetArguments().FirstOrDefault(), pathArgument);
        }

        /// <summary>
        /// A null literal matches any type, so it counts as bit-typed alongside bit-valued
        /// expressions.
        /// </summary>
        private static bool IsBitTyped(SqlExpr partner, TSqlToSnowContext ctx) =>
            (partner.GetExpr() is SqlLiteralExpr { Literal.Kind: LiteralKind.Null }) ||
            TSqlBitCharacterRendering.IsBitValued(partner, ctx);

        /// <summary>
        /// A numeric or null literal, or a non-literal operand whose type is not a character type.
        /// </summary>
        private static bool IsEqualitySafe(SqlExpr operand, TSqlToSnowContext ctx) =>
            operand.GetExpr() is SqlLiteralExpr literal
                ? literal.Literal.Kind is LiteralKind.Integer or LiteralKind.Decimal or LiteralKind.Null
                : !TSqlBitCharacterRendering.IsCharacter(TSqlBitCharacterRendering.ResolveType(operand, ctx));

        /// <summary>
        /// Example: "is_disabled = 'N'" has a string operand, which gives Unknown, so the reference
        /// stays. "is_disabled = 0" passes and then the partners decide.
        /// </summary>
        private static Consumer EqualityWhenSafe(IEnumerable<SqlExpr> operands, List<SqlExpr> partners, TSqlToSnowContext ctx)
        {
            foreach (var operand in operands)
            {
                if (!IsEqualitySafe(operand, ctx))
                {
                    return Consumer.Unknown;
                }
            }

            return BooleanWhenSafe(partners, ctx);
        }

        /// <summary>
        /// As with booleans, an empty partner list yields Number.
        /// </summary>
        private static Consumer NumberWhenSafe(List<SqlExpr> partners)
        {
            return partners.TrueForAll(IsNumberSafe)
                ? Consumer.Number
                : Consumer.Unknown;
        }

        /// <summary>
        /// Only literals qualify, so a column or expression partner makes the number form unknown.
        /// </summary>
        private static bool IsNumberSafe(SqlExpr partner) =>
            partner.GetExpr() is SqlLiteralExpr { Literal.Kind: LiteralKind.Integer or LiteralKind.Decimal or LiteralKind.Null };

        /// <summary>
        /// A null literal, a 0 or 1 integer literal, or a bit-valued non-literal partner.
        /// </summary>
        private static bool IsBooleanSafe(SqlExpr partner, TSqlToSnowContext ctx) =>
            partner.GetExpr() is SqlLiteralExpr literal
                ? literal.Literal.Kind switch
                {
                    LiteralKind.Null => true,
                    LiteralKind.Integer => literal.GetValue() is "0" or "1",
                    _ => false,
                }
                : TSqlBitCharacterRendering.IsBitValued(partner, ctx);

        /// <summary>
        /// Unknown is the default and the only result that stops a boolean from being replaced.
        /// </summary>
        private enum Consumer
        {
            Unknown,
            Number,
            Boolean,
        }

        /// <summary>
        /// Text overrides the emitted literal for String and Integer kinds. Issue decorates the
        /// constant. Stored lets a boolean become a number when inserted and count as numeric in
        /// other branches. On selects 1/TRUE over 0/FALSE.
        /// </summary>
        private sealed record FixedValue(LiteralKind Kind, string? Text = null, IssueName? Issue = null, bool Stored = false, bool On = false);

        /// <summary>
        /// The select branches of a set operation; <c>null</c> once a branch is not a plain select
        /// or projects an asterisk.
        /// </summary>
        private sealed class SetOperationBranchList
        {
            /// <summary>
            /// Null marks a set operation whose branches cannot be checked, and every check against
            /// it fails.
            /// </summary>
            private readonly List<SqlSelect>? branches;

            private SetOperationBranchList(List<SqlSelect>? branches)
            {
                this.branches = branches;
            }

            public static SetOperationBranchList Collect(SqlSetOperation setOperation)
            {
                var branches = new List<SqlSelect>();
                // Iterative walk over nested set operations; branch order does not matter because
                // every branch is checked.
                var pending = new Stack<object>();
                pending.Push(setOperation);
                while (pending.Count > 0)
                {
                    switch (pending.Pop())
                    {
                        case SqlSetOperation nested:
                            pending.Push(nested.Left);
                            foreach (var part in nested.Parts)
                            {
                                // Parts that are not SqlSetOperationPart are pushed as they are,
                                // so they hit the default case and void the whole list.
                                pending.Push(part is SqlSetOperationPart { Query: var query } ? query : part);
                            }

                            break;
                        // A branch projecting an asterisk has no fixed item positions, so it voids
                        // the list like any other non-select branch.
                        case SqlSelect branch when !branch.SelectBody.Columns.Any(column => column is ISqlSelectAllColumns { HasAsterisk: true }):
                            branches.Add(branch);
                            break;
                        default:
                            // One unusable branch voids the whole list.
                            return new SetOperationBranchList(null);
                    }
                }

                return new SetOperationBranchList(branches);
            }

            public bool OtherBranchesFill(SqlSelect branch, int position, TSqlToSnowContext ctx)
            {
                // The branch holding the column is skipped by reference. A null list compares
                // unequal to true, so the result is false.
                return branches?.TrueForAll(select =>
                        ReferenceEquals(select, branch) ||
                        FillsWithNumber(select, position, ctx)) == true;
            }

            /// <summary>
            /// A branch fills the position when its item there is a numeric or null literal, or a
            /// catalog column from <see cref="FixedValueColumns"/> with a numeric value.
            /// </summary>
            private static bool FillsWithNumber(SqlSelect select, int position, TSqlToSnowContext ctx)
            {
                // A branch with fewer items than the position cannot fill it.
                if (position >= select.SelectBody.Columns.Count)
                {
                    return false;
                }

                var sibling = select.SelectBody.Columns[position];
                // An aliased item is judged by the expression under its alias.
                SqlExpr value = sibling is SqlExprAliasBase projection
                    ? projection.Expr
                    : sibling;

                return SystemCatalogFeatureAbsentColumn.IsNumberSafe(value) ||
                       SystemCatalogFeatureAbsentColumn.IsCatalogNumberColumn(value, select, ctx);
            }
        }
    }
}
