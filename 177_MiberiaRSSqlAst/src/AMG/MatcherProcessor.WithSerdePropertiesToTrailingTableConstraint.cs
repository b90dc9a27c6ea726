/*
 * Matchers for several AST node types check that a compound is the expected node type and then
 * match each of its properties, in declared order, against a child matcher. Match gives one
 * combined result and stops at the first property that fails. MultiMatchCompound lazily lists
 * every way the whole node can match. It does this with nested loops that carry the current result
 * from one property into the next, so each yielded result holds the bindings of every property.
 * GenerateMatchinePattern writes the same structure as text: the type name, the wildcard `_`, and
 * one `@`_.Prop` :` clause per property, with clauses joined by `&`. An optional property matches
 * only when the value's presence agrees with whether its pattern was specified.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;


namespace Miberia.RS.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor: BaseMatcherProcessor {
		public partial class RSRowFormatSerdeMatcher: BaseTypeMatcher {
			/// <summary>
			/// Returns Fail for any compound that is not an RSRowFormatSerde. Otherwise it starts
			/// from a success and folds in each property's result with Combine. When a property
			/// fails, that child's own failing result is returned, not the generic Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult res = null;
				if (compound is RSRowFormatSerde) {
					var elem = (RSRowFormatSerde) compound;
					res = new MatchResult(true);
					// match SerdeName
					var r0 = SerdeNamePropMatcher.MatchCompound(elem.SerdeName);
					// An early return here means WithSerdeProperties is never examined when
					// SerdeName fails to match.
					if (!r0.Success) return r0;
					res = res.Combine(r0);
					// match WithSerdeProperties:RSWithSerdeProperties?
					if (elem.WithSerdeProperties.HasValue && WithSerdePropertiesPropMatcher.Specified) r0 = WithSerdePropertiesPropMatcher.Matcher.MatchCompound(elem.WithSerdeProperties.Value);
					else if (!elem.WithSerdeProperties.HasValue && !WithSerdePropertiesPropMatcher.Specified) r0 = new MatchResult(true);
					else r0 = MatchResult.Fail;
					// The three-way choice above is the optional-property rule. A present value
					// with a specified pattern is matched against the pattern, and an absent value
					// with no pattern is a trivial success. Any mismatch fails: a present value
					// with no pattern fails, and so does an absent value when a pattern was given.
					if (!r0.Success) return r0;
					res = res.Combine(r0);
				} else res = MatchResult.Fail;
				return res;
			}
			/// <summary>
			/// A lazy generator that yields nothing for a compound of another type. For each way
			/// SerdeName can match, starting from currBs, it matches WithSerdeProperties from that
			/// result and yields every complete result.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var res = currBs;
				if (compound is RSRowFormatSerde) {
					var elem = (RSRowFormatSerde) compound;
					// match SerdeName
					foreach (var r0 in SerdeNamePropMatcher.MultiMatchCompound(elem.SerdeName, res, ctxt)) {
						// res is reset for each SerdeName alternative, so the WithSerdeProperties
						// match always builds on that alternative's bindings and not on an earlier
						// branch's result.
						res = r0;
						// match WithSerdeProperties:RSWithSerdeProperties?
						System.Collections.Generic.IEnumerable<IMatchResult> r1;
						// The presence check depends only on elem and on whether the matcher was
						// specified, never on res. So the break below exits on the first SerdeName
						// alternative, before anything is yielded, and the sequence ends up empty,
						// just as Match fails.
						if (elem.WithSerdeProperties.HasValue && WithSerdePropertiesPropMatcher.Specified) r1 = WithSerdePropertiesPropMatcher.Matcher.MultiMatchCompound(elem.WithSerdeProperties.Value, res, ctxt);
						else if (!elem.WithSerdeProperties.HasValue && !WithSerdePropertiesPropMatcher.Specified) r1 = MatchResult.SingleElementSequence(res);
						else break;
						foreach (var r2 in r1) {
							res = r2;
							yield return res;
						}
					}
				}
			}
			/// <summary>
			/// For example, with child patterns A and B this writes "(RSRowFormatSerde _:
			/// ((@`_.SerdeName` :A)&amp;(@`_.WithSerdeProperties` :B)))". The two openings here are
			/// closed by the last two Appends.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("RSRowFormatSerde");
				builder.Append(" _");
				builder.Append(": (");
				// match SerdeName
				builder.Append("(");
				builder.Append("@`_.SerdeName`");
				builder.Append(" :");
				SerdeNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// match WithSerdeProperties:RSWithSerdeProperties?
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.WithSerdeProperties`");
				builder.Append(" :");
				WithSerdePropertiesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches RSWithSerdeProperties nodes on their single Properties child.
		/// </summary>
		public class RSWithSerdePropertiesMatcher: BaseTypeMatcher {
			/// <summary>
			/// Supplied at construction. Match, MultiMatchCompound and GenerateMatchinePattern all
			/// delegate to it.
			/// </summary>
			private IMatcher PropertiesPropMatcher;
			public RSWithSerdePropertiesMatcher(IMatcher PropertiesPropMatcher) {
				this.PropertiesPropMatcher = PropertiesPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				IMatchResult res = null;
				if (compound is RSWithSerdeProperties) {
					var elem = (RSWithSerdeProperties) compound;
					res = new MatchResult(true);
					// match Properties:SqlTablePropertyAssignments
					var r0 = PropertiesPropMatcher.MatchCompound(elem.Properties);
					if (!r0.Success) return r0;
					res = res.Combine(r0);
				} else res = MatchResult.Fail;
				return res;
			}
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var res = currBs;
				if (compound is RSWithSerdeProperties) {
					var elem = (RSWithSerdeProperties) compound;
					// match Properties:SqlTablePropertyAssignments
					foreach (var r0 in PropertiesPropMatcher.MultiMatchCompound(elem.Properties, res, ctxt)) {
						res = r0;
						yield return res;
					}
				}
			}
			/// <summary>
			/// Writes "(RSWithSerdeProperties _: ((@`_.Properties` :" followed by the child pattern
			/// and three closing parentheses.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("RSWithSerdeProperties");
				builder.Append(" _");
				builder.Append(": (");
				// match Properties:SqlTablePropertyAssignments
				builder.Append("(");
				builder.Append("@`_.Properties`");
				builder.Append(" :");
				PropertiesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Same single-property shape as the previous matcher, applied to RSLocation and its Path.
		/// </summary>
		public class RSLocationMatcher: BaseTypeMatcher {
			private IMatcher PathPropMatcher;
			public RSLocationMatcher(IMatcher PathPropMatcher) {
				this.PathPropMatcher = PathPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				IMatchResult res = null;
				if (compound is RSLocation) {
					var elem = (RSLocation) compound;
					res = new MatchResult(true);
					// match Path:SqlSingleQuotedString
					var r0 = PathPropMatcher.MatchCompound(elem.Path);
					if (!r0.Success) return r0;
					res = res.Combine(r0);
				} else res = MatchResult.Fail;
				return res;
			}
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var res = currBs;
				if (compound is RSLocation) {
					var elem = (RSLocation) compound;
					// match Path:SqlSingleQuotedString
					foreach (var r0 in PathPropMatcher.MultiMatchCompound(elem.Path, res, ctxt)) {
						res = r0;
						yield return res;
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("RSLocation");
				builder.Append(" _");
				builder.Append(": (");
				// match Path:SqlSingleQuotedString
				builder.Append("(");
				builder.Append("@`_.Path`");
				builder.Append(" :");
				PathPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Single-property matcher for RSPartitionedBy, delegating its Columns child.
		/// </summary>
		public class RSPartitionedByMatcher: BaseTypeMatcher {
			private IMatcher ColumnsPropMatcher;
			public RSPartitionedByMatcher(IMatcher ColumnsPropMatcher) {
				this.ColumnsPropMatcher = ColumnsPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				IMatchResult res = null;
				if (compound is RSPartitionedBy) {
					var elem = (RSPartitionedBy) compound;
					res = new MatchResult(true);
					// match Columns:SqlColumnNameList
					var r0 = ColumnsPropMatcher.MatchCompound(elem.Columns);
					if (!r0.Success) return r0;
					res = res.Combine(r0);
				} else res = MatchResult.Fail;
				return res;
			}
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var res = currBs;
				if (compound is RSPartitionedBy) {
					var elem = (RSPartitionedBy) compound;
					// match Columns:SqlColumnNameList
					foreach (var r0 in ColumnsPropMatcher.MultiMatchCompound(elem.Columns, res, ctxt)) {
						res = r0;
						yield return res;
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("RSPartitionedBy");
				builder.Append(" _");
				builder.Append(": (");
				// match Columns:SqlColumnNameList
				builder.Append("(");
				builder.Append("@`_.Columns`");
				builder.Append(" :");
				ColumnsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Single-property matcher for RSStoredAs, delegating FileFormat to the matcher given at
		/// construction.
		/// </summary>
		public class RSStoredAsMatcher: BaseTypeMatcher {
			private IMatcher FileFormatPropMatcher;
			public RSStoredAsMatcher(IMatcher FileFormatPropMatcher) {
				this.FileFormatPropMatcher = FileFormatPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				IMatchResult res = null;
				if (compound is RSStoredAs) {
					var elem = (RSStoredAs) compound;
					res = new MatchResult(true);
					// match FileFormat:RSFileFormat
					var r0 = FileFormatPropMatcher.MatchCompound(elem.FileFormat);
					if (!r0.Success) return r0;
					res = res.Combine(r0);
				} else res = MatchResult.Fail;
				return res;
			}
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var res = currBs;
				if (compound is RSStoredAs) {
					var elem = (RSStoredAs) compound;
					// match FileFormat:RSFileFormat
					foreach (var r0 in FileFormatPropMatcher.MultiMatchCompound(elem.FileFormat, res, ctxt)) {
						res = r0;
						yield return res;
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("RSStoredAs");
				builder.Append(" _");
				builder.Append(": (");
				// match FileFormat:RSFileFormat
				builder.Append("(");
				builder.Append("@`_.FileFormat`");
				builder.Append(" :");
				FileFormatPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Single-property matcher for RSTableProperties on its Parameters child.
		/// </summary>
		public class RSTablePropertiesMatcher: BaseTypeMatcher {
			private IMatcher ParametersPropMatcher;
			public RSTablePropertiesMatcher(IMatcher ParametersPropMatcher) {
				this.ParametersPropMatcher = ParametersPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				IMatchResult res = null;
				if (compound is RSTableProperties) {
					var elem = (RSTableProperties) compound;
					res = new MatchResult(true);
					// match Parameters:SqlTablePropertyAssignments
					var r0 = ParametersPropMatcher.MatchCompound(elem.Parameters);
					if (!r0.Success) return r0;
					res = res.Combine(r0);
				} else res = MatchResult.Fail;
				return res;
			}
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var res = currBs;
				if (compound is RSTableProperties) {
					var elem = (RSTableProperties) compound;
					// match Parameters:SqlTablePropertyAssignments
					foreach (var r0 in ParametersPropMatcher.MultiMatchCompound(elem.Parameters, res, ctxt)) {
						res = r0;
						yield return res;
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("RSTableProperties");
				builder.Append(" _");
				builder.Append(": (");
				// match Parameters:SqlTablePropertyAssignments
				builder.Append("(");
				builder.Append("@`_.Parameters`");
				builder.Append(" :");
				ParametersPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches RSAsSelectTableContent on five properties in order. Three of them are optional
		/// (ColumnNameList, Aas, WithOrWithoutData), one is a sequence (TableOptions), and one is
		/// required (TableSubquery).
		/// </summary>
		public class RSAsSelectTableContentMatcher: BaseTypeMatcher {
			/// <summary>
			/// Each OptionMatcher field provides Specified and Matcher. The optional-property rule
			/// uses them to check that presence agrees before any matching happens.
			/// </summary>
			private OptionMatcher ColumnNameListPropMatcher;
			/// <summary>
			/// A sequence matcher: it is asked to match the whole TableOptions list from a start
			/// index, not a single compound.
			/// </summary>
			private ISeqMatcher<ISqlCreateTableOption> TableOptionsPropMatcher;
			private OptionMatcher AasPropMatcher;
			private IMatcher TableSubqueryPropMatcher;
			private OptionMatcher WithOrWithoutDataPropMatcher;
			/// <summary>
			/// The matchers are stored as given and never replaced, so they are shared by all calls
			/// on this instance.
			/// </summary>
			public RSAsSelectTableContentMatcher(OptionMatcher ColumnNameListPropMatcher, ISeqMatcher<ISqlCreateTableOption> TableOptionsPropMatcher, OptionMatcher AasPropMatcher, IMatcher TableSubqueryPropMatcher, OptionMatcher WithOrWithoutDataPropMatcher) {
				this.ColumnNameListPropMatcher = ColumnNameListPropMatcher;
				this.TableOptionsPropMatcher = TableOptionsPropMatcher;
				this.AasPropMatcher = AasPropMatcher;
				this.TableSubqueryPropMatcher = TableSubqueryPropMatcher;
				this.WithOrWithoutDataPropMatcher = WithOrWithoutDataPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				IMatchResult res = null;
				if (compound is RSAsSelectTableContent) {
					var elem = (RSAsSelectTableContent) compound;
					res = new MatchResult(true);
					// match ColumnNameList:SqlColumnNameList?
					IMatchResult r0;
					// Same three-way optional rule as in RSRowFormatSerdeMatcher, applied to
					// ColumnNameList.
					if (elem.ColumnNameList.HasValue && ColumnNameListPropMatcher.Specified) r0 = ColumnNameListPropMatcher.Matcher.MatchCompound(elem.ColumnNameList.Value);
					else if (!elem.ColumnNameList.HasValue && !ColumnNameListPropMatcher.Specified) r0 = new MatchResult(true);
					else r0 = MatchResult.Fail;
					if (!r0.Success) return r0;
					res = res.Combine(r0);
					// match TableOptions:ISqlCreateTableOption+
					r0 = TableOptionsPropMatcher.Match(0, elem.TableOptions);
					if (!r0.Success) return r0;
					res = res.Combine(r0);
					// match Aas:SqlKeyword?
					if (elem.Aas.HasValue && AasPropMatcher.Specified) r0 = AasPropMatcher.Matcher.MatchAtom(elem.Aas.Value);
					else if (!elem.Aas.HasValue && !AasPropMatcher.Specified) r0 = new MatchResult(true);
					else r0 = MatchResult.Fail;
					if (!r0.Success) return r0;
					res = res.Combine(r0);
					// match TableSubquery:SqlSubquery
					r0 = TableSubqueryPropMatcher.MatchCompound(elem.TableSubquery);
					if (!r0.Success) return r0;
					res = res.Combine(r0);
					// match WithOrWithoutData:SqlDataFillingOption?
					if (elem.WithOrWithoutData.HasValue && WithOrWithoutDataPropMatcher.Specified) r0 = WithOrWithoutDataPropMatcher.Matcher.MatchCompound(elem.WithOrWithoutData.Value);
					else if (!elem.WithOrWithoutData.HasValue && !WithOrWithoutDataPropMatcher.Specified) r0 = new MatchResult(true);
					else r0 = MatchResult.Fail;
					// This is the last property, so passing here returns the combined result of
					// all five.
					if (!r0.Success) return r0;
					res = res.Combine(r0);
				} else res = MatchResult.Fail;
				return res;
			}
			/// <summary>
			/// The nesting follows property order, and each level starts from the result of the
			/// level above. For example, if ColumnNameList yields 2 results, TableOptions yields 3
			/// for each of them, and the rest yield 1 each, the caller receives 6 results.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var res = currBs;
				if (compound is RSAsSelectTableContent) {
					var elem = (RSAsSelectTableContent) compound;
					// match ColumnNameList:SqlColumnNameList?
					System.Collections.Generic.IEnumerable<IMatchResult> r0;
					if (elem.ColumnNameList.HasValue && ColumnNameListPropMatcher.Specified) r0 = ColumnNameListPropMatcher.Matcher.MultiMatchCompound(elem.ColumnNameList.Value, res, ctxt);
					else if (!elem.ColumnNameList.HasValue && !ColumnNameListPropMatcher.Specified) r0 = MatchResult.SingleElementSequence(res);
					else yield break;
					foreach (var r1 in r0) {
						res = r1;
						// match TableOptions:ISqlCreateTableOption+
						foreach (var r2 in TableOptionsPropMatcher.MultiMatch(0, elem.TableOptions, res, ctxt)) {
							res = r2;
							// match Aas:SqlKeyword?
							System.Collections.Generic.IEnumerable<IMatchResult> r3;
							// MultiMatchAtom is used for the same atom reason as in Match.
							if (elem.Aas.HasValue && AasPropMatcher.Specified) r3 = AasPropMatcher.Matcher.MultiMatchAtom(elem.Aas.Value, res, ctxt);
							else if (!elem.Aas.HasValue && !AasPropMatcher.Specified) r3 = MatchResult.SingleElementSequence(res);
							else yield break;
							foreach (var r4 in r3) {
								res = r4;
								// match TableSubquery:SqlSubquery
								foreach (var r5 in TableSubqueryPropMatcher.MultiMatchCompound(elem.TableSubquery, res, ctxt)) {
									res = r5;
									// match WithOrWithoutData:SqlDataFillingOption?
									System.Collections.Generic.IEnumerable<IMatchResult> r6;
									// The last optional check. As with the other two, a mismatch
									// is found on first arrival here, before any yield, and
									// empties the result.
									if (elem.WithOrWithoutData.HasValue && WithOrWithoutDataPropMatcher.Specified) r6 = WithOrWithoutDataPropMatcher.Matcher.MultiMatchCompound(elem.WithOrWithoutData.Value, res, ctxt);
									else if (!elem.WithOrWithoutData.HasValue && !WithOrWithoutDataPropMatcher.Specified) r6 = MatchResult.SingleElementSequence(res);
									else yield break;
									foreach (var r7 in r6) {
										res = r7;
										// Only this innermost yield produces results. Each one has
										// all five properties bound.
										yield return res;
									}
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes five clauses joined by `&amp;`, in the same order as Match: ColumnNameList,
			/// TableOptions, Aas, TableSubquery, WithOrWithoutData.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("RSAsSelectTableContent");
				builder.Append(" _");
				builder.Append(": (");
				// match ColumnNameList:SqlColumnNameList?
				builder.Append("(");
				builder.Append("@`_.ColumnNameList`");
				builder.Append(" :");
				// The OptionMatcher writes its own pattern text, so this method adds no marker for
				// optionality.
				ColumnNameListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// match TableOptions:ISqlCreateTableOption+
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TableOptions`");
				builder.Append(" :");
				TableOptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// match Aas:SqlKeyword?
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Aas`");
				builder.Append(" :");
				AasPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// match TableSubquery:SqlSubquery
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TableSubquery`");
				builder.Append(" :");
				TableSubqueryPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// match WithOrWithoutData:SqlDataFillingOption?
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.WithOrWithoutData`");
				builder.Append(" :");
				WithOrWithoutDataPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches RSTableElementListWithTrailingConstraints on two sequences: the table elements,
		/// then the trailing constraints.
		/// </summary>
		public class RSTableElementListWithTrailingConstraintsMatcher: BaseTypeMatcher {
			private ISeqMatcher<ISqlTableElement> TableElementsPropMatcher;
			/// <summary>
			/// The sequence matcher for the trailing constraints, whose elements are
			/// RSTrailingTableConstraint nodes.
			/// </summary>
			private ISeqMatcher<RSTrailingTableConstraint> TrailingConstraintsPropMatcher;
			public RSTableElementListWithTrailingConstraintsMatcher(ISeqMatcher<ISqlTableElement> TableElementsPropMatcher, ISeqMatcher<RSTrailingTableConstraint> TrailingConstraintsPropMatcher) {
				this.TableElementsPropMatcher = TableElementsPropMatcher;
				this.TrailingConstraintsPropMatcher = TrailingConstraintsPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				IMatchResult res = null;
				if (compound is RSTableElementListWithTrailingConstraints) {
					var elem = (RSTableElementListWithTrailingConstraints) compound;
					res = new MatchResult(true);
					// match TableElements:ISqlTableElement+
					var r0 = TableElementsPropMatcher.Match(0, elem.TableElements);
					if (!r0.Success) return r0;
					res = res.Combine(r0);
					// match TrailingConstraints:RSTrailingTableConstraint+
					r0 = TrailingConstraintsPropMatcher.Match(0, elem.TrailingConstraints);
					if (!r0.Success) return r0;
					res = res.Combine(r0);
				} else res = MatchResult.Fail;
				return res;
			}
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var res = currBs;
				if (compound is RSTableElementListWithTrailingConstraints) {
					var elem = (RSTableElementListWithTrailingConstraints) compound;
					// match TableElements:ISqlTableElement+
					foreach (var r0 in TableElementsPropMatcher.MultiMatch(0, elem.TableElements, res, ctxt)) {
						res = r0;
						// match TrailingConstraints:RSTrailingTableConstraint+
						foreach (var r1 in TrailingConstraintsPropMatcher.MultiMatch(0, elem.TrailingConstraints, res, ctxt)) {
							res = r1;
							yield return res;
						}
					}
				}
			}
			/// <summary>
			/// Writes "(RSTableElementListWithTrailingConstraints _: ((@`_.TableElements` :" with
			/// its sequence pattern, then the `&amp;`-joined TrailingConstraints clause.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("RSTableElementListWithTrailingConstraints");
				builder.Append(" _");
				builder.Append(": (");
				// match TableElements:ISqlTableElement+
				builder.Append("(");
				builder.Append("@`_.TableElements`");
				builder.Append(" :");
				TableElementsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// match TrailingConstraints:RSTrailingTableConstraint+
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TrailingConstraints`");
				builder.Append(" :");
				TrailingConstraintsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class RSTrailingTableConstraintMatcher: BaseTypeMatcher {
			/// <summary>
			/// The matcher for the Constraint child, set once in the constructor.
			/// </summary>
			private IMatcher ConstraintPropMatcher;
			public RSTrailingTableConstraintMatcher(IMatcher ConstraintPropMatcher) {
				this.ConstraintPropMatcher = ConstraintPropMatcher;
			}
			/// <summary>
			/// Here the node's only property, Constraint, is matched on its own. A failing child
			/// result is returned as is. Any other compound type gives Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult res = null;
				if (compound is RSTrailingTableConstraint) {
					var elem = (RSTrailingTableConstraint) compound;
					res = new MatchResult(true);
					// match Constraint:ISqlNamedTableConstraint
					var r0 = ConstraintPropMatcher.MatchCompound(elem.Constraint);
					if (!r0.Success) return r0;
					res = res.Combine(r0);
				} else res = MatchResult.Fail;
				return res;
			}
		}
	}
}
