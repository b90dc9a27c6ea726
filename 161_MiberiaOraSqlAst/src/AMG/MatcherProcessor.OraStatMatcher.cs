/*
 * Matches an OraStat node on two properties: Stat, which is passed straight to an IMatcher, and
 * the optional Semicolon, which is handled by an OptionMatcher. Match checks Stat first and stops
 * if it fails, then applies the present-versus-specified rule to Semicolon. MultiMatchCompound
 * enumerates Stat's alternatives and, for each one, Semicolon's alternatives, yielding every
 * combined result.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace Miberia.Ora.Sql.Ast.AMG
{
    #pragma warning disable RCS1018, RCS1102
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class OraStatMatcher : BaseTypeMatcher
        {
            IMatcher StatPropMatcher;
            /// <summary>
            /// Semicolon may be absent from the node, so its matcher records whether the pattern
            /// expects it.
            /// </summary>
            OptionMatcher SemicolonPropMatcher;
            public OraStatMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher)
            {
                this.StatPropMatcher = StatPropMatcher;
                this.SemicolonPropMatcher = SemicolonPropMatcher;
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The pattern lists Stat and then Semicolon as labelled slots joined by &, for
                // example (OraStat _: ((@`_.Stat` :S)&(@`_.Semicolon` :C))).
                builder.Append("(");
                builder.Append("OraStat _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Stat` :");
                StatPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Semicolon` :");
                SemicolonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult Bs;
                if (compound is OraStat)
                {
                    var target = (OraStat)compound;
                    Bs = new MatchResult(true);
                    IMatchResult currBs = StatPropMatcher.MatchCompound(target.Stat);
                    if (!currBs.Success) return currBs;
                    Bs = Bs.Combine(currBs);
                    // If Semicolon is present in the node but not specified, or specified but
                    // absent, the match fails even when Stat matched. Both absent and unspecified
                    // counts as a success.
                    if (target.Semicolon.HasValue && SemicolonPropMatcher.Specified) currBs = SemicolonPropMatcher.Matcher.MatchAtom(target.Semicolon.Value);
                    else if (!target.Semicolon.HasValue && !SemicolonPropMatcher.Specified) currBs = new MatchResult(true);
                    else return MatchResult.Fail;
                    if (!currBs.Success) return currBs;
                    Bs = Bs.Combine(currBs);
                    
                }
                else Bs = MatchResult.Fail;
                return Bs;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBs1 = currBs;
                if (compound is OraStat)
                {
                    var target = (OraStat)compound;
                    // Stat's alternatives start from the caller's result.
                    var matchStat = StatPropMatcher.MultiMatchCompound(target.Stat, currBs1, ctxt);
                    foreach (var StatResult in matchStat)
                    {
                        IEnumerable<IMatchResult> matchSemicolon;
                        currBs1 = StatResult;
                        // On a Semicolon mismatch, break leaves the outer loop and the iterator
                        // ends. The check does not depend on StatResult, so it trips on the first
                        // Stat result, before anything is yielded.
                        if (target.Semicolon.HasValue && SemicolonPropMatcher.Specified) matchSemicolon = SemicolonPropMatcher.Matcher.MultiMatchAtom(target.Semicolon.Value, currBs1, ctxt);
                        else if (!target.Semicolon.HasValue && !SemicolonPropMatcher.Specified) matchSemicolon = MatchResult.SingleElementSequence(currBs1);
                        else break;
                        foreach (var SemicolonResult in matchSemicolon)
                        {
                            // currBs1 is overwritten by each Semicolon result, but the outer loop
                            // resets it from the next Stat result before it is used again.
                            currBs1 = SemicolonResult;
                            yield return currBs1;
                            
                        }
                        
                    }
                    
                }
            }
        }
    }
}
