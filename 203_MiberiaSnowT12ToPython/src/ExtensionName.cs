// Written for this build: some transformers of this part name their MEF contract through this constant,
// which the first commit does not hold; the others are exported under the same contract written out,
// "Script->Python", which 032's TdsToPythonUnitTransformationProvider runs.
namespace Miberia.Snow.T12ToPython
{
    public static class ExtensionName
    {
        public const string ScriptToPython = "Script->Python";
    }
}
