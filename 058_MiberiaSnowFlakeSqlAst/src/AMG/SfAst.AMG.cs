/*
 * Matchers for Snowflake SQL ALTER statement nodes. Each nested class checks that a compound node
 * has a given type, then matches that node's properties, in a fixed order, against sub-matchers
 * passed to its constructor. Match gives one result: it starts from success, merges each
 * property's result with Combine, and returns the first failing property's result at once.
 * MultiMatchCompound lists every way the properties can match together by nesting one loop per
 * property, passing each property's bindings into the next. GenerateMatchinePattern writes the
 * same structure as text: the type name bound to `_`, then one bracketed group per property,
 * joined with `&`.
 */
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.AMG;
using SnowFlake.Common.Script.Ast;
using System.Collections.Immutable;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.JavaScript.AST;

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		/// <summary>
		/// Matches an SfAlterColumn node through three properties. AlterModify goes through the
		/// atom entry points (MatchAtom, MultiMatchAtom), while ColumnName and AlterColumnOption go
		/// through the compound ones.
		/// </summary>
		public class SfAlterColumnMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Applied to AlterModify as an atom, so it must support the atom entry points as well
			/// as the compound ones.
			/// </summary>
			private IMatcher AlterModifyPropMatcher;
			private IMatcher ColumnNamePropMatcher;
			private IMatcher AlterColumnOptionPropMatcher;

			/// <summary>
			/// Stores the sub-matchers as given, with no null checks. A null here only surfaces as
			/// a NullReferenceException the first time Match or MultiMatchCompound reaches that
			/// property.
			/// </summary>
			public SfAlterColumnMatcher(IMatcher AlterModifyPropMatcher, IMatcher ColumnNamePropMatcher, IMatcher AlterColumnOptionPropMatcher)
			{
				this.AlterModifyPropMatcher = AlterModifyPropMatcher;
				this.ColumnNamePropMatcher = ColumnNamePropMatcher;
				this.AlterColumnOptionPropMatcher = AlterColumnOptionPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				// A node of any other type, or a null compound (the `is` test is false for null),
				// skips all property checks and yields MatchResult.Fail.
				if (compound is SfAlterColumn)
				{
					IMatchResult partialResult;
					var asTarget = (SfAlterColumn)compound;
					// Starts from a successful result with no bindings, so each Combine below adds
					// one property's bindings to it. With zero properties matched the result is
					// still success.
					result = new MatchResult(true);
					partialResult = AlterModifyPropMatcher.MatchAtom(asTarget.AlterModify);
					// A failing property returns its own partial result, not the combined one. The
					// bindings gathered from earlier properties are dropped, and later properties
					// are never evaluated.
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					partialResult = ColumnNamePropMatcher.MatchCompound(asTarget.ColumnName);
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					partialResult = AlterColumnOptionPropMatcher.MatchCompound(asTarget.AlterColumnOption);
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Backtracking search. Each state produced for AlterModify becomes the starting
			/// bindings for ColumnName, and each of those for AlterColumnOption. If they yield 2, 1
			/// and 3 states in turn, the caller sees 2×1×3 = 6 results. A node of the wrong type
			/// yields an empty sequence, not a Fail result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currBindings = currBs;
				if (compound is SfAlterColumn)
				{
					var asTarget = (SfAlterColumn)compound;
					foreach (var AlterModifyPropMatchState in AlterModifyPropMatcher.MultiMatchAtom(asTarget.AlterModify, currBindings, ctxt))
					{
						// Reassigning the shared variable is safe. Every outer iteration
						// overwrites it before the inner loops start, so each inner loop begins
						// from its enclosing property's current state, never from a sibling
						// branch's leftovers.
						currBindings = AlterModifyPropMatchState;
						foreach (var ColumnNamePropMatchState in ColumnNamePropMatcher.MultiMatchCompound(asTarget.ColumnName, currBindings, ctxt))
						{
							currBindings = ColumnNamePropMatchState;
							foreach (var AlterColumnOptionPropMatchState in AlterColumnOptionPropMatcher.MultiMatchCompound(asTarget.AlterColumnOption, currBindings, ctxt))
							{
								currBindings = AlterColumnOptionPropMatchState;
								// Each result is yielded lazily while the enumerators are still
								// open. Sub-matchers are advanced only as far as the caller
								// enumerates.
								yield return currBindings;
							}
						}
					}
				}
			}

			/// <summary>
			/// For sub-matcher texts X, Y and Z this writes "(SfAlterColumn _: ((@`_.AlterModify`
			/// :X)&amp;(@`_.ColumnName` :Y)&amp;(@`_.AlterColumnOption` :Z)))". The sub-matchers
			/// write straight into the same builder between the fixed pieces.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfAlterColumn _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.AlterModify` :");
				AlterModifyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ColumnName` :");
				ColumnNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.AlterColumnOption` :");
				AlterColumnOptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an SfAlterDatabase node. IfExists is optional, and Name and AlterAction are
		/// always matched as compounds.
		/// </summary>
		public class SfAlterDatabaseMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// OptionMatcher carries two things: Specified, which says whether the pattern expects
			/// an IfExists value, and Matcher, which is applied to that value when both sides have
			/// one.
			/// </summary>
			private OptionMatcher IfExistsPropMatcher;
			private IMatcher NamePropMatcher;
			private IMatcher AlterActionPropMatcher;

			public SfAlterDatabaseMatcher(OptionMatcher IfExistsPropMatcher, IMatcher NamePropMatcher, IMatcher AlterActionPropMatcher)
			{
				this.IfExistsPropMatcher = IfExistsPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.AlterActionPropMatcher = AlterActionPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is SfAlterDatabase)
				{
					IMatchResult partialResult;
					var asTarget = (SfAlterDatabase)compound;
					result = new MatchResult(true);
					// Optional-property rule with three cases. A value in the node plus Specified
					// runs the inner matcher. No value and not Specified succeeds with no new
					// bindings. Any mismatch fails: for example, a node without IfExists against a
					// Specified matcher gives Fail.
					if (asTarget.IfExists.HasValue && IfExistsPropMatcher.Specified)
					{
						partialResult = IfExistsPropMatcher.Matcher.MatchCompound(asTarget.IfExists.Value);
					}
					else if (!asTarget.IfExists.HasValue && !IfExistsPropMatcher.Specified)
					{
						// Absence on both sides counts as agreement and contributes nothing to the
						// bindings.
						partialResult = new MatchResult(true);
					}
					else
					{
						partialResult = MatchResult.Fail;
					}
					// An IfExists failure ends the match before Name or AlterAction are looked at.
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					partialResult = NamePropMatcher.MatchCompound(asTarget.Name);
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					partialResult = AlterActionPropMatcher.MatchCompound(asTarget.AlterAction);
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currBindings = currBs;
				if (compound is SfAlterDatabase)
				{
					var asTarget = (SfAlterDatabase)compound;
					IEnumerable<IMatchResult> resultingIfExistsPropMatchStates;
					if (asTarget.IfExists.HasValue && IfExistsPropMatcher.Specified)
					{
						// The inner matcher gets the unwrapped value and the incoming bindings,
						// and may yield zero, one or several states.
						resultingIfExistsPropMatchStates = IfExistsPropMatcher.Matcher.MultiMatchCompound(asTarget.IfExists.Value, currBindings, ctxt);
					}
					else if (!asTarget.IfExists.HasValue && !IfExistsPropMatcher.Specified)
					{
						// Wraps the incoming bindings in a one-element sequence. The Name and
						// AlterAction loops below then run exactly once, starting from the
						// caller's bindings unchanged.
						resultingIfExistsPropMatchStates = MatchResult.SingleElementSequence(currBindings);
					}
					else
					{
						// A presence mismatch ends the iterator with no states. The caller sees an
						// empty sequence, the multi-match form of failure.
						yield break;
					}
					foreach (var IfExistsPropMatchState in resultingIfExistsPropMatchStates)
					{
						currBindings = IfExistsPropMatchState;
						foreach (var NamePropMatchState in NamePropMatcher.MultiMatchCompound(asTarget.Name, currBindings, ctxt))
						{
							currBindings = NamePropMatchState;
							foreach (var AlterActionPropMatchState in AlterActionPropMatcher.MultiMatchCompound(asTarget.AlterAction, currBindings, ctxt))
							{
								currBindings = AlterActionPropMatchState;
								yield return currBindings;
							}
						}
					}
				}
			}

			/// <summary>
			/// The IfExists segment is written by the OptionMatcher itself, not by its inner
			/// Matcher, so the pattern text reflects the option wrapper as a whole.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfAlterDatabase _");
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

		/// <summary>
		/// Same three-property shape and optional IfExists rule as SfAlterDatabaseMatcher, but it
		/// accepts only SfAlterDynamicTable nodes.
		/// </summary>
		public class SfAlterDynamicTableMatcher : BaseTypeMatcher
		{
			private OptionMatcher IfExistsPropMatcher;
			private IMatcher NamePropMatcher;
			private IMatcher AlterActionPropMatcher;

			public SfAlterDynamicTableMatcher(OptionMatcher IfExistsPropMatcher, IMatcher NamePropMatcher, IMatcher AlterActionPropMatcher)
			{
				this.IfExistsPropMatcher = IfExistsPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.AlterActionPropMatcher = AlterActionPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is SfAlterDynamicTable)
				{
					IMatchResult partialResult;
					var asTarget = (SfAlterDynamicTable)compound;
					result = new MatchResult(true);
					// Present-and-Specified runs the inner matcher, absent-and-unspecified
					// succeeds, and either mismatch fails before Name is tried.
					if (asTarget.IfExists.HasValue && IfExistsPropMatcher.Specified)
					{
						partialResult = IfExistsPropMatcher.Matcher.MatchCompound(asTarget.IfExists.Value);
					}
					else if (!asTarget.IfExists.HasValue && !IfExistsPropMatcher.Specified)
					{
						partialResult = new MatchResult(true);
					}
					else
					{
						partialResult = MatchResult.Fail;
					}
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					partialResult = NamePropMatcher.MatchCompound(asTarget.Name);
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					partialResult = AlterActionPropMatcher.MatchCompound(asTarget.AlterAction);
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currBindings = currBs;
				if (compound is SfAlterDynamicTable)
				{
					var asTarget = (SfAlterDynamicTable)compound;
					IEnumerable<IMatchResult> resultingIfExistsPropMatchStates;
					if (asTarget.IfExists.HasValue && IfExistsPropMatcher.Specified)
					{
						resultingIfExistsPropMatchStates = IfExistsPropMatcher.Matcher.MultiMatchCompound(asTarget.IfExists.Value, currBindings, ctxt);
					}
					else if (!asTarget.IfExists.HasValue && !IfExistsPropMatcher.Specified)
					{
						// Passes the caller's bindings through once when neither side has an
						// IfExists value.
						resultingIfExistsPropMatchStates = MatchResult.SingleElementSequence(currBindings);
					}
					else
					{
						// Mismatched presence gives an empty sequence, so no Name or AlterAction
						// matching happens.
						yield break;
					}
					foreach (var IfExistsPropMatchState in resultingIfExistsPropMatchStates)
					{
						currBindings = IfExistsPropMatchState;
						foreach (var NamePropMatchState in NamePropMatcher.MultiMatchCompound(asTarget.Name, currBindings, ctxt))
						{
							currBindings = NamePropMatchState;
							foreach (var AlterActionPropMatchState in AlterActionPropMatcher.MultiMatchCompound(asTarget.AlterAction, currBindings, ctxt))
							{
								currBindings = AlterActionPropMatchState;
								yield return currBindings;
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes "(SfAlterDynamicTable _: ((@`_.IfExists` :…)&amp;(@`_.Name`
			/// :…)&amp;(@`_.AlterAction` :…)))" with each sub-matcher's text in place of the dots.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfAlterDynamicTable _");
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

		/// <summary>
		/// Matches an SfAlterDynamicTableRefresh node by its single Names list. A sequence matcher
		/// handles that list instead of a single-node matcher.
		/// </summary>
		public class SfAlterDynamicTableRefreshMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// A sequence matcher over SqlName elements. It receives the whole list plus a start
			/// index, not one node at a time.
			/// </summary>
			private ISeqMatcher<SqlName> NamesPropMatcher;

			public SfAlterDynamicTableRefreshMatcher(ISeqMatcher<SqlName> NamesPropMatcher)
			{
				this.NamesPropMatcher = NamesPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is SfAlterDynamicTableRefresh)
				{
					IMatchResult partialResult;
					var asTarget = (SfAlterDynamicTableRefresh)compound;
					result = new MatchResult(true);
					// Index 0 makes the sequence matcher start at the first element of Names. Its
					// result becomes the node's result, combined onto the initial success.
					partialResult = NamesPropMatcher.Match(0, asTarget.Names);
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currBindings = currBs;
				if (compound is SfAlterDynamicTableRefresh)
				{
					var asTarget = (SfAlterDynamicTableRefresh)compound;
					// Each state the sequence matcher yields is passed straight through. With only
					// one property, there are exactly as many results as the sequence matcher
					// produces.
					foreach (var NamesPropMatchState in NamesPropMatcher.MultiMatch(0, asTarget.Names, currBindings, ctxt))
					{
						currBindings = NamesPropMatchState;
						yield return currBindings;
					}
				}
			}

			/// <summary>
			/// The Names segment holds whatever pattern text the sequence matcher writes for
			/// itself.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfAlterDynamicTableRefresh _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Names` :");
				NamesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an SfAlterSchema node. It uses the same optional IfExists rule and
		/// Name-then-AlterAction order as the other ALTER matchers here.
		/// </summary>
		public class SfAlterSchemaMatcher : BaseTypeMatcher
		{
			private OptionMatcher IfExistsPropMatcher;
			private IMatcher NamePropMatcher;
			private IMatcher AlterActionPropMatcher;

			public SfAlterSchemaMatcher(OptionMatcher IfExistsPropMatcher, IMatcher NamePropMatcher, IMatcher AlterActionPropMatcher)
			{
				this.IfExistsPropMatcher = IfExistsPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.AlterActionPropMatcher = AlterActionPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is SfAlterSchema)
				{
					IMatchResult partialResult;
					var asTarget = (SfAlterSchema)compound;
					result = new MatchResult(true);
					// Mismatch in either direction (value present but not Specified, or Specified
					// but absent) produces Fail here.
					if (asTarget.IfExists.HasValue && IfExistsPropMatcher.Specified)
					{
						partialResult = IfExistsPropMatcher.Matcher.MatchCompound(asTarget.IfExists.Value);
					}
					else if (!asTarget.IfExists.HasValue && !IfExistsPropMatcher.Specified)
					{
						partialResult = new MatchResult(true);
					}
					else
					{
						partialResult = MatchResult.Fail;
					}
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					partialResult = NamePropMatcher.MatchCompound(asTarget.Name);
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					// AlterAction is checked only after IfExists and Name have both succeeded, so
					// its result is combined last.
					partialResult = AlterActionPropMatcher.MatchCompound(asTarget.AlterAction);
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currBindings = currBs;
				if (compound is SfAlterSchema)
				{
					var asTarget = (SfAlterSchema)compound;
					IEnumerable<IMatchResult> resultingIfExistsPropMatchStates;
					if (asTarget.IfExists.HasValue && IfExistsPropMatcher.Specified)
					{
						resultingIfExistsPropMatchStates = IfExistsPropMatcher.Matcher.MultiMatchCompound(asTarget.IfExists.Value, currBindings, ctxt);
					}
					else if (!asTarget.IfExists.HasValue && !IfExistsPropMatcher.Specified)
					{
						// Neither side has IfExists, so the incoming bindings pass through exactly
						// once.
						resultingIfExistsPropMatchStates = MatchResult.SingleElementSequence(currBindings);
					}
					else
					{
						// Stops the iterator, so a presence mismatch contributes no states.
						yield break;
					}
					foreach (var IfExistsPropMatchState in resultingIfExistsPropMatchStates)
					{
						currBindings = IfExistsPropMatchState;
						foreach (var NamePropMatchState in NamePropMatcher.MultiMatchCompound(asTarget.Name, currBindings, ctxt))
						{
							currBindings = NamePropMatchState;
							foreach (var AlterActionPropMatchState in AlterActionPropMatcher.MultiMatchCompound(asTarget.AlterAction, currBindings, ctxt))
							{
								currBindings = AlterActionPropMatchState;
								yield return currBindings;
							}
						}
					}
				}
			}

			/// <summary>
			/// Segment order in the text follows the order properties are checked in Match:
			/// IfExists, then Name, then AlterAction.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfAlterSchema _");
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

		/// <summary>
		/// Matches an SfAlterSetObjectProperties node by its Properties list. The list is handled
		/// by one sequence matcher over SqlNameExprValue entries.
		/// </summary>
		public class SfAlterSetObjectPropertiesMatcher : BaseTypeMatcher
		{
			private ISeqMatcher<SqlNameExprValue> PropertiesPropMatcher;

			public SfAlterSetObjectPropertiesMatcher(ISeqMatcher<SqlNameExprValue> PropertiesPropMatcher)
			{
				this.PropertiesPropMatcher = PropertiesPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is SfAlterSetObjectProperties)
				{
					IMatchResult partialResult;
					var asTarget = (SfAlterSetObjectProperties)compound;
					result = new MatchResult(true);
					// The whole Properties list goes to the sequence matcher with start index 0.
					// Failure is returned directly without combining.
					partialResult = PropertiesPropMatcher.Match(0, asTarget.Properties);
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currBindings = currBs;
				if (compound is SfAlterSetObjectProperties)
				{
					var asTarget = (SfAlterSetObjectProperties)compound;
					// Every state produced by the sequence matcher for the list is yielded
					// unchanged as a complete match of the node.
					foreach (var PropertiesPropMatchState in PropertiesPropMatcher.MultiMatch(0, asTarget.Properties, currBindings, ctxt))
					{
						currBindings = PropertiesPropMatchState;
						yield return currBindings;
					}
				}
			}

			/// <summary>
			/// Writes "(SfAlterSetObjectProperties _: ((@`_.Properties` :…)))" with the sequence
			/// matcher's own text filling the gap.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfAlterSetObjectProperties _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Properties` :");
				PropertiesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an SfAlterTable node. IfExists is optional and checked first, then Name, then
		/// AlterAction, each as a compound.
		/// </summary>
		public class SfAlterTableMatcher : BaseTypeMatcher
		{
			private OptionMatcher IfExistsPropMatcher;
			private IMatcher NamePropMatcher;
			private IMatcher AlterActionPropMatcher;

			public SfAlterTableMatcher(OptionMatcher IfExistsPropMatcher, IMatcher NamePropMatcher, IMatcher AlterActionPropMatcher)
			{
				this.IfExistsPropMatcher = IfExistsPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.AlterActionPropMatcher = AlterActionPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is SfAlterTable)
				{
					IMatchResult partialResult;
					var asTarget = (SfAlterTable)compound;
					result = new MatchResult(true);
					// Same three cases as the other optional IfExists checks: both present runs
					// the inner matcher, both absent succeeds, a mismatch fails.
					if (asTarget.IfExists.HasValue && IfExistsPropMatcher.Specified)
					{
						partialResult = IfExistsPropMatcher.Matcher.MatchCompound(asTarget.IfExists.Value);
					}
					else if (!asTarget.IfExists.HasValue && !IfExistsPropMatcher.Specified)
					{
						partialResult = new MatchResult(true);
					}
					else
					{
						partialResult = MatchResult.Fail;
					}
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					partialResult = NamePropMatcher.MatchCompound(asTarget.Name);
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					// A failure here returns only AlterAction's result, discarding the IfExists
					// and Name bindings already combined.
					partialResult = AlterActionPropMatcher.MatchCompound(asTarget.AlterAction);
					if (!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currBindings = currBs;
				if (compound is SfAlterTable)
				{
					var asTarget = (SfAlterTable)compound;
					IEnumerable<IMatchResult> resultingIfExistsPropMatchStates;
					if (asTarget.IfExists.HasValue && IfExistsPropMatcher.Specified)
					{
						resultingIfExistsPropMatchStates = IfExistsPropMatcher.Matcher.MultiMatchCompound(asTarget.IfExists.Value, currBindings, ctxt);
					}
					else if (!asTarget.IfExists.HasValue && !IfExistsPropMatcher.Specified)
					{
						// No IfExists on either side gives one pass through the Name and
						// AlterAction loops with the caller's bindings.
						resultingIfExistsPropMatchStates = MatchResult.SingleElementSequence(currBindings);
					}
					else
					{
						// Presence mismatch gives an empty sequence, not a Fail result.
						yield break;
					}
					foreach (var IfExistsPropMatchState in resultingIfExistsPropMatchStates)
					{
						currBindings = IfExistsPropMatchState;
						foreach (var NamePropMatchState in NamePropMatcher.MultiMatchCompound(asTarget.Name, currBindings, ctxt))
						{
							currBindings = NamePropMatchState;
							foreach (var AlterActionPropMatchState in AlterActionPropMatcher.MultiMatchCompound(asTarget.AlterAction, currBindings, ctxt))
							{
								currBindings = AlterActionPropMatchState;
								yield return currBindings;
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes "(SfAlterTable _: ((@`_.IfExists` :…)&amp;(@`_.Name`
			/// :…)&amp;(@`_.AlterAction` :…)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfAlterTable _");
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

		public partial class SfAlterTaskMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Holds the same three property matchers as SfAlterTableMatcher, with IfExists wrapped
			/// in an OptionMatcher so its Specified flag can be compared against the node's
			/// optional value.
			/// </summary>
			private OptionMatcher IfExistsPropMatcher;
			private IMatcher NamePropMatcher;
			private IMatcher AlterActionPropMatcher;

			/// <summary>
			/// Stores the three matchers as passed, with no null checks or copying.
			/// </summary>
			public SfAlterTaskMatcher(OptionMatcher IfExistsPropMatcher, IMatcher NamePropMatcher, IMatcher AlterActionPropMatcher)
			{
				this.IfExistsPropMatcher = IfExistsPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.AlterActionPropMatcher = AlterActionPropMatcher;
			}
		}
	}
}
