/*
 * Drives JSON file-source scope tracking from the assessment walk. Entering a SELECT body inside a
 * mineable view opens a json-file scope on the T-SQL context. Exiting it closes the scope, builds
 * the typing context and hands the scope to the reader. Any sources the reader returns are
 * appended to the current object's mining record.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Assessment.Testbed.Models;
using Miberia.Snow.Common.PreConversionAssessment.Mining;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Records OPENJSON/bulk-FileData proof for one selected non-CTE T-SQL view.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlJsonFileSourceCollector
    : TestbedMiningCollectorBase<SqlSelectBody>
{
    private readonly IMigrationDataService migrationDataService;
    private readonly ITSqlJsonFileSourceReader reader;

    [ImportingConstructor]
    public TSqlJsonFileSourceCollector(
        ITestbedMiningStore store,
        IMigrationDataService migrationDataService,
        ITSqlJsonFileSourceReader reader)
        : base(store, migrationDataService)
    {
        this.migrationDataService = migrationDataService;
        this.reader = reader;
    }

    protected sealed override void EnterNodeLogic(
        SqlSelectBody node,
        Miberia.Snow.Common.PreConversionAssessmentContext ctx)
    {
        // Skips non-T-SQL contexts, objects outside mineable scope, non-views, and a null or empty
        // object key.
        if (ctx is not TSqlPreConversionAssessmentContext context ||
            !ctx.IsMineableObjectScope ||
            !ctx.IsView ||
            ctx.CurrentObjectKey is not { Length: > 0 } view)
        {
            return;
        }
        context.BeginJsonFileScope(node, view);
    }

    protected sealed override void ExitNode(
        SqlSelectBody node,
        Miberia.Snow.Common.PreConversionAssessmentContext ctx)
    {
        // No scope comes back for a SELECT that did not open one, and then there is nothing to
        // read.
        if (ctx is not TSqlPreConversionAssessmentContext context ||
            context.EndJsonFileScope(node) is not TSqlJsonFileScope scope)
        {
            return;
        }
        // The type analyzer is null without a symbol resolver. The typer then classifies without a
        // resolved type.
        TSqlJsonColumnTypeContext typing = new TSqlJsonColumnTypeContext(
            ctx.Mappings,
            ctx.SymbolResolver?.KeyFactory.TypeAnalyzer,
            migrationDataService.SourceLanguage);
        IReadOnlyList<TestbedJsonSource> sources = reader.Read(scope, typing);
        if (sources.Count == 0)
        {
            return;
        }
        // The record is fetched only after at least one source has been found.
        MiningObjectRecord record = GetObjectRecord(ctx);
        foreach (TestbedJsonSource source in sources)
        {
            record.JsonSources.Add(source);
        }
    }
}
