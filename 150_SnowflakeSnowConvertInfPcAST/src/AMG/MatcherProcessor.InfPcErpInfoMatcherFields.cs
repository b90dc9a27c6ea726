/*
 * Declares the sequence-matcher fields of the ERP-info matcher, one per list property of SAP
 * elements. Each field is an ISeqMatcher typed to the element kind its list holds, such as
 * functions, structures, programs, output ports, variables and program flow objects.
 */
namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class InfPcErpInfoMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
        private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapFunction> SapFunctionsPropMatcher;

        private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapStructure> SapStructuresPropMatcher;

        private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapProgram> SapProgramsPropMatcher;

        private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapOutputPort> SapOutputPortsPropMatcher;

        private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapVariable> SapVariablesPropMatcher;

        private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapProgramFlowObject> SapProgramFlowObjectsPropMatcher;

        }
    }
}
