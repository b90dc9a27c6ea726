/*
 * Tests DTSX syntax-tree nodes (flat-file columns, names, execute-package task data, parameter
 * assignments and expression task data) against per-property sub-matchers, and writes those
 * patterns back as text. Each type matcher gives three views of one pattern: Match returns a
 * single result with the bindings of every property combined, MultiMatchCompound lazily enumerates
 * every way the sub-matchers can bind, and GenerateMatchinePattern prints the pattern. Properties
 * are checked in a fixed order, and in the multi-match path each sub-matcher starts from the
 * bindings chosen by the ones before it. Optional properties use matchers whose Specified flag
 * must agree with whether the node actually holds a value.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
/// <summary>
/// A base class for implementing matchers for 'Snowflake.Dtsx.Ast'.
/// </summary>
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		/// <summary>
		/// A matcher for 'DtsxFlatFileColumn' instances.
		/// </summary>
		/// <remarks>
		///	(
		///	DtsxFlatFileColumn _:
		///		((@`_.Dtsid` : DtsidPropMatcher)
		///		& (@`_.ObjectName` : ObjectNamePropMatcher)
		///		& (@`_.Description` : DescriptionPropMatcher)
		///		& (@`_.CreationName` : CreationNamePropMatcher)
		///		& (@`_.ColumnType` : ColumnTypePropMatcher)
		///		& (@`_.ColumnDelimiter` : ColumnDelimiterPropMatcher)
		///		& (@`_.ColumnWidth` : ColumnWidthPropMatcher)
		///		& (@`_.MaximumWidth` : MaximumWidthPropMatcher)
		///		& (@`_.DataType` : DataTypePropMatcher)
		///		& (@`_.DataPrecision` : DataPrecisionPropMatcher)
		///		& (@`_.DataScale` : DataScalePropMatcher)
		///		& (@`_.TextQualified` : TextQualifiedPropMatcher))
		///	)
		///	</remarks>
		public partial class DtsxFlatFileColumnMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Checks the twelve properties in a fixed order and stops at the first failure. It
			/// returns that sub-matcher's own failed result rather than MatchResult.Fail, so the
			/// caller sees whatever the failing sub-matcher reported. Each successful partial
			/// result is folded into result with Combine, so a full success carries the bindings of
			/// all twelve properties.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult result;
				if(compound is DtsxFlatFileColumn) {
					DtsxFlatFileColumn _ = (DtsxFlatFileColumn) compound;
					// Starts as an empty success so Combine has something to fold into. If every
					// sub-matcher succeeds without binding anything, this plain success is what
					// comes back.
					result = new MatchResult(true);
					IMatchResult partialResult;
					// Dtsid and ObjectName are matched directly with no presence check, unlike the
					// optional properties further down.
					partialResult = this.DtsidPropMatcher.MatchCompound(_.Dtsid);
					// Early exit: once one property fails, none of the later properties are
					// examined.
					if(!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					partialResult = this.ObjectNamePropMatcher.MatchCompound(_.ObjectName);
					if(!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					// Three-way rule for optional properties. A present value with a specified
					// matcher goes to the inner Matcher. An absent value with an unspecified
					// matcher succeeds without bindings. Any other mix fails: a value the pattern
					// says should be absent, or a pattern that expects a value the node lacks. For
					// example, a column with no Description matches only when
					// DescriptionPropMatcher was built unspecified.
					if(_.Description.HasValue && this.DescriptionPropMatcher.Specified)
					{
						// The inner matcher receives the unwrapped Value, not the optional
						// wrapper, so it sees the same node type it would see for a required
						// property.
						partialResult = this.DescriptionPropMatcher.Matcher.MatchCompound(_.Description.Value);
					}
					else if(!_.Description.HasValue && !this.DescriptionPropMatcher.Specified) partialResult = new MatchResult(true);
					else partialResult = MatchResult.Fail;
					// Every branch above sets partialResult, so this single check covers both the
					// inner matcher's failure and the presence mismatch.
					if(!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					// CreationName is required like Dtsid and ObjectName, so it skips the presence
					// test.
					partialResult = this.CreationNamePropMatcher.MatchCompound(_.CreationName);
					if(!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					// ColumnType and the seven properties after it all follow the same three-way
					// optional rule as Description.
					if(_.ColumnType.HasValue && this.ColumnTypePropMatcher.Specified)
					{
						partialResult = this.ColumnTypePropMatcher.Matcher.MatchCompound(_.ColumnType.Value);
					}
					else if(!_.ColumnType.HasValue && !this.ColumnTypePropMatcher.Specified) partialResult = new MatchResult(true);
					else partialResult = MatchResult.Fail;
					if(!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					if(_.ColumnDelimiter.HasValue && this.ColumnDelimiterPropMatcher.Specified)
					{
						partialResult = this.ColumnDelimiterPropMatcher.Matcher.MatchCompound(_.ColumnDelimiter.Value);
					}
					else if(!_.ColumnDelimiter.HasValue && !this.ColumnDelimiterPropMatcher.Specified) partialResult = new MatchResult(true);
					else partialResult = MatchResult.Fail;
					if(!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					if(_.ColumnWidth.HasValue && this.ColumnWidthPropMatcher.Specified)
					{
						partialResult = this.ColumnWidthPropMatcher.Matcher.MatchCompound(_.ColumnWidth.Value);
					}
					else if(!_.ColumnWidth.HasValue && !this.ColumnWidthPropMatcher.Specified) partialResult = new MatchResult(true);
					else partialResult = MatchResult.Fail;
					if(!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					if(_.MaximumWidth.HasValue && this.MaximumWidthPropMatcher.Specified)
					{
						partialResult = this.MaximumWidthPropMatcher.Matcher.MatchCompound(_.MaximumWidth.Value);
					}
					else if(!_.MaximumWidth.HasValue && !this.MaximumWidthPropMatcher.Specified) partialResult = new MatchResult(true);
					else partialResult = MatchResult.Fail;
					if(!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					if(_.DataType.HasValue && this.DataTypePropMatcher.Specified)
					{
						partialResult = this.DataTypePropMatcher.Matcher.MatchCompound(_.DataType.Value);
					}
					else if(!_.DataType.HasValue && !this.DataTypePropMatcher.Specified) partialResult = new MatchResult(true);
					else partialResult = MatchResult.Fail;
					if(!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					if(_.DataPrecision.HasValue && this.DataPrecisionPropMatcher.Specified)
					{
						partialResult = this.DataPrecisionPropMatcher.Matcher.MatchCompound(_.DataPrecision.Value);
					}
					else if(!_.DataPrecision.HasValue && !this.DataPrecisionPropMatcher.Specified) partialResult = new MatchResult(true);
					else partialResult = MatchResult.Fail;
					if(!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					if(_.DataScale.HasValue && this.DataScalePropMatcher.Specified)
					{
						partialResult = this.DataScalePropMatcher.Matcher.MatchCompound(_.DataScale.Value);
					}
					else if(!_.DataScale.HasValue && !this.DataScalePropMatcher.Specified) partialResult = new MatchResult(true);
					else partialResult = MatchResult.Fail;
					if(!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					if(_.TextQualified.HasValue && this.TextQualifiedPropMatcher.Specified)
					{
						partialResult = this.TextQualifiedPropMatcher.Matcher.MatchCompound(_.TextQualified.Value);
					}
					else if(!_.TextQualified.HasValue && !this.TextQualifiedPropMatcher.Specified) partialResult = new MatchResult(true);
					else partialResult = MatchResult.Fail;
					if(!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
				}
				else result = MatchResult.Fail;
				return result;
			}

			/// <summary>
			/// Lazily enumerates every complete binding set. Each property gets one nested loop
			/// over the alternatives its sub-matcher yields for the bindings so far. A result is
			/// yielded only from the innermost loop, once all twelve properties have bound. The
			/// count of results is the product of the alternatives taken along each path, so a
			/// level that yields nothing prunes its branch. Nothing runs until the caller
			/// enumerates.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// Each loop level overwrites this before starting the next sub-matcher, so every
				// inner matcher begins from the bindings its enclosing loops chose. When an outer
				// loop advances, it reassigns the variable again and drops the choices made
				// further in.
				IMatchResult currentBindings = currBs;
				// There is no else branch, so a compound of another type gives an empty sequence
				// rather than a failed result.
				if(compound is DtsxFlatFileColumn) {
					DtsxFlatFileColumn _ = (DtsxFlatFileColumn) compound;
					// Dtsid is the outermost loop. Its alternatives are tried one at a time, and
					// everything below reruns for each one.
					foreach(IMatchResult prop0_currentBindings in this.DtsidPropMatcher.MultiMatchCompound(_.Dtsid, currentBindings, ctxt))
					{
					currentBindings = prop0_currentBindings;
					foreach(IMatchResult prop1_currentBindings in this.ObjectNamePropMatcher.MultiMatchCompound(_.ObjectName, currentBindings, ctxt))
					{
					currentBindings = prop1_currentBindings;
					IEnumerable<IMatchResult> prop2_matcherSeq;
					// In the multi path, the both-absent case passes the current bindings through
					// as a one-element sequence, so the nesting continues unchanged. A mismatch
					// uses yield break, which ends the whole enumeration, not just this branch.
					// The test depends only on the node and the matcher, not on the bindings, so
					// it trips on the first pass before anything is yielded and the whole sequence
					// is empty.
					if(_.Description.HasValue && this.DescriptionPropMatcher.Specified)
					{
						prop2_matcherSeq = this.DescriptionPropMatcher.Matcher.MultiMatchCompound(_.Description.Value, currentBindings, ctxt);
					}
					else if(!_.Description.HasValue && !this.DescriptionPropMatcher.Specified) prop2_matcherSeq = MatchResult.SingleElementSequence(currentBindings);
					else yield break;
					// Each alternative from the Description matcher is carried into the
					// CreationName level below, which is required and so has no presence test.
					foreach(IMatchResult prop2_currentBindings in prop2_matcherSeq)
					{
						currentBindings = prop2_currentBindings;
					foreach(IMatchResult prop3_currentBindings in this.CreationNamePropMatcher.MultiMatchCompound(_.CreationName, currentBindings, ctxt))
					{
					currentBindings = prop3_currentBindings;
					IEnumerable<IMatchResult> prop4_matcherSeq;
					// Same optional handling as Description, repeated for ColumnType and every
					// later optional property down to TextQualified.
					if(_.ColumnType.HasValue && this.ColumnTypePropMatcher.Specified)
					{
						prop4_matcherSeq = this.ColumnTypePropMatcher.Matcher.MultiMatchCompound(_.ColumnType.Value, currentBindings, ctxt);
					}
					else if(!_.ColumnType.HasValue && !this.ColumnTypePropMatcher.Specified) prop4_matcherSeq = MatchResult.SingleElementSequence(currentBindings);
					else yield break;
					foreach(IMatchResult prop4_currentBindings in prop4_matcherSeq)
					{
						currentBindings = prop4_currentBindings;
					IEnumerable<IMatchResult> prop5_matcherSeq;
					if(_.ColumnDelimiter.HasValue && this.ColumnDelimiterPropMatcher.Specified)
					{
						prop5_matcherSeq = this.ColumnDelimiterPropMatcher.Matcher.MultiMatchCompound(_.ColumnDelimiter.Value, currentBindings, ctxt);
					}
					else if(!_.ColumnDelimiter.HasValue && !this.ColumnDelimiterPropMatcher.Specified) prop5_matcherSeq = MatchResult.SingleElementSequence(currentBindings);
					else yield break;
					foreach(IMatchResult prop5_currentBindings in prop5_matcherSeq)
					{
						currentBindings = prop5_currentBindings;
					IEnumerable<IMatchResult> prop6_matcherSeq;
					if(_.ColumnWidth.HasValue && this.ColumnWidthPropMatcher.Specified)
					{
						prop6_matcherSeq = this.ColumnWidthPropMatcher.Matcher.MultiMatchCompound(_.ColumnWidth.Value, currentBindings, ctxt);
					}
					else if(!_.ColumnWidth.HasValue && !this.ColumnWidthPropMatcher.Specified) prop6_matcherSeq = MatchResult.SingleElementSequence(currentBindings);
					else yield break;
					foreach(IMatchResult prop6_currentBindings in prop6_matcherSeq)
					{
						currentBindings = prop6_currentBindings;
					IEnumerable<IMatchResult> prop7_matcherSeq;
					if(_.MaximumWidth.HasValue && this.MaximumWidthPropMatcher.Specified)
					{
						prop7_matcherSeq = this.MaximumWidthPropMatcher.Matcher.MultiMatchCompound(_.MaximumWidth.Value, currentBindings, ctxt);
					}
					else if(!_.MaximumWidth.HasValue && !this.MaximumWidthPropMatcher.Specified) prop7_matcherSeq = MatchResult.SingleElementSequence(currentBindings);
					else yield break;
					foreach(IMatchResult prop7_currentBindings in prop7_matcherSeq)
					{
						currentBindings = prop7_currentBindings;
					IEnumerable<IMatchResult> prop8_matcherSeq;
					if(_.DataType.HasValue && this.DataTypePropMatcher.Specified)
					{
						prop8_matcherSeq = this.DataTypePropMatcher.Matcher.MultiMatchCompound(_.DataType.Value, currentBindings, ctxt);
					}
					else if(!_.DataType.HasValue && !this.DataTypePropMatcher.Specified) prop8_matcherSeq = MatchResult.SingleElementSequence(currentBindings);
					else yield break;
					foreach(IMatchResult prop8_currentBindings in prop8_matcherSeq)
					{
						currentBindings = prop8_currentBindings;
					IEnumerable<IMatchResult> prop9_matcherSeq;
					if(_.DataPrecision.HasValue && this.DataPrecisionPropMatcher.Specified)
					{
						prop9_matcherSeq = this.DataPrecisionPropMatcher.Matcher.MultiMatchCompound(_.DataPrecision.Value, currentBindings, ctxt);
					}
					else if(!_.DataPrecision.HasValue && !this.DataPrecisionPropMatcher.Specified) prop9_matcherSeq = MatchResult.SingleElementSequence(currentBindings);
					else yield break;
					foreach(IMatchResult prop9_currentBindings in prop9_matcherSeq)
					{
						currentBindings = prop9_currentBindings;
					IEnumerable<IMatchResult> prop10_matcherSeq;
					if(_.DataScale.HasValue && this.DataScalePropMatcher.Specified)
					{
						prop10_matcherSeq = this.DataScalePropMatcher.Matcher.MultiMatchCompound(_.DataScale.Value, currentBindings, ctxt);
					}
					else if(!_.DataScale.HasValue && !this.DataScalePropMatcher.Specified) prop10_matcherSeq = MatchResult.SingleElementSequence(currentBindings);
					else yield break;
					foreach(IMatchResult prop10_currentBindings in prop10_matcherSeq)
					{
						currentBindings = prop10_currentBindings;
					IEnumerable<IMatchResult> prop11_matcherSeq;
					if(_.TextQualified.HasValue && this.TextQualifiedPropMatcher.Specified)
					{
						prop11_matcherSeq = this.TextQualifiedPropMatcher.Matcher.MultiMatchCompound(_.TextQualified.Value, currentBindings, ctxt);
					}
					else if(!_.TextQualified.HasValue && !this.TextQualifiedPropMatcher.Specified) prop11_matcherSeq = MatchResult.SingleElementSequence(currentBindings);
					else yield break;
					// TextQualified is the last level, so each of its alternatives is a complete
					// match of the node.
					foreach(IMatchResult prop11_currentBindings in prop11_matcherSeq)
					{
						currentBindings = prop11_currentBindings;
						// This is the only yield in the method. Partial bindings from outer levels
						// are never returned on their own.
						yield return currentBindings;
					}
					}
					}
					}
					}
					}
					}
					}
					}
					}
					}
					}
				}
			}

			/// <summary>
			/// Writes the pattern in the form shown in the remarks, calling each property matcher
			/// to write its own sub-pattern in place. Clauses are joined by a bare &amp; with no
			/// surrounding spaces, so the output is not spaced exactly as the remarks show.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// Three parentheses open before the first clause: this one for the whole pattern,
				// then one for the clause group, then one for the Dtsid clause. The last two
				// appends close the group and the whole pattern.
				builder.Append("(");
				builder.Append("DtsxFlatFileColumn _");
				builder.Append(":");
				builder.Append(" ");
				builder.Append("(");
				builder.Append("(");
				// Each clause writes the property path, then " :", then the sub-matcher's own
				// text, then a closing parenthesis, so the sub-pattern sits directly after the
				// colon.
				builder.Append("@`_.Dtsid`");
				builder.Append(" :");
				this.DtsidPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// A separator goes before every clause except the first, so twelve clauses produce
				// eleven & signs.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ObjectName`");
				builder.Append(" :");
				this.ObjectNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Description`");
				builder.Append(" :");
				this.DescriptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CreationName`");
				builder.Append(" :");
				this.CreationNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ColumnType`");
				builder.Append(" :");
				this.ColumnTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ColumnDelimiter`");
				builder.Append(" :");
				this.ColumnDelimiterPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ColumnWidth`");
				builder.Append(" :");
				this.ColumnWidthPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.MaximumWidth`");
				builder.Append(" :");
				this.MaximumWidthPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DataType`");
				builder.Append(" :");
				this.DataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DataPrecision`");
				builder.Append(" :");
				this.DataPrecisionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DataScale`");
				builder.Append(" :");
				this.DataScalePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TextQualified`");
				builder.Append(" :");
				this.TextQualifiedPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// A matcher for 'DtsxName' instances.
		/// </summary>
		/// <remarks>
		///	(
		///	DtsxName _:
		///		((@`_.Name` : NamePropMatcher))
		///	)
		///	</remarks>
		public class DtsxNameMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Name is matched as an atom through MatchAtom and MultiMatchAtom, not as a compound
			/// node like the other properties in this file.
			/// </summary>
			private IMatcher NamePropMatcher;

			/// <summary>
			/// The matcher is stored as given and used by all three members. Match and
			/// MultiMatchCompound call it directly with no presence test.
			/// </summary>
			public DtsxNameMatcher(IMatcher NamePropMatcher) {
				this.NamePropMatcher = NamePropMatcher;
			}

			/// <summary>
			/// There is a single property, so a failure returns the Name matcher's own result. A
			/// success is that result combined onto an empty success.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult result;
				if(compound is DtsxName) {
					DtsxName _ = (DtsxName) compound;
					result = new MatchResult(true);
					IMatchResult partialResult;
					partialResult = this.NamePropMatcher.MatchAtom(_.Name);
					if(!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
				}
				else result = MatchResult.Fail;
				return result;
			}

			/// <summary>
			/// Uses one loop level: every alternative binding the Name matcher offers for the
			/// incoming bindings is yielded as a complete result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentBindings = currBs;
				// A compound of another type enumerates nothing.
				if(compound is DtsxName) {
					DtsxName _ = (DtsxName) compound;
					foreach(IMatchResult prop0_currentBindings in this.NamePropMatcher.MultiMatchAtom(_.Name, currentBindings, ctxt))
					{
					currentBindings = prop0_currentBindings;
						yield return currentBindings;
					}
				}
			}

			/// <summary>
			/// Traced output: if NamePropMatcher writes P, this produces "(DtsxName _: ((@`_.Name`
			/// :P)))", with the outer, group and clause parentheses all balanced.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("DtsxName _");
				builder.Append(":");
				builder.Append(" ");
				builder.Append("(");
				builder.Append("(");
				builder.Append("@`_.Name`");
				builder.Append(" :");
				this.NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// A matcher for 'DtsxExecutePackageTaskObjectData' instances.
		/// </summary>
		/// <remarks>
		///	(
		///	DtsxExecutePackageTaskObjectData _:
		///		((@`_.PackageName` : PackageNamePropMatcher)
		///		& (@`_.UseProjectReference` : UseProjectReferencePropMatcher)
		///		& (@`_.Connection` : ConnectionPropMatcher)
		///		& (@`_.ParameterAssignments` : ParameterAssignmentsPropMatcher))
		///	)
		///	</remarks>
		public class DtsxExecutePackageTaskObjectDataMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Each OptionMatcher has two parts. Specified says whether the pattern expects the
			/// property to be present, and Matcher is consulted only when both the pattern and the
			/// node have a value.
			/// </summary>
			private OptionMatcher PackageNamePropMatcher;
			private OptionMatcher UseProjectReferencePropMatcher;
			private OptionMatcher ConnectionPropMatcher;
			/// <summary>
			/// Matches the ParameterAssignments list as a sequence of DtsxParameterAssignment
			/// elements rather than as one node.
			/// </summary>
			private ISeqMatcher<DtsxParameterAssignment> ParameterAssignmentsPropMatcher;

			/// <summary>
			/// All four matchers are stored as given. The three options drive the presence rule and
			/// the sequence matcher handles the list.
			/// </summary>
			public DtsxExecutePackageTaskObjectDataMatcher(OptionMatcher PackageNamePropMatcher, OptionMatcher UseProjectReferencePropMatcher, OptionMatcher ConnectionPropMatcher, ISeqMatcher<DtsxParameterAssignment> ParameterAssignmentsPropMatcher) 
			{
				this.PackageNamePropMatcher = PackageNamePropMatcher;
				this.UseProjectReferencePropMatcher = UseProjectReferencePropMatcher;
				this.ConnectionPropMatcher = ConnectionPropMatcher;
				this.ParameterAssignmentsPropMatcher = ParameterAssignmentsPropMatcher;
			}

			/// <summary>
			/// Checks the three optional properties in order with the same three-way presence rule,
			/// then the assignment list. As in the other matchers, the first failure's own result
			/// is returned.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult result;
				if(compound is DtsxExecutePackageTaskObjectData) {
					DtsxExecutePackageTaskObjectData _ = (DtsxExecutePackageTaskObjectData) compound;
					result = new MatchResult(true);
					IMatchResult partialResult;
					if(_.PackageName.HasValue && this.PackageNamePropMatcher.Specified)
					{
						partialResult = this.PackageNamePropMatcher.Matcher.MatchCompound(_.PackageName.Value);
					}
					else if(!_.PackageName.HasValue && !this.PackageNamePropMatcher.Specified) partialResult = new MatchResult(true);
					else partialResult = MatchResult.Fail;
					if(!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					if(_.UseProjectReference.HasValue && this.UseProjectReferencePropMatcher.Specified)
					{
						partialResult = this.UseProjectReferencePropMatcher.Matcher.MatchCompound(_.UseProjectReference.Value);
					}
					else if(!_.UseProjectReference.HasValue && !this.UseProjectReferencePropMatcher.Specified) partialResult = new MatchResult(true);
					else partialResult = MatchResult.Fail;
					if(!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					if(_.Connection.HasValue && this.ConnectionPropMatcher.Specified)
					{
						partialResult = this.ConnectionPropMatcher.Matcher.MatchCompound(_.Connection.Value);
					}
					else if(!_.Connection.HasValue && !this.ConnectionPropMatcher.Specified) partialResult = new MatchResult(true);
					else partialResult = MatchResult.Fail;
					if(!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					// The sequence matcher is asked to match the list starting at position 0. Its
					// result is checked and combined exactly like a single property's.
					partialResult = this.ParameterAssignmentsPropMatcher.Match(0,  _.ParameterAssignments);
					if(!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
				}
				else result = MatchResult.Fail;
				return result;
			}

			/// <summary>
			/// Three optional levels nest around a final sequence level. A presence mismatch on any
			/// of the three ends the enumeration before anything is yielded, because the test does
			/// not depend on bindings.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentBindings = currBs;
				if(compound is DtsxExecutePackageTaskObjectData) {
					DtsxExecutePackageTaskObjectData _ = (DtsxExecutePackageTaskObjectData) compound;
					IEnumerable<IMatchResult> prop0_matcherSeq;
					if(_.PackageName.HasValue && this.PackageNamePropMatcher.Specified)
					{
						prop0_matcherSeq = this.PackageNamePropMatcher.Matcher.MultiMatchCompound(_.PackageName.Value, currentBindings, ctxt);
					}
					else if(!_.PackageName.HasValue && !this.PackageNamePropMatcher.Specified) prop0_matcherSeq = MatchResult.SingleElementSequence(currentBindings);
					else yield break;
					foreach(IMatchResult prop0_currentBindings in prop0_matcherSeq)
					{
						currentBindings = prop0_currentBindings;
					IEnumerable<IMatchResult> prop1_matcherSeq;
					if(_.UseProjectReference.HasValue && this.UseProjectReferencePropMatcher.Specified)
					{
						prop1_matcherSeq = this.UseProjectReferencePropMatcher.Matcher.MultiMatchCompound(_.UseProjectReference.Value, currentBindings, ctxt);
					}
					else if(!_.UseProjectReference.HasValue && !this.UseProjectReferencePropMatcher.Specified) prop1_matcherSeq = MatchResult.SingleElementSequence(currentBindings);
					else yield break;
					foreach(IMatchResult prop1_currentBindings in prop1_matcherSeq)
					{
						currentBindings = prop1_currentBindings;
					IEnumerable<IMatchResult> prop2_matcherSeq;
					if(_.Connection.HasValue && this.ConnectionPropMatcher.Specified)
					{
						prop2_matcherSeq = this.ConnectionPropMatcher.Matcher.MultiMatchCompound(_.Connection.Value, currentBindings, ctxt);
					}
					else if(!_.Connection.HasValue && !this.ConnectionPropMatcher.Specified) prop2_matcherSeq = MatchResult.SingleElementSequence(currentBindings);
					else yield break;
					foreach(IMatchResult prop2_currentBindings in prop2_matcherSeq)
					{
						currentBindings = prop2_currentBindings;
					// The sequence matcher's MultiMatch starts at position 0 and receives the
					// bindings from the three option levels. Each alternative it yields is a
					// complete match of the node.
					foreach(IMatchResult prop3_currentBindings in this.ParameterAssignmentsPropMatcher.MultiMatch(0,  _.ParameterAssignments, currentBindings, ctxt))
					{
					currentBindings = prop3_currentBindings;
						yield return currentBindings;
					}
					}
					}
					}
				}
			}

			/// <summary>
			/// Writes four clauses joined by &amp;. The assignment clause's text comes from the
			/// sequence matcher's own GenerateMatchinePattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("DtsxExecutePackageTaskObjectData _");
				builder.Append(":");
				builder.Append(" ");
				builder.Append("(");
				builder.Append("(");
				builder.Append("@`_.PackageName`");
				builder.Append(" :");
				this.PackageNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.UseProjectReference`");
				builder.Append(" :");
				this.UseProjectReferencePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Connection`");
				builder.Append(" :");
				this.ConnectionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ParameterAssignments`");
				builder.Append(" :");
				this.ParameterAssignmentsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// These two appends close the clause group and then the whole pattern, balancing
				// the two opened at the start.
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// A matcher for 'DtsxParameterAssignment' instances.
		/// </summary>
		/// <remarks>
		///	(
		///	DtsxParameterAssignment _:
		///		((@`_.ParameterName` : ParameterNamePropMatcher)
		///		& (@`_.BindedVariableOrParameterName` : BindedVariableOrParameterNamePropMatcher))
		///	)
		///	</remarks>
		public class DtsxParameterAssignmentMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Both properties are required and are matched as compound nodes, with no presence
			/// check.
			/// </summary>
			private IMatcher ParameterNamePropMatcher;
			private IMatcher BindedVariableOrParameterNamePropMatcher;

			/// <summary>
			/// Both matchers are stored as given. ParameterName is always tried first, then
			/// BindedVariableOrParameterName.
			/// </summary>
			public DtsxParameterAssignmentMatcher(IMatcher ParameterNamePropMatcher, IMatcher BindedVariableOrParameterNamePropMatcher) {
				this.ParameterNamePropMatcher = ParameterNamePropMatcher;
				this.BindedVariableOrParameterNamePropMatcher = BindedVariableOrParameterNamePropMatcher;
			}

			/// <summary>
			/// A failed ParameterName result is returned without looking at the bound name.
			/// Otherwise both results are combined onto an initial success.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult result;
				if(compound is DtsxParameterAssignment) {
					DtsxParameterAssignment _ = (DtsxParameterAssignment) compound;
					result = new MatchResult(true);
					IMatchResult partialResult;
					partialResult = this.ParameterNamePropMatcher.MatchCompound(_.ParameterName);
					if(!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
					partialResult = this.BindedVariableOrParameterNamePropMatcher.MatchCompound(_.BindedVariableOrParameterName);
					if(!partialResult.Success) return partialResult;
					result = result.Combine(partialResult);
				}
				else result = MatchResult.Fail;
				return result;
			}

			/// <summary>
			/// Two nested loops. Each ParameterName alternative is paired with every alternative
			/// the second matcher yields from those bindings, so two times three alternatives give
			/// six results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentBindings = currBs;
				// A non-matching compound type yields an empty sequence, not a failure value.
				if(compound is DtsxParameterAssignment) {
					DtsxParameterAssignment _ = (DtsxParameterAssignment) compound;
					foreach(IMatchResult prop0_currentBindings in this.ParameterNamePropMatcher.MultiMatchCompound(_.ParameterName, currentBindings, ctxt))
					{
					currentBindings = prop0_currentBindings;
					foreach(IMatchResult prop1_currentBindings in this.BindedVariableOrParameterNamePropMatcher.MultiMatchCompound(_.BindedVariableOrParameterName, currentBindings, ctxt))
					{
					currentBindings = prop1_currentBindings;
						yield return currentBindings;
					}
					}
				}
			}

			/// <summary>
			/// With sub-patterns A and B, this writes "(DtsxParameterAssignment _:
			/// ((@`_.ParameterName` :A)&amp;(@`_.BindedVariableOrParameterName` :B)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("DtsxParameterAssignment _");
				builder.Append(":");
				builder.Append(" ");
				builder.Append("(");
				builder.Append("(");
				builder.Append("@`_.ParameterName`");
				builder.Append(" :");
				this.ParameterNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.BindedVariableOrParameterName`");
				builder.Append(" :");
				this.BindedVariableOrParameterNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// A matcher for 'DtsxExpressionTaskObjectData' instances.
		/// </summary>
		/// <remarks>
		///	(
		///	DtsxExpressionTaskObjectData _:
		///		((@`_.Expression` : ExpressionPropMatcher))
		///	)
		///	</remarks>
		public partial class DtsxExpressionTaskObjectDataMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Holds the matcher for the Expression property. Like the other required properties in
			/// this file, it is not wrapped in an option.
			/// </summary>
			private IMatcher ExpressionPropMatcher;

			/// <summary>
			/// The matcher is stored as given, with no null check.
			/// </summary>
			public DtsxExpressionTaskObjectDataMatcher(IMatcher ExpressionPropMatcher) {
				this.ExpressionPropMatcher = ExpressionPropMatcher;
			}
		}

	}
}
