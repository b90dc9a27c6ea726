/*
 * Stores two OptionMatcher settings, for JournalKeyword and Before, handed to the constructor.
 * Each pairs a Specified flag with an inner matcher.
 */
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class TdJournalMatcher : BaseTypeMatcher
    {
        private OptionMatcher JournalKeywordPropMatcher;
        private OptionMatcher BeforePropMatcher;
        public TdJournalMatcher(OptionMatcher JournalKeywordPropMatcher, OptionMatcher BeforePropMatcher) { this.JournalKeywordPropMatcher = JournalKeywordPropMatcher; this.BeforePropMatcher = BeforePropMatcher; }
    }
}
