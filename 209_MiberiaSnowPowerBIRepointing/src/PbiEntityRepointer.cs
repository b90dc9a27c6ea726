/*
 * Repointer for plain entity models. It splices emitter code over the unit's change span and
 * updates renamed suffixes in the remaining text.
 */
using System.ComponentModel.Composition;
using System.Text;
using Miberia.Snow.PowerBIRepointing.PatternReaders;
namespace Miberia.Snow.PowerBIRepointing;

[Export(typeof(IPbiSingleRepointingDelegate))]
public class PbiEntityRepointer : PbiBaseRepointer, IPbiSingleRepointingDelegate
{
    /// <summary>
    /// Dependent entity models are excluded here, so PbiDependentEntityRepointer alone handles
    /// them.
    /// </summary>
    public bool IsApplicable(MQueryUnit sourceConnection) =>
        sourceConnection.GetRepointingModel() is PbiEntityRepointingModel repointingModel &&
        repointingModel is not PbiDependentEntityRepointingModel;

    public bool TryRepoint(MQueryUnit sourceConnection, PbiRepointingContext context, out RepointResult result)
    {
        if (sourceConnection.GetChangeStart() >= sourceConnection.GetOriginalQuery().Length)
        {
            result = new RepointResult(sourceConnection.GetOriginalQuery());
            return false;
        }
        var repointingModel = sourceConnection.GetRepointingModel() as PbiEntityRepointingModel;
        var sb = new StringBuilder();
        // Example: with change start 10 and change end 30 on a 50-character query, characters 0–9
        // are kept and the generated code follows. Characters 30–49 are then appended after the
        // suffix update.
        sb.Append(sourceConnection.GetOriginalQuery().Substring(0, sourceConnection.GetChangeStart()));
        var sfSourceConnectionModelCode = SfRepointingConnectorEmitter.GenerateEntityModelRepointingCode(repointingModel,context);
        sb.Append(sfSourceConnectionModelCode);

        var remainingQuery = sourceConnection.GetOriginalQuery().Substring(sourceConnection.GetChangeEnd());
        var updatedRemainingQuery = SuffixRenameUpdater.Instance.UpdateSuffixRenameOldNames(remainingQuery, context);
        sb.Append(updatedRemainingQuery);
        result = new RepointResult(sb.ToString());
        return true;
    }
}
