// Added: the cursor the hand-written rules of HvParser.StartOptionAndLoadData.cs walk their fragment with
// (`s is { c: var c } && c.MoveNext() && c.Value ... c.Save() && Rule(in c.CreateFragment()) ... c.Sync()
// && c.Commit()`), which the first commit does not hold; written from those callers on the runtime's
// fragment cursor. Each read of a fragment's `c` hands out a new cursor at the start of the fragment (so
// every alternative starts over), the stepping members return true so they chain in a condition, and
// a sub-rule taken over (Sync) or a rule that ends on a matched token (SyncParent) records how far the rule
// got as the fragment's parse end: a caller that takes a successful rule's progress over then moves past
// what the rule consumed.
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;

namespace Miberia.Hv.Sql.Parser
{
    /// <summary>A cursor of a hand-written rule on its fragment.</summary>
    internal sealed class HandRuleCursor
    {
        private readonly Fragment<Token> fragment;
        private CursorForFragment<Token> cursor;

        public HandRuleCursor(Fragment<Token> fragment)
        {
            this.fragment = fragment;
            fragment.MλAlloc(ref cursor);
        }

        /// <summary>The token at the current position.</summary>
        public Token Value => cursor.Value;

        /// <summary>
        /// Steps to the next token; false at the end of the fragment. A step alone records nothing in
        /// the fragment: an alternative that fails after it must leave the fragment as it found it (the
        /// rule then hands the same fragment to the base rule, whose caller takes over its parse end).
        /// </summary>
        public bool MoveNext() => cursor.MoveNext();

        /// <summary>
        /// Records the current position as the fragment's parse end (the rule matched up to the token
        /// it stands on, with no sub-rule after it); true.
        /// </summary>
        public bool SyncParent()
        {
            fragment.SetEnd(cursor.RootIndex);
            return true;
        }

        /// <summary>Saves the position (before a sub-rule); true.</summary>
        public bool Save()
        {
            cursor.Save();
            return true;
        }

        /// <summary>A fragment of the tokens after the current one, for a sub-rule.</summary>
        public Fragment<Token> CreateFragment() => cursor.CreateFragment();

        /// <summary>Takes over how far the last sub-rule got; true.</summary>
        public bool Sync()
        {
            cursor.Sync();
            fragment.SetEnd(cursor.RootIndex);
            return true;
        }

        /// <summary>Drops the save point taken before the sub-rule; true.</summary>
        public bool Commit()
        {
            cursor.Commit();
            return true;
        }
    }

    internal static class HandRuleFragments
    {
        extension(Fragment<Token> s)
        {
            /// <summary>A new cursor at the start of the fragment, for a hand-written rule.</summary>
            public HandRuleCursor c => new HandRuleCursor(s);
        }
    }
}
