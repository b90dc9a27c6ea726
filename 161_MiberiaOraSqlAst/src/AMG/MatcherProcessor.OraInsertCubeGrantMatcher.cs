/*
 * Decides whether an OraInsertCubeGrant node fits a pattern by checking its optional Dimension
 * value against the OptionMatcher given at construction. Match returns one result, a success seed
 * combined with the Dimension outcome. MultiMatchCompound starts from a caller's result and lazily
 * yields each alternative the option's inner matcher produces. GenerateMatchinePattern writes the
 * pattern as text, embedding the option's pattern. In all three methods, Dimension present with
 * the option specified defers to the inner matcher, both absent succeeds, and a presence mismatch
 * fails.
 */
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
        /// OraInsertCubeGrant
        /// </summary>
        public partial class OraInsertCubeGrantMatcher : BaseTypeMatcher
        {
            #region Properties

            /// <summary>
            /// Holds the option for Dimension; set only by the constructor and used by every method
            /// without a null check.
            /// </summary>
            private OptionMatcher DimensionPropMatcher;

            #endregion

            #region Constructors
            
            /// <summary>
            /// Constructor for <see cref="OraInsertCubeGrantMatcher"/>
            /// </summary>
            public OraInsertCubeGrantMatcher(OptionMatcher DimensionPropMatcher)
            {                            
                this.DimensionPropMatcher = DimensionPropMatcher;            
            }

            #endregion

            /// <summary>
            /// Perform the match for the identified node type
            /// </summary>
            /// <param name="compound"></param>
            /// <returns></returns>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;

                // For any other node type, the else branch returns MatchResult.Fail.
                if (compound is OraInsertCubeGrant)
                {
                    OraInsertCubeGrant ast = (OraInsertCubeGrant)compound;

                    IMatchResult currentResult;                
                    // Success seed to which the Dimension outcome is added by Combine.
                    result = new MatchResult(true);

                    // Example: Dimension holding a value and the option specified goes to
                    // MatchAtom; a value with no specified option fails.
                    if(ast.Dimension.HasValue && DimensionPropMatcher.Specified)
                        currentResult = DimensionPropMatcher.Matcher.MatchAtom(ast.Dimension.Value);
                    else if(!ast.Dimension.HasValue && !DimensionPropMatcher.Specified)                     
                        currentResult = new MatchResult(true);
                    else
                        currentResult = MatchResult.Fail;

                    // A failed property check is returned directly, without combining.
                    if(!currentResult.Success)
                        return currentResult;
                    
                    // Runs only after the Dimension check has succeeded.
                    result = result.Combine(currentResult);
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
                // Incoming result used as the base for every alternative, or yielded alone when
                // Dimension is absent on both sides.
                IMatchResult result = currBs;

                // Other node types end the iterator with nothing yielded.
                if (compound is OraInsertCubeGrant)
                {
                    OraInsertCubeGrant ast = (OraInsertCubeGrant)compound;
                
                    IEnumerable<IMatchResult> DimensionPropResults;

                    // Same presence rule as in Match; a mismatch reaches yield break and yields no
                    // alternatives.
                    if(ast.Dimension.HasValue && DimensionPropMatcher.Specified)
                        DimensionPropResults = DimensionPropMatcher.Matcher.MultiMatchAtom(ast.Dimension.Value, result, ctxt);
                    else if(!ast.Dimension.HasValue && !DimensionPropMatcher.Specified)
                        DimensionPropResults = MatchResult.SingleElementSequence(result);
                    else
                        yield break;

                    // Alternatives are streamed lazily and forwarded unchanged; there may be zero
                    // or more, as the inner matcher decides.
                    foreach (IMatchResult currDimensionResult in DimensionPropResults)
                    {
                        result = currDimensionResult;                    
                        
                        yield return result;
                    }
                }
            }

            #region Matchine Pattern Generation

            /// <summary>
            /// Generates the pattern for the matcher
            /// </summary>
            /// <param name="builder"></param>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                // The _ declared here is the node addressed as _.Dimension in the selector below.
                builder.Append("OraInsertCubeGrant _"); 
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Dimension` :");
                // The option's pattern is written between "(OraInsertCubeGrant _: ((@`_.Dimension`
                // :" and ")))".
                DimensionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            #endregion

        }
    }
}
