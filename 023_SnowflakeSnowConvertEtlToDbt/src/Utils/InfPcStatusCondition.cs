using Miberia.AnsiSql.AST;

using Snowflake.SnowConvert.InfExpr.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

internal static class InfPcStatusCondition
{
    private const string StatusPropertyName = "Status";
    private const string PrevTaskStatusPropertyName = "PrevTaskStatus";
    private const string SucceededStatus = "SUCCEEDED";
    private const string FailedStatus = "FAILED";
    private const string GetPredecessorReturnValueFunction = "SYSTEM$GET_PREDECESSOR_RETURN_VALUE";

    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Returns null whenever any part cannot be mapped to a predecessor-status check, so callers
    /// must treat null as untranslatable.
    /// </summary>
    public static SqlExpr? TryTranslate(InfExprExpression ast, Func<string, string?> resolveDdlName)
    {
        if (TryUnwrapIifIdentity(ast, out var bare))
        {
            return TryTranslate(bare, resolveDdlName);
        }

        // AND/OR survive only when every operand recognizes to a SUCCEEDED/FAILED predicate —
        // a partial conjunction would silently reroute on the parts it could not evaluate.
        if (ast is InfExprAnd or InfExprOr)
        {
            var binary = (InfExprBinaryOperation)ast;
            var left = TryTranslate(binary.Left, resolveDdlName);
            var right = TryTranslate(binary.Right, resolveDdlName);
            if (left is null || right is null)
            {
                return null;
            }

            return ast is InfExprAnd
                ? Sql.And(left, right)
                : Sql.Or(left, right);
        }

        if (!TryMatchComparison(ast, out var taskName, out var status, out var negate))
        {
            return null;
        }

        // A task name the resolver cannot map to a DDL name makes the whole predicate
        // untranslatable.
        var ddlName = resolveDdlName(taskName);
        if (ddlName is null)
        {
            return null;
        }

        var functionCall = Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)GetPredecessorReturnValueFunction),
            Sql.ArgumentList(
                Sql.Argument(Sql.LiteralExpr(Sql.Literal((LiteralValue)ddlName)))));
        var literal = Sql.LiteralExpr(Sql.Literal((LiteralValue)status));
        // For example `T.Status <> FAILED` becomes `SYSTEM$GET_PREDECESSOR_RETURN_VALUE('<ddl>')
        // <> 'FAILED'`.
        return negate ? Sql.Different(functionCall, literal) : Sql.Eql(functionCall, literal);
    }

    // Reports whether the link condition observes the given task's final STATUS and, when it
    // does, whether at least one observation would let the link fire when the predecessor
    // FAILED (either branch of a disjunction involving that task).
    public static bool ReferencesTask(InfExprExpression ast, string taskName, out bool runsOnFailure)
    {
        runsOnFailure = false;
        var referenced = false;
        // On an unclassifiable shape both outputs are reset, so a partial walk never leaks a true
        // runsOnFailure.
        if (!CollectStatusReferences(ast, taskName, ref referenced, ref runsOnFailure))
        {
            runsOnFailure = false;
            return false;
        }

        return referenced;
    }

    // Matches the predicate forms `Task.Status/PrevTaskStatus = 'X'`,
    // `<> 'X'`, `!= 'X'`, and `^= 'X'`.
    public static bool TryMatchComparison(
        InfExprExpression ast, out string taskName, out string status, out bool negate)
    {
        taskName = string.Empty;
        status = string.Empty;
        negate = false;

        if (TryUnwrapIifIdentity(ast, out var bare))
        {
            return TryMatchComparison(bare, out taskName, out status, out negate);
        }

        if (ast is not InfExprBinaryOperation binary)
        {
            return false;
        }

        switch (binary)
        {
            case InfExprEqualsThan:
                negate = false;
                break;
            // `<>`, `!=` and `^=` are all treated as negation of the same status test.
            case InfExprNotEqualToThan or InfExprDifferent or InfExprCaretNotEqualToThan:
                negate = true;
                break;
            default:
                return false;
        }

        // Only a task property on the left is matched; `'FAILED' = T.Status` is not recognized.
        if (binary.Left is not InfExprTaskPropertyAccess access || !IsStatusProperty(access.PropertyName.Text))
        {
            return false;
        }

        if (!TryGetStatusLiteral(binary.Right, out status))
        {
            return false;
        }

        // Returns false when stripping the variable prefix leaves a blank task name.
        taskName = InfPcNameUtilities.StripVariablePrefix(access.TaskRef.Text);
        return !string.IsNullOrWhiteSpace(taskName);
    }

    // Walks the recognizable predicate skeleton — AND/OR and `iif(cond,TRUE,FALSE)` wrappers —
    // collecting references to the task of interest. Any reference shape this walk cannot
    // classify as either a status observation or an unrelated comparison makes the caller fall
    // back to the declared partial-semantics warning, because the guard-evaluation dependency
    // is then unknowable here.
    private static bool CollectStatusReferences(
        InfExprExpression ast, string taskName, ref bool referenced, ref bool runsOnFailure)
    {
        ast = InfPcWorkflowLinkSql.UnwrapParentheses(ast);
        if (ast is InfExprBinaryOperation binary and (InfExprAnd or InfExprOr))
        {
            return CollectStatusReferences(binary.Left, taskName, ref referenced, ref runsOnFailure)
                && CollectStatusReferences(binary.Right, taskName, ref referenced, ref runsOnFailure);
        }

        if (!TryMatchComparison(ast, out var matchedTask, out var status, out var negate))
        {
            // Not a recognizable comparison: accepted only when it carries no further task
            // reference (a boolean variable or literal), which the walk cannot miss.
            return InfPcLinkConditionGuardBuilder.IsVariableOnlyCondition(ast);
        }

        // Comparisons on other tasks are classified and accepted but do not mark a reference.
        if (!string.Equals(matchedTask, taskName, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        referenced = true;
        var matchesFailed = string.Equals(status, FailedStatus, StringComparison.Ordinal);
        // The link fires on failure when it tests `= FAILED` or `<> SUCCEEDED`; in those cases
        // matchesFailed equals !negate, so `fires` is false and runsOnFailure is set. The name
        // `fires` reads the opposite way.
        var fires = matchesFailed == negate;
        if (!fires)
        {
            runsOnFailure = true;
        }

        return true;
    }

    private static bool TryUnwrapIifIdentity(InfExprExpression ast, out InfExprExpression inner)
    {
        inner = ast;
        // Only `iif(x, TRUE, FALSE)` is an identity; any other iif, including `iif(x, FALSE,
        // TRUE)`, is left as it is.
        if (ast is not InfExprCall call
            || !string.Equals(call.FunctionName.Text, "iif", StringComparison.OrdinalIgnoreCase)
            || call.Args.Count != 3
            || !IsBooleanName(call.Args[1], "TRUE") || !IsBooleanName(call.Args[2], "FALSE"))
        {
            return false;
        }

        inner = InfPcWorkflowLinkSql.UnwrapParentheses(call.Args[0]);
        return true;
    }

    private static bool IsBooleanName(InfExprExpression expression, string name)
        => expression is InfExprIdAccess idAccess
            && string.Equals(idAccess.Id.Text, name, StringComparison.OrdinalIgnoreCase);

    private static bool IsStatusProperty(string propertyName)
        => string.Equals(propertyName, StatusPropertyName, StringComparison.OrdinalIgnoreCase)
            || string.Equals(propertyName, PrevTaskStatusPropertyName, StringComparison.OrdinalIgnoreCase);

    private static bool TryGetStatusLiteral(InfExprExpression expr, out string status)
    {
        status = string.Empty;
        var text = (expr as InfExprIdAccess)?.Id.Text;
        if (text is null)
        {
            return false;
        }

        // Status words are matched by case and surrounding whitespace is ignored, and only
        // SUCCEEDED and FAILED are recognized.
        var normalized = text.Trim().ToUpperInvariant();
        if (normalized == SucceededStatus || normalized == FailedStatus)
        {
            status = normalized;
            return true;
        }

        return false;
    }
}
