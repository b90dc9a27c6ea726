using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.Common.DynamicSql.Analysis;

/// <summary>
/// Scope-aware, flat-dictionary variable-state tracker for EXEC(@name) dynamic
/// SQL resolution. Delegates branching logic to <see cref="ScopeTracker"/>.
/// </summary>
public class DynamicSqlScopeHandler : IDynamicSqlScope
{
    /// <summary>
    /// Branch bookkeeping lives in the tracker, which takes the live variables dictionary on every
    /// push, transition and pop rather than keeping its own copy.
    /// </summary>
    private readonly ScopeTracker scopeTracker;
    private readonly Func<DynamicSqlScopeHandler, int, IExpressionEvaluationContext> contextFactory;

    public DynamicSqlScopeHandler(
        Func<DynamicSqlScopeHandler, int, IExpressionEvaluationContext>? contextFactory = null,
        Func<List<IExpressionEvalResult>, IExpressionEvalResult>? conditionalFactory = null)
    {
        // Each evaluation gets a fresh context carrying the back-propagation id of the assignment
        // being evaluated, or 0 when none was stamped.
        this.contextFactory = contextFactory ??
            ((scope, id) => new DynamicSqlEvaluationContext(scope, id));
        // When no merge factory is supplied, merged branch states go through MergeBranchStates, so
        // a capped merge is recorded as a collapse.
        scopeTracker = new ScopeTracker(conditionalFactory ?? MergeBranchStates);
    }

    public IDecorable? ItemInstance { get; set; }
    public bool UnaryPlusIsIdentity { get; set; }
    public bool IsCharacterUnaryPlus(SqlPositive node) => characterUnaryPlusNodes.Contains(node);

    private readonly Dictionary<string, IExpressionEvalResult> variables =
        new(StringComparer.OrdinalIgnoreCase);

    private readonly HashSet<string> characterVariables =
        new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Holds only the nodes collected for the assignment being processed; ProcessAssignment
    /// replaces it per target and resets it afterwards.
    /// </summary>
    private IReadOnlySet<SqlPositive> characterUnaryPlusNodes = new HashSet<SqlPositive>();

    public IExpressionEvalResult? GetVariable(string name)
    {
        return variables.GetValueOrDefault(name);
    }

    public IReadOnlyDictionary<string, IExpressionEvalResult> GetAllVariables()
    {
        return variables;
    }

    public void RecordBranchCapCollapse(int originAssignmentId)
    {
        // Without an item instance there is nowhere to register the collapse, so it is silently
        // dropped.
        if (ItemInstance is null) return;
        Decorations.RegisterBranchCapCollapsedId(ItemInstance, originAssignmentId);
    }

    private IExpressionEvalResult MergeBranchStates(List<IExpressionEvalResult> branchStates)
    {
        IExpressionEvalResult result = EvaluatedExpression.Builder.Conditional(branchStates);
        // A single branch is returned unchanged by Conditional, so an unresolvable result here
        // with two or more branches means the merge itself gave up, for example past the
        // 256-branch cap.
        if (branchStates.Count >= 2 && result.IsUnresolvable())
        {
            // The first branch with a nonzero origin id wins; if none has one, the collapse is
            // recorded under 0.
            int originAssignmentId = 0;
            foreach (IExpressionEvalResult state in branchStates)
            {
                if (state is IBackPropOrigin { OriginAssignmentId: not 0 } origin)
                {
                    originAssignmentId = origin.OriginAssignmentId;
                    break;
                }
            }
            RecordBranchCapCollapse(originAssignmentId);
            return EvaluatedExpression.Builder.Unresolvable(originAssignmentId);
        }
        return result;
    }

    public ICompound? GetSourceValueExpr(int id)
    {
        if (ItemInstance is null || !Decorations.TryGetBackPropNode(ItemInstance, id, out ICompound? node))
            return null;
        return node;
    }

    // --- IAst Lifecycle ---

    /// <summary>
    /// Called as the walker enters a node: records character-typed bindings,
    /// processes variable assignments, and pushes scopes or transitions branches
    /// for control-of-flow nodes.
    /// </summary>
    public void OnEnterNode(IAst node)
    {
        // Bindings are recorded before the assignment is processed, so a declaration that also
        // assigns already knows its target's type.
        if (UnaryPlusIsIdentity)
            RecordCharacterBinding(node);
        if (node is ISqlVariableAssignment varAssignment)
            ProcessAssignment(varAssignment);

        // Loop statements are checked first, as a loop node may also be a control-of-flow node and
        // needs the loop flag.
        if (node is ISqlLoopStatement)
            scopeTracker.PushScope(variables, isLoop: true);
        else if (node is ISqlControlOfFlowStatement)
            scopeTracker.PushScope(variables);
        else if (node is ISqlBranchTransition)
            scopeTracker.TransitionBranch(variables);
    }

