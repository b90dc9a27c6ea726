/*
 * Collects facts about T-SQL local variables while a visitor walks a script, then marks variable
 * references used directly in WAITFOR DELAY as proven: the declaration, a string value, or a
 * non-negative integer value. The visitor reports each step in turn. RegisterTopLevelStatement
 * classifies top-level statements for hoisting. BeginAssignment pushes a frame that RecordPlus and
 * RecordCast fill, and RecordAssignment pops that frame and evaluates the assigned values.
 * RecordReference collects references, and ApplyDecorations turns the accumulated per-variable
 * state into decorations. All of this shares one case-insensitive variable table, the frame stack
 * and a reused evaluation context.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Analysis;
using Miberia.Transact.SymbolTable.Extensions;
using Miberia.Transact.Sql.Ast;
using Operator = Miberia.Transact.Sql.Ast.Operator;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// Every field accumulates across calls and nothing in the class clears them, so one instance
    /// covers one script.
    /// </summary>
    public sealed class TSqlWaitForDelayAnalysis
    {
        /// <summary>
        /// Used only to test whether + operands and cast operands have a string type.
        /// </summary>
        private readonly AnsiTypeSolver typeSolver;
        /// <summary>
        /// While this stays false, IsHoistSafeTopLevelStatement accepts every statement.
        /// </summary>
        private bool hasRegisteredTopLevelSequence;
        /// <summary>
        /// Once set, ApplyDecorations emits no proofs for any variable.
        /// </summary>
        private bool hasUnstructuredControlFlow;
        /// <summary>
        /// Becomes true at the first statement that is not part of the leading declaration run and
        /// never goes back, closing the hoistable prefix.
        /// </summary>
        private bool hasPrecedingExecutableTopLevelStatement;

        private readonly Dictionary<string, VariableState> variables =
            new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Shared by every assignment; its cast cursor is set per TryGetSupportedValues call and
        /// reset in its finally block.
        /// </summary>
        private readonly WaitForDelayEvaluationContext evaluationContext = new();
        /// <summary>
        /// A stack so nested assignments keep separate observations; only the top frame receives
        /// RecordPlus and RecordCast results.
        /// </summary>
        private readonly Stack<AssignmentFrame> assignmentFrames = new();

        /// <summary>
        /// Reference equality identifies statements by object, so two textually identical DECLAREs
        /// at different positions are tracked separately.
        /// </summary>
        private readonly HashSet<ISqlStatement> hoistSafeStatements =
            new(ReferenceEqualityComparer.Instance);

        public TSqlWaitForDelayAnalysis(AnsiTypeSolver typeSolver)
        {
            this.typeSolver = typeSolver;
        }

        public void RegisterTopLevelStatement(ISqlStatement statement)
        {
            hasRegisteredTopLevelSequence = true;

            // A DECLARE wrapped in TSqlStat counts the same as a bare one.
            bool isPureDeclaration =
                statement is SqlDeclareStatement
                || (statement is TSqlStat wrapped
                    && wrapped.Stat is SqlDeclareStatement);

            // Only the first contiguous declaration run reaches the beginning of
            // the execution scope. A DECLARE after SET/SELECT has to preserve its
            // execution-time position rather than being hoisted above the executable code.
            if (isPureDeclaration && !hasPrecedingExecutableTopLevelStatement)
            {
                hoistSafeStatements.Add(statement);
            }
            else
            {
                // Also reached by a late DECLARE, where the flag is already true.
                hasPrecedingExecutableTopLevelStatement = true;
            }
        }

        /// <summary>
        /// Before any registration every statement passes; afterwards only the recorded leading
        /// declarations pass.
        /// </summary>
        public bool IsHoistSafeTopLevelStatement(ISqlStatement statement)
            => !hasRegisteredTopLevelSequence || hoistSafeStatements.Contains(statement);

        /// <summary>
        /// The frame collects observations until RecordAssignment is called with this same object;
        /// the hoist flag later decides whether the declaration is safe.
        /// </summary>
        public void BeginAssignment(
            ISqlVariableAssignment assignment,
            bool canHoistDeclarationInitializer)
        {
            assignmentFrames.Push(new AssignmentFrame(assignment, canHoistDeclarationInitializer));
        }

        public void RecordUnstructuredControlFlow()
        {
            hasUnstructuredControlFlow = true;
        }

        /// <summary>
        /// The result is ANDed, so a single + with a non-string operand disqualifies string
        /// evaluation for the whole assignment. Outside any frame the call is ignored.
        /// </summary>
        public void RecordPlus(SqlPlus operation)
        {
            if (assignmentFrames.Count > 0)
            {
                assignmentFrames.Peek().AllPlusOperationsSupported
                    &= HasStringOperands(operation);
            }
        }

        /// <summary>
        /// Constraints are appended in call order and the evaluation context consumes them by
        /// position, so casts must be recorded in the order Eval later visits them.
        /// </summary>
        public void RecordCast(SqlCastSpecification cast)
        {
            if (assignmentFrames.Count > 0)
            {
                assignmentFrames.Peek().CastConstraints.Add(CreateCastConstraint(cast));
            }
        }

        public void RecordAssignment(ISqlVariableAssignment assignment)
        {
            // Null when no frame is open or the top frame belongs to another assignment; that
            // disables both value proofs below.
            AssignmentFrame? frame = EndAssignment(assignment);
            var variableNames = assignment.GetAssignedVariableNames().ToList();
            var values = assignment.GetAssignedValues().ToList();

            foreach (ISqlName name in variableNames)
            {
                // Declarations record their width and hoist safety before any value check, so a
                // DECLARE without an initializer still marks the variable as local.
                VariableState state = GetVariable(name.GetName(NameFormat.Default));
                if (assignment is TSqlLocalVariableDeclare declaration)
                {
                    state.RecordDeclaration(
                        GetExplicitStringWidth(declaration),
                        frame?.CanHoistDeclarationInitializer == true);
                }
            }

            // A non-declaration that yields no values cannot be proven, so every target loses both
            // the string and the integer proof.
            if (values.Count == 0 && assignment is not TSqlLocalVariableDeclare)
            {
                foreach (ISqlName name in variableNames)
                {
                    GetVariable(name.GetName(NameFormat.Default)).RejectAssignment();
                }
                return;
            }
            // A DECLARE without an initializer records no assignment, leaving HasAssignment false.
            if (values.Count == 0)
            {
                return;
            }

            // Targets must pair one-to-one with values and use a plain form; anything else poisons
            // every target.
            if (values.Count != variableNames.Count || !IsSimpleAssignment(assignment))
            {
                foreach (ISqlName name in variableNames)
                {
                    GetVariable(name.GetName(NameFormat.Default)).RejectAssignment();
                }
                return;
            }

            List<IReadOnlyList<string>> valueFamilies = new();
            // When this is false, valueFamilies is not indexed and canStore stays false, but the
            // integer check below still runs.
            bool resolvedExpressions = frame != null
                                       && frame.AllPlusOperationsSupported
                                       && TryGetSupportedValues(
                                           values,
                                           frame.CastConstraints,
                                           out valueFamilies);

            for (int index = 0; index < variableNames.Count; index++)
            {
                VariableState targetState = GetVariable(variableNames[index].GetName(NameFormat.Default));
                bool canStore = false;
                if (resolvedExpressions)
                {
                    // On success TryGetSupportedValues adds exactly one family per expression, so
                    // indexes line up. A NULL value gives an empty family, which passes whenever
                    // the declaration has a width.
                    canStore = targetState.CanStoreWithoutTruncation(valueFamilies[index]);
                }

                // Independent of the string proof, but it still needs a matching frame.
                bool isNonNegativeInteger =
                    frame != null && IsNonNegativeIntegerOrNull(values[index]);

                targetState.RecordAssignment(canStore, isNonNegativeInteger);
            }
        }

        /// <summary>
        /// A direct reference is collected only when the variable was already declared local. A
        /// direct reference without a prior DECLARE is neither collected nor counted as another
        /// use.
        /// </summary>
        public void RecordReference(TSqlAtNameExpr reference, bool isDirectWaitForDelayReference)
        {
            VariableState state = GetVariable(reference.GetName(NameFormat.Default));
            if (isDirectWaitForDelayReference && state.IsDeclaredLocal)
            {
                state.WaitForDelayReferences.Add(reference);
            }
            else if (!isDirectWaitForDelayReference)
            {
                state.HasOtherReference = true;
            }
        }

        /// <summary>
        /// Proofs come in levels. A reference proof needs a hoist-safe declaration. Value proofs
        /// additionally need at least one assignment and no use outside WAITFOR DELAY. A DECLARE
        /// with an initializer counts as an assignment.
        /// </summary>
        public void ApplyDecorations(IDecorable instance)
        {
            foreach (VariableState state in variables.Values)
            {
                // Branch order is not modeled. Be conservative when a script contains
                // GOTO/labels and omit direct-reference and assignment-derived proofs.
                if (hasUnstructuredControlFlow || !state.HasSafeDeclaration)
                {
                    continue;
                }

                foreach (TSqlAtNameExpr reference in state.WaitForDelayReferences)
                {
                    TSqlDecorations.MarkWaitForDelayVariableReferenceAsProven(reference, instance);
                }

                if (!state.HasAssignment || state.HasOtherReference)
                {
                    continue;
                }
                if (state.AllStringAssignmentsSupported)
                {
                    foreach (TSqlAtNameExpr reference in state.WaitForDelayReferences)
                    {
                        TSqlDecorations.MarkWaitForDelayStringValueAsProven(reference, instance);
                    }
                }
                if (state.AllIntegerAssignmentsSupported)
                {
                    foreach (TSqlAtNameExpr reference in state.WaitForDelayReferences)
                    {
                        TSqlDecorations.MarkWaitForDelayNonNegativeIntegerValueAsProven(
                            reference,
                            instance);
                    }
                }
            }
        }

        private static bool IsSimpleAssignment(ISqlVariableAssignment assignment)
        {
            // Only declarations and plain SET assignments are accepted. Compound
            // assignments and other assignment forms stay conservative.
            return assignment is TSqlLocalVariableDeclare
                || (assignment is TSqlSetLocalVariableStatement setLocal
                    && setLocal.Operator is { HasValue: true } op
                    && op.Value.Kind == Operator.Assignment);
        }

        /// <summary>
        /// Accepts digit groups separated by up to three colons, with one fraction allowed only
        /// after exactly two colons. Trace "00:00:05.250": digits, colon 1, digits, colon 2,
        /// digits, '.' with two colons, digits, ending on a digit gives true. "5" and "1:2:3:4"
        /// pass. "1:" fails because it ends on a separator, "1.5" fails because no colons precede
        /// the dot, and "1:2.3:4" fails because of the colon after the fraction.
        /// </summary>
        private static bool IsSupportedClockFamilyValue(string value)
        {
            string candidate = value.Trim();
            if (candidate.Length == 0)
            {
                return false;
            }

            int colons = 0;
            bool hasFraction = false;
            bool expectsDigits = false;
            foreach (char character in candidate)
            {
                if (character is >= '0' and <= '9')
                {
                    expectsDigits = true;
                }
                else if (character == ':' && expectsDigits && !hasFraction && colons < 3)
                {
                    colons++;
                    expectsDigits = false;
                }
                else if (character == '.' && expectsDigits && !hasFraction && colons == 2)
                {
                    hasFraction = true;
                    expectsDigits = false;
                }
                else
                {
                    return false;
                }
            }

            return expectsDigits;
        }

        /// <summary>
        /// NULL is acceptable. Otherwise the literal text must parse as a long with
        /// NumberStyles.Integer, which allows a sign and surrounding whitespace, and be at least
        /// zero. Values outside the long range fail to parse.
        /// </summary>
        private static bool IsNonNegativeIntegerOrNull(SqlExpr expression)
        {
            if (expression.IsNullExpression())
            {
                return true;
            }

            return expression is SqlLiteralExpr literal
                && long.TryParse(
                    literal.Literal.Text,
                    NumberStyles.Integer,
                    CultureInfo.InvariantCulture,
                    out long integer)
                && integer >= 0;
        }

        /// <summary>
        /// Produces one family of possible strings per expression. Success also requires every
        /// recorded cast constraint to have been consumed, so a recorded cast that Eval never
        /// visits fails the proof. Any exception during evaluation yields false.
        /// </summary>
        private bool TryGetSupportedValues(
            IReadOnlyList<SqlExpr> expressions,
            IReadOnlyList<StringCastConstraint> castConstraints,
            out List<IReadOnlyList<string>> resolvedValues)
        {
            resolvedValues = new List<IReadOnlyList<string>>();
            evaluationContext.BeginCastEvaluation(castConstraints);
            try
            {
                foreach (SqlExpr expression in expressions)
                {
                    if (expression.IsNullExpression())
                    {
                        // NULL contributes an empty family rather than a value.
                        resolvedValues.Add(Array.Empty<string>());
                        continue;
                    }

                    if (expression is not ISqlEvaluableExpression evaluable)
                    {
                        return false;
                    }

                    IExpressionEvalResult result = evaluable.Eval(evaluationContext);
                    if (!WaitForDelayEvaluationContext.IsFullyResolved(result))
                    {
                        return false;
                    }

                    var values = result.GetAllResolvedValues().ToList();
                    // Every possible value must have the clock shape, and an empty value set is
                    // rejected.
                    if (values.Count == 0
                        || !values.All(IsSupportedClockFamilyValue))
                    {
                        return false;
                    }
                    resolvedValues.Add(values);
                }

                return evaluationContext.AllCastConstraintsConsumed;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // Always resets, so leftover constraints cannot leak into the next assignment.
                evaluationContext.ResetCastEvaluation();
            }
        }

        /// <summary>
        /// Both sides need a known string type; an unknown type counts as not string.
        /// </summary>
        private bool HasStringOperands(SqlPlus operation)
        {
            SqlSymbolType? leftType = typeSolver.GetType(operation.Left);
            SqlSymbolType? rightType = typeSolver.GetType(operation.Right);
            if (leftType?.Value.IsString() != true)
            {
                return false;
            }
            return rightType?.Value.IsString() == true;
        }

        /// <summary>
        /// A cast whose target is not a type yields null type and width, which the context's Cast
        /// always rejects.
        /// </summary>
        private StringCastConstraint CreateCastConstraint(SqlCastSpecification cast)
        {
            if (cast.Target is not SqlCastTargetType target)
            {
                return new StringCastConstraint(null, null, false, false);
            }

            SqlDataType dataType = target.TypeTarget;
            return new StringCastConstraint(
                dataType.Value,
                GetExplicitStringWidth(dataType),
                IsFixedLengthStringType(dataType.Value),
                OperandTextIsCastResult(cast));
        }

        /// <summary>
        /// True when the operand is string-typed, or when it is a literal whose text is a canonical
        /// non-negative int. NumberStyles.None forbids signs and whitespace, and the round-trip
        /// comparison rejects leading zeros, so "5" passes while "05" and "-5" fail.
        /// </summary>
        private bool OperandTextIsCastResult(SqlCastSpecification cast)
        {
            if (!cast.CastOperand.Operand.HasValue1)
            {
                return false;
            }

            SqlExpr operand = cast.CastOperand.Operand.Value1;
            SqlSymbolType? operandType = typeSolver.GetType(operand);
            if (operandType?.Value.IsString() == true)
            {
                return true;
            }

            return operand is SqlLiteralExpr literal
                && int.TryParse(
                    literal.Literal.Text,
                    NumberStyles.None,
                    CultureInfo.InvariantCulture,
                    out int number)
                && number.ToString(CultureInfo.InvariantCulture).Equals(
                    literal.Literal.Text,
                    StringComparison.Ordinal);
        }

        /// <summary>
        /// Null when the declaration carries no data type attribute.
        /// </summary>
        private static long? GetExplicitStringWidth(TSqlLocalVariableDeclare declaration)
        {
            return declaration.DataType is { HasValue: true, Value: SqlDataTypeAttribute dataType }
                ? GetExplicitStringWidth(dataType.DataType)
                : null;
        }

        /// <summary>
        /// VARCHAR(8) yields 8. Non-string types and sizes without a positive precision yield null,
        /// which later blocks every string proof for that variable.
        /// </summary>
        private static long? GetExplicitStringWidth(SqlDataType dataType)
        {
            if (!IsSupportedStringType(dataType.Value))
            {
                return null;
            }

            ITypeSize? size = dataType.GetSize();
            if (size is not { HasPrecision: true, Precision: > 0 })
            {
                return null;
            }
            return size.Precision;
        }

        private static bool IsSupportedStringType(SqlType type)
            => type is SqlType.Varchar or SqlType.NVarchar or SqlType.Char or SqlType.NChar;

        private static bool IsFixedLengthStringType(SqlType type)
            => type is SqlType.Char or SqlType.NChar;

        /// <summary>
        /// Pops the innermost frame and hands it back only when it belongs to this assignment.
        /// </summary>
        private AssignmentFrame? EndAssignment(ISqlVariableAssignment assignment)
        {
            if (assignmentFrames.Count == 0)
            {
                return null;
            }

            AssignmentFrame frame = assignmentFrames.Pop();
            if (!ReferenceEquals(frame.Assignment, assignment))
            {
                // Unknown visitor reentrancy should not let one operation's metadata
                // leak into an unrelated assignment.
                assignmentFrames.Clear();
                return null;
            }
            return frame;
        }

        /// <summary>
        /// Creates state lazily, so a reference seen before any declaration still gets an entry,
        /// one that is not declared local.
        /// </summary>
        private VariableState GetVariable(string name)
        {
            if (!variables.TryGetValue(name, out VariableState? state))
            {
                state = new VariableState();
                variables.Add(name, state);
            }
            return state;
        }

        /// <summary>
        /// Per-variable facts gathered over the whole script and read only by ApplyDecorations.
        /// </summary>
        private sealed class VariableState
        {
            private bool canHoistDeclarationInitializer;
            private bool hasSupportedDeclaration;
            private long declaredStringWidth;

            internal bool IsDeclaredLocal { get; private set; }
            internal bool HasSafeDeclaration =>
                IsDeclaredLocal && canHoistDeclarationInitializer;
            internal bool HasAssignment { get; private set; }
            internal bool HasOtherReference { get; set; }
            internal IList<TSqlAtNameExpr> WaitForDelayReferences { get; } =
                new List<TSqlAtNameExpr>();

            /// <summary>
            /// The first declaration sets the facts; a repeated one clears the hoist flag and the
            /// width.
            /// </summary>
            internal void RecordDeclaration(
                long? stringWidth,
                bool canHoistInitializer)
            {
                if (IsDeclaredLocal)
                {
                    // A repeated declaration record keeps the conservative result
                    // without removing proofs already recorded for references.
                    canHoistDeclarationInitializer = false;
                    hasSupportedDeclaration = false;
                    return;
                }

                IsDeclaredLocal = true;
                canHoistDeclarationInitializer = canHoistInitializer;
                hasSupportedDeclaration = stringWidth.HasValue;
                if (stringWidth.HasValue)
                {
                    declaredStringWidth = stringWidth.Value;
                }
            }

            /// <summary>
            /// With width 8, "00:00:05" fits and "00:00:05.5" does not. Without a supported
            /// declaration nothing fits, and an empty family passes vacuously.
            /// </summary>
            internal bool CanStoreWithoutTruncation(IReadOnlyList<string> values)
            {
                return hasSupportedDeclaration
                    && values.All(value => value.Length <= declaredStringWidth);
            }

            /// <summary>
            /// The flags start true and are ANDed, so one unsupported assignment disables that
            /// proof permanently.
            /// </summary>
            internal void RecordAssignment(
                bool isSupportedStringValue,
                bool isSupportedIntegerValue)
            {
                HasAssignment = true;
                AllStringAssignmentsSupported &= isSupportedStringValue;
                AllIntegerAssignmentsSupported &= isSupportedIntegerValue;
            }

            internal void RejectAssignment() => RecordAssignment(false, false);

            /// <summary>
            /// Meaningful only once HasAssignment is true.
            /// </summary>
            internal bool AllStringAssignmentsSupported { get; private set; } = true;
            internal bool AllIntegerAssignmentsSupported { get; private set; } = true;
        }

        /// <summary>
        /// Observations for one assignment in progress, matched back to it by reference in
        /// EndAssignment.
        /// </summary>
        private sealed class AssignmentFrame
        {
            internal AssignmentFrame(
                ISqlVariableAssignment assignment,
                bool canHoistDeclarationInitializer)
            {
                Assignment = assignment;
                CanHoistDeclarationInitializer = canHoistDeclarationInitializer;
            }

            internal ISqlVariableAssignment Assignment { get; }
            internal bool CanHoistDeclarationInitializer { get; }
            internal bool AllPlusOperationsSupported { get; set; } = true;
            internal List<StringCastConstraint> CastConstraints { get; } = new();
        }

        /// <summary>
        /// Cast facts captured when the cast is recorded and matched by position during evaluation.
        /// </summary>
        private readonly struct StringCastConstraint
        {
            internal StringCastConstraint(
                SqlType? targetType,
                long? width,
                bool isFixedLength,
                bool operandTextIsCastResult)
            {
                TargetType = targetType;
                Width = width;
                IsFixedLength = isFixedLength;
                OperandTextIsCastResult = operandTextIsCastResult;
            }

            internal SqlType? TargetType { get; }
            internal long? Width { get; }
            internal bool IsFixedLength { get; }
            internal bool OperandTextIsCastResult { get; }
        }

        /// <summary>
        /// Any variable name makes an expression unresolvable. Literals are unquoted, concatenation
        /// and CASE enumerate every possible result up to a cap, and casts are checked against the
        /// recorded constraints.
        /// </summary>
        private sealed class WaitForDelayEvaluationContext : IExpressionEvaluationContext
        {
            /// <summary>
            /// Upper bound on enumerated alternatives for a concatenation or CASE.
            /// </summary>
            private const int MaxValues = 256;
            private IReadOnlyList<StringCastConstraint> castConstraints
                = Array.Empty<StringCastConstraint>();
            private int castConstraintIndex;

            internal bool AllCastConstraintsConsumed =>
                castConstraintIndex == castConstraints.Count;

            internal void BeginCastEvaluation(
                IReadOnlyList<StringCastConstraint> constraints)
            {
                castConstraints = constraints;
                castConstraintIndex = 0;
            }

            internal void ResetCastEvaluation()
            {
                castConstraints = Array.Empty<StringCastConstraint>();
                castConstraintIndex = 0;
            }

            public IExpressionEvalResult ResolveName(ISqlName name) => Unresolvable();

            public IExpressionEvalResult FromLiteral(string value)
                => EvaluatedExpression.Builder.Certain(UnquoteLiteral(value));

            /// <summary>
            /// Builds the cross product: 2 × 3 alternatives give 6 strings, while 16 × 17 = 272
            /// exceeds the cap and gives unresolvable. The long multiplication cannot overflow.
            /// </summary>
            public IExpressionEvalResult Concat(
                IExpressionEvalResult left,
                IExpressionEvalResult right)
            {
                if (!IsFullyResolved(left) || !IsFullyResolved(right))
                {
                    return Unresolvable();
                }

                var leftValues = left.GetAllResolvedValues().ToList();
                var rightValues = right.GetAllResolvedValues().ToList();
                if ((long)leftValues.Count * rightValues.Count > MaxValues)
                {
                    return Unresolvable();
                }

                var combinations = new List<IExpressionEvalResult>();
                foreach (string leftValue in leftValues)
                {
                    foreach (string rightValue in rightValues)
                    {
                        combinations.Add(
                            EvaluatedExpression.Builder.Certain(leftValue + rightValue));
                    }
                }
                return EvaluatedExpression.Builder.Conditional(combinations);
            }

            /// <summary>
            /// Requires between one and 256 branches, each fully resolved.
            /// </summary>
            public IExpressionEvalResult CaseResult(
                IList<IExpressionEvalResult> branchResults)
            {
                if (branchResults.Count == 0
                    || branchResults.Count > MaxValues
                    || branchResults.Any(result => !IsFullyResolved(result)))
                {
                    return Unresolvable();
                }

                return EvaluatedExpression.Builder.Conditional(branchResults.ToList());
            }

            /// <summary>
            /// Each call consumes the next constraint even when the check then fails. A
            /// fixed-length target needs exactly the declared width, so CHAR(8) accepts only
            /// 8-character values. A variable-length target accepts values up to the width. The
            /// inner result is returned unchanged.
            /// </summary>
            public IExpressionEvalResult Cast(
                IExpressionEvalResult inner,
                SqlType targetType)
            {
                if (castConstraintIndex >= castConstraints.Count)
                {
                    return Unresolvable();
                }

                StringCastConstraint constraint = castConstraints[castConstraintIndex++];
                if (constraint.TargetType != targetType
                    || constraint.Width == null
                    || !constraint.OperandTextIsCastResult
                    || !IsFullyResolved(inner))
                {
                    return Unresolvable();
                }

                long width = constraint.Width.Value;
                foreach (string value in inner.GetAllResolvedValues())
                {
                    if (constraint.IsFixedLength
                        ? value.Length != width
                        : value.Length > width)
                    {
                        return Unresolvable();
                    }
                }
                return inner;
            }

            public IExpressionEvalResult Positive(
                SqlPositive node,
                IExpressionEvalResult operand)
                => Unresolvable();

            public bool PlusWithStringLiteralBuildsString => false;

            public IExpressionEvalResult Unresolvable()
                => EvaluatedExpression.Builder.Unresolvable();

            /// <summary>
            /// Unresolvable yields false and a plain value yields true. A conditional needs at
            /// least one branch, with every branch checked recursively.
            /// </summary>
            internal static bool IsFullyResolved(IExpressionEvalResult result)
            {
                if (result.IsUnresolvable())
                {
                    return false;
                }
                return result.BranchResults == null
                    ? true
                    : result.BranchResults.Count > 0 && result.BranchResults.All(IsFullyResolved);
            }

            /// <summary>
            /// Strips an optional N prefix and the enclosing quotes, then un-doubles embedded
            /// quotes, so N'it''s' becomes it's. Text without enclosing quotes, such as 42 or a
            /// lone quote, is returned unchanged.
            /// </summary>
            private static string UnquoteLiteral(string value)
            {
                int offset = 0;
                if (value.Length >= 2
                    && (value[0] == 'N' || value[0] == 'n')
                    && value[1] == '\'')
                {
                    offset = 1;
                }

                if (value.Length >= offset + 2
                    && value[offset] == '\''
                    && value[^1] == '\'')
                {
                    return value[(offset + 1)..^1].Replace("''", "'");
                }
                return value;
            }
        }
    }
}
