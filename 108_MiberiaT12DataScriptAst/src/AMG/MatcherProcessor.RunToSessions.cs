/*
 * Nested matchers test syntax-tree nodes of one concrete type each (TdsRun, TdsSeparator,
 * TdsSessionCharset, TdsSessionRespbuflen) by running a sub-matcher on each property of the node.
 * Match gives a single result: it checks properties in a fixed order, returns the first failure
 * and otherwise combines every property result. MultiMatchCompound instead lazily lists every way
 * the node can match, starting from the caller's result and passing each property's results on as
 * the starting point for the next property. GenerateMatchinePattern writes the same structure as
 * pattern text. TdsSessionsMatcher here only stores the three option matchers its constructor
 * receives.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Miberia.T12Data.Script.Ast.AMG
{
  public abstract partial class MatcherProcessor: BaseMatcherProcessor
  {
	public partial class TdsRunMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Checks the properties in the order Point, RunCommand, Equals, Filename, Skip. Any node
		/// that is not a TdsRun gets MatchResult.Fail without any property being looked at.
		/// </summary>
		public
		override IMatchResult Match(ICompound compound)
		{
			IMatchResult res;
			if (compound is TdsRun)
			{
				var csnd = (TdsRun)compound;
				res = new MatchResult(true);
				IMatchResult pres;
				// Presence rule used for every optional property: if the node has a value and the
				// option is specified, the inner matcher decides. If both are absent, the step
				// succeeds trivially. If only one side is present, the step fails. So a node with
				// a Point fails against an unspecified Point option; unspecified means the
				// property must be absent.
				if (csnd.Point.HasValue && this.PointPropMatcher.Specified)
				{
					pres = this.PointPropMatcher.Matcher.MatchAtom(csnd.Point.Value);
				}
				else if (!csnd.Point.HasValue && !this.PointPropMatcher.Specified)
				{
					pres = new MatchResult(true);
				}
				else
				{
					pres = MatchResult.Fail;
				}
				// A failing step returns its own result at once, so later properties are never
				// examined and res never takes in a failed result.
				if (!pres.Success)
				{
					return pres;
				}
				// res starts as a plain success, and each passing property result is folded in
				// with Combine, so the returned value is built from all five property results in
				// order.
				res = res.Combine(pres);
				if (csnd.RunCommand.HasValue && this.RunCommandPropMatcher.Specified)
				{
					pres = this.RunCommandPropMatcher.Matcher.MatchAtom(csnd.RunCommand.Value);
				}
				else if (!csnd.RunCommand.HasValue && !this.RunCommandPropMatcher.Specified)
				{
					pres = new MatchResult(true);
				}
				else
				{
					pres = MatchResult.Fail;
				}
				if (!pres.Success)
				{
					return pres;
				}
				res = res.Combine(pres);
				if (csnd.Equals.HasValue && this.EqualsPropMatcher.Specified)
				{
					pres = this.EqualsPropMatcher.Matcher.MatchAtom(csnd.Equals.Value);
				}
				else if (!csnd.Equals.HasValue && !this.EqualsPropMatcher.Specified)
				{
					pres = new MatchResult(true);
				}
				else
				{
					pres = MatchResult.Fail;
				}
				if (!pres.Success)
				{
					return pres;
				}
				res = res.Combine(pres);
				// Filename and Skip are passed to MatchCompound, not MatchAtom, because their
				// values are handed over as compounds; the first three properties are matched as
				// atoms.
				if (csnd.Filename.HasValue && this.FilenamePropMatcher.Specified)
				{
					pres = this.FilenamePropMatcher.Matcher.MatchCompound(csnd.Filename.Value);
				}
				else if (!csnd.Filename.HasValue && !this.FilenamePropMatcher.Specified)
				{
					pres = new MatchResult(true);
				}
				else
				{
					pres = MatchResult.Fail;
				}
				if (!pres.Success)
				{
					return pres;
				}
				res = res.Combine(pres);
				if (csnd.Skip.HasValue && this.SkipPropMatcher.Specified)
				{
					pres = this.SkipPropMatcher.Matcher.MatchCompound(csnd.Skip.Value);
				}
				else if (!csnd.Skip.HasValue && !this.SkipPropMatcher.Specified)
				{
					pres = new MatchResult(true);
				}
				else
				{
					pres = MatchResult.Fail;
				}
				if (!pres.Success)
				{
					return pres;
				}
				res = res.Combine(pres);
			}
			else
			{
				res = MatchResult.Fail;
			}
			return res;
		}
		
		/// <summary>
		/// Yields nothing for a node that is not a TdsRun. Otherwise it nests one loop per
		/// property. Each loop takes the results of the previous property and feeds each one to the
		/// next sub-matcher. For example, if Point gives 2 results and each leads RunCommand to
		/// give 3, up to 6 results reach the Equals step.
		/// </summary>
		public
		override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is TdsRun)
			{
				var csnd = (TdsRun)compound;
				IEnumerable<IMatchResult> seqRes;
				if (csnd.Point.HasValue && this.PointPropMatcher.Specified)
				{
					seqRes = this.PointPropMatcher.Matcher.MultiMatchAtom(csnd.Point.Value, bs, ctxt);
				}
				else if (!csnd.Point.HasValue && !this.PointPropMatcher.Specified)
				{
					// When the property is absent on both sides, the incoming result passes
					// through unchanged as a one-element sequence, so the nesting depth stays the
					// same.
					seqRes = MatchResult.SingleElementSequence(bs);
				}
				else
				{
					// A presence mismatch on the first property means the node cannot match at
					// all, so the sequence is empty.
					yield break;
				}
				foreach (var item in seqRes)
				{
					IEnumerable<IMatchResult> seqRes0;
					// bs is set from the current item before the next sub-matcher runs, so
					// RunCommand is matched on top of the bindings produced for Point, not on top
					// of currBs.
					bs = item;
					if (csnd.RunCommand.HasValue && this.RunCommandPropMatcher.Specified)
					{
						seqRes0 = this.RunCommandPropMatcher.Matcher.MultiMatchAtom(csnd.RunCommand.Value, bs, ctxt);
					}
					else if (!csnd.RunCommand.HasValue && !this.RunCommandPropMatcher.Specified)
					{
						seqRes0 = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						// break leaves the loop over Point results, and nothing follows that loop,
						// so the method ends without yielding, just as the yield break statements
						// do at the other levels.
						break;
					}
					foreach (var item0 in seqRes0)
					{
						IEnumerable<IMatchResult> seqRes1;
						bs = item0;
						if (csnd.Equals.HasValue && this.EqualsPropMatcher.Specified)
						{
							seqRes1 = this.EqualsPropMatcher.Matcher.MultiMatchAtom(csnd.Equals.Value, bs, ctxt);
						}
						else if (!csnd.Equals.HasValue && !this.EqualsPropMatcher.Specified)
						{
							seqRes1 = MatchResult.SingleElementSequence(bs);
						}
						else
						{
							// Presence depends only on the node and the option, not on the item. A
							// mismatch is therefore found on the first item that reaches this
							// level, and that happens before anything has been yielded.
							yield break;
						}
						foreach (var item1 in seqRes1)
						{
							IEnumerable<IMatchResult> seqRes2;
							// seqRes3 is declared at this level but assigned inside the Filename
							// loop, once for each Filename result.
							IEnumerable<IMatchResult> seqRes3;
							bs = item1;
							if (csnd.Filename.HasValue && this.FilenamePropMatcher.Specified)
							{
								seqRes2 = this.FilenamePropMatcher.Matcher.MultiMatchCompound(csnd.Filename.Value, bs, ctxt);
							}
							else if (!csnd.Filename.HasValue && !this.FilenamePropMatcher.Specified)
							{
								seqRes2 = MatchResult.SingleElementSequence(bs);
							}
							else
							{
								yield break;
							}
							foreach (var item2 in seqRes2)
							{
								bs = item2;
								if (csnd.Skip.HasValue && this.SkipPropMatcher.Specified)
								{
									seqRes3 = this.SkipPropMatcher.Matcher.MultiMatchCompound(csnd.Skip.Value, bs, ctxt);
								}
								else if (!csnd.Skip.HasValue && !this.SkipPropMatcher.Specified)
								{
									seqRes3 = MatchResult.SingleElementSequence(bs);
								}
								else
								{
									yield break;
								}
								// Only results that made it through all five property levels are
								// yielded. They come out in depth-first order: every result for
								// the first Point result comes before any result for the second.
								foreach (var item3 in seqRes3)
								{
									bs = item3;
									yield return bs;
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Writes the type name with `_` standing for the node. Then, in the same order Match uses,
		/// each property follows as a parenthesised `@`_.Name` :` clause holding that property
		/// matcher's own pattern, and the clauses are joined by &amp;. The whole pattern is wrapped
		/// in two pairs of parentheses.
		/// </summary>
		public
		override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("TdsRun _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Point` :");
			this.PointPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.RunCommand` :");
			this.RunCommandPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Equals` :");
			this.EqualsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Filename` :");
			this.FilenamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Skip` :");
			this.SkipPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
		}
		/// <summary>
		/// Matches TdsSeparator nodes in the same way as TdsRunMatcher. Its four optional
		/// properties (Point, Set, ColumSeparator, All) are all matched as atoms.
		/// </summary>
		public class TdsSeparatorMatcher : BaseTypeMatcher
	{
		private OptionMatcher PointPropMatcher;
		private OptionMatcher SetPropMatcher;
		private OptionMatcher ColumSeparatorPropMatcher;
		private OptionMatcher AllPropMatcher;
		/// <summary>
		/// The parameter order is the order in which Match, MultiMatchCompound and the pattern text
		/// handle the properties.
		/// </summary>
		public TdsSeparatorMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher ColumSeparatorPropMatcher, OptionMatcher AllPropMatcher)
		{
			this.PointPropMatcher = PointPropMatcher;
			this.SetPropMatcher = SetPropMatcher;
			this.ColumSeparatorPropMatcher = ColumSeparatorPropMatcher;
			this.AllPropMatcher = AllPropMatcher;
		}

		/// <summary>
		/// Fails for any other node type. Otherwise it applies the presence rule to Point, Set,
		/// ColumSeparator and All in turn and returns the first failing result.
		/// </summary>
		public
		override IMatchResult Match(ICompound compound)
		{
			IMatchResult res;
			if (compound is TdsSeparator)
			{
				var csnd = (TdsSeparator)compound;
				res = new MatchResult(true);
				IMatchResult pres;
				// If the node has a Point and the option is specified, the inner matcher decides.
				// If both are absent, the step succeeds. Any other combination fails.
				if (csnd.Point.HasValue && this.PointPropMatcher.Specified)
				{
					pres = this.PointPropMatcher.Matcher.MatchAtom(csnd.Point.Value);
				}
				else if (!csnd.Point.HasValue && !this.PointPropMatcher.Specified)
				{
					pres = new MatchResult(true);
				}
				else
				{
					pres = MatchResult.Fail;
				}
				if (!pres.Success)
				{
					return pres;
				}
				// Only successful property results are folded into res; a failure has already
				// returned.
				res = res.Combine(pres);
				if (csnd.Set.HasValue && this.SetPropMatcher.Specified)
				{
					pres = this.SetPropMatcher.Matcher.MatchAtom(csnd.Set.Value);
				}
				else if (!csnd.Set.HasValue && !this.SetPropMatcher.Specified)
				{
					pres = new MatchResult(true);
				}
				else
				{
					pres = MatchResult.Fail;
				}
				if (!pres.Success)
				{
					return pres;
				}
				res = res.Combine(pres);
				if (csnd.ColumSeparator.HasValue && this.ColumSeparatorPropMatcher.Specified)
				{
					pres = this.ColumSeparatorPropMatcher.Matcher.MatchAtom(csnd.ColumSeparator.Value);
				}
				else if (!csnd.ColumSeparator.HasValue && !this.ColumSeparatorPropMatcher.Specified)
				{
					pres = new MatchResult(true);
				}
				else
				{
					pres = MatchResult.Fail;
				}
				if (!pres.Success)
				{
					return pres;
				}
				res = res.Combine(pres);
				if (csnd.All.HasValue && this.AllPropMatcher.Specified)
				{
					pres = this.AllPropMatcher.Matcher.MatchAtom(csnd.All.Value);
				}
				else if (!csnd.All.HasValue && !this.AllPropMatcher.Specified)
				{
					pres = new MatchResult(true);
				}
				else
				{
					pres = MatchResult.Fail;
				}
				if (!pres.Success)
				{
					return pres;
				}
				res = res.Combine(pres);
			}
			else
			{
				res = MatchResult.Fail;
			}
			return res;
		}
		
		/// <summary>
		/// Lists every combined result for a TdsSeparator by nesting one loop per property. A
		/// presence mismatch at any level ends the sequence before anything is yielded.
		/// </summary>
		public
		override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is TdsSeparator)
			{
				var csnd = (TdsSeparator)compound;
				IEnumerable<IMatchResult> seqRes;
				if (csnd.Point.HasValue && this.PointPropMatcher.Specified)
				{
					seqRes = this.PointPropMatcher.Matcher.MultiMatchAtom(csnd.Point.Value, bs, ctxt);
				}
				else if (!csnd.Point.HasValue && !this.PointPropMatcher.Specified)
				{
					seqRes = MatchResult.SingleElementSequence(bs);
				}
				else
				{
					yield break;
				}
				foreach (var item in seqRes)
				{
					IEnumerable<IMatchResult> seqRes0;
					bs = item;
					if (csnd.Set.HasValue && this.SetPropMatcher.Specified)
					{
						seqRes0 = this.SetPropMatcher.Matcher.MultiMatchAtom(csnd.Set.Value, bs, ctxt);
					}
					else if (!csnd.Set.HasValue && !this.SetPropMatcher.Specified)
					{
						seqRes0 = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						// break leaves the loop over Point results and the method then ends, so no
						// result is produced.
						break;
					}
					foreach (var item0 in seqRes0)
					{
						IEnumerable<IMatchResult> seqRes1;
						bs = item0;
						if (csnd.ColumSeparator.HasValue && this.ColumSeparatorPropMatcher.Specified)
						{
							seqRes1 = this.ColumSeparatorPropMatcher.Matcher.MultiMatchAtom(csnd.ColumSeparator.Value, bs, ctxt);
						}
						else if (!csnd.ColumSeparator.HasValue && !this.ColumSeparatorPropMatcher.Specified)
						{
							seqRes1 = MatchResult.SingleElementSequence(bs);
						}
						else
						{
							// This mismatch is found on the first Set result that arrives, before
							// any yield, because presence does not depend on the item.
							yield break;
						}
						foreach (var item1 in seqRes1)
						{
							IEnumerable<IMatchResult> seqRes2;
							bs = item1;
							if (csnd.All.HasValue && this.AllPropMatcher.Specified)
							{
								seqRes2 = this.AllPropMatcher.Matcher.MultiMatchAtom(csnd.All.Value, bs, ctxt);
							}
							else if (!csnd.All.HasValue && !this.AllPropMatcher.Specified)
							{
								seqRes2 = MatchResult.SingleElementSequence(bs);
							}
							else
							{
								yield break;
							}
							foreach (var item2 in seqRes2)
							{
								// A result is yielded only after Point, Set, ColumSeparator and
								// All have all matched, each on top of the one before.
								bs = item2;
								yield return bs;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// For example, the output takes the form (TdsSeparator _: ((@`_.Point` :P)&amp;(@`_.Set`
		/// :S)&amp;(@`_.ColumSeparator` :C)&amp;(@`_.All` :A))), where each letter is that option
		/// matcher's own pattern.
		/// </summary>
		public
		override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("TdsSeparator _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Point` :");
			this.PointPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Set` :");
			this.SetPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.ColumSeparator` :");
			this.ColumSeparatorPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.All` :");
			this.AllPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
		}
		/// <summary>
		/// Matches TdsSessionCharset nodes with three optional atom properties: Point, Set and
		/// Value.
		/// </summary>
		public class TdsSessionCharsetMatcher : BaseTypeMatcher
	{
		private OptionMatcher PointPropMatcher;
		private OptionMatcher SetPropMatcher;
		private OptionMatcher ValuePropMatcher;
		/// <summary>
		/// The three matchers are stored in the order they are checked: Point, Set, Value.
		/// </summary>
		public TdsSessionCharsetMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher ValuePropMatcher)
		{
			this.PointPropMatcher = PointPropMatcher;
			this.SetPropMatcher = SetPropMatcher;
			this.ValuePropMatcher = ValuePropMatcher;
		}

		public
		override IMatchResult Match(ICompound compound)
		{
			IMatchResult res;
			// Any other node type gives MatchResult.Fail. For the matching type, the first
			// property whose presence or inner match fails ends the check with that result.
			if (compound is TdsSessionCharset)
			{
				var csnd = (TdsSessionCharset)compound;
				res = new MatchResult(true);
				IMatchResult pres;
				if (csnd.Point.HasValue && this.PointPropMatcher.Specified)
				{
					pres = this.PointPropMatcher.Matcher.MatchAtom(csnd.Point.Value);
				}
				else if (!csnd.Point.HasValue && !this.PointPropMatcher.Specified)
				{
					pres = new MatchResult(true);
				}
				else
				{
					pres = MatchResult.Fail;
				}
				if (!pres.Success)
				{
					return pres;
				}
				res = res.Combine(pres);
				if (csnd.Set.HasValue && this.SetPropMatcher.Specified)
				{
					pres = this.SetPropMatcher.Matcher.MatchAtom(csnd.Set.Value);
				}
				else if (!csnd.Set.HasValue && !this.SetPropMatcher.Specified)
				{
					pres = new MatchResult(true);
				}
				else
				{
					pres = MatchResult.Fail;
				}
				if (!pres.Success)
				{
					return pres;
				}
				res = res.Combine(pres);
				// Value is a nullable property of the node, so csnd.Value.Value reads the
				// contained value that is passed to the atom matcher.
				if (csnd.Value.HasValue && this.ValuePropMatcher.Specified)
				{
					pres = this.ValuePropMatcher.Matcher.MatchAtom(csnd.Value.Value);
				}
				else if (!csnd.Value.HasValue && !this.ValuePropMatcher.Specified)
				{
					pres = new MatchResult(true);
				}
				else
				{
					pres = MatchResult.Fail;
				}
				if (!pres.Success)
				{
					return pres;
				}
				res = res.Combine(pres);
			}
			else
			{
				res = MatchResult.Fail;
			}
			return res;
		}
		
		/// <summary>
		/// Lists every combined result from currBs through Point, Set and Value. Each level starts
		/// from a result yielded by the level before.
		/// </summary>
		public
		override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is TdsSessionCharset)
			{
				var csnd = (TdsSessionCharset)compound;
				IEnumerable<IMatchResult> seqRes;
				if (csnd.Point.HasValue && this.PointPropMatcher.Specified)
				{
					seqRes = this.PointPropMatcher.Matcher.MultiMatchAtom(csnd.Point.Value, bs, ctxt);
				}
				else if (!csnd.Point.HasValue && !this.PointPropMatcher.Specified)
				{
					seqRes = MatchResult.SingleElementSequence(bs);
				}
				else
				{
					yield break;
				}
				foreach (var item in seqRes)
				{
					IEnumerable<IMatchResult> seqRes0;
					bs = item;
					if (csnd.Set.HasValue && this.SetPropMatcher.Specified)
					{
						seqRes0 = this.SetPropMatcher.Matcher.MultiMatchAtom(csnd.Set.Value, bs, ctxt);
					}
					else if (!csnd.Set.HasValue && !this.SetPropMatcher.Specified)
					{
						seqRes0 = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						// break ends the loop over Point results and the method with it, so a Set
						// mismatch yields nothing.
						break;
					}
					foreach (var item0 in seqRes0)
					{
						IEnumerable<IMatchResult> seqRes1;
						bs = item0;
						if (csnd.Value.HasValue && this.ValuePropMatcher.Specified)
						{
							seqRes1 = this.ValuePropMatcher.Matcher.MultiMatchAtom(csnd.Value.Value, bs, ctxt);
						}
						else if (!csnd.Value.HasValue && !this.ValuePropMatcher.Specified)
						{
							seqRes1 = MatchResult.SingleElementSequence(bs);
						}
						else
						{
							yield break;
						}
						foreach (var item1 in seqRes1)
						{
							bs = item1;
							yield return bs;
						}
					}
				}
			}
		}
		/// <summary>
		/// For example, the output takes the form (TdsSessionCharset _: ((@`_.Point`
		/// :P)&amp;(@`_.Set` :S)&amp;(@`_.Value` :V))).
		/// </summary>
		public
		override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("TdsSessionCharset _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Point` :");
			this.PointPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Set` :");
			this.SetPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Value` :");
			this.ValuePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
		}
		/// <summary>
		/// Like the charset matcher for Point and Set. BufferLength, however, uses a ChoiceMatcher:
		/// the node's BufferLength carries a Kind that says whether Value1 or Value2 is the value
		/// to match.
		/// </summary>
		public class TdsSessionRespbuflenMatcher : BaseTypeMatcher
	{
		private OptionMatcher PointPropMatcher;
		private OptionMatcher SetPropMatcher;
		private ChoiceMatcher BufferLengthPropMatcher;
		public TdsSessionRespbuflenMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, ChoiceMatcher BufferLengthPropMatcher)
		{
			this.PointPropMatcher = PointPropMatcher;
			this.SetPropMatcher = SetPropMatcher;
			this.BufferLengthPropMatcher = BufferLengthPropMatcher;
		}

		/// <summary>
		/// Point and Set follow the usual presence rule. BufferLength is not optional here and is
		/// always checked through its Kind.
		/// </summary>
		public
		override IMatchResult Match(ICompound compound)
		{
			IMatchResult res;
			if (compound is TdsSessionRespbuflen)
			{
				var csnd = (TdsSessionRespbuflen)compound;
				res = new MatchResult(true);
				IMatchResult pres;
				if (csnd.Point.HasValue && this.PointPropMatcher.Specified)
				{
					pres = this.PointPropMatcher.Matcher.MatchAtom(csnd.Point.Value);
				}
				else if (!csnd.Point.HasValue && !this.PointPropMatcher.Specified)
				{
					pres = new MatchResult(true);
				}
				else
				{
					pres = MatchResult.Fail;
				}
				if (!pres.Success)
				{
					return pres;
				}
				res = res.Combine(pres);
				if (csnd.Set.HasValue && this.SetPropMatcher.Specified)
				{
					pres = this.SetPropMatcher.Matcher.MatchAtom(csnd.Set.Value);
				}
				else if (!csnd.Set.HasValue && !this.SetPropMatcher.Specified)
				{
					pres = new MatchResult(true);
				}
				else
				{
					pres = MatchResult.Fail;
				}
				if (!pres.Success)
				{
					return pres;
				}
				res = res.Combine(pres);
				// The node's Kind must equal the matcher's Kind. For example, if both are 2,
				// Value2 goes to the inner matcher; if the node has Kind 1 and the matcher Kind 2,
				// the step fails without calling it.
				if (csnd.BufferLength.Kind == this.BufferLengthPropMatcher.Kind)
				{
					if (csnd.BufferLength.Kind == 1)
					{
						pres = this.BufferLengthPropMatcher.Matcher.MatchAtom(csnd.BufferLength.Value1);
					}
					else if (csnd.BufferLength.Kind == 2)
					{
						pres = this.BufferLengthPropMatcher.Matcher.MatchAtom(csnd.BufferLength.Value2);
					}
					else
					{
						// Even when the two Kinds agree, any value other than 1 or 2 fails,
						// because only those two kinds have a value to match.
						pres = MatchResult.Fail;
					}
				}
				else
				{
					pres = MatchResult.Fail;
				}
				if (!pres.Success)
				{
					return pres;
				}
				res = res.Combine(pres);
			}
			else
			{
				res = MatchResult.Fail;
			}
			return res;
		}
		
		/// <summary>
		/// Same nesting as the other matchers, with the BufferLength level chosen by Kind instead
		/// of by presence.
		/// </summary>
		public
		override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is TdsSessionRespbuflen)
			{
				var csnd = (TdsSessionRespbuflen)compound;
				IEnumerable<IMatchResult> seqRes;
				if (csnd.Point.HasValue && this.PointPropMatcher.Specified)
				{
					seqRes = this.PointPropMatcher.Matcher.MultiMatchAtom(csnd.Point.Value, bs, ctxt);
				}
				else if (!csnd.Point.HasValue && !this.PointPropMatcher.Specified)
				{
					seqRes = MatchResult.SingleElementSequence(bs);
				}
				else
				{
					yield break;
				}
				foreach (var item in seqRes)
				{
					IEnumerable<IMatchResult> seqRes0;
					bs = item;
					if (csnd.Set.HasValue && this.SetPropMatcher.Specified)
					{
						seqRes0 = this.SetPropMatcher.Matcher.MultiMatchAtom(csnd.Set.Value, bs, ctxt);
					}
					else if (!csnd.Set.HasValue && !this.SetPropMatcher.Specified)
					{
						seqRes0 = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						break;
					}
					foreach (var item0 in seqRes0)
					{
						IEnumerable<IMatchResult> seqRes1;
						bs = item0;
						// The Kind check depends only on the node and the matcher. A mismatch
						// therefore ends the sequence on the first Set result, before any yield.
						if (csnd.BufferLength.Kind == this.BufferLengthPropMatcher.Kind)
						{
							if (csnd.BufferLength.Kind == 1)
							{
								seqRes1 = this.BufferLengthPropMatcher.Matcher.MultiMatchAtom(csnd.BufferLength.Value1, bs, ctxt);
							}
							else if (csnd.BufferLength.Kind == 2)
							{
								seqRes1 = this.BufferLengthPropMatcher.Matcher.MultiMatchAtom(csnd.BufferLength.Value2, bs, ctxt);
							}
							else
							{
								// Equal Kinds other than 1 or 2 also give an empty sequence.
								yield break;
							}
						}
						else
						{
							yield break;
						}
						foreach (var item1 in seqRes1)
						{
							bs = item1;
							yield return bs;
						}
					}
				}
			}
		}
		/// <summary>
		/// BufferLength gets the same clause form as the option properties; the choice matcher
		/// writes its own sub-pattern into it.
		/// </summary>
		public
		override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("TdsSessionRespbuflen _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Point` :");
			this.PointPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Set` :");
			this.SetPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.BufferLength` :");
			this.BufferLengthPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
		}
		public partial class TdsSessionsMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// TdsSessionsMatcher keeps the same three option properties as the charset matcher (Point,
		/// Set, Value), set once by the constructor.
		/// </summary>
		private OptionMatcher PointPropMatcher;
		private OptionMatcher SetPropMatcher;
		private OptionMatcher ValuePropMatcher;
		public TdsSessionsMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher ValuePropMatcher)
		{
			this.PointPropMatcher = PointPropMatcher;
			this.SetPropMatcher = SetPropMatcher;
			this.ValuePropMatcher = ValuePropMatcher;
		}

		}
		
  }
}
