/*
 * Matches a PgDoStatement node against per-property patterns, and writes the pattern out as text.
 * Match gives one combined result. MultiMatchCompound enumerates alternative results, threading a
 * starting result through the properties. Both take the properties in the order LanguageClause1,
 * RoutineBodyOptions, LanguageClause2. The two language clauses are optional and go through
 * OptionMatcher, while RoutineBodyOptions is always matched.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
	    public class PgDoStatementMatcher : BaseTypeMatcher	    {
	        /// <summary>
	        /// Matcher for the optional LanguageClause1. Its Specified flag says whether the
	        /// pattern expects a value there.
	        /// </summary>
	        private OptionMatcher LanguageClause1PropMatcher;
	        /// <summary>
	        /// Plain matcher for RoutineBodyOptions, used without any presence check.
	        /// </summary>
	        private IMatcher RoutineBodyOptionsPropMatcher;
	        private OptionMatcher LanguageClause2PropMatcher;
	    /// <summary>
	    /// Stores the three matchers, which Match, MultiMatchCompound and GenerateMatchinePattern
	    /// share.
	    /// </summary>
	    public PgDoStatementMatcher(Zenletia.Common.Tools.Matching.OptionMatcher LanguageClause1PropMatcher, Zenletia.Common.Tools.Matching.IMatcher RoutineBodyOptionsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher LanguageClause2PropMatcher) {
	    	this.LanguageClause1PropMatcher = LanguageClause1PropMatcher;
	    	this.RoutineBodyOptionsPropMatcher = RoutineBodyOptionsPropMatcher;
	    	this.LanguageClause2PropMatcher = LanguageClause2PropMatcher;
	    }

	        /// <summary>
	        /// Single-result match. It starts from a successful result and combines in each
	        /// property's result. The first failing sub-result is returned as is, so later
	        /// properties are not evaluated. Any other node type gives MatchResult.Fail.
	        /// </summary>
	        public override IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
	            IMatchResult res;
	            if (compound is PgDoStatement)
	            {
	                PgDoStatement c = (PgDoStatement)compound;
	                res = new MatchResult(true);
	                { IMatchResult subResult;
	                    
	                    // If both sides are present the sub-matcher decides, and if both are
	                    // absent the match succeeds. A value without a pattern, or a pattern
	                    // without a value, fails.
	                    if (this.LanguageClause1PropMatcher.Specified && c.LanguageClause1.HasValue)
	                    { 
	                        subResult = this.LanguageClause1PropMatcher.Matcher.MatchCompound(c.LanguageClause1.Value);
	                    }
	                    else if (!c.LanguageClause1.HasValue && !this.LanguageClause1PropMatcher.Specified)
	                        subResult = new MatchResult(true);
	                    else
	                        subResult = MatchResult.Fail;
	                    if (!subResult.Success)
	                        return subResult;

	                    res = res.Combine(subResult);
	                    
	                    // RoutineBodyOptions goes straight to its matcher, with no HasValue check.
	                    subResult = this.RoutineBodyOptionsPropMatcher.MatchCompound(c.RoutineBodyOptions);

	                    if (!subResult.Success)
	                        return subResult;

	                    res = res.Combine(subResult);
	                }
	                { IMatchResult subResult;
	                    
	                    if (this.LanguageClause2PropMatcher.Specified && c.LanguageClause2.HasValue)
	                    { 
	                        subResult = this.LanguageClause2PropMatcher.Matcher.MatchCompound(c.LanguageClause2.Value);
	                    }
	                    else if (!c.LanguageClause2.HasValue && !this.LanguageClause2PropMatcher.Specified)
	                        subResult = new MatchResult(true);
	                    else
	                        subResult = MatchResult.Fail;
	                    if (!subResult.Success)
	                        return subResult;

	                    res = res.Combine(subResult);
	                }
	            }
	            else
	            {
	                res = MatchResult.Fail;
	            }

	            return res;
	        }
	        
	        /// <summary>
	        /// Enumerating variant. It threads currBs through the three properties and yields one
	        /// result per consistent combination. A node that is not a PgDoStatement yields
	        /// nothing.
	        /// </summary>
	        public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
	            IMatchResult kw = currBs;
	            if (compound is PgDoStatement)
	            {
	                PgDoStatement c = (PgDoStatement)compound;
	                IEnumerable<IMatchResult> languageClause1Results;
                    
	                if (this.LanguageClause1PropMatcher.Specified && c.LanguageClause1.HasValue)
	                {
	                    languageClause1Results = this.LanguageClause1PropMatcher.Matcher.MultiMatchCompound(c.LanguageClause1.Value, kw, ctxt);
	                }
	                else if (c.LanguageClause1.HasValue || this.LanguageClause1PropMatcher.Specified)
	                    yield break;
	                else
	                    languageClause1Results = MatchResult.SingleElementSequence(kw);

	                foreach (IMatchResult kn in languageClause1Results)
	                {
	                    kw = kn;

	                    // Each LanguageClause1 result becomes the starting state for
	                    // RoutineBodyOptions, and each of those results becomes the start for
	                    // LanguageClause2.
	                    foreach (IMatchResult ko in this.RoutineBodyOptionsPropMatcher.MultiMatchCompound(c.RoutineBodyOptions, kw, ctxt))
	                    {
	                        kw = ko;

	                        // The last property is handled inline. Matched results are yielded
	                        // directly, absence on both sides yields kw as is, and a one-sided
	                        // mismatch ends the whole enumeration.
	                        if (this.LanguageClause2PropMatcher.Specified && c.LanguageClause2.HasValue)
	                        {
	                            foreach (IMatchResult kp in this.LanguageClause2PropMatcher.Matcher.MultiMatchCompound(c.LanguageClause2.Value, kw, ctxt))
	                            {
	                                kw = kp;

	                                yield return kw;
	                            }
	                        }
	                        else if (!c.LanguageClause2.HasValue && !this.LanguageClause2PropMatcher.Specified)
	                            yield return kw;
	                        else
	                            yield break;
	                    }
	                }
	            }
	        }
	        
	        /// <summary>
	        /// Writes (PgDoStatement _: ((@`_.LanguageClause1` :P1)&amp;(@`_.RoutineBodyOptions`
	        /// :P2)&amp;(@`_.LanguageClause2` :P3))). Each P is appended by that property's
	        /// matcher.
	        /// </summary>
	        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
	        {
	            builder.Append("(");
	            builder.Append("PgDoStatement _");
	            builder.Append(": (");
	            
	            builder.Append("(");
	            builder.Append("@`_.LanguageClause1` :");
	            this.LanguageClause1PropMatcher.GenerateMatchinePattern(builder);
	            
	            builder.Append(")");
	            builder.Append("&");
	            builder.Append("(");
	            builder.Append("@`_.RoutineBodyOptions` :");
	            this.RoutineBodyOptionsPropMatcher.GenerateMatchinePattern(builder);

	            builder.Append(")");
	            builder.Append("&");
	            builder.Append("(");
	            builder.Append("@`_.LanguageClause2` :");
	            this.LanguageClause2PropMatcher.GenerateMatchinePattern(builder);

	            builder.Append(")");

	            builder.Append(")");
	            builder.Append(")");
	        }
	    }
	}
}
