/*
 * Matches OraXmlSchemaURLNumeralElement nodes by running two required property matchers in order,
 * first XMLSchema_URL and then Element. Match stops at the first failing property and otherwise
 * merges both successes into one result. MultiMatchCompound nests the two enumerations so that
 * every Element binding builds on one XMLSchema_URL binding. GenerateMatchinePattern joins both
 * property patterns with "&" in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class OraXmlSchemaURLNumeralElementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the XMLSchema_URL value with no presence check.
            /// </summary>
            private IMatcher XMLSchema_URLPropMatcher;
            /// <summary>
            /// Applied to Element second, after XMLSchema_URL has matched.
            /// </summary>
            private IMatcher ElementPropMatcher;

            public OraXmlSchemaURLNumeralElementMatcher(
                IMatcher XMLSchema_URLPropMatcher,
                IMatcher ElementPropMatcher
            )
            {
                this.XMLSchema_URLPropMatcher = XMLSchema_URLPropMatcher;
                this.ElementPropMatcher = ElementPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                var r = MatchResult.Fail;
                if (compound is OraXmlSchemaURLNumeralElement a)
                {
                    r = new MatchResult(true);
                    IMatchResult r1;
                    // XMLSchema_URL is tried first; if it fails, Element is never examined.
                    r1 = XMLSchema_URLPropMatcher.MatchCompound(a.XMLSchema_URL);
                    if (!r1.Success)
                        return r1;
                    r = r.Combine(r1);
                    // r1 is reused for Element; by now r already holds the XMLSchema_URL success.
                    r1 = ElementPropMatcher.MatchCompound(a.Element);
                    if (!r1.Success)
                        return r1;
                    r = r.Combine(r1);
                }
                else
                {
                    // Sets the Fail value r already held, so a type miss returns Fail.
                    r = MatchResult.Fail;
                }

                return r;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var r = currBs;
                if (compound is OraXmlSchemaURLNumeralElement a)
                {
                    // The outer loop gives the XMLSchema_URL alternatives; an empty sequence here
                    // means the node yields nothing.
                    foreach (var r1 in XMLSchema_URLPropMatcher.MultiMatchCompound(a.XMLSchema_URL, r, ctxt))
                    {
                        r = r1;
                        // Element is matched on top of the current XMLSchema_URL binding, so two
                        // URL results with two Element results each give four combined matches.
                        foreach (var r2 in ElementPropMatcher.MultiMatchCompound(a.Element, r, ctxt))
                        {
                            r = r2;
                            yield return r;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Builds "(OraXmlSchemaURLNumeralElement _: ((@`_.XMLSchema_URL` :…)&(@`_.Element`
                // :…)))", with each property matcher's pattern in place of its dots.
                builder.Append("(");
                builder.Append("OraXmlSchemaURLNumeralElement _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.XMLSchema_URL` :");
                XMLSchema_URLPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Element` :");
                ElementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

    }
}
