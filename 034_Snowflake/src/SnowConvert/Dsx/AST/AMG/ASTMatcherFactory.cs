/*
 * Builds the matcher objects for each DSX syntax-tree node type: every method takes one
 * sub-matcher per property of that node and wraps them in the matching nested class of
 * MatcherProcessor. Single-valued properties come in as OptionMatcher and list-valued properties
 * as ISeqMatcher over the element type, so callers compose a node pattern bottom-up from property
 * patterns. The class keeps no state, so one instance can serve any number of calls.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Dsx.AST.AMG;

/// <summary>
/// Excluded from coverage measurement; each member is a one-line forward to a constructor, and all
/// are virtual so a subclass can swap in a different matcher for any node type.
/// </summary>
[ExcludeFromCodeCoverage]
public class ASTMatcherFactory {
  
	/// <summary>
	/// Binary and source blocks pair an identifier option with their content: BFields is a sequence
	/// of DsxProperty, while source content is a single option.
	/// </summary>
	public virtual IMatcher CreateDsxBpBinaryMatcher(OptionMatcher IdentifierPropMatcher, ISeqMatcher<DsxProperty> BFieldsPropMatcher) {
		return new MatcherProcessor.DsxBpBinaryMatcher(IdentifierPropMatcher, BFieldsPropMatcher);
	}
	public virtual IMatcher CreateDsxBpSourceMatcher(OptionMatcher IdentifierPropMatcher, OptionMatcher SourceContentPropMatcher) {
		return new MatcherProcessor.DsxBpSourceMatcher(IdentifierPropMatcher, SourceContentPropMatcher);
	}
	public virtual IMatcher CreateDsxCommentMatcher(OptionMatcher TextPropMatcher) {
		return new MatcherProcessor.DsxCommentMatcher(TextPropMatcher);
	}
	/// <summary>
	/// The exec job is the only node here taking three sequences, and the arguments are passed to
	/// the constructor in the same order: properties, records, then comment lines.
	/// </summary>
	public virtual IMatcher CreateDsxExecJobMatcher(ISeqMatcher<DsxProperty> PropertiesPropMatcher, ISeqMatcher<DsxRecord> RecordsPropMatcher, ISeqMatcher<DsxComment> CommentLinesPropMatcher) {
		return new MatcherProcessor.DsxExecJobMatcher(PropertiesPropMatcher, RecordsPropMatcher, CommentLinesPropMatcher);
	}
	public virtual IMatcher CreateDsxHeaderMatcher(ISeqMatcher<DsxProperty> PropertiesPropMatcher) {
		return new MatcherProcessor.DsxHeaderMatcher(PropertiesPropMatcher);
	}
	public virtual IMatcher CreateDsxJobMatcher(ISeqMatcher<DsxProperty> TopLevelPropertiesPropMatcher, ISeqMatcher<DsxRecord> RecordsPropMatcher) {
		return new MatcherProcessor.DsxJobMatcher(TopLevelPropertiesPropMatcher, RecordsPropMatcher);
	}
	public virtual IMatcher CreateDsxParameterSetsMatcher(ISeqMatcher<DsxRecord> RecordsPropMatcher) {
		return new MatcherProcessor.DsxParameterSetsMatcher(RecordsPropMatcher);
	}
	/// <summary>
	/// The name matcher is a plain IMatcher rather than an OptionMatcher, unlike the terminator
	/// block and value, which are options.
	/// </summary>
	public virtual IMatcher CreateDsxPropertyMatcher(IMatcher NamePropMatcher, OptionMatcher TerminatorBlockPropMatcher, OptionMatcher ValuePropMatcher) {
		return new MatcherProcessor.DsxPropertyMatcher(NamePropMatcher, TerminatorBlockPropMatcher, ValuePropMatcher);
	}
	/// <summary>
	/// Record elements are matched as a sequence of IDsxRecordMember, so one pattern can cover the
	/// mixed members a record holds.
	/// </summary>
	public virtual IMatcher CreateDsxRecordMatcher(ISeqMatcher<IDsxRecordMember> ElementsPropMatcher) {
		return new MatcherProcessor.DsxRecordMatcher(ElementsPropMatcher);
	}
	public virtual IMatcher CreateDsxRoutinesMatcher(ISeqMatcher<DsxRecord> RecordsPropMatcher) {
		return new MatcherProcessor.DsxRoutinesMatcher(RecordsPropMatcher);
	}
	public virtual IMatcher CreateDsxScriptMatcher(OptionMatcher IdentifierPropMatcher, OptionMatcher ScriptContentPropMatcher) {
		return new MatcherProcessor.DsxScriptMatcher(IdentifierPropMatcher, ScriptContentPropMatcher);
	}
	public virtual IMatcher CreateDsxSharedContainerMatcher(ISeqMatcher<DsxProperty> TopLevelPropertiesPropMatcher, ISeqMatcher<DsxRecord> RecordsPropMatcher) {
		return new MatcherProcessor.DsxSharedContainerMatcher(TopLevelPropertiesPropMatcher, RecordsPropMatcher);
	}
	public virtual IMatcher CreateDsxStageTypesMatcher(ISeqMatcher<DsxRecord> RecordsPropMatcher) {
		return new MatcherProcessor.DsxStageTypesMatcher(RecordsPropMatcher);
	}
	public virtual IMatcher CreateDsxSubRecordMatcher(ISeqMatcher<DsxProperty> PropertiesPropMatcher) {
		return new MatcherProcessor.DsxSubRecordMatcher(PropertiesPropMatcher);
	}
	public virtual IMatcher CreateDsxTableDefsMatcher(ISeqMatcher<DsxRecord> RecordsPropMatcher) {
		return new MatcherProcessor.DsxTableDefsMatcher(RecordsPropMatcher);
	}
	public virtual IMatcher CreateDsxTerminatorBlockMatcher(OptionMatcher ContentPropMatcher) {
		return new MatcherProcessor.DsxTerminatorBlockMatcher(ContentPropMatcher);
	}
	/// <summary>
	/// The unit is the root pattern: its only property is the sequence of top-level elements.
	/// </summary>
	public virtual IMatcher CreateDsxUnitMatcher(ISeqMatcher<DsxTopLevelElement> TopLevelElementsPropMatcher) {
		return new MatcherProcessor.DsxUnitMatcher(TopLevelElementsPropMatcher);
	}
}
