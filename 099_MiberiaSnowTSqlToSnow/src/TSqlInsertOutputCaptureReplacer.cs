/*
 * Replaces an INSERT statement that has an OUTPUT clause with the statements built by the injected
 * ITSqlInsertOutputCapture, or keeps it with a partial-support issue when none can be built. The
 * capture service decides applicability and builds the statements from both the original and the
 * current form of the INSERT. The context flag DmlOutputCaptureClaimed is set in BeforeChildren
 * and cleared in AfterChildren, so it is true while this statement's children are visited.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Script.Ast;
using SnowFlake.Common.Script.Ast;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Rewrites INSERT ... OUTPUT statements through the shared capture emitter.
/// </summary>
[Export(typeof(ITSqlsStatHandler))]
public class TSqlInsertOutputCaptureReplacer : TSqlsStatHandler
{
    private readonly ITSqlInsertOutputCapture outputCapture;

    [ImportingConstructor]
    public TSqlInsertOutputCaptureReplacer(ITSqlInsertOutputCapture outputCapture)
    {
        this.outputCapture = outputCapture;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Default;

    public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context) =>
        node.Statement is SqlInsertStatement insert && outputCapture.IsRewritable(insert, context);

    public override void BeforeChildren(TSqlsStat node, TSqlToSnowContext context)
    {
        context.DmlOutputCaptureClaimed = true;
    }

    public override void AfterChildren(TSqlsStat node, TSqlToSnowContext context)
    {
        context.DmlOutputCaptureClaimed = false;
    }

    protected override ITSqlsStatement[] NewNodes(TSqlsStat node, TSqlToSnowContext ctx)
    {
        ISqlTopLevelStatement[]? statements = null;
        // BuildStatements gets the untouched INSERT from ctx.OriginalNode alongside the current
        // one; if either is not an INSERT, statements stays null.
        if (node.Statement is SqlInsertStatement current
            && ctx.OriginalNode is TSqlsStat { Statement: SqlInsertStatement original })
        {
            statements = outputCapture.BuildStatements(original, current, ctx);
        }

        if (statements is null)
        {
            ewiProcessor?.AddEwiDecoration(node.Statement, ctx, IssueName.PartialSupport, args: new[] { "OUTPUT CLAUSE" });
            return [node];
        }

        // Each built statement is wrapped as its own semicolon-terminated statement.
        return statements
            .Select(statement => (ITSqlsStatement)TSqls.Stat(statement, TSqls.StatementTermination(StatementTerminationEnum.Semicolon)))
            .ToArray();
    }
}
