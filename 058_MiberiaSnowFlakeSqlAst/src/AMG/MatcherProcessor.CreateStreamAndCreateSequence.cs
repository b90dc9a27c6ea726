/*
 * Matchers that test whether a syntax tree node has one of the types SfCreateStream,
 * SfCreateStreamSourceStage, SfCreateStreamSourceTable, SfCreateSequence or
 * SfSequenceGeneratorIncrementByOption, and whether its properties satisfy the sub-matchers held
 * by that matcher. Match returns one combined result: it checks the properties in a fixed order
 * and stops at the first failure. MultiMatchCompound lazily yields every binding set it can reach.
 * It passes the incoming bindings through each property matcher in the same order, so each later
 * property matcher receives the bindings produced by the earlier ones. Optional properties follow
 * one rule throughout: a present value is matched only when the pattern specifies that property,
 * an absent value succeeds only when the pattern leaves it unspecified, and any other combination
 * fails. GenerateMatchinePattern writes the same structure as text.
 */
namespace Miberia.SnowFlake.Sql.Ast.AMG
{	using System;
	using System.Collections;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Matching;
	using Miberia.SnowFlake.Sql.Ast;
	
	using System.Collections.Generic;
	
	public abstract partial class MatcherProcessor: BaseMatcherProcessor
	{
			
		public partial class SfCreateStreamMatcher: BaseTypeMatcher
		{
			
