/*
 * Matches parsed SQL syntax-tree nodes against structural patterns, with one matcher class per
 * node type. Each matcher checks the node's runtime type and then hands each property to the
 * sub-matcher it was given. Match returns one combined result and stops at the first property that
 * fails. MultiMatchCompound lazily lists every alternative binding by feeding each result from one
 * property in as the seed for the next. GenerateMatchinePattern writes the same structure as
 * pattern text, with property patterns nested in parentheses and joined by "&".
 */
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Text;
using System.Collections.Generic;
using System.CodeDom.Compiler;

namespace Miberia.T12Data.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor 
	{
		
		public partial class TdPermanentUsersMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Yields one result for each binding the Users sub-matcher produces when seeded with
			/// currBs, in the order the sub-matcher yields them. Any other node type yields an
			/// empty sequence. Nothing runs until the caller enumerates.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bestSofar = currBs;
				if (compound is TdPermanentUsers)
				{
					var tCompound = (TdPermanentUsers) compound;

				    // Users is cast to ICompound because the sub-matcher's compound entry point
				    // takes that type. If the sub-matcher yields nothing, this method yields
				    // nothing.
				    foreach (var UsersBs in this.UsersPropMatcher.MultiMatchCompound((ICompound) tCompound.Users, bestSofar, ctxt))
				    {
				        bestSofar = UsersBs;
				        yield return bestSofar;
				    }
				}
				yield break;
			}

			/// <summary>
			/// Writes the node name, then the Users property pattern nested inside "((@`_.Users` :"
			/// and three closing parentheses. For example, a sub-pattern X gives "(TdPermanentUsers
			/// _: ((@`_.Users` :X)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"TdPermanentUsers _");
				builder.Append(@": (");
				builder.Append(@"(");
				builder.Append(@"@`_.Users` :");
				UsersPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(@")");
			}
		}
		
		/// <summary>
		/// Matches a privilege-action node with a required Privilege atom and an optional NameList
		/// compound.
		/// </summary>
		public class TdPrivilegeActionMatcher : BaseTypeMatcher
		{
			IMatcher PrivilegePropMatcher;
			/// <summary>
			/// Specified says whether the pattern expects a NameList; it must agree with whether
			/// the node has one.
			/// </summary>
			OptionMatcher NameListPropMatcher;
			public TdPrivilegeActionMatcher(IMatcher PrivilegePropMatcher, OptionMatcher NameListPropMatcher) 
			{
				this.PrivilegePropMatcher = PrivilegePropMatcher;
				this.NameListPropMatcher = NameListPropMatcher;
			}
			/// <summary>
			/// Returns a failure when the node is not a TdPrivilegeAction. Otherwise it combines
			/// the results for Privilege and then NameList into a result that starts as success. If
			/// a property fails, its own failing result is returned in place of MatchResult.Fail,
			/// so the caller sees that property's result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult aggregatedMatchResult;
				if (compound is TdPrivilegeAction)
				{
				    IMatchResult currMatchResult;
				    var tCompound = (TdPrivilegeAction) compound;

					// Seeding with a plain success lets each property's result be folded in with
					// Combine, whatever the number of properties.
					aggregatedMatchResult = new MatchResult(true);
					currMatchResult = this.PrivilegePropMatcher.MatchAtom(tCompound.Privilege);
					// Returning here skips the NameList check, so a Privilege failure is never
					// hidden by a later step.
					if (!currMatchResult.Success) return currMatchResult;
					aggregatedMatchResult = aggregatedMatchResult.Combine(currMatchResult);
					
					// The optional property matches in two cases: both sides present, so the inner
					// matcher decides, or both absent, which is an automatic success. A pattern
					// that expects a NameList fails on a node without one, and the reverse also
					// fails.
					if (tCompound.NameList.HasValue && NameListPropMatcher.Specified)
                    {
						currMatchResult = this.NameListPropMatcher.Matcher.MatchCompound(tCompound.NameList.Value);
					}
					else if (!tCompound.NameList.HasValue && !NameListPropMatcher.Specified)
					{
						currMatchResult = new MatchResult(true);
					}
					else
					{
						// Covers the mismatch case, for example a node with a NameList while the
						// pattern has none.
						currMatchResult = MatchResult.Fail;
					}
					if (!currMatchResult.Success) return currMatchResult;
					aggregatedMatchResult = aggregatedMatchResult.Combine(currMatchResult);
				}
				else
				{
					aggregatedMatchResult = MatchResult.Fail;
				}
				return aggregatedMatchResult;
			}

			/// <summary>
			/// Does a nested search. Each Privilege binding seeds the NameList search, and every
			/// NameList binding is yielded. So with 2 Privilege bindings and 3 NameList bindings
			/// for each, up to 6 results come out.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bestSofar = currBs;
				if (compound is TdPrivilegeAction)
				{
				    var tCompound = (TdPrivilegeAction) compound;

				    // The Privilege sub-matcher is seeded with the caller's currBs, so any
				    // bindings made earlier carry into this property.
				    foreach (var PrivilegeBs in this.PrivilegePropMatcher.MultiMatchAtom(tCompound.Privilege, bestSofar, ctxt))
				    {
				        bestSofar = PrivilegeBs;
				        
						System.Collections.Generic.IEnumerable<IMatchResult> matchesSEQ;
						// Uses the same presence rule as Match. When both sides lack a NameList,
						// the Privilege binding passes through unchanged as a one-element
						// sequence.
						if (tCompound.NameList.HasValue && NameListPropMatcher.Specified)
						{
							matchesSEQ = this.NameListPropMatcher.Matcher.MultiMatchCompound(tCompound.NameList.Value, bestSofar, ctxt);
						}
						else if (!tCompound.NameList.HasValue && !NameListPropMatcher.Specified)
						{
							matchesSEQ = MatchResult.SingleElementSequence(bestSofar);
						}
						else
						{
							// On a presence mismatch this leaves the Privilege loop at once, so no
							// result is yielded for any Privilege binding.
							break;
						}
								
					    // bestSofar now holds the current Privilege binding, which seeds the
					    // NameList search. Each NameList result then replaces bestSofar before it
					    // is yielded.
					    foreach (var NameListBs in matchesSEQ) 
					    {
					        bestSofar = NameListBs;
					        yield return bestSofar;
					    }
				    }
				}
				yield break;
			}

			/// <summary>
			/// Writes both property patterns joined by "&amp;". For example, P and N give
			/// "(TdPrivilegeAction _: ((@`_.Privilege` :P)&amp;(@`_.NameList` :N)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"TdPrivilegeAction _");
				builder.Append(@": (");
				builder.Append(@"(");
				builder.Append(@"@`_.Privilege` :");
				PrivilegePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.NameList` :");
				NameListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(@")");
			}
		}

		/// <summary>
		/// Matches a node that has no properties to check, so the runtime type alone decides the
		/// result.
		/// </summary>
		public class TdPrivilegeOptionMatcher : BaseTypeMatcher
		{
			public TdPrivilegeOptionMatcher() 
			{
			}
			/// <summary>
			/// Succeeds with a plain success result for a TdPrivilegeOption, and any other type
			/// fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult aggregatedMatchResult;
				if (compound is TdPrivilegeOption)
				{
				    var tCompound = (TdPrivilegeOption)compound;

					aggregatedMatchResult = new MatchResult(true);
				}
				else
				{
					aggregatedMatchResult = MatchResult.Fail;
				}
				return aggregatedMatchResult;
			}

			/// <summary>
			/// Yields the incoming currBs unchanged exactly once when the type fits, because there
			/// are no properties to bind. Otherwise it yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bestSofar = currBs;
				if (compound is TdPrivilegeOption)
				{
				    var tCompound = (TdPrivilegeOption)compound;

				    yield return bestSofar;
				}
				yield break;
			}
			/// <summary>
			/// Has no property part and writes only "(TdPrivilegeOption _)".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"TdPrivilegeOption _");
				builder.Append(@")");
			}
		}
		
		/// <summary>
		/// Matches a role-name node through its single RoleName compound property.
		/// </summary>
		public class TdRoleNameMatcher : BaseTypeMatcher
		{
			IMatcher RoleNamePropMatcher;			
			public TdRoleNameMatcher(IMatcher RoleNamePropMatcher) 
			{
				this.RoleNamePropMatcher = RoleNamePropMatcher;
			}
			/// <summary>
			/// On the right type, this returns success combined with the RoleName result. If the
			/// RoleName check fails, that failing result is returned as is.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult aggregatedMatchResult;
				if (compound is TdRoleName)
				{
				    IMatchResult currMatchResult;
				    var tCompound = (TdRoleName) compound;

					aggregatedMatchResult = new MatchResult(true);
					currMatchResult = this.RoleNamePropMatcher.MatchCompound(tCompound.RoleName);
					if (!currMatchResult.Success) return currMatchResult;
					aggregatedMatchResult = aggregatedMatchResult.Combine(currMatchResult);
				}
				else
				{
					aggregatedMatchResult = MatchResult.Fail;
				}
				return aggregatedMatchResult;
			}

			/// <summary>
			/// Passes each RoleName binding, seeded with currBs, straight through to the caller.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bestSofar = currBs;
				if (compound is TdRoleName)
				{
				    var tCompound = (TdRoleName) compound;

				    foreach (var RoleNameBs in this.RoleNamePropMatcher.MultiMatchCompound(tCompound.RoleName, bestSofar, ctxt))
				    {
				        bestSofar = RoleNameBs;
				        yield return bestSofar;
				    }
				}
				yield break;
			}

			/// <summary>
			/// For example, a sub-pattern R gives "(TdRoleName _: ((@`_.RoleName` :R)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"TdRoleName _");
				builder.Append(@": (");
				builder.Append(@"(");
				builder.Append(@"@`_.RoleName` :");
				RoleNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(@")");
			}
		}
		
		/// <summary>
		/// Matches a with-profile node through its single Name compound property.
		/// </summary>
		public class TdWithProfileMatcher : BaseTypeMatcher
		{
			IMatcher NamePropMatcher;			
			public TdWithProfileMatcher(IMatcher NamePropMatcher) 
			{
				this.NamePropMatcher = NamePropMatcher;
			}
			/// <summary>
			/// The result is the Name result combined onto a starting success. A Name failure comes
			/// back unchanged, and a wrong node type gives MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult aggregatedMatchResult;
				if (compound is TdWithProfile)
				{
				    IMatchResult currMatchResult;
				    var tCompound = (TdWithProfile) compound;

					aggregatedMatchResult = new MatchResult(true);
					currMatchResult = this.NamePropMatcher.MatchCompound(tCompound.Name);
					if (!currMatchResult.Success) return currMatchResult;
					aggregatedMatchResult = aggregatedMatchResult.Combine(currMatchResult);
				}
				else
				{
					aggregatedMatchResult = MatchResult.Fail;
				}
				return aggregatedMatchResult;
			}

			/// <summary>
			/// Each Name binding, seeded with currBs, is yielded in turn. An empty inner sequence
			/// means no match.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bestSofar = currBs;
				if (compound is TdWithProfile)
				{
				    var tCompound = (TdWithProfile) compound;

				    foreach (var NameBs in this.NamePropMatcher.MultiMatchCompound(tCompound.Name, bestSofar, ctxt))
				    {
				        bestSofar = NameBs;
				        yield return bestSofar;
				    }
				}
				yield break;
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"TdWithProfile _");
				builder.Append(@": (");
				builder.Append(@"(");
				builder.Append(@"@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(@")");
			}
		}
		
		/// <summary>
		/// Matches a node that carries one RoleNames compound property.
		/// </summary>
		public class TdWithRoleNamesMatcher : BaseTypeMatcher
		{
			IMatcher RoleNamesPropMatcher;			
			public TdWithRoleNamesMatcher(IMatcher RoleNamesPropMatcher) 
			{
				this.RoleNamesPropMatcher = RoleNamesPropMatcher;
			}
			/// <summary>
			/// Uses the same single-property rule as the other matchers: type check first, then the
			/// RoleNames result combined onto a starting success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult aggregatedMatchResult;
				if (compound is TdWithRoleNames)
				{
				    IMatchResult currMatchResult;
				    var tCompound = (TdWithRoleNames) compound;

					aggregatedMatchResult = new MatchResult(true);
					currMatchResult = this.RoleNamesPropMatcher.MatchCompound(tCompound.RoleNames);
					if (!currMatchResult.Success) return currMatchResult;
					aggregatedMatchResult = aggregatedMatchResult.Combine(currMatchResult);
				}
				else
				{
					aggregatedMatchResult = MatchResult.Fail;
				}
				return aggregatedMatchResult;
			}

			/// <summary>
			/// Streams the RoleNames sub-matcher's bindings, seeded with currBs, to the caller one
			/// by one.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bestSofar = currBs;
				if (compound is TdWithRoleNames)
				{
				    var tCompound = (TdWithRoleNames) compound;

				    foreach (var RoleNamesBs in this.RoleNamesPropMatcher.MultiMatchCompound(tCompound.RoleNames, bestSofar, ctxt))
				    {
				        bestSofar = RoleNamesBs;
				        yield return bestSofar;
				    }
				}
				yield break;
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"TdWithRoleNames _");
				builder.Append(@": (");
				builder.Append(@"(");
				builder.Append(@"@`_.RoleNames` :");
				RoleNamesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(@")");
			}
		}

		/// <summary>
		/// A property-less option node that is matched by type alone.
		/// </summary>
		public class TdDefaultOptionDatabaseMatcher : BaseTypeMatcher
		{
			public TdDefaultOptionDatabaseMatcher() 
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult aggregatedMatchResult;
				if (compound is TdDefaultOptionDatabase)
				{
				    var tCompound = (TdDefaultOptionDatabase)compound;

					aggregatedMatchResult = new MatchResult(true);
				}
				else
				{
					aggregatedMatchResult = MatchResult.Fail;
				}
				return aggregatedMatchResult;
			}

			/// <summary>
			/// Yields currBs once for a TdDefaultOptionDatabase, and otherwise yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bestSofar = currBs;
				if (compound is TdDefaultOptionDatabase)
				{
				    var tCompound = (TdDefaultOptionDatabase)compound;

				    yield return bestSofar;
				}
				yield break;
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"TdDefaultOptionDatabase _");
				builder.Append(@")");
			}
		}
		
		/// <summary>
		/// Matches a node whose Date property holds one of two alternatives, identified by Kind.
		/// </summary>
		public class TdDefaultOptionDateMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Kind on this choice matcher says which alternative the pattern expects, and Matcher
			/// handles that alternative.
			/// </summary>
			ChoiceMatcher DatePropMatcher;			
			public TdDefaultOptionDateMatcher(ChoiceMatcher DatePropMatcher) 
			{
				this.DatePropMatcher = DatePropMatcher;
			}
			/// <summary>
			/// The node's Kind must equal the pattern's Kind before any value is compared. For
			/// example, a node of Kind 2 against a pattern of Kind 1 fails without calling the
			/// inner matcher.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult aggregatedMatchResult;
				if (compound is TdDefaultOptionDate)
				{
				    var tCompound = (TdDefaultOptionDate) compound;

					aggregatedMatchResult = new MatchResult(true);

					IMatchResult currMatchResult;
					if (tCompound.Date.Kind == DatePropMatcher.Kind)
					{
						// For Date, alternative 1 is matched as an atom through Value1, and
						// alternative 2 as a compound through Value2.
						if (tCompound.Date.Kind == 1)
						{
							currMatchResult = this.DatePropMatcher.Matcher.MatchAtom(tCompound.Date.Value1);
						}
						else if (tCompound.Date.Kind == 2)
						{
							currMatchResult = this.DatePropMatcher.Matcher.MatchCompound(tCompound.Date.Value2);
						}
						else
						{
							// A Kind that agrees on both sides but is neither 1 nor 2 still fails.
							currMatchResult = MatchResult.Fail;
						}					
					}
					else
					{
						currMatchResult = MatchResult.Fail;
					}
					if (!currMatchResult.Success) return currMatchResult;
					aggregatedMatchResult = aggregatedMatchResult.Combine(currMatchResult);
				}
				else
				{
					aggregatedMatchResult = MatchResult.Fail;
				}
				return aggregatedMatchResult;
			}

			/// <summary>
			/// Uses the same Kind check as Match. If the kinds differ or the Kind is not 1 or 2,
			/// nothing is yielded. Otherwise every binding for the chosen alternative, seeded with
			/// currBs, is yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bestSofar = currBs;
				if (compound is TdDefaultOptionDate)
				{
				    var tCompound = (TdDefaultOptionDate) compound;

					if (tCompound.Date.Kind == DatePropMatcher.Kind)
					{
						if (tCompound.Date.Kind == 1)
						{
							foreach(var DateBs1 in this.DatePropMatcher.Matcher.MultiMatchAtom(tCompound.Date.Value1, bestSofar, ctxt))
							{
								bestSofar = DateBs1;
								yield return bestSofar;
							}
						}
						else if (tCompound.Date.Kind == 2)
						{
							foreach(var DateBs2 in this.DatePropMatcher.Matcher.MultiMatchCompound(tCompound.Date.Value2, bestSofar, ctxt))
							{
								bestSofar = DateBs2;
								yield return bestSofar;
							}
						}
					}
				}
				yield break;
			}

			/// <summary>
			/// Writes the choice matcher's own pattern under the Date property, in the same nested
			/// form as the single-property matchers.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"TdDefaultOptionDate _");
				builder.Append(@": (");
				builder.Append(@"(");
				builder.Append(@"@`_.Date` :");
				DatePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(@")");
			}
		}
		
		/// <summary>
		/// Matches a node through its single PeriodExpr compound property.
		/// </summary>
		public class TdDefaultOptionPeriodMatcher : BaseTypeMatcher
		{
			IMatcher PeriodExprPropMatcher;			
			public TdDefaultOptionPeriodMatcher(IMatcher PeriodExprPropMatcher) 
			{
				this.PeriodExprPropMatcher = PeriodExprPropMatcher;
			}
			/// <summary>
			/// Returns the PeriodExpr result combined onto a starting success, or that property's
			/// failure result as is.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult aggregatedMatchResult;
				if (compound is TdDefaultOptionPeriod)
				{
				    IMatchResult currMatchResult;
				    var tCompound = (TdDefaultOptionPeriod) compound;

					aggregatedMatchResult = new MatchResult(true);
					currMatchResult = this.PeriodExprPropMatcher.MatchCompound(tCompound.PeriodExpr);
					if (!currMatchResult.Success) return currMatchResult;
					aggregatedMatchResult = aggregatedMatchResult.Combine(currMatchResult);
				}
				else
				{
					aggregatedMatchResult = MatchResult.Fail;
				}
				return aggregatedMatchResult;
			}

			/// <summary>
			/// Yields each PeriodExpr binding seeded with currBs. For other node types the sequence
			/// is empty.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bestSofar = currBs;
				if (compound is TdDefaultOptionPeriod)
				{
				    var tCompound = (TdDefaultOptionPeriod) compound;

				    foreach (var PeriodExprBs in this.PeriodExprPropMatcher.MultiMatchCompound(tCompound.PeriodExpr, bestSofar, ctxt))
				    {
				        bestSofar = PeriodExprBs;
				        yield return bestSofar;
				    }
				}
				yield break;
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"TdDefaultOptionPeriod _");
				builder.Append(@": (");
				builder.Append(@"(");
				builder.Append(@"@`_.PeriodExpr` :");
				PeriodExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(@")");
			}
		}

		/// <summary>
		/// A property-less option node, so the runtime type alone decides the match.
		/// </summary>
		public class TdDefaultOptionSessionMatcher : BaseTypeMatcher
		{
			public TdDefaultOptionSessionMatcher() 
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult aggregatedMatchResult;
				if (compound is TdDefaultOptionSession)
				{
				    var tCompound = (TdDefaultOptionSession)compound;

					aggregatedMatchResult = new MatchResult(true);
				}
				else
				{
					aggregatedMatchResult = MatchResult.Fail;
				}
				return aggregatedMatchResult;
			}

			/// <summary>
			/// Yields currBs once for a TdDefaultOptionSession, and otherwise yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bestSofar = currBs;
				if (compound is TdDefaultOptionSession)
				{
				    var tCompound = (TdDefaultOptionSession)compound;

				    yield return bestSofar;
				}
				yield break;
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"TdDefaultOptionSession _");
				builder.Append(@")");
			}
		}
		
		/// <summary>
		/// Works like the Date matcher, but the two alternatives are the other way round. For Time,
		/// alternative 1 is a compound in Value1 and alternative 2 is an atom in Value2.
		/// </summary>
		public class TdDefaultOptionTimeMatcher : BaseTypeMatcher
		{
			ChoiceMatcher TimePropMatcher;			
			public TdDefaultOptionTimeMatcher(ChoiceMatcher TimePropMatcher) 
			{
				this.TimePropMatcher = TimePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult aggregatedMatchResult;
				if (compound is TdDefaultOptionTime)
				{
				    var tCompound = (TdDefaultOptionTime) compound;

					aggregatedMatchResult = new MatchResult(true);

					IMatchResult currMatchResult;
					// If the node's Kind differs from the pattern's Kind, the match fails before
					// any value is looked at.
					if (tCompound.Time.Kind == TimePropMatcher.Kind)
					{
						// Kind 1 goes through MatchCompound on Value1 and Kind 2 through MatchAtom
						// on Value2, the reverse of the Date matcher.
						if (tCompound.Time.Kind == 1)
						{
							currMatchResult = this.TimePropMatcher.Matcher.MatchCompound(tCompound.Time.Value1);
						}
						else if (tCompound.Time.Kind == 2)
						{
							currMatchResult = this.TimePropMatcher.Matcher.MatchAtom(tCompound.Time.Value2);
						}
						else
						{
							currMatchResult = MatchResult.Fail;
						}					
					}
					else
					{
						currMatchResult = MatchResult.Fail;
					}
					if (!currMatchResult.Success) return currMatchResult;
					aggregatedMatchResult = aggregatedMatchResult.Combine(currMatchResult);
				}
				else
				{
					aggregatedMatchResult = MatchResult.Fail;
				}
				return aggregatedMatchResult;
			}

			/// <summary>
			/// Only the alternative selected by a shared Kind of 1 or 2 is searched, and each of
			/// its bindings seeded with currBs is yielded. Any other case yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bestSofar = currBs;
				if (compound is TdDefaultOptionTime)
				{
				    var tCompound = (TdDefaultOptionTime) compound;

					if (tCompound.Time.Kind == TimePropMatcher.Kind)
					{
						if (tCompound.Time.Kind == 1)
						{
							foreach(var TimeBs1 in this.TimePropMatcher.Matcher.MultiMatchCompound(tCompound.Time.Value1, bestSofar, ctxt))
							{
								bestSofar = TimeBs1;
								yield return bestSofar;
							}
						}
						else if (tCompound.Time.Kind == 2)
						{
							foreach(var TimeBs2 in this.TimePropMatcher.Matcher.MultiMatchAtom(tCompound.Time.Value2, bestSofar, ctxt))
							{
								bestSofar = TimeBs2;
								yield return bestSofar;
							}
						}
					}
				}
				yield break;
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"TdDefaultOptionTime _");
				builder.Append(@": (");
				builder.Append(@"(");
				builder.Append(@"@`_.Time` :");
				TimePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(@")");
			}
		}
		
		/// <summary>
		/// Matches a node with an optional Aas atom followed by a required LiteralValue compound.
		/// </summary>
		public class TdAsLiteralMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Specified on this matcher must agree with whether the node has an Aas value, or the
			/// match fails.
			/// </summary>
			OptionMatcher AasPropMatcher;
			IMatcher LiteralValuePropMatcher;			
			public TdAsLiteralMatcher(OptionMatcher AasPropMatcher, IMatcher LiteralValuePropMatcher) 
			{
				this.AasPropMatcher = AasPropMatcher;
				this.LiteralValuePropMatcher = LiteralValuePropMatcher;
			}
			/// <summary>
			/// Checks Aas first with the presence rule, then LiteralValue. Either failure returns
			/// that step's result at once, so LiteralValue is never checked after an Aas mismatch.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult aggregatedMatchResult;
				if (compound is TdAsLiteral)
				{
				    IMatchResult currMatchResult;
				    var tCompound = (TdAsLiteral) compound;

					aggregatedMatchResult = new MatchResult(true);
					
					// Both present means the inner matcher decides, and both absent is a success.
					// For example, a node without an Aas against a pattern that specifies one
					// fails.
					if (tCompound.Aas.HasValue && AasPropMatcher.Specified)
                    {
						currMatchResult = this.AasPropMatcher.Matcher.MatchAtom(tCompound.Aas.Value);
					}
					else if (!tCompound.Aas.HasValue && !AasPropMatcher.Specified)
					{
						currMatchResult = new MatchResult(true);
					}
					else
					{
						currMatchResult = MatchResult.Fail;
					}
					if (!currMatchResult.Success) return currMatchResult;
					aggregatedMatchResult = aggregatedMatchResult.Combine(currMatchResult);
					// Runs only after Aas has passed, and its result is folded into the same
					// aggregate.
					currMatchResult = this.LiteralValuePropMatcher.MatchCompound(tCompound.LiteralValue);
					if (!currMatchResult.Success) return currMatchResult;
					aggregatedMatchResult = aggregatedMatchResult.Combine(currMatchResult);
				}
				else
				{
					aggregatedMatchResult = MatchResult.Fail;
				}
				return aggregatedMatchResult;
			}

			/// <summary>
			/// The Aas alternatives form the outer loop and each seeds the LiteralValue search.
			/// When Aas is absent on both sides, currBs alone is the single seed.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bestSofar = currBs;
				if (compound is TdAsLiteral)
				{
				    var tCompound = (TdAsLiteral) compound;

					System.Collections.Generic.IEnumerable<IMatchResult> matchesSEQ;
					if (tCompound.Aas.HasValue && AasPropMatcher.Specified)
					{
						matchesSEQ = this.AasPropMatcher.Matcher.MultiMatchAtom(tCompound.Aas.Value, bestSofar, ctxt);
					}
					else if (!tCompound.Aas.HasValue && !AasPropMatcher.Specified)
					{
						matchesSEQ = MatchResult.SingleElementSequence(bestSofar);
					}
					else
					{
						// A presence mismatch ends the sequence before any LiteralValue search, so
						// nothing is yielded.
						yield break;
					}
							
				    foreach (var AasBs in matchesSEQ) 
				    {
				        bestSofar = AasBs;
						
				        // The search for each Aas binding starts from that binding, so one Aas
				        // binding with two LiteralValue bindings yields two results.
				        foreach (var LiteralValueBs in this.LiteralValuePropMatcher.MultiMatchCompound(tCompound.LiteralValue, bestSofar, ctxt))
				        {
				            bestSofar = LiteralValueBs;
				            yield return bestSofar;
				        }
				    }
				}
				yield break;
			}

			/// <summary>
			/// Writes the Aas pattern and then the LiteralValue pattern, joined by "&amp;", in that
			/// order.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append(@"(");
				builder.Append(@"TdAsLiteral _");
				builder.Append(@": (");
				builder.Append(@"(");
				builder.Append(@"@`_.Aas` :");
				AasPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				builder.Append(@"@`_.LiteralValue` :");
				LiteralValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(@")");
			}
		}		

		public partial class TdExprAsLiteralMatcher : BaseTypeMatcher
		{
            IMatcher ExprPropMatcher;
		    IMatcher AliasPropMatcher;
		    
		    /// <summary>
		    /// Stores the sub-matchers for the Expr and Alias properties, which the other members
		    /// of this partial class use.
		    /// </summary>
		    public TdExprAsLiteralMatcher(IMatcher ExprPropMatcher, IMatcher AliasPropMatcher) 
			{
			    this.ExprPropMatcher = ExprPropMatcher;
			    this.AliasPropMatcher = AliasPropMatcher;
			}		    

        }
	}
}
