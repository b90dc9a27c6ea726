/*
 * Matches OraModifiedExternalAccessParameters nodes on two required properties: the Keyword atom
 * first, then the FileName compound. Match runs the two checks one after the other and returns the
 * first failure, or else the two binding sets combined. MultiMatchCompound nests the two
 * enumerations so that each keyword result is extended by every file-name result built on it.
 * GenerateMatchinePattern writes the same two properties joined by "&".
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        /// <summary>
        /// Both property matchers are required, so no optional-presence checks are needed, unlike
        /// the OptionMatcher-based matchers.
        /// </summary>
        public class OraModifiedExternalAccessParametersMatcher : BaseTypeMatcher
        {
            // str: Constructors
            public OraModifiedExternalAccessParametersMatcher(IMatcher KeywordPropMatcher, IMatcher FileNamePropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.FileNamePropMatcher = FileNamePropMatcher;
            }

            private IMatcher KeywordPropMatcher;
            private IMatcher FileNamePropMatcher;
            // str: Methods
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currBs;
                if (compound is OraModifiedExternalAccessParameters)
                {
                    IMatchResult res;
                    OraModifiedExternalAccessParameters temp = (OraModifiedExternalAccessParameters)compound;
                    currBs = new MatchResult(true);
                    // Keyword is matched as an atom and FileName as a compound, which follows how
                    // each property is typed on the node.
                    res = KeywordPropMatcher.MatchAtom(temp.Keyword);
                    if (!res.Success)
                    {
                        return res;
                    }

                    currBs = currBs.Combine(res);
                    // This runs only after Keyword has succeeded, and its bindings are combined on
                    // top of Keyword's.
                    res = FileNamePropMatcher.MatchCompound(temp.FileName);
                    if (!res.Success)
                    {
                        return res;
                    }

                    currBs = currBs.Combine(res);
                }
                else
                {
                    currBs = MatchResult.Fail;
                }

                return currBs;
            }

            // str: Methods
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult newBindings = currBs;
                if (compound is OraModifiedExternalAccessParameters)
                {
                    OraModifiedExternalAccessParameters temp = (OraModifiedExternalAccessParameters)compound;
                    // If either matcher yields nothing, the sequence is empty. If Keyword gives 2
                    // results and FileName gives 1 for each, 2 results are yielded.
                    foreach (IMatchResult res0_item in KeywordPropMatcher.MultiMatchAtom(temp.Keyword, newBindings, ctxt))
                    {
                        newBindings = res0_item;
                        foreach (IMatchResult res1_item in FileNamePropMatcher.MultiMatchCompound(temp.FileName, newBindings, ctxt))
                        {
                            newBindings = res1_item;
                            yield return newBindings;
                        }
                    }
                }
            }

            /// <summary>
            /// Emits "(OraModifiedExternalAccessParameters _: ((@`_.Keyword` :…)&amp;(@`_.FileName`
            /// :…)))", filling each part from its property matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraModifiedExternalAccessParameters");
                builder.Append(" _");
                builder.Append(": (");

                {
                    builder.Append("(");
                    builder.Append("@`_.Keyword` :");
                    KeywordPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");

                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.FileName` :");
                    FileNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