    public void OnExitNode(IAst node)
    {
        // Every control-of-flow node pushes a scope on entry, so popping on the same test keeps
        // the stack balanced.
        if (node is ISqlControlOfFlowStatement)
            scopeTracker.PopAndMerge(variables);
    }

    // --- Assignment Processing ---

    private void ProcessAssignment(ISqlVariableAssignment assignment)
    {
        using IEnumerator<SqlExpr> valueEnumerator = assignment.GetAssignedValues().GetEnumerator();
        // Names and values are paired positionally; surplus names get a null value and are stored
        // as unresolvable.
        foreach (var name in assignment.GetAssignedVariableNames())
        {
            string normalizedName = name.GetName(NameFormat.SimpleQualified);
            // NextBackPropId is called only when rawExpr is not null, so a null value never
            // consumes an id.
            SqlExpr? rawExpr = valueEnumerator.MoveNext() ? valueEnumerator.Current : null;

            // NULL propagation: a NULL RHS resolves to Unresolvable.
            if (rawExpr is not null && ExpressionUtils.IsNullExpression(rawExpr))
            {
                variables[normalizedName] = EvaluatedExpression.Builder.Unresolvable();
                continue;
            }

            // Id 0 means no back-propagation origin and is used when there is no value or no item
            // instance.
            int setId = 0;
            if (rawExpr is not null && ItemInstance is not null)
            {
                setId = StampBackPropId(rawExpr, ItemInstance);
                Decorations.RegisterBackPropStatement(ItemInstance, setId, assignment);
            }

            // Computed per target, so the evaluator sees unary-plus identity only for nodes
            // feeding this target.
            characterUnaryPlusNodes = CollectCharacterUnaryPlusNodes(normalizedName, rawExpr);

            var context = contextFactory(this, setId);

            // Inside a loop scope, assignments are evaluated through a self-reference
            // detecting context so self-referential variables are recorded with the
            // scope tracker.
            if (scopeTracker.IsInLoopScope && rawExpr is ISqlEvaluableExpression loopEvalExpr)
            {
                var detectingContext = new SelfReferenceDetectingContext(context, normalizedName);
                var detectedValue = loopEvalExpr.Eval(detectingContext);
                if (detectingContext.FoundSelfReference)
                {
                    scopeTracker.RecordSelfReference(normalizedName);
                    // Only a resolvable self-referential string concatenation keeps its value; any
                    // other self-reference would change on each iteration, so it is stored as
                    // unresolvable.
                    if (!detectingContext.IsStringConcatenation || detectedValue.IsUnresolvable())
                    {
                        variables[normalizedName] = context.Unresolvable();
                        continue;
                    }
                }
                variables[normalizedName] = detectedValue;
                continue;
            }

            // Per-arm origin stamping: CASE-bodied assignment RHSes get each arm's
            // expression stamped with its own container id, so per-arm source
            // annotations route to the compound that belongs to that arm instead of
            // all collapsing onto the enclosing SET's id. The enclosing setId still
            // backs the CASE's conditional result.
            var valueExpr = rawExpr is SqlCaseExpr caseExpr && ItemInstance is not null
                ? EvalCaseWithPerArmOrigins(caseExpr, ItemInstance, setId)
                : rawExpr is ISqlEvaluableExpression evalExpr ? evalExpr.Eval(context) : context.Unresolvable();

            // Assignment overwrites the previous state outright; merging with earlier values
            // happens only when a scope is popped.
            variables[normalizedName] = valueExpr;
        }
        // Character-typed assignments are the leaves this flag governs; reset so
        // their chains do not leak into the next statement.
        characterUnaryPlusNodes = new HashSet<SqlPositive>();
    }

