/*
 * Repointer for embedded query models. The query before the change start is kept, and emitter code
 * for the unit goes in place of the changed span. Renamed suffixes in the text after the change
 * end are updated through the context.
 */
using System.ComponentModel.Composition;
using System.Text;
using Miberia.Snow.PowerBIRepointing.PatternReaders;
namespace Miberia.Snow.PowerBIRepointing;

[Export(typeof(IPbiSingleRepointingDelegate))]
public class PbiEmbeddedQueryRepointer : PbiBaseRepointer, IPbiSingleRepointingDelegate
{
    public bool IsApplicable(MQueryUnit sourceConnection) =>
        sourceConnection.GetRepointingModel() is PbiQueryRepointingModel;

    public bool TryRepoint(MQueryUnit sourceConnection, PbiRepointingContext context, out RepointResult result)
    {
        // A change start at or past the end leaves nothing to replace, so the query is returned
        // unchanged with false.
        if (sourceConnection.GetChangeStart() >= sourceConnection.GetOriginalQuery().Length)
        {
            result = new RepointResult(sourceConnection.GetOriginalQuery());
            return false;
        }
        var sb = new StringBuilder();
        sb.Append(sourceConnection.GetOriginalQuery().Substring(0, sourceConnection.GetChangeStart()));
        // Unlike the entity repointers, this emitter call receives the whole unit rather than only
        // its model.
        var sfSourceConnectionModelCode = SfRepointingConnectorEmitter.GenerateQueryModelRepointingCode(sourceConnection, context);
        sb.Append(sfSourceConnectionModelCode);
        var remainingQuery = sourceConnection.GetOriginalQuery().Substring(sourceConnection.GetChangeEnd());
        var updatedRemainingQuery = SuffixRenameUpdater.Instance.UpdateSuffixRenameOldNames(remainingQuery, context);
        sb.Append(updatedRemainingQuery);
        result = new RepointResult(sb.ToString());
        return true;
    }
}
