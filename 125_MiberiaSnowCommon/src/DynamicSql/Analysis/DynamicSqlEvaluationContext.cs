using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.DynamicSql.Analysis;

public class DynamicSqlEvaluationContext : IExpressionEvaluationContext
{
    /// <summary>
    /// Maximum number of pending JointCase leaf branches we're willing to explode
    /// into. Above this, the scope collapses the current statement into unknown output.
    /// </summary>
    public const int MaxBranchCombinations = 256;

    /// <summary>
    /// Maximum output text length a resolved variable is allowed to reach. Above
    /// this the scope collapses the statement into unknown output rather than keep
    /// accumulating state.
    /// </summary>
    public const long MaxResolvedTextLength = 1_048_576; // 1 MB

    private readonly IDynamicSqlScope scope;
    private readonly int originAssignmentId;

    public DynamicSqlEvaluationContext(IDynamicSqlScope scope, int originAssignmentId)
        : this(scope, originAssignmentId, false)
    {
    }

    public DynamicSqlEvaluationContext(
        IDynamicSqlScope scope,
        int originAssignmentId,
        bool plusWithStringLiteralBuildsString)
    {
        this.scope = scope;
        this.originAssignmentId = originAssignmentId;
        PlusWithStringLiteralBuildsString = plusWithStringLiteralBuildsString;
    }

    /// <summary>
    /// Whether applying the `+` operator to a string literal operand should fold
    /// into the string concat path.
    /// </summary>
    public bool PlusWithStringLiteralBuildsString { get; }

    /// <summary>
    /// Set by the Scope before calling EvaluateExpression() on an argument of an
    /// execution statement. When true, <see cref="Replace"/> does not rewrite the
    /// variable reference and returns Unresolvable instead.
    /// </summary>
    public bool EvaluatesExecutionArgument { get; init; }

    public IExpressionEvalResult ResolveName(ISqlName name)
    {
        var varName = name.GetName(NameFormat.Fullname);
        if (!scope.GetAllVariables().TryGetValue(varName, out var state))
        {
            // An undeclared name still becomes a variable reference, with an unresolvable value
            // and origin 0, so the current statement id is used.
            return BuildVarRef(varName, EvaluatedExpression.Builder.Unresolvable(), 0);
        }

        return ResolveVariableState(varName, state);
    }

    /// <summary>
    /// Recursively resolves a variable's stored state into a substitution
    /// expression. For Conditional parents, resolves each branch recursively
    /// (even if nested inside another Conditional). The result is another
    /// expression built via Builder to keep the model closed under composition.
    /// </summary>
    private IExpressionEvalResult ResolveVariableState(
        string varName,
        IExpressionEvalResult state)
    {
        if (state.IsCertain())
        {
            // A certain value stored by an assignment keeps that assignment's id; otherwise 0, and
            // BuildVarRef falls back to the current statement.
            var originId = GetOriginIdFromState(state);
            return BuildVarRef(varName, state, originId);
        }

        if (state.IsConditional())
        {
            // A Conditional with no branches gives nothing to resolve, so it becomes an
            // unresolvable reference while keeping its origin.
            if (state.BranchResults == null || state.BranchResults.Count == 0)
            {
                return BuildVarRef(
                    varName,
                    EvaluatedExpression.Builder.Unresolvable(),
                    GetOriginIdFromState(state));
            }

            var resolvedBranches = new List<IExpressionEvalResult>();
            foreach (var branch in state.BranchResults)
            {
                // Each branch is resolved under the same name, so nested Conditionals flatten into
                // references that all point at one variable.
                resolvedBranches.Add(ResolveVariableState(varName, branch));
            }

            return EvaluatedExpression.Builder.Conditional(resolvedBranches, originAssignmentId);
        }

        return BuildVarRef(
            varName,
            EvaluatedExpression.Builder.Unresolvable(),
            GetOriginIdFromState(state));
    }

