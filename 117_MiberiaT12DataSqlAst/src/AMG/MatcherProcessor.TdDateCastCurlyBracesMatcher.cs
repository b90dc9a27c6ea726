/*
 * Matches TdDateCastCurlyBraces nodes by type and then by their DateLiteral, which is passed to
 * the property matcher as an atom rather than a compound. Match returns one result and stops at a
 * failing DateLiteral. MultiMatchCompound yields each result the DateLiteral matcher produces from
 * the incoming bag, and GenerateMatchinePattern writes the pattern as text.
 */
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        /// <summary>
        /// "Pattern matching tools for TdCreate.TdDateCastCurlyBraces"
        /// </summary>
        public class TdDateCastCurlyBracesMatcher : BaseTypeMatcher
        {
            // typename DateLiteral First meta property matcher
            private IMatcher DateLiteralPropMatcher;

            // Create a new TdDateCastCurlyBraces matcher tool.
            /// <param name="DateLiteralPropMatcher">Matcher for TdDateCastCurlyBraces.DateLiteral</param>
            public TdDateCastCurlyBracesMatcher(IMatcher DateLiteralPropMatcher)
            {
                // Stored with no null check; every later call uses it directly.
                this.DateLiteralPropMatcher = DateLiteralPropMatcher;
            }

            /// <inheritdoc />
            public override IMatchResult Match(ICompound compound)
            {
                var toRet = MatchResult.Fail;

                // A null or differently typed compound fails the type test and takes the else
                // branch.
                if (compound is TdDateCastCurlyBraces nodeNotNull)
                {
                    // DateLiteral goes through MatchAtom below, so the property matcher must
                    // accept atom values; the compound entry points are used only for the node
                    // itself.
                    IMatchResult Match;

                    // SystemTypeMatcher
                    toRet = new MatchResult(true);

                    // meta-model matching
                    // Checking `DateLiteral` : 'Unique' MatcherProcessor
                    Match = DateLiteralPropMatcher.MatchAtom(nodeNotNull.DateLiteral);
                    // Propagate failed Match results
                    if (!Match.Success)
                    {
                        // The DateLiteral matcher's failing result is returned unchanged, and
                        // Combine is skipped.
                        return Match;
                    }
                    // and yield the result of another Match Back
                    toRet = toRet.Combine(Match);
                }
                else
                {
                    toRet = MatchResult.Fail;
                }

                return toRet;
            }

            /// <inheritdoc />
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound,
                IMatchResult currBs,
                IMatchContext ctxt)
            {
                // The incoming bag goes straight to MultiMatchAtom; if that yields nothing,
                // neither does this method.
                var currBag = currBs;
                if (compound is TdDateCastCurlyBraces nodeNotNull)
                {
                    // meta-model matching
                    // Checking `DateLiteral` : 'Unique' MatcherProcessor
                    foreach (IMatchResult Match_2301688346OnceNode0 in DateLiteralPropMatcher.MultiMatchAtom(
                        nodeNotNull.DateLiteral,
                        currBag,
                        ctxt))
                    {
                        currBag = Match_2301688346OnceNode0;
                        // Each atom result is yielded as is, one for one, so the count of results
                        // equals the DateLiteral matcher's count.
                        yield return currBag;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With property pattern P the text is (TdDateCastCurlyBraces _: ((@`_.DateLiteral`
                // :P))).
                builder.Append("(");
                // for node *
                builder.Append("TdDateCastCurlyBraces _");
                builder.Append(": (");
                // And 0
                builder.Append("(");
                builder.Append("@`_.DateLiteral` :");
                DateLiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // End And
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
