/*
 * Matchers here test SQL syntax tree nodes against patterns, one node type per class, one property
 * at a time. Match checks the node's type, runs each property's sub-matcher in a fixed order,
 * stops at the first failure and folds each success into one combined result. MultiMatchCompound
 * lazily enumerates every combination of alternatives the sub-matchers produce, passing the state
 * reached for one property into the matcher for the next. GenerateMatchinePattern writes the same
 * pattern as text, with the properties joined by "&" in the order Match checks them. In the
 * natural qualified join, an optional property matches only when the node and the pattern agree on
 * whether it is present.
 */
namespace Miberia.AnsiSql.AST.AMG {

	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using Zenletia.Common.Tools.Matching;
	using System.CodeDom.Compiler;
	using System.Diagnostics.CodeAnalysis;

	public abstract partial class MatcherProcessor : BaseMatcherProcessor {
		public partial class SqlNaturalQualifiedJoinMatcher : BaseTypeMatcher {
			/// <summary>
			/// Any compound that is not a SqlNaturalQualifiedJoin gets MatchResult.Fail. Otherwise
			/// the six optional properties are checked in turn, and the first failing result is
			/// returned as it is. The caller therefore gets the sub-matcher's own failure rather
			/// than a generic one.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				if (compound is SqlNaturalQualifiedJoin t) {
					// Seeds the accumulator with an empty success so that each property's result
					// can be folded in with Combine.
					var result = (IMatchResult)new MatchResult(true);
					// Matching PartitionBy
					IMatchResult PartitionBy_result;
					// Presence must agree. If both the value and the pattern are present, the
					// sub-matcher decides. If both are absent, the property counts as a success. A
					// value without a pattern, or a pattern without a value, fails. For example, a
					// join with no PartitionBy, checked against a matcher that specifies one,
					// takes the last branch and the whole match fails.
					if (t.PartitionBy.HasValue && this.PartitionByPropMatcher.Specified) {
						PartitionBy_result = this.PartitionByPropMatcher.Matcher.MatchCompound(t.PartitionBy.Value);
					} else if (!t.PartitionBy.HasValue && !this.PartitionByPropMatcher.Specified) {
						PartitionBy_result = new MatchResult(true);
					} else {
						PartitionBy_result = MatchResult.Fail;
					};
					// Stops at the first failure, so later properties are never examined and their
					// sub-matchers are not called.
					if (!PartitionBy_result.Success) {
						return PartitionBy_result;
					};
					// Folds this property's success into the running result, so the final result
					// carries what every property contributed.
					result = result.Combine(PartitionBy_result);

					// Matching Natural
					IMatchResult Natural_result;
					if (t.Natural.HasValue && this.NaturalPropMatcher.Specified) {
						// Natural is matched with MatchAtom rather than MatchCompound, unlike the
						// other five optional properties of this node.
						Natural_result = this.NaturalPropMatcher.Matcher.MatchAtom(t.Natural.Value);
					} else if (!t.Natural.HasValue && !this.NaturalPropMatcher.Specified) {
						Natural_result = new MatchResult(true);
					} else {
						Natural_result = MatchResult.Fail;
					};
					if (!Natural_result.Success) {
						return Natural_result;
					};
					result = result.Combine(Natural_result);

					// Matching Type
					IMatchResult Type_result;
					if (t.Type.HasValue && this.TypePropMatcher.Specified) {
						Type_result = this.TypePropMatcher.Matcher.MatchCompound(t.Type.Value);
					} else if (!t.Type.HasValue && !this.TypePropMatcher.Specified) {
						Type_result = new MatchResult(true);
					} else {
						Type_result = MatchResult.Fail;
					};
					if (!Type_result.Success) {
						return Type_result;
					};
					result = result.Combine(Type_result);

					// Matching TableReference2
					IMatchResult TableReference2_result;
					if (t.TableReference2.HasValue && this.TableReference2PropMatcher.Specified) {
						TableReference2_result = this.TableReference2PropMatcher.Matcher.MatchCompound(t.TableReference2.Value);
					} else if (!t.TableReference2.HasValue && !this.TableReference2PropMatcher.Specified) {
						TableReference2_result = new MatchResult(true);
					} else {
						TableReference2_result = MatchResult.Fail;
					};
					if (!TableReference2_result.Success) {
						return TableReference2_result;
					};
					result = result.Combine(TableReference2_result);

