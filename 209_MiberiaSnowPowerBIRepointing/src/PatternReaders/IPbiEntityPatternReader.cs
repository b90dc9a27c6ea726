/*
 * Contract for readers that build an entity unit from parsed connection bindings and the scan
 * positions they reached.
 */
namespace Miberia.Snow.PowerBIRepointing.PatternReaders;

public interface IPbiEntityPatternReader
{
    protected MQueryUnit ParseEntityModel(
        string mQuery,
        (string letExpressionName, string bindingPatternName, List<object> connectionBindings) bindingPatternResults,
        int tmpIdx, PbiSourceConnectorType sourceConnectorType, int startOfBindings);
}
