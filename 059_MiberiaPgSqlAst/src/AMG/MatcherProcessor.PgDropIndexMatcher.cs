/*
 * Matches a PgDropIndex node against per-property patterns and writes the pattern out as text. The
 * properties are taken in the order Concurrently, IfExists, IndexNames, CascadeOrRestrict.
 * Concurrently and CascadeOrRestrict are optional values matched as atoms, IfExists is an optional
 * compound, and IndexNames is a list handled by a sequence matcher. Match gives one combined
 * result, while MultiMatchCompound threads a starting result through all four properties and
 * yields every consistent combination.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
	    public class PgDropIndexMatcher : BaseTypeMatcher	    {
	        /// <summary>
	        /// Matcher for the optional Concurrently value, used through atom matching.
	        /// </summary>
	        private OptionMatcher ConcurrentlyPropMatcher;
	        /// <summary>
	        /// Matcher for the optional IfExists value, used through compound matching.
	        /// </summary>
	        private OptionMatcher IfExistsPropMatcher;
	        /// <summary>
	        /// Sequence matcher for the IndexNames list of SqlIndexOnObject values.
	        /// </summary>
	        private ISeqMatcher<SqlIndexOnObject> IndexNamesPropMatcher;
	        /// <summary>
	        /// Matcher for the optional CascadeOrRestrict value, used through atom matching.
	        /// </summary>
	        private OptionMatcher CascadeOrRestrictPropMatcher;
	    /// <summary>
	    /// Stores the four matchers, which all three methods use in the same property order.
	    /// </summary>
	    public PgDropIndexMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ConcurrentlyPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlIndexOnObject> IndexNamesPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CascadeOrRestrictPropMatcher) {
	    	this.ConcurrentlyPropMatcher = ConcurrentlyPropMatcher;
	    	this.IfExistsPropMatcher = IfExistsPropMatcher;
	    	this.IndexNamesPropMatcher = IndexNamesPropMatcher;
	    	this.CascadeOrRestrictPropMatcher = CascadeOrRestrictPropMatcher;
	    }

	        /// <summary>
	        /// Starts from a successful result and combines each property's result in order. The
	        /// first failing sub-result is returned immediately, so later properties are skipped. A
	        /// node of another type gives MatchResult.Fail.
	        /// </summary>
	        public override IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
	            IMatchResult res;
	            if (compound is PgDropIndex)
	            {
	                PgDropIndex c = (PgDropIndex)compound;
	                res = new MatchResult(true);
	                { IMatchResult subResult;
	                    
	                    if (this.ConcurrentlyPropMatcher.Specified && c.Concurrently.HasValue)
	                    { 
	                        // The Concurrently value is cast to Atom before MatchAtom.
	                        // CascadeOrRestrict below is passed to MatchAtom without a cast.
	                        subResult = this.ConcurrentlyPropMatcher.Matcher.MatchAtom((Zenletia.Common.AST.Atom)c.Concurrently.Value);
	                    }
	                    else if (!c.Concurrently.HasValue && !this.ConcurrentlyPropMatcher.Specified)
	                        subResult = new MatchResult(true);
	                    else
	                        subResult = MatchResult.Fail;
	                    if (!subResult.Success)
	                        return subResult;

	                    res = res.Combine(subResult);
	                }
	                { IMatchResult subResult;
	                    
	                    // IfExists is a compound value, so it goes through MatchCompound rather
	                    // than MatchAtom.
	                    if (this.IfExistsPropMatcher.Specified && c.IfExists.HasValue)
	                    { 
	                        subResult = this.IfExistsPropMatcher.Matcher.MatchCompound(c.IfExists.Value);
	                    }
	                    else if (!c.IfExists.HasValue && !this.IfExistsPropMatcher.Specified)
	                        subResult = new MatchResult(true);
	                    else
	                        subResult = MatchResult.Fail;
	                    if (!subResult.Success)
	                        return subResult;

	                    res = res.Combine(subResult);
	                }
	                { IMatchResult subResult;
	                    
	                    // IndexNames is always matched. The sequence matcher gets 0 and the whole
	                    // list, and a failure ends the match.
	                    subResult = this.IndexNamesPropMatcher.Match(0, c.IndexNames);

	                    if (!subResult.Success)
	                        return subResult;

	                    res = res.Combine(subResult);
	                }
	                { IMatchResult subResult;
	                    
	                    // Present on both sides delegates to atom matching and absent on both
	                    // sides succeeds. A one-sided case fails.
	                    if (this.CascadeOrRestrictPropMatcher.Specified && c.CascadeOrRestrict.HasValue)
	                    { 
	                        subResult = this.CascadeOrRestrictPropMatcher.Matcher.MatchAtom(c.CascadeOrRestrict.Value);
	                    }
	                    else if (!c.CascadeOrRestrict.HasValue && !this.CascadeOrRestrictPropMatcher.Specified)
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
	        /// Lazy enumeration of all consistent matchings. Each result extends currBs through the
	        /// four properties in order, and a node of another type yields nothing.
	        /// </summary>
	        public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
	            IMatchResult kw = currBs;
	            if (compound is PgDropIndex)
	            {
	                PgDropIndex c = (PgDropIndex)compound;
	                IEnumerable<IMatchResult> concurrentlyResults;
                    
	                // Concurrently goes to MultiMatchAtom here. Absent on both sides passes kw
	                // through, and a one-sided mismatch yields no results at all.
	                if (this.ConcurrentlyPropMatcher.Specified && c.Concurrently.HasValue)
	                {
	                    concurrentlyResults = this.ConcurrentlyPropMatcher.Matcher.MultiMatchAtom(c.Concurrently.Value, kw, ctxt);
	                }
	                else if (c.Concurrently.HasValue || this.ConcurrentlyPropMatcher.Specified)
	                    yield break;
	                else
	                    concurrentlyResults = MatchResult.SingleElementSequence(kw);

	                foreach (IMatchResult kx in concurrentlyResults)
	                {
	                    kw = kx;
	                    IEnumerable<IMatchResult> ifExistsResults;

	                    // Each Concurrently result is the starting state for IfExists. The
	                    // presence check does not depend on kw, so a mismatch stops before
	                    // anything is yielded.
	                    if (this.IfExistsPropMatcher.Specified && c.IfExists.HasValue)
	                    {
	                        ifExistsResults = this.IfExistsPropMatcher.Matcher.MultiMatchCompound(c.IfExists.Value, kw, ctxt);
	                    }
	                    else if (!c.IfExists.HasValue && !this.IfExistsPropMatcher.Specified)
	                        ifExistsResults = MatchResult.SingleElementSequence(kw);
	                    else
	                        yield break;

	                    foreach (IMatchResult ky in ifExistsResults)
	                    {
	                        kw = ky;

	                        // IndexNames may give several results per incoming state. Each one
	                        // continues to CascadeOrRestrict, so 2 IfExists results times 3 list
	                        // results give up to 6 states.
	                        foreach (IMatchResult kz in this.IndexNamesPropMatcher.MultiMatch(0, c.IndexNames, kw, ctxt))
	                        {
	                            kw = kz;

	                            // The last property yields directly. Atom match results come out
	                            // one by one, absence on both sides yields kw unchanged, and a
	                            // one-sided mismatch ends the enumeration.
	                            if (this.CascadeOrRestrictPropMatcher.Specified && c.CascadeOrRestrict.HasValue)
	                            {
	                                foreach (IMatchResult la in this.CascadeOrRestrictPropMatcher.Matcher.MultiMatchAtom(c.CascadeOrRestrict.Value, kw, ctxt))
	                                {
	                                    kw = la;

	                                    yield return kw;
	                                }
	                            }
	                            else if (!c.CascadeOrRestrict.HasValue && !this.CascadeOrRestrictPropMatcher.Specified)
	                                yield return kw;
	                            else
	                                yield break;
	                        }
	                    }
	                }
	            }
	        }
	        
	        /// <summary>
	        /// Writes (PgDropIndex _: ((@`_.Concurrently` :P1)&amp;(@`_.IfExists`
	        /// :P2)&amp;(@`_.IndexNames` :P3)&amp;(@`_.CascadeOrRestrict` :P4))). Each P is
	        /// appended by that property's matcher.
	        /// </summary>
	        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
	        {
	            builder.Append("(");
	            builder.Append("PgDropIndex _");
	            builder.Append(": (");
	            
	            builder.Append("(");
	            builder.Append("@`_.Concurrently` :");
	            this.ConcurrentlyPropMatcher.GenerateMatchinePattern(builder);
	            
	            builder.Append(")");
	            builder.Append("&");
	            builder.Append("(");
	            builder.Append("@`_.IfExists` :");
	            this.IfExistsPropMatcher.GenerateMatchinePattern(builder);
	            
	            builder.Append(")");
	            builder.Append("&");
	            builder.Append("(");
	            builder.Append("@`_.IndexNames` :");
	            this.IndexNamesPropMatcher.GenerateMatchinePattern(builder);
	            
	            builder.Append(")");
	            builder.Append("&");
	            builder.Append("(");
	            builder.Append("@`_.CascadeOrRestrict` :");
	            this.CascadeOrRestrictPropMatcher.GenerateMatchinePattern(builder);

	            builder.Append(")");

	            // Closes the property list and then the outer group opened at the start.
	            builder.Append(")");
	            builder.Append(")");
	        }
	    }
	}
}
