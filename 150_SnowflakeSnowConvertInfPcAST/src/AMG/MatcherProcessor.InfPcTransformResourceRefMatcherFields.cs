/*
 * Declares three more sub-matcher fields of InfPcTransformResourceRefMatcher: two OptionMatchers
 * and one sequence matcher over InfPcResourceReference elements.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    public abstract partial class MatcherProcessor
        : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class InfPcTransformResourceRefMatcher
            : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private Zenletia.Common.Tools.Matching.OptionMatcher SInstanceNamePropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher TransformationTypePropMatcher;
            /// <summary>
            /// Typed over InfPcResourceReference, so it matches a collection of those elements
            /// rather than a single value.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcResourceReference> ResourceReferencesPropMatcher;
        }
    }
}
