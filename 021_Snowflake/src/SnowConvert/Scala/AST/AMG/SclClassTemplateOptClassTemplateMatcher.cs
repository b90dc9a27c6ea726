/*
 * Matches a SclClassTemplateOptClassTemplate node by checking the node's runtime type and then
 * handing its ClassTemplate child to the one sub-matcher supplied at construction. Match gives a
 * single result. MultiMatchCompound streams every binding the sub-matcher produces.
 * GenerateMatchinePattern writes the same structure as a textual pattern.
 */
using Zenletia.Common.Tools.Matching;
using System.Text;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST.AMG;
public abstract partial class MatcherProcessor
{
    /// <summary>
    /// Matches an object of type <see cref="Snowflake.SnowConvert.Scala.AST.SclClassTemplateOptClassTemplate"/>.
    /// </summary>
    public class SclClassTemplateOptClassTemplateMatcher : BaseTypeMatcher
    {

        /// <summary>
        /// Sub-matcher for the node's ClassTemplate child. The constructor sets it, and all three
        /// methods delegate to it.
        /// </summary>
        private IMatcher ClassTemplatePropMatcher;

        public SclClassTemplateOptClassTemplateMatcher(IMatcher ClassTemplatePropMatcher)
        {
            this.ClassTemplatePropMatcher = ClassTemplatePropMatcher;
        }

        /// <summary>
        /// Any other node type gets MatchResult.Fail. For the right type, the method starts from a
        /// successful result and combines it with the child's result, so the child alone decides
        /// whether the match succeeds.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res;
            if ((compound is Snowflake.SnowConvert.Scala.AST.SclClassTemplateOptClassTemplate))
            {
                Snowflake.SnowConvert.Scala.AST.SclClassTemplateOptClassTemplate _SclClassTemplateOptClassTemplate = (Snowflake.SnowConvert.Scala.AST.SclClassTemplateOptClassTemplate)compound;
                res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult subMatch_0 = this.ClassTemplatePropMatcher.MatchCompound(_SclClassTemplateOptClassTemplate.ClassTemplate);
                // A failed child result is returned as is, not combined, so the caller sees the
                // child's own failure value.
                if ((subMatch_0.Success == false))
                {
                    return subMatch_0;
                }
                res = res.Combine(subMatch_0);
            }
            else
            {
                res = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return res;
        }

        /// <summary>
        /// Lazily yields one result for each way the child matches, each one built on currBs. A
        /// node of another type yields an empty sequence, not a failure value.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
            if ((compound is Snowflake.SnowConvert.Scala.AST.SclClassTemplateOptClassTemplate))
            {
                Snowflake.SnowConvert.Scala.AST.SclClassTemplateOptClassTemplate _SclClassTemplateOptClassTemplate = (Snowflake.SnowConvert.Scala.AST.SclClassTemplateOptClassTemplate)compound;
                foreach (Zenletia.Common.Tools.Matching.IMatchResult subBs_0 in this.ClassTemplatePropMatcher.MultiMatchCompound(_SclClassTemplateOptClassTemplate.ClassTemplate, res, ctxt))
                {
                    res = subBs_0;
                    yield return res;
                }
            }
        }

        /// <summary>
        /// If the sub-matcher writes X, the output is (SclClassTemplateOptClassTemplate _:
        /// ((@`_.ClassTemplate` :X))). The three closing parentheses balance the three opened
        /// before the sub-pattern.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclClassTemplateOptClassTemplate _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.ClassTemplate` :");
            this.ClassTemplatePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
