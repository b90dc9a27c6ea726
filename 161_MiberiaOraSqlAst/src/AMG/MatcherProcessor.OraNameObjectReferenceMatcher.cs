/*
 * Matches OraNameObjectReference nodes on a required Name compound followed by the Options
 * sequence. Match checks Name, then Options from index 0, returns the first failing result, and
 * otherwise returns both binding sets combined. MultiMatchCompound nests the two enumerations,
 * feeding each Name result into the Options matcher, and yields every pairing that succeeds.
 * GenerateMatchinePattern writes the two properties joined by "&" in the same order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        /// <summary>
        /// Holds one matcher per property of the node, set once in the constructor.
        /// </summary>
        public class OraNameObjectReferenceMatcher : BaseTypeMatcher
        {
            // str: Constructors
            public OraNameObjectReferenceMatcher(IMatcher NamePropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }

            private IMatcher NamePropMatcher;
            private ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;
            // str: Methods
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult currBs;
                if (compound is OraNameObjectReference)
                {
                    IMatchResult res;
                    OraNameObjectReference temp = (OraNameObjectReference)compound;
                    currBs = new MatchResult(true);
                    res = NamePropMatcher.MatchCompound(temp.Name);
                    if (!res.Success)
                    {
                        return res;
                    }

                    currBs = currBs.Combine(res);
                    // Options is matched as a sequence from position 0, and only after Name has
                    // succeeded.
                    res = OptionsPropMatcher.Match(0, temp.Options);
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
                if (compound is OraNameObjectReference)
                {
                    OraNameObjectReference temp = (OraNameObjectReference)compound;
                    // Each Name result seeds its own Options enumeration. With 2 Name results and
                    // 2 Options results for each, 4 results are yielded, and if either side yields
                    // none the sequence is empty.
                    foreach (IMatchResult res0_item in NamePropMatcher.MultiMatchCompound(temp.Name, newBindings, ctxt))
                    {
                        newBindings = res0_item;
                        foreach (IMatchResult res1_item in OptionsPropMatcher.MultiMatch(0, temp.Options, newBindings, ctxt))
                        {
                            newBindings = res1_item;
                            yield return newBindings;
                        }
                    }
                }
            }

            /// <summary>
            /// Emits "(OraNameObjectReference _: ((@`_.Name` :…)&amp;(@`_.Options` :…)))" using
            /// each property matcher's own pattern text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraNameObjectReference");
                builder.Append(" _");
                builder.Append(": (");

                {
                    builder.Append("(");
                    builder.Append("@`_.Name` :");
                    NamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");

                    builder.Append("&");

                    builder.Append("(");
                    builder.Append("@`_.Options` :");
                    OptionsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
