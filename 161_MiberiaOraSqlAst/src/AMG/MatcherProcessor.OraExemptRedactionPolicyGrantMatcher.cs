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
        /// OraExemptRedactionPolicyGrant
        /// </summary>
        public partial class OraExemptRedactionPolicyGrantMatcher : BaseTypeMatcher
        {
            #region Constructors
            
            /// <summary>
            /// Constructor for <see cref="OraExemptRedactionPolicyGrantMatcher"/>
            /// </summary>
            public OraExemptRedactionPolicyGrantMatcher()
            {
                        
            }

            #endregion

            /// <summary>
            /// Perform the match for the identified node type
            /// </summary>
            /// <param name="compound"></param>
            /// <returns></returns>
            public override IMatchResult Match(ICompound compound)
            {
                // Success depends only on the node type; there is no optional keyword for this
                // grant.
                IMatchResult result;

                // A null compound fails this test and returns MatchResult.Fail.
                if (compound is OraExemptRedactionPolicyGrant)
                {
                    OraExemptRedactionPolicyGrant ast = (OraExemptRedactionPolicyGrant)compound;               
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
                // The caller's result flows through untouched because no keyword state is added
                // here.
                IMatchResult result = currBs;

                if (compound is OraExemptRedactionPolicyGrant)
                {
                    OraExemptRedactionPolicyGrant ast = (OraExemptRedactionPolicyGrant)compound;

                    // Yields exactly one alternative for a matching node and none otherwise, so
                    // the caller can tell a miss by an empty sequence.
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
                // The outer parentheses keep this fragment self-contained when embedded in a
                // larger pattern.
                builder.Append("(");
                builder.Append("OraExemptRedactionPolicyGrant _");            
                builder.Append(")");
            }

            #endregion

        }
    }
}
