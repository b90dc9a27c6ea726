using Snowflake.SnowConvert.EtlToDbt.Context;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS;

/// <summary>
/// Builds the generated-dbt control-flow condition from the SSIS precedence constraints that
/// carry an expression and point at a task.
/// </summary>
public static class SsisPrecedenceExpressionGuardBuilder
{
    /// <summary>
    /// The status a task body returns when its guard skips it.
    /// </summary>
    private const string SkippedStatus = "SKIPPED";

    private static Miberia.AnsiSql.AST.SqlEmit Sql => Miberia.AnsiSql.AST.SqlEmit.Instance;
    private static Miberia.SnowFlake.Sql.Ast.SfEmit Sf => Miberia.SnowFlake.Sql.Ast.SfEmit.Instance;

    /// <summary>Matches references to the SSIS source name and source ID system variables.</summary>
    private static readonly Regex SourceVariableReference = new(
        @"@\[\s*System::Source(?:Name|ID)\s*\]",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// How to fold the precedence guard into a procedural task.
    /// </summary>
    /// <remarks>At most one of <see cref="WhenCondition"/> and <see cref="BodyCondition"/> is set,
    /// and a plan with neither, no block and no <see cref="Issues"/> adds nothing.</remarks>
    public sealed class GuardPlan
    {
        /// <summary>
        /// A dbt <c>task.when</c> condition, used when there is exactly one translated expression
        /// and it reads no host parameters and calls no functions.
        /// </summary>
        public Miberia.AnsiSql.AST.SqlExpr? WhenCondition { get; init; }

        /// <summary>
        /// A condition that guards the task body with an early return, used when the condition
        /// cannot be evaluated as a <c>task.when</c>.
        /// </summary>
        public Miberia.AnsiSql.AST.SqlExpr? BodyCondition { get; init; }

        /// <summary>
        /// True when no constraint expression could be translated, so the task is blocked.
        /// </summary>
        public bool BlockUntranslated { get; init; }

        /// <summary>True when there is any generated condition to add or any gap to report.</summary>
        public bool HasWork => WhenCondition != null || BodyCondition != null || BlockUntranslated || Issues.Count > 0;

        /// <summary>
        /// Context variables the body condition reads. They are declared ahead of the early-return guard.
        /// </summary>
        public IReadOnlyList<EtlVariableDefinition> ReferencedVariables { get; init; } = [];

        /// <summary>Gaps to report on the task, and notes for variables a constraint reads.</summary>
        public IReadOnlyList<(IssueName Name, object?[] Args)> Issues { get; init; } = [];

        public static GuardPlan None { get; } = new();
    }

    /// <summary>
    /// Builds the plan for one task out of the precedence edges that point at it.
    /// </summary>
    /// <param name="task">The task whose generated code may change.</param>
    /// <param name="context">Gives the edges, the matching expressions, and the variable scope.</param>
    /// <param name="allowTaskWhen">False when the condition must become an early return in the
    /// body instead of a <c>task.when</c>.</param>
    public static GuardPlan Plan(IOrchestratorTask task, IOrchestratorTaskTranslationContext context, bool allowTaskWhen)
    {
        var pipeline = context.OrchestratorPipeline;
        var orchestrationContext = context.OrchestrationContext;
        if (pipeline == null || orchestrationContext == null)
            return GuardPlan.None;

        // An edge matches on the task's full name or on its plain name, so either form targets the
        // task.
        var edges = pipeline.Edges
            .Where(edge => Targets(edge, task))
            .ToList();

        // Only the edges whose constraint carries an expression contribute a condition.
        var sources = edges.Select(edge => (
            EvalOp: Read(edge, "evalOp"),
            Expression: Read(edge, "expression"),
            Combinator: Read(edge, "combinator"),
            ConstraintValue: Read(edge, "constraintValue")))
            .Where(edge => UsesExpression(edge.EvalOp))
            .ToList();

        // With no expression-carrying edge there is nothing to guard or report, so the plan stays
        // empty.
        if (sources.Count == 0)
            return GuardPlan.None;

        // Both stay null outside an SSIS conversion context. The translation then gets no
        // system-variable resolver, and no event-handler note is raised.
        System.Func<string, SqlExpr?> systemVariableResolver = null;
        string eventName = null;
        if (context.OrchestrationContext is SsisOrchestrationConversionContext ssisContext)
        {
            systemVariableResolver = SsisPackageEventHandlerSql.CreateConstraintSystemVariableResolver(
                task.FullName, ssisContext.PackageObjectName, ssisContext.PackageDtsId);
            string handlerName = SsisPackageEventHandlerSql.EnclosingEventHandlerName(task.FullName);
            // The event name stays null unless the enclosing handler has an unforwarded-event
            // note.
            if (handlerName != null)
                ssisContext.UnforwardedEventNotes.TryGetValue(handlerName, out eventName);
        }

        List<(IssueName Name, object?[] Args)> issues = [];
        var expressions = new List<SqlExpr>();
        bool hasUntranslatedExpression = false;
        foreach (var source in sources)
        {
            // The dropped-OR note covers every ExpressionOrConstraint, a failure
            // ExpressionAndConstraint, and an ExpressionAndConstraint joined by an OR combinator
            // when more than one edge reaches the task. The check runs before the empty-expression
            // check, so one edge can add both notes. && binds tighter than ||, so the ExpressionOr
            // test stands on its own.
            if (IsExpressionOr(source.EvalOp) || IsExpressionAnd(source.EvalOp) && (IsFailure(source.ConstraintValue) || edges.Count > 1 && IsOrCombinator(source.Combinator)))
                issues.Add((IssueName.SsisPrecedenceOrDropped, [source.Expression ?? string.Empty]));
            if (string.IsNullOrWhiteSpace(source.Expression))
            {
                // No expression to translate: report it and keep the condition off the task.when path.
                issues.Add((IssueName.SsisPrecedenceExpressionDropped, [source.EvalOp]));
                // Any dropped expression forces the body path below even when another expression
                // translated, so a partial condition never becomes a task.when.
                hasUntranslatedExpression = true;
                continue;
            }

            var translated = TryTranslate(source.Expression, context.OrchestrationContext, systemVariableResolver, out var recorded);
            if (translated is null)
            {
                issues.Add(recorded ?? (IssueName.SsisPrecedenceExpressionDropped, [source.Expression]));
                hasUntranslatedExpression = true;
                continue;
            }

            // An issue carried out of the translation is also this condition's gap.
            if (recorded != null)
                issues.Add(recorded.Value);
            // The condition reads the source system variables, which the enclosing event handler
            // does not forward; the note is reported once per task.
            if (eventName != null && SourceVariableReference.IsMatch(source.Expression))
            {
                issues.Add((IssueName.SsisEventHandlerPropagationUnsupportedHandled, [eventName]));
                // Clearing the name means the note is added at most once per task, even when
                // several constraints read the source variables.
                eventName = null;
            }

            expressions.Add(translated);
        }

        // Nothing survived translation, so the plan blocks the task instead of letting it run with
        // no guard at all.
        if (expressions.Count == 0)
            return new GuardPlan { BlockUntranslated = true, Issues = issues };

        var combined = Combine(expressions);

        // A host parameter or function call needs the body context, so such a condition guards
        // the body instead of the task.
        if (allowTaskWhen && !hasUntranslatedExpression && expressions.Count == 1 && CanUseTaskWhen(combined))
            return new GuardPlan { WhenCondition = combined, Issues = issues };

        // The control-flow variables the condition reads must be assigned above the early-return
        // guard.
        return new GuardPlan
        {
            BodyCondition = combined,
            ReferencedVariables = ReferencedVariables(combined, context.OrchestrationContext),
            Issues = issues,
        };
    }

    /// <summary>
    /// Declares the context variables the condition reads, then returns the skipped status when
    /// the condition is not true.
    /// </summary>
    /// <remarks>Variables in <paramref name="alreadyDeclared"/> are not declared again.</remarks>
    public static IReadOnlyList<ISqlStatement> BuildEarlyReturnGuard(
        SqlExpr condition,
        IReadOnlyList<EtlVariableDefinition> referencedVariables,
        string scopeName,
        IReadOnlySet<string> alreadyDeclared)
    {
        List<ISqlStatement> statements = [];
        foreach (var variable in referencedVariables)
        {
            // Variables declared earlier and system variables need no declaration here.
            if (alreadyDeclared.Contains(variable.ConstantReference) || SsisSystemVariableMapper.IsSystemVariable(variable))
                continue;
            // Each let statement goes ahead of the IF, so the condition reads values already
            // loaded from the control table.
            statements.Add(CreateLetStatement(variable, scopeName));
        }

        // COALESCE makes a NULL condition count as false, so NOT never meets NULL and a NULL
        // condition always skips the task.
        var predicate = CoalesceFalse(condition);
        var skip = Sql.ParenthesizedBooleanValueExpression(Sql.Not(predicate));
        var returnSkipped = Sql.StatementWithTermination(
            Sql.ReturnStatement(Sql.LiteralExpr(Sql.Literal(SkippedStatus))), semicolon: true);

        statements.Add(Sql.StatementWithTermination(
            Sql.IfStatement(skip, new ISqlStatement[] { returnSkipped }), semicolon: true));
        return statements;
    }

    /// <summary>Wraps the body in an IF that runs it only when the condition is true.</summary>
    public static ISqlStatement BuildInclusiveIf(SqlExpr condition, IReadOnlyList<ISqlStatement> body)
    {
        var predicate = Sql.ParenthesizedBooleanValueExpression(CoalesceFalse(condition));
        var statement = Sql.IfStatement(predicate, body.ToArray());
        return Sql.StatementWithTermination(statement, semicolon: true);
    }

    /// <summary>Wraps the body in an IF that runs it only when the condition is not true.</summary>
    public static ISqlStatement BuildUnlessIf(SqlExpr condition, IReadOnlyList<ISqlStatement> body)
    {
        var predicate = Sql.ParenthesizedBooleanValueExpression(Sql.Not(CoalesceFalse(condition)));
        var statement = Sql.IfStatement(predicate, body.ToArray());
        return Sql.StatementWithTermination(statement, semicolon: true);
    }

    /// <summary>
    /// Wraps the body in an IF that never runs. An empty body gets a return of the skipped status.
    /// </summary>
    public static ISqlStatement BuildBlockedBranch(IReadOnlyList<ISqlStatement> body)
    {
        // A literal FALSE test means the wrapped statements are kept in the output but never run.
        var predicate = Sql.ParenthesizedBooleanValueExpression(Sql.LiteralExpr(
            Sql.Literal("FALSE", LiteralKind.Boolean)));
        // An IF with no statements would be empty, so a lone return of the skipped status fills
        // it.
        ISqlStatement[] statements = body.Count > 0
            ? body.ToArray()
            : [Sql.StatementWithTermination(
                Sql.ReturnStatement(Sql.LiteralExpr(Sql.Literal(SkippedStatus))), semicolon: true)];
        var statement = Sql.IfStatement(predicate, statements);
        return Sql.StatementWithTermination(statement, semicolon: true);
    }

    /// <summary>
    /// Names declared by local-variable declarations anywhere in the given statement trees, not
    /// just at the top level.
    /// </summary>
    public static HashSet<string> DeclaredNames(IEnumerable<ISqlStatement> statements)
    {
        var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var statement in statements)
        {
            if (statement is not Zenletia.Common.AST.ICompound compound)
                continue;

            // The declaration search reaches nested compounds, so a declaration inside an IF or
            // block counts too. includeItself is false, so a statement that is itself a
            // declaration is not matched here.
            foreach (var declaration in compound.DescendentCompounds(includeSelf: false).OfType<SqlLocalVariableDeclare>())
            {
                foreach (var name in
                    declaration.DescendentCompounds(includeSelf: false).OfType<ISqlName>())
                {
                    var text = name.GetName(NameFormat.Mixed);
                    if (!string.IsNullOrWhiteSpace(text))
                        names.Add(text);
                }
            }
        }

        return names;
    }

