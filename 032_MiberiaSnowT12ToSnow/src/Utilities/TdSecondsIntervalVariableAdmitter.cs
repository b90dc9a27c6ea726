/*
 * Plans seconds-interval rewrites for a procedure's local variables. Plan declares parameter types
 * into a BodyProfile and then runs one walk of the routine body. The walk counts each name node,
 * collects declarations and assignments, and records cast, extract and timestamp-shift reads found
 * inside assignment values. Each local declaration of a selected interval type is then admitted
 * name by name: every counted occurrence must be matched by an accepted assignment or read. Only
 * then are its nodes, its type and its default literal added to the plan.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.Utilities;

public static class TdSecondsIntervalVariableAdmitter {
    /// <summary>
    /// The profile's dictionaries and every name comparison here share this comparer, so spellings
    /// that produce equal symbol keys count as one name.
    /// </summary>
    private static readonly Miberia.Snow.Assessment.IdentifierNameComparer NameComparer =
        new Miberia.Snow.Assessment.IdentifierNameComparer(SqlSymbolKeyFactory.Instance);

    /// <summary>
    /// Run must come after parameters are declared and before the lists and counts are read.
    /// </summary>
    private sealed class BodyProfile {
        /// <summary>
        /// Every declaration appends to the name's list, so a count above one marks a redeclared
        /// name, which IsTimestamp and TryAdmit both reject.
        /// </summary>
        public Dictionary<string, List<SqlDataType>> DeclaredTypes { get; } =
            new Dictionary<string, List<SqlDataType>>(NameComparer);
        /// <summary>
        /// Counts declaration names, assignment targets and references alike, whatever context they
        /// appear in.
        /// </summary>
        public Dictionary<string, int> Occurrences { get; } = new Dictionary<string, int>(NameComparer);
        public List<TdLocalVariableDeclare> Declarations { get; } = new List<TdLocalVariableDeclare>();
        public List<TdAssignmentStat> Assignments { get; } = new List<TdAssignmentStat>();
        public List<(ICompound NormalizeNode, SqlSingleNameExpr Reference, SecondsIntervalRewriteKind Kind)> Reads { get; } =
            new List<(ICompound NormalizeNode, SqlSingleNameExpr Reference, SecondsIntervalRewriteKind Kind)>();

        /// <summary>
        /// Held back until the walk ends, because the stack visits nodes in reverse, so a shifted
        /// reference's declaration may be recorded only after the shift itself.
        /// </summary>
        private List<(SqlCalculationOperation NormalizeNode, SqlSingleNameExpr Reference, SqlSingleNameExpr Operand, SecondsIntervalRewriteKind Kind)> Shifts { get; } =
            new List<(SqlCalculationOperation NormalizeNode, SqlSingleNameExpr Reference, SqlSingleNameExpr Operand, SecondsIntervalRewriteKind Kind)>();

        public void Declare(string name, SqlDataType type) {
            if (!DeclaredTypes.TryGetValue(name, out var types))
                DeclaredTypes[name] = types = new List<SqlDataType>();
            types.Add(type);
        }

        /// <summary>
        /// Precision stays 0 when the name is unknown or declared more than once.
        /// </summary>
        public bool IsTimestamp(SqlSingleNameExpr reference, out int precision) {
            precision = 0;
            return DeclaredTypes.TryGetValue(reference.GetName(), out var types) &&
                   types.Count == 1 && TdSecondsIntervalShape.IsTimestampType(types[0], out precision);
        }

        public void Run(ICompound body) {
            // Iterative rather than recursive, so a deeply nested body cannot overflow the stack.
            var pending = new Stack<(ICompound Node, bool InSetValue)>();
            pending.Push((body, false));
            while (pending.Count > 0) {
                var (node, inSetValue) = pending.Pop();
                Record(node, inSetValue);
                // An assignment's value is scripting context, its target is not. Elsewhere the
                // context carries on only through scripting expressions.
                if (node is TdAssignmentStat assignment) {
                    // The target is still recorded, so each assignment adds one occurrence of its
                    // target's name.
                    pending.Push((assignment.Left, false));
                    pending.Push((assignment.Right, true));
                } else {
                    // Any node outside the scripting set, such as a statement or query, passes
                    // false to its children, so shapes below it are not recorded as reads.
                    bool childContext = inSetValue && IsScriptingExpression(node);
                    foreach (var child in node.Children(false))
                        if (child != null)
                            pending.Push((child, childContext));
                }
            }

            // A shift is kept only if its reference is a singly declared timestamp, and the read
            // is then attributed to the operand rather than to that timestamp.
            foreach (var (normalizeNode, reference, operand, kind) in Shifts) {
                if (IsTimestamp(reference, out var precision))
                    Reads.Add((normalizeNode, operand, kind));
            }
        }

        /// <summary>
        /// A node through which the scripting context of an assignment's value carries on: a
        /// concatenation, a parenthesized group, a calculation, a function call, its arguments and a cast.
        /// </summary>
        private static bool IsScriptingExpression(ICompound node)
            => node is SqlConcatenation
               || node is SqlParenthesizedExpr
               || node is SqlCalculationOperation
               || node is SqlFunctionExpr
               || node is SqlArgumentList
               || node is SqlArgumentBase
               || node is SqlCastSpecification
               || node is SqlCastOperand;

        /// <summary>
        /// Counting happens in every context, but read shapes are taken only inside assignment
        /// values.
        /// </summary>
        private void Record(ICompound node, bool inSetValue) {
            if (node is SqlSingleNameExpr reference)
                Count(reference.GetName());
            else if (node is SqlSimpleName bare)
                Count(bare.GetName());
            else if (node is TdLocalVariableDeclare declaration) {
                Declarations.Add(declaration);
                foreach (var name in declaration.VariablesNames.Names)
                    Declare(name.GetName(), DeclaredType(declaration));
            } else if (node is TdAssignmentStat assignment)
                Assignments.Add(assignment);

            // The read shapes below are recorded only in assignment-value context.
            if (!inSetValue)
                return;

            switch (node) {
                case SqlCastSpecification cast when TdSecondsIntervalShape.TryReadTextCast(cast, out var castOperand):
                    Reads.Add((cast, castOperand, SecondsIntervalRewriteKind.Text));
                    break;
                case SqlFunctionExpr function when TdSecondsIntervalShape.TryReadExtract(function, out var extractOperand, out var extractKind):
                    Reads.Add((function, extractOperand, extractKind));
                    break;
                case SqlCalculationOperation calculation when TdSecondsIntervalShape.TryReadTimestampShift(calculation, out var shiftReference, out var shiftOperand, out var shiftKind):
                    Shifts.Add((calculation, shiftReference, shiftOperand, shiftKind));
                    break;
            }
        }

        /// <summary>
        /// Yields null when the type is not wrapped in an attribute; that null still counts as one
        /// declaration of the name.
        /// </summary>
        private static SqlDataType DeclaredType(TdLocalVariableDeclare declaration)
            => declaration.DataType.Value is SqlDataTypeAttribute attribute ? attribute.DataType : null;

        private void Count(string name) {
            // A missing name leaves count at 0, so the first occurrence stores 1.
            Occurrences.TryGetValue(name, out var count);
            Occurrences[name] = count + 1;
        }
    }

    public static bool IsSameName(ISqlName left, ISqlName right) =>
        NameComparer.Equals(left.GetName(), right.GetName());

    public static List<(ICompound NormalizeNode, SecondsIntervalRewriteKind Kind)> Plan(SqlCreateProcedure procedure) {
        var profile = new BodyProfile();
        // Parameters are declared first so IsTimestamp sees their types; unnamed or non-value
        // parameters are skipped.
        if (procedure.ParameterList.HasValue) {
            foreach (var parameter in procedure.ParameterList.Value.ParametersDeclarionList)
                if (parameter is SqlParameterDeclarationValue value && parameter.Name.HasValue)
                    profile.Declare(parameter.Name.Value.GetName(), value.ColumnType);
        }

        profile.Run(procedure.RoutineBody);

        var plan = new List<(ICompound NormalizeNode, SecondsIntervalRewriteKind Kind)>();
        // The lookup goes through NameComparer, so any spelling with an equal key yields an empty
        // plan.
        if (profile.DeclaredTypes.ContainsKey("INTERVAL_FIELD_OVERFLOW"))
            return plan;

        // Each declaration is admitted independently; one that fails adds nothing and does not
        // affect the others.
        foreach (var declaration in profile.Declarations)
            AdmitDeclaredNames(declaration, profile, plan);
        return plan;
    }

    private static void AdmitDeclaredNames(TdLocalVariableDeclare declaration, BodyProfile profile,
        List<(ICompound NormalizeNode, SecondsIntervalRewriteKind Kind)> plan) {
        if (declaration.DataType.Value is not SqlDataTypeAttribute attribute
            || attribute.DataType is not SqlIntervalType intervalType
            || !TdSecondsIntervalShape.IsSelectedIntervalType(intervalType))
            return;

        SqlIntervalLiteral literalNormalizeNode = null;
        // With no initializer the declaration may proceed; any initializer other than a
        // default-assigned interval literal with readable seconds rejects it.
        if (declaration.AssignExpression.HasValue) {
            if (declaration.AssignExpression.Value is not
                    { Assignment: SqlAssignDefault } assignment
                || assignment.Value is not SqlIntervalLiteral literal
                || !TdSecondsIntervalShape.TryReadLiteralSeconds(literal, out _))
                return;
            literalNormalizeNode = literal;
        }

        // Collected apart from plan so a later name failing in the same declaration leaves plan
        // untouched.
        var names = new List<(ICompound NormalizeNode, SecondsIntervalRewriteKind Kind)>();
        foreach (var name in declaration.VariablesNames.Names) {
            var group = TryAdmit(name.GetName(), profile);
            if (group == null)
                return;
            names.AddRange(group);
        }
        // Plan order is the names' assignments and reads, then the declared interval type, then
        // the default literal.
        plan.AddRange(names);
        plan.Add((intervalType, SecondsIntervalRewriteKind.Declaration));
        if (literalNormalizeNode != null)
            plan.Add((literalNormalizeNode, SecondsIntervalRewriteKind.DefaultLiteral));
    }

    private static List<(ICompound NormalizeNode, SecondsIntervalRewriteKind Kind)> TryAdmit(string name,
        BodyProfile profile) {
        if (!profile.DeclaredTypes.TryGetValue(name, out var types) || types.Count != 1)
            return null;
        var nodes = new List<(ICompound, SecondsIntervalRewriteKind)>();
        // Starts at 1 for the name's own appearance in its declaration.
        var expectedOccurrences = 1;

        foreach (var assignment in profile.Assignments) {
            if (!NameComparer.Equals(assignment.Left.GetName(), name))
                continue;
            // The first predicate recognises the variable itself and the second accepts only
            // precision-0 timestamps; any assignment that does not read rejects the whole
            // variable.
            if (!TdSecondsIntervalShape.TryReadAssignment(assignment.Right,
                    reference => NameComparer.Equals(reference.GetName(), name),
                    reference => profile.IsTimestamp(reference, out var precision) && precision == 0,
                    nodes, out var shiftOperands))
                return null;
            // One occurrence for the target plus the operands the shift reported, so shiftOperands
            // 1 adds 2.
            expectedOccurrences += 1 + shiftOperands;
            nodes.Add((assignment, SecondsIntervalRewriteKind.Assignment));
        }

        foreach (var (normalizeNode, reference, kind) in profile.Reads) {
            if (!NameComparer.Equals(reference.GetName(), name))
                continue;
            expectedOccurrences++;
            nodes.Add((normalizeNode, kind));
        }

        // Example: declared once, assigned once with shiftOperands 0 and read twice gives 1 + 1 +
        // 2 = 4. A fifth use found by the walk, such as one outside assignment values, makes the
        // counts differ and rejects the name.
        return profile.Occurrences.TryGetValue(name, out var occurrences) && occurrences == expectedOccurrences
            ? nodes
            : null;
    }
}
