using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment;

/// <summary>
/// The shape of one statement, read once. Every probe that asks "is this set the
/// result set?", "is this CTE recursive?", "what shadows what?" answers it from here.
/// </summary>
public sealed class StatementProfile
{
    private int openSetOperations;
    private SqlSetOperation? ownSetOperation;
    private bool ownSetOperationOpen;

    private readonly List<SqlSelectBody> statementSelects = [];
    private readonly List<SqlWithElement> ctes = [];
    private readonly List<SqlJoinedTable> joins = [];
    private readonly List<SqlJoinedTable> outermostJoins = [];
    private readonly List<SqlJoinedTable> rowPreservedOutermostJoins = [];
    private readonly Stack<JoinFrame> joinFrames = [];
    private readonly List<SqlTableOrQueryFactor> tables = [];
    private readonly List<SqlDerivedTableFactor> derivedTables = [];
    private readonly List<QueryArm> armsInOrder = [];
    private readonly Dictionary<SqlWithElement, CteProfile> cteProfiles =
        new(ReferenceEqualityComparer.Instance);
    private readonly Dictionary<SqlSelectBody, List<SqlTableReference>> relations =
        new(ReferenceEqualityComparer.Instance);
    private readonly Dictionary<SqlDerivedTableFactor, DerivedTableProfile> derivedProfiles =
        new(ReferenceEqualityComparer.Instance);
    private readonly Dictionary<SqlExpr, SelectItemProfile> items = new(ReferenceEqualityComparer.Instance);
    private readonly Dictionary<IAst, QueryArm> armRoots = new(ReferenceEqualityComparer.Instance);
    private readonly Stack<SelectFrame> selectFrames = [];
    private readonly Stack<CteFrame> cteFrames = [];
    private readonly Stack<DerivedTableFrame> derivedFrames = [];
    private readonly Stack<QueryArm> armFrames = [];

    private StatementProfile() { }

    /// <summary>The statement's first own SELECT. Also anchors <see cref="OutermostSelectIsSetOperationArm"/>.</summary>
    public SqlSelectBody? OutermostSelect { get; private set; }

    /// <summary>The outermost SELECT nests under a set operation and is not the result set.</summary>
    public bool OutermostSelectIsSetOperationArm { get; private set; }

    /// <summary>
    /// Whether the statement has its own set operation, met outside every SELECT and CTE.
    /// </summary>
    public bool HasOwnSetOperation => ownSetOperation is not null;

    /// <summary>The SELECTs outside every CTE, in order.</summary>
    public IReadOnlyList<SqlSelectBody> StatementSelects => statementSelects;

    /// <summary>
    /// The leaf arms of the statement's set operation, in order.
    /// </summary>
    public IEnumerable<QueryArm> SetOperationArms => armsInOrder.Where(arm => arm.IsLeaf);

    /// <summary>Every CTE definition, in order.</summary>
    public IReadOnlyList<SqlWithElement> Ctes => ctes;

    /// <summary>
    /// Every join clause, at every nesting depth.
    /// </summary>
    public IReadOnlyList<SqlJoinedTable> Joins => joins;

    /// <summary>
    /// The join clauses that bind the outermost SELECT's FROM, outside every CTE.
    /// </summary>
    public IReadOnlyList<SqlJoinedTable> OutermostJoins => outermostJoins;

    /// <summary>The outermost joins that do not sit in a null-extended operand.</summary>
    public IReadOnlyList<SqlJoinedTable> RowPreservedOutermostJoins => rowPreservedOutermostJoins;

    /// <summary>Every table reference, at any depth, in order.</summary>
    public IReadOnlyList<SqlTableOrQueryFactor> Tables => tables;

    /// <summary>Every derived table, at any depth, in order.</summary>
    public IReadOnlyList<SqlDerivedTableFactor> DerivedTables => derivedTables;

