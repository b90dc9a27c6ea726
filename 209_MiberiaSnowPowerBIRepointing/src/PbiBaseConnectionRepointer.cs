/*
 * Repointer for base connection models. It keeps the query text before the change start and after
 * the change end, and puts emitter-generated connection code between them.
 */
using System.ComponentModel.Composition;
using System.Text;
using Miberia.Snow.PowerBIRepointing.PatternReaders;
namespace Miberia.Snow.PowerBIRepointing;

/// <summary>
/// Exported through MEF as IPbiSingleRepointingDelegate, so composition can discover it alongside
/// the other repointers.
/// </summary>
[Export(typeof(IPbiSingleRepointingDelegate))]
public class PbiBaseConnectionRepointer : PbiBaseRepointer, IPbiSingleRepointingDelegate
{
    public bool IsApplicable(MQueryUnit sourceConnection) =>
        sourceConnection.GetRepointingModel() is PbiBaseConnectionRepointingModel;

    public bool TryRepoint(MQueryUnit sourceConnection, PbiRepointingContext context, out RepointResult result)
    {
        // A change start at or past the end of the query leaves nothing to replace, so the
        // original text is returned with false.
        if (sourceConnection.GetChangeStart() >= sourceConnection.GetOriginalQuery().Length)
        {
            result = new RepointResult(sourceConnection.GetOriginalQuery());
            return false;
        }
        var repointingModel = sourceConnection.GetRepointingModel() as PbiBaseConnectionRepointingModel;
        var sb = new StringBuilder();
        sb.Append(sourceConnection.GetOriginalQuery().Substring(0, sourceConnection.GetChangeStart()));
        var sfSourceConnectionModelCode = SfRepointingConnectorEmitter.GenerateBaseConnectionRepointingCode(repointingModel,context);
        sb.Append(sfSourceConnectionModelCode);
        sb.Append(sourceConnection.GetOriginalQuery().Substring(sourceConnection.GetChangeEnd()));
        result = new RepointResult(sb.ToString());
        return true;
    }
}
