/*
 * Rewrites a statement that carries a recognized DBMS_SQL decoration into Snowflake-script
 * statements. CanRewrite gates the work and Rewrite dispatches on the decoration kind. Parse calls
 * build an EXECUTE IMMEDIATE (DDL) or an assignment of the statement text to the handle variable
 * (DML). Execute calls then either assign 0 (DDL) or run the handle's text with USING binds and
 * assign SQLROWCOUNT (DML). The statement text comes from the call's second argument, through
 * substituted text, rebuilt grafted segments, or embedded-code translation.
 */
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.Script.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Tree;
using Miberia.Snow.Assessment;
using SelveDor.Lineage;
using Zenletia.Common.AST;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Turns a recognized <c>DBMS_SQL</c> protocol call into the Snowflake <c>EXECUTE IMMEDIATE</c> pipeline.
/// </summary>
/// <remarks>
/// Performs the dynamic text-to-SQL transformation: the recognized statement expression is translated with
/// the shared <see cref="DynamicSqlTransformationHelper"/>/<see cref="OraEmbeddedTransformer"/>, then wrapped
/// in a generated <c>EXECUTE IMMEDIATE</c> body. Pure SOURCE ORACLE AST transformation. <see cref="Rewrite"/>
/// returns one or more statements, or none for removable protocol calls.
/// </remarks>
public static class OraDbmsSqlPipelineRewriter
{
    private static OraEmit Ora
        => OraEmit.Instance;

    private static SqlEmit Sql
        => SqlEmit.Instance;

    /// <summary>
    /// True only for Snowflake-script targets whose decoration exists and whose kind is neither
    /// None nor HandleDeclaration, so RemovedCall and every parse or execute kind qualify.
    /// </summary>
    internal static bool CanRewrite(OraStat node, OraToSnowContext context)
    {
        if (!context.IsSnowScriptTarget())
        {
            return false;
        }

        var rewrite = OraDecorations.GetDbmsSqlRewrite(node, context.ItemInstance);
        if (rewrite == null)
        {
            return false;
        }

        return rewrite.Kind != OraDbmsSqlRewriteKind.None
            && rewrite.Kind != OraDbmsSqlRewriteKind.HandleDeclaration;
    }

    /// <summary>
    /// With no decoration or an unmatched kind the node comes back unchanged, while RemovedCall
    /// returns an empty array and drops the statement.
    /// </summary>
    internal static OraStat[] Rewrite(OraStat node, OraToSnowContext ctx, IEwiProcessor ewiProcessor)
    {
        var rewrite = OraDecorations.GetDbmsSqlRewrite(node, ctx.ItemInstance);
        if (rewrite == null)
        {
            return [node];
        }

        return rewrite.Kind switch
        {
            OraDbmsSqlRewriteKind.RemovedCall => [],
            OraDbmsSqlRewriteKind.ParseDdl => BuildParseDdl(node, rewrite, ctx, ewiProcessor),
            OraDbmsSqlRewriteKind.ParseDml => BuildParseDml(node, rewrite, ctx, ewiProcessor),
            OraDbmsSqlRewriteKind.ExecuteDdl => BuildExecuteDdl(node),
            OraDbmsSqlRewriteKind.ExecuteDml => BuildExecuteDml(node, rewrite),
            _ => [node],
        };
    }

    private static OraStat[] BuildParseDdl(OraStat node, OraDbmsSqlRewrite rewrite, OraToSnowContext ctx, IEwiProcessor ewiProcessor)
    {
        // DDL cannot be prepared in Snowflake and cannot returned cursor data; keep it executable as EXECUTE IMMEDIATE.
        var statementExpr = GetStatementExpression(node, rewrite, ctx, ewiProcessor);
        if (statementExpr == null)
        {
            return [node];
        }

        var executeExpr = statementExpr;
        // A bare variable holding the text is wrapped as a host parameter so the EXECUTE IMMEDIATE
        // body refers to the variable instead of naming it as SQL text.
        if (statementExpr is SqlExprName nameExpr)
        {
            executeExpr = Sql.HostParameterName(Sql.SingleNameExpr(nameExpr.GetName(NameFormat.Ansi)), default);
        }

        var body = Sql.ExecuteBodyExpr(executeExpr);
        return [Ora.Stat(Sql.Execute(Sql.ExecuteImmediate(), body), true)];
    }

