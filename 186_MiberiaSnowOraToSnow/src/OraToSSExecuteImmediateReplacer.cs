/*
 * Rewrites EXECUTE IMMEDIATE statements not yet analyzed for dynamic SQL. The embedded code in the
 * body expression goes through OraEmbeddedTransformer, and a new SqlExecute is rebuilt with the
 * original start and options. An optional usages helper adds a warning in every case, and a failed
 * transformation keeps the original expression and adds DynamicSqlNotParsed.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSExecuteImmediateReplacer : OraToSSSingleReplaceAstDelegate<SqlExecute, SqlExecute, OraToSnowContext>
{
    /// <summary>
    /// AllowDefault lets composition succeed without an implementation, so this field may be null
    /// and is always used with ?.
    /// </summary>
    private readonly IOraDynamicSqlUsagesHelper OraDynamicSqlUsagesHelper;

    [ImportingConstructor]
    public OraToSSExecuteImmediateReplacer(
        [Import(AllowDefault = true)] IOraDynamicSqlUsagesHelper oraDynamicSqlUsagesHelper)
        => OraDynamicSqlUsagesHelper = oraDynamicSqlUsagesHelper;

    protected override bool CustomIsApplicable(SqlExecute node, OraToSnowContext context)
    {
        // Only the IMMEDIATE form qualifies. Statements already analyzed for dynamic SQL are
        // skipped so they are not rewritten twice.
        return node.ExecuteStart is SqlExecuteImmediate && !context.WasAnalyzedForDynamicSql();
    }

    protected override SqlExecute NewNode(SqlExecute node, OraToSnowContext ctx)
    {
        // The body is cast directly, so an EXECUTE IMMEDIATE reaching here is expected to have an
        // expression body. Any other body kind throws.
        var body = (SqlExecuteBodyExpr)node.ExecuteBody;
        var embedded = new OraEmbeddedTransformer<OraToSnowContext>(ctx);
        var transformed = DynamicSqlTransformationHelper<CollectDynamicOraInfoContext>
            .TransformEmbeddedCodeExpression<OraToSnowContext, OraToSnowContext>(
                body.Expr,
                ctx,
                embedded,
                out var newExpression);
        // When the transformation fails, newExpression is ignored and the untouched original
        // expression is kept.
        var executeBody = Sql.ExecuteBodyExpr(
            transformed ? newExpression : body.Expr,
            body.ExecuteOptions);
        var execute = Sql.Execute(node.ExecuteStart, executeBody);
        // The warning is added, when a usages helper is available, whether or not the transformation succeeded.
        OraDynamicSqlUsagesHelper?.AddWarning(execute, ctx);

        if (transformed) return execute;

        // The not-parsed issue marks only executes whose embedded code could not be transformed.
        EwiProcessor.AddEwiDecoration(execute, ctx, IssueName.DynamicSqlNotParsed);

        return execute;
    }
}