    /// <summary>
    /// How many statements at the start of a body are local-variable declarations.
    /// </summary>
    public static int LeadingDeclarationCount(IReadOnlyList<ISqlStatement> statements)
    {
        var i = 0;
        // Counting stops at the first statement that is not a declaration. A declaration after
        // other code is not counted, and an empty list gives zero.
        while (i < statements.Count && IsDeclaration(statements[i]))
            i++;
        return i;
    }

    private static bool IsDeclaration(ISqlStatement statement)
    {
        // A declaration is either wrapped in a statement with termination or carried by a
        // Snowflake statement.
        if (statement is SqlStatementWithTermination { Statement: SfInlineDeclaration } )
            return true;

        return statement is SfStat { Stat: SfInlineDeclaration };
    }

    /// <summary>
    /// An edge points at a task when it targets either the task's full name or its name.
    /// </summary>
    private static bool Targets(DagEdge<IOrchestratorTask> edge, IOrchestratorTask task)
    {
        return SSISOrchestratorDagBuilder.IsEdgeTo(edge, task.FullName)
            || SSISOrchestratorDagBuilder.IsEdgeTo(edge, task.Name);
    }

    private static string Read(DagEdge<IOrchestratorTask> edge, string key)
        => edge.TryGetMetadata(key, out var value) && value != null ? value : string.Empty;

