using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Emits the prepared capture INSERT of a <c>DELETE … OUTPUT</c> statement ahead of the DELETE.
/// </summary>
/// <remarks>
/// The capture is handed over through <see cref="TSqlToSnowContext.PreparedDeleteOutputCapture"/>;
/// the slot is claimed before the children are replaced and released on exit.
/// </remarks>
[Export(typeof(ITSqlsStatHandler))]
public class TSqlDeleteOutputCaptureReplacer : TSqlsStatHandler
{
    private readonly ITSqlDeleteOutputCapture outputCapture;

    [ImportingConstructor]
    public TSqlDeleteOutputCaptureReplacer(ITSqlDeleteOutputCapture outputCapture)
    {
        this.outputCapture = outputCapture;
    }

    /// <summary>
    /// Applies only to a DELETE that the capture service reports as rewritable.
    /// </summary>
    public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
        => node.Statement is TSqlDelete delete && outputCapture.IsRewritable(delete, context);

    public override void BeforeChildren(TSqlsStat node, TSqlToSnowContext context)
    {
        // The claim must be set before children are replaced, since TSqlDeleteReplacer reads it
        // while rewriting the nested DELETE.
        context.ClaimDeleteOutputCapture();
    }

    public override void ExitNode(TSqlsStat node, TSqlToSnowContext context)
    {
        // Released on exit so a later DELETE never sees a stale claim.
        context.ReleaseDeleteOutputCapture();
    }

    protected override ITSqlsStatement[] NewNodes(TSqlsStat node, TSqlToSnowContext ctx)
    {
        // Taking the capture clears the slot; a null capture with unsupported set means OUTPUT
        // could not be rewritten.
        var capture = ctx.TakeDeleteOutputCapture(out var unsupported);
        if (capture is null)
        {
            if (unsupported)
                ewiProcessor?.AddEwiDecoration(node.Statement, ctx, IssueName.OutParameter, args: new[] { "OUTPUT CLAUSE" });
            // The statement is kept as is and the DELETE alone is emitted.
            return new ITSqlsStatement[] { node };
        }

        // The capture INSERT is emitted as its own statement before the DELETE.
        return new ITSqlsStatement[]
        {
            TSqls.Stat(capture, TSqls.StatementTermination(StatementTerminationEnum.Semicolon)),
            node,
        };
    }
}