    public IExpressionEvalResult Replace(
        ISqlName subject,
        string searchLiteral,
        string replacementLiteral)
    {
        var varName = subject.GetName(NameFormat.Fullname);
        // Inside an execution argument the variable reference is never rewritten, and any
        // non-literal argument or unknown value also stops the prefix substitution.
        if (EvaluatesExecutionArgument
            || !scope.GetAllVariables().TryGetValue(varName, out var state)
            || state.IsUnresolvable()
            || !IsQuotedLiteral(searchLiteral)
            || !IsQuotedLiteral(replacementLiteral))
        {
            return EvaluatedExpression.Builder.Unresolvable(originAssignmentId);
        }

        var searchText = UnquoteLiteral(searchLiteral);
        var replacementText = UnquoteLiteral(replacementLiteral);
        // The search argument must be a prefix that ends on a dot-separated name
        // boundary (database.schema.object.column); the replacement must too.
        // Anything else (punctuation, numbers, dynamic statements such as USE
        // [TestDB]) is not translated so those strings later flow into ordinary
        // string propagation.
        if (!IsNameQualifier(searchText) || !IsNameQualifier(replacementText))
        {
            return EvaluatedExpression.Builder.Unresolvable(originAssignmentId);
        }

        return ResolveReplacedState(varName, state, searchText, replacementText);
    }

    private IExpressionEvalResult ResolveReplacedState(
        string varName,
        IExpressionEvalResult state,
        string searchText,
        string replacementText)
    {
        // Replacement is pushed into each branch so that every alternative value gets its own
        // substituted reference.
        if (state.IsConditional() && state.BranchResults is { Count: > 0 } branches)
        {
            var branchResults = new List<IExpressionEvalResult>();
            foreach (var branch in branches)
            {
                branchResults.Add(ResolveReplacedState(varName, branch, searchText, replacementText));
            }

            return EvaluatedExpression.Builder.Conditional(branchResults, originAssignmentId);
        }

        // Any non-certain, non-conditional state is stored as unresolvable, but the reference
        // segment is still emitted so the name is kept.
        var valueState = state.IsCertain()
            ? state
            : EvaluatedExpression.Builder.Unresolvable();
        var originId = GetOriginIdFromState(state);
        // 0 means no origin was recorded; the current statement id takes its place, matching
        // BuildVarRef.
        if (originId == 0)
        {
            originId = originAssignmentId;
        }

        var substitution = new EvaluatedExpression.Builder(originAssignmentId)
            .AddSegment(new ReplacedVariableRefSegment(
                varName,
                valueState,
                originId,
                searchText,
                replacementText))
            .Build();
        return CapBySize(substitution);
    }

    private static bool IsQuotedLiteral(string value) =>
        (value.Length >= 2 && value[0] == '\'' && value[^1] == '\'')
        || (value.Length >= 3
            && value.StartsWith("N'", StringComparison.OrdinalIgnoreCase)
            && value[^1] == '\'');

    /// <summary>
    /// Accepts an unquoted literal that ends on a dot (i.e. a complete name
    /// prefix such as <c>TestDB.dbo.</c>), made of dot-separated unquoted
    /// identifiers.
    /// </summary>
    private static bool IsNameQualifier(string text)
    {
        // An empty string or one without a trailing dot is rejected: "TestDB.dbo" fails,
        // "TestDB.dbo." passes.
        if (text.Length == 0 || text[^1] != '.')
        {
            return false;
        }

        var expectingIdentifierStart = true;
        foreach (var character in text)
        {
            if (character == '.')
            {
                // A dot where an identifier should start rejects a leading dot or an empty part
                // such as "a..b.".
                if (expectingIdentifierStart)
                {
                    return false;
                }

                expectingIdentifierStart = true;
                continue;
            }

            var validStart = char.IsAsciiLetter(character) || character == '_';
            // Digits are allowed only after the first character of each part: "a1." passes, "1a."
            // fails.
            var validRest = !expectingIdentifierStart
                && char.IsAsciiDigit(character);
            if (!validStart && !validRest)
            {
                return false;
            }

            expectingIdentifierStart = false;
        }

        return true;
    }

    public IExpressionEvalResult FromLiteral(string value)
    {
        var unescaped = UnquoteLiteral(value);
        return new EvaluatedExpression.Builder(originAssignmentId)
            .AddLiteral(unescaped)
            .Build();
    }

