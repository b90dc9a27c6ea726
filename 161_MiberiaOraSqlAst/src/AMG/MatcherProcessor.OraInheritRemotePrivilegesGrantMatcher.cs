/*
 * Matches OraInheritRemotePrivilegesGrant nodes whose optional Any value agrees with the
 * OptionMatcher injected through the constructor. Match gives one verdict by folding the property
 * result into a success seed. MultiMatchCompound extends a caller's result into a lazy stream of
 * alternatives from the option's inner matcher. GenerateMatchinePattern writes the pattern text,
 * nesting the option's pattern for Any. The methods share one rule: both sides present means the
 * inner matcher decides, both absent means success, and anything else fails.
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
        /// OraInheritRemotePrivilegesGrant
        /// </summary>
        public partial class OraInheritRemotePrivilegesGrantMatcher : BaseTypeMatcher
        {
            #region Properties

            /// <summary>
            /// The sole field; written only in the constructor and dereferenced by all three
            /// methods without a null check.
            /// </summary>
            private OptionMatcher AnyPropMatcher;

            #endregion

            #region Constructors
            
            /// <summary>
            /// Constructor for <see cref="OraInheritRemotePrivilegesGrantMatcher"/>
            /// </summary>
            public OraInheritRemotePrivilegesGrantMatcher(OptionMatcher AnyPropMatcher)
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

                // Any node of another type is rejected with MatchResult.Fail.
                if (compound is OraInheritRemotePrivilegesGrant)
                {
                    OraInheritRemotePrivilegesGrant ast = (OraInheritRemotePrivilegesGrant)compound;

                    IMatchResult currentResult;                
                    // Start from success so that Combine can attach the Any outcome.
                    result = new MatchResult(true);

                    // Example: Any empty and the option not specified passes without calling the
                    // inner matcher; Any empty with the option specified fails.
                    if(ast.Any.HasValue && AnyPropMatcher.Specified)
                        currentResult = AnyPropMatcher.Matcher.MatchAtom(ast.Any.Value);
                    else if(!ast.Any.HasValue && !AnyPropMatcher.Specified)                     
                        currentResult = new MatchResult(true);
                    else
                        currentResult = MatchResult.Fail;

                    // Early return hands back the property's failing result as is.
                    if(!currentResult.Success)
                        return currentResult;
                    
                    // Only a successful property result is merged in here.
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
                // Caller's running result; each alternative is built on it by MultiMatchAtom.
                IMatchResult result = currBs;

                // A node of another type produces an empty sequence.
                if (compound is OraInheritRemotePrivilegesGrant)
                {
                    OraInheritRemotePrivilegesGrant ast = (OraInheritRemotePrivilegesGrant)compound;
                
                    IEnumerable<IMatchResult> AnyPropResults;

                    // A mismatch in presence ends with yield break, the streaming equivalent of
                    // Match returning Fail.
                    if(ast.Any.HasValue && AnyPropMatcher.Specified)
                        AnyPropResults = AnyPropMatcher.Matcher.MultiMatchAtom(ast.Any.Value, result, ctxt);
                    else if(!ast.Any.HasValue && !AnyPropMatcher.Specified)
                        AnyPropResults = MatchResult.SingleElementSequence(result);
                    else
                        yield break;

                    // Every inner alternative is yielded unchanged, one per iteration, as the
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
                // This _ is the node that the selector @`_.Any` below refers to.
                builder.Append("OraInheritRemotePrivilegesGrant _"); 
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Any` :");
                // The nested option pattern lands between "(OraInheritRemotePrivilegesGrant _:
                // ((@`_.Any` :" and the closing ")))".
                AnyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            #endregion

        }
    }
}