			/// <summary>
			/// Checks the node type, then OrReplace, IfNotExists, Name, CopyGrants, StreamSource,
			/// SourceName, AtBeforeTimeTravel and ConfigurationElements in that order, folding each
			/// success into result with Combine. The first failing sub-result is returned as it is,
			/// so anything combined before it is dropped.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				// A node of any other type fails at once, before any property matcher is
				// consulted.
				if (compound is global::Miberia.SnowFlake.Sql.Ast.SfCreateStream)
				{
					global::Miberia.SnowFlake.Sql.Ast.SfCreateStream _=((global::Miberia.SnowFlake.Sql.Ast.SfCreateStream)(compound));
					// Starts from a plain success so that the Combine calls below add only what
					// each property matcher contributes.
					result=new MatchResult(true);
					IMatchResult local;
					Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlOrReplace> option = _.OrReplace;
					// There are four cases. Value present and property specified: the wrapped
					// matcher decides. Both absent: success. Present but unspecified, or absent
					// but specified: failure. For example, a node without OrReplace succeeds
					// against a pattern that leaves OrReplace unspecified, but fails against a
					// pattern that specifies it.
					if (option.HasValue && OrReplacePropMatcher.Specified) {
						local=OrReplacePropMatcher.Matcher.MatchCompound(option.Value);
					} else {
						option = _.OrReplace;
						if (!option.HasValue && !OrReplacePropMatcher.Specified) {
							local=new MatchResult(true);
						} else {
							local=MatchResult.Fail;
						}
					}
					// Returning local rather than result reports the failing property's own result
					// and skips every remaining property.
					if (!local.Success)
					{
						return local;
					}
					result=result.Combine(local);
					Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlIfNotExists> option1 = _.IfNotExists;
					if (option1.HasValue && IfNotExistsPropMatcher.Specified) {
						local=IfNotExistsPropMatcher.Matcher.MatchCompound(option1.Value);
					} else {
						option1 = _.IfNotExists;
						if (!option1.HasValue && !IfNotExistsPropMatcher.Specified) {
							local=new MatchResult(true);
						} else {
							local=MatchResult.Fail;
						}
					}
					if (!local.Success)
					{
						return local;
					}
					result=result.Combine(local);
					// Name is not optional, so once the type test passes its matcher is always
					// consulted directly.
					local=NamePropMatcher.MatchCompound(_.Name);
					if (!local.Success)
					{
						return local;
					}
					result=result.Combine(local);
					var option2 = _.CopyGrants;
					if (option2.HasValue && CopyGrantsPropMatcher.Specified) {
						local=CopyGrantsPropMatcher.Matcher.MatchCompound(option2.Value);
					} else {
						option2 = _.CopyGrants;
						if (!option2.HasValue && !CopyGrantsPropMatcher.Specified) {
							local=new MatchResult(true);
						} else {
							local=MatchResult.Fail;
						}
					}
					if (!local.Success)
					{
						return local;
					}
					result=result.Combine(local);
					// StreamSource and SourceName are mandatory, like Name, and are matched
					// directly in this order.
					local=StreamSourcePropMatcher.MatchCompound(_.StreamSource);
					if (!local.Success)
					{
						return local;
					}
					result=result.Combine(local);
					local=SourceNamePropMatcher.MatchCompound(_.SourceName);
					if (!local.Success)
					{
						return local;
					}
					result=result.Combine(local);
					var option3 = _.AtBeforeTimeTravel;
					if (option3.HasValue && AtBeforeTimeTravelPropMatcher.Specified) {
						local=AtBeforeTimeTravelPropMatcher.Matcher.MatchCompound(option3.Value);
					} else {
						option3 = _.AtBeforeTimeTravel;
						if (!option3.HasValue && !AtBeforeTimeTravelPropMatcher.Specified) {
							local=new MatchResult(true);
						} else {
							local=MatchResult.Fail;
						}
					}
					if (!local.Success)
					{
						return local;
					}
					result=result.Combine(local);
					// ConfigurationElements is a sequence property. Its matcher receives the whole
					// list together with a start index of 0.
					local=ConfigurationElementsPropMatcher.Match(0, _.ConfigurationElements);
					if (!local.Success)
					{
						return local;
					}
					result=result.Combine(local);
				}
				else
				{
					result=MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Each property is one level of nested foreach over that property matcher's results,
			/// and interBs carries the current binding set down to the next level. A result is
			/// yielded only at the innermost level, once per complete combination. For instance, if
			/// the Name matcher yields two binding sets, the SourceName matcher yields three, and
			/// every other property yields one, six results come out. ctxt is passed unchanged to
			/// every sub-matcher.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult interBs=currBs;
				// There is no else branch, so a node of another type produces an empty sequence
				// rather than a failure value.
				if (compound is global::Miberia.SnowFlake.Sql.Ast.SfCreateStream)
				{
					global::Miberia.SnowFlake.Sql.Ast.SfCreateStream _=((global::Miberia.SnowFlake.Sql.Ast.SfCreateStream)(compound));
					IEnumerable<IMatchResult> seq1;
					Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlOrReplace> option = _.OrReplace;
					if (option.HasValue && OrReplacePropMatcher.Specified) {
						seq1=OrReplacePropMatcher.Matcher.MultiMatchCompound(option.Value, interBs, ctxt);
					} else {
						option = _.OrReplace;
						// This test is true in every case except both-absent, so a mismatch on
						// OrReplace ends the enumeration before any result is produced.
						if (option.HasValue || OrReplacePropMatcher.Specified) {
							yield break ;
						}
						// An absent and unspecified OrReplace passes the incoming bindings through
						// as a single result.
						seq1=MatchResult.SingleElementSequence(interBs);
					}
					foreach (IMatchResult t5 in seq1)
					{
						IEnumerable<IMatchResult> seq2;
						interBs=t5;
						Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlIfNotExists> option1 = _.IfNotExists;
						if (option1.HasValue && IfNotExistsPropMatcher.Specified) {
							seq2=IfNotExistsPropMatcher.Matcher.MultiMatchCompound(option1.Value, interBs, ctxt);
						} else {
							option1 = _.IfNotExists;
							if (!option1.HasValue && !IfNotExistsPropMatcher.Specified) {
								seq2=MatchResult.SingleElementSequence(interBs);
							} else {
								// break leaves the loop over seq1, and nothing follows that loop,
								// so this ends the enumeration just as yield break would. The
								// condition does not depend on the bindings, so it fires on the
								// first pass, before anything has been yielded.
								break;
							}
						}
						foreach (IMatchResult t6 in seq2)
						{
							interBs=t6;
							// Name has no optional wrapper, so every binding set from its matcher
							// feeds the CopyGrants step.
							foreach (IMatchResult t2 in NamePropMatcher.MultiMatchCompound(_.Name, interBs, ctxt))
							{
								IEnumerable<IMatchResult> seq4;
								interBs=t2;
								var option2 = _.CopyGrants;
								if (option2.HasValue && CopyGrantsPropMatcher.Specified) {
									seq4=CopyGrantsPropMatcher.Matcher.MultiMatchCompound(option2.Value, interBs, ctxt);
								} else {
									option2 = _.CopyGrants;
									if (!option2.HasValue && !CopyGrantsPropMatcher.Specified) {
										seq4=MatchResult.SingleElementSequence(interBs);
									} else {
										// The CopyGrants check does not depend on t2. If it fails,
										// it fails on the first Name binding, before any result
										// has been yielded.
										yield break ;
									}
								}
								foreach (IMatchResult t7 in seq4)
								{
									interBs=t7;
									foreach (IMatchResult t1 in StreamSourcePropMatcher.MultiMatchCompound(_.StreamSource, interBs, ctxt))
									{
										interBs=t1;
										foreach (IMatchResult t3 in SourceNamePropMatcher.MultiMatchCompound(_.SourceName, interBs, ctxt))
										{
											IEnumerable<IMatchResult> seq5;
											interBs=t3;
											var option3 = _.AtBeforeTimeTravel;
											if (option3.HasValue && AtBeforeTimeTravelPropMatcher.Specified) {
												seq5=AtBeforeTimeTravelPropMatcher.Matcher.MultiMatchCompound(option3.Value, interBs, ctxt);
											} else {
												option3 = _.AtBeforeTimeTravel;
												if (!option3.HasValue && !AtBeforeTimeTravelPropMatcher.Specified) {
													seq5=MatchResult.SingleElementSequence(interBs);
												} else {
													// As with the other optional checks, the outcome
													// here is fixed by the node and the pattern, not by
													// the bindings reached so far.
													yield break ;
												}
											}
											foreach (IMatchResult t4 in seq5)
											{
												interBs=t4;
												// Innermost level: each binding set that survives
												// ConfigurationElements is a full match of the node
												// and goes straight to the caller.
												foreach (IMatchResult t8 in ConfigurationElementsPropMatcher.MultiMatch(0, _.ConfigurationElements, interBs, ctxt))
												{
													interBs=t8;
													yield return interBs;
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
			/// Appends text of the form (SfCreateStream _: ((@`_.OrReplace`
			/// :…)&amp;(@`_.IfNotExists` :…)&amp;…)), where each property matcher writes its own
			/// part into the gap after its label. The property order is the same as in Match and
			/// MultiMatchCompound.
			/// </summary>
			public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfCreateStream _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.OrReplace` :");
				OrReplacePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.IfNotExists` :");
				IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CopyGrants` :");
				CopyGrantsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.StreamSource` :");
				StreamSourcePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SourceName` :");
				SourceNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.AtBeforeTimeTravel` :");
				AtBeforeTimeTravelPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ConfigurationElements` :");
				ConfigurationElementsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// These two closing parentheses balance the ": (" group and the outer "(" opened
				// at the start.
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches SfCreateStreamSourceStage nodes by type alone; this matcher holds no property
		/// matchers.
		/// </summary>
		public class SfCreateStreamSourceStageMatcher: BaseTypeMatcher
		{
			
			
			public SfCreateStreamSourceStageMatcher()
			{
			}
			
			/// <summary>
			/// Success carries nothing beyond a plain true, because there are no properties to
			/// combine.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is global::Miberia.SnowFlake.Sql.Ast.SfCreateStreamSourceStage)
				{
					global::Miberia.SnowFlake.Sql.Ast.SfCreateStreamSourceStage _=((global::Miberia.SnowFlake.Sql.Ast.SfCreateStreamSourceStage)(compound));
					result=new MatchResult(true);
				}
				else
				{
					result=MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Yields the incoming bindings unchanged exactly once when the type matches, and
			/// yields nothing otherwise.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult interBs=currBs;
				if (compound is global::Miberia.SnowFlake.Sql.Ast.SfCreateStreamSourceStage)
				{
					global::Miberia.SnowFlake.Sql.Ast.SfCreateStreamSourceStage _=((global::Miberia.SnowFlake.Sql.Ast.SfCreateStreamSourceStage)(compound));
					yield return interBs;
				}
				else
				{
					yield break ;
				}
			}
			
			/// <summary>
			/// Writes just "(SfCreateStreamSourceStage _)", because there is no property group to
			/// add.
			/// </summary>
			public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfCreateStreamSourceStage _");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches SfCreateStreamSourceTable nodes on their single optional External property.
		/// </summary>
		public class SfCreateStreamSourceTableMatcher: BaseTypeMatcher
		{
			
			
			/// <summary>
			/// Records whether the pattern specifies External and, if it does, the matcher for it.
			/// External is handled through the atom calls, MatchAtom and MultiMatchAtom, rather
			/// than the compound ones.
			/// </summary>
			private OptionMatcher ExternalPropMatcher;
			
			public SfCreateStreamSourceTableMatcher(OptionMatcher ExternalPropMatcher)
			{
				this.ExternalPropMatcher = ExternalPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is global::Miberia.SnowFlake.Sql.Ast.SfCreateStreamSourceTable)
				{
					global::Miberia.SnowFlake.Sql.Ast.SfCreateStreamSourceTable _=((global::Miberia.SnowFlake.Sql.Ast.SfCreateStreamSourceTable)(compound));
					result=new MatchResult(true);
					IMatchResult local;
					var option = _.External;
					if (option.HasValue && ExternalPropMatcher.Specified) {
						// The External value is passed as an atom, unlike the optional compound
						// properties of the other matchers.
						local=ExternalPropMatcher.Matcher.MatchAtom(option.Value);
					} else {
						option = _.External;
						if (!option.HasValue && !ExternalPropMatcher.Specified) {
							local=new MatchResult(true);
						} else {
							local=MatchResult.Fail;
						}
					}
					if (!local.Success)
					{
						return local;
					}
					result=result.Combine(local);
				}
				else
				{
					result=MatchResult.Fail;
				}
				return result;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult interBs=currBs;
				if (compound is global::Miberia.SnowFlake.Sql.Ast.SfCreateStreamSourceTable)
				{
					global::Miberia.SnowFlake.Sql.Ast.SfCreateStreamSourceTable _=((global::Miberia.SnowFlake.Sql.Ast.SfCreateStreamSourceTable)(compound));
					IEnumerable<IMatchResult> seq1;
					var option = _.External;
					if (option.HasValue && ExternalPropMatcher.Specified) {
						seq1=ExternalPropMatcher.Matcher.MultiMatchAtom(option.Value, interBs, ctxt);
					} else {
						option = _.External;
						// Reached whenever External is not present on both sides. The enumeration
						// continues only when External is absent on both sides; every other case
						// ends it with no results.
						if (option.HasValue || ExternalPropMatcher.Specified) {
							yield break ;
						}
						seq1=MatchResult.SingleElementSequence(interBs);
					}
					// External is the last property, so each of its binding sets is yielded
					// directly.
					foreach (IMatchResult t9 in seq1)
					{
						interBs=t9;
						yield return interBs;
					}
				}
			}
			
			/// <summary>
			/// Writes "(SfCreateStreamSourceTable _: ((@`_.External` :…)))", with the External
			/// matcher filling the gap.
			/// </summary>
			public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfCreateStreamSourceTable _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.External` :");
				ExternalPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SfCreateSequence nodes on StartOption, IfNotExists, SequenceGeneratorName, With,
		/// Options and CommentClause, in that order. SequenceGeneratorName is matched directly and
		/// Options as a sequence; the other four follow the present-versus-specified rule.
		/// </summary>
		public class SfCreateSequenceMatcher: BaseTypeMatcher
		{
			
			
			private OptionMatcher StartOptionPropMatcher;
			
			private OptionMatcher IfNotExistsPropMatcher;
			
			private IMatcher SequenceGeneratorNamePropMatcher;
			
			/// <summary>
			/// With is matched as an atom, whereas the other optional properties of this matcher
			/// are compounds.
			/// </summary>
			private OptionMatcher WithPropMatcher;
			
			/// <summary>
			/// Sequence matcher applied to the node's Options list of
			/// ISqlCommonSequenceGeneratorOption items.
			/// </summary>
			private ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlCommonSequenceGeneratorOption> OptionsPropMatcher;
			
			private OptionMatcher CommentClausePropMatcher;
			
			/// <summary>
			/// Stores the six property matchers as given; together they determine the behaviour of
			/// Match, MultiMatchCompound and GenerateMatchinePattern.
			/// </summary>
			public SfCreateSequenceMatcher(OptionMatcher StartOptionPropMatcher, OptionMatcher IfNotExistsPropMatcher, IMatcher SequenceGeneratorNamePropMatcher, OptionMatcher WithPropMatcher, ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlCommonSequenceGeneratorOption> OptionsPropMatcher, OptionMatcher CommentClausePropMatcher)
			{
				this.StartOptionPropMatcher = StartOptionPropMatcher;
				this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
				this.SequenceGeneratorNamePropMatcher = SequenceGeneratorNamePropMatcher;
				this.WithPropMatcher = WithPropMatcher;
				this.OptionsPropMatcher = OptionsPropMatcher;
				this.CommentClausePropMatcher = CommentClausePropMatcher;
			}
			
			/// <summary>
			/// Same scheme as the stream matcher: a type test, then each property in order. It
			/// returns the first failing sub-result, or otherwise the combination of all six.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is global::Miberia.SnowFlake.Sql.Ast.SfCreateSequence)
				{
					global::Miberia.SnowFlake.Sql.Ast.SfCreateSequence _=((global::Miberia.SnowFlake.Sql.Ast.SfCreateSequence)(compound));
					result=new MatchResult(true);
					IMatchResult local;
					Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlStartOption> option = _.StartOption;
					if (option.HasValue && StartOptionPropMatcher.Specified) {
						local=StartOptionPropMatcher.Matcher.MatchCompound(option.Value);
					} else {
						option = _.StartOption;
						if (!option.HasValue && !StartOptionPropMatcher.Specified) {
							local=new MatchResult(true);
						} else {
							local=MatchResult.Fail;
						}
					}
					if (!local.Success)
					{
						return local;
					}
					result=result.Combine(local);
					Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlIfNotExists> option1 = _.IfNotExists;
					if (option1.HasValue && IfNotExistsPropMatcher.Specified) {
						local=IfNotExistsPropMatcher.Matcher.MatchCompound(option1.Value);
					} else {
						option1 = _.IfNotExists;
						if (!option1.HasValue && !IfNotExistsPropMatcher.Specified) {
							local=new MatchResult(true);
						} else {
							local=MatchResult.Fail;
						}
					}
					if (!local.Success)
					{
						return local;
					}
					result=result.Combine(local);
					// The sequence generator name is mandatory, so its matcher runs whenever the
					// two optional checks before it pass.
					local=SequenceGeneratorNamePropMatcher.MatchCompound(_.SequenceGeneratorName);
					if (!local.Success)
					{
						return local;
					}
					result=result.Combine(local);
					var option2 = _.With;
					if (option2.HasValue && WithPropMatcher.Specified) {
						local=WithPropMatcher.Matcher.MatchAtom(option2.Value);
					} else {
						option2 = _.With;
						if (!option2.HasValue && !WithPropMatcher.Specified) {
							local=new MatchResult(true);
						} else {
							local=MatchResult.Fail;
						}
					}
					if (!local.Success)
					{
						return local;
					}
					result=result.Combine(local);
					// Options is matched from index 0, after With and before CommentClause, so a
					// failure in the option list means the comment clause is never checked.
					local=OptionsPropMatcher.Match(0, _.Options);
					if (!local.Success)
					{
						return local;
					}
					result=result.Combine(local);
					var option3 = _.CommentClause;
					if (option3.HasValue && CommentClausePropMatcher.Specified) {
						local=CommentClausePropMatcher.Matcher.MatchCompound(option3.Value);
					} else {
						option3 = _.CommentClause;
						if (!option3.HasValue && !CommentClausePropMatcher.Specified) {
							local=new MatchResult(true);
						} else {
							local=MatchResult.Fail;
						}
					}
					if (!local.Success)
					{
						return local;
					}
					result=result.Combine(local);
				}
				else
				{
					result=MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Six nested levels pass interBs through the property matchers in declaration order.
			/// CommentClause is evaluated anew for each Options binding, inside the Options loop,
			/// instead of at a level of its own.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult interBs=currBs;
				if (compound is global::Miberia.SnowFlake.Sql.Ast.SfCreateSequence)
				{
					global::Miberia.SnowFlake.Sql.Ast.SfCreateSequence _=((global::Miberia.SnowFlake.Sql.Ast.SfCreateSequence)(compound));
					IEnumerable<IMatchResult> seq1;
					Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlStartOption> option = _.StartOption;
					if (option.HasValue && StartOptionPropMatcher.Specified) {
						seq1=StartOptionPropMatcher.Matcher.MultiMatchCompound(option.Value, interBs, ctxt);
					} else {
						option = _.StartOption;
						// Any mismatch on StartOption, meaning present on one side only, ends the
						// enumeration before the first result.
						if (option.HasValue || StartOptionPropMatcher.Specified) {
							yield break ;
						}
						seq1=MatchResult.SingleElementSequence(interBs);
					}
					foreach (IMatchResult t15 in seq1)
					{
						IEnumerable<IMatchResult> seq2;
						interBs=t15;
						Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlIfNotExists> option1 = _.IfNotExists;
						if (option1.HasValue && IfNotExistsPropMatcher.Specified) {
							seq2=IfNotExistsPropMatcher.Matcher.MultiMatchCompound(option1.Value, interBs, ctxt);
						} else {
							option1 = _.IfNotExists;
							if (!option1.HasValue && !IfNotExistsPropMatcher.Specified) {
								seq2=MatchResult.SingleElementSequence(interBs);
							} else {
								// As in the stream matcher, break leaves the loop over seq1, and
								// nothing follows it, so the method ends. Because the condition
								// ignores the bindings, this happens on the first pass.
								break;
							}
						}
						foreach (IMatchResult t16 in seq2)
						{
							// seq3 is declared at this level but assigned only at the
							// CommentClause step, deep inside the Options loop.
							IEnumerable<IMatchResult> seq3;
							interBs=t16;
							foreach (IMatchResult t10 in SequenceGeneratorNamePropMatcher.MultiMatchCompound(_.SequenceGeneratorName, interBs, ctxt))
							{
								IEnumerable<IMatchResult> seq4;
								interBs=t10;
								var option2 = _.With;
								if (option2.HasValue && WithPropMatcher.Specified) {
									seq4=WithPropMatcher.Matcher.MultiMatchAtom(option2.Value, interBs, ctxt);
								} else {
									option2 = _.With;
									if (!option2.HasValue && !WithPropMatcher.Specified) {
										seq4=MatchResult.SingleElementSequence(interBs);
									} else {
										yield break ;
									}
								}
								foreach (IMatchResult t11 in seq4)
								{
									interBs=t11;
									// Every binding set the Options sequence matcher yields from
									// index 0 is carried into the CommentClause check below.
									foreach (IMatchResult t14 in OptionsPropMatcher.MultiMatch(0, _.Options, interBs, ctxt))
									{
										interBs=t14;
										var option3 = _.CommentClause;
										if (option3.HasValue && CommentClausePropMatcher.Specified) {
											seq3=CommentClausePropMatcher.Matcher.MultiMatchCompound(option3.Value, interBs, ctxt);
										} else {
											option3 = _.CommentClause;
											if (!option3.HasValue && !CommentClausePropMatcher.Specified) {
												seq3=MatchResult.SingleElementSequence(interBs);
											} else {
												// This mismatch does not depend on the bindings, so
												// it ends the enumeration on the first Options
												// binding, before anything has been yielded.
												yield break ;
											}
										}
										foreach (IMatchResult t12 in seq3)
										{
											interBs=t12;
											// The comment clause is the last property, so each
											// binding set reaching this point is a complete match
											// of the node.
											yield return interBs;
										}
									}
								}
							}
						}
					}
				}
			}
			
			/// <summary>
			/// Writes "(SfCreateSequence _: ((@`_.StartOption` :…)&amp;…&amp;(@`_.CommentClause`
			/// :…)))", with one labelled group per property joined by "&amp;" in matching order.
			/// </summary>
			public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfCreateSequence _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.StartOption` :");
				StartOptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.IfNotExists` :");
				IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SequenceGeneratorName` :");
				SequenceGeneratorNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.With` :");
				WithPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Options` :");
				OptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CommentClause` :");
				CommentClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		public partial class SfSequenceGeneratorIncrementByOptionMatcher: BaseTypeMatcher
		{
			
			
			/// <summary>
			/// By is an optional SqlKeyword and Assign is another optional atom; both are compared
			/// through MatchAtom. GeneratorIncrement is mandatory and is matched as a compound.
			/// </summary>
			private OptionMatcher ByPropMatcher;
			
			private OptionMatcher AssignPropMatcher;
			
			private IMatcher GeneratorIncrementPropMatcher;
			
			public SfSequenceGeneratorIncrementByOptionMatcher(OptionMatcher ByPropMatcher, OptionMatcher AssignPropMatcher, IMatcher GeneratorIncrementPropMatcher)
			{
				this.ByPropMatcher = ByPropMatcher;
				this.AssignPropMatcher = AssignPropMatcher;
				this.GeneratorIncrementPropMatcher = GeneratorIncrementPropMatcher;
			}
			
			/// <summary>
			/// Checks By, then Assign, then GeneratorIncrement, under the same rules as the other
			/// matchers here. For example, an increment option whose By is present fails against a
			/// pattern that leaves By unspecified, and GeneratorIncrement is never examined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is global::Miberia.SnowFlake.Sql.Ast.SfSequenceGeneratorIncrementByOption)
				{
					global::Miberia.SnowFlake.Sql.Ast.SfSequenceGeneratorIncrementByOption _=((global::Miberia.SnowFlake.Sql.Ast.SfSequenceGeneratorIncrementByOption)(compound));
					result=new MatchResult(true);
					IMatchResult local;
					Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> option = _.By;
					if (option.HasValue && ByPropMatcher.Specified) {
						local=ByPropMatcher.Matcher.MatchAtom(option.Value);
					} else {
						option = _.By;
						if (!option.HasValue && !ByPropMatcher.Specified) {
							local=new MatchResult(true);
						} else {
							local=MatchResult.Fail;
						}
					}
					if (!local.Success)
					{
						return local;
					}
					result=result.Combine(local);
					// Assign gets the same four-case treatment as By; only the
					// present-and-specified case defers to the wrapped atom matcher.
					var option1 = _.Assign;
					if (option1.HasValue && AssignPropMatcher.Specified) {
						local=AssignPropMatcher.Matcher.MatchAtom(option1.Value);
					} else {
						option1 = _.Assign;
						if (!option1.HasValue && !AssignPropMatcher.Specified) {
							local=new MatchResult(true);
						} else {
							local=MatchResult.Fail;
						}
					}
					if (!local.Success)
					{
						return local;
					}
					result=result.Combine(local);
					// GeneratorIncrement is required, so it is matched even when both By and
					// Assign were absent.
					local=GeneratorIncrementPropMatcher.MatchCompound(_.GeneratorIncrement);
					if (!local.Success)
					{
						return local;
					}
					result=result.Combine(local);
				}
				else
				{
					result=MatchResult.Fail;
				}
				return result;
			}
		}
	}
}