    public IExpressionEvalResult Concat(IExpressionEvalResult left, IExpressionEvalResult right)
    {
        if (left.IsUnresolvable() || right.IsUnresolvable())
        {
            return EvaluatedExpression.Builder.Unresolvable(originAssignmentId);
        }

        var leftBranches = FlattenToLeafSegmentLists(left);
        var rightBranches = FlattenToLeafSegmentLists(right);

        var pairs = PairCompatibleLeaves(leftBranches, rightBranches);
        if (pairs == null)
        {
            // Overflow: too many combinations. Collapse to unresolvable + register warning.
            scope.RecordBranchCapCollapse(originAssignmentId);
            return EvaluatedExpression.Builder.Unresolvable(originAssignmentId);
        }

        // Every left/right pair was ruled out by ReadSameValues, so no consistent combined text
        // exists; no cap warning is recorded here because no limit was hit.
        if (pairs.Count == 0)
        {
            return EvaluatedExpression.Builder.Unresolvable(originAssignmentId);
        }

        // A single surviving pair is returned as plain segments rather than a one-branch
        // Conditional.
        if (pairs.Count == 1)
        {
            var (leftSegments, rightSegments) = pairs[0];
            var concatResult = new EvaluatedExpression.Builder(originAssignmentId)
                .AddSegments(leftSegments)
                .AddSegments(rightSegments)
                .Build();
            return CapBySize(concatResult);
        }

        var resultBranches = new List<IExpressionEvalResult>();
        foreach (var (leftSegments, rightSegments) in pairs)
        {
            var leafBuilder = new EvaluatedExpression.Builder(originAssignmentId)
                .AddSegments(leftSegments)
                .AddSegments(rightSegments);
            resultBranches.Add(leafBuilder.Build());
        }

        return CapBySize(EvaluatedExpression.Builder.Conditional(resultBranches, originAssignmentId));
    }

    /// <summary>
    /// Takes the cross product of pending leaves, keeping only pairs whose shared
    /// variable references read the same values. Returns null on overflow.
    /// </summary>
    private static List<(List<IDynamicSqlSegment> Left, List<IDynamicSqlSegment> Right)>? PairCompatibleLeaves(
        List<List<IDynamicSqlSegment>> leftBranches,
        List<List<IDynamicSqlSegment>> rightBranches)
    {
        // O(1) overflow guard — bail before any allocation in the hot path.
        if (leftBranches.Count > MaxBranchCombinations
            || rightBranches.Count > MaxBranchCombinations)
        {
            return null;
        }

        // Leaves sharing no variable can't be filtered, so the full product is the pair count and
        // can be rejected up front: 20 left x 20 right = 400 > 256 collapses. With shared names
        // the product is only an upper bound, so the loop below counts the surviving pairs
        // instead.
        var allReadNames = CollectReferencedNames(leftBranches);
        allReadNames.IntersectWith(CollectReferencedNames(rightBranches));

        // The cast to long keeps the product from overflowing int; each side is already at most
        // 256 here, so 256 x 256 = 65,536 stays well in range anyway.
        if (allReadNames.Count == 0
            && (long)leftBranches.Count * rightBranches.Count > MaxBranchCombinations)
        {
            return null;
        }

        var pairs = new List<(List<IDynamicSqlSegment> Left, List<IDynamicSqlSegment> Right)>();
        foreach (var leftSegmentList in leftBranches)
        {
            foreach (var rightSegmentList in rightBranches)
            {
                if (allReadNames.Count > 0
                    && !ReadSameValues(leftSegmentList, rightSegmentList, allReadNames))
                {
                    continue;
                }

                // Checked before adding, so exactly MaxBranchCombinations pairs are allowed and
                // the next compatible pair returns null. This separates overflow (null) from "no
                // compatible pairs" (empty list), which the caller treats differently.
                if (pairs.Count == MaxBranchCombinations)
                {
                    return null;
                }

                pairs.Add((leftSegmentList, rightSegmentList));
            }
        }

        return pairs;
    }

    private static HashSet<string> CollectReferencedNames(
        List<List<IDynamicSqlSegment>> leaves)
    {
        var result = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var segments in leaves)
        {
            foreach (var segment in segments)
            {
                if (segment is VariableRefSegment varRef)
                {
                    result.Add(varRef.VariableName);
                }
            }
        }

