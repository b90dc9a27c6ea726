/*
 * Matches OraForceTransactionGrant nodes whose optional Any value agrees with the OptionMatcher
 * supplied at construction. Match returns one combined result. MultiMatchCompound turns an
 * incoming result into a lazy sequence of alternatives taken from the option's inner matcher.
 * GenerateMatchinePattern renders the pattern as text with the option's own pattern nested inside.
 * In every method, Any present with the option specified defers to the inner matcher, Any absent
 * with the option unspecified passes, and any other pairing fails.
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
        /// OraForceTransactionGrant
        /// </summary>
        public partial class OraForceTransactionGrantMatcher : BaseTypeMatcher
        {
            #region Properties

            /// <summary>
            /// The only state the matcher holds; it is set once by the constructor and used
            /// unchecked by Match, MultiMatchCompound and GenerateMatchinePattern.
            /// </summary>
            private OptionMatcher AnyPropMatcher;

            #endregion

            #region Constructors
            
            /// <summary>
            /// Constructor for <see cref="OraForceTransactionGrantMatcher"/>
            /// </summary>
            public OraForceTransactionGrantMatcher(OptionMatcher AnyPropMatcher)
            {                            
                this.AnyPropMatcher = AnyPropMatcher;            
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

                // Wrong node types fail immediately.
                if (compound is OraForceTransactionGrant)
                {
                    OraForceTransactionGrant ast = (OraForceTransactionGrant)compound;

                    IMatchResult currentResult;                
                    // Initial success value into which the Any outcome is folded by Combine below.
                    result = new MatchResult(true);

                    if(ast.Any.HasValue && AnyPropMatcher.Specified)
                        currentResult = AnyPropMatcher.Matcher.MatchAtom(ast.Any.Value);
                    else if(!ast.Any.HasValue && !AnyPropMatcher.Specified)                     
                        currentResult = new MatchResult(true);
                    else
                        currentResult = MatchResult.Fail;

                    // On failure the property's own result is returned directly, skipping the
                    // Combine step.
                    if(!currentResult.Success)
                        return currentResult;
                    
                    // Reached only when currentResult succeeded, whether from the inner matcher or
                    // from the both-absent case.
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
                // Starting result that every alternative extends; it is yielded as is when Any and
                // the option are both absent.
                IMatchResult result = currBs;

                // For other node types nothing is yielded and the sequence is empty.
                if (compound is OraForceTransactionGrant)
                {
                    OraForceTransactionGrant ast = (OraForceTransactionGrant)compound;
                
                    IEnumerable<IMatchResult> AnyPropResults;

                    // Example: Any absent but the option specified falls through to yield break,
                    // giving zero alternatives where Match would return Fail.
                    if(ast.Any.HasValue && AnyPropMatcher.Specified)
                        AnyPropResults = AnyPropMatcher.Matcher.MultiMatchAtom(ast.Any.Value, result, ctxt);
                    else if(!ast.Any.HasValue && !AnyPropMatcher.Specified)
                        AnyPropResults = MatchResult.SingleElementSequence(result);
                    else
                        yield break;

                    // Each inner alternative is yielded unchanged, and nothing runs until the
                    // caller enumerates.
                    foreach (IMatchResult currAnyResult in AnyPropResults)
                    {
                        result = currAnyResult;                    
                        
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
                // The trailing _ names the node for the selector @`_.Any` written a few lines
                // below.
                builder.Append("OraForceTransactionGrant _"); 
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Any` :");
                // The nested option pattern goes between "(OraForceTransactionGrant _: ((@`_.Any`
                // :" and the three closing parentheses that follow.
                AnyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            #endregion

        }
    }
}
