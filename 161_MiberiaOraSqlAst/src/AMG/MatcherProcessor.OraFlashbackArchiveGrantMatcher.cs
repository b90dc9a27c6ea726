/*
 * Decides whether an OraFlashbackArchiveGrant node fits a pattern in which the only thing tested
 * beyond the node type is the node's optional Administer value, checked against the OptionMatcher
 * passed to the constructor. Match gives one verdict. MultiMatchCompound threads an incoming
 * result through every alternative the option's inner matcher yields. GenerateMatchinePattern
 * writes the same pattern as text. All three share that single option matcher and the same rule:
 * if a value is present and the option is specified, the inner matcher decides; if both are
 * absent, the match succeeds; any other mix fails.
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
        /// OraFlashbackArchiveGrant
        /// </summary>
        public partial class OraFlashbackArchiveGrantMatcher : BaseTypeMatcher
        {
            #region Properties

            /// <summary>
            /// Assigned only in the constructor and read by all three methods with no null check,
            /// so a null argument shows up as an exception on the first match or pattern call.
            /// </summary>
            private OptionMatcher AdministerPropMatcher;

            #endregion

            #region Constructors
            
            /// <summary>
            /// Constructor for <see cref="OraFlashbackArchiveGrantMatcher"/>
            /// </summary>
            public OraFlashbackArchiveGrantMatcher(OptionMatcher AdministerPropMatcher)
            {                            
                this.AdministerPropMatcher = AdministerPropMatcher;            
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

                // Any other node type fails here without consulting the option matcher.
                if (compound is OraFlashbackArchiveGrant)
                {
                    OraFlashbackArchiveGrant ast = (OraFlashbackArchiveGrant)compound;

                    IMatchResult currentResult;                
                    // Starts as success so that the property outcome below can be merged into it
                    // with Combine.
                    result = new MatchResult(true);

                    // Example: an Administer value with an unspecified option, or no Administer
                    // value with a specified option, reaches the last branch and fails; only
                    // matching presence on both sides goes further.
                    if(ast.Administer.HasValue && AdministerPropMatcher.Specified)
                        currentResult = AdministerPropMatcher.Matcher.MatchAtom(ast.Administer.Value);
                    else if(!ast.Administer.HasValue && !AdministerPropMatcher.Specified)                     
                        currentResult = new MatchResult(true);
                    else
                        currentResult = MatchResult.Fail;

                    // A failing property result is returned as is, not combined, so the caller
                    // receives the inner matcher's own failure.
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
                // Seed for the alternatives; when Administer is absent on both sides, it is
                // yielded unchanged as the single result.
                IMatchResult result = currBs;

                // A node of another type ends the iterator without yielding, so the caller gets an
                // empty sequence.
                if (compound is OraFlashbackArchiveGrant)
                {
                    OraFlashbackArchiveGrant ast = (OraFlashbackArchiveGrant)compound;
                
                    IEnumerable<IMatchResult> AdministerPropResults;

                    // A presence mismatch ends with yield break and produces no alternative, the
                    // counterpart of MatchResult.Fail in Match.
                    if(ast.Administer.HasValue && AdministerPropMatcher.Specified)
                        AdministerPropResults = AdministerPropMatcher.Matcher.MultiMatchAtom(ast.Administer.Value, result, ctxt);
                    else if(!ast.Administer.HasValue && !AdministerPropMatcher.Specified)
                        AdministerPropResults = MatchResult.SingleElementSequence(result);
                    else
                        yield break;

                    // Lazy: the inner matcher's alternatives are pulled one at a time as the
                    // caller enumerates, and each is passed on unchanged.
                    foreach (IMatchResult currAdministerResult in AdministerPropResults)
                    {
                        result = currAdministerResult;                    
                        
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
                // The same _ appears in the selector @`_.Administer` appended below.
                builder.Append("OraFlashbackArchiveGrant _"); 
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Administer` :");
                // The option matcher appends its own text here, so the full output reads
                // "(OraFlashbackArchiveGrant _: ((@`_.Administer` :" followed by that text and
                // ")))".
                AdministerPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

            #endregion

        }
    }
}
