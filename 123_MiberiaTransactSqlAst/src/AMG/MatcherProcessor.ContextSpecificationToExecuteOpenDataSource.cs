/*
 * Type-specific matchers for several T-SQL syntax-tree nodes check that a compound has the
 * expected node type and then match each of its properties, in declaration order, against
 * sub-matchers given to the constructor. Match returns one result: it starts from an empty
 * success, stops at the first failing property and folds successes together with Combine.
 * MultiMatchCompound instead enumerates lazily, passing the caller's state into the first property
 * matcher and each state it yields into the next, so every accepted combination comes out.
 * Optional properties must agree in presence with their OptionMatcher, and a choice property must
 * agree in Kind with its ChoiceMatcher. GenerateMatchinePattern writes a parenthesised text
 * pattern built from each property matcher's own output.
 */
#pragma warning disable CS0162
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
namespace Miberia.Transact.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor:BaseMatcherProcessor
	{
		/// <summary>
		/// Matcher class for <see cref="Miberia.Transact.Sql.Ast.TSqlContextSpecification"/>.
		/// </summary>
		public partial class TSqlContextSpecificationMatcher:BaseTypeMatcher
		{
			/// <summary>
			/// Single-result match: a compound of another type fails at once; otherwise each
			/// property is checked in declaration order, the first failing property's result is
			/// returned as is, and successes are merged into result with Combine.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is TSqlContextSpecification)
				{
					IMatchResult compMatch;
					TSqlContextSpecification matchedComponent=compound as TSqlContextSpecification;
					// Starts from an empty success so that Combine can fold in each property's
					// result one after another.
					result=new MatchResult(true);
					// Match TSqlContextSpecification.EqualsExpr
					compMatch=EqualsExprPropMatcher.MatchCompound(matchedComponent.EqualsExpr);
					if(!compMatch.Success)
					{
						return compMatch;
					}
					result=result.Combine(compMatch);
					// Match TSqlContextSpecification.ContextSpecificationWithClause
					if(matchedComponent.ContextSpecificationWithClause.HasValue&&ContextSpecificationWithClausePropMatcher.Specified)
					{
						// Optional property rule: when the node has a value and the pattern
						// specifies one, the inner matcher decides; when both are absent the
						// property matches trivially; a presence mismatch fails. For example, a
						// node whose ContextSpecificationWithClause has a value, checked against a
						// matcher whose Specified is false, ends in MatchResult.Fail.
						compMatch=ContextSpecificationWithClausePropMatcher.Matcher.MatchCompound(matchedComponent.ContextSpecificationWithClause.Value);
					}
					else if(!matchedComponent.ContextSpecificationWithClause.HasValue&&!ContextSpecificationWithClausePropMatcher.Specified)
					{
						compMatch=new MatchResult(true);
					}
					else
					{
						compMatch=MatchResult.Fail;
					}
					// Returns the failing result itself rather than MatchResult.Fail, so the
					// caller gets the sub-matcher's own failure result and later properties are
					// never examined.
					if(!compMatch.Success)
					{
						return compMatch;
					}
					result=result.Combine(compMatch);
				}
				else
				{
					// Only compounds for which the is-test fails land here; a null compound also
					// fails because the is-test is false for null, while subclasses pass it and
					// are matched as the base type.
					result=MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Lazy enumeration of every way the node can match: currBs seeds the EqualsExpr
			/// matcher, each state it yields becomes the input to the with-clause step, and the
			/// innermost loop yields complete states. A failed type test or a presence mismatch
			/// yields nothing; no Fail result is produced.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,IMatchResult currBs,IMatchContext ctxt)
			{
				IMatchResult result=currBs;
				if(compound is TSqlContextSpecification)
				{
					IEnumerable<IMatchResult> iter1;
					TSqlContextSpecification matchedComponent=compound as TSqlContextSpecification;
					{
						// Match TSqlContextSpecification.EqualsExpr
						foreach(IMatchResult res1 in EqualsExprPropMatcher.MultiMatchCompound(matchedComponent.EqualsExpr,result,ctxt))
						{
							// result is reset to each candidate, so the with-clause matcher builds
							// on this branch's state and states from an earlier branch do not leak
							// into the next one.
							result=res1;
							// Match TSqlContextSpecification.ContextSpecificationWithClause
							if(matchedComponent.ContextSpecificationWithClause.HasValue&&ContextSpecificationWithClausePropMatcher.Specified)
							{
								iter1=ContextSpecificationWithClausePropMatcher.Matcher.MultiMatchCompound(matchedComponent.ContextSpecificationWithClause.Value,result,ctxt);
							}
							else if(!matchedComponent.ContextSpecificationWithClause.HasValue&&!ContextSpecificationWithClausePropMatcher.Specified)
							{
								// Both absent: the branch passes through unchanged as a
								// one-element sequence, so the inner loop yields the EqualsExpr
								// state as is.
								iter1=MatchResult.SingleElementSequence(result);
							}
							else
							{
								// Presence mismatch: break leaves the EqualsExpr loop and ends the
								// sequence; the presence test does not depend on res1, so no later
								// candidate could pass it either.
								break;
							}
							// Example: if EqualsExpr yields 2 states and the with clause yields 3
							// for each, 6 states come out, grouped by the EqualsExpr state they
							// started from.
							foreach(IMatchResult res2 in iter1)
							{
								result=res2;
								yield return result;
								}
							}
						}
					}
			}
			/// <summary>
			/// Output shape: (TSqlContextSpecification _: ((@`_.EqualsExpr`
			/// :A)&amp;(@`_.ContextSpecificationWithClause` :B))), where A and B are whatever the
			/// two property matchers append.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlContextSpecification _");
				builder.Append(": (");
				// Generate matcher for TSqlContextSpecification.EqualsExpr(TSqlExpression)
				builder.Append("(");
				builder.Append("@`_.EqualsExpr` :");
				EqualsExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// & goes only between property clauses, never after the last one.
				builder.Append("&");
				// Generate matcher for TSqlContextSpecification.ContextSpecificationWithClause(TSqlContextSpecificationWithClause)
				builder.Append("(");
				builder.Append("@`_.ContextSpecificationWithClause` :");
				ContextSpecificationWithClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// Closes the property group and then the outer parenthesis; together with the
				// per-property closes these balance the three kinds of opening parenthesis written
				// above.
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher class for <see cref="Miberia.Transact.Sql.Ast.TSqlCookieInto"/>.
		/// </summary>
		public class TSqlCookieIntoMatcher:BaseTypeMatcher
		{
			/// <summary>
			/// Sub-matcher for the single VarbinaryVariable property, fixed at construction.
			/// </summary>
			private IMatcher VarbinaryVariablePropMatcher;
			public TSqlCookieIntoMatcher(IMatcher VarbinaryVariablePropMatcher)
			{
				this.VarbinaryVariablePropMatcher=VarbinaryVariablePropMatcher;
			}
			/// <summary>
			/// Same fail-fast scheme with one required property: a TSqlCookieInto succeeds exactly
			/// when VarbinaryVariablePropMatcher accepts its VarbinaryVariable, and that result is
			/// combined onto an empty success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is TSqlCookieInto)
				{
					IMatchResult compMatch;
					TSqlCookieInto matchedComponent=compound as TSqlCookieInto;
					result=new MatchResult(true);
					// Match TSqlCookieInto.VarbinaryVariable
					compMatch=VarbinaryVariablePropMatcher.MatchCompound(matchedComponent.VarbinaryVariable);
					if(!compMatch.Success)
					{
						return compMatch;
					}
					result=result.Combine(compMatch);
				}
				else
				{
					result=MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Each state yielded by the VarbinaryVariable matcher, starting from currBs, is passed
			/// straight through; a compound of another type gives an empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,IMatchResult currBs,IMatchContext ctxt)
			{
				IMatchResult result=currBs;
				if(compound is TSqlCookieInto)
				{
					TSqlCookieInto matchedComponent=compound as TSqlCookieInto;
					// Match TSqlCookieInto.VarbinaryVariable
					foreach(IMatchResult res1 in VarbinaryVariablePropMatcher.MultiMatchCompound(matchedComponent.VarbinaryVariable,result,ctxt))
					{
						result=res1;
						yield return result;
						}
					}
			}
			/// <summary>
			/// Produces (TSqlCookieInto _: ((@`_.VarbinaryVariable` :X))), with X written by the
			/// property matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlCookieInto _");
				builder.Append(": (");
				// Generate matcher for TSqlCookieInto.VarbinaryVariable(TSqlExpression)
				builder.Append("(");
				builder.Append("@`_.VarbinaryVariable` :");
				VarbinaryVariablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher class for <see cref="Miberia.Transact.Sql.Ast.TSqlExecuteAsBody"/>.
		/// </summary>
		public class TSqlExecuteAsBodyMatcher:BaseTypeMatcher
		{
			/// <summary>
			/// Choice-typed property matcher: its Kind says which alternative the pattern expects,
			/// and its Matcher handles whichever alternative the node holds.
			/// </summary>
			private ChoiceMatcher ContextSpecificationPropMatcher;
			/// <summary>
			/// Sequence matcher over the node's list of execute options.
			/// </summary>
			private ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher;
			public TSqlExecuteAsBodyMatcher(ChoiceMatcher ContextSpecificationPropMatcher,ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher)
			{
				this.ContextSpecificationPropMatcher=ContextSpecificationPropMatcher;
				this.ExecuteOptionsPropMatcher=ExecuteOptionsPropMatcher;
			}
			/// <summary>
			/// Matches the ContextSpecification choice and then the ExecuteOptions list, returning
			/// the first failure unchanged.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is TSqlExecuteAsBody)
				{
					IMatchResult compMatch;
					TSqlExecuteAsBody matchedComponent=compound as TSqlExecuteAsBody;
					result=new MatchResult(true);
					// Match TSqlExecuteAsBody.ContextSpecification
					if(matchedComponent.ContextSpecification.Kind==ContextSpecificationPropMatcher.Kind)
					{
						// Kinds agree here; the value is picked by Kind so the same Matcher sees
						// Value1 or Value2. Example: a node of Kind Value2 against a matcher of
						// Kind Value2 matches Value2, while a node of Kind Value1 against a
						// matcher of Kind Value2 fails before any sub-match.
						if(matchedComponent.ContextSpecification.Kind==ChoiceKind.Value1)
						{
							compMatch=ContextSpecificationPropMatcher.Matcher.MatchCompound(matchedComponent.ContextSpecification.Value1);
						}
						else if(matchedComponent.ContextSpecification.Kind==ChoiceKind.Value2)
						{
							compMatch=ContextSpecificationPropMatcher.Matcher.MatchCompound(matchedComponent.ContextSpecification.Value2);
						}
						else
						{
							// A kind that is neither Value1 nor Value2 fails even when the two
							// kinds agree.
							compMatch=MatchResult.Fail;
						}
					}
					else
					{
						// Kinds differ, so the alternative the pattern asks for is not the one the
						// node holds.
						compMatch=MatchResult.Fail;
					}
					if(!compMatch.Success)
					{
						return compMatch;
					}
					result=result.Combine(compMatch);
					// Match TSqlExecuteAsBody.ExecuteOptions
					compMatch=ExecuteOptionsPropMatcher.Match(0,matchedComponent.ExecuteOptions);
					if(!compMatch.Success)
					{
						return compMatch;
					}
					result=result.Combine(compMatch);
				}
				else
				{
					result=MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Generator version: the choice is resolved first, then each state it yields feeds the
			/// ExecuteOptions sequence matcher, whose states are yielded in turn.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,IMatchResult currBs,IMatchContext ctxt)
			{
				IMatchResult result=currBs;
				if(compound is TSqlExecuteAsBody)
				{
					IEnumerable<IMatchResult> iter1;
					TSqlExecuteAsBody matchedComponent=compound as TSqlExecuteAsBody;
					// Match TSqlExecuteAsBody.ContextSpecification
					if(matchedComponent.ContextSpecification.Kind==ContextSpecificationPropMatcher.Kind)
					{
						if(matchedComponent.ContextSpecification.Kind==ChoiceKind.Value1)
						{
							iter1=ContextSpecificationPropMatcher.Matcher.MultiMatchCompound(matchedComponent.ContextSpecification.Value1,result,ctxt);
						}
						else if(matchedComponent.ContextSpecification.Kind==ChoiceKind.Value2)
						{
							iter1=ContextSpecificationPropMatcher.Matcher.MultiMatchCompound(matchedComponent.ContextSpecification.Value2,result,ctxt);
						}
						else
						{
							// Unrecognised kind ends the sequence empty; a kind mismatch also
							// yields nothing, since the outer if has no else.
							yield break;
						}
						foreach(IMatchResult res1 in iter1)
						{
							result=res1;
							// Match TSqlExecuteAsBody.ExecuteOptions
							foreach(IMatchResult res2 in ExecuteOptionsPropMatcher.MultiMatch(0,matchedComponent.ExecuteOptions,result,ctxt))
							{
								result=res2;
								yield return result;
								}
							}
						}
					}
			}
			/// <summary>
			/// Writes (TSqlExecuteAsBody _: ((@`_.ContextSpecification`
			/// :C)&amp;(@`_.ExecuteOptions` :O))), with C from the choice matcher and O from the
			/// sequence matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlExecuteAsBody _");
				builder.Append(": (");
				// Generate matcher for TSqlExecuteAsBody.ContextSpecification(TValuesContextSpecification)
				builder.Append("(");
				builder.Append("@`_.ContextSpecification` :");
				ContextSpecificationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				// Generate matcher for TSqlExecuteAsBody.ExecuteOptions(System.Collections.Generic.IList`1[Miberia.AnsiSql.Ast.SqlExecuteBodyOption])
				builder.Append("(");
				builder.Append("@`_.ExecuteOptions` :");
				ExecuteOptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher class for <see cref="Miberia.Transact.Sql.Ast.TSqlExecuteAtBody"/>.
		/// </summary>
		public class TSqlExecuteAtBodyMatcher:BaseTypeMatcher
		{
			/// <summary>
			/// Matchers for the argument list, the server name and the option list, in the order
			/// Match tries them.
			/// </summary>
			private ISeqMatcher<TSqlExecuteArg> ArgumentPropMatcher;
			private IMatcher ServerNamePropMatcher;
			private ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher;
			public TSqlExecuteAtBodyMatcher(ISeqMatcher<TSqlExecuteArg> ArgumentPropMatcher,IMatcher ServerNamePropMatcher,ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher)
			{
				this.ArgumentPropMatcher=ArgumentPropMatcher;
				this.ServerNamePropMatcher=ServerNamePropMatcher;
				this.ExecuteOptionsPropMatcher=ExecuteOptionsPropMatcher;
			}
			/// <summary>
			/// All three properties are required: the lists go through their sequence matchers from
			/// index 0 and ServerName through MatchCompound, with the first failure returned
			/// unchanged.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is TSqlExecuteAtBody)
				{
					IMatchResult compMatch;
					TSqlExecuteAtBody matchedComponent=compound as TSqlExecuteAtBody;
					result=new MatchResult(true);
					// Match TSqlExecuteAtBody.Argument
					compMatch=ArgumentPropMatcher.Match(0,matchedComponent.Argument);
					if(!compMatch.Success)
					{
						return compMatch;
					}
					result=result.Combine(compMatch);
					// Match TSqlExecuteAtBody.ServerName
					compMatch=ServerNamePropMatcher.MatchCompound(matchedComponent.ServerName);
					if(!compMatch.Success)
					{
						return compMatch;
					}
					result=result.Combine(compMatch);
					// Match TSqlExecuteAtBody.ExecuteOptions
					compMatch=ExecuteOptionsPropMatcher.Match(0,matchedComponent.ExecuteOptions);
					if(!compMatch.Success)
					{
						return compMatch;
					}
					result=result.Combine(compMatch);
				}
				else
				{
					result=MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Three nested loops, one per property, give the cross product of accepted states:
			/// each argument-list state seeds ServerName, and each ServerName state seeds
			/// ExecuteOptions.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,IMatchResult currBs,IMatchContext ctxt)
			{
				IMatchResult result=currBs;
				if(compound is TSqlExecuteAtBody)
				{
					TSqlExecuteAtBody matchedComponent=compound as TSqlExecuteAtBody;
					// Match TSqlExecuteAtBody.Argument
					foreach(IMatchResult res1 in ArgumentPropMatcher.MultiMatch(0,matchedComponent.Argument,result,ctxt))
					{
						result=res1;
						// Match TSqlExecuteAtBody.ServerName
						foreach(IMatchResult res2 in ServerNamePropMatcher.MultiMatchCompound(matchedComponent.ServerName,result,ctxt))
						{
							result=res2;
							// Match TSqlExecuteAtBody.ExecuteOptions
							foreach(IMatchResult res3 in ExecuteOptionsPropMatcher.MultiMatch(0,matchedComponent.ExecuteOptions,result,ctxt))
							{
								result=res3;
								yield return result;
								}
							}
						}
					}
			}
			/// <summary>
			/// Property clauses are written in the same order as Match checks them and are joined
			/// with &amp;.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlExecuteAtBody _");
				builder.Append(": (");
				// Generate matcher for TSqlExecuteAtBody.Argument(System.Collections.Generic.IList`1[Miberia.Transact.Sql.Ast.TSqlExecuteArg])
				builder.Append("(");
				builder.Append("@`_.Argument` :");
				ArgumentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				// Generate matcher for TSqlExecuteAtBody.ServerName(TSqlIdentifier)
				builder.Append("(");
				builder.Append("@`_.ServerName` :");
				ServerNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				// Generate matcher for TSqlExecuteAtBody.ExecuteOptions(System.Collections.Generic.IList`1[Miberia.AnsiSql.Ast.SqlExecuteBodyOption])
				builder.Append("(");
				builder.Append("@`_.ExecuteOptions` :");
				ExecuteOptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher class for <see cref="Miberia.Transact.Sql.Ast.TSqlExecuteBody"/>.
		/// </summary>
		public class TSqlExecuteBodyMatcher:BaseTypeMatcher
		{
			/// <summary>
			/// OptionMatcher fields pair a Specified flag with an inner Matcher for properties that
			/// may be absent on the node; the other fields cover required or list properties.
			/// </summary>
			private OptionMatcher ReturnStatusNamePropMatcher;
			private OptionMatcher AssignPropMatcher;
			private IMatcher ModuleNamePropMatcher;
			private ISeqMatcher<TSqlExecuteArg> ParametersPropMatcher;
			private OptionMatcher WithClausePropMatcher;
			private ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher;
			public TSqlExecuteBodyMatcher(OptionMatcher ReturnStatusNamePropMatcher,OptionMatcher AssignPropMatcher,IMatcher ModuleNamePropMatcher,ISeqMatcher<TSqlExecuteArg> ParametersPropMatcher,OptionMatcher WithClausePropMatcher,ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher)
			{
				this.ReturnStatusNamePropMatcher=ReturnStatusNamePropMatcher;
				this.AssignPropMatcher=AssignPropMatcher;
				this.ModuleNamePropMatcher=ModuleNamePropMatcher;
				this.ParametersPropMatcher=ParametersPropMatcher;
				this.WithClausePropMatcher=WithClausePropMatcher;
				this.ExecuteOptionsPropMatcher=ExecuteOptionsPropMatcher;
			}
			/// <summary>
			/// Six properties in declaration order: ReturnStatusName, Assign and WithClause are
			/// optional and follow the presence rule, ModuleName is required, and the two lists use
			/// sequence matchers from index 0. The first failure is returned as is, so later
			/// properties are not examined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is TSqlExecuteBody)
				{
					IMatchResult compMatch;
					TSqlExecuteBody matchedComponent=compound as TSqlExecuteBody;
					result=new MatchResult(true);
					// Match TSqlExecuteBody.ReturnStatusName
					if(matchedComponent.ReturnStatusName.HasValue&&ReturnStatusNamePropMatcher.Specified)
					{
						compMatch=ReturnStatusNamePropMatcher.Matcher.MatchCompound(matchedComponent.ReturnStatusName.Value);
					}
					else if(!matchedComponent.ReturnStatusName.HasValue&&!ReturnStatusNamePropMatcher.Specified)
					{
						compMatch=new MatchResult(true);
					}
					else
					{
						compMatch=MatchResult.Fail;
					}
					if(!compMatch.Success)
					{
						return compMatch;
					}
					result=result.Combine(compMatch);
					// Match TSqlExecuteBody.Assign
					if(matchedComponent.Assign.HasValue&&AssignPropMatcher.Specified)
					{
						// Assign is matched as an atom through MatchAtom, not as a compound.
						compMatch=AssignPropMatcher.Matcher.MatchAtom(matchedComponent.Assign.Value);
					}
					else if(!matchedComponent.Assign.HasValue&&!AssignPropMatcher.Specified)
					{
						compMatch=new MatchResult(true);
					}
					else
					{
						compMatch=MatchResult.Fail;
					}
					if(!compMatch.Success)
					{
						return compMatch;
					}
					result=result.Combine(compMatch);
					// Match TSqlExecuteBody.ModuleName
					compMatch=ModuleNamePropMatcher.MatchCompound(matchedComponent.ModuleName);
					if(!compMatch.Success)
					{
						return compMatch;
					}
					result=result.Combine(compMatch);
					// Match TSqlExecuteBody.Parameters
					compMatch=ParametersPropMatcher.Match(0,matchedComponent.Parameters);
					if(!compMatch.Success)
					{
						return compMatch;
					}
					result=result.Combine(compMatch);
					// Match TSqlExecuteBody.WithClause
					if(matchedComponent.WithClause.HasValue&&WithClausePropMatcher.Specified)
					{
						compMatch=WithClausePropMatcher.Matcher.MatchCompound(matchedComponent.WithClause.Value);
					}
					else if(!matchedComponent.WithClause.HasValue&&!WithClausePropMatcher.Specified)
					{
						compMatch=new MatchResult(true);
					}
					else
					{
						compMatch=MatchResult.Fail;
					}
					if(!compMatch.Success)
					{
						return compMatch;
					}
					result=result.Combine(compMatch);
					// Match TSqlExecuteBody.ExecuteOptions
					compMatch=ExecuteOptionsPropMatcher.Match(0,matchedComponent.ExecuteOptions);
					if(!compMatch.Success)
					{
						return compMatch;
					}
					result=result.Combine(compMatch);
				}
				else
				{
					result=MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Nested generator with the same property order as Match. Each optional property first
			/// builds a sequence: the inner matcher's states, a single pass-through state when both
			/// sides are absent, or an early end of the enumeration on a presence mismatch.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,IMatchResult currBs,IMatchContext ctxt)
			{
				IMatchResult result=currBs;
				if(compound is TSqlExecuteBody)
				{
					IEnumerable<IMatchResult> iter1;
					IEnumerable<IMatchResult> iter2;
					IEnumerable<IMatchResult> iter3;
					TSqlExecuteBody matchedComponent=compound as TSqlExecuteBody;
					// Match TSqlExecuteBody.ReturnStatusName
					if(matchedComponent.ReturnStatusName.HasValue&&ReturnStatusNamePropMatcher.Specified)
					{
						// iter1 is built once from currBs before any loop, so every yielded state
						// begins from the caller's state.
						iter1=ReturnStatusNamePropMatcher.Matcher.MultiMatchCompound(matchedComponent.ReturnStatusName.Value,result,ctxt);
					}
					else if(!matchedComponent.ReturnStatusName.HasValue&&!ReturnStatusNamePropMatcher.Specified)
					{
						iter1=MatchResult.SingleElementSequence(result);
					}
					else
					{
						yield break;
					}
					foreach(IMatchResult res1 in iter1)
					{
						result=res1;
						// Match TSqlExecuteBody.Assign
						if(matchedComponent.Assign.HasValue&&AssignPropMatcher.Specified)
						{
							iter2=AssignPropMatcher.Matcher.MultiMatchAtom(matchedComponent.Assign.Value,result,ctxt);
						}
						else if(!matchedComponent.Assign.HasValue&&!AssignPropMatcher.Specified)
						{
							iter2=MatchResult.SingleElementSequence(result);
						}
						else
						{
							// break leaves only the ReturnStatusName loop, but nothing follows
							// that loop, so the sequence ends just as with yield break; the
							// presence test ignores res1, so other candidates would fail too.
							break;
						}
						foreach(IMatchResult res2 in iter2)
						{
							result=res2;
							// Match TSqlExecuteBody.ModuleName
							foreach(IMatchResult res3 in ModuleNamePropMatcher.MultiMatchCompound(matchedComponent.ModuleName,result,ctxt))
							{
								result=res3;
								// Match TSqlExecuteBody.Parameters
								foreach(IMatchResult res4 in ParametersPropMatcher.MultiMatch(0,matchedComponent.Parameters,result,ctxt))
								{
									result=res4;
									// Match TSqlExecuteBody.WithClause
									if(matchedComponent.WithClause.HasValue&&WithClausePropMatcher.Specified)
									{
										iter3=WithClausePropMatcher.Matcher.MultiMatchCompound(matchedComponent.WithClause.Value,result,ctxt);
									}
									else if(!matchedComponent.WithClause.HasValue&&!WithClausePropMatcher.Specified)
									{
										iter3=MatchResult.SingleElementSequence(result);
									}
									else
									{
										// yield break ends the whole enumeration, including any
										// states still pending in the outer loops; this loses
										// nothing, because the presence check is the same for
										// every branch.
										yield break;
									}
									foreach(IMatchResult res5 in iter3)
									{
										result=res5;
										// Match TSqlExecuteBody.ExecuteOptions
										foreach(IMatchResult res6 in ExecuteOptionsPropMatcher.MultiMatch(0,matchedComponent.ExecuteOptions,result,ctxt))
										{
											result=res6;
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
			/// Emits six clauses joined by &amp;, in Match's order; for an optional property, the
			/// OptionMatcher writes its own pattern text.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlExecuteBody _");
				builder.Append(": (");
				// Generate matcher for TSqlExecuteBody.ReturnStatusName(TSqlIdentifier)
				builder.Append("(");
				builder.Append("@`_.ReturnStatusName` :");
				ReturnStatusNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				// Generate matcher for TSqlExecuteBody.Assign(TSqlExecuteReturnTarget)
				builder.Append("(");
				builder.Append("@`_.Assign` :");
				AssignPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				// Generate matcher for TSqlExecuteBody.ModuleName(TSqlModuleName)
				builder.Append("(");
				builder.Append("@`_.ModuleName` :");
				ModuleNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				// Generate matcher for TSqlExecuteBody.Parameters(System.Collections.Generic.IList`1[Miberia.Transact.Sql.Ast.TSqlExecuteArg])
				builder.Append("(");
				builder.Append("@`_.Parameters` :");
				ParametersPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				// Generate matcher for TSqlExecuteBody.WithClause(TSqlExecuteWithClause)
				builder.Append("(");
				builder.Append("@`_.WithClause` :");
				WithClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				// Generate matcher for TSqlExecuteBody.ExecuteOptions(System.Collections.Generic.IList`1[Miberia.AnsiSql.Ast.SqlExecuteBodyOption])
				builder.Append("(");
				builder.Append("@`_.ExecuteOptions` :");
				ExecuteOptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher class for <see cref="Miberia.Transact.Sql.Ast.TSqlExecuteOpenDataSourceBody"/>.
		/// </summary>
		public partial class TSqlExecuteOpenDataSourceBodyMatcher:BaseTypeMatcher
		{
			/// <summary>
			/// Same layout as TSqlExecuteBodyMatcher, without WithClause and with ModuleName
			/// replaced by three required properties: ProviderName, InitString and ProcedureName.
			/// </summary>
			private OptionMatcher ReturnStatusNamePropMatcher;
			private OptionMatcher AssignPropMatcher;
			private IMatcher ProviderNamePropMatcher;
			private IMatcher InitStringPropMatcher;
			private IMatcher ProcedureNamePropMatcher;
			private ISeqMatcher<TSqlExecuteArg> ParametersPropMatcher;
			private ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher;
			public TSqlExecuteOpenDataSourceBodyMatcher(OptionMatcher ReturnStatusNamePropMatcher,OptionMatcher AssignPropMatcher,IMatcher ProviderNamePropMatcher,IMatcher InitStringPropMatcher,IMatcher ProcedureNamePropMatcher,ISeqMatcher<TSqlExecuteArg> ParametersPropMatcher,ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher)
			{
				this.ReturnStatusNamePropMatcher=ReturnStatusNamePropMatcher;
				this.AssignPropMatcher=AssignPropMatcher;
				this.ProviderNamePropMatcher=ProviderNamePropMatcher;
				this.InitStringPropMatcher=InitStringPropMatcher;
				this.ProcedureNamePropMatcher=ProcedureNamePropMatcher;
				this.ParametersPropMatcher=ParametersPropMatcher;
				this.ExecuteOptionsPropMatcher=ExecuteOptionsPropMatcher;
			}
			/// <summary>
			/// Checks seven properties in field order with the same fail-fast rules: the optional
			/// ReturnStatusName and Assign must agree in presence with their OptionMatcher, the
			/// three names must each match, and then Parameters and ExecuteOptions are matched as
			/// lists from index 0.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is TSqlExecuteOpenDataSourceBody)
				{
					IMatchResult compMatch;
					TSqlExecuteOpenDataSourceBody matchedComponent=compound as TSqlExecuteOpenDataSourceBody;
					result=new MatchResult(true);
					// Match TSqlExecuteOpenDataSourceBody.ReturnStatusName
					if(matchedComponent.ReturnStatusName.HasValue&&ReturnStatusNamePropMatcher.Specified)
					{
						compMatch=ReturnStatusNamePropMatcher.Matcher.MatchCompound(matchedComponent.ReturnStatusName.Value);
					}
					else if(!matchedComponent.ReturnStatusName.HasValue&&!ReturnStatusNamePropMatcher.Specified)
					{
						compMatch=new MatchResult(true);
					}
					else
					{
						compMatch=MatchResult.Fail;
					}
					if(!compMatch.Success)
					{
						return compMatch;
					}
					result=result.Combine(compMatch);
					// Match TSqlExecuteOpenDataSourceBody.Assign
					if(matchedComponent.Assign.HasValue&&AssignPropMatcher.Specified)
					{
						// Assign goes through MatchAtom, as in TSqlExecuteBodyMatcher.
						compMatch=AssignPropMatcher.Matcher.MatchAtom(matchedComponent.Assign.Value);
					}
					else if(!matchedComponent.Assign.HasValue&&!AssignPropMatcher.Specified)
					{
						compMatch=new MatchResult(true);
					}
					else
					{
						compMatch=MatchResult.Fail;
					}
					if(!compMatch.Success)
					{
						return compMatch;
					}
					result=result.Combine(compMatch);
					// Match TSqlExecuteOpenDataSourceBody.ProviderName
					compMatch=ProviderNamePropMatcher.MatchCompound(matchedComponent.ProviderName);
					if(!compMatch.Success)
					{
						return compMatch;
					}
					result=result.Combine(compMatch);
					// Match TSqlExecuteOpenDataSourceBody.InitString
					compMatch=InitStringPropMatcher.MatchCompound(matchedComponent.InitString);
					if(!compMatch.Success)
					{
						return compMatch;
					}
					result=result.Combine(compMatch);
					// Match TSqlExecuteOpenDataSourceBody.ProcedureName
					compMatch=ProcedureNamePropMatcher.MatchCompound(matchedComponent.ProcedureName);
					if(!compMatch.Success)
					{
						return compMatch;
					}
					result=result.Combine(compMatch);
					// Match TSqlExecuteOpenDataSourceBody.Parameters
					compMatch=ParametersPropMatcher.Match(0,matchedComponent.Parameters);
					if(!compMatch.Success)
					{
						return compMatch;
					}
					result=result.Combine(compMatch);
					// Match TSqlExecuteOpenDataSourceBody.ExecuteOptions
					compMatch=ExecuteOptionsPropMatcher.Match(0,matchedComponent.ExecuteOptions);
					if(!compMatch.Success)
					{
						return compMatch;
					}
					// Reached only when all seven property results succeeded; result then holds
					// all of them combined.
					result=result.Combine(compMatch);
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
