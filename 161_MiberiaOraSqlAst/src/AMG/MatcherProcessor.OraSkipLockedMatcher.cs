/*
 * Matches any OraSkipLocked node. The node has no properties to test, so the type check alone
 * decides the result.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace Miberia.Ora.Sql.Ast.AMG
{
    #pragma warning disable RCS1018, RCS1102
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class OraSkipLockedMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Takes no arguments because there is no property matcher to hold.
            /// </summary>
            public OraSkipLockedMatcher()
            {
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The pattern is just (OraSkipLocked _), with no property slots.
                builder.Append("(");
                builder.Append("OraSkipLocked _");
                builder.Append(")");
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult Bs;
                if (compound is OraSkipLocked)
                {
                    var target = (OraSkipLocked)compound;
                    // A type match alone counts as a success.
                    Bs = new MatchResult(true);
                }
                else Bs = MatchResult.Fail;
                return Bs;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBs1 = currBs;
                if (compound is OraSkipLocked)
                {
                    var target = (OraSkipLocked)compound;
                    // For a matching node, the incoming result is yielded once and unchanged;
                    // otherwise nothing is yielded. This matcher adds no alternatives of its own.
                    yield return currBs1;
                    
                }
                else yield break;
            }
        }
    }
}
