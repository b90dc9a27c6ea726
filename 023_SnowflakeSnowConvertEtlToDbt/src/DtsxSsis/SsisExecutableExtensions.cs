/*
 * Extension helpers that read SSIS control-flow and package settings and turn raw node sequences
 * into name-keyed dictionaries. The Disabled and DisableEventHandlers checks all share one flag
 * parser. Variable expressions are collected into a dictionary that
 * RegisterVariablesInAdditionalInfo can take, and it reduces that dictionary to two counts under a
 * "variables" entry in the assessment builder.
 */
using System.Collections.ObjectModel;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

public static class SsisExecutableExtensions
{
    private const string VariableNameFallback = "VAR_NAME_NOT_AVAILABLE";
    private const string DtsxBooleanTrue = "True";

    public static bool IsDisabled(this DtsxControlFlowExecutable executable) =>
        executable.Disabled.IsTrue();

    public static bool IsDisabled(this DtsxEventHandler eventHandler) =>
        eventHandler.Disabled.IsTrue();

    public static bool DisablesEventHandlers(this DtsxControlFlowExecutable executable) =>
        executable.DisableEventHandlers.IsTrue();

    public static bool DisablesEventHandlers(this DtsxExecutable package) =>
        package.DisableEventHandlers.IsTrue();

    // SSIS flags are serialized as the strings "True"/"False"; "-1" and "1" also count as true.
    private static bool IsTrue(this Option<DtsxLiteral> flag)
    {
        // A missing literal yields null and reads as false; only "True" ignores case, while "-1"
        // and "1" must match exactly.
        var value = flag.Value?.Value.AsString();

        return value is not null &&
               (value.Equals(DtsxBooleanTrue, StringComparison.OrdinalIgnoreCase) ||
                value == "-1" ||
                value == "1");
    }

    public static IReadOnlyDictionary<string, string?> ToPropertyExpressionDictionary(
        this Sequence<DtsxPropertyExpression> propertyExpressions)
    {
        if (propertyExpressions.Count == 0)
        {
            // Empty input returns the shared read-only empty instance instead of allocating a
            // dictionary.
            return ReadOnlyDictionary<string, string?>.Empty;
        }

        var expressions = new Dictionary<string, string?>();

        foreach (var expression in propertyExpressions)
        {
            // Keys use the default case-sensitive comparer, and a repeated property name keeps the
            // last expression seen.
            expressions[expression.Name.Value.AsString()] =
                expression.TextContents.Value.AsString();
        }

        return expressions;
    }

    public static IReadOnlyDictionary<string, string?> ToVariablesVsExpressionsDictionary(
        this Sequence<DtsxVariable> variables)
    {
        if (variables.Count == 0)
        {
            return ReadOnlyDictionary<string, string?>.Empty;
        }

        var vars = new Dictionary<string, string?>();

        foreach (var variable in variables)
        {
            // Unnamed variables all share the fallback key, so only the last one survives and they
            // are counted once.
            var name = variable.ObjectName.Value?.Value.AsString() ?? VariableNameFallback;
            vars[name] = variable.Expression.Value?.Value.AsString();
        }

        return vars;
    }

    /// <summary>
    /// Feeds one package's variable-expression census into its assessment builder.
    /// </summary>
    public static void RegisterVariablesInAdditionalInfo(
        this IReadOnlyDictionary<string, string?> varCollection,
        string fullName,
        IEtlAssessmentBuilderForPipelineContainer assessmentBuilder)
    {
        // The two counts add up to the number of distinct keys, not to the number of declared
        // variables.
        var packageAdditionalInfo = new Dictionary<string, object>
        {
            { "withExpression", GetVarsWithExpression(varCollection) },
            { "withoutExpression", GetVarsWithoutExpression(varCollection) }
        };

        assessmentBuilder.RegisterAdditionalInfo(fullName, "variables", packageAdditionalInfo);
    }

    private static int GetVarsWithoutExpression(IReadOnlyDictionary<string, string?> variableExpressions)
    {
        // A null value means the variable had no Expression literal.
        return variableExpressions.Count(variable => variable.Value is null);
    }

    private static int GetVarsWithExpression(IReadOnlyDictionary<string, string?> variableExpressions)
    {
        return variableExpressions.Count(variable => variable.Value is not null);
    }
}
