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
        /// OraFlashbackAnyTableGrant
        /// </summary>
        public partial class OraFlashbackAnyTableGrantMatcher : BaseTypeMatcher
        {
            #region Constructors
            
            /// <summary>
            /// Constructor for <see cref="OraFlashbackAnyTableGrantMatcher"/>
            /// </summary>
            public OraFlashbackAnyTableGrantMatcher()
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
                // Matching is by node type alone, with no keyword to compare.
                IMatchResult result;

                // A null compound fails the type check, so null input yields failure rather than
                // an exception.
                if (compound is OraFlashbackAnyTableGrant)
                {
                    OraFlashbackAnyTableGrant ast = (OraFlashbackAnyTableGrant)compound;               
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
                // The current result is reused as is; a bare type match contributes no new state.
                IMatchResult result = currBs;

                if (compound is OraFlashbackAnyTableGrant)
                {
                    OraFlashbackAnyTableGrant ast = (OraFlashbackAnyTableGrant)compound;

                    // Only one alternative is possible: the passed-in result for a matching node,
                    // or nothing.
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
                // Parentheses delimit the fragment so it can sit inside a bigger pattern.
                builder.Append("(");
                builder.Append("OraFlashbackAnyTableGrant _");            
                builder.Append(")");
            }

            #endregion

        }
    }
}
