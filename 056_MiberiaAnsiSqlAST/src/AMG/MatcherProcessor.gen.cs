/*
 * Matches SQL syntax-tree nodes against matcher trees, with one nested matcher class per node
 * type, each holding one sub-matcher per node property. Match checks the node's runtime type, then
 * tests the properties in a fixed order, returns the first failing sub-result as is, and otherwise
 * folds every sub-result into one result with Combine. MultiMatchCompound makes the same walk
 * lazily, with one nested loop per property, so each alternative result of an earlier property
 * becomes the starting state for the later ones. GenerateMatchinePattern writes the matcher tree
 * back out as pattern text. Optional properties use an OptionMatcher whose Specified flag must
 * agree with whether the value is present, and two-way properties use a ChoiceMatcher whose Kind
 * must equal the node's.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;
namespace Miberia.AnsiSql.AST.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		/// <summary>
		/// Matches a SqlSpecificName node whose SpecificName compound satisfies the single
		/// sub-matcher given to the constructor.
		/// </summary>
		public class SqlSpecificNameMatcher : BaseTypeMatcher
		{
			private IMatcher SpecificNamePropMatcher;
			public SqlSpecificNameMatcher(IMatcher SpecificNamePropMatcher)
			{
				this.SpecificNamePropMatcher=SpecificNamePropMatcher;
			}
			/// <summary>
			/// Any other node type gives MatchResult.Fail; for a SqlSpecificName, a failing
			/// sub-result is returned unchanged instead of being combined with the starting
			/// success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res = null;
				if(compound is SqlSpecificName)
				{
					SqlSpecificName t = (SqlSpecificName) compound;
					res = new MatchResult(true);
					IMatchResult r;
					r = SpecificNamePropMatcher.MatchCompound(t.SpecificName);
					if(!r.Success)
						return r;
					res = res.Combine(r);
				} else
				{
					res = MatchResult.Fail;
				}
				return res;
			}
			/// <summary>
			/// Unlike Match, a node of another type gives an empty sequence rather than a Fail
			/// result; otherwise each alternative from the sub-matcher, started from currBs, is
			/// yielded in the order the sub-matcher produces it.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult curr = currBs;
				if(compound is SqlSpecificName)
				{
					SqlSpecificName t = (SqlSpecificName) compound;
					foreach(var r in SpecificNamePropMatcher.MultiMatchCompound(t.SpecificName, curr, ctxt))
					{
						curr = r;
						yield return curr;
					}
				}
			}
			/// <summary>
			/// With sub-pattern P, the output is (SqlSpecificName _: ((@`_.SpecificName` :P))), and
			/// the property path is written relative to the underscore after the type name.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlSpecificName _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.SpecificName` :");
				SpecificNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a SqlStatementName whose StName value is on the same branch as the
		/// ChoiceMatcher, then applies that matcher's inner Matcher to the branch value.
		/// </summary>
		public class SqlStatementNameMatcher : BaseTypeMatcher
		{
			private ChoiceMatcher StNamePropMatcher;
			public SqlStatementNameMatcher(ChoiceMatcher StNamePropMatcher)
			{
				this.StNamePropMatcher=StNamePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res = null;
				if(compound is SqlStatementName)
				{
					SqlStatementName t = (SqlStatementName) compound;
					res = new MatchResult(true);
					// A Kind mismatch fails before the inner matcher runs; for example, a node
					// holding Kind 1 against a matcher of Kind 2 gives Fail.
					if(t.StName.Kind == StNamePropMatcher.Kind)
					{
						IMatchResult r;
						// Kind is read as an int: 1 selects Value1 and 2 selects Value2, and both
						// are matched as compounds; any other Kind fails, even when both sides
						// hold that same Kind.
						if((int)t.StName.Kind == 1)
						{
							r = StNamePropMatcher.Matcher.MatchCompound(t.StName.Value1);
						} else if((int)t.StName.Kind == 2)
						{
							r = StNamePropMatcher.Matcher.MatchCompound(t.StName.Value2);
						} else
						{
							r = MatchResult.Fail;
						}
						if(!r.Success)
							return r;
						res = res.Combine(r);
					} else
					{
						res = MatchResult.Fail;
					}
				} else
				{
					res = MatchResult.Fail;
				}
				return res;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult curr = currBs;
				// A wrong node type or a Kind mismatch gives an empty sequence, and a Kind other
				// than 1 or 2 leaves through the yield break below.
				if(compound is SqlStatementName)
				{
					SqlStatementName t = (SqlStatementName) compound;
					if(t.StName.Kind == StNamePropMatcher.Kind)
					{
						IEnumerable<IMatchResult> s;
						if((int)t.StName.Kind == 1)
						{
							s = StNamePropMatcher.Matcher.MultiMatchCompound(t.StName.Value1, curr, ctxt);
						} else if((int)t.StName.Kind == 2)
						{
							s = StNamePropMatcher.Matcher.MultiMatchCompound(t.StName.Value2, curr, ctxt);
						} else
						{
							yield break;
						}
						foreach(var r in s)
						{
							curr = r;
							yield return curr;
						}
					}
				}
			}
			/// <summary>
			/// The choice matcher writes its own text in place of P in (SqlStatementName _:
			/// ((@`_.StName` :P))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlStatementName _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.StName` :");
				StNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a SqlStatementVariable on its single ValueSpecification compound, in the same
		/// form as the SqlSpecificName matcher.
		/// </summary>
		public class SqlStatementVariableMatcher : BaseTypeMatcher
		{
			private IMatcher ValueSpecificationPropMatcher;
			public SqlStatementVariableMatcher(IMatcher ValueSpecificationPropMatcher)
			{
				this.ValueSpecificationPropMatcher=ValueSpecificationPropMatcher;
			}
			/// <summary>
			/// Type check first; a failing ValueSpecification result is returned as is, so the
			/// caller sees the sub-matcher's own failure.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res = null;
				if(compound is SqlStatementVariable)
				{
					SqlStatementVariable t = (SqlStatementVariable) compound;
					res = new MatchResult(true);
					IMatchResult r;
					r = ValueSpecificationPropMatcher.MatchCompound(t.ValueSpecification);
					if(!r.Success)
						return r;
					res = res.Combine(r);
				} else
				{
					res = MatchResult.Fail;
				}
				return res;
			}
			/// <summary>
			/// A node of another type gives an empty sequence; otherwise the sub-matcher's
			/// alternatives pass through one by one.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult curr = currBs;
				if(compound is SqlStatementVariable)
				{
					SqlStatementVariable t = (SqlStatementVariable) compound;
					foreach(var r in ValueSpecificationPropMatcher.MultiMatchCompound(t.ValueSpecification, curr, ctxt))
					{
						curr = r;
						yield return curr;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlStatementVariable _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ValueSpecification` :");
				ValueSpecificationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a statement wrapper on two properties in order: the Statement compound, then the
		/// optional Semicolon atom.
		/// </summary>
		public class SqlStatementWithTerminationMatcher : BaseTypeMatcher
		{
			private IMatcher StatementPropMatcher;
			private OptionMatcher SemicolonPropMatcher;
			public SqlStatementWithTerminationMatcher(IMatcher StatementPropMatcher, OptionMatcher SemicolonPropMatcher)
			{
				this.StatementPropMatcher=StatementPropMatcher;
				this.SemicolonPropMatcher=SemicolonPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res = null;
				if(compound is SqlStatementWithTermination)
				{
					SqlStatementWithTermination t = (SqlStatementWithTermination) compound;
					res = new MatchResult(true);
					IMatchResult r;
					// Statement is checked first, so a statement mismatch is reported before the
					// Semicolon rule is looked at.
					r = StatementPropMatcher.MatchCompound(t.Statement);
					if(!r.Success)
						return r;
					res = res.Combine(r);
					// Presence rule: a present Semicolon needs a Specified option and is matched
					// as an atom; an absent one needs an unspecified option and succeeds with
					// nothing bound; any mix fails, e.g. a node without a semicolon against a
					// pattern that specifies one.
					if(t.Semicolon.HasValue && SemicolonPropMatcher.Specified)
					{
						r = SemicolonPropMatcher.Matcher.MatchAtom(t.Semicolon.Value);
					} else if(!t.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
					{
						r = new MatchResult(true);
					} else
					{
						r = MatchResult.Fail;
					}
					if(!r.Success)
						return r;
					res = res.Combine(r);
				} else
				{
					res = MatchResult.Fail;
				}
				return res;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult curr = currBs;
				if(compound is SqlStatementWithTermination)
				{
					SqlStatementWithTermination t = (SqlStatementWithTermination) compound;
					// Each Statement alternative becomes the start state for the Semicolon step,
					// which gives a backtracking search over both properties.
					foreach(var m0 in StatementPropMatcher.MultiMatchCompound(t.Statement, curr, ctxt))
					{
						curr = m0;
						IEnumerable<IMatchResult> s;
						// The Semicolon branch does not depend on m0, so when presence and
						// Specified disagree, the break on the first Statement alternative ends
						// the whole sequence with nothing yielded.
						if(t.Semicolon.HasValue && SemicolonPropMatcher.Specified)
						{
							s = SemicolonPropMatcher.Matcher.MultiMatchAtom(t.Semicolon.Value, curr, ctxt);
						} else if(!t.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
						{
							// SingleElementSequence(curr) passes the Statement binding through
							// unchanged, so a missing semicolon counts as exactly one successful
							// alternative.
							s = MatchResult.SingleElementSequence(curr);
						} else
						{
							break;
						}
						foreach(var r in s)
						{
							curr = r;
							yield return curr;
						}
					}
				}
			}
			/// <summary>
			/// Properties are joined with &amp;, giving (SqlStatementWithTermination _:
			/// ((@`_.Statement` :P)&amp;(@`_.Semicolon` :Q))), in the same order that Match checks
			/// them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlStatementWithTermination _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Statement` :");
				StatementPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Semicolon` :");
				SemicolonPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches three properties in order: the optional SampleMethod atom, the ArgumentList
		/// compound and the optional RepeatableClause compound.
		/// </summary>
		public class SqlTableSampleClauseMatcher : BaseTypeMatcher
		{
			private OptionMatcher SampleMethodPropMatcher;
			private IMatcher ArgumentListPropMatcher;
			private OptionMatcher RepeatableClausePropMatcher;
			public SqlTableSampleClauseMatcher(OptionMatcher SampleMethodPropMatcher, IMatcher ArgumentListPropMatcher, OptionMatcher RepeatableClausePropMatcher)
			{
				this.SampleMethodPropMatcher=SampleMethodPropMatcher;
				this.ArgumentListPropMatcher=ArgumentListPropMatcher;
				this.RepeatableClausePropMatcher=RepeatableClausePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res = null;
				if(compound is SqlTableSampleClause)
				{
					SqlTableSampleClause t = (SqlTableSampleClause) compound;
					res = new MatchResult(true);
					IMatchResult r;
					// Same presence rule as for an optional semicolon: value and Specified must
					// both be present or both be absent; SampleMethod is an atom, so MatchAtom is
					// used.
					if(t.SampleMethod.HasValue && SampleMethodPropMatcher.Specified)
					{
						r = SampleMethodPropMatcher.Matcher.MatchAtom(t.SampleMethod.Value);
					} else if(!t.SampleMethod.HasValue && !SampleMethodPropMatcher.Specified)
					{
						r = new MatchResult(true);
					} else
					{
						r = MatchResult.Fail;
					}
					if(!r.Success)
						return r;
					res = res.Combine(r);
					// ArgumentList is required and is always matched as a compound once
					// SampleMethod has passed.
					r = ArgumentListPropMatcher.MatchCompound(t.ArgumentList);
					if(!r.Success)
						return r;
					res = res.Combine(r);
					// RepeatableClause follows the same presence rule, but its value is a
					// compound, so MatchCompound is used instead of MatchAtom.
					if(t.RepeatableClause.HasValue && RepeatableClausePropMatcher.Specified)
					{
						r = RepeatableClausePropMatcher.Matcher.MatchCompound(t.RepeatableClause.Value);
					} else if(!t.RepeatableClause.HasValue && !RepeatableClausePropMatcher.Specified)
					{
						r = new MatchResult(true);
					} else
					{
						r = MatchResult.Fail;
					}
					if(!r.Success)
						return r;
					res = res.Combine(r);
				} else
				{
					res = MatchResult.Fail;
				}
				return res;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult curr = currBs;
				if(compound is SqlTableSampleClause)
				{
					SqlTableSampleClause t = (SqlTableSampleClause) compound;
					// Three nested stages: SampleMethod alternatives feed ArgumentList
					// alternatives, which feed RepeatableClause alternatives, and only results
					// that pass all three are yielded.
					IEnumerable<IMatchResult> v;
					if(t.SampleMethod.HasValue && SampleMethodPropMatcher.Specified)
					{
						v = SampleMethodPropMatcher.Matcher.MultiMatchAtom(t.SampleMethod.Value, curr, ctxt);
					} else if(!t.SampleMethod.HasValue && !SampleMethodPropMatcher.Specified)
					{
						v = MatchResult.SingleElementSequence(curr);
					} else
					{
						// A SampleMethod presence mismatch ends the sequence before ArgumentList
						// or RepeatableClause is ever tried.
						yield break;
					}
					foreach(var m0 in v)
					{
						curr = m0;
						// curr was just reset to m0, so each ArgumentList search starts from the
						// SampleMethod binding and not from a leftover inner result.
						foreach(var m1 in ArgumentListPropMatcher.MultiMatchCompound(t.ArgumentList, curr, ctxt))
						{
							curr = m1;
							IEnumerable<IMatchResult> y;
							if(t.RepeatableClause.HasValue && RepeatableClausePropMatcher.Specified)
							{
								y = RepeatableClausePropMatcher.Matcher.MultiMatchCompound(t.RepeatableClause.Value, curr, ctxt);
							} else if(!t.RepeatableClause.HasValue && !RepeatableClausePropMatcher.Specified)
							{
								y = MatchResult.SingleElementSequence(curr);
							} else
							{
								// This check sits inside both loops but depends on neither, so a
								// RepeatableClause presence mismatch ends the sequence at the
								// first ArgumentList alternative with nothing yielded.
								yield break;
							}
							foreach(var r in y)
							{
								curr = r;
								yield return curr;
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes three &amp;-joined parts in the same order that Match checks them, each built
			/// by that property's own matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlTableSampleClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.SampleMethod` :");
				SampleMethodPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ArgumentList` :");
				ArgumentListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.RepeatableClause` :");
				RepeatableClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a table-valued function call on the Name compound, the ArgumentList compound and
		/// the Options sequence, in that order.
		/// </summary>
		public class SqlTableValuedFunctionCallMatcher : BaseTypeMatcher
		{
			private IMatcher NamePropMatcher;
			private IMatcher ArgumentListPropMatcher;
			private ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;
			public SqlTableValuedFunctionCallMatcher(IMatcher NamePropMatcher, IMatcher ArgumentListPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
			{
				this.NamePropMatcher=NamePropMatcher;
				this.ArgumentListPropMatcher=ArgumentListPropMatcher;
				this.OptionsPropMatcher=OptionsPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res = null;
				if(compound is SqlTableValuedFunctionCall)
				{
					SqlTableValuedFunctionCall t = (SqlTableValuedFunctionCall) compound;
					res = new MatchResult(true);
					IMatchResult r;
					r = NamePropMatcher.MatchCompound(t.Name);
					if(!r.Success)
						return r;
					res = res.Combine(r);
					r = ArgumentListPropMatcher.MatchCompound(t.ArgumentList);
					if(!r.Success)
						return r;
					res = res.Combine(r);
					// Options is a list, so it goes to a sequence matcher that starts at position
					// 0; what an empty list does is up to that matcher.
					r = OptionsPropMatcher.Match(0, t.Options);
					if(!r.Success)
						return r;
					res = res.Combine(r);
				} else
				{
					res = MatchResult.Fail;
				}
				return res;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult curr = currBs;
				if(compound is SqlTableValuedFunctionCall)
				{
					SqlTableValuedFunctionCall t = (SqlTableValuedFunctionCall) compound;
					// Every chain of Name, ArgumentList and Options alternatives that starts from
					// currBs is yielded, and curr is reset from the outer loop variable on each
					// step, so each inner stage starts from its predecessor's binding.
					foreach(var m0 in NamePropMatcher.MultiMatchCompound(t.Name, curr, ctxt))
					{
						curr = m0;
						foreach(var m1 in ArgumentListPropMatcher.MultiMatchCompound(t.ArgumentList, curr, ctxt))
						{
							curr = m1;
							// The sequence matcher also starts from position 0 here, the same as
							// in Match, so both paths check the same part of the list.
							foreach(var r in OptionsPropMatcher.MultiMatch(0, t.Options, curr, ctxt))
							{
								curr = r;
								yield return curr;
							}
						}
					}
				}
			}
			/// <summary>
			/// Gives (SqlTableValuedFunctionCall _: ((@`_.Name` :N)&amp;(@`_.ArgumentList`
			/// :A)&amp;(@`_.Options` :O))), with O written by the sequence matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlTableValuedFunctionCall _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ArgumentList` :");
				ArgumentListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Options` :");
				OptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// TempTemporary is an atom, so this matcher goes through MatchAtom and MultiMatchAtom
		/// instead of the compound calls the other single-property matchers use.
		/// </summary>
		public class SqlTemporaryStartOptionMatcher : BaseTypeMatcher
		{
			private IMatcher TempTemporaryPropMatcher;
			public SqlTemporaryStartOptionMatcher(IMatcher TempTemporaryPropMatcher)
			{
				this.TempTemporaryPropMatcher=TempTemporaryPropMatcher;
			}
			/// <summary>
			/// Any other node type fails; otherwise the outcome rests only on how TempTemporary
			/// matches.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res = null;
				if(compound is SqlTemporaryStartOption)
				{
					SqlTemporaryStartOption t = (SqlTemporaryStartOption) compound;
					res = new MatchResult(true);
					IMatchResult r;
					r = TempTemporaryPropMatcher.MatchAtom(t.TempTemporary);
					if(!r.Success)
						return r;
					res = res.Combine(r);
				} else
				{
					res = MatchResult.Fail;
				}
				return res;
			}
			/// <summary>
			/// An empty sequence for another node type; otherwise the atom matcher's alternatives
			/// pass through unchanged.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult curr = currBs;
				if(compound is SqlTemporaryStartOption)
				{
					SqlTemporaryStartOption t = (SqlTemporaryStartOption) compound;
					foreach(var r in TempTemporaryPropMatcher.MultiMatchAtom(t.TempTemporary, curr, ctxt))
					{
						curr = r;
						yield return curr;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlTemporaryStartOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TempTemporary` :");
				TempTemporaryPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a SqlToConnectionTarget whose ConnectionTarget choice is on the ChoiceMatcher's
		/// branch.
		/// </summary>
		public class SqlToConnectionTargetMatcher : BaseTypeMatcher
		{
			private ChoiceMatcher ConnectionTargetPropMatcher;
			public SqlToConnectionTargetMatcher(ChoiceMatcher ConnectionTargetPropMatcher)
			{
				this.ConnectionTargetPropMatcher=ConnectionTargetPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res = null;
				if(compound is SqlToConnectionTarget)
				{
					SqlToConnectionTarget t = (SqlToConnectionTarget) compound;
					res = new MatchResult(true);
					if(t.ConnectionTarget.Kind == ConnectionTargetPropMatcher.Kind)
					{
						IMatchResult r;
						// The branches differ in shape: Kind 1 holds a compound matched by
						// MatchCompound and Kind 2 an atom matched by MatchAtom, so the inner
						// Matcher is called in the way that fits the chosen branch.
						if((int)t.ConnectionTarget.Kind == 1)
						{
							r = ConnectionTargetPropMatcher.Matcher.MatchCompound(t.ConnectionTarget.Value1);
						} else if((int)t.ConnectionTarget.Kind == 2)
						{
							r = ConnectionTargetPropMatcher.Matcher.MatchAtom(t.ConnectionTarget.Value2);
						} else
						{
							r = MatchResult.Fail;
						}
						if(!r.Success)
							return r;
						res = res.Combine(r);
					} else
					{
						res = MatchResult.Fail;
					}
				} else
				{
					res = MatchResult.Fail;
				}
				return res;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult curr = currBs;
				if(compound is SqlToConnectionTarget)
				{
					SqlToConnectionTarget t = (SqlToConnectionTarget) compound;
					// Mirrors Match: a Kind mismatch gives an empty sequence, and a Kind other
					// than 1 or 2 leaves through yield break.
					if(t.ConnectionTarget.Kind == ConnectionTargetPropMatcher.Kind)
					{
						IEnumerable<IMatchResult> s;
						if((int)t.ConnectionTarget.Kind == 1)
						{
							s = ConnectionTargetPropMatcher.Matcher.MultiMatchCompound(t.ConnectionTarget.Value1, curr, ctxt);
						} else if((int)t.ConnectionTarget.Kind == 2)
						{
							s = ConnectionTargetPropMatcher.Matcher.MultiMatchAtom(t.ConnectionTarget.Value2, curr, ctxt);
						} else
						{
							yield break;
						}
						foreach(var r in s)
						{
							curr = r;
							yield return curr;
						}
					}
				}
			}
			/// <summary>
			/// The choice matcher's text fills the single property slot under ConnectionTarget.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlToConnectionTarget _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ConnectionTarget` :");
				ConnectionTargetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class SqlTruncateTableStatementMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Options for a truncate-table node: an optional Table atom, then the Names and
			/// Options sequences.
			/// </summary>
			private OptionMatcher TablePropMatcher;
			private ISeqMatcher<SqlName> NamesPropMatcher;
			private ISeqMatcher<ISqlTruncateTableOption> OptionsPropMatcher;
			public SqlTruncateTableStatementMatcher(OptionMatcher TablePropMatcher, ISeqMatcher<SqlName> NamesPropMatcher, ISeqMatcher<ISqlTruncateTableOption> OptionsPropMatcher)
			{
				this.TablePropMatcher=TablePropMatcher;
				this.NamesPropMatcher=NamesPropMatcher;
				this.OptionsPropMatcher=OptionsPropMatcher;
			}
			/// <summary>
			/// Table presence must agree with TablePropMatcher.Specified; Names and then Options
			/// are each matched from position 0, and the first failing result is returned as is.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res = null;
				if(compound is SqlTruncateTableStatement)
				{
					SqlTruncateTableStatement t = (SqlTruncateTableStatement) compound;
					res = new MatchResult(true);
					IMatchResult r;
					if(t.Table.HasValue && TablePropMatcher.Specified)
					{
						r = TablePropMatcher.Matcher.MatchAtom(t.Table.Value);
					} else if(!t.Table.HasValue && !TablePropMatcher.Specified)
					{
						r = new MatchResult(true);
					} else
					{
						r = MatchResult.Fail;
					}
					if(!r.Success)
						return r;
					res = res.Combine(r);
					// Names is only reached after the Table rule has passed, and a Names failure
					// stops the match before Options is tried.
					r = NamesPropMatcher.Match(0, t.Names);
					if(!r.Success)
						return r;
					res = res.Combine(r);
					r = OptionsPropMatcher.Match(0, t.Options);
					if(!r.Success)
						return r;
					res = res.Combine(r);
				} else
				{
					res = MatchResult.Fail;
				}
				return res;
			}
		}
	}
}