    /// <summary>
    /// DML is not run here; the translated text is stored in the handle variable so that
    /// BuildExecuteDml can execute it through the handle later.
    /// </summary>
    private static OraStat[] BuildParseDml(OraStat node, OraDbmsSqlRewrite rewrite, OraToSnowContext ctx, IEwiProcessor ewiProcessor)
    {
        var statementExpr = GetStatementExpression(node, rewrite, ctx, ewiProcessor);
        if (statementExpr == null)
        {
            return [node];
        }

        var target = Ora.PlExpressionTarget(Sql.SingleNameExpr(rewrite.HandleName));
        var assignment = Ora.PlAssignmentStatement(target, statementExpr);
        return [Ora.Stat(assignment, true)];
    }

    /// <summary>
    /// The DDL already ran at the parse step, so the original assignment keeps its target but now
    /// receives literal 0; a non-assignment statement is left as is.
    /// </summary>
    private static OraStat[] BuildExecuteDdl(OraStat node)
    {
        if (node.Stat is not OraPlAssignmentStatement assignment)
        {
            return [node];
        }

        var reset = assignment.Copy(null, Sql.LiteralExpr(0));
        return [Ora.Stat(reset, true)];
    }

    private static OraStat[] BuildExecuteDml(OraStat node, OraDbmsSqlRewrite rewrite)
    {
        if (node.Stat is not OraPlAssignmentStatement assignment)
        {
            return [node];
        }

        // The handle variable is used as a host parameter and its text is executed with any bind
        // values.
        var handleExpr = Sql.HostParameterName(Sql.SingleNameExpr(rewrite.HandleName));
        var body = Sql.ExecuteBodyExpr(handleExpr, BuildExecuteOptions(rewrite));
        var execute = Ora.Stat(Sql.Execute(Sql.ExecuteImmediate(), body), true);

        // The execute statement must come first in the returned array so that SQLROWCOUNT reflects
        // it when copied into the original assignment's target.
        var countTarget = Sql.SingleNameExpr("SQLROWCOUNT");
        var reset = Ora.Stat(assignment.Copy(null, countTarget), true);
        return [execute, reset];
    }

    /// <summary>
    /// Returns null when there are no binds, so the body gets no USING clause; for bind names [a,
    /// b] it yields one USING clause listing a then b in that order.
    /// </summary>
    private static SqlExecuteBodyOption[]? BuildExecuteOptions(OraDbmsSqlRewrite rewrite)
    {
        if (rewrite.BindValueNames.Count == 0)
        {
            return null;
        }

        var usingItems = new List<ISqlUsingItem>();
        foreach (var bindName in rewrite.BindValueNames)
        {
            usingItems.Add(Sql.UsingItem(Sql.SingleNameExpr(bindName)));
        }

        var usingClause = Sql.Using(true, usingItems, true);
        return [Sql.ExecuteBodyUsing(usingClause)];
    }

    /// <summary>
    /// Returns null unless the node is a procedure call with at least two arguments; callers then
    /// keep the node unchanged, and argument index 1 supplies the statement text.
    /// </summary>
    private static SqlExpr? GetStatementExpression(OraStat node, OraDbmsSqlRewrite rewrite, OraToSnowContext ctx, IEwiProcessor ewiProcessor)
    {
        if (node.Stat is not OraPlProcedureCall call)
        {
            return null;
        }
        var parameterList = call.ParameterList;
        if (!parameterList.HasValue || parameterList.Value.Arguments.Count < 2)
        {
            return null;
        }

        var sourceExpr = parameterList.Value.Arguments[1].GetExpr();
        if (sourceExpr == null)
        {
            return null;
        }

        // For example, substituted text It's becomes the literal 'It''s'.
        if (rewrite.HasSubstitutedStatementText)
        {
            // The helper already collected only the statement argument and substituted concatenation chains.
            sourceExpr = Sql.LiteralExpr(Sql.Literal(EscapeQuotes(rewrite.StatementText)));
        }
        else
        {
            // A rebuilt grafted expression is returned directly and skips both the embedded-code
            // transform and the operand translation.
            var protocolRebuilt = RebuildGraftedStatementExpression(sourceExpr);
            if (protocolRebuilt != null)
            {
                return protocolRebuilt;
            }
        }

        var transformationContext = new OraEmbeddedTransformer<OraToSnowContext>(ctx);
        var statementExpr = sourceExpr;
        // If the embedded transform reports failure, the source expression is used untransformed.
        if (DynamicSqlTransformationHelper<CollectDynamicOraInfoContext>.TransformEmbeddedCodeExpression(
            sourceExpr,
            ctx,
            transformationContext,
            out var transformed))
        {
            statementExpr = transformed!;
        }

        return TranslateInterpolatedOperands(statementExpr, ctx, ewiProcessor);
    }

