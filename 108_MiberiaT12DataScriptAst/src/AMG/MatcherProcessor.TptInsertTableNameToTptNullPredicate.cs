/*
 * Provides matchers for several TdsTpt syntax-tree node types. Each matcher first checks that a
 * compound is its node type, then tests that node's properties in a fixed order against
 * sub-matchers. Match builds one combined result and stops at the first failing property.
 * MultiMatchCompound passes a running match state through nested loops and yields every
 * combination the sub-matchers allow. GenerateMatchinePattern writes a parenthesized text pattern
 * that names the type and each property. Optional properties match only when the node's presence
 * agrees with whether the OptionMatcher is Specified, and choice properties match only when their
 * Kind agrees with the ChoiceMatcher's Kind and is 1 or 2.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor {

		public partial class TdsTptInsertTableNameMatcher : BaseTypeMatcher {

			/// <summary>
			/// Yields nothing when the compound is not a TdsTptInsertTableName. Otherwise it yields
			/// each state produced for the optional TableName, starting from the caller's currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs
					, IMatchContext ctxt) {
				var currentMatch = currBs;

				if (compound is TdsTptInsertTableName) {
					var c = (TdsTptInsertTableName) compound;
					IEnumerable<IMatchResult> prend;
					// Presence rule: a present TableName needs a specified matcher, and an absent
					// one needs an unspecified matcher. When both are absent, the incoming state
					// passes through once unchanged, and any mismatch ends the sequence empty,
					// meaning no match.
					if(c.TableName.HasValue && TableNamePropMatcher.Specified) {
						prend = TableNamePropMatcher.Matcher.MultiMatchCompound(c.TableName.Value, currentMatch, ctxt);
					} else if(!c.TableName.HasValue && !TableNamePropMatcher.Specified) {
						prend = MatchResult.SingleElementSequence(currentMatch);
					} else {
						yield break;
					}
					foreach(var resHasValue in prend) {
						// currentMatch only forwards each state. The next state comes from the
						// sub-matcher and not from this variable, so reassigning it does not
						// change results already yielded.
						currentMatch = resHasValue;
						yield return currentMatch;
					}
				}
			}

			/// <summary>
			/// Emits "(TdsTptInsertTableName _: ((@`_.TableName` :" followed by the sub-pattern,
			/// then three closing parentheses. The first closes the property group, the second
			/// closes the group list and the third closes the whole type pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsTptInsertTableName _");
				builder.Append(": (");
				builder.Append("(");

				builder.Append("@`_.TableName` :");
				TableNamePropMatcher.GenerateMatchinePattern(builder);

				builder.Append(")" );

				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a TdsTptIntegerAttributeDeclaration by its required AttributeName compound, its
		/// optional Equals atom and its optional Value compound, always in that order.
		/// </summary>
		public class TdsTptIntegerAttributeDeclarationMatcher : BaseTypeMatcher {

			private IMatcher AttributeNamePropMatcher;

			/// <summary>
			/// Equals is matched as an atom through MatchAtom and MultiMatchAtom, unlike Value,
			/// which is matched as a compound.
			/// </summary>
			private OptionMatcher EqualsPropMatcher;

			private OptionMatcher ValuePropMatcher;

			/// <summary>
			/// The three sub-matchers are stored as given and used by all three methods of this
			/// class.
			/// </summary>
			public TdsTptIntegerAttributeDeclarationMatcher(IMatcher AttributeNamePropMatcher, OptionMatcher EqualsPropMatcher, OptionMatcher ValuePropMatcher) {
					this.AttributeNamePropMatcher = AttributeNamePropMatcher;
					this.EqualsPropMatcher = EqualsPropMatcher;
					this.ValuePropMatcher = ValuePropMatcher;
			}


			public override IMatchResult Match(ICompound compound) {
				// accumRes starts as a plain success so that each property result can be folded in
				// with Combine. On the first failure, the failing sub-result itself is returned
				// rather than MatchResult.Fail, so the caller sees that property's own result.
				IMatchResult accumRes = null;

				if (compound is TdsTptIntegerAttributeDeclaration) {
					var c = (TdsTptIntegerAttributeDeclaration) compound;
					accumRes = new MatchResult(true);
				
					IMatchResult currRes = AttributeNamePropMatcher.MatchCompound(c.AttributeName);
					if(!currRes.Success) return currRes;
					accumRes = accumRes.Combine(currRes);

					// The four presence cases work out as follows. Present and specified delegates
					// to the sub-matcher, and absent and unspecified succeeds. Present but
					// unspecified fails, and so does absent but specified. For example, a
					// declaration with no Equals token fails against a pattern whose Equals
					// matcher is Specified.
					if(c.Equals.HasValue && EqualsPropMatcher.Specified) {
						currRes = EqualsPropMatcher.Matcher.MatchAtom(c.Equals.Value);
					} else if(!c.Equals.HasValue && !EqualsPropMatcher.Specified) {
						currRes = new MatchResult(true);
					} else {
						currRes = MatchResult.Fail;
					}
					if(!currRes.Success) return currRes;
					accumRes = accumRes.Combine(currRes);

					if(c.Value.HasValue && ValuePropMatcher.Specified) {
						currRes = ValuePropMatcher.Matcher.MatchCompound(c.Value.Value);
					} else if(!c.Value.HasValue && !ValuePropMatcher.Specified) {
						currRes = new MatchResult(true);
					} else {
						currRes = MatchResult.Fail;
					}
					if(!currRes.Success) return currRes;
					accumRes = accumRes.Combine(currRes);
					return accumRes;
				}
				// Reached only when the compound is some other node type.
				return MatchResult.Fail;
			}

			/// <summary>
			/// The loops nest so that each AttributeName state seeds Equals and each Equals state
			/// seeds Value. The output is the product of the alternatives: 2 AttributeName states,
			/// 1 Equals state and 3 Value states give 6 yielded states.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs
					, IMatchContext ctxt) {
				var currentMatch = currBs;

				if (compound is TdsTptIntegerAttributeDeclaration) {
					var c = (TdsTptIntegerAttributeDeclaration) compound;
					foreach(var resAttributeName in AttributeNamePropMatcher.MultiMatchCompound(c.AttributeName
					    , currentMatch, ctxt)) {
						currentMatch = resAttributeName;
						IEnumerable<IMatchResult> enumEquals;
						if(c.Equals.HasValue && EqualsPropMatcher.Specified) {
							enumEquals = EqualsPropMatcher.Matcher.MultiMatchAtom(c.Equals.Value, currentMatch, ctxt);
						} else if(!c.Equals.HasValue && !EqualsPropMatcher.Specified) {
							enumEquals = MatchResult.SingleElementSequence(currentMatch);
						} else {
							// This break leaves the AttributeName loop and so ends the sequence.
							// The Equals presence check does not depend on the AttributeName
							// state, so a mismatch shows up on the first pass, before anything has
							// been yielded, and the result is an empty sequence.
							break;
						}
						foreach(var resEquals in enumEquals) {
							currentMatch = resEquals;
							IEnumerable<IMatchResult> enumValue;
							if(c.Value.HasValue && ValuePropMatcher.Specified) {
								enumValue = ValuePropMatcher.Matcher.MultiMatchCompound(c.Value.Value, currentMatch, ctxt);
							} else if(!c.Value.HasValue && !ValuePropMatcher.Specified) {
								enumValue = MatchResult.SingleElementSequence(currentMatch);
							} else {
								// The same reasoning applies to Value: its presence check does not
								// depend on earlier states, so a mismatch ends the sequence before
								// the first yield.
								yield break;
							}
							foreach(var resValue in enumValue) {
								currentMatch = resValue;
								yield return currentMatch;
							}
						}
					}
				}
			}

			/// <summary>
			/// Property groups are joined with "&amp;", giving "(TdsTptIntegerAttributeDeclaration
			/// _: ((@`_.AttributeName` :…)&amp;(@`_.Equals` :…)&amp;(@`_.Value` :…)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsTptIntegerAttributeDeclaration _");
				builder.Append(": (");
				builder.Append("(");

				builder.Append("@`_.AttributeName` :");
				AttributeNamePropMatcher.GenerateMatchinePattern(builder);

				builder.Append(")" );

				builder.Append("&");
				builder.Append("(");

				builder.Append("@`_.Equals` :");
				EqualsPropMatcher.GenerateMatchinePattern(builder);

				builder.Append(")" );

				builder.Append("&");
				builder.Append("(");

				builder.Append("@`_.Value` :");
				ValuePropMatcher.GenerateMatchinePattern(builder);

				builder.Append(")" );

				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a TdsTptMacroCharsetOrDeffered by its two-way choice property,
		/// MacroCharsetOrDeffered.
		/// </summary>
		public class TdsTptMacroCharsetOrDefferedMatcher : BaseTypeMatcher {

			/// <summary>
			/// One choice matcher holds both the expected Kind and the single Matcher. That Matcher
			/// is applied to Value1 or Value2, depending on which kind the node carries.
			/// </summary>
			private ChoiceMatcher MacroCharsetOrDefferedPropMatcher;

			public TdsTptMacroCharsetOrDefferedMatcher(ChoiceMatcher MacroCharsetOrDefferedPropMatcher) {
					this.MacroCharsetOrDefferedPropMatcher = MacroCharsetOrDefferedPropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				IMatchResult accumRes = null;

				if (compound is TdsTptMacroCharsetOrDeffered) {
					var c = (TdsTptMacroCharsetOrDeffered) compound;
					accumRes = new MatchResult(true);
				
					IMatchResult match;
					// The node's Kind must equal the matcher's Kind, and only kinds 1 and 2 are
					// handled. Matching kinds outside that range, such as 3 and 3, still fail.
					// When the kinds differ, for example node 1 against matcher 2, the node fails
					// without consulting the sub-matcher.
					if(c.MacroCharsetOrDeffered.Kind == MacroCharsetOrDefferedPropMatcher.Kind) {
						if(c.MacroCharsetOrDeffered.Kind == 1) {
							match = MacroCharsetOrDefferedPropMatcher.Matcher.MatchCompound(c.MacroCharsetOrDeffered.Value1);
						} else if(c.MacroCharsetOrDeffered.Kind == 2) {
							match = MacroCharsetOrDefferedPropMatcher.Matcher.MatchCompound(c.MacroCharsetOrDeffered.Value2);
						} else {
							match = MatchResult.Fail;
						}
					} else {
						match = MatchResult.Fail;
					}
					if(!match.Success) return match;
					accumRes = accumRes.Combine(match);
					return accumRes;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Uses the same Kind rules as Match, but a kind mismatch simply skips the loop, so the
			/// sequence is empty rather than holding a failure result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs
					, IMatchContext ctxt) {
				var currentMatch = currBs;

				if (compound is TdsTptMacroCharsetOrDeffered) {
					var c = (TdsTptMacroCharsetOrDeffered) compound;
					if(c.MacroCharsetOrDeffered.Kind == MacroCharsetOrDefferedPropMatcher.Kind) {
						IEnumerable<IMatchResult> enumIfKind;
						if(c.MacroCharsetOrDeffered.Kind == 1) {
							enumIfKind = MacroCharsetOrDefferedPropMatcher.Matcher.MultiMatchCompound(c.MacroCharsetOrDeffered.Value1
									, currentMatch, ctxt);
						} else if(c.MacroCharsetOrDeffered.Kind == 2) {
							enumIfKind = MacroCharsetOrDefferedPropMatcher.Matcher.MultiMatchCompound(c.MacroCharsetOrDeffered.Value2
									, currentMatch, ctxt);
						} else {
							yield break;
						}
						foreach(var resIfKind in enumIfKind) {
							currentMatch = resIfKind;
							yield return currentMatch;
						}
					}
				}
			}

			/// <summary>
			/// Emits the single property group for MacroCharsetOrDeffered inside the usual type
			/// wrapper.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsTptMacroCharsetOrDeffered _");
				builder.Append(": (");
				builder.Append("(");

				builder.Append("@`_.MacroCharsetOrDeffered` :");
				MacroCharsetOrDefferedPropMatcher.GenerateMatchinePattern(builder);

				builder.Append(")" );

				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a TdsTptMarkIgnore by its Keyword atom followed by its two-way StatementOption
		/// choice.
		/// </summary>
		public class TdsTptMarkIgnoreMatcher : BaseTypeMatcher {

			private IMatcher KeywordPropMatcher;

			private ChoiceMatcher StatementOptionPropMatcher;

			public TdsTptMarkIgnoreMatcher(IMatcher KeywordPropMatcher, ChoiceMatcher StatementOptionPropMatcher) {
					this.KeywordPropMatcher = KeywordPropMatcher;
					this.StatementOptionPropMatcher = StatementOptionPropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				IMatchResult accumRes = null;

				if (compound is TdsTptMarkIgnore) {
					var c = (TdsTptMarkIgnore) compound;
					accumRes = new MatchResult(true);
				
					// Keyword is an atom, so it is matched with MatchAtom before the choice
					// property is examined.
					IMatchResult currRes = KeywordPropMatcher.MatchAtom(c.Keyword);
					if(!currRes.Success) return currRes;
					accumRes = accumRes.Combine(currRes);

					IMatchResult match;
					// The choice is accepted only when the kinds agree and are 1 or 2. The Keyword
					// result is combined only after it has succeeded.
					if(c.StatementOption.Kind == StatementOptionPropMatcher.Kind) {
						if(c.StatementOption.Kind == 1) {
							match = StatementOptionPropMatcher.Matcher.MatchCompound(c.StatementOption.Value1);
						} else if(c.StatementOption.Kind == 2) {
							match = StatementOptionPropMatcher.Matcher.MatchCompound(c.StatementOption.Value2);
						} else {
							match = MatchResult.Fail;
						}
					} else {
						match = MatchResult.Fail;
					}
					if(!match.Success) return match;
					accumRes = accumRes.Combine(match);
					return accumRes;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// For each state the Keyword sub-matcher yields, the StatementOption choice is matched
			/// starting from that state, and every resulting state is yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs
					, IMatchContext ctxt) {
				var currentMatch = currBs;

				if (compound is TdsTptMarkIgnore) {
					var c = (TdsTptMarkIgnore) compound;
					foreach(var resKeyword in KeywordPropMatcher.MultiMatchAtom(c.Keyword, currentMatch
					    , ctxt)) {
						currentMatch = resKeyword;
						IEnumerable<IMatchResult> ifKindEnum;
						// A kind mismatch, or a kind other than 1 or 2, breaks out of the Keyword
						// loop. This check does not depend on the Keyword state, so the break
						// happens on the first pass and the sequence comes out empty.
						if(c.StatementOption.Kind == StatementOptionPropMatcher.Kind) {
							if(c.StatementOption.Kind == 1) {
								ifKindEnum = StatementOptionPropMatcher.Matcher.MultiMatchCompound(c.StatementOption.Value1, currentMatch
									, ctxt);
							} else if(c.StatementOption.Kind == 2) {
								ifKindEnum = StatementOptionPropMatcher.Matcher.MultiMatchCompound(c.StatementOption.Value2, currentMatch
									, ctxt);
							} else {	break; }
						} else {	break; }
						foreach(var resIfKindEnum in ifKindEnum) {
							currentMatch = resIfKindEnum;
							yield return currentMatch;
						}
					}
				}
			}

			/// <summary>
			/// Writes the Keyword and StatementOption groups joined with "&amp;" inside the type
			/// wrapper.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsTptMarkIgnore _");
				builder.Append(": (");
				builder.Append("(");

				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);

				builder.Append(")" );

				builder.Append("&");
				builder.Append("(");

				builder.Append("@`_.StatementOption` :");
				StatementOptionPropMatcher.GenerateMatchinePattern(builder);

				builder.Append(")" );

				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a TdsTptMetadata by its single required MetadataType compound.
		/// </summary>
		public class TdsTptMetadataMatcher : BaseTypeMatcher {

			private IMatcher MetadataTypePropMatcher;

			public TdsTptMetadataMatcher(IMatcher MetadataTypePropMatcher) {
					this.MetadataTypePropMatcher = MetadataTypePropMatcher;
			}

			/// <summary>
			/// Succeeds exactly when MetadataType matches, returning that result combined onto a
			/// plain success, or the sub-result itself if it failed.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult accumRes = null;

				if (compound is TdsTptMetadata) {
					var c = (TdsTptMetadata) compound;
					accumRes = new MatchResult(true);
				
					IMatchResult currRes = MetadataTypePropMatcher.MatchCompound(c.MetadataType);
					if(!currRes.Success) return currRes;
					accumRes = accumRes.Combine(currRes);
					return accumRes;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Forwards every state the MetadataType sub-matcher yields, starting from currBs, and
			/// yields nothing for other node types.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs
					, IMatchContext ctxt) {
				var currentMatch = currBs;

				if (compound is TdsTptMetadata) {
					var c = (TdsTptMetadata) compound;
					foreach(var resMetadataType in MetadataTypePropMatcher.MultiMatchCompound(c.MetadataType
					    , currentMatch, ctxt)) {
						currentMatch = resMetadataType;
						yield return currentMatch;
					}
				}
			}

			/// <summary>
			/// Emits the MetadataType group inside the type wrapper.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsTptMetadata _");
				builder.Append(": (");
				builder.Append("(");

				builder.Append("@`_.MetadataType` :");
				MetadataTypePropMatcher.GenerateMatchinePattern(builder);

				builder.Append(")" );

				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a TdsTptMetadataOrUsingExtension by its two-way ColumnOption choice.
		/// </summary>
		public class TdsTptMetadataOrUsingExtensionMatcher : BaseTypeMatcher {

			private ChoiceMatcher ColumnOptionPropMatcher;

			public TdsTptMetadataOrUsingExtensionMatcher(ChoiceMatcher ColumnOptionPropMatcher) {
					this.ColumnOptionPropMatcher = ColumnOptionPropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				IMatchResult accumRes = null;

				if (compound is TdsTptMetadataOrUsingExtension) {
					var c = (TdsTptMetadataOrUsingExtension) compound;
					accumRes = new MatchResult(true);
				
					IMatchResult match;
					// The kinds must agree and be 1 or 2. Anything else fails before the shared
					// sub-matcher is consulted.
					if(c.ColumnOption.Kind == ColumnOptionPropMatcher.Kind) {
						if(c.ColumnOption.Kind == 1) {
							match = ColumnOptionPropMatcher.Matcher.MatchCompound(c.ColumnOption.Value1);
						} else if(c.ColumnOption.Kind == 2) {
							match = ColumnOptionPropMatcher.Matcher.MatchCompound(c.ColumnOption.Value2);
						} else {
							match = MatchResult.Fail;
						}
					} else {
						match = MatchResult.Fail;
					}
					if(!match.Success) return match;
					accumRes = accumRes.Combine(match);
					return accumRes;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// A kind mismatch skips the whole block and yields nothing, and an unhandled equal
			/// kind ends the sequence through yield break.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs
					, IMatchContext ctxt) {
				var currentMatch = currBs;

				if (compound is TdsTptMetadataOrUsingExtension) {
					var c = (TdsTptMetadataOrUsingExtension) compound;
					if(c.ColumnOption.Kind == ColumnOptionPropMatcher.Kind) {
						IEnumerable<IMatchResult> ifKindEnum;
						if(c.ColumnOption.Kind == 1) {
							ifKindEnum = ColumnOptionPropMatcher.Matcher.MultiMatchCompound(c.ColumnOption.Value1, currentMatch
									, ctxt);
						} else if(c.ColumnOption.Kind == 2) {
							ifKindEnum = ColumnOptionPropMatcher.Matcher.MultiMatchCompound(c.ColumnOption.Value2, currentMatch
									, ctxt);
						} else {
							yield break;
						}
						foreach(var resifKindEnum in ifKindEnum) {
							currentMatch = resifKindEnum;
							yield return currentMatch;
						}
					}
				}
			}

			/// <summary>
			/// Emits the ColumnOption group inside the type wrapper.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsTptMetadataOrUsingExtension _");
				builder.Append(": (");
				builder.Append("(");

				builder.Append("@`_.ColumnOption` :");
				ColumnOptionPropMatcher.GenerateMatchinePattern(builder);

				builder.Append(")" );

				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a TdsTptMultiloadInmod by its two-way OutputOrFilter choice, using the same Kind
		/// rules as the other choice matchers here.
		/// </summary>
		public class TdsTptMultiloadInmodMatcher : BaseTypeMatcher {

			private ChoiceMatcher OutputOrFilterPropMatcher;

			public TdsTptMultiloadInmodMatcher(ChoiceMatcher OutputOrFilterPropMatcher) {
					this.OutputOrFilterPropMatcher = OutputOrFilterPropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				IMatchResult accumRes = null;

				if (compound is TdsTptMultiloadInmod) {
					var c = (TdsTptMultiloadInmod) compound;
					accumRes = new MatchResult(true);
				
					IMatchResult match;
					// Value1 is used for kind 1 and Value2 for kind 2, both through the one
					// Matcher held by the choice matcher.
					if(c.OutputOrFilter.Kind == OutputOrFilterPropMatcher.Kind) {
						if(c.OutputOrFilter.Kind == 1) {
							match = OutputOrFilterPropMatcher.Matcher.MatchCompound(c.OutputOrFilter.Value1);
						} else if(c.OutputOrFilter.Kind == 2) {
							match = OutputOrFilterPropMatcher.Matcher.MatchCompound(c.OutputOrFilter.Value2);
						} else {
							match = MatchResult.Fail;
						}
					} else {
						match = MatchResult.Fail;
					}
					if(!match.Success) return match;
					accumRes = accumRes.Combine(match);
					return accumRes;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Yields each state the chosen branch produces from currBs, and nothing when the kinds
			/// differ or fall outside 1 and 2.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs
					, IMatchContext ctxt) {
				var currentMatch = currBs;

				if (compound is TdsTptMultiloadInmod) {
					var c = (TdsTptMultiloadInmod) compound;
					if(c.OutputOrFilter.Kind == OutputOrFilterPropMatcher.Kind) {
						IEnumerable<IMatchResult> ifKindEnum;
						if(c.OutputOrFilter.Kind == 1) {
							ifKindEnum = OutputOrFilterPropMatcher.Matcher.MultiMatchCompound(c.OutputOrFilter.Value1
									, currentMatch, ctxt);
						} else if(c.OutputOrFilter.Kind == 2) {
							ifKindEnum = OutputOrFilterPropMatcher.Matcher.MultiMatchCompound(c.OutputOrFilter.Value2
									, currentMatch, ctxt);
						} else {
							yield break;
						}
						foreach(var resifKindEnum in ifKindEnum) {
							currentMatch = resifKindEnum;
							yield return currentMatch;
						}
					}
				}
			}

			/// <summary>
			/// Emits the OutputOrFilter group inside the type wrapper.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsTptMultiloadInmod _");
				builder.Append(": (");
				builder.Append("(");

				builder.Append("@`_.OutputOrFilter` :");
				OutputOrFilterPropMatcher.GenerateMatchinePattern(builder);

				builder.Append(")" );

				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a TdsTptNullDatatype by its single required DataType compound.
		/// </summary>
		public class TdsTptNullDatatypeMatcher : BaseTypeMatcher {

			private IMatcher DataTypePropMatcher;

			public TdsTptNullDatatypeMatcher(IMatcher DataTypePropMatcher) {
					this.DataTypePropMatcher = DataTypePropMatcher;
			}

			/// <summary>
			/// The result is the DataType sub-result combined onto a plain success, or that
			/// sub-result alone when it fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult accumRes = null;

				if (compound is TdsTptNullDatatype) {
					var c = (TdsTptNullDatatype) compound;
					accumRes = new MatchResult(true);
				
					IMatchResult currRes = DataTypePropMatcher.MatchCompound(c.DataType);
					if(!currRes.Success) return currRes;
					accumRes = accumRes.Combine(currRes);
					return accumRes;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Each DataType state is yielded as produced, so the number of results equals the
			/// number the sub-matcher yields.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs
					, IMatchContext ctxt) {
				var currentMatch = currBs;

				if (compound is TdsTptNullDatatype) {
					var c = (TdsTptNullDatatype) compound;
					foreach(var resDataType in DataTypePropMatcher.MultiMatchCompound(c.DataType, currentMatch
					    , ctxt)) {
						currentMatch = resDataType;
						yield return currentMatch;
					}
				}
			}

			/// <summary>
			/// Emits the DataType group inside the type wrapper.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdsTptNullDatatype _");
				builder.Append(": (");
				builder.Append("(");

				builder.Append("@`_.DataType` :");
				DataTypePropMatcher.GenerateMatchinePattern(builder);

				builder.Append(")" );

				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class TdsTptNullPredicateMatcher : BaseTypeMatcher {

			/// <summary>
			/// Matched first and always required.
			/// </summary>
			private IMatcher ExprPropMatcher;

			/// <summary>
			/// Not is optional and matched as an atom, following the same presence rule as the
			/// other optional properties.
			/// </summary>
			private OptionMatcher NotPropMatcher;

			public TdsTptNullPredicateMatcher(IMatcher ExprPropMatcher, OptionMatcher NotPropMatcher) {
					this.ExprPropMatcher = ExprPropMatcher;
					this.NotPropMatcher = NotPropMatcher;
			}

			/// <summary>
			/// Checks Expr first and then the optional Not token. The negated form and the plain
			/// form stay distinct: a node with Not present fails against an unspecified
			/// NotPropMatcher, and a node without it fails against a specified one.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult accumRes = null;

				if (compound is TdsTptNullPredicate) {
					var c = (TdsTptNullPredicate) compound;
					accumRes = new MatchResult(true);
				
					IMatchResult currRes = ExprPropMatcher.MatchCompound(c.Expr);
					if(!currRes.Success) return currRes;
					accumRes = accumRes.Combine(currRes);

					// If both sides carry the token, the atom matcher decides. If neither does,
					// the property succeeds without further checks.
					if(c.Not.HasValue && NotPropMatcher.Specified) {
						currRes = NotPropMatcher.Matcher.MatchAtom(c.Not.Value);
					} else if(!c.Not.HasValue && !NotPropMatcher.Specified) {
						currRes = new MatchResult(true);
					} else {
						currRes = MatchResult.Fail;
					}
					if(!currRes.Success) return currRes;
					accumRes = accumRes.Combine(currRes);
					return accumRes;
				}
				return MatchResult.Fail;
			}
		}
	}

}
