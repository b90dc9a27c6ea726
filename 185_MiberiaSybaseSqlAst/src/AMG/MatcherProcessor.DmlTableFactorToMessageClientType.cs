/*
 * Matchers that test Sybase SQL syntax-tree nodes against a pattern made of one sub-matcher per
 * node property. Each matcher first checks the node's runtime type and then tests the node's
 * properties in a fixed order. Match stops at the first failing property, or combines every
 * successful property result into one. MultiMatchCompound threads a current match state through
 * nested loops over each property's alternatives and yields every state that survives all
 * properties. GenerateMatchinePattern writes the same structure as text, with property clauses
 * joined by "&"; optional properties go through an OptionMatcher whose Specified flag must agree
 * with whether the node has a value.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Sybase.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class SyDmlTableFactorMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Writes "(SyDmlTableFactor _: (" followed by three "&amp;"-joined property clauses
			/// and then "))". The opening groups come from the appends at 16, 18 and 19 plus each
			/// clause's own "(", and they are closed by each clause's ")" and the final two
			/// appends, so adding or removing a clause needs a matching pair.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"SyDmlTableFactor _");
				builder.Append(@": (");
				builder.Append(@"(");
				// The head binds the node to `_`, so each clause names its property as a path from
				// `_`.
				builder.Append(@"@`_.DmlTableFactorSource` :");
				// The sub-matcher appends its own pattern text straight into the shared builder,
				// which places it inside this clause's parentheses.
				DmlTableFactorSourcePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				// "&" separates clauses only; none is written after the last clause, so a new
				// clause needs its own separator before it.
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.TableVersionName` :");
				TableVersionNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.Options` :");
				OptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(@")");

			}
		}




		/// <summary>
		/// Matches SyForceIndex nodes whose single required compound property IndexName satisfies
		/// the sub-matcher given at construction.
		/// </summary>
		public class SyForceIndexMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Set once by the constructor and used by Match, MultiMatchCompound and
			/// GenerateMatchinePattern alike.
			/// </summary>
			private IMatcher IndexNamePropMatcher;

			public SyForceIndexMatcher(IMatcher IndexNamePropMatcher)
			{
				this.IndexNamePropMatcher = IndexNamePropMatcher;
			}

			/// <summary>
			/// Any other node type gives MatchResult.Fail. For a SyForceIndex the result starts as
			/// a plain success and takes on IndexName's result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult _result;
				if ((compound is SyForceIndex _SyForceIndex))
				{
					_result = new MatchResult(true);
					IMatchResult _compoundMatchResult;
					_compoundMatchResult = IndexNamePropMatcher.MatchCompound(_SyForceIndex.@IndexName);
					// A failing sub-result is returned as it is rather than replaced with
					// MatchResult.Fail, so the caller sees the property matcher's own failure.
					if (!(_compoundMatchResult.Success))
						return _compoundMatchResult;
					;
					_result = _result.Combine(_compoundMatchResult);
				}
				else
				{
					_result = MatchResult.Fail;
				}
				return _result;
			}

			/// <summary>
			/// Takes currBs as the starting state and yields one state for each alternative the
			/// IndexName matcher produces from it. A node of another type yields an empty sequence
			/// rather than a failure value.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult _multiResult;
				_multiResult = currBs;
				if ((compound is SyForceIndex _SyForceIndex))
				{
					// The argument _multiResult is evaluated once when the call starts, so
					// reassigning it inside the loop does not change the state the later
					// alternatives are built from.
					foreach (IMatchResult _compMatchResult in IndexNamePropMatcher.MultiMatchCompound(_SyForceIndex.@IndexName, _multiResult, ctxt))
					{
						_multiResult = _compMatchResult;
						yield return _multiResult;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"SyForceIndex _");
				builder.Append(@": (");
				builder.Append(@"(");
				builder.Append(@"@`_.IndexName` :");
				IndexNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(@")");

			}
		}




		/// <summary>
		/// Matches on node type alone, because SyKeyJoin has no property tested here.
		/// </summary>
		public class SyKeyJoinMatcher : BaseTypeMatcher
		{
			public SyKeyJoinMatcher()
			{
			}

			/// <summary>
			/// Succeeds with a bare success result for any SyKeyJoin, and fails for every other
			/// node.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult _result;
				if ((compound is SyKeyJoin _SyKeyJoin))
				{
					_result = new MatchResult(true);
				}
				else
				{
					_result = MatchResult.Fail;
				}
				return _result;
			}

			/// <summary>
			/// Yields currBs unchanged exactly once for a SyKeyJoin, and nothing for other nodes.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult _multiResult;
				_multiResult = currBs;
				if ((compound is SyKeyJoin _SyKeyJoin))
				{
					yield return _multiResult;
				}
			}

			/// <summary>
			/// Writes "(SyKeyJoin _)" with no ": (...)" property section, because there are no
			/// clauses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"SyKeyJoin _");
				builder.Append(@")");

			}
		}




		/// <summary>
		/// Type-only matcher: every SyNoneTableVersionName matches, and no properties are examined
		/// or bound.
		/// </summary>
		public class SyNoneTableVersionNameMatcher : BaseTypeMatcher
		{
			public SyNoneTableVersionNameMatcher()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult _result;
				if ((compound is SyNoneTableVersionName _SyNoneTableVersionName))
				{
					_result = new MatchResult(true);
				}
				else
				{
					_result = MatchResult.Fail;
				}
				return _result;
			}

			/// <summary>
			/// Passes the incoming state through unchanged once when the type matches, and yields
			/// nothing otherwise.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult _multiResult;
				_multiResult = currBs;
				if ((compound is SyNoneTableVersionName _SyNoneTableVersionName))
				{
					yield return _multiResult;
				}
			}

			/// <summary>
			/// The pattern is only the type head "(SyNoneTableVersionName _)".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"SyNoneTableVersionName _");
				builder.Append(@")");

			}
		}




		/// <summary>
		/// Matches SyOldFinalTableVersionName nodes on four optional properties in this order: Old
		/// and Final are tested as atoms, AsClause and AsClause2 as compounds.
		/// </summary>
		public class SyOldFinalTableVersionNameMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Each OptionMatcher pairs Specified, which says whether the pattern expects the
			/// property to be present, with Matcher, which is used only when both the node and the
			/// pattern have a value.
			/// </summary>
			private OptionMatcher OldPropMatcher;
			private OptionMatcher AsClausePropMatcher;
			private OptionMatcher FinalPropMatcher;
			private OptionMatcher AsClause2PropMatcher;

			public SyOldFinalTableVersionNameMatcher(OptionMatcher OldPropMatcher, OptionMatcher AsClausePropMatcher, OptionMatcher FinalPropMatcher, OptionMatcher AsClause2PropMatcher)
			{
				this.OldPropMatcher = OldPropMatcher;
				this.AsClausePropMatcher = AsClausePropMatcher;
				this.FinalPropMatcher = FinalPropMatcher;
				this.AsClause2PropMatcher = AsClause2PropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult _result;
				if ((compound is SyOldFinalTableVersionName _SyOldFinalTableVersionName))
				{
					_result = new MatchResult(true);
					IMatchResult _optionMatchResult;
					// Three cases per optional property. If the node has Old and the pattern
					// specifies it, the value is matched. If neither has it, the result is a plain
					// success. If only one side has it, for example a node with Old against a
					// pattern that omits it, the result is MatchResult.Fail.
					if (_SyOldFinalTableVersionName.@Old.HasValue && OldPropMatcher.Specified)
						_optionMatchResult = OldPropMatcher.Matcher.MatchAtom(_SyOldFinalTableVersionName.@Old.Value);
					else if (!_SyOldFinalTableVersionName.@Old.HasValue && !OldPropMatcher.Specified)
						_optionMatchResult = new MatchResult(true);
					else
						_optionMatchResult = MatchResult.Fail;
					;
					// Returning here stops at the first failing property, so later properties are
					// never evaluated once one fails.
					if (!(_optionMatchResult.Success))
						return _optionMatchResult;
					;
					// Each successful property result is folded into _result, in property order,
					// before the next property is tested.
					_result = _result.Combine(_optionMatchResult);
					if (_SyOldFinalTableVersionName.@AsClause.HasValue && AsClausePropMatcher.Specified)
						_optionMatchResult = AsClausePropMatcher.Matcher.MatchCompound(_SyOldFinalTableVersionName.@AsClause.Value);
					else if (!_SyOldFinalTableVersionName.@AsClause.HasValue && !AsClausePropMatcher.Specified)
						_optionMatchResult = new MatchResult(true);
					else
						_optionMatchResult = MatchResult.Fail;
					;
					if (!(_optionMatchResult.Success))
						return _optionMatchResult;
					;
					_result = _result.Combine(_optionMatchResult);
					if (_SyOldFinalTableVersionName.@Final.HasValue && FinalPropMatcher.Specified)
						_optionMatchResult = FinalPropMatcher.Matcher.MatchAtom(_SyOldFinalTableVersionName.@Final.Value);
					else if (!_SyOldFinalTableVersionName.@Final.HasValue && !FinalPropMatcher.Specified)
						_optionMatchResult = new MatchResult(true);
					else
						_optionMatchResult = MatchResult.Fail;
					;
					if (!(_optionMatchResult.Success))
						return _optionMatchResult;
					;
					_result = _result.Combine(_optionMatchResult);
					if (_SyOldFinalTableVersionName.@AsClause2.HasValue && AsClause2PropMatcher.Specified)
						_optionMatchResult = AsClause2PropMatcher.Matcher.MatchCompound(_SyOldFinalTableVersionName.@AsClause2.Value);
					else if (!_SyOldFinalTableVersionName.@AsClause2.HasValue && !AsClause2PropMatcher.Specified)
						_optionMatchResult = new MatchResult(true);
					else
						_optionMatchResult = MatchResult.Fail;
					;
					if (!(_optionMatchResult.Success))
						return _optionMatchResult;
					;
					_result = _result.Combine(_optionMatchResult);
				}
				else
				{
					_result = MatchResult.Fail;
				}
				return _result;
			}

			/// <summary>
			/// The nesting follows Match's property order, and each level starts from the state
			/// produced by the level above. If Old yields 2 alternatives, AsClause yields 3 for
			/// each, and Final and AsClause2 yield 1 each, the method yields 6 states.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult _multiResult;
				_multiResult = currBs;
				if ((compound is SyOldFinalTableVersionName _SyOldFinalTableVersionName))
				{
					IEnumerable<IMatchResult> _oldResults;
					if (_SyOldFinalTableVersionName.@Old.HasValue && OldPropMatcher.Specified)
						_oldResults = OldPropMatcher.Matcher.MultiMatchAtom(_SyOldFinalTableVersionName.@Old.Value, _multiResult, ctxt);
					else if (!_SyOldFinalTableVersionName.@Old.HasValue && !OldPropMatcher.Specified)
						_oldResults = MatchResult.SingleElementSequence(_multiResult);
					else
						yield break;
					foreach (IMatchResult _oldMatchResult in _oldResults)
					{
						_multiResult = _oldMatchResult;
						IEnumerable<IMatchResult> _asClauseResults;
						if (_SyOldFinalTableVersionName.@AsClause.HasValue && AsClausePropMatcher.Specified)
							_asClauseResults = AsClausePropMatcher.Matcher.MultiMatchCompound(_SyOldFinalTableVersionName.@AsClause.Value, _multiResult, ctxt);
						else if (!_SyOldFinalTableVersionName.@AsClause.HasValue && !AsClausePropMatcher.Specified)
							_asClauseResults = MatchResult.SingleElementSequence(_multiResult);
						else
							yield break;
						foreach (IMatchResult _asClauseMatchResult in _asClauseResults)
						{
							_multiResult = _asClauseMatchResult;
							IEnumerable<IMatchResult> _finalResults;
							if (_SyOldFinalTableVersionName.@Final.HasValue && FinalPropMatcher.Specified)
								_finalResults = FinalPropMatcher.Matcher.MultiMatchAtom(_SyOldFinalTableVersionName.@Final.Value, _multiResult, ctxt);
							else if (!_SyOldFinalTableVersionName.@Final.HasValue && !FinalPropMatcher.Specified)
								_finalResults = MatchResult.SingleElementSequence(_multiResult);
							else
								yield break;
							foreach (IMatchResult _finalMatchResult in _finalResults)
							{
								_multiResult = _finalMatchResult;
								IEnumerable<IMatchResult> _asClause2Results;
								if (_SyOldFinalTableVersionName.@AsClause2.HasValue && AsClause2PropMatcher.Specified)
									_asClause2Results = AsClause2PropMatcher.Matcher.MultiMatchCompound(_SyOldFinalTableVersionName.@AsClause2.Value, _multiResult, ctxt);
								else if (!_SyOldFinalTableVersionName.@AsClause2.HasValue && !AsClause2PropMatcher.Specified)
									_asClause2Results = MatchResult.SingleElementSequence(_multiResult);
								else
									yield break;
								foreach (IMatchResult _asClause2MatchResult in _asClause2Results)
								{
									_multiResult = _asClause2MatchResult;
									// Only states that have passed all four properties reach this
									// point, and each one is yielded as a separate alternative.
									yield return _multiResult;
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes four "&amp;"-joined clauses in the same order Match tests them. Each
			/// OptionMatcher writes its own text, which covers both the present and the absent
			/// case.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"SyOldFinalTableVersionName _");
				builder.Append(@": (");
				builder.Append(@"(");
				builder.Append(@"@`_.Old` :");
				OldPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.AsClause` :");
				AsClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.Final` :");
				FinalPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.AsClause2` :");
				AsClause2PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(@")");

			}
		}




		/// <summary>
		/// Matches SyOpenStringTableFactor nodes on eight properties. FileValue is an atom;
		/// StringExpression and AsCorrelationName are required compounds; Table, TableName and
		/// ScanningOption are optional; Columns and Options are sequences.
		/// </summary>
		public class SyOpenStringTableFactorMatcher : BaseTypeMatcher
		{
			private IMatcher FileValuePropMatcher;
			private IMatcher StringExpressionPropMatcher;
			private OptionMatcher TablePropMatcher;
			private OptionMatcher TableNamePropMatcher;
			/// <summary>
			/// Sequence matchers are typed by element kind and are always started at index 0 of the
			/// node's list.
			/// </summary>
			private ISeqMatcher<SqlColumnDefinition> ColumnsPropMatcher;
			private OptionMatcher ScanningOptionPropMatcher;
			private IMatcher AsCorrelationNamePropMatcher;
			private ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;

			public SyOpenStringTableFactorMatcher(IMatcher FileValuePropMatcher, IMatcher StringExpressionPropMatcher, OptionMatcher TablePropMatcher, OptionMatcher TableNamePropMatcher, ISeqMatcher<SqlColumnDefinition> ColumnsPropMatcher, OptionMatcher ScanningOptionPropMatcher, IMatcher AsCorrelationNamePropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
			{
				this.FileValuePropMatcher = FileValuePropMatcher;
				this.StringExpressionPropMatcher = StringExpressionPropMatcher;
				this.TablePropMatcher = TablePropMatcher;
				this.TableNamePropMatcher = TableNamePropMatcher;
				this.ColumnsPropMatcher = ColumnsPropMatcher;
				this.ScanningOptionPropMatcher = ScanningOptionPropMatcher;
				this.AsCorrelationNamePropMatcher = AsCorrelationNamePropMatcher;
				this.OptionsPropMatcher = OptionsPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult _result;
				if ((compound is SyOpenStringTableFactor _SyOpenStringTableFactor))
				{
					_result = new MatchResult(true);
					IMatchResult _atomMatchResult;
					// FileValue is tested first, as an atom, so a failure here skips every other
					// property.
					_atomMatchResult = FileValuePropMatcher.MatchAtom(_SyOpenStringTableFactor.@FileValue);
					if (!(_atomMatchResult.Success))
						return _atomMatchResult;
					;
					_result = _result.Combine(_atomMatchResult);
					IMatchResult _compoundMatchResult;
					_compoundMatchResult = StringExpressionPropMatcher.MatchCompound(_SyOpenStringTableFactor.@StringExpression);
					if (!(_compoundMatchResult.Success))
						return _compoundMatchResult;
					;
					_result = _result.Combine(_compoundMatchResult);
					IMatchResult _optionMatchResult;
					// Table is optional and matched as an atom, while TableName below is optional
					// and matched as a compound; both follow the presence rule where a one-sided
					// value fails.
					if (_SyOpenStringTableFactor.@Table.HasValue && TablePropMatcher.Specified)
						_optionMatchResult = TablePropMatcher.Matcher.MatchAtom(_SyOpenStringTableFactor.@Table.Value);
					else if (!_SyOpenStringTableFactor.@Table.HasValue && !TablePropMatcher.Specified)
						_optionMatchResult = new MatchResult(true);
					else
						_optionMatchResult = MatchResult.Fail;
					;
					if (!(_optionMatchResult.Success))
						return _optionMatchResult;
					;
					_result = _result.Combine(_optionMatchResult);
					if (_SyOpenStringTableFactor.@TableName.HasValue && TableNamePropMatcher.Specified)
						_optionMatchResult = TableNamePropMatcher.Matcher.MatchCompound(_SyOpenStringTableFactor.@TableName.Value);
					else if (!_SyOpenStringTableFactor.@TableName.HasValue && !TableNamePropMatcher.Specified)
						_optionMatchResult = new MatchResult(true);
					else
						_optionMatchResult = MatchResult.Fail;
					;
					if (!(_optionMatchResult.Success))
						return _optionMatchResult;
					;
					_result = _result.Combine(_optionMatchResult);
					IMatchResult _seqMatchResult;
					// Starting at position 0 applies the sequence matcher to the whole Columns
					// list from its first element.
					_seqMatchResult = ColumnsPropMatcher.Match(0, _SyOpenStringTableFactor.@Columns);
					if (!(_seqMatchResult.Success))
						return _seqMatchResult;
					;
					_result = _result.Combine(_seqMatchResult);
					if (_SyOpenStringTableFactor.@ScanningOption.HasValue && ScanningOptionPropMatcher.Specified)
						_optionMatchResult = ScanningOptionPropMatcher.Matcher.MatchCompound(_SyOpenStringTableFactor.@ScanningOption.Value);
					else if (!_SyOpenStringTableFactor.@ScanningOption.HasValue && !ScanningOptionPropMatcher.Specified)
						_optionMatchResult = new MatchResult(true);
					else
						_optionMatchResult = MatchResult.Fail;
					;
					if (!(_optionMatchResult.Success))
						return _optionMatchResult;
					;
					_result = _result.Combine(_optionMatchResult);
					// AsCorrelationName is required, so it goes straight to MatchCompound with no
					// presence check, unlike the optional properties before it.
					_compoundMatchResult = AsCorrelationNamePropMatcher.MatchCompound(_SyOpenStringTableFactor.@AsCorrelationName);
					if (!(_compoundMatchResult.Success))
						return _compoundMatchResult;
					;
					_result = _result.Combine(_compoundMatchResult);
					// Options is the last property tested, and its result is the last one combined
					// before _result is returned.
					_seqMatchResult = OptionsPropMatcher.Match(0, _SyOpenStringTableFactor.@Options);
					if (!(_seqMatchResult.Success))
						return _seqMatchResult;
					;
					_result = _result.Combine(_seqMatchResult);
				}
				else
				{
					_result = MatchResult.Fail;
				}
				return _result;
			}

			/// <summary>
			/// Eight nested levels in the same order as Match, each starting from the state left by
			/// the level above. A level that yields no alternatives prunes only its branch, while a
			/// presence mismatch on an optional property ends the whole enumeration.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult _multiResult;
				_multiResult = currBs;
				if ((compound is SyOpenStringTableFactor _SyOpenStringTableFactor))
				{
					foreach (IMatchResult _atomMatchResult in FileValuePropMatcher.MultiMatchAtom(_SyOpenStringTableFactor.@FileValue, _multiResult, ctxt))
					{
						_multiResult = _atomMatchResult;
						foreach (IMatchResult _compoundMatchResult in StringExpressionPropMatcher.MultiMatchCompound(_SyOpenStringTableFactor.@StringExpression, _multiResult, ctxt))
						{
							_multiResult = _compoundMatchResult;
							IEnumerable<IMatchResult> _tableResults;
							if (_SyOpenStringTableFactor.@Table.HasValue && TablePropMatcher.Specified)
								_tableResults = TablePropMatcher.Matcher.MultiMatchAtom(_SyOpenStringTableFactor.@Table.Value, _multiResult, ctxt);
							else if (!_SyOpenStringTableFactor.@Table.HasValue && !TablePropMatcher.Specified)
								_tableResults = MatchResult.SingleElementSequence(_multiResult);
							else
								yield break;
							foreach (IMatchResult _tableMatchResult in _tableResults)
							{
								_multiResult = _tableMatchResult;
								IEnumerable<IMatchResult> _tableNameResults;
								if (_SyOpenStringTableFactor.@TableName.HasValue && TableNamePropMatcher.Specified)
									_tableNameResults = TableNamePropMatcher.Matcher.MultiMatchCompound(_SyOpenStringTableFactor.@TableName.Value, _multiResult, ctxt);
								else if (!_SyOpenStringTableFactor.@TableName.HasValue && !TableNamePropMatcher.Specified)
									_tableNameResults = MatchResult.SingleElementSequence(_multiResult);
								else
									yield break;
								foreach (IMatchResult _tableNameMatchResult in _tableNameResults)
								{
									_multiResult = _tableNameMatchResult;
									// A sequence matcher can produce zero or more states for one
									// input state, so this level can multiply or cut off the
									// branches below it.
									foreach (IMatchResult _columnsMatchResult in ColumnsPropMatcher.MultiMatch(0, _SyOpenStringTableFactor.@Columns, _multiResult, ctxt))
									{
										_multiResult = _columnsMatchResult;
										IEnumerable<IMatchResult> _scanningOptionResults;
										if (_SyOpenStringTableFactor.@ScanningOption.HasValue && ScanningOptionPropMatcher.Specified)
											_scanningOptionResults = ScanningOptionPropMatcher.Matcher.MultiMatchCompound(_SyOpenStringTableFactor.@ScanningOption.Value, _multiResult, ctxt);
										else if (!_SyOpenStringTableFactor.@ScanningOption.HasValue && !ScanningOptionPropMatcher.Specified)
											_scanningOptionResults = MatchResult.SingleElementSequence(_multiResult);
										else
											yield break;
										foreach (IMatchResult _scanningOptionMatchResult in _scanningOptionResults)
										{
											_multiResult = _scanningOptionMatchResult;
											// The correlation-name alternatives are nested inside
											// the scanning-option loop, so every alternative of
											// one is paired with every alternative of the other.
											foreach (IMatchResult _correlationMatchResult in AsCorrelationNamePropMatcher.MultiMatchCompound(_SyOpenStringTableFactor.@AsCorrelationName, _multiResult, ctxt))
											{
												_multiResult = _correlationMatchResult;
												foreach (IMatchResult _optionsMatchResult in OptionsPropMatcher.MultiMatch(0, _SyOpenStringTableFactor.@Options, _multiResult, ctxt))
												{
													_multiResult = _optionsMatchResult;
													// Only states that have passed through all eight
													// property levels are yielded.
													yield return _multiResult;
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
			/// Writes eight clauses in Match's order. Optional and sequence matchers write their
			/// own text inside each clause's parentheses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"SyOpenStringTableFactor _");
				builder.Append(@": (");
				builder.Append(@"(");
				builder.Append(@"@`_.FileValue` :");
				FileValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.StringExpression` :");
				StringExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.Table` :");
				TablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.TableName` :");
				TableNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.Columns` :");
				ColumnsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.ScanningOption` :");
				ScanningOptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.AsCorrelationName` :");
				AsCorrelationNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.Options` :");
				OptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(@")");

			}
		}




		/// <summary>
		/// Matches SyScanningOption nodes by applying one sequence matcher to their ScanOptions
		/// list.
		/// </summary>
		public class SyScanningOptionMatcher : BaseTypeMatcher
		{
			private ISeqMatcher<ISyScanOption> ScanOptionsPropMatcher;

			public SyScanningOptionMatcher(ISeqMatcher<ISyScanOption> ScanOptionsPropMatcher)
			{
				this.ScanOptionsPropMatcher = ScanOptionsPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult _result;
				if ((compound is SyScanningOption _SyScanningOption))
				{
					_result = new MatchResult(true);
					IMatchResult _seqMatchResult;
					// The whole ScanOptions list is matched from index 0. On failure the sequence
					// matcher's own result is returned instead of MatchResult.Fail.
					_seqMatchResult = ScanOptionsPropMatcher.Match(0, _SyScanningOption.@ScanOptions);
					if (!(_seqMatchResult.Success))
						return _seqMatchResult;
					;
					_result = _result.Combine(_seqMatchResult);
				}
				else
				{
					_result = MatchResult.Fail;
				}
				return _result;
			}

			/// <summary>
			/// Yields each state the sequence matcher produces from currBs, and nothing for a node
			/// of another type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult _multiResult;
				_multiResult = currBs;
				if ((compound is SyScanningOption _SyScanningOption))
				{
					foreach (IMatchResult _seqMatchResult in ScanOptionsPropMatcher.MultiMatch(0, _SyScanningOption.@ScanOptions, _multiResult, ctxt))
					{
						_multiResult = _seqMatchResult;
						yield return _multiResult;
					}
				}
			}

			/// <summary>
			/// Writes a single ScanOptions clause inside the ": (...)" section.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"SyScanningOption _");
				builder.Append(@": (");
				builder.Append(@"(");
				builder.Append(@"@`_.ScanOptions` :");
				ScanOptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(@")");

			}
		}




		/// <summary>
		/// Type-only matcher: any SyMessageClientDestination matches, and no properties are bound.
		/// </summary>
		public class SyMessageClientDestinationMatcher : BaseTypeMatcher
		{
			public SyMessageClientDestinationMatcher()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult _result;
				if ((compound is SyMessageClientDestination _SyMessageClientDestination))
				{
					_result = new MatchResult(true);
				}
				else
				{
					_result = MatchResult.Fail;
				}
				return _result;
			}

			/// <summary>
			/// Yields the incoming state once on a type match, and an empty sequence otherwise.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult _multiResult;
				_multiResult = currBs;
				if ((compound is SyMessageClientDestination _SyMessageClientDestination))
				{
					yield return _multiResult;
				}
			}

			/// <summary>
			/// The pattern is the bare type head, with no property section.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"SyMessageClientDestination _");
				builder.Append(@")");

			}
		}




		public partial class SyMessageClientTypeMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Tests the MessageType property as an atom, and is supplied by the constructor.
			/// </summary>
			private IMatcher MessageTypePropMatcher;

			public SyMessageClientTypeMatcher(IMatcher MessageTypePropMatcher)
			{
				this.MessageTypePropMatcher = MessageTypePropMatcher;
			}

			/// <summary>
			/// A non-SyMessageClientType node fails outright. Otherwise MessageType is matched, and
			/// either its failing result is returned or its success is combined into the result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult _result;
				if ((compound is SyMessageClientType _SyMessageClientType))
				{
					_result = new MatchResult(true);
					IMatchResult _atomMatchResult;
					_atomMatchResult = MessageTypePropMatcher.MatchAtom(_SyMessageClientType.@MessageType);
					if (!(_atomMatchResult.Success))
						return _atomMatchResult;
					;
					_result = _result.Combine(_atomMatchResult);
				}
				else
				{
					_result = MatchResult.Fail;
				}
				return _result;
			}
		}
	}
}
