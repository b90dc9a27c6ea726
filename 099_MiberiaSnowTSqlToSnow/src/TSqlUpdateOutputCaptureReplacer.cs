using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utils;


namespace Miberia.Snow.TSqlToSnow;


/// <summary>
/// Detects UPDATE statements with OUTPUT clauses and delegates the multi-statement
/// transformation to the singleton <see cref="ITSqlUpdateOutputCapture"/>.
/// </summary>
/// <remarks>
/// This replacer intercepts UPDATEs and conditionally rewrites qualifying UPDATE-OUTPUT
/// shapes into a DECLARE + UPDATE + SELECT triple. When no statements are produced,
/// the OUTPUT clause is flagged and the statement is kept as it is.
/// </remarks>
[Export(typeof(ITSqlsStatHandler))]
public class TSqlUpdateOutputCaptureReplacer : TSqlsStatHandler
{
    /// <summary>
    /// The strategy that produces the DECLARE/UPDATE/SELECT statement sequence.
    /// </summary>
    private readonly ITSqlUpdateOutputCapture outputCapture;

    /// <summary>
    /// Constructor, imports a <see cref="ITSqlUpdateOutputCapture"/> implementation
    /// into the <see cref="outputCapture"/> field.
    /// </summary>
    /// <param name="outputCapture">The injected UPDATE-OUTPUT capture strategy.</param>
    [ImportingConstructor]
    public TSqlUpdateOutputCaptureReplacer(ITSqlUpdateOutputCapture outputCapture)
    {
        // Supplied by MEF through the importing constructor, so the handler shares whatever single
        // instance the container exports.
        this.outputCapture = outputCapture;
    }

    /// <inheritdoc />
    public override PriorityLevel SCPriority => PriorityLevel.High;

    /// <inheritdoc />
    public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
    {
        // Only T-SQL UPDATEs the capture strategy accepts get the High-priority handling; all
        // other statements fall through to other handlers.
        return node.Statement is TSqlUpdateStatement update
            && outputCapture.IsRewritable(update, context);
    }

    /// <inheritdoc />
    public override void BeforeChildren(TSqlsStat node, TSqlToSnowContext context)
    {
        // Mark that the declare/update/select capture will represent the DML statement.
        context.DmlOutputCaptureClaimed = true;
    }

    /// <inheritdoc />
    public override void AfterChildren(TSqlsStat node, TSqlToSnowContext context)
    {
        // Restore flag so subsequent statements under the same walk are not affected.
        context.DmlOutputCaptureClaimed = false;
    }

    /// <inheritdoc />
    protected override ITSqlsStatement[] NewNodes(TSqlsStat node, TSqlToSnowContext ctx)
    {
        // Stays null when either tree has an unexpected shape, which sends the statement down the
        // unsupported path below.
        ISqlTopLevelStatement[]? producedStatements = null;

        // The rewrite needs both the converted ANSI update and the untouched T-SQL original, since
        // OUTPUT details live only in the original tree.
        if (node.Statement is SqlUpdateStatement sqlUpdate
            && ctx.OriginalNode is TSqlsStat originalStat
            && originalStat.Statement is TSqlUpdateStatement tsqlUpdate)
        {
            producedStatements = outputCapture.BuildStatements(tsqlUpdate, sqlUpdate, ctx);
        }

        // A null result means the capture declined; the statement is kept whole and only
        // decorated, never dropped.
        if (producedStatements is null)
        {
            // The null-conditional call lets the replacer run without an EWI processor, in which
            // case the statement is returned with no flag.
            ewiProcessor?.AddEwiDecoration(node.Statement, ctx, IssueName.FeatureNotSupportedInSnowFlake, CommentPos.Pre, "OUTPUT CLAUSE");
            return [node];
        }

        // Wrap each emitted statement back into a TSqlsStat so the
        // downstream printer (which operates on TSqlsStat scripts) prints them.
        return producedStatements
            .Select(statement =>
                TSqls.Stat(
                    statement,
                    TSqls.StatementTermination(StatementTerminationEnum.Semicolon)))
            .ToArray();
    }
}
