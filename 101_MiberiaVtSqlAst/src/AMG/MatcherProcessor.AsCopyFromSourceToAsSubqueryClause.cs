/*
 * Structural matchers for four node kinds of the SQL syntax tree. Each one checks that a compound
 * is of its node kind, then tests the node's properties one by one against sub-matchers passed in
 * through its constructor. Match returns a single combined result and stops at the first property
 * that fails. MultiMatchCompound instead threads a binding result through the properties in the
 * same order and lazily yields every way they can all match together. A property that may be
 * absent is paired with an OptionMatcher, and GenerateMatchinePattern writes the same structure as
 * text, joining one parenthesised "@`_.Prop` :" term per property with '&'.
 */
namespace Miberia.Vt.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.AST.AMG;
    using Miberia.Vt.Sql.Ast;
    using Miberia.Vt.Sql.Ast.AMG;

	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class VtAsCopyFromSourceMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Returns Fail for any other node type. Otherwise it checks Source first and OnOption
			/// second, and returns the failing sub-result itself rather than a plain Fail, so the
			/// earlier property decides what is reported.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if( compound is VtAsCopyFromSource)
				{
					var castedCompound = (VtAsCopyFromSource) compound;
					// Starts from a successful result so each passing property can be folded in
					// with Combine; with no failures the returned value is the combination of
					// every property's result.
					IMatchResult res	= new MatchResult(true);
					var resSpec = 
					SourcePropMatcher.MatchCompound(castedCompound.Source);
					// Source is matched without any presence check, so its matcher always receives
					// the property value.
					if (!resSpec.Success) return resSpec;
					res			= res.Combine(resSpec);
					// Presence rule: a present value with a Specified matcher is delegated to the
					// inner matcher, and both absent succeeds; a value with no Specified matcher,
					// or a Specified matcher with no value, fails. For example, OnOption absent
					// with its matcher Specified gives Fail.
					resSpec		= 
					((castedCompound.OnOption.HasValue && OnOptionPropMatcher.Specified)
						? OnOptionPropMatcher.Matcher.MatchCompound(castedCompound.OnOption.Value)
						: (!castedCompound.OnOption.HasValue && !OnOptionPropMatcher.Specified)
							? new MatchResult(true)
							: MatchResult.Fail);
					if (!resSpec.Success) return resSpec;
					res			= res.Combine(resSpec);
					return res;
				}
				else
					return MatchResult.Fail;
			}
		    
		    /// <summary>
		    /// Lazy iterator, so nothing runs until the caller enumerates. Another node type yields
		    /// an empty sequence, not a Fail element. Each Source match becomes the starting
		    /// bindings for OnOption: if Source gives 2 bindings and OnOption 1 for each, 2 results
		    /// are yielded. ctxt is passed through unchanged.
		    /// </summary>
		    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				if( compound is VtAsCopyFromSource)
				{
					var castedCompound = (VtAsCopyFromSource) compound;
					foreach (var runBs in SourcePropMatcher.MultiMatchCompound(castedCompound.Source, currBs, ctxt))
					{
						// Reassigning currBs carries the bindings from Source into the OnOption
						// step; the OnOption call below must see this value, not the caller's
						// original.
						currBs			= runBs;
						IEnumerable<IMatchResult> onOptionMatches;
						// When both sides are absent, the current bindings pass through as the
						// single result. The presence check ignores the bindings, so on a mismatch
						// it ends the iterator during the first Source alternative, before
						// anything is yielded, leaving an empty sequence.
						if (castedCompound.OnOption.HasValue && OnOptionPropMatcher.Specified)
							onOptionMatches = OnOptionPropMatcher.Matcher.MultiMatchCompound(castedCompound.OnOption.Value, currBs, ctxt);
						else if (!castedCompound.OnOption.HasValue && !OnOptionPropMatcher.Specified)
							onOptionMatches = MatchResult.SingleElementSequence(currBs);
						else
							yield break;
						// Each OnOption alternative is yielded as is, so the output count is the
						// sum over Source alternatives of their OnOption alternatives.
						foreach (var runBsdrqryrf in onOptionMatches)
						{
							currBs			= runBsdrqryrf;
                            yield return currBs;
						}
					}
				}
			}

			/// <summary>
			/// With sub-patterns S and O, the output is (VtAsCopyFromSource _: ((@`_.Source`
			/// :S)&amp;(@`_.OnOption` :O))). The three opening and three closing parentheses
			/// written here balance each other, so nesting stays intact when the sub-patterns are
			/// balanced too.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append('(');
				builder.Append(@"VtAsCopyFromSource _");
				builder.Append(@": (");
				builder.Append('(');
				builder.Append(@"@`_.Source` :");
				SourcePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(@"&");
				builder.Append('(');
				builder.Append(@"@`_.OnOption` :");
				OnOptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(')');
				builder.Append(')');
			}
		}

		/// <summary>
		/// Matcher for VtCreateExternalTableStart nodes. All four properties are optional, and each
		/// is tested against an OptionMatcher.
		/// </summary>
		public class VtCreateExternalTableStartMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Each OptionMatcher pairs a Specified flag with an inner Matcher; Managed is compared
			/// as an atom, the other three as compounds.
			/// </summary>
			private OptionMatcher ManagedPropMatcher;
			private OptionMatcher OrReplacePropMatcher;
			private OptionMatcher TableScopePropMatcher;
			private OptionMatcher IfNotExistsPropMatcher;
			
			/// <summary>
			/// Stores the four option matchers in the same order in which Match, MultiMatchCompound
			/// and the pattern text visit the properties.
			/// </summary>
			public VtCreateExternalTableStartMatcher(OptionMatcher ManagedPropMatcher, OptionMatcher OrReplacePropMatcher, OptionMatcher TableScopePropMatcher, OptionMatcher IfNotExistsPropMatcher)
			{
				this.ManagedPropMatcher = ManagedPropMatcher;
				this.OrReplacePropMatcher = OrReplacePropMatcher;
				this.TableScopePropMatcher = TableScopePropMatcher;
				this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
			}
			
			/// <summary>
			/// Checks Managed, OrReplace, TableScope and IfNotExists in that order and returns the
			/// first failing sub-result. Only when all four pass does it return their combination.
			/// For example, OrReplace present with its matcher not Specified returns Fail without
			/// looking at TableScope or IfNotExists.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if( compound is VtCreateExternalTableStart)
				{
					var castedCompound = (VtCreateExternalTableStart) compound;
					IMatchResult res	= new MatchResult(true);
					// Managed goes through MatchAtom rather than MatchCompound, so its value is
					// matched as an atom.
					var resSpec = 
					((castedCompound.Managed.HasValue && ManagedPropMatcher.Specified)
						? ManagedPropMatcher.Matcher.MatchAtom (castedCompound.Managed.Value)
						: (!castedCompound.Managed.HasValue && !ManagedPropMatcher.Specified)
							? new MatchResult(true)
							: MatchResult.Fail);
					// An early return here means later properties are never evaluated once one
					// fails.
					if (!resSpec.Success) return resSpec;
					res			= res.Combine(resSpec);
					resSpec		= 
					((castedCompound.OrReplace.HasValue && OrReplacePropMatcher.Specified)
						? OrReplacePropMatcher.Matcher.MatchCompound(castedCompound.OrReplace.Value)
						: (!castedCompound.OrReplace.HasValue && !OrReplacePropMatcher.Specified)
							? new MatchResult(true)
							: MatchResult.Fail);
					if (!resSpec.Success) return resSpec;
					res			= res.Combine(resSpec);
					resSpec		= 
					((castedCompound.TableScope.HasValue && TableScopePropMatcher.Specified)
						? TableScopePropMatcher.Matcher.MatchCompound(castedCompound.TableScope.Value)
						: (!castedCompound.TableScope.HasValue && !TableScopePropMatcher.Specified)
							? new MatchResult(true)
							: MatchResult.Fail);
					if (!resSpec.Success) return resSpec;
					res			= res.Combine(resSpec);
					resSpec		= 
					((castedCompound.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified)
						? IfNotExistsPropMatcher.Matcher.MatchCompound(castedCompound.IfNotExists.Value)
						: (!castedCompound.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified)
							? new MatchResult(true)
							: MatchResult.Fail);
					if (!resSpec.Success) return resSpec;
					res			= res.Combine(resSpec);
					return res;
				}
				else
					return MatchResult.Fail;
			}
		    
		    /// <summary>
		    /// Nests one loop per property, four deep, with each level feeding its bindings to the
		    /// next, and yields only at the innermost level. If Managed yields 2 alternatives and
		    /// each later step yields 1, 2 results come out.
		    /// </summary>
		    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				if( compound is VtCreateExternalTableStart)
				{
					var castedCompound = (VtCreateExternalTableStart) compound;
					// Managed is the first level, so a presence mismatch here ends the sequence at
					// once with no results.
					IEnumerable<IMatchResult> managedMatches;
					if (castedCompound.Managed.HasValue && ManagedPropMatcher.Specified)
						managedMatches = ManagedPropMatcher.Matcher.MultiMatchAtom (castedCompound.Managed.Value, currBs, ctxt);
					else if (!castedCompound.Managed.HasValue && !ManagedPropMatcher.Specified)
						managedMatches = MatchResult.SingleElementSequence(currBs);
					else
						yield break;
					// Later levels reach yield break on their first pass when presence mismatches,
					// because the check ignores currBs; the outcome is an empty sequence, never a
					// partial one.
					foreach (var runBs in managedMatches)
					{
						currBs			= runBs;
						IEnumerable<IMatchResult> orReplaceMatches;
						if (castedCompound.OrReplace.HasValue && OrReplacePropMatcher.Specified)
							orReplaceMatches = OrReplacePropMatcher.Matcher.MultiMatchCompound(castedCompound.OrReplace.Value, currBs, ctxt);
						else if (!castedCompound.OrReplace.HasValue && !OrReplacePropMatcher.Specified)
							orReplaceMatches = MatchResult.SingleElementSequence(currBs);
						else
							yield break;
						foreach (var runBsdrqrt in orReplaceMatches)
						{
							currBs			= runBsdrqrt;
							IEnumerable<IMatchResult> tableScopeMatches;
							if (castedCompound.TableScope.HasValue && TableScopePropMatcher.Specified)
								tableScopeMatches = TableScopePropMatcher.Matcher.MultiMatchCompound(castedCompound.TableScope.Value, currBs, ctxt);
							else if (!castedCompound.TableScope.HasValue && !TableScopePropMatcher.Specified)
								tableScopeMatches = MatchResult.SingleElementSequence(currBs);
							else
								yield break;
							foreach (var runBsdrqrs in tableScopeMatches)
							{
								currBs			= runBsdrqrs;
								IEnumerable<IMatchResult> ifNotExistsMatches;
								if (castedCompound.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified)
									ifNotExistsMatches = IfNotExistsPropMatcher.Matcher.MultiMatchCompound(castedCompound.IfNotExists.Value, currBs, ctxt);
								else if (!castedCompound.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified)
									ifNotExistsMatches = MatchResult.SingleElementSequence(currBs);
								else
									yield break;
								// Only this innermost loop yields, so a result exists only after
								// all four properties have matched along the same chain of
								// bindings.
								foreach (var runBsdrqrv in ifNotExistsMatches)
								{
									currBs			= runBsdrqrv;
                            		yield return currBs;
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Emits four '&amp;'-joined terms in property order. For sub-patterns M, R, T and E
			/// this is (VtCreateExternalTableStart _: ((@`_.Managed` :M)&amp;(@`_.OrReplace`
			/// :R)&amp;(@`_.TableScope` :T)&amp;(@`_.IfNotExists` :E))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append('(');
				builder.Append(@"VtCreateExternalTableStart _");
				builder.Append(@": (");
				builder.Append('(');
				builder.Append(@"@`_.Managed` :");
				ManagedPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(@"&");
				builder.Append('(');
				builder.Append(@"@`_.OrReplace` :");
				OrReplacePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(@"&");
				builder.Append('(');
				builder.Append(@"@`_.TableScope` :");
				TableScopePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(@"&");
				builder.Append('(');
				builder.Append(@"@`_.IfNotExists` :");
				IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(')');
				builder.Append(')');
			}
		}

		/// <summary>
		/// Matcher for VtFromSourceOn nodes. Its one property, SourceName, is matched directly, so
		/// there is no presence check anywhere in it.
		/// </summary>
		public class VtFromSourceOnMatcher : BaseTypeMatcher
		{
			private IMatcher SourceNamePropMatcher;
			
			public VtFromSourceOnMatcher(IMatcher SourceNamePropMatcher)
			{
				this.SourceNamePropMatcher = SourceNamePropMatcher;
			}
			
			/// <summary>
			/// Returns the SourceName result combined onto an initial success, or that sub-result
			/// itself when it fails; any other node type gives Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if( compound is VtFromSourceOn)
				{
					var castedCompound = (VtFromSourceOn) compound;
					IMatchResult res	= new MatchResult(true);
					var resSpec = 
					SourceNamePropMatcher.MatchCompound(castedCompound.SourceName);
					if (!resSpec.Success) return resSpec;
					res			= res.Combine(resSpec);
					return res;
				}
				else
					return MatchResult.Fail;
			}
		    
		    /// <summary>
		    /// Yields each binding the SourceName matcher produces from currBs, unchanged in number
		    /// and order; another node type gives an empty sequence.
		    /// </summary>
		    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				if( compound is VtFromSourceOn)
				{
					var castedCompound = (VtFromSourceOn) compound;
					foreach (var runBs in SourceNamePropMatcher.MultiMatchCompound(castedCompound.SourceName, currBs, ctxt))
					{
						currBs			= runBs;
                            yield return currBs;
					}
				}
			}

			/// <summary>
			/// Writes (VtFromSourceOn _: ((@`_.SourceName` :S))), where S is the SourceName
			/// matcher's own pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append('(');
				builder.Append(@"VtFromSourceOn _");
				builder.Append(@": (");
				builder.Append('(');
				builder.Append(@"@`_.SourceName` :");
				SourceNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(')');
				builder.Append(')');
			}
		}

		public partial class VtAsSubqueryClauseMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Eight of the nine properties use OptionMatcher and follow the presence rule.
			/// </summary>
			private OptionMatcher ColumnNameListPropMatcher;
			private OptionMatcher InheritedPrivilegesPropMatcher;
			private OptionMatcher OnCommitPropMatcher;
			private OptionMatcher AasPropMatcher;
			private OptionMatcher EpochClausePropMatcher;
			/// <summary>
			/// TableSubquery alone is a plain IMatcher and is matched without any presence check.
			/// </summary>
			private IMatcher TableSubqueryPropMatcher;
			private OptionMatcher WithOrWithoutDataPropMatcher;
			private OptionMatcher EncodedByClausePropMatcher;
			private OptionMatcher SegmentationSpecPropMatcher;
			
			public VtAsSubqueryClauseMatcher(OptionMatcher ColumnNameListPropMatcher, OptionMatcher InheritedPrivilegesPropMatcher, OptionMatcher OnCommitPropMatcher, OptionMatcher AasPropMatcher, OptionMatcher EpochClausePropMatcher, IMatcher TableSubqueryPropMatcher, OptionMatcher WithOrWithoutDataPropMatcher, OptionMatcher EncodedByClausePropMatcher, OptionMatcher SegmentationSpecPropMatcher)
			{
				this.ColumnNameListPropMatcher = ColumnNameListPropMatcher;
				this.InheritedPrivilegesPropMatcher = InheritedPrivilegesPropMatcher;
				this.OnCommitPropMatcher = OnCommitPropMatcher;
				this.AasPropMatcher = AasPropMatcher;
				this.EpochClausePropMatcher = EpochClausePropMatcher;
				this.TableSubqueryPropMatcher = TableSubqueryPropMatcher;
				this.WithOrWithoutDataPropMatcher = WithOrWithoutDataPropMatcher;
				this.EncodedByClausePropMatcher = EncodedByClausePropMatcher;
				this.SegmentationSpecPropMatcher = SegmentationSpecPropMatcher;
			}
			
			/// <summary>
			/// Tests the nine properties in declaration order, ColumnNameList through
			/// SegmentationSpec, and stops at the first failure, returning that sub-result. When
			/// two properties would both fail, the earlier one decides the reported result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if( compound is VtAsSubqueryClause)
				{
					var castedCompound = (VtAsSubqueryClause) compound;
					IMatchResult res	= new MatchResult(true);
					var resSpec = 
					((castedCompound.ColumnNameList.HasValue && ColumnNameListPropMatcher.Specified)
						? ColumnNameListPropMatcher.Matcher.MatchCompound(castedCompound.ColumnNameList.Value)
						: (!castedCompound.ColumnNameList.HasValue && !ColumnNameListPropMatcher.Specified)
							? new MatchResult(true)
							: MatchResult.Fail);
					if (!resSpec.Success) return resSpec;
					res			= res.Combine(resSpec);
					resSpec		= 
					((castedCompound.InheritedPrivileges.HasValue && InheritedPrivilegesPropMatcher.Specified)
						? InheritedPrivilegesPropMatcher.Matcher.MatchCompound(castedCompound.InheritedPrivileges.Value)
						: (!castedCompound.InheritedPrivileges.HasValue && !InheritedPrivilegesPropMatcher.Specified)
							? new MatchResult(true)
							: MatchResult.Fail);
					if (!resSpec.Success) return resSpec;
					res			= res.Combine(resSpec);
					resSpec		= 
					((castedCompound.OnCommit.HasValue && OnCommitPropMatcher.Specified)
						? OnCommitPropMatcher.Matcher.MatchCompound(castedCompound.OnCommit.Value)
						: (!castedCompound.OnCommit.HasValue && !OnCommitPropMatcher.Specified)
							? new MatchResult(true)
							: MatchResult.Fail);
					if (!resSpec.Success) return resSpec;
					res			= res.Combine(resSpec);
					// Aas is matched as an atom through MatchAtom; every other optional property
					// here is matched as a compound.
					resSpec		= 
					((castedCompound.Aas.HasValue && AasPropMatcher.Specified)
						? AasPropMatcher.Matcher.MatchAtom (castedCompound.Aas.Value)
						: (!castedCompound.Aas.HasValue && !AasPropMatcher.Specified)
							? new MatchResult(true)
							: MatchResult.Fail);
					if (!resSpec.Success) return resSpec;
					res			= res.Combine(resSpec);
					resSpec		= 
					((castedCompound.EpochClause.HasValue && EpochClausePropMatcher.Specified)
						? EpochClausePropMatcher.Matcher.MatchCompound(castedCompound.EpochClause.Value)
						: (!castedCompound.EpochClause.HasValue && !EpochClausePropMatcher.Specified)
							? new MatchResult(true)
							: MatchResult.Fail);
					if (!resSpec.Success) return resSpec;
					res			= res.Combine(resSpec);
					// TableSubquery sits in the middle of the order and skips the presence branch;
					// its matcher receives the property value directly.
					resSpec		= 
					TableSubqueryPropMatcher.MatchCompound(castedCompound.TableSubquery);
					if (!resSpec.Success) return resSpec;
					res			= res.Combine(resSpec);
					resSpec		= 
					((castedCompound.WithOrWithoutData.HasValue && WithOrWithoutDataPropMatcher.Specified)
						? WithOrWithoutDataPropMatcher.Matcher.MatchCompound(castedCompound.WithOrWithoutData.Value)
						: (!castedCompound.WithOrWithoutData.HasValue && !WithOrWithoutDataPropMatcher.Specified)
							? new MatchResult(true)
							: MatchResult.Fail);
					if (!resSpec.Success) return resSpec;
					res			= res.Combine(resSpec);
					resSpec		= 
					((castedCompound.EncodedByClause.HasValue && EncodedByClausePropMatcher.Specified)
						? EncodedByClausePropMatcher.Matcher.MatchCompound(castedCompound.EncodedByClause.Value)
						: (!castedCompound.EncodedByClause.HasValue && !EncodedByClausePropMatcher.Specified)
							? new MatchResult(true)
							: MatchResult.Fail);
					if (!resSpec.Success) return resSpec;
					res			= res.Combine(resSpec);
					resSpec		= 
					((castedCompound.SegmentationSpec.HasValue && SegmentationSpecPropMatcher.Specified)
						? SegmentationSpecPropMatcher.Matcher.MatchCompound(castedCompound.SegmentationSpec.Value)
						: (!castedCompound.SegmentationSpec.HasValue && !SegmentationSpecPropMatcher.Specified)
							? new MatchResult(true)
							: MatchResult.Fail);
					if (!resSpec.Success) return resSpec;
					res			= res.Combine(resSpec);
					return res;
				}
				else
					return MatchResult.Fail;
			}
		    
		    /// <summary>
		    /// Nine nested loops thread currBs from ColumnNameList down to SegmentationSpec and
		    /// yield at the innermost level. The result count multiplies alternatives along each
		    /// branch: 2 for ColumnNameList, 3 for TableSubquery and 1 elsewhere give 6. Because
		    /// the work is lazy, a caller that takes only the first result stops the deeper
		    /// enumeration there.
		    /// </summary>
		    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				if( compound is VtAsSubqueryClause)
				{
					var castedCompound = (VtAsSubqueryClause) compound;
					// ColumnNameList opens the chain with the caller's bindings, so a mismatch
					// here returns an empty sequence at once.
					IEnumerable<IMatchResult> columnNameListMatches;
					if (castedCompound.ColumnNameList.HasValue && ColumnNameListPropMatcher.Specified)
						columnNameListMatches = ColumnNameListPropMatcher.Matcher.MultiMatchCompound(castedCompound.ColumnNameList.Value, currBs, ctxt);
					else if (!castedCompound.ColumnNameList.HasValue && !ColumnNameListPropMatcher.Specified)
						columnNameListMatches = MatchResult.SingleElementSequence(currBs);
					else
						yield break;
					foreach (var runBs in columnNameListMatches)
					{
						currBs			= runBs;
						IEnumerable<IMatchResult> inheritedPrivilegesMatches;
						if (castedCompound.InheritedPrivileges.HasValue && InheritedPrivilegesPropMatcher.Specified)
							inheritedPrivilegesMatches = InheritedPrivilegesPropMatcher.Matcher.MultiMatchCompound(castedCompound.InheritedPrivileges.Value, currBs, ctxt);
						else if (!castedCompound.InheritedPrivileges.HasValue && !InheritedPrivilegesPropMatcher.Specified)
							inheritedPrivilegesMatches = MatchResult.SingleElementSequence(currBs);
						else
							yield break;
						foreach (var runBsdrqsd in inheritedPrivilegesMatches)
						{
							currBs			= runBsdrqsd;
							IEnumerable<IMatchResult> onCommitMatches;
							if (castedCompound.OnCommit.HasValue && OnCommitPropMatcher.Specified)
								onCommitMatches = OnCommitPropMatcher.Matcher.MultiMatchCompound(castedCompound.OnCommit.Value, currBs, ctxt);
							else if (!castedCompound.OnCommit.HasValue && !OnCommitPropMatcher.Specified)
								onCommitMatches = MatchResult.SingleElementSequence(currBs);
							else
								yield break;
							foreach (var runBsdrqsf in onCommitMatches)
							{
								currBs			= runBsdrqsf;
								IEnumerable<IMatchResult> aasMatches;
								// As in Match, Aas uses the atom form, here MultiMatchAtom, with
								// the bindings from OnCommit.
								if (castedCompound.Aas.HasValue && AasPropMatcher.Specified)
									aasMatches = AasPropMatcher.Matcher.MultiMatchAtom (castedCompound.Aas.Value, currBs, ctxt);
								else if (!castedCompound.Aas.HasValue && !AasPropMatcher.Specified)
									aasMatches = MatchResult.SingleElementSequence(currBs);
								else
									yield break;
								foreach (var runBsdrqsh in aasMatches)
								{
									currBs			= runBsdrqsh;
									IEnumerable<IMatchResult> epochClauseMatches;
									if (castedCompound.EpochClause.HasValue && EpochClausePropMatcher.Specified)
										epochClauseMatches = EpochClausePropMatcher.Matcher.MultiMatchCompound(castedCompound.EpochClause.Value, currBs, ctxt);
									else if (!castedCompound.EpochClause.HasValue && !EpochClausePropMatcher.Specified)
										epochClauseMatches = MatchResult.SingleElementSequence(currBs);
									else
										yield break;
									foreach (var runBsdrqsi in epochClauseMatches)
									{
										currBs			= runBsdrqsi;
										// TableSubquery has no presence branch; its alternatives
										// are iterated directly, starting from the bindings left
										// by EpochClause.
										foreach (var runBsdrqsj in TableSubqueryPropMatcher.MultiMatchCompound(castedCompound.TableSubquery, currBs, ctxt))
										{
											currBs			= runBsdrqsj;
											IEnumerable<IMatchResult> withOrWithoutDataMatches;
											if (castedCompound.WithOrWithoutData.HasValue && WithOrWithoutDataPropMatcher.Specified)
												withOrWithoutDataMatches = WithOrWithoutDataPropMatcher.Matcher.MultiMatchCompound(castedCompound.WithOrWithoutData.Value, currBs, ctxt);
											else if (!castedCompound.WithOrWithoutData.HasValue && !WithOrWithoutDataPropMatcher.Specified)
												withOrWithoutDataMatches = MatchResult.SingleElementSequence(currBs);
											else
												yield break;
											foreach (var runBsidrqsk in withOrWithoutDataMatches)
											{
												currBs			= runBsidrqsk;
												IEnumerable<IMatchResult> encodedByClauseMatches;
												if (castedCompound.EncodedByClause.HasValue && EncodedByClausePropMatcher.Specified)
													encodedByClauseMatches = EncodedByClausePropMatcher.Matcher.MultiMatchCompound(castedCompound.EncodedByClause.Value, currBs, ctxt);
												else if (!castedCompound.EncodedByClause.HasValue && !EncodedByClausePropMatcher.Specified)
													encodedByClauseMatches = MatchResult.SingleElementSequence(currBs);
												else
													yield break;
												foreach (var runBsdrqsm in encodedByClauseMatches)
												{
													currBs			= runBsdrqsm;
													IEnumerable<IMatchResult> segmentationSpecMatches;
													if (castedCompound.SegmentationSpec.HasValue && SegmentationSpecPropMatcher.Specified)
														segmentationSpecMatches = SegmentationSpecPropMatcher.Matcher.MultiMatchCompound(castedCompound.SegmentationSpec.Value, currBs, ctxt);
													else if (!castedCompound.SegmentationSpec.HasValue && !SegmentationSpecPropMatcher.Specified)
														segmentationSpecMatches = MatchResult.SingleElementSequence(currBs);
													else
														yield break;
													// Each yielded value holds the bindings after all
													// nine properties have matched, taken from the last
													// step of this chain.
													foreach (var runBsdrqso in segmentationSpecMatches)
													{
														currBs			= runBsdrqso;
                            											yield return currBs;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Emits nine '&amp;'-joined terms in the same order the match methods use. A change to
			/// the property order has to be made here as well as in Match and MultiMatchCompound to
			/// keep the text and the matching behaviour aligned.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append('(');
				builder.Append(@"VtAsSubqueryClause _");
				builder.Append(@": (");
				builder.Append('(');
				builder.Append(@"@`_.ColumnNameList` :");
				ColumnNameListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(@"&");
				builder.Append('(');
				builder.Append(@"@`_.InheritedPrivileges` :");
				InheritedPrivilegesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(@"&");
				builder.Append('(');
				builder.Append(@"@`_.OnCommit` :");
				OnCommitPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(@"&");
				builder.Append('(');
				builder.Append(@"@`_.Aas` :");
				AasPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(@"&");
				builder.Append('(');
				builder.Append(@"@`_.EpochClause` :");
				EpochClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(@"&");
				builder.Append('(');
				// The term layout is the same for this required property as for the optional ones
				// around it.
				builder.Append(@"@`_.TableSubquery` :");
				TableSubqueryPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(@"&");
				builder.Append('(');
				builder.Append(@"@`_.WithOrWithoutData` :");
				WithOrWithoutDataPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(@"&");
				builder.Append('(');
				builder.Append(@"@`_.EncodedByClause` :");
				EncodedByClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(@"&");
				builder.Append('(');
				builder.Append(@"@`_.SegmentationSpec` :");
				SegmentationSpecPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(')');
				builder.Append(')');
			}
		}
	}
}
