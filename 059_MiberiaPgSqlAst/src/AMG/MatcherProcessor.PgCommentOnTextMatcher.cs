/*
 * Matches PgCommentOnText nodes by checking a Keyword atom and then an ObjectName compound, using
 * matchers given to the constructor. Match returns one combined result and stops at the first
 * failing property. MultiMatchCompound yields every binding set, and the Keyword result becomes
 * the start state for ObjectName. GenerateMatchinePattern writes the same two checks as text, in
 * the same order.
 */
using System.Text;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        /// <summary>
        /// Tipo matcher for PgCommentOnText
        /// </summary>
        public class PgCommentOnTextMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Base matcher for prop Keyword of type Atom
            /// </summary>
            private IMatcher KeywordPropMatcher;
            /// <summary>
            /// Base matcher for prop ObjectName of type ICompound
            /// </summary>
            private IMatcher ObjectNamePropMatcher;

            public PgCommentOnTextMatcher(IMatcher KeywordPropMatcher, IMatcher ObjectNamePropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.ObjectNamePropMatcher = ObjectNamePropMatcher;
            }

            /// <summary>
            /// Non-PgCommentOnText nodes give MatchResult.Fail; otherwise the result starts as
            /// success and each property result is merged in with Combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retVal;

                if (compound is PgCommentOnText)
                {
                    var c = (PgCommentOnText)compound;
                    retVal = new MatchResult(true);

                    // Returning the failed Keyword result directly means ObjectName is never
                    // checked.
                    var partialResult = KeywordPropMatcher.MatchAtom(c.Keyword);
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    retVal = retVal.Combine(partialResult);

                    partialResult = ObjectNamePropMatcher.MatchCompound(c.ObjectName);
                    if (!partialResult.Success)
                    {
                        return partialResult;
                    }
                    retVal = retVal.Combine(partialResult);

                }
                else
                {
                    retVal = MatchResult.Fail;
                }

                return retVal;
            }

            /// <summary>
            /// Yields nothing for other node types; for example one Keyword binding followed by two
            /// ObjectName bindings yields two results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var bs = currBs;

                if (compound is PgCommentOnText)
                {
                    var c = (PgCommentOnText)compound;

                    foreach (var Keyword__Res in KeywordPropMatcher.MultiMatchAtom(c.Keyword, bs, ctxt))
                    {
                        // Each Keyword binding replaces bs, so ObjectName matching sees the
                        // Keyword bindings already made.
                        bs = Keyword__Res;

                        foreach (var ObjectName__Res in ObjectNamePropMatcher.MultiMatchCompound(c.ObjectName, bs, ctxt))
                        {
                            bs = ObjectName__Res;

                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Output is (PgCommentOnText _: ((@`_.Keyword` :K)&amp;(@`_.ObjectName` :O))), with K
            /// and O appended by the property matchers; the last two ')' close ': (' and the outer
            /// '('.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgCommentOnText _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(");
                builder.Append("@`_.ObjectName` :");
                ObjectNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }

        }
    }
}
