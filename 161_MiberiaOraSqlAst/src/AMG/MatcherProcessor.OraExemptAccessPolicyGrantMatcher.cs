using System.Collections.Generic;
using System.Text;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor 
    {
        /// <summary>
        /// OraExemptAccessPolicyGrant
        /// </summary>
        public partial class OraExemptAccessPolicyGrantMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Perform the match for the identified node type
            /// </summary>
            /// <param name="compound"></param>
            /// <returns></returns>
            public override IMatchResult Match(ICompound compound)
            {
                // Returns a fresh successful result on a type match, or the shared failure value,
                // and never throws on other node types, so callers can probe any node.
                IMatchResult result;

                // A null compound fails the type test, so null yields MatchResult.Fail rather than
                // an exception.
                if (compound is OraExemptAccessPolicyGrant)
                {
                    // The cast result is unused because this node kind carries no optional keyword
                    // to check.
                    OraExemptAccessPolicyGrant ast = (OraExemptAccessPolicyGrant)compound;               
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Performs the match for the identified node type and generating multiple alternatives
            /// </summary>
            /// <param name="compound"></param>
            /// <param name="ctxt"></param>
            /// <returns></returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // The incoming result is passed through unchanged, since a bare type match adds
                // nothing to it.
                IMatchResult result = currBs;

                if (compound is OraExemptAccessPolicyGrant)
                {
                    OraExemptAccessPolicyGrant ast = (OraExemptAccessPolicyGrant)compound;

                    // At most one alternative is yielded; a node of another type gives an empty
                    // sequence.
                    yield return result;
                }

                yield break;
            }

            #region Matchine Pattern Generation

            /// <summary>
            /// Generates the pattern for the matcher
            /// </summary>
            /// <param name="builder"></param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The pattern is wrapped in parentheses so it can be nested inside a larger
                // pattern as one unit.
                builder.Append("(");
                builder.Append("OraExemptAccessPolicyGrant _");            
                builder.Append(")");
            }

            #endregion

        }
    }
}
