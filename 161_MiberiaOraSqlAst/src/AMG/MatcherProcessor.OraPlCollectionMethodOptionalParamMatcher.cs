/*
 * Holds the per-property sub-matchers for OraPlCollectionMethodOptionalParam nodes. This part of
 * the partial class declares only fields: OptionMatcher for the optional properties and plain
 * IMatcher for CollectionName and Keyword.
 */
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG
{

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraPlCollectionMethodOptionalParamMatcher : BaseTypeMatcher
        {
            private OptionMatcher CollectionVariablePropMatcher;
            private OptionMatcher IndexPropMatcher;
            private IMatcher CollectionNamePropMatcher;
            private OptionMatcher OuterElementIndexPropMatcher;
            private OptionMatcher ElementIndexPropMatcher;
            private IMatcher KeywordPropMatcher;
            private OptionMatcher ArgumentListPropMatcher;
        }
    }
}
