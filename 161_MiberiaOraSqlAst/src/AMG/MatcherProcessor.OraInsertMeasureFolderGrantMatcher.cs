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
        /// OraInsertMeasureFolderGrant
        /// </summary>
        public partial class OraInsertMeasureFolderGrantMatcher : BaseTypeMatcher
        {
            #region Constructors
            
            /// <summary>
            /// Constructor for <see cref="OraInsertMeasureFolderGrantMatcher"/>
            /// </summary>
            public OraInsertMeasureFolderGrantMatcher()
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
                // Success here depends only on the node type, as there is no keyword to compare.
                IMatchResult result;

                // A null compound fails the type check and so does not match.
                if (compound is OraInsertMeasureFolderGrant)
                {
                    OraInsertMeasureFolderGrant ast = (OraInsertMeasureFolderGrant)compound;               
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
                // The result passes through unchanged because a type-only match binds nothing.
                IMatchResult result = currBs;

                if (compound is OraInsertMeasureFolderGrant)
                {
                    OraInsertMeasureFolderGrant ast = (OraInsertMeasureFolderGrant)compound;

                    // At most one alternative is yielded; a different node type gives none.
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
                // Parentheses keep this fragment self-contained inside a larger pattern.
                builder.Append("(");
                builder.Append("OraInsertMeasureFolderGrant _");            
                builder.Append(")");
            }

            #endregion

        }
    }
}
