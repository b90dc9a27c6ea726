/*
 * Provides type-specific matchers for Python AST nodes, one nested class per node kind, each
 * holding the sub-matchers for that node's properties. Every matcher follows the same pattern.
 * Match first checks the node's runtime type, then tests each property in order, starting from a
 * successful MatchResult and stopping at the first failing property. MultiMatchCompound does the
 * same lazily: a starting result is threaded through each property's matcher, and every
 * alternative result is yielded, so callers can backtrack over all possible matches.
 * GenerateMatchinePattern writes a textual pattern made of the node type name, followed by one
 * parenthesised `@` group per property, joined with `&`.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using AST = Zenletia.Common.AST;

namespace Miberia.Python.AST.AMG
{
	using System.Text;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using Zenletia.Common.Tools.Matching;
	using Zenletia.Common.AST;

	/// <summary>
	/// Generic AST node matcher processor
	/// </summary>
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
	    public partial class PyStarExprExprMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Succeeds only for a PyStarExprExpr whose Expr child satisfies ExprPropMatcher. Any
			/// other node type gives MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyStarExprExpr)
				{
					PyStarExprExpr cNode = (PyStarExprExpr)compound;
					// Starts from a successful result so that each property result can be folded
					// in with Combine.
					IMatchResult mathResult = new MatchResult(true);
					var fieldMatchResult = ExprPropMatcher.MatchCompound(cNode.Expr);
					// Returns the child's own failing result rather than MatchResult.Fail, so the
					// caller sees whatever failure the child matcher reported.
					if (!fieldMatchResult.Success) return fieldMatchResult;
					mathResult = mathResult.Combine(fieldMatchResult);
					return mathResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

		    /// <summary>
		    /// Lazily yields one result for each way the Expr child can match, each continuing from
		    /// currBs. A wrong node type yields an empty sequence, not a failure value.
		    /// </summary>
		    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		    {
		        IMatchResult currentResult = currBs;
		        if (compound is PyStarExprExpr)
		        {
		            PyStarExprExpr cNode = (PyStarExprExpr)compound;
		            // The inner matcher receives the state built so far. Each alternative it
		            // yields is passed straight out, so any bindings it adds are kept.
		            foreach (var ExprMatchResult in ExprPropMatcher.MultiMatchCompound(cNode.Expr, currentResult, ctxt))
		            {
		                currentResult = ExprMatchResult;
		                yield return currentResult;
		            }

		        yield break;
		        }
		        else
		        {
		            // Type mismatch ends the sequence with no results, which callers read as no
		            // match.
		            yield break;
		        }
		    }

		    /// <summary>
		    /// For a child pattern X, this writes "(PyStarExprExpr _: ((@`_.Expr` :X)))". The three
		    /// closing parentheses balance the outer group, the property list and the property
		    /// group.
		    /// </summary>
		    public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
                builder.Append("PyStarExprExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
				ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
                builder.Append(")");
                builder.Append(")");
			}
		}

	    /// <summary>
	    /// Matches PyStarExprStar nodes by their StarBitwiseOr child, following the same scheme as
	    /// the Expr matcher above.
	    /// </summary>
	    public class PyStarExprStarMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sub-matcher applied to the node's StarBitwiseOr child in all three operations. It is
			/// assigned only in the constructor.
			/// </summary>
			private IMatcher StarBitwiseOrPropMatcher;
			public PyStarExprStarMatcher(IMatcher StarBitwiseOrPropMatcher)
			{
				this.StarBitwiseOrPropMatcher = StarBitwiseOrPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyStarExprStar)
				{
					PyStarExprStar cNode = (PyStarExprStar)compound;
					IMatchResult mathResult = new MatchResult(true);
					// The StarBitwiseOr child is checked as a compound node. Its failure is
					// returned unchanged.
					var fieldMatchResult = StarBitwiseOrPropMatcher.MatchCompound(cNode.StarBitwiseOr);
					if (!fieldMatchResult.Success) return fieldMatchResult;
					mathResult = mathResult.Combine(fieldMatchResult);
					return mathResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

		    /// <summary>
		    /// Yields each alternative produced by the StarBitwiseOr matcher, each one continuing
		    /// from currBs.
		    /// </summary>
		    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		    {
		        IMatchResult currentResult = currBs;
		        if (compound is PyStarExprStar)
		        {
		            PyStarExprStar cNode = (PyStarExprStar)compound;
		            foreach (var StarBitwiseOrMatchResult in StarBitwiseOrPropMatcher.MultiMatchCompound(cNode.StarBitwiseOr, currentResult, ctxt))
		            {
		                currentResult = StarBitwiseOrMatchResult;
		                yield return currentResult;
		            }

		            yield break;
		        }
		        else
		        {
		            yield break;
		        }
		    }

		    /// <summary>
		    /// Writes "(PyStarExprStar _: ((@`_.StarBitwiseOr` :X)))" around the child pattern X.
		    /// </summary>
		    public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
                builder.Append("PyStarExprStar _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StarBitwiseOr` :");
				StarBitwiseOrPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
                builder.Append(")");
                builder.Append(")");
			}
		}

	    /// <summary>
	    /// Matches PyStarNamedExprs nodes on two properties: the StarNamedExpr list and the
	    /// optional Comma. The list is always tested before the comma.
	    /// </summary>
	    public class PyStarNamedExprsMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sequence matcher for the StarNamedExpr list, called with 0 and the whole list.
			/// </summary>
			private ISeqMatcher<PyStarNamedExpr> StarNamedExprPropMatcher;
			/// <summary>
			/// Optional-property matcher. Its Specified flag says whether the pattern expects a
			/// comma, and its Matcher tests the comma's value when one is present.
			/// </summary>
			private OptionMatcher CommaPropMatcher;

			public PyStarNamedExprsMatcher(ISeqMatcher<PyStarNamedExpr> StarNamedExprPropMatcher, OptionMatcher CommaPropMatcher)
			{
				this.StarNamedExprPropMatcher = StarNamedExprPropMatcher;
				this.CommaPropMatcher = CommaPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyStarNamedExprs)
				{
					PyStarNamedExprs cNode = (PyStarNamedExprs)compound;
					IMatchResult mathResult = new MatchResult(true);
					// The list is checked first. A failing list result stops matching before the
					// comma is looked at.
					var fieldMatchResult = StarNamedExprPropMatcher.Match(0, cNode.StarNamedExpr);
					if (!fieldMatchResult.Success) return fieldMatchResult;
					mathResult = mathResult.Combine(fieldMatchResult);

					// Presence must agree on both sides: a comma in the node needs a specified
					// pattern, and both absent counts as success. For example, a node with a
					// trailing comma against a pattern that leaves Comma unspecified gives Fail,
					// and so does the reverse case.
					if (cNode.Comma.HasValue && CommaPropMatcher.Specified)
						fieldMatchResult = CommaPropMatcher.Matcher.MatchAtom(cNode.Comma.Value);
					else if (!cNode.Comma.HasValue && !CommaPropMatcher.Specified)
						fieldMatchResult = new MatchResult(true);
					else
						fieldMatchResult = MatchResult.Fail;
					// The comma result is folded in only when it succeeded, so a successful Match
					// carries both property results.
					if (!fieldMatchResult.Success) return fieldMatchResult;
					mathResult = mathResult.Combine(fieldMatchResult);
					return mathResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

		    /// <summary>
		    /// Backtracks over the cross product of alternatives. For every list match, all comma
		    /// matches are yielded, and each comma match continues from that list match's state.
		    /// </summary>
		    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		    {
		        IMatchResult currentResult = currBs;
		        if (compound is PyStarNamedExprs)
		        {
		            PyStarNamedExprs cNode = (PyStarNamedExprs)compound;
		            // Each alternative from the sequence matcher becomes the state handed to the
		            // comma step, so bindings accumulate in property order.
		            foreach (var StarNamedExprMatchResult in StarNamedExprPropMatcher.MultiMatch(0, cNode.StarNamedExpr, currentResult, ctxt))
		            {
		                currentResult = StarNamedExprMatchResult;
                        IEnumerable<IMatchResult> CommapropMatchResult;

		                // The presence check does not depend on the list result. If the node and
		                // pattern disagree about the comma, the enumeration ends before anything
		                // is yielded.
		                if (cNode.Comma.HasValue && CommaPropMatcher.Specified)
		                    CommapropMatchResult = CommaPropMatcher.Matcher.MultiMatchAtom(cNode.Comma.Value, currentResult, ctxt);
		                else if (!cNode.Comma.HasValue && !CommaPropMatcher.Specified)
		                    CommapropMatchResult = MatchResult.SingleElementSequence(currentResult);
		                else
		                    yield break;   
		                
		                // When both sides lack a comma, SingleElementSequence passes the list
		                // result through as exactly one alternative.
		                foreach (var CommaMatchResult in CommapropMatchResult)
		                {
		                    currentResult = CommaMatchResult;
		                    yield return currentResult;
		                }
		            }
		        yield break;
		        }
		        else
		        {
		            yield break;
		        }
		    }

		    /// <summary>
		    /// For list pattern A and comma pattern B, this writes "(PyStarNamedExprs _:
		    /// ((@`_.StarNamedExpr` :A)&amp;(@`_.Comma` :B)))".
		    /// </summary>
		    public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
                builder.Append("PyStarNamedExprs _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StarNamedExpr` :");
				StarNamedExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
                // `&` joins property groups, so the pattern reads as a conjunction of both
                // properties.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
				CommaPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
                builder.Append(")");
                builder.Append(")");
			}
		}

	    /// <summary>
	    /// Matches PyStarNameExprNamed nodes by their NamedExpr child. Other node types fail, or
	    /// yield nothing in multi-match.
	    /// </summary>
	    public class PyStarNameExprNamedMatcher : BaseTypeMatcher
		{
			private IMatcher NamedExprPropMatcher;
			public PyStarNameExprNamedMatcher(IMatcher NamedExprPropMatcher)
			{
				this.NamedExprPropMatcher = NamedExprPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyStarNameExprNamed)
				{
					PyStarNameExprNamed cNode = (PyStarNameExprNamed)compound;
					IMatchResult mathResult = new MatchResult(true);
					// The NamedExpr child is tested as a compound node. A failing result is
					// returned as is.
					var fieldMatchResult = NamedExprPropMatcher.MatchCompound(cNode.NamedExpr);
					if (!fieldMatchResult.Success) return fieldMatchResult;
					mathResult = mathResult.Combine(fieldMatchResult);
					return mathResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

		    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		    {
		        IMatchResult currentResult = currBs;
		        if (compound is PyStarNameExprNamed)
		        {
		            PyStarNameExprNamed cNode = (PyStarNameExprNamed)compound;
		            // Forwards every alternative of the NamedExpr matcher, each continuing from
		            // currBs.
		            foreach (var NamedExprMatchResult in NamedExprPropMatcher.MultiMatchCompound(cNode.NamedExpr, currentResult, ctxt))
		            {
		                currentResult = NamedExprMatchResult;
		                yield return currentResult;
		            }

		        yield break;
		        }
		        else
		        {
		            yield break;
		        }
		    }

		    /// <summary>
		    /// Writes "(PyStarNameExprNamed _: ((@`_.NamedExpr` :X)))" around the child pattern X.
		    /// </summary>
		    public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
                builder.Append("PyStarNameExprNamed _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NamedExpr` :");
				NamedExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
                builder.Append(")");
                builder.Append(")");
			}
		}

	    /// <summary>
	    /// Matches PyStarNameExprStar nodes by their StarBitwiseOr child, in the same way as
	    /// PyStarExprStarMatcher but for a different node type.
	    /// </summary>
	    public class PyStarNameExprStarMatcher : BaseTypeMatcher
		{
			private IMatcher StarBitwiseOrPropMatcher;
			public PyStarNameExprStarMatcher(IMatcher StarBitwiseOrPropMatcher)
			{
				this.StarBitwiseOrPropMatcher = StarBitwiseOrPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyStarNameExprStar)
				{
					PyStarNameExprStar cNode = (PyStarNameExprStar)compound;
					IMatchResult mathResult = new MatchResult(true);
					var fieldMatchResult = StarBitwiseOrPropMatcher.MatchCompound(cNode.StarBitwiseOr);
					if (!fieldMatchResult.Success) return fieldMatchResult;
					mathResult = mathResult.Combine(fieldMatchResult);
					return mathResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

		    /// <summary>
		    /// Yields the StarBitwiseOr alternatives in the order the inner matcher produces them.
		    /// </summary>
		    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		    {
		        IMatchResult currentResult = currBs;
		        if (compound is PyStarNameExprStar)
		        {
		            PyStarNameExprStar cNode = (PyStarNameExprStar)compound;
		            foreach (var StarBitwiseOrMatchResult in StarBitwiseOrPropMatcher.MultiMatchCompound(cNode.StarBitwiseOr, currentResult, ctxt))
		            {
		                currentResult = StarBitwiseOrMatchResult;
		                yield return currentResult;
		            }

		        yield break;
		        }
		        else
		        {
		            yield break;
		        }
		    }

		    /// <summary>
		    /// Writes "(PyStarNameExprStar _: ((@`_.StarBitwiseOr` :X)))".
		    /// </summary>
		    public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
                builder.Append("PyStarNameExprStar _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StarBitwiseOr` :");
				StarBitwiseOrPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
                builder.Append(")");
                builder.Append(")");
			}
		}

	    /// <summary>
	    /// Matches PyArgumentList nodes by handing their Arguments list to a sequence matcher.
	    /// </summary>
	    public class PyArgumentListMatcher : BaseTypeMatcher
		{
			private ISeqMatcher<PyArgument> ArgumentsPropMatcher;
			public PyArgumentListMatcher(ISeqMatcher<PyArgument> ArgumentsPropMatcher)
			{
				this.ArgumentsPropMatcher = ArgumentsPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyArgumentList)
				{
					PyArgumentList cNode = (PyArgumentList)compound;
					IMatchResult mathResult = new MatchResult(true);
					// The whole Arguments list goes to the sequence matcher with 0 as its first
					// argument. Whether an empty list matches is up to that matcher.
					var fieldMatchResult = ArgumentsPropMatcher.Match(0, cNode.Arguments);
					if (!fieldMatchResult.Success) return fieldMatchResult;
					mathResult = mathResult.Combine(fieldMatchResult);
					return mathResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

		    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		    {
		        IMatchResult currentResult = currBs;
		        if (compound is PyArgumentList)
		        {
		            PyArgumentList cNode = (PyArgumentList)compound;
		            // Each alternative split of the argument list found by the sequence matcher is
		            // yielded as a separate result.
		            foreach (var ArgumentsMatchResult in ArgumentsPropMatcher.MultiMatch(0, cNode.Arguments, currentResult, ctxt))
		            {
		                currentResult = ArgumentsMatchResult;
		                yield return currentResult;
		            }

		        yield break;
		        }
		        else
		        {
		            yield break;
		        }
		    }

		    /// <summary>
		    /// Writes "(PyArgumentList _: ((@`_.Arguments` :S)))", where S is the sequence
		    /// matcher's own pattern.
		    /// </summary>
		    public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
                builder.Append("PyArgumentList _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Arguments` :");
				ArgumentsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
                builder.Append(")");
                builder.Append(")");
			}
		}

	    /// <summary>
	    /// Matches PyMemberAccessExpr nodes by their Member value.
	    /// </summary>
	    public class PyMemberAccessExprMatcher : BaseTypeMatcher
		{
			private IMatcher MemberPropMatcher;
			public PyMemberAccessExprMatcher(IMatcher MemberPropMatcher)
			{
				this.MemberPropMatcher = MemberPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyMemberAccessExpr)
				{
					PyMemberAccessExpr cNode = (PyMemberAccessExpr)compound;
					IMatchResult mathResult = new MatchResult(true);
					// Member is tested with MatchAtom, as a leaf value rather than a child node,
					// unlike most properties in these matchers.
					var fieldMatchResult = MemberPropMatcher.MatchAtom(cNode.Member);
					if (!fieldMatchResult.Success) return fieldMatchResult;
					mathResult = mathResult.Combine(fieldMatchResult);
					return mathResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

		    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		    {
		        IMatchResult currentResult = currBs;
		        if (compound is PyMemberAccessExpr)
		        {
		            PyMemberAccessExpr cNode = (PyMemberAccessExpr)compound;
		            // MultiMatchAtom threads the state through the Member value, and its
		            // alternatives are forwarded unchanged.
		            foreach (var MemberMatchResult in MemberPropMatcher.MultiMatchAtom(cNode.Member, currentResult, ctxt))
		            {
		                currentResult = MemberMatchResult;
		                yield return currentResult;
		            }

		        yield break;
		        }
		        else
		        {
		            yield break;
		        }
		    }

		    /// <summary>
		    /// Writes "(PyMemberAccessExpr _: ((@`_.Member` :X)))".
		    /// </summary>
		    public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
                builder.Append("PyMemberAccessExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Member` :");
				MemberPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
                builder.Append(")");
                builder.Append(")");
			}
		}

	    /// <summary>
	    /// Matches PySubscriptExpr nodes through a single matcher applied to the Subscripts child
	    /// as a whole compound.
	    /// </summary>
	    public class PySubscriptExprMatcher : BaseTypeMatcher
		{
			private IMatcher SubscriptsPropMatcher;
			public PySubscriptExprMatcher(IMatcher SubscriptsPropMatcher)
			{
				this.SubscriptsPropMatcher = SubscriptsPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PySubscriptExpr)
				{
					PySubscriptExpr cNode = (PySubscriptExpr)compound;
					IMatchResult mathResult = new MatchResult(true);
					// Subscripts is handled with MatchCompound, not a sequence matcher, so it is
					// treated as one node.
					var fieldMatchResult = SubscriptsPropMatcher.MatchCompound(cNode.Subscripts);
					if (!fieldMatchResult.Success) return fieldMatchResult;
					mathResult = mathResult.Combine(fieldMatchResult);
					return mathResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

		    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		    {
		        IMatchResult currentResult = currBs;
		        if (compound is PySubscriptExpr)
		        {
		            PySubscriptExpr cNode = (PySubscriptExpr)compound;
		            // Forwards each alternative from the Subscripts matcher, each continuing from
		            // currBs.
		            foreach (var SubscriptsMatchResult in SubscriptsPropMatcher.MultiMatchCompound(cNode.Subscripts, currentResult, ctxt))
		            {
		                currentResult = SubscriptsMatchResult;
		                yield return currentResult;
		            }

		        yield break;
		        }
		        else
		        {
		            yield break;
		        }
		    }

		    /// <summary>
		    /// Writes "(PySubscriptExpr _: ((@`_.Subscripts` :X)))".
		    /// </summary>
		    public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
                builder.Append("PySubscriptExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Subscripts` :");
				SubscriptsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
                builder.Append(")");
                builder.Append(")");
			}
		}

	    /// <summary>
	    /// Matches PyTrailerExprSeq nodes by running a sequence matcher over their Trailers list.
	    /// </summary>
	    public class PyTrailerExprSeqMatcher : BaseTypeMatcher
		{
			private ISeqMatcher<PyTrailerExpr> TrailersPropMatcher;
			public PyTrailerExprSeqMatcher(ISeqMatcher<PyTrailerExpr> TrailersPropMatcher)
			{
				this.TrailersPropMatcher = TrailersPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyTrailerExprSeq)
				{
					PyTrailerExprSeq cNode = (PyTrailerExprSeq)compound;
					IMatchResult mathResult = new MatchResult(true);
					// The whole Trailers list goes to the sequence matcher with 0. Failure is
					// returned directly.
					var fieldMatchResult = TrailersPropMatcher.Match(0, cNode.Trailers);
					if (!fieldMatchResult.Success) return fieldMatchResult;
					mathResult = mathResult.Combine(fieldMatchResult);
					return mathResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

		    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		    {
		        IMatchResult currentResult = currBs;
		        if (compound is PyTrailerExprSeq)
		        {
		            PyTrailerExprSeq cNode = (PyTrailerExprSeq)compound;
		            // Every way the trailer list matches is yielded in turn, which lets an
		            // enclosing pattern backtrack across different splits.
		            foreach (var TrailersMatchResult in TrailersPropMatcher.MultiMatch(0, cNode.Trailers, currentResult, ctxt))
		            {
		                currentResult = TrailersMatchResult;
		                yield return currentResult;
		            }

		        yield break;
		        }
		        else
		        {
		            yield break;
		        }
		    }

		    /// <summary>
		    /// Writes "(PyTrailerExprSeq _: ((@`_.Trailers` :S)))".
		    /// </summary>
		    public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
                builder.Append("PyTrailerExprSeq _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Trailers` :");
				TrailersPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
                builder.Append(")");
                builder.Append(")");
			}
		}

	    /// <summary>
	    /// Matches PyYieldExprFrom nodes by their Expr child, using a field set through the
	    /// constructor.
	    /// </summary>
	    public class PyYieldExprFromMatcher : BaseTypeMatcher
		{
			private IMatcher ExprPropMatcher;
			public PyYieldExprFromMatcher(IMatcher ExprPropMatcher)
			{
				this.ExprPropMatcher = ExprPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyYieldExprFrom)
				{
					PyYieldExprFrom cNode = (PyYieldExprFrom)compound;
					IMatchResult mathResult = new MatchResult(true);
					// The Expr child is tested as a compound. A failing result is returned
					// unchanged.
					var fieldMatchResult = ExprPropMatcher.MatchCompound(cNode.Expr);
					if (!fieldMatchResult.Success) return fieldMatchResult;
					mathResult = mathResult.Combine(fieldMatchResult);
					return mathResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

		    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		    {
		        IMatchResult currentResult = currBs;
		        if (compound is PyYieldExprFrom)
		        {
		            PyYieldExprFrom cNode = (PyYieldExprFrom)compound;
		            // Yields each Expr alternative, each continuing from currBs.
		            foreach (var ExprMatchResult in ExprPropMatcher.MultiMatchCompound(cNode.Expr, currentResult, ctxt))
		            {
		                currentResult = ExprMatchResult;
		                yield return currentResult;
		            }

		        yield break;
		        }
		        else
		        {
		            yield break;
		        }
		    }

		    /// <summary>
		    /// Writes "(PyYieldExprFrom _: ((@`_.Expr` :X)))".
		    /// </summary>
		    public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
                builder.Append("PyYieldExprFrom _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
				ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
                builder.Append(")");
                builder.Append(")");
			}
		}

	    /// <summary>
	    /// Matches PyYieldExprStar nodes, whose StarExprs child is optional. It uses the same
	    /// presence rule as the Comma of PyStarNamedExprs.
	    /// </summary>
	    public class PyYieldExprStarMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Specified tells whether the pattern expects StarExprs. Matcher tests the value as a
			/// compound node when one is present.
			/// </summary>
			private OptionMatcher StarExprsPropMatcher;

			public PyYieldExprStarMatcher(OptionMatcher StarExprsPropMatcher)
			{
				this.StarExprsPropMatcher = StarExprsPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyYieldExprStar)
				{
					PyYieldExprStar cNode = (PyYieldExprStar)compound;
					IMatchResult mathResult = new MatchResult(true);
					IMatchResult fieldMatchResult;

					// Matches only when presence agrees: a present child needs a specified
					// pattern, and both absent succeeds. A bare yield against a pattern that
					// specifies StarExprs therefore fails.
					if (cNode.StarExprs.HasValue && StarExprsPropMatcher.Specified)
						fieldMatchResult = StarExprsPropMatcher.Matcher.MatchCompound(cNode.StarExprs.Value);
					else if (!cNode.StarExprs.HasValue && !StarExprsPropMatcher.Specified)
						fieldMatchResult = new MatchResult(true);
					else
						fieldMatchResult = MatchResult.Fail;
					if (!fieldMatchResult.Success) return fieldMatchResult;
					mathResult = mathResult.Combine(fieldMatchResult);
					return mathResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

		    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		    {
		        IMatchResult currentResult = currBs;
		        if (compound is PyYieldExprStar)
		        {
		            PyYieldExprStar cNode = (PyYieldExprStar)compound;
		            IEnumerable<IMatchResult> StarExprspropMatchResult;

		            // When presence disagrees, the sequence ends with no results. When both sides
		            // are absent, currBs passes through as one result.
		            if (cNode.StarExprs.HasValue && StarExprsPropMatcher.Specified)
		                StarExprspropMatchResult = StarExprsPropMatcher.Matcher.MultiMatchCompound(cNode.StarExprs.Value, currentResult, ctxt);
					else if (!cNode.StarExprs.HasValue && !StarExprsPropMatcher.Specified)
		                StarExprspropMatchResult = MatchResult.SingleElementSequence(currentResult);
		            else 
                        yield break;

		            // Each alternative from the chosen branch is yielded in turn.
		            foreach (var StarExprsMatchResult in StarExprspropMatchResult)
		            {
		                currentResult = StarExprsMatchResult;
		                yield return currentResult;
		            }
		        yield break;
		        }
		        else
		        {
		            yield break;
		        }
		    }

		    /// <summary>
		    /// Writes "(PyYieldExprStar _: ((@`_.StarExprs` :O)))", where O is the option matcher's
		    /// own pattern text.
		    /// </summary>
		    public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
                builder.Append("PyYieldExprStar _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StarExprs` :");
				StarExprsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
                builder.Append(")");
                builder.Append(")");
			}
		}

	    public partial class PyDictCompMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sub-matcher for the comprehension's key-value pair. It is set only in the
			/// constructor.
			/// </summary>
			private IMatcher KvpairPropMatcher;
			private IMatcher ForIfClausesPropMatcher;

			/// <summary>
			/// Stores the matchers for the key-value pair and the for/if clauses. Both are kept as
			/// given.
			/// </summary>
			public PyDictCompMatcher(IMatcher KvpairPropMatcher, IMatcher ForIfClausesPropMatcher)
			{
				this.KvpairPropMatcher = KvpairPropMatcher;
				this.ForIfClausesPropMatcher = ForIfClausesPropMatcher;
			}
		}
	}
}
