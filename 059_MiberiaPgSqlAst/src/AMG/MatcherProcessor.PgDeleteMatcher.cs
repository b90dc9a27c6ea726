/*
 * Enumerates every way a pattern can match a PgDelete node, and writes that pattern out as text.
 * MultiMatchCompound walks six properties in a fixed order: FromClause, UsingClause, WhereClause,
 * Returning, Where, Using. The match results for each property become the starting state for the
 * next one, so results multiply across properties and are produced lazily. GenerateMatchinePattern
 * writes the same six properties, in the same order, as an &-joined group.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
	    public partial class PgDeleteMatcher : BaseTypeMatcher	    {
	        /// <summary>
	        /// Yields zero or more results. Each one is currBs extended by one consistent matching
	        /// of all six properties, and a node that is not a PgDelete yields nothing. Because
	        /// this is an iterator, no sub-matcher runs until the caller enumerates the returned
	        /// sequence.
	        /// </summary>
	        public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
	            // kw carries the current binding state. Each nesting level overwrites it with the
	            // result it is iterating, so the next property is matched against everything bound
	            // so far.
	            IMatchResult kw = currBs;
	            if (compound is PgDelete)
	            {
	                PgDelete c = (PgDelete)compound;
	                IEnumerable<IMatchResult> fromClauseResults;
                    
	                // Every optional property follows one rule. If the pattern is specified and
	                // the value is present, the sub-matcher is called. If neither is present, kw
	                // passes through unchanged as a one-element sequence. If only one is present,
	                // it is a mismatch and the enumeration ends with no results.
	                if (this.FromClausePropMatcher.Specified && c.FromClause.HasValue)
	                {
	                    fromClauseResults = this.FromClausePropMatcher.Matcher.MultiMatchCompound(c.FromClause.Value, kw, ctxt);
	                }
	                else if (c.FromClause.HasValue || this.FromClausePropMatcher.Specified)
	                    yield break;
	                else
	                    fromClauseResults = MatchResult.SingleElementSequence(kw);

	                // Results multiply across levels. For example, 2 FromClause results with 3
	                // UsingClause results each give up to 6 states that go on to WhereClause.
	                foreach (IMatchResult kx in fromClauseResults)
	                {
	                    kw = kx;
	                    IEnumerable<IMatchResult> usingClauseResults;

	                    // This test depends only on c and this matcher, not on kw. So when the
	                    // mismatch branch fires, it does so on the first pass through the loop,
	                    // before anything has been yielded.
	                    if (this.UsingClausePropMatcher.Specified && c.UsingClause.HasValue)
	                    {
	                        usingClauseResults = this.UsingClausePropMatcher.Matcher.MultiMatchCompound(c.UsingClause.Value, kw, ctxt);
	                    }
	                    else if (!c.UsingClause.HasValue && !this.UsingClausePropMatcher.Specified)
	                        usingClauseResults = MatchResult.SingleElementSequence(kw);
	                    else
	                        yield break;

	                    foreach (IMatchResult ky in usingClauseResults)
	                    {
	                        kw = ky;
	                        IEnumerable<IMatchResult> whereClauseResults;

	                        if (this.WhereClausePropMatcher.Specified && c.WhereClause.HasValue)
	                        {
	                            whereClauseResults = this.WhereClausePropMatcher.Matcher.MultiMatchCompound(c.WhereClause.Value, kw, ctxt);
	                        }
	                        else if (!c.WhereClause.HasValue && !this.WhereClausePropMatcher.Specified)
	                            whereClauseResults = MatchResult.SingleElementSequence(kw);
	                        else
	                            yield break;

	                        foreach (IMatchResult kz in whereClauseResults)
	                        {
	                            kw = kz;
	                            IEnumerable<IMatchResult> returningResults;

	                            // Returning follows the same present/absent rule as the earlier
	                            // properties.
	                            if (this.ReturningPropMatcher.Specified && c.Returning.HasValue)
	                            {
	                                returningResults = this.ReturningPropMatcher.Matcher.MultiMatchCompound(c.Returning.Value, kw, ctxt);
	                            }
	                            else if (!c.Returning.HasValue && !this.ReturningPropMatcher.Specified)
	                                returningResults = MatchResult.SingleElementSequence(kw);
	                            else
	                                yield break;

	                            foreach (IMatchResult la in returningResults)
	                            {
	                                kw = la;
	                                IEnumerable<IMatchResult> whereResults;

	                                // Where is checked separately from WhereClause, and each is
	                                // matched against its own sub-pattern.
	                                if (this.WherePropMatcher.Specified && c.Where.HasValue)
	                                {
	                                    whereResults = this.WherePropMatcher.Matcher.MultiMatchCompound(c.Where.Value, kw, ctxt);
	                                }
	                                else if (!c.Where.HasValue && !this.WherePropMatcher.Specified)
	                                    whereResults = MatchResult.SingleElementSequence(kw);
	                                else
	                                    yield break;

	                                foreach (IMatchResult lb in whereResults)
	                                {
	                                    kw = lb;
	                                    IEnumerable<IMatchResult> usingResults;

	                                    // Using is likewise separate from UsingClause and is the
	                                    // last property in the chain.
	                                    if (this.UsingPropMatcher.Specified && c.Using.HasValue)
	                                    {
	                                        usingResults = this.UsingPropMatcher.Matcher.MultiMatchCompound(c.Using.Value, kw, ctxt);
	                                    }
	                                    else if (!c.Using.HasValue && !this.UsingPropMatcher.Specified)
	                                        usingResults = MatchResult.SingleElementSequence(kw);
	                                    else
	                                        yield break;

	                                    // Only this innermost level yields. A result comes out
	                                    // only when all six properties have matched along one
	                                    // chain of results.
	                                    foreach (IMatchResult lc in usingResults)
	                                    {
	                                        kw = lc;

	                                        yield return kw;
	                                    }
	                                }
	                            }
	                        }
	                    }
	                }
	            }
	        }
	        
	        /// <summary>
	        /// Appends text of the form (PgDelete _: ((@`_.FromClause` :P1)&amp;(@`_.UsingClause`
	        /// :P2)&amp;...&amp;(@`_.Using` :P6))). Each P is written into the same builder by the
	        /// matching property matcher.
	        /// </summary>
	        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
	        {
	            // The opening ( and the : ( here are closed by the two ) appended at the end, and
	            // each property group adds its own balanced pair.
	            builder.Append("(");
	            builder.Append("PgDelete _");
	            builder.Append(": (");
	            
	            builder.Append("(");

	            builder.Append("@`_.FromClause` :");
	            this.FromClausePropMatcher.GenerateMatchinePattern(builder);
	            
	            builder.Append(")");
	            // A & separates consecutive property groups, so six groups need five separators.
	            builder.Append("&");
	            builder.Append("(");

	            builder.Append("@`_.UsingClause` :");
	            this.UsingClausePropMatcher.GenerateMatchinePattern(builder);
	            
	            builder.Append(")");
	            builder.Append("&");
	            builder.Append("(");

	            builder.Append("@`_.WhereClause` :");
	            this.WhereClausePropMatcher.GenerateMatchinePattern(builder);
	            
	            builder.Append(")");
	            builder.Append("&");
	            builder.Append("(");

	            builder.Append("@`_.Returning` :");
	            this.ReturningPropMatcher.GenerateMatchinePattern(builder);

	            builder.Append(")");
	            
                builder.Append("&");
                builder.Append("(");

                builder.Append("@`_.Where` :");
                this.WherePropMatcher.GenerateMatchinePattern(builder);
                
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");

                builder.Append("@`_.Using` :");
                this.UsingPropMatcher.GenerateMatchinePattern(builder);

                builder.Append(")");

	            // Closes the property list and then the outer group opened at the start.
	            builder.Append(")");
	            builder.Append(")");
	        }
	    }
	}
}