    /// <summary>
    /// Reads <paramref name="root"/> once and builds the profile. Callers share one reading rather
    /// than walking the tree per probe.
    /// </summary>
    public static StatementProfile Collect(IAst root)
    {
        var profile = new StatementProfile();

        var collector = new Searcher
        {
            Spec = Spec.New<SqlSelectBody>(
                body => profile.OnSelect(body),
                body => profile.EnterSelect(body),
                _ => profile.selectFrames.Pop())
                | Spec.New<SqlWithElement>(
                    cte => profile.OnCte(cte),
                    cte => profile.cteFrames.Push(new CteFrame(profile.selectFrames.Count, profile.CteProfileOf(cte))),
                    _ => profile.cteFrames.Pop())
                | Spec.New<SqlQuery>(
                    null,
                    query => profile.EnterQuery(query),
                    query => profile.LeaveQuery(query))
                // Which operand a join preserves, and which FROM it sits in. Top-down, because the
                // operand path is known only at the join itself.
                | Spec.New<SqlJoinedTable>(
                    joined => profile.joins.Add(joined),
                    joined => profile.EnterJoin(joined),
                    _ => profile.joinFrames.Pop())
                // A FROM list's additional operand binds under the clause that declares its join
                // path, SqlJoinOn and SqlJoinUsing alike.
                | Spec.New<SqlJoinElement>(_ => profile.OnJoinElement())
                | Spec.New<SqlTableOrQueryFactor>(table => profile.OnTable(table))
                | Spec.New<SqlDerivedTableFactor>(
                    derived => profile.OnDerivedTable(derived),
                    derived => profile.derivedFrames.Push(
                        new DerivedTableFrame(profile.DerivedProfileOf(derived), profile.openSetOperations)),
                    _ => profile.derivedFrames.Pop())
                | Spec.New<SqlExpr>(
                    expression => profile.OnExpression(expression),
                    expression => profile.EnterExpression(expression),
                    expression => profile.LeaveExpression(expression))
        };
        collector.Execute(root, Traversal.ChildrenFirst);

        return profile;
    }

    /// <summary>The table and derived-table references that bind in this SELECT's FROM.</summary>
    public IReadOnlyList<SqlTableReference> RelationsOf(SqlSelectBody body) =>
        relations.TryGetValue(body, out var list) ? list : [];

    /// <summary>The statement's own SELECT inside this CTE, null if it has none.</summary>
    public SqlSelectBody? OwnSelectOf(SqlWithElement cte) => cteProfiles.GetValueOrDefault(cte)?.OwnSelect;

    /// <summary>True when the CTE's own query is a set operation.</summary>
    public bool IsSetOperation(SqlWithElement cte) => cteProfiles.GetValueOrDefault(cte)?.IsSetOperation == true;

    /// <summary>
    /// The first SELECT in a derived table, and whether a set operation separates it
    /// from the derived table. A derived table that was not profiled yields null.
    /// </summary>
    public (SqlSelectBody? FirstSelect, bool FirstSelectIsSetOperationArm) FirstSelectOf(
        SqlDerivedTableFactor derived) =>
        derivedProfiles.TryGetValue(derived, out var profile)
            ? (profile.FirstSelect, profile.FirstSelectIsSetOperationArm)
            : (null, false);

    /// <summary>
    /// The names an expression resolves: every column reference, minus the names of nested
    /// function calls.
    /// </summary>
    public IEnumerable<SqlExprName> OperandNamesOf(SqlExpr expression) =>
        items.TryGetValue(expression, out var item)
            ? item.Names.Where(name => !item.FunctionNames.Contains(name))
            : [];

    /// <summary>
    /// The SqlDiv and SqlMod nodes an expression holds.
    /// </summary>
    public IReadOnlyList<SqlBinaryOperation> DivisionsOf(SqlExpr expression) =>
        items.TryGetValue(expression, out var item) ? item.Divisions : [];

    private void EnterJoin(SqlJoinedTable joined)
    {
        // Outside any SELECT the frame is null, and the join records a null Select.
        selectFrames.TryPeek(out var frame);

        // Null-extension is inherited only from an enclosing join in the same SELECT. A join
        // inside a subquery in a null-extended operand starts fresh, because its frame's Select
        // differs.
        var canBeNullExtended = joinFrames.TryPeek(out var nesting)
                                && nesting.Select == frame?.Body
                                && nesting.OperandCanBeNullExtended;

        joinFrames.Push(new JoinFrame(joined, frame?.Body, canBeNullExtended));
    }

