/*
 * Structural matchers for four syntax node types, plus a class holding one choice sub-matcher
 * field. The four node types are collection method calls with an optional argument list or a
 * required argument list, constant declarations, and constraints. Each matcher holds one
 * sub-matcher per node property and offers three entry points. Match checks a node in one pass and
 * folds the per-property results together. MultiMatchCompound lazily enumerates every way the
 * sub-matchers can succeed, threading the running result through nested loops, and
 * GenerateMatchinePattern writes a textual pattern for the matcher. All three visit the properties
 * in the same fixed order, and optional properties pass only when the node and the matcher agree
 * on whether the property is present.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor {
		#region Matchers	
		public partial class OraPlCollectionMethodOptionalParamMatcher: BaseTypeMatcher{
			/// <summary>
			/// Stores one sub-matcher per property. OptionMatcher is used for the properties the
			/// node may lack (CollectionVariable, Index, OuterElementIndex, ElementIndex and
			/// ArgumentList) and plain IMatcher for CollectionName and Keyword. ArgumentList being
			/// optional is what separates this matcher from OraPlCollectionMethodParamMatcher.
			/// </summary>
			public OraPlCollectionMethodOptionalParamMatcher(
			OptionMatcher CollectionVariablePropMatcher,
			OptionMatcher IndexPropMatcher,
			IMatcher CollectionNamePropMatcher,
			OptionMatcher OuterElementIndexPropMatcher,
			OptionMatcher ElementIndexPropMatcher,
			IMatcher KeywordPropMatcher,
			OptionMatcher ArgumentListPropMatcher){
				this.CollectionVariablePropMatcher=CollectionVariablePropMatcher;
				this.IndexPropMatcher=IndexPropMatcher;
				this.CollectionNamePropMatcher=CollectionNamePropMatcher;
				this.OuterElementIndexPropMatcher=OuterElementIndexPropMatcher;
				this.ElementIndexPropMatcher=ElementIndexPropMatcher;
				this.KeywordPropMatcher=KeywordPropMatcher;
				this.ArgumentListPropMatcher=ArgumentListPropMatcher;
			}
			/// <summary>
			/// Visits the seven properties in declaration order, starting from an empty successful
			/// result and combining in each property's result. The first failing result is returned
			/// as is, so bindings gathered from earlier properties are dropped rather than partly
			/// returned.
			/// </summary>
			public override IMatchResult Match(ICompound compound){
				if(compound is OraPlCollectionMethodOptionalParam){
					OraPlCollectionMethodOptionalParam ast=(OraPlCollectionMethodOptionalParam)compound;
					IMatchResult curr=new MatchResult(true);
					IMatchResult result;
					// An optional property passes its own check in two cases. If the node has a
					// value and the matcher is specified, the inner matcher decides. If the node
					// has no value and the matcher is unspecified, it is a plain success. Any
					// mismatch fails: a node with a CollectionVariable checked by an unspecified
					// matcher gives MatchResult.Fail before any sub-matcher runs.
					if(ast.CollectionVariable.HasValue && CollectionVariablePropMatcher.Specified) {
						result = CollectionVariablePropMatcher.Matcher.MatchCompound(ast.CollectionVariable.Value);
					} else if(!ast.CollectionVariable.HasValue && !CollectionVariablePropMatcher.Specified) {
						result = new MatchResult(true);
					} else {
						result = MatchResult.Fail;
					}
					// Fail fast so that later properties are never matched once one has failed.
					if (!result.Success) return result;
					curr = curr.Combine(result);
					if(ast.Index.HasValue && IndexPropMatcher.Specified) {
						result = IndexPropMatcher.Matcher.MatchCompound(ast.Index.Value);
					} else if(!ast.Index.HasValue && !IndexPropMatcher.Specified) {
						result = new MatchResult(true);
					} else {
						result = MatchResult.Fail;
					}
					if (!result.Success) return result;
					curr = curr.Combine(result);
					// CollectionName is required, so it is matched directly with no presence
					// check.
					result=CollectionNamePropMatcher.MatchCompound(ast.CollectionName);
					if (!result.Success) return result;
					curr = curr.Combine(result);
					if(ast.OuterElementIndex.HasValue && OuterElementIndexPropMatcher.Specified) {
						result = OuterElementIndexPropMatcher.Matcher.MatchCompound(ast.OuterElementIndex.Value);
					} else if(!ast.OuterElementIndex.HasValue && !OuterElementIndexPropMatcher.Specified) {
						result = new MatchResult(true);
					} else {
						result = MatchResult.Fail;
					}
					if (!result.Success) return result;
					curr = curr.Combine(result);
					if(ast.ElementIndex.HasValue && ElementIndexPropMatcher.Specified) {
						result = ElementIndexPropMatcher.Matcher.MatchCompound(ast.ElementIndex.Value);
					} else if(!ast.ElementIndex.HasValue && !ElementIndexPropMatcher.Specified) {
						result = new MatchResult(true);
					} else {
						result = MatchResult.Fail;
					}
					if (!result.Success) return result;
					curr = curr.Combine(result);
					// Keyword is matched as an atom (MatchAtom), not as a compound like the other
					// properties.
					result=KeywordPropMatcher.MatchAtom(ast.Keyword);
					if (!result.Success) return result;
					curr = curr.Combine(result);
					if(ast.ArgumentList.HasValue && ArgumentListPropMatcher.Specified) {
						result = ArgumentListPropMatcher.Matcher.MatchCompound(ast.ArgumentList.Value);
					} else if(!ast.ArgumentList.HasValue && !ArgumentListPropMatcher.Specified) {
						result = new MatchResult(true);
					} else {
						result = MatchResult.Fail;
					}
					if (!result.Success) return result;
					curr = curr.Combine(result);
					return curr;
				}
				// A node of any other type never matches this matcher.
				return MatchResult.Fail;
			}//Match
			/// <summary>
			/// Yields every full match lazily, seeded with currBs so that bindings from an
			/// enclosing matcher carry into each sub-matcher. Each loop level extends one
			/// alternative from the level above. If CollectionName yields 2 alternatives, Keyword
			/// yields 3, and every other property yields 1, up to 6 results come out, one per
			/// combination. A node of another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt){
				if(compound is OraPlCollectionMethodOptionalParam){
					OraPlCollectionMethodOptionalParam ast=(OraPlCollectionMethodOptionalParam)compound;
					IMatchResult curr=currBs;
					// The variable result is reused at every level. This works because foreach
					// takes the sequence's enumerator when the loop starts, so assigning a new
					// sequence to result inside a loop body does not change what the enclosing
					// loop is iterating.
					IEnumerable<IMatchResult> result;
					if(ast.CollectionVariable.HasValue && CollectionVariablePropMatcher.Specified) {
						result = CollectionVariablePropMatcher.Matcher.MultiMatchCompound(ast.CollectionVariable.Value,curr,ctxt);
					} else if(!ast.CollectionVariable.HasValue && !CollectionVariablePropMatcher.Specified) {
						result = MatchResult.SingleElementSequence(curr);
					} else {
						// yield break ends the whole enumeration, not just this branch. The
						// presence test depends only on the node and the matcher, never on curr,
						// so it gives the same answer on every pass and is first reached before
						// anything has been yielded.
						yield break;
					}
					foreach(var _a_3 in result){
						// curr is reset from the loop variable on each pass, so a new branch
						// starts from this level's alternative instead of whatever a deeper loop
						// last left in curr.
						curr= _a_3;
						if(ast.Index.HasValue && IndexPropMatcher.Specified) {
							result = IndexPropMatcher.Matcher.MultiMatchCompound(ast.Index.Value,curr,ctxt);
						} else if(!ast.Index.HasValue && !IndexPropMatcher.Specified) {
							result = MatchResult.SingleElementSequence(curr);
						} else {
							// Same presence rule as in Match. A mismatch here means no combination
							// can succeed, so ending the sequence loses no results.
							yield break;
						}
						foreach(var _a_4 in result){
							curr= _a_4;
							foreach(var _a_5 in CollectionNamePropMatcher.MultiMatchCompound(ast.CollectionName,curr,ctxt)){
								curr= _a_5;
								if(ast.OuterElementIndex.HasValue && OuterElementIndexPropMatcher.Specified) {
									result = OuterElementIndexPropMatcher.Matcher.MultiMatchCompound(ast.OuterElementIndex.Value,curr,ctxt);
								} else if(!ast.OuterElementIndex.HasValue && !OuterElementIndexPropMatcher.Specified) {
									result = MatchResult.SingleElementSequence(curr);
								} else {
									yield break;
								}
								foreach(var _a_6 in result){
									curr= _a_6;
									if(ast.ElementIndex.HasValue && ElementIndexPropMatcher.Specified) {
										result = ElementIndexPropMatcher.Matcher.MultiMatchCompound(ast.ElementIndex.Value,curr,ctxt);
									} else if(!ast.ElementIndex.HasValue && !ElementIndexPropMatcher.Specified) {
										result = MatchResult.SingleElementSequence(curr);
									} else {
										yield break;
									}
									foreach(var _a_7 in result){
										curr= _a_7;
										foreach(var _a_8 in KeywordPropMatcher.MultiMatchAtom(ast.Keyword,curr,ctxt)){
											curr= _a_8;
											if(ast.ArgumentList.HasValue && ArgumentListPropMatcher.Specified) {
												result = ArgumentListPropMatcher.Matcher.MultiMatchCompound(ast.ArgumentList.Value,curr,ctxt);
											} else if(!ast.ArgumentList.HasValue && !ArgumentListPropMatcher.Specified) {
												result = MatchResult.SingleElementSequence(curr);
											} else {
												yield break;
											}
											foreach(var _a_9 in result){
												curr= _a_9;
												// Each yielded value has passed all seven properties
												// along one path through the loops.
												yield return curr;
											}
										}
									}
								}
							}
						}
					}
				}
			}//MultiMatch
			/// <summary>
			/// Writes the pattern in the form "(OraPlCollectionMethodOptionalParam _:
			/// ((@`_.CollectionVariable` :&lt;sub&gt;)&amp;(@`_.Index`
			/// :&lt;sub&gt;)&amp;...&amp;(@`_.ArgumentList` :&lt;sub&gt;)))". Each &lt;sub&gt; is
			/// written by the property's own matcher. Fields appear in the same order Match uses,
			/// joined by "&amp;" with none after the last.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder){
				builder.Append("(");//wrap open
				builder.Append("OraPlCollectionMethodOptionalParam _");//compoundname
				builder.Append(": (");//bind open
				builder.Append("(");//wrap open
				builder.Append("@`_.CollectionVariable` :");//SingleMatchingField
				// The OptionMatcher writes its own pattern text, whether or not it is specified.
				CollectionVariablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");//wrap close
				builder.Append("&");
				builder.Append("(");//wrap open
				builder.Append("@`_.Index` :");//SingleMatchingField
				IndexPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");//wrap close
				builder.Append("&");
				builder.Append("(");//wrap open
				builder.Append("@`_.CollectionName` :");//SingleMatchingField
				CollectionNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");//wrap close
				builder.Append("&");
				builder.Append("(");//wrap open
				builder.Append("@`_.OuterElementIndex` :");//SingleMatchingField
				OuterElementIndexPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");//wrap close
				builder.Append("&");
				builder.Append("(");//wrap open
				builder.Append("@`_.ElementIndex` :");//SingleMatchingField
				ElementIndexPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");//wrap close
				builder.Append("&");
				builder.Append("(");//wrap open
				builder.Append("@`_.Keyword` :");//SingleMatchingField
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");//wrap close
				builder.Append("&");
				builder.Append("(");//wrap open
				builder.Append("@`_.ArgumentList` :");//SingleMatchingField
				ArgumentListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");//wrap close
				// These two closing parentheses balance the opening "(" and ": (" written at the
				// start.
				builder.Append(")");//wrap close
				builder.Append(")");//bind close
			}//GenerateMatchinePattern
		}//class
		//----------
		public class OraPlCollectionMethodParamMatcher: BaseTypeMatcher{
			/// <summary>
			/// Sub-matchers for the required-argument variant. These are the same properties as the
			/// optional variant, except that ArgumentList is a plain IMatcher.
			/// </summary>
			OptionMatcher CollectionVariablePropMatcher;
			OptionMatcher IndexPropMatcher;
			IMatcher CollectionNamePropMatcher;
			OptionMatcher OuterElementIndexPropMatcher;
			OptionMatcher ElementIndexPropMatcher;
			IMatcher KeywordPropMatcher;
			/// <summary>
			/// Required here, so the node's ArgumentList is always handed to this matcher, with no
			/// presence check.
			/// </summary>
			IMatcher ArgumentListPropMatcher;
			/// <summary>
			/// Stores the seven sub-matchers. OptionMatcher arguments are used only for the four
			/// properties the node may lack.
			/// </summary>
			public OraPlCollectionMethodParamMatcher(
			OptionMatcher CollectionVariablePropMatcher,
			OptionMatcher IndexPropMatcher,
			IMatcher CollectionNamePropMatcher,
			OptionMatcher OuterElementIndexPropMatcher,
			OptionMatcher ElementIndexPropMatcher,
			IMatcher KeywordPropMatcher,
			IMatcher ArgumentListPropMatcher){
				this.CollectionVariablePropMatcher=CollectionVariablePropMatcher;
				this.IndexPropMatcher=IndexPropMatcher;
				this.CollectionNamePropMatcher=CollectionNamePropMatcher;
				this.OuterElementIndexPropMatcher=OuterElementIndexPropMatcher;
				this.ElementIndexPropMatcher=ElementIndexPropMatcher;
				this.KeywordPropMatcher=KeywordPropMatcher;
				this.ArgumentListPropMatcher=ArgumentListPropMatcher;
			}
			/// <summary>
			/// Same fail-fast, in-order check as the optional-parameter matcher. The one difference
			/// is that ArgumentList is matched unconditionally at the end.
			/// </summary>
			public override IMatchResult Match(ICompound compound){
				if(compound is OraPlCollectionMethodParam){
					OraPlCollectionMethodParam ast=(OraPlCollectionMethodParam)compound;
					IMatchResult curr=new MatchResult(true);
					IMatchResult result;
					// Presence must agree. Both present means the inner matcher decides, both
					// absent means success, and anything else fails.
					if(ast.CollectionVariable.HasValue && CollectionVariablePropMatcher.Specified) {
						result = CollectionVariablePropMatcher.Matcher.MatchCompound(ast.CollectionVariable.Value);
					} else if(!ast.CollectionVariable.HasValue && !CollectionVariablePropMatcher.Specified) {
						result = new MatchResult(true);
					} else {
						result = MatchResult.Fail;
					}
					if (!result.Success) return result;
					curr = curr.Combine(result);
					if(ast.Index.HasValue && IndexPropMatcher.Specified) {
						result = IndexPropMatcher.Matcher.MatchCompound(ast.Index.Value);
					} else if(!ast.Index.HasValue && !IndexPropMatcher.Specified) {
						result = new MatchResult(true);
					} else {
						result = MatchResult.Fail;
					}
					if (!result.Success) return result;
					curr = curr.Combine(result);
					// CollectionName is mandatory and matched directly.
					result=CollectionNamePropMatcher.MatchCompound(ast.CollectionName);
					if (!result.Success) return result;
					curr = curr.Combine(result);
					if(ast.OuterElementIndex.HasValue && OuterElementIndexPropMatcher.Specified) {
						result = OuterElementIndexPropMatcher.Matcher.MatchCompound(ast.OuterElementIndex.Value);
					} else if(!ast.OuterElementIndex.HasValue && !OuterElementIndexPropMatcher.Specified) {
						result = new MatchResult(true);
					} else {
						result = MatchResult.Fail;
					}
					if (!result.Success) return result;
					curr = curr.Combine(result);
					if(ast.ElementIndex.HasValue && ElementIndexPropMatcher.Specified) {
						result = ElementIndexPropMatcher.Matcher.MatchCompound(ast.ElementIndex.Value);
					} else if(!ast.ElementIndex.HasValue && !ElementIndexPropMatcher.Specified) {
						result = new MatchResult(true);
					} else {
						result = MatchResult.Fail;
					}
					if (!result.Success) return result;
					curr = curr.Combine(result);
					// Keyword is matched as an atom.
					result=KeywordPropMatcher.MatchAtom(ast.Keyword);
					if (!result.Success) return result;
					curr = curr.Combine(result);
					// No presence check here. If the argument list fails to match, the whole node
					// fails.
					result=ArgumentListPropMatcher.MatchCompound(ast.ArgumentList);
					if (!result.Success) return result;
					curr = curr.Combine(result);
					return curr;
				}
				// A wrong node type fails without any property being looked at.
				return MatchResult.Fail;
			}//Match
			/// <summary>
			/// Enumerates every combination of sub-matcher alternatives, starting from currBs. A
			/// wrong node type or any optional presence mismatch yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt){
				if(compound is OraPlCollectionMethodParam){
					OraPlCollectionMethodParam ast=(OraPlCollectionMethodParam)compound;
					IMatchResult curr=currBs;
					IEnumerable<IMatchResult> result;
					if(ast.CollectionVariable.HasValue && CollectionVariablePropMatcher.Specified) {
						result = CollectionVariablePropMatcher.Matcher.MultiMatchCompound(ast.CollectionVariable.Value,curr,ctxt);
					} else if(!ast.CollectionVariable.HasValue && !CollectionVariablePropMatcher.Specified) {
						result = MatchResult.SingleElementSequence(curr);
					} else {
						// Ends the sequence before any yield, because this test does not depend on
						// curr.
						yield break;
					}
					foreach(var _a_3 in result){
						// Each branch restarts from this level's alternative.
						curr= _a_3;
						if(ast.Index.HasValue && IndexPropMatcher.Specified) {
							result = IndexPropMatcher.Matcher.MultiMatchCompound(ast.Index.Value,curr,ctxt);
						} else if(!ast.Index.HasValue && !IndexPropMatcher.Specified) {
							result = MatchResult.SingleElementSequence(curr);
						} else {
							yield break;
						}
						foreach(var _a_4 in result){
							curr= _a_4;
							foreach(var _a_5 in CollectionNamePropMatcher.MultiMatchCompound(ast.CollectionName,curr,ctxt)){
								curr= _a_5;
								if(ast.OuterElementIndex.HasValue && OuterElementIndexPropMatcher.Specified) {
									result = OuterElementIndexPropMatcher.Matcher.MultiMatchCompound(ast.OuterElementIndex.Value,curr,ctxt);
								} else if(!ast.OuterElementIndex.HasValue && !OuterElementIndexPropMatcher.Specified) {
									result = MatchResult.SingleElementSequence(curr);
								} else {
									yield break;
								}
								foreach(var _a_6 in result){
									curr= _a_6;
									if(ast.ElementIndex.HasValue && ElementIndexPropMatcher.Specified) {
										result = ElementIndexPropMatcher.Matcher.MultiMatchCompound(ast.ElementIndex.Value,curr,ctxt);
									} else if(!ast.ElementIndex.HasValue && !ElementIndexPropMatcher.Specified) {
										result = MatchResult.SingleElementSequence(curr);
									} else {
										yield break;
									}
									foreach(var _a_7 in result){
										curr= _a_7;
										foreach(var _a_8 in KeywordPropMatcher.MultiMatchAtom(ast.Keyword,curr,ctxt)){
											curr= _a_8;
											// ArgumentList is a required property, so its
											// alternatives are enumerated directly rather than
											// through an OptionMatcher.
											foreach(var _a_9 in ArgumentListPropMatcher.MultiMatchCompound(ast.ArgumentList,curr,ctxt)){
												curr= _a_9;
												// One result per complete path through all seven
												// property matchers.
												yield return curr;
											}
										}
									}
								}
							}
						}
					}
				}
			}//MultiMatch
			/// <summary>
			/// Same pattern shape as the optional variant, with this node's type name. ArgumentList
			/// is still written as an ordinary field, with the text coming from its IMatcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder){
				builder.Append("(");//wrap open
				builder.Append("OraPlCollectionMethodParam _");//compoundname
				builder.Append(": (");//bind open
				builder.Append("(");//wrap open
				builder.Append("@`_.CollectionVariable` :");//SingleMatchingField
				CollectionVariablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");//wrap close
				builder.Append("&");
				builder.Append("(");//wrap open
				builder.Append("@`_.Index` :");//SingleMatchingField
				IndexPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");//wrap close
				builder.Append("&");
				builder.Append("(");//wrap open
				builder.Append("@`_.CollectionName` :");//SingleMatchingField
				CollectionNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");//wrap close
				builder.Append("&");
				builder.Append("(");//wrap open
				builder.Append("@`_.OuterElementIndex` :");//SingleMatchingField
				OuterElementIndexPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");//wrap close
				builder.Append("&");
				builder.Append("(");//wrap open
				builder.Append("@`_.ElementIndex` :");//SingleMatchingField
				ElementIndexPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");//wrap close
				builder.Append("&");
				builder.Append("(");//wrap open
				builder.Append("@`_.Keyword` :");//SingleMatchingField
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");//wrap close
				builder.Append("&");
				builder.Append("(");//wrap open
				builder.Append("@`_.ArgumentList` :");//SingleMatchingField
				ArgumentListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");//wrap close
				builder.Append(")");//wrap close
				builder.Append(")");//bind close
			}//GenerateMatchinePattern
		}//class
		//----------
		public class OraPlConstantDeclarationMatcher: BaseTypeMatcher{
			/// <summary>
			/// All three properties of a constant declaration are required, so each has a plain
			/// IMatcher.
			/// </summary>
			IMatcher ConstantNamePropMatcher;
			IMatcher DataTypePropMatcher;
			IMatcher ExpressionDefaultPropMatcher;
			public OraPlConstantDeclarationMatcher(
			IMatcher ConstantNamePropMatcher,
			IMatcher DataTypePropMatcher,
			IMatcher ExpressionDefaultPropMatcher){
				// The sub-matchers are used in this order by all three methods: name, data type,
				// then default expression.
				this.ConstantNamePropMatcher=ConstantNamePropMatcher;
				this.DataTypePropMatcher=DataTypePropMatcher;
				this.ExpressionDefaultPropMatcher=ExpressionDefaultPropMatcher;
			}
			/// <summary>
			/// Checks name, data type and default expression in turn. The first failure is returned
			/// as is, and otherwise the three results are combined onto an empty success.
			/// </summary>
			public override IMatchResult Match(ICompound compound){
				if(compound is OraPlConstantDeclaration){
					OraPlConstantDeclaration ast=(OraPlConstantDeclaration)compound;
					IMatchResult curr=new MatchResult(true);
					IMatchResult result;
					result=ConstantNamePropMatcher.MatchCompound(ast.ConstantName);
					if (!result.Success) return result;
					curr = curr.Combine(result);
					result=DataTypePropMatcher.MatchCompound(ast.DataType);
					if (!result.Success) return result;
					curr = curr.Combine(result);
					// ExpressionDefault is matched like the other two, with no presence check, so
					// its matcher must accept whatever the node holds there.
					result=ExpressionDefaultPropMatcher.MatchCompound(ast.ExpressionDefault);
					if (!result.Success) return result;
					curr = curr.Combine(result);
					return curr;
				}
				// Anything other than a constant declaration fails.
				return MatchResult.Fail;
			}//Match
			/// <summary>
			/// Three nested loops give every combination. For example, 2 name alternatives × 1 data
			/// type × 2 default alternatives yield 4 results, each built on currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt){
				if(compound is OraPlConstantDeclaration){
					OraPlConstantDeclaration ast=(OraPlConstantDeclaration)compound;
					IMatchResult curr=currBs;
					foreach(var _a_1 in ConstantNamePropMatcher.MultiMatchCompound(ast.ConstantName,curr,ctxt)){
						// curr is reset per outer alternative, so inner loops build on the right
						// binding.
						curr= _a_1;
						foreach(var _a_2 in DataTypePropMatcher.MultiMatchCompound(ast.DataType,curr,ctxt)){
							curr= _a_2;
							foreach(var _a_3 in ExpressionDefaultPropMatcher.MultiMatchCompound(ast.ExpressionDefault,curr,ctxt)){
								curr= _a_3;
								yield return curr;
							}
						}
					}
				}
			}//MultiMatch
			/// <summary>
			/// The output has the form "(OraPlConstantDeclaration _: ((@`_.ConstantName`
			/// :&lt;sub&gt;)&amp;(@`_.DataType` :&lt;sub&gt;)&amp;(@`_.ExpressionDefault`
			/// :&lt;sub&gt;)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder){
				builder.Append("(");//wrap open
				builder.Append("OraPlConstantDeclaration _");//compoundname
				builder.Append(": (");//bind open
				builder.Append("(");//wrap open
				builder.Append("@`_.ConstantName` :");//SingleMatchingField
				ConstantNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");//wrap close
				builder.Append("&");
				builder.Append("(");//wrap open
				builder.Append("@`_.DataType` :");//SingleMatchingField
				DataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");//wrap close
				builder.Append("&");
				builder.Append("(");//wrap open
				builder.Append("@`_.ExpressionDefault` :");//SingleMatchingField
				ExpressionDefaultPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");//wrap close
				builder.Append(")");//wrap close
				builder.Append(")");//bind close
			}//GenerateMatchinePattern
		}//class
		//----------
		public class OraPlConstraintMatcher: BaseTypeMatcher{
			/// <summary>
			/// Holds both the expected alternative number (Kind) and the matcher for that
			/// alternative. Both are read in Match and MultiMatchCompound.
			/// </summary>
			ChoiceMatcher ConstraintChoicePropMatcher;
			public OraPlConstraintMatcher(
			ChoiceMatcher ConstraintChoicePropMatcher){
				this.ConstraintChoicePropMatcher=ConstraintChoicePropMatcher;
			}
			/// <summary>
			/// Succeeds only when the node's choice kind equals the matcher's Kind and the inner
			/// matcher accepts the chosen value.
			/// </summary>
			public override IMatchResult Match(ICompound compound){
				if(compound is OraPlConstraint){
					OraPlConstraint ast=(OraPlConstraint)compound;
					IMatchResult curr=new MatchResult(true);
					IMatchResult result;
					// Choosing the wrong alternative fails immediately. A node with Kind 1 against
					// a matcher with Kind 2 gives MatchResult.Fail without calling the inner
					// matcher.
					if(ast.ConstraintChoice.Kind == ConstraintChoicePropMatcher.Kind) {
						// With equal kinds, Kind 1 reads Value1 and Kind 2 reads Value2. A node
						// and matcher both at Kind 2 hand Value2 to
						// ConstraintChoicePropMatcher.Matcher.
						if(ast.ConstraintChoice.Kind == 1) {
							result = ConstraintChoicePropMatcher.Matcher.MatchCompound(ast.ConstraintChoice.Value1);
						} else if(ast.ConstraintChoice.Kind == 2) {
							result = ConstraintChoicePropMatcher.Matcher.MatchCompound(ast.ConstraintChoice.Value2);
						} else {
							// Even when the kinds agree, a value other than 1 or 2 has no
							// corresponding field, so it fails.
							result = MatchResult.Fail;
						}
					} else {
						result = MatchResult.Fail;
					}
					if (!result.Success) return result;
					curr = curr.Combine(result);
					return curr;
				}
				// Non-constraint nodes fail.
				return MatchResult.Fail;
			}//Match
			/// <summary>
			/// Yields the inner matcher's alternatives for the chosen value, each built on currBs.
			/// A kind mismatch or a wrong node type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,IMatchContext ctxt){
				if(compound is OraPlConstraint){
					OraPlConstraint ast=(OraPlConstraint)compound;
					IMatchResult curr=currBs;
					if(ast.ConstraintChoice.Kind == ConstraintChoicePropMatcher.Kind) {
						IEnumerable<IMatchResult> result;
						if(ast.ConstraintChoice.Kind == 1) {
							result = ConstraintChoicePropMatcher.Matcher.MultiMatchCompound(ast.ConstraintChoice.Value1,curr,ctxt);
						} else if(ast.ConstraintChoice.Kind == 2) {
							result = ConstraintChoicePropMatcher.Matcher.MultiMatchCompound(ast.ConstraintChoice.Value2,curr,ctxt);
						} else {
							// A kind other than 1 or 2 produces an empty sequence.
							yield break;
						}
						foreach(var _a_1 in result){
							curr= _a_1;
							// Each alternative from the inner matcher is passed through unchanged.
							yield return curr;
						}
					}
				}
			}//MultiMatch
			/// <summary>
			/// The output has the form "(OraPlConstraint _: ((@`_.ConstraintChoice`
			/// :&lt;sub&gt;)))", where the ChoiceMatcher writes &lt;sub&gt;.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder){
				builder.Append("(");//wrap open
				builder.Append("OraPlConstraint _");//compoundname
				builder.Append(": (");//bind open
				builder.Append("(");//wrap open
				builder.Append("@`_.ConstraintChoice` :");//SingleMatchingField
				ConstraintChoicePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");//wrap close
				builder.Append(")");//wrap close
				builder.Append(")");//bind close
			}//GenerateMatchinePattern
		}//class
		//----------
		public partial class OraPlConstraintOrCharacterSetMatcher: BaseTypeMatcher{
			/// <summary>
			/// A ChoiceMatcher carries both an alternative number (Kind) and the matcher for that
			/// alternative. OraPlConstraintMatcher shows how one is applied: the Kinds are compared
			/// first, then Matcher runs on the chosen value.
			/// </summary>
			ChoiceMatcher ContraintOrCharacterSetPropMatcher;
		}//class
		//----------
		#endregion Matchers
	}//class	
}//ns
