/*
 * Pattern matchers for Snowflake SQL syntax nodes: an alter-task statement, refresh and resume
 * actions, and the after, arguments, comment, config, file-format and file-format-name clauses.
 * Every Match first tests the compound's runtime type, then tests any properties against child
 * matchers in a fixed order, returning the first failing child result or else the combined
 * successes. MultiMatchCompound passes a running result through nested enumerations of child
 * alternatives, so each yielded value is one combination of child choices. GenerateMatchinePattern
 * writes a text pattern that lists the properties in the same order. Optional properties must
 * agree with their OptionMatcher on presence, and choice properties must agree with their
 * ChoiceMatcher on Kind.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.Tools.Matching.MatchResult;

#nullable enable

namespace Miberia.SnowFlake.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
	/// matcher for SfAlterTask
	public partial class SfAlterTaskMatcher : BaseTypeMatcher
	{
		/// <returns>
		/// Whether this matcher matches the given compound
		/// </returns>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			// A compound of any other type gets Fail without any child matcher being consulted.
			if (compound is SfAlterTask c)
			{
				result = new MatchResult(true);
				IMatchResult r;
				// Presence rule for an optional property: if both the node value and the matcher
				// are present, the inner matcher decides; if both are absent, the result is a
				// trivial success; if only one is present, the result is Fail. For example, a
				// pattern written without IfExists fails against a node that has it.
				if (c.IfExists.HasValue && IfExistsPropMatcher.Specified)
				{
					r = IfExistsPropMatcher.Matcher.MatchCompound(c.IfExists.Value);
				}
				else if (!c.IfExists.HasValue && !IfExistsPropMatcher.Specified)
				{
					r = new MatchResult(true);
				}
				else
				{
					r = Fail;
				}
				// Returns the failing child's own result, not the partial combination, and skips
				// the remaining properties (Name, AlterAction).
				if (!r.Success)
					return r;
				// Combine folds each successful child result into the running result, so the final
				// value merges all three properties in IfExists, Name, AlterAction order.
				result = result.Combine(r);
				r = NamePropMatcher.MatchCompound(c.Name);
				if (!r.Success)
					return r;
				result = result.Combine(r);
				r = AlterActionPropMatcher.MatchCompound(c.AlterAction);
				if (!r.Success)
					return r;
				result = result.Combine(r);
			}
			else
			{
				result = Fail;
			}
			return result;
		}

		/// <returns>
		/// A sequence of continuations that attempt to an
		/// alternative (and new) match to the given compound, for every possible alternative
		/// combination of states of the contained children matchers.
		/// </returns>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			// currBs0 carries the result from the outer level into the next child matcher; each
			// call receives its value at call time, so reassigning it later does not affect
			// enumerators that are already running.
			IMatchResult currBs0 = currBs;
			if (compound is SfAlterTask c)
			{
				IEnumerable<IMatchResult> _ifExists;
				if (c.IfExists.HasValue && IfExistsPropMatcher.Specified)
				{
					_ifExists = IfExistsPropMatcher.Matcher.MultiMatchCompound(c.IfExists.Value, currBs0, ctxt);
				}
				else if (!c.IfExists.HasValue && !IfExistsPropMatcher.Specified)
				{
					// When both sides are absent there is exactly one continuation, the incoming
					// result unchanged, so the loops below run once for IfExists.
					_ifExists = MatchResult.SingleElementSequence(currBs0);
				}
				else
				{
					// A presence mismatch ends the iterator with nothing yielded. The caller sees
					// no alternatives, which is the multi-match form of Fail.
					yield break;
				}
				// The nested loops produce the cross product of the child alternatives lazily.
				// With 2 IfExists results, 3 Name results and 1 AlterAction result, six values are
				// yielded, each built from one choice at each level.
				foreach (var currBs1 in _ifExists)
				{
					currBs0 = currBs1;
					foreach (var currBs2 in NamePropMatcher.MultiMatchCompound(c.Name, currBs0, ctxt))
					{
						currBs0 = currBs2;
						foreach (var currBs3 in AlterActionPropMatcher.MultiMatchCompound(c.AlterAction, currBs0, ctxt))
						{
							currBs0 = currBs3;
							// Each yielded value is the result after AlterAction, which already
							// carries the IfExists and Name choices passed down the chain.
							yield return currBs0;
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds "(SfAlterTask _: ((@`_.IfExists` :…)&amp;(@`_.Name` :…)&amp;(@`_.AlterAction`
		/// :…)))", with each child writing its own pattern in place of the ellipsis. The properties
		/// appear in the same order Match tests them.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SfAlterTask _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.IfExists` :");
			IfExistsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Name` :");
			NamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.AlterAction` :");
			AlterActionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// matcher for SfRefreshAlterAction
	public class SfRefreshAlterActionMatcher : BaseTypeMatcher
	{

		/// <summary>
		/// Has no child matchers, so the match depends only on the runtime type of the compound.
		/// </summary>
		public SfRefreshAlterActionMatcher() { }

		/// <returns>
		/// Whether this matcher matches the given compound
		/// </returns>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			// Success depends only on the type test; the node's contents are not examined.
			if (compound is SfRefreshAlterAction n)
			{
				result = new MatchResult(true);
			}
			else
			{
				result = Fail;
			}
			return result;
		}

		/// <returns>
		/// A sequence of continuations that attempt to an
		/// alternative (and new) match to the given compound, for every possible alternative
		/// combination of states of the contained children matchers.
		/// </returns>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult currBs0 = currBs;
			if (compound is SfRefreshAlterAction n)
			{
				// Nothing new is bound here, so the single continuation is the incoming result
				// unchanged.
				yield return currBs0;
			}
			else
			{
				// Any other type produces an empty sequence.
				yield break;
			}
		}

		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			// The pattern is just the type, with no property list.
			builder.Append("SfRefreshAlterAction _");
			builder.Append(")");
		}
	}

	/// matcher for SfResumeAlterAction
	public class SfResumeAlterActionMatcher : BaseTypeMatcher
	{

		/// <summary>
		/// Behaves like the refresh-action matcher: the match depends only on the type.
		/// </summary>
		public SfResumeAlterActionMatcher() { }

		/// <returns>
		/// Whether this matcher matches the given compound
		/// </returns>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is SfResumeAlterAction n)
			{
				result = new MatchResult(true);
			}
			else
			{
				result = Fail;
			}
			return result;
		}

		/// <returns>
		/// A sequence of continuations that attempt to an
		/// alternative (and new) match to the given compound, for every possible alternative
		/// combination of states of the contained children matchers.
		/// </returns>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult currBs0 = currBs;
			if (compound is SfResumeAlterAction n)
			{
				// Passes the incoming result through unchanged as the only alternative.
				yield return currBs0;
			}
			else
			{
				yield break;
			}
		}

		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SfResumeAlterAction _");
			builder.Append(")");
		}
	}

	/// matcher for SfAfterClause
	public class SfAfterClauseMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Sequence matcher applied to the Names list of the clause.
		/// </summary>
		private ISeqMatcher<ISqlName> NamesPropMatcher;

		public SfAfterClauseMatcher(ISeqMatcher<ISqlName> NamesPropMatcher) { this.NamesPropMatcher = NamesPropMatcher; }

		/// <returns>
		/// Whether this matcher matches the given compound
		/// </returns>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is SfAfterClause c)
			{
				result = new MatchResult(true);
				// The sequence matcher is started at position 0 of c.Names.
				IMatchResult r = NamesPropMatcher.Match(0, c.Names);
				if (!r.Success)
					return r;
				result = result.Combine(r);
			}
			else
			{
				result = Fail;
			}
			return result;
		}

		/// <returns>
		/// A sequence of continuations that attempt to an
		/// alternative (and new) match to the given compound, for every possible alternative
		/// combination of states of the contained children matchers.
		/// </returns>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult currBs0 = currBs;
			if (compound is SfAfterClause c)
			{
				// Yields one result for each alternative the sequence matcher produces over Names.
				// If it produces none, this clause yields none either.
				foreach (var currBs1 in NamesPropMatcher.MultiMatch(0, c.Names, currBs0, ctxt))
				{
					currBs0 = currBs1;
					yield return currBs0;
				}
			}
		}

		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SfAfterClause _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Names` :");
			NamesPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// matcher for SfArgumentsClause
	public class SfArgumentsClauseMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Matcher for the clause's single compound-valued Expression property.
		/// </summary>
		private IMatcher ExpressionPropMatcher;

		public SfArgumentsClauseMatcher(IMatcher ExpressionPropMatcher) { this.ExpressionPropMatcher = ExpressionPropMatcher; }

		/// <returns>
		/// Whether this matcher matches the given compound
		/// </returns>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is SfArgumentsClause c)
			{
				result = new MatchResult(true);
				// Expression is a compound, so MatchCompound is used. Atom-valued properties
				// elsewhere in this file use MatchAtom instead.
				IMatchResult r = ExpressionPropMatcher.MatchCompound(c.Expression);
				if (!r.Success)
					return r;
				result = result.Combine(r);
			}
			else
			{
				result = Fail;
			}
			return result;
		}

		/// <returns>
		/// A sequence of continuations that attempt to an
		/// alternative (and new) match to the given compound, for every possible alternative
		/// combination of states of the contained children matchers.
		/// </returns>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult currBs0 = currBs;
			if (compound is SfArgumentsClause c)
			{
				foreach (var currBs1 in ExpressionPropMatcher.MultiMatchCompound(c.Expression, currBs0, ctxt))
				{
					currBs0 = currBs1;
					yield return currBs0;
				}
			}
		}

		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SfArgumentsClause _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Expression` :");
			ExpressionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// matcher for SfCommentClause
	public class SfCommentClauseMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Assign is optional and atom-valued, so its presence is checked against this
		/// OptionMatcher before any matching is done. Literal is required.
		/// </summary>
		private OptionMatcher AssignPropMatcher;
		private IMatcher LiteralPropMatcher;

		public SfCommentClauseMatcher(OptionMatcher AssignPropMatcher
			, IMatcher LiteralPropMatcher
			)
		{
			this.AssignPropMatcher = AssignPropMatcher;
			this.LiteralPropMatcher = LiteralPropMatcher;
		}

		/// <returns>
		/// Whether this matcher matches the given compound
		/// </returns>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is SfCommentClause c)
			{
				result = new MatchResult(true);
				IMatchResult r;
				// Same presence rule as for optional compounds, but the inner matcher uses
				// MatchAtom because Assign holds an atom.
				if (c.Assign.HasValue && AssignPropMatcher.Specified)
				{
					r = AssignPropMatcher.Matcher.MatchAtom(c.Assign.Value);
				}
				else if (!c.Assign.HasValue && !AssignPropMatcher.Specified)
				{
					r = new MatchResult(true);
				}
				else
				{
					r = Fail;
				}
				// A failure on Assign returns before Literal is examined.
				if (!r.Success)
					return r;
				result = result.Combine(r);
				r = LiteralPropMatcher.MatchCompound(c.Literal);
				if (!r.Success)
					return r;
				result = result.Combine(r);
			}
			else
			{
				result = Fail;
			}
			return result;
		}

		/// <returns>
		/// A sequence of continuations that attempt to an
		/// alternative (and new) match to the given compound, for every possible alternative
		/// combination of states of the contained children matchers.
		/// </returns>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult currBs0 = currBs;
			if (compound is SfCommentClause c)
			{
				IEnumerable<IMatchResult> _assign;
				if (c.Assign.HasValue && AssignPropMatcher.Specified)
				{
					// Each alternative binding for the Assign atom becomes the starting result for
					// the Literal matches below.
					_assign = AssignPropMatcher.Matcher.MultiMatchAtom(c.Assign.Value, currBs0, ctxt);
				}
				else if (!c.Assign.HasValue && !AssignPropMatcher.Specified)
				{
					_assign = MatchResult.SingleElementSequence(currBs0);
				}
				else
				{
					// A presence mismatch on Assign yields nothing, so Literal is never
					// enumerated.
					yield break;
				}
				// Produces the cross product of Assign and Literal alternatives. When Assign is
				// absent on both sides, this loop runs exactly once.
				foreach (var currBs1 in _assign)
				{
					currBs0 = currBs1;
					foreach (var currBs2 in LiteralPropMatcher.MultiMatchCompound(c.Literal, currBs0, ctxt))
					{
						currBs0 = currBs2;
						yield return currBs0;
					}
				}
			}
		}

		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SfCommentClause _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Assign` :");
			AssignPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Literal` :");
			LiteralPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// matcher for SfConfigClause
	public class SfConfigClauseMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Matcher for the atom-valued Value property of the config clause.
		/// </summary>
		private IMatcher ValuePropMatcher;

		public SfConfigClauseMatcher(IMatcher ValuePropMatcher) { this.ValuePropMatcher = ValuePropMatcher; }

		/// <returns>
		/// Whether this matcher matches the given compound
		/// </returns>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is SfConfigClause c)
			{
				result = new MatchResult(true);
				// Value is an atom, hence MatchAtom.
				IMatchResult r = ValuePropMatcher.MatchAtom(c.Value);
				if (!r.Success)
					return r;
				result = result.Combine(r);
			}
			else
			{
				result = Fail;
			}
			return result;
		}

		/// <returns>
		/// A sequence of continuations that attempt to an
		/// alternative (and new) match to the given compound, for every possible alternative
		/// combination of states of the contained children matchers.
		/// </returns>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult currBs0 = currBs;
			if (compound is SfConfigClause c)
			{
				// One result is yielded for each alternative the atom matcher produces for Value.
				foreach (var currBs1 in ValuePropMatcher.MultiMatchAtom(c.Value, currBs0, ctxt))
				{
					currBs0 = currBs1;
					yield return currBs0;
				}
			}
		}

		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SfConfigClause _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Value` :");
			ValuePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// matcher for SfFileFormat
	public class SfFileFormatMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// OptionType is a required atom, and FormatTypeOptions is a list handled by a sequence
		/// matcher.
		/// </summary>
		private IMatcher OptionTypePropMatcher;
		private ISeqMatcher<SqlNameExprValue> FormatTypeOptionsPropMatcher;

		public SfFileFormatMatcher(IMatcher OptionTypePropMatcher
			, ISeqMatcher<SqlNameExprValue> FormatTypeOptionsPropMatcher
			)
		{
			this.OptionTypePropMatcher = OptionTypePropMatcher;
			this.FormatTypeOptionsPropMatcher = FormatTypeOptionsPropMatcher;
		}

		/// <returns>
		/// Whether this matcher matches the given compound
		/// </returns>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is SfFileFormat c)
			{
				result = new MatchResult(true);
				// OptionType is tested before the options list. A failure here returns before the
				// sequence matcher runs.
				IMatchResult r = OptionTypePropMatcher.MatchAtom(c.OptionType);
				if (!r.Success)
					return r;
				result = result.Combine(r);
				// The options list is matched from position 0, in the same way as Names in the
				// after-clause matcher.
				r = FormatTypeOptionsPropMatcher.Match(0, c.FormatTypeOptions);
				if (!r.Success)
					return r;
				result = result.Combine(r);
			}
			else
			{
				result = Fail;
			}
			return result;
		}

		/// <returns>
		/// A sequence of continuations that attempt to an
		/// alternative (and new) match to the given compound, for every possible alternative
		/// combination of states of the contained children matchers.
		/// </returns>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult currBs0 = currBs;
			if (compound is SfFileFormat c)
			{
				// Each OptionType alternative seeds a separate enumeration of the
				// FormatTypeOptions alternatives, giving their cross product.
				foreach (var currBs1 in OptionTypePropMatcher.MultiMatchAtom(c.OptionType, currBs0, ctxt))
				{
					currBs0 = currBs1;
					foreach (var currBs2 in FormatTypeOptionsPropMatcher.MultiMatch(0, c.FormatTypeOptions, currBs0, ctxt))
					{
						currBs0 = currBs2;
						yield return currBs0;
					}
				}
			}
		}

		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SfFileFormat _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.OptionType` :");
			OptionTypePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.FormatTypeOptions` :");
			FormatTypeOptionsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// matcher for SfFileFormatClause
	public class SfFileFormatClauseMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Lpar and Rpar are optional atoms checked by presence. FormatOption is a two-way choice
		/// whose active branch is given by Kind.
		/// </summary>
		private OptionMatcher LparPropMatcher;
		private ChoiceMatcher FormatOptionPropMatcher;
		private OptionMatcher RparPropMatcher;

		public SfFileFormatClauseMatcher(OptionMatcher LparPropMatcher
			, ChoiceMatcher FormatOptionPropMatcher
			, OptionMatcher RparPropMatcher
			)
		{
			this.LparPropMatcher = LparPropMatcher;
			this.FormatOptionPropMatcher = FormatOptionPropMatcher;
			this.RparPropMatcher = RparPropMatcher;
		}

		/// <returns>
		/// Whether this matcher matches the given compound
		/// </returns>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is SfFileFormatClause c)
			{
				result = new MatchResult(true);
				IMatchResult r;
				if (c.Lpar.HasValue && LparPropMatcher.Specified)
				{
					r = LparPropMatcher.Matcher.MatchAtom(c.Lpar.Value);
				}
				else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
				{
					r = new MatchResult(true);
				}
				else
				{
					r = Fail;
				}
				if (!r.Success)
					return r;
				result = result.Combine(r);
				// Choice rule: the node's Kind must equal the matcher's Kind, and only then is the
				// matching value tested (Value1 for Kind 1, Value2 for Kind 2). For example, a
				// node of Kind 2 against a matcher of Kind 1 fails, and any other Kind fails even
				// when the two Kinds are equal.
				if (c.FormatOption.Kind == FormatOptionPropMatcher.Kind)
				{
					if( c.FormatOption.Kind == 1)
					{
						r = FormatOptionPropMatcher.Matcher.MatchCompound(c.FormatOption.Value1);
					}
					else if (c.FormatOption.Kind == 2)
					{
						r = FormatOptionPropMatcher.Matcher.MatchCompound(c.FormatOption.Value2);
					}
					else
					{
						r = Fail;
					}
				}
				else
				{
					r = Fail;
				}
				// A failed choice returns before Rpar is checked.
				if (!r.Success)
					return r;
				result = result.Combine(r);
				// Rpar follows the same presence rule as Lpar.
				if (c.Rpar.HasValue && RparPropMatcher.Specified)
				{
					r = RparPropMatcher.Matcher.MatchAtom(c.Rpar.Value);
				}
				else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
				{
					r = new MatchResult(true);
				}
				else
				{
					r = Fail;
				}
				if (!r.Success)
					return r;
				result = result.Combine(r);
			}
			else
			{
				result = Fail;
			}
			return result;
		}

		/// <returns>
		/// A sequence of continuations that attempt to an
		/// alternative (and new) match to the given compound, for every possible alternative
		/// combination of states of the contained children matchers.
		/// </returns>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult currBs0 = currBs;
			if (compound is SfFileFormatClause c)
			{
				IEnumerable<IMatchResult> _lpar;
				if (c.Lpar.HasValue && LparPropMatcher.Specified)
				{
					_lpar = LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, currBs0, ctxt);
				}
				else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
				{
					_lpar = MatchResult.SingleElementSequence(currBs0);
				}
				else
				{
					yield break;
				}
				foreach (var currBs1 in _lpar)
				{
					currBs0 = currBs1;
					// The Kind test does not depend on the Lpar result, so when it fails, the
					// yield break below ends the whole enumeration, because every later Lpar
					// alternative would fail the same way.
					if (c.FormatOption.Kind == FormatOptionPropMatcher.Kind)
					{
						if( c.FormatOption.Kind == 1)
						{
							// Each Value1 alternative becomes the starting result for the Rpar
							// check nested inside it.
							foreach (var currBs2 in FormatOptionPropMatcher.Matcher.MultiMatchCompound(c.FormatOption.Value1, currBs0, ctxt))
							{
								currBs0 = currBs2;
								// _rpar is rebuilt for each choice alternative so that it starts
								// from that alternative's result. A presence mismatch ends the
								// whole iterator, which is correct because presence does not
								// depend on bindings.
								IEnumerable<IMatchResult> _rpar;
								if (c.Rpar.HasValue && RparPropMatcher.Specified)
								{
									_rpar = RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, currBs0, ctxt);
								}
								else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
								{
									_rpar = MatchResult.SingleElementSequence(currBs0);
								}
								else
								{
									yield break;
								}
								foreach (var currBs3 in _rpar)
								{
									currBs0 = currBs3;
									yield return currBs0;
								}
							}
						}
						else if (c.FormatOption.Kind == 2)
						{
							// Mirrors the Kind 1 branch but enumerates over Value2. Any change to
							// one branch needs the same change in the other.
							foreach (var currBs4 in FormatOptionPropMatcher.Matcher.MultiMatchCompound(c.FormatOption.Value2, currBs0, ctxt))
							{
								currBs0 = currBs4;
								IEnumerable<IMatchResult> _rpar;
								if (c.Rpar.HasValue && RparPropMatcher.Specified)
								{
									_rpar = RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, currBs0, ctxt);
								}
								else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
								{
									_rpar = MatchResult.SingleElementSequence(currBs0);
								}
								else
								{
									yield break;
								}
								foreach (var currBs5 in _rpar)
								{
									currBs0 = currBs5;
									yield return currBs0;
								}
							}
						}
						else
						{
							yield break;
						}
					}
					else
					{
						yield break;
					}
				}
			}
		}

		/// <summary>
		/// Writes Lpar, FormatOption and Rpar in the same order Match and MultiMatchCompound use,
		/// joined by "&amp;".
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("SfFileFormatClause _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Lpar` :");
			LparPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.FormatOption` :");
			FormatOptionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Rpar` :");
			RparPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// matcher for SfFileFormatName
	public partial class SfFileFormatNameMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Two optional atoms, FormatName and Assign, are followed by a required compound, Literal.
		/// </summary>
		private OptionMatcher FormatNamePropMatcher;
		private OptionMatcher AssignPropMatcher;
		private IMatcher LiteralPropMatcher;

		public SfFileFormatNameMatcher(OptionMatcher FormatNamePropMatcher
			, OptionMatcher AssignPropMatcher
			, IMatcher LiteralPropMatcher
			)
		{
			this.FormatNamePropMatcher = FormatNamePropMatcher;
			this.AssignPropMatcher = AssignPropMatcher;
			this.LiteralPropMatcher = LiteralPropMatcher;
		}

		/// <returns>
		/// Whether this matcher matches the given compound
		/// </returns>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult result;
			if (compound is SfFileFormatName c)
			{
				result = new MatchResult(true);
				IMatchResult r;
				// FormatName is checked first by the presence rule. If either side alone is
				// present, the result is Fail before Assign is looked at.
				if (c.FormatName.HasValue && FormatNamePropMatcher.Specified)
				{
					r = FormatNamePropMatcher.Matcher.MatchAtom(c.FormatName.Value);
				}
				else if (!c.FormatName.HasValue && !FormatNamePropMatcher.Specified)
				{
					r = new MatchResult(true);
				}
				else
				{
					r = Fail;
				}
				if (!r.Success)
					return r;
				result = result.Combine(r);
				// r is reused for Assign: a present-versus-absent disagreement fails, and
				// agreement either delegates to MatchAtom or succeeds trivially.
				if (c.Assign.HasValue && AssignPropMatcher.Specified)
				{
					r = AssignPropMatcher.Matcher.MatchAtom(c.Assign.Value);
				}
				else if (!c.Assign.HasValue && !AssignPropMatcher.Specified)
				{
					r = new MatchResult(true);
				}
				else
				{
					r = Fail;
				}
				if (!r.Success)
					return r;
				result = result.Combine(r);
				// Literal is required and is matched as a compound only after both optional atoms
				// have passed.
				r = LiteralPropMatcher.MatchCompound(c.Literal);
				if (!r.Success)
					return r;
				result = result.Combine(r);
			}
			else
			{
				result = Fail;
			}
			return result;
		}
	}
}
