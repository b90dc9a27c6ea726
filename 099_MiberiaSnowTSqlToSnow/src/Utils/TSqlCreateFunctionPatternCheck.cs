/*
 * Classifies the body of a T-SQL CREATE FUNCTION statement by statement, recording each analyzable
 * statement in Patterns and raising flags for queries, DML, WHILE loops, cursors and correlated
 * reads. AnalyzeQuery enters through AnalyzeRoutineBody and AnalyzeStatement, and Statements
 * dispatches each step by type to the Add* and Analyze* helpers. Nested bodies are analyzed before
 * their IF or WHILE is appended, so in Patterns a body's statements come before the statement
 * holding them. IF handling shares mutable state across the walk: IfNestingLevel, CurrentIf with
 * its enclosingIfs stack, and the ELSE and RETURN markers decide which nodes draw a CTE alias and
 * which return becomes MainReturnExpression. RefuseUnfoldedAggregateReadDeclares and
 * ReinstateConstantFill read state the walk collects, so they only make sense once it has
 * finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfConstantFill;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfSplitFill;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    public class TSqlCreateFunctionPatternCheck
    {
        /// <summary>
        /// Supplies BodyIdentifiers and ParameterNames, which this class only passes through.
        /// </summary>
        private readonly IFunctionParameterChecker functionParameterChecker;
        public List<ISqlCompound> Patterns { get; set; } = new List<ISqlCompound>();
        public bool HasQueries { get; set; }
        public bool HasCorrelatedQueries { get; set; }
        /// <summary>
        /// Set when an unplaceable scalar read reads a routine variable, or by
        /// RefuseUnfoldedAggregateReadDeclares; nothing in this class sets it back to false.
        /// </summary>
        public bool HoldsUnhostableCorrelatedRead { get; set; }
        public bool HasWhile { get; set; }
        public bool HasRowCount { get; set; }
        public bool HasSelfAssignment { get; set; }
        public bool HasDml { get; set; }

        public IReadOnlyList<TSqlTableVariableSplitFill> SplitFills { get; set; } =
            Array.Empty<TSqlTableVariableSplitFill>();

        /// <summary>
        /// When set, the DML statement that is reference-equal to its Insert is held back from
        /// Patterns by AddDMLPattern and put back by ReinstateConstantFill.
        /// </summary>
        public TSqlTableVariableConstantFill? ConstantFill { get; set; }
        /// <summary>
        /// Once any recorded SELECT is flagged by TSqlConstantFillPerRowCall.MayFailAtPerRowCall,
        /// this stays true for the rest of the walk.
        /// </summary>
        public bool HoldsPerRowCallRejectedRead { get; private set; }
        /// <summary>
        /// Hands out aliases through GetObjectName and records which node owns each; AddIfPattern
        /// also asks it whether an IF is already named.
        /// </summary>
        public FunctionCteNameManager CteNameManager { get; set; } = new FunctionCteNameManager();
        public SqlReturnStatement? MainReturnExpression { get; set; }
        public bool HasCursor { get; set; }
        public HashSet<string> BodyIdentifiers => functionParameterChecker.BodyIdentifiers;
        public List<string> ParameterNames => functionParameterChecker.ParameterNames;

        /// <summary>
        /// SQL type of every host routine parameter, keyed by name. Passed to
        /// <see cref="TSqlScalarUdfDecorrelation"/> when deciding whether a read can be
        /// hosted in the converted UDF.
        /// </summary>
        public IReadOnlyDictionary<string, SqlDataType> ParameterTypes { get; init; } =
            new Dictionary<string, SqlDataType>();

        /// <summary>
        /// Variable declarations whose initializer holds a hosted aggregate read. They are
        /// checked once the whole body has been analyzed
        /// (<see cref="RefuseUnfoldedAggregateReadDeclares"/>).
        /// </summary>
        private readonly List<TSqlLocalVariableDeclare> aggregateReadDeclares = new();

        /// <summary>
        /// Sub-queries read into a variable by a declaration initializer, such as
        /// <c>DECLARE @cnt BIGINT = (SELECT ... )</c>.
        /// </summary>
        private readonly List<SqlSubQuery> storedQueryReads = new();

        public TSqlCreateFunctionPatternCheck(IFunctionParameterChecker functionParameterChecker)
        {
            this.functionParameterChecker = functionParameterChecker;
        }

        /// <summary>
        /// Number of IFs whose bodies are currently being analyzed; 0 means top level.
        /// </summary>
        private int ifNestingLevel;
        public int MaxIfNestingLevel { get; set; }
        private bool LocalDeclareHasValue { get; set; }
        /// <summary>
        /// Only statements outside every IF body draw a CTE alias; IsInsideNestedIf is simply the
        /// negation of this.
        /// </summary>
        private bool NodeRequiresCteName => IfNestingLevel == 0;
        private bool IsInsideNestedIf => IfNestingLevel > 0;
        private bool IsInsideReturnStatement { get; set; }
        /// <summary>
        /// Set by AnalyzeRoutineBody when the outer statement list has exactly one entry.
        /// </summary>
        private bool ReturnIsWholeBody { get; set; }
        private bool IsInsideElse { get; set; }

        private int IfNestingLevel
        {
            get => ifNestingLevel;
            set
            {
                // Keeps a running maximum: entering an IF and then a nested IF sets the level to 1
                // and then 2, so MaxIfNestingLevel stays 2 after both decrements.
                MaxIfNestingLevel = MaxIfNestingLevel < value ? value : MaxIfNestingLevel;
                ifNestingLevel = value;
            }
        }

        // ReturnsCteCollection maps each return found inside an IF to the IF that was
        // current when it was analyzed. CurrentIf is the innermost conditional being
        // analyzed; it is set before the IF's bodies are traversed, so every return in
        // those bodies sees the IF that owns it.
        public Dictionary<IAst, IAst?> ReturnsCteCollection { get; set; } = new();
        private SqlBaseIf? CurrentIf { get; set; }
        /// <summary>
        /// Holds the CurrentIf of each enclosing IF. SetCurrentIf pushes, and AddIfPattern or the
        /// failure paths of AddIfPatternMt pop, restoring the outer IF, or null at top level.
        /// </summary>
        private readonly Stack<SqlBaseIf?> enclosingIfs = new();
        /// <summary>
        /// Set by the first return inside an IF body seen before the main return is locked;
        /// RefuseUnfoldedAggregateReadDeclares reads it.
        /// </summary>
        public bool HasIfWithReturn { get; set; }
        /// <summary>
        /// Once true, later returns no longer replace MainReturnExpression.
        /// </summary>
        private bool HasMainReturnExpression { get; set; }

        /// <summary>
        /// Position in <see cref="Patterns"/> where the constant fill's seed INSERT is
        /// reinstated by <see cref="ReinstateConstantFill"/>.
        /// </summary>
        private int? constantFillPatternIndex;
        /// <summary>
        /// Puts the held-back seed INSERT at the position recorded when AddDMLPattern met it. For
        /// example, an anchor met with 3 patterns present gives index 3, so the INSERT lands before
        /// everything appended later. If the anchor was never met, nothing is inserted and HasDml
        /// is untouched. Clearing both fields afterwards makes a second call do nothing.
        /// </summary>
        public void ReinstateConstantFill()
        {
            if (ConstantFill is null)
                return;
            if (constantFillPatternIndex is int index)
            {
                Patterns.Insert(index, ConstantFill.Insert);
                HasDml = true;
            }

            ConstantFill = null;
            constantFillPatternIndex = null;
        }

        /// <summary>
        /// Appends a whole run of statements without drawing aliases or setting flags, and always
        /// reports true.
        /// </summary>
        public bool AddPattern(IEnumerable<SqlStat> stat)
        {
            Patterns.AddRange((IEnumerable<ISqlCompound>)stat);
            return true;
        }

        /// <summary>
        /// True when the body holds a <c>@@ROWCOUNT</c> read, a <c>WHILE</c> loop, a
        /// self-assignment, DML or a cursor, none of which has an equivalent in a
        /// scalar UDF.
        /// </summary>
        public bool HasUnequivalentOnSelect() =>
            HasRowCount || HasWhile || HasSelfAssignment || HasDml || HasCursor;

        /// <summary>
        /// Sub-queries the routine reads into a stored variable.
        /// </summary>
        public IReadOnlyList<SqlSubQuery> StoredQueryReads => storedQueryReads;

        /// <summary>
        /// After the body is validated, refuses the conversion when any declared
        /// aggregate read sits in a shape the inliner would drop or duplicate —
        /// the caller decides this from the whole run of stores it folds.
        /// </summary>
        public void RefuseUnfoldedAggregateReadDeclares(Func<TSqlLocalVariableDeclare, bool> foldsStore)
        {
            // With no aggregate-read declares nothing is refused, even when an IF holds a RETURN.
            // Otherwise any IF with a return refuses them all, and a single declare rejected by
            // the caller's foldsStore is enough.
            if (aggregateReadDeclares.Count > 0
                && (HasIfWithReturn || !aggregateReadDeclares.TrueForAll(declare => foldsStore(declare))))
            {
                HoldsUnhostableCorrelatedRead = true;
            }
        }

        /// <summary>
        /// Accepts bodies of exactly one or two statements once empty statements are dropped. Three
        /// or more statements, a null statement list, or a body that is not a TSqlRoutineBody give
        /// false.
        /// </summary>
        internal bool CheckCount(SqlCreateFunction node)
        {
            if (node.Body.Value is not TSqlRoutineBody body || TSqlRoutineBodyHelper.TSqlRoutineBodyHelper.GetStatements(body) is null)
                return false;

            var statements = TSqlRoutineBodyHelper.TSqlRoutineBodyHelper.GetStatements(body)!.WithoutEmptyStatements().ToList();
            if (statements.Count == 1)
            {
                return true;
            }

            if (statements.Count == 2)
            {
                ValidateTwoStatementFunctions(statements);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Every SELECT is appended, but only a top-level one outside a RETURN draws a CTE alias;
        /// selects in IF bodies or in RETURN (SELECT ...) are recorded unnamed. The constant-fill
        /// INSERT is matched by reference, not by content. Any other DML is appended and sets
        /// HasDml.
        /// </summary>
        protected ISqlStatement AddDMLPattern(ISqlDml query)
        {
            if (query is SqlSelect selectQuery)
            {
                if (NodeRequiresCteName && !IsInsideNestedIf && !IsInsideReturnStatement)
                {
                    CteNameManager.AddPattern(selectQuery, new FunctionObjectInfo { Name = CteNameManager.GetObjectName() });
                }

                Patterns.Add(selectQuery);
                HasQueries = true;
                HoldsPerRowCallRejectedRead = HoldsPerRowCallRejectedRead || TSqlConstantFillPerRowCall.MayFailAtPerRowCall(selectQuery);
                return selectQuery;
            }

            // Constant-fill anchor: the seed INSERT is not added to Patterns.
            // ReinstateConstantFill inserts it at this position.
            if (ConstantFill is not null && ReferenceEquals(query, ConstantFill.Insert))
            {
                constantFillPatternIndex = Patterns.Count;
                return query;
            }

            Patterns.Add(query);
            HasDml = true;
            return query;
        }

        /// <summary>
        /// The SELECT of an EXISTS in an IF or ELSE IF condition always draws an alias, whatever
        /// the nesting level, but is never appended to Patterns.
        /// </summary>
        protected SqlQuery AddConditionalExpressionDML(SqlSelect query)
        {
            CteNameManager.AddPattern(query, new FunctionObjectInfo { Name = CteNameManager.GetObjectName() });
            HasQueries = true;
            return query;
        }

        /// <summary>
        /// A return value that is itself a subquery is not scanned here, because Statements records
        /// its SELECT through AddDMLPattern. Any other value is scanned, and existence tests are
        /// tolerated only when the return is the whole body.
        /// </summary>
        protected SqlReturnStatement StashReturnExpression(SqlReturnStatement node)
        {
            if (node.ReturnValue.HasValue && node.ReturnValue.Value is not SqlSubQuery)
            {
                var holdsSubQuery = HoldsHostableSubQuery(node.ReturnValue.Value, ReturnIsWholeBody);
                HasQueries |= holdsSubQuery;
            }

            // A return inside an IF body is mapped to CurrentIf, and that mapping is what keeps
            // the IF from drawing an alias in AddIfPattern.
            if (!NodeRequiresCteName)
            {
                ReturnsCteCollection[node] = CurrentIf;
            }

            // A return inside an IF takes the main slot until one inside an ELSE locks it; a
            // top-level return takes the slot only if none is locked. Example: IF c RETURN 1 ELSE
            // RETURN 2; RETURN 3 leaves RETURN 2 as main and ignores RETURN 3.
            if (IsInsideNestedIf && !HasMainReturnExpression)
            {
                HasIfWithReturn = true;
                if (IsInsideElse)
                {
                    HasMainReturnExpression = true;
                }

                MainReturnExpression = node;
            }
            else if (!HasMainReturnExpression)
            {
                HasMainReturnExpression = true;
                MainReturnExpression = node;
            }

            // Every return is appended, whether or not it became the main one.
            Patterns.Add(node);
            return node;
        }

        /// <summary>
        /// Cursor declarations are recorded without an alias; HasCursor feeds
        /// HasUnequivalentOnSelect.
        /// </summary>
        protected SqlStat AddCursorPattern(SqlStat cursor)
        {
            Patterns.Add(cursor);
            HasCursor = true;
            return cursor;
        }

        /// <summary>
        /// Called only after the loop body has analyzed, so the WHILE follows its body statements
        /// in Patterns.
        /// </summary>
        private SqlWhile AddWhilePattern(SqlWhile while_)
        {
            Patterns.Add(while_);
            HasWhile = true;
            return while_;
        }

        /// <summary>
        /// Runs after the IF's bodies and undoes the nesting increment and the CurrentIf push made
        /// in Statements. The level drops first, so IsInsideNestedIf below reflects the IFs around
        /// this one, not this IF itself.
        /// </summary>
        private SqlBaseIf AddIfPattern(SqlBaseIf if_)
        {
            DecreaseIfNestingLevel();
            CurrentIf = enclosingIfs.Pop();
            // An IF that already owns an alias from an earlier pass over the same steps is not
            // appended a second time.
            if (CteNameManager.FunctionObjectNames.ContainsKey(if_))
            {
                return if_;
            }

            // A non-nested IF that backs no return draws the next alias.
            //
            // A nested IF draws NOTHING: it is part of its outermost non-nested IF's
            // body.
            if (!ReturnsCteCollection.ContainsValue(if_) && !IsInsideNestedIf)
            {
                CteNameManager.AddPattern(if_, new FunctionObjectInfo { Name = CteNameManager.GetObjectName() });
            }

            // Nested IFs and IFs that back a return are still appended, only without an alias.
            Patterns.Add(if_);
            return if_;
        }

        /// <summary>
        /// Saves the outer CurrentIf before switching so that it can be restored later. Always
        /// returns true so it can sit inside the condition chain in Statements.
        /// </summary>
        private bool SetCurrentIf(SqlBaseIf if_)
        {
            if (if_ is not null)
            {
                enclosingIfs.Push(CurrentIf);
                CurrentIf = if_;
            }
            return true;
        }

        /// <summary>
        /// Called after the condition, ELSE IF and ELSE checks, so those checks see the level of
        /// the enclosing IFs, not this one.
        /// </summary>
        private bool IncreaseIfNestingLevel()
        {
            IfNestingLevel++;
            return true;
        }

        private void DecreaseIfNestingLevel()
        {
            IfNestingLevel--;
        }

        /// <summary>
        /// Opens the RETURN (SELECT ...) window in which AddDMLPattern records the returned SELECT
        /// without an alias.
        /// </summary>
        private bool EnterReturnStatement()
        {
            IsInsideReturnStatement = true;
            return true;
        }

        private bool ExitReturnStatement()
        {
            IsInsideReturnStatement = false;
            return true;
        }

        /// <summary>
        /// A plain flag, not a counter. StashReturnExpression reads it to decide whether a return
        /// inside an IF locks MainReturnExpression.
        /// </summary>
        private bool EnterElse()
        {
            IsInsideElse = true;
            return true;
        }

        private bool ExitElse()
        {
            IsInsideElse = false;
            return true;
        }

        /// <summary>
        /// Runs before IncreaseIfNestingLevel, so an ELSE is appended only when its IF sits in
        /// another IF's body; a top-level IF's ELSE is not recorded on its own.
        /// </summary>
        private SqlElse AddElsePattern(SqlElse else_)
        {
            if (else_ is not null && !NodeRequiresCteName)
                Patterns.Add(else_);
            return else_;
        }

        /// <summary>
        /// Same rule as AddElsePattern, applied to each ELSE IF.
        /// </summary>
        private SqlElseIf AddElseIfPattern(SqlElseIf elseIf_)
        {
            if (elseIf_ is not null && !NodeRequiresCteName)
                Patterns.Add(elseIf_);
            return elseIf_;
        }

        /// <summary>
        /// The SET value is scanned without tolerating existence tests. Only a top-level SET draws
        /// an alias and is appended; inside an IF body it only updates HasQueries and the
        /// correlation flags.
        /// </summary>
        private TSqlSetLocalVariableStatement AddSqlSetStatement(TSqlSetLocalVariableStatement stat)
        {
            var hostsSubQuery = HoldsHostableSubQuery(stat, false);
            HasQueries |= hostsSubQuery;
            if (NodeRequiresCteName)
            {
                AddPatterns(stat);
            }

            return stat;
        }

        /// <summary>
        /// A DECLARE is recorded only at top level and only when at least one of its items had an
        /// initializer. Resetting the flag keeps one statement's initializers from carrying over to
        /// the next DECLARE.
        /// </summary>
        private SqlDeclareStatement AddSqlDeclareStatement(SqlDeclareStatement stat)
        {
            if (LocalDeclareHasValue && NodeRequiresCteName)
            {
                AddPatterns(stat);
            }

            LocalDeclareHasValue = false;
            return stat;
        }

        private bool AnalyzeDefaultValue(TSqlLocalVariableDeclare variableDelcare)
        {
            // Sticky across the items of one DECLARE: DECLARE @a INT, @b INT = 1 leaves it true
            // after @b.
            LocalDeclareHasValue = LocalDeclareHasValue || variableDelcare.AssignExpression.HasValue;

            if (variableDelcare.AssignExpression.HasValue)
            {
                var queryValue = variableDelcare.AssignExpression.Value.Value;
                var hostsAggregateRead = false;
                // Initializers tolerate hosted aggregate reads but not existence tests. The out
                // flag is true when the only unplaceable reads were aggregate ones.
                var hostable = HoldsHostableSubQuery(
                    queryValue,
                    hostsExistenceTests: false,
                    hostsAggregateReads: true,
                    hostsAggregateRead: out hostsAggregateRead);
                if (hostsAggregateRead)
                {
                    aggregateReadDeclares.Add(variableDelcare);
                }

                // Only an initializer that is itself a subquery counts as a stored read;
                // subqueries nested deeper in an expression are not added.
                if (queryValue is SqlSubQuery storedRead)
                {
                    storedQueryReads.Add(storedRead);
                }

                // A bare subquery initializer marks HasQueries even when it was judged not
                // hostable.
                HasQueries = HasQueries || hostable || queryValue is SqlSubQuery;
            }

            return LocalDeclareHasValue;
        }

        /// <summary>
        /// Shorthand that neither tolerates aggregate reads nor reports them.
        /// </summary>
        private bool HoldsHostableSubQuery(
            IAst node,
            bool hostsExistenceTests = false
        )
        {
            return HoldsHostableSubQuery(node, hostsExistenceTests, false, out _);
        }

        /// <summary>
        /// Gathers the subqueries under node, plus node itself when it is one, and drops those
        /// internal to pick-latest or tableless-extreme reads. A remaining read is placeable if
        /// IsHostableInSqlUdf accepts it or it is a tolerated existence test. An unplaceable hosted
        /// aggregate read is tolerated when hostsAggregateReads is set, and anything else is an
        /// unplaceable scalar read. The result is true when there is at least one independent read
        /// and no unplaceable scalar read, so one hostable read plus one unplaceable non-aggregate
        /// read gives false.
        /// </summary>
        private bool HoldsHostableSubQuery(
            IAst node,
            bool hostsExistenceTests,
            bool hostsAggregateReads,
            out bool hostsAggregateRead
        )
        {
            hostsAggregateRead = false;

            // A node that is not a compound holds no subqueries to inspect.
            if (node is not ICompound compound)
            {
                return false;
            }

            var subQueries = compound.DescendentCompounds(false).OfType<SqlSubQuery>().ToList();
            if (node is SqlSubQuery ownQuery)
            {
                subQueries.Add(ownQuery);
            }

            // A self-contained read inside a pick_latest or tableless extreme pattern
            // (e.g. the UPDATE's own MAX(time) seed `a.time = (SELECT MAX(time) FROM ...)`)
            // is an internal input of that pattern, not an independent read to host.
            var independentReads = ReadsOfTheirOwn(subQueries);
            var unplaceableCorrelated = independentReads.FindAll(
                read => !TSqlScalarUdfDecorrelation.IsHostableInSqlUdf(compound, read, ParameterTypes)
                    && (!hostsExistenceTests
                        || !TSqlScalarUdfDecorrelation.IsHostedExistenceTest(compound, read)));

            // Unplaceable reads that are hosted aggregate reads are tolerated when
            // aggregate reads are allowed; every other unplaceable read is a scalar read.
            var aggregateReads = unplaceableCorrelated
                .FindAll(read => hostsAggregateReads && TSqlScalarUdfDecorrelation.IsHostedAggregateRead(compound, read));
            var scalarReads = unplaceableCorrelated.FindAll(read => !aggregateReads.Contains(read));
            var holdsAssignments = independentReads.Count > 0 && scalarReads.Count == 0;
            hostsAggregateRead = holdsAssignments && aggregateReads.Count > 0;

            // An unplaceable scalar read marks the routine as holding an unhostable correlated
            // read only when it reads a routine variable; otherwise it just makes this call return
            // false.
            if (scalarReads.Exists(TSqlScalarUdfDecorrelation.ReadsRoutineVariable))
            {
                HoldsUnhostableCorrelatedRead = true;
            }

            // Correlation is noted only when the reads are acceptable. In that case any
            // independent read touching a routine variable sets HasCorrelatedQueries.
            if (holdsAssignments)
            {
                if (independentReads.Exists(TSqlScalarUdfDecorrelation.ReadsRoutineVariable))
                {
                    HasCorrelatedQueries = true;
                }
            }

            return holdsAssignments;
        }

        /// <summary>
        /// Removes, matching by reference, the subqueries that sit inside a pick-latest or
        /// tableless-extreme read. Example: [outer pick-latest read, its inner MAX subquery]
        /// becomes [outer]; the pattern read itself is kept.
        /// </summary>
        private static List<SqlSubQuery> ReadsOfTheirOwn(List<SqlSubQuery> subQueries)
        {
            var owned = new List<SqlSubQuery>();
            foreach (var query in subQueries)
            {
                if (TSqlScalarUdfDecorrelation.IsPickLatestRead(query, out _)
                    || TSqlScalarUdfDecorrelation.IsTablelessExtremeRead(query, out _, out _))
                {
                    owned.AddRange(query.DescendentCompounds(false)
                        .OfType<SqlSubQuery>()
                        .Where(inner => !ReferenceEquals(inner, query)));
                }
            }

            return subQueries.FindAll(query => !owned.Exists(inner => ReferenceEquals(inner, query)));
        }

        /// <summary>
        /// Always returns true, so a condition never blocks its IF; it only feeds HasQueries and
        /// the correlation flags.
        /// </summary>
        private bool AnalyzeConditionQueries(SqlExpr conditionalExpr)
        {
            var holdsSubQuery = HoldsHostableSubQuery(conditionalExpr);
            HasQueries |= holdsSubQuery;
            return true;
        }

        /// <summary>
        /// Draws the next alias before registering, so aliases follow the order in which statements
        /// finish analysis.
        /// </summary>
        private void AddPatterns(SqlCompound pattern)
        {
            var info = new FunctionObjectInfo { Name = CteNameManager.GetObjectName() };
            CteNameManager.AddPattern(pattern, info);
            Patterns.Add(pattern);
        }

        /// <summary>
        /// Requires a TSqlRoutineBody whose Option is not flagged by MatcherOps.MλIsFail. Any other
        /// body gives false before any state is touched.
        /// </summary>
        public bool AnalyzeQuery(SqlCreateFunction createFunction)
        {
            var routineBody = default(Option<SqlRoutineBody>);
            routineBody = createFunction.Body;
            return (createFunction.Body.Value is TSqlRoutineBody body && !MatcherOps.MλIsFail(routineBody) && AnalyzeRoutineBody(body));
        }

        private bool AnalyzeRoutineBody(TSqlRoutineBody body)
        {
            // Computed once for the outer list; a null list compares null with 1 and gives false.
            // StashReturnExpression uses this value to tolerate existence tests in a lone RETURN.
            ReturnIsWholeBody = TSqlRoutineBodyHelper.TSqlRoutineBodyHelper.GetStatements(body)?.Count == 1;
            // A BEGIN ... END body is analyzed through its nested compound statement rather than
            // through its own list.
            if (TSqlRoutineBodyHelper.TSqlRoutineBodyHelper.IsCompound(body, out var compoundStat))
            {
                return AnalyzeBody(compoundStat!);
            }
            return AnalyzeBody(body);
        }
        private bool AnalyzeBody(TSqlRoutineBody body)
        {
            var statements = body.Statements;
            var counter = statements.Count;
            // An empty body is rejected rather than treated as trivially analyzable.
            if (counter == 0)
                return false;
            var analyzed = AnalyzeStatement(body.Statements);
            return analyzed;
        }

        // Used when the routine body is a BEGIN ... END block: its statements are
        // reached through the nested SqlCompoundStat.
        private bool AnalyzeBody(SqlCompoundStat compound)
        {
            var statements = compound.Statements;
            var counter = statements.Count;
            if (counter == 0)
                return false;
            var analyzed = AnalyzeStatement(compound.Statements);
            return analyzed;
        }

        /// <summary>
        /// Common entry for every statement list, including IF, ELSE, WHILE, BEGIN ... END and
        /// labeled bodies; empty statements are dropped first.
        /// </summary>
        private bool AnalyzeStatement(IEnumerable<ISqlStatement> statements)
        {
            var steps = statements.WithoutEmptyStatements();
            var listMatchResult = AnalyzeSteps(steps);
            if (!MatcherOps.MλIsFail(listMatchResult))
            {
                var statementListResult = listMatchResult;
                return statementListResult;
            }
            return false;
        }

        // Searches for a starting statement from which every following statement is a
        // TSqlStat whose inner statement analyzes, optionally closed by a single labeled
        // multi-statement at the very end.
        private bool AnalyzeSteps(IEnumerable<ISqlStatement> statements)
        {
            var steps = statements.ToList();
            for (var start = 0; start < steps.Count; start++)
            {
                var index = start;
                while (index < steps.Count
                    && steps[index] is TSqlStat stat
                    && Statements(stat.Stat) is not null)
                {
                    index++;
                }

                // Example: steps [A, B, C] where B's inner statement yields null. Start 0 stops at
                // index 1, which is neither the end nor a final labeled step; start 1 stops at
                // once; start 2 reaches the end and returns true.
                if (index == start)
                    continue;

                if (index == steps.Count)
                    return true;

                // A labeled multi-statement is accepted only as the very last step, and only when
                // its own list analyzes.
                if (steps[index] is TSqlLabeledMultiStat labeled
                    && Statements(labeled) is not null
                    && index == steps.Count - 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks the statement types in a fixed order. It yields null only for a WHILE or IF whose
        /// bodies fail to analyze. A statement that matches no branch falls through and is returned
        /// as is.
        /// </summary>
        private ISqlStatement? Statements(ISqlStatement statement)
        {
            // Only a CTE whose body is a SELECT is handled here; the SELECT is recorded, not the
            // CTE wrapper.
            if (statement is SqlWithCte withCte
                && withCte.Statement is SqlSelect cteSelect
                && AddDMLPattern(cteSelect) is not null)
            {
                return withCte;
            }

            if (statement is SqlCursorDeclare cursorDeclare)
            {
                return AddCursorPattern(cursorDeclare);
            }

            if (statement is TSqlLabeledMultiStat labeled
                && !MatcherOps.MλIsFail(AnalyzeStatement(labeled.Statements)))
            {
                return labeled;
            }

            if (statement is SqlReturnStatement returnStatement)
            {
                // The return is stashed before its shape is checked, so even a return without a
                // subquery is appended and may become MainReturnExpression.
                var stashedReturn = StashReturnExpression(returnStatement);
                // For RETURN (SELECT ...), the SELECT is added between EnterReturnStatement and
                // ExitReturnStatement so it draws no alias.
                if (stashedReturn is not null
                    && stashedReturn.ReturnValue.Value is SqlSubQuery returnQuery
                    && returnQuery.QueryExpression is SqlSelect returnSelect
                    && !MatcherOps.MλIsFail(EnterReturnStatement())
                    && AddDMLPattern(returnSelect) is not null
                    && !MatcherOps.MλIsFail(ExitReturnStatement()))
                {
                    return statement;
                }
            }

            if (statement is TSqlSetLocalVariableStatement setStatement
                && AddSqlSetStatement(setStatement) is not null)
            {
                return setStatement;
            }

            // The declaration items are analyzed first, so AnalyzeDefaultValue has set
            // LocalDeclareHasValue before AddSqlDeclareStatement reads it.
            if (statement is SqlDeclareStatement declareStatement
                && !MatcherOps.MλIsFail(AnalyzeDeclareStatement((SqlDeclarationItemCommaList)(SqlDeclareStatementBody)declareStatement.Value))
                && AddSqlDeclareStatement(declareStatement) is not null)
            {
                return declareStatement;
            }

            if (statement is SqlWhile whileStatement)
            {
                return AddWhilePatternMt(whileStatement);
            }

            if (statement is SqlCompoundStat compoundStat
                && !MatcherOps.MλIsFail(AnalyzeStatement(compoundStat.Statements)))
            {
                return statement;
            }

            // The chain checks the condition, then the ELSE IFs, then the ELSE, before pushing
            // CurrentIf and raising the level. If an earlier step fails, the push is skipped and
            // AddIfPatternMt does not run.
            if (statement is SqlBaseIf baseIf
                && !MatcherOps.MλIsFail(AnalyzeConditionalExpression(baseIf.ConditionalExpression))
                && !MatcherOps.MλIsFail(AnalyzeBaseElseIfCondition(baseIf))
                && !MatcherOps.MλIsFail(AnalyzeElseCondition(baseIf))
                && !MatcherOps.MλIsFail(SetCurrentIf(baseIf))
                && !MatcherOps.MλIsFail(IncreaseIfNestingLevel()))
            {
                return AddIfPatternMt(baseIf);
            }

            // Any other ISqlDml goes to AddDMLPattern.
            if (statement is ISqlDml dml)
            {
                return AddDMLPattern(dml);
            }

            return statement;
        }
        private bool AnalyzeDeclareStatement(SqlDeclarationItemCommaList Item)
        {
            var declareResult = AnalyzeDeclareSequence(Item.List);
            if (!MatcherOps.MλIsFail(declareResult))
            {
                return declareResult;
            }
            return false;
        }

        // Searches for a starting item from which every following item is a local
        // variable declaration whose default value analyzes.
        private bool AnalyzeDeclareSequence(IEnumerable<ISqlDeclarationItem> declarationItems)
        {
            var items = declarationItems.ToList();
            for (var start = 0; start < items.Count; start++)
            {
                var index = start;
                while (index < items.Count
                    && items[index] is TSqlLocalVariableDeclare varDeclare
                    && !MatcherOps.MλIsFail(AnalyzeDefaultValue(varDeclare)))
                {
                    index++;
                }

                // index > start rules out an empty run, so an empty item list gives false.
                if (index > start && index == items.Count)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// An EXISTS over a plain SELECT is recorded as a named conditional query; any other
        /// condition is only scanned for hostable subqueries.
        /// </summary>
        private bool AnalyzeConditionalExpression(SqlExpr conditionalExpr)
        {
            if (conditionalExpr is SqlExistsPredicate existsPredicate
                && existsPredicate.TableSubQuery is SqlSubQuery tableSubQuery
                && tableSubQuery.QueryExpression is SqlSelect existsSelect
                && AddConditionalExpressionDML(existsSelect) is not null)
            {
                return true;
            }
            return AnalyzeConditionQueries(conditionalExpr);
        }
        /// <summary>
        /// A null ElseIf list returns false here; a non-null list goes on to
        /// AnalyzeElseIfCondition.
        /// </summary>
        private bool AnalyzeBaseElseIfCondition(SqlBaseIf if_)
        {
            var elseIfs = if_.ElseIf;
            if (elseIfs is not null && !MatcherOps.MλIsFail(AnalyzeElseIfCondition(elseIfs)))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True when AddElsePattern returns the ELSE it was given; a null ELSE gives false.
        /// </summary>
        private bool AnalyzeElseCondition(SqlBaseIf if_)
        {
            Option<SqlElse> elseOption = if_.Else;
            if (AddElsePattern((SqlElse)elseOption) is not null)
            {
                return true;
            }
            return false;
        }

        // Searches for a starting ELSE IF from which every following ELSE IF has an
        // analyzable condition and is recorded.
        private bool AnalyzeElseIfCondition(IEnumerable<SqlElseIf> elseif_)
        {
            var elseIfs = elseif_.ToList();
            for (var start = 0; start < elseIfs.Count; start++)
            {
                var index = start;
                while (index < elseIfs.Count
                    && elseIfs[index] is SqlElseIf elseIf
                    && !MatcherOps.MλIsFail(AnalyzeConditionalExpression(elseIf.ConditionalExpression))
                    && AddElseIfPattern(elseIf) is not null)
                {
                    index++;
                }

                // An empty ELSE IF list has no start to try and gives false.
                if (index > start && index == elseIfs.Count)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// The WHILE is recorded only after its whole body analyzes; otherwise null ends the
        /// enclosing run in AnalyzeSteps.
        /// </summary>
        private SqlStat? AddWhilePatternMt(SqlWhile while_)
        {
            if (!MatcherOps.MλIsFail(AnalyzeStatement(while_.Body.Statements)))
            {
                return AddWhilePattern(while_);
            }
            return null;
        }
        /// <summary>
        /// The THEN body is analyzed first, then the ELSE body with IsInsideElse raised, so that
        /// returns in the ELSE can lock MainReturnExpression.
        /// </summary>
        private SqlStat? AddIfPatternMt(SqlBaseIf if_)
        {
            // With an ELSE, ExitElse runs once the ELSE body has been analyzed.
            if (if_.Else.HasValue
                && !MatcherOps.MλIsFail(AnalyzeStatement(if_.Statements))
                && !MatcherOps.MλIsFail(EnterElse()))
            {
                if (!MatcherOps.MλIsFail(AnalyzeStatement(if_.Else.Value.Statements))
                    && !MatcherOps.MλIsFail(ExitElse()))
                {
                    return AddIfPattern(if_);
                }

                // When the ELSE body fails, the ELSE marker is dropped and the outer CurrentIf is
                // taken back from the stack.
                ExitElse();
                CurrentIf = enclosingIfs.Pop();
                return null;
            }

            if (!if_.Else.HasValue
                && !MatcherOps.MλIsFail(AnalyzeStatement(if_.Statements)))
            {
                return AddIfPattern(if_);
            }
            // Reached when the THEN body fails, with or without an ELSE; CurrentIf is restored and
            // null ends the run.
            CurrentIf = enclosingIfs.Pop();
            return null;
        }
        /// <summary>
        /// True only for a DECLARE followed by a RETURN, each wrapped in a TSqlStat.
        /// </summary>
        private bool ValidateTwoStatementFunctions(IEnumerable<ISqlStatement> statements)
        {
            var steps = statements.Take(2).ToList();
            return steps.Count == 2
                && steps[0] is TSqlStat { Stat: SqlDeclareStatement }
                && steps[1] is TSqlStat { Stat: SqlReturnStatement };
        }
    }
}