        return result;
    }

    private static bool ReadSameValues(
        List<IDynamicSqlSegment> left,
        List<IDynamicSqlSegment> right,
        HashSet<string> sharedNames)
    {
        foreach (var leftSegment in left)
        {
            if (leftSegment is not VariableRefSegment leftVar
                || !sharedNames.Contains(leftVar.VariableName))
            {
                continue;
            }

            foreach (var rightSegment in right)
            {
                if (rightSegment is not VariableRefSegment rightVar
                    || !string.Equals(leftVar.VariableName, rightVar.VariableName, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                // A shared variable that reads different values on the two sides means these
                // leaves come from contradictory branches, so the pair is dropped rather than
                // producing text that can never occur.
                if (!IsSameValue(leftVar, rightVar))
                {
                    return false;
                }
            }
        }

        return true;
    }

    private static bool IsSameValue(VariableRefSegment left, VariableRefSegment right)
    {
        // Reference equality is the fast path; otherwise both the assigning statement and the
        // stored value must match, so equal text from two different assignments is not counted as
        // the same value.
        return ReferenceEquals(left.State, right.State)
            || (left.OriginAssignmentId == right.OriginAssignmentId
                && ExpressionEvalResultComparer.AreEquivalent(left.State, right.State));
    }

    public IExpressionEvalResult CaseResult(IList<IExpressionEvalResult> branchResults)
    {
        if (branchResults.Count == 0)
        {
            return EvaluatedExpression.Builder.Unresolvable(originAssignmentId);
        }

        // Individual leaf branches of all CASE/IIF alternatives are collected into
        // one Conditional whose leaves participate in the cross-pair Concat step.
        var allBranches = new List<IExpressionEvalResult>();
        foreach (var alt in branchResults)
        {
            // Alternatives that are already Conditional are spliced in one level deep, so the
            // result is a single flat set of branches rather than nested ones.
            if (alt.IsConditional() && alt.BranchResults != null)
            {
                allBranches.AddRange(alt.BranchResults);
            }
            else
            {
                allBranches.Add(alt);
            }
        }

        // Unlike Concat, this limit counts raw alternatives, duplicates included.
        if (allBranches.Count > MaxBranchCombinations)
        {
            scope.RecordBranchCapCollapse(originAssignmentId);
            return EvaluatedExpression.Builder.Unresolvable(originAssignmentId);
        }

        return CapBySize(
            EvaluatedExpression.Builder.Conditional(allBranches, originAssignmentId));
    }

    /// <summary>
    /// A string target type returns the inner result untouched; any other target
    /// type returns Unresolvable.
    /// </summary>
    public IExpressionEvalResult Cast(IExpressionEvalResult inner, SqlType targetType)
    {
        if (!IsStringType(targetType))
        {
            return EvaluatedExpression.Builder.Unresolvable(originAssignmentId);
        }

        return inner;
    }

    public IExpressionEvalResult Positive(
        SqlPositive node,
        IExpressionEvalResult operand)
    {
        // The scope decides whether this unary plus applies to character data; if it does, the
        // operand's text passes through unchanged, and any other plus has no string meaning.
        if (scope.IsCharacterUnaryPlus(node))
        {
            return operand;
        }

        return EvaluatedExpression.Builder.Unresolvable(originAssignmentId);
    }

    public IExpressionEvalResult Unresolvable() =>
        EvaluatedExpression.Builder.Unresolvable(originAssignmentId);

    /// <summary>
    /// Scope-aware recursive evaluator. Calls the expression's own Eval with this
    /// context as the callback. For non-evaluable expressions, conservative unknown.
    /// </summary>
    public IExpressionEvalResult EvaluateExpression(ISqlDynamicSqlExpr expression)
    {
        if (expression is not ISqlEvaluableExpression evaluable)
        {
            return EvaluatedExpression.Builder.Unresolvable(originAssignmentId);
        }

        return evaluable.Eval(this);
    }

    private static List<List<IDynamicSqlSegment>> FlattenToLeafSegmentLists(IExpressionEvalResult expr)
    {
        var uniqueByContent = new List<List<IDynamicSqlSegment>>();
        CollectUniqueLeaves(expr, uniqueByContent);
        return uniqueByContent;
    }

    private static void CollectUniqueLeaves(IExpressionEvalResult expr, List<List<IDynamicSqlSegment>> sink)
    {
        // Stop walking once the sink exceeds the budget we allow.
        // The top-level PairCompatibleLeaves will detect the overflow and collapse
        // the statement. Without this, a deeply nested condition tree forces full
        // enumeration before the cap can be enforced.
        if (sink.Count > MaxBranchCombinations)
        {
            return;
        }

        if (expr.IsCertain() && expr.Segments != null)
        {
            var leaf = new List<IDynamicSqlSegment>(expr.Segments);
            foreach (var existing in sink)
            {
                if (ExpressionEvalResultComparer.SegmentListsEquivalent(existing, leaf))
                {
                    // Leaves with the same text but coming from different assignments are both
                    // kept, because pairing later compares values by origin id; merging them would
                    // drop a branch that reads another assignment.
                    if (HasDistinctOriginIds(existing, leaf))
                    {
                        break;
                    }

                    return; // duplicate, skip
                }
            }

            sink.Add(leaf);
        }
        else if (expr.IsConditional() && expr.BranchResults != null)
        {
            foreach (var branch in expr.BranchResults)
            {
                CollectUniqueLeaves(branch, sink);
            }
        }
    }

    private static bool HasDistinctOriginIds(
        IList<IDynamicSqlSegment> left,
        IList<IDynamicSqlSegment> right)
    {
        var length = Math.Min(left.Count, right.Count);
        for (var i = 0; i < length; i++)
        {
            // Segments that don't carry an origin count as 0 and never make two leaves distinct;
            // only two non-zero ids that differ do.
            var leftOriginId = left[i] is IBackPropOrigin leftOrigin ? leftOrigin.OriginAssignmentId : 0;
            var rightOriginId = right[i] is IBackPropOrigin rightOrigin ? rightOrigin.OriginAssignmentId : 0;
            if (leftOriginId != 0 && rightOriginId != 0 && leftOriginId != rightOriginId)
            {
                return true;
            }
        }

        return false;
    }

    private static string UnquoteLiteral(string value)
    {
        if (value.Length >= 2 && value[0] == '\'' && value[^1] == '\'')
        {
            // Doubled quotes are the SQL escape for one quote: 'it''s' becomes it's.
            return value[1..^1].Replace("''", "'");
        }

        if (value.Length >= 3 && value.StartsWith("N'", StringComparison.OrdinalIgnoreCase) && value[^1] == '\'')
        {
            return value[2..^1].Replace("''", "'");
        }

        // Text that isn't quoted is still unescaped so its doubled quotes are handled the same
        // way.
        return value.Replace("''", "'");
    }

    public static bool IsStringType(SqlType targetType)
    {
        return targetType is SqlType.String
            or SqlType.NString
            or SqlType.Varchar
            or SqlType.NVarchar
            or SqlType.Char;
    }

    private IExpressionEvalResult BuildVarRef(string varName, IExpressionEvalResult state, int inheritedOriginId)
    {
        // If the looked-up state was stored by an Assignment, use that assignment's
        // id. Otherwise (DECLARE initialization), use the current statement's id.
        var originId = inheritedOriginId != 0 ? inheritedOriginId : originAssignmentId;

        var evaluatedExpression = new EvaluatedExpression.Builder(originAssignmentId)
            .AddVariableRef(varName, state, originId)
            .Build();

        return CapBySize(evaluatedExpression);
    }

    /// <summary>
    /// If the resolved result exceeds MaxResolvedTextLength, register a warning
    /// and return UnResolvable(originAssignmentId). No warning when the result
    /// is under the cap.
    /// </summary>
    private IExpressionEvalResult CapBySize(IExpressionEvalResult result)
    {
        // The limit applies to the resolved length; anything over it collapses to unknown and
        // records the same warning as a branch overflow.
        if (result.ResolvedLength > MaxResolvedTextLength)
        {
            scope.RecordBranchCapCollapse(originAssignmentId);
            return EvaluatedExpression.Builder.Unresolvable(originAssignmentId);
        }

        return result;
    }

    private static int GetOriginIdFromState(IExpressionEvalResult state)
    {
        return state is IBackPropOrigin origin ? origin.OriginAssignmentId : 0;
    }
}
