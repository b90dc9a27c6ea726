/*
 * Matches an SfGrantOwnership node on four properties in a fixed order: Ownership, then
 * ObjectKind, then Name, then RoleName. The first two are checked as atoms and the last two as
 * compound nodes. Match stops at the first failing property and otherwise combines all four
 * results into one success. MultiMatchCompound nests the four alternative streams so that each
 * later property starts from the result of the earlier ones. GenerateMatchinePattern joins the
 * four property patterns with "&" in that same order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public class SfGrantOwnershipMatcher : BaseTypeMatcher
		{
			private IMatcher OwnershipPropMatcher;
			private IMatcher ObjectKindPropMatcher;
			private IMatcher NamePropMatcher;
			private IMatcher RoleNamePropMatcher;
			public SfGrantOwnershipMatcher (IMatcher OwnershipPropMatcher, IMatcher ObjectKindPropMatcher, IMatcher NamePropMatcher, IMatcher RoleNamePropMatcher )
			{
				this.OwnershipPropMatcher = OwnershipPropMatcher;
				this.ObjectKindPropMatcher = ObjectKindPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.RoleNamePropMatcher = RoleNamePropMatcher;
			}
			/// <summary>
			/// Matching the properties in this order means that cheap atom checks can reject a node
			/// before the Name and RoleName matchers run.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfGrantOwnership)
				{
					var c = (SfGrantOwnership)compound;
					IMatchResult mr;
					IMatchResult result;
					result = new MatchResult(true);
					// Each failed check returns the sub-result directly. For example, a failing
					// ObjectKind leaves Name and RoleName unchecked.
					mr = OwnershipPropMatcher.MatchAtom(c.Ownership);
					if (!mr.Success)
					{
						return mr;
					}
					result = result.Combine(mr);
					mr = ObjectKindPropMatcher.MatchAtom(c.ObjectKind);
					if (!mr.Success)
					{
						return mr;
					}
					result = result.Combine(mr);
					mr = NamePropMatcher.MatchCompound(c.Name);
					if (!mr.Success)
					{
						return mr;
					}
					result = result.Combine(mr);
					mr = RoleNamePropMatcher.MatchCompound(c.RoleName);
					if (!mr.Success)
					{
						return mr;
					}
					result = result.Combine(mr);
					return result;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt )
			{
				IMatchResult result = currBs;
				if (compound is SfGrantOwnership)
				{
					var c = (SfGrantOwnership)compound;
					// Four nested loops yield the product of the alternatives. For example, 1
					// Ownership, 1 ObjectKind, 2 Name and 3 RoleName results per step give 1×1×2×3
					// = 6 yields.
					foreach (var m1 in OwnershipPropMatcher.MultiMatchAtom(c.Ownership, result, ctxt))
					{
						result = m1;
						foreach (var m2 in ObjectKindPropMatcher.MultiMatchAtom(c.ObjectKind, result, ctxt))
						{
							result = m2;
							foreach (var m3 in NamePropMatcher.MultiMatchCompound(c.Name, result, ctxt))
							{
								// Reassigning result before each inner loop makes every deeper
								// matcher start from the bindings of the current outer
								// alternative.
								result = m3;
								foreach (var m4 in RoleNamePropMatcher.MultiMatchCompound(c.RoleName, result, ctxt))
								{
									result = m4;
									yield return result;
								}
							}
						}
					}
				}
				yield break;
			}
			/// <summary>
			/// Example output: "(SfGrantOwnership _: ((@`_.Ownership` :O)&amp;(@`_.ObjectKind`
			/// :K)&amp;(@`_.Name` :N)&amp;(@`_.RoleName` :R)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfGrantOwnership _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Ownership` :");
				OwnershipPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ObjectKind` :");
				ObjectKindPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.RoleName` :");
				RoleNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
