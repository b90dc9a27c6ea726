/*
 * Tests whether an AST node is an RSFromARNAttribute by checking Name as an atom, CatalogSchema as
 * a compound and the optional IamRole, and writes the matching pattern text. Match stops at the
 * first property whose check fails and returns that result; otherwise it combines all three
 * successes. MultiMatchCompound nests the three checks in the same order, passes each partial
 * result on to the next matcher, and yields only results that pass all three. IamRole passes when
 * a value meets a specified matcher that accepts it, or when both are absent.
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
		public class RSFromARNAttributeMatcher : BaseTypeMatcher
		{
			private IMatcher NamePropMatcher;
			private IMatcher CatalogSchemaPropMatcher;
			/// <summary>
			/// IamRole may be absent on the node, so its matcher comes with a Specified flag that
			/// must agree with IamRole.HasValue.
			/// </summary>
			private OptionMatcher IamRolePropMatcher;

			public RSFromARNAttributeMatcher(IMatcher NamePropMatcher, IMatcher CatalogSchemaPropMatcher, OptionMatcher IamRolePropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
				this.CatalogSchemaPropMatcher = CatalogSchemaPropMatcher;
				this.IamRolePropMatcher = IamRolePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				var result = MatchResult.Fail;
				if (compound is RSFromARNAttribute)
				{
					IMatchResult auxResult;
					var n = (RSFromARNAttribute)compound;
					result = new MatchResult(true);
					auxResult = NamePropMatcher.MatchAtom(n.Name);
					if (auxResult.Success)
						result = result.Combine(auxResult);
					else
						return auxResult;
					auxResult = CatalogSchemaPropMatcher.MatchCompound(n.CatalogSchema);
					if (auxResult.Success)
						result = result.Combine(auxResult);
					else
						return auxResult;
					// Example: a node with an IamRole value, checked against an unspecified
					// IamRolePropMatcher, falls to the last branch and fails even if Name and
					// CatalogSchema matched.
					if (n.IamRole.HasValue && IamRolePropMatcher.Specified)
						auxResult = IamRolePropMatcher.Matcher.MatchCompound(n.IamRole.Value);
					else if (!n.IamRole.HasValue && !IamRolePropMatcher.Specified)
						auxResult = new MatchResult(true);
					else
						auxResult = MatchResult.Fail;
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
				var matchResult = currBs;
				if (compound is RSFromARNAttribute)
				{
					var n = (RSFromARNAttribute)compound;
					foreach (var auxMatchResult in NamePropMatcher.MultiMatchAtom(n.Name, matchResult, ctxt))
					{
						matchResult = auxMatchResult;
						foreach (var auxMatchResult2 in CatalogSchemaPropMatcher.MultiMatchCompound(n.CatalogSchema, matchResult, ctxt))
						{
							IEnumerable<IMatchResult> auxResults;
							matchResult = auxMatchResult2;
							// A presence mismatch ends the whole sequence through yield break; it
							// depends only on the node and the matcher, so later Name or
							// CatalogSchema results would meet it too.
							if (n.IamRole.HasValue && IamRolePropMatcher.Specified)
								auxResults = IamRolePropMatcher.Matcher.MultiMatchCompound(n.IamRole.Value, matchResult, ctxt);
							else if (!n.IamRole.HasValue && !IamRolePropMatcher.Specified)
								auxResults = MatchResult.SingleElementSequence(matchResult);
							else
								yield break;
							foreach (var auxMatchResult3 in auxResults)
							{
								matchResult = auxMatchResult3;
								yield return matchResult;
							}
						}
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSFromARNAttribute _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CatalogSchema` :");
				CatalogSchemaPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.IamRole` :");
				IamRolePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
