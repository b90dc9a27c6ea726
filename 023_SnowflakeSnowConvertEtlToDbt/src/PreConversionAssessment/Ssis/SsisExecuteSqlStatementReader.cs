using System;
using System.Linq;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis;

public sealed class SsisExecuteSqlStatementReader
{
    private readonly SsisPathExpressionEvaluator variables = new();

    // An inline SqlStatementSource holds the SQL itself — trim it so the report does not echo surrounding
    // whitespace — while a variable-sourced one holds only the variable's name, which is resolved through
    // the given callback. Whitespace only counts as absent.
    public static string StatementOf(DtsxSqlTaskData task, Func<string, string> variableValue)
    {
        var sqlStatement = task.SqlStatementSource.Value?.Value.AsString()?.Trim();
        if (string.IsNullOrEmpty(sqlStatement))
        {
            return null;
        }

        return SsisExecuteSqlTaskUtils.IsVariableSourced(task) ? variableValue(sqlStatement) : sqlStatement;
    }

    /// <summary>
    /// Instance overload binds the callback to this task's variable scopes, so a variable-sourced
    /// statement resolves against the scopes enclosing the task, not the whole package.
    /// </summary>
    public string StatementOf(DtsxSqlTaskData task, DtsxControlFlowExecutable node, SsisPreConversionAssessmentContext ctx)
    {
        return StatementOf(task, reference => VariableValue(reference, node, ctx));
    }

    public string VariableValue(string reference, DtsxControlFlowExecutable task, SsisPreConversionAssessmentContext ctx)
    {
        // Without a package there are no scopes to search, and project variables and package
        // parameters are not declared in executables, so these go to the shared path evaluator.
        if (ctx.Package == null
            || SsisVariableReferenceUtils.IsProjectVariable(reference)
            || SsisVariableReferenceUtils.IsPackageParameter(reference))
        {
            return variables.VariableValue(reference, ctx);
        }

        // Scopes enclosing the task are searched, so an inner declaration can shadow an outer one
        // of the same name.
        var variableScopes = SsisEmbeddedSqlEnumerator.VariableScopes(task, ctx.ExecutableParents, ctx.Package);
        var declared = SsisEmbeddedSqlEnumerator.DeclaredVariable(reference, variableScopes);
        if (declared == null)
        {
            return null;
        }

        // A plain variable yields its first stored value, or null when it has none.
        if (!SsisLiteralParsingUtils.ParseBool(declared.EvaluateAsExpression))
        {
            return declared.VariableValue.FirstOrDefault()?.TextContents.Value?.AsString();
        }

        // A variable evaluated as an expression holds SSIS expression text; evaluate it so the statement
        // is shown as its resolved text.
        var expressionText = declared.Expression.Value?.Value.AsString();
        // A blank expression counts as no value rather than being evaluated.
        if (string.IsNullOrWhiteSpace(expressionText))
        {
            return null;
        }

        return variables.EvaluateText(expressionText, ctx);
    }
}