    /// <summary>
    /// Past the join element the walk is in the join's right operand, which a LEFT or FULL join,
    /// or an OUTER APPLY, can null-extend.
    /// </summary>
    private void OnJoinElement()
    {
        if (!joinFrames.TryPeek(out var nesting))
        {
            return;
        }

        // Only joins that bind directly in the outermost statement SELECT, outside every CTE,
        // count as outermost. Joins in subqueries of that SELECT see a different top frame and are
        // skipped.
        if (cteFrames.Count == 0 && selectFrames.TryPeek(out var select) && select.Body == OutermostSelect)
        {
            outermostJoins.Add(nesting.Joined);

            if (!nesting.CanBeNullExtended)
            {
                rowPreservedOutermostJoins.Add(nesting.Joined);
            }
        }

        // Past the join element the walk leaves the left operand for the right one, so the flag is
        // recomputed. The right side is null-extended by LEFT or FULL, by OUTER APPLY, or when the
        // whole join already sits in a null-extended operand.
        nesting.OperandCanBeNullExtended = nesting.CanBeNullExtended
                                           || nesting.Joined.GetDeclaredJoinType() is SqlJoinTypeOuter
                                           {
                                               Type: SqlOuterJoinTypeKeyword
                                               {
                                                   Kind: Keyword.Left or Keyword.Full
                                               }
                                           }
                                           || nesting.Joined.Join is SqlCrossOuterApplyClause
                                           {
                                               CrossOuter: SqlCrossOuterKeyword
                                               {
                                                   Kind: Keyword.Outer
                                               }
                                           };
    }

    private void EnterSelect(SqlSelectBody body)
    {
        foreach (var column in body.Columns)
        {
            var expression = column is ISqlColumnAlias aliased ? aliased.GetExpression() : column;

            if (expression is not null)
            {
                // TryAdd keeps the first SELECT that claims a node. ItemRootedAt then rejects the
                // node for any other SELECT.
                items.TryAdd(expression, new SelectItemProfile(body));
            }
        }

        if (body.WhereClause?.Condition is { } condition)
        {
            items.TryAdd(condition, new SelectItemProfile(body));
        }

        selectFrames.Push(new SelectFrame(body));
    }

    private void OnSelect(SqlSelectBody body)
    {
        // A SELECT without an entry here collects no relations in AddOwnRelation.
        relations.TryAdd(body, []);

        // This is computed before the CTE and arm bookkeeping, from the frame counts alone.
        var isStatementSelect = selectFrames.Count == 0 && cteFrames.Count == 0;

        // A statement's own SELECT list is final. One inside a CTE is not.
        if (cteFrames.Count == 0)
        {
            statementSelects.Add(body);

            if (armFrames.TryPeek(out var enclosingArm))
            {
                enclosingArm.Selects.Add(body);
            }
        }

        if (isStatementSelect && OutermostSelect is null)
        {
            OutermostSelect = body;
            // If the statement's own set operation is still open when the first statement SELECT
            // is met, that SELECT is one of its arms and not the whole result set.
            OutermostSelectIsSetOperationArm = ownSetOperationOpen;
        }

        // An arm's Body is taken once, from the first statement-level SELECT met while the arm is
        // on top. Later SELECTs in the same arm only land in Selects.
        if (isStatementSelect && armFrames.TryPeek(out var arm) && arm.Body is null)
        {
            arm.Body = body;
            armsInOrder.Add(arm);
        }

        // The CTE's own SELECT is the first one at the select depth recorded when the CTE was
        // entered. Deeper SELECTs from subqueries inside the CTE do not qualify.
        if (cteFrames.TryPeek(out var cteFrame) && cteFrame.SelectDepth == selectFrames.Count
                                                && cteFrame.Profile.OwnSelect is null)
        {
            cteFrame.Profile.OwnSelect = body;
        }

        // Each open derived table takes the first SELECT met inside it, and notes whether a set
        // operation opened since the derived table began.
        foreach (var derivedFrame in derivedFrames)
        {
            if (derivedFrame.Profile.FirstSelect is null)
            {
                derivedFrame.Profile.FirstSelect = body;
                // Example: a derived table entered with one set operation open has
                // SetOperationsAtEntry 1. If its first SELECT is met with two open, that SELECT is
                // an arm, so the flag is true.
                derivedFrame.Profile.FirstSelectIsSetOperationArm =
                    openSetOperations > derivedFrame.SetOperationsAtEntry;
            }
        }
    }

    private void OnCte(SqlWithElement cte)
    {
        ctes.Add(cte);
        CteProfileOf(cte);
    }

    private void OnTable(SqlTableOrQueryFactor table)
    {
        tables.Add(table);
        AddOwnRelation(table);
    }

    private void OnDerivedTable(SqlDerivedTableFactor derived)
    {
        derivedTables.Add(derived);

        DerivedProfileOf(derived);
        AddOwnRelation(derived);
    }

