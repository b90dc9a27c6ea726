/*
 * Turns a PL/SQL loop that steps NUMBER locals and pipes rows into a PipelinedLoopState. The state
 * holds each variable's initial and next expression, a continue condition and a list of guarded
 * pipe sites. TryLower first collects eligible locals from the source declarations. A
 * SymbolicIteration then walks the rewritten and source loop bodies side by side: source
 * statements decide by type category whether a step is accepted, and rewritten statements supply
 * the expressions that get substituted, so each next value is written over start-of-iteration
 * values. KeepsNullExitCondition then runs a fixed point over variable reads before the state is
 * built, and any unsupported shape leaves the state null and returns false.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

public static class OraPipelinedLoopStateLowerer
{
    /// <summary>
    /// Shared emitter used to build every new node here: arguments, literals, casts, NOT and
    /// parentheses.
    /// </summary>
    static readonly SqlEmit Sql = SqlEmit.Instance;
    /// <summary>
    /// Cap on the descendant count of a bound expression, past which TryBind fails. Substitution
    /// copies whole bindings into later expressions, so repeated steps such as i := i + i double
    /// the size each time.
    /// </summary>
    const int MaximumExpressionNodes = 1000;

    /// <summary>
    /// Coarse category of a value. Unknown makes the caller reject the loop, while Character and
    /// Number decide what assignments, comparisons and pipe rows accept.
    /// </summary>
    enum ValueCategory
    {
        Unknown,
        Character,
        Number,
    }

    /// <summary>
    /// A collected local: its logical name, its bare NUMBER type, and its initializer, which is
    /// null when the declaration has none.
    /// </summary>
    sealed record LoopVariable(string Name, SqlDataType DataType, SqlExpr? InitialValue);
    /// <summary>
    /// Dependency summary of a value: the loop variables, as of the start of an iteration, that it
    /// reads directly or through earlier assignments. The flag says whether it may be NULL because
    /// it touches SUBSTR, a function parameter, or a variable already flagged.
    /// </summary>
    sealed record ValueReads(IReadOnlySet<string> Variables, bool ReadsNullableOperand);

    /// <summary>
    /// Runs one pass of the loop body symbolically, tracking each variable's current value and
    /// reads and recording pipe sites with the guard in force at that point.
    /// </summary>
    sealed class SymbolicIteration
    {
        readonly HashSet<string> variableNames;
        readonly IReadOnlyDictionary<string, SqlParameterDeclaration> functionParameters;
        /// <summary>
        /// Null until the exit IF is accepted; afterwards NOT COALESCE(exit, FALSE), which is
        /// attached to every pipe row that follows the IF.
        /// </summary>
        SqlExpr? continueGuard;
        readonly List<PipelinedLoopState.PipeSite> pipeSites = new();
        /// <summary>
        /// Per variable, the reads of its value at the current point in the body.
        /// </summary>
        readonly Dictionary<string, ValueReads> nextReads = new(OraPackageTypeIdentifier.SemanticComparer);

        internal SymbolicIteration(
            IEnumerable<string> variableNames,
            IReadOnlyDictionary<string, SqlParameterDeclaration> functionParameters)
        {
            this.variableNames = new(variableNames, OraPackageTypeIdentifier.SemanticComparer);
            this.functionParameters = functionParameters;
            Bindings = new(OraPackageTypeIdentifier.SemanticComparer);
            // Identity start: each variable is bound to its own name and reads only itself, so a
            // variable never assigned gets itself as its next value.
            foreach (var name in this.variableNames)
            {
                Bindings[name] = Sql.SingleNameExpr((SqlIdent)name);
                nextReads[name] = new(
                    new HashSet<string>(new[] { name }, OraPackageTypeIdentifier.SemanticComparer),
                    false);
            }
        }

        /// <summary>
        /// Current symbolic value of each variable, written over start-of-iteration names; once
        /// TryRun succeeds it holds each variable's next value.
        /// </summary>
        internal Dictionary<string, SqlExpr> Bindings { get; }
        internal IReadOnlyDictionary<string, ValueReads> NextReads => nextReads;
        /// <summary>
        /// Reads of the exit condition, taken at the IF so they name start-of-iteration variables;
        /// left at its default until an exit IF runs.
        /// </summary>
        internal ValueReads ExitConditionReads { get; private set; }
        internal SqlExpr? ExitCondition { get; private set; }
        internal IReadOnlyList<PipelinedLoopState.PipeSite> PipeSites => pipeSites;

        internal bool TryRun(
            Sequence<ISqlStatement> statements,
            Sequence<ISqlStatement> sourceStatements)
        {
            // Both bodies must line up one statement to one statement, and an empty body is
            // rejected.
            if (statements.Count != sourceStatements.Count || statements.Count == 0)
                return false;

            for (var i = 0; i < statements.Count; i += 1)
            {
                var statement = OraPipelinedLoopStateLowerer.Unwrap(statements[i]);
                var sourceStatement = OraPipelinedLoopStateLowerer.Unwrap(sourceStatements[i]);
                // An IF is accepted only as the exit branch, and only when both sides are IFs.
                if (sourceStatement is SqlIfStatement sourceIf &&
                    statement is SqlIfStatement rewrittenIf)
                {
                    if (!TryRunExitIf(rewrittenIf, sourceIf))
                        return false;
                    continue;
                }

                // A source IF facing a non-IF is rejected here; every other pair must be an
                // assignment or a PIPE ROW.
                if (sourceStatement is SqlIfStatement ||
                    !TryRunSimpleStatement(
                        statement, sourceStatement, Bindings, nextReads, continueGuard))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Accepts a single IF with no ELSIF or ELSE, the same non-zero statement count on both
        /// sides, a bare EXIT as the last statement, and a source condition comparing two Number
        /// values. A second exit IF fails because ExitCondition is already set.
        /// </summary>
        bool TryRunExitIf(SqlIfStatement exitIf, SqlIfStatement sourceIf)
        {
            if (ExitCondition is not null ||
                sourceIf.ElseIf.Any() ||
                sourceIf.Else.HasValue ||
                exitIf.ElseIf.Any() ||
                exitIf.Else.HasValue ||
                sourceIf.Statements.Count != exitIf.Statements.Count ||
                sourceIf.Statements.Count == 0 ||
                !OraPipelinedLoopStateLowerer.IsPlainExit(
                    OraPipelinedLoopStateLowerer.Unwrap(sourceIf.Statements.Last())) ||
                !OraPipelinedLoopStateLowerer.IsPlainExit(
                    OraPipelinedLoopStateLowerer.Unwrap(exitIf.Statements.Last())) ||
                !IsNumericComparison(sourceIf.ConditionalExpression) ||
                !TryBind(exitIf.ConditionalExpression, Bindings, out var boundCondition))
                return false;

            // Computed on the source condition against the reads at this point, so assignments
            // placed before the IF are already folded in.
            ExitConditionReads = ReadsOf(
                sourceIf.ConditionalExpression, nextReads);
            // Statements before the EXIT run on copies, so their assignments are dropped with the
            // branch and never reach the outer next values. Pipe rows inside the branch get the
            // bound condition as their guard.
            var exitBindings = new Dictionary<string, SqlExpr>(
                Bindings, OraPackageTypeIdentifier.SemanticComparer);
            var exitReads = new Dictionary<string, ValueReads>(
                nextReads, OraPackageTypeIdentifier.SemanticComparer);
            for (var i = 0; i < sourceIf.Statements.Count - 1; i += 1)
            {
                if (!TryRunSimpleStatement(
                        OraPipelinedLoopStateLowerer.Unwrap(exitIf.Statements[i]),
                        OraPipelinedLoopStateLowerer.Unwrap(sourceIf.Statements[i]),
                        exitBindings,
                        exitReads,
                        OraPipelinedLoopStateLowerer.Parenthesize(boundCondition)))
                    return false;
            }

            // Example: exit condition i > 10 gives continueGuard NOT COALESCE(i > 10, FALSE). When
            // the condition is NULL, COALESCE yields FALSE and NOT yields TRUE, so later pipe rows
            // still fire, just as an IF whose condition is NULL does not exit.
            var arguments = new List<SqlArgumentBase>
            {
                Sql.Argument(boundCondition),
                Sql.Argument(Sql.LiteralExpr(Sql.Literal("FALSE", LiteralKind.Boolean))),
            };
            var continueFunction = Sql.FunctionExpr(
                Sql.SingleNameExpr((SqlIdent)"COALESCE"),
                Sql.ArgumentList(arguments));
            ExitCondition = boundCondition;
            continueGuard = Sql.Not(continueFunction);
            return true;
        }

        /// <summary>
        /// Accepts one statement pair, updating the given bindings and reads in place and attaching
        /// the given guard to any pipe site it records.
        /// </summary>
        bool TryRunSimpleStatement(
            ISqlStatement statement,
            ISqlStatement sourceStatement,
            Dictionary<string, SqlExpr> bindings,
            Dictionary<string, ValueReads> reads,
            SqlExpr? guard)
        {
            if (OraPipelinedLoopStateLowerer.TryGetAssignment(
                    sourceStatement, out var target, out var value))
            {
                // The source must assign a Number value to a loop variable, and the rewritten
                // statement must assign the same name; the rewritten value is then substituted
                // over the current bindings.
                if (!variableNames.Contains(target) ||
                    Classify(value, false) != ValueCategory.Number ||
                    !OraPipelinedLoopStateLowerer.TryGetAssignment(
                        statement, out var rewrittenTarget, out var rewrittenValue) ||
                    !OraPackageTypeIdentifier.SemanticComparer.Equals(rewrittenTarget, target) ||
                    !TryBind(rewrittenValue, bindings, out var boundValue))
                    return false;

                // Example: starting from {i: i}, i := i + 1 binds i to i + 1. A second i := i + 1
                // then binds i to (i + 1) + 1.
                bindings[target] = boundValue;
                // Reads come from the source value against the reads before this assignment, so a
                // self-read resolves to the earlier state.
                reads[target] = ReadsOf(value, reads);
                return true;
            }

            if (sourceStatement is OraPlPipeRowStatement sourcePipe &&
                statement is OraPlPipeRowStatement pipe)
            {
                // Classified with verbatim set, which rules out INSTR; the source category picks
                // VARCHAR for Character and NUMBER for Number.
                var category = Classify(sourcePipe.RowExpr, true);
                if (category == ValueCategory.Unknown ||
                    !TryBind(pipe.RowExpr, bindings, out var rowExpr))
                    return false;
                var dataType = new SqlSymbolType(
                    SqlType.Varchar, SqlType.Varchar.ToString());
                if (category == ValueCategory.Number)
                    dataType = new(SqlType.Number, SqlType.Number.ToString());
                pipeSites.Add(new PipelinedLoopState.PipeSite(
                    rowExpr, guard, dataType));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Replaces each plain name that has a binding with its parenthesized value. Names that are
        /// part of a qualified or member access, or that name a called function, are left alone.
        /// </summary>
        bool TryBind(
            SqlExpr expression,
            IReadOnlyDictionary<string, SqlExpr> bindings,
            [NotNullWhen(true)] out SqlExpr? bound)
        {
            var replacer = new ReplaceSearcher();
            replacer.Spec = RSpec<ReplaceState>
                .New((SqlSingleNameExpr name, ReplaceState state) =>
                {
                    var parent = state.Parent;
                    if (parent is SqlQualifiedNameExpr or SqlMemberAccessExpr ||
                        (parent as SqlFunctionExpr)?.Name == name ||
                        !bindings.TryGetValue(
                            name.GetName(NameFormat.LogicalName), out var value))
                        return name;
                    return OraPipelinedLoopStateLowerer.Parenthesize(value);
                });
            // Execute takes the expression by ref and may replace its root, so the result is read
            // back from probe.
            var probe = expression;
            replacer.Execute(ref probe);
            bound = probe;
            // bound is set even when this returns false. Take stops after 1001 nodes, so an
            // oversized tree is not walked in full.
            return bound.Descendants().Take(MaximumExpressionNodes + 1).Count() <= MaximumExpressionNodes;
        }

        /// <summary>
        /// Reads are looked up only for names not used as function names: loop variables add their
        /// own reads, and function parameters mark the value nullable.
        /// </summary>
        ValueReads ReadsOf(SqlExpr sourceValue, IReadOnlyDictionary<string, ValueReads> reads)
        {
            var nodes = sourceValue.Descendants().Prepend(sourceValue).ToList();
            var calls = nodes.OfType<SqlFunctionExpr>().ToList();
            var result = new HashSet<string>(OraPackageTypeIdentifier.SemanticComparer);
            // Any SUBSTR call anywhere in the value marks it nullable.
            var nullable = calls.Any(call =>
                call.Name is SqlSingleNameExpr name &&
                string.Equals(name.GetName(NameFormat.LogicalName), "SUBSTR", StringComparison.OrdinalIgnoreCase));
            foreach (var name in nodes.OfType<SqlSingleNameExpr>().Where(name =>
                         !calls.Any(call => call.Name == name)))
            {
                var logicalName = name.GetName(NameFormat.LogicalName);
                if (reads.TryGetValue(logicalName, out var variableReads))
                {
                    result.UnionWith(variableReads.Variables);
                    nullable |= variableReads.ReadsNullableOperand;
                }
                else if (functionParameters.ContainsKey(logicalName))
                {
                    nullable = true;
                }
            }
            return new(result, nullable);
        }

        /// <summary>
        /// Only a comparison, optionally inside one pair of parentheses, with Number on both sides.
        /// </summary>
        bool IsNumericComparison(SqlExpr condition) => condition switch
        {
            SqlParenthesizedExpr { Expr.Count: 1 } parenthesized => IsNumericComparison(parenthesized.Expr.First),
            SqlComparisonOperation comparison =>
                Classify(comparison.Left, false) == ValueCategory.Number &&
                Classify(comparison.Right, false) == ValueCategory.Number,
            _ => false,
        };

        /// <summary>
        /// Loop variables always count as Number; other names take the category of the function
        /// parameter's declared type, and unknown names are Unknown.
        /// </summary>
        ValueCategory Classify(SqlExpr value, bool verbatim) => value switch
        {
            SqlSingleNameExpr name =>
                variableNames.Contains(name.GetName(NameFormat.LogicalName))
                    ? ValueCategory.Number
                    : ClassifyParameter(name.GetName(NameFormat.LogicalName), functionParameters),
            SqlLiteralExpr literal when OraPipelinedLoopStateLowerer.IsIntegerLiteral(literal) =>
                ValueCategory.Number,
            SqlLiteralExpr literal when OraPipelinedLoopStateLowerer.IsNonEmptyCharacterLiteral(literal) =>
                ValueCategory.Character,
            SqlParenthesizedExpr { Expr.Count: 1 } parenthesized =>
                Classify(parenthesized.Expr.First, verbatim),
            SqlPlus or SqlMinus when value is SqlBinaryOperation binary =>
                NumberWhenAllAreNumbers(verbatim, binary.Left, binary.Right),
            SqlNegate negate =>
                NumberWhenAllAreNumbers(verbatim, negate.Expr),
            SqlFunctionExpr
            {
                // Only positional calls on a plain name are classified; a named argument or an
                // argument without an expression makes the value Unknown.
                Name: SqlSingleNameExpr name,
                ArgumentList: { } list,
            } when list.Arguments.All(argument =>
                argument is not SqlNamedArgument && argument.GetExpr() is not null) =>
                ClassifyCall(name.GetName(NameFormat.LogicalName),
                    list.Arguments.Select(argument => argument.GetExpr()).ToList(), verbatim),
            _ => ValueCategory.Unknown,
        };

        /// <summary>
        /// Recognises three signatures: INSTR(char, char[, number]) gives Number, and only when not
        /// verbatim; SUBSTR(char, number[, number]) gives Character; LENGTH(char) gives Number.
        /// Example: LENGTH(p) with p a varying-character parameter is Number.
        /// </summary>
        ValueCategory ClassifyCall(
            string functionName,
            List<SqlExpr> arguments,
            bool verbatim)
        {
            if (string.Equals(functionName, "INSTR", StringComparison.OrdinalIgnoreCase) &&
                !verbatim &&
                arguments.Count is 2 or 3 &&
                AllAre(ValueCategory.Character, verbatim, arguments[0], arguments[1]) &&
                AllAre(ValueCategory.Number, verbatim, arguments.Skip(2).ToArray()))
                return ValueCategory.Number;
            if (string.Equals(functionName, "SUBSTR", StringComparison.OrdinalIgnoreCase) &&
                arguments.Count is 2 or 3 &&
                AllAre(ValueCategory.Character, verbatim, arguments[0]) &&
                AllAre(ValueCategory.Number, verbatim, arguments.Skip(1).ToArray()))
                return ValueCategory.Character;
            if (string.Equals(functionName, "LENGTH", StringComparison.OrdinalIgnoreCase) &&
                arguments.Count == 1 &&
                AllAre(ValueCategory.Character, verbatim, arguments[0]))
                return ValueCategory.Number;
            return ValueCategory.Unknown;
        }

        ValueCategory NumberWhenAllAreNumbers(bool verbatim, params SqlExpr[] values) =>
            AllAre(ValueCategory.Number, verbatim, values)
                ? ValueCategory.Number : ValueCategory.Unknown;

        /// <summary>
        /// True for an empty value list, so INSTR with two arguments passes its optional-number
        /// check.
        /// </summary>
        bool AllAre(ValueCategory category, bool verbatim, params SqlExpr[] values) =>
            values.All(value => Classify(value, verbatim) == category);
    }

    /// <summary>
    /// Succeeds only when every local is eligible, the body runs symbolically with an exit IF and
    /// at least one PIPE ROW, and the exit condition passes the null check.
    /// </summary>
    public static bool TryLower(
        SqlLoop loop,
        SqlLoop sourceLoop,
        Sequence<SqlDeclarationItemWithSemiColon>? sourceDeclarations,
        IReadOnlyDictionary<string, SqlParameterDeclaration> functionParameters,
        Func<SqlDataType, SqlDataType> mapDataType,
        [NotNullWhen(true)] out PipelinedLoopState? loopState)
    {
        loopState = null;
        // A function parameter named loop_state rejects the loop, just as a local with that name
        // does.
        if (!TryCollectVariables(
                sourceDeclarations, functionParameters, out var variables) ||
            variables.Count == 0 ||
            functionParameters.Keys.Any(IsReservedName))
            return false;

        var iteration = new SymbolicIteration(
            variables.Select(variable => variable.Name), functionParameters);
        if (!iteration.TryRun(loop.Body.Statements, sourceLoop.Body.Statements) ||
            iteration.ExitCondition is null ||
            !iteration.PipeSites.Any() ||
            !OraPipelinedLoopStateLowerer.KeepsNullExitCondition(
                variables, iteration))
            return false;

        // Each state variable pairs its cast initial value, a NULL literal when the local had no
        // initializer, with its next value from the bindings.
        var stateVariables = variables
            .Select(variable => new PipelinedLoopState.Variable(
                variable.Name,
                Sql.ExplicitCast(
                    variable.InitialValue ??
                        Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Null)),
                    mapDataType(variable.DataType)),
                iteration.Bindings[variable.Name]))
            .ToList();
        // The loop continues while the exit test does not hold: exit i > 10 gives NOT (i > 10).
        loopState = new PipelinedLoopState(
            stateVariables,
            Sql.Not(OraPipelinedLoopStateLowerer.Parenthesize(iteration.ExitCondition)),
            iteration.PipeSites);
        return true;
    }

    static bool KeepsNullExitCondition(
        IReadOnlyList<LoopVariable> variables,
        SymbolicIteration iteration)
    {
        // Candidates start as variables with a literal initializer, which TryCollectVariables
        // limits to integer literals.
        var neverNull = new HashSet<string>(
            variables.Where(variable => variable.InitialValue is SqlLiteralExpr)
                .Select(variable => variable.Name),
            OraPackageTypeIdentifier.SemanticComparer);
        // Fixed point: drop each candidate whose next value may be NULL or reads a variable
        // outside the set, and repeat until nothing is dropped. Example: with a := 0, a := a + b
        // and b having no initializer, b is never a candidate, so a is dropped.
        while (true)
        {
            var nullable = neverNull
                .Where(name =>
                {
                    var nextRead = iteration.NextReads[name];
                    return nextRead.ReadsNullableOperand ||
                           !nextRead.Variables.IsSubsetOf(neverNull);
                })
                .ToList();
            if (nullable.Count == 0)
                break;
            neverNull.ExceptWith(nullable);
        }

        // Each variable read by the exit condition must remain in the set, or else have an
        // initializer and a next value that reads itself.
        return iteration.ExitConditionReads.Variables.All(name =>
            neverNull.Contains(name) ||
            (variables.Any(variable => variable.InitialValue is not null &&
                     OraPackageTypeIdentifier.SemanticComparer.Equals(
                         variable.Name, name)) &&
             iteration.NextReads[name].Variables.Contains(name)));
    }

    /// <summary>
    /// A single ineligible declaration fails the whole collection. A null list yields an empty
    /// result, which TryLower then rejects.
    /// </summary>
    static bool TryCollectVariables(
        IEnumerable<SqlDeclarationItemWithSemiColon>? declarations,
        IReadOnlyDictionary<string, SqlParameterDeclaration> functionParameters,
        [NotNullWhen(true)] out List<LoopVariable>? variables)
    {
        variables = null;
        var result = new List<LoopVariable>();
        var names = new HashSet<string>(OraPackageTypeIdentifier.SemanticComparer);
        foreach (var item in declarations ?? [])
        {
            // Each declaration must be a single-name PL/SQL variable without NOT NULL and of bare
            // NUMBER type.
            if (item.Item is not OraPlVariableDeclaration variable ||
                variable.NotNull.HasValue ||
                variable.VariablesNames.Names.Count() != 1 ||
                !OraPipelinedLoopStateLowerer.TryGetBareNumberType(
                    variable, out var dataType))
                return false;

            var name = variable.GetName().GetName(NameFormat.LogicalName);
            // Quoted names, loop_state, names shared with a function parameter, and duplicates
            // under the semantic comparer are rejected.
            if (OraPipelinedLoopStateLowerer.IsQuoted(name) ||
                OraPipelinedLoopStateLowerer.IsReservedName(name) ||
                functionParameters.ContainsKey(name) ||
                !names.Add(name))
                return false;

            SqlExpr? initialValue = null;
            if (variable.AssignExpression is { HasValue: true } assignment)
            {
                // Only emittable initializers are kept; any other assigned value rejects the
                // declaration.
                if (assignment.Value.Value is not SqlExpr value ||
                    !IsEmittableInitializer(value, functionParameters))
                    return false;
                initialValue = value;
            }
            result.Add(new(name, dataType, initialValue));
        }

        variables = result;
        return true;
    }

    /// <summary>
    /// Accepts a type whose kind is Number, whose logical name is spelled Number, and which has no
    /// precision or scale: NUMBER passes, NUMBER(10) and NUMBER(10,2) do not.
    /// </summary>
    static bool TryGetBareNumberType(
        OraPlVariableDeclaration variable,
        [NotNullWhen(true)] out SqlDataType? dataType)
    {
        dataType = variable.DataType is
        {
            HasValue: true,
            Value: SqlDataTypeAttribute attribute
        } ? attribute.DataType : null;
        return dataType?.Value == SqlType.Number &&
               string.Equals(dataType.GetName(NameFormat.LogicalName),
                   "Number", StringComparison.OrdinalIgnoreCase) &&
               dataType.GetSize() is not { HasPrecision: true } and not { HasScale: true };
    }

    /// <summary>
    /// An initializer must be an integer literal or the name of a Number function parameter.
    /// </summary>
    static bool IsEmittableInitializer(
        SqlExpr initializer,
        IReadOnlyDictionary<string, SqlParameterDeclaration> functionParameters) =>
        initializer switch
        {
            SqlLiteralExpr literal => IsIntegerLiteral(literal),
            SqlSingleNameExpr name =>
                ClassifyParameter(
                    name.GetName(NameFormat.LogicalName), functionParameters) ==
                    ValueCategory.Number,
            _ => false,
        };

    /// <summary>
    /// A missing parameter or one without a data type is Unknown; Number maps to Number, varying
    /// character types to Character, and the rest to Unknown.
    /// </summary>
    static ValueCategory ClassifyParameter(
        string name,
        IReadOnlyDictionary<string, SqlParameterDeclaration> functionParameters)
    {
        if (!functionParameters.TryGetValue(name, out var parameter) ||
            parameter.GetParameterType() is not SqlDataType dataType)
            return ValueCategory.Unknown;
        if (dataType.Value == SqlType.Number)
            return ValueCategory.Number;
        return OraPipelinedProjectionTypeGuard.IsVaryingCharacterType(dataType.Value)
            ? ValueCategory.Character
            : ValueCategory.Unknown;
    }

    /// <summary>
    /// Example: ' -42 ' trims to -42 and then to 42, all ASCII digits, so it passes; 1.5 fails on
    /// the dot. String and NULL kinds are excluded first.
    /// </summary>
    static bool IsIntegerLiteral(SqlLiteralExpr literal)
    {
        var text = literal.Literal.Text?.Trim().TrimStart('+', '-');
        return !(literal.Literal.Kind is
                   LiteralKind.NationalStr or LiteralKind.Str or LiteralKind.NlString or LiteralKind.Null) &&
               !string.IsNullOrEmpty(text) && text.All(char.IsAsciiDigit);
    }

    /// <summary>
    /// The text must be longer than two characters with quotes at both ends, so 'a' passes and the
    /// empty literal '' does not.
    /// </summary>
    static bool IsNonEmptyCharacterLiteral(SqlLiteralExpr literal)
    {
        var text = literal.Literal.Text?.Trim();
        return literal.Literal.Kind is
                   LiteralKind.NationalStr or LiteralKind.Str or LiteralKind.NlString
                   &&
               text is { Length: > 2 } && text[0] == '\'' && text[^1] == '\'';
    }

    static bool IsQuoted(string name) => name.StartsWith('"');
    /// <summary>
    /// Matched case-insensitively; used to reject both locals and function parameters with this
    /// name.
    /// </summary>
    static bool IsReservedName(string name) =>
        string.Equals(name, "loop_state", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Atoms are kept as they are and anything else is wrapped, so substitution keeps precedence:
    /// putting a - 1 for i in 5 - i gives 5 - (a - 1).
    /// </summary>
    static SqlExpr Parenthesize(SqlExpr expression) =>
        expression is SqlParenthesizedExpr or SqlSingleNameExpr or SqlLiteralExpr or SqlFunctionExpr
            ? expression
            : Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(expression));

    /// <summary>
    /// Strips an OraStat wrapper so matching sees the inner statement.
    /// </summary>
    static ISqlStatement Unwrap(ISqlStatement statement) =>
        statement is OraStat wrapper ? wrapper.Stat : statement;

    /// <summary>
    /// Recognises a PL/SQL assignment to a plain name and an SfAssignStat with a name and an
    /// expression, returning the target's logical name and the assigned value.
    /// </summary>
    static bool TryGetAssignment(
        ISqlStatement statement,
        [NotNullWhen(true)] out string? target,
        [NotNullWhen(true)] out SqlExpr? value)
    {
        if (statement is OraPlAssignmentStatement assignment &&
            assignment.AssigmentTarget is OraPlExpressionTarget { Expr: SqlSingleNameExpr name })
        {
            target = name.GetName(NameFormat.LogicalName);
            value = assignment.Expression;
            return true;
        }

        if (statement is SfAssignStat verbatim &&
            verbatim.Name is ISqlName verbatimName &&
            verbatim.Expr is SqlExpr verbatimValue)
        {
            target = verbatimName.GetName(NameFormat.LogicalName);
            value = verbatimValue;
            return true;
        }

        target = null;
        value = null;
        return false;
    }

    /// <summary>
    /// Matches an EXIT with no label and no WHEN clause.
    /// </summary>
    static bool IsPlainExit(ISqlStatement statement) =>
        statement is SqlFlowInterruptionStatement
        {
            LabelName.HasValue: false,
            When.HasValue: false,
            Action: { Kind: Miberia.AnsiSql.AST.Keyword.Exit }
        };
}
