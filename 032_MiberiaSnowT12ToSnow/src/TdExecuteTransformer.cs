/*
 * Turns a named EXECUTE statement into JavaScript in one of three ways. IsApplicable admits only
 * bodies that resolve to a name. Transform reads the full name and checks whether the context
 * marks it as not to be executed. A macro becomes a printed CALL statement that a JS helper runs.
 * A name marked in the context is commented out with an issue. Any other name becomes an exec
 * helper expression statement. In every branch the visitor then skips the node's children.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.Snow.T12ToSnow;

/*
EXECUTE <macro_name> [ ( value_expression [,...] ) ] ;
*/
/// <summary>
/// Execute Statement transformer to JavaScript
/// </summary>
[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdExecuteTransformer : TdBaseTransformAstDelegate<SqlExecute, T12ToJsTransformerContext>
{
    private readonly ITdDynamicSqlUsagesHelper TdDynamicSqlUsagesHelper;

    /// <summary>
    /// With AllowDefault set, MEF passes null instead of failing composition when no
    /// ITdDynamicSqlUsagesHelper export exists.
    /// </summary>
    [ImportingConstructor]
    public TdExecuteTransformer([Import(AllowDefault = true)] ITdDynamicSqlUsagesHelper tdDynamicSqlUsagesHelper)
    {
        TdDynamicSqlUsagesHelper = tdDynamicSqlUsagesHelper;
    }

    /// <summary>
    /// Determines whether this instance is applicable.
    /// </summary>
    /// <param name="delegator">The <see cref="SqlExecute"/> delegator.</param>
    /// <param name="context">The context.</param>
    /// <returns></returns>
    protected override bool IsApplicable(SqlExecute delegator, T12ToJsTransformerContext context)
    {
        // A body that is not an ISqlNamedElement yields null through the cast and is rejected,
        // which leaves literal and concatenated bodies to the other EXECUTE delegates.
        return (delegator.ExecuteBody as ISqlNamedElement)?.GetName() != null;
    }

    /// <summary>
    /// Transforms the specified node.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="target">The target.</param>
    /// <param name="ctx">The CTX.</param>
    protected override void Transform(SqlExecute node, IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        JSEmit js = JSEmit.Instance;
        SqlEmit sql = SqlEmit.Instance;
        SqlExecuteBodyArgumentList executeBodyArgumentList = node.ExecuteBody.ArgumentList;

        // Both null-conditionals fall back to an empty string, so the lookup below always gets a
        // string key.
        var fullProcedureName = (node.ExecuteBody as ISqlNamedElement)?.GetName()?.GetName() ?? string.Empty;

        // A name missing from the map counts as executable; because the macro check comes first,
        // this flag only affects non-macro names.
        var dontExecute = ctx.DontExecuteVariable.ContainsKey(fullProcedureName) && ctx.DontExecuteVariable[fullProcedureName];

        if (TdToSnowTransformationUtilities.IsExecuteMacro(node, ctx.SymbolResolver))
        {
            TdNameProvider nameProvider = new(
                ctx.CustomSchemaName,
                ctx.CustomDatabaseName,
                string.Empty,
                false,
                false);

            // An EXECUTE without parentheses gets an empty argument list, so "EXECUTE m;" becomes
            // a CALL with no arguments.
            var printStatement = sql.Call(
                sql.RoutineInvocation(
                    nameProvider.GetNewName(
                        sql.SimpleName(fullProcedureName),
                        ctx.IsScript
                    ),
                    executeBodyArgumentList?.ArgumentList ?? sql.ArgumentList()
                )
            );
            // The SQL is printed to text first, because the helper embeds that text in a JS
            // statement that executes it.
            var code = CommonUtils.PrettyPrint(printStatement, ctx.CurrentFileLocator, true, false, null);
            jsHelper.CreateJSStatementAndExecute(
                node,
                target,
                ctx,
                js,
                code);
        }
        else if (dontExecute)
        {
            ToJsCommentUtils.CommentOutJsNodeWithEwi(
                node,
                target,
                IssueName.T12_SR003_BTEQ_NOT_RECOVERABLE_STATEMENT,
                ctx
            );
        }
        else
        {
            // The name is trimmed and uppercased before it goes to the exec helper, e.g. " myProc
            // " becomes "MYPROC".
            JSExpressionStat executeStatement = js.ExpressionStat(
                TdExecHelperGenerator.Instance.CreateExecStatementExpression(
                    fullProcedureName.Trim().ToUpper(),
                    false
                )
            );
            target.Add(executeStatement);
        }

        // The arguments were already consumed in every branch above, so the visitor must not
        // transform them again.
        ctx.Visitor.SkipChildren(true);
    }
}
