using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfExpr.AST;
using Snowflake.SnowConvert.InfExpr.Parser;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Builds the variable guard committed into the orchestrator DBT script just before a
/// variable-driven workflow link is translated as a call to its subtask. When the condition
/// does not hold, the guard sets the pde_st.RETURN_VALUE override to 'SKIPPED' (consumed by
/// the subtask EXEC logging) and returns, replicating the original runtime per-link condition evaluation.
/// </summary>
public static class InfPcLinkConditionGuardBuilder
{
    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>Returns true when every variable reference in the expression is a user-defined workflow variable (no built-in PowerCenter variables).</summary>
    public static bool IsVariableOnlyCondition(InfExprExpression? ast)
    {
        if (ast is null)
        {
            return false;
        }

        if (!IsVariableOnlyBoolean(ast))
        {
            return false;
        }

        return ast.DescendentCompounds(false)
            .OfType<InfExprVarRefAccess>()
            .Any();
    }

    private static bool IsVariableOnlyBoolean(InfExprExpression ast)
    {
        ast = InfPcWorkflowLinkSql.UnwrapParentheses(ast);

        if (ast is InfExprAnd or InfExprOr)
        {
            // A boolean connective of variable comparisons is still variable-only, e.g.
            // ($$Process_Type = '2' OR $$Process_Type = '3') - a guard that applies regardless
            // of the status key.
            return IsVariableOnlyBoolean(((InfExprBinaryOperation<InfExprOperator>)ast).Left)
                && IsVariableOnlyBoolean(((InfExprBinaryOperation<InfExprOperator>)ast).Right);
        }

        if (ast is not InfExprBinaryOperation binary)
        {
            return false;
        }

        if (binary is not (InfExprEqualsThan or InfExprNotEqualToThan or InfExprDifferent or InfExprCaretNotEqualToThan))
        {
            return false;
        }

        var compounds = ast.DescendentCompounds(false).ToList();
        if (compounds.OfType<InfExprTaskPropertyAccess>().Any())
        {
            return false;
        }

        var varRefs = compounds.OfType<InfExprVarRefAccess>().ToList();
        if (varRefs.Count == 0)
        {
            return false;
        }

        return varRefs.All(v => !InfPcNameUtilities.IsBuiltInVariable(v.VarRef.Text));
    }

    /// <summary>
    /// Splits a compound condition that mixes exactly one task-status comparison with one or
    /// more variable-only comparisons (joined by AND) into its two sides. The status side stays
    /// as a SQL WHEN branch; the variable-only side becomes an IF guard. Returns false when the
    /// condition is not of that mixed shape or when any conjunct does not fit either side.
    /// </summary>
    public static bool TrySplitMixedStatusAndVariable(
        InfExprExpression? ast,
        [NotNullWhen(true)] out InfExprExpression? statusExpr,
        [NotNullWhen(true)] out InfExprExpression? variableExpr)
    {
        statusExpr = default;
        variableExpr = default;

        var conjuncts = new List<InfExprExpression>();
        if (!TryFlattenAnd(ast, conjuncts) || conjuncts.Count < 2)
        {
            return false;
        }

        var statusSide = new List<InfExprExpression>();
        var variableSide = new List<InfExprExpression>();

        foreach (var conjunct in conjuncts)
        {
            var unwrapped = InfPcWorkflowLinkSql.UnwrapParentheses(conjunct);
            if (IsStatusComparison(unwrapped))
            {
                statusSide.Add(unwrapped);
                continue;
            }

            if (IsVariableOnlyCondition(unwrapped))
            {
                variableSide.Add(unwrapped);
                continue;
            }

            return false;
        }

        if (statusSide.Count != 1 || variableSide.Count == 0)
        {
            return false;
        }

        statusExpr = statusSide[0];
        variableExpr = variableSide[0];
        return true;
    }

