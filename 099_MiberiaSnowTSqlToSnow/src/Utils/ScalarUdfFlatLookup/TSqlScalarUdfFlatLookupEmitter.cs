/*
 * Turns a flat lookup body of a T-SQL scalar UDF into a chain of scope bindings whose reads
 * produce Snowflake SQL. Emit first estimates how many lookup subqueries the returned expression
 * would inline and gives up above the limit. It then picks an alias prefix that clashes with no
 * body name and walks the steps in order. Value steps are bound directly, and each lookup's SELECT
 * is converted into one row source shared by all its assignments. Reads resolved through those
 * bindings come back here: LookupRead builds a scalar subquery, JoinedRead a column of a joined
 * derived table, and StoredValue a converted, optionally cast value, with the shared joins box
 * choosing between the first two.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfIfConversion;
using Miberia.Transact.Sql.Ast;
using static Miberia.Snow.TSqlToSnow.Utils.ScalarUdfIfConversion.TSqlIfConversionEmitter;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfFlatLookup
{
    /// <summary>
    /// Facade for emitting flat lookup dependency graphs as decorrelated Snowflake joins.
    /// </summary>
    public static class TSqlScalarUdfFlatLookupEmitter
    {
        /// <summary>
        /// Upper bound on the estimated number of lookup subqueries; bodies scoring above it are
        /// not emitted, and Saturated caps scores at one more than this.
        /// </summary>
        private const int MaxLookupSubqueries = 32;
        /// <summary>
        /// Base alias for lookup row sources; ChooseAliasPrefix repeats it (L, LL, LLL) until no
        /// generated alias or column name clashes with the function's own names.
        /// </summary>
        private const string AliasPrefix = "L";

        /// <summary>
        /// Emits a proven flat lookup dependency graph as a scoped expression.
        /// </summary>
        public static ITSqlFoldScope Emit(
            TSqlScalarUdfFlatLookupBody body,
            TSqlFunctionToSqlContext ctx,
            IEwiProcessor ewiProcessor)
        {
            // A null result means the body is not emitted in this form; since each read inlines
            // everything it depends on, many reads of chained lookups can pass the limit even with
            // few steps.
            if (LookupSubqueryCount(body) > MaxLookupSubqueries)
            {
                return null;
            }

            var aliasPrefix = ChooseAliasPrefix(body, ctx);
            // While the box holds null, lookup reads become scalar subqueries; ConvertLookup swaps
            // in a list so reads made while converting a lookup's source register as joined
            // dependencies instead.
            var joins = new StrongBox<List<TSqlScalarUdfFlatLookupRowSource>>(null);
            // Shared by every lookup binding; it stays false during the walk and is set only at
            // the end, so the marker is added by the first qualifying read resolved after Emit
            // returns.
            var markerPending = new StrongBox<bool>(false);
            var anyNonAggregate = false;
            var lookupIndex = 0;
            // Bindings form a linked list with the newest in front; the returned scope is the last
            // binding made, or null when the body has no steps.
            TSqlScalarUdfFlatLookupScope scope = null;
            foreach (var step in body.Steps)
            {
                if (step.Kind == TSqlScalarUdfFlatLookupStepKind.Value
                    && step.Value is { } value)
                {
                    // Value steps bind the expression unconverted together with its declared
                    // decimal type; it is converted only when read, against the bindings made
                    // before it.
                    scope = TSqlScalarUdfFlatLookupScope.ForValue(
                        step.Variable,
                        value,
                        StoredType(step.Variable, body),
                        scope,
                        ctx);
                    continue;
                }

                // Any step that is not a value step with a value is numbered from 1 and aliased as
                // prefix plus number, e.g. L1, L2.
                lookupIndex++;
                var source = ConvertLookup(
                    step,
                    aliasPrefix + lookupIndex,
                    scope,
                    joins,
                    ctx);
                // Each assigned variable gets its own binding to the same row source, told apart
                // by its column index, so a later assignment to the same name shadows an earlier
                // one.
                for (var assignment = 0;
                    assignment < step.Assignments.Count;
                    assignment++)
                {
                    scope = TSqlScalarUdfFlatLookupScope.ForLookup(
                        step.Assignments[assignment].AssignedName(),
                        source,
                        assignment,
                        step.Source,
                        joins,
                        markerPending,
                        ewiProcessor,
                        scope,
                        ctx);
                }
                // Only non-aggregate lookups, whose scalar subqueries get wrapped in ANY_VALUE,
                // arm the marker.
                anyNonAggregate = anyNonAggregate || !step.IsAggregate;
            }
            markerPending.Value = anyNonAggregate;
            return scope;
        }

        /// <summary>
        /// Produces the scalar subquery equivalent to a proven inline lookup.
        /// </summary>
        public static SqlExpr LookupRead(
            TSqlScalarUdfFlatLookupRowSource lookup,
            int assignment)
        {
            // The null-propagating access yields null both for a missing row source and for an
            // index past the projections, and both read as NULL.
            var value = lookup?.Values.ElementAtOrDefault(assignment);
            if (value is null)
            {
                return TSqlScalarUdfFoldEmitter.NullLiteral();
            }

            var projection = value;
            // An aggregate lookup already yields one row; a non-aggregate SELECT may yield
            // several, so its single projection is wrapped in ANY_VALUE to make the subquery
            // return one value.
            if (!lookup.IsAggregate)
            {
                projection = Call(
                    "ANY_VALUE",
                    projection);
            }
            // The subquery reuses the lookup's start options and all its clauses, including any
            // joined dependencies, with only the one projected column.
            var query = Sql.Select(Sql.SelectBody(
                lookup.StartOptions,
                Sequence.Create<SqlExpr, SqlComma>(projection),
                lookup.Clauses));
            return Sql.SubQuery(query, true, true);
        }

        /// <summary>
        /// Reads one assignment from a Boolean-attached lookup join alias.
        /// </summary>
        public static SqlExpr JoinedRead(
            TSqlScalarUdfFlatLookupRowSource lookup,
            int assignment)
        {
            // Reads the column DerivedTable exposes, e.g. L1.L1_ followed by the normalized name;
            // a missing source or column reads as NULL.
            var columnName = lookup?.ColumnNames.ElementAtOrDefault(assignment);
            if (columnName is null)
            {
                return TSqlScalarUdfFoldEmitter.NullLiteral();
            }
            return Sql.MemberAccessExpr(
                Sql.SingleNameExpr(lookup.Alias),
                Sql.SimpleName(columnName));
        }

        /// <summary>
        /// Wraps one value with the same stored type conversion as a scalar fold node.
        /// </summary>
        public static SqlExpr StoredValue(
            SqlExpr value,
            SqlDataType storedType,
            ITSqlFoldScope scope,
            TSqlFunctionToSqlContext ctx)
        {
            // An absent value or a NULL expression reads as the NULL literal with no cast.
            if (value is null || value.IsNullExpression())
            {
                return TSqlScalarUdfFoldEmitter.NullLiteral();
            }
            // Convert resolves reads inside the value through the given scope, then Stored casts
            // and Grouped parenthesizes the result so it can be substituted into a larger
            // expression.
            return Grouped(Stored(TSqlIfConversionEmitter.Convert(value, scope, ctx), storedType, ctx));
        }

        /// <summary>
        /// Builds a row source with one projected expression per assignment, or returns null when
        /// the source is missing, does not convert to a SELECT, or has fewer columns than
        /// assignments.
        /// </summary>
        private static TSqlScalarUdfFlatLookupRowSource ConvertLookup(
            TSqlScalarUdfFlatLookupStep step,
            string alias,
            ITSqlFoldScope scope,
            StrongBox<List<TSqlScalarUdfFlatLookupRowSource>> joins,
            TSqlFunctionToSqlContext ctx)
        {
            var source = step.Source;
            if (source is null)
            {
                return null;
            }
            // Correlated lookups emit dependencies as LATERAL joins
            // scoped to this lookup's own SELECT.
            var nested = new List<TSqlScalarUdfFlatLookupRowSource>();
            // Swapping the box collects this source's reads of earlier lookups into nested; the
            // finally restores the outer list even if conversion throws, so an enclosing
            // conversion keeps its own dependencies.
            var outer = joins.Value;
            joins.Value = nested;
            IAst converted;
            try
            {
                converted = ConvertNode(source, scope, ctx);
            }
            finally
            {
                joins.Value = outer;
            }
            if (converted is not SqlSelect rows)
            {
                return null;
            }
            var values = new List<SqlExpr>();
            for (var index = 0; index < step.Assignments.Count; index++)
            {
                // Column aliases from the source are dropped here because ColumnNames supplies the
                // names used when the source is joined.
                var projection = Projected(rows, index);
                if (projection is null)
                {
                    return null;
                }
                values.Add(projection);
            }
            // The row source keeps this SELECT's clauses with nested dependencies appended, so
            // both LookupRead and DerivedTable carry them.
            return new TSqlScalarUdfFlatLookupRowSource
            {
                Alias = alias,
                Values = values,
                ColumnNames = step.Assignments.Select(assignment =>
                    ColumnName(alias, assignment.AssignedName())).ToList(),
                StartOptions = rows.SelectBody.StartOptions,
                Clauses = JoinedClauses(rows.SelectBody, nested),
                IsAggregate = step.IsAggregate,
            };
        }

        /// <summary>
        /// Appends and hard-joins required LATERAL dependencies to a converted SELECT.
        /// </summary>
        private static Sequence<SqlSelectBodyClause> JoinedClauses(
            SqlSelectBody body,
            List<TSqlScalarUdfFlatLookupRowSource> joined)
        {
            // No nested dependencies: the row-source clauses are used as-is.
            if (joined.Count == 0)
            {
                return body.SelectBodyClauses;
            }
            // Every FROM clause gets each dependency appended as a derived table after its own
            // tables; all other clauses are copied in order.
            var clauses = new List<SqlSelectBodyClause>();
            foreach (var clause in body.SelectBodyClauses)
            {
                if (clause is not SqlFromClause from)
                {
                    clauses.Add(clause);
                    continue;
                }
                var tables = from.Tables.ToList();
                tables.AddRange(joined.Select(DerivedTable));
                clauses.Add(Sql.FromClause(true, tables.ToSeq<SqlFromElement, SqlComma>()));
            }
            return clauses.ToSeq();
        }

        private static SqlFromElement DerivedTable(
            TSqlScalarUdfFlatLookupRowSource lookup)
        {
            // Projects each value under its column name, e.g. SELECT expr AS L1_x, so JoinedRead
            // can address it through the alias.
            var columns = new List<SqlExpr>();
            for (var index = 0; index < lookup.Values.Count; index++)
            {
                columns.Add(Sql.ExprAlias(
                    lookup.Values[index],
                    Sql.AsClause(Sql.SimpleName(lookup.ColumnNames[index]), true)));
            }
            var query = Sql.Select(Sql.SelectBody(
                lookup.StartOptions,
                columns.ToSeq<SqlExpr, SqlComma>(),
                lookup.Clauses));
            // The derived table is named with the lookup's alias, which JoinedRead uses as the
            // qualifier.
            var factor = Sql.DerivedTableFactor(
                Sql.SubQuery(query, true, true),
                TableFactorOptionEmitter.CreateSequence(new ISqlTableFactorOption[]
                {
                    Sql.AsCorrelationName(
                        false,
                        Sql.SimpleName(lookup.Alias)),
                }));
            return factor;
        }

        private static string ColumnName(string alias, string variable)
        {
            // Normalizing here matches the form ChooseAliasPrefix collects, so generated names and
            // body names are compared on the same footing.
            var canonical = TSqlParameterNameUtils.Normalize(variable);
            return alias + "_" + canonical;
        }

        private static string ChooseAliasPrefix(
            TSqlScalarUdfFlatLookupBody body,
            TSqlFunctionToSqlContext ctx)
        {
            // Names are stored normalized and compared ordinally, so the check is case-sensitive
            // after normalization.
            var body_names = new HashSet<string>(
                StringComparer.Ordinal);
            foreach (var identifier in ctx.FunctionPattern.BodyIdentifiers)
            {
                body_names.Add(
                    TSqlParameterNameUtils.Normalize(identifier));
            }
            foreach (var parameter in ctx.FunctionPattern.ParameterNames)
            {
                body_names.Add(
                    TSqlParameterNameUtils.Normalize(parameter));
            }

            var lookups = body.Steps
                .Where(step => step.Kind is TSqlScalarUdfFlatLookupStepKind.Lookup)
                .ToList();
            var prefix = AliasPrefix;
            // If any candidate alias or column name equals a body identifier or parameter, one
            // more L is prepended and every candidate is checked again.
            while (Spells(prefix, lookups).Any(body_names.Contains))
            {
                prefix = AliasPrefix + prefix;
            }
            return prefix;
        }

        private static IEnumerable<string> Spells(
            string prefix,
            List<TSqlScalarUdfFlatLookupStep> lookups)
        {
            for (var index = 0; index < lookups.Count; index++)
            {
                // Numbers only Lookup-kind steps from 1, yielding each alias followed by its
                // column names.
                var alias = prefix + (index + 1);
                yield return alias;
                foreach (var assignment in lookups[index].Assignments)
                {
                    yield return ColumnName(
                        alias,
                        assignment.AssignedName());
                }
            }
        }

        private static int LookupSubqueryCount(TSqlScalarUdfFlatLookupBody body)
        {
            // Maps each variable to the number of lookup subqueries one read of it inlines; names
            // match case-insensitively and a later assignment overwrites the earlier weight.
            var weights = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            foreach (var step in body.Steps)
            {
                if (step.Kind is TSqlScalarUdfFlatLookupStepKind.Value && step.Value is not null)
                {
                    // A value step costs whatever the reads in its expression cost.
                    weights[step.Variable] = Weight(step.Value, weights);
                    continue;
                }

                // Correlated lookups inline each dependency as a LATERAL
                // join, carrying everything those joins inline.
                var sourceWeight = 0;
                var where = step.Source?.SelectBody.WhereClause;
                if (where is not null)
                {
                    // Reads in the WHERE clause are inlined into the lookup, so their cost is
                    // added to every assignment of it.
                    sourceWeight = Weight(where, weights);
                }
                foreach (var assignment in step.Assignments)
                {
                    // Example: a lookup assigning @a with no weighted reads scores 1; a value @b =
                    // @a + @a scores 2; a lookup filtered on @b assigning @c scores 1 + 2 = 3;
                    // returning @c + @a scores 4.
                    weights[assignment.AssignedName()] = Saturated(1
                        + sourceWeight
                        + Weight(assignment.Expression, weights));
                }
            }
            var returned = body.Return.ReturnValue;
            // The estimate is the weight of the returned expression; a return value that is not an
            // expression scores 0.
            return returned.HasValue && returned.Value is SqlExpr expression
                ? Weight(expression, weights)
                : 0;
        }

        private static int Weight(ICompound node, Dictionary<string, int> weights)
        {
            var weight = 0;
            var nodes = new List<IAst> { node };
            // The node itself is included with its descendants, so a bare variable read is
            // counted.
            nodes.AddRange(node.DescendentCompounds(false));
            foreach (var descendant in nodes.OfType<TSqlAtNameExpr>())
            {
                // Names with no recorded weight add nothing.
                if (weights.TryGetValue(
                    descendant.GetName(NameFormat.Value),
                    out var value))
                {
                    weight = Saturated(weight + value);
                }
            }
            return weight;
        }

        /// <summary>
        /// Caps subquery estimates because only their magnitude against the
        /// threshold matters.
        /// </summary>
        private static int Saturated(int weight)
        {
            // With the cap at 33, a capped score still exceeds the limit of 32, and sums of two
            // capped scores stay far from overflow.
            return Math.Min(weight, MaxLookupSubqueries + 1);
        }

        private static SqlExpr Projected(SqlSelect rows, int assignment)
        {
            // Yields null when the SELECT has fewer columns than the index; an aliased column
            // gives its inner expression.
            var projection = rows.SelectBody.Columns.ElementAtOrDefault(assignment);
            return projection is SqlExprAlias aliased && aliased.Expr is { } expression
                ? expression
                : projection;
        }

        private static SqlDataType StoredType(
            string variable,
            TSqlScalarUdfFlatLookupBody body)
        {
            // Only decimal-like types with explicit precision and scale are cast on read; other
            // declared types and undeclared variables give null, meaning no cast.
            return body.DeclaredTypes.TryGetValue(variable, out var value)
                && value.Value is SqlType.Decimal or SqlType.Numeric or SqlType.Number
                && value.GetSize() is { HasPrecision: true, HasScale: true }
                    ? value
                    : null;
        }

        private static SqlExpr Stored(
            SqlExpr converted,
            SqlDataType storedType,
            TSqlFunctionToSqlContext ctx)
        {
            if (storedType is null)
            {
                return converted;
            }
            // The T-SQL type is transformed in place into its Snowflake form; if the result is not
            // a data type, the value is left uncast.
            IAst working = storedType;
            TSqlToSnowTransformationUtilities.ApplyTransformToSnowForFunctions(
                ref working,
                ctx);
            return working is not SqlDataType transformed
                ? converted
                : Sql.CastSpecification(Sql.CastOperand(converted), Sql.CastTargetType(transformed));
        }

        private static SqlExpr Grouped(SqlExpr value)
        {
            // Names, literals and self-delimited forms stay as they are; anything else is
            // parenthesized, so a + b read inside @x * 2 becomes (a + b) * 2.
            return value is SqlExprName or SqlLiteralExpr or SqlParenthesizedExpr or
                    SqlCaseExpr or SqlCastSpecification or SqlFunctionExpr or SqlSubQuery
                ? value
                : Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(value));
        }

        /// <summary>
        /// One shared emitter instance builds every node in this class.
        /// </summary>
        private static readonly SqlEmit Sql = SqlEmit.Instance;
    }
}