    /// <summary>
    /// This creates the profile on first access. OnCte and the enter delegate share one instance
    /// per CTE.
    /// </summary>
    private CteProfile CteProfileOf(SqlWithElement cte) =>
        cteProfiles.TryGetValue(cte, out var value)
            ? value
            : cteProfiles[cte] = new CteProfile();

    /// <summary>
    /// This creates the profile on first access. OnDerivedTable and the enter delegate share one
    /// instance per derived table.
    /// </summary>
    private DerivedTableProfile DerivedProfileOf(SqlDerivedTableFactor derived) =>
        derivedProfiles.TryGetValue(derived, out var value)
            ? value
            : derivedProfiles[derived] = new DerivedTableProfile();

    private void AddOwnRelation(SqlTableReference relation)
    {
        if (selectFrames.TryPeek(out var frame) && relations.TryGetValue(frame.Body, out var list))
        {
            list.Add(relation);
        }
    }

    private void EnterQuery(SqlQuery query)
    {
        // Arm roots are registered by their parent set operation, so an arm's root query pushes
        // its frame here when the walk enters it.
        if (armRoots.TryGetValue(query, out var arm))
        {
            armFrames.Push(arm);
        }

        if (query is not SqlSetOperation operation)
        {
            return;
        }

        openSetOperations++;

        // Comparing select depths marks the CTE only when the set operation is the CTE's own
        // query, not one inside a subquery of it.
        if (cteFrames.TryPeek(out var cte) && cte.SelectDepth == selectFrames.Count)
        {
            cte.Profile.IsSetOperation = true;
        }

        // The statement's own operation is the first one met outside every SELECT and CTE. One
        // opened while it is still open nests inside an arm, which then is no leaf. Once it has
        // closed, later operations are not part of it.
        if (selectFrames.Count > 0 || cteFrames.Count > 0)
        {
            return;
        }

        if (ownSetOperation is null)
        {
            ownSetOperation = operation;
            ownSetOperationOpen = true;
        }
        else if (ownSetOperationOpen)
        {
            // A second operation opened while the own one is still open nests inside the current
            // arm, so that arm stops being a leaf. The nested operation's arms are registered as
            // well.
            if (armFrames.TryPeek(out var enclosingArm))
            {
                enclosingArm.IsLeaf = false;
            }
        }
        else
        {
            // Once the own operation has closed, later statement-level operations register no
            // arms.
            return;
        }

        RegisterArm(operation.Left);

        // Each continuation clause is one arm.
        foreach (var part in operation.Parts.OfType<SqlSetOperationPart>())
        {
            RegisterArm(part.Query);
        }
    }

    private void LeaveQuery(SqlQuery query)
    {
        if (query is SqlSetOperation)
        {
            // This balances the increment in EnterQuery, so derived tables compare against the
            // current count of open operations.
            openSetOperations--;

            if (ReferenceEquals(query, ownSetOperation))
            {
                ownSetOperationOpen = false;
            }
        }

        // LeaveArm pops only when the top arm is rooted at this node. Queries that are not arm
        // roots leave the stack alone.
        LeaveArm(query);
    }

    private void RegisterArm(IAst? root)
    {
        if (root is not null)
        {
            armRoots.TryAdd(root, new QueryArm(root));
        }
    }

    private void LeaveArm(IAst node)
    {
        if (armFrames.TryPeek(out var frame) && ReferenceEquals(frame.Root, node))
        {
            armFrames.Pop();
        }
    }

    private void OnExpression(SqlExpr expression)
    {
        // Expressions outside every SELECT have no item to record into.
        if (selectFrames.Count == 0)
        {
            return;
        }

        var frame = selectFrames.Peek();

        // The active item covers every node beneath its root. With no active item, the node itself
        // may be the root of an item or WHERE condition.
        var item = frame.ActiveItem ?? ItemRootedAt(expression, frame);

        if (item is null)
        {
            return;
        }

        if (expression is SqlFunctionExpr function)
        {
            item.FunctionNames.Add(function.Name);
        }
        else if (expression is SqlExprName name && frame.NameDepth == 0)
        {
            item.Names.Add(name);
        }
        else if (expression is SqlBinaryOperation binary and (SqlDiv or SqlMod))
        {
            item.Divisions.Add(binary);
        }
    }