    /// <summary>
    /// Returns the variable comparison parts of a link condition: the whole condition when it is
    /// variable-only, or every AND part that compares a user-defined variable when the condition
    /// also holds a task-status comparison. Returns false for any other condition.
    /// </summary>
    public static bool TryGetVariableGuardParts(
        InfExprExpression? ast,
        [NotNullWhen(true)] out IReadOnlyList<InfExprExpression>? parts)
    {
        if (IsVariableOnlyCondition(ast))
        {
            parts = [ast!];
            return true;
        }

        var conjuncts = new List<InfExprExpression>();
        if (!TryFlattenAnd(ast, conjuncts))
        {
            parts = null;
            return false;
        }

        var variableParts = new List<InfExprExpression>();
        var hasStatusPart = false;
        foreach (var conjunct in conjuncts)
        {
            var unwrapped = InfPcWorkflowLinkSql.UnwrapParentheses(conjunct);
            if (IsStatusComparison(unwrapped))
            {
                hasStatusPart = true;
                continue;
            }

            if (IsVariableOnlyCondition(unwrapped))
            {
                variableParts.Add(unwrapped);
                continue;
            }

            parts = null;
            return false;
        }

        if (!hasStatusPart || variableParts.Count == 0)
        {
            parts = null;
            return false;
        }

        parts = variableParts;
        return true;
    }

    private static bool TryFlattenAnd(InfExprExpression ast, List<InfExprExpression> conjuncts)
    {
        ast = InfPcWorkflowLinkSql.UnwrapParentheses(ast);
        if (ast is InfExprAnd and)
        {
            return TryFlattenAnd(and.Left, conjuncts) && TryFlattenAnd(and.Right, conjuncts);
        }

        conjuncts.Add(ast);
        return true;
    }

    private static bool IsStatusComparison(InfExprExpression ast)
    {
        return InfPcStatusCondition.TryMatchComparison(ast, out _, out _, out _);
    }

    /// <summary>
    /// Builds the guard for the orchestrator script of <paramref name="task"/>, or an empty
    /// list when none of the task's evaluated workflow input links carries a variable condition.
    /// </summary>
    public static IReadOnlyList<ISqlStatement> BuildGuardStatements(
        IOrchestratorTask task,
        IOrchestratorTaskTranslationContext context)
    {
        if (!TryFindVariableOnlyCondition(task, context, out var parts, out var scope))
        {
            return Array.Empty<ISqlStatement>();
        }

        return BuildGuardForConditions(parts, scope);
    }

    /// <summary>
    /// Whether any evaluated incoming workflow link of <paramref name="task"/> carries a
    /// variable condition, i.e. a guard that BuildGuardStatements would emit.
    /// </summary>
    public static bool HasVariableOnlyIncomingCondition(
        IOrchestratorTask task,
        IOrchestratorTaskTranslationContext context)
    {
        return TryFindVariableOnlyCondition(task, context, out _, out _);
    }

    private static bool TryFindVariableOnlyCondition(
        IOrchestratorTask task,
        IOrchestratorTaskTranslationContext context,
        [NotNullWhen(true)] out IReadOnlyList<InfExprExpression>? parts,
        [NotNullWhen(true)] out string? scope)
    {
        parts = null;
        scope = null;

        var pipeline = context.OrchestratorPipeline;
        if (pipeline is null || string.IsNullOrWhiteSpace(context.OrchestratorName))
        {
            return false;
        }

        var incomingEdges = pipeline.Edges
            .Where(edge => string.Equals(edge.To.Id, task.Name, StringComparison.OrdinalIgnoreCase));

        var treatsInputLinksAsAnd = TreatsInputLinksAsAnd(task, pipeline);
        var collected = new List<InfExprExpression>();
        var seenEnabledLink = false;
        foreach (var edge in incomingEdges)
        {
            if (!edge.TryGetMetadata("LinkCondition", out var condition)
                || string.IsNullOrWhiteSpace(condition))
            {
                continue;
            }

            if (edge.From.Element is IDisabledOrchestratorTask)
            {
                continue;
            }

            if (!treatsInputLinksAsAnd && seenEnabledLink)
            {
                break; // OR input: only the first enabled link is evaluated at runtime
            }

            seenEnabledLink = true;

            var ast = new InfExprParser().ParseExpr(condition.Trim(), default);
            if (ast is null
                || !TryGetVariableGuardParts(ast, out var variableParts))
            {
                continue;
            }

            collected.AddRange(variableParts);
        }

        if (collected.Count == 0)
        {
            return false;
        }

        parts = collected;
        scope = context.OrchestratorName;
        return true;
    }