    /// <summary>True for the constraint kinds that carry an expression to evaluate.</summary>
    private static bool UsesExpression(string evalOp)
        => evalOp.Equals("Expression", StringComparison.OrdinalIgnoreCase)
           || evalOp.Equals("ExpressionAndConstraint", StringComparison.OrdinalIgnoreCase)
           || IsExpressionOr(evalOp);

    /// <summary>True for `ExpressionOrConstraint`, whose value is the boolean OR of both parts.</summary>
    private static bool IsExpressionOr(string evalOp) => evalOp.Equals("ExpressionOrConstraint", StringComparison.OrdinalIgnoreCase);

    /// <summary>True for `ExpressionAndConstraint`.</summary>
    private static bool IsExpressionAnd(string evalOp) => evalOp.Equals("ExpressionAndConstraint", StringComparison.OrdinalIgnoreCase);

    /// <summary>True for a failure constraint.</summary>
    private static bool IsFailure(string constraintValue) => constraintValue.Equals("Failure", StringComparison.OrdinalIgnoreCase);

    /// <summary>True for the OR combinator.</summary>
    private static bool IsOrCombinator(string combinator) => combinator.Equals("or", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Translates one SSIS expression, capturing the issue the translation records. Null when it
    /// cannot be translated into valid SQL, so the caller reports the constraint as dropped.
    /// </summary>
    private static SqlExpr? TryTranslate(
        string expression,
        IOrchestrationConversionContext orchestrationContext,
        Func<string, SqlExpr?> systemVariableResolver,
        out (IssueName Name, object?[] Args)? issue)
    {
        issue = null;
        (IssueName Name, object?[] Args)? recorded = null;
        SqlExpr? translated;
        try
        {
            translated = SsisExpressionHelper.TranslateExpressionForControlFlow(
                expression,
                orchestrationContext,
                (compound, issueName, args) =>
                {
                    // Only the last issue the translation records is kept. Earlier ones are
                    // overwritten.
                    recorded = (issueName, args);
                    return compound;
                },
                systemVariableResolver);
        }
        catch (Exception)
        {
            // One malformed condition degrades to a dropped precedence constraint instead of
            // failing the whole package run.
            translated = null;
        }

        // A fallback expression means at least one operand was not valid SQL; return null so the
        // constraint is dropped rather than emitted as code that would fail at build or run time.
        if (translated is null || SsisExpressionHelper.IsFallbackExpression(translated))
        {
            // Null and a fallback result are handled alike. A recorded issue is preferred to the
            // generic dropped note, so the more specific cause is reported.
            issue = recorded ?? (IssueName.SsisPrecedenceExpressionDropped, [expression]);
            return null;
        }

        if (recorded != null)
            issue = recorded;
        return translated;
    }

    /// <summary>Folds several constraints into one condition with `AND`. Each already carries its own parentheses.</summary>
    private static SqlExpr Combine(IReadOnlyList<SqlExpr> conditions)
    {
        // The caller passes at least one condition, since an empty list returns before this point.
        // For three conditions A, B and C the result is And(And(A, B), C).
        var combined = conditions[0];
        for (var i = 1; i < conditions.Count; i++)
            combined = Sql.And(combined, conditions[i]);
        return combined;
    }

    /// <summary>
    /// True when the condition is safe to evaluate outside the task body: no host parameters and
    /// no function calls. Those need the body context, which is why the early-return path exists.
    /// </summary>
    private static bool CanUseTaskWhen(SqlExpr expression)
    {
        // The root itself is prepended because includeItself is false. Without it, a condition
        // that is itself a function call would pass.
        foreach (var compound in expression.DescendentCompounds(includeSelf: false).Prepend(expression))
        {
            if (compound is SqlHostParameterName or SqlFunctionExpr)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Context variables the condition references, resolved against the orchestration's definitions.
    /// A host parameter without a definition is skipped.
    /// </summary>
    private static IReadOnlyList<EtlVariableDefinition> ReferencedVariables(
        SqlExpr expression,
        IOrchestrationConversionContext orchestrationContext)
    {
        var definitions = orchestrationContext.AllDefinitions;
        var variables = new List<EtlVariableDefinition>();
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var parameter in expression.DescendentCompounds(includeSelf: false).Prepend(expression)
                     .OfType<SqlHostParameterName>())
        {
            var name = parameter.GetName(NameFormat.Mixed);
            // Names are compared ignoring case, so @X and @x resolve once.
            if (string.IsNullOrWhiteSpace(name) || !seen.Add(name))
                continue;

            // A parameter with no matching definition is left out, so no declaration is produced
            // for it.
            var definition = definitions.FirstOrDefault(d => string.Equals(d.ConstantReference, name, StringComparison.OrdinalIgnoreCase));
            if (definition != null)
                variables.Add(definition);
        }

        return variables;
    }

    /// <summary>COALESCE so a NULL condition counts as false.</summary>
    private static SqlExpr CoalesceFalse(SqlExpr condition) => Sql.FunctionExpr(
        Sql.SingleNameExpr("COALESCE"),
        Sql.ArgumentList(new SqlArgumentBase[]
        {
            Sql.Argument(condition),
            Sql.Argument(Sql.LiteralExpr(Sql.Literal("FALSE", LiteralKind.Boolean))),
        }));

    /// <summary>
    /// Declares a context variable, typed with the Snowflake mapping, and assigns it the value
    /// read from the control table.
    /// </summary>
    private static ISqlStatement CreateLetStatement(EtlVariableDefinition variable, string scopeName)
    {
        var retrieveExpression = VariableCodeGenerationHelper.CallToRetrieveVariableFromControlTable(
            variable,
            SsisToSnowflakeTypeMapper.Instance,
            scopeName,
            applyCast: true);
        var variableValue = Sql.LocalVariableAssignExpression(
            Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
            retrieveExpression);
        var dataTypeAttribute = Sql.DataTypeAttribute(
            SsisToSnowflakeTypeMapper.Instance.GetSqlDataTypeFromSfType(variable.DataType));
        var declareStatement = Sql.LocalVariableDeclare(
            Sql.NameList(new SqlName[] { Sql.SimpleName(variable.ConstantReference) }),
            dataTypeAttribute,
            variableValue);

        // The declaration is wrapped as an inline declaration in a statement with termination.
        // This is one of the two shapes IsDeclaration accepts, so LeadingDeclarationCount counts
        // it.
        return Sql.StatementWithTermination(Sf.InlineDeclaration(declareStatement), semicolon: true);
    }
}