					// Matching PartitionBy2
					IMatchResult PartitionBy2_result;
					if (t.PartitionBy2.HasValue && this.PartitionBy2PropMatcher.Specified) {
						PartitionBy2_result = this.PartitionBy2PropMatcher.Matcher.MatchCompound(t.PartitionBy2.Value);
					} else if (!t.PartitionBy2.HasValue && !this.PartitionBy2PropMatcher.Specified) {
						PartitionBy2_result = new MatchResult(true);
					} else {
						PartitionBy2_result = MatchResult.Fail;
					};
					if (!PartitionBy2_result.Success) {
						return PartitionBy2_result;
					};
					result = result.Combine(PartitionBy2_result);

					// Matching Specification
					IMatchResult Specification_result;
					if (t.Specification.HasValue && this.SpecificationPropMatcher.Specified) {
						Specification_result = this.SpecificationPropMatcher.Matcher.MatchCompound(t.Specification.Value);
					} else if (!t.Specification.HasValue && !this.SpecificationPropMatcher.Specified) {
						Specification_result = new MatchResult(true);
					} else {
						Specification_result = MatchResult.Fail;
					};
					if (!Specification_result.Success) {
						return Specification_result;
					};
					result = result.Combine(Specification_result);

					// Reached only when all six presence checks and sub-matches succeeded.
					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// This is an iterator, so nothing runs until the caller enumerates it. A compound of
			/// another type produces an empty sequence rather than a failure result. Each nesting
			/// level starts from the result reached by the level above it. Every yielded result is
			/// therefore one full combination, with one alternative per property, and the total
			/// count is the product of the counts at each level.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				// Holds the state handed in by the caller. Each loop reassigns it to the current
				// alternative before the next level starts, so state left by an exhausted inner
				// branch never reaches the next outer alternative.
				var result = currBs;
				if (compound is SqlNaturalQualifiedJoin t) {
					IEnumerable<IMatchResult> PartitionBy_result;
					if (t.PartitionBy.HasValue && this.PartitionByPropMatcher.Specified) {
						PartitionBy_result = this.PartitionByPropMatcher.Matcher.MultiMatchCompound(t.PartitionBy.Value, result, ctxt);
					} else if (!t.PartitionBy.HasValue && !this.PartitionByPropMatcher.Specified) {
						// When the property is absent on both sides, the incoming state passes
						// through unchanged as a one-element sequence, which keeps the nesting
						// uniform.
						PartitionBy_result = MatchResult.SingleElementSequence(result);
					} else {
						// A presence mismatch ends the enumeration with no results, mirroring
						// MatchResult.Fail in Match.
						yield break;
					}
					foreach (var PartitionBy_it in PartitionBy_result) {
						result = PartitionBy_it;
						IEnumerable<IMatchResult> Natural_result;
						if (t.Natural.HasValue && this.NaturalPropMatcher.Specified) {
							// MultiMatchAtom here pairs with the MatchAtom used for Natural in
							// Match.
							Natural_result = this.NaturalPropMatcher.Matcher.MultiMatchAtom(t.Natural.Value, result, ctxt);
						} else if (!t.Natural.HasValue && !this.NaturalPropMatcher.Specified) {
							Natural_result = MatchResult.SingleElementSequence(result);
						} else {
							// This leaves the PartitionBy loop. Nothing follows that loop, so the
							// enumeration ends just as it would with yield break.
							break;
						}
						foreach (var Natural_it in Natural_result) {
							result = Natural_it;
							IEnumerable<IMatchResult> Type_result;
							// The presence check is repeated on every pass through the enclosing
							// loops, but it depends only on the node and the matcher. A mismatch
							// at any level is therefore hit on the way to the first yield, before
							// anything is produced.
							if (t.Type.HasValue && this.TypePropMatcher.Specified) {
								Type_result = this.TypePropMatcher.Matcher.MultiMatchCompound(t.Type.Value, result, ctxt);
							} else if (!t.Type.HasValue && !this.TypePropMatcher.Specified) {
								Type_result = MatchResult.SingleElementSequence(result);
							} else {
								yield break;
							}
							foreach (var Type_it in Type_result) {
								result = Type_it;
								IEnumerable<IMatchResult> TableReference2_result;
								if (t.TableReference2.HasValue && this.TableReference2PropMatcher.Specified) {
									TableReference2_result = this.TableReference2PropMatcher.Matcher.MultiMatchCompound(t.TableReference2.Value, result, ctxt);
								} else if (!t.TableReference2.HasValue && !this.TableReference2PropMatcher.Specified) {
									TableReference2_result = MatchResult.SingleElementSequence(result);
								} else {
									yield break;
								}
								foreach (var TableReference2_it in TableReference2_result) {
									result = TableReference2_it;
									IEnumerable<IMatchResult> PartitionBy2_result;
									if (t.PartitionBy2.HasValue && this.PartitionBy2PropMatcher.Specified) {
										PartitionBy2_result = this.PartitionBy2PropMatcher.Matcher.MultiMatchCompound(t.PartitionBy2.Value, result, ctxt);
									} else if (!t.PartitionBy2.HasValue && !this.PartitionBy2PropMatcher.Specified) {
										PartitionBy2_result = MatchResult.SingleElementSequence(result);
									} else {
										yield break;
									}
									foreach (var PartitionBy2_it in PartitionBy2_result) {
										result = PartitionBy2_it;
										IEnumerable<IMatchResult> Specification_result;
										if (t.Specification.HasValue && this.SpecificationPropMatcher.Specified) {
											Specification_result = this.SpecificationPropMatcher.Matcher.MultiMatchCompound(t.Specification.Value, result, ctxt);
										} else if (!t.Specification.HasValue && !this.SpecificationPropMatcher.Specified) {
											Specification_result = MatchResult.SingleElementSequence(result);
										} else {
											yield break;
										}
										foreach (var Specification_it in Specification_result) {
											result = Specification_it;
											// Each yielded value is the state after all six
											// properties. A caller that stops enumerating early
											// leaves the remaining combinations unexplored.
											yield return result;
										}
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes the pattern as (SqlNaturalQualifiedJoin _: ((@`_.PartitionBy`
			/// :…)&amp;(@`_.Natural` :…)&amp;…&amp;(@`_.Specification` :…))). Each property's
			/// matcher writes its own sub-pattern in place of the ellipsis, and the properties
			/// appear in the same order Match checks them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SqlNaturalQualifiedJoin _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.PartitionBy` :");
				this.PartitionByPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Natural` :");
				this.NaturalPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Type` :");
				this.TypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TableReference2` :");
				this.TableReference2PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.PartitionBy2` :");
				this.PartitionBy2PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Specification` :");
				this.SpecificationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// Closes the property group opened by ": (" and then the outer parenthesis opened
				// first.
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SqlOnCondition nodes, which have one required property. Unlike the join matcher
		/// above, there is no presence check: the condition is always handed to the sub-matcher.
		/// </summary>
		public class SqlOnConditionMatcher : BaseTypeMatcher {
			/// <summary>
			///Matching pattern for Prop Condition
			/// </summary>
			private IMatcher ConditionPropMatcher;

			public SqlOnConditionMatcher(IMatcher ConditionPropMatcher) {
				this.ConditionPropMatcher = ConditionPropMatcher;
			}

			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				if (compound is SqlOnCondition t) {
					var result = (IMatchResult)new MatchResult(true);
					// Matching Condition
					var Condition_result = this.ConditionPropMatcher.MatchCompound(t.Condition);
					if (!Condition_result.Success) {
						return Condition_result;
					};
					result = result.Combine(Condition_result);

					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Yields one result for each alternative the condition matcher produces from the
			/// caller's state. A node of another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var result = currBs;
				if (compound is SqlOnCondition t) {
					foreach (var Condition_it in this.ConditionPropMatcher.MultiMatchCompound(t.Condition, result, ctxt)) {
						result = Condition_it;
						yield return result;
					}
				}
			}

			/// <summary>
			/// For a condition sub-pattern X this writes "(SqlOnCondition _: ((@`_.Condition`
			/// :X)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SqlOnCondition _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Condition` :");
				this.ConditionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SqlOnlyOuterSpec nodes: an atom Keyword followed by a compound TableOrQueryName,
		/// both required.
		/// </summary>
		public class SqlOnlyOuterSpecMatcher : BaseTypeMatcher {
			/// <summary>
			///Matching pattern for Prop Keyword
			/// </summary>
			private IMatcher KeywordPropMatcher;

			/// <summary>
			///Matching pattern for Prop TableOrQueryName
			/// </summary>
			private IMatcher TableOrQueryNamePropMatcher;

			/// <summary>
			/// Stores the two sub-matchers, which Match and MultiMatchCompound use in the order
			/// Keyword, then TableOrQueryName.
			/// </summary>
			public SqlOnlyOuterSpecMatcher(IMatcher KeywordPropMatcher, IMatcher TableOrQueryNamePropMatcher) {
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.TableOrQueryNamePropMatcher = TableOrQueryNamePropMatcher;
			}

			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				if (compound is SqlOnlyOuterSpec t) {
					var result = (IMatchResult)new MatchResult(true);
					// Matching Keyword
					var Keyword_result = this.KeywordPropMatcher.MatchAtom(t.Keyword);
					if (!Keyword_result.Success) {
						return Keyword_result;
					};
					result = result.Combine(Keyword_result);

					// Matching TableOrQueryName
					var TableOrQueryName_result = this.TableOrQueryNamePropMatcher.MatchCompound(t.TableOrQueryName);
					if (!TableOrQueryName_result.Success) {
						return TableOrQueryName_result;
					};
					result = result.Combine(TableOrQueryName_result);

					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Two nested loops. For each keyword alternative, the name matcher starts from that
			/// alternative's state, which gives every keyword-and-name pairing: 2 keyword results
			/// and 3 name results yield 6.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var result = currBs;
				if (compound is SqlOnlyOuterSpec t) {
					foreach (var Keyword_it in this.KeywordPropMatcher.MultiMatchAtom(t.Keyword, result, ctxt)) {
						result = Keyword_it;
						foreach (var TableOrQueryName_it in this.TableOrQueryNamePropMatcher.MultiMatchCompound(t.TableOrQueryName, result, ctxt)) {
							result = TableOrQueryName_it;
							yield return result;
						}
					}
				}
			}

			/// <summary>
			/// Same form as the other generators, with the Keyword and TableOrQueryName
			/// sub-patterns joined by "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SqlOnlyOuterSpec _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				this.KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TableOrQueryName` :");
				this.TableOrQueryNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SqlOnlyOuterSpecFactor nodes: an OnlySpec compound plus a list of table factor
		/// options. The list is handled by a sequence matcher typed to ISqlTableFactorOption, not
		/// by a plain IMatcher.
		/// </summary>
		public class SqlOnlyOuterSpecFactorMatcher : BaseTypeMatcher {
			/// <summary>
			///Matching pattern for Prop OnlySpec
			/// </summary>
			private IMatcher OnlySpecPropMatcher;

			/// <summary>
			///Matching pattern for Prop Options
			/// </summary>
			private ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;

			public SqlOnlyOuterSpecFactorMatcher(IMatcher OnlySpecPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher) {
				this.OnlySpecPropMatcher = OnlySpecPropMatcher;
				this.OptionsPropMatcher = OptionsPropMatcher;
			}

			/// <summary>
			/// Checks OnlySpec first and then the options list. Either failure is returned
			/// directly, and a node of another type gets MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				if (compound is SqlOnlyOuterSpecFactor t) {
					var result = (IMatchResult)new MatchResult(true);
					// Matching OnlySpec
					var OnlySpec_result = this.OnlySpecPropMatcher.MatchCompound(t.OnlySpec);
					if (!OnlySpec_result.Success) {
						return OnlySpec_result;
					};
					result = result.Combine(OnlySpec_result);

					// Matching Options
					var Options_result = this.OptionsPropMatcher.Match(0, t.Options);
					if (!Options_result.Success) {
						return Options_result;
					};
					result = result.Combine(Options_result);

					return result;
				}
				return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var result = currBs;
				if (compound is SqlOnlyOuterSpecFactor t) {
					foreach (var OnlySpec_it in this.OnlySpecPropMatcher.MultiMatchCompound(t.OnlySpec, result, ctxt)) {
						result = OnlySpec_it;
						// The options matcher continues from each OnlySpec alternative's state, so
						// anything it adds builds on what OnlySpec produced.
						foreach (var Options_it in this.OptionsPropMatcher.MultiMatch(0, t.Options, result, ctxt)) {
							result = Options_it;
							yield return result;
						}
					}
				}
			}

			/// <summary>
			/// The Options part of the text is written by the sequence matcher itself, inside the
			/// same "(@`_.Options` :…)" wrapper used for single properties.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SqlOnlyOuterSpecFactor _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.OnlySpec` :");
				this.OnlySpecPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Options` :");
				this.OptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SqlParenthesizedJoinedTable nodes: the enclosed Element compound, then the
		/// trailing options list. They are checked in that order, with the same
		/// stop-at-first-failure rule as the other matchers.
		/// </summary>
		public class SqlParenthesizedJoinedTableMatcher : BaseTypeMatcher {
			/// <summary>
			///Matching pattern for Prop Element
			/// </summary>
			private IMatcher ElementPropMatcher;

			/// <summary>
			///Matching pattern for Prop Options
			/// </summary>
			private ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;

			public SqlParenthesizedJoinedTableMatcher(IMatcher ElementPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher) {
				this.ElementPropMatcher = ElementPropMatcher;
				this.OptionsPropMatcher = OptionsPropMatcher;
			}

			/// <summary>
			/// A failure of Element returns before the options are examined, so the options matcher
			/// runs only on nodes whose element already matched.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				if (compound is SqlParenthesizedJoinedTable t) {
					var result = (IMatchResult)new MatchResult(true);
					// Matching Element
					var Element_result = this.ElementPropMatcher.MatchCompound(t.Element);
					if (!Element_result.Success) {
						return Element_result;
					};
					result = result.Combine(Element_result);

					// Matching Options
					var Options_result = this.OptionsPropMatcher.Match(0, t.Options);
					if (!Options_result.Success) {
						return Options_result;
					};
					result = result.Combine(Options_result);

					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Uses the same nesting as the other factor matchers: Element alternatives in the
			/// outer loop, option-list alternatives in the inner loop, each inner run seeded with
			/// the outer state.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var result = currBs;
				if (compound is SqlParenthesizedJoinedTable t) {
					foreach (var Element_it in this.ElementPropMatcher.MultiMatchCompound(t.Element, result, ctxt)) {
						result = Element_it;
						foreach (var Options_it in this.OptionsPropMatcher.MultiMatch(0, t.Options, result, ctxt)) {
							result = Options_it;
							yield return result;
						}
					}
				}
			}

			/// <summary>
			/// For sub-patterns E and O this writes "(SqlParenthesizedJoinedTable _: ((@`_.Element`
			/// :E)&amp;(@`_.Options` :O)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SqlParenthesizedJoinedTable _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Element` :");
				this.ElementPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Options` :");
				this.OptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SqlPartitionedJoinTable nodes, whose only property is the Columns compound.
		/// </summary>
		public class SqlPartitionedJoinTableMatcher : BaseTypeMatcher {
			/// <summary>
			///Matching pattern for Prop Columns
			/// </summary>
			private IMatcher ColumnsPropMatcher;

			public SqlPartitionedJoinTableMatcher(IMatcher ColumnsPropMatcher) {
				this.ColumnsPropMatcher = ColumnsPropMatcher;
			}

			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				if (compound is SqlPartitionedJoinTable t) {
					var result = (IMatchResult)new MatchResult(true);
					// Matching Columns
					var Columns_result = this.ColumnsPropMatcher.MatchCompound(t.Columns);
					if (!Columns_result.Success) {
						return Columns_result;
					};
					result = result.Combine(Columns_result);

					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Yields exactly the alternatives the Columns matcher produces from the caller's
			/// state, or nothing for a node of another type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var result = currBs;
				if (compound is SqlPartitionedJoinTable t) {
					foreach (var Columns_it in this.ColumnsPropMatcher.MultiMatchCompound(t.Columns, result, ctxt)) {
						result = Columns_it;
						yield return result;
					}
				}
			}

			/// <summary>
			/// For a columns sub-pattern C this writes "(SqlPartitionedJoinTable _: ((@`_.Columns`
			/// :C)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SqlPartitionedJoinTable _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Columns` :");
				this.ColumnsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SqlTableFunctionFactor nodes: the TableArguments compound, then the options
		/// list.
		/// </summary>
		public class SqlTableFunctionFactorMatcher : BaseTypeMatcher {
			/// <summary>
			///Matching pattern for Prop TableArguments
			/// </summary>
			private IMatcher TableArgumentsPropMatcher;

			/// <summary>
			///Matching pattern for Prop Options
			/// </summary>
			private ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;

			public SqlTableFunctionFactorMatcher(IMatcher TableArgumentsPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher) {
				this.TableArgumentsPropMatcher = TableArgumentsPropMatcher;
				this.OptionsPropMatcher = OptionsPropMatcher;
			}

			/// <summary>
			/// TableArguments is checked before Options. The first failure is returned unchanged,
			/// and a node of another type gets MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				if (compound is SqlTableFunctionFactor t) {
					var result = (IMatchResult)new MatchResult(true);
					// Matching TableArguments
					var TableArguments_result = this.TableArgumentsPropMatcher.MatchCompound(t.TableArguments);
					if (!TableArguments_result.Success) {
						return TableArguments_result;
					};
					result = result.Combine(TableArguments_result);

					// Matching Options
					var Options_result = this.OptionsPropMatcher.Match(0, t.Options);
					if (!Options_result.Success) {
						return Options_result;
					};
					result = result.Combine(Options_result);

					return result;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Each TableArguments alternative seeds a full run of the options sequence matcher.
			/// The results are every argument-and-options pairing, in outer-then-inner order.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var result = currBs;
				if (compound is SqlTableFunctionFactor t) {
					foreach (var TableArguments_it in this.TableArgumentsPropMatcher.MultiMatchCompound(t.TableArguments, result, ctxt)) {
						result = TableArguments_it;
						foreach (var Options_it in this.OptionsPropMatcher.MultiMatch(0, t.Options, result, ctxt)) {
							result = Options_it;
							yield return result;
						}
					}
				}
			}

			/// <summary>
			/// Writes the TableArguments and Options sub-patterns joined by "&amp;" inside the
			/// "(SqlTableFunctionFactor _: (…))" wrapper.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SqlTableFunctionFactor _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TableArguments` :");
				this.TableArgumentsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Options` :");
				this.OptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class SqlTableOrQueryFactorMatcher : BaseTypeMatcher {
			/// <summary>
			///Matching pattern for Prop TableOrQuery
			/// </summary>
			private IMatcher TableOrQueryPropMatcher;

			/// <summary>
			///Matching pattern for Prop Options
			/// </summary>
			private ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;

			/// <summary>
			/// Stores the matcher for the TableOrQuery compound and the sequence matcher for the
			/// options list, which Match applies in that order.
			/// </summary>
			public SqlTableOrQueryFactorMatcher(IMatcher TableOrQueryPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher) {
				this.TableOrQueryPropMatcher = TableOrQueryPropMatcher;
				this.OptionsPropMatcher = OptionsPropMatcher;
			}

			/// <summary>
			/// For a SqlTableOrQueryFactor, matches TableOrQuery first and then Options, returning
			/// the first failing result unchanged. A node of any other type gets MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound) {
				if (compound is SqlTableOrQueryFactor t) {
					var result = (IMatchResult)new MatchResult(true);
					// Matching TableOrQuery
					var TableOrQuery_result = this.TableOrQueryPropMatcher.MatchCompound(t.TableOrQuery);
					if (!TableOrQuery_result.Success) {
						return TableOrQuery_result;
					};
					result = result.Combine(TableOrQuery_result);

					// Matching Options
					var Options_result = this.OptionsPropMatcher.Match(0, t.Options);
					if (!Options_result.Success) {
						return Options_result;
					};
					result = result.Combine(Options_result);

					return result;
				}
				return MatchResult.Fail;
			}
		}
	}
}
