/*
 * Matchers for several SQL syntax tree node types, each checking a node's runtime type and then
 * its properties through sub-matchers supplied to the constructor. Match runs the property
 * matchers one after another in a fixed order and stops at the first failure. MultiMatchCompound
 * nests them so that each result becomes the starting state for the next property, and it yields
 * every complete combination. GenerateMatchinePattern writes a textual pattern that names the node
 * type and each property alongside its sub-matcher's pattern. Optional properties go through
 * OptionMatcher, whose Specified flag must agree with whether the node holds a value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class SqlRevokeOperationOptionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Yields one result for each match the RevokeOperation atom matcher produces when
			/// started from currBs. A node of any other type yields an empty sequence rather than a
			/// failure result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if(compound is SqlRevokeOperationOption)
				{
					SqlRevokeOperationOption t = (SqlRevokeOperationOption)compound;
					foreach(IMatchResult rr0 in RevokeOperationPropMatcher.MultiMatchAtom(t.RevokeOperation, res, ctxt))
					{
						// res is overwritten so that each yield carries the state the sub-matcher
						// returned, not the original currBs.
						res = rr0;
						yield return res;
					}
				}
			}
			/// <summary>
			/// With a sub-pattern P this writes (SqlRevokeOperationOption _: ((@`_.RevokeOperation`
			/// :P))). The sub-matcher appends into the same builder between the opening and closing
			/// parentheses, so those Append calls must stay balanced.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlRevokeOperationOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.RevokeOperation` :");
				this.RevokeOperationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a SqlRevokeStatement node by matching its five properties in turn.
		/// </summary>
		public class SqlRevokeStatementMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Takes one matcher per property. The ISeqMatcher ones are called through Match(0,
			/// ...) and MultiMatch(0, ...), and the plain IMatcher ones through MatchCompound or
			/// MatchAtom. Nothing is checked here, so a null matcher only surfaces as an exception
			/// once matching reaches that property.
			/// </summary>
			public SqlRevokeStatementMatcher(ISeqMatcher<ISqlRevokeOption> RevokeOptionPropMatcher, IMatcher PrivilegesPropMatcher, IMatcher FromToPropMatcher, ISeqMatcher<ISqlDataControlRole> RolePropMatcher, ISeqMatcher<ISqlDataControlStatementOption> OptionsPropMatcher)
			{
				this.RevokeOptionPropMatcher = RevokeOptionPropMatcher;
				this.PrivilegesPropMatcher = PrivilegesPropMatcher;
				this.FromToPropMatcher = FromToPropMatcher;
				this.RolePropMatcher = RolePropMatcher;
				this.OptionsPropMatcher = OptionsPropMatcher;
			}
			private ISeqMatcher<ISqlRevokeOption> RevokeOptionPropMatcher;
			private IMatcher PrivilegesPropMatcher;
			private IMatcher FromToPropMatcher;
			private ISeqMatcher<ISqlDataControlRole> RolePropMatcher;
			private ISeqMatcher<ISqlDataControlStatementOption> OptionsPropMatcher;
			/// <summary>
			/// Runs the five property matchers in declaration order and folds each success into rr
			/// with Combine. The first failing property's own result is returned unchanged, so the
			/// earlier combined results are dropped and later properties are never tried. For
			/// example, if Privileges fails, r1 is returned and FromTo, Role and Options are not
			/// matched.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult rr = null;
				if(compound is SqlRevokeStatement)
				{
					SqlRevokeStatement t = (SqlRevokeStatement)compound;
					// Starts from a successful result so that the first Combine has something to
					// fold into.
					rr = new MatchResult(true);
					IMatchResult r0 = this.RevokeOptionPropMatcher.Match(0, t.RevokeOption);
					if(!r0.Success) return r0;
					rr = rr.Combine(r0);
					IMatchResult r1 = this.PrivilegesPropMatcher.MatchCompound(t.Privileges);
					if(!r1.Success) return r1;
					rr = rr.Combine(r1);
					// FromTo is matched as an atom, while Privileges above is matched as a
					// compound.
					IMatchResult r2 = this.FromToPropMatcher.MatchAtom(t.FromTo);
					if(!r2.Success) return r2;
					rr = rr.Combine(r2);
					IMatchResult r3 = this.RolePropMatcher.Match(0, t.Role);
					if(!r3.Success) return r3;
					rr = rr.Combine(r3);
					IMatchResult r4 = this.OptionsPropMatcher.Match(0, t.Options);
					if(!r4.Success) return r4;
					rr = rr.Combine(r4);
				}
				else
				{
					// A node of any other type fails, and so does null, because a null reference
					// never passes an is test.
					rr = MatchResult.Fail;
				}
				return rr;
			}
			/// <summary>
			/// Does a depth-first nested enumeration in which only states that pass all five
			/// property matchers are yielded. For example, 2 RevokeOption results, 1 Privileges
			/// result and 3 FromTo results, with a single result from each remaining matcher, yield
			/// 6 results. The enumeration is lazy, so inner matchers run only as the caller pulls
			/// results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if(compound is SqlRevokeStatement)
				{
					SqlRevokeStatement t = (SqlRevokeStatement)compound;
					foreach(IMatchResult rr0 in this.RevokeOptionPropMatcher.MultiMatch(0, t.RevokeOption, res, ctxt))
					{
						// Each inner foreach starts after res is reassigned, so the next
						// property's matcher receives this level's result as its starting state
						// rather than currBs.
						res = rr0;
						foreach(IMatchResult rr1 in this.PrivilegesPropMatcher.MultiMatchCompound(t.Privileges, res, ctxt))
						{
							res = rr1;
							foreach(IMatchResult rr2 in this.FromToPropMatcher.MultiMatchAtom(t.FromTo, res, ctxt))
							{
								res = rr2;
								foreach(IMatchResult rr3 in this.RolePropMatcher.MultiMatch(0, t.Role, res, ctxt))
								{
									res = rr3;
									foreach(IMatchResult rr4 in this.OptionsPropMatcher.MultiMatch(0, t.Options, res, ctxt))
									{
										res = rr4;
										yield return res;
									}
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Properties are joined with &amp; inside the clause, in the same order Match checks
			/// them: (SqlRevokeStatement _: ((@`_.RevokeOption` :A)&amp;(@`_.Privileges`
			/// :B)&amp;...)).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlRevokeStatement _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.RevokeOption` :");
				this.RevokeOptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Privileges` :");
				this.PrivilegesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.FromTo` :");
				this.FromToPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Role` :");
				this.RolePropMatcher.GenerateMatchinePattern(builder);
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
		/// Matches a SqlRoleName node by its single RoleName property.
		/// </summary>
		public class SqlRoleNameMatcher : BaseTypeMatcher
		{
			public SqlRoleNameMatcher(IMatcher RoleNamePropMatcher)
			{
				this.RoleNamePropMatcher = RoleNamePropMatcher;
			}
			private IMatcher RoleNamePropMatcher;
			/// <summary>
			/// The result is either the RoleName matcher's result combined onto a fresh success, or
			/// that matcher's failure returned as it is.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult rr = null;
				if(compound is SqlRoleName)
				{
					SqlRoleName t = (SqlRoleName)compound;
					rr = new MatchResult(true);
					IMatchResult r0 = this.RoleNamePropMatcher.MatchCompound(t.RoleName);
					if(!r0.Success) return r0;
					rr = rr.Combine(r0);
				}
				else
				{
					rr = MatchResult.Fail;
				}
				return rr;
			}
			/// <summary>
			/// Yields exactly the results of the RoleName matcher started from currBs; producing
			/// zero results is how a non-match shows up here.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if(compound is SqlRoleName)
				{
					SqlRoleName t = (SqlRoleName)compound;
					foreach(IMatchResult rr0 in this.RoleNamePropMatcher.MultiMatchCompound(t.RoleName, res, ctxt))
					{
						res = rr0;
						yield return res;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlRoleName _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.RoleName` :");
				this.RoleNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a SqlRolePrivileges node by its Names property, which is matched as a compound.
		/// </summary>
		public class SqlRolePrivilegesMatcher : BaseTypeMatcher
		{
			public SqlRolePrivilegesMatcher(IMatcher NamesPropMatcher)
			{
				this.NamesPropMatcher = NamesPropMatcher;
			}
			private IMatcher NamesPropMatcher;
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult rr = null;
				if(compound is SqlRolePrivileges)
				{
					SqlRolePrivileges t = (SqlRolePrivileges)compound;
					rr = new MatchResult(true);
					IMatchResult r0 = this.NamesPropMatcher.MatchCompound(t.Names);
					if(!r0.Success) return r0;
					rr = rr.Combine(r0);
				}
				else
				{
					rr = MatchResult.Fail;
				}
				return rr;
			}
			/// <summary>
			/// A node of another type yields nothing, whereas Match returns MatchResult.Fail for
			/// the same input.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if(compound is SqlRolePrivileges)
				{
					SqlRolePrivileges t = (SqlRolePrivileges)compound;
					foreach(IMatchResult rr0 in this.NamesPropMatcher.MultiMatchCompound(t.Names, res, ctxt))
					{
						res = rr0;
						yield return res;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlRolePrivileges _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Names` :");
				this.NamesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a SqlRoutineDesignator node whose Specific, ParameterList, For and ForName
		/// properties are optional.
		/// </summary>
		public class SqlRoutineDesignatorMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// The optional properties arrive as OptionMatcher. Its Specified flag says whether the
			/// pattern expects a value, and its Matcher is used only when Specified is set.
			/// </summary>
			public SqlRoutineDesignatorMatcher(OptionMatcher SpecificPropMatcher, IMatcher RoutineTypePropMatcher, IMatcher NamePropMatcher, OptionMatcher ParameterListPropMatcher, OptionMatcher ForPropMatcher, OptionMatcher ForNamePropMatcher)
			{
				this.SpecificPropMatcher = SpecificPropMatcher;
				this.RoutineTypePropMatcher = RoutineTypePropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.ParameterListPropMatcher = ParameterListPropMatcher;
				this.ForPropMatcher = ForPropMatcher;
				this.ForNamePropMatcher = ForNamePropMatcher;
			}
			private OptionMatcher SpecificPropMatcher;
			private IMatcher RoutineTypePropMatcher;
			private IMatcher NamePropMatcher;
			private OptionMatcher ParameterListPropMatcher;
			private OptionMatcher ForPropMatcher;
			private OptionMatcher ForNamePropMatcher;
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult rr = null;
				if(compound is SqlRoutineDesignator)
				{
					SqlRoutineDesignator t = (SqlRoutineDesignator)compound;
					rr = new MatchResult(true);
					IMatchResult r0 = null;
					// Presence must agree between node and pattern. If the node has a value and
					// the matcher is specified, the inner matcher runs; if both are absent, the
					// step succeeds; any mismatch fails. For example, when t.Specific has a value
					// but SpecificPropMatcher.Specified is false, r0 is Fail and Match returns it.
					if(t.Specific.HasValue && this.SpecificPropMatcher.Specified)
					{
						r0 = this.SpecificPropMatcher.Matcher.MatchAtom(t.Specific.Value);
					}
					else if(!t.Specific.HasValue && !this.SpecificPropMatcher.Specified)
					{
						r0 = new MatchResult(true);
					}
					else
					{
						r0 = MatchResult.Fail;
					}
					if(!r0.Success) return r0;
					rr = rr.Combine(r0);
					IMatchResult r1 = this.RoutineTypePropMatcher.MatchCompound(t.RoutineType);
					if(!r1.Success) return r1;
					rr = rr.Combine(r1);
					IMatchResult r2 = this.NamePropMatcher.MatchCompound(t.Name);
					if(!r2.Success) return r2;
					rr = rr.Combine(r2);
					IMatchResult r3 = null;
					if(t.ParameterList.HasValue && this.ParameterListPropMatcher.Specified)
					{
						// ParameterList and ForName unwrap to compounds, while Specific and For
						// unwrap to atoms. That is why MatchCompound is used here and MatchAtom
						// above.
						r3 = this.ParameterListPropMatcher.Matcher.MatchCompound(t.ParameterList.Value);
					}
					else if(!t.ParameterList.HasValue && !this.ParameterListPropMatcher.Specified)
					{
						r3 = new MatchResult(true);
					}
					else
					{
						r3 = MatchResult.Fail;
					}
					if(!r3.Success) return r3;
					rr = rr.Combine(r3);
					IMatchResult r4 = null;
					if(t.For.HasValue && this.ForPropMatcher.Specified)
					{
						r4 = this.ForPropMatcher.Matcher.MatchAtom(t.For.Value);
					}
					else if(!t.For.HasValue && !this.ForPropMatcher.Specified)
					{
						r4 = new MatchResult(true);
					}
					else
					{
						r4 = MatchResult.Fail;
					}
					if(!r4.Success) return r4;
					rr = rr.Combine(r4);
					IMatchResult r5 = null;
					if(t.ForName.HasValue && this.ForNamePropMatcher.Specified)
					{
						r5 = this.ForNamePropMatcher.Matcher.MatchCompound(t.ForName.Value);
					}
					else if(!t.ForName.HasValue && !this.ForNamePropMatcher.Specified)
					{
						r5 = new MatchResult(true);
					}
					else
					{
						r5 = MatchResult.Fail;
					}
					if(!r5.Success) return r5;
					rr = rr.Combine(r5);
				}
				else
				{
					rr = MatchResult.Fail;
				}
				return rr;
			}
			/// <summary>
			/// Applies the same presence rule as Match, but a mismatch ends the whole enumeration
			/// with yield break. The check depends only on the node and the OptionMatcher, not on
			/// res, so a mismatch is reached before anything is yielded and the result is an empty
			/// sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if(compound is SqlRoutineDesignator)
				{
					SqlRoutineDesignator t = (SqlRoutineDesignator)compound;
					IEnumerable<IMatchResult> rr0 = null;
					if(t.Specific.HasValue && this.SpecificPropMatcher.Specified)
					{
						rr0 = this.SpecificPropMatcher.Matcher.MultiMatchAtom(t.Specific.Value, res, ctxt);
					}
					else if(!t.Specific.HasValue && !this.SpecificPropMatcher.Specified)
					{
						// When both sides are absent, the current state passes through unchanged
						// as a one-element sequence, so the nested loops below still run once.
						rr0 = MatchResult.SingleElementSequence(res);
					}
					else
					{
						yield break;
					}
					foreach(IMatchResult rr1 in rr0)
					{
						res = rr1;
						foreach(IMatchResult rr2 in this.RoutineTypePropMatcher.MultiMatchCompound(t.RoutineType, res, ctxt))
						{
							res = rr2;
							foreach(IMatchResult rr3 in this.NamePropMatcher.MultiMatchCompound(t.Name, res, ctxt))
							{
								res = rr3;
								IEnumerable<IMatchResult> rr4 = null;
								if(t.ParameterList.HasValue && this.ParameterListPropMatcher.Specified)
								{
									rr4 = this.ParameterListPropMatcher.Matcher.MultiMatchCompound(t.ParameterList.Value, res, ctxt);
								}
								else if(!t.ParameterList.HasValue && !this.ParameterListPropMatcher.Specified)
								{
									rr4 = MatchResult.SingleElementSequence(res);
								}
								else
								{
									yield break;
								}
								foreach(IMatchResult rr5 in rr4)
								{
									res = rr5;
									IEnumerable<IMatchResult> rr6 = null;
									if(t.For.HasValue && this.ForPropMatcher.Specified)
									{
										rr6 = this.ForPropMatcher.Matcher.MultiMatchAtom(t.For.Value, res, ctxt);
									}
									else if(!t.For.HasValue && !this.ForPropMatcher.Specified)
									{
										rr6 = MatchResult.SingleElementSequence(res);
									}
									else
									{
										yield break;
									}
									foreach(IMatchResult rr7 in rr6)
									{
										res = rr7;
										IEnumerable<IMatchResult> rr8 = null;
										if(t.ForName.HasValue && this.ForNamePropMatcher.Specified)
										{
											rr8 = this.ForNamePropMatcher.Matcher.MultiMatchCompound(t.ForName.Value, res, ctxt);
										}
										else if(!t.ForName.HasValue && !this.ForNamePropMatcher.Specified)
										{
											rr8 = MatchResult.SingleElementSequence(res);
										}
										else
										{
											yield break;
										}
										foreach(IMatchResult rr9 in rr8)
										{
											res = rr9;
											yield return res;
										}
									}
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// The optional properties are written through the OptionMatcher's own
			/// GenerateMatchinePattern rather than its inner Matcher, whether or not Specified is
			/// set.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlRoutineDesignator _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Specific` :");
				this.SpecificPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.RoutineType` :");
				this.RoutineTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				this.NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ParameterList` :");
				this.ParameterListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.For` :");
				this.ForPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ForName` :");
				this.ForNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a SqlRoutinePrivileges node by its Routine property, which is matched as a
		/// compound.
		/// </summary>
		public class SqlRoutinePrivilegesMatcher : BaseTypeMatcher
		{
			public SqlRoutinePrivilegesMatcher(IMatcher RoutinePropMatcher)
			{
				this.RoutinePropMatcher = RoutinePropMatcher;
			}
			private IMatcher RoutinePropMatcher;
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult rr = null;
				if(compound is SqlRoutinePrivileges)
				{
					SqlRoutinePrivileges t = (SqlRoutinePrivileges)compound;
					rr = new MatchResult(true);
					IMatchResult r0 = this.RoutinePropMatcher.MatchCompound(t.Routine);
					if(!r0.Success) return r0;
					rr = rr.Combine(r0);
				}
				else
				{
					rr = MatchResult.Fail;
				}
				return rr;
			}
			/// <summary>
			/// Each yielded result is the Routine matcher's result for the state it was given,
			/// starting from currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if(compound is SqlRoutinePrivileges)
				{
					SqlRoutinePrivileges t = (SqlRoutinePrivileges)compound;
					foreach(IMatchResult rr0 in this.RoutinePropMatcher.MultiMatchCompound(t.Routine, res, ctxt))
					{
						res = rr0;
						yield return res;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlRoutinePrivileges _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Routine` :");
				this.RoutinePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a SqlRoutineType node by an optional Keyword followed by the RoutineType
		/// property.
		/// </summary>
		public class SqlRoutineTypeMatcher : BaseTypeMatcher
		{
			public SqlRoutineTypeMatcher(OptionMatcher KeywordPropMatcher, IMatcher RoutineTypePropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.RoutineTypePropMatcher = RoutineTypePropMatcher;
			}
			private OptionMatcher KeywordPropMatcher;
			private IMatcher RoutineTypePropMatcher;
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult rr = null;
				if(compound is SqlRoutineType)
				{
					SqlRoutineType t = (SqlRoutineType)compound;
					rr = new MatchResult(true);
					IMatchResult r0 = null;
					// Keyword follows the same presence rule as the optional properties of
					// SqlRoutineDesignatorMatcher. Only when that step succeeds is the RoutineType
					// property matched, as an atom.
					if(t.Keyword.HasValue && this.KeywordPropMatcher.Specified)
					{
						r0 = this.KeywordPropMatcher.Matcher.MatchAtom(t.Keyword.Value);
					}
					else if(!t.Keyword.HasValue && !this.KeywordPropMatcher.Specified)
					{
						r0 = new MatchResult(true);
					}
					else
					{
						r0 = MatchResult.Fail;
					}
					if(!r0.Success) return r0;
					rr = rr.Combine(r0);
					IMatchResult r1 = this.RoutineTypePropMatcher.MatchAtom(t.RoutineType);
					if(!r1.Success) return r1;
					rr = rr.Combine(r1);
				}
				else
				{
					rr = MatchResult.Fail;
				}
				return rr;
			}
			/// <summary>
			/// Each result of the Keyword step seeds the RoutineType atom matcher. When neither the
			/// node nor the pattern has a keyword, that result is currBs alone.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if(compound is SqlRoutineType)
				{
					SqlRoutineType t = (SqlRoutineType)compound;
					IEnumerable<IMatchResult> rr0 = null;
					if(t.Keyword.HasValue && this.KeywordPropMatcher.Specified)
					{
						rr0 = this.KeywordPropMatcher.Matcher.MultiMatchAtom(t.Keyword.Value, res, ctxt);
					}
					else if(!t.Keyword.HasValue && !this.KeywordPropMatcher.Specified)
					{
						rr0 = MatchResult.SingleElementSequence(res);
					}
					else
					{
						// Keyword presence on the node disagrees with the pattern, so no result is
						// produced at all.
						yield break;
					}
					foreach(IMatchResult rr1 in rr0)
					{
						res = rr1;
						foreach(IMatchResult rr2 in this.RoutineTypePropMatcher.MultiMatchAtom(t.RoutineType, res, ctxt))
						{
							res = rr2;
							yield return res;
						}
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlRoutineType _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				this.KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.RoutineType` :");
				this.RoutineTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Takes no property matchers, so any SqlTablePrivileges node matches on its type alone.
		/// </summary>
		public class SqlTablePrivilegesMatcher : BaseTypeMatcher
		{
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult rr = null;
				if(compound is SqlTablePrivileges)
				{
					SqlTablePrivileges t = (SqlTablePrivileges)compound;
					rr = new MatchResult(true);
				}
				else
				{
					rr = MatchResult.Fail;
				}
				return rr;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if(compound is SqlTablePrivileges)
				{
					SqlTablePrivileges t = (SqlTablePrivileges)compound;
					// currBs is passed through unchanged as the single result for a node of this
					// type.
					yield return res;
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SqlTablePrivileges _");
				// Writes only (SqlTablePrivileges _), with no property clause, because the type
				// test is the whole pattern.
				builder.Append(")");
			}
		}
		public partial class SqlWithGrantOptionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Like SqlTablePrivilegesMatcher, this decides on the node's runtime type alone and
			/// checks no properties.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult rr = null;
				if(compound is SqlWithGrantOption)
				{
					SqlWithGrantOption t = (SqlWithGrantOption)compound;
					rr = new MatchResult(true);
				}
				else
				{
					rr = MatchResult.Fail;
				}
				return rr;
			}
			/// <summary>
			/// Yields currBs once for a SqlWithGrantOption node and nothing for any other node.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if(compound is SqlWithGrantOption)
				{
					SqlWithGrantOption t = (SqlWithGrantOption)compound;
					yield return res;
				}
			}
		}
	}
}
