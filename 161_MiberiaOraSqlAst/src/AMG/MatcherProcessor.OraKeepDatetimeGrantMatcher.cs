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
        /// OraKeepDatetimeGrant
        /// </summary>
        public partial class OraKeepDatetimeGrantMatcher : BaseTypeMatcher
        {
            #region Constructors
            
            /// <summary>
            /// Constructor for <see cref="OraKeepDatetimeGrantMatcher"/>
            /// </summary>
            public OraKeepDatetimeGrantMatcher()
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
                // The match is decided by node type alone, since this grant carries no optional
                // keyword.
                IMatchResult result;

                // A null compound fails the type check, so null input returns failure.
                if (compound is OraKeepDatetimeGrant)
                {
                    OraKeepDatetimeGrant ast = (OraKeepDatetimeGrant)compound;               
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
                // The caller's result is forwarded untouched, as nothing new is bound.
                IMatchResult result = currBs;

                if (compound is OraKeepDatetimeGrant)
                {
                    OraKeepDatetimeGrant ast = (OraKeepDatetimeGrant)compound;

                    // Yields exactly one result for a matching node, and an empty sequence for any
                    // other.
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
                // Outer parentheses make the fragment nestable within a larger pattern.
                builder.Append("(");
                builder.Append("OraKeepDatetimeGrant _");            
                builder.Append(")");
            }

            #endregion

        }
    }
}