    private void EnterExpression(SqlExpr expression)
    {
        // Arm roots can be expressions as well as queries, so they are pushed here too.
        // LeaveExpression pops them again.
        if (armRoots.TryGetValue(expression, out var arm))
        {
            armFrames.Push(arm);
        }

        if (selectFrames.Count == 0)
        {
            return;
        }

        var frame = selectFrames.Peek();

        // Only the first matching root becomes active. Nodes beneath it do not replace it until
        // the walk leaves that root.
        if (frame.ActiveItem is null && ItemRootedAt(expression, frame) is { } root)
        {
            frame.ActiveItem = root;
            frame.ActiveItemRoot = expression;
        }

        if (expression is SqlExprName)
        {
            // NameDepth rises here and falls in LeaveExpression, so it stays balanced across
            // nested names.
            frame.NameDepth++;
        }
    }

    private void LeaveExpression(SqlExpr expression)
    {
        LeaveArm(expression);

        if (selectFrames.Count == 0)
        {
            return;
        }

        var frame = selectFrames.Peek();

        if (expression is SqlExprName)
        {
            frame.NameDepth--;
        }

        // The active item is cleared only when the walk leaves the exact node that set it.
        if (ReferenceEquals(frame.ActiveItemRoot, expression))
        {
            frame.ActiveItem = null;
            frame.ActiveItemRoot = null;
        }
    }

    /// <summary>
    /// The item profile rooted at this exact node, and only for the SELECT list it was recorded
    /// for. A CTE nested inside an expression carries its own and must not fall through to the
    /// enclosing one, and the same syntactic node can sit in two SELECT items.
    /// </summary>
    private SelectItemProfile? ItemRootedAt(SqlExpr expression, SelectFrame frame) =>
        items.TryGetValue(expression, out var profile) && profile.Select == frame.Body ? profile : null;

    /// <summary>
    /// One arm of the statement's set operation, keyed by its root node.
    /// </summary>
    public sealed class QueryArm(IAst root)
    {
        public IAst Root { get; } = root;

        public SqlSelectBody? Body { get; set; }

        public List<SqlSelectBody> Selects { get; } = [];

        /// <summary>Cleared once the arm turns out to hold a nested set operation.</summary>
        public bool IsLeaf { get; set; } = true;
    }

    private sealed class CteProfile
    {
        public SqlSelectBody? OwnSelect { get; set; }

        public bool IsSetOperation { get; set; }
    }

    private sealed class DerivedTableProfile
    {
        public SqlSelectBody? FirstSelect { get; set; }

        public bool FirstSelectIsSetOperationArm { get; set; }
    }

    private sealed class SelectItemProfile(SqlSelectBody owner)
    {
        public SqlSelectBody Select { get; } = owner;

        public List<SqlExprName> Names { get; } = [];

        public List<SqlBinaryOperation> Divisions { get; } = [];

        /// <summary>
        /// Reference equality keeps equal-looking function nodes from different places distinct.
        /// </summary>
        public HashSet<SqlExpr> FunctionNames { get; } = new(ReferenceEqualityComparer.Instance);
    }

    private sealed class JoinFrame(
        SqlJoinedTable joined,
        SqlSelectBody? select,
        bool canBeNullExtended)
    {
        public SqlJoinedTable Joined { get; } = joined;

        public SqlSelectBody? Select { get; } = select;

        public bool CanBeNullExtended { get; } = canBeNullExtended;

        /// <summary>Whether the operand currently walked can be null-extended.</summary>
        public bool OperandCanBeNullExtended { get; set; } = canBeNullExtended
                                                             || joined.GetDeclaredJoinType() is SqlJoinTypeOuter
                                                             {
                                                                 Type: SqlOuterJoinTypeKeyword
                                                                 {
                                                                     Kind: Keyword.Right or Keyword.Full
                                                                 }
                                                             };
    }

    private sealed class SelectFrame(SqlSelectBody body)
    {
        public SqlSelectBody Body { get; } = body;

        /// <summary>The select item or WHERE condition being walked, at any nesting depth.</summary>
        public SelectItemProfile? ActiveItem { get; set; }

        public SqlExpr? ActiveItemRoot { get; set; }

        /// <summary>How deep inside a name the walk currently is.</summary>
        public int NameDepth { get; set; }
    }

    private sealed record CteFrame(int SelectDepth, CteProfile Profile);

    private sealed record DerivedTableFrame(DerivedTableProfile Profile, int SetOperationsAtEntry);
}
