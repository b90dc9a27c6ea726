/*
 * Structural matchers for DTSX property, property-expression and reference-column nodes test a
 * candidate compound field by field against sub-matchers, always in one fixed field order. Match
 * checks the runtime type and then runs each field's matcher in turn, returning the first failing
 * part or, if none fails, one result folded together with Combine. MultiMatchCompound lists every
 * way the fields can match together, passing the running result from each field's matcher into the
 * next through nested loops. GenerateMatchinePattern writes the same fields, in the same order,
 * out as text, and each sub-matcher appends its own part.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG;

public abstract partial class MatcherProcessor:BaseMatcherProcessor {
	/// <summary/>
	public partial class DtsxPropertyMatcher: BaseTypeMatcher {
		/// <summary/>
		public override IMatchResult Match(ICompound compound) {
			// Fields are checked in order: TextContents, Name, then ten optional fields ending
			// with ReferenceMetadata, twelve in all; as soon as one part fails, no later matcher
			// runs.
			if(compound is DtsxProperty property) {
				// Starting from a successful result gives Combine something to fold into, so a
				// full success is this seed combined with all twelve parts in order.
				IMatchResult __result__ = new MatchResult(true);
				IMatchResult __part__;
				__part__ = TextContentsPropMatcher.MatchCompound(property.TextContents);
				// The failing part itself is returned, not the partly combined result, so the
				// caller gets that field matcher's failure object directly.
				if(!__part__.Success) { return __part__; };
				__result__ = __result__.Combine(__part__);
				__part__ = NamePropMatcher.MatchCompound(property.Name);
				if(!__part__.Success) { return __part__; };
				__result__ = __result__.Combine(__part__);
				// Each optional field pairs a nullable value with an option matcher: a present
				// value goes to the inner matcher only when the option is specified, an absent
				// value passes only when it is not, and any other pairing fails. For example, a
				// DataType with a value but an unspecified option falls to the else branch and
				// fails.
				if((property.DataType.HasValue&&DataTypePropMatcher.Specified)) {
					__part__ = DataTypePropMatcher.Matcher.MatchCompound(property.DataType.Value);
				} else if((!property.DataType.HasValue&&!DataTypePropMatcher.Specified)) {
					// Absent and unspecified counts as a match but adds nothing beyond a plain
					// success to the combined result.
					__part__ = new MatchResult(true);
				} else {
					__part__ = MatchResult.Fail;
				}
				if(!__part__.Success) { return __part__; };
				__result__ = __result__.Combine(__part__);
				// State follows the same present-or-specified rule as DataType, and so does each
				// optional field below it, in this order.
				if((property.State.HasValue&&StatePropMatcher.Specified)) {
					__part__ = StatePropMatcher.Matcher.MatchCompound(property.State.Value);
				} else if((!property.State.HasValue&&!StatePropMatcher.Specified)) {
					__part__ = new MatchResult(true);
				} else {
					__part__ = MatchResult.Fail;
				}
				if(!__part__.Success) { return __part__; };
				__result__ = __result__.Combine(__part__);
				if((property.IsArray.HasValue&&IsArrayPropMatcher.Specified)) {
					__part__ = IsArrayPropMatcher.Matcher.MatchCompound(property.IsArray.Value);
				} else if((!property.IsArray.HasValue&&!IsArrayPropMatcher.Specified)) {
					__part__ = new MatchResult(true);
				} else {
					__part__ = MatchResult.Fail;
				}
				if(!__part__.Success) { return __part__; };
				__result__ = __result__.Combine(__part__);
				if((property.Description.HasValue&&DescriptionPropMatcher.Specified)) {
					__part__ = DescriptionPropMatcher.Matcher.MatchCompound(property.Description.Value);
				} else if((!property.Description.HasValue&&!DescriptionPropMatcher.Specified)) {
					__part__ = new MatchResult(true);
				} else {
					__part__ = MatchResult.Fail;
				}
				if(!__part__.Success) { return __part__; };
				__result__ = __result__.Combine(__part__);
				// Failure on TypeConverter means that DataType, State, IsArray and Description
				// have all already matched and been combined, and that result is then thrown away.
				if((property.TypeConverter.HasValue&&TypeConverterPropMatcher.Specified)) {
					__part__ = TypeConverterPropMatcher.Matcher.MatchCompound(property.TypeConverter.Value);
				} else if((!property.TypeConverter.HasValue&&!TypeConverterPropMatcher.Specified)) {
					__part__ = new MatchResult(true);
				} else {
					__part__ = MatchResult.Fail;
				}
				if(!__part__.Success) { return __part__; };
				__result__ = __result__.Combine(__part__);
				if((property.UITypeEditor.HasValue&&UITypeEditorPropMatcher.Specified)) {
					__part__ = UITypeEditorPropMatcher.Matcher.MatchCompound(property.UITypeEditor.Value);
				} else if((!property.UITypeEditor.HasValue&&!UITypeEditorPropMatcher.Specified)) {
					__part__ = new MatchResult(true);
				} else {
					__part__ = MatchResult.Fail;
				}
				if(!__part__.Success) { return __part__; };
				__result__ = __result__.Combine(__part__);
				if((property.ContainsID.HasValue&&ContainsIDPropMatcher.Specified)) {
					__part__ = ContainsIDPropMatcher.Matcher.MatchCompound(property.ContainsID.Value);
				} else if((!property.ContainsID.HasValue&&!ContainsIDPropMatcher.Specified)) {
					__part__ = new MatchResult(true);
				} else {
					__part__ = MatchResult.Fail;
				}
				if(!__part__.Success) { return __part__; };
				__result__ = __result__.Combine(__part__);
				if((property.ExpressionType.HasValue&&ExpressionTypePropMatcher.Specified)) {
					__part__ = ExpressionTypePropMatcher.Matcher.MatchCompound(property.ExpressionType.Value);
				} else if((!property.ExpressionType.HasValue&&!ExpressionTypePropMatcher.Specified)) {
					__part__ = new MatchResult(true);
				} else {
					__part__ = MatchResult.Fail;
				}
				if(!__part__.Success) { return __part__; };
				__result__ = __result__.Combine(__part__);
				if((property.EmbeddedSql.HasValue&&EmbeddedSqlPropMatcher.Specified)) {
					__part__ = EmbeddedSqlPropMatcher.Matcher.MatchCompound(property.EmbeddedSql.Value);
				} else if((!property.EmbeddedSql.HasValue&&!EmbeddedSqlPropMatcher.Specified)) {
					__part__ = new MatchResult(true);
				} else {
					__part__ = MatchResult.Fail;
				}
				if(!__part__.Success) { return __part__; };
				__result__ = __result__.Combine(__part__);
				// ReferenceMetadata is the last field checked, so reaching the return below means
				// that every part succeeded.
				if((property.ReferenceMetadata.HasValue&&ReferenceMetadataPropMatcher.Specified)) {
					__part__ = ReferenceMetadataPropMatcher.Matcher.MatchCompound(property.ReferenceMetadata.Value);
				} else if((!property.ReferenceMetadata.HasValue&&!ReferenceMetadataPropMatcher.Specified)) {
					__part__ = new MatchResult(true);
				} else {
					__part__ = MatchResult.Fail;
				}
				if(!__part__.Success) { return __part__; };
				__result__ = __result__.Combine(__part__);
				return __result__;
			} else {
				// Any compound that is not a DtsxProperty, null included since the type pattern is
				// false for null, fails before any field matcher runs.
				return MatchResult.Fail;
			}
		}
		/// <summary/>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			// The running result begins as the caller's currBs and is then replaced by each
			// field's output, so each nested matcher is handed the result built up by every
			// earlier field.
			var __result__ = currBs;
			// A compound of another type yields an empty sequence here, whereas Match returns a
			// failure result.
			if(compound is DtsxProperty property) {
				// Each nested loop is one field, and the innermost yield runs once for each
				// combination of alternatives. For example, two Name alternatives and one
				// alternative for every other field give two results.
				foreach(var _0 in TextContentsPropMatcher.MultiMatchCompound(property.TextContents, __result__, ctxt)) {
					__result__ = _0;
					foreach(var _1 in NamePropMatcher.MultiMatchCompound(property.Name, __result__, ctxt)) {
						__result__ = _1;
						IEnumerable<IMatchResult> _2;
						if((property.DataType.HasValue&&DataTypePropMatcher.Specified)) {
							_2 = DataTypePropMatcher.Matcher.MultiMatchCompound(property.DataType.Value, __result__, ctxt);
						} else if((!property.DataType.HasValue&&!DataTypePropMatcher.Specified)) {
							// Absent and unspecified passes the running result on as a one-element
							// sequence, so the nesting goes on without adding alternatives.
							_2 = MatchResult.SingleElementSequence(__result__);
						} else {
							// The mismatch test depends only on the property and the option, never
							// on the running result, so it fails on the first arrival, before any
							// yield; the whole sequence is then empty, not just this branch.
							yield break;
						}
						foreach(var _3 in _2) {
							// The running result is shared across all loop levels; when an outer
							// loop moves on, it overwrites the value before the inner enumerables
							// are built again, so each inner matcher starts from its own branch's
							// result.
							__result__ = _3;
							IEnumerable<IMatchResult> _4;
							if((property.State.HasValue&&StatePropMatcher.Specified)) {
								_4 = StatePropMatcher.Matcher.MultiMatchCompound(property.State.Value, __result__, ctxt);
							} else if((!property.State.HasValue&&!StatePropMatcher.Specified)) {
								_4 = MatchResult.SingleElementSequence(__result__);
							} else {
								yield break;
							}
							foreach(var _5 in _4) {
								__result__ = _5;
								IEnumerable<IMatchResult> _6;
								if((property.IsArray.HasValue&&IsArrayPropMatcher.Specified)) {
									_6 = IsArrayPropMatcher.Matcher.MultiMatchCompound(property.IsArray.Value, __result__, ctxt);
								} else if((!property.IsArray.HasValue&&!IsArrayPropMatcher.Specified)) {
									_6 = MatchResult.SingleElementSequence(__result__);
								} else {
									yield break;
								}
								foreach(var _7 in _6) {
									__result__ = _7;
									IEnumerable<IMatchResult> _8;
									if((property.Description.HasValue&&DescriptionPropMatcher.Specified)) {
										_8 = DescriptionPropMatcher.Matcher.MultiMatchCompound(property.Description.Value, __result__, ctxt);
									} else if((!property.Description.HasValue&&!DescriptionPropMatcher.Specified)) {
										_8 = MatchResult.SingleElementSequence(__result__);
									} else {
										yield break;
									}
									foreach(var _9 in _8) {
										__result__ = _9;
										IEnumerable<IMatchResult> _10;
										if((property.TypeConverter.HasValue&&TypeConverterPropMatcher.Specified)) {
											_10 = TypeConverterPropMatcher.Matcher.MultiMatchCompound(property.TypeConverter.Value, __result__, ctxt);
										} else if((!property.TypeConverter.HasValue&&!TypeConverterPropMatcher.Specified)) {
											_10 = MatchResult.SingleElementSequence(__result__);
										} else {
											yield break;
										}
										foreach(var _11 in _10) {
											__result__ = _11;
											IEnumerable<IMatchResult> _12;
											if((property.UITypeEditor.HasValue&&UITypeEditorPropMatcher.Specified)) {
												_12 = UITypeEditorPropMatcher.Matcher.MultiMatchCompound(property.UITypeEditor.Value, __result__, ctxt);
											} else if((!property.UITypeEditor.HasValue&&!UITypeEditorPropMatcher.Specified)) {
												_12 = MatchResult.SingleElementSequence(__result__);
											} else {
												yield break;
											}
											foreach(var _13 in _12) {
												__result__ = _13;
												IEnumerable<IMatchResult> _14;
												if((property.ContainsID.HasValue&&ContainsIDPropMatcher.Specified)) {
													_14 = ContainsIDPropMatcher.Matcher.MultiMatchCompound(property.ContainsID.Value, __result__, ctxt);
												} else if((!property.ContainsID.HasValue&&!ContainsIDPropMatcher.Specified)) {
													_14 = MatchResult.SingleElementSequence(__result__);
												} else {
													yield break;
												}
												foreach(var _15 in _14) {
													__result__ = _15;
													IEnumerable<IMatchResult> _16;
													if((property.ExpressionType.HasValue&&ExpressionTypePropMatcher.Specified)) {
														_16 = ExpressionTypePropMatcher.Matcher.MultiMatchCompound(property.ExpressionType.Value, __result__, ctxt);
													} else if((!property.ExpressionType.HasValue&&!ExpressionTypePropMatcher.Specified)) {
														_16 = MatchResult.SingleElementSequence(__result__);
													} else {
														yield break;
													}
													foreach(var _17 in _16) {
														__result__ = _17;
														IEnumerable<IMatchResult> _18;
														if((property.EmbeddedSql.HasValue&&EmbeddedSqlPropMatcher.Specified)) {
															_18 = EmbeddedSqlPropMatcher.Matcher.MultiMatchCompound(property.EmbeddedSql.Value, __result__, ctxt);
														} else if((!property.EmbeddedSql.HasValue&&!EmbeddedSqlPropMatcher.Specified)) {
															_18 = MatchResult.SingleElementSequence(__result__);
														} else {
															yield break;
														}
														foreach(var _19 in _18) {
															__result__ = _19;
															IEnumerable<IMatchResult> _20;
															if((property.ReferenceMetadata.HasValue&&ReferenceMetadataPropMatcher.Specified)) {
																// As at Match, ReferenceMetadata is the deepest
																// level, so only a fully matched combination gets
																// past this point.
																_20 = ReferenceMetadataPropMatcher.Matcher.MultiMatchCompound(property.ReferenceMetadata.Value, __result__, ctxt);
															} else if((!property.ReferenceMetadata.HasValue&&!ReferenceMetadataPropMatcher.Specified)) {
																_20 = MatchResult.SingleElementSequence(__result__);
															} else {
																yield break;
															}
															foreach(var _21 in _20) {
																__result__ = _21;
																// Results are produced lazily, and each is the
																// running result after all twelve fields; inner
																// matchers advance only when the consumer asks for
																// the next one.
																yield return __result__;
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
				}
			}
		}
		/// <summary/>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			// Output has the shape (DtsxProperty _: ((@`_.TextContents` :P1)&(@`_.Name`
			// :P2)&...)), where each P is what that field's matcher appends; clauses come in the
			// same order that Match checks them.
			builder.Append("(");
			builder.Append("DtsxProperty _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.TextContents` :");
			TextContentsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			// A single & goes between clauses, never before the first or after the last, so each
			// clause is joined exactly once.
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Name` :");
			NamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.DataType` :");
			// Optional fields hand off to their option matcher's own pattern writer, so that
			// matcher decides how a specified or unspecified option is printed.
			DataTypePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.State` :");
			StatePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.IsArray` :");
			IsArrayPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Description` :");
			DescriptionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.TypeConverter` :");
			TypeConverterPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.UITypeEditor` :");
			UITypeEditorPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.ContainsID` :");
			ContainsIDPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.ExpressionType` :");
			ExpressionTypePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.EmbeddedSql` :");
			EmbeddedSqlPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.ReferenceMetadata` :");
			ReferenceMetadataPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			// First closes the group of field clauses, then the outer parenthesis that was opened
			// first.
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary/>
	public class DtsxPropertyExpressionMatcher: BaseTypeMatcher {
		/// <summary>
		/// Both sub-matchers are set once by the constructor and used by all three methods;
		/// TextContents is always checked before Name.
		/// </summary>
		private IMatcher TextContentsPropMatcher;
		private IMatcher NamePropMatcher;
		/// <summary/>
		public DtsxPropertyExpressionMatcher(IMatcher TextContentsPropMatcher, IMatcher NamePropMatcher) {
			// Arguments are stored exactly as given, with no checks or copies.
			this.TextContentsPropMatcher = TextContentsPropMatcher;
			this.NamePropMatcher = NamePropMatcher;
		}
		/// <summary/>
		public override IMatchResult Match(ICompound compound) {
			// Both fields are required, and there is no option branch, so for a matching type each
			// field's matcher always runs unless TextContents has already failed.
			if(compound is DtsxPropertyExpression expression) {
				IMatchResult __result__ = new MatchResult(true);
				IMatchResult __part__;
				__part__ = TextContentsPropMatcher.MatchCompound(expression.TextContents);
				if(!__part__.Success) { return __part__; };
				__result__ = __result__.Combine(__part__);
				__part__ = NamePropMatcher.MatchCompound(expression.Name);
				// A Name failure discards the TextContents part that already succeeded and returns
				// only the Name part.
				if(!__part__.Success) { return __part__; };
				__result__ = __result__.Combine(__part__);
				// Success is the seed combined first with the TextContents part and then with the
				// Name part.
				return __result__;
			} else {
				// A compound that is not a DtsxPropertyExpression, null included, fails at once.
				return MatchResult.Fail;
			}
		}
		/// <summary/>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			var __result__ = currBs;
			// Other types yield nothing, so a caller gets an empty sequence rather than a failure
			// value.
			if(compound is DtsxPropertyExpression expression) {
				foreach(var _0 in TextContentsPropMatcher.MultiMatchCompound(expression.TextContents, __result__, ctxt)) {
					__result__ = _0;
					// Name alternatives are looked for from each TextContents result in turn, so
					// the output has one entry for each matching pair. For example, two
					// TextContents results, each with one Name match, yield two results.
					foreach(var _1 in NamePropMatcher.MultiMatchCompound(expression.Name, __result__, ctxt)) {
						__result__ = _1;
						yield return __result__;
					}
				}
			}
		}
		/// <summary/>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			// With sub-patterns X and Y this writes (DtsxPropertyExpression _: ((@`_.TextContents`
			// :X)&(@`_.Name` :Y))).
			builder.Append("(");
			builder.Append("DtsxPropertyExpression _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.TextContents` :");
			TextContentsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Name` :");
			NamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary/>
	public class DtsxReferenceColumnMatcher: BaseTypeMatcher {
		/// <summary>
		/// Name is required; DataType, Length, Precision, Scale and CodePage are option matchers,
		/// each paired with a nullable value on the column.
		/// </summary>
		private IMatcher NamePropMatcher;
		private OptionMatcher DataTypePropMatcher;
		private OptionMatcher LengthPropMatcher;
		private OptionMatcher PrecisionPropMatcher;
		private OptionMatcher ScalePropMatcher;
		private OptionMatcher CodePagePropMatcher;
		/// <summary/>
		public DtsxReferenceColumnMatcher(IMatcher NamePropMatcher, OptionMatcher DataTypePropMatcher, OptionMatcher LengthPropMatcher, OptionMatcher PrecisionPropMatcher, OptionMatcher ScalePropMatcher, OptionMatcher CodePagePropMatcher) {
			this.NamePropMatcher = NamePropMatcher;
			this.DataTypePropMatcher = DataTypePropMatcher;
			this.LengthPropMatcher = LengthPropMatcher;
			this.PrecisionPropMatcher = PrecisionPropMatcher;
			this.ScalePropMatcher = ScalePropMatcher;
			this.CodePagePropMatcher = CodePagePropMatcher;
		}
		/// <summary/>
		public override IMatchResult Match(ICompound compound) {
			// Name runs first and unconditionally; the five optional fields follow in constructor
			// order.
			if(compound is DtsxReferenceColumn column) {
				IMatchResult __result__ = new MatchResult(true);
				IMatchResult __part__;
				__part__ = NamePropMatcher.MatchCompound(column.Name);
				if(!__part__.Success) { return __part__; };
				__result__ = __result__.Combine(__part__);
				// The same rule applies as for properties: present with specified runs the inner
				// matcher, absent with unspecified passes, and any other pairing fails.
				if((column.DataType.HasValue&&DataTypePropMatcher.Specified)) {
					__part__ = DataTypePropMatcher.Matcher.MatchCompound(column.DataType.Value);
				} else if((!column.DataType.HasValue&&!DataTypePropMatcher.Specified)) {
					__part__ = new MatchResult(true);
				} else {
					__part__ = MatchResult.Fail;
				}
				if(!__part__.Success) { return __part__; };
				__result__ = __result__.Combine(__part__);
				// A column with a Length value against an unspecified Length option fails here
				// even if every other field would match.
				if((column.Length.HasValue&&LengthPropMatcher.Specified)) {
					__part__ = LengthPropMatcher.Matcher.MatchCompound(column.Length.Value);
				} else if((!column.Length.HasValue&&!LengthPropMatcher.Specified)) {
					__part__ = new MatchResult(true);
				} else {
					__part__ = MatchResult.Fail;
				}
				if(!__part__.Success) { return __part__; };
				__result__ = __result__.Combine(__part__);
				if((column.Precision.HasValue&&PrecisionPropMatcher.Specified)) {
					__part__ = PrecisionPropMatcher.Matcher.MatchCompound(column.Precision.Value);
				} else if((!column.Precision.HasValue&&!PrecisionPropMatcher.Specified)) {
					__part__ = new MatchResult(true);
				} else {
					__part__ = MatchResult.Fail;
				}
				if(!__part__.Success) { return __part__; };
				__result__ = __result__.Combine(__part__);
				if((column.Scale.HasValue&&ScalePropMatcher.Specified)) {
					__part__ = ScalePropMatcher.Matcher.MatchCompound(column.Scale.Value);
				} else if((!column.Scale.HasValue&&!ScalePropMatcher.Specified)) {
					__part__ = new MatchResult(true);
				} else {
					__part__ = MatchResult.Fail;
				}
				if(!__part__.Success) { return __part__; };
				__result__ = __result__.Combine(__part__);
				if((column.CodePage.HasValue&&CodePagePropMatcher.Specified)) {
					__part__ = CodePagePropMatcher.Matcher.MatchCompound(column.CodePage.Value);
				} else if((!column.CodePage.HasValue&&!CodePagePropMatcher.Specified)) {
					__part__ = new MatchResult(true);
				} else {
					__part__ = MatchResult.Fail;
				}
				if(!__part__.Success) { return __part__; };
				__result__ = __result__.Combine(__part__);
				// Reaching this point means Name and all five options matched, and the result
				// holds all six parts combined in order.
				return __result__;
			} else {
				// A compound that is not a DtsxReferenceColumn, null included, fails.
				return MatchResult.Fail;
			}
		}
		/// <summary/>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			// The running result starts from currBs and is replaced by each field's output on the
			// way down the nesting.
			var __result__ = currBs;
			// Other types yield an empty sequence.
			if(compound is DtsxReferenceColumn column) {
				foreach(var _0 in NamePropMatcher.MultiMatchCompound(column.Name, __result__, ctxt)) {
					__result__ = _0;
					IEnumerable<IMatchResult> _1;
					if((column.DataType.HasValue&&DataTypePropMatcher.Specified)) {
						_1 = DataTypePropMatcher.Matcher.MultiMatchCompound(column.DataType.Value, __result__, ctxt);
					} else if((!column.DataType.HasValue&&!DataTypePropMatcher.Specified)) {
						_1 = MatchResult.SingleElementSequence(__result__);
					} else {
						// Here break leaves the Name loop rather than the method; nothing follows
						// that loop, so the enumeration ends just as a yield break would. Because
						// the test does not depend on the Name result, the first arrival already
						// stops it before any yield.
						break;
					}
					foreach(var _2 in _1) {
						__result__ = _2;
						IEnumerable<IMatchResult> _3;
						if((column.Length.HasValue&&LengthPropMatcher.Specified)) {
							_3 = LengthPropMatcher.Matcher.MultiMatchCompound(column.Length.Value, __result__, ctxt);
						} else if((!column.Length.HasValue&&!LengthPropMatcher.Specified)) {
							_3 = MatchResult.SingleElementSequence(__result__);
						} else {
							// Length, Precision, Scale and CodePage end the enumeration on a
							// present-or-specified mismatch, and for the same reason the sequence
							// is then empty.
							yield break;
						}
						foreach(var _4 in _3) {
							__result__ = _4;
							IEnumerable<IMatchResult> _5;
							if((column.Precision.HasValue&&PrecisionPropMatcher.Specified)) {
								_5 = PrecisionPropMatcher.Matcher.MultiMatchCompound(column.Precision.Value, __result__, ctxt);
							} else if((!column.Precision.HasValue&&!PrecisionPropMatcher.Specified)) {
								_5 = MatchResult.SingleElementSequence(__result__);
							} else {
								yield break;
							}
							foreach(var _6 in _5) {
								__result__ = _6;
								IEnumerable<IMatchResult> _7;
								if((column.Scale.HasValue&&ScalePropMatcher.Specified)) {
									_7 = ScalePropMatcher.Matcher.MultiMatchCompound(column.Scale.Value, __result__, ctxt);
								} else if((!column.Scale.HasValue&&!ScalePropMatcher.Specified)) {
									_7 = MatchResult.SingleElementSequence(__result__);
								} else {
									yield break;
								}
								foreach(var _8 in _7) {
									__result__ = _8;
									IEnumerable<IMatchResult> _9;
									if((column.CodePage.HasValue&&CodePagePropMatcher.Specified)) {
										_9 = CodePagePropMatcher.Matcher.MultiMatchCompound(column.CodePage.Value, __result__, ctxt);
									} else if((!column.CodePage.HasValue&&!CodePagePropMatcher.Specified)) {
										// Absent and unspecified CodePage passes the running
										// result through unchanged as a single element.
										_9 = MatchResult.SingleElementSequence(__result__);
									} else {
										yield break;
									}
									foreach(var _10 in _9) {
										__result__ = _10;
										// One result comes out for each combination of Name
										// alternatives and option-matcher alternatives.
										yield return __result__;
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary/>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			// Writes six clauses, Name then the five options, joined by &, inside
			// (DtsxReferenceColumn _: (...)), in the same order that Match uses.
			builder.Append("(");
			builder.Append("DtsxReferenceColumn _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Name` :");
			NamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.DataType` :");
			// Each option clause is written by its option matcher, whether or not that option is
			// specified.
			DataTypePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Length` :");
			LengthPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Precision` :");
			PrecisionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Scale` :");
			ScalePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.CodePage` :");
			CodePagePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary/>
	public partial class DtsxReferenceMetadataMatcher: BaseTypeMatcher {
		/// <summary>
		/// The only field declared here; it is a sequence matcher typed to DtsxReferenceColumn, the
		/// node type that the column matcher above accepts.
		/// </summary>
		private ISeqMatcher<DtsxReferenceColumn> ColumnsPropMatcher;
	}
}
