/*
 * Matches binary operator nodes of a syntax tree against patterns, with one nested matcher class
 * per node type, each holding one child matcher for the node's Left operand and one for its Right.
 * Match gives a single result: it checks Left before Right and stops at the first side that fails.
 * MultiMatchCompound lazily lists every way both sides can match, feeding each Left result into
 * the Right matcher as its starting state. GenerateMatchinePattern writes a text form of the
 * pattern by wrapping the two child patterns in a fixed frame named after the node type.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;

namespace Miberia.Pg.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
	public partial class PgNotMatchSensitiveOperatorMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Stores the two child matchers; neither is checked for null here, so a null matcher is
		/// only met when a later method calls into it.
		/// </summary>
		public PgNotMatchSensitiveOperatorMatcher(
			IMatcher LeftPropMatcher
			,IMatcher RightPropMatcher
)
		{
			this.LeftPropMatcher = LeftPropMatcher;
			this.RightPropMatcher = RightPropMatcher;
		}

		/// <summary>
		/// Returns a combined success only when the node has the expected type and both operands
		/// match; for example, if the Left matcher fails, its own failing result is returned as is
		/// and the Right operand is never examined.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			// Any other node type, and also null (the is test is false for null), fails with the
			// shared MatchResult.Fail value.
			if (compound is PgNotMatchSensitiveOperator)
			{
				PgNotMatchSensitiveOperator c = (PgNotMatchSensitiveOperator)compound;
				// Starts from a plain success value that each side's result is folded into with
				// Combine.
				var bs = new MatchResult(true);
				{
					var r = LeftPropMatcher.MatchCompound(c.Left);
					// The failing result from the Left matcher is passed back unchanged rather
					// than replaced by MatchResult.Fail.
					if (!r.Success)
						return r;
					bs = bs.Combine(r);
				}
				{
					// Here Right is matched on its own: unlike in MultiMatchCompound, it does not
					// start from what the Left match produced, and the two are joined only by
					// Combine afterwards.
					var r = RightPropMatcher.MatchCompound(c.Right);
					if (!r.Success)
						return r;
					bs = bs.Combine(r);
				}
				// Both sides succeeded, so bs is the starting success combined first with the Left
				// result and then with the Right result.
				return bs;
			}
			else return MatchResult.Fail;
		}
		/// <summary>
		/// Backtracking form of Match: an iterator that yields one result for each way the pattern
		/// can match and yields nothing when the node has another type, so an empty sequence means
		/// failure; nothing runs until the caller enumerates it.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			// currBs is the state built up by outer matchers; it is threaded through here rather
			// than started fresh as in Match.
			var bs = currBs;
			if (compound is PgNotMatchSensitiveOperator)
			{
				PgNotMatchSensitiveOperator c = (PgNotMatchSensitiveOperator)compound;
				// For each result the Left matcher yields, the Right matcher is run again from
				// that result, so the output is every Left/Right pairing in order; for example,
				// two Left results with one Right result each give two yields.
				foreach (var l in LeftPropMatcher.MultiMatchCompound(c.Left, bs, ctxt))
				{
					bs = l;
					// bs was set to l just before this call, so the Right matcher always starts
					// from the current Left result, never from a Right result left over from the
					// previous outer pass.
					foreach (var r in RightPropMatcher.MultiMatchCompound(c.Right, bs, ctxt))
					{
						bs = r;
						// Results are yielded as soon as they are found, so a caller that stops
						// after the first one never runs the remaining Left or Right alternatives.
						yield return bs;
					}
				}
			}
		}
		/// <summary>
		/// Appends the pattern text for this node; with child patterns X and Y it writes
		/// (PgNotMatchSensitiveOperator _: ((@`_.Left` :X)&amp;(@`_.Right` :Y))).
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			// The _ written after the type name is the same name that the two property tags below
			// start with.
			builder.Append("PgNotMatchSensitiveOperator _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Left` :");
			LeftPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			// The & joins the Left and Right sub-patterns, in the same Left-then-Right order that
			// Match uses.
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Right` :");
			RightPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			// Closes the frame; this method writes four opening and four closing parentheses, so
			// the text stays balanced when a parent matcher embeds it.
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matcher for PgObjectIntersectOperator nodes, built like the one above: type test, then Left,
	/// then Right, with the same three methods.
	/// </summary>
	public class PgObjectIntersectOperatorMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Child matchers for the Left and Right operands, set once by the constructor and only
		/// read afterwards.
		/// </summary>
		private IMatcher LeftPropMatcher;
		private IMatcher RightPropMatcher;

		public PgObjectIntersectOperatorMatcher(
			IMatcher LeftPropMatcher
			,IMatcher RightPropMatcher
)
		{
			this.LeftPropMatcher = LeftPropMatcher;
			this.RightPropMatcher = RightPropMatcher;
		}

		/// <summary>
		/// Left is tried first; a failing Left result is returned without touching Right, and a
		/// node of any other type gives MatchResult.Fail.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PgObjectIntersectOperator)
			{
				PgObjectIntersectOperator c = (PgObjectIntersectOperator)compound;
				var bs = new MatchResult(true);
				{
					var r = LeftPropMatcher.MatchCompound(c.Left);
					if (!r.Success)
						return r;
					bs = bs.Combine(r);
				}
				{
					var r = RightPropMatcher.MatchCompound(c.Right);
					if (!r.Success)
						return r;
					bs = bs.Combine(r);
				}
				return bs;
			}
			else return MatchResult.Fail;
		}
		/// <summary>
		/// Yields nothing for other node types; for a PgObjectIntersectOperator it yields every
		/// Right result reached from every Left result, with currBs threaded through both.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is PgObjectIntersectOperator)
			{
				PgObjectIntersectOperator c = (PgObjectIntersectOperator)compound;
				foreach (var l in LeftPropMatcher.MultiMatchCompound(c.Left, bs, ctxt))
				{
					bs = l;
					foreach (var r in RightPropMatcher.MultiMatchCompound(c.Right, bs, ctxt))
					{
						bs = r;
						yield return bs;
					}
				}
			}
		}
		/// <summary>
		/// With child patterns X and Y this writes (PgObjectIntersectOperator _: ((@`_.Left`
		/// :X)&amp;(@`_.Right` :Y))).
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("PgObjectIntersectOperator _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Left` :");
			LeftPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Right` :");
			RightPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matcher for PgPathAnyItemOperator nodes; it decides on the node type alone before asking the
	/// two child matchers about Left and Right.
	/// </summary>
	public class PgPathAnyItemOperatorMatcher : BaseTypeMatcher
	{
		private IMatcher LeftPropMatcher;
		private IMatcher RightPropMatcher;

		public PgPathAnyItemOperatorMatcher(
			IMatcher LeftPropMatcher
			,IMatcher RightPropMatcher
)
		{
			this.LeftPropMatcher = LeftPropMatcher;
			this.RightPropMatcher = RightPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			// The is test also accepts types derived from PgPathAnyItemOperator, so such nodes are
			// matched here too.
			if (compound is PgPathAnyItemOperator)
			{
				PgPathAnyItemOperator c = (PgPathAnyItemOperator)compound;
				var bs = new MatchResult(true);
				{
					var r = LeftPropMatcher.MatchCompound(c.Left);
					if (!r.Success)
						return r;
					bs = bs.Combine(r);
				}
				{
					var r = RightPropMatcher.MatchCompound(c.Right);
					if (!r.Success)
						return r;
					bs = bs.Combine(r);
				}
				return bs;
			}
			else return MatchResult.Fail;
		}
		/// <summary>
		/// ctxt is passed unchanged to both child matchers; this class reads nothing from it.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is PgPathAnyItemOperator)
			{
				PgPathAnyItemOperator c = (PgPathAnyItemOperator)compound;
				foreach (var l in LeftPropMatcher.MultiMatchCompound(c.Left, bs, ctxt))
				{
					bs = l;
					foreach (var r in RightPropMatcher.MultiMatchCompound(c.Right, bs, ctxt))
					{
						bs = r;
						yield return bs;
					}
				}
			}
		}
		/// <summary>
		/// Only the type name differs from the other generators; the Left and Right tags and the
		/// &amp; between them are the same in every class.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("PgPathAnyItemOperator _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Left` :");
			LeftPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Right` :");
			RightPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matcher for PgPathCheckOperator nodes, following the same Left-then-Right scheme.
	/// </summary>
	public class PgPathCheckOperatorMatcher : BaseTypeMatcher
	{
		private IMatcher LeftPropMatcher;
		private IMatcher RightPropMatcher;

		public PgPathCheckOperatorMatcher(
			IMatcher LeftPropMatcher
			,IMatcher RightPropMatcher
)
		{
			this.LeftPropMatcher = LeftPropMatcher;
			this.RightPropMatcher = RightPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			// c.Left and c.Right are handed to the child matchers as they are, so how an absent
			// operand matches is left to those matchers.
			if (compound is PgPathCheckOperator)
			{
				PgPathCheckOperator c = (PgPathCheckOperator)compound;
				var bs = new MatchResult(true);
				{
					var r = LeftPropMatcher.MatchCompound(c.Left);
					if (!r.Success)
						return r;
					bs = bs.Combine(r);
				}
				{
					var r = RightPropMatcher.MatchCompound(c.Right);
					if (!r.Success)
						return r;
					bs = bs.Combine(r);
				}
				return bs;
			}
			else return MatchResult.Fail;
		}
		/// <summary>
		/// If the Left matcher yields no results, the inner loop never runs and the sequence is
		/// empty, even when Right alone would match.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is PgPathCheckOperator)
			{
				PgPathCheckOperator c = (PgPathCheckOperator)compound;
				foreach (var l in LeftPropMatcher.MultiMatchCompound(c.Left, bs, ctxt))
				{
					bs = l;
					foreach (var r in RightPropMatcher.MultiMatchCompound(c.Right, bs, ctxt))
					{
						bs = r;
						yield return bs;
					}
				}
			}
		}
		/// <summary>
		/// Child output is written straight into the same builder between the fixed pieces, so the
		/// order of these Append calls is the order of the text.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("PgPathCheckOperator _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Left` :");
			LeftPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Right` :");
			RightPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matcher for PgRightContainedOperator nodes.
	/// </summary>
	public class PgRightContainedOperatorMatcher : BaseTypeMatcher
	{
		private IMatcher LeftPropMatcher;
		private IMatcher RightPropMatcher;

		public PgRightContainedOperatorMatcher(
			IMatcher LeftPropMatcher
			,IMatcher RightPropMatcher
)
		{
			this.LeftPropMatcher = LeftPropMatcher;
			this.RightPropMatcher = RightPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			// Mismatched type gives MatchResult.Fail; otherwise the first failing side's own
			// result is returned.
			if (compound is PgRightContainedOperator)
			{
				PgRightContainedOperator c = (PgRightContainedOperator)compound;
				var bs = new MatchResult(true);
				{
					var r = LeftPropMatcher.MatchCompound(c.Left);
					if (!r.Success)
						return r;
					bs = bs.Combine(r);
				}
				{
					var r = RightPropMatcher.MatchCompound(c.Right);
					if (!r.Success)
						return r;
					bs = bs.Combine(r);
				}
				return bs;
			}
			else return MatchResult.Fail;
		}
		/// <summary>
		/// Pairs each Left result with each Right result started from it, lazily and in order.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is PgRightContainedOperator)
			{
				PgRightContainedOperator c = (PgRightContainedOperator)compound;
				foreach (var l in LeftPropMatcher.MultiMatchCompound(c.Left, bs, ctxt))
				{
					bs = l;
					foreach (var r in RightPropMatcher.MultiMatchCompound(c.Right, bs, ctxt))
					{
						bs = r;
						yield return bs;
					}
				}
			}
		}
		/// <summary>
		/// With child patterns X and Y this writes (PgRightContainedOperator _: ((@`_.Left`
		/// :X)&amp;(@`_.Right` :Y))).
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("PgRightContainedOperator _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Left` :");
			LeftPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Right` :");
			RightPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matcher for PgStrictAboveOperator nodes.
	/// </summary>
	public class PgStrictAboveOperatorMatcher : BaseTypeMatcher
	{
		private IMatcher LeftPropMatcher;
		private IMatcher RightPropMatcher;

		public PgStrictAboveOperatorMatcher(
			IMatcher LeftPropMatcher
			,IMatcher RightPropMatcher
)
		{
			this.LeftPropMatcher = LeftPropMatcher;
			this.RightPropMatcher = RightPropMatcher;
		}

		/// <summary>
		/// If both sides succeed, the result is the initial success combined with Left and then
		/// Right; if Right fails, Right's failing result is returned and the Left result gathered
		/// so far is dropped.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PgStrictAboveOperator)
			{
				PgStrictAboveOperator c = (PgStrictAboveOperator)compound;
				var bs = new MatchResult(true);
				{
					var r = LeftPropMatcher.MatchCompound(c.Left);
					if (!r.Success)
						return r;
					bs = bs.Combine(r);
				}
				{
					var r = RightPropMatcher.MatchCompound(c.Right);
					if (!r.Success)
						return r;
					bs = bs.Combine(r);
				}
				return bs;
			}
			else return MatchResult.Fail;
		}
		/// <summary>
		/// Two Left results that each allow three Right results produce six yields, grouped by Left
		/// result in the order the Left matcher gave them.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is PgStrictAboveOperator)
			{
				PgStrictAboveOperator c = (PgStrictAboveOperator)compound;
				foreach (var l in LeftPropMatcher.MultiMatchCompound(c.Left, bs, ctxt))
				{
					bs = l;
					foreach (var r in RightPropMatcher.MultiMatchCompound(c.Right, bs, ctxt))
					{
						bs = r;
						yield return bs;
					}
				}
			}
		}
		/// <summary>
		/// Same frame as the other generators, named PgStrictAboveOperator.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("PgStrictAboveOperator _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Left` :");
			LeftPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Right` :");
			RightPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matcher for PgStrictBelowOperator nodes.
	/// </summary>
	public class PgStrictBelowOperatorMatcher : BaseTypeMatcher
	{
		private IMatcher LeftPropMatcher;
		private IMatcher RightPropMatcher;

		public PgStrictBelowOperatorMatcher(
			IMatcher LeftPropMatcher
			,IMatcher RightPropMatcher
)
		{
			this.LeftPropMatcher = LeftPropMatcher;
			this.RightPropMatcher = RightPropMatcher;
		}

		/// <summary>
		/// Both operands must match for success; the Right matcher is not called once Left has
		/// failed.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PgStrictBelowOperator)
			{
				PgStrictBelowOperator c = (PgStrictBelowOperator)compound;
				var bs = new MatchResult(true);
				{
					var r = LeftPropMatcher.MatchCompound(c.Left);
					if (!r.Success)
						return r;
					bs = bs.Combine(r);
				}
				{
					var r = RightPropMatcher.MatchCompound(c.Right);
					if (!r.Success)
						return r;
					bs = bs.Combine(r);
				}
				return bs;
			}
			else return MatchResult.Fail;
		}
		/// <summary>
		/// Each Right enumeration starts from the Left result of the current outer pass, so Right
		/// sees whatever state Left built up.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is PgStrictBelowOperator)
			{
				PgStrictBelowOperator c = (PgStrictBelowOperator)compound;
				foreach (var l in LeftPropMatcher.MultiMatchCompound(c.Left, bs, ctxt))
				{
					bs = l;
					foreach (var r in RightPropMatcher.MultiMatchCompound(c.Right, bs, ctxt))
					{
						bs = r;
						yield return bs;
					}
				}
			}
		}
		/// <summary>
		/// With child patterns X and Y this writes (PgStrictBelowOperator _: ((@`_.Left`
		/// :X)&amp;(@`_.Right` :Y))).
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("PgStrictBelowOperator _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Left` :");
			LeftPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Right` :");
			RightPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matcher for PgSubNetLeftEqualOperator nodes.
	/// </summary>
	public class PgSubNetLeftEqualOperatorMatcher : BaseTypeMatcher
	{
		private IMatcher LeftPropMatcher;
		private IMatcher RightPropMatcher;

		public PgSubNetLeftEqualOperatorMatcher(
			IMatcher LeftPropMatcher
			,IMatcher RightPropMatcher
)
		{
			this.LeftPropMatcher = LeftPropMatcher;
			this.RightPropMatcher = RightPropMatcher;
		}

		/// <summary>
		/// A non-matching node type fails at once without calling either child matcher.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PgSubNetLeftEqualOperator)
			{
				PgSubNetLeftEqualOperator c = (PgSubNetLeftEqualOperator)compound;
				var bs = new MatchResult(true);
				{
					var r = LeftPropMatcher.MatchCompound(c.Left);
					if (!r.Success)
						return r;
					bs = bs.Combine(r);
				}
				{
					var r = RightPropMatcher.MatchCompound(c.Right);
					if (!r.Success)
						return r;
					bs = bs.Combine(r);
				}
				return bs;
			}
			else return MatchResult.Fail;
		}
		/// <summary>
		/// An empty sequence here means the node did not match, either because of its type or
		/// because no Left/Right pairing succeeded.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is PgSubNetLeftEqualOperator)
			{
				PgSubNetLeftEqualOperator c = (PgSubNetLeftEqualOperator)compound;
				foreach (var l in LeftPropMatcher.MultiMatchCompound(c.Left, bs, ctxt))
				{
					bs = l;
					foreach (var r in RightPropMatcher.MultiMatchCompound(c.Right, bs, ctxt))
					{
						bs = r;
						yield return bs;
					}
				}
			}
		}
		/// <summary>
		/// The child patterns are written inside the frame, so nested matchers produce nested text.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("PgSubNetLeftEqualOperator _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Left` :");
			LeftPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Right` :");
			RightPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matcher for PgSubNetRightEqualOperator nodes.
	/// </summary>
	public class PgSubNetRightEqualOperatorMatcher : BaseTypeMatcher
	{
		private IMatcher LeftPropMatcher;
		private IMatcher RightPropMatcher;

		public PgSubNetRightEqualOperatorMatcher(
			IMatcher LeftPropMatcher
			,IMatcher RightPropMatcher
)
		{
			this.LeftPropMatcher = LeftPropMatcher;
			this.RightPropMatcher = RightPropMatcher;
		}

		/// <summary>
		/// Same single-result scheme: type test, Left, then Right, with an early return on the
		/// first side that fails.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PgSubNetRightEqualOperator)
			{
				PgSubNetRightEqualOperator c = (PgSubNetRightEqualOperator)compound;
				var bs = new MatchResult(true);
				{
					var r = LeftPropMatcher.MatchCompound(c.Left);
					if (!r.Success)
						return r;
					bs = bs.Combine(r);
				}
				{
					var r = RightPropMatcher.MatchCompound(c.Right);
					if (!r.Success)
						return r;
					bs = bs.Combine(r);
				}
				return bs;
			}
			else return MatchResult.Fail;
		}
		/// <summary>
		/// Lazily yields every Left/Right pairing, each Right run starting from its Left result.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is PgSubNetRightEqualOperator)
			{
				PgSubNetRightEqualOperator c = (PgSubNetRightEqualOperator)compound;
				foreach (var l in LeftPropMatcher.MultiMatchCompound(c.Left, bs, ctxt))
				{
					bs = l;
					foreach (var r in RightPropMatcher.MultiMatchCompound(c.Right, bs, ctxt))
					{
						bs = r;
						yield return bs;
					}
				}
			}
		}
		/// <summary>
		/// With child patterns X and Y this writes (PgSubNetRightEqualOperator _: ((@`_.Left`
		/// :X)&amp;(@`_.Right` :Y))).
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("PgSubNetRightEqualOperator _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Left` :");
			LeftPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Right` :");
			RightPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	public partial class PgUserDefinedOperationMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Left and Right operand matchers for PgUserDefinedOperation nodes, only read after
		/// construction.
		/// </summary>
		private IMatcher LeftPropMatcher;
		private IMatcher RightPropMatcher;

		public PgUserDefinedOperationMatcher(
			IMatcher LeftPropMatcher
			,IMatcher RightPropMatcher
)
		{
			this.LeftPropMatcher = LeftPropMatcher;
			this.RightPropMatcher = RightPropMatcher;
		}

		/// <summary>
		/// Single-result match for PgUserDefinedOperation: the same Left-then-Right check,
		/// returning the first failing side's result as is.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PgUserDefinedOperation)
			{
				PgUserDefinedOperation c = (PgUserDefinedOperation)compound;
				var bs = new MatchResult(true);
				{
					var r = LeftPropMatcher.MatchCompound(c.Left);
					if (!r.Success)
						return r;
					bs = bs.Combine(r);
				}
				{
					var r = RightPropMatcher.MatchCompound(c.Right);
					if (!r.Success)
						return r;
					bs = bs.Combine(r);
				}
				// Reached only when both operands matched; bs then holds both results folded into
				// the starting success.
				return bs;
			}
			else return MatchResult.Fail;
		}
	}
}