    /// <summary>True unless the workflow task metadata forces OR semantics over its input links.</summary>
    public static bool TreatsInputLinksAsAnd(IOrchestratorTask task, DagPipeline<IOrchestratorTask> pipeline)
    {
        var node = pipeline.Nodes.FirstOrDefault(candidate =>
            string.Equals(candidate.Id, task.Name, StringComparison.OrdinalIgnoreCase));
        if (node is null || !node.TryGetMetadata("TreatInputLinkAsAnd", out var metadataValue))
        {
            return true; // PowerCenter default: input links are joined with AND
        }

        return !string.Equals(metadataValue, "NO", StringComparison.OrdinalIgnoreCase);
    }

    private static IReadOnlyList<ISqlStatement> BuildGuardForConditions(
        IReadOnlyList<InfExprExpression> parts,
        string scope)
    {
        var statements = new List<ISqlStatement>();

        // Declare each variable used by the conditions, resolved from the global control table.
        var variableNames = parts
            .SelectMany(part => part.DescendentCompounds(false))
            .OfType<InfExprVarRefAccess>()
            .Select(v => InfPcNameUtilities.StripVariablePrefix(v.VarRef.Text))
            .Where(name => !string.IsNullOrEmpty(name))
            .Distinct(StringComparer.OrdinalIgnoreCase);

        var translationVariables = new List<EtlVariableReference>();
        foreach (var name in variableNames)
        {
            var varName = name.ToLowerInvariant();
            var expression = VariableCodeGenerationHelper.BuildGetControlVariableUdfCallFromLiteral(name, scope);
            statements.Add(VariableCodeGenerationHelper.CreateVarcharLetStatement(varName, expression));
            translationVariables.Add(new EtlVariableReference
            {
                ReferencedVariable = new EtlVariableDefinition { Name = varName },
            });
        }

        var translator = new InformaticaExpressionTranslator();
        var translationContext = new InformaticaExpressionTranslator.TranslationContext(
            null,
            Snowflake.SnowConvert.EtlToDbt.Constants.InformaticaFunctionMappings.FunctionMappings,
            null,
            null,
            translationVariables,
            null,
            null,
            isControlFlowContext: true,
            null,
            null,
            null,
            scope);

        SqlExpr guardCondition = null;
        foreach (var part in parts)
        {
            var partExpr = translator.Translate(part, translationContext);
            guardCondition = InfPcWorkflowLinkSql.CombineAnd(guardCondition, partExpr);
        }

        if (guardCondition is null)
        {
            return Array.Empty<ISqlStatement>();
        }

        var statusOverride = InfPcWorkflowLinkSql.BuildSetReturnValueStatement("SKIPPED");

        var skippedReturn = Sql.StatementWithTermination(
            Sql.ReturnStatement(Sql.LiteralExpr(Sql.Literal("SKIPPED"))),
            true);

        // COALESCE(guardCondition, FALSE) avoids the Snowflake "IF condition must not be NULL"
        // error when a variable written by a not-yet-run task evaluates to NULL.
        var coalescedCondition = Sql.ParenthesizedBooleanValueExpression(
            Sql.Not(
                Sql.FunctionExpr(
                    Sql.SingleNameExpr((SqlIdent)"COALESCE"),
                    Sql.ArgumentList(new SqlArgumentBase[]
                    {
                        Sql.Argument(guardCondition),
                        Sql.Argument(Sql.LiteralExpr(Miberia.AnsiSql.AST.SqlEmitExt.Literal(Sql, "FALSE", Miberia.AnsiSql.AST.LiteralKind.Bool))),
                    }))));

        var ifStatement = Sql.IfStatement(
            coalescedCondition,
            new ISqlStatement[] { statusOverride, skippedReturn });

        statements.Add(Sql.StatementWithTermination(ifStatement, true));

        return statements;
    }
}
