/*
 * Repointer for dependent entity models. The model names a base connection expression, which must
 * already be registered in the context. That connection's database name is copied onto the model
 * before the emitter generates the replacement code. The text after the replaced span then goes
 * through the suffix rename updater.
 */
using System.ComponentModel.Composition;
using System.Text;
using Miberia.Snow.PowerBIRepointing.PatternReaders;
namespace Miberia.Snow.PowerBIRepointing;

[Export(typeof(IPbiSingleRepointingDelegate))]
public class PbiDependentEntityRepointer : PbiBaseRepointer, IPbiSingleRepointingDelegate
{
    /// <summary>
    /// Matches only dependent models. PbiEntityRepointer excludes these, so the two delegates never
    /// both apply to one model.
    /// </summary>
    public bool IsApplicable(MQueryUnit sourceConnection) =>
        sourceConnection.GetRepointingModel() is
        PbiDependentEntityRepointingModel;

    public bool TryRepoint(MQueryUnit sourceConnection, PbiRepointingContext context, out RepointResult result)
    {
        if (sourceConnection.GetChangeStart() >= sourceConnection.GetOriginalQuery().Length)
        {
            result = new RepointResult(sourceConnection.GetOriginalQuery());
            return false;
        }
        var repointingModel = sourceConnection.GetRepointingModel() as PbiDependentEntityRepointingModel;
        // An unregistered base connection leaves the query untouched and returns false.
        if (!context.BaseConnectionsByExpressionName.TryGetValue(repointingModel!.BaseConnectionExpressionName,
                out var baseConnection))
        {
            result = new RepointResult(sourceConnection.GetOriginalQuery());
            return false;
        }

        // The model is changed in place, so the copied database name stays on it after this call.
        repointingModel.SourceDbName = baseConnection.SourceDbName;

        var sb = new StringBuilder();
        sb.Append(sourceConnection.GetOriginalQuery().Substring(0, sourceConnection.GetChangeStart()));
        var sfSourceConnectionModelCode = SfRepointingConnectorEmitter.GenerateDependentEntityModelRepointingCode(repointingModel, context);
        sb.Append(sfSourceConnectionModelCode);


        var remainingQuery = sourceConnection.GetOriginalQuery().Substring(sourceConnection.GetChangeEnd());
        var updatedRemainingQuery = SuffixRenameUpdater.Instance.UpdateSuffixRenameOldNames(remainingQuery, context);
        sb.Append(updatedRemainingQuery);
        result = new RepointResult(sb.ToString());
        return true;
    }
}
