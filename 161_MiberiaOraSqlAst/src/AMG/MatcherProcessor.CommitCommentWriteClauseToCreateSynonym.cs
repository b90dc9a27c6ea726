/*
 * Builds matchers for several SQL syntax node types. Each matcher tests a node against a pattern
 * and produces binding results, using one sub-matcher per node property. Match checks the node's
 * runtime type first, then tests the properties in order; it stops at the first failure and folds
 * each success into the result with Combine. MultiMatchCompound does the same lazily so results
 * can be backtracked, nesting one loop per property so that each binding from one property becomes
 * the starting binding for the next. GenerateMatchinePattern writes the pattern back as text,
 * joining the property sub-patterns with &.
 */
using Zenletia.Common.Tools.Matching;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraCommitCommentWriteClauseMatcher :
			BaseTypeMatcher
		{
			/// <summary>
			/// Writes the pattern text with the Comment sub-pattern ahead of the Write sub-pattern.
			/// For example, with sub-patterns C and W the builder receives
			/// (OraCommitCommentWriteClause _: ((@`_.Comment` :C)&amp;(@`_.Write` :W))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCommitCommentWriteClause _");
				builder.Append(": (");
				builder.Append("(");
				// The backquoted label ties the sub-pattern that follows to the Comment property
				// of the node bound as _.
				builder.Append("@`_.Comment` :");
				CommentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Write` :");
				WritePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an OraCommitForceClause whose String property is always required and whose
		/// Integer property may be absent.
		/// </summary>
		public class OraCommitForceClauseMatcher :
			BaseTypeMatcher
		{
			private IMatcher StringPropMatcher;
			/// <summary>
			/// Specified tells whether the pattern expects an Integer; Matcher is read only when
			/// both the pattern and the node have one.
			/// </summary>
			private OptionMatcher IntegerPropMatcher;
			public OraCommitForceClauseMatcher(IMatcher StringPropMatcher, OptionMatcher IntegerPropMatcher)
			{
				this.StringPropMatcher = StringPropMatcher;
				this.IntegerPropMatcher = IntegerPropMatcher;
			}
			/// <summary>
			/// Returns MatchResult.Fail for any other node type, the first failing sub-result, or
			/// the combined successful results for String and then Integer.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult Result;
				if (compound is OraCommitForceClause)
				{
					IMatchResult Submatch;
					OraCommitForceClause _ = (OraCommitForceClause)compound;
					// An empty success is the starting value, so the Combine calls below always
					// have something to fold into.
					Result = new MatchResult(true);
					Submatch = StringPropMatcher.MatchAtom(_.String);
					if (!Submatch.Success)
					{
						// The failing sub-result itself is returned, not MatchResult.Fail, so the
						// caller sees what the sub-matcher produced.
						return Submatch;
					}
					Result = Result.Combine(Submatch);
					// Presence must agree on both sides. Node has an Integer and pattern specifies
					// one: match it. Neither has one: succeed with nothing to bind. Node has one
					// but pattern does not, or the reverse: fail.
					if (_.Integer.HasValue && IntegerPropMatcher.Specified)
					{
						Submatch = IntegerPropMatcher.Matcher.MatchCompound(_.Integer.Value);
					}
					else if (!_.Integer.HasValue && !IntegerPropMatcher.Specified)
					{
						Submatch = new MatchResult(true);
					}
					else
					{
						// Reached when exactly one of the node and the pattern has an Integer.
						Submatch = MatchResult.Fail;
					}
					if (!Submatch.Success)
					{
						return Submatch;
					}
					Result = Result.Combine(Submatch);
				}
				else
				{
					// A node of any other type fails outright and no property is examined.
					Result = MatchResult.Fail;
				}
				return Result;
			}
			/// <summary>
			/// Lazily yields every binding that extends currBs for this node; a node of another
			/// type yields an empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult Bs = currBs;
				if (compound is OraCommitForceClause)
				{
					OraCommitForceClause _ = (OraCommitForceClause)compound;
					// The String atom may match in several ways; each binding it yields is carried
					// forward as the starting binding for the Integer check.
					foreach (IMatchResult U_1 in StringPropMatcher.MultiMatchAtom(_.String, Bs, ctxt))
					{
						Bs = U_1;
						IEnumerable<IMatchResult> Matches;
						if (_.Integer.HasValue && IntegerPropMatcher.Specified)
						{
							Matches = IntegerPropMatcher.Matcher.MultiMatchCompound(_.Integer.Value, Bs, ctxt);
						}
						else if (!_.Integer.HasValue && !IntegerPropMatcher.Specified)
						{
							// With no Integer on either side, the binding from String passes
							// through unchanged as a one-element sequence.
							Matches = MatchResult.SingleElementSequence(Bs);
						}
						else
						{
							// The presence mismatch does not depend on the String binding, so
							// every later binding would fail too; leaving the loop ends the
							// sequence.
							break;
						}
						foreach (IMatchResult U_2 in Matches)
						{
							Bs = U_2;
							yield return Bs;
						}
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCommitForceClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.String` :");
				StringPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Integer` :");
				// The option matcher writes its own text, whether or not it is Specified.
				IntegerPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an OraCommonSequence by its single Keyword property, matched as an atom.
		/// </summary>
		public class OraCommonSequenceMatcher :
			BaseTypeMatcher
		{
			private IMatcher KeywordPropMatcher;
			public OraCommonSequenceMatcher(IMatcher KeywordPropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult Result;
				if (compound is OraCommonSequence)
				{
					IMatchResult Submatch;
					OraCommonSequence _ = (OraCommonSequence)compound;
					Result = new MatchResult(true);
					// Only one property is matched, so the result is either this sub-result when
					// it fails or the empty success combined with it.
					Submatch = KeywordPropMatcher.MatchAtom(_.Keyword);
					if (!Submatch.Success)
					{
						return Submatch;
					}
					Result = Result.Combine(Submatch);
				}
				else
				{
					Result = MatchResult.Fail;
				}
				return Result;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult Bs = currBs;
				if (compound is OraCommonSequence)
				{
					OraCommonSequence _ = (OraCommonSequence)compound;
					// Each binding the keyword matcher produces is yielded as it is, with no
					// further property to extend it.
					foreach (IMatchResult U_1 in KeywordPropMatcher.MultiMatchAtom(_.Keyword, Bs, ctxt))
					{
						Bs = U_1;
						yield return Bs;
					}
				}
			}
			/// <summary>
			/// Writes the pattern text, e.g. (OraCommonSequence _: ((@`_.Keyword` :K))) for a
			/// keyword sub-pattern K.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCommonSequence _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an OraCommonSequenceScaleShardOption by two required atom properties, Keyword
		/// and then ExtendKeyword.
		/// </summary>
		public class OraCommonSequenceScaleShardOptionMatcher :
			BaseTypeMatcher
		{
			private IMatcher KeywordPropMatcher;
			private IMatcher ExtendKeywordPropMatcher;
			public OraCommonSequenceScaleShardOptionMatcher(IMatcher KeywordPropMatcher, IMatcher ExtendKeywordPropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.ExtendKeywordPropMatcher = ExtendKeywordPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult Result;
				if (compound is OraCommonSequenceScaleShardOption)
				{
					IMatchResult Submatch;
					OraCommonSequenceScaleShardOption _ = (OraCommonSequenceScaleShardOption)compound;
					Result = new MatchResult(true);
					Submatch = KeywordPropMatcher.MatchAtom(_.Keyword);
					if (!Submatch.Success)
					{
						return Submatch;
					}
					Result = Result.Combine(Submatch);
					// ExtendKeyword is tried only after Keyword has succeeded. The returned result
					// combines both sub-results in that order.
					Submatch = ExtendKeywordPropMatcher.MatchAtom(_.ExtendKeyword);
					if (!Submatch.Success)
					{
						return Submatch;
					}
					Result = Result.Combine(Submatch);
				}
				else
				{
					Result = MatchResult.Fail;
				}
				return Result;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult Bs = currBs;
				if (compound is OraCommonSequenceScaleShardOption)
				{
					OraCommonSequenceScaleShardOption _ = (OraCommonSequenceScaleShardOption)compound;
					foreach (IMatchResult U_1 in KeywordPropMatcher.MultiMatchAtom(_.Keyword, Bs, ctxt))
					{
						Bs = U_1;
						// ExtendKeyword matching starts from each Keyword binding, so every
						// yielded binding holds both properties consistently.
						foreach (IMatchResult U_2 in ExtendKeywordPropMatcher.MultiMatchAtom(_.ExtendKeyword, Bs, ctxt))
						{
							Bs = U_2;
							yield return Bs;
						}
					}
				}
			}
			/// <summary>
			/// Joins the two labelled sub-patterns with &amp;, Keyword first.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCommonSequenceScaleShardOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ExtendKeyword` :");
				ExtendKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an OraConditionalExpression by its ConditionalExpression property, which is
		/// matched as a compound rather than an atom.
		/// </summary>
		public class OraConditionalExpressionMatcher :
			BaseTypeMatcher
		{
			private IMatcher ConditionalExpressionPropMatcher;
			public OraConditionalExpressionMatcher(IMatcher ConditionalExpressionPropMatcher)
			{
				this.ConditionalExpressionPropMatcher = ConditionalExpressionPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult Result;
				if (compound is OraConditionalExpression)
				{
					IMatchResult Submatch;
					OraConditionalExpression _ = (OraConditionalExpression)compound;
					Result = new MatchResult(true);
					// MatchCompound is used here because the property is a node, not an atom like
					// the keyword properties above.
					Submatch = ConditionalExpressionPropMatcher.MatchCompound(_.ConditionalExpression);
					if (!Submatch.Success)
					{
						return Submatch;
					}
					Result = Result.Combine(Submatch);
				}
				else
				{
					Result = MatchResult.Fail;
				}
				return Result;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult Bs = currBs;
				if (compound is OraConditionalExpression)
				{
					OraConditionalExpression _ = (OraConditionalExpression)compound;
					// Each binding from the nested expression matcher is passed through as a
					// result of this node.
					foreach (IMatchResult U_1 in ConditionalExpressionPropMatcher.MultiMatchCompound(_.ConditionalExpression, Bs, ctxt))
					{
						Bs = U_1;
						yield return Bs;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraConditionalExpression _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ConditionalExpression` :");
				ConditionalExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an OraConnectByRoot by its single compound Expression property.
		/// </summary>
		public class OraConnectByRootMatcher :
			BaseTypeMatcher
		{
			private IMatcher ExpressionPropMatcher;
			public OraConnectByRootMatcher(IMatcher ExpressionPropMatcher)
			{
				this.ExpressionPropMatcher = ExpressionPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult Result;
				if (compound is OraConnectByRoot)
				{
					IMatchResult Submatch;
					OraConnectByRoot _ = (OraConnectByRoot)compound;
					Result = new MatchResult(true);
					// The outcome depends only on the Expression sub-match, combined into the
					// initial empty success.
					Submatch = ExpressionPropMatcher.MatchCompound(_.Expression);
					if (!Submatch.Success)
					{
						return Submatch;
					}
					Result = Result.Combine(Submatch);
				}
				else
				{
					Result = MatchResult.Fail;
				}
				return Result;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult Bs = currBs;
				if (compound is OraConnectByRoot)
				{
					OraConnectByRoot _ = (OraConnectByRoot)compound;
					// The node adds no constraint of its own beyond its type, so each binding of
					// Expression is yielded directly.
					foreach (IMatchResult U_1 in ExpressionPropMatcher.MultiMatchCompound(_.Expression, Bs, ctxt))
					{
						Bs = U_1;
						yield return Bs;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraConnectByRoot _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Expression` :");
				ExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an OraConnectToClause whose User property holds one of two alternatives, told
		/// apart by Kind.
		/// </summary>
		public class OraConnectToClauseMatcher :
			BaseTypeMatcher
		{
			/// <summary>
			/// Kind names the one alternative the pattern accepts; Matcher is applied to that
			/// alternative's value.
			/// </summary>
			private ChoiceMatcher UserPropMatcher;
			public OraConnectToClauseMatcher(ChoiceMatcher UserPropMatcher)
			{
				this.UserPropMatcher = UserPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult Result;
				if (compound is OraConnectToClause)
				{
					IMatchResult Submatch;
					OraConnectToClause _ = (OraConnectToClause)compound;
					Result = new MatchResult(true);
					// The node's alternative must equal the pattern's. For example, a node with
					// Kind 2 against a matcher with Kind 2 is matched through MatchCompound on
					// Value2, while a node with Kind 1 against the same matcher fails without any
					// sub-match.
					if (_.User.Kind == UserPropMatcher.Kind)
					{
						// Alternative 1 is matched as an atom (Value1), alternative 2 as a
						// compound (Value2).
						if (_.User.Kind == 1)
						{
							Submatch = UserPropMatcher.Matcher.MatchAtom(_.User.Value1);
						}
						else if (_.User.Kind == 2)
						{
							Submatch = UserPropMatcher.Matcher.MatchCompound(_.User.Value2);
						}
						else
						{
							// A Kind other than 1 or 2 fails even when node and pattern agree on
							// it.
							Submatch = MatchResult.Fail;
						}
					}
					else
					{
						// Reached when the node's Kind differs from the pattern's.
						Submatch = MatchResult.Fail;
					}
					if (!Submatch.Success)
					{
						return Submatch;
					}
					Result = Result.Combine(Submatch);
				}
				else
				{
					Result = MatchResult.Fail;
				}
				return Result;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult Bs = currBs;
				if (compound is OraConnectToClause)
				{
					OraConnectToClause _ = (OraConnectToClause)compound;
					if (_.User.Kind == UserPropMatcher.Kind)
					{
						IEnumerable<IMatchResult> Matches;
						if (_.User.Kind == 1)
						{
							Matches = UserPropMatcher.Matcher.MultiMatchAtom(_.User.Value1, Bs, ctxt);
						}
						else if (_.User.Kind == 2)
						{
							Matches = UserPropMatcher.Matcher.MultiMatchCompound(_.User.Value2, Bs, ctxt);
						}
						else
						{
							// An unknown Kind ends the sequence with no results, just as a Kind
							// mismatch does by skipping the block.
							yield break;
						}
						foreach (IMatchResult U_1 in Matches)
						{
							Bs = U_1;
							yield return Bs;
						}
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraConnectToClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.User` :");
				// The choice matcher writes its own text for the selected alternative.
				UserPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an OraConstraintsOptions whose Constraints property has two alternatives; unlike
		/// User above, both are compounds.
		/// </summary>
		public class OraConstraintsOptionsMatcher :
			BaseTypeMatcher
		{
			private ChoiceMatcher ConstraintsPropMatcher;
			public OraConstraintsOptionsMatcher(ChoiceMatcher ConstraintsPropMatcher)
			{
				this.ConstraintsPropMatcher = ConstraintsPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult Result;
				if (compound is OraConstraintsOptions)
				{
					IMatchResult Submatch;
					OraConstraintsOptions _ = (OraConstraintsOptions)compound;
					Result = new MatchResult(true);
					// The node's Kind must equal the pattern's Kind. Kind 1 reads Value1, Kind 2
					// reads Value2, and any other value fails.
					if (_.Constraints.Kind == ConstraintsPropMatcher.Kind)
					{
						if (_.Constraints.Kind == 1)
						{
							Submatch = ConstraintsPropMatcher.Matcher.MatchCompound(_.Constraints.Value1);
						}
						else if (_.Constraints.Kind == 2)
						{
							Submatch = ConstraintsPropMatcher.Matcher.MatchCompound(_.Constraints.Value2);
						}
						else
						{
							Submatch = MatchResult.Fail;
						}
					}
					else
					{
						Submatch = MatchResult.Fail;
					}
					if (!Submatch.Success)
					{
						return Submatch;
					}
					Result = Result.Combine(Submatch);
				}
				else
				{
					Result = MatchResult.Fail;
				}
				return Result;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult Bs = currBs;
				if (compound is OraConstraintsOptions)
				{
					OraConstraintsOptions _ = (OraConstraintsOptions)compound;
					// A Kind mismatch skips the block, so the iterator yields nothing.
					if (_.Constraints.Kind == ConstraintsPropMatcher.Kind)
					{
						IEnumerable<IMatchResult> Matches;
						if (_.Constraints.Kind == 1)
						{
							Matches = ConstraintsPropMatcher.Matcher.MultiMatchCompound(_.Constraints.Value1, Bs, ctxt);
						}
						else if (_.Constraints.Kind == 2)
						{
							Matches = ConstraintsPropMatcher.Matcher.MultiMatchCompound(_.Constraints.Value2, Bs, ctxt);
						}
						else
						{
							// A Kind other than 1 or 2 ends the iterator even when the Kinds are
							// equal.
							yield break;
						}
						foreach (IMatchResult U_1 in Matches)
						{
							Bs = U_1;
							yield return Bs;
						}
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraConstraintsOptions _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Constraints` :");
				ConstraintsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an OraCreateDatabaseLink across five properties in this order: Shared, Public,
		/// DbLink, Properties and UsingClause. Three of them are optional.
		/// </summary>
		public class OraCreateDatabaseLinkMatcher :
			BaseTypeMatcher
		{
			private OptionMatcher SharedPropMatcher;
			private OptionMatcher PublicPropMatcher;
			private IMatcher DbLinkPropMatcher;
			/// <summary>
			/// Matches the Properties list as a sequence, not one element at a time.
			/// </summary>
			private ISeqMatcher<OraDbLinkProperty> PropertiesPropMatcher;
			private OptionMatcher UsingClausePropMatcher;
			public OraCreateDatabaseLinkMatcher(OptionMatcher SharedPropMatcher, OptionMatcher PublicPropMatcher, IMatcher DbLinkPropMatcher, ISeqMatcher<OraDbLinkProperty> PropertiesPropMatcher, OptionMatcher UsingClausePropMatcher)
			{
				this.SharedPropMatcher = SharedPropMatcher;
				this.PublicPropMatcher = PublicPropMatcher;
				this.DbLinkPropMatcher = DbLinkPropMatcher;
				this.PropertiesPropMatcher = PropertiesPropMatcher;
				this.UsingClausePropMatcher = UsingClausePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult Result;
				if (compound is OraCreateDatabaseLink)
				{
					IMatchResult Submatch;
					OraCreateDatabaseLink _ = (OraCreateDatabaseLink)compound;
					Result = new MatchResult(true);
					// Shared and Public follow the same rule as other optional properties: present
					// on both sides means match, absent on both means succeed, and a mismatch
					// fails.
					if (_.Shared.HasValue && SharedPropMatcher.Specified)
					{
						Submatch = SharedPropMatcher.Matcher.MatchAtom(_.Shared.Value);
					}
					else if (!_.Shared.HasValue && !SharedPropMatcher.Specified)
					{
						Submatch = new MatchResult(true);
					}
					else
					{
						Submatch = MatchResult.Fail;
					}
					if (!Submatch.Success)
					{
						return Submatch;
					}
					Result = Result.Combine(Submatch);
					if (_.Public.HasValue && PublicPropMatcher.Specified)
					{
						Submatch = PublicPropMatcher.Matcher.MatchAtom(_.Public.Value);
					}
					else if (!_.Public.HasValue && !PublicPropMatcher.Specified)
					{
						Submatch = new MatchResult(true);
					}
					else
					{
						Submatch = MatchResult.Fail;
					}
					if (!Submatch.Success)
					{
						return Submatch;
					}
					Result = Result.Combine(Submatch);
					// DbLink is always required and is matched as a compound.
					Submatch = DbLinkPropMatcher.MatchCompound(_.DbLink);
					if (!Submatch.Success)
					{
						return Submatch;
					}
					Result = Result.Combine(Submatch);
					// The sequence matcher starts at index 0 of the Properties list.
					Submatch = PropertiesPropMatcher.Match(0, _.Properties);
					if (!Submatch.Success)
					{
						return Submatch;
					}
					Result = Result.Combine(Submatch);
					// UsingClause is optional and is matched as a compound when both node and
					// pattern have it.
					if (_.UsingClause.HasValue && UsingClausePropMatcher.Specified)
					{
						Submatch = UsingClausePropMatcher.Matcher.MatchCompound(_.UsingClause.Value);
					}
					else if (!_.UsingClause.HasValue && !UsingClausePropMatcher.Specified)
					{
						Submatch = new MatchResult(true);
					}
					else
					{
						Submatch = MatchResult.Fail;
					}
					if (!Submatch.Success)
					{
						return Submatch;
					}
					Result = Result.Combine(Submatch);
				}
				else
				{
					Result = MatchResult.Fail;
				}
				return Result;
			}
			/// <summary>
			/// Nests one loop per property, in the same order as Match, so each yielded binding has
			/// passed all five properties.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult Bs = currBs;
				if (compound is OraCreateDatabaseLink)
				{
					OraCreateDatabaseLink _ = (OraCreateDatabaseLink)compound;
					IEnumerable<IMatchResult> Matches;
					if (_.Shared.HasValue && SharedPropMatcher.Specified)
					{
						Matches = SharedPropMatcher.Matcher.MultiMatchAtom(_.Shared.Value, Bs, ctxt);
					}
					else if (_.Shared.HasValue || SharedPropMatcher.Specified)
					{
						yield break;
					}
					else
					{
						// With Shared absent on both sides, the incoming binding is passed through
						// unchanged.
						Matches = MatchResult.SingleElementSequence(Bs);
					}
					foreach (IMatchResult U_1 in Matches)
					{
						IEnumerable<IMatchResult> Matches_1;
						Bs = U_1;
						if (_.Public.HasValue && PublicPropMatcher.Specified)
						{
							Matches_1 = PublicPropMatcher.Matcher.MultiMatchAtom(_.Public.Value, Bs, ctxt);
						}
						else if (!_.Public.HasValue && !PublicPropMatcher.Specified)
						{
							Matches_1 = MatchResult.SingleElementSequence(Bs);
						}
						else
						{
							// A Public mismatch does not depend on the Shared binding, so leaving
							// this outer loop ends the whole sequence.
							break;
						}
						foreach (IMatchResult U_2 in Matches_1)
						{
							IEnumerable<IMatchResult> Matches_2;
							Bs = U_2;
							foreach (IMatchResult U_3 in DbLinkPropMatcher.MultiMatchCompound(_.DbLink, Bs, ctxt))
							{
								Bs = U_3;
								// Each binding that satisfies DbLink seeds the sequence matcher,
								// which may in turn yield several bindings over the list.
								foreach (IMatchResult U_4 in PropertiesPropMatcher.MultiMatch(0, _.Properties, Bs, ctxt))
								{
									Bs = U_4;
									if (_.UsingClause.HasValue && UsingClausePropMatcher.Specified)
									{
										Matches_2 = UsingClausePropMatcher.Matcher.MultiMatchCompound(_.UsingClause.Value, Bs, ctxt);
									}
									else if (!_.UsingClause.HasValue && !UsingClausePropMatcher.Specified)
									{
										Matches_2 = MatchResult.SingleElementSequence(Bs);
									}
									else
									{
										// A UsingClause mismatch does not depend on any earlier
										// binding, so the iterator ends at once.
										yield break;
									}
									foreach (IMatchResult U_5 in Matches_2)
									{
										Bs = U_5;
										yield return Bs;
									}
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes the five labelled sub-patterns joined by &amp;, in the same order they are
			/// matched.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCreateDatabaseLink _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Shared` :");
				SharedPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Public` :");
				PublicPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DbLink` :");
				DbLinkPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Properties` :");
				PropertiesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.UsingClause` :");
				UsingClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class OraCreateSynonymMatcher :
			BaseTypeMatcher
		{
			/// <summary>
			/// Optional properties are held as option matchers that pair a presence flag with a
			/// sub-matcher; SynonymNamePropMatcher and ObjectNamePropMatcher are plain matchers.
			/// </summary>
			private OptionMatcher OrReplacePropMatcher;
			private OptionMatcher NonEditionableKeywordPropMatcher;
			private OptionMatcher PublicPropMatcher;
			private IMatcher SynonymNamePropMatcher;
			private OptionMatcher SharingPropMatcher;
			private IMatcher ObjectNamePropMatcher;
		}
    }
}
