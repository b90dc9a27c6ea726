/*
 * Lowers a planned T-SQL multi-statement table function into one query by running its steps
 * symbolically. Execute walks the plan's steps over an immutable State that maps each scalar
 * variable to a lazy Value and each table variable to a list of row Segments; IF branches become
 * guard paths, CASE values and merged segment lists. Scalars computed from queries become Sources
 * whose results are exported as SSC_ columns of a single variables row aliased ssc_vars, which
 * segment queries cross-join when they read it. While Emit runs, this object is the context's
 * table function scope, so the shared transformation calls back into it to resolve variables,
 * table variables and qualifiers against the Frame set by Convert. Any unsupported shape sets a
 * shared failure flag, and Emit then returns null.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.UserDefinedFunction;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utils;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.TableFunctionLowering
{
    public sealed partial class TSqlTableFunctionLowerer : ITSqlTableFunctionReadScope
    {
        /// <summary>
        /// Cap on the total number of Render calls over this lowerer's lifetime; the counter is
        /// never reset. A value is expanded again each time it is read, so values built across many
        /// IF merges can multiply; past this count Render declines.
        /// </summary>
        public const int ResolutionBudget = 2000;
        /// <summary>
        /// Limit on nested Render calls: a value whose expression reads variables whose own values
        /// read further variables recurses through Convert, and at depth 32 Render declines.
        /// </summary>
        public const int MaximumReadDepth = 32;
        /// <summary>
        /// Alias of the single-row derived table that carries every exported variable column into
        /// segment queries.
        /// </summary>
        private const string VariablesAlias = "ssc_vars";
        /// <summary>
        /// Alias that wraps the UNION ALL of segments when identity values are numbered over it.
        /// </summary>
        private const string RowsAlias = "ssc_rows";
        /// <summary>
        /// Placeholder name returned only together with Decline, so it never reaches a query that
        /// Emit returns.
        /// </summary>
        private const string BaseAlias = "ssc_base";
        /// <summary>
        /// Correlation name of the flattened ARRAY_GENERATE_RANGE used for series and tallies; its
        /// value column holds the 0-based ordinal.
        /// </summary>
        private const string GeneratedRangeAlias = "ssc_range";
        private const string FlattenValueColumn = "value";
        private const string DayPart = "day";
        /// <summary>
        /// Helper columns added to segments only when the table has an identity column; RenderTable
        /// orders by them and leaves them out of its outer select.
        /// </summary>
        private const string InsertOrderColumn = "SSC_INSERT_ORDER";
        private const string RowOrderColumn = "SSC_ROW_ORDER";
        /// <summary>
        /// First column of a non-aggregate query-assignment source, holding COUNT(*) so a KeepValue
        /// can tell whether any row was assigned.
        /// </summary>
        private const string RowCountColumn = "ROWS";
        /// <summary>
        /// Prefix of the export column names produced by AddSource.
        /// </summary>
        private const string ExportPrefix = "SSC_";

        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private readonly TSqlTableFunctionPlan plan;
        private readonly TSqlFunctionToSqlContext context;
        /// <summary>
        /// Fallback type lookup for expressions that are not local variables; see TypeOfSource.
        /// </summary>
        private readonly Func<SqlExpr, SqlType?> typeOf;
        private readonly Func<SqlName, string> columnName;
        /// <summary>
        /// Entered and exited around every Convert of a plan node.
        /// </summary>
        private readonly ITSqlTableFunctionScopeReplay scopes;
        /// <summary>
        /// Declared types by variable name, filled as DeclareSteps run; TypeOf falls back to the
        /// plan's parameter types.
        /// </summary>
        private readonly Dictionary<string, SqlDataType> variableTypes = new Dictionary<string, SqlDataType>(StringComparer.Ordinal);
        /// <summary>
        /// Every source in creation order; a source's Index is its 1-based position here, which
        /// also names its ssc_lookup_N alias.
        /// </summary>
        private readonly List<Source> sources = new List<Source>();
        /// <summary>
        /// Export names already used, compared case-insensitively, so two sources assigning the
        /// same variable still get distinct columns.
        /// </summary>
        private readonly HashSet<string> exportNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Source columns read in Outside mode; PlanPrelude starts from these, and RenderVariables
        /// projects exactly these columns.
        /// </summary>
        private readonly HashSet<Export> referencedExports = new HashSet<Export>();
        /// <summary>
        /// Column references inside left-joined lookups, mapped to the join alias. Keys are
        /// compared by node identity, so an equal-looking reference elsewhere keeps its normal
        /// qualifier.
        /// </summary>
        private readonly Dictionary<IAst, string> dynamicQualifiers = new Dictionary<IAst, string>(ReferenceEqualityComparer.Instance);
        /// <summary>
        /// State and mode that the scope callbacks read; Convert replaces it for one transformation
        /// and restores it afterwards.
        /// </summary>
        private Frame frame;
        /// <summary>
        /// Sticky failure flag set by Decline. Once it is set, Execute stops and Emit returns null;
        /// only PlanPrelude's trial renders clear it again.
        /// </summary>
        private bool failed;
        private int resolutions;
        private int readDepth;
        /// <summary>
        /// Counts INSERT statements, not rows, and gives each statement its SSC_INSERT_ORDER.
        /// </summary>
        private int insertOrder;
        /// <summary>
        /// Whether the segment being rendered read an ssc_vars column. Each segment renderer saves,
        /// clears and restores it, so a FROM of the variables row is added only where something
        /// read it.
        /// </summary>
        private bool touchesVariables;
        /// <summary>
        /// Non-null only while PlanPrelude trial-renders a left-joined lookup; collects the sources
        /// that lookup reads in Raw mode.
        /// </summary>
        private HashSet<Source> rawSourceReads;
        /// <summary>
        /// Null during the first render pass, so RenderVariables emits only the ssc_vars name; Emit
        /// sets it before the second pass.
        /// </summary>
        private PreludePlan prelude;

        public TSqlTableFunctionLowerer(TSqlTableFunctionPlan plan, TSqlFunctionToSqlContext context, Func<SqlExpr, SqlType?> typeOf, Func<SqlName, string> columnName, ITSqlTableFunctionScopeReplay scopes)
        {
            this.plan = plan;
            this.context = context;
            this.typeOf = typeOf;
            this.columnName = columnName;
            this.scopes = scopes;
            // Starts Outside with an empty state, so callbacks made before any Convert find no
            // variables.
            frame = new Frame(State.Empty, Mode.Outside);
        }

        /// <summary>
        /// Runs the plan and renders the return table once to learn which exports segment queries
        /// read. It then plans the variables row from those exports and renders again, so that
        /// ssc_vars expands to real sources. Returns null on any decline.
        /// </summary>
        public ISqlQuery Emit()
        {
            var logicalScope = this.context.TableFunctionScope;
            // Installs this object as the scope the shared transformation consults; the finally
            // block restores the previous scope even when an exception escapes.
            this.context.TableFunctionScope = this;
            try
            {
                // The return table starts with no segments, so a function that never inserts
                // renders as an empty typed SELECT.
                var initial = State.Empty.WithTable(plan.ReturnTable.Name, new TableState(plan.ReturnTable, ImmutableList<Segment>.Empty, false));
                var result = Execute(plan.Steps, initial, ImmutableList<GuardTerm>.Empty);
                if (failed) return null;
                var returned = result.State.Tables[plan.ReturnTable.Name];
                // First pass, kept only for its side effects: it fills referencedExports while
                // prelude is null, and any decline in it fails the whole lowering.
                RenderTable(returned);
                PreludePlan planned;
                // Planning needs the complete export set from the first pass, and it can decline
                // on its own.
                if (failed || (planned = PlanPrelude()) == null) return null;
                prelude = planned;
                // Second pass with the prelude in place; the exports are already known, so the
                // ssc_vars references now expand to the joined sources.
                var query = RenderTable(returned);
                return failed ? null : query;
            }
            finally
            {
                this.context.TableFunctionScope = logicalScope;
            }
        }

        /// <summary>
        /// Callback: true when the variable has a value in the current Frame's state. Names are
        /// normalized as declarations so they match the keys the plan uses.
        /// </summary>
        public bool BindsVariable(string name) => frame.State.Scalars.ContainsKey(TSqlParameterNameUtils.NormalizeDeclaration(name));

        /// <summary>
        /// Callback: renders the variable's lazy value in the current Frame's mode; an unbound name
        /// declines.
        /// </summary>
        public SqlExpr ResolveVariable(string name)
        {
            if (!frame.State.Scalars.TryGetValue(TSqlParameterNameUtils.NormalizeDeclaration(name), out var value)) return Decline();
            return Render(value, frame.Mode);
        }

        /// <summary>
        /// Callback that tells the transformation which FROM factors this object will replace:
        /// table variables known in the current state, and derived tables the plan marked as
        /// tallies.
        /// </summary>
        public bool ReplacesTableReference(Compound factor)
            => factor is TSqlVariableFactor { Variable: { } variable } && frame.State.Tables.ContainsKey(TSqlParameterNameUtils.NormalizeDeclaration(variable))
               || factor is SqlDerivedTableFactor derived && plan.Tallies.ContainsKey(derived);

        /// <summary>
        /// A table variable becomes a derived table of its contents as of the current Frame's
        /// state, aliased by the reference's correlation name or the definition's alias. A tally
        /// needs a correlation name; anything else declines.
        /// </summary>
        public SqlFromElement ResolveTableReference(Compound factor)
        {
            var alias = AliasOf(factor);
            if (factor is TSqlVariableFactor { Variable: { } variable } && frame.State.Tables.TryGetValue(TSqlParameterNameUtils.NormalizeDeclaration(variable), out var table))
                return DerivedTable(RenderTable(table), alias ?? table.Definition.Alias);
            if (factor is SqlDerivedTableFactor tally && alias != null && plan.Tallies.TryGetValue(tally, out var count))
                return RenderTally(tally, count, alias);
            Decline();
            return Sql.TableOrQueryFactor(Sql.SimpleName(BaseAlias));
        }

        /// <summary>
        /// Callback: a join alias registered by RenderLookupJoin wins over the plan's precomputed
        /// qualifiers; null when neither knows the column.
        /// </summary>
        public string QualifierOf(IAst column)
            => dynamicQualifiers.TryGetValue(column, out var qualifier) ? qualifier : plan.ColumnQualifiers.TryGetValue(column, out qualifier) ? qualifier : null;

        /// <summary>
        /// Reads correlation names of SqlTableFactor only; other factors give null.
        /// </summary>
        private static string AliasOf(Compound factor)
            => factor is SqlTableFactor table && table.GetOption<SqlAsCorrelationName>() is { CorrelationName.HasValue: true } alias
                ? alias.CorrelationName.Value.GetName() : null;

        private static SqlDerivedTableFactor DerivedTable(ISqlQuery query, string alias)
            => Sql.DerivedTableFactor(Sql.SubQuery(query, true, true), Sql.AsCorrelationName(null, Sql.SimpleName(alias)));

        private static SqlExpr Column(string alias, string column) => Sql.QualifiedNameExpr(Sql.SingleNameExpr(alias), Sql.SingleNameExpr(column));

        private static SqlExpr Call(string function, params SqlExpr[] arguments)
            => TSqlFunctionCallBuilder.Call(function, arguments);

        /// <summary>
        /// Used for identity seeds, increments and order numbers; the int cast drops any fraction,
        /// and a negative value becomes a negated positive literal, so -5 is emitted as Negate
        /// applied to the literal 5.
        /// </summary>
        private static SqlExpr Number(decimal value) => value < 0
            ? Sql.Negate(Sql.SignedNumericLiteral((int)-value))
            : Sql.SignedNumericLiteral((int)value);

        private static SqlExpr NullLiteral() => Sql.LiteralExpr(SqlLiteral.Null);

        private static SqlExpr Alias(SqlExpr expr, string name) => Sql.ExprAlias(expr, Sql.AsClause(Sql.SimpleName(name)));

        /// <summary>
        /// Joins the conjuncts with AND and parenthesizes every OR operand so precedence is kept:
        /// [a OR b, c] gives (a OR b) AND c. The list must not be empty; each caller checks its
        /// count first.
        /// </summary>
        private static SqlExpr And(IReadOnlyList<SqlExpr> conjuncts)
        {
            var result = Parenthesized(conjuncts[0]);
            for (var index = 1; index < conjuncts.Count; index++) result = Sql.And(result, Parenthesized(conjuncts[index]));
            return result;
        }

        private static SqlExpr Parenthesized(SqlExpr expr) => expr is SqlOr ? Sql.ParenthesizedExpr([expr]) : expr;

        /// <summary>
        /// COALESCE(condition, FALSE): a NULL condition counts as false.
        /// </summary>
        private static SqlExpr IsTrue(SqlExpr condition) => Call("COALESCE", condition, Sql.LiteralExpr(SqlLiteral.False));

        private static SqlExpr RowNumber(SqlWindowPartitionClause partition, IReadOnlyList<SqlOrderByValue> order)
        {
            var window = Sql.WindowSpecification(null, partition, Sql.OrderBy([.. order]));
            return Sql.CompositeFunction(Sql.SingleNameExpr("ROW_NUMBER"), Sql.ArgumentList(), Sql.OverExpression(Sql.WindowNameOrSpecification(window)));
        }

        /// <summary>
        /// ORDER BY (SELECT NULL), a sort key that imposes no particular order, used when the
        /// inserted query has no ORDER BY.
        /// </summary>
        private static SqlOrderByValue NoOrder() => Sql.OrderDirection(Sql.SubQuery(Sql.Select(Sql.SelectBody(null, [NullLiteral()])), true, true));

        /// <summary>
        /// Builds SELECT columns FROM ... WHERE ... QUALIFY ...; a null from omits FROM and an
        /// empty where list omits WHERE.
        /// </summary>
        private static SqlSelect Select(IReadOnlyList<SqlExpr> columns, SqlFromClause from, IReadOnlyList<SqlExpr> where, SqlQualify qualify = null)
        {
            var clauses = new List<SqlSelectBodyClause>();
            if (from != null) clauses.Add(from);
            if (where.Count > 0) clauses.Add(Sql.WhereClause(And(where)));
            if (qualify != null) clauses.Add(qualify);
            return Sql.Select(Sql.SelectBody(null, [.. columns], clauses));
        }

        private static SqlFromClause From(SqlFromElement element)
            => Sql.FromClause(true, [element]);

        /// <summary>
        /// A single part is returned as it is; otherwise the first part is followed by UNION ALL of
        /// each later part. Callers always pass at least one part.
        /// </summary>
        private static ISqlQuery UnionAll(IReadOnlyList<SqlSelect> parts)
        {
            if (parts.Count == 1) return parts[0];
            var operations = new List<ISqlQuery>();
            foreach (var part in parts.Skip(1)) operations.Add(Sql.SetOperationPart(Sql.Union(Sql.SetQuantifierAll()), part));
            return Sql.SetOperation(parts[0], operations);
        }

        /// <summary>
        /// Records failure and returns a NULL literal so callers can finish building their trees;
        /// those trees are discarded, because Emit returns null once failed is set.
        /// </summary>
        private SqlExpr Decline()
        {
            failed = true;
            return NullLiteral();
        }

        /// <summary>
        /// Runs steps against an immutable state, where path holds the IF guards that must hold for
        /// the current step to run. Returns the final state and whether control left the list
        /// through RETURN, a failure or an unknown step, so that the caller skips what follows.
        /// </summary>
        private (State State, bool Finished) Execute(IReadOnlyList<TSqlTableFunctionPlan.Step> steps, State state, ImmutableList<GuardTerm> path)
        {
            foreach (var step in steps)
            {
                if (failed) return (state, true);
                switch (step)
                {
                    case TSqlTableFunctionPlan.DeclareStep declare:
                        // The type is recorded before Write, so the initial value is stored with
                        // the declared type.
                        variableTypes[declare.Variable] = declare.Type;
                        state = state.WithScalar(declare.Variable, Write(declare.Variable, declare.Value, state));
                        break;
                    case TSqlTableFunctionPlan.DeclareTableStep declareTable:
                        // Declaring a table variable gives it no rows and marks it as not
                        // materialized.
                        state = state.WithTable(declareTable.Table.Name, new TableState(declareTable.Table, ImmutableList<Segment>.Empty, false));
                        break;
                    case TSqlTableFunctionPlan.AssignStep assign:
                        state = state.WithScalar(assign.Variable, Write(assign.Variable, assign.Value, state));
                        break;
                    case TSqlTableFunctionPlan.QueryAssignStep assign:
                        state = AssignFromQuery(assign, state);
                        break;
                    case TSqlTableFunctionPlan.AccumulateStep accumulate:
                    {
                        // The accumulation captures the current state, so its initial value is the
                        // variable's value before this step.
                        var source = AddSource(new AccumulateSource(accumulate, state, TypeOf(accumulate.Variable)), [accumulate.Variable]);
                        state = state.WithScalar(accumulate.Variable, new SourceColumnValue(source, 0));
                        break;
                    }
                    case TSqlTableFunctionPlan.IfStep condition:
                    {
                        // Both branches start from the same state. The guard keeps that state, so
                        // the condition is later converted with the variables as they were at the
                        // IF.
                        var guard = new GuardTerm(condition.Condition, state, true);
                        var negated = guard with { Positive = false };
                        var outcome = Execute(condition.Then, state, path.Add(guard));
                        var thenState = outcome.State;
                        var thenFinished = outcome.Finished;
                        var otherwise = Execute(condition.Else, state, path.Add(negated));
                        var elseState = otherwise.State;
                        var elseFinished = otherwise.Finished;
                        // Tables are merged in every case, since a branch that returned may still
                        // have inserted rows under its own guard.
                        var tables = MergeTables(state, thenState, elseState);
                        // Both branches returned, so nothing after the IF runs.
                        if (thenFinished && elseFinished) return (state with { Tables = tables }, true);
                        // When one branch returned, later steps run only when the other branch was
                        // taken: they continue with that branch's scalars, and the guard for that
                        // branch is added to the path.
                        if (thenFinished) { state = elseState with { Tables = tables }; path = path.Add(negated); break; }
                        if (elseFinished) { state = thenState with { Tables = tables }; path = path.Add(guard); break; }
                        // Both branches fall through: scalars that differ become CASE values keyed
                        // on the guard.
                        state = MergeScalars(state, thenState, elseState, guard) with { Tables = tables };
                        break;
                    }
                    case TSqlTableFunctionPlan.InsertValuesStep values:
                    {
                        var segments = new List<Segment>();
                        for (var row = 0; row < values.Rows.Count; row++)
                            segments.Add(new ValuesSegment(values.Columns, values.Rows[row], state, path, insertOrder, row + 1));
                        state = Append(state, values.Table, segments);
                        insertOrder++;
                        break;
                    }
                    case TSqlTableFunctionPlan.InsertQueryStep query:
                        // A query insert is one segment; its rows are ordered later by the query's
                        // own ORDER BY.
                        state = Append(state, query.Table, [new QuerySegment(query, state, path, insertOrder)]);
                        insertOrder++;
                        break;
                    case TSqlTableFunctionPlan.DeleteStep delete:
                        // DELETE and UPDATE replace the table's segments with one segment over its
                        // previous contents; see Modify.
                        state = Modify(state, delete.Table, new ModifySegment(state.Tables[delete.Table], delete.Condition, null, state, path));
                        break;
                    case TSqlTableFunctionPlan.UpdateStep update:
                        state = Modify(state, update.Table, new ModifySegment(state.Tables[update.Table], update.Condition, update.Sets, state, path));
                        break;
                    case TSqlTableFunctionPlan.ReturnStep:
                        return (state, true);
                    default:
                        // An unsupported step kind fails the whole lowering.
                        Decline();
                        return (state, true);
                }
            }
            return (state, false);
        }

        /// <summary>
        /// A local declaration wins over a parameter of the same name; null when neither is known.
        /// </summary>
        private SqlDataType TypeOf(string variable) => variableTypes.TryGetValue(variable, out var type) ? type
            : plan.ParameterTypes.TryGetValue(variable, out type) ? type : null;

        /// <summary>
        /// Turns an assigned value into a lazy Value: NULL stays a constant, an expression is kept
        /// with the state it reads, and a scalar subquery becomes a new lookup source whose single
        /// column holds the result.
        /// </summary>
        private Value Write(string variable, TSqlTableFunctionPlan.ScalarValue value, State state)
        {
            var type = TypeOf(variable);
            switch (value)
            {
                case null:
                    return NullValue.Instance;
                case TSqlTableFunctionPlan.ExpressionValue expression:
                    return new ExpressionValueRecipe(expression.Expression, state, type);
                case TSqlTableFunctionPlan.SubqueryValue subquery:
                {
                    var source = AddSource(new LookupSource(subquery, state, type), [variable]);
                    return new SourceColumnValue(source, 0);
                }
            }
            Decline();
            return NullValue.Instance;
        }

        private State AssignFromQuery(TSqlTableFunctionPlan.QueryAssignStep step, State state)
        {
            var variables = step.Items.Select(item => item.Variable).ToList();
            if (step.IsAggregate)
            {
                var source = AddSource(new QueryAssignSource(step, state, variables.Select(TypeOf).ToList()), variables);
                for (var index = 0; index < variables.Count; index++) state = state.WithScalar(variables[index], new SourceColumnValue(source, index));
                return state;
            }
            {
                // A non-aggregate query may match no rows, which has to leave the variables
                // unchanged. The source therefore exports ROWS as column 0, and each variable
                // becomes a KeepValue over column index + 1; for @a and @b the columns are ROWS,
                // a, b, and @b reads column 2.
                var capture = new QueryAssignSource(step, state, variables.Select(TypeOf).ToList());
                var source = AddSource(capture, [RowCountColumn, .. variables]);
                var keep = state;
                for (var index = 0; index < variables.Count; index++)
                    keep = keep.WithScalar(variables[index], new KeepValue(source, index + 1, ValueIn(state, variables[index])));
                return keep;
            }
        }

        /// <summary>
        /// Assigns the 1-based index and one export name per column. A name is SSC_ plus the
        /// normalized column; a clash, compared case-insensitively, gets _2, _3 and so on, so when
        /// SSC_X is taken the next one becomes SSC_X_2.
        /// </summary>
        private Source AddSource(Source source, IReadOnlyList<string> columns)
        {
            source.Index = sources.Count + 1;
            foreach (var column in columns)
            {
                var baseName = ExportPrefix + TSqlParameterNameUtils.Normalize(column);
                var name = baseName;
                for (var suffix = 2; !exportNames.Add(name); suffix++) name = $"{baseName}_{suffix}";
                source.Columns.Add(name);
            }
            sources.Add(source);
            return source;
        }

        /// <summary>
        /// A variable missing in one branch counts as NULL there; a value that is the same object
        /// in both branches is kept without a CASE.
        /// </summary>
        private State MergeScalars(State before, State thenState, State elseState, GuardTerm condition)
        {
            var result = before;
            foreach (var name in thenState.Scalars.Keys.Union(elseState.Scalars.Keys))
            {
                var left = ValueIn(thenState, name);
                var right = ValueIn(elseState, name);
                result = ReferenceEquals(left, right) ? result.WithScalar(name, left)
                    : result.WithScalar(name, new CaseValue(condition, left, right));
            }
            return result;
        }

        private static Value ValueIn(State state, string name)
            => state.Scalars.TryGetValue(name, out var value) ? value : NullValue.Instance;

        /// <summary>
        /// Merges each table touched by either branch against its state before the IF.
        /// </summary>
        private ImmutableDictionary<string, TableState> MergeTables(State before, State thenState, State elseState)
        {
            var result = before.Tables;
            foreach (var name in thenState.Tables.Keys.Union(elseState.Tables.Keys))
            {
                thenState.Tables.TryGetValue(name, out var left);
                elseState.Tables.TryGetValue(name, out var right);
                before.Tables.TryGetValue(name, out var baseline);
                result = result.SetItem(name, MergeTable(baseline, left, right));
            }
            return result;
        }

        /// <summary>
        /// Unchanged or one-sided tables pass through. When both branches only appended to the
        /// baseline, the result is then's segments plus else's new ones, for example [A,B] and
        /// [A,C] over [A] give [A,B,C]; each segment carries its own guard path. Otherwise one
        /// branch must have left the table untouched, or the merge declines.
        /// </summary>
        private TableState MergeTable(TableState baseTable, TableState thenTable, TableState elseTable)
        {
            if (thenTable == null || elseTable == null || ReferenceEquals(thenTable, elseTable)) return thenTable ?? elseTable ?? baseTable;
            if (baseTable == null) { Decline(); return thenTable; }
            var thenStarts = thenTable.Materialized == baseTable.Materialized && StartsWith(thenTable.Segments, baseTable.Segments);
            var elseStarts = elseTable.Materialized == baseTable.Materialized && StartsWith(elseTable.Segments, baseTable.Segments);
            if (thenStarts && elseStarts)
                return thenTable with { Segments = thenTable.Segments.AddRange(elseTable.Segments.Skip(baseTable.Segments.Count)) };
            if (ReferenceEquals(elseTable, baseTable)) return thenTable;
            if (ReferenceEquals(thenTable, baseTable)) return elseTable;
            Decline();
            return thenTable;
        }

        /// <summary>
        /// Compares segments by reference: a branch that only appended keeps the very same segment
        /// objects as the baseline.
        /// </summary>
        private static bool StartsWith(ImmutableList<Segment> segments, ImmutableList<Segment> prefix)
        {
            if (segments.Count < prefix.Count) return false;
            for (var index = 0; index < prefix.Count; index++) if (!ReferenceEquals(segments[index], prefix[index])) return false;
            return true;
        }

        /// <summary>
        /// Appending to a materialized table that has an identity column declines, because identity
        /// numbering is computed only for tables that were never modified.
        /// </summary>
        private State Append(State state, string table, IReadOnlyList<Segment> segments)
        {
            var definition = state.Tables[table];
            if (definition.Materialized && definition.Definition.IdentityColumn != null) { Decline(); return state; }
            return state.WithTable(table, definition with { Segments = definition.Segments.AddRange(segments) });
        }

        /// <summary>
        /// After DELETE or UPDATE the table's rows are one ModifySegment over the previous
        /// TableState, and later inserts append after it. Materialized records that identity values
        /// are already fixed.
        /// </summary>
        private State Modify(State state, string table, ModifySegment segment)
        {
            var definition = state.Tables[table];
            return state.WithTable(table, definition with { Segments = ImmutableList.Create<Segment>(segment), Materialized = true });
        }

        /// <summary>
        /// Counts and nests every value read; readDepth is restored in finally so that sibling
        /// reads do not inherit depth.
        /// </summary>
        private SqlExpr Render(Value value, Mode mode)
        {
            if (++resolutions > ResolutionBudget || readDepth >= MaximumReadDepth) return Decline();
            readDepth++;
            try
            {
                return RenderValue(value, mode);
            }
            finally
            {
                readDepth--;
            }
        }

        private SqlExpr RenderValue(Value value, Mode mode)
        {
            switch (value)
            {
                case NullValue:
                    return NullLiteral();
                case ExpressionValueRecipe expression:
                {
                    var converted = ConvertExpr(expression.Expression, expression.State, mode);
                    // The value is truncated and cast to the variable's declared type, as an
                    // assignment would store it.
                    return StoreInVariable(converted, expression.Expression, expression.StoreType);
                }
                // A NULL condition falls through to ELSE, matching the COALESCE used for negative
                // guards.
                case CaseValue caseValue:
                    var condition = ConvertExpr(caseValue.Condition.Condition, caseValue.Condition.State, mode);
                    return Sql.CaseExpr(null, Sequence.Create<SqlCaseOption>(
                        Sql.CaseWhen(condition, Render(caseValue.Then, mode)),
                        Sql.CaseElse(Render(caseValue.Else, mode))));
                case SourceColumnValue reference:
                    return RenderSourceColumn(reference.Source, reference.Column, mode);
                // IFF(rows = 0, prior, current): when the SELECT assigned no row, the variable
                // keeps the value it had before.
                case KeepValue keep:
                    var rows = RenderSourceColumn(keep.Source, 0, mode);
                    var prior = Render(keep.Prior, mode);
                    var current = RenderSourceColumn(keep.Source, keep.Column, mode);
                    return Call("IFF", Sql.Eql(rows, Sql.SignedNumericLiteral(0)), prior, current);
                default:
                    return Decline();
            }
        }

        /// <summary>
        /// Outside reads go through the ssc_vars row and are recorded as exports. Raw reads address
        /// the source's own ssc_lookup_N alias inside the variables row, except for a left-joined
        /// lookup, whose value is its projection over the joined row. Isolated reads decline, which
        /// PlanPrelude uses to find sources that depend on other sources.
        /// </summary>
        private SqlExpr RenderSourceColumn(Source source, int column, Mode mode)
        {
            switch (mode)
            {
                case Mode.Outside:
                    referencedExports.Add(new Export(source, column));
                    touchesVariables = true;
                    return Column(VariablesAlias, source.Columns[column]);
                case Mode.Raw:
                    rawSourceReads?.Add(source);
                    return source is LookupSource lookup && (prelude?.LeftJoins.Contains(lookup) ?? false)
                        ? RenderLookupProjection(lookup, Mode.Raw)
                        : Column(source.Alias, source.Columns[column]);
                default:
                    return Decline();
            }
        }

        /// <summary>
        /// Convert that must yield an expression; any other result declines.
        /// </summary>
        private SqlExpr ConvertExpr(SqlExpr source, State state, Mode mode)
            => Convert(source, state, mode) is SqlExpr converted ? converted : Decline();

        /// <summary>
        /// Runs the shared transformation on a plan node with the given state and mode as the
        /// current Frame, so variable and table callbacks resolve as of that point. Frames nest:
        /// the previous frame and scope are restored in finally.
        /// </summary>
        private IAst Convert(Compound source, State state, Mode mode)
        {
            var logicalFrame = frame;
            frame = new Frame(state, mode);
            var replay = scopes.Enter(source);
            try
            {
                IAst result = source;
                TSqlToSnowTransformationUtilities.ApplyTransformToSnowForFunctions(ref result, context);
                return result;
            }
            finally
            {
                scopes.Exit(replay);
                frame = logicalFrame;
            }
        }

        /// <summary>
        /// Converts a declared type; null when the result is no longer a data type.
        /// </summary>
        private SqlDataType ConvertType(SqlDataType type)
        {
            IAst result = type;
            TSqlToSnowTransformationUtilities.ApplyTransformToSnowForFunctions(ref result, context);
            return result as SqlDataType;
        }

        /// <summary>
        /// Casts to the converted declared type; with no type the value is returned unchanged. An
        /// integer target fed from a fractional source is truncated first, so 2.7 and -2.7 are
        /// stored as 2 and -2.
        /// </summary>
        private SqlExpr Store(SqlExpr converted, SqlExpr source, SqlDataType type)
        {
            var target = type == null ? null : ConvertType(type);
            if (target == null) return converted;
            var operand = converted;
            if (IsIntegerType(type) && source != null && TypeOfSource(source) is { } sourceType && IsFractionalType(sourceType))
                operand = Call("TRUNC", operand);
            return Sql.CastSpecification(Sql.CastOperand(operand), Sql.CastTargetType(target));
        }

        /// <summary>
        /// A character target with a known length is cut with LEFT before the cast when the source
        /// may be longer: the literal 'abcdefg' into VARCHAR(5) becomes LEFT(..., 5). A literal
        /// that fits is left as it is.
        /// </summary>
        private SqlExpr StoreInVariable(SqlExpr converted, SqlExpr source, SqlDataType type)
        {
            var value = converted;
            if (type != null && DeclaredLength(type) is { } length && CanExceed(source, length))
                value = Call("LEFT", value, Sql.SignedNumericLiteral((int)length));
            return Store(value, source, type);
        }

        /// <summary>
        /// A missing source, as for computed values, may be too long; a string literal compares its
        /// own length; otherwise only character-typed sources can exceed the length.
        /// </summary>
        private bool CanExceed(SqlExpr source, long length)
        {
            if (source == null) return true;
            if (TSqlTableFunctionBodyShape.StringLiteralLength(source) is { } literal) return literal > length;
            return TypeOfSource(source) is { } type && IsCharacterType(type);
        }

        /// <summary>
        /// Local variables use their declared or parameter type; any other expression asks the
        /// typeOf callback.
        /// </summary>
        private SqlType? TypeOfSource(SqlExpr source)
            => source is TSqlAtNameExpr variable && TypeOf(TSqlParameterNameUtils.NormalizeDeclaration(variable.Name.Text)) is { } type
                ? type.Value : typeOf(source);

        private static bool IsIntegerType(SqlDataType type) => type.Value is SqlType.SqlInt or SqlType.SqlInteger or SqlType.SqlBigInt or SqlType.SqlSmallInt or SqlType.SqlTinyInt;

        private static bool IsFractionalType(SqlType type) => type is SqlType.SqlDec or SqlType.SqlDecimal or SqlType.SqlDecimal2 or SqlType.SqlDouble or SqlType.SqlDoublePrecision or SqlType.SqlFloat or SqlType.SqlFloat2 or SqlType.SqlReal or SqlType.SqlNumber or SqlType.SqlNumeric;

        private static bool IsCharacterType(SqlType type) => type is SqlType.SqlChar or SqlType.SqlChar2 or SqlType.SqlCharacter or SqlType.SqlCharacterVarying or SqlType.SqlLongChar or SqlType.SqlNChar or SqlType.SqlNChar2 or SqlType.SqlVarChar or SqlType.SqlVarChar2 or SqlType.SqlLongVarChar or SqlType.SqlNVarChar or SqlType.SqlNVarChar2 or SqlType.SqlLongNVarChar;

        /// <summary>
        /// Length used for truncation: null for non-character, long character or non-simple types;
        /// 1 when no size is written; the precision when it is positive; otherwise null, meaning no
        /// cut.
        /// </summary>
        private static long? DeclaredLength(SqlDataType type)
            => !IsCharacterType(type.Value) || type.Value is SqlType.SqlLongVarChar or SqlType.SqlLongNVarChar or SqlType.SqlLongChar
                || type is not SqlSimpleDataType simple ? null
                : simple.DataTypeSize is not { HasValue: true } size ? 1
                : size.Value is ITypeSize { HasPrecision: true } precision && precision.Precision > 0 ? precision.Precision : null;

        /// <summary>
        /// Guards render Outside, so variables read in an IF condition come from ssc_vars. A
        /// negative guard is NOT COALESCE(cond, FALSE), so a NULL condition takes the else path, as
        /// CASE does.
        /// </summary>
        private SqlExpr RenderGuard(GuardTerm term)
        {
            var condition = ConvertExpr(term.Condition, term.State, Mode.Outside);
            return term.Positive ? condition : Sql.Not(IsTrue(condition));
        }

        private List<SqlExpr> RenderPath(ImmutableList<GuardTerm> path) => path.Select(RenderGuard).ToList();

        private ISqlQuery RenderTable(TableState table)
        {
            var definition = table.Definition;
            // A table with no segments becomes a SELECT of typed NULLs WHERE FALSE: zero rows, but
            // with the right column types.
            if (table.Segments.IsEmpty)
                return Select(definition.Columns.Select(column => Alias(Store(NullLiteral(), null, column.Type), columnName(column.Name))).ToList(),
                    null, [Sql.LiteralExpr(SqlLiteral.False)]);
            var parts = table.Segments.Select(segment => RenderSegment(segment, definition)).ToList();
            var materialized = UnionAll(parts);
            // Materialized tables already carry identity values from before their DELETE or
            // UPDATE, so only tables that were never modified are numbered here.
            if (definition.IdentityColumn == null || table.Materialized) return materialized;
            // Identity follows insert order, then row order within the insert: the second row of
            // the first INSERT comes before every row of the second INSERT.
            var ordering = new List<SqlOrderByValue>
            {
                Sql.OrderDirection(Column(RowsAlias, InsertOrderColumn)),
                Sql.OrderDirection(Column(RowsAlias, RowOrderColumn)),
            };
            var selected = new List<SqlExpr>();
            foreach (var column in definition.Columns)
            {
                var name = columnName(column.Name);
                if (column.Identity is { } identity)
                    selected.Add(Alias(Store(IdentityValue(identity, RowNumber(null, ordering)), null, column.Type), name));
                else selected.Add(Alias(Column(RowsAlias, name), name));
            }
            return Select(selected, From(DerivedTable(materialized, RowsAlias)), []);
        }

        /// <summary>
        /// seed + (row - 1) * increment; for seed 100 and increment 10 the third row is 100 + 2 *
        /// 10 = 120. With seed 1 and increment 1 it is the row number itself.
        /// </summary>
        private static SqlExpr IdentityValue(TSqlTableFunctionPlan.IdentitySpecification identity, SqlExpr rowNumber)
        {
            if (identity.Seed == 1 && identity.Increment == 1) return rowNumber;
            var offset = Sql.Minus(rowNumber, Sql.SignedNumericLiteral(1));
            if (identity.Increment != 1) offset = Sql.Mult(Sql.ParenthesizedExpr([offset]), Number(identity.Increment));
            return Sql.Plus(Number(identity.Seed), offset);
        }

        private SqlSelect RenderSegment(Segment segment, TSqlTableFunctionPlan.TableVariable definition)
            => segment switch
            {
                ValuesSegment values => RenderValues(values, definition),
                QuerySegment query => RenderQuery(query, definition),
                ModifySegment modify => RenderModify(modify, definition),
                _ => FailSelect(),
            };

        /// <summary>
        /// Declines and returns a one-column placeholder; its shape does not matter, because Emit
        /// returns null.
        /// </summary>
        private SqlSelect FailSelect()
        {
            Decline();
            return Select([NullLiteral()], null, []);
        }

        /// <summary>
        /// Position of a target column index in an insert's column list, or -1 when the insert does
        /// not supply that column.
        /// </summary>
        private static int IndexIn(IReadOnlyList<int> columns, int index)
        {
            for (var position = 0; position < columns.Count; position++) if (columns[position] == index) return position;
            return -1;
        }

        /// <summary>
        /// One VALUES row: every non-identity column in definition order, unsupplied ones as typed
        /// NULLs, with the guard path as WHERE.
        /// </summary>
        private SqlSelect RenderValues(ValuesSegment segment, TSqlTableFunctionPlan.TableVariable definition)
        {
            // Saves the caller's flag so that a table variable rendered inside another segment
            // does not leak its variable reads outward.
            var isolated = touchesVariables;
            touchesVariables = false;
            var columns = new List<SqlExpr>();
            for (var target = 0; target < definition.Columns.Count; target++)
            {
                var column = definition.Columns[target];
                if (column.Identity != null) continue;
                var source = IndexIn(segment.Columns, target);
                var expression = Store(NullLiteral(), null, column.Type);
                if (source >= 0) expression = Store(ConvertExpr(segment.Row[source], segment.State, Mode.Outside), segment.Row[source], column.Type);
                columns.Add(Alias(expression, columnName(column.Name)));
            }
            if (definition.IdentityColumn != null)
            {
                columns.Add(Alias(Number(segment.InsertOrder), InsertOrderColumn));
                columns.Add(Alias(Number(segment.RowOrder), RowOrderColumn));
            }
            // The path is rendered before the flag is checked, so variables read only by a guard
            // still pull in the FROM of the variables row.
            var executable = RenderPath(segment.Path);
            SqlFromClause variables = null;
            if (touchesVariables) variables = From(RenderVariables());
            touchesVariables = isolated;
            return Select(columns, variables, executable);
        }

        /// <summary>
        /// Lowers INSERT ... SELECT into one SELECT whose columns follow the table definition. The
        /// guard path is added to WHERE, and the variables row is cross-joined when any column,
        /// clause or guard read it.
        /// </summary>
        private SqlSelect RenderQuery(QuerySegment segment, TSqlTableFunctionPlan.TableVariable definition)
        {
            var isolated = touchesVariables;
            touchesVariables = false;
            var insert = segment.Step;
            // Converted in the insert's captured state; columns are matched by position, so a
            // column count that changes in conversion declines.
            if (!(Convert(insert.Query, segment.State, Mode.Outside) is SqlSelect query)
                || query.SelectBody.Columns.Count != insert.Query.SelectBody.Columns.Count)
                return FailSelect();
            var body = query.SelectBody;
            var originals = insert.Query.SelectBody.Columns;
            var extreme = -1;
            // For a query that picks a group's extreme, the first MIN or MAX column is replaced by
            // its argument and GROUP BY by a QUALIFY that keeps the top row of each group, so the
            // other columns come from that same row.
            if (insert.PicksGroupExtreme) extreme = ExtremeColumn(insert.Query.SelectBody);
            var columns = new List<SqlExpr>();
            SqlExpr extremeExpression = null;
            for (var target = 0; target < definition.Columns.Count; target++)
            {
                var column = definition.Columns[target];
                if (column.Identity != null) continue;
                var index = IndexIn(insert.Columns, target);
                SqlExpr expression;
                if (index < 0) expression = Store(NullLiteral(), null, column.Type);
                else
                {
                    // The original column drives the type and length checks in Store; the
                    // converted one supplies the value.
                    var original = TSqlTableFunctionBodyShape.Unaliased(originals[index]);
                    var converted = TSqlTableFunctionBodyShape.Unaliased(body.Columns[index]);
                    if (index == extreme)
                    {
                        var argument = ExtremeArgument(original);
                        converted = ConvertExpr(argument, segment.State, Mode.Outside);
                        extremeExpression = ConvertExpr(argument, segment.State, Mode.Outside);
                    }
                    expression = Store(converted, original, column.Type);
                }
                columns.Add(Alias(expression, columnName(column.Name)));
            }
            var clauses = new List<SqlSelectBodyClause>();
            SqlQualify qualified = null;
            SqlOrderBy selectOrdering = null;
            foreach (var clause in body.SelectBodyClauses)
            {
                // ORDER BY is removed from the segment; it is used only to order identity
                // numbering below.
                if (clause is SqlOrderBy order) { selectOrdering = order; continue; }
                if (clause is SqlGroupBy groupBy)
                {
                    if (extremeExpression != null)
                    {
                        var partition = groupBy.Columns.OfType<SqlGroupingExpr>().Select(key => key.Expr).ToList();
                        var window = Sql.WindowPartitionClause(false, partition, false);
                        // MAX sorts descending and MIN ascending, with NULLs last since MIN and
                        // MAX ignore NULLs; ROW_NUMBER() = 1 keeps one row per group key.
                        var sort = Sql.OrderDirection(extremeExpression, Sql.AscDescDirection(Sql.DirectionKeyword(ExtremeDirection(TSqlTableFunctionBodyShape.Unaliased(originals[extreme])))), Sql.NullsFirstLast(NullDirection.LAST));
                        qualified = Sql.Qualify(Sql.Eql(RowNumber(window, [sort]), Sql.SignedNumericLiteral(1)));
                        continue;
                    }
                    clauses.Add(clause);
                    continue;
                }
                // OPTION clauses are dropped.
                if (clause is TSqlOptionClause) continue;
                clauses.Add(clause);
            }
            // Falls back to an ORDER BY held on the query expression rather than on the body.
            if (selectOrdering == null && query.OrderBy is { HasValue: true } ordered) selectOrdering = ordered.Value;
            if (definition.IdentityColumn != null)
            {
                columns.Add(Alias(Number(segment.InsertOrder), InsertOrderColumn));
                // Without ORDER BY, rows are numbered in no particular order.
                var order = new List<SqlOrderByValue> { NoOrder() };
                if (selectOrdering != null)
                {
                    // The insert's ORDER BY is passed through WithTSqlNullOrdering before it
                    // numbers rows.
                    var nullReadable = TSqlRowLimitQualifyBuilder.WithTSqlNullOrdering(selectOrdering);
                    order = nullReadable.Columns.ToList();
                }
                columns.Add(Alias(RowNumber(null, order), RowOrderColumn));
            }
            var executable = RenderPath(segment.Path);
            var altered = touchesVariables;
            touchesVariables = isolated;
            // A grouped query that read the variables row declines, since the ssc_vars columns
            // would appear in a grouped select without being grouping keys.
            if (altered && body.SelectBodyClauses.Any(clause => clause is SqlGroupBy or SqlHavingClause))
                return FailSelect();
            var remaining = new List<SqlExpr>();
            var remainingClauses = new List<SqlSelectBodyClause>();
            foreach (var clause in clauses)
            {
                if (clause is SqlFromClause source)
                {
                    var from = source;
                    // A series replaces the first FROM element before the variables row is placed
                    // in front of it.
                    if (segment.Step.Series is { } series)
                        from = WithSeries(source, segment.Step, segment.State, series);
                    if (altered) from = WithVariables(from);
                    remainingClauses.Add(from);
                    continue;
                }
                // An existing WHERE is combined with the guards below into one conjunction.
                if (clause is SqlWhereClause where) { remaining.Add(where.Condition); continue; }
                remainingClauses.Add(clause);
            }
            // A FROM-less SELECT that reads variables selects from the variables row.
            if (altered && !clauses.OfType<SqlFromClause>().Any())
                remainingClauses.Insert(0, From(RenderVariables()));
            remaining.AddRange(executable);
            if (remaining.Count > 0)
            {
                // WHERE goes after the FROM clause and before GROUP BY or any other clause.
                var where = remainingClauses.FindIndex(clause => clause is not SqlFromClause);
                if (where < 0) where = remainingClauses.Count;
                remainingClauses.Insert(where, Sql.WhereClause(And(remaining)));
            }
            // QUALIFY is always the last clause.
            if (qualified != null) remainingClauses.Add(qualified);
            return Sql.Select(Sql.SelectBody(body.StartOptions, columns, remainingClauses));
        }

        /// <summary>
        /// Index of the first MIN or MAX column, or -1 when there is none.
        /// </summary>
        private static int ExtremeColumn(SqlSelectBody body)
        {
            for (var index = 0; index < body.Columns.Count; index++)
            {
                var name = FunctionNameOf(TSqlTableFunctionBodyShape.Unaliased(body.Columns[index]));
                if (name == "MIN" || name == "MAX") return index;
            }
            return -1;
        }

        private static string FunctionNameOf(SqlExpr expr) => expr is SqlFunctionExpr function ? TSqlTableFunctionBodyReader.FunctionName(function) : string.Empty;

        private static Direction ExtremeDirection(SqlExpr extreme)
            => FunctionNameOf(extreme) == "MAX" ? Direction.DESC : Direction.ASC;

        /// <summary>
        /// Only calls with exactly one argument qualify; any other shape declines.
        /// </summary>
        private SqlExpr ExtremeArgument(SqlExpr extreme)
            => extreme is SqlFunctionExpr { ArgumentList.Arguments: { Count: 1 } arguments } && arguments[0] is SqlArgument { Expr: { } expression }
                ? expression : Decline();

        /// <summary>
        /// Puts the variables row at the far left of the first FROM element, so every later join
        /// condition in that element can read ssc_vars.
        /// </summary>
        private SqlFromClause WithVariables(SqlFromClause from)
        {
            var elements = from.Tables.ToList();
            if (!(elements[0] is SqlTableReference reference))
            {
                Decline();
                return from;
            }
            elements[0] = PrependVariables(reference);
            return Sql.FromClause(true, elements);
        }

        /// <summary>
        /// Descends the left side of nested joins: FROM a JOIN b ON ... becomes ssc_vars CROSS JOIN
        /// a JOIN b ON ... .
        /// </summary>
        private SqlTableReference PrependVariables(SqlTableReference reference)
            => reference is SqlJoinedTable join ? Sql.JoinedTable(PrependVariables(join.TableReference), join.Join) : Sql.JoinedTable(RenderVariables(), Sql.CrossJoin(reference));

        /// <summary>
        /// Re-selects the previous contents under the table's own alias, so the statement's
        /// condition and SET expressions read the old row. UPDATE wraps each assigned column in
        /// IFF(applies, new, old); DELETE keeps the rows where applies is not true.
        /// </summary>
        private SqlSelect RenderModify(ModifySegment segment, TSqlTableFunctionPlan.TableVariable definition)
        {
            var isolated = touchesVariables;
            touchesVariables = false;
            var basis = RenderTable(segment.Basis);
            var alias = definition.Alias;
            var columns = new List<SqlExpr>();
            for (var index = 0; index < definition.Columns.Count; index++)
            {
                var column = definition.Columns[index];
                var name = columnName(column.Name);
                SqlExpr expression = Column(alias, name);
                // Several SETs to one column nest, so the later one is outermost and wins.
                foreach (var set in segment.Sets ?? Array.Empty<(int Column, SqlExpr Value)>())
                {
                    if (set.Column != index) continue;
                    var updated = Store(ConvertExpr(set.Value, segment.State, Mode.Outside), set.Value, column.Type);
                    expression = Call("IFF", RenderApplies(segment), updated, expression);
                }
                columns.Add(Alias(expression, name));
            }
            var predicates = new List<SqlExpr>();
            // Rows whose condition is NULL are kept, because applies coalesces NULL to false.
            if (segment.Sets == null) predicates.Add(Sql.Not(RenderApplies(segment)));
            SqlTableReference source = DerivedTable(basis, alias);
            var needsVariables = touchesVariables;
            touchesVariables = isolated;
            // The variables row is cross-joined after the basis only when some expression read it.
            if (needsVariables) source = Sql.JoinedTable(source, Sql.CrossJoin(RenderVariables()));
            return Select(columns, From(source), predicates);
        }

        /// <summary>
        /// TRUE when there is neither a guard nor a WHERE; otherwise the guards and the condition
        /// are ANDed, with NULL counting as false.
        /// </summary>
        private SqlExpr RenderApplies(ModifySegment segment)
        {
            var terms = RenderPath(segment.Path);
            if (segment.Condition != null) terms.Add(ConvertExpr(segment.Condition, segment.State, Mode.Outside));
            return terms.Count == 0 ? Sql.LiteralExpr(SqlLiteral.True) : IsTrue(And(terms));
        }

        /// <summary>
        /// Keeps the query's correlation name for the first table, or the series name when it has
        /// none.
        /// </summary>
        private SqlFromClause WithSeries(SqlFromClause from, TSqlTableFunctionPlan.InsertQueryStep step, State state, TSqlTableFunctionPlan.Series series)
        {
            var alias = AliasOf(step.Query.SelectBody.FromClause.Tables[0]) ?? series.Name;
            var tables = from.Tables.ToList();
            tables[0] = RenderSeries(series, alias, state);
            return Sql.FromClause(true, tables);
        }

        /// <summary>
        /// Generates the series as a one-column derived table. Start and bound render Isolated, so
        /// they cannot read query-derived variables. Values are start + ordinal, or start plus
        /// ordinal days for date series.
        /// </summary>
        private SqlFromElement RenderSeries(TSqlTableFunctionPlan.Series series, string alias, State state)
        {
            var start = ConvertExpr(series.Start, state, Mode.Isolated);
            var bound = ConvertExpr(series.Bound, state, Mode.Isolated);
            var ordinal = Column(GeneratedRangeAlias, FlattenValueColumn);
            SqlExpr count;
            SqlExpr value;
            if (series.IsDateSeries)
            {
                count = Call("DATEDIFF", Sql.SingleNameExpr(DayPart), start, bound);
                value = Call("DATEADD", Sql.SingleNameExpr(DayPart), ordinal, ConvertExpr(series.Start, state, Mode.Isolated));
            }
            else
            {
                count = Sql.Minus(bound, start);
                value = Sql.Plus(ConvertExpr(series.Start, state, Mode.Isolated), ordinal);
            }
            // An inclusive bound adds one: start 1 and bound 5 give 5 rows, ordinals 0..4 and
            // values 1..5.
            if (series.IncludesBound) count = Sql.Plus(count, Sql.SignedNumericLiteral(1));
            // A NULL, zero or negative count still yields one row.
            var generated = Call("GREATEST", Sql.SignedNumericLiteral(1), Call("NVL", count, Sql.SignedNumericLiteral(1)));
            return DerivedTable(Select([Alias(value, columnName(series.Column))], From(GeneratedRange(generated)), []), alias);
        }

        /// <summary>
        /// Replaces a derived table that the plan marked as a tally with the range 1..count, named
        /// after its single aliased column. The count is converted in the current frame's state,
        /// Isolated.
        /// </summary>
        private SqlFromElement RenderTally(SqlDerivedTableFactor tally, SqlExpr count, string alias)
        {
            if (tally.DerivedTable is not SqlSubQuery { QueryExpression: SqlSelect { SelectBody.Columns: { Count: 1 }, } query } || query.SelectBody.Columns[0] is not SqlExprAlias { Alias: { HasValue: true } asClause })
            {
                Decline();
                return tally;
            }
            var name = asClause.Value.Name;
            var generated = ConvertExpr(count, frame.State, Mode.Isolated);
            return DerivedTable(
                Select([Alias(Sql.Plus(Column(GeneratedRangeAlias, FlattenValueColumn), Sql.SignedNumericLiteral(1)), columnName(name))], From(GeneratedRange(generated)), []),
                alias);
        }

        /// <summary>
        /// ARRAY_GENERATE_RANGE(0, n) yields 0 to n - 1, and FLATTEN turns them into rows under
        /// ssc_range.value.
        /// </summary>
        private static SqlFromElement GeneratedRange(SqlExpr count)
        {
            var generated = Call("ARRAY_GENERATE_RANGE", Sql.SignedNumericLiteral(0), count);
            var flattened = Call("FLATTEN", generated);
            return Sql.TableValuedFunctionCall(Sql.SimpleName("TABLE"), Sql.ArgumentList(Sql.Argument(flattened)), Sql.AsCorrelationName(null, Sql.SimpleName(GeneratedRangeAlias)));
        }

        /// <summary>
        /// Chooses which sources form the variables row and how they join: standalone sources are
        /// cross-joined, while a lookup that reads earlier sources is left-joined so it can see
        /// them. Returns null on failure.
        /// </summary>
        private PreludePlan PlanPrelude()
        {
            var required = new HashSet<Source>(referencedExports.Select(export => export.Source));
            var left = new HashSet<LookupSource>();
            // Walks newest first: a source can only read sources created before it, so the
            // dependencies found here are added to required before their own turn comes.
            for (var index = sources.Count - 1; index >= 0; index--)
            {
                var source = sources[index];
                if (!required.Contains(source)) continue;
                var failedBefore = failed;
                // Trial render in Isolated mode; a failure, such as reading another source's
                // value, is noted and then rolled back.
                RenderSourceTable(source);
                var assumedSafe = !failed;
                failed = failedBefore;
                if (assumedSafe) continue;
                // Only a non-aggregate single-table lookup can instead be left-joined onto the
                // sources before it and read them in Raw mode; anything else fails.
                if (source is not LookupSource lookup || !lookup.SupportsLeftJoin) { Decline(); return null; }
                left.Add(lookup);
                rawSourceReads = new HashSet<Source>();
                // A temporary prelude marks this lookup as joined, so a Raw read of it renders
                // inline during the trial.
                prelude = new PreludePlan(Array.Empty<Source>(), left, false);
                RenderLookupJoin(lookup);
                RenderLookupProjection(lookup, Mode.Raw);
                foreach (var read in rawSourceReads) required.Add(read);
                rawSourceReads = null;
                prelude = null;
            }
            // Left-joined lookups share the FROM of the variables row, so their aliases must be
            // distinct.
            if (left.Select(join => join.JoinAlias).Distinct(StringComparer.OrdinalIgnoreCase).Count() != left.Count)
            {
                Decline();
                return null;
            }
            // Inputs read while planning a retained join belong in the final source list even
            // when no materialized row exports them directly.
            var output = sources.Where(required.Contains).ToList();
            // A left join needs something on its left, so the first source cannot be one.
            if (output.Count > 0 && output[0] is LookupSource firstLookup && left.Contains(firstLookup)) { Decline(); return null; }
            // Aggregates is set when any left join exists; RenderVariables then wraps every export
            // in ANY_VALUE so the joined rows collapse to one.
            return failed ? null : new PreludePlan(output, left, left.Count > 0);
        }

        /// <summary>
        /// Builds the single variables row: the planned sources joined in creation order,
        /// projecting every referenced export under its SSC_ name.
        /// </summary>
        private SqlTableReference RenderVariables()
        {
            // First pass: only the name, since the sources are not planned yet.
            if (prelude == null) return Sql.TableOrQueryFactor(Sql.SimpleName(VariablesAlias));
            SqlTableReference from = RenderSourceTable(prelude.Sources[0]);
            foreach (var source in prelude.Sources.Skip(1))
            {
                if (source is LookupSource lookup && prelude.LeftJoins.Contains(lookup))
                    from = Sql.JoinedTable(from, RenderLookupJoin(lookup));
                else from = Sql.JoinedTable(from, Sql.CrossJoin(RenderSourceTable(source)));
            }
            var columns = new List<SqlExpr>();
            // Columns come in source and then column order, which gives a stable select list.
            foreach (var export in referencedExports.OrderBy(export => export.Source.Index).ThenBy(export => export.Column))
            {
                var expression = RenderSourceColumn(export.Source, export.Column, Mode.Raw);
                if (prelude.Aggregates) expression = Call("ANY_VALUE", expression);
                columns.Add(Alias(expression, export.Source.Columns[export.Column]));
            }
            var materialized = Select(columns, From(from), []);
            return DerivedTable(materialized, VariablesAlias);
        }

        /// <summary>
        /// Renders a non-joined source as SELECT projection FROM its FROM with its WHERE, aliased
        /// ssc_lookup_N, all in Isolated mode. A source without a FROM declines.
        /// </summary>
        private SqlDerivedTableFactor RenderSourceTable(Source source)
        {
            var body = source.Body;
            List<SqlExpr> projection;
            switch (source)
            {
                case LookupSource lookup:
                    projection = [Alias(RenderLookupProjection(lookup, Mode.Isolated), source.Columns[0])];
                    break;
                case QueryAssignSource assign:
                    projection = RenderAssignProjection(assign);
                    break;
                case AccumulateSource accumulate:
                    projection = [Alias(RenderAccumulation(accumulate), source.Columns[0])];
                    break;
                default:
                    projection = [Decline()];
                    break;
            }
            var clauses = new List<SqlSelectBodyClause>();
            if (body.FromClause is { } from && Convert(from, source.State, Mode.Isolated) is SqlFromClause converted) clauses.Add(converted);
            else Decline();
            if (body.WhereClause is { } where && Convert(where, source.State, Mode.Isolated) is SqlWhereClause filtered)
                clauses.Add(filtered);
            return DerivedTable(Sql.Select(Sql.SelectBody(null, projection, clauses)), source.Alias);
        }

        /// <summary>
        /// Isolated, a non-aggregate lookup takes ANY_VALUE so the subquery yields one row. Raw, it
        /// reads the left-joined row directly, which gives NULL when nothing matched.
        /// </summary>
        private SqlExpr RenderLookupProjection(LookupSource lookup, Mode mode)
        {
            var converted = ConvertExpr(lookup.Value.Projection, lookup.State, mode);
            if (!lookup.Value.IsAggregate && mode == Mode.Isolated)
                converted = Call("ANY_VALUE", converted);
            return StoreInVariable(converted, lookup.Value.Projection, lookup.StoreType);
        }

        /// <summary>
        /// Non-aggregate assignments start with COUNT(*) as ROWS and take ANY_VALUE of each item;
        /// aggregate ones project the items as written. Item i lands in export column i + offset.
        /// </summary>
        private List<SqlExpr> RenderAssignProjection(QueryAssignSource assign)
        {
            var projection = new List<SqlExpr>();
            var offset = 0;
            if (!assign.Step.IsAggregate)
            {
                projection.Add(Alias(Call("COUNT", Sql.SingleNameExpr("*")), assign.Columns[0]));
                offset = 1;
            }
            for (var index = 0; index < assign.Step.Items.Count; index++)
            {
                var item = assign.Step.Items[index];
                var converted = ConvertExpr(item.Value, assign.State, Mode.Isolated);
                if (!assign.Step.IsAggregate) converted = Call("ANY_VALUE", converted);
                projection.Add(Alias(StoreInVariable(converted, item.Value, assign.StoreTypes[index]), assign.Columns[index + offset]));
            }
            return projection;
        }

        /// <summary>
        /// Lowers a string-accumulating assignment into LISTAGG(item, separator), ordered by the
        /// body's ORDER BY when it has one.
        /// </summary>
        private SqlExpr RenderAccumulation(AccumulateSource accumulate)
        {
            var step = accumulate.Step;
            var value = ConvertExpr(step.Item, accumulate.State, Mode.Isolated);
            var separator = ConvertExpr(step.Separator, accumulate.State, Mode.Isolated);
            var functionArguments = new List<ISqlPostFunction>();
            if (step.Body.OrderByClause is { } order && Convert(order, accumulate.State, Mode.Isolated) is SqlOrderBy ordering)
            {
                var nullOrdered = TSqlRowLimitQualifyBuilder.WithTSqlNullOrdering(ordering);
                functionArguments.Add(Sql.WithinGroup(true, true, Sql.OrderBy(nullOrdered.Columns)));
            }
            var concatenated = Sql.CompositeFunction(Sql.SingleNameExpr("LISTAGG"), Sql.ArgumentList(Sql.Argument(value), Sql.Argument(separator)), [.. functionArguments]);
            var any = Sql.NullPredicate(ConvertExpr(step.Item, accumulate.State, Mode.Isolated), Sql.NullPredicateIsNotNull());
            var anyNonNull = Sql.Gt(Call("COUNT_IF", any), Sql.SignedNumericLiteral(0));
            SqlExpr nonEmpty;
            // An initial value that is an empty string literal needs no prefix.
            if (accumulate.Initial is ExpressionValueRecipe initial && initial.Expression is { } empty && TSqlTableFunctionBodyShape.IsEmptyString(empty))
                nonEmpty = Call("IFF", anyNonNull, NullLiteral(), Call("NVL", concatenated, Sql.LiteralExpr(string.Empty)));
            else
            {
                // With any other initial value, no rows keep it; otherwise it is followed by the
                // separator and the list, so initial 'a', separator ',' and items x and y give
                // 'a,x,y'. A runtime initial of '' adds no separator.
                var continuing = Sql.Eql(Call("COUNT", Sql.SingleNameExpr("*")), Sql.SignedNumericLiteral(0));
                var isNull = Sql.NullPredicate(Render(accumulate.Initial, Mode.Isolated), Sql.NullPredicateIsNotNull());
                var runningValue = Call("IFF", Sql.Eql(Render(accumulate.Initial, Mode.Isolated), Sql.LiteralExpr(string.Empty)), Sql.LiteralExpr(string.Empty),
                    Sql.Concatenation(Render(accumulate.Initial, Mode.Isolated), ConvertExpr(step.Separator, accumulate.State, Mode.Isolated)));
                var appended = Call("IFF", continuing, Render(accumulate.Initial, Mode.Isolated), Sql.Concatenation(runningValue, concatenated));
                nonEmpty = Call("IFF", Sql.Or(isNull, anyNonNull), NullLiteral(), appended);
            }
            // Stored with the accumulated variable's length and type.
            return StoreInVariable(nonEmpty, null, accumulate.StoreType);
        }

        /// <summary>
        /// Builds LEFT OUTER JOIN table AS alias ON the lookup's WHERE, or ON TRUE without one, so
        /// the variables row survives when nothing matches.
        /// </summary>
        private SqlJoinElement RenderLookupJoin(LookupSource lookup)
        {
            var body = lookup.Value.Body;
            if (body.FromClause?.Tables is { Count: 1 } tables && tables[0] is SqlTableOrQueryFactor table)
            {
                var alias = AliasOf(table) ?? table.TableOrQuery.GetName();
                lookup.JoinAlias = alias;
                var references = TSqlTableFunctionBodyReader.ColumnReferences(lookup.Value.Projection).ToList();
                SqlExpr on = Sql.LiteralExpr(SqlLiteral.True);
                if (body.WhereClause is { } filter) references.AddRange(TSqlTableFunctionBodyReader.ColumnReferences(filter.Condition));
                // Qualifiers are registered before conversion so that QualifierOf prefixes the
                // lookup's columns with the join alias.
                foreach (var reference in references) dynamicQualifiers[reference] = alias;
                if (body.WhereClause is { } where) on = ConvertExpr(where.Condition, lookup.State, Mode.Raw);
                SqlName relation = Sql.SimpleName(alias);
                if (Convert(table.TableOrQuery, lookup.State, Mode.Raw) is SqlName name) relation = name;
                var joined = Sql.TableOrQueryFactor(relation, Sequence.Create<ISqlTableFactorOption>(Sql.AsCorrelationName(null, Sql.SimpleName(alias))));
                var joinType = Sql.JoinTypeOuter(Sql.OuterJoinTypeKeyword(OuterJoinType.LEFT), false);
                return Sql.NaturalQualifiedJoin(null, null, joinType, joined, null, Sql.OnCondition(on));
            }
            Decline();
            return Sql.CrossJoin(Sql.TableOrQueryFactor(Sql.SimpleName(BaseAlias)));
        }

        /// <summary>
        /// One contribution to a table variable's rows.
        /// </summary>
        private abstract record Segment;

        /// <summary>
        /// Lazy scalar value, rendered each time it is read, in the reader's mode.
        /// </summary>
        private abstract class Value;

        private sealed class NullValue : Value
        {
            public static readonly NullValue Instance = new NullValue();
            public NullValue() { }
        }

        /// <summary>
        /// Expression kept with the state it was assigned in, so the variables inside it resolve to
        /// their values at that point.
        /// </summary>
        private sealed class ExpressionValueRecipe : Value
        {
            public ExpressionValueRecipe(SqlExpr expression, State state, SqlDataType storeType)
            {
                Expression = expression;
                State = state;
                StoreType = storeType;
            }

            public SqlExpr Expression { get; }
            public State State { get; }
            public SqlDataType StoreType { get; }
        }

        /// <summary>
        /// Result of merging an IF whose branches left different values.
        /// </summary>
        private sealed class CaseValue : Value
        {
            public CaseValue(GuardTerm condition, Value then, Value @else)
            {
                Condition = condition;
                Then = then;
                Else = @else;
            }

            public GuardTerm Condition { get; }
            public Value Then { get; }
            public Value Else { get; }
        }

        /// <summary>
        /// Column of a source's exported row; column 0 is the value, or ROWS for non-aggregate
        /// assignments.
        /// </summary>
        private sealed class SourceColumnValue : Value
        {
            public SourceColumnValue(Source source, int column)
            {
                Source = source;
                Column = column;
            }

            public Source Source { get; }
            public int Column { get; }
        }

        /// <summary>
        /// Non-aggregate SELECT assignment: Column is the variable's position after ROWS, and Prior
        /// is the value kept when no row matched.
        /// </summary>
        private sealed class KeepValue : Value
        {
            public KeepValue(Source source, int column, Value prior)
            {
                Source = source;
                Column = column;
                Prior = prior;
            }

            public Source Source { get; }
            public int Column { get; }
            public Value Prior { get; }
        }

        /// <summary>
        /// Query that computes one or more variables and is rendered inside the variables row.
        /// Columns holds the export names in column order and is filled by AddSource.
        /// </summary>
        private abstract class Source
        {
            protected Source(SqlSelectBody body, State state)
            {
                Body = body;
                State = state;
                Columns = new List<string>();
            }

            public SqlSelectBody Body { get; }
            public State State { get; }
            public int Index { get; set; }
            public List<string> Columns { get; }
            /// <summary>
            /// Shared by every source kind, and unique because Index is unique.
            /// </summary>
            public string Alias => $"ssc_lookup_{Index}";
        }

        private sealed partial class LookupSource : Source
        {
            public TSqlTableFunctionPlan.SubqueryValue Value { get; }
            public SqlDataType StoreType { get; }
            public string JoinAlias { get; set; }

            /// <summary>
            /// Aggregates always yield one row and are never left-joined.
            /// </summary>
            public bool SupportsLeftJoin
            {
                get
                {
                    if (Value.IsAggregate) return false;
                    var from = Value.Body.FromClause;
                    return from?.Tables is { Count: 1 } && from.Tables[0] is SqlTableOrQueryFactor;
                }
            }
        }

        private sealed partial class QueryAssignSource : Source
        {
            public TSqlTableFunctionPlan.QueryAssignStep Step { get; }
            public IReadOnlyList<SqlDataType> StoreTypes { get; }
        }

        private sealed partial class AccumulateSource : Source
        {
            public TSqlTableFunctionPlan.AccumulateStep Step { get; }
            public SqlDataType StoreType { get; }
            /// <summary>
            /// The variable's value before accumulating.
            /// </summary>
            public Value Initial { get; }
        }

        /// <summary>
        /// Key for one exported column that a segment query read.
        /// </summary>
        private sealed record Export(Source Source, int Column);

        private sealed record PreludePlan(IReadOnlyList<Source> Sources, HashSet<LookupSource> LeftJoins, bool Aggregates);

        /// <summary>
        /// Outside: inside segment queries, reading variables through ssc_vars. Raw: inside the
        /// variables row, reading source aliases directly. Isolated: inside a source's own query, a
        /// series or a tally, where any source read declines.
        /// </summary>
        private enum Mode { Outside, Raw, Isolated }

        /// <summary>
        /// Immutable snapshot of variables and tables; each step produces a new state, so earlier
        /// captures stay valid.
        /// </summary>
        private sealed record State(ImmutableDictionary<string, Value> Scalars, ImmutableDictionary<string, TableState> Tables)
        {
            public static readonly State Empty = new State(ImmutableDictionary.Create<string, Value>(StringComparer.Ordinal), ImmutableDictionary.Create<string, TableState>(StringComparer.Ordinal));

            public State WithScalar(string name, Value value) => this with { Scalars = Scalars.SetItem(name, value) };

            public State WithTable(string name, TableState table) => this with { Tables = Tables.SetItem(name, table) };
        }

        private sealed record Frame(State State, Mode Mode);

        /// <summary>
        /// IF condition with the state at the IF, and whether it must hold (Positive) or must not
        /// hold.
        /// </summary>
        private sealed record GuardTerm(SqlExpr Condition, State State, bool Positive);

        /// <summary>
        /// Materialized becomes true after DELETE or UPDATE.
        /// </summary>
        private sealed record TableState(TSqlTableFunctionPlan.TableVariable Definition, ImmutableList<Segment> Segments, bool Materialized);

        private sealed record ValuesSegment(IReadOnlyList<int> Columns, IReadOnlyList<SqlExpr> Row, State State, ImmutableList<GuardTerm> Path, int InsertOrder, int RowOrder) : Segment;

        private sealed record QuerySegment(TSqlTableFunctionPlan.InsertQueryStep Step, State State, ImmutableList<GuardTerm> Path, int InsertOrder) : Segment;

        /// <summary>
        /// Sets is null for DELETE; each set pairs a definition column index with its new value.
        /// </summary>
        private sealed record ModifySegment(TableState Basis, SqlExpr Condition, IReadOnlyList<(int Column, SqlExpr Value)> Sets, State State, ImmutableList<GuardTerm> Path) : Segment;
    }
}
