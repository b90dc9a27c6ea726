/*
 * Builds and runs structural matchers for two kinds of AST nodes, a transformation and a transform
 * field. The transformation matcher writes a textual pattern for its node into a shared
 * StringBuilder. It binds the node as `_` and joins one parenthesised group per property with "&".
 * Each group's contents come from that property's own matcher. The transform-field matcher holds
 * one sub-matcher per property and tests a candidate node against them in a fixed order, returning
 * at the first failure. Otherwise it returns the merged result of every check.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
	/// <summary>
	/// This is an abstract matcher being generated as an alternative evalutor for the ASTs.
	/// </summary>
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class InfPcTransformationMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Appends text shaped like "(InfPcTransformation _: ((@`_.Name` :&lt;name
			/// pattern&gt;)&amp;(@`_.Type` :&lt;type pattern&gt;)&amp;...))". Each property matcher
			/// appends its own pattern into the same builder between the label and the closing
			/// parenthesis. The order of the Append calls therefore fixes the order of the groups
			/// in the output. Moving one call without moving its neighbours unbalances the
			/// parentheses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// Opens the outermost group, names the node type and binds the matched node to
				// `_`. The colon then opens the group that holds all property constraints.
				builder.Append("(");
				builder.Append("InfPcTransformation _");
				builder.Append(": (");
				// Each property gets its own parenthesised group, so whatever a sub-matcher
				// appends stays scoped to that one property.
				builder.Append("(");
				// The backquoted label refers to the Name property of the node bound as `_`. The
				// sub-pattern that follows describes what that property must match.
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// "&" joins consecutive property groups. It goes only between groups, so the last
				// group, ExprMacroDependencies, is not followed by one.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Type` :");
				TypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Description` :");
				DescriptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ObjectVersion` :");
				ObjectVersionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Reusable` :");
				ReusablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.IsVsamNormalizer` :");
				IsVsamNormalizerPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.RefSourceName` :");
				RefSourceNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.RefDbdName` :");
				RefDbdNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TemplateId` :");
				TemplateIdPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TemplateName` :");
				TemplateNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Parent` :");
				ParentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ParentType` :");
				ParentTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.VersionNumber` :");
				VersionNumberPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ComponentVersion` :");
				ComponentVersionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CrcValue` :");
				CrcValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				// The collection-valued properties such as Groups, SourceFields and
				// TransformFields use the same group-and-label shape as scalar ones. Any
				// difference lies in what their matchers append.
				builder.Append("@`_.Groups` :");
				GroupsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SourceFields` :");
				SourceFieldsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TransformFields` :");
				TransformFieldsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TableAttributes` :");
				TableAttributesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.InitProps` :");
				InitPropsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.MetadataExtensions` :");
				MetadataExtensionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TransformFieldAttrDefs` :");
				TransformFieldAttrDefsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.FieldDependencies` :");
				FieldDependenciesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.FlatFile` :");
				FlatFilePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				// This is the final property group. After it come only the closing parentheses,
				// with no trailing "&".
				builder.Append("@`_.ExprMacroDependencies` :");
				ExprMacroDependenciesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// The first ")" closes the constraint group opened after the colon. The second
				// closes the outermost group opened at the start, which balances the whole
				// pattern.
				builder.Append(")");
				builder.Append(")");
			}

		}

		public partial class InfPcTransformFieldMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Four properties (Name, DataType, PortType, Precision) use plain IMatcher and are
			/// always tested. Twenty use OptionMatcher, and TransformFieldAttrs uses a sequence
			/// matcher.
			/// </summary>
			IMatcher NamePropMatcher;
			IMatcher DataTypePropMatcher;
			IMatcher PortTypePropMatcher;
			IMatcher PrecisionPropMatcher;
			/// <summary>
			/// OptionMatcher fields carry a Specified flag together with an inner Matcher. Match
			/// reads both: Specified says whether the property must be present, and Matcher is
			/// applied to the value only when both sides have one.
			/// </summary>
			OptionMatcher DescriptionPropMatcher;
			OptionMatcher ScalePropMatcher;
			OptionMatcher PictureTextPropMatcher;
			OptionMatcher DefaultValuePropMatcher;
			OptionMatcher ExpressionPropMatcher;
			OptionMatcher ExpressionTypePropMatcher;
			OptionMatcher ExpressionDescriptionPropMatcher;
			OptionMatcher FieldNumberPropMatcher;
			OptionMatcher RefSourceFieldPropMatcher;
			OptionMatcher MappletGroupPropMatcher;
			OptionMatcher RefFieldPropMatcher;
			OptionMatcher RefTransformationPropMatcher;
			OptionMatcher RefInstanceTypePropMatcher;
			OptionMatcher SequenceGeneratorValuePropMatcher;
			OptionMatcher GroupPropMatcher;
			OptionMatcher OutputGroupPropMatcher;
			OptionMatcher IsSortKeyPropMatcher;
			OptionMatcher SortDirectionPropMatcher;
			OptionMatcher IgnoreNullInputsPropMatcher;
			OptionMatcher IgnoreInComparePropMatcher;
			/// <summary>
			/// Matches the TransformFieldAttrs collection of name/value pairs as a sequence instead
			/// of as a single compound.
			/// </summary>
			ISeqMatcher<InfPcNameValuePair> TransformFieldAttrsPropMatcher;
			/// <summary>
			/// Stores each argument unchanged in the field of the same name, with no null checks. A
			/// null sub-matcher is only noticed when Match reaches it and calls a member on it.
			/// </summary>
			public InfPcTransformFieldMatcher(IMatcher NamePropMatcher, IMatcher DataTypePropMatcher, IMatcher PortTypePropMatcher, IMatcher PrecisionPropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher ScalePropMatcher, OptionMatcher PictureTextPropMatcher, OptionMatcher DefaultValuePropMatcher, OptionMatcher ExpressionPropMatcher, OptionMatcher ExpressionTypePropMatcher, OptionMatcher ExpressionDescriptionPropMatcher, OptionMatcher FieldNumberPropMatcher, OptionMatcher RefSourceFieldPropMatcher, OptionMatcher MappletGroupPropMatcher, OptionMatcher RefFieldPropMatcher, OptionMatcher RefTransformationPropMatcher, OptionMatcher RefInstanceTypePropMatcher, OptionMatcher SequenceGeneratorValuePropMatcher, OptionMatcher GroupPropMatcher, OptionMatcher OutputGroupPropMatcher, OptionMatcher IsSortKeyPropMatcher, OptionMatcher SortDirectionPropMatcher, OptionMatcher IgnoreNullInputsPropMatcher, OptionMatcher IgnoreInComparePropMatcher, ISeqMatcher<InfPcNameValuePair> TransformFieldAttrsPropMatcher)
			: base()
			{
				this.NamePropMatcher = NamePropMatcher;
				this.DataTypePropMatcher = DataTypePropMatcher;
				this.PortTypePropMatcher = PortTypePropMatcher;
				this.PrecisionPropMatcher = PrecisionPropMatcher;
				this.DescriptionPropMatcher = DescriptionPropMatcher;
				this.ScalePropMatcher = ScalePropMatcher;
				this.PictureTextPropMatcher = PictureTextPropMatcher;
				this.DefaultValuePropMatcher = DefaultValuePropMatcher;
				this.ExpressionPropMatcher = ExpressionPropMatcher;
				this.ExpressionTypePropMatcher = ExpressionTypePropMatcher;
				this.ExpressionDescriptionPropMatcher = ExpressionDescriptionPropMatcher;
				this.FieldNumberPropMatcher = FieldNumberPropMatcher;
				this.RefSourceFieldPropMatcher = RefSourceFieldPropMatcher;
				this.MappletGroupPropMatcher = MappletGroupPropMatcher;
				this.RefFieldPropMatcher = RefFieldPropMatcher;
				this.RefTransformationPropMatcher = RefTransformationPropMatcher;
				this.RefInstanceTypePropMatcher = RefInstanceTypePropMatcher;
				this.SequenceGeneratorValuePropMatcher = SequenceGeneratorValuePropMatcher;
				this.GroupPropMatcher = GroupPropMatcher;
				this.OutputGroupPropMatcher = OutputGroupPropMatcher;
				this.IsSortKeyPropMatcher = IsSortKeyPropMatcher;
				this.SortDirectionPropMatcher = SortDirectionPropMatcher;
				this.IgnoreNullInputsPropMatcher = IgnoreNullInputsPropMatcher;
				this.IgnoreInComparePropMatcher = IgnoreInComparePropMatcher;
				this.TransformFieldAttrsPropMatcher = TransformFieldAttrsPropMatcher;
			}

			/// <summary>
			/// Tests the node's type first, then runs the sub-matchers in declaration order: the
			/// four required properties, the twenty optional ones, then the attribute sequence. The
			/// first failing sub-result is returned as is. Later matchers are not run, and the
			/// results gathered so far are discarded.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				// Any node that is not an InfPcTransformField, including null, goes to the else
				// branch and fails without touching any sub-matcher.
				if(compound is InfPcTransformField)
				{
					IMatchResult _result;
					var element = (InfPcTransformField)compound;
					// Seeded with a successful result so the first Combine has something to merge
					// into. Each passing sub-result is merged in turn.
					IMatchResult result = new MatchResult(true);
					// Required properties are passed straight to their matcher. That matcher alone
					// decides whether the value, whatever it is, is acceptable.
					_result = NamePropMatcher.MatchCompound(element.Name);
					// Returns the failing sub-result itself rather than MatchResult.Fail or the
					// merged result. The caller therefore sees the failure that the specific
					// sub-matcher produced.
					if (!_result.Success) return _result;
					result = result.Combine(_result);
					_result = DataTypePropMatcher.MatchCompound(element.DataType);
					if (!_result.Success) return _result;
					result = result.Combine(_result);
					_result = PortTypePropMatcher.MatchCompound(element.PortType);
					if (!_result.Success) return _result;
					result = result.Combine(_result);
					_result = PrecisionPropMatcher.MatchCompound(element.Precision);
					if (!_result.Success) return _result;
					result = result.Combine(_result);
					// For optional properties, presence on the node must agree with Specified on
					// the matcher. If both are present, the inner matcher decides on the value. If
					// both are absent, the check succeeds. A mismatch fails: for example, a field
					// with a Description checked by an unspecified matcher gives MatchResult.Fail,
					// and so does a field without one checked by a specified matcher.
					if (element.Description.HasValue && DescriptionPropMatcher.Specified)
						_result = DescriptionPropMatcher.Matcher.MatchCompound(element.Description.Value);
					else if (!element.Description.HasValue && !DescriptionPropMatcher.Specified)
						_result = new MatchResult(true);
					else
						_result = MatchResult.Fail;
					if (!_result.Success) return _result;
					result = result.Combine(_result);
					// Same presence rule as Description. An absent Scale passes only when the
					// matcher leaves Scale unspecified.
					if (element.Scale.HasValue && ScalePropMatcher.Specified)
						_result = ScalePropMatcher.Matcher.MatchCompound(element.Scale.Value);
					else if (!element.Scale.HasValue && !ScalePropMatcher.Specified)
						_result = new MatchResult(true);
					else
						_result = MatchResult.Fail;
					if (!_result.Success) return _result;
					result = result.Combine(_result);
					if (element.PictureText.HasValue && PictureTextPropMatcher.Specified)
						_result = PictureTextPropMatcher.Matcher.MatchCompound(element.PictureText.Value);
					else if (!element.PictureText.HasValue && !PictureTextPropMatcher.Specified)
						_result = new MatchResult(true);
					else
						_result = MatchResult.Fail;
					if (!_result.Success) return _result;
					result = result.Combine(_result);
					if (element.DefaultValue.HasValue && DefaultValuePropMatcher.Specified)
						_result = DefaultValuePropMatcher.Matcher.MatchCompound(element.DefaultValue.Value);
					else if (!element.DefaultValue.HasValue && !DefaultValuePropMatcher.Specified)
						_result = new MatchResult(true);
					else
						_result = MatchResult.Fail;
					if (!_result.Success) return _result;
					result = result.Combine(_result);
					// Expression follows the same rule. A field with no Expression value matches
					// only a matcher whose ExpressionPropMatcher is not Specified.
					if (element.Expression.HasValue && ExpressionPropMatcher.Specified)
						_result = ExpressionPropMatcher.Matcher.MatchCompound(element.Expression.Value);
					else if (!element.Expression.HasValue && !ExpressionPropMatcher.Specified)
						_result = new MatchResult(true);
					else
						_result = MatchResult.Fail;
					if (!_result.Success) return _result;
					result = result.Combine(_result);
					if (element.ExpressionType.HasValue && ExpressionTypePropMatcher.Specified)
						_result = ExpressionTypePropMatcher.Matcher.MatchCompound(element.ExpressionType.Value);
					else if (!element.ExpressionType.HasValue && !ExpressionTypePropMatcher.Specified)
						_result = new MatchResult(true);
					else
						_result = MatchResult.Fail;
					if (!_result.Success) return _result;
					result = result.Combine(_result);
					if (element.ExpressionDescription.HasValue && ExpressionDescriptionPropMatcher.Specified)
						_result = ExpressionDescriptionPropMatcher.Matcher.MatchCompound(element.ExpressionDescription.Value);
					else if (!element.ExpressionDescription.HasValue && !ExpressionDescriptionPropMatcher.Specified)
						_result = new MatchResult(true);
					else
						_result = MatchResult.Fail;
					if (!_result.Success) return _result;
					result = result.Combine(_result);
					// The same three-way presence check repeats for FieldNumber and each remaining
					// optional property. The only change is which property and which OptionMatcher
					// are read.
					if (element.FieldNumber.HasValue && FieldNumberPropMatcher.Specified)
						_result = FieldNumberPropMatcher.Matcher.MatchCompound(element.FieldNumber.Value);
					else if (!element.FieldNumber.HasValue && !FieldNumberPropMatcher.Specified)
						_result = new MatchResult(true);
					else
						_result = MatchResult.Fail;
					if (!_result.Success) return _result;
					result = result.Combine(_result);
					if (element.RefSourceField.HasValue && RefSourceFieldPropMatcher.Specified)
						_result = RefSourceFieldPropMatcher.Matcher.MatchCompound(element.RefSourceField.Value);
					else if (!element.RefSourceField.HasValue && !RefSourceFieldPropMatcher.Specified)
						_result = new MatchResult(true);
					else
						_result = MatchResult.Fail;
					if (!_result.Success) return _result;
					result = result.Combine(_result);
					if (element.MappletGroup.HasValue && MappletGroupPropMatcher.Specified)
						_result = MappletGroupPropMatcher.Matcher.MatchCompound(element.MappletGroup.Value);
					else if (!element.MappletGroup.HasValue && !MappletGroupPropMatcher.Specified)
						_result = new MatchResult(true);
					else
						_result = MatchResult.Fail;
					if (!_result.Success) return _result;
					result = result.Combine(_result);
					if (element.RefField.HasValue && RefFieldPropMatcher.Specified)
						_result = RefFieldPropMatcher.Matcher.MatchCompound(element.RefField.Value);
					else if (!element.RefField.HasValue && !RefFieldPropMatcher.Specified)
						_result = new MatchResult(true);
					else
						_result = MatchResult.Fail;
					if (!_result.Success) return _result;
					result = result.Combine(_result);
					if (element.RefTransformation.HasValue && RefTransformationPropMatcher.Specified)
						_result = RefTransformationPropMatcher.Matcher.MatchCompound(element.RefTransformation.Value);
					else if (!element.RefTransformation.HasValue && !RefTransformationPropMatcher.Specified)
						_result = new MatchResult(true);
					else
						_result = MatchResult.Fail;
					if (!_result.Success) return _result;
					result = result.Combine(_result);
					if (element.RefInstanceType.HasValue && RefInstanceTypePropMatcher.Specified)
						_result = RefInstanceTypePropMatcher.Matcher.MatchCompound(element.RefInstanceType.Value);
					else if (!element.RefInstanceType.HasValue && !RefInstanceTypePropMatcher.Specified)
						_result = new MatchResult(true);
					else
						_result = MatchResult.Fail;
					if (!_result.Success) return _result;
					result = result.Combine(_result);
					if (element.SequenceGeneratorValue.HasValue && SequenceGeneratorValuePropMatcher.Specified)
						_result = SequenceGeneratorValuePropMatcher.Matcher.MatchCompound(element.SequenceGeneratorValue.Value);
					else if (!element.SequenceGeneratorValue.HasValue && !SequenceGeneratorValuePropMatcher.Specified)
						_result = new MatchResult(true);
					else
						_result = MatchResult.Fail;
					if (!_result.Success) return _result;
					result = result.Combine(_result);
					// Group and OutputGroup are checked separately, each against its own
					// OptionMatcher. Presence of one says nothing about the other.
					if (element.Group.HasValue && GroupPropMatcher.Specified)
						_result = GroupPropMatcher.Matcher.MatchCompound(element.Group.Value);
					else if (!element.Group.HasValue && !GroupPropMatcher.Specified)
						_result = new MatchResult(true);
					else
						_result = MatchResult.Fail;
					if (!_result.Success) return _result;
					result = result.Combine(_result);
					if (element.OutputGroup.HasValue && OutputGroupPropMatcher.Specified)
						_result = OutputGroupPropMatcher.Matcher.MatchCompound(element.OutputGroup.Value);
					else if (!element.OutputGroup.HasValue && !OutputGroupPropMatcher.Specified)
						_result = new MatchResult(true);
					else
						_result = MatchResult.Fail;
					if (!_result.Success) return _result;
					result = result.Combine(_result);
					// The sort-related properties IsSortKey and SortDirection are independent
					// optional checks. A field can pass with either one present and the other
					// absent, provided each matcher's Specified flag agrees.
					if (element.IsSortKey.HasValue && IsSortKeyPropMatcher.Specified)
						_result = IsSortKeyPropMatcher.Matcher.MatchCompound(element.IsSortKey.Value);
					else if (!element.IsSortKey.HasValue && !IsSortKeyPropMatcher.Specified)
						_result = new MatchResult(true);
					else
						_result = MatchResult.Fail;
					if (!_result.Success) return _result;
					result = result.Combine(_result);
					if (element.SortDirection.HasValue && SortDirectionPropMatcher.Specified)
						_result = SortDirectionPropMatcher.Matcher.MatchCompound(element.SortDirection.Value);
					else if (!element.SortDirection.HasValue && !SortDirectionPropMatcher.Specified)
						_result = new MatchResult(true);
					else
						_result = MatchResult.Fail;
					if (!_result.Success) return _result;
					result = result.Combine(_result);
					if (element.IgnoreNullInputs.HasValue && IgnoreNullInputsPropMatcher.Specified)
						_result = IgnoreNullInputsPropMatcher.Matcher.MatchCompound(element.IgnoreNullInputs.Value);
					else if (!element.IgnoreNullInputs.HasValue && !IgnoreNullInputsPropMatcher.Specified)
						_result = new MatchResult(true);
					else
						_result = MatchResult.Fail;
					if (!_result.Success) return _result;
					result = result.Combine(_result);
					if (element.IgnoreInCompare.HasValue && IgnoreInComparePropMatcher.Specified)
						_result = IgnoreInComparePropMatcher.Matcher.MatchCompound(element.IgnoreInCompare.Value);
					else if (!element.IgnoreInCompare.HasValue && !IgnoreInComparePropMatcher.Specified)
						_result = new MatchResult(true);
					else
						_result = MatchResult.Fail;
					if (!_result.Success) return _result;
					result = result.Combine(_result);
					// Starts the sequence matcher at position 0 over the node's
					// TransformFieldAttrs. This runs only after all twenty-four property checks
					// have passed.
					_result = TransformFieldAttrsPropMatcher.Match(0, element.TransformFieldAttrs);
					if (!_result.Success) return _result;
					result = result.Combine(_result);
					// Reached only when all twenty-five checks succeed. The returned value is the
					// seed merged with every sub-result in check order.
					return result;
				}
				else
				{
					// Type mismatch: returns the shared failure result with no detail from any
					// sub-matcher.
					return MatchResult.Fail;
				}
			}
		}
	}
}
