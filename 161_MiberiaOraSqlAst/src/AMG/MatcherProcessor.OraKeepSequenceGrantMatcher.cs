using System.Collections.Generic;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor 
    {
        /// <summary>
        /// OraKeepSequenceGrant
        /// </summary>
        public partial class OraKeepSequenceGrantMatcher : BaseTypeMatcher
        {
            #region Constructors
            
            /// <summary>
            /// Constructor for <see cref="OraKeepSequenceGrantMatcher"/>
            /// </summary>
            public OraKeepSequenceGrantMatcher()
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
                // The match depends only on the node type; null or any other node kind returns the
                // shared failure value.
                IMatchResult result;

                // A null compound fails the type test rather than throwing.
                if (compound is OraKeepSequenceGrant)
                {
                    OraKeepSequenceGrant ast = (OraKeepSequenceGrant)compound;               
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
                // The incoming result is reused as is, since a bare type match adds no bindings.
                IMatchResult result = currBs;

                if (compound is OraKeepSequenceGrant)
                {
                    OraKeepSequenceGrant ast = (OraKeepSequenceGrant)compound;

                    // A single alternative is yielded for a matching node, and none otherwise, so
                    // callers read an empty sequence as a miss.
                    yield return result;
                }

                yield break;
            }
        }
    }
}
