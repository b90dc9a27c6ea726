/*
 * Matchers for several T-SQL table-alteration AST node types check that a compound is of one node
 * type and then test its properties in a fixed order, each against its own matcher. Match returns
 * one combined result and stops at the first property that fails. MultiMatchCompound lazily lists
 * every combination of alternative results, passing the result of each property into the matcher
 * of the next. GenerateMatchinePattern writes the same property structure as pattern text. An
 * optional property matches only when its presence on the node agrees with Specified on its
 * OptionMatcher.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;

namespace Miberia.Transact.Sql.Ast.AMG
{

	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class TSqlAddTableElementMatcher : BaseTypeMatcher
		{
		  /// <summary>
		  /// Stores one matcher per node property; Elements takes a sequence matcher and the other
		  /// four take OptionMatchers, which carry both a Specified flag and the matcher to use
		  /// when a value is present.
		  /// </summary>
		  public TSqlAddTableElementMatcher(OptionMatcher WithCheckNoCheckPropMatcher, OptionMatcher ColumnPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlAddColumnElement> ElementsPropMatcher, OptionMatcher RparPropMatcher) {
			this.WithCheckNoCheckPropMatcher = WithCheckNoCheckPropMatcher;
			this.ColumnPropMatcher = ColumnPropMatcher;
			this.LparPropMatcher = LparPropMatcher;
			this.ElementsPropMatcher = ElementsPropMatcher;
			this.RparPropMatcher = RparPropMatcher;
		  }
		  /// <summary>
		  /// Seeds the result with a success and combines each property's result into it, in the
		  /// order WithCheckNoCheck, Column, Lpar, Elements, Rpar; a compound that is not a
		  /// TSqlAddTableElement gives MatchResult.Fail.
		  /// </summary>
		  public override IMatchResult Match(ICompound compound) {
			IMatchResult result;
			if (compound is TSqlAddTableElement t) {
			  IMatchResult m;
			  result = new MatchResult(true);
			  // Presence must agree on both sides: a value with a Specified matcher is matched, no
			  // value with no Specified matcher passes, and either mixed case fails, e.g. a node
			  // with WITH CHECK against an unspecified matcher fails.
			  if (t.WithCheckNoCheck.HasValue && WithCheckNoCheckPropMatcher.Specified)
				m = WithCheckNoCheckPropMatcher.Matcher.MatchCompound(t.WithCheckNoCheck.Value);
			  else if (!t.WithCheckNoCheck.HasValue && !WithCheckNoCheckPropMatcher.Specified)
				m = new MatchResult(true);
			  else
				m = MatchResult.Fail;
			  // Returns the failing property's own result rather than the partly combined one, so
			  // later properties are never examined.
			  if (!m.Success)
				return m;
			  result = result.Combine(m);
			  {
				// The nested blocks only scope the option locals; Column, Lpar and Rpar hold
				// keyword or punctuator tokens, so they are matched with MatchAtom rather than
				// MatchCompound.
				Option<Miberia.AnsiSql.AST.SqlKeyword> option = t.Column;
				if (option.HasValue && ColumnPropMatcher.Specified)
{
				  IMatcher i = ColumnPropMatcher.Matcher;
				  option = t.Column;
				  m = i.MatchAtom(option.Value);
				}
				else
				{
				  option = t.Column;
				  if (!option.HasValue && !ColumnPropMatcher.Specified)
					m = new MatchResult(true);
				  else
					m = MatchResult.Fail;
				}
				if (!m.Success)
				  return m;
				result = result.Combine(m);
				{
				  Option<Miberia.AnsiSql.AST.SqlPunctuator> option0 = t.Lpar;
				  if (option0.HasValue && LparPropMatcher.Specified)
{
					IMatcher i0 = LparPropMatcher.Matcher;
					option0 = t.Lpar;
					m = i0.MatchAtom(option0.Value);
				  }
				  else
				  {
					option0 = t.Lpar;
					if (!option0.HasValue && !LparPropMatcher.Specified)
					  m = new MatchResult(true);
					else
					  m = MatchResult.Fail;
				  }
				  if (!m.Success)
					return m;
				  result = result.Combine(m);
				  // Elements has no presence check; the sequence matcher starts at index 0 and
				  // decides itself how an empty list is treated.
				  m = ElementsPropMatcher.Match(0, t.Elements);
				  if (!m.Success)
					return m;
				  result = result.Combine(m);
				  {
					Option<Miberia.AnsiSql.AST.SqlPunctuator> option1 = t.Rpar;
					if (option1.HasValue && RparPropMatcher.Specified)
{
					  IMatcher i1 = RparPropMatcher.Matcher;
					  option1 = t.Rpar;
					  m = i1.MatchAtom(option1.Value);
					}
					else
					{
					  option1 = t.Rpar;
					  if (!option1.HasValue && !RparPropMatcher.Specified)
						m = new MatchResult(true);
					  else
						m = MatchResult.Fail;
					}
					if (!m.Success)
					  return m;
					result = result.Combine(m);
				  }
				}
			  }
			}
			else
			  result = MatchResult.Fail;
			return result;
		  }
		  /// <summary>
		  /// Each nesting level feeds its current result into the next property as currBs2, so
		  /// every yielded result carries the bindings of all five properties. The count is the
		  /// product of alternatives along each path, e.g. two WithCheckNoCheck results and one
		  /// result at each later level yield two results. A compound of another type yields
		  /// nothing.
		  /// </summary>
		  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult currBs2 = currBs;
			if (compound is TSqlAddTableElement c) {
			  IEnumerable<IMatchResult> ms0;
			  if (c.WithCheckNoCheck.HasValue && WithCheckNoCheckPropMatcher.Specified)
				ms0 = WithCheckNoCheckPropMatcher.Matcher.MultiMatchCompound(c.WithCheckNoCheck.Value, currBs2, ctxt);
			  else if (!c.WithCheckNoCheck.HasValue && !WithCheckNoCheckPropMatcher.Specified) ms0 = MatchResult.SingleElementSequence(currBs2);
			  else yield break;
			  foreach (IMatchResult m0 in ms0) {
				IEnumerable<IMatchResult> ms1;
				currBs2 = m0;
				Option<Miberia.AnsiSql.AST.SqlKeyword> option2 = c.Column;
				if (option2.HasValue && ColumnPropMatcher.Specified)
{
				  var i2 = ColumnPropMatcher.Matcher;
				  option2 = c.Column;
				  ms1 = i2.MultiMatchAtom(option2.Value, currBs2, ctxt);
				}
				else
				{
				  option2 = c.Column;
				  // The break leaves the ms0 loop; because the presence test does not depend on
				  // m0, no later iteration could pass either, so this ends the enumeration just as
				  // yield break does at the other levels.
				  if (!option2.HasValue && !ColumnPropMatcher.Specified) ms1 = MatchResult.SingleElementSequence(currBs2);
				  else break;
				}
				foreach (IMatchResult m1 in ms1) {
				  IEnumerable<IMatchResult> ms2;
				  currBs2 = m1;
				  Option<Miberia.AnsiSql.AST.SqlPunctuator> option3 = c.Lpar;
				  if (option3.HasValue && LparPropMatcher.Specified)
{
					var i3 = LparPropMatcher.Matcher;
					option3 = c.Lpar;
					ms2 = i3.MultiMatchAtom(option3.Value, currBs2, ctxt);
				  }
				  else
				  {
					option3 = c.Lpar;
					if (!option3.HasValue && !LparPropMatcher.Specified) ms2 = MatchResult.SingleElementSequence(currBs2);
					else yield break;
				  }
				  foreach (IMatchResult m2 in ms2) {
					IEnumerable<IMatchResult> ms3;
					currBs2 = m2;
					// Each alternative of the Elements sequence match becomes the input to the
					// Rpar level; if the sequence matcher yields none, nothing is yielded.
					foreach (IMatchResult m3 in ElementsPropMatcher.MultiMatch(0, c.Elements, currBs2, ctxt)) {
					  currBs2 = m3;
					  Option<Miberia.AnsiSql.AST.SqlPunctuator> option4 = c.Rpar;
					  if (option4.HasValue && RparPropMatcher.Specified)
{
						var i4 = RparPropMatcher.Matcher;
						option4 = c.Rpar;
						ms3 = i4.MultiMatchAtom(option4.Value, currBs2, ctxt);
					  }
					  else
					  {
						option4 = c.Rpar;
						if (!option4.HasValue && !RparPropMatcher.Specified) ms3 = MatchResult.SingleElementSequence(currBs2);
						else yield break;
					  }
					  foreach (IMatchResult m4 in ms3) {
						currBs2 = m4;
						// Reached only after all five properties have matched along this path.
						yield return currBs2;
					  }
					}
				  }
				}
			  }
			}
		  }
		  /// <summary>
		  /// Appends text of the form (TSqlAddTableElement _: ((@`_.WithCheckNoCheck`
		  /// :P1)&amp;(@`_.Column` :P2)&amp;(@`_.Lpar` :P3)&amp;(@`_.Elements` :P4)&amp;(@`_.Rpar`
		  /// :P5))), where each P is whatever that property's matcher appends. The two final
		  /// parentheses close ": (" and the leading "(".
		  /// </summary>
		  public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
			builder.Append("(");
			builder.Append("TSqlAddTableElement _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.WithCheckNoCheck` :");
			WithCheckNoCheckPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Column` :");
			ColumnPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Lpar` :");
			LparPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Elements` :");
			ElementsPropMatcher.GenerateMatchinePattern(builder);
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
		/// <summary>
		/// Matches TSqlAlterTableEnableDisableTracking nodes: EnableDisable is a required token,
		/// and TrackColumnsClause is an optional compound.
		/// </summary>
		public class TSqlAlterTableEnableDisableTrackingMatcher : BaseTypeMatcher
		{
		  /// <summary>
		  /// Has no presence check, because EnableDisable is always present on the node.
		  /// </summary>
		  private IMatcher EnableDisablePropMatcher;
		  /// <summary>
		  /// Its Specified flag must agree with whether the node has a TrackColumnsClause.
		  /// </summary>
		  private OptionMatcher TrackColumnsClausePropMatcher;
		  public TSqlAlterTableEnableDisableTrackingMatcher(IMatcher EnableDisablePropMatcher, OptionMatcher TrackColumnsClausePropMatcher) {
			this.EnableDisablePropMatcher = EnableDisablePropMatcher;
			this.TrackColumnsClausePropMatcher = TrackColumnsClausePropMatcher;
		  }
		  public override IMatchResult Match(ICompound compound) {
			IMatchResult result;
			if (compound is TSqlAlterTableEnableDisableTracking t) {
			  IMatchResult m;
			  result = new MatchResult(true);
			  // The required token is matched first, and a failure here returns before the
			  // optional clause is examined.
			  m = EnableDisablePropMatcher.MatchAtom(t.EnableDisable);
			  if (!m.Success)
				return m;
			  result = result.Combine(m);
			  if (t.TrackColumnsClause.HasValue && TrackColumnsClausePropMatcher.Specified)
				m = TrackColumnsClausePropMatcher.Matcher.MatchCompound(t.TrackColumnsClause.Value);
			  else if (!t.TrackColumnsClause.HasValue && !TrackColumnsClausePropMatcher.Specified)
				m = new MatchResult(true);
			  else
				m = MatchResult.Fail;
			  if (!m.Success)
				return m;
			  result = result.Combine(m);
			}
			else
			  result = MatchResult.Fail;
			return result;
		  }
		  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult currBs2 = currBs;
			if (compound is TSqlAlterTableEnableDisableTracking c) {
			  // Each alternative for EnableDisable becomes the starting result for the
			  // TrackColumnsClause level.
			  foreach (IMatchResult m0 in EnableDisablePropMatcher.MultiMatchAtom(c.EnableDisable, currBs2, ctxt)) {
				IEnumerable<IMatchResult> ms1;
				currBs2 = m0;
				if (c.TrackColumnsClause.HasValue && TrackColumnsClausePropMatcher.Specified)
				  ms1 = TrackColumnsClausePropMatcher.Matcher.MultiMatchCompound(c.TrackColumnsClause.Value, currBs2, ctxt);
				else if (!c.TrackColumnsClause.HasValue && !TrackColumnsClausePropMatcher.Specified) ms1 = MatchResult.SingleElementSequence(currBs2);
				else break;
				foreach (IMatchResult m1 in ms1) {
				  currBs2 = m1;
				  yield return currBs2;
				}
			  }
			}
		  }
		  /// <summary>
		  /// Writes (TSqlAlterTableEnableDisableTracking _: ((@`_.EnableDisable`
		  /// :P1)&amp;(@`_.TrackColumnsClause` :P2))), with each P supplied by the property's
		  /// matcher.
		  /// </summary>
		  public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
			builder.Append("(");
			builder.Append("TSqlAlterTableEnableDisableTracking _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.EnableDisable` :");
			EnableDisablePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.TrackColumnsClause` :");
			TrackColumnsClausePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		  }
		}
		/// <summary>
		/// Matches TSqlCheckConstraintAction nodes through three properties: an optional compound,
		/// a required token, and a two-way choice between a token and a compound.
		/// </summary>
		public class TSqlCheckConstraintActionMatcher : BaseTypeMatcher
		{
		  private OptionMatcher WithCheckNoCheckPropMatcher;
		  private IMatcher CheckNoCheckPropMatcher;
		  /// <summary>
		  /// The choice matcher's Kind must equal the node's AllOrNames.Kind; Kind 1 carries a
		  /// token in Value1 and Kind 2 carries a compound in Value2.
		  /// </summary>
		  private ChoiceMatcher AllOrNamesPropMatcher;
		  public TSqlCheckConstraintActionMatcher(OptionMatcher WithCheckNoCheckPropMatcher, IMatcher CheckNoCheckPropMatcher, ChoiceMatcher AllOrNamesPropMatcher) {
			this.WithCheckNoCheckPropMatcher = WithCheckNoCheckPropMatcher;
			this.CheckNoCheckPropMatcher = CheckNoCheckPropMatcher;
			this.AllOrNamesPropMatcher = AllOrNamesPropMatcher;
		  }
		  public override IMatchResult Match(ICompound compound) {
			IMatchResult result;
			if (compound is TSqlCheckConstraintAction t) {
			  IMatchResult m;
			  result = new MatchResult(true);
			  if (t.WithCheckNoCheck.HasValue && WithCheckNoCheckPropMatcher.Specified)
				m = WithCheckNoCheckPropMatcher.Matcher.MatchCompound(t.WithCheckNoCheck.Value);
			  else if (!t.WithCheckNoCheck.HasValue && !WithCheckNoCheckPropMatcher.Specified)
				m = new MatchResult(true);
			  else
				m = MatchResult.Fail;
			  if (!m.Success)
				return m;
			  result = result.Combine(m);
			  m = CheckNoCheckPropMatcher.MatchAtom(t.CheckNoCheck);
			  if (!m.Success)
				return m;
			  result = result.Combine(m);
			  // Both sides must have the same kind, e.g. Kind 2 on both runs MatchCompound on
			  // Value2 and Kind 1 against Kind 2 fails. A kind other than 1 or 2 fails even when
			  // both sides agree.
			  if (t.AllOrNames.Kind == AllOrNamesPropMatcher.Kind)
{
				if (t.AllOrNames.Kind == 1)
				  m = AllOrNamesPropMatcher.Matcher.MatchAtom(t.AllOrNames.Value1);
				else if (t.AllOrNames.Kind == 2)
				  m = AllOrNamesPropMatcher.Matcher.MatchCompound(t.AllOrNames.Value2);
				else
				  m = MatchResult.Fail;
			  }
			  else
				m = MatchResult.Fail;
			  if (!m.Success)
				return m;
			  result = result.Combine(m);
			}
			else
			  result = MatchResult.Fail;
			return result;
		  }
		  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult currBs2 = currBs;
			if (compound is TSqlCheckConstraintAction c) {
			  IEnumerable<IMatchResult> ms0;
			  if (c.WithCheckNoCheck.HasValue && WithCheckNoCheckPropMatcher.Specified)
				ms0 = WithCheckNoCheckPropMatcher.Matcher.MultiMatchCompound(c.WithCheckNoCheck.Value, currBs2, ctxt);
			  else if (!c.WithCheckNoCheck.HasValue && !WithCheckNoCheckPropMatcher.Specified) ms0 = MatchResult.SingleElementSequence(currBs2);
			  else yield break;
			  foreach (IMatchResult m0 in ms0) {
				IEnumerable<IMatchResult> ms1;
				currBs2 = m0;
				// The required CheckNoCheck token sits between the optional prefix and the choice,
				// so each of its alternatives starts a separate AllOrNames match.
				foreach (IMatchResult m1 in CheckNoCheckPropMatcher.MultiMatchAtom(c.CheckNoCheck, currBs2, ctxt)) {
				  currBs2 = m1;
				  // A kind mismatch or an unknown kind stops the whole enumeration, not just this
				  // branch.
				  if (c.AllOrNames.Kind == AllOrNamesPropMatcher.Kind)
{
					if (c.AllOrNames.Kind == 1)
					  ms1 = AllOrNamesPropMatcher.Matcher.MultiMatchAtom(c.AllOrNames.Value1, currBs2, ctxt);
					else if (c.AllOrNames.Kind == 2)
					  ms1 = AllOrNamesPropMatcher.Matcher.MultiMatchCompound(c.AllOrNames.Value2, currBs2, ctxt);
					else
					  yield break;
				  }
				  else
					yield break;
				  foreach (IMatchResult m2 in ms1) {
					currBs2 = m2;
					yield return currBs2;
				  }
				}
			  }
			}
		  }
		  /// <summary>
		  /// Writes (TSqlCheckConstraintAction _: ((@`_.WithCheckNoCheck`
		  /// :P1)&amp;(@`_.CheckNoCheck` :P2)&amp;(@`_.AllOrNames` :P3))), in the same property
		  /// order that matching uses.
		  /// </summary>
		  public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
			builder.Append("(");
			builder.Append("TSqlCheckConstraintAction _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.WithCheckNoCheck` :");
			WithCheckNoCheckPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.CheckNoCheck` :");
			CheckNoCheckPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.AllOrNames` :");
			AllOrNamesPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		  }
		}
		/// <summary>
		/// Matches TSqlDefaultColumnConstraint nodes: an optional constraint name, a required
		/// default clause, and an optional WithValues compound.
		/// </summary>
		public class TSqlDefaultColumnConstraintMatcher : BaseTypeMatcher
		{
		  private OptionMatcher NameDefinitionPropMatcher;
		  private IMatcher DefaultClausePropMatcher;
		  private OptionMatcher WithValuesPropMatcher;
		  public TSqlDefaultColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, IMatcher DefaultClausePropMatcher, OptionMatcher WithValuesPropMatcher) {
			this.NameDefinitionPropMatcher = NameDefinitionPropMatcher;
			this.DefaultClausePropMatcher = DefaultClausePropMatcher;
			this.WithValuesPropMatcher = WithValuesPropMatcher;
		  }
		  public override IMatchResult Match(ICompound compound) {
			IMatchResult result;
			if (compound is TSqlDefaultColumnConstraint t) {
			  IMatchResult m;
			  result = new MatchResult(true);
			  // The presence rule is the same as for the other optional properties: a name on the
			  // node needs a Specified matcher, and a missing name needs an unspecified one.
			  Option<Miberia.AnsiSql.AST.SqlConstraintNameDefinition> option = t.NameDefinition;
			  if (option.HasValue && NameDefinitionPropMatcher.Specified)
{
				IMatcher i = NameDefinitionPropMatcher.Matcher;
				option = t.NameDefinition;
				m = i.MatchCompound(option.Value);
			  }
			  else
			  {
				option = t.NameDefinition;
				if (!option.HasValue && !NameDefinitionPropMatcher.Specified)
				  m = new MatchResult(true);
				else
				  m = MatchResult.Fail;
			  }
			  if (!m.Success)
				return m;
			  result = result.Combine(m);
			  // DefaultClause is always present, so it is matched directly with no presence check.
			  m = DefaultClausePropMatcher.MatchCompound(t.DefaultClause);
			  if (!m.Success)
				return m;
			  result = result.Combine(m);
			  if (t.WithValues.HasValue && WithValuesPropMatcher.Specified)
				m = WithValuesPropMatcher.Matcher.MatchCompound(t.WithValues.Value);
			  else if (!t.WithValues.HasValue && !WithValuesPropMatcher.Specified)
				m = new MatchResult(true);
			  else
				m = MatchResult.Fail;
			  if (!m.Success)
				return m;
			  result = result.Combine(m);
			}
			else
			  result = MatchResult.Fail;
			return result;
		  }
		  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			IMatchResult currBs2 = currBs;
			if (compound is TSqlDefaultColumnConstraint c) {
			  IEnumerable<IMatchResult> ms0;
			  Option<Miberia.AnsiSql.AST.SqlConstraintNameDefinition> option = c.NameDefinition;
			  if (option.HasValue && NameDefinitionPropMatcher.Specified)
{
				var i0 = NameDefinitionPropMatcher.Matcher;
				option = c.NameDefinition;
				ms0 = i0.MultiMatchCompound(option.Value, currBs2, ctxt);
			  }
			  else
			  {
				option = c.NameDefinition;
				if (!option.HasValue && !NameDefinitionPropMatcher.Specified) ms0 = MatchResult.SingleElementSequence(currBs2);
				else yield break;
			  }
			  // Each name alternative is passed to the DefaultClause matcher, and each of its
			  // results is passed to the WithValues level.
			  foreach (IMatchResult m0 in ms0) {
				IEnumerable<IMatchResult> ms1;
				currBs2 = m0;
				foreach (IMatchResult m1 in DefaultClausePropMatcher.MultiMatchCompound(c.DefaultClause, currBs2, ctxt)) {
				  currBs2 = m1;
				  if (c.WithValues.HasValue && WithValuesPropMatcher.Specified)
					ms1 = WithValuesPropMatcher.Matcher.MultiMatchCompound(c.WithValues.Value, currBs2, ctxt);
				  else if (!c.WithValues.HasValue && !WithValuesPropMatcher.Specified) ms1 = MatchResult.SingleElementSequence(currBs2);
				  else yield break;
				  foreach (IMatchResult m2 in ms1) {
					currBs2 = m2;
					yield return currBs2;
				  }
				}
			  }
			}
		  }
		  /// <summary>
		  /// Writes (TSqlDefaultColumnConstraint _: ((@`_.NameDefinition`
		  /// :P1)&amp;(@`_.DefaultClause` :P2)&amp;(@`_.WithValues` :P3))).
		  /// </summary>
		  public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
			builder.Append("(");
			builder.Append("TSqlDefaultColumnConstraint _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.NameDefinition` :");
			NameDefinitionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.DefaultClause` :");
			DefaultClausePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.WithValues` :");
			WithValuesPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		  }
		}
		public partial class TSqlDropColumnDefinitionMatcher : BaseTypeMatcher
		{
		  /// <summary>
		  /// Optional COLUMN keyword; its Specified flag must agree with whether the node has the
		  /// keyword.
		  /// </summary>
		  private OptionMatcher ColumnPropMatcher;
		  /// <summary>
		  /// Optional existence-check clause, with the same presence rule.
		  /// </summary>
		  private OptionMatcher IfExistsPropMatcher;
		  /// <summary>
		  /// Sequence matcher over the column names, applied to the whole name list rather than to
		  /// an optional value.
		  /// </summary>
		  private ISeqMatcher<Miberia.AnsiSql.AST.SqlName> ColumnNamePropMatcher;
		  /// <summary>
		  /// Optional drop behavior, with the same presence rule.
		  /// </summary>
		  private OptionMatcher DropBehaviorPropMatcher;
		  /// <summary>
		  /// Stores the four property matchers that the rest of this partial class uses to match
		  /// TSqlDropColumnDefinition nodes.
		  /// </summary>
		  public TSqlDropColumnDefinitionMatcher(OptionMatcher ColumnPropMatcher, OptionMatcher IfExistsPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlName> ColumnNamePropMatcher, OptionMatcher DropBehaviorPropMatcher) {
			this.ColumnPropMatcher = ColumnPropMatcher;
			this.IfExistsPropMatcher = IfExistsPropMatcher;
			this.ColumnNamePropMatcher = ColumnNamePropMatcher;
			this.DropBehaviorPropMatcher = DropBehaviorPropMatcher;
		  }
		}
	}
}
