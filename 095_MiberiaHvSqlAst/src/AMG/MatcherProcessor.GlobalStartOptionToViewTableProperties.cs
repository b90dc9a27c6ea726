/*
 * Matchers for four AST node types: column name, global start option, view comment and view table
 * properties. Each one checks the node's runtime type and then hands each property to the
 * sub-matcher it holds for that property. Match returns a single combined result.
 * MultiMatchCompound lazily yields every set of bindings, passing the incoming bindings through
 * each property matcher in turn. GenerateMatchinePattern appends a textual form of the same
 * pattern, nesting each property matcher's own output.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
#pragma warning disable CS0660 // El tipo define el operador == o el operador !=, pero no invalida Object.Equals(object o)
#pragma warning disable CS0661 // El tipo define el operador == o !=, pero no invalida GetHashCode()

namespace Miberia.Hv.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class HvColumnNameMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Yields nothing for nodes that are not HvColumnName. For each binding set produced by
			/// matching Name, the comment step runs only when the comment's presence agrees with
			/// whether a comment pattern was specified.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult tmpBs = currBs;
				if (compound is HvColumnName)
				{
					HvColumnName c = (HvColumnName)compound;
					foreach (var n0 in NamePropMatcher.MultiMatchCompound(c.Name, tmpBs, ctxt))
					{
						tmpBs = n0;
						IEnumerable<IMatchResult> presult;
						// A present comment with a specified pattern is matched against it. An
						// absent comment with no pattern passes the name bindings through
						// unchanged. Any other combination stops the loop, so no results are
						// yielded.
						if (c.Comment.HasValue && CommentPropMatcher.Specified)
							presult = CommentPropMatcher.Matcher.MultiMatchCompound(c.Comment.Value, tmpBs, ctxt);
						else if (!c.Comment.HasValue && !CommentPropMatcher.Specified)
							presult = MatchResult.SingleElementSequence(tmpBs);
						else
							break;
						foreach (var nc in presult)
						{
							tmpBs = nc;
							yield return tmpBs;
						}
					}
				}
			}

			/// <summary>
			/// Appends, for example, "(HvColumnName _: ((@`_.Name` :N)&amp;(@`_.Comment` :C)))",
			/// where N and C are the sub-matchers' own output.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvColumnName _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Comment` :");
				CommentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(')');
				builder.Append(')');
			}
		}

		public class HvGlobalStartOptionMatcher : BaseTypeMatcher
		{
			public HvGlobalStartOptionMatcher()
			{
			}

			/// <summary>
			/// The node has no properties to check, so success depends only on the type test and
			/// adds no bindings.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is HvGlobalStartOption)
				{
					_ = (HvGlobalStartOption)compound;
					result = new MatchResult(true);
				}
				else
				{
					result = MatchResult.Fail;
				}

				return result;
			}

			/// <summary>
			/// Yields the incoming bindings once, unchanged, for an HvGlobalStartOption, and yields
			/// nothing for any other node.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult tmpBs = currBs;
				if (compound is HvGlobalStartOption)
				{
					_ = (HvGlobalStartOption)compound;
					yield return tmpBs;
				}
				else
				{
					yield break;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvGlobalStartOption _");
				builder.Append(')');
			}
		}

		public class HvViewCommentMatcher : BaseTypeMatcher
		{
			IMatcher CommentPropMatcher;
			public HvViewCommentMatcher(IMatcher CommentPropMatcher)
			{
				this.CommentPropMatcher = CommentPropMatcher;
			}

			/// <summary>
			/// The result starts as a success and absorbs the comment match. A failed comment match
			/// is returned as is, so its failure reaches the caller.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is HvViewComment)
				{
					HvViewComment c = (HvViewComment)compound;
					result = new MatchResult(true);
					IMatchResult m0;
					m0 = CommentPropMatcher.MatchCompound(c.Comment);
					if (!m0.Success)
						return m0;
					result = result.Combine(m0);
				}
				else
				{
					result = MatchResult.Fail;
				}

				return result;
			}

			/// <summary>
			/// Yields one binding set for each result of the comment matcher. If that matcher
			/// yields nothing, or the node is another type, nothing is yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult tmpBs = currBs;
				if (compound is HvViewComment)
				{
					HvViewComment c = (HvViewComment)compound;
					foreach (var n0 in CommentPropMatcher.MultiMatchCompound(c.Comment, tmpBs, ctxt))
					{
						tmpBs = n0;
						yield return tmpBs;
					}
				}
			}

			/// <summary>
			/// Appends "(HvViewComment _: ((@`_.Comment` :C)))", where C is the comment matcher's
			/// pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvViewComment _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Comment` :");
				CommentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(')');
				builder.Append(')');
			}
		}

		public class HvViewTablePropertiesMatcher : BaseTypeMatcher
		{
			IMatcher TablePropertiesPropMatcher;
			public HvViewTablePropertiesMatcher(IMatcher TablePropertiesPropMatcher)
			{
				this.TablePropertiesPropMatcher = TablePropertiesPropMatcher;
			}

			/// <summary>
			/// Works the same way as the view comment matcher, but for the TableProperties
			/// property. The first failing sub-result is returned directly.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is HvViewTableProperties)
				{
					HvViewTableProperties c = (HvViewTableProperties)compound;
					result = new MatchResult(true);
					IMatchResult m0;
					m0 = TablePropertiesPropMatcher.MatchCompound(c.TableProperties);
					if (!m0.Success)
						return m0;
					result = result.Combine(m0);
				}
				else
				{
					result = MatchResult.Fail;
				}

				return result;
			}

			/// <summary>
			/// Each binding set from the table-properties matcher is yielded in order. A node of
			/// any other type yields none.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult tmpBs = currBs;
				if (compound is HvViewTableProperties)
				{
					HvViewTableProperties c = (HvViewTableProperties)compound;
					foreach (var n0 in TablePropertiesPropMatcher.MultiMatchCompound(c.TableProperties, tmpBs, ctxt))
					{
						tmpBs = n0;
						yield return tmpBs;
					}
				}
			}

			/// <summary>
			/// Appends "(HvViewTableProperties _: ((@`_.TableProperties` :T)))", where T is the
			/// nested matcher's pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvViewTableProperties _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TableProperties` :");
				TablePropertiesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(')');
				builder.Append(')');
			}
		}

	}

}
