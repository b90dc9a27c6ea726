/*
 * Decides whether a PL/SQL function body can be rewritten as one folded expression, and whether a
 * count query's conditions and reads stay within names it can resolve. ConditionCannotRaise and
 * the Categorize methods sort operands into the numeric or character family, using a scope of
 * parameters and table columns. The query checks require that the predicate alone picks the row
 * and that every name read is a parameter or a column of a known table. TryFoldSelectIntoBody
 * consumes the normalized statements in order: leading assignments, then a run of scalar SELECT
 * INTO sharing one source, then the tail. When no such run exists it tries FoldTail again, and
 * then walks the tail statement by statement. Every name comparison goes through LookupNameFormat
 * and the Normalize helpers, so keys and lookups match in shape.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.DataTypes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
    public partial class OraUdfTransformationService
    {
        /// <summary>
        /// Every name in this file is rendered with this one format before it is split on dots or
        /// compared, so the keys stored and the keys looked up have the same shape.
        /// </summary>
        private const NameFormat LookupNameFormat = (NameFormat)15;

        /// <summary>
        /// Walks the condition with an explicit stack and stops at the first node it does not
        /// recognise. For example, with p_n a numeric parameter, `p_n = 1 AND p_n IS NULL` pushes
        /// both sides. The comparison is Numeric on both sides and the null test is Numeric, so the
        /// result is true. `p_n = 'x'` returns false because the two categories differ.
        /// </summary>
        private static bool ConditionCannotRaise(SqlExpr condition, CountQueryScope scope)
        {
            // Only AND, OR and NOT over comparisons and null tests whose operands share the numeric or
            // character family are taken as unable to fail; anything else is not taken over as safe.
            var pending = new Stack<SqlExpr>();
            pending.Push(condition);

            while (pending.TryPop(out var expression))
            {
                switch (Unparenthesize(expression))
                {
                    case SqlBinaryOperation { Left: var left, Right: var right } binary:
                        switch (binary)
                        {
                            case SqlAnd: case SqlOr:
                                pending.Push(left);
                                pending.Push(right);
                                break;
                            // Both sides must fall in the same family, and that family must be
                            // Numeric or Character. Two Unknown operands agree but are still
                            // rejected. A comparison carrying an alias falls through to the
                            // default case.
                            case SqlComparisonOperation { Alias.HasValue: false } comparison
                                when CategorizeCountQueryOperand(comparison.Left, scope) is var category
                                    && category is OraLiftedValueCategory.Numeric or OraLiftedValueCategory.Character
                                    && category == CategorizeCountQueryOperand(right, scope):
                                break;
                            default:
                                return false;
                        }
                        break;
                    case SqlNot { Expr: var operand }:
                        pending.Push(operand);
                        break;
                    // A null test passes only when its operand's family is known. An unresolved
                    // name makes the whole condition unsafe.
                    case SqlNullPredicate { RowValuePredicand: var operand }
                        when CategorizeCountQueryOperand(operand, scope) is OraLiftedValueCategory.Numeric
                            or OraLiftedValueCategory.Character:
                        break;
                    default:
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Parentheses are stripped first, so `(p_n)` categorizes like `p_n`. NVL is recognised
        /// only with exactly two arguments and is recursed into: NVL(p_n, 0) is Numeric when p_n is
        /// numeric, and NVL(p_n, 'a') is Unknown. Every other function call is Unknown.
        /// </summary>
        private static OraLiftedValueCategory CategorizeCountQueryOperand(SqlExpr operand, CountQueryScope scope)
        {
            operand = Unparenthesize(operand);

            if (TryGetCallArguments(operand, "NVL", 2, out var arguments))
            {
                var left = CategorizeCountQueryOperand(arguments[0], scope);
                return left == CategorizeCountQueryOperand(arguments[1], scope) ? left : OraLiftedValueCategory.Unknown;
            }

            switch (operand)
            {
                // An empty string literal does not match this case and ends up Unknown at the
                // bottom of the method.
                case SqlLiteralExpr literal when !IsEmptyStringLiteral(literal):
                    {
                        // Only numeric and character literals are categorized; any other kind claims nothing.
                        return CategorizeLiteralKind(literal.Literal.Kind) switch
                        {
                            OraLiftedValueCategory.Numeric => OraLiftedValueCategory.Numeric,
                            OraLiftedValueCategory.Character => OraLiftedValueCategory.Character,
                            _ => OraLiftedValueCategory.Unknown,
                        };
                    }
                // Only a negated numeric literal such as `-5` is recognised. Negating anything
                // else is Unknown.
                case SqlNegate { Expr: SqlLiteralExpr { Literal: { } negatedLiteral } }
                    when CategorizeLiteralKind(negatedLiteral.Kind) == OraLiftedValueCategory.Numeric:
                    return OraLiftedValueCategory.Numeric;
                case SqlFunctionExpr:
                    return OraLiftedValueCategory.Unknown;
                case ISqlName name:
                    return CategorizeCountQueryName(name, scope);
            }

            return OraLiftedValueCategory.Unknown;
        }

        /// <summary>
        /// A bare name is looked up among the parameters first, so a parameter takes precedence
        /// over a column of the same name. Only after that is it looked up among the columns. A
        /// qualified name needs its qualifier to be a table key in the scope. Names with three or
        /// more parts are Unknown.
        /// </summary>
        private static OraLiftedValueCategory CategorizeCountQueryName(ISqlName name, CountQueryScope scope)
        {
            var parts = name.GetName(LookupNameFormat).Split('.');

            switch (parts.Length)
            {
                case 1:
                    {
                        var unqualified = NormalizeVariableName(parts[0]);

                        if (scope.Parameters.TryGetValue(unqualified, out var parameter))
                            return parameter;

                        // Take(2) is enough to tell one match from several. A column present in
                        // two tables is Unknown, because its family would depend on which table is
                        // meant.
                        var matches = scope.Tables.Values.Where(table => table.ContainsKey(unqualified)).Take(2).ToList();
                        return matches.Count == 1 ? matches[0][unqualified] : OraLiftedValueCategory.Unknown;
                    }
                case 2:
                    return scope.Tables.TryGetValue(NormalizeVariableName(parts[0]), out var columns)
                        && columns.TryGetValue(NormalizeVariableName(parts[1]), out var column)
                        ? column
                        : OraLiftedValueCategory.Unknown;
                default:
                    return OraLiftedValueCategory.Unknown;
            }
        }

        /// <summary>
        /// A null type name, or one not listed in ComparableTypeFamilies after trimming, is
        /// Unknown.
        /// </summary>
        private static OraLiftedValueCategory CategorizeComparableTypeName(string typeName) =>
            typeName is not null && ComparableTypeFamilies.TryGetValue(typeName.Trim(), out var family)
                ? family
                : OraLiftedValueCategory.Unknown;
 
        private static bool QueryPicksItsRowByPredicateAlone(SqlSelect select, OraPreprocessContext ctx)
        {
            // Windowing, ordering, a hierarchy, a MODEL clause, an offset, a fetch-first clause or ROWNUM
            // decide which rows come back beyond the predicate.
            var body = select.SelectBody;
            if (body.WindowsClause is null
                && body.OrderByClause is null
                && body.HierarchicalClause is null
                && (body is not OraSelectBody { ModelClause: not null })
                && !select.ResultOffset.HasValue
                && !select.FetchFirstClause.HasValue
                && !ReadsRowNum(select))
            {
                // A grouped query picks its row by the predicate alone only when its projection aggregates.
                if (body.GroupByClause is null && body.HavingClause is null)
                    return true;

                // A HAVING without GROUP BY also lands here, so the projection must aggregate for
                // the query to count as picking its row by the predicate.
                return ProjectionAggregates(select, ctx);
            }
            return false;
        }
 
        /// <summary>
        /// Any ROWNUM among the select's descendant compounds counts.
        /// </summary>
        private static bool ReadsRowNum(SqlSelect select) =>
            select.DescendentCompounds().OfType<OraRowNumExpr>().Any();
 
        /// <summary>
        /// Fills both sets only on success; on false both outputs stay null. It requires a symbol
        /// resolver, at least one FROM element, and a resolved table with at least one column for
        /// every FROM element. Columns are the union over all tables. Qualifiers hold each base
        /// table name and, where present, its alias.
        /// </summary>
        private static bool TryReadQueriedColumns(
            SqlSelect select,
            OraPreprocessContext ctx,
            [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out HashSet<string>? columns,
            [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out HashSet<string>? qualifiers)
        {
            columns = null;
            qualifiers = null;

            if (ctx.SymbolResolver is null)
                return false;

            var sources = select.DescendentCompounds()
                .OfType<SqlFromElement>()
                .ToList();

            if (sources.Count == 0)
                return false;

            var readColumns = new HashSet<string>(StringComparer.Ordinal);
            var readQualifiers = new HashSet<string>(StringComparer.Ordinal);

            foreach (var from in sources)
            {
                // A source that is not a single table, or whose table and columns are not known, cannot be read.
                if (from is not ISqlSingleTableReference single)
                    return false;

                var symbol = ctx.SymbolResolver.GetSymbol<ISqlQualifiedSymbol>(
                    single.GetBaseTableName().GetName(LookupNameFormat)) as ITableSymbol;

                if (symbol is null || symbol.TypeElementNameList.Count == 0)
                    return false;

                foreach (var column in symbol.TypeElementNameList)
                {
                    readColumns.Add(NormalizeVariableName(column));
                }

                readQualifiers.Add(NormalizeReadName(single.GetBaseTableName()));
                if (single.GetTableAlias() is { } alias)
                {
                    readQualifiers.Add(NormalizeReadName(alias));
                }
            }

            columns = readColumns;
            qualifiers = readQualifiers;
            return true;
        }

        private static bool ParametersAreNotSpelledLikeAColumn(
            ICompound node,
            HashSet<string> columns)
        {
            // A parameter named exactly as a column would make a reference ambiguous: exclude it explicitly
            // rather than leaving the outcome of the name resolution to the backend.
            foreach (var parameter in node.DescendentCompounds().OfType<SqlParameterDeclaration>())
            {
                var name = NormalizeVariableName(parameter.GetParameterName());
                // Parameters whose normalized name is empty are ignored instead of rejected.
                if (!string.IsNullOrEmpty(name) && columns.Contains(name))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The allowed reads are the known columns plus every non-empty parameter name. Each name
        /// outside the non-read positions must be allowed. For example, `e.sal` with alias e passes
        /// the qualifier check because it has one dot and a known qualifier. `s.e.sal` fails
        /// because it has two dots.
        /// </summary>
        private static bool QueryReadsOnlyParametersAndColumns(
            SqlSelect select,
            ICompound node,
            HashSet<string> columns,
            HashSet<string> qualifiers)
        {
            var passedThrough = new HashSet<string>(columns, StringComparer.Ordinal);
            foreach (var parameter in node.DescendentCompounds().OfType<SqlParameterDeclaration>())
            {
                var name = NormalizeVariableName(parameter.GetParameterName());
                if (!string.IsNullOrEmpty(name))
                    passedThrough.Add(name);
            }

            // Computed once, before the loop, so function names, table names, aliases and INTO
            // targets are skipped.
            var notReads = CollectNamePositionsThatAreNotReads(select);

            foreach (var name in select.DescendentCompounds().OfType<ISqlName>())
            {
                if (notReads.Contains(name))
                    continue;

                var full = NormalizeVariableName(name.GetName(LookupNameFormat));
                var dot = full.IndexOf('.');
                if (dot >= 0)
                {
                    // Only one level of qualification is accepted, and the qualifier must be a
                    // table name or alias found by TryReadQueriedColumns.
                    if (dot != full.LastIndexOf('.') || !qualifiers.Contains(full[..dot]))
                        return false;
                }

                if (!passedThrough.Contains(NormalizeReadName(name)))
                    return false;
            }

            return true;
        }

        private static HashSet<ICompound> CollectNamePositionsThatAreNotReads(SqlSelect select)
        {
            // Naming a function, or aliasing a column, is not reading anything: only the parts that are
            // not any of those positions name something the query reads.
            var collected = new HashSet<ICompound>();

            // Marks a position and everything beneath it. A null position, such as a table without
            // an alias, adds nothing.
            void Collect(ICompound? position)
            {
                if (position is null)
                    return;

                collected.Add(position);
                foreach (var part in position.DescendentCompounds())
                {
                    collected.Add(part);
                }
            }

            if (select.SelectBody.FromClause is { } from)
            {
                foreach (var table in from.DescendentCompounds().OfType<ISqlSingleTableReference>())
                {
                    Collect(table.GetBaseTableName());
                    Collect(table.GetTableAlias());
                }
            }

            Collect(select.SelectBody.IntoClause);

            foreach (var compound in select.DescendentCompounds())
            {
                switch (compound)
                {
                    case SqlFunctionExpr function:
                        Collect(function.Name);
                        break;
                    // Only the inner parts of a dotted name are marked. The outer name stays a
                    // read, so the whole dotted name is checked once instead of piece by piece.
                    case SqlExprName name when HasNestedName(name):
                        foreach (var part in name.DescendentCompounds())
                        {
                            if (!ReferenceEquals(part, name))
                                collected.Add(part);
                        }
                        break;
                    case SqlAsClause alias:
                        Collect(alias);
                        break;
                    case SqlAsCorrelationName alias:
                        Collect(alias);
                        break;
                }
            }

            return collected;
        }

        /// <summary>
        /// The name itself is excluded, so a plain one-part name is not nested.
        /// </summary>
        private static bool HasNestedName(SqlExprName name) =>
            name.DescendentCompounds().Any(part => part is ISqlName && !ReferenceEquals(part, name));
 
        /// <summary>
        /// True only for a body of exactly one statement with no exception handler, where that
        /// statement is a SELECT without INTO that projects one column other than `*`.
        /// </summary>
        private static bool HasOnlyOneBareSelect(OraPlBody? plBody)
        {
            if (plBody is null || plBody.Stats.Count != 1 || plBody.ExceptionHandlerClause.HasValue)
                return false;

            if (ExtractSqlStat(plBody.Stats.First) is not SqlSelect select)
                return false;

            var selectBody = select.SelectBody;
            return selectBody.IntoClause is null
                && selectBody.Columns.Count == 1
                && !selectBody.Columns.Any(item => item is SqlExprName { } name && name.GetName(LookupNameFormat).Equals("*"));
        }

        /// <summary>
        /// Folds a function body into leading assignments, steps and a projection. It returns false
        /// when any stage does not fit or any final check fails. The outputs are meaningful only on
        /// true.
        /// </summary>
        internal static bool TryFoldSelectIntoBody(
            ICompound node,
            out List<SqlSelect> rootQueries,
            out List<OraLiftedBodyStep> rootInits,
            out List<OraLiftedBodyStep> steps,
            out SqlExpr? projection,
            OraToSnowContext? ctx = null,
            bool allowNestedRoutineDeclarations = false,
            IReadOnlyCollection<string>? liftedCapturedLocals = null)
        {
            // Outputs are set before any early return, so a caller always receives empty lists and
            // a null projection on false.
            rootQueries = new List<SqlSelect>();
            rootInits = new List<OraLiftedBodyStep>();
            steps = new List<OraLiftedBodyStep>();
            projection = null;

            // Only a body without exception handlers that is not already a single SELECT INTO is folded.
            var functionBody = GetFunctionBody(node);
            // A body that already is a single SELECT INTO is left for the path that handles it
            // directly.
            if (functionBody is null
                || functionBody.ExceptionHandlerClause.HasValue
                || HasOnlyOneSelectInto(node, functionBody))
            {
                return false;
            }

            if (!DeclareSectionAllowsLift(node, allowNestedRoutineDeclarations))
                return false;

            // The cursor map is built before normalization because normalization takes it as
            // input. The same map is later passed to each fold of the tail.
            var cursorMap = BuildCursorMap(node);
            var stats = NormalizeBodyStatements(functionBody, cursorMap, ctx);
            if (stats is null || stats.Count < 1)
                return false;

            // One namer serves every FoldTail and FoldBranchesIntoSteps call in this body.
            var syntheticNames = new ConditionColumnNamer();
            // Date declarations are read from the original node when the context carries one, and
            // from node otherwise.
            var dateVariables = GetDeclaredDateVariables(ctx?.OriginalNode as ICompound ?? node);
            var emittedLocals = GetUninitializedLocalsToSeed(node, allowNestedRoutineDeclarations, liftedCapturedLocals);

            // When a DECLARE gave a variable a value (`code_length real := 8.4`), the rewrite only
            // deleted the declaration: without an assignment here the function read an empty holder.
            var leadingAssignments = GetDeclareInitializers(node, liftedCapturedLocals, emittedLocals)
                .Select(assignment => new OraLiftedBodyStep(assignment.Variable, assignment.Value))
                .ToList();

            // rootResultTarget ends as the target of the last select-into in the run, which keys
            // FoldTail. rootResultTargets keeps all of them for the final checks.
            var rootResultTarget = string.Empty;
            var rootResultTargets = new List<string>();

            var index2 = 0;
            // For example, with `x number := NULL` declared and a body starting `x := 5`, the NULL
            // step is removed and `x := 5` is appended. With `x := 1` declared, both steps stay,
            // in order. The loop stops at the first statement that is not an assignment.
            while (index2 < stats.Count && TryGetAssignedVariable(stats[index2], out var target, out var value))
            {
                // A leading assignment replaces a NULL initializer of the same variable.
                var assignedName = target.GetName(LookupNameFormat);
                var normalizedLeadingTarget = NormalizeVariableName(assignedName);
                leadingAssignments.RemoveAll(step =>
                    ExpressionUtils.IsNullExpression(step.Value)
                    && NormalizeVariableName(step.Variable).Equals(normalizedLeadingTarget, StringComparison.Ordinal));

                leadingAssignments.Add(new OraLiftedBodyStep(
                    assignedName,
                    CastAssignmentToDeclaredDate(dateVariables, assignedName, value)));

                index2++;
            }

            // The run stops at the first select that is not a scalar select-into, or that reads a
            // different source from the first one.
            while (index2 < stats.Count
                   && stats[index2] is SqlSelect select
                   && IsScalarSelectInto(select, out var resultTarget)
                   && (rootQueries.Count == 0 || QueriesShareSource(rootQueries[0], select)))
            {
                rootQueries.Add(select);
                rootResultTarget = resultTarget;
                rootResultTargets.Add(resultTarget);
                index2++;
            }

            if (rootQueries.Count > 0)
            {
                // Initializers that depend on one another stay on the iterating form, whose assignments
                // run in order.
                if (!LeadingAssignmentsAreIndependent(leadingAssignments))
                    return false;

                // Leading assignments become root initializers. The tail after the select-into run
                // is folded into steps, and the result must pass all four checks.
                rootInits = leadingAssignments;
                projection = FoldTail(stats, index2, rootResultTarget, steps, syntheticNames, cursorMap, ctx);
                return projection is not null
                       && ProjectionReadsOnlyEmittedVariables(node, projection, rootResultTargets, steps)
                       && ProjectedValuesAgreeWithDeclaredReturnType(node, projection)
                       && EveryLocalTheEmittedLevelsReadIsSupplied(node, rootResultTargets, steps, projection, allowNestedRoutineDeclarations);
            }

            // Runs only on the path without a select-into run, before the tail is folded. It
            // rewrites leadingAssignments in place.
            if (Miberia.Snow.OraToSnow.DataTypes.OraNumberTypeReplacer.IsDecfloatDeclaredType(GetDeclaredReturnType(node)))
            {
                // A DECFLOAT result seeds the uninitialized number locals the folded form reads.
                SupplyUninitializedNumberLocals(node, leadingAssignments, liftedCapturedLocals);
            }

            // No scalar select-into to fold: the last leading assignment, if any, keys the tail.
            var passKey = leadingAssignments.Count > 0 ? leadingAssignments[^1].Variable : null;

            // The tail is folded into a separate list, so nothing a failed attempt added reaches
            // steps before the statement-by-statement walk below.
            var retryTail = new List<OraLiftedBodyStep>();
            var retried = FoldTail(stats, index2, passKey ?? string.Empty, retryTail, syntheticNames, cursorMap, ctx);
            if (retried is not null)
            {
                steps.AddRange(leadingAssignments);
                steps.AddRange(retryTail);
                projection = retried;
                // This path applies two checks. rootResultTargets is empty here, because no
                // select-into was consumed.
                return ProjectedValuesAgreeWithDeclaredReturnType(node, projection)
                       && EveryLocalTheEmittedLevelsReadIsSupplied(node, rootResultTargets, steps, projection, allowNestedRoutineDeclarations);
            }

            steps.AddRange(leadingAssignments);
            // Resumes at the first statement after the leading assignments. A RETURN that is not
            // last falls through to the assignment test and rejects the body.
            while (index2 < stats.Count)
            {
                var statement = stats[index2];

                // A RETURN of a value as the last statement gives the projection.
                if (statement is SqlReturnStatement { ReturnValue.Value: SqlExpr resultValue }
                    && index2 == stats.Count - 1)
                {
                    projection = resultValue;
                    index2++;
                    continue;
                }

                // A conditional whose branches all reassign the same variable folds into steps.
                if (statement is SqlIfStatement { } tailConditional
                    && GetReassignedVariable(tailConditional) is { } reassigned
                    && FoldBranchesIntoSteps(tailConditional, reassigned, syntheticNames, cursorMap, ctx) is { } folded)
                {
                    steps.AddRange(folded);
                    index2++;
                    continue;
                }

                // Any other statement must be an assignment.
                if (!TryGetAssignedVariable(stats[index2], out var target, out var value))
                {
                    return false;
                }

                // Tail assignments are kept in body order.
                steps.Add(new OraLiftedBodyStep(target.GetName(LookupNameFormat), value));
                index2++;
            }

            // A body without a final RETURN of a value leaves projection null and is rejected.
            return projection is not null
                   && ProjectedValuesAgreeWithDeclaredReturnType(node, projection)
                   && EveryLocalTheEmittedLevelsReadIsSupplied(node, rootResultTargets, steps, projection, allowNestedRoutineDeclarations);
        }

        // Uninitialized locals the folded form reads are seeded only when nested routine declarations
        // are allowed.
        private static HashSet<string> GetUninitializedLocalsToSeed(
            ICompound node,
            bool allowNestedRoutineDeclarations,
            IReadOnlyCollection<string>? liftedCapturedLocals)
        {
            // The empty set uses the same ordinal comparison as the filled one, so normalized
            // names are looked up identically either way.
            return allowNestedRoutineDeclarations
                ? UninitializedLocalsTheFoldedFormReads(node, liftedCapturedLocals)
                : new HashSet<string>(StringComparer.Ordinal);
        }

        /// <summary>
        /// Rebuilds leadingAssignments as seeds followed by the assignments that came from the
        /// body. For example, with `a := NULL, b := 2` declared and leading assignments [b := 2, a
        /// := 7], only b matches at position 0, so the counter reaches 1. [a := 7] is kept, the
        /// seeds are written, and then a := 7 follows them.
        /// </summary>
        private static void SupplyUninitializedNumberLocals(
            ICompound node,
            List<OraLiftedBodyStep> leadingAssignments,
            IReadOnlyCollection<string>? liftedCapturedLocals)
        {
            var seeds = UninitializedLocalsTheFoldedFormReads(node, liftedCapturedLocals);
            if (seeds.Count == 0)
                return;

            // A NULL initializer replaced by a leading assignment is no longer at the head, so only
            // the initializers still present there are counted.
            var declaredInitializers = 0;
            foreach (var declared in GetDeclareInitializers(node, liftedCapturedLocals, null))
            {
                // A declared NULL matches only a leading NULL. A NULL that a body assignment
                // replaced therefore does not count as an initializer still at the head.
                if (declaredInitializers < leadingAssignments.Count
                    && NormalizeVariableName(leadingAssignments[declaredInitializers].Variable).Equals(NormalizeVariableName(declared.Variable), StringComparison.Ordinal)
                    && (!ExpressionUtils.IsNullExpression(declared.Value) || ExpressionUtils.IsNullExpression(leadingAssignments[declaredInitializers].Value)))
                {
                    declaredInitializers++;
                }
            }
            if (leadingAssignments.Count < declaredInitializers)
                return;

            var assignments = new List<OraLiftedBodyStep>();
            for (var index = declaredInitializers; index < leadingAssignments.Count; index++)
                assignments.Add(leadingAssignments[index]);

            // The list is cleared only after the body assignments are copied out, since the seeds
            // must come before them.
            leadingAssignments.Clear();

            // A NULL seed of a DECFLOAT local is cast to DECFLOAT so the values written later fit it.
            var decfloatLocals = GetDecfloatLocalNames(node);
            foreach (var seed in GetDeclareInitializers(node, liftedCapturedLocals, seeds))
            {
                var seedValue = seed.Value;
                // Only variables in the seed set get the cast. Other initializers pass through
                // unchanged.
                if (seeds.Contains(NormalizeVariableName(seed.Variable)))
                    seedValue = CastBareNumberNullToDecfloat(seed.Variable, seedValue, decfloatLocals);

                leadingAssignments.Add(new OraLiftedBodyStep(seed.Variable, seedValue));
            }

            leadingAssignments.AddRange(assignments);
        }

        /// <summary>
        /// Returns the value untouched unless it is a NULL expression and the variable is among the
        /// DECFLOAT locals. In that case it is wrapped in an explicit cast to a newly created
        /// DECFLOAT type.
        /// </summary>
        private static SqlExpr CastBareNumberNullToDecfloat(
            string variable,
            SqlExpr value,
            IReadOnlySet<string> decfloatLocals)
        {
            if (!ExpressionUtils.IsNullExpression(value)
                || !decfloatLocals.Contains(NormalizeVariableName(variable)))
            {
                return value;
            }

            SqlSimpleDataType? decfloat = Miberia.Snow.OraToSnow.DataTypes.OraNumberTypeReplacer.CreateDecfloatDataType();
            return Sql.ExplicitCast(value, decfloat, default);
        }

        /// <summary>
        /// CollectSizedNumberLocals fills a name-to-type map and a set of names. Only the set is
        /// returned, and the map is dropped.
        /// </summary>
        private static HashSet<string> GetDecfloatLocalNames(ICompound node)
        {
            var locals = new Dictionary<string, SqlSimpleDataType>(StringComparer.Ordinal);
            var sizedLocals = new HashSet<string>(StringComparer.Ordinal);
            CollectSizedNumberLocals(node, locals, sizedLocals);
            return sizedLocals;
        }
    }
}
