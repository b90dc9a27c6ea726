/*
 * Tests PostgreSQL AST nodes (configuration parameter clauses, conflict actions and targets,
 * CREATE DATABASE and DELETE) against matchers supplied per property. Each type matcher first
 * checks the node's runtime type. It then visits the node's properties in a fixed order and asks
 * the matching sub-matcher about each one. Match returns at the first failing property and
 * otherwise folds every property result into one result with Combine. MultiMatchCompound threads a
 * running result through nested loops, one per property, and yields every combination the
 * sub-matchers allow. GenerateMatchinePattern writes the same property order as text.
 */
namespace Miberia.Pg.Sql.Ast.AMG;

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{

	public partial class PgConfigurationParameterClauseMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Name is required, so its sub-matcher always runs. Assignment and FromCurrent are
		/// optional, so each is checked by the three-way rule below. Any other node type fails
		/// outright.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PgConfigurationParameterClause)
			{
				var _exp = (PgConfigurationParameterClause)compound;

				// Starts from an empty successful result, so Combine has something to fold each
				// property's result into, in property order.
				var _bs = new MatchResult(true);

				// A failing property result is returned as it is, not replaced by
				// MatchResult.Fail, so the caller sees the sub-matcher's own failure.
				var _prop = NamePropMatcher.MatchCompound(_exp.Name);
				if (!_prop.Success) return _prop;
				_bs = _bs.Combine(_prop);

				// An optional property matches only when the node and the matcher agree. If the
				// value is present and a matcher is specified, the sub-match decides. If both are
				// absent, the property passes. If only one side has it, the match fails, so a
				// pattern without Assignment rejects a clause that has one.
				if (_exp.Assignment.HasValue && AssignmentPropMatcher.Specified) _prop = AssignmentPropMatcher.Matcher.MatchCompound(_exp.Assignment.Value);
				else if (!_exp.Assignment.HasValue && !AssignmentPropMatcher.Specified) _prop = new MatchResult(true);
				else _prop = MatchResult.Fail;
				if (!_prop.Success) return _prop;
				_bs = _bs.Combine(_prop);

				if (_exp.FromCurrent.HasValue && FromCurrentPropMatcher.Specified) _prop = FromCurrentPropMatcher.Matcher.MatchCompound(_exp.FromCurrent.Value);
				else if (!_exp.FromCurrent.HasValue && !FromCurrentPropMatcher.Specified) _prop = new MatchResult(true);
				else _prop = MatchResult.Fail;
				if (!_prop.Success) return _prop;
				_bs = _bs.Combine(_prop);

				return _bs;
			}
			return MatchResult.Fail;
		}

		/// <summary>
		/// Each level passes the result yielded by the enclosing loop to the next sub-matcher as
		/// its starting bindings, so the results are built up in Name, Assignment, FromCurrent
		/// order. For example, if Name yields 2 results, Assignment yields 1 for each, and
		/// FromCurrent is absent on both sides, the method yields 2 results. A node of another type
		/// yields nothing.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var _bs = currBs;
			if (compound is PgConfigurationParameterClause)
			{
				var _exp = (PgConfigurationParameterClause)compound;

				foreach (var _prop in NamePropMatcher.MultiMatchCompound(_exp.Name, _bs, ctxt))
				{
					_bs = _prop;
					IEnumerable<IMatchResult> _bss;
					// The yield break ends the whole sequence. The mismatch depends only on the
					// node and the matcher, not on the bindings, so it already happens on the
					// first pass and no result is produced.
					if (_exp.Assignment.HasValue && AssignmentPropMatcher.Specified) _bss = AssignmentPropMatcher.Matcher.MultiMatchCompound(_exp.Assignment.Value, _bs, ctxt);
					else if (!_exp.Assignment.HasValue && !AssignmentPropMatcher.Specified) _bss = MatchResult.SingleElementSequence(_bs);
					else yield break;
					foreach (var _prop1 in _bss)
					{
						_bs = _prop1;
						IEnumerable<IMatchResult> _bss1;
						// When FromCurrent is absent on both sides, SingleElementSequence passes
						// the current result through unchanged as the only alternative.
						if (_exp.FromCurrent.HasValue && FromCurrentPropMatcher.Specified) _bss1 = FromCurrentPropMatcher.Matcher.MultiMatchCompound(_exp.FromCurrent.Value, _bs, ctxt);
						else if (!_exp.FromCurrent.HasValue && !FromCurrentPropMatcher.Specified) _bss1 = MatchResult.SingleElementSequence(_bs);
						else yield break;
						foreach (var _prop2 in _bss1)
						{
							_bs = _prop2;
							yield return _bs;
						}
					}
				}
				yield break;
			}
			yield break;
		}

		/// <summary>
		/// Writes "(PgConfigurationParameterClause _: ((@`_.Name` :…)&amp;(@`_.Assignment`
		/// :…)&amp;(@`_.FromCurrent` :…)))", where each sub-matcher fills in its own part. The
		/// opening "(" after ": " must be balanced by the second-to-last ")".
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("PgConfigurationParameterClause _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Name` :");
			NamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Assignment` :");
			AssignmentPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.FromCurrent` :");
			FromCurrentPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matches a PgConflictAction through its single Action choice, whose Kind selects between an
	/// atom and a compound value.
	/// </summary>
	public class PgConflictActionMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Holds the expected Kind together with the matcher used on the chosen branch.
		/// </summary>
		private ChoiceMatcher ActionPropMatcher;

		public PgConflictActionMatcher(
		ChoiceMatcher ActionPropMatcher) 
		{
			this.ActionPropMatcher = ActionPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PgConflictAction)
			{
				var _exp = (PgConflictAction)compound;

				var _bs = new MatchResult(true);

				IMatchResult _prop;
				// The node's Kind must equal the matcher's Kind before any sub-match runs. For
				// example, a node of Kind 2 against a matcher of Kind 1 fails without looking at
				// either value.
				if (_exp.Action.Kind == ActionPropMatcher.Kind)
				{
					// Kind 1 carries an atom in Value1 and Kind 2 a compound in Value2. Any other
					// Kind fails even when both sides agree on it.
					if (_exp.Action.Kind == 1) _prop = ActionPropMatcher.Matcher.MatchAtom(_exp.Action.Value1);
					else if (_exp.Action.Kind == 2) _prop = ActionPropMatcher.Matcher.MatchCompound(_exp.Action.Value2);
					else _prop = MatchResult.Fail;
				}
				else _prop = MatchResult.Fail;
				if (!_prop.Success) return _prop;
				_bs = _bs.Combine(_prop);

				return _bs;
			}
			return MatchResult.Fail;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var _bs = currBs;
			if (compound is PgConflictAction)
			{
				var _exp = (PgConflictAction)compound;

				// With differing Kinds, or a Kind other than 1 or 2, no result is yielded.
				// Otherwise every result of the chosen branch is passed on as it comes.
				if (_exp.Action.Kind == ActionPropMatcher.Kind)
				{
					IEnumerable<IMatchResult> _bss;
					if (_exp.Action.Kind == 1) _bss = ActionPropMatcher.Matcher.MultiMatchAtom(_exp.Action.Value1, _bs, ctxt);
					else if (_exp.Action.Kind == 2) _bss = ActionPropMatcher.Matcher.MultiMatchCompound(_exp.Action.Value2, _bs, ctxt);
					else yield break;
					foreach (var _prop in _bss)
					{
						_bs = _prop;
						yield return _bs;
					}
				}
				yield break;
			}
			yield break;
		}

		/// <summary>
		/// Produces "(PgConflictAction _: ((@`_.Action` :…)))", with the choice matcher writing the
		/// Action part.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("PgConflictAction _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Action` :");
			ActionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matches a PgConflictTarget whose three properties are all optional, each held in an
	/// OptionMatcher and checked by the present/specified rule.
	/// </summary>
	public class PgConflictTargetMatcher : BaseTypeMatcher
	{
		private OptionMatcher IndexExprPropMatcher;
		private OptionMatcher WherePropMatcher;
		private OptionMatcher OnConstraintClausePropMatcher;

		public PgConflictTargetMatcher(
		OptionMatcher IndexExprPropMatcher, 
		OptionMatcher WherePropMatcher, 
		OptionMatcher OnConstraintClausePropMatcher) 
		{
			this.IndexExprPropMatcher = IndexExprPropMatcher;
			this.WherePropMatcher = WherePropMatcher;
			this.OnConstraintClausePropMatcher = OnConstraintClausePropMatcher;
		}

		/// <summary>
		/// Checks IndexExpr, then Where, then OnConstraintClause, and stops at the first that
		/// fails. A node with all three absent matches a matcher with none specified and yields a
		/// plain successful result.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PgConflictTarget)
			{
				var _exp = (PgConflictTarget)compound;

				var _bs = new MatchResult(true);

				IMatchResult _prop;
				if (_exp.IndexExpr.HasValue && IndexExprPropMatcher.Specified) _prop = IndexExprPropMatcher.Matcher.MatchCompound(_exp.IndexExpr.Value);
				else if (!_exp.IndexExpr.HasValue && !IndexExprPropMatcher.Specified) _prop = new MatchResult(true);
				else _prop = MatchResult.Fail;
				if (!_prop.Success) return _prop;
				_bs = _bs.Combine(_prop);

				if (_exp.Where.HasValue && WherePropMatcher.Specified) _prop = WherePropMatcher.Matcher.MatchCompound(_exp.Where.Value);
				else if (!_exp.Where.HasValue && !WherePropMatcher.Specified) _prop = new MatchResult(true);
				else _prop = MatchResult.Fail;
				if (!_prop.Success) return _prop;
				_bs = _bs.Combine(_prop);

				if (_exp.OnConstraintClause.HasValue && OnConstraintClausePropMatcher.Specified) _prop = OnConstraintClausePropMatcher.Matcher.MatchCompound(_exp.OnConstraintClause.Value);
				else if (!_exp.OnConstraintClause.HasValue && !OnConstraintClausePropMatcher.Specified) _prop = new MatchResult(true);
				else _prop = MatchResult.Fail;
				if (!_prop.Success) return _prop;
				_bs = _bs.Combine(_prop);

				return _bs;
			}
			return MatchResult.Fail;
		}

		/// <summary>
		/// Three nested loops, one per optional property. The total number of results is the
		/// product of the alternatives each level yields for the result passed into it.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var _bs = currBs;
			if (compound is PgConflictTarget)
			{
				var _exp = (PgConflictTarget)compound;

				IEnumerable<IMatchResult> _bss;
				if (_exp.IndexExpr.HasValue && IndexExprPropMatcher.Specified) _bss = IndexExprPropMatcher.Matcher.MultiMatchCompound(_exp.IndexExpr.Value, _bs, ctxt);
				else if (!_exp.IndexExpr.HasValue && !IndexExprPropMatcher.Specified) _bss = MatchResult.SingleElementSequence(_bs);
				else yield break;
				foreach (var _prop in _bss)
				{
					_bs = _prop;
					IEnumerable<IMatchResult> _bss1;
					if (_exp.Where.HasValue && WherePropMatcher.Specified) _bss1 = WherePropMatcher.Matcher.MultiMatchCompound(_exp.Where.Value, _bs, ctxt);
					else if (!_exp.Where.HasValue && !WherePropMatcher.Specified) _bss1 = MatchResult.SingleElementSequence(_bs);
					else yield break;
					foreach (var _prop1 in _bss1)
					{
						_bs = _prop1;
						IEnumerable<IMatchResult> _bss2;
						if (_exp.OnConstraintClause.HasValue && OnConstraintClausePropMatcher.Specified) _bss2 = OnConstraintClausePropMatcher.Matcher.MultiMatchCompound(_exp.OnConstraintClause.Value, _bs, ctxt);
						else if (!_exp.OnConstraintClause.HasValue && !OnConstraintClausePropMatcher.Specified) _bss2 = MatchResult.SingleElementSequence(_bs);
						else yield break;
						foreach (var _prop2 in _bss2)
						{
							_bs = _prop2;
							yield return _bs;
						}
					}
				}
				yield break;
			}
			yield break;
		}

		/// <summary>
		/// Joins the three property patterns with "&amp;" in the same order that Match checks them.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("PgConflictTarget _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.IndexExpr` :");
			IndexExprPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Where` :");
			WherePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.OnConstraintClause` :");
			OnConstraintClausePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matches a PgCreateDatabase on IfNotExists, Name, With and the Options sequence.
	/// </summary>
	public class PgCreateDatabaseMatcher : BaseTypeMatcher
	{
		private OptionMatcher IfNotExistsPropMatcher;
		private IMatcher NamePropMatcher;
		private OptionMatcher WithPropMatcher;
		/// <summary>
		/// The Options list is matched by a sequence matcher, not one element at a time.
		/// </summary>
		private ISeqMatcher<ISqlDdlOption> OptionsPropMatcher;

		public PgCreateDatabaseMatcher(
		OptionMatcher IfNotExistsPropMatcher, 
		IMatcher NamePropMatcher, 
		OptionMatcher WithPropMatcher, 
		ISeqMatcher<ISqlDdlOption> OptionsPropMatcher) 
		{
			this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
			this.NamePropMatcher = NamePropMatcher;
			this.WithPropMatcher = WithPropMatcher;
			this.OptionsPropMatcher = OptionsPropMatcher;
		}

		/// <summary>
		/// IfNotExists is optional, Name is required, With is an optional atom, and Options is a
		/// sequence matched from its start.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PgCreateDatabase)
			{
				var _exp = (PgCreateDatabase)compound;

				var _bs = new MatchResult(true);

				IMatchResult _prop;
				if (_exp.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified) _prop = IfNotExistsPropMatcher.Matcher.MatchCompound(_exp.IfNotExists.Value);
				else if (!_exp.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified) _prop = new MatchResult(true);
				else _prop = MatchResult.Fail;
				if (!_prop.Success) return _prop;
				_bs = _bs.Combine(_prop);

				_prop = NamePropMatcher.MatchCompound(_exp.Name);
				if (!_prop.Success) return _prop;
				_bs = _bs.Combine(_prop);

				// With is matched with MatchAtom and MultiMatchAtom, unlike the compound
				// properties around it.
				if (_exp.With.HasValue && WithPropMatcher.Specified) _prop = WithPropMatcher.Matcher.MatchAtom(_exp.With.Value);
				else if (!_exp.With.HasValue && !WithPropMatcher.Specified) _prop = new MatchResult(true);
				else _prop = MatchResult.Fail;
				if (!_prop.Success) return _prop;
				_bs = _bs.Combine(_prop);

				// The 0 is the position in Options where the sequence matcher begins.
				_prop = OptionsPropMatcher.Match(0, _exp.Options);
				if (!_prop.Success) return _prop;
				_bs = _bs.Combine(_prop);

				return _bs;
			}
			return MatchResult.Fail;
		}

		/// <summary>
		/// Nests four levels in property order. The Options level comes last, so each accepted way
		/// of matching the sequence gives one yielded result.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var _bs = currBs;
			if (compound is PgCreateDatabase)
			{
				var _exp = (PgCreateDatabase)compound;

				IEnumerable<IMatchResult> _bss;
				if (_exp.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified) _bss = IfNotExistsPropMatcher.Matcher.MultiMatchCompound(_exp.IfNotExists.Value, _bs, ctxt);
				else if (!_exp.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified) _bss = MatchResult.SingleElementSequence(_bs);
				else yield break;
				foreach (var _prop in _bss)
				{
					_bs = _prop;
					foreach (var _prop1 in NamePropMatcher.MultiMatchCompound(_exp.Name, _bs, ctxt))
					{
						_bs = _prop1;
						IEnumerable<IMatchResult> _bss1;
						if (_exp.With.HasValue && WithPropMatcher.Specified) _bss1 = WithPropMatcher.Matcher.MultiMatchAtom(_exp.With.Value, _bs, ctxt);
						else if (!_exp.With.HasValue && !WithPropMatcher.Specified) _bss1 = MatchResult.SingleElementSequence(_bs);
						else yield break;
						foreach (var _prop2 in _bss1)
						{
							_bs = _prop2;
							// The sequence matcher receives the bindings built up so far from
							// IfNotExists, Name and With.
							foreach (var _prop3 in OptionsPropMatcher.MultiMatch(0, _exp.Options, _bs, ctxt))
							{
								_bs = _prop3;
								yield return _bs;
							}
						}
					}
				}
				yield break;
			}
			yield break;
		}

		/// <summary>
		/// Writes the four property patterns joined by "&amp;", with the sequence matcher filling
		/// in the Options part.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("PgCreateDatabase _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.IfNotExists` :");
			IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Name` :");
			NamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.With` :");
			WithPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Options` :");
			OptionsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	public partial class PgDeleteMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Matched against the DELETE node's own members. WherePropMatcher and UsingPropMatcher are
		/// kept apart from these because they are applied to the node viewed as SqlDelete.
		/// </summary>
		private OptionMatcher FromClausePropMatcher;
		private OptionMatcher UsingClausePropMatcher;
		private OptionMatcher WhereClausePropMatcher;
		private OptionMatcher ReturningPropMatcher;
		private OptionMatcher WherePropMatcher;
		private OptionMatcher UsingPropMatcher;

		public PgDeleteMatcher(
		OptionMatcher FromClausePropMatcher, 
		OptionMatcher UsingClausePropMatcher, 
		OptionMatcher WhereClausePropMatcher, 
		OptionMatcher ReturningPropMatcher, 
		OptionMatcher WherePropMatcher, 
		OptionMatcher UsingPropMatcher) 
		{
			this.FromClausePropMatcher = FromClausePropMatcher;
			this.UsingClausePropMatcher = UsingClausePropMatcher;
			this.WhereClausePropMatcher = WhereClausePropMatcher;
			this.ReturningPropMatcher = ReturningPropMatcher;
			this.WherePropMatcher = WherePropMatcher;
			this.UsingPropMatcher = UsingPropMatcher;
		}

		/// <summary>
		/// Checks the four optional members of PgDelete first, then the two of its SqlDelete base,
		/// and stops at the first failure.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PgDelete)
			{
				var _exp = (PgDelete)compound;

				var _bs = new MatchResult(true);

				IMatchResult _prop;
				if (_exp.FromClause.HasValue && FromClausePropMatcher.Specified) _prop = FromClausePropMatcher.Matcher.MatchCompound(_exp.FromClause.Value);
				else if (!_exp.FromClause.HasValue && !FromClausePropMatcher.Specified) _prop = new MatchResult(true);
				else _prop = MatchResult.Fail;
				if (!_prop.Success) return _prop;
				_bs = _bs.Combine(_prop);

				if (_exp.UsingClause.HasValue && UsingClausePropMatcher.Specified) _prop = UsingClausePropMatcher.Matcher.MatchCompound(_exp.UsingClause.Value);
				else if (!_exp.UsingClause.HasValue && !UsingClausePropMatcher.Specified) _prop = new MatchResult(true);
				else _prop = MatchResult.Fail;
				if (!_prop.Success) return _prop;
				_bs = _bs.Combine(_prop);

				if (_exp.WhereClause.HasValue && WhereClausePropMatcher.Specified) _prop = WhereClausePropMatcher.Matcher.MatchCompound(_exp.WhereClause.Value);
				else if (!_exp.WhereClause.HasValue && !WhereClausePropMatcher.Specified) _prop = new MatchResult(true);
				else _prop = MatchResult.Fail;
				if (!_prop.Success) return _prop;
				_bs = _bs.Combine(_prop);

				if (_exp.Returning.HasValue && ReturningPropMatcher.Specified) _prop = ReturningPropMatcher.Matcher.MatchCompound(_exp.Returning.Value);
				else if (!_exp.Returning.HasValue && !ReturningPropMatcher.Specified) _prop = new MatchResult(true);
				else _prop = MatchResult.Fail;
				if (!_prop.Success) return _prop;
				_bs = _bs.Combine(_prop);

				// The same node is viewed through its SqlDelete type so that the base type's Where
				// and Using members are the ones read.
				var _baseExp = (SqlDelete)_exp;

				if (_baseExp.Where.HasValue && WherePropMatcher.Specified) _prop = WherePropMatcher.Matcher.MatchCompound(_baseExp.Where.Value);
				else if (!_baseExp.Where.HasValue && !WherePropMatcher.Specified) _prop = new MatchResult(true);
				else _prop = MatchResult.Fail;
				if (!_prop.Success) return _prop;
				_bs = _bs.Combine(_prop);

				if (_baseExp.Using.HasValue && UsingPropMatcher.Specified) _prop = UsingPropMatcher.Matcher.MatchCompound(_baseExp.Using.Value);
				else if (!_baseExp.Using.HasValue && !UsingPropMatcher.Specified) _prop = new MatchResult(true);
				else _prop = MatchResult.Fail;
				if (!_prop.Success) return _prop;
				_bs = _bs.Combine(_prop);

				// This is reached only when all six optional properties passed, so the result
				// holds every one of them combined in order.
				return _bs;
			}
			return MatchResult.Fail;
		}
	}
}
