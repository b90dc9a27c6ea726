/*
 * Tests whether an AST node is an RSFromDatashareAttribute by checking six properties in a fixed
 * order: Name, the optional With, Permissions, Account and AccountId, and then NamespaceName.
 * Match returns the first failing property result unchanged, or the combination of all six
 * successes. MultiMatchCompound turns the same order into six nested loops, each handing its
 * partial result to the next matcher, so a result is yielded only after NamespaceName accepts it.
 * GenerateMatchinePattern writes the six property patterns joined with &, in the same order.
 */
using System.Text;
using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor
	{
		public class RSFromDatashareAttributeMatcher : BaseTypeMatcher
		{
			private IMatcher NamePropMatcher;
			/// <summary>
			/// With, Permissions, Account and AccountId are optional on the node, so each goes
			/// through an OptionMatcher whose Specified flag must agree with the property's
			/// HasValue.
			/// </summary>
			private OptionMatcher WithPropMatcher;
			private OptionMatcher PermissionsPropMatcher;
			private OptionMatcher AccountPropMatcher;
			private OptionMatcher AccountIdPropMatcher;
			/// <summary>
			/// Required like Name, but matched with MatchAtom, where Name uses MatchCompound.
			/// </summary>
			private IMatcher NamespaceNamePropMatcher;

			public RSFromDatashareAttributeMatcher(IMatcher NamePropMatcher, OptionMatcher WithPropMatcher, OptionMatcher PermissionsPropMatcher, OptionMatcher AccountPropMatcher, OptionMatcher AccountIdPropMatcher, IMatcher NamespaceNamePropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
				this.WithPropMatcher = WithPropMatcher;
				this.PermissionsPropMatcher = PermissionsPropMatcher;
				this.AccountPropMatcher = AccountPropMatcher;
				this.AccountIdPropMatcher = AccountIdPropMatcher;
				this.NamespaceNamePropMatcher = NamespaceNamePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				var result = MatchResult.Fail;
				if (compound is RSFromDatashareAttribute)
				{
					IMatchResult auxResult;
					var n = (RSFromDatashareAttribute)compound;
					result = new MatchResult(true);
					auxResult = NamePropMatcher.MatchCompound(n.Name);
					if (auxResult.Success)
						result = result.Combine(auxResult);
					else
						return auxResult;
					// Each optional property follows one rule: a value with a specified matcher is
					// delegated, neither present passes, and a mismatch fails. Example:
					// Permissions absent while PermissionsPropMatcher is specified gives Fail,
					// which is returned before Account is looked at.
					if (n.With.HasValue && WithPropMatcher.Specified)
						auxResult = WithPropMatcher.Matcher.MatchAtom(n.With.Value);
					else if (!n.With.HasValue && !WithPropMatcher.Specified)
						auxResult = new MatchResult(true);
					else
						auxResult = MatchResult.Fail;
					if (auxResult.Success)
						result = result.Combine(auxResult);
					else
						return auxResult;
					if (n.Permissions.HasValue && PermissionsPropMatcher.Specified)
						auxResult = PermissionsPropMatcher.Matcher.MatchAtom(n.Permissions.Value);
					else if (!n.Permissions.HasValue && !PermissionsPropMatcher.Specified)
						auxResult = new MatchResult(true);
					else
						auxResult = MatchResult.Fail;
					if (auxResult.Success)
						result = result.Combine(auxResult);
					else
						return auxResult;
					if (n.Account.HasValue && AccountPropMatcher.Specified)
						auxResult = AccountPropMatcher.Matcher.MatchAtom(n.Account.Value);
					else if (!n.Account.HasValue && !AccountPropMatcher.Specified)
						auxResult = new MatchResult(true);
					else
						auxResult = MatchResult.Fail;
					if (auxResult.Success)
						result = result.Combine(auxResult);
					else
						return auxResult;
					if (n.AccountId.HasValue && AccountIdPropMatcher.Specified)
						auxResult = AccountIdPropMatcher.Matcher.MatchAtom(n.AccountId.Value);
					else if (!n.AccountId.HasValue && !AccountIdPropMatcher.Specified)
						auxResult = new MatchResult(true);
					else
						auxResult = MatchResult.Fail;
					if (auxResult.Success)
						result = result.Combine(auxResult);
					else
						return auxResult;
					// NamespaceName is checked last, so a failure in any optional property returns
					// before it is reached.
					auxResult = NamespaceNamePropMatcher.MatchAtom(n.NamespaceName);
					if (auxResult.Success)
						result = result.Combine(auxResult);
					else
						return auxResult;
				}
				else
					result = MatchResult.Fail;
				return result;

			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// matchResult carries the running result downward; each loop level overwrites it
				// with its own candidate before going deeper.
				var matchResult = currBs;
				if (compound is RSFromDatashareAttribute)
				{
					var n = (RSFromDatashareAttribute)compound;
					foreach (var auxMatchResult in NamePropMatcher.MultiMatchCompound(n.Name, matchResult, ctxt))
					{
						IEnumerable<IMatchResult> auxResults;
						matchResult = auxMatchResult;
						// A With mismatch leaves the Name loop through break, and this ends the
						// iteration because no code follows that loop.
						if (n.With.HasValue && WithPropMatcher.Specified)
							auxResults = WithPropMatcher.Matcher.MultiMatchAtom(n.With.Value, matchResult, ctxt);
						else if (!n.With.HasValue && !WithPropMatcher.Specified)
							auxResults = MatchResult.SingleElementSequence(matchResult);
						else
							break;
						foreach (var auxMatchResult2 in auxResults)
						{
							IEnumerable<IMatchResult> auxResults2;
							matchResult = auxMatchResult2;
							// Mismatches from here on end the whole enumeration with yield break;
							// presence depends only on the node and the matchers, so every other
							// branch would fail the same way.
							if (n.Permissions.HasValue && PermissionsPropMatcher.Specified)
								auxResults2 = PermissionsPropMatcher.Matcher.MultiMatchAtom(n.Permissions.Value, matchResult, ctxt);
							else if (!n.Permissions.HasValue && !PermissionsPropMatcher.Specified)
								auxResults2 = MatchResult.SingleElementSequence(matchResult);
							else
								yield break;
							foreach (var auxMatchResult3 in auxResults2)
							{
								IEnumerable<IMatchResult> auxResults3;
								matchResult = auxMatchResult3;
								if (n.Account.HasValue && AccountPropMatcher.Specified)
									auxResults3 = AccountPropMatcher.Matcher.MultiMatchAtom(n.Account.Value, matchResult, ctxt);
								else if (!n.Account.HasValue && !AccountPropMatcher.Specified)
									auxResults3 = MatchResult.SingleElementSequence(matchResult);
								else
									yield break;
								foreach (var auxMatchResult4 in auxResults3)
								{
									matchResult = auxMatchResult4;
									// auxResults2 is reused for AccountId; the enclosing loop over
									// Permissions results is not disturbed, because foreach took
									// its enumerator when that loop began.
									if (n.AccountId.HasValue && AccountIdPropMatcher.Specified)
										auxResults2 = AccountIdPropMatcher.Matcher.MultiMatchAtom(n.AccountId.Value, matchResult, ctxt);
									else if (!n.AccountId.HasValue && !AccountIdPropMatcher.Specified)
										auxResults2 = MatchResult.SingleElementSequence(matchResult);
									else
										yield break;
									foreach (var auxMatchResult5 in auxResults2)
									{
										matchResult = auxMatchResult5;
										// A result can be yielded only here, after all five
										// earlier checks have passed; NamespaceName may still turn
										// it into none, one or several results.
										foreach (var auxMatchResult6 in NamespaceNamePropMatcher.MultiMatchAtom(n.NamespaceName, matchResult, ctxt))
										{
											matchResult = auxMatchResult6;
											yield return matchResult;
										}
									}
								}
							}
						}
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// Produces (RSFromDatashareAttribute _: ((@`_.Name` :…)&(@`_.With`
				// :…)&…&(@`_.NamespaceName` :…))), with each property's matcher writing its own
				// part.
				builder.Append("(");
				builder.Append("RSFromDatashareAttribute _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.With` :");
				WithPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Permissions` :");
				PermissionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Account` :");
				AccountPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.AccountId` :");
				AccountIdPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.NamespaceName` :");
				NamespaceNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
