/*
 * Checks OraGrantAnyPrivilegeGrant nodes, with the node's optional Object value as the one
 * property compared, against the OptionMatcher handed to the constructor. Match gives a single
 * verdict by merging a success seed with the property outcome. MultiMatchCompound streams the
 * alternatives the option's inner matcher derives from a caller-supplied result.
 * GenerateMatchinePattern prints the pattern including the option's nested pattern. Object and the
 * option must both be present, in which case the inner matcher decides, or both be absent; any
 * other case fails.
 */
using System;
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
        /// OraGrantAnyPrivilegeGrant
        /// </summary>
        public partial class OraGrantAnyPrivilegeGrantMatcher : BaseTypeMatcher
        {
            #region Properties

            /// <summary>
            /// Stored by the constructor and never replaced; all three methods dereference it
            /// without a null check.
            /// </summary>
            private OptionMatcher ObjectPropMatcher;

            #endregion

            #region Constructors
            
            /// <summary>
            /// Constructor for <see cref="OraGrantAnyPrivilegeGrantMatcher"/>
            /// </summary>
            public OraGrantAnyPrivilegeGrantMatcher(OptionMatcher ObjectPropMatcher)
            {                            
                this.ObjectPropMatcher = ObjectPropMatcher;            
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

                // A node of any other type gets MatchResult.Fail below.
                if (compound is OraGrantAnyPrivilegeGrant)
                {
                    OraGrantAnyPrivilegeGrant ast = (OraGrantAnyPrivilegeGrant)compound;

                    IMatchResult currentResult;                
                    // Success seed; Combine merges the Object result into it once that result has
                    // succeeded.
                    result = new MatchResult(true);

                    // Example: Object holding a value while the option is specified goes to
                    // MatchAtom; Object empty while the option is specified fails in the else
                    // branch.
                    if(ast.Object.HasValue && ObjectPropMatcher.Specified)
                        currentResult = ObjectPropMatcher.Matcher.MatchAtom(ast.Object.Value);
                    else if(!ast.Object.HasValue && !ObjectPropMatcher.Specified)                     
                        currentResult = new MatchResult(true);
                    else
                        currentResult = MatchResult.Fail;

                    // Failure short-circuits and returns the property result itself.
                    if(!currentResult.Success)
                        return currentResult;
                    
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
                // The caller's current result, passed into MultiMatchAtom as the base for each
                // alternative.
                IMatchResult result = currBs;

                // If the node is of another type, the iterator finishes with nothing yielded.
                if (compound is OraGrantAnyPrivilegeGrant)
                {
                    OraGrantAnyPrivilegeGrant ast = (OraGrantAnyPrivilegeGrant)compound;
                
                    IEnumerable<IMatchResult> ObjectPropResults;

                    // The same presence rule as in Match, but a mismatch yields no alternatives
                    // instead of a Fail result.
                    if(ast.Object.HasValue && ObjectPropMatcher.Specified)
                        ObjectPropResults = ObjectPropMatcher.Matcher.MultiMatchAtom(ast.Object.Value, result, ctxt);
                    else if(!ast.Object.HasValue && !ObjectPropMatcher.Specified)
                        ObjectPropResults = MatchResult.SingleElementSequence(result);
                    else
                        yield break;

                    // Alternatives are forwarded one by one as enumerated; there may be none, one
                    // or several, depending on the inner matcher.
                    foreach (IMatchResult currObjectResult in ObjectPropResults)
                    {
                        result = currObjectResult;                    
                        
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
                // The _ declared here is the one referenced as _.Object in the selector below.
                builder.Append("OraGrantAnyPrivilegeGrant _"); 
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Object` :");
                // The option's pattern text sits inside "(OraGrantAnyPrivilegeGrant _:
                // ((@`_.Object` :" ... ")))".
                ObjectPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            #endregion

        }
    }
}
