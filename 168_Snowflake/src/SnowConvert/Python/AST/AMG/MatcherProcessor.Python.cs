/*
 * Defines type-specific matchers for Python argument-list syntax nodes. Each matcher first tests
 * that a node is one concrete type, then hands each of that node's properties to a sub-matcher
 * supplied through its constructor. Match gives a single result: it checks properties in declared
 * order and stops at the first failure. MultiMatchCompound lazily yields every binding set that
 * all property matchers accept, feeding the bindings produced for one property into the next.
 * Optional properties go through an OptionMatcher, and GenerateMatchinePattern writes a textual
 * pattern that follows the same type and property order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Python.AST.AMG
{
    using System.Collections.Generic;
    using System.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;


    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
    	#region Types Matchers.
    	
    	/// <summary>
    	/// Matches a PyArgAssigExpr node by its required AssignmentExpr and its optional BackSlash
    	/// token, in that order.
    	/// </summary>
    	public class PyArgAssigExprMatcher : BaseTypeMatcher
    	{
    		/// <summary>
    		/// Applied to AssignmentExpr as a compound node; it must be non-null, because Match and
    		/// MultiMatchCompound dereference it without a check.
    		/// </summary>
    		private IMatcher AssignmentExprPropMatcher;
    		/// <summary>
    		/// Decides the optional BackSlash: Specified says whether a BackSlash is expected at
    		/// all, and Matcher tests its atom when one is present.
    		/// </summary>
    		private OptionMatcher BackSlashPropMatcher;
    		public PyArgAssigExprMatcher(
    			IMatcher AssignmentExprPropMatcher
    			, OptionMatcher BackSlashPropMatcher
    			) : base()
    		{
    			this.AssignmentExprPropMatcher = AssignmentExprPropMatcher;
    			this.BackSlashPropMatcher = BackSlashPropMatcher;
    		}
    		
    		/// <summary>
    		/// Returns MatchResult.Fail for any other node type, including null, since the is-test
    		/// is false for null.
    		/// </summary>
    		public override IMatchResult Match(ICompound compound)
    		{
                IMatchResult result = null;
    			if(compound is PyArgAssigExpr)
    			{
    				IMatchResult tmp;
    				var c = (PyArgAssigExpr)compound;
    				// Starts from a success so each property result can be folded in with Combine,
    				// and a node whose properties all pass returns the combined result.
    				result = new MatchResult(true);
    				// The required property is checked first; if it fails, the caller receives
    				// that property's own result unchanged rather than MatchResult.Fail.
    				tmp = AssignmentExprPropMatcher.MatchCompound(c.AssignmentExpr);
    				if (!tmp.Success) { return tmp; }
    				result = result.Combine(tmp);
    				// Four cases. Value present and option specified: the option's matcher
    				// decides. Both absent: success. A present value with an unspecified option,
    				// or a specified option with no value: fail. For example, a node carrying a
    				// BackSlash, checked against an unspecified option, fails here.
    				if(c.BackSlash.HasValue && BackSlashPropMatcher.Specified)
    				{
    					tmp = BackSlashPropMatcher.Matcher.MatchAtom(c.BackSlash.Value);
    				}
    				else if (!c.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
    				{
    					tmp = new MatchResult(true);
    				}
    				else
    				{
    					tmp = MatchResult.Fail;
    				}
    				// Checked after the optional branch, so a failing BackSlash result is returned
    				// as is, just as for AssignmentExpr.
    				if (!tmp.Success) { return tmp; }
    				result = result.Combine(tmp);
    			}
    			else
    			{
    				result = MatchResult.Fail;
    			}
    			return result;
    		}
    		
    		/// <summary>
    		/// Enumerates lazily. For each way the AssignmentExpr matcher extends currBs, the
    		/// BackSlash step extends that binding set again, and every result is yielded. A node
    		/// of another type yields an empty sequence, where Match would return Fail.
    		/// </summary>
    		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    		{
    			// bs holds the bindings built so far, and each inner step starts from the set
    			// produced by the step outside it.
    			var bs = currBs;
    			if(compound is PyArgAssigExpr)
    			{
    				var c = (PyArgAssigExpr)compound;
    				foreach (var br0 in AssignmentExprPropMatcher.MultiMatchCompound(c.AssignmentExpr, bs, ctxt))
    				{
    					bs = br0;
    					IEnumerable<IMatchResult> bf0;
    					if(c.BackSlash.HasValue && BackSlashPropMatcher.Specified)
    					{
    						bf0 = BackSlashPropMatcher.Matcher.MultiMatchAtom(c.BackSlash.Value, bs, ctxt);
    					}
    					else if (!c.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
    					{
    						// Both absent: passes the current bindings through unchanged as a
    						// one-item sequence, so the inner loop still yields exactly once per
    						// AssignmentExpr binding.
    						bf0 = MatchResult.SingleElementSequence(bs);
    					}
    					else
    					{
    						// Presence mismatch. The test does not depend on br0, so every outer
    						// iteration would end here too; leaving the loop at the first binding
    						// makes the whole sequence empty, matching the Fail that Match
    						// returns.
    						break;
    					}
    					// Each BackSlash result is yielded as a complete match of this node, so
    					// one AssignmentExpr binding can produce several outputs.
    					foreach (var br1 in bf0)
    					{
    						bs = br1;
    						yield return bs;
    					}
    				}
    			}
    		}
    		
    		/// <summary>
    		/// Appends, for sub-pattern texts A and B, "(PyArgAssigExpr _: ((@`_.AssignmentExpr`
    		/// :A)&amp;(@`_.BackSlash` :B)))", which has four opening and four closing parentheses.
    		/// </summary>
    		public override void GenerateMatchinePattern(StringBuilder builder)
    		{
    			builder.Append("("); //[0.1.0]Beginning pattern
    			builder.Append("PyArgAssigExpr _"); //[1.1.0]Type Specification pattern
    			builder.Append(": ");
    			builder.Append("("); //[1.2.1]Beginning Variable pattern
    			builder.Append("("); //[4.1.0]Beginning pattern of properties matchers.
    			builder.Append("@`_.AssignmentExpr` :"); //[5.1.0]Beginning property specification pattern.
    			AssignmentExprPropMatcher.GenerateMatchinePattern(builder); //[5.2.0++]Appending Machine Pattern.
    			builder.Append(")"); //[5.3.0]Ending property specification pattern.
    			// Joins the property clauses, which appear in the same order that Match checks the
    			// properties.
    			builder.Append("&"); //[5.4.0+]Interleaving.
    			builder.Append("(");
    			builder.Append("@`_.BackSlash` :"); //[5.1.0]Beginning property specification pattern.
    			BackSlashPropMatcher.GenerateMatchinePattern(builder); //[5.2.0++]Appending Machine Pattern.
    			builder.Append(")"); //[5.3.0]Ending property specification pattern.
    			builder.Append(")"); //[4.3.0]Ending pattern of properties matchers.
    			builder.Append(")"); //[1.2.3]Ending Variable pattern.
    		}
    	}
    	
    	/// <summary>
    	/// Same scheme as PyArgAssigExprMatcher, applied to PyArgExprExpr nodes, with the required
    	/// property Expr followed by the optional BackSlash.
    	/// </summary>
    	public class PyArgExprExprMatcher : BaseTypeMatcher
    	{
    		/// <summary>
    		/// Applied to the node's Expr compound; it must be non-null for either matching method
    		/// to run on a PyArgExprExpr.
    		/// </summary>
    		private IMatcher ExprPropMatcher;
    		private OptionMatcher BackSlashPropMatcher;
    		public PyArgExprExprMatcher(
    			IMatcher ExprPropMatcher
    			, OptionMatcher BackSlashPropMatcher
    			) : base()
    		{
    			this.ExprPropMatcher = ExprPropMatcher;
    			this.BackSlashPropMatcher = BackSlashPropMatcher;
    		}
    		
    		/// <summary>
    		/// Fails on the type test for any node that is not a PyArgExprExpr, so a matcher for
    		/// one argument form never accepts another form.
    		/// </summary>
    		public override IMatchResult Match(ICompound compound)
    		{
                IMatchResult result = null;
    			if(compound is PyArgExprExpr)
    			{
    				IMatchResult tmp;
    				var c = (PyArgExprExpr)compound;
    				result = new MatchResult(true);
    				tmp = ExprPropMatcher.MatchCompound(c.Expr);
    				if (!tmp.Success) { return tmp; }
    				result = result.Combine(tmp);
    				// Present-and-specified delegates to the option's matcher,
    				// absent-and-unspecified succeeds, and any other combination fails.
    				if(c.BackSlash.HasValue && BackSlashPropMatcher.Specified)
    				{
    					tmp = BackSlashPropMatcher.Matcher.MatchAtom(c.BackSlash.Value);
    				}
    				else if (!c.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
    				{
    					tmp = new MatchResult(true);
    				}
    				else
    				{
    					tmp = MatchResult.Fail;
    				}
    				if (!tmp.Success) { return tmp; }
    				result = result.Combine(tmp);
    			}
    			else
    			{
    				result = MatchResult.Fail;
    			}
    			return result;
    		}
    		
    		/// <summary>
    		/// A failing Expr matcher yields nothing, so the BackSlash step is never reached for
    		/// that node.
    		/// </summary>
    		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    		{
    			var bs = currBs;
    			if(compound is PyArgExprExpr)
    			{
    				var c = (PyArgExprExpr)compound;
    				foreach (var br0 in ExprPropMatcher.MultiMatchCompound(c.Expr, bs, ctxt))
    				{
    					bs = br0;
    					IEnumerable<IMatchResult> bf0;
    					if(c.BackSlash.HasValue && BackSlashPropMatcher.Specified)
    					{
    						bf0 = BackSlashPropMatcher.Matcher.MultiMatchAtom(c.BackSlash.Value, bs, ctxt);
    					}
    					else if (!c.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
    					{
    						bf0 = MatchResult.SingleElementSequence(bs);
    					}
    					else
    					{
    						// Reached only when BackSlash presence and the option disagree; ends
    						// the enumeration with no results.
    						break;
    					}
    					foreach (var br1 in bf0)
    					{
    						bs = br1;
    						yield return bs;
    					}
    				}
    			}
    		}
    		
    		/// <summary>
    		/// Produces "(PyArgExprExpr _: ((@`_.Expr` :E)&amp;(@`_.BackSlash` :B)))", where E and
    		/// B are the texts the two sub-matchers append.
    		/// </summary>
    		public override void GenerateMatchinePattern(StringBuilder builder)
    		{
    			builder.Append("("); //[0.1.0]Beginning pattern
    			builder.Append("PyArgExprExpr _"); //[1.1.0]Type Specification pattern
    			builder.Append(": ");
    			builder.Append("("); //[1.2.1]Beginning Variable pattern
    			builder.Append("("); //[4.1.0]Beginning pattern of properties matchers.
    			builder.Append("@`_.Expr` :"); //[5.1.0]Beginning property specification pattern.
    			ExprPropMatcher.GenerateMatchinePattern(builder); //[5.2.0++]Appending Machine Pattern.
    			builder.Append(")"); //[5.3.0]Ending property specification pattern.
    			builder.Append("&"); //[5.4.0+]Interleaving.
    			builder.Append("(");
    			builder.Append("@`_.BackSlash` :"); //[5.1.0]Beginning property specification pattern.
    			BackSlashPropMatcher.GenerateMatchinePattern(builder); //[5.2.0++]Appending Machine Pattern.
    			builder.Append(")"); //[5.3.0]Ending property specification pattern.
    			builder.Append(")"); //[4.3.0]Ending pattern of properties matchers.
    			builder.Append(")"); //[1.2.3]Ending Variable pattern.
    		}
    	}
    	
    	/// <summary>
    	/// Matches a PyArgsExprs node: a sequence matcher over its ArgExprs list, then its optional
    	/// CommaKwargs compound.
    	/// </summary>
    	public class PyArgsExprsMatcher : BaseTypeMatcher
    	{
    		/// <summary>
    		/// Typed to PyArgExpr elements and matched against the whole ArgExprs list, not a
    		/// single node.
    		/// </summary>
    		private ISeqMatcher<PyArgExpr> ArgExprsPropMatcher;
    		/// <summary>
    		/// Wraps a compound matcher, unlike the BackSlash options, which wrap atom matchers.
    		/// </summary>
    		private OptionMatcher CommaKwargsPropMatcher;
    		public PyArgsExprsMatcher(
    			ISeqMatcher<PyArgExpr> ArgExprsPropMatcher
    			, OptionMatcher CommaKwargsPropMatcher
    			) : base()
    		{
    			this.ArgExprsPropMatcher = ArgExprsPropMatcher;
    			this.CommaKwargsPropMatcher = CommaKwargsPropMatcher;
    		}
    		
    		public override IMatchResult Match(ICompound compound)
    		{
                IMatchResult result = null;
    			if(compound is PyArgsExprs)
    			{
    				IMatchResult tmp;
    				var c = (PyArgsExprs)compound;
    				result = new MatchResult(true);
    				// Index 0 starts the sequence matcher at the first element of ArgExprs.
    				tmp = ArgExprsPropMatcher.Match(0, c.ArgExprs);
    				if (!tmp.Success) { return tmp; }
    				result = result.Combine(tmp);
    				// CommaKwargs is a compound value, so the option's matcher is invoked with
    				// MatchCompound rather than MatchAtom.
    				if(c.CommaKwargs.HasValue && CommaKwargsPropMatcher.Specified)
    				{
    					tmp = CommaKwargsPropMatcher.Matcher.MatchCompound(c.CommaKwargs.Value);
    				}
    				else if (!c.CommaKwargs.HasValue && !CommaKwargsPropMatcher.Specified)
    				{
    					tmp = new MatchResult(true);
    				}
    				else
    				{
    					tmp = MatchResult.Fail;
    				}
    				// A failed or mismatched CommaKwargs ends the match even though ArgExprs
    				// already succeeded.
    				if (!tmp.Success) { return tmp; }
    				result = result.Combine(tmp);
    			}
    			else
    			{
    				result = MatchResult.Fail;
    			}
    			return result;
    		}
    		
    		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    		{
    			var bs = currBs;
    			if(compound is PyArgsExprs)
    			{
    				var c = (PyArgsExprs)compound;
    				// Each binding set the sequence matcher yields from position 0 is extended by
    				// the CommaKwargs step, and all resulting sets are yielded.
    				foreach (var br0 in ArgExprsPropMatcher.MultiMatch(0, c.ArgExprs, bs, ctxt))
    				{
    					bs = br0;
    					IEnumerable<IMatchResult> bf0;
    					if(c.CommaKwargs.HasValue && CommaKwargsPropMatcher.Specified)
    					{
    						bf0 = CommaKwargsPropMatcher.Matcher.MultiMatchCompound(c.CommaKwargs.Value, bs, ctxt);
    					}
    					else if (!c.CommaKwargs.HasValue && !CommaKwargsPropMatcher.Specified)
    					{
    						bf0 = MatchResult.SingleElementSequence(bs);
    					}
    					else
    					{
    						// A presence mismatch on CommaKwargs empties the whole sequence,
    						// whatever ArgExprs produced.
    						break;
    					}
    					foreach (var br1 in bf0)
    					{
    						bs = br1;
    						yield return bs;
    					}
    				}
    			}
    		}
    		
    		/// <summary>
    		/// Produces "(PyArgsExprs _: ((@`_.ArgExprs` :S)&amp;(@`_.CommaKwargs` :K)))", where S
    		/// is the sequence matcher's text.
    		/// </summary>
    		public override void GenerateMatchinePattern(StringBuilder builder)
    		{
    			builder.Append("("); //[0.1.0]Beginning pattern
    			builder.Append("PyArgsExprs _"); //[1.1.0]Type Specification pattern
    			builder.Append(": ");
    			builder.Append("("); //[1.2.1]Beginning Variable pattern
    			builder.Append("("); //[4.1.0]Beginning pattern of properties matchers.
    			builder.Append("@`_.ArgExprs` :"); //[5.1.0]Beginning property specification pattern.
    			ArgExprsPropMatcher.GenerateMatchinePattern(builder); //[5.2.0++]Appending Machine Pattern.
    			builder.Append(")"); //[5.3.0]Ending property specification pattern.
    			builder.Append("&"); //[5.4.0+]Interleaving.
    			builder.Append("(");
    			builder.Append("@`_.CommaKwargs` :"); //[5.1.0]Beginning property specification pattern.
    			CommaKwargsPropMatcher.GenerateMatchinePattern(builder); //[5.2.0++]Appending Machine Pattern.
    			builder.Append(")"); //[5.3.0]Ending property specification pattern.
    			builder.Append(")"); //[4.3.0]Ending pattern of properties matchers.
    			builder.Append(")"); //[1.2.3]Ending Variable pattern.
    		}
    	}
    	
    	/// <summary>
    	/// Matches a PyArgsKwargs node by its single required Kwargs property; it has no optional
    	/// part, so no presence check is needed.
    	/// </summary>
    	public class PyArgsKwargsMatcher : BaseTypeMatcher
    	{
    		private IMatcher KwargsPropMatcher;
    		public PyArgsKwargsMatcher(
    			IMatcher KwargsPropMatcher
    			) : base()
    		{
    			this.KwargsPropMatcher = KwargsPropMatcher;
    		}
    		
    		/// <summary>
    		/// The result is either Kwargs's own failure, MatchResult.Fail for a wrong node type,
    		/// or a success combined with Kwargs's result.
    		/// </summary>
    		public override IMatchResult Match(ICompound compound)
    		{
                IMatchResult result = null;
    			if(compound is PyArgsKwargs)
    			{
    				IMatchResult tmp;
    				var c = (PyArgsKwargs)compound;
    				result = new MatchResult(true);
    				tmp = KwargsPropMatcher.MatchCompound(c.Kwargs);
    				if (!tmp.Success) { return tmp; }
    				result = result.Combine(tmp);
    			}
    			else
    			{
    				result = MatchResult.Fail;
    			}
    			return result;
    		}
    		
    		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    		{
    			var bs = currBs;
    			if(compound is PyArgsKwargs)
    			{
    				var c = (PyArgsKwargs)compound;
    				// Yields exactly the binding sets the Kwargs matcher yields from currBs, or
    				// nothing for a node of another type.
    				foreach (var br0 in KwargsPropMatcher.MultiMatchCompound(c.Kwargs, bs, ctxt))
    				{
    					bs = br0;
    					yield return bs;
    				}
    			}
    		}
    		
    		/// <summary>
    		/// Produces "(PyArgsKwargs _: ((@`_.Kwargs` :K)))". With one property there is no
    		/// "&amp;", and the parentheses balance at three each.
    		/// </summary>
    		public override void GenerateMatchinePattern(StringBuilder builder)
    		{
    			builder.Append("("); //[0.1.0]Beginning pattern
    			builder.Append("PyArgsKwargs _"); //[1.1.0]Type Specification pattern
    			builder.Append(": ");
    			builder.Append("("); //[1.2.1]Beginning Variable pattern
    			builder.Append("("); //[4.1.0]Beginning pattern of properties matchers.
    			builder.Append("@`_.Kwargs` :"); //[5.1.0]Beginning property specification pattern.
    			KwargsPropMatcher.GenerateMatchinePattern(builder); //[5.2.0++]Appending Machine Pattern.
    			builder.Append(")"); //[5.3.0]Ending property specification pattern.
    			builder.Append(")"); //[4.3.0]Ending pattern of properties matchers.
    			builder.Append(")"); //[1.2.3]Ending Variable pattern.
    		}
    	}
    	
    	/// <summary>
    	/// Matches a PyArgStarExpr node by its required StarredExpr, then its optional BackSlash,
    	/// with the same presence rules as the other BackSlash matchers.
    	/// </summary>
    	public class PyArgStarExprMatcher : BaseTypeMatcher
    	{
    		/// <summary>
    		/// Applied to the StarredExpr compound and must be non-null.
    		/// </summary>
    		private IMatcher StarredExprPropMatcher;
    		private OptionMatcher BackSlashPropMatcher;
    		public PyArgStarExprMatcher(
    			IMatcher StarredExprPropMatcher
    			, OptionMatcher BackSlashPropMatcher
    			) : base()
    		{
    			this.StarredExprPropMatcher = StarredExprPropMatcher;
    			this.BackSlashPropMatcher = BackSlashPropMatcher;
    		}
    		
    		public override IMatchResult Match(ICompound compound)
    		{
                IMatchResult result = null;
    			if(compound is PyArgStarExpr)
    			{
    				IMatchResult tmp;
    				var c = (PyArgStarExpr)compound;
    				result = new MatchResult(true);
    				// StarredExpr is tested before BackSlash, so a failing StarredExpr returns
    				// without consulting the option.
    				tmp = StarredExprPropMatcher.MatchCompound(c.StarredExpr);
    				if (!tmp.Success) { return tmp; }
    				result = result.Combine(tmp);
    				// Both sides must agree on presence; for example, a node with no BackSlash
    				// against a specified option produces MatchResult.Fail.
    				if(c.BackSlash.HasValue && BackSlashPropMatcher.Specified)
    				{
    					tmp = BackSlashPropMatcher.Matcher.MatchAtom(c.BackSlash.Value);
    				}
    				else if (!c.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
    				{
    					tmp = new MatchResult(true);
    				}
    				else
    				{
    					tmp = MatchResult.Fail;
    				}
    				if (!tmp.Success) { return tmp; }
    				result = result.Combine(tmp);
    			}
    			else
    			{
    				result = MatchResult.Fail;
    			}
    			return result;
    		}
    		
    		/// <summary>
    		/// Nests the BackSlash step inside each StarredExpr binding, so the number of results
    		/// is the sum, over StarredExpr bindings, of the BackSlash results for each.
    		/// </summary>
    		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    		{
    			var bs = currBs;
    			if(compound is PyArgStarExpr)
    			{
    				var c = (PyArgStarExpr)compound;
    				foreach (var br0 in StarredExprPropMatcher.MultiMatchCompound(c.StarredExpr, bs, ctxt))
    				{
    					bs = br0;
    					IEnumerable<IMatchResult> bf0;
    					if(c.BackSlash.HasValue && BackSlashPropMatcher.Specified)
    					{
    						bf0 = BackSlashPropMatcher.Matcher.MultiMatchAtom(c.BackSlash.Value, bs, ctxt);
    					}
    					else if (!c.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
    					{
    						bf0 = MatchResult.SingleElementSequence(bs);
    					}
    					else
    					{
    						break;
    					}
    					foreach (var br1 in bf0)
    					{
    						bs = br1;
    						yield return bs;
    					}
    				}
    			}
    		}
    		
    		/// <summary>
    		/// Produces "(PyArgStarExpr _: ((@`_.StarredExpr` :S)&amp;(@`_.BackSlash` :B)))".
    		/// </summary>
    		public override void GenerateMatchinePattern(StringBuilder builder)
    		{
    			builder.Append("("); //[0.1.0]Beginning pattern
    			builder.Append("PyArgStarExpr _"); //[1.1.0]Type Specification pattern
    			builder.Append(": ");
    			builder.Append("("); //[1.2.1]Beginning Variable pattern
    			builder.Append("("); //[4.1.0]Beginning pattern of properties matchers.
    			builder.Append("@`_.StarredExpr` :"); //[5.1.0]Beginning property specification pattern.
    			StarredExprPropMatcher.GenerateMatchinePattern(builder); //[5.2.0++]Appending Machine Pattern.
    			builder.Append(")"); //[5.3.0]Ending property specification pattern.
    			builder.Append("&"); //[5.4.0+]Interleaving.
    			builder.Append("(");
    			builder.Append("@`_.BackSlash` :"); //[5.1.0]Beginning property specification pattern.
    			BackSlashPropMatcher.GenerateMatchinePattern(builder); //[5.2.0++]Appending Machine Pattern.
    			builder.Append(")"); //[5.3.0]Ending property specification pattern.
    			builder.Append(")"); //[4.3.0]Ending pattern of properties matchers.
    			builder.Append(")"); //[1.2.3]Ending Variable pattern.
    		}
    	}
    	
    	/// <summary>
    	/// Matches a PyArguments node by its required Args compound and an optional trailing Comma
    	/// token.
    	/// </summary>
    	public class PyArgumentsMatcher : BaseTypeMatcher
    	{
    		private IMatcher ArgsPropMatcher;
    		/// <summary>
    		/// Comma is tested as an atom, with the same four-case presence rule as BackSlash
    		/// elsewhere in the file.
    		/// </summary>
    		private OptionMatcher CommaPropMatcher;
    		public PyArgumentsMatcher(
    			IMatcher ArgsPropMatcher
    			, OptionMatcher CommaPropMatcher
    			) : base()
    		{
    			this.ArgsPropMatcher = ArgsPropMatcher;
    			this.CommaPropMatcher = CommaPropMatcher;
    		}
    		
    		public override IMatchResult Match(ICompound compound)
    		{
                IMatchResult result = null;
    			if(compound is PyArguments)
    			{
    				IMatchResult tmp;
    				var c = (PyArguments)compound;
    				result = new MatchResult(true);
    				// Args is matched first; its failing result is returned directly.
    				tmp = ArgsPropMatcher.MatchCompound(c.Args);
    				if (!tmp.Success) { return tmp; }
    				result = result.Combine(tmp);
    				// A Comma present on the node is only accepted when the option is specified,
    				// and a missing Comma only when it is not.
    				if(c.Comma.HasValue && CommaPropMatcher.Specified)
    				{
    					tmp = CommaPropMatcher.Matcher.MatchAtom(c.Comma.Value);
    				}
    				else if (!c.Comma.HasValue && !CommaPropMatcher.Specified)
    				{
    					tmp = new MatchResult(true);
    				}
    				else
    				{
    					tmp = MatchResult.Fail;
    				}
    				if (!tmp.Success) { return tmp; }
    				result = result.Combine(tmp);
    			}
    			else
    			{
    				result = MatchResult.Fail;
    			}
    			return result;
    		}
    		
    		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    		{
    			var bs = currBs;
    			if(compound is PyArguments)
    			{
    				var c = (PyArguments)compound;
    				// Each Args binding is extended by the Comma step, and every completed set is
    				// yielded in order.
    				foreach (var br0 in ArgsPropMatcher.MultiMatchCompound(c.Args, bs, ctxt))
    				{
    					bs = br0;
    					IEnumerable<IMatchResult> bf0;
    					if(c.Comma.HasValue && CommaPropMatcher.Specified)
    					{
    						bf0 = CommaPropMatcher.Matcher.MultiMatchAtom(c.Comma.Value, bs, ctxt);
    					}
    					else if (!c.Comma.HasValue && !CommaPropMatcher.Specified)
    					{
    						bf0 = MatchResult.SingleElementSequence(bs);
    					}
    					else
    					{
    						// The Comma presence check fails the same way for every Args binding,
    						// so breaking here yields an empty sequence.
    						break;
    					}
    					foreach (var br1 in bf0)
    					{
    						bs = br1;
    						yield return bs;
    					}
    				}
    			}
    		}
    		
    		/// <summary>
    		/// Produces "(PyArguments _: ((@`_.Args` :A)&amp;(@`_.Comma` :C)))".
    		/// </summary>
    		public override void GenerateMatchinePattern(StringBuilder builder)
    		{
    			builder.Append("("); //[0.1.0]Beginning pattern
    			builder.Append("PyArguments _"); //[1.1.0]Type Specification pattern
    			builder.Append(": ");
    			builder.Append("("); //[1.2.1]Beginning Variable pattern
    			builder.Append("("); //[4.1.0]Beginning pattern of properties matchers.
    			builder.Append("@`_.Args` :"); //[5.1.0]Beginning property specification pattern.
    			ArgsPropMatcher.GenerateMatchinePattern(builder); //[5.2.0++]Appending Machine Pattern.
    			builder.Append(")"); //[5.3.0]Ending property specification pattern.
    			builder.Append("&"); //[5.4.0+]Interleaving.
    			builder.Append("(");
    			builder.Append("@`_.Comma` :"); //[5.1.0]Beginning property specification pattern.
    			CommaPropMatcher.GenerateMatchinePattern(builder); //[5.2.0++]Appending Machine Pattern.
    			builder.Append(")"); //[5.3.0]Ending property specification pattern.
    			builder.Append(")"); //[4.3.0]Ending pattern of properties matchers.
    			builder.Append(")"); //[1.2.3]Ending Variable pattern.
    		}
    	}
    	
    	/// <summary>
    	/// Matches a PyCommaKwargOrStar node, where the optional BackSlash comes before the
    	/// required KwargOrStar, so the checks run in that order.
    	/// </summary>
    	public class PyCommaKwargOrStarMatcher : BaseTypeMatcher
    	{
    		private OptionMatcher BackSlashPropMatcher;
    		/// <summary>
    		/// Applied to KwargOrStar after the BackSlash check has passed.
    		/// </summary>
    		private IMatcher KwargOrStarPropMatcher;
    		public PyCommaKwargOrStarMatcher(
    			OptionMatcher BackSlashPropMatcher
    			, IMatcher KwargOrStarPropMatcher
    			) : base()
    		{
    			this.BackSlashPropMatcher = BackSlashPropMatcher;
    			this.KwargOrStarPropMatcher = KwargOrStarPropMatcher;
    		}
    		
    		public override IMatchResult Match(ICompound compound)
    		{
                IMatchResult result = null;
    			if(compound is PyCommaKwargOrStar)
    			{
    				IMatchResult tmp;
    				var c = (PyCommaKwargOrStar)compound;
    				result = new MatchResult(true);
    				// The optional BackSlash is checked first, so a presence mismatch fails
    				// without ever calling the KwargOrStar matcher.
    				if(c.BackSlash.HasValue && BackSlashPropMatcher.Specified)
    				{
    					tmp = BackSlashPropMatcher.Matcher.MatchAtom(c.BackSlash.Value);
    				}
    				else if (!c.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
    				{
    					tmp = new MatchResult(true);
    				}
    				else
    				{
    					tmp = MatchResult.Fail;
    				}
    				if (!tmp.Success) { return tmp; }
    				result = result.Combine(tmp);
    				// Reached only when the BackSlash step succeeded; its result is combined into
    				// the running result as the final step.
    				tmp = KwargOrStarPropMatcher.MatchCompound(c.KwargOrStar);
    				if (!tmp.Success) { return tmp; }
    				result = result.Combine(tmp);
    			}
    			else
    			{
    				result = MatchResult.Fail;
    			}
    			return result;
    		}
    		
    		/// <summary>
    		/// Reverses the nesting of the other two-property matchers: BackSlash bindings form the
    		/// outer loop and KwargOrStar extends each of them.
    		/// </summary>
    		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    		{
    			var bs = currBs;
    			if(compound is PyCommaKwargOrStar)
    			{
    				var c = (PyCommaKwargOrStar)compound;
    				IEnumerable<IMatchResult> bf0;
    				if(c.BackSlash.HasValue && BackSlashPropMatcher.Specified)
    				{
    					bf0 = BackSlashPropMatcher.Matcher.MultiMatchAtom(c.BackSlash.Value, bs, ctxt);
    				}
    				else if (!c.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
    				{
    					bf0 = MatchResult.SingleElementSequence(bs);
    				}
    				else
    				{
    					// The mismatch is found before any loop starts, so yield break is used to
    					// end the sequence empty.
    					yield break;
    				}
    				foreach (var br1 in bf0)
    				{
    					bs = br1;
    					// When BackSlash is absent and unspecified, bf0 holds only currBs, so this
    					// loop yields exactly the KwargOrStar matcher's results over currBs.
    					foreach (var br0 in KwargOrStarPropMatcher.MultiMatchCompound(c.KwargOrStar, bs, ctxt))
    					{
    						bs = br0;
    						yield return bs;
    					}
    				}
    			}
    		}
    		
    		/// <summary>
    		/// Produces "(PyCommaKwargOrStar _: ((@`_.BackSlash` :B)&amp;(@`_.KwargOrStar` :K)))",
    		/// keeping BackSlash first as in Match.
    		/// </summary>
    		public override void GenerateMatchinePattern(StringBuilder builder)
    		{
    			builder.Append("("); //[0.1.0]Beginning pattern
    			builder.Append("PyCommaKwargOrStar _"); //[1.1.0]Type Specification pattern
    			builder.Append(": ");
    			builder.Append("("); //[1.2.1]Beginning Variable pattern
    			builder.Append("("); //[4.1.0]Beginning pattern of properties matchers.
    			builder.Append("@`_.BackSlash` :"); //[5.1.0]Beginning property specification pattern.
    			BackSlashPropMatcher.GenerateMatchinePattern(builder); //[5.2.0++]Appending Machine Pattern.
    			builder.Append(")"); //[5.3.0]Ending property specification pattern.
    			builder.Append("&"); //[5.4.0+]Interleaving.
    			builder.Append("(");
    			builder.Append("@`_.KwargOrStar` :"); //[5.1.0]Beginning property specification pattern.
    			KwargOrStarPropMatcher.GenerateMatchinePattern(builder); //[5.2.0++]Appending Machine Pattern.
    			builder.Append(")"); //[5.3.0]Ending property specification pattern.
    			builder.Append(")"); //[4.3.0]Ending pattern of properties matchers.
    			builder.Append(")"); //[1.2.3]Ending Variable pattern.
    		}
    	}
    	
    	/// <summary>
    	/// Matches a PyCommaKwargs node with the same structure as PyCommaKwargOrStarMatcher:
    	/// optional BackSlash first, then the required Kwargs compound.
    	/// </summary>
    	public class PyCommaKwargsMatcher : BaseTypeMatcher
    	{
    		private OptionMatcher BackSlashPropMatcher;
    		private IMatcher KwargsPropMatcher;
    		public PyCommaKwargsMatcher(
    			OptionMatcher BackSlashPropMatcher
    			, IMatcher KwargsPropMatcher
    			) : base()
    		{
    			this.BackSlashPropMatcher = BackSlashPropMatcher;
    			this.KwargsPropMatcher = KwargsPropMatcher;
    		}
    		
    		public override IMatchResult Match(ICompound compound)
    		{
                IMatchResult result = null;
    			if(compound is PyCommaKwargs)
    			{
    				IMatchResult tmp;
    				var c = (PyCommaKwargs)compound;
    				result = new MatchResult(true);
    				// A mismatch between BackSlash presence and the option fails before Kwargs is
    				// examined.
    				if(c.BackSlash.HasValue && BackSlashPropMatcher.Specified)
    				{
    					tmp = BackSlashPropMatcher.Matcher.MatchAtom(c.BackSlash.Value);
    				}
    				else if (!c.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
    				{
    					tmp = new MatchResult(true);
    				}
    				else
    				{
    					tmp = MatchResult.Fail;
    				}
    				if (!tmp.Success) { return tmp; }
    				result = result.Combine(tmp);
    				// Kwargs runs only after BackSlash passes, and its failing result is returned
    				// unchanged.
    				tmp = KwargsPropMatcher.MatchCompound(c.Kwargs);
    				if (!tmp.Success) { return tmp; }
    				result = result.Combine(tmp);
    			}
    			else
    			{
    				result = MatchResult.Fail;
    			}
    			return result;
    		}
    		
    		/// <summary>
    		/// A node of another type or a BackSlash presence mismatch yields nothing. Otherwise
    		/// each BackSlash binding is extended by every Kwargs binding.
    		/// </summary>
    		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    		{
    			var bs = currBs;
    			if(compound is PyCommaKwargs)
    			{
    				var c = (PyCommaKwargs)compound;
    				IEnumerable<IMatchResult> bf0;
    				if(c.BackSlash.HasValue && BackSlashPropMatcher.Specified)
    				{
    					bf0 = BackSlashPropMatcher.Matcher.MultiMatchAtom(c.BackSlash.Value, bs, ctxt);
    				}
    				else if (!c.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
    				{
    					bf0 = MatchResult.SingleElementSequence(bs);
    				}
    				else
    				{
    					// Ends the sequence empty, because the option check precedes both loops.
    					yield break;
    				}
    				foreach (var br1 in bf0)
    				{
    					bs = br1;
    					foreach (var br0 in KwargsPropMatcher.MultiMatchCompound(c.Kwargs, bs, ctxt))
    					{
    						bs = br0;
    						yield return bs;
    					}
    				}
    			}
    		}
    		
    		/// <summary>
    		/// Produces "(PyCommaKwargs _: ((@`_.BackSlash` :B)&amp;(@`_.Kwargs` :K)))".
    		/// </summary>
    		public override void GenerateMatchinePattern(StringBuilder builder)
    		{
    			builder.Append("("); //[0.1.0]Beginning pattern
    			builder.Append("PyCommaKwargs _"); //[1.1.0]Type Specification pattern
    			builder.Append(": ");
    			builder.Append("("); //[1.2.1]Beginning Variable pattern
    			builder.Append("("); //[4.1.0]Beginning pattern of properties matchers.
    			builder.Append("@`_.BackSlash` :"); //[5.1.0]Beginning property specification pattern.
    			BackSlashPropMatcher.GenerateMatchinePattern(builder); //[5.2.0++]Appending Machine Pattern.
    			builder.Append(")"); //[5.3.0]Ending property specification pattern.
    			builder.Append("&"); //[5.4.0+]Interleaving.
    			builder.Append("(");
    			builder.Append("@`_.Kwargs` :"); //[5.1.0]Beginning property specification pattern.
    			KwargsPropMatcher.GenerateMatchinePattern(builder); //[5.2.0++]Appending Machine Pattern.
    			builder.Append(")"); //[5.3.0]Ending property specification pattern.
    			builder.Append(")"); //[4.3.0]Ending pattern of properties matchers.
    			builder.Append(")"); //[1.2.3]Ending Variable pattern.
    		}
    	}
    	
    	public partial class PyDoubleStarExprMatcher : BaseTypeMatcher
    	{
    		/// <summary>
    		/// Holds the matcher for the node's Expr property; this class has no optional property.
    		/// </summary>
    		private IMatcher ExprPropMatcher;
    		/// <summary>
    		/// Only stores the given matcher; no matching is done here.
    		/// </summary>
    		public PyDoubleStarExprMatcher(
    			IMatcher ExprPropMatcher
    			) : base()
    		{
    			this.ExprPropMatcher = ExprPropMatcher;
    		}
    	}
    	
    	#endregion
    }
}
