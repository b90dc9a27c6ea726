/*
 * Rewrites the mode keyword of a procedure parameter in the Snow SQL output. It runs only when the
 * procedure is not being moved to SnowScript. An OUT or INOUT mode is kept and decorated only when
 * the context asks for SnowScript migration. In every other case the new node is null. The
 * decoration depends on whether the procedure declares dynamic result sets.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Snow.Issues;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdParameterModeReplacer : TdSingleReplaceAstDelegate<SqlParameterMode, SqlParameterMode, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    protected override bool IsApplicable(SqlParameterMode node, T12ToSnowReplacerContext context)
    {
        return !context.ShouldMigrateToSnowScript;
    }

    protected override SqlParameterMode NewNode(SqlParameterMode node, T12ToSnowReplacerContext ctx)
    {
        // Starts as the original node so the SnowScript branch returns the mode unchanged, only
        // decorated.
        SqlParameterMode result = node;

        switch (node.Keyword.Kind)
        {
            case Keyword.Out:
            case Keyword.InOut:
                {
                    // With IsApplicable as written this flag is false here, so OUT and INOUT also
                    // reach the null branch.
                    if (ctx.ShouldMigrateToSnowScript)
                    {
                        GetParameterDeclarationToSnowScriptEwi(result, ctx);
                    }
                    else
                    {
                        result = null!;
                    }
                    break;
                }
            default:
                // Plain IN and any other mode get null as well.
                result = null!;
                break;

        }

        return result!;
    }

    private void GetParameterDeclarationToSnowScriptEwi(SqlParameterMode result, T12ToSnowReplacerContext ctx)
    {
        // When the procedure also has dynamic result sets, the mode gets an EWI with the fixed
        // message instead of being commented out.
        if (ctx.NumberOfDynamicResultSets > 0)
        {
            const string errorMessage = "OUTPUT PARAMETERS ALONG WITH DYNAMIC RESULT SET";
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.SupportedOutArgumentParameters, default, errorMessage);
        }
        else
        {
            // Otherwise the mode is commented out in the printed output of the current item.
            PrettyPrinter.CommentOut(ctx.ItemInstance, result);
        }
    }
}
