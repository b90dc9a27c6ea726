/*
 * Rewrites EXECUTE inside a procedure into EXECUTE IMMEDIATE, trying to transform dynamic SQL
 * written as an expression and keeping the original text when that fails. Every rewritten
 * statement goes through the injected usages helper's AddWarning. When no transformation happened,
 * the statement also gets a dynamic-SQL replacement issue.
 */
namespace Miberia.Snow.RSToSnow;

using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.PgToSnow;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSToSSExecuteReplacer : SingleReplaceAstDelegate<SqlExecute, SqlExecute, RSToSnowContext>
{
    /// <summary>
    /// MEF supplies this through the importing constructor, and AllowDefault lets the import be
    /// absent.
    /// </summary>
    private readonly IPgDynamicSqlUsagesHelper PgDynamicSqlUsagesHelper;

    [ImportingConstructor]
    public RSToSSExecuteReplacer(
        [Import(AllowDefault = true)] IPgDynamicSqlUsagesHelper pgDynamicSqlUsagesHelper)
    {
        this.PgDynamicSqlUsagesHelper = pgDynamicSqlUsagesHelper;
    }

    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlExecute node, RSToSnowContext context)
    {
        // It applies only inside a procedure, and only while the context is not marked as already
        // analyzed for dynamic SQL.
        return context.IsInsideProcedure && !Decorations.WasAnalyzedForDynamicSql(context);
    }

    protected override SqlExecute NewNode(SqlExecute node, RSToSnowContext ctx)
    {
        SqlExecute ss;
        var transformed = false;
        if (node.ExecuteBody is SqlExecuteBodyName bodyName)
        {
            var varName = (bodyName.Name as ISqlName)?.GetName(NameFormat.SimpleQualified) ?? string.Empty;
            // A variable body counts as transformed unless DontExecuteVariable maps its
            // simple-qualified name to true. A missing name, or a mapping to false, counts as
            // transformed.
            transformed = !ctx.DontExecuteVariable.TryGetValue(varName, out var dontExecute) || !dontExecute;

            ss = node.Copy(Sql.ExecuteImmediate(), null, ctx);
        }
        else
        {
            // Any body that is not a name is cast to an expression body.
            var body = (SqlExecuteBodyExpr)node.ExecuteBody;
            var transformer = new RSEmbeddedTransformer<RSToSnowContext>(ctx);

            SqlExpr resultSqlExpr = default;
            transformed = DynamicSqlTransformationHelper<CollectDynamicRSInfoContext>
                .TransformEmbeddedCodeExpression(body.Expr, ctx, transformer, out resultSqlExpr);

            // When the transformation fails, the original expression is kept; the execute options
            // are carried over either way.
            var newBodyExpr = Sql.ExecuteBodyExpr(transformed ? resultSqlExpr : body.Expr, body.ExecuteOptions);
            ss = Sql.Execute(Sql.ExecuteImmediate(), newBodyExpr);
        }

        this.PgDynamicSqlUsagesHelper.AddWarning(ss, ctx);

        // Flag the statement when its dynamic SQL could not be transformed.
        if (transformed)
        {
            return ss;
        }
        this.EwiProcessor.AddEwiDecoration(ss, ctx, IssueName.DynamicSqlReplacementFailure);

        return ss;
    }
}
