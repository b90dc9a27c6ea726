/*
 * Matches a PgDropFunction node against per-property patterns and writes the pattern out as text.
 * The properties are taken in the order IfExists, FunctionNames, Arguments, DropBehavior. IfExists
 * and DropBehavior are optional values handled through OptionMatcher, and the two lists go through
 * sequence matchers. Match combines everything into one result, while MultiMatchCompound threads a
 * starting result through the properties and yields every consistent combination.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
	    public class PgDropFunctionMatcher : BaseTypeMatcher	    {
	        /// <summary>
	        /// Matcher for the optional IfExists value.
	        /// </summary>
	        private OptionMatcher IfExistsPropMatcher;
	        /// <summary>
	        /// Sequence matcher for the FunctionNames list of SqlName values.
	        /// </summary>
	        private ISeqMatcher<SqlName> FunctionNamesPropMatcher;
	        /// <summary>
	        /// Sequence matcher for the Arguments list of SqlParameterDeclarationValue values.
	        /// </summary>
	        private ISeqMatcher<SqlParameterDeclarationValue> ArgumentsPropMatcher;
	        /// <summary>
	        /// Matcher for the optional DropBehavior value.
	        /// </summary>
	        private OptionMatcher DropBehaviorPropMatcher;
	    public PgDropFunctionMatcher(Zenletia.Common.Tools.Matching.OptionMatcher IfExistsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> FunctionNamesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlParameterDeclarationValue> ArgumentsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DropBehaviorPropMatcher) {
	    	this.IfExistsPropMatcher = IfExistsPropMatcher;
	    	this.FunctionNamesPropMatcher = FunctionNamesPropMatcher;
	    	this.ArgumentsPropMatcher = ArgumentsPropMatcher;
	    	this.DropBehaviorPropMatcher = DropBehaviorPropMatcher;
	    }

	        /// <summary>
	        /// Combines a successful starting result with each property's result in order. The
	        /// first failing sub-result is returned immediately, and a node that is not a
	        /// PgDropFunction gives MatchResult.Fail.
	        /// </summary>
	        public override IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
	            IMatchResult res;
	            if (compound is PgDropFunction)
	            {
	                PgDropFunction c = (PgDropFunction)compound;
	                res = new MatchResult(true);
	                { IMatchResult subResult;
	                    
	                    // Present on both sides delegates and absent on both sides succeeds. Any
	                    // one-sided case fails.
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
	                    
	                    // The lists are not optional. The sequence matcher is called with 0 and
	                    // the whole list, and its result alone decides this step.
	                    subResult = this.FunctionNamesPropMatcher.Match(0, c.FunctionNames);

	                    if (!subResult.Success)
	                        return subResult;

	                    res = res.Combine(subResult);
	                }
	                { IMatchResult subResult;
	                    
	                    subResult = this.ArgumentsPropMatcher.Match(0, c.Arguments);

	                    if (!subResult.Success)
	                        return subResult;

	                    res = res.Combine(subResult);
	                }
	                { IMatchResult subResult;
	                    
	                    // DropBehavior uses the same optional-value rule as IfExists.
	                    if (this.DropBehaviorPropMatcher.Specified && c.DropBehavior.HasValue)
	                    { 
	                        subResult = this.DropBehaviorPropMatcher.Matcher.MatchCompound(c.DropBehavior.Value);
	                    }
	                    else if (!c.DropBehavior.HasValue && !this.DropBehaviorPropMatcher.Specified)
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
	        /// Yields one result per consistent matching of the four properties, each built on
	        /// currBs. A node of another type yields nothing.
	        /// </summary>
	        public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
	            IMatchResult kw = currBs;
	            if (compound is PgDropFunction)
	            {
	                PgDropFunction c = (PgDropFunction)compound;
	                IEnumerable<IMatchResult> ifExistsResults;
                    
	                if (this.IfExistsPropMatcher.Specified && c.IfExists.HasValue)
	                {
	                    ifExistsResults = this.IfExistsPropMatcher.Matcher.MultiMatchCompound(c.IfExists.Value, kw, ctxt);
	                }
	                else if (c.IfExists.HasValue || this.IfExistsPropMatcher.Specified)
	                    yield break;
	                else
	                    ifExistsResults = MatchResult.SingleElementSequence(kw);

	                foreach (IMatchResult ks in ifExistsResults)
	                {
	                    kw = ks;

	                    // A sequence matcher can give several results for one list. Each of them
	                    // continues through Arguments and DropBehavior, so the counts multiply: 2
	                    // name results times 2 argument results give up to 4 states.
	                    foreach (IMatchResult kt in this.FunctionNamesPropMatcher.MultiMatch(0, c.FunctionNames, kw, ctxt))
	                    {
	                        kw = kt;

	                        foreach (IMatchResult ku in this.ArgumentsPropMatcher.MultiMatch(0, c.Arguments, kw, ctxt))
	                        {
	                            kw = ku;

	                            // This check does not depend on kw, so a one-sided mismatch stops
	                            // everything on the first pass.
	                            if (this.DropBehaviorPropMatcher.Specified && c.DropBehavior.HasValue)
	                            {
	                                foreach (IMatchResult kv in this.DropBehaviorPropMatcher.Matcher.MultiMatchCompound(c.DropBehavior.Value, kw, ctxt))
	                                {
	                                    kw = kv;

	                                    yield return kw;
	                                }
	                            }
	                            else if (!c.DropBehavior.HasValue && !this.DropBehaviorPropMatcher.Specified)
	                                yield return kw;
	                            else
	                                yield break;
	                        }
	                    }
	                }
	            }
	        }
	        
	        /// <summary>
	        /// Writes (PgDropFunction _: ((@`_.IfExists` :P1)&amp;(@`_.FunctionNames`
	        /// :P2)&amp;(@`_.Arguments` :P3)&amp;(@`_.DropBehavior` :P4))). Each P comes from that
	        /// property's matcher.
	        /// </summary>
	        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
	        {
	            builder.Append("(");
	            builder.Append("PgDropFunction _");
	            builder.Append(": (");
	            
	            builder.Append("(");
	            builder.Append("@`_.IfExists` :");
	            this.IfExistsPropMatcher.GenerateMatchinePattern(builder);
	            
	            builder.Append(")");
	            builder.Append("&");
	            builder.Append("(");
	            builder.Append("@`_.FunctionNames` :");
	            this.FunctionNamesPropMatcher.GenerateMatchinePattern(builder);
	            
	            builder.Append(")");
	            builder.Append("&");
	            builder.Append("(");
	            builder.Append("@`_.Arguments` :");
	            this.ArgumentsPropMatcher.GenerateMatchinePattern(builder);
	            
	            builder.Append(")");
	            builder.Append("&");
	            builder.Append("(");
	            builder.Append("@`_.DropBehavior` :");
	            this.DropBehaviorPropMatcher.GenerateMatchinePattern(builder);

	            builder.Append(")");

	            builder.Append(")");
	            builder.Append(")");
	        }
	    }
	}
}
