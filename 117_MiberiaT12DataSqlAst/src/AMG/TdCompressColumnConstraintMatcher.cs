/*
 * Holds the sub-matchers for a TdCompressColumnConstraint pattern, both set by the constructor.
 * The first is an optional matcher for NameDefinition, whose Specified flag tells whether the
 * pattern constrains that property. The second is a required matcher for CompressPhrase.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdCompressColumnConstraintMatcher : BaseTypeMatcher
        {
            private OptionMatcher NameDefinitionPropMatcher;
            private IMatcher CompressPhrasePropMatcher;

            public TdCompressColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, IMatcher CompressPhrasePropMatcher)
            {
                this.NameDefinitionPropMatcher = NameDefinitionPropMatcher;
                this.CompressPhrasePropMatcher = CompressPhrasePropMatcher;
            }

        }
    }
}