    /// <summary>
    /// Only concatenation trees are walked; a new concatenation is built only when an operand
    /// changed, otherwise the original instance is returned.
    /// </summary>
    private static SqlExpr TranslateInterpolatedOperands(SqlExpr statementExpr, OraToSnowContext ctx, IEwiProcessor ewiProcessor)
    {
        if (statementExpr is not SqlConcatenation concatenation)
        {
            return statementExpr;
        }

        var left = TranslateInterpolatedOperand(concatenation.Left, ctx, ewiProcessor);
        var right = TranslateInterpolatedOperand(concatenation.Right, ctx, ewiProcessor);
        if (ReferenceEquals(left, concatenation.Left) && ReferenceEquals(right, concatenation.Right))
        {
            return statementExpr;
        }

        return Sql.Concatenation(left, right);
    }

    private static SqlExpr TranslateInterpolatedOperand(SqlExpr operand, OraToSnowContext ctx, IEwiProcessor ewiProcessor)
    {
        if (operand is SqlConcatenation)
        {
            return TranslateInterpolatedOperands(operand, ctx, ewiProcessor);
        }

        // Literal operands are already SQL text and need no translation.
        if (operand is SqlLiteralExpr)
        {
            return operand;
        }

        // Other operands go through the full Oracle-to-Snowflake transform, and a result that is
        // not a SqlExpr also falls back to the original operand.
        IAst executable = operand;
        try
        {
            OraToSnowTransformationUtils.ApplyTransformToSnow(ref executable, ctx, ewiProcessor, ctx.LocationService, operand);
        }
        catch (System.Exception)
        {
            // Preserve the graft when a recognized interpolation is not yet executable.
            return operand;
        }

        return executable as SqlExpr ?? operand;
    }

    private static SqlExpr? RebuildGraftedStatementExpression(SqlExpr sourceExpr)
    {
        // Applies only to dynamic blocks that lack a single literal source but expose segments;
        // any other input yields null.
        if (sourceExpr is not SqlDynamicSqlBlockExpr blockExpr
            || DynamicSqlLiteralSourceReader.TryGetLiteralSource(blockExpr, out _)
            || !DynamicSqlLiteralSourceReader.TryGetSourceSegments(blockExpr, out var segments))
        {
            return null;
        }

        SqlExpr? rebuilt = null;
        foreach (var segment in segments!)
        {
            var segmentExpr = BuildSegmentExpression(segment);
            // Folds segments to the left, so segments s1, s2, s3 become (s1 || s2) || s3; with no
            // segments the result stays null.
            rebuilt = rebuilt == null
                ? segmentExpr
                : Sql.Concatenation(rebuilt, segmentExpr);
        }

        return rebuilt;
    }

    private static SqlExpr BuildSegmentExpression(DynamicSqlSourceSegment segment)
    {
        // Variable segments become name references, and text segments become quoted literals with
        // escaped quotes.
        return segment.IsVariable
            ? Sql.SingleNameExpr(segment.Value)
            : Sql.LiteralExpr(Sql.Literal(EscapeQuotes(segment.Value)));
    }

    /// <summary>
    /// Doubles each single quote with ordinal matching so the text fits inside a SQL string
    /// literal.
    /// </summary>
    private static string EscapeQuotes(string statementText)
        => statementText.Replace("'", "''", System.StringComparison.Ordinal);
}
