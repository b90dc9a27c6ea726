/*
 * Nested matchers test whether a Hive DDL syntax node has a given node type and whether each of
 * its properties satisfies a child matcher supplied at construction. Match walks the properties in
 * a fixed order, stops at the first failing child and merges the successful results with Combine.
 * MultiMatchCompound enumerates every way the children can match: it nests one loop per property
 * and feeds the running result into the next child, so later properties see earlier bindings.
 * Optional properties use an OptionMatcher and match only when the node's value and the matcher's
 * Specified flag are both present or both absent. GenerateMatchinePattern writes the equivalent
 * textual pattern into a StringBuilder.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
namespace Miberia.Hv.Sql.Ast.AMG{
	public abstract partial class MatcherProcessor: BaseMatcherProcessor{
		//------------------------
		// HvSkewedBy
		//------------------------
		public class HvSkewedByMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Matches the ColumnList property as a compound node.
			/// </summary>
			private IMatcher ColumnListPropMatcher;
			/// <summary>
			/// Matches the OnValues sequence; both Match and MultiMatchCompound start it at
			/// position 0 of the sequence.
			/// </summary>
			private ISeqMatcher<SqlExpr> OnValuesPropMatcher;
			/// <summary>
			/// Specified says whether a StoredAs clause is required; the inner Matcher is used only
			/// when the node also has one.
			/// </summary>
			private OptionMatcher StoredAsPropMatcher;
			/// <summary>
			/// The matchers are stored as given; Match and MultiMatchCompound use all three without
			/// a null check.
			/// </summary>
			public HvSkewedByMatcher(IMatcher ColumnListPropMatcher, ISeqMatcher<SqlExpr> OnValuesPropMatcher, OptionMatcher StoredAsPropMatcher)
				:base()
			{
				this.ColumnListPropMatcher = ColumnListPropMatcher;
				this.OnValuesPropMatcher = OnValuesPropMatcher;
				this.StoredAsPropMatcher = StoredAsPropMatcher;
			}
			/// <summary>
			/// Properties are checked in the order ColumnList, OnValues, StoredAs. The first
			/// failure ends the call, so later child matchers never run on a node that has already
			/// failed.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is HvSkewedBy)
				{
					var castedelem = (HvSkewedBy)compound;
					// A successful empty result is the seed that each child result is combined
					// into.
					var Step0Bs = new MatchResult(true);
					IMatchResult tr;
					tr = this.ColumnListPropMatcher.MatchCompound(castedelem.ColumnList);
					// The child's own failing result is returned, not MatchResult.Fail.
					if(!tr.Success){ return tr;}
					Step0Bs = Step0Bs.Combine(tr);
					tr = this.OnValuesPropMatcher.Match(0, castedelem.OnValues);
					if(!tr.Success){ return tr;}
					Step0Bs = Step0Bs.Combine(tr);
					// Present value with Specified matcher runs the inner matcher; absent with
					// unspecified succeeds trivially; the two mixed cases fail below.
					if((castedelem.StoredAs.HasValue) && StoredAsPropMatcher.Specified)
					{
						tr = StoredAsPropMatcher.Matcher.MatchCompound(castedelem.StoredAs.Value);
					}
					else if((!castedelem.StoredAs.HasValue) && !StoredAsPropMatcher.Specified)
					{
						tr = new MatchResult(true);
					}
					else
					{
						// For example, a node without StoredAs against a matcher that expects one,
						// or a node with StoredAs against a matcher that expects none.
						return MatchResult.Fail; //fails since match expecting and null element does not match or viceversa
					}
					if(!tr.Success){ return tr;}
					Step0Bs = Step0Bs.Combine(tr);
					return Step0Bs;
				}
				else{ return MatchResult.Fail;}
			}
			/// <summary>
			/// A node of another type yields an empty sequence rather than a failing result. Each
			/// yielded value is one complete binding that extends currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var Step0Bs = currBs;
				if(compound is HvSkewedBy)
				{
					var castedelem = (HvSkewedBy)compound;
					{
						// The ColumnList child receives the incoming bindings, so its results
						// already include currBs.
						var MultiResultNum0 = this.ColumnListPropMatcher.MultiMatchCompound(castedelem.ColumnList, Step0Bs, ctxt);
						foreach (var current0 in MultiResultNum0)
						{
							// Step0Bs is reassigned on every branch, so each alternative starts
							// from its own ColumnList result and not from an earlier sibling's.
							Step0Bs = current0;
							{
								// OnValues runs once for each ColumnList result, so the output
								// count is a product: 2 ColumnList results times 3 OnValues
								// results gives 6 candidates before StoredAs is checked.
								var MultiResultNum1 = this.OnValuesPropMatcher.MultiMatch(0, castedelem.OnValues, Step0Bs, ctxt);
								foreach (var current1 in MultiResultNum1)
								{
									Step0Bs = current1;
									// The mismatch case does not depend on the bindings, so it
									// stops the enumeration on the first candidate and nothing is
									// yielded.
									if((castedelem.StoredAs.HasValue) && StoredAsPropMatcher.Specified)
									{
										foreach (var res in StoredAsPropMatcher.Matcher.MultiMatchCompound(castedelem.StoredAs.Value, Step0Bs, ctxt))
										{
											Step0Bs = res;
											yield return Step0Bs;
										}
									}
									else if((!castedelem.StoredAs.HasValue) && !StoredAsPropMatcher.Specified)
									{
										// Both sides have no StoredAs, so the candidate passes
										// through unchanged.
										yield return Step0Bs;
									}
									else{yield break;}
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes "(HvSkewedBy _: ((@`_.ColumnList` :A)&amp;(@`_.OnValues`
			/// :B)&amp;(@`_.StoredAs` :C)))". A, B and C are the texts the child matchers append,
			/// and &amp; joins the property clauses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvSkewedBy _"); builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ColumnList` :"); this.ColumnListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OnValues` :"); this.OnValuesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				// The OptionMatcher writes its own pattern, including the case where no StoredAs
				// is expected.
				builder.Append("@`_.StoredAs` :"); this.StoredAsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		//------------------------
		// HvSortedBy
		//------------------------
		public class HvSortedByMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Matches the Columns sequence of column-name elements, starting at position 0.
			/// </summary>
			private ISeqMatcher<SqlColumnNameElement> ColumnsPropMatcher;
			public HvSortedByMatcher(ISeqMatcher<SqlColumnNameElement> ColumnsPropMatcher)
				:base()
			{
				this.ColumnsPropMatcher = ColumnsPropMatcher;
			}
			/// <summary>
			/// Only one property is checked, so the result is the Columns result combined into a
			/// successful seed.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is HvSortedBy)
				{
					var castedelem = (HvSortedBy)compound;
					var Step0Bs = new MatchResult(true);
					IMatchResult tr;
					tr = this.ColumnsPropMatcher.Match(0, castedelem.Columns);
					if(!tr.Success){ return tr;}
					Step0Bs = Step0Bs.Combine(tr);
					return Step0Bs;
				}
				else{ return MatchResult.Fail;}
			}
			/// <summary>
			/// Passes each Columns alternative through unchanged; a node of another type yields
			/// nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var Step0Bs = currBs;
				if(compound is HvSortedBy)
				{
					var castedelem = (HvSortedBy)compound;
					{
						var MultiResultNum0 = this.ColumnsPropMatcher.MultiMatch(0, castedelem.Columns, Step0Bs, ctxt);
						foreach (var current0 in MultiResultNum0)
						{
							Step0Bs = current0;
							yield return Step0Bs;
						}
					}
				}
			}
			/// <summary>
			/// For a child pattern X this writes "(HvSortedBy _: ((@`_.Columns` :X)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvSortedBy _"); builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Columns` :"); this.ColumnsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		//------------------------
		// HvStored
		//------------------------
		public class HvStoredMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// AsOrBy is matched as an atom, while StoredOption is matched as a compound node.
			/// </summary>
			private IMatcher AsOrByPropMatcher;
			private IMatcher StoredOptionPropMatcher;
			/// <summary>
			/// Both matchers are used without a null check, so both must be set.
			/// </summary>
			public HvStoredMatcher(IMatcher AsOrByPropMatcher, IMatcher StoredOptionPropMatcher)
				:base()
			{
				this.AsOrByPropMatcher = AsOrByPropMatcher;
				this.StoredOptionPropMatcher = StoredOptionPropMatcher;
			}
			/// <summary>
			/// AsOrBy is checked before StoredOption, and a failing AsOrBy returns before
			/// StoredOption is examined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is HvStored)
				{
					var castedelem = (HvStored)compound;
					var Step0Bs = new MatchResult(true);
					IMatchResult tr;
					// MatchAtom is used because AsOrBy is an atom value, not a compound node.
					tr = this.AsOrByPropMatcher.MatchAtom(castedelem.AsOrBy);
					if(!tr.Success){ return tr;}
					Step0Bs = Step0Bs.Combine(tr);
					tr = this.StoredOptionPropMatcher.MatchCompound(castedelem.StoredOption);
					if(!tr.Success){ return tr;}
					Step0Bs = Step0Bs.Combine(tr);
					return Step0Bs;
				}
				else{ return MatchResult.Fail;}
			}
			/// <summary>
			/// StoredOption is enumerated once for each AsOrBy alternative, and each alternative
			/// starts from that alternative's bindings.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var Step0Bs = currBs;
				if(compound is HvStored)
				{
					var castedelem = (HvStored)compound;
					{
						var MultiResultNum0 = this.AsOrByPropMatcher.MultiMatchAtom(castedelem.AsOrBy, Step0Bs, ctxt);
						foreach (var current0 in MultiResultNum0)
						{
							Step0Bs = current0;
							{
								// The StoredOption child receives bindings that already include
								// the current AsOrBy match.
								var MultiResultNum1 = this.StoredOptionPropMatcher.MultiMatchCompound(castedelem.StoredOption, Step0Bs, ctxt);
								foreach (var current1 in MultiResultNum1)
								{
									Step0Bs = current1;
									yield return Step0Bs;
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// For child patterns A and B this writes "(HvStored _: ((@`_.AsOrBy`
			/// :A)&amp;(@`_.StoredOption` :B)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvStored _"); builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.AsOrBy` :"); this.AsOrByPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.StoredOption` :"); this.StoredOptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		//------------------------
		// HvStoredAsFileType
		//------------------------
		public class HvStoredAsFileTypeMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Matches the StoredAsKeyword atom.
			/// </summary>
			private IMatcher StoredAsKeywordPropMatcher;
			public HvStoredAsFileTypeMatcher(IMatcher StoredAsKeywordPropMatcher)
				:base()
			{
				this.StoredAsKeywordPropMatcher = StoredAsKeywordPropMatcher;
			}
			/// <summary>
			/// The single atom check decides the result. A node of another type returns
			/// MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is HvStoredAsFileType)
				{
					var castedelem = (HvStoredAsFileType)compound;
					var Step0Bs = new MatchResult(true);
					IMatchResult tr;
					tr = this.StoredAsKeywordPropMatcher.MatchAtom(castedelem.StoredAsKeyword);
					if(!tr.Success){ return tr;}
					Step0Bs = Step0Bs.Combine(tr);
					return Step0Bs;
				}
				else{ return MatchResult.Fail;}
			}
			/// <summary>
			/// Yields one result for each way the keyword atom matches, starting from currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var Step0Bs = currBs;
				if(compound is HvStoredAsFileType)
				{
					var castedelem = (HvStoredAsFileType)compound;
					{
						var MultiResultNum0 = this.StoredAsKeywordPropMatcher.MultiMatchAtom(castedelem.StoredAsKeyword, Step0Bs, ctxt);
						foreach (var current0 in MultiResultNum0)
						{
							Step0Bs = current0;
							yield return Step0Bs;
						}
					}
				}
			}
			/// <summary>
			/// For a child pattern K this writes "(HvStoredAsFileType _: ((@`_.StoredAsKeyword`
			/// :K)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvStoredAsFileType _"); builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.StoredAsKeyword` :"); this.StoredAsKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		//------------------------
		// HvStoredByBody
		//------------------------
		public class HvStoredByBodyMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Matches the ClassName atom.
			/// </summary>
			private IMatcher ClassNamePropMatcher;
			/// <summary>
			/// Specified says whether WITH SERDEPROPERTIES must be present; its inner Matcher runs
			/// only when the node has that value.
			/// </summary>
			private OptionMatcher WithSerdePropertiesPropMatcher;
			public HvStoredByBodyMatcher(IMatcher ClassNamePropMatcher, OptionMatcher WithSerdePropertiesPropMatcher)
				:base()
			{
				this.ClassNamePropMatcher = ClassNamePropMatcher;
				this.WithSerdePropertiesPropMatcher = WithSerdePropertiesPropMatcher;
			}
			/// <summary>
			/// ClassName is checked first, then the optional WithSerdeProperties uses the same
			/// present/absent rule as StoredAs in the skewed-by matcher.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is HvStoredByBody)
				{
					var castedelem = (HvStoredByBody)compound;
					var Step0Bs = new MatchResult(true);
					IMatchResult tr;
					tr = this.ClassNamePropMatcher.MatchAtom(castedelem.ClassName);
					if(!tr.Success){ return tr;}
					Step0Bs = Step0Bs.Combine(tr);
					// Both present runs the inner matcher; both absent succeeds; a mixed case
					// fails.
					if((castedelem.WithSerdeProperties.HasValue) && WithSerdePropertiesPropMatcher.Specified)
					{
						tr = WithSerdePropertiesPropMatcher.Matcher.MatchCompound(castedelem.WithSerdeProperties.Value);
					}
					else if((!castedelem.WithSerdeProperties.HasValue) && !WithSerdePropertiesPropMatcher.Specified)
					{
						tr = new MatchResult(true);
					}
					else
					{
						// Fails when presence on the node and in the pattern disagree.
						return MatchResult.Fail; //fails since match expecting and null element does not match or viceversa
					}
					if(!tr.Success){ return tr;}
					Step0Bs = Step0Bs.Combine(tr);
					return Step0Bs;
				}
				else{ return MatchResult.Fail;}
			}
			/// <summary>
			/// For each ClassName alternative, yields the inner matcher's alternatives, or the
			/// candidate itself when both sides lack the property.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var Step0Bs = currBs;
				if(compound is HvStoredByBody)
				{
					var castedelem = (HvStoredByBody)compound;
					{
						var MultiResultNum0 = this.ClassNamePropMatcher.MultiMatchAtom(castedelem.ClassName, Step0Bs, ctxt);
						foreach (var current0 in MultiResultNum0)
						{
							Step0Bs = current0;
							// The inner matcher continues from the ClassName bindings, so each
							// yielded result carries both.
							if((castedelem.WithSerdeProperties.HasValue) && WithSerdePropertiesPropMatcher.Specified)
							{
								foreach (var res in WithSerdePropertiesPropMatcher.Matcher.MultiMatchCompound(castedelem.WithSerdeProperties.Value, Step0Bs, ctxt))
								{
									Step0Bs = res;
									yield return Step0Bs;
								}
							}
							else if((!castedelem.WithSerdeProperties.HasValue) && !WithSerdePropertiesPropMatcher.Specified)
							{
								// No serde properties on either side, so the ClassName result is
								// complete as it stands.
								yield return Step0Bs;
							}
							else{break;}
						}
					}
				}
			}
			/// <summary>
			/// For child patterns A and B this writes "(HvStoredByBody _: ((@`_.ClassName`
			/// :A)&amp;(@`_.WithSerdeProperties` :B)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvStoredByBody _"); builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ClassName` :"); this.ClassNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.WithSerdeProperties` :"); this.WithSerdePropertiesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		//------------------------
		// HvTableComment
		//------------------------
		public class HvTableCommentMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Matches the TableComment property as a compound node.
			/// </summary>
			private IMatcher TableCommentPropMatcher;
			public HvTableCommentMatcher(IMatcher TableCommentPropMatcher)
				:base()
			{
				this.TableCommentPropMatcher = TableCommentPropMatcher;
			}
			/// <summary>
			/// The result is the TableComment child's result combined into a successful seed; a
			/// failing child result is returned as is.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is HvTableComment)
				{
					var castedelem = (HvTableComment)compound;
					var Step0Bs = new MatchResult(true);
					IMatchResult tr;
					tr = this.TableCommentPropMatcher.MatchCompound(castedelem.TableComment);
					if(!tr.Success){ return tr;}
					Step0Bs = Step0Bs.Combine(tr);
					return Step0Bs;
				}
				else{ return MatchResult.Fail;}
			}
			/// <summary>
			/// Each TableComment alternative is yielded directly, starting from currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var Step0Bs = currBs;
				if(compound is HvTableComment)
				{
					var castedelem = (HvTableComment)compound;
					{
						var MultiResultNum0 = this.TableCommentPropMatcher.MultiMatchCompound(castedelem.TableComment, Step0Bs, ctxt);
						foreach (var current0 in MultiResultNum0)
						{
							Step0Bs = current0;
							yield return Step0Bs;
						}
					}
				}
			}
			/// <summary>
			/// For a child pattern T this writes "(HvTableComment _: ((@`_.TableComment` :T)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvTableComment _"); builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TableComment` :"); this.TableCommentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		//------------------------
		// HvDelimitedCollection
		//------------------------
		public class HvDelimitedCollectionMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Matches the Body compound of a collection-delimiter clause.
			/// </summary>
			private IMatcher BodyPropMatcher;
			public HvDelimitedCollectionMatcher(IMatcher BodyPropMatcher)
				:base()
			{
				this.BodyPropMatcher = BodyPropMatcher;
			}
			/// <summary>
			/// Same single-property flow as the other one-property matchers: type test, then Body.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is HvDelimitedCollection)
				{
					var castedelem = (HvDelimitedCollection)compound;
					var Step0Bs = new MatchResult(true);
					IMatchResult tr;
					tr = this.BodyPropMatcher.MatchCompound(castedelem.Body);
					if(!tr.Success){ return tr;}
					Step0Bs = Step0Bs.Combine(tr);
					return Step0Bs;
				}
				else{ return MatchResult.Fail;}
			}
			/// <summary>
			/// Yields one result for each way Body matches under currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var Step0Bs = currBs;
				if(compound is HvDelimitedCollection)
				{
					var castedelem = (HvDelimitedCollection)compound;
					{
						var MultiResultNum0 = this.BodyPropMatcher.MultiMatchCompound(castedelem.Body, Step0Bs, ctxt);
						foreach (var current0 in MultiResultNum0)
						{
							Step0Bs = current0;
							yield return Step0Bs;
						}
					}
				}
			}
			/// <summary>
			/// For a child pattern B this writes "(HvDelimitedCollection _: ((@`_.Body` :B)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvDelimitedCollection _"); builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Body` :"); this.BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		//------------------------
		// HvDelimitedFields
		//------------------------
		public class HvDelimitedFieldsMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Matches the Body compound of a field-delimiter clause.
			/// </summary>
			private IMatcher BodyPropMatcher;
			/// <summary>
			/// Specified says whether an ESCAPED part must be present; its inner Matcher runs only
			/// when the node has one.
			/// </summary>
			private OptionMatcher EscapedPropMatcher;
			public HvDelimitedFieldsMatcher(IMatcher BodyPropMatcher, OptionMatcher EscapedPropMatcher)
				:base()
			{
				this.BodyPropMatcher = BodyPropMatcher;
				this.EscapedPropMatcher = EscapedPropMatcher;
			}
			/// <summary>
			/// Body is checked first; the optional Escaped then follows the present/absent rule
			/// before its result is combined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is HvDelimitedFields)
				{
					var castedelem = (HvDelimitedFields)compound;
					var Step0Bs = new MatchResult(true);
					IMatchResult tr;
					tr = this.BodyPropMatcher.MatchCompound(castedelem.Body);
					if(!tr.Success){ return tr;}
					Step0Bs = Step0Bs.Combine(tr);
					// Both present runs the inner matcher; both absent succeeds; a mixed case
					// fails with MatchResult.Fail.
					if((castedelem.Escaped.HasValue) && EscapedPropMatcher.Specified)
					{
						tr = EscapedPropMatcher.Matcher.MatchCompound(castedelem.Escaped.Value);
					}
					else if((!castedelem.Escaped.HasValue) && !EscapedPropMatcher.Specified)
					{
						tr = new MatchResult(true);
					}
					else
					{
						return MatchResult.Fail; //fails since match expecting and null element does not match or viceversa
					}
					if(!tr.Success){ return tr;}
					Step0Bs = Step0Bs.Combine(tr);
					return Step0Bs;
				}
				else{ return MatchResult.Fail;}
			}
			/// <summary>
			/// For each Body alternative, yields the Escaped alternatives, or the Body result alone
			/// when neither side has Escaped.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var Step0Bs = currBs;
				if(compound is HvDelimitedFields)
				{
					var castedelem = (HvDelimitedFields)compound;
					{
						var MultiResultNum0 = this.BodyPropMatcher.MultiMatchCompound(castedelem.Body, Step0Bs, ctxt);
						foreach (var current0 in MultiResultNum0)
						{
							Step0Bs = current0;
							// A presence mismatch stops the enumeration on the first Body
							// alternative, so no result is produced.
							if((castedelem.Escaped.HasValue) && EscapedPropMatcher.Specified)
							{
								foreach (var res in EscapedPropMatcher.Matcher.MultiMatchCompound(castedelem.Escaped.Value, Step0Bs, ctxt))
								{
									Step0Bs = res;
									yield return Step0Bs;
								}
							}
							else if((!castedelem.Escaped.HasValue) && !EscapedPropMatcher.Specified)
							{
								yield return Step0Bs;
							}
							else{break;}
						}
					}
				}
			}
			/// <summary>
			/// For child patterns B and E this writes "(HvDelimitedFields _: ((@`_.Body`
			/// :B)&amp;(@`_.Escaped` :E)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvDelimitedFields _"); builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Body` :"); this.BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Escaped` :"); this.EscapedPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		//------------------------
		// HvDelimitedLines
		//------------------------
		public class HvDelimitedLinesMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Matches the Body compound of a line-delimiter clause.
			/// </summary>
			private IMatcher BodyPropMatcher;
			public HvDelimitedLinesMatcher(IMatcher BodyPropMatcher)
				:base()
			{
				this.BodyPropMatcher = BodyPropMatcher;
			}
			/// <summary>
			/// The type test comes first; a different node type returns MatchResult.Fail without
			/// consulting Body.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is HvDelimitedLines)
				{
					var castedelem = (HvDelimitedLines)compound;
					var Step0Bs = new MatchResult(true);
					IMatchResult tr;
					tr = this.BodyPropMatcher.MatchCompound(castedelem.Body);
					if(!tr.Success){ return tr;}
					Step0Bs = Step0Bs.Combine(tr);
					return Step0Bs;
				}
				else{ return MatchResult.Fail;}
			}
			/// <summary>
			/// Each Body alternative is yielded unchanged, starting from currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var Step0Bs = currBs;
				if(compound is HvDelimitedLines)
				{
					var castedelem = (HvDelimitedLines)compound;
					{
						var MultiResultNum0 = this.BodyPropMatcher.MultiMatchCompound(castedelem.Body, Step0Bs, ctxt);
						foreach (var current0 in MultiResultNum0)
						{
							Step0Bs = current0;
							yield return Step0Bs;
						}
					}
				}
			}
			/// <summary>
			/// For a child pattern B this writes "(HvDelimitedLines _: ((@`_.Body` :B)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvDelimitedLines _"); builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Body` :"); this.BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		//------------------------
		// HvDelimitedMapKeys
		//------------------------
		public partial class HvDelimitedMapKeysMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Matches the Body compound of a map-key delimiter clause.
			/// </summary>
			private IMatcher BodyPropMatcher;
			public HvDelimitedMapKeysMatcher(IMatcher BodyPropMatcher)
				:base()
			{
				this.BodyPropMatcher = BodyPropMatcher;
			}
			/// <summary>
			/// Succeeds only for an HvDelimitedMapKeys node whose Body satisfies the child matcher.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is HvDelimitedMapKeys)
				{
					var castedelem = (HvDelimitedMapKeys)compound;
					var Step0Bs = new MatchResult(true);
					IMatchResult tr;
					tr = this.BodyPropMatcher.MatchCompound(castedelem.Body);
					if(!tr.Success){ return tr;}
					Step0Bs = Step0Bs.Combine(tr);
					return Step0Bs;
				}
				else{ return MatchResult.Fail;}
			}
			/// <summary>
			/// Yields one result for each way Body matches under currBs; a node of another type
			/// yields none.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var Step0Bs = currBs;
				if(compound is HvDelimitedMapKeys)
				{
					var castedelem = (HvDelimitedMapKeys)compound;
					{
						var MultiResultNum0 = this.BodyPropMatcher.MultiMatchCompound(castedelem.Body, Step0Bs, ctxt);
						foreach (var current0 in MultiResultNum0)
						{
							Step0Bs = current0;
							yield return Step0Bs;
						}
					}
				}
			}
		}
	}
}
