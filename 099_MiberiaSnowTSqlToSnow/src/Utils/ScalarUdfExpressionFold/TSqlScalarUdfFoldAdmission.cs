/*
 * Decides whether a scalar T-SQL function's steps (writes, guarded writes and returns) may be
 * replayed as one expression inside its caller, and answers related questions about its declared
 * result. Analyze walks the steps in order and keeps per-variable expanded sizes and local types
 * as it goes. For each step it checks the node budget, how products and quotients are computed,
 * and whether each value stores faithfully into its target type, collecting truncations,
 * stored-type marks and length obligations along the way. Whole-body checks on raising stores,
 * unresolved calls and BIT reads follow. Only once all of these pass are decorations written to
 * the context's item instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.Utils.ScalarUdfIfConversion;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;

/// <summary>
/// The admission test for a value-level scalar T-SQL function, and the single
/// reader of its natural result-type bound (<see cref="ResultLengthBound"/>).
/// </summary>
/// <remarks>
/// T-SQL coerces every <c>RETURN</c> to the declared result type, so a declared
/// <c>varchar(n)</c> result is never longer than <c>n</c>. A fold that replays the
/// body inside its caller must therefore keep every stored value within the type it
/// is stored into, and record a truncation wherever the replayed text could be longer.
/// </remarks>
public static partial class TSqlScalarUdfFoldAdmission
{
    /// <summary>
    /// The most expression nodes a folded body may expand to before the fold is refused.
    /// </summary>
    private const long MaxFoldedNodes = 4096;
    /// <summary>
    /// An IIF call has a condition, a true arm and a false arm; ReadIifArms reads the arms at
    /// argument positions 1 and 2.
    /// </summary>
    private const int IifArgumentCount = 3;
    /// <summary>
    /// Checks only the digit-dash pattern, so a value such as 9999-99-99 also matches;
    /// StoresFaithfully admits a matching string literal straight into a DATE target.
    /// </summary>
    private static readonly Regex IsoDateLiteral = new(
        @"^[0-9]{4}-[0-9]{2}-[0-9]{2}$",
        RegexOptions.Compiled);

    /// <summary>
    /// The single admission test: the function's steps may fold only when every
    /// stored value fits the declared type it is stored into, every expression stays
    /// within <see cref="MaxFoldedNodes"/>, and every store that may raise is evaluated
    /// before the result is returned.
    /// </summary>
    public static TSqlFunctionCalleeAdmission? Analyze(
        SqlCreateFunction node,
        List<TSqlScalarUdfFoldStep> steps,
        FunctionTargetTransformation fallback,
        TSqlPreProcessContext ctx)
    {
        // Null when there is no RETURNS data type; a function refused here gets no admission at
        // all.
        var declaredReturnType = DeclaredReturnType(node);
        if (declaredReturnType is null || !IsFoldableType(declaredReturnType))
            return null;
        // declaredTypes merges parameters over locals. declaredLocalTypes holds only DECLAREd
        // locals, but the loop below adds variables that are stored on every path, so later steps
        // can bound reads of them.
        var declaredTypes = DeclaredTypes(node);
        var declaredLocalTypes = DeclaredLocalTypes(node);
        // Filled by StoresFaithfully when a string value's length depends on user-defined calls;
        // each entry pairs the constant part and the callees with the target length.
        var callees = new List<TSqlFunctionLengthObligation>();
        // The expanded size of each variable's last write, so that a later read
        // counts the nodes it will be replaced with.
        var expandedSizes = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);
        // Values whose stored type must be marked because they do not already carry it.
        var usesResultType = new List<(SqlExpr Value, SqlDataType Target)>();
        // Values that may be longer than their target, each with the length to cut to; AddStore
        // reads this list, so it must be filled before AddStore runs.
        var truncations = new List<TSqlFoldTruncation>();
        // Unresolved qualified calls that StoresFaithfully admitted; matched by node identity, so
        // StoresEveryUnresolvedCall accepts exactly those nodes.
        var usesMemoizedCalls = new HashSet<SqlExpr>(ReferenceEqualityComparer.Instance);
        // User-defined calls whose results may exceed a target length, as found by
        // AddTruncatedCallees.
        var truncatedCallees = new List<ISymbolKey>();

        // Steps are handled in body order, so expandedSizes and declaredLocalTypes describe only
        // the steps already seen.
        foreach (var step in steps)
        {
            // A null part counts as zero nodes and always passes. The three sizes reported here
            // are reused below to size a guarded write.
            if (!FoldsWithinSize(step.Condition, expandedSizes, out var conditionSize)
                || !FoldsWithinSize(step.Value, expandedSizes, out var valueSize)
                || !FoldsWithinSize(step.ElseValue, expandedSizes, out var elseSize)
                || !ComputesProductsAndQuotientsAlike(step.Condition, declaredTypes, ctx)
                || !ComputesProductsAndQuotientsAlike(step.Value, declaredTypes, ctx)
                || !ComputesProductsAndQuotientsAlike(step.ElseValue, declaredTypes, ctx))
                return null;
            // A write stores into the variable's declared type; a return into the
            // function's declared result type.
            var valueType = step.Kind is TSqlScalarUdfFoldStepKind.Write or TSqlScalarUdfFoldStepKind.GuardedWrite
                ? declaredTypes.GetValueOrDefault(step.Variable)
                : declaredReturnType;
            // A write to a variable with no declaration yields a null type and refuses the fold,
            // as does any target type outside the foldable set.
            if (valueType is null || !IsFoldableType(valueType)
                || !StoresFaithfully(
                    step.Value, valueType, declaredTypes, declaredLocalTypes, callees,
                    truncations, usesMemoizedCalls, truncatedCallees, ctx)
                || !StoresFaithfully(
                    step.ElseValue, valueType, declaredTypes, declaredLocalTypes, callees,
                    truncations, usesMemoizedCalls, truncatedCallees, ctx))
                return null;
            // Runs after StoresFaithfully on purpose, because AddStore skips values already
            // recorded as plain truncations.
            AddStore(usesResultType, step.Value, valueType, declaredTypes, truncations);
            AddStore(usesResultType, step.ElseValue, valueType, declaredTypes, truncations);
            // A variable stored on every path, such as a parameter assigned without a guard, gains
            // a local type, so LengthBound and FillsCharWidth can read it in later steps. A
            // guarded write without ELSE is excluded.
            if (StoresOnEveryPath(step) && !declaredLocalTypes.ContainsKey(step.Variable))
                declaredLocalTypes[step.Variable] = valueType;

            // A plain write replaces the variable's size; return steps leave the sizes unchanged.
            if (step.Kind == TSqlScalarUdfFoldStepKind.Write)
                expandedSizes[step.Variable] = valueSize;
            else if (step.Kind == TSqlScalarUdfFoldStepKind.GuardedWrite)
            {
                // Without an ELSE the untaken path keeps the variable's previous value.
                if (step.ElseValue is null)
                    elseSize = expandedSizes.GetValueOrDefault(step.Variable, 1);
                // The guarded write expands to its condition plus both arms. For example, a 3-node
                // condition and a 5-node value with no ELSE, over a variable previously expanded
                // to 10, gives 18.
                var bounded = conditionSize + valueSize + elseSize;
                // FoldsWithinSize checked each part on its own, so their sum still needs the same
                // limit.
                if (bounded > MaxFoldedNodes)
                    return null;
                expandedSizes[step.Variable] = bounded;
            }
        }

        // These checks need the whole step list, so they run only after every step has been
        // admitted on its own.
        if (!EvaluatesEveryStore(steps, declaredTypes)
            || !StoresEveryUnresolvedCall(steps, usesMemoizedCalls, ctx)
            || !ReadsBitOnlyAsTruthValue(steps, declaredTypes))
            return null;

        // Marks are written only after every check has passed, so a refused function leaves no
        // decorations behind.
        foreach (var value in usesResultType)
            TSqlDecorations.MarkFoldStoredType(value.Value, value.Target, ctx.ItemInstance);

        foreach (var truncation in truncations)
            TSqlDecorations.MarkFoldTruncatedLength(truncation.Value, truncation.Length, ctx.ItemInstance);

        // CalleeKeys lists every user-defined call in any step, repeats included.
        return new TSqlFunctionCalleeAdmission(
            fallback, CalleeKeys(steps, ctx), callees, truncatedCallees, true, false, null, null);
    }

    /// <summary>
    /// True when every subquery in the body is the direct operand of an <c>EXISTS</c>
    /// predicate, and every such predicate is a foldable shape.
    /// </summary>
    public static bool ReadsQueriesOnlyThroughExists(List<TSqlScalarUdfFoldStep> steps)
    {
        // Each non-null condition, value and ELSE value of every step is checked; an empty step
        // list returns true.
        foreach (var expr in steps.SelectMany(step => new[] { step.Condition, step.Value, step.ElseValue }).OfType<SqlExpr>())
        {
            // Materialised once so that both the subquery scan and the EXISTS scan below reuse the
            // same nodes.
            var nodes = SelfAndDescendants(expr).ToList();
            var existsPredicates = nodes.OfType<SqlExistsPredicate>().ToList();
            // A subquery passes only when it is the very TableSubQuery of some EXISTS in the same
            // expression; after that, each EXISTS must be a string-split match or a single-table
            // query.
            if (nodes.OfType<SqlSubQuery>()
                     .Any(query => existsPredicates.All(exists => !ReferenceEquals(exists.TableSubQuery, query)))
                || !existsPredicates.All(IsFoldableExists))
                return false;
        }
        return true;
    }

    /// <summary>
    /// A string-split match is tried first; otherwise the subquery must read one table.
    /// </summary>
    private static bool IsFoldableExists(SqlExistsPredicate exists)
        => TSqlStringSplitMatch.Read(exists) != null
           || IsSingleTableQuery(exists.TableSubQuery);

    // Single table reference, no derived table.
    private static bool IsSingleTableQuery(SqlSubQuery query)
    {
        // Needs exactly one select body. A body with no FROM clause gives a null from and fails;
        // so does a FROM holding more than one element or a derived table.
        var body = query.DescendentCompounds(false).OfType<SqlSelectBody>().ToList();
        var from = body is { Count: 1 } ? body[0]?.FromClause : null;
        var elements = from?.DescendentCompounds(false).OfType<SqlFromElement>().ToList();
        return elements is { Count: 1 } && elements[0] is ISqlTableReference { } reference
            && reference is not SqlDerivedTableFactor;
    }

    /// <summary>
    /// True when every store that may raise is evaluated on every path before a
    /// return: a return must read every variable whose pending store could still raise.
    /// </summary>
    private static bool EvaluatesEveryStore(List<TSqlScalarUdfFoldStep> steps, Dictionary<string, SqlDataType> declaredTypes)
    {
        // Maps a variable to the indexes of raising stores that a fold evaluates when it inlines a
        // read of that variable. raisingStores holds the indexes of stores that may raise and are
        // not yet known to be evaluated.
        var evaluatedByRead = new Dictionary<string, HashSet<int>>(StringComparer.OrdinalIgnoreCase);
        var raisingStores = new HashSet<int>();
        for (var index = 0; index < steps.Count; index++)
        {
            var step = steps[index];
            // The stores a step evaluates through the variables its value reads.
            var ownEvaluations = EvaluatedStores(step.Value, evaluatedByRead);
            switch (step.Kind)
            {
                case TSqlScalarUdfFoldStepKind.Write:
                    // A write of NULL, or one that StoresWithoutRaising accepts, cannot raise, so
                    // only other writes are tracked.
                    if (step.Value is not null
                        && !ExpressionUtils.IsNullExpression(step.Value)
                        && !StoresWithoutRaising(step.Value, step.Variable, declaredTypes))
                    {
                        raisingStores.Add(index);
                        // Reading the variable later evaluates this store too, since the inlined
                        // value is its expression.
                        ownEvaluations.Add(index);
                    }
                    // Replaces any earlier entry: a read after this write no longer evaluates the
                    // previous write unless this value read the variable itself.
                    evaluatedByRead[step.Variable] = ownEvaluations;
                    break;
                case TSqlScalarUdfFoldStepKind.GuardedWrite:
                    // A store counts as evaluated only if both paths evaluate it, hence the
                    // intersection. For example, a value reading @a (stores {0}) and an ELSE
                    // reading @b (stores {1}) leave {}.
                    if (step.ElseValue == null)
                    {
                        // No ELSE: the path that skips the write keeps what was evaluated before it.
                        ownEvaluations.IntersectWith(
                            evaluatedByRead.GetValueOrDefault(step.Variable) ?? new HashSet<int>());
                    }
                    else
                    {
                        ownEvaluations.IntersectWith(EvaluatedStores(step.ElseValue, evaluatedByRead));
                    }
                    // The condition runs on both paths, so its evaluations are added after the
                    // intersection.
                    ownEvaluations.UnionWith(EvaluatedStores(step.Condition, evaluatedByRead));
                    // Every guarded write counts as raising unless it is a string-split match over
                    // a variable whose value stores without raising.
                    if (!IsRaiseFreeSplitMatch(step, declaredTypes))
                        raisingStores.Add(index);
                    // The step's own index is added even when it cannot raise; only indexes in
                    // raisingStores are ever checked.
                    ownEvaluations.Add(index);
                    evaluatedByRead[step.Variable] = ownEvaluations;
                    break;
                // Return steps and any other kind: stores read by the condition are discharged for
                // all later steps, and the rest must be evaluated by the returned value.
                default:
                    raisingStores.ExceptWith(EvaluatedStores(step.Condition, evaluatedByRead));
                    // For example, a raising write of @x at step 0 followed by a return of @x
                    // gives {0} and passes, while a return of 'a' at step 1 fails.
                    if (!raisingStores.IsSubsetOf(ownEvaluations))
                        return false;
                    break;
            }
        }
        return true;
    }

    /// <summary>
    /// True when every read of a <c>BIT</c> variable is used only as a truth value:
    /// an operand of an equality against 0, 1 or another <c>BIT</c> read, an arm of an
    /// <c>IIF</c> so used, the operand of a cast to a string type, or the whole expression.
    /// </summary>
    private static bool ReadsBitOnlyAsTruthValue(List<TSqlScalarUdfFoldStep> steps, Dictionary<string, SqlDataType> declaredTypes)
    {
        // Starts with the whole expression, unwrapped, as an allowed position, so a bare BIT read
        // returned or stored as a value passes.
        foreach (var expr in steps.SelectMany(step => new[] { step.Condition, step.Value, step.ElseValue }).OfType<SqlExpr>())
        {
            var allowed = new HashSet<IAst>(ReferenceEqualityComparer.Instance) { Extensions.UnwrapParentheses(expr) };
            foreach (var node in SelfAndDescendants(expr))
            {
                switch (node)
                {
                    case SqlBinaryOperation binary:
                        {
                            var left = Extensions.UnwrapParentheses(binary.Left);
                            var right = Extensions.UnwrapParentheses(binary.Right);
                            // Covers equality and inequality where both operands are 0, 1 or BIT
                            // reads, e.g. @flag = 1 or @a <> @b; @flag + 1 admits nothing.
                            if (binary is SqlEql or SqlNotEq or SqlDifferent
                                && IsTruthOperand(left, declaredTypes)
                                && IsTruthOperand(right, declaredTypes))
                            {
                                allowed.Add(left);
                                allowed.Add(right);
                            }
                            break;
                        }
                    case SqlFunctionExpr function:
                        {
                            // An IIF's arms are admitted only if the IIF itself is already in an
                            // allowed position.
                            if (!allowed.Contains(function))
                                break;
                            var (whenTrue, whenFalse) = ReadIifArms(function);
                            if (whenTrue is not null && whenFalse is not null
                                && IsBitArm(whenTrue, declaredTypes) && IsBitArm(whenFalse, declaredTypes))
                            {
                                allowed.Add(whenTrue);
                                allowed.Add(whenFalse);
                            }
                            break;
                        }
                    // Any operand cast to CHAR, NCHAR, VARCHAR or NVARCHAR is allowed, whatever
                    // its type.
                    case SqlCastSpecification { CastOperand: { } castOperand } cast when castOperand.Operand.HasValue1:
                        {
                            var target = cast.Target.DescendentCompounds(false).OfType<SqlDataType>().FirstOrDefault();
                            if (target is not null && IsStringValueType(target.Value))
                                allowed.Add(Extensions.UnwrapParentheses(cast.CastOperand.Operand.Value1));
                            break;
                        }
                }
            }
            // Reads are matched by reference against the allowed set; a single BIT read left
            // outside it refuses the whole body.
            if (SelfAndDescendants(expr).OfType<TSqlAtNameExpr>()
                .Any(read => IsBitRead(read, declaredTypes) && !allowed.Contains(read)))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Returns both arms as null unless this is an IIF with exactly three arguments whose arms are
    /// regular arguments. Arms come back unwrapped from parentheses.
    /// </summary>
    private static (SqlExpr? WhenTrue, SqlExpr? WhenFalse) ReadIifArms(SqlFunctionExpr call)
    {
        if (!TSqlFunctionIdentity.HasDirectAsciiName(call, "IIF") || call.ArgumentList.Arguments.Count != IifArgumentCount)
            return (null, null);
        var whenTrue = FunctionArgumentUtils.ToRegularArgument(call.ArgumentList.Arguments[1])?.Expr;
        var whenFalse = FunctionArgumentUtils.ToRegularArgument(call.ArgumentList.Arguments[2])?.Expr;
        if (whenTrue is null || whenFalse is null)
            return (null, null);
        return (Extensions.UnwrapParentheses(whenTrue), Extensions.UnwrapParentheses(whenFalse));
    }

    /// <summary>
    /// An arm counts only when it is a bare read of a BIT variable.
    /// </summary>
    private static bool IsBitArm(SqlExpr arm, Dictionary<string, SqlDataType> declaredTypes)
        => arm is TSqlAtNameExpr read && IsBitRead(read, declaredTypes);

    /// <summary>
    /// Integer literals pass only when they parse to 0 or 1; an integer literal of 2 or a string
    /// literal fails.
    /// </summary>
    private static bool IsTruthOperand(SqlExpr operand, Dictionary<string, SqlDataType> declaredTypes)
        => operand switch
        {
            SqlLiteralExpr { Literal.Kind: LiteralKind.Integer } literal =>
                long.TryParse(literal.GetUnquotedLiteral(), out var number) && (number == 0 || number == 1),
            TSqlAtNameExpr read => IsBitRead(read, declaredTypes),
            _ => false,
        };

    /// <summary>
    /// Looks up parameters and locals alike, by unquoted name and without regard to case.
    /// </summary>
    private static bool IsBitRead(TSqlAtNameExpr read, Dictionary<string, SqlDataType> declaredTypes)
        => declaredTypes.TryGetValue(read.GetName(NameFormat.Unquoted), out var type) && IsBitType(type.Value);

    /// <summary>
    /// A guarded write without ELSE whose condition is a string-split match over a
    /// variable, and whose value stores without raising.
    /// </summary>
    private static bool IsRaiseFreeSplitMatch(TSqlScalarUdfFoldStep step, Dictionary<string, SqlDataType> declaredTypes)
        => step is { Kind: TSqlScalarUdfFoldStepKind.GuardedWrite, ElseValue: null }
           && TSqlStringSplitMatch.Read(step.Condition) is { List: TSqlAtNameExpr }
           && StoresWithoutRaising(step.Value, step.Variable, declaredTypes);

    /// <summary>
    /// True when storing the value into the variable cannot raise: a NULL, a read of a
    /// variable of the same declared type, or an integer literal stored into a <c>BIT</c>.
    /// </summary>
    private static bool StoresWithoutRaising(SqlExpr? value, string variable, Dictionary<string, SqlDataType> declaredTypes)
    {
        // A missing or NULL value always stores; any value stored into an undeclared variable is
        // refused.
        if (value is null || ExpressionUtils.IsNullExpression(value))
            return true;
        if (!declaredTypes.TryGetValue(variable, out var type))
            return false;
        // Only two shapes pass: a read carrying the same type and precision, or any integer
        // literal into BIT. Any other value, such as a function call, counts as possibly raising.
        return value switch
        {
            TSqlAtNameExpr read => CarriesType(read, type, declaredTypes),
            SqlLiteralExpr { Literal.Kind: LiteralKind.Integer } => IsBitType(type.Value),
            _ => false,
        };
    }

    /// <summary>
    /// Unions the stores of every variable read anywhere in the expression; a variable never
    /// written adds nothing, and a null expression gives an empty set.
    /// </summary>
    private static HashSet<int> EvaluatedStores(SqlExpr? expr, Dictionary<string, HashSet<int>> evaluatedByRead)
    {
        var stores = new HashSet<int>();
        if (expr is null)
            return stores;
        foreach (var read in SelfAndDescendants(expr).OfType<TSqlAtNameExpr>())
        {
            if (evaluatedByRead.TryGetValue(read.GetName(NameFormat.Unquoted), out var evaluated))
                stores.UnionWith(evaluated);
        }
        return stores;
    }

    /// <summary>
    /// Collects values whose stored type must be marked because the replayed text would not carry
    /// the target type on its own.
    /// </summary>
    private static void AddStore(
        List<(SqlExpr Value, SqlDataType Target)> stores,
        SqlExpr? value,
        SqlDataType type,
        Dictionary<string, SqlDataType> declaredTypes,
        List<TSqlFoldTruncation> truncations)
    {
        // Skipped for NULLs, for CHAR targets (FillsCharWidth already requires the exact width),
        // for values that already carry the type, and for values recorded as truncations whose
        // CastsWhenBoundFits is false. Truncations with that flag set are still marked.
        if (value is null
            || ExpressionUtils.IsNullExpression(value)
            || type.Value == SqlType.Char
            || CarriesType(value, type, declaredTypes)
            || truncations.Any(truncation => ReferenceEquals(truncation.Value, value) && !truncation.CastsWhenBoundFits))
            return;
        stores.Add((value, type));
    }

    private static bool IsIsoDateLiteral(SqlExpr value)
        => value is SqlLiteralExpr { Literal.Kind: LiteralKind.CharString or LiteralKind.NationalCharString } literal
           && IsoDateLiteral.IsMatch(literal.GetUnquotedLiteral());

    /// <summary>
    /// A read carries the type when its variable was declared with it, and a cast when its target
    /// matches; any other expression never does.
    /// </summary>
    private static bool CarriesType(SqlExpr value, SqlDataType type, Dictionary<string, SqlDataType> declaredTypes)
    {
        switch (value)
        {
            case TSqlAtNameExpr read:
                return declaredTypes.TryGetValue(read.GetName(NameFormat.Unquoted), out var declared)
                       && SameType(declared, type);
            case SqlCastSpecification cast:
                var target = cast.Target.DescendentCompounds(false).OfType<SqlDataType>().FirstOrDefault();
                return target is not null && SameType(target, type);
            default:
                return false;
        }
    }

    /// <summary>
    /// Compares the base type, precision and scale, so varchar(10) and varchar(20) differ; two
    /// types with no size compare equal.
    /// </summary>
    private static bool SameType(SqlDataType left, SqlDataType right)
    {
        var leftSize = left.GetSize();
        var rightSize = right.GetSize();
        return left.Value == right.Value
               && leftSize?.Precision == rightSize?.Precision
               && leftSize?.Scale == rightSize?.Scale;
    }

    /// <summary>
    /// The longest text the function can return: its declared string length when the
    /// call folds into an expression, otherwise the length bound of a single
    /// <c>RETURN</c> that calls no other function; <c>null</c> when unknown.
    /// </summary>
    public static long? ResultLengthBound(SqlCreateFunction node, bool foldsIntoExpression)
    {
        // Only VARCHAR and NVARCHAR with a positive declared length have a bound; CHAR, NCHAR and
        // other types give null.
        var returnType = DeclaredReturnType(node);
        if (returnType is null || !IsStringType(returnType.Value) || DeclaredLength(returnType) is not { } declaredLength)
            return null;
        // Folded into an expression, the declared length is the bound, since T-SQL coerces each
        // RETURN to it.
        if (foldsIntoExpression)
            return declaredLength;
        // Otherwise the body must be a single RETURN. With no context, LengthBound cannot produce
        // callee terms, so a bound is constant, e.g. RETURN LEFT(@s, 5) + 'ab' gives 7. Only
        // DECLAREd locals are passed, so a parameter read is unbounded.
        if (node.Body.HasValue
            && node.Body.Value is TSqlRoutineBody body
            && TSqlScalarUdfFoldShape.ReadSteps(body, false, null) is { Count: 1 } steps
            && steps[0] is { Kind: TSqlScalarUdfFoldStepKind.Return, Value: { } value }
            && LengthBound(value, DeclaredLocalTypes(node), null) is { Callees.Count: 0 } bound)
            return bound.Constant;
        return null;
    }

    /// <summary>
    /// For example, a bound of 7 fits varchar(10) but not varchar(5); a type without a positive
    /// declared length always fails.
    /// </summary>
    public static bool ReturnsWithinDeclaredLength(SqlCreateFunction node, long resultLengthBound)
        => DeclaredReturnType(node) is { } returnType
           && DeclaredLength(returnType) is { } declaredLength
           && resultLengthBound <= declaredLength;

    /// <summary>
    /// True when the function is a single <c>RETURN</c> of a literal that fits the
    /// declared string length, or of a searched <c>CASE</c> whose conditions test
    /// parameters without raising and whose results are such literals.
    /// </summary>
    public static bool ReturnsWithoutRaising(SqlCreateFunction node)
    {
        // Unlike ResultLengthBound, CHAR and NCHAR results qualify here; the body must still be a
        // single RETURN with a value.
        var returnType = DeclaredReturnType(node);
        if (returnType is null
            || !IsStringValueType(returnType.Value)
            || DeclaredLength(returnType) is not { } declaredLength
            || !node.Body.HasValue
            || node.Body.Value is not TSqlRoutineBody body
            || TSqlScalarUdfFoldShape.ReadSteps(body, false, null) is not { Count: 1 } steps
            || steps[0] is not { Kind: TSqlScalarUdfFoldStepKind.Return, Value: { } value })
            return false;
        // Only a searched CASE, one with no operand, is examined branch by branch; any other
        // value, a simple CASE included, must itself be a fitting literal.
        if (Extensions.UnwrapParentheses(value) is not SqlCaseExpr { Expr.HasValue: false } caseExpr)
            return IsLiteralWithin(value, declaredLength);
        // DeclaredTypes holds locals as well as parameters, so conditions may test either kind of
        // variable.
        var parameterTypes = DeclaredTypes(node);
        // Each WHEN must test without raising and yield a fitting literal, and an ELSE must yield
        // one; any other option kind fails.
        return caseExpr.CaseOption.All(option => option switch
        {
            SqlCaseWhen whenOption => TestsWithoutRaising(whenOption.Condition, parameterTypes)
                                      && IsLiteralWithin(whenOption.Expr, declaredLength),
            SqlCaseElse elseOption => IsLiteralWithin(elseOption.Expr, declaredLength),
            _ => false,
        });
    }

    /// <summary>
    /// A NULL literal always fits. A string literal fits by its unquoted length, e.g. 'abcd' fits a
    /// length of 4 but not 3.
    /// </summary>
    private static bool IsLiteralWithin(SqlExpr value, long declaredLength)
    {
        switch (Extensions.UnwrapParentheses(value))
        {
            case SqlLiteralExpr { Literal.Kind: LiteralKind.Null }:
                return true;
            case SqlLiteralExpr { Literal.Kind: LiteralKind.CharString or LiteralKind.NationalCharString } literal:
                return literal.GetUnquotedLiteral().Length <= declaredLength;
            case SqlNLiteralExpr nationalLiteral:
                return nationalLiteral.GetUnquotedLiteral().Length <= declaredLength;
            default:
                return false;
        }
    }

    /// <summary>
    /// Recurses through AND/OR and NOT, and accepts IS NULL on a declared variable and comparisons
    /// between a variable and a matching literal. Anything else, a function call among them, fails.
    /// </summary>
    private static bool TestsWithoutRaising(SqlExpr condition, Dictionary<string, SqlDataType> parameterTypes)
    {
        switch (Extensions.UnwrapParentheses(condition))
        {
            case SqlBooleanOperation boolean:
                return TestsWithoutRaising(boolean.Left, parameterTypes)
                       && TestsWithoutRaising(boolean.Right, parameterTypes);
            case SqlNot negation:
                return TestsWithoutRaising(negation.Expr, parameterTypes);
            case ISqlNullCheck nullCheck:
                return Extensions.UnwrapParentheses(nullCheck.GetNullCheckOperand()) is TSqlAtNameExpr read
                       && parameterTypes.ContainsKey(read.GetName(NameFormat.Unquoted));
            case SqlComparisonOperation comparison:
                // Either side may hold the variable, so both operand orders are tried.
                return ComparesWithoutRaising(comparison.Left, comparison.Right, parameterTypes)
                       || ComparesWithoutRaising(comparison.Right, comparison.Left, parameterTypes);
            default:
                return false;
        }
    }

    private static bool ComparesWithoutRaising(SqlExpr parameter, SqlExpr literal, Dictionary<string, SqlDataType> parameterTypes)
    {
        if (Extensions.UnwrapParentheses(parameter) is not TSqlAtNameExpr read
            || !parameterTypes.TryGetValue(read.GetName(NameFormat.Unquoted), out var type))
            return false;
        return Extensions.UnwrapParentheses(literal) switch
        {
            SqlLiteralExpr numeric when TSqlIfConversionReader.IsNumericLiteral(numeric) => IsNumberType(type.Value),
            SqlLiteralExpr { Literal.Kind: LiteralKind.CharString or LiteralKind.NationalCharString } => IsStringValueType(type.Value),
            SqlLiteralExpr => false,
            SqlNLiteralExpr => IsStringValueType(type.Value),
            _ => false,
        };
    }

    /// <summary>
    /// Wider than the exact classes: FLOAT and REAL also count as numbers here.
    /// </summary>
    private static bool IsNumberType(SqlType type)
        => IsIntegerType(type)
           || IsMoneyType(type)
           || type is SqlType.Dec or SqlType.Decimal or SqlType.Float or SqlType.Numeric or SqlType.Real;

    /// <summary>
    /// Null when there is no RETURNS clause or when it returns something other than a plain data
    /// type.
    /// </summary>
    private static SqlDataType? DeclaredReturnType(SqlCreateFunction node)
        => node.ReturnsClause.HasValue
           && node.ReturnsClause.Value.ReturnsType is SqlReturnsDataType { DataType: { } dataType }
            ? dataType
            : null;

    // Parameters outrank locals of the same name.
    private static Dictionary<string, SqlDataType> DeclaredTypes(SqlCreateFunction node)
    {
        // Locals are read first so that each parameter overwrites a local of the same name;
        // parameters whose type is not a plain data type are skipped.
        var types = DeclaredLocalTypes(node);
        if (node.ParameterList.HasValue)
        {
            foreach (var parameter in node.ParameterList.Value.ParametersDeclarionList)
            {
                if (parameter.GetParameterType() is SqlDataType type)
                    types[parameter.GetParameterName()] = type;
            }
        }
        return types;
    }

    private static Dictionary<string, SqlDataType> DeclaredLocalTypes(SqlCreateFunction node)
    {
        var types = new Dictionary<string, SqlDataType>(StringComparer.OrdinalIgnoreCase);
        // Every local declaration found under the function is read; one DECLARE may name several
        // variables that share its type, and a later declaration of the same name overwrites an
        // earlier one.
        foreach (var declare in node.DescendentCompounds(false).OfType<SqlLocalVariableDeclare>())
        {
            if (!declare.DataType.HasValue
                || declare.DataType.Value is not SqlDataTypeAttribute { DataType: { } type })
                continue;
            foreach (var name in declare.VariablesNames.Names)
                types[name.GetName(NameFormat.Unquoted)] = type;
        }
        return types;
    }

    /// <summary>
    /// The parameters whose declared type is a scaled numeric type.
    /// </summary>
    public static Dictionary<string, SqlDataType> CoercedParameterTypes(SqlCreateFunction node)
    {
        // Keeps only parameters of the decimal class (DEC, DECIMAL, NUMERIC and the other names
        // ExactNumericClassOf maps there); integer and money parameters are left out.
        var types = new Dictionary<string, SqlDataType>(StringComparer.OrdinalIgnoreCase);
        if (!node.ParameterList.HasValue)
            return types;
        foreach (var parameter in node.ParameterList.Value.ParametersDeclarionList)
        {
            if (parameter.GetParameterType() is SqlDataType type && IsScaledNumericType(type))
                types[parameter.GetParameterName()] = type;
        }
        return types;
    }

    /// <summary>
    /// Integer, money, decimal, bit, character and DATE types: the stores the fold reproduces.
    /// </summary>
    private static bool IsFoldableType(SqlDataType type)
        => ExactNumericClassOf(type.Value) is not null || IsBitType(type.Value) || IsStringValueType(type.Value)
           || type.Value == SqlType.Date;

    /// <summary>
    /// True only for the decimal class; integer and money types are excluded.
    /// </summary>
    private static bool IsScaledNumericType(SqlDataType type)
        => ExactNumericClassOf(type.Value) == NumericClass.Decimal;

    /// <summary>
    /// Any exact class counts, so integer and money values may also store into a decimal target.
    /// </summary>
    private static bool IsExactNumericValue(SqlExpr value, Dictionary<string, SqlDataType> declaredTypes,
        TSqlPreProcessContext ctx)
        => ExactNumericClassOf(value, declaredTypes, ctx) is not null;

    private static bool IsMoneyType(SqlType type)
        => type is SqlType.Money or SqlType.SmallMoney;

    private static bool IsIntegerType(SqlType type)
        => type is SqlType.Bigint or SqlType.Int or SqlType.Integer or SqlType.Smallint or SqlType.Tinyint;

    private static bool IsBitType(SqlType type)
        => type == SqlType.Bit;

    /// <summary>
    /// Only the variable-length types; CHAR and NCHAR are left out, unlike IsStringValueType.
    /// </summary>
    private static bool IsStringType(SqlType type)
        => type is SqlType.NVarchar or SqlType.Varchar;

    private static bool IsStringValueType(SqlType type)
        => type is SqlType.Char or SqlType.NChar or SqlType.NVarchar or SqlType.Varchar;

    /// <summary>
    /// For example, varchar(20) gives 20; a size without a positive precision gives null, and
    /// callers then treat the length as unknown.
    /// </summary>
    private static long? DeclaredLength(SqlDataType type)
    {
        var size = type.GetSize();
        return size is { HasPrecision: true, Precision: > 0 } ? size.Precision : null;
    }

    /// <summary>
    /// True when the value stores into the target type as T-SQL would store it. A
    /// string value that may be longer than the target is admitted with a recorded
    /// truncation.
    /// </summary>
    private static bool StoresFaithfully(
        SqlExpr? value,
        SqlDataType targetType,
        Dictionary<string, SqlDataType> declaredTypes,
        Dictionary<string, SqlDataType> localTypes,
        List<TSqlFunctionLengthObligation> obligations,
        List<TSqlFoldTruncation> truncations,
        HashSet<SqlExpr> admittedUnresolvedCalls,
        List<ISymbolKey> truncatedCallees,
        TSqlPreProcessContext ctx)
    {
        // A missing or NULL value stores into any type.
        if (value is null || ExpressionUtils.IsNullExpression(value))
            return true;
        // A decimal target accepts any expression whose every operand has an exact numeric class;
        // division and remainder have none.
        if (IsScaledNumericType(targetType))
            return IsExactNumericValue(value, declaredTypes, ctx);
        if (targetType.Value == SqlType.Date && IsIsoDateLiteral(value))
            return true;
        // A qualified call with no declaration is admitted, truncated to the target's length.
        if (targetType.Value == SqlType.NVarchar
            && DeclaredLength(targetType) is { } unresolvedLength
            && value is SqlFunctionExpr call
            && IsUnresolvedQualifiedCall(call, ctx))
        {
            admittedUnresolvedCalls.Add(call);
            truncations.Add(new TSqlFoldTruncation(value, unresolvedLength, false));
            return true;
        }
        // N'...' literals store only into NVARCHAR with a known length; e.g. N'abcdef' into
        // nvarchar(4) is admitted with a truncation at 4.
        if (value is SqlNLiteralExpr nationalLiteral)
        {
            if (targetType.Value != SqlType.NVarchar || DeclaredLength(targetType) is not { } literalLength)
                return false;
            if (nationalLiteral.GetUnquotedLiteral().Length > literalLength)
                truncations.Add(new TSqlFoldTruncation(value, literalLength, false));
            return true;
        }
        if (IsBitType(targetType.Value) && value is SqlLiteralExpr { Literal.Kind: LiteralKind.Integer })
            return true;
        // An IIF stores into BIT when both arms are integer literals or both are BIT reads.
        if (IsBitType(targetType.Value)
            && value is SqlFunctionExpr iif
            && ReadIifArms(iif) is ({ } whenTrue, { } whenFalse)
            && ((whenTrue is SqlLiteralExpr { Literal.Kind: LiteralKind.Integer }
                 && whenFalse is SqlLiteralExpr { Literal.Kind: LiteralKind.Integer })
                || (IsBitArm(whenTrue, declaredTypes) && IsBitArm(whenFalse, declaredTypes))))
            return true;

        // Every remaining case needs the solved type of the value; if it cannot be solved, the
        // fold is refused.
        var solved = ctx.TypeSolver.GetType(
            value, key => ctx.SymbolResolver.GetSymbol(key, null, default), null, true);
        if (solved is null)
            return false;
        // Integer targets accept integer values only, not decimal or money.
        if (IsIntegerType(targetType.Value))
            return IsIntegerType(solved.Value);
        if (IsBitType(targetType.Value))
            return IsBitType(solved.Value) || IsIntegerType(solved.Value);
        if (targetType.Value == SqlType.Datetime)
            return solved.Value == targetType.Value;
        if (targetType.Value == SqlType.Date)
            return solved.Value is SqlType.Date or SqlType.Datetime;
        // CHAR targets record no truncation; the value must fill the width exactly.
        if (targetType.Value == SqlType.Char)
            return DeclaredLength(targetType) is { } width && FillsCharWidth(value, width, localTypes, ctx);
        // String targets need a string value and a declared length; an NCHAR or NVARCHAR value
        // into VARCHAR is refused.
        if (!IsStringValueType(solved.Value)
            || (targetType.Value == SqlType.Varchar && solved.Value is SqlType.NChar or SqlType.NVarchar)
            || DeclaredLength(targetType) is not { } length)
            return false;

        // For example, 'ab' + @x with @x declared varchar(5) gives 7, which fits varchar(10)
        // without any truncation.
        var bound = LengthBound(value, localTypes, ctx);
        if (bound is { Callees.Count: 0 } && bound.Constant <= length)
            return true;
        // A CHAR or NCHAR value that may not fit is refused instead of truncated.
        if (solved.Value is not (SqlType.NVarchar or SqlType.Varchar))
            return false;
        // For 'x' + dbo.f() the bound is 1 plus f's result, so the caller must later check f's
        // length against the target.
        if (bound is { Callees.Count: > 0 })
            obligations.Add(new TSqlFunctionLengthObligation(bound.Constant, bound.Callees, length));
        AddTruncatedCallees(value, length, truncatedCallees, ctx);
        // The flag is set when callees are involved, and AddStore then still marks the value's
        // stored type.
        truncations.Add(new TSqlFoldTruncation(value, length, bound is { Callees.Count: > 0 }));
        return true;
    }

    /// <summary>
    /// Records each user-defined call in the value whose result may be longer than
    /// the limit: every such call except the whole value when it declares a string
    /// length of at least the limit.
    /// </summary>
    private static void AddTruncatedCallees(SqlExpr value, long limit, List<ISymbolKey> truncatedCallees, TSqlPreProcessContext ctx)
    {
        // Strips single-child parentheses so that the whole value can be matched against a call
        // node.
        var root = value;
        while (root is SqlParenthesizedExpr { Expr.Count: 1 } parenthesized)
            root = parenthesized.Expr[0];
        foreach (var call in SelfAndDescendants(value).OfType<SqlFunctionExpr>())
        {
            if (!ctx.TypeSolver.IsUserDefinedFunction(
                    call, key => ctx.SymbolResolver.GetSymbol(key, null, default), out _))
                continue;
            var solved = ctx.TypeSolver.GetType(
                call, key => ctx.SymbolResolver.GetSymbol(key, null, default), null, true);
            // Calls whose solved type is known and not a string are skipped; unsolved calls are
            // kept.
            if (solved is not null && !IsStringValueType(solved.Value))
                continue;
            // Only the whole value may be excused. For example, a root call declared varchar(50)
            // into a limit of 20 is skipped, while one declared varchar(10) is recorded.
            var boundedRoot = ReferenceEquals(call, root)
                              && solved is { Value: SqlType.NVarchar or SqlType.Varchar, Size: { HasPrecision: true } };
            if (!boundedRoot || solved!.Size.Precision < limit)
                truncatedCallees.Add(SqlSymbolKeyFactory.Instance.CreateKey(call, null, null));
        }
    }

    /// <summary>
    /// The call's name must be qualified, the solver must not know it as a user-defined function,
    /// and no symbol may resolve by its name.
    /// </summary>
    internal static bool IsUnresolvedQualifiedCall(SqlFunctionExpr call, TSqlPreProcessContext ctx)
        => call.Name is SqlQualifiedNameExprBase
           && !ctx.TypeSolver.IsUserDefinedFunction(
               call, key => ctx.SymbolResolver.GetSymbol(key, null, default), out _)
           && ctx.SymbolResolver.GetSymbol<ISymbol>(call.GetName(), false) is null;

    // Every call in the body is either admitted as unresolved, user-defined, or known by name.
    private static bool StoresEveryUnresolvedCall(
        List<TSqlScalarUdfFoldStep> steps, HashSet<SqlExpr> admittedUnresolvedCalls, TSqlPreProcessContext ctx)
        => steps.SelectMany(step => new[] { step.Condition, step.Value, step.ElseValue })
            .OfType<SqlExpr>()
            .SelectMany(SelfAndDescendants)
            .OfType<SqlFunctionExpr>()
            .All(call => admittedUnresolvedCalls.Contains(call)
                         || ctx.TypeSolver.IsUserDefinedFunction(
                             call, key => ctx.SymbolResolver.GetSymbol(key, null, default), out _)
                         || ctx.SymbolResolver.GetSymbol<ISymbol>(call.GetName(), false) is not null);

    /// <summary>
    /// True when the value provably fills a <c>CHAR</c> of the given width: a string
    /// literal of that length, a <c>CHAR</c> local of that width, or a styled date
    /// <c>CONVERT</c> whose text is at least that long.
    /// </summary>
    private static bool FillsCharWidth(
        SqlExpr value, long width, Dictionary<string, SqlDataType> localTypes, TSqlPreProcessContext ctx)
    {
        switch (value)
        {
            case SqlParenthesizedExpr { Expr.Count: 1 } parenthesized:
                return FillsCharWidth(parenthesized.Expr[0], width, localTypes, ctx);
            case SqlLiteralExpr { Literal.Kind: LiteralKind.CharString or LiteralKind.NationalCharString } literal:
                // Needs an exact match: 'ab' fills CHAR(2), but 'a' does not fill it.
                return literal.GetUnquotedLiteral().Length == width;
            case TSqlAtNameExpr column:
                return localTypes.TryGetValue(column.GetName(NameFormat.Unquoted), out var type)
                       && type.Value == SqlType.Char
                       && DeclaredLength(type) == width;
            case SqlFunctionExpr function:
                return DateStyleTextLength(function, width, ctx) >= width;
            default:
                return false;
        }
    }

    /// <summary>
    /// The text length of <c>CONVERT(CHAR(width), date, style)</c> for a known style
    /// whose format holds only day, month and year fields; <c>null</c> otherwise.
    /// </summary>
    private static long? DateStyleTextLength(SqlFunctionExpr function, long width, TSqlPreProcessContext ctx)
    {
        // Needs CONVERT(CHAR(width), date, style) with an integer literal style listed in
        // TSqlGetDateFormat.Formats, a format whose letters are only d, m and y, and a DATE or
        // DATETIME second argument.
        if (!TSqlFunctionIdentity.HasDirectAsciiName(function, "CONVERT")
            || function.ArgumentList?.Arguments is not { Count: 3 } arguments
            || arguments[0] is not TSqlDataTypeArgument { DataType: { Value: SqlType.Char } target }
            || DeclaredLength(target) != width
            || Unwrap(arguments[2]) is not SqlLiteralExpr { Literal.Kind: LiteralKind.Integer } style
            || !TSqlGetDateFormat.Formats.TryGetValue(style.GetUnquotedLiteral(), out var format)
            || format.Any(c => char.IsLetter(c) && c is not ('d' or 'm' or 'y'))
            || ctx.TypeSolver.GetType(
                    Unwrap(arguments[1]), key => ctx.SymbolResolver.GetSymbol(key, null, default), null, true)
                ?.Value is not (SqlType.Date or SqlType.Datetime))
            return null;
        // The length of the format string is taken as the length of the converted text.
        return format.Length;
    }

    /// <summary>
    /// The exact numeric class of the expression, or <c>null</c> when any operand has
    /// no exact numeric class.
    /// </summary>
    private static NumericClass? ExactNumericClassOf(SqlExpr value, Dictionary<string, SqlDataType> declaredTypes, TSqlPreProcessContext ctx)
    {
        // For example, @i + 1.5 with @i int is Wider(Integer, Decimal), which is Decimal.
        switch (value)
        {
            case SqlLiteralExpr { Literal.Kind: LiteralKind.Integer or LiteralKind.Null }:
                return NumericClass.Integer;
            case SqlLiteralExpr { Literal.Kind: LiteralKind.Real } literal:
                // A real literal in exponent notation has no exact class.
                return IsDecimalLiteral(literal) ? NumericClass.Decimal : null;
            case SqlParenthesizedExpr { Expr.Count: 1 } parenthesized:
                return ExactNumericClassOf(parenthesized.Expr[0], declaredTypes, ctx);
            case SqlUnaryExpr sign when sign is SqlNegate or SqlPositive:
                return ExactNumericClassOf(sign.Expr, declaredTypes, ctx);
            case SqlBinaryOperation binary when binary is SqlPlus or SqlMinus or SqlMult:
                {
                    if (ExactNumericClassOf(binary.Left, declaredTypes, ctx) is not { } left
                        || ExactNumericClassOf(binary.Right, declaredTypes, ctx) is not { } right
                        || (binary is SqlMult && left == NumericClass.Money && right == NumericClass.Money))
                        return null;
                    return Wider(left, right);
                }
            // Division and remainder never have an exact class.
            case SqlDiv or SqlMod:
                return null;
            case SqlCaseExpr caseExpr:
                return CaseResultClass(caseExpr, declaredTypes, ctx);
            // An undeclared variable gives null.
            case TSqlAtNameExpr read:
                return declaredTypes.TryGetValue(read.GetName(NameFormat.Unquoted), out var type)
                    ? ExactNumericClassOf(type.Value)
                    : null;
            case SqlFunctionExpr function:
                return ExactNumericCallClass(function, declaredTypes, ctx);
        }
        // The NULL expression counts as Integer; other shapes fall back on the solved type.
        return ExpressionUtils.IsNullExpression(value)
            ? NumericClass.Integer
            : SolvedExactNumericClass(value, ctx);
    }

    private static NumericClass? SolvedExactNumericClass(SqlExpr value, TSqlPreProcessContext ctx)
    {
        var solved = ctx.TypeSolver.GetType(
            value, key => ctx.SymbolResolver.GetSymbol(key, null, default), null, true);
        return solved is null ? null : ExactNumericClassOf(solved.Value);
    }

    /// <summary>
    /// The exact numeric class a single type denotes, or <c>null</c> for any other type.
    /// </summary>
    private static NumericClass? ExactNumericClassOf(SqlType type)
    {
        // INT, BIGINT and the other integer names map to Integer, and MONEY and SMALLMONEY to
        // Money; all other types, BIT and FLOAT included, give null.
        if (IsIntegerType(type))
            return NumericClass.Integer;
        if (IsMoneyType(type))
            return NumericClass.Money;
        return type is SqlType.Dec or SqlType.Decimal or SqlType.ExactNumeric or SqlType.Number or SqlType.Numeric
            ? NumericClass.Decimal
            : null;
    }

    /// <summary>
    /// Relies on the enum's declaration order, so Decimal outranks Money, which outranks Integer.
    /// </summary>
    private static NumericClass Wider(NumericClass left, NumericClass right)
        => left > right ? left : right;

    private static NumericClass? CaseResultClass(SqlCaseExpr caseExpr, Dictionary<string, SqlDataType> declaredTypes, TSqlPreProcessContext ctx)
    {
        // Starts at Integer, the narrowest class, and widens over the branch results only; the
        // conditions are not checked. A NULL branch counts as Integer.
        var widest = NumericClass.Integer;
        foreach (var option in caseExpr.CaseOption)
        {
            var result = CaseResult(option);
            // A single branch without an exact class makes the whole CASE inexact.
            if (result is null || ExactNumericClassOf(result, declaredTypes, ctx) is not { } clazz)
                return null;
            widest = Wider(widest, clazz);
        }
        return widest;
    }

    /// <summary>
    /// A WHEN gives its result, an ELSE its expression, and anything else null.
    /// </summary>
    private static SqlExpr? CaseResult(SqlCaseOption? option)
        => option switch
        {
            SqlCaseWhen whenOption => whenOption.Expr,
            SqlCaseElse elseOption => elseOption.Expr,
            _ => null,
        };

    /// <summary>
    /// True unless the literal is written in exponent notation.
    /// </summary>
    private static bool IsDecimalLiteral(SqlLiteralExpr literal)
        => !literal.GetUnquotedLiteral().Contains('E', StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// The exact numeric class of a call: a user-defined function's solved type,
    /// <c>ROUND</c> with an integer precision as its first argument's class, and any
    /// other call's solved type.
    /// </summary>
    private static NumericClass? ExactNumericCallClass(SqlFunctionExpr function, Dictionary<string, SqlDataType> declaredTypes, TSqlPreProcessContext ctx)
    {
        // A user-defined call takes the class of its solved return type; an unsolved one gives
        // null.
        if (ctx.TypeSolver.IsUserDefinedFunction(
                function, key => ctx.SymbolResolver.GetSymbol(key, null, default), out _))
        {
            var solved = ctx.TypeSolver.GetType(
                function, key => ctx.SymbolResolver.GetSymbol(key, null, default), null, true);
            return solved is null ? null : ExactNumericClassOf(solved.Value);
        }
        if (!TSqlFunctionIdentity.HasDirectAsciiName(function, "ROUND"))
            return SolvedExactNumericClass(function, ctx);
        // ROUND(x, 2) takes x's class; a third argument or a precision that is not an integer
        // literal gives null.
        var arguments = function.GetArguments().ToList();
        if (arguments.Count != 2
            || Unwrap(arguments[1]) is not SqlLiteralExpr { Literal.Kind: LiteralKind.Integer })
            return null;
        return ExactNumericClassOf(Unwrap(arguments[0]), declaredTypes, ctx);
    }

    /// <summary>
    /// A guarded write without ELSE leaves the old value on one path, so it does not count.
    /// </summary>
    private static bool StoresOnEveryPath(TSqlScalarUdfFoldStep step)
        => step.Kind == TSqlScalarUdfFoldStepKind.Write
           || step is { Kind: TSqlScalarUdfFoldStepKind.GuardedWrite, ElseValue: not null };

    /// <summary>
    /// True when every product, quotient and remainder in the expression computes the
    /// same way in both engines: a product needs a known non-money factor, a quotient
    /// or remainder an approximate operand or two integer operands.
    /// </summary>
    private static bool ComputesProductsAndQuotientsAlike(SqlExpr? expr, Dictionary<string, SqlDataType> declaredTypes, TSqlPreProcessContext ctx)
    {
        // A missing expression computes nothing, so it passes.
        if (expr is null)
            return true;
        // Every multiplication, division and remainder in the tree is checked, nested ones
        // included.
        foreach (var binary in SelfAndDescendants(expr).OfType<SqlBinaryOperation>())
        {
            if (binary is not (SqlMult or SqlDiv or SqlMod))
                continue;
            var left = OperandClass(binary.Left, declaredTypes, ctx);
            var right = OperandClass(binary.Right, declaredTypes, ctx);
            // A product needs one operand of known class other than money. A quotient or remainder
            // needs an approximate operand or two integers: @i / 2 with int @i passes, and @d / 2
            // with decimal @d fails.
            var parity = binary is SqlMult
                ? (left.HasValue && left != NumericClass.Money) || (right.HasValue && right != NumericClass.Money)
                : left == NumericClass.Approximate
                  || right == NumericClass.Approximate
                  || (left == NumericClass.Integer && right == NumericClass.Integer);
            if (!parity)
                return false;
        }
        return true;
    }

    private static NumericClass? OperandClass(SqlExpr operand, Dictionary<string, SqlDataType> declaredTypes, TSqlPreProcessContext ctx)
    {
        // Exact classes come first; a real literal reaching the next check is one in exponent
        // notation.
        if (ExactNumericClassOf(operand, declaredTypes, ctx) is { } exact)
            return exact;
        if (operand is SqlLiteralExpr { Literal.Kind: LiteralKind.Real })
            return NumericClass.Approximate;
        // A read takes its declared type; any other shape takes its solved type. This can still
        // class a nested integer quotient as Integer even though it has no exact class.
        var type = operand is TSqlAtNameExpr read
            ? declaredTypes.GetValueOrDefault(read.GetName(NameFormat.Unquoted))?.Value
            : ctx.TypeSolver.GetType(
                operand, key => ctx.SymbolResolver.GetSymbol(key, null, default), null, true)?.Value;
        if (type is SqlType.Float or SqlType.Real)
            return NumericClass.Approximate;
        if (type is { } known && IsIntegerType(known))
            return NumericClass.Integer;
        return null;
    }

    /// <summary>
    /// The longest text the expression can produce, as a constant plus the
    /// user-defined calls whose results add to it; <c>null</c> when unbounded.
    /// </summary>
    private static LengthBoundTerms? LengthBound(SqlExpr expr, Dictionary<string, SqlDataType> localTypes, TSqlPreProcessContext? ctx)
    {
        // Returns null for any shape not listed, so an unknown part makes the whole value
        // unbounded.
        switch (expr)
        {
            case SqlParenthesizedExpr { Expr.Count: 1 } parenthesized:
                return LengthBound(parenthesized.Expr[0], localTypes, ctx);
            // Every + is taken as concatenation: the constants add and the callees join. For
            // example, 'ab' + CAST(@n AS varchar(5)) gives 7.
            case SqlPlus plus:
                if (LengthBound(plus.Left, localTypes, ctx) is not { } left
                    || LengthBound(plus.Right, localTypes, ctx) is not { } right)
                    return null;
                return new LengthBoundTerms(left.Constant + right.Constant, [.. left.Callees, .. right.Callees]);
            case SqlLiteralExpr { Literal.Kind: LiteralKind.CharString or LiteralKind.NationalCharString } literal:
                return new LengthBoundTerms(literal.GetUnquotedLiteral().Length, []);
            case SqlNLiteralExpr nationalLiteral:
                return new LengthBoundTerms(nationalLiteral.GetUnquotedLiteral().Length, []);
            // A cast bounds the text by its string target's declared length, whatever the operand.
            case SqlCastSpecification cast:
                var target = cast.Target.DescendentCompounds(false).OfType<SqlDataType>().FirstOrDefault();
                if (target is null || !IsStringValueType(target.Value) || DeclaredLength(target) is not { } castLength)
                    return null;
                return new LengthBoundTerms(castLength, []);
            // Only locals with a declared string length give a bound.
            case TSqlAtNameExpr read:
                if (!localTypes.TryGetValue(read.GetName(NameFormat.Unquoted), out var type)
                    || !IsStringValueType(type.Value)
                    || DeclaredLength(type) is not { } declaredLength)
                    return null;
                return new LengthBoundTerms(declaredLength, []);
            case SqlFunctionExpr function:
                return FunctionLengthBound(function, ctx);
            case SqlCaseExpr caseExpr:
                return CaseLengthBound(caseExpr, localTypes, ctx);
            default:
                return null;
        }
    }

    // The longest result of any branch; NULL results add nothing.
    private static LengthBoundTerms? CaseLengthBound(SqlCaseExpr caseExpr, Dictionary<string, SqlDataType> localTypes, TSqlPreProcessContext? ctx)
    {
        // NULL branches are skipped, so a CASE whose branches are all NULL bounds to 0.
        long longest = 0;
        foreach (var option in caseExpr.CaseOption)
        {
            var result = CaseResult(option);
            if (result is SqlLiteralExpr { Literal.Kind: LiteralKind.Null })
                continue;
            // A branch whose bound depends on a user-defined call makes the CASE unbounded.
            if (result is null || LengthBound(result, localTypes, ctx) is not { Callees.Count: 0 } bound)
                return null;
            // For example, branches 'abc' and 'de' give 3.
            longest = Math.Max(longest, bound.Constant);
        }
        return new LengthBoundTerms(longest, []);
    }

    private static LengthBoundTerms? FunctionLengthBound(SqlFunctionExpr function, TSqlPreProcessContext? ctx)
    {
        var leftOrRight = TSqlFunctionIdentity.HasDirectAsciiName(function, "LEFT") || TSqlFunctionIdentity.HasDirectAsciiName(function, "RIGHT");
        var arguments = function.GetArguments().ToList();
        // LEFT or RIGHT with a non-negative integer literal count is bounded by that count, e.g.
        // LEFT(@s, 8) gives 8 whatever @s holds.
        if (leftOrRight
            && arguments.Count == 2
            && Unwrap(arguments[1]) is SqlLiteralExpr { Literal.Kind: LiteralKind.Integer } count
            && long.TryParse(count.GetUnquotedLiteral(), out var length)
            && length >= 0)
            return new LengthBoundTerms(length, []);
        // A user-defined call adds no constant and contributes its key as a callee; without a
        // context, no such term is made.
        if (ctx is not null
            && ctx.TypeSolver.IsUserDefinedFunction(
                function, key => ctx.SymbolResolver.GetSymbol(key, null, default), out _))
            return new LengthBoundTerms(0, [SqlSymbolKeyFactory.Instance.CreateKey(function, null, null)]);
        return null;
    }

    /// <summary>
    /// A regular argument yields its expression; anything else passes through unchanged.
    /// </summary>
    private static SqlExpr Unwrap(SqlExpr argument)
        => argument is SqlArgument regular ? regular.Expr : argument;

    /// <summary>
    /// The same call node may appear more than once in the list if steps share it.
    /// </summary>
    private static IReadOnlyCollection<ISymbolKey> CalleeKeys(List<TSqlScalarUdfFoldStep> steps, TSqlPreProcessContext ctx)
    {
        var keys = new List<ISymbolKey>();
        foreach (var expr in steps.SelectMany(step => new[] { step.Condition, step.Value, step.ElseValue }).OfType<SqlExpr>())
        {
            foreach (var call in SelfAndDescendants(expr).OfType<SqlFunctionExpr>())
            {
                if (ctx.TypeSolver.IsUserDefinedFunction(
                        call, key => ctx.SymbolResolver.GetSymbol(key, null, default), out _))
                    keys.Add(SqlSymbolKeyFactory.Instance.CreateKey(call, null, null));
            }
        }
        return keys;
    }

    // Counts the expression's nodes, each variable read standing for its expanded write.
    private static bool FoldsWithinSize(SqlExpr? expr, Dictionary<string, long> expandedSizes, out long size)
    {
        // The size starts at zero, so a missing expression reports zero nodes.
        size = 0;
        if (expr is null)
            return true;
        foreach (var node in SelfAndDescendants(expr))
        {
            size++;
            // A read of a variable written earlier counts its expanded size in place of the read's
            // single node. For example, @x expanded to 10 in @x + 1 adds 10 for the read.
            if (node is TSqlAtNameExpr read
                && expandedSizes.TryGetValue(read.GetName(NameFormat.Unquoted), out var expanded))
                size += expanded - 1;
            // Stops as soon as the limit is passed; the reported size is then partial, but the
            // caller refuses the fold.
            if (size > MaxFoldedNodes)
                return false;
        }
        return true;
    }

    private static IEnumerable<IAst> SelfAndDescendants(SqlExpr expr)
    {
        // The root comes first, then its descendants.
        yield return expr;
        foreach (var descendant in expr.Descendants(false))
            yield return descendant;
    }

    /// <summary>
    /// Constant is the fixed part of the length bound; Callees are the user-defined calls whose
    /// result lengths add to it.
    /// </summary>
    private sealed record LengthBoundTerms(long Constant, List<ISymbolKey> Callees);

    /// <summary>
    /// Wider takes the later member, so the declaration order sets how classes widen. Approximate
    /// is produced only by OperandClass.
    /// </summary>
    private enum NumericClass
    {
        Integer,
        Money,
        Decimal,
        Approximate,
    }
}
