/*
 * Matchers that test AST nodes against a pattern built from per-property sub-matchers. Each typed
 * matcher first checks the node's runtime type, then visits its properties in a fixed order. Match
 * gives one yes/no result and stops at the first failing property. MultiMatchCompound lazily
 * yields every combination of sub-match alternatives, passing the binding state from one property
 * to the next. GenerateMatchinePattern writes a textual pattern into a shared StringBuilder, and
 * each sub-matcher appends its own piece in place.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor: BaseMatcherProcessor
	{
		public partial class OraQueryRewriteClauseMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Only the node name and one property wrapper are written here; the sub-pattern is
			/// appended in place by the nested call. With sub-pattern S the output is
			/// "(OraQueryRewriteClause _: ((@`_.EnableDisable` :S)))", so the three closing
			/// parentheses must stay after the nested call.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraQueryRewriteClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.EnableDisable` :");
				EnableDisablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an OraReducedPrecisionClause node by delegating its single WithWithout property
		/// to an atom sub-matcher.
		/// </summary>
		public class OraReducedPrecisionClauseMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Set once by the constructor; used by all three operations, so the single match, the
			/// multi-match and the pattern text stay consistent.
			/// </summary>
			IMatcher WithWithoutPropMatcher;
			public OraReducedPrecisionClauseMatcher(IMatcher WithWithoutPropMatcher)
			{
				this.WithWithoutPropMatcher = WithWithoutPropMatcher;
			}

			/// <summary>
			/// Starts from a successful MatchResult and combines in the property's result. Any node
			/// of another type gives MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraReducedPrecisionClause)
				{
					var ast = (OraReducedPrecisionClause)compound;
					IMatchResult result = new MatchResult(true);

					var thisPropResult = WithWithoutPropMatcher.MatchAtom(ast.WithWithout);
					// A failed property returns that property's own result rather than
					// MatchResult.Fail, so whatever the sub-matcher put in its failure reaches the
					// caller unchanged.
					if (!thisPropResult.Success) return thisPropResult;
					result = result.Combine(thisPropResult);

					return result;
				}
				else return MatchResult.Fail;
			}

			/// <summary>
			/// A node of another type yields nothing at all, not a failure value, so callers treat
			/// "no results" as no match. Otherwise the node yields one result for each alternative
			/// the sub-matcher produces from currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult accBs = currBs;
				if (compound is OraReducedPrecisionClause)
				{
					var ast = (OraReducedPrecisionClause)compound;

					// The argument accBs is evaluated once, when the iterator is created, so every
					// alternative starts from currBs. The reassignment inside the loop only names
					// the value being yielded.
					foreach (var result in WithWithoutPropMatcher.MultiMatchAtom(ast.WithWithout, accBs, ctxt))
					{
						accBs = result;
						yield return accBs;
					}

				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraReducedPrecisionClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.WithWithout` :");
				WithWithoutPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches on node type alone, because the node has no properties to check.
		/// </summary>
		public class OraUsingNoIndexClauseMatcher: BaseTypeMatcher
		{
			public OraUsingNoIndexClauseMatcher()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraUsingNoIndexClause)
				{
					// There are no properties to combine, so a type hit is a plain success.
					IMatchResult result = new MatchResult(true);

					return result;
				}
				else return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult accBs = currBs;
				if (compound is OraUsingNoIndexClause)
				{
					// Yields the incoming binding state unchanged, exactly once, so a parent's
					// nested loop continues with one alternative.
					yield return accBs;
				}
			}
			/// <summary>
			/// Without properties the pattern drops the ": (...)" part and is just
			/// "(OraUsingNoIndexClause _)".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraUsingNoIndexClause _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an OraCreatePackage node through five property sub-matchers. The two list
		/// properties use sequence matchers and the other three use single-value matchers.
		/// </summary>
		public class OraCreatePackageMatcher: BaseTypeMatcher
		{
			IMatcher PackageStartPropMatcher;
			ISeqMatcher<IOraPropertyClause> PackagePropertiesPropMatcher;
			IMatcher IsAsKeywordPropMatcher;
			ISeqMatcher<ISqlDeclarationItem> PackageContentPropMatcher;
			IMatcher PackageBlockEndPropMatcher;
			public OraCreatePackageMatcher(IMatcher PackageStartPropMatcher, ISeqMatcher<IOraPropertyClause> PackagePropertiesPropMatcher, IMatcher IsAsKeywordPropMatcher, ISeqMatcher<ISqlDeclarationItem> PackageContentPropMatcher, IMatcher PackageBlockEndPropMatcher)
			{
				this.PackageStartPropMatcher = PackageStartPropMatcher;
				this.PackagePropertiesPropMatcher = PackagePropertiesPropMatcher;
				this.IsAsKeywordPropMatcher = IsAsKeywordPropMatcher;
				this.PackageContentPropMatcher = PackageContentPropMatcher;
				this.PackageBlockEndPropMatcher = PackageBlockEndPropMatcher;
			}

			/// <summary>
			/// Properties are checked in declaration order: PackageStart, PackageProperties,
			/// IsAsKeyword, PackageContent, PackageBlockEnd. The first one that fails ends the
			/// match, so later sub-matchers are not run.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCreatePackage)
				{
					var ast = (OraCreatePackage)compound;
					IMatchResult result = new MatchResult(true);

					var thisPropResult = PackageStartPropMatcher.MatchCompound(ast.PackageStart);
					if (!thisPropResult.Success) return thisPropResult;
					result = result.Combine(thisPropResult);
					// The sequence matcher gets the whole list with a start position of 0. How
					// much of the list it must cover is decided by that matcher.
					thisPropResult = PackagePropertiesPropMatcher.Match(0, ast.PackageProperties);
					if (!thisPropResult.Success) return thisPropResult;
					result = result.Combine(thisPropResult);
					thisPropResult = IsAsKeywordPropMatcher.MatchAtom(ast.IsAsKeyword);
					if (!thisPropResult.Success) return thisPropResult;
					result = result.Combine(thisPropResult);
					thisPropResult = PackageContentPropMatcher.Match(0, ast.PackageContent);
					if (!thisPropResult.Success) return thisPropResult;
					result = result.Combine(thisPropResult);
					thisPropResult = PackageBlockEndPropMatcher.MatchCompound(ast.PackageBlockEnd);
					if (!thisPropResult.Success) return thisPropResult;
					result = result.Combine(thisPropResult);

					return result;
				}
				else return MatchResult.Fail;
			}

			/// <summary>
			/// The nested loops search depth-first, one loop per property, and each result seeds
			/// the next property. For example, if PackageProperties gives 2 alternatives and each
			/// leads to 3 PackageContent alternatives, with one alternative elsewhere, up to 6
			/// results are yielded, grouped by the PackageProperties alternative. Because the
			/// enumeration is lazy, a caller that stops early skips the rest.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult accBs = currBs;
				if (compound is OraCreatePackage)
				{
					var ast = (OraCreatePackage)compound;

					foreach (var thisPropResult in PackageStartPropMatcher.MultiMatchCompound(ast.PackageStart, accBs, ctxt))
					{
					// accBs is reassigned before each inner iterator is built, so the inner level
					// starts from the current outer alternative. When an outer loop advances, it
					// overwrites accBs again, which stops state from a deeper, abandoned branch
					// leaking into the next one.
					accBs = thisPropResult;
					foreach (var thisPropResult2 in PackagePropertiesPropMatcher.MultiMatch(0, ast.PackageProperties, accBs, ctxt))
					{
					accBs = thisPropResult2;
					foreach (var thisPropResult3 in IsAsKeywordPropMatcher.MultiMatchAtom(ast.IsAsKeyword, accBs, ctxt))
					{
					accBs = thisPropResult3;
					foreach (var thisPropResult4 in PackageContentPropMatcher.MultiMatch(0, ast.PackageContent, accBs, ctxt))
					{
					accBs = thisPropResult4;
					foreach (var thisPropResult5 in PackageBlockEndPropMatcher.MultiMatchCompound(ast.PackageBlockEnd, accBs, ctxt))
					{
					accBs = thisPropResult5;
							yield return accBs;
					}
					}
					}
					}
					}
				}
			}
			/// <summary>
			/// Property sub-patterns are joined with "&amp;" inside the outer ": ( ... )", in the
			/// same order as Match checks them. The output looks like "(OraCreatePackage _:
			/// ((@`_.PackageStart` :A)&amp;(@`_.PackageProperties` :B)&amp;...))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCreatePackage _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.PackageStart` :");
				PackageStartPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.PackageProperties` :");
				PackagePropertiesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.IsAsKeyword` :");
				IsAsKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.PackageContent` :");
				PackageContentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.PackageBlockEnd` :");
				PackageBlockEndPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Same property layout, match order and nested multi-match as the package matcher, but the
		/// type test accepts only OraCreatePackageBody and the pattern is headed by that name.
		/// </summary>
		public class OraCreatePackageBodyMatcher: BaseTypeMatcher
		{
			IMatcher PackageStartPropMatcher;
			ISeqMatcher<IOraPropertyClause> PackagePropertiesPropMatcher;
			IMatcher IsAsKeywordPropMatcher;
			ISeqMatcher<ISqlDeclarationItem> PackageContentPropMatcher;
			IMatcher PackageBlockEndPropMatcher;
			public OraCreatePackageBodyMatcher(IMatcher PackageStartPropMatcher, ISeqMatcher<IOraPropertyClause> PackagePropertiesPropMatcher, IMatcher IsAsKeywordPropMatcher, ISeqMatcher<ISqlDeclarationItem> PackageContentPropMatcher, IMatcher PackageBlockEndPropMatcher)
			{
				this.PackageStartPropMatcher = PackageStartPropMatcher;
				this.PackagePropertiesPropMatcher = PackagePropertiesPropMatcher;
				this.IsAsKeywordPropMatcher = IsAsKeywordPropMatcher;
				this.PackageContentPropMatcher = PackageContentPropMatcher;
				this.PackageBlockEndPropMatcher = PackageBlockEndPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCreatePackageBody)
				{
					var ast = (OraCreatePackageBody)compound;
					IMatchResult result = new MatchResult(true);

					var thisPropResult = PackageStartPropMatcher.MatchCompound(ast.PackageStart);
					if (!thisPropResult.Success) return thisPropResult;
					result = result.Combine(thisPropResult);
					// As with the package matcher, the list is handed over from position 0, and
					// any failure stops the remaining properties.
					thisPropResult = PackagePropertiesPropMatcher.Match(0, ast.PackageProperties);
					if (!thisPropResult.Success) return thisPropResult;
					result = result.Combine(thisPropResult);
					thisPropResult = IsAsKeywordPropMatcher.MatchAtom(ast.IsAsKeyword);
					if (!thisPropResult.Success) return thisPropResult;
					result = result.Combine(thisPropResult);
					thisPropResult = PackageContentPropMatcher.Match(0, ast.PackageContent);
					if (!thisPropResult.Success) return thisPropResult;
					result = result.Combine(thisPropResult);
					thisPropResult = PackageBlockEndPropMatcher.MatchCompound(ast.PackageBlockEnd);
					if (!thisPropResult.Success) return thisPropResult;
					result = result.Combine(thisPropResult);

					return result;
				}
				else return MatchResult.Fail;
			}

			/// <summary>
			/// The five nested loops yield one result per combination of property alternatives.
			/// Each level starts from the state chosen by the level above it.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult accBs = currBs;
				if (compound is OraCreatePackageBody)
				{
					var ast = (OraCreatePackageBody)compound;

					foreach (var thisPropResult in PackageStartPropMatcher.MultiMatchCompound(ast.PackageStart, accBs, ctxt))
					{
					accBs = thisPropResult;
					foreach (var thisPropResult2 in PackagePropertiesPropMatcher.MultiMatch(0, ast.PackageProperties, accBs, ctxt))
					{
					accBs = thisPropResult2;
					foreach (var thisPropResult3 in IsAsKeywordPropMatcher.MultiMatchAtom(ast.IsAsKeyword, accBs, ctxt))
					{
					accBs = thisPropResult3;
					foreach (var thisPropResult4 in PackageContentPropMatcher.MultiMatch(0, ast.PackageContent, accBs, ctxt))
					{
					accBs = thisPropResult4;
					foreach (var thisPropResult5 in PackageBlockEndPropMatcher.MultiMatchCompound(ast.PackageBlockEnd, accBs, ctxt))
					{
					accBs = thisPropResult5;
							yield return accBs;
					}
					}
					}
					}
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCreatePackageBody _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.PackageStart` :");
				PackageStartPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.PackageProperties` :");
				PackagePropertiesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.IsAsKeyword` :");
				IsAsKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.PackageContent` :");
				PackageContentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.PackageBlockEnd` :");
				PackageBlockEndPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches the end of a package block, where both properties are optional values and each
		/// one is paired with an OptionMatcher.
		/// </summary>
		public class OraCreatePackageBlockEndMatcher: BaseTypeMatcher
		{
			OptionMatcher InitializeSectionPropMatcher;
			OptionMatcher PackageNamePropMatcher;
			public OraCreatePackageBlockEndMatcher(OptionMatcher InitializeSectionPropMatcher, OptionMatcher PackageNamePropMatcher)
			{
				this.InitializeSectionPropMatcher = InitializeSectionPropMatcher;
				this.PackageNamePropMatcher = PackageNamePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCreatePackageBlockEnd)
				{
					var ast = (OraCreatePackageBlockEnd)compound;
					IMatchResult result = new MatchResult(true);

					IMatchResult thisPropResult;
					// The presence of the value must agree with whether the matcher was specified.
					// If both are present, the sub-matcher decides. If both are absent, it is a
					// success. Any mismatch fails; for example, a node with no InitializeSection
					// fails against a matcher that specifies one.
					if (ast.InitializeSection.HasValue && InitializeSectionPropMatcher.Specified)
						thisPropResult = InitializeSectionPropMatcher.Matcher.MatchCompound(ast.InitializeSection.Value);
					else if (!ast.InitializeSection.HasValue && !InitializeSectionPropMatcher.Specified)
						thisPropResult = new MatchResult(true);
					else thisPropResult = MatchResult.Fail;
					if (!thisPropResult.Success) return thisPropResult;
					result = result.Combine(thisPropResult);
					if (ast.PackageName.HasValue && PackageNamePropMatcher.Specified)
						thisPropResult = PackageNamePropMatcher.Matcher.MatchCompound(ast.PackageName.Value);
					else if (!ast.PackageName.HasValue && !PackageNamePropMatcher.Specified)
						thisPropResult = new MatchResult(true);
					else thisPropResult = MatchResult.Fail;
					if (!thisPropResult.Success) return thisPropResult;
					result = result.Combine(thisPropResult);

					return result;
				}
				else return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult accBs = currBs;
				if (compound is OraCreatePackageBlockEnd)
				{
					var ast = (OraCreatePackageBlockEnd)compound;

					IEnumerable<IMatchResult> thisPropResults;
					// A presence mismatch ends the enumeration with no results. When both sides
					// are absent, SingleElementSequence(accBs) makes the loop run once and passes
					// the state through unchanged.
					if (ast.InitializeSection.HasValue && InitializeSectionPropMatcher.Specified)
						thisPropResults = InitializeSectionPropMatcher.Matcher.MultiMatchCompound(ast.InitializeSection.Value, accBs, ctxt);
					else if (!ast.InitializeSection.HasValue && !InitializeSectionPropMatcher.Specified)
						thisPropResults = MatchResult.SingleElementSequence(accBs);
					else yield break;
					foreach (var thisPropResult in thisPropResults)
					{
					IEnumerable<IMatchResult> thisPropResults2;
					accBs = thisPropResult;
					if (ast.PackageName.HasValue && PackageNamePropMatcher.Specified)
						thisPropResults2 = PackageNamePropMatcher.Matcher.MultiMatchCompound(ast.PackageName.Value, accBs, ctxt);
					else if (!ast.PackageName.HasValue && !PackageNamePropMatcher.Specified)
						thisPropResults2 = MatchResult.SingleElementSequence(accBs);
					else yield break;
					foreach (var thisPropResult2 in thisPropResults2)
					{
					accBs = thisPropResult2;
						yield return accBs;
					}
					}
					}
			}
			/// <summary>
			/// The OptionMatcher fields write their own sub-patterns, including the text for an
			/// unspecified option.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCreatePackageBlockEnd _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.InitializeSection` :");
				InitializeSectionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.PackageName` :");
				PackageNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a routine heading from two required properties followed by one optional
		/// ParametersList.
		/// </summary>
		public class OraPlRoutineHeadingMatcher: BaseTypeMatcher
		{
			IMatcher ProcedureOrFunctionPropMatcher;
			IMatcher NamePropMatcher;
			OptionMatcher ParametersListPropMatcher;
			public OraPlRoutineHeadingMatcher(IMatcher ProcedureOrFunctionPropMatcher, IMatcher NamePropMatcher, OptionMatcher ParametersListPropMatcher)
			{
				this.ProcedureOrFunctionPropMatcher = ProcedureOrFunctionPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.ParametersListPropMatcher = ParametersListPropMatcher;
			}

			/// <summary>
			/// ProcedureOrFunction is matched as an atom and Name as a compound. ParametersList
			/// follows the same presence-agreement rule as the block-end matcher.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraPlRoutineHeading)
				{
					var ast = (OraPlRoutineHeading)compound;
					IMatchResult result = new MatchResult(true);

					var thisPropResult = ProcedureOrFunctionPropMatcher.MatchAtom(ast.ProcedureOrFunction);
					if (!thisPropResult.Success) return thisPropResult;
					result = result.Combine(thisPropResult);
					thisPropResult = NamePropMatcher.MatchCompound(ast.Name);
					if (!thisPropResult.Success) return thisPropResult;
					result = result.Combine(thisPropResult);
					// The parameters list counts only when the node and the matcher agree on
					// whether it exists. A heading without parameters matches only a matcher whose
					// option is unspecified.
					if (ast.ParametersList.HasValue && ParametersListPropMatcher.Specified)
						thisPropResult = ParametersListPropMatcher.Matcher.MatchCompound(ast.ParametersList.Value);
					else if (!ast.ParametersList.HasValue && !ParametersListPropMatcher.Specified)
						thisPropResult = new MatchResult(true);
					else thisPropResult = MatchResult.Fail;
					if (!thisPropResult.Success) return thisPropResult;
					result = result.Combine(thisPropResult);

					return result;
				}
				else return MatchResult.Fail;
			}

			/// <summary>
			/// Two nested loops cover the required properties. The optional list then gives either
			/// the sub-matcher's alternatives, a single pass-through of accBs, or nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult accBs = currBs;
				if (compound is OraPlRoutineHeading)
				{
					var ast = (OraPlRoutineHeading)compound;

					foreach (var thisPropResult in ProcedureOrFunctionPropMatcher.MultiMatchAtom(ast.ProcedureOrFunction, accBs, ctxt))
					{
					accBs = thisPropResult;
					foreach (var thisPropResult2 in NamePropMatcher.MultiMatchCompound(ast.Name, accBs, ctxt))
					{
					// A new sequence is chosen for each Name alternative, so each one gets its own
					// ParametersList enumeration started from that alternative's state.
					IEnumerable<IMatchResult> thisPropResults;
					accBs = thisPropResult2;
					if (ast.ParametersList.HasValue && ParametersListPropMatcher.Specified)
						thisPropResults = ParametersListPropMatcher.Matcher.MultiMatchCompound(ast.ParametersList.Value, accBs, ctxt);
					else if (!ast.ParametersList.HasValue && !ParametersListPropMatcher.Specified)
						thisPropResults = MatchResult.SingleElementSequence(accBs);
					else yield break;
					foreach (var thisPropResult3 in thisPropResults)
					{
					accBs = thisPropResult3;
							yield return accBs;
					}
					}
					}
				}
			}
			/// <summary>
			/// Three property sub-patterns are joined with "&amp;" in the same order that Match
			/// checks them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPlRoutineHeading _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ProcedureOrFunction` :");
				ProcedureOrFunctionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ParametersList` :");
				ParametersListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class OraCreatePackageBodyStartMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Four of the five properties are optional and held as OptionMatcher; Name is the only
			/// required one and uses a plain IMatcher.
			/// </summary>
			OptionMatcher OrReplacePropMatcher;
			OptionMatcher EditionableKeywordPropMatcher;
			OptionMatcher IfNotExistsPropMatcher;
			IMatcher NamePropMatcher;
			OptionMatcher SharingClausePropMatcher;	
			/// <summary>
			/// Stores the five sub-matchers as given. No null or consistency checks are made here.
			/// </summary>
			public OraCreatePackageBodyStartMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher EditionableKeywordPropMatcher, OptionMatcher IfNotExistsPropMatcher, IMatcher NamePropMatcher, OptionMatcher SharingClausePropMatcher)
			{
				this.OrReplacePropMatcher = OrReplacePropMatcher;
				this.EditionableKeywordPropMatcher = EditionableKeywordPropMatcher;
				this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.SharingClausePropMatcher = SharingClausePropMatcher;
			}
		}
	}
}