    /// <summary>
    /// Tracks which declared and parameter variables are character-typed, so the
    /// unary-plus handling in CollectCharacterUnaryPlusNodes can be scoped to
    /// assignments whose target type is a character type. The tracked set resets
    /// on every node with a signature definition.
    /// </summary>
    private void RecordCharacterBinding(IAst node)
    {
        // A signature definition starts a new routine, so character bindings from the previous one
        // are discarded.
        switch (node)
        {
            case ISqlNodeWithSignatureDefinition:
                characterVariables.Clear();
                return;
            case ITypedParameter typedParameter:
                RecordBinding(typedParameter.GetParameterName(), typedParameter.GetParameterType());
                return;
            case SqlLocalVariableDeclare declare:
                RecordDeclaration(declare);
                return;
        }
    }

    private void RecordDeclaration(SqlLocalVariableDeclare declare)
    {
        ISqlDataType? declaredType = null;
        if (declare.DataType.HasValue)
            declaredType = declare.DataType.Value;
        foreach (var varName in declare.GetAssignedVariableNames())
            RecordBinding(varName.GetName(NameFormat.SimpleQualified), declaredType);
    }

    private void RecordBinding(string name, ISqlDataType? type)
    {
        // Redeclaring a name with a non-character type removes it, so the set follows the latest
        // binding.
        if (IsCharacterType(type)) characterVariables.Add(name);
        else characterVariables.Remove(name);
    }

    private static bool IsCharacterType(ISqlDataType? type) => type switch
    {
        SqlDataType dataType => DynamicSqlEvaluationContext.IsStringType(dataType.Value),
        SqlDataTypeAttribute { DataType: { } attributeType } => DynamicSqlEvaluationContext.IsStringType(attributeType.Value),
        _ => false,
    };

    /// <summary>
    /// Identifies the unary plus operators that the evaluator treats as the identity
    /// on the rendered string. Restricted to concatenation chains feeding a
    /// character-typed target.
    /// </summary>
    private IReadOnlySet<SqlPositive> CollectCharacterUnaryPlusNodes(string targetName, SqlExpr? valueExpr)
    {
        // Returns an empty set unless the flag is on and the target is a known character variable.
        if (!UnaryPlusIsIdentity || valueExpr is null || !characterVariables.Contains(targetName))
            return new HashSet<SqlPositive>();
        return CharacterConcatenationChain.CollectUnaryPlusNodes(valueExpr, characterVariables.Contains);
    }

    /// <summary>
    /// Evaluates a CASE expression whose arms are each stamped with their own
    /// container id so per-arm source annotations route to the compound that
    /// belongs to that arm. Arms are enumerated over every SqlCaseOption
    /// (When/Else) and their Expr slots.
    /// The returned conditional result is backed by <paramref name="setId"/> so
    /// the statement as a whole still annotates as one unit.
    /// </summary>
    private IExpressionEvalResult EvalCaseWithPerArmOrigins(SqlCaseExpr caseExpr, IDecorable itemInstance, int setId)
    {
        var armResults = new List<IExpressionEvalResult>();
        foreach (var option in caseExpr.CaseOption)
        {
            SqlExpr? armExpr = option switch
            {
                SqlCaseWhen caseWhen => caseWhen.Expr,
                SqlCaseElse caseElse => caseElse.Expr,
                _ => null
            };
            // Options without an arm expression are skipped and add no branch.
            if (armExpr is null) continue;
            int armId = StampBackPropId(armExpr, itemInstance);
            var armContext = contextFactory(this, armId);
            armResults.Add(armExpr is ISqlEvaluableExpression eval ? eval.Eval(armContext) : armContext.Unresolvable());
        }
        var resultContext = contextFactory(this, setId);
        // A CASE with no evaluable arm options is unresolvable instead of an empty conditional.
        return armResults.Count > 0
            ? resultContext.CaseResult(armResults)
            : resultContext.Unresolvable();
    }

    /// <summary>
    /// Stamps a RHS compound with an origin id and registers it for back-propagation,
    /// reusing any id already stamped on that exact occurrence so the same node keeps
    /// the same id across assignments (supports single-site annotation).
    /// </summary>
    private static int StampBackPropId(ICompound expr, IDecorable instance)
    {
        // A 0 from GetBackPropId means the node has no id yet, so a new one is allocated.
        int backPropId = Decorations.GetBackPropId(expr, instance);
        if (backPropId == 0)
            backPropId = Decorations.NextBackPropId(instance, expr);
        Decorations.SetBackPropId(expr, instance, backPropId);
        Decorations.RegisterBackPropNode(instance, backPropId, expr);
        return backPropId;
    }
}
