/*
 * Matchers for several Spark SQL syntax-tree node types, each checking a node's runtime type and
 * then handing its properties to per-property matchers. Match gives one result: it starts from an
 * empty success, merges each property's result with Combine, and returns the first failing
 * property result unchanged. MultiMatchCompound lazily lists every way a node can match. It nests
 * one enumeration per property, in declaration order, and feeds each result into the next
 * property's matcher, so bindings build up from left to right. GenerateMatchinePattern writes a
 * textual pattern of the form "(Type _: ((@`_.Prop` :sub)&...))" by asking each property matcher
 * to write its own part. Optional properties use an OptionMatcher: they match only when the node's
 * value being present agrees with the matcher's Specified flag.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Miberia.AnsiSql.AST; 
using Zenletia.Common.AST; 
using Zenletia.Common.Tools.Matching;


namespace Miberia.Spark.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class SparkInsertStatementBodyMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matches the target table first; for each binding it produces, all source-table
			/// matches are listed, seeded with that binding. Three target results and two source
			/// results each can therefore yield up to six combined results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs0 = currBs;
				// A node of another type yields an empty sequence rather than a failure result;
				// callers see "no matches".
				if(compound is SparkInsertStatementBody)
				{
						var c = (SparkInsertStatementBody) compound;
						foreach(var bst in NameTargetTablePropMatcher.MultiMatchCompound(c.NameTargetTable, bs0, ctxt))
						{
							// Reassigning bs0 carries the target table's bindings into the source
							// table match, so a name bound by one must agree with the other.
							bs0 = bst;
							foreach(var bs in NameSourceTablePropMatcher.MultiMatchCompound(c.NameSourceTable, bs0, ctxt))
							{
								bs0 = bs;
								yield return bs0;
							}
						}
				}
			}
			
			/// <summary>
			/// With sub-patterns X and Y the output is "(SparkInsertStatementBody _:
			/// ((@`_.NameTargetTable` :X)&amp;(@`_.NameSourceTable` :Y)))". Each property part is
			/// wrapped in its own parentheses and joined with "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
				builder.Append("(");
				builder.Append("SparkInsertStatementBody _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.NameTargetTable` :");
				NameTargetTablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.NameSourceTable` :");
				NameSourceTablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}
		/// <summary>
		/// Matches a replace-where clause node through its single compound property, the where
		/// clause.
		/// </summary>
		public class SparkReplaceWhereClauseMatcher : BaseTypeMatcher
		{
			private IMatcher WhereClausePropMatcher;
			
			public SparkReplaceWhereClauseMatcher(IMatcher WhereClausePropMatcher)
			{
					this.WhereClausePropMatcher = WhereClausePropMatcher;
			}
			
			/// <summary>
			/// Returns Fail for a node of another type. Otherwise it returns the where-clause
			/// result merged into an empty success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult bs;
				if(compound is SparkReplaceWhereClause)
				{
						var c = (SparkReplaceWhereClause) compound;
						bs = new MatchResult(true);
						IMatchResult bs0;
						bs0 = WhereClausePropMatcher.MatchCompound(c.WhereClause);
						// A failing sub-result is returned as is, not Fail, so whatever it carries
						// reaches the caller.
						if(!bs0.Success) {
								return bs0;
						}
						bs = bs.Combine(bs0);
				} else {
						bs = MatchResult.Fail;
				}
				return bs;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs0 = currBs;
				if(compound is SparkReplaceWhereClause)
				{
						var c = (SparkReplaceWhereClause) compound;
						// Each binding from the where-clause matcher is yielded as soon as it is
						// produced, seeded with the incoming result.
						foreach(var bs in WhereClausePropMatcher.MultiMatchCompound(c.WhereClause, bs0, ctxt))
						{
							bs0 = bs;
							yield return bs0;
						}
				}
			}
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
				builder.Append("(");
				builder.Append("SparkReplaceWhereClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.WhereClause` :");
				WhereClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}
		/// <summary>
		/// Has no property matchers, so any SparkMergeInsertSpecification node matches, whatever
		/// its contents.
		/// </summary>
		public class SparkMergeInsertSpecificationMatcher : BaseTypeMatcher
		{
			public SparkMergeInsertSpecificationMatcher()
			{
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult bs;
				if(compound is SparkMergeInsertSpecification)
				{
						var c = (SparkMergeInsertSpecification) compound;
						// Success without bindings, because no property is inspected.
						bs = new MatchResult(true);
				} else {
						bs = MatchResult.Fail;
				}
				return bs;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if(compound is SparkMergeInsertSpecification)
				{
						var c = (SparkMergeInsertSpecification) compound;
						// Yields the incoming result exactly once, unchanged, so bindings gathered
						// so far pass through.
						yield return bs;
				}
			}
			
			/// <summary>
			/// The pattern has no ": (...)" property section, just "(SparkMergeInsertSpecification
			/// _)".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
				builder.Append("(");
				builder.Append("SparkMergeInsertSpecification _");
				builder.Append(")");
			}

		}
		/// <summary>
		/// Matches a merge-update node by its optional Pointer atom and its sequence of set-clause
		/// expressions.
		/// </summary>
		public class SparkMergeUpdateSpecificationMatcher : BaseTypeMatcher
		{
			private OptionMatcher PointerPropMatcher;
			
			private ISeqMatcher<SqlExpr> SetClauseListPropMatcher;
			
			public SparkMergeUpdateSpecificationMatcher(OptionMatcher PointerPropMatcher, ISeqMatcher<SqlExpr> SetClauseListPropMatcher)
			{
					this.PointerPropMatcher = PointerPropMatcher;
					this.SetClauseListPropMatcher = SetClauseListPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult bs;
				if(compound is SparkMergeUpdateSpecification)
				{
						var c = (SparkMergeUpdateSpecification) compound;
						bs = new MatchResult(true);
						IMatchResult bs0;
						// Three-way option rule. If the node has a pointer and the pattern
						// specifies one, the atom is matched. If neither has one, the result is
						// success with no bindings. If only one side has it, the match fails; for
						// example, a pattern specifying a pointer fails against a node without
						// one.
						if(c.Pointer.HasValue && PointerPropMatcher.Specified) {
								bs0 = PointerPropMatcher.Matcher.MatchAtom(c.Pointer.Value);
						} else if(!c.Pointer.HasValue && !PointerPropMatcher.Specified) {
								bs0 = new MatchResult(true);
						} else {
								bs0 = MatchResult.Fail;
						}
						if(!bs0.Success) {
								return bs0;
						}
						bs = bs.Combine(bs0);
						// The sequence matcher starts at index 0, so the set-clause list is
						// matched from its first element.
						bs0 = SetClauseListPropMatcher.Match(0, c.SetClauseList);
						if(!bs0.Success) {
								return bs0;
						}
						bs = bs.Combine(bs0);
				} else {
						bs = MatchResult.Fail;
				}
				return bs;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs0 = currBs;
				if(compound is SparkMergeUpdateSpecification)
				{
						var c = (SparkMergeUpdateSpecification) compound;
						IEnumerable<IMatchResult> b0;
						// Same option rule as in Match. When both sides lack the value, the
						// incoming result is wrapped as a one-element sequence so the loop below
						// still runs once. On a mismatch the sequence is empty, so nothing is
						// yielded.
						if(c.Pointer.HasValue && PointerPropMatcher.Specified) {
								b0 = PointerPropMatcher.Matcher.MultiMatchAtom(c.Pointer.Value, bs0, ctxt);
						} else if(!c.Pointer.HasValue && !PointerPropMatcher.Specified) {
								b0 = MatchResult.SingleElementSequence(bs0);
						} else {
								b0 = Enumerable.Empty<IMatchResult>();
						}
						foreach(var bs in b0)
						{
							bs0 = bs;
							// For each pointer binding, every way of matching the set-clause list
							// from index 0 is yielded.
							foreach(var bst in SetClauseListPropMatcher.MultiMatch(0, c.SetClauseList, bs0, ctxt))
							{
								bs0 = bst;
								yield return bs0;
							}
						}
				}
			}
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
				builder.Append("(");
				builder.Append("SparkMergeUpdateSpecification _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Pointer` :");
				PointerPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SetClauseList` :");
				SetClauseListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}
		/// <summary>
		/// Matches a SELECT EXCEPT clause node through its single compound property, the expression
		/// list.
		/// </summary>
		public class SparkSelectExceptClauseMatcher : BaseTypeMatcher
		{
			private IMatcher ExpressionListPropMatcher;
			
			public SparkSelectExceptClauseMatcher(IMatcher ExpressionListPropMatcher)
			{
					this.ExpressionListPropMatcher = ExpressionListPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult bs;
				if(compound is SparkSelectExceptClause)
				{
						var c = (SparkSelectExceptClause) compound;
						bs = new MatchResult(true);
						IMatchResult bs0;
						// The expression list is handed to MatchCompound as one compound, not to a
						// sequence matcher. Element-wise matching is left to whatever matcher was
						// passed in.
						bs0 = ExpressionListPropMatcher.MatchCompound(c.ExpressionList);
						if(!bs0.Success) {
								return bs0;
						}
						bs = bs.Combine(bs0);
				} else {
						bs = MatchResult.Fail;
				}
				return bs;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs0 = currBs;
				if(compound is SparkSelectExceptClause)
				{
						var c = (SparkSelectExceptClause) compound;
						foreach(var bs in ExpressionListPropMatcher.MultiMatchCompound(c.ExpressionList, bs0, ctxt))
						{
							bs0 = bs;
							yield return bs0;
						}
				}
			}
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
				builder.Append("(");
				builder.Append("SparkSelectExceptClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ExpressionList` :");
				ExpressionListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}
		/// <summary>
		/// Matches a schema qualifier node from its FROM/IN keyword atom and its compound name.
		/// Both are required.
		/// </summary>
		public class SparkFromInSchemaMatcher : BaseTypeMatcher
		{
			private IMatcher FromOrInKeywordPropMatcher;
			
			private IMatcher NamePropMatcher;
			
			public SparkFromInSchemaMatcher(IMatcher FromOrInKeywordPropMatcher, IMatcher NamePropMatcher)
			{
					this.FromOrInKeywordPropMatcher = FromOrInKeywordPropMatcher;
					this.NamePropMatcher = NamePropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult bs;
				if(compound is SparkFromInSchema)
				{
						var c = (SparkFromInSchema) compound;
						bs = new MatchResult(true);
						IMatchResult bs0;
						// The keyword is an atom, so MatchAtom is used; the name below is a
						// compound and uses MatchCompound.
						bs0 = FromOrInKeywordPropMatcher.MatchAtom(c.FromOrInKeyword);
						if(!bs0.Success) {
								return bs0;
						}
						bs = bs.Combine(bs0);
						bs0 = NamePropMatcher.MatchCompound(c.Name);
						if(!bs0.Success) {
								return bs0;
						}
						bs = bs.Combine(bs0);
				} else {
						bs = MatchResult.Fail;
				}
				return bs;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs0 = currBs;
				if(compound is SparkFromInSchema)
				{
						var c = (SparkFromInSchema) compound;
						// Name matches are listed once per keyword binding, each seeded with that
						// binding.
						foreach(var bst in FromOrInKeywordPropMatcher.MultiMatchAtom(c.FromOrInKeyword, bs0, ctxt))
						{
							bs0 = bst;
							foreach(var bs in NamePropMatcher.MultiMatchCompound(c.Name, bs0, ctxt))
							{
								bs0 = bs;
								yield return bs0;
							}
						}
				}
			}
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
				builder.Append("(");
				builder.Append("SparkFromInSchema _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.FromOrInKeyword` :");
				FromOrInKeywordPropMatcher.GenerateMatchinePattern(builder);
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
		/// <summary>
		/// Matches a node with an optional Like atom and a Name that is one of two alternatives,
		/// chosen through a ChoiceMatcher.
		/// </summary>
		public class SparkLikeSqlNameOrRegexMatcher : BaseTypeMatcher
		{
			private OptionMatcher LikePropMatcher;
			
			private ChoiceMatcher NamePropMatcher;
			
			public SparkLikeSqlNameOrRegexMatcher(OptionMatcher LikePropMatcher, ChoiceMatcher NamePropMatcher)
			{
					this.LikePropMatcher = LikePropMatcher;
					this.NamePropMatcher = NamePropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult bs;
				if(compound is SparkLikeSqlNameOrRegex)
				{
						var c = (SparkLikeSqlNameOrRegex) compound;
						bs = new MatchResult(true);
						IMatchResult bs0;
						if(c.Like.HasValue && LikePropMatcher.Specified) {
								bs0 = LikePropMatcher.Matcher.MatchAtom(c.Like.Value);
						} else if(!c.Like.HasValue && !LikePropMatcher.Specified) {
								bs0 = new MatchResult(true);
						} else {
								bs0 = MatchResult.Fail;
						}
						if(!bs0.Success) {
								return bs0;
						}
						bs = bs.Combine(bs0);
						// Choice rule: the node's Kind must equal the matcher's Kind. Kind 1
						// matches Value1 and kind 2 matches Value2. For example, a node and
						// matcher both of kind 2 match Value2, while kind 1 against kind 2 fails.
						// Any kind other than 1 or 2 fails even when both sides agree.
						if(c.Name.Kind == this.NamePropMatcher.Kind) {
							if(c.Name.Kind == 1) {
								bs0 = NamePropMatcher.Matcher.MatchCompound(c.Name.Value1);
							} else if(c.Name.Kind == 2) {
								bs0 = NamePropMatcher.Matcher.MatchCompound(c.Name.Value2);
							} else {
								bs0 = MatchResult.Fail;
							}
						} else {
								bs0 = MatchResult.Fail;
						}
						if(!bs0.Success) {
								return bs0;
						}
						bs = bs.Combine(bs0);
				} else {
						bs = MatchResult.Fail;
				}
				return bs;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs0 = currBs;
				if(compound is SparkLikeSqlNameOrRegex)
				{
						var c = (SparkLikeSqlNameOrRegex) compound;
						IEnumerable<IMatchResult> b0;
						if(c.Like.HasValue && LikePropMatcher.Specified) {
								b0 = LikePropMatcher.Matcher.MultiMatchAtom(c.Like.Value, bs0, ctxt);
						} else if(!c.Like.HasValue && !LikePropMatcher.Specified) {
								b0 = MatchResult.SingleElementSequence(bs0);
						} else {
								b0 = Enumerable.Empty<IMatchResult>();
						}
						foreach(var bs in b0)
						{
							bs0 = bs;
							IEnumerable<IMatchResult> b1;
							// The kind check does not depend on the Like binding, so it fails on
							// the first pass if at all.
							if(c.Name.Kind == this.NamePropMatcher.Kind) {
								if(c.Name.Kind == 1) {
								b1 = NamePropMatcher.Matcher.MultiMatchCompound(c.Name.Value1, bs0, ctxt);
								} else if(c.Name.Kind == 2) {
								b1 = NamePropMatcher.Matcher.MultiMatchCompound(c.Name.Value2, bs0, ctxt);
								} else {
								// Breaking the outer loop on the first pass ends the enumeration
								// with nothing yielded, the same as failing for every Like
								// binding.
								break;
								}
							} else {
								break;
							}
							foreach(var bst in b1)
							{
								bs0 = bst;
								yield return bs0;
							}
						}
				}
			}
			
			/// <summary>
			/// Even an unspecified Like option writes its own part, so the pattern always has both
			/// "&amp;"-joined sections.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
				builder.Append("(");
				builder.Append("SparkLikeSqlNameOrRegex _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Like` :");
				LikePropMatcher.GenerateMatchinePattern(builder);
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
		/// <summary>
		/// Matches a SHOW FUNCTIONS node with three optional properties, checked in this order:
		/// function kind (an atom), FROM/IN schema and name-or-regex (both compounds).
		/// </summary>
		public class SparkShowFunctionsMatcher : BaseTypeMatcher
		{
			private OptionMatcher FunctionKindPropMatcher;
			
			private OptionMatcher FromInSchemaPropMatcher;
			
			private OptionMatcher SqlNameOrRegexPropMatcher;
			
			public SparkShowFunctionsMatcher(OptionMatcher FunctionKindPropMatcher, OptionMatcher FromInSchemaPropMatcher, OptionMatcher SqlNameOrRegexPropMatcher)
			{
					this.FunctionKindPropMatcher = FunctionKindPropMatcher;
					this.FromInSchemaPropMatcher = FromInSchemaPropMatcher;
					this.SqlNameOrRegexPropMatcher = SqlNameOrRegexPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult bs;
				if(compound is SparkShowFunctions)
				{
						var c = (SparkShowFunctions) compound;
						bs = new MatchResult(true);
						IMatchResult bs0;
						// Each optional property follows the presence rule: present and specified
						// means it is matched; absent and unspecified means it succeeds; any other
						// case fails. The first failure, in property order, is the one returned.
						if(c.FunctionKind.HasValue && FunctionKindPropMatcher.Specified) {
								bs0 = FunctionKindPropMatcher.Matcher.MatchAtom(c.FunctionKind.Value);
						} else if(!c.FunctionKind.HasValue && !FunctionKindPropMatcher.Specified) {
								bs0 = new MatchResult(true);
						} else {
								bs0 = MatchResult.Fail;
						}
						if(!bs0.Success) {
								return bs0;
						}
						bs = bs.Combine(bs0);
						if(c.FromInSchema.HasValue && FromInSchemaPropMatcher.Specified) {
								bs0 = FromInSchemaPropMatcher.Matcher.MatchCompound(c.FromInSchema.Value);
						} else if(!c.FromInSchema.HasValue && !FromInSchemaPropMatcher.Specified) {
								bs0 = new MatchResult(true);
						} else {
								bs0 = MatchResult.Fail;
						}
						if(!bs0.Success) {
								return bs0;
						}
						bs = bs.Combine(bs0);
						if(c.SqlNameOrRegex.HasValue && SqlNameOrRegexPropMatcher.Specified) {
								bs0 = SqlNameOrRegexPropMatcher.Matcher.MatchCompound(c.SqlNameOrRegex.Value);
						} else if(!c.SqlNameOrRegex.HasValue && !SqlNameOrRegexPropMatcher.Specified) {
								bs0 = new MatchResult(true);
						} else {
								bs0 = MatchResult.Fail;
						}
						if(!bs0.Success) {
								return bs0;
						}
						bs = bs.Combine(bs0);
				} else {
						bs = MatchResult.Fail;
				}
				return bs;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// Here the running result is named bs, not bs0, but it plays the same threading
				// role.
				var bs = currBs;
				if(compound is SparkShowFunctions)
				{
						var c = (SparkShowFunctions) compound;
						IEnumerable<IMatchResult> b0;
						if(c.FunctionKind.HasValue && FunctionKindPropMatcher.Specified) {
								b0 = FunctionKindPropMatcher.Matcher.MultiMatchAtom(c.FunctionKind.Value, bs, ctxt);
						} else if(!c.FunctionKind.HasValue && !FunctionKindPropMatcher.Specified) {
								b0 = MatchResult.SingleElementSequence(bs);
						} else {
								b0 = Enumerable.Empty<IMatchResult>();
						}
						foreach(var bst in b0)
						{
							bs = bst;
							IEnumerable<IMatchResult> b1;
							if(c.FromInSchema.HasValue && FromInSchemaPropMatcher.Specified) {
									b1 = FromInSchemaPropMatcher.Matcher.MultiMatchCompound(c.FromInSchema.Value, bs, ctxt);
							} else if(!c.FromInSchema.HasValue && !FromInSchemaPropMatcher.Specified) {
									b1 = MatchResult.SingleElementSequence(bs);
							} else {
									// A presence mismatch holds for every binding, so it hits on
									// the first pass and breaking the outer loop yields nothing.
									break;
							}
							foreach(var b1t in b1)
							{
									bs = b1t;
									IEnumerable<IMatchResult> b2;
									if(c.SqlNameOrRegex.HasValue && SqlNameOrRegexPropMatcher.Specified) {
											b2 = SqlNameOrRegexPropMatcher.Matcher.MultiMatchCompound(c.SqlNameOrRegex.Value, bs, ctxt);
									} else if(!c.SqlNameOrRegex.HasValue && !SqlNameOrRegexPropMatcher.Specified) {
											b2 = MatchResult.SingleElementSequence(bs);
									} else {
											// yield break ends the whole iterator. As the mismatch
											// does not vary with the bindings, it happens before
											// anything has been yielded.
											yield break;
									}
									// Only the innermost level yields, so each result has passed
									// all three properties in order.
									foreach(var b2t in b2)
									{
											bs = b2t;
											yield return bs;
									}
							}
						}
				}
			}
			
			/// <summary>
			/// Produces three parenthesized property parts joined by "&amp;", in the same order in
			/// which the properties are matched.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder){
				builder.Append("(");
				builder.Append("SparkShowFunctions _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.FunctionKind` :");
				FunctionKindPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.FromInSchema` :");
				FromInSchemaPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SqlNameOrRegex` :");
				SqlNameOrRegexPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}
		public partial class SparkShowTablesViewsMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// TablesView is a required atom and uses a plain IMatcher. The other two properties
			/// are optional and wrapped in OptionMatcher.
			/// </summary>
			private IMatcher TablesViewPropMatcher;
			
			private OptionMatcher FromInSchemaPropMatcher;
			
			private OptionMatcher SqlNameOrRegexPropMatcher;
			
			public SparkShowTablesViewsMatcher(IMatcher TablesViewPropMatcher, OptionMatcher FromInSchemaPropMatcher, OptionMatcher SqlNameOrRegexPropMatcher)
			{
					this.TablesViewPropMatcher = TablesViewPropMatcher;
					this.FromInSchemaPropMatcher = FromInSchemaPropMatcher;
					this.SqlNameOrRegexPropMatcher = SqlNameOrRegexPropMatcher;
			}
			
			/// <summary>
			/// Succeeds only if the node is a SparkShowTablesViews, its TablesView atom matches,
			/// and both optional properties pass the presence rule. The checks run in that order
			/// and stop at the first failure.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult bs;
				if(compound is SparkShowTablesViews)
				{
						var c = (SparkShowTablesViews) compound;
						bs = new MatchResult(true);
						IMatchResult bs0;
						// A required atom has no presence check; its matcher's result decides this
						// step on its own.
						bs0 = TablesViewPropMatcher.MatchAtom(c.TablesView);
						if(!bs0.Success) {
								return bs0;
						}
						bs = bs.Combine(bs0);
						if(c.FromInSchema.HasValue && FromInSchemaPropMatcher.Specified) {
								bs0 = FromInSchemaPropMatcher.Matcher.MatchCompound(c.FromInSchema.Value);
						} else if(!c.FromInSchema.HasValue && !FromInSchemaPropMatcher.Specified) {
								bs0 = new MatchResult(true);
						} else {
								bs0 = MatchResult.Fail;
						}
						if(!bs0.Success) {
								return bs0;
						}
						bs = bs.Combine(bs0);
						// As for FromInSchema, a name filter present on the node but not specified
						// in the pattern, or the reverse, returns Fail.
						if(c.SqlNameOrRegex.HasValue && SqlNameOrRegexPropMatcher.Specified) {
								bs0 = SqlNameOrRegexPropMatcher.Matcher.MatchCompound(c.SqlNameOrRegex.Value);
						} else if(!c.SqlNameOrRegex.HasValue && !SqlNameOrRegexPropMatcher.Specified) {
								bs0 = new MatchResult(true);
						} else {
								bs0 = MatchResult.Fail;
						}
						if(!bs0.Success) {
								return bs0;
						}
						bs = bs.Combine(bs0);
				} else {
						bs = MatchResult.Fail;
				}
				// Either Fail for another node type, or the success combined from all three
				// property results.
				return bs;
			}
		}
	}
}
