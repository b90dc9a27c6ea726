/*
 * Matches any TdET node by its type alone. Match reports success for a TdET and Fail for anything
 * else. MultiMatchCompound passes the incoming result through once for a TdET and yields nothing
 * otherwise. GenerateMatchinePattern writes the fixed text (TdET _).
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using static Zenletia.Common.Tools.Matching.MatchResult;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        public class TdETMatcher : BaseTypeMatcher
        {
            public TdETMatcher()
            {
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // A TdET has no properties to check here, so the type test alone decides the
                // outcome.
                if (compound is TdET)
                {
                    TdET node = ((TdET)(compound));
                    result = new MatchResult(true);
                }
                else
                {
                    result = Fail;
                }
                return result;
            }

            /// <summary>
            /// For a TdET this yields currBs unchanged, exactly once, so the caller gets one
            /// continuation. Any other node gives an empty sequence rather than a failed result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult current = currBs;
                if (compound is TdET)
                {
                    TdET node = ((TdET)(compound));
                    yield return current;
                }
                yield break;
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdET _");
                builder.Append(")");
            }
        }
    }
}
