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
        /// OraGrantAnyRoleGrant
        /// </summary>
        public partial class OraGrantAnyRoleGrantMatcher : BaseTypeMatcher
        {
            #region Constructors
            
            /// <summary>
            /// Constructor for <see cref="OraGrantAnyRoleGrantMatcher"/>
            /// </summary>
            public OraGrantAnyRoleGrantMatcher()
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
                // This node kind has no optional keyword, so the node type alone decides the
                // match.
                IMatchResult result;

                // A null compound fails the type check and so yields failure.
                if (compound is OraGrantAnyRoleGrant)
                {
                    OraGrantAnyRoleGrant ast = (OraGrantAnyRoleGrant)compound;               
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
                // The incoming result is returned unchanged, since a type-only match adds nothing.
                IMatchResult result = currBs;

                if (compound is OraGrantAnyRoleGrant)
                {
                    OraGrantAnyRoleGrant ast = (OraGrantAnyRoleGrant)compound;

                    // At most one alternative is yielded, and none for other node types.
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
                // Parentheses let this fragment be nested inside a larger pattern.
                builder.Append("(");
                builder.Append("OraGrantAnyRoleGrant _");            
                builder.Append(")");
            }

            #endregion

        }
    }
}
