/*
 * Tests OraInheritPrivilegesGrant nodes, with the only property compared being the optional Any
 * value, checked against the OptionMatcher fixed at construction. Match yields one result by
 * combining a success seed with that property's outcome. MultiMatchCompound lazily passes a
 * caller's result through the option's inner matcher and yields each alternative.
 * GenerateMatchinePattern emits the textual pattern with the option's own pattern nested inside.
 * Presence must agree: value present with the option specified goes to the inner matcher, both
 * absent succeeds, and a mismatch fails.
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
        /// OraInheritPrivilegesGrant
        /// </summary>
        public partial class OraInheritPrivilegesGrantMatcher : BaseTypeMatcher
        {
            #region Properties

            /// <summary>
            /// Set once in the constructor; every method reads it without checking for null.
            /// </summary>
            private OptionMatcher AnyPropMatcher;

            #endregion

            #region Constructors
            
            /// <summary>
            /// Constructor for <see cref="OraInheritPrivilegesGrantMatcher"/>
            /// </summary>
            public OraInheritPrivilegesGrantMatcher(OptionMatcher AnyPropMatcher)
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

                // Non-matching node types fail without evaluating Any.
                if (compound is OraInheritPrivilegesGrant)
                {
                    OraInheritPrivilegesGrant ast = (OraInheritPrivilegesGrant)compound;

                    IMatchResult currentResult;                
                    // Begins as success so the property check can be merged into it afterwards.
                    result = new MatchResult(true);

                    // Example: Any present but the option not specified leads to MatchResult.Fail,
                    // even though the node type matched.
                    if(ast.Any.HasValue && AnyPropMatcher.Specified)
                        currentResult = AnyPropMatcher.Matcher.MatchAtom(ast.Any.Value);
                    else if(!ast.Any.HasValue && !AnyPropMatcher.Specified)                     
                        currentResult = new MatchResult(true);
                    else
                        currentResult = MatchResult.Fail;

                    // Returns the failing property result unchanged rather than a combined one.
                    if(!currentResult.Success)
                        return currentResult;
                    
                    // Merging happens only after a successful property check.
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
                // Base result handed to MultiMatchAtom and, in the both-absent case, yielded
                // unchanged.
                IMatchResult result = currBs;

                // Other node types give an empty sequence, since the method ends without yielding.
                if (compound is OraInheritPrivilegesGrant)
                {
                    OraInheritPrivilegesGrant ast = (OraInheritPrivilegesGrant)compound;
                
                    IEnumerable<IMatchResult> AnyPropResults;

                    // A presence mismatch stops the iterator via yield break, so the caller sees
                    // zero alternatives.
                    if(ast.Any.HasValue && AnyPropMatcher.Specified)
                        AnyPropResults = AnyPropMatcher.Matcher.MultiMatchAtom(ast.Any.Value, result, ctxt);
                    else if(!ast.Any.HasValue && !AnyPropMatcher.Specified)
                        AnyPropResults = MatchResult.SingleElementSequence(result);
                    else
                        yield break;

                    // Forwards each inner alternative as the caller enumerates; the iterator does
                    // no work before enumeration starts.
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
                // The _ written here is the node referenced as _.Any in the selector appended
                // below.
                builder.Append("OraInheritPrivilegesGrant _"); 
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Any` :");
                // The option's pattern is inserted after "(OraInheritPrivilegesGrant _: ((@`_.Any`
                // :" and followed by ")))".
                AnyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            #endregion

        }
    }
}
