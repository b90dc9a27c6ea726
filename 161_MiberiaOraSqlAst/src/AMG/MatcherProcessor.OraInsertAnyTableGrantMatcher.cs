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
        /// OraInsertAnyTableGrant
        /// </summary>
        public partial class OraInsertAnyTableGrantMatcher : BaseTypeMatcher
        {
            #region Constructors
            
            /// <summary>
            /// Constructor for <see cref="OraInsertAnyTableGrantMatcher"/>
            /// </summary>
            public OraInsertAnyTableGrantMatcher()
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
                // With no optional keyword on this node, success rests on the node type alone.
                IMatchResult result;

                // A null compound fails this type test and gives MatchResult.Fail.
                if (compound is OraInsertAnyTableGrant)
                {
                    OraInsertAnyTableGrant ast = (OraInsertAnyTableGrant)compound;               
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
                // The caller's result passes through unchanged, since there is no keyword to bind.
                IMatchResult result = currBs;

                if (compound is OraInsertAnyTableGrant)
                {
                    OraInsertAnyTableGrant ast = (OraInsertAnyTableGrant)compound;

                    // Yields one alternative for a matching node, and an empty sequence otherwise.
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
                // The fragment is parenthesised so it can be embedded as a single unit.
                builder.Append("(");
                builder.Append("OraInsertAnyTableGrant _");            
                builder.Append(")");
            }

            #endregion

        }
    }
}
