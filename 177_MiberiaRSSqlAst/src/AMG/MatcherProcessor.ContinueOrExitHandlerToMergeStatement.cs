/*
 * Matchers that check RS SQL syntax-tree nodes of one exact node type against a set of
 * per-property sub-matchers, and write the same structure out as a pattern string. Each matcher's
 * Match returns a single result. It checks the node type, runs the property matchers in a fixed
 * order, folds each success into the result with Combine, and returns the first failing result
 * unchanged. Where MultiMatchCompound is present, it lazily yields every combined result by
 * nesting one loop per property, passing each partial result into the next property matcher.
 * Optional properties go through OptionMatcher, and node presence must agree with Specified. List
 * properties go through ISeqMatcher, starting at position 0. GenerateMatchinePattern writes the
 * properties in the same order that the matching methods use.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.Contracts;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.RS.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class RSContinueOrExitHandlerMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Writes "(RSContinueOrExitHandler _: ((@`_.ContinueExitHandler` :" followed by
			/// whatever ContinueExitHandlerPropMatcher appends to the same builder, then three
			/// closing parentheses that balance the three opening ones.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSContinueOrExitHandler _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ContinueExitHandler` :");
			ContinueExitHandlerPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an RSCreateIdentityProvider node on four properties in the order Name, TypeName,
		/// NamespaceName, ParametersString. The first three are matched as compounds and the last
		/// as an atom.
		/// </summary>
		public class RSCreateIdentityProviderMatcher : BaseTypeMatcher
		{
			private IMatcher NamePropMatcher;
			private IMatcher TypeNamePropMatcher;
			private IMatcher NamespaceNamePropMatcher;
			private IMatcher ParametersStringPropMatcher;

			/// <summary>
			/// Stores the four property matchers as given; Match and MultiMatchCompound call them
			/// without any null check.
			/// </summary>
			public RSCreateIdentityProviderMatcher(IMatcher NamePropMatcher, IMatcher TypeNamePropMatcher, IMatcher NamespaceNamePropMatcher, IMatcher ParametersStringPropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
				this.TypeNamePropMatcher = TypeNamePropMatcher;
				this.NamespaceNamePropMatcher = NamespaceNamePropMatcher;
				this.ParametersStringPropMatcher = ParametersStringPropMatcher;
			}

			/// <summary>
			/// Any node that is not an RSCreateIdentityProvider gets MatchResult.Fail. Otherwise
			/// the result starts as a plain success and each property result is combined into it.
			/// If a property fails, that property's own result is returned at once, so later
			/// properties are never examined.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult ret;

				if (compound is RSCreateIdentityProvider)
				{
					IMatchResult propMatch;
					RSCreateIdentityProvider node = (RSCreateIdentityProvider)compound;
					// Seed success that the property results are combined into; a node whose
					// property matchers all succeed without bindings returns this seed as
					// combined.
					ret = new MatchResult(true);

					propMatch = NamePropMatcher.MatchCompound(node.Name);
					if (!propMatch.Success)
					{
						return propMatch;
					}
					ret = ret.Combine(propMatch);

					propMatch = TypeNamePropMatcher.MatchCompound(node.TypeName);
					if (!propMatch.Success)
					{
						return propMatch;
					}
					ret = ret.Combine(propMatch);

					propMatch = NamespaceNamePropMatcher.MatchCompound(node.NamespaceName);
					if (!propMatch.Success)
					{
						return propMatch;
					}
					ret = ret.Combine(propMatch);

					// ParametersString is the one property here matched with MatchAtom rather than
					// MatchCompound, so its matcher must handle atom values.
					propMatch = ParametersStringPropMatcher.MatchAtom(node.ParametersString);
					if (!propMatch.Success)
					{
						return propMatch;
					}
					ret = ret.Combine(propMatch);

				}
				else
				{
					ret = MatchResult.Fail;
				}

				return ret;
			}

			/// <summary>
			/// Yields every joint match of the four properties. Each inner matcher receives the
			/// result produced by the enclosing loop, so bindings build up from Name through
			/// ParametersString. If any property matcher yields nothing, nothing is yielded. A node
			/// of another type yields an empty sequence rather than a failed result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currB = currBs;
				if (compound is RSCreateIdentityProvider)
				{
					RSCreateIdentityProvider node = (RSCreateIdentityProvider)compound;
					foreach (IMatchResult partB in NamePropMatcher.MultiMatchCompound(node.Name, currB, ctxt))
					{
						// Overwriting currB does not disturb enumerations already started, because
						// each outer iteration resets currB to its own result before the next
						// inner matcher is called with it.
						currB = partB;
						foreach (IMatchResult partB2 in TypeNamePropMatcher.MultiMatchCompound(node.TypeName, currB, ctxt))
						{
							currB = partB2;
							foreach (IMatchResult partB3 in NamespaceNamePropMatcher.MultiMatchCompound(node.NamespaceName, currB, ctxt))
							{
								currB = partB3;
								foreach (IMatchResult partB4 in ParametersStringPropMatcher.MultiMatchAtom(node.ParametersString, currB, ctxt))
								{
									currB = partB4;
									yield return currB;
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Joins the four property clauses with "&amp;", giving the shape
			/// "(RSCreateIdentityProvider _: ((@`_.Name` :N)&amp;(@`_.TypeName`
			/// :T)&amp;(@`_.NamespaceName` :S)&amp;(@`_.ParametersString` :P)))", where each letter
			/// is the text its property matcher appends.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSCreateIdentityProvider _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
			NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TypeName` :");
			TypeNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.NamespaceName` :");
			NamespaceNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ParametersString` :");
			ParametersStringPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an RSDataFileInputFormat node on InputClassName and then OutputClassName, both
		/// as compounds.
		/// </summary>
		public class RSDataFileInputFormatMatcher : BaseTypeMatcher
		{
			private IMatcher InputClassNamePropMatcher;
			private IMatcher OutputClassNamePropMatcher;

			public RSDataFileInputFormatMatcher(IMatcher InputClassNamePropMatcher, IMatcher OutputClassNamePropMatcher)
			{
				this.InputClassNamePropMatcher = InputClassNamePropMatcher;
				this.OutputClassNamePropMatcher = OutputClassNamePropMatcher;
			}

			/// <summary>
			/// Same scheme with two properties: a wrong node type gives Fail, a failing
			/// InputClassName is returned without trying OutputClassName, and otherwise both
			/// results are combined into the seed.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult ret;

				if (compound is RSDataFileInputFormat)
				{
					IMatchResult propMatch;
					RSDataFileInputFormat node = (RSDataFileInputFormat)compound;
					ret = new MatchResult(true);

					propMatch = InputClassNamePropMatcher.MatchCompound(node.InputClassName);
					if (!propMatch.Success)
					{
						return propMatch;
					}
					ret = ret.Combine(propMatch);

					propMatch = OutputClassNamePropMatcher.MatchCompound(node.OutputClassName);
					if (!propMatch.Success)
					{
						return propMatch;
					}
					ret = ret.Combine(propMatch);

				}
				else
				{
					ret = MatchResult.Fail;
				}

				return ret;
			}

			/// <summary>
			/// Two nested loops. Each InputClassName result is fed into the OutputClassName
			/// matcher, and each result of that inner matcher is yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currB = currBs;
				if (compound is RSDataFileInputFormat)
				{
					RSDataFileInputFormat node = (RSDataFileInputFormat)compound;
					foreach (IMatchResult partB in InputClassNamePropMatcher.MultiMatchCompound(node.InputClassName, currB, ctxt))
					{
						currB = partB;
						foreach (IMatchResult partB2 in OutputClassNamePropMatcher.MultiMatchCompound(node.OutputClassName, currB, ctxt))
						{
							currB = partB2;
							yield return currB;
						}
					}
				}
			}

			/// <summary>
			/// Two property clauses joined by "&amp;", in the same order as the matching methods.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSDataFileInputFormat _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.InputClassName` :");
			InputClassNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OutputClassName` :");
			OutputClassNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an RSDataFileTypeFormat node on its single atom property FileFormat.
		/// </summary>
		public class RSDataFileTypeFormatMatcher : BaseTypeMatcher
		{
			private IMatcher FileFormatPropMatcher;

			public RSDataFileTypeFormatMatcher(IMatcher FileFormatPropMatcher)
			{
				this.FileFormatPropMatcher = FileFormatPropMatcher;
			}

			/// <summary>
			/// A wrong node type gives Fail. Otherwise the outcome is FileFormat's failing result
			/// itself, or that result combined with the seed.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult ret;

				if (compound is RSDataFileTypeFormat)
				{
					IMatchResult propMatch;
					RSDataFileTypeFormat node = (RSDataFileTypeFormat)compound;
					ret = new MatchResult(true);

					propMatch = FileFormatPropMatcher.MatchAtom(node.FileFormat);
					if (!propMatch.Success)
					{
						return propMatch;
					}
					ret = ret.Combine(propMatch);

				}
				else
				{
					ret = MatchResult.Fail;
				}

				return ret;
			}

			/// <summary>
			/// Yields one result for each way the FileFormat atom matches, starting from the
			/// incoming result; another node type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currB = currBs;
				if (compound is RSDataFileTypeFormat)
				{
					RSDataFileTypeFormat node = (RSDataFileTypeFormat)compound;
					foreach (IMatchResult partB in FileFormatPropMatcher.MultiMatchAtom(node.FileFormat, currB, ctxt))
					{
						currB = partB;
						yield return currB;
					}
				}
			}

			/// <summary>
			/// Single property clause, so there is no "&amp;" separator.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSDataFileTypeFormat _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.FileFormat` :");
			FileFormatPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an RSDistkeyOption node on its single compound property Column.
		/// </summary>
		public class RSDistkeyOptionMatcher : BaseTypeMatcher
		{
			private IMatcher ColumnPropMatcher;

			public RSDistkeyOptionMatcher(IMatcher ColumnPropMatcher)
			{
				this.ColumnPropMatcher = ColumnPropMatcher;
			}

			/// <summary>
			/// A failing Column result is returned directly; a success is combined with the seed.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult ret;

				if (compound is RSDistkeyOption)
				{
					IMatchResult propMatch;
					RSDistkeyOption node = (RSDistkeyOption)compound;
					ret = new MatchResult(true);

					propMatch = ColumnPropMatcher.MatchCompound(node.Column);
					if (!propMatch.Success)
					{
						return propMatch;
					}
					ret = ret.Combine(propMatch);

				}
				else
				{
					ret = MatchResult.Fail;
				}

				return ret;
			}

			/// <summary>
			/// Passes each Column match straight through as its own yielded result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currB = currBs;
				if (compound is RSDistkeyOption)
				{
					RSDistkeyOption node = (RSDistkeyOption)compound;
					foreach (IMatchResult partB in ColumnPropMatcher.MultiMatchCompound(node.Column, currB, ctxt))
					{
						currB = partB;
						yield return currB;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSDistkeyOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Column` :");
			ColumnPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an RSDistStyleOption node on its single property DistStyleOptionKeyword, which
		/// is matched as an atom.
		/// </summary>
		public class RSDistStyleOptionMatcher : BaseTypeMatcher
		{
			private IMatcher DistStyleOptionKeywordPropMatcher;

			public RSDistStyleOptionMatcher(IMatcher DistStyleOptionKeywordPropMatcher)
			{
				this.DistStyleOptionKeywordPropMatcher = DistStyleOptionKeywordPropMatcher;
			}

			/// <summary>
			/// A wrong node type gives Fail; otherwise the outcome follows the keyword atom match.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult ret;

				if (compound is RSDistStyleOption)
				{
					IMatchResult propMatch;
					RSDistStyleOption node = (RSDistStyleOption)compound;
					ret = new MatchResult(true);

					propMatch = DistStyleOptionKeywordPropMatcher.MatchAtom(node.DistStyleOptionKeyword);
					if (!propMatch.Success)
					{
						return propMatch;
					}
					ret = ret.Combine(propMatch);

				}
				else
				{
					ret = MatchResult.Fail;
				}

				return ret;
			}

			/// <summary>
			/// Yields one result per keyword atom match, each building on the incoming result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currB = currBs;
				if (compound is RSDistStyleOption)
				{
					RSDistStyleOption node = (RSDistStyleOption)compound;
					foreach (IMatchResult partB in DistStyleOptionKeywordPropMatcher.MultiMatchAtom(node.DistStyleOptionKeyword, currB, ctxt))
					{
						currB = partB;
						yield return currB;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSDistStyleOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DistStyleOptionKeyword` :");
			DistStyleOptionKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an RSDropSchema node on an optional IfExists, a list of SchemaNames and an
		/// optional DropBehavior, in that order.
		/// </summary>
		public class RSDropSchemaMatcher : BaseTypeMatcher
		{
			private OptionMatcher IfExistsPropMatcher;
			private ISeqMatcher<SqlName> SchemaNamesPropMatcher;
			private OptionMatcher DropBehaviorPropMatcher;

			public RSDropSchemaMatcher(OptionMatcher IfExistsPropMatcher, ISeqMatcher<SqlName> SchemaNamesPropMatcher, OptionMatcher DropBehaviorPropMatcher)
			{
				this.IfExistsPropMatcher = IfExistsPropMatcher;
				this.SchemaNamesPropMatcher = SchemaNamesPropMatcher;
				this.DropBehaviorPropMatcher = DropBehaviorPropMatcher;
			}

			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult ret;

				if (compound is RSDropSchema)
				{
					IMatchResult propMatch;
					RSDropSchema node = (RSDropSchema)compound;
					ret = new MatchResult(true);

					// Optional rule: the sub-matcher runs only when the node has a value and the
					// matcher is Specified. When both are absent, it succeeds with nothing bound.
					// Any mismatch fails. For example, a node whose IfExists has no value, checked
					// against a Specified matcher, falls to MatchResult.Fail.
					if (node.IfExists.HasValue && IfExistsPropMatcher.Specified)
					{
						propMatch = IfExistsPropMatcher.Matcher.MatchCompound(node.IfExists.Value);
					}
					else if (!node.IfExists.HasValue && !IfExistsPropMatcher.Specified)
					{
						propMatch = new MatchResult(true);
					}
					else
					{
						propMatch = MatchResult.Fail;
					}
					if (!propMatch.Success)
					{
						return propMatch;
					}
					ret = ret.Combine(propMatch);

					// The sequence matcher is started at position 0 of the SchemaNames list.
					propMatch = SchemaNamesPropMatcher.Match(0, node.SchemaNames);
					if (!propMatch.Success)
					{
						return propMatch;
					}
					ret = ret.Combine(propMatch);

					// Same optional rule as IfExists, applied after the schema names have matched.
					if (node.DropBehavior.HasValue && DropBehaviorPropMatcher.Specified)
					{
						propMatch = DropBehaviorPropMatcher.Matcher.MatchCompound(node.DropBehavior.Value);
					}
					else if (!node.DropBehavior.HasValue && !DropBehaviorPropMatcher.Specified)
					{
						propMatch = new MatchResult(true);
					}
					else
					{
						propMatch = MatchResult.Fail;
					}
					if (!propMatch.Success)
					{
						return propMatch;
					}
					ret = ret.Combine(propMatch);

				}
				else
				{
					ret = MatchResult.Fail;
				}

				return ret;
			}

			/// <summary>
			/// Each optional property becomes a sequence of results: the sub-matcher's results when
			/// both sides are present, the incoming result alone when both are absent, or an empty
			/// array when they disagree. Those results drive the nested loops over SchemaNames and
			/// DropBehavior.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currB = currBs;
				if (compound is RSDropSchema)
				{
					RSDropSchema node = (RSDropSchema)compound;
					IEnumerable<IMatchResult> midB;
					if (node.IfExists.HasValue && IfExistsPropMatcher.Specified)
					{
						midB = IfExistsPropMatcher.Matcher.MultiMatchCompound(node.IfExists.Value, currB, ctxt);
					}
					else if (!node.IfExists.HasValue && !IfExistsPropMatcher.Specified)
					{
						// The incoming result passes through unchanged, so an absent optional adds
						// no bindings and still lets matching continue.
						midB = MatchResult.SingleElementSequence(currB);
					}
					else
					{
						// An empty array makes the loop below run zero times, so a presence
						// mismatch on IfExists makes the whole method yield nothing.
						midB = new IMatchResult[] {  };
					}
					foreach (IMatchResult partMidB in midB)
					{
						currB = partMidB;
						foreach (IMatchResult partB in SchemaNamesPropMatcher.MultiMatch(0, node.SchemaNames, currB, ctxt))
						{
							currB = partB;
							IEnumerable<IMatchResult> partResults;
							if (node.DropBehavior.HasValue && DropBehaviorPropMatcher.Specified)
							{
								partResults = DropBehaviorPropMatcher.Matcher.MultiMatchCompound(node.DropBehavior.Value, currB, ctxt);
							}
							else if (!node.DropBehavior.HasValue && !DropBehaviorPropMatcher.Specified)
							{
								partResults = MatchResult.SingleElementSequence(currB);
							}
							else
							{
								// The same empty-array device means a DropBehavior mismatch yields
								// nothing for the current SchemaNames result only; other
								// SchemaNames results are still tried.
								partResults = new IMatchResult[] {  };
							}
							foreach (IMatchResult partB2 in partResults)
							{
								currB = partB2;
								yield return currB;
							}
						}
					}
				}
			}

			/// <summary>
			/// The two OptionMatcher fields and the sequence matcher each append their own pattern
			/// text, so how absence is shown in the output is up to them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSDropSchema _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.IfExists` :");
			IfExistsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SchemaNames` :");
			SchemaNamesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DropBehavior` :");
			DropBehaviorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches RSMergeRemoveDuplicates by node type alone, because the node has no properties
		/// to test.
		/// </summary>
		public class RSMergeRemoveDuplicatesMatcher : BaseTypeMatcher
		{
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult ret;

				if (compound is RSMergeRemoveDuplicates)
				{
					RSMergeRemoveDuplicates node = (RSMergeRemoveDuplicates)compound;
					// The node variable is not used further, and success carries no bindings.
					ret = new MatchResult(true);

				}
				else
				{
					ret = MatchResult.Fail;
				}

				return ret;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currB = currBs;
				if (compound is RSMergeRemoveDuplicates)
				{
					RSMergeRemoveDuplicates node = (RSMergeRemoveDuplicates)compound;
					// Yields the incoming result unchanged, exactly once, when the type matches;
					// otherwise the sequence is empty.
					yield return currB;
				}
			}

			/// <summary>
			/// With no properties, the pattern is just "(RSMergeRemoveDuplicates _)", without the
			/// ": (...)" clause the other matchers write.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("RSMergeRemoveDuplicates _");
				builder.Append(")");
			}
		}

		public partial class RSMergeStatementMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Into is optional and matched as an atom, unlike the other optional properties of
			/// this matcher, which are matched as compounds.
			/// </summary>
			private OptionMatcher IntoPropMatcher;
			private IMatcher TargetPropMatcher;
			private OptionMatcher AsCorrelationNamePropMatcher;
			private IMatcher MergeUsingPropMatcher;
			private IMatcher SearchConditionPropMatcher;
			private ISeqMatcher<ISqlMergeMatchOperation> MergeOperationPropMatcher;
			private OptionMatcher OutputClausePropMatcher;

			/// <summary>
			/// Takes seven property matchers. Three are OptionMatcher, one is a sequence matcher
			/// over merge operations, and the rest are plain matchers for required properties.
			/// </summary>
			public RSMergeStatementMatcher(OptionMatcher IntoPropMatcher, IMatcher TargetPropMatcher, OptionMatcher AsCorrelationNamePropMatcher, IMatcher MergeUsingPropMatcher, IMatcher SearchConditionPropMatcher, ISeqMatcher<ISqlMergeMatchOperation> MergeOperationPropMatcher, OptionMatcher OutputClausePropMatcher)
			{
				this.IntoPropMatcher = IntoPropMatcher;
				this.TargetPropMatcher = TargetPropMatcher;
				this.AsCorrelationNamePropMatcher = AsCorrelationNamePropMatcher;
				this.MergeUsingPropMatcher = MergeUsingPropMatcher;
				this.SearchConditionPropMatcher = SearchConditionPropMatcher;
				this.MergeOperationPropMatcher = MergeOperationPropMatcher;
				this.OutputClausePropMatcher = OutputClausePropMatcher;
			}

			/// <summary>
			/// Checks the seven properties of an RSMergeStatement in the order Into, Target,
			/// AsCorrelationName, MergeUsing, SearchCondition, MergeOperation, OutputClause. It
			/// stops at the first failure and returns that property's result, so a mismatch in Into
			/// means Target is never tried.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult ret;

				if (compound is RSMergeStatement)
				{
					IMatchResult propMatch;
					RSMergeStatement node = (RSMergeStatement)compound;
					ret = new MatchResult(true);

					// Same optional rule as in RSDropSchemaMatcher: presence on the node must
					// agree with Specified. For example, a node that has an Into value against an
					// unspecified Into matcher fails.
					if (node.Into.HasValue && IntoPropMatcher.Specified)
					{
						propMatch = IntoPropMatcher.Matcher.MatchAtom(node.Into.Value);
					}
					else if (!node.Into.HasValue && !IntoPropMatcher.Specified)
					{
						propMatch = new MatchResult(true);
					}
					else
					{
						propMatch = MatchResult.Fail;
					}
					if (!propMatch.Success)
					{
						return propMatch;
					}
					ret = ret.Combine(propMatch);

					propMatch = TargetPropMatcher.MatchCompound(node.Target);
					if (!propMatch.Success)
					{
						return propMatch;
					}
					ret = ret.Combine(propMatch);

					if (node.AsCorrelationName.HasValue && AsCorrelationNamePropMatcher.Specified)
					{
						propMatch = AsCorrelationNamePropMatcher.Matcher.MatchCompound(node.AsCorrelationName.Value);
					}
					else if (!node.AsCorrelationName.HasValue && !AsCorrelationNamePropMatcher.Specified)
					{
						propMatch = new MatchResult(true);
					}
					else
					{
						propMatch = MatchResult.Fail;
					}
					if (!propMatch.Success)
					{
						return propMatch;
					}
					ret = ret.Combine(propMatch);

					// MergeUsing and SearchCondition are required, so their matchers always run
					// once the earlier properties have matched.
					propMatch = MergeUsingPropMatcher.MatchCompound(node.MergeUsing);
					if (!propMatch.Success)
					{
						return propMatch;
					}
					ret = ret.Combine(propMatch);

					propMatch = SearchConditionPropMatcher.MatchCompound(node.SearchCondition);
					if (!propMatch.Success)
					{
						return propMatch;
					}
					ret = ret.Combine(propMatch);

					// The merge operations are matched as a sequence from position 0 through the
					// sequence matcher.
					propMatch = MergeOperationPropMatcher.Match(0, node.MergeOperation);
					if (!propMatch.Success)
					{
						return propMatch;
					}
					ret = ret.Combine(propMatch);

					// OutputClause is checked last; a presence mismatch here still fails the whole
					// match, even when every earlier property matched.
					if (node.OutputClause.HasValue && OutputClausePropMatcher.Specified)
					{
						propMatch = OutputClausePropMatcher.Matcher.MatchCompound(node.OutputClause.Value);
					}
					else if (!node.OutputClause.HasValue && !OutputClausePropMatcher.Specified)
					{
						propMatch = new MatchResult(true);
					}
					else
					{
						propMatch = MatchResult.Fail;
					}
					if (!propMatch.Success)
					{
						return propMatch;
					}
					ret = ret.Combine(propMatch);

				}
				else
				{
					ret = MatchResult.Fail;
				}

				return ret;
			}
		}
		}
}
