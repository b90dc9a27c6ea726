/*
 * Builds the matcher objects used to match nodes of the InfPc AST. Each public virtual method
 * takes one matcher per property of a node type and returns a new nested matcher class from
 * MatcherProcessor, passing the arguments on in the order received and adding no checks of its
 * own. The class holds no fields, so calls may come in any order and each call yields a fresh
 * instance. Property slots are typed IMatcher, OptionMatcher or ISeqMatcher<T>, where T is a node
 * type, and that typing decides what a caller may pass to each slot. Because every method is
 * virtual, a subclass can replace the matcher built for one node type while the other methods keep
 * their behavior.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.InfPc.AST.AMG;

/// <summary>
/// The attribute only keeps this class out of code-coverage reports. The class carries no state, so
/// one instance can serve any number of callers, and a subclass inherits that.
/// </summary>
[ExcludeFromCodeCoverage]
public class ASTMatcherFactory
{
    
	/// <summary>
	/// Builds an InfPcAttributeMatcher from Name, Value and PartitionName. Name and Value are both
	/// IMatcher, so swapping them still compiles; only the argument order, which the return below
	/// mirrors, decides which constructor slot each one reaches. PartitionName alone takes an
	/// OptionMatcher.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcAttributeMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PartitionNamePropMatcher)
	{
		// A null argument is not caught here; it reaches the constructor exactly as given, and
		// whatever that constructor does with it is what the caller gets.
		return new MatcherProcessor.InfPcAttributeMatcher(NamePropMatcher, ValuePropMatcher, PartitionNamePropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcConfigMatcher. Name is the only IMatcher slot; Description, IsDefault and
	/// VersionNumber take OptionMatcher, and Attributes takes a sequence matcher over
	/// InfPcAttribute. The three OptionMatcher slots are adjacent and share a type, so their order
	/// must be kept by hand.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcConfigMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsDefaultPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher VersionNumberPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcAttribute> AttributesPropMatcher)
	{
		return new MatcherProcessor.InfPcConfigMatcher(NamePropMatcher, DescriptionPropMatcher, IsDefaultPropMatcher, VersionNumberPropMatcher, AttributesPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcConfigReferenceMatcher from RefObjectName and Type, both IMatcher, followed
	/// by a sequence matcher over InfPcAttribute. The attribute slot uses the same element type as
	/// the attribute slots of the config, connection reference, session and task builders.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcConfigReferenceMatcher(Zenletia.Common.Tools.Matching.IMatcher RefObjectNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcAttribute> AttributesPropMatcher)
	{
		return new MatcherProcessor.InfPcConfigReferenceMatcher(RefObjectNamePropMatcher, TypePropMatcher, AttributesPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcConnectionReferenceMatcher from nine matchers: five IMatcher slots running
	/// from CnxRefName to ConnectionName, then PartitionName, Variable and ComponentVersion as
	/// OptionMatcher, then Attributes as a sequence over InfPcAttribute. The five IMatcher slots
	/// can be permuted without a compile error.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcConnectionReferenceMatcher(Zenletia.Common.Tools.Matching.IMatcher CnxRefNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ConnectionTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ConnectionSubTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ConnectionNumberPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ConnectionNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PartitionNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher VariablePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ComponentVersionPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcAttribute> AttributesPropMatcher)
	{
		return new MatcherProcessor.InfPcConnectionReferenceMatcher(CnxRefNamePropMatcher, ConnectionTypePropMatcher, ConnectionSubTypePropMatcher, ConnectionNumberPropMatcher, ConnectionNamePropMatcher, PartitionNamePropMatcher, VariablePropMatcher, ComponentVersionPropMatcher, AttributesPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcConnectorMatcher from six IMatcher slots: the from side (instance, instance
	/// type, field) first, then the to side in the same pattern. All six share one type, so any
	/// reordering compiles; for example, passing ToField third and FromField last would quietly
	/// place them in each other's constructor slots.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcConnectorMatcher(Zenletia.Common.Tools.Matching.IMatcher FromInstancePropMatcher, Zenletia.Common.Tools.Matching.IMatcher FromInstanceTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher FromFieldPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ToInstancePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ToInstanceTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ToFieldPropMatcher)
	{
		return new MatcherProcessor.InfPcConnectorMatcher(FromInstancePropMatcher, FromInstanceTypePropMatcher, FromFieldPropMatcher, ToInstancePropMatcher, ToInstanceTypePropMatcher, ToFieldPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcConWfRunInfoMatcher from two OptionMatcher slots, ConWfRunInstName then
	/// ConWfParamFile. Because the slots share a type, their order here is the only thing that
	/// keeps them apart.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcConWfRunInfoMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ConWfRunInstNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ConWfParamFilePropMatcher)
	{
		return new MatcherProcessor.InfPcConWfRunInfoMatcher(ConWfRunInstNamePropMatcher, ConWfParamFilePropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcCustomMatcher. DailyFrequency is an IMatcher and Repeat is an OptionMatcher,
	/// so the two cannot be swapped without a compile error. The CreateInfPcDailyFrequencyMatcher
	/// and CreateInfPcRepeatMatcher builders produce matchers named for these two properties.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcCustomMatcher(Zenletia.Common.Tools.Matching.IMatcher DailyFrequencyPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RepeatPropMatcher)
	{
		return new MatcherProcessor.InfPcCustomMatcher(DailyFrequencyPropMatcher, RepeatPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcDailyFrequencyMatcher from Hours, Minutes and RunOnce, all typed
	/// OptionMatcher. Hours and Minutes also appear, in the same relative order, in the recurring
	/// builder further down, which starts with a Days slot.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcDailyFrequencyMatcher(Zenletia.Common.Tools.Matching.OptionMatcher HoursPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher MinutesPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RunOncePropMatcher)
	{
		return new MatcherProcessor.InfPcDailyFrequencyMatcher(HoursPropMatcher, MinutesPropMatcher, RunOncePropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcEndOptionsMatcher. EndType is the only IMatcher; EndOn, EndAfter and
	/// RunForever follow as OptionMatcher. A matcher built here can be passed on as the EndOptions
	/// argument of the schedule info builder.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcEndOptionsMatcher(Zenletia.Common.Tools.Matching.IMatcher EndTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher EndOnPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher EndAfterPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RunForeverPropMatcher)
	{
		return new MatcherProcessor.InfPcEndOptionsMatcher(EndTypePropMatcher, EndOnPropMatcher, EndAfterPropMatcher, RunForeverPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcErpSrcInfoMatcher from a single OptionMatcher for SeblSrcInfo; the sebl
	/// source info builder further down is the one that produces a matcher under that name.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcErpSrcInfoMatcher(Zenletia.Common.Tools.Matching.OptionMatcher SeblSrcInfoPropMatcher)
	{
		return new MatcherProcessor.InfPcErpSrcInfoMatcher(SeblSrcInfoPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcExprMacroMatcher from ten matchers. Name and Expression are IMatcher, the six
	/// slots between and after them are OptionMatcher, and two sequence slots close the list:
	/// MacroArguments over InfPcMacroArgument, then MacroDependencies over InfPcNamedElement.
	/// Expression sits between Prototype and MacroType, so the IMatcher slots are not grouped
	/// together.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcExprMacroMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ObjectVersionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PrototypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ExpressionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher MacroTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReturnTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher VersionNumberPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcMacroArgument> MacroArgumentsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcNamedElement> MacroDependenciesPropMatcher)
	{
		return new MatcherProcessor.InfPcExprMacroMatcher(NamePropMatcher, DescriptionPropMatcher, ObjectVersionPropMatcher, PrototypePropMatcher, ExpressionPropMatcher, MacroTypePropMatcher, ReturnTypePropMatcher, VersionNumberPropMatcher, MacroArgumentsPropMatcher, MacroDependenciesPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcFieldDependencyMatcher from InputField and OutputField, both IMatcher. Their
	/// shared type means a reversed call compiles and simply hands the constructor the two matchers
	/// the other way round.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcFieldDependencyMatcher(Zenletia.Common.Tools.Matching.IMatcher InputFieldPropMatcher, Zenletia.Common.Tools.Matching.IMatcher OutputFieldPropMatcher)
	{
		return new MatcherProcessor.InfPcFieldDependencyMatcher(InputFieldPropMatcher, OutputFieldPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcFilterMatcher from DayOfMonth, Day and Occurrence, all OptionMatcher. A
	/// sequence of filters is what the repeat builder takes in its Filters slot.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcFilterMatcher(Zenletia.Common.Tools.Matching.OptionMatcher DayOfMonthPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DayPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OccurrencePropMatcher)
	{
		return new MatcherProcessor.InfPcFilterMatcher(DayOfMonthPropMatcher, DayPropMatcher, OccurrencePropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcFlatFileMatcher from 24 slots, every one typed OptionMatcher, so the compiler
	/// cannot catch any misordering. Neighbours with close names such as Delimited and Delimiters,
	/// or NullCharacter and NullCharType, are the easiest to swap by mistake. The return below
	/// lists the same 24 names in the same order, and any new slot must be added at the matching
	/// position in both places.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcFlatFileMatcher(Zenletia.Common.Tools.Matching.OptionMatcher FileNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FileTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DelimitedPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DelimitersPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RowDelimiterPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DelimitersInBinaryPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher QuoteCharacterPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NullCharacterPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NullCharTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher StageFileReinitPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher StageFilePersistPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RepeatablePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ConsecDelimitersAsOnePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher MultiDelimitersAsAndPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher StripTrailingBlanksPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PadBytesPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SkipLeadingBytesPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SkipTrailingBytesPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher LineSequentialPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher KeepEscapeCharPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ShiftSensitiveDataPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher EscapeCharacterPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SkipRowsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CodePagePropMatcher)
	{
		return new MatcherProcessor.InfPcFlatFileMatcher(FileNamePropMatcher, FileTypePropMatcher, DelimitedPropMatcher, DelimitersPropMatcher, RowDelimiterPropMatcher, DelimitersInBinaryPropMatcher, QuoteCharacterPropMatcher, NullCharacterPropMatcher, NullCharTypePropMatcher, StageFileReinitPropMatcher, StageFilePersistPropMatcher, RepeatablePropMatcher, ConsecDelimitersAsOnePropMatcher, MultiDelimitersAsAndPropMatcher, StripTrailingBlanksPropMatcher, PadBytesPropMatcher, SkipLeadingBytesPropMatcher, SkipTrailingBytesPropMatcher, LineSequentialPropMatcher, KeepEscapeCharPropMatcher, ShiftSensitiveDataPropMatcher, EscapeCharacterPropMatcher, SkipRowsPropMatcher, CodePagePropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcFolderMatcher from 26 slots: Name as IMatcher, six OptionMatcher slots from
	/// Description to Uuid, then 19 sequence slots. Each of the 19 sequence slots names a different
	/// element type, from InfPcSourceElement through InfPcMetadataExtension. Most of these element
	/// types have their own builder in this class, so a folder pattern is assembled from matchers
	/// made by the other methods.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcFolderMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SharedPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OwnerPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher GroupPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PermissionsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher UuidPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSourceElement> SourcesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcTarget> TargetsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcTransformation> TransformationsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcMapping> MappingsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcMapplet> MappletsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcShortcut> ShortcutsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSession> SessionsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcWorklet> WorkletsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcWorkflow> WorkflowsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcConfig> ConfigsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcScheduler> SchedulersPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcTask> TasksPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcExprMacro> ExprMacrosPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSessionExtension> SessionExtensionsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSessionComponent> SessionComponentsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcInstanceElement> InstancesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcConnectionReference> ConnectionReferencesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcAttribute> AttributesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher)
	{
		return new MatcherProcessor.InfPcFolderMatcher(NamePropMatcher, DescriptionPropMatcher, SharedPropMatcher, OwnerPropMatcher, GroupPropMatcher, PermissionsPropMatcher, UuidPropMatcher, SourcesPropMatcher, TargetsPropMatcher, TransformationsPropMatcher, MappingsPropMatcher, MappletsPropMatcher, ShortcutsPropMatcher, SessionsPropMatcher, WorkletsPropMatcher, WorkflowsPropMatcher, ConfigsPropMatcher, SchedulersPropMatcher, TasksPropMatcher, ExprMacrosPropMatcher, SessionExtensionsPropMatcher, SessionComponentsPropMatcher, InstancesPropMatcher, ConnectionReferencesPropMatcher, AttributesPropMatcher, MetadataExtensionsPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcGroupMatcher from Name, Description, Order, Type and Expression. Name, Order
	/// and Type are IMatcher, and Description and Expression are OptionMatcher, so the kinds
	/// alternate. Order and Type are adjacent IMatcher slots and can be swapped without any compile
	/// error.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcGroupMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher OrderPropMatcher, Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ExpressionPropMatcher)
	{
		return new MatcherProcessor.InfPcGroupMatcher(NamePropMatcher, DescriptionPropMatcher, OrderPropMatcher, TypePropMatcher, ExpressionPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcHashKeyMatcher from Name, typed IMatcher, and Group, typed OptionMatcher. A
	/// sequence of these is what the session transformation instance builder takes in its HashKeys
	/// slot.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcHashKeyMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher GroupPropMatcher)
	{
		return new MatcherProcessor.InfPcHashKeyMatcher(NamePropMatcher, GroupPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcInitPropMatcher. Name and Value are IMatcher; Description and UserDefined are
	/// OptionMatcher. UserDefined is an OptionMatcher here, but the workflow variable builder types
	/// its UserDefined slot as IMatcher, so matchers for that property are not interchangeable
	/// across the two builders.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcInitPropMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher UserDefinedPropMatcher)
	{
		return new MatcherProcessor.InfPcInitPropMatcher(NamePropMatcher, ValuePropMatcher, DescriptionPropMatcher, UserDefinedPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcInstanceElementMatcher from 14 slots: Name as IMatcher, nine OptionMatcher
	/// slots from Description to InstanceId, then four sequence slots. ExprMacroDependencies and
	/// AssociatedSourceInstances are both sequences over InfPcNamedElement, so swapping those two
	/// compiles. Type is an OptionMatcher here, unlike the IMatcher Type slots of the group, task
	/// and transformation builders.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcInstanceElementMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReusablePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TransformationTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TransformationNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DbdNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AssociatedDsqPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AssociatedDsqTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher InstanceIdPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcNameValuePair> TableAttributesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcNamedElement> ExprMacroDependenciesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcInitProp> InitPropsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcNamedElement> AssociatedSourceInstancesPropMatcher)
	{
		return new MatcherProcessor.InfPcInstanceElementMatcher(NamePropMatcher, DescriptionPropMatcher, TypePropMatcher, ReusablePropMatcher, TransformationTypePropMatcher, TransformationNamePropMatcher, DbdNamePropMatcher, AssociatedDsqPropMatcher, AssociatedDsqTypePropMatcher, InstanceIdPropMatcher, TableAttributesPropMatcher, ExprMacroDependenciesPropMatcher, InitPropsPropMatcher, AssociatedSourceInstancesPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcKeyRangeMatcher from Name as IMatcher, then StartRange, EndRange,
	/// SrcInstanceName and Group as OptionMatcher. StartRange and EndRange share a type and sit
	/// side by side, so a reversed range still compiles. Key range matchers feed the KeyRanges slot
	/// of the partition builder.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcKeyRangeMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher StartRangePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher EndRangePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SrcInstanceNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher GroupPropMatcher)
	{
		return new MatcherProcessor.InfPcKeyRangeMatcher(NamePropMatcher, StartRangePropMatcher, EndRangePropMatcher, SrcInstanceNamePropMatcher, GroupPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcLiteralMatcher around a single IMatcher for Value; it is the smallest builder
	/// in the class.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcLiteralMatcher(Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
	{
		return new MatcherProcessor.InfPcLiteralMatcher(ValuePropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcMacroArgumentMatcher from Name as IMatcher, then DataType, Precision, Scale
	/// and ArgOrder as OptionMatcher. Precision comes before Scale here, as in most builders in
	/// this class, but the sap variable builder near the end lists Scale first.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcMacroArgumentMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PrecisionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ScalePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ArgOrderPropMatcher)
	{
		return new MatcherProcessor.InfPcMacroArgumentMatcher(NamePropMatcher, DataTypePropMatcher, PrecisionPropMatcher, ScalePropMatcher, ArgOrderPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcMapDependencyMatcher from four IMatcher slots: FromInstance,
	/// FromInstanceType, ToInstance, ToInstanceType. They follow the connector builder's pattern
	/// without its two field slots, so a caller that moves between the two must drop FromField and
	/// ToField rather than shift everything by one.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcMapDependencyMatcher(Zenletia.Common.Tools.Matching.IMatcher FromInstancePropMatcher, Zenletia.Common.Tools.Matching.IMatcher FromInstanceTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ToInstancePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ToInstanceTypePropMatcher)
	{
		return new MatcherProcessor.InfPcMapDependencyMatcher(FromInstancePropMatcher, FromInstanceTypePropMatcher, ToInstancePropMatcher, ToInstanceTypePropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcMappingMatcher from 15 slots: Name as IMatcher, six OptionMatcher slots from
	/// Description to CrcValue, then eight sequence slots ending with MetadataExtensions and
	/// MappingVariables. The mapplet builder below uses a different order for its shared sequence
	/// slots, so code written for one cannot pass arguments positionally to the other.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcMappingMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ObjectVersionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsValidPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsProfileMappingPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher VersionNumberPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CrcValuePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcTransformation> TransformationsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcInstanceElement> InstancesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcConnector> ConnectorsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcMapDependency> MapDependenciesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcTargetLoadOrder> TargetLoadOrdersPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcErpInfo> ErpInfosPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcMappingVariable> MappingVariablesPropMatcher)
	{
		return new MatcherProcessor.InfPcMappingMatcher(NamePropMatcher, DescriptionPropMatcher, ObjectVersionPropMatcher, IsValidPropMatcher, IsProfileMappingPropMatcher, VersionNumberPropMatcher, CrcValuePropMatcher, TransformationsPropMatcher, InstancesPropMatcher, ConnectorsPropMatcher, MapDependenciesPropMatcher, TargetLoadOrdersPropMatcher, ErpInfosPropMatcher, MetadataExtensionsPropMatcher, MappingVariablesPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcMappingVariableMatcher. Name, DataType and Precision are IMatcher; the seven
	/// slots from Description to IsExpressionVariable are OptionMatcher. Description follows
	/// Precision here rather than Name, and Scale is an OptionMatcher while Precision is not, so
	/// the two cannot be swapped without a compile error.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcMappingVariableMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher PrecisionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ScalePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DefaultValuePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AggFunctionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher UserDefinedPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsParamPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsExpressionVariablePropMatcher)
	{
		return new MatcherProcessor.InfPcMappingVariableMatcher(NamePropMatcher, DataTypePropMatcher, PrecisionPropMatcher, DescriptionPropMatcher, ScalePropMatcher, DefaultValuePropMatcher, AggFunctionPropMatcher, UserDefinedPropMatcher, IsParamPropMatcher, IsExpressionVariablePropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcMappletMatcher from 12 slots: Name, five OptionMatcher slots, then six
	/// sequence slots. Compared with the mapping builder, it has no IsProfileMapping,
	/// MapDependencies or TargetLoadOrders slot, and it places MappingVariables before ErpInfos and
	/// MetadataExtensions instead of after them.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcMappletMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ObjectVersionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsValidPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher VersionNumberPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CrcValuePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcTransformation> TransformationsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcInstanceElement> InstancesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcConnector> ConnectorsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcMappingVariable> MappingVariablesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcErpInfo> ErpInfosPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher)
	{
		return new MatcherProcessor.InfPcMappletMatcher(NamePropMatcher, DescriptionPropMatcher, ObjectVersionPropMatcher, IsValidPropMatcher, VersionNumberPropMatcher, CrcValuePropMatcher, TransformationsPropMatcher, InstancesPropMatcher, ConnectorsPropMatcher, MappingVariablesPropMatcher, ErpInfosPropMatcher, MetadataExtensionsPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcMetadataExtensionMatcher from 13 slots. Name, VendorName, DomainName,
	/// DataType and Value are IMatcher and can be permuted among themselves without an error; the
	/// remaining eight, from MaxLength to ComponentVersion, are OptionMatcher. This builder has no
	/// sequence slot.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcMetadataExtensionMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher VendorNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher DomainNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher MaxLengthPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsShareReadPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsShareWritePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsClientVisiblePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsClientEditablePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsReusablePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ComponentVersionPropMatcher)
	{
		return new MatcherProcessor.InfPcMetadataExtensionMatcher(NamePropMatcher, VendorNamePropMatcher, DomainNamePropMatcher, DataTypePropMatcher, ValuePropMatcher, MaxLengthPropMatcher, DescriptionPropMatcher, IsShareReadPropMatcher, IsShareWritePropMatcher, IsClientVisiblePropMatcher, IsClientEditablePropMatcher, IsReusablePropMatcher, ComponentVersionPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcNamedElementMatcher from Name alone. InfPcNamedElement is the element type of
	/// several sequence slots in this class, among them target keywords, target index fields, macro
	/// dependencies and associated source instances.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcNamedElementMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher)
	{
		return new MatcherProcessor.InfPcNamedElementMatcher(NamePropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcNameValuePairMatcher from Name and Value, both IMatcher. InfPcNameValuePair
	/// is the element type behind the TableAttributes, FieldAttributes and TransformFieldAttrs
	/// sequence slots of other builders.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcNameValuePairMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
	{
		return new MatcherProcessor.InfPcNameValuePairMatcher(NamePropMatcher, ValuePropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcPartitionMatcher from Name as IMatcher, Description as OptionMatcher, and
	/// KeyRanges as a sequence over InfPcKeyRange, the node type produced by the key range builder
	/// above.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcPartitionMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcKeyRange> KeyRangesPropMatcher)
	{
		return new MatcherProcessor.InfPcPartitionMatcher(NamePropMatcher, DescriptionPropMatcher, KeyRangesPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcPowrmartMatcher. CreationDate and RepositoryVersion are IMatcher,
	/// Repositories is a sequence over InfPcRepository, and ParseFailureReason comes last as an
	/// OptionMatcher, after the sequence slot rather than before it as in most builders. Through
	/// Repositories, and the repository builder's Folders slot, this is the outermost node in the
	/// nesting these types describe.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcPowrmartMatcher(Zenletia.Common.Tools.Matching.IMatcher CreationDatePropMatcher, Zenletia.Common.Tools.Matching.IMatcher RepositoryVersionPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcRepository> RepositoriesPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ParseFailureReasonPropMatcher)
	{
		return new MatcherProcessor.InfPcPowrmartMatcher(CreationDatePropMatcher, RepositoryVersionPropMatcher, RepositoriesPropMatcher, ParseFailureReasonPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcRecurringMatcher from Days, Hours and Minutes, all OptionMatcher. Since all
	/// three share a type, a call that passes Hours first still compiles and hands the constructor
	/// the wrong unit in each slot.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcRecurringMatcher(Zenletia.Common.Tools.Matching.OptionMatcher DaysPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher HoursPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher MinutesPropMatcher)
	{
		return new MatcherProcessor.InfPcRecurringMatcher(DaysPropMatcher, HoursPropMatcher, MinutesPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcRepeatMatcher from Type and Interval as OptionMatcher and Filters as a
	/// sequence over InfPcFilter, whose matchers come from the filter builder above.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcRepeatMatcher(Zenletia.Common.Tools.Matching.OptionMatcher TypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IntervalPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcFilter> FiltersPropMatcher)
	{
		return new MatcherProcessor.InfPcRepeatMatcher(TypePropMatcher, IntervalPropMatcher, FiltersPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcRepositoryMatcher from Name as IMatcher, four OptionMatcher slots from
	/// DatabaseType to ParentRepository, and Folders as a sequence over InfPcFolder. This links the
	/// powrmart builder's Repositories slot to the folder builder.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcRepositoryMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DatabaseTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CodePagePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher VersionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ParentRepositoryPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcFolder> FoldersPropMatcher)
	{
		return new MatcherProcessor.InfPcRepositoryMatcher(NamePropMatcher, DatabaseTypePropMatcher, CodePagePropMatcher, VersionPropMatcher, ParentRepositoryPropMatcher, FoldersPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcResourceReferenceMatcher from Type and then Name, both IMatcher. Most
	/// builders here start with Name, but this one does not, so a caller following that habit would
	/// pass the two the other way round and the compiler would not object.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcResourceReferenceMatcher(Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher)
	{
		return new MatcherProcessor.InfPcResourceReferenceMatcher(TypePropMatcher, NamePropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcScheduleInfoMatcher from ScheduleType, StartOptions, ScheduleOptions and
	/// EndOptions, all OptionMatcher. ScheduleType is an OptionMatcher here but an IMatcher in the
	/// schedule options builder below, so a matcher prepared for one slot does not fit the other.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcScheduleInfoMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ScheduleTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher StartOptionsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ScheduleOptionsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher EndOptionsPropMatcher)
	{
		return new MatcherProcessor.InfPcScheduleInfoMatcher(ScheduleTypePropMatcher, StartOptionsPropMatcher, ScheduleOptionsPropMatcher, EndOptionsPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcScheduleOptionsMatcher from ScheduleType as IMatcher, then Recurring and
	/// Custom as OptionMatcher. Recurring and Custom match the names of the recurring and custom
	/// builders in this class.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcScheduleOptionsMatcher(Zenletia.Common.Tools.Matching.IMatcher ScheduleTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RecurringPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CustomPropMatcher)
	{
		return new MatcherProcessor.InfPcScheduleOptionsMatcher(ScheduleTypePropMatcher, RecurringPropMatcher, CustomPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSchedulerMatcher from Name, Description, Reusable, VersionNumber and
	/// ScheduleInfo. The kinds alternate: Name, Reusable and ScheduleInfo are IMatcher, while
	/// Description and VersionNumber are OptionMatcher, so a swap within either group compiles but
	/// one across groups does not.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSchedulerMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ReusablePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher VersionNumberPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ScheduleInfoPropMatcher)
	{
		return new MatcherProcessor.InfPcSchedulerMatcher(NamePropMatcher, DescriptionPropMatcher, ReusablePropMatcher, VersionNumberPropMatcher, ScheduleInfoPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSeblJoinMatcher from six slots, all IMatcher except OuterJoinRel in fourth
	/// place, which is an OptionMatcher. PkTable and FkTable are adjacent and share a type, as are
	/// SrcCol and DestCol, so each pair can be reversed without any compile error.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSeblJoinMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher PkTablePropMatcher, Zenletia.Common.Tools.Matching.IMatcher FkTablePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OuterJoinRelPropMatcher, Zenletia.Common.Tools.Matching.IMatcher SrcColPropMatcher, Zenletia.Common.Tools.Matching.IMatcher DestColPropMatcher)
	{
		return new MatcherProcessor.InfPcSeblJoinMatcher(NamePropMatcher, PkTablePropMatcher, FkTablePropMatcher, OuterJoinRelPropMatcher, SrcColPropMatcher, DestColPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSeblLinkMatcher from ten slots. The first nine, from Name to InterTable, are
	/// IMatcher; only PrimaryId, last, is an OptionMatcher. With nine same-typed slots in a row,
	/// argument order is the only guard against mixing up the many column and table matchers.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSeblLinkMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ParentBcPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ChildBcPropMatcher, Zenletia.Common.Tools.Matching.IMatcher DestBcBaseTablePropMatcher, Zenletia.Common.Tools.Matching.IMatcher SrcColPropMatcher, Zenletia.Common.Tools.Matching.IMatcher DestColPropMatcher, Zenletia.Common.Tools.Matching.IMatcher InterChildColPropMatcher, Zenletia.Common.Tools.Matching.IMatcher InterParentColPropMatcher, Zenletia.Common.Tools.Matching.IMatcher InterTablePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PrimaryIdPropMatcher)
	{
		return new MatcherProcessor.InfPcSeblLinkMatcher(NamePropMatcher, ParentBcPropMatcher, ChildBcPropMatcher, DestBcBaseTablePropMatcher, SrcColPropMatcher, DestColPropMatcher, InterChildColPropMatcher, InterParentColPropMatcher, InterTablePropMatcher, PrimaryIdPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSeblMvLinkMatcher from five IMatcher slots, BcName through SrcField, followed
	/// by PrimaryId as an OptionMatcher. It opens with BcName rather than Name.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSeblMvLinkMatcher(Zenletia.Common.Tools.Matching.IMatcher BcNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher MvLinkPropMatcher, Zenletia.Common.Tools.Matching.IMatcher DestLinkPropMatcher, Zenletia.Common.Tools.Matching.IMatcher DestBcPropMatcher, Zenletia.Common.Tools.Matching.IMatcher SrcFieldPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PrimaryIdPropMatcher)
	{
		return new MatcherProcessor.InfPcSeblMvLinkMatcher(BcNamePropMatcher, MvLinkPropMatcher, DestLinkPropMatcher, DestBcPropMatcher, SrcFieldPropMatcher, PrimaryIdPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSeblMvLinkRelMatcher from SrcMvLink and DestMvLink as OptionMatcher, then
	/// Field as IMatcher. The two link slots share a type and can be reversed without an error.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSeblMvLinkRelMatcher(Zenletia.Common.Tools.Matching.OptionMatcher SrcMvLinkPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DestMvLinkPropMatcher, Zenletia.Common.Tools.Matching.IMatcher FieldPropMatcher)
	{
		return new MatcherProcessor.InfPcSeblMvLinkRelMatcher(SrcMvLinkPropMatcher, DestMvLinkPropMatcher, FieldPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSeblSrcInfoMatcher from four sequence slots only, over InfPcSeblJoin,
	/// InfPcSeblLink, InfPcSeblMvLink and InfPcSeblMvLinkRel in that order. Each element type has
	/// its own builder just above.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSeblSrcInfoMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSeblJoin> JoinsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSeblLink> LinksPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSeblMvLink> MvLinksPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSeblMvLinkRel> MvLinkRelsPropMatcher)
	{
		return new MatcherProcessor.InfPcSeblSrcInfoMatcher(JoinsPropMatcher, LinksPropMatcher, MvLinksPropMatcher, MvLinkRelsPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSessionMatcher from 17 slots. Name, Reusable and MappingName are IMatcher;
	/// Description, IsValid, MappingVersion, SortOrder, Parent, ParentType, VersionNumber and
	/// ConfigReference are OptionMatcher; the other six are sequences. ConfigReference sits between
	/// SessTransformationInsts and SessionComponents, so option and sequence slots are interleaved
	/// and the position must be kept exactly.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSessionMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ReusablePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsValidPropMatcher, Zenletia.Common.Tools.Matching.IMatcher MappingNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher MappingVersionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SortOrderPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ParentPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ParentTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher VersionNumberPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcTask> TasksPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSessTransformationInst> SessTransformationInstsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ConfigReferencePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSessionComponent> SessionComponentsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSessionExtension> SessionExtensionsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcAttribute> AttributesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher)
	{
		return new MatcherProcessor.InfPcSessionMatcher(NamePropMatcher, DescriptionPropMatcher, ReusablePropMatcher, IsValidPropMatcher, MappingNamePropMatcher, MappingVersionPropMatcher, SortOrderPropMatcher, ParentPropMatcher, ParentTypePropMatcher, VersionNumberPropMatcher, TasksPropMatcher, SessTransformationInstsPropMatcher, ConfigReferencePropMatcher, SessionComponentsPropMatcher, SessionExtensionsPropMatcher, AttributesPropMatcher, MetadataExtensionsPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSessionComponentMatcher. Type, RefObjectName and Reusable are IMatcher;
	/// IsNone and Task are OptionMatcher; ValuePairs over InfPcValuePair and Attributes over
	/// InfPcAttribute close the list. This builder opens with Type, not Name.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSessionComponentMatcher(Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher RefObjectNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ReusablePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsNonePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TaskPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcValuePair> ValuePairsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcAttribute> AttributesPropMatcher)
	{
		return new MatcherProcessor.InfPcSessionComponentMatcher(TypePropMatcher, RefObjectNamePropMatcher, ReusablePropMatcher, IsNonePropMatcher, TaskPropMatcher, ValuePairsPropMatcher, AttributesPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSessionExtensionMatcher from ten slots: five IMatcher slots from Name to
	/// TransformationType, three OptionMatcher slots from DsqInstName to ComponentVersion, then
	/// ConnectionReferences and Attributes as sequences. Type and SubType are adjacent IMatcher
	/// slots, so reversing them compiles.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSessionExtensionMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher SubTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher SInstanceNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher TransformationTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DsqInstNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DsqInstTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ComponentVersionPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcConnectionReference> ConnectionReferencesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcAttribute> AttributesPropMatcher)
	{
		return new MatcherProcessor.InfPcSessionExtensionMatcher(NamePropMatcher, TypePropMatcher, SubTypePropMatcher, SInstanceNamePropMatcher, TransformationTypePropMatcher, DsqInstNamePropMatcher, DsqInstTypePropMatcher, ComponentVersionPropMatcher, ConnectionReferencesPropMatcher, AttributesPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSessTransformationGroupMatcher from Group as IMatcher and PartitionType as
	/// OptionMatcher; a sequence of these feeds the SessTransformationGroups slot of the builder
	/// below.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSessTransformationGroupMatcher(Zenletia.Common.Tools.Matching.IMatcher GroupPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PartitionTypePropMatcher)
	{
		return new MatcherProcessor.InfPcSessTransformationGroupMatcher(GroupPropMatcher, PartitionTypePropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSessTransformationInstMatcher from 12 slots: SInstanceName,
	/// TransformationName and TransformationType as IMatcher; four OptionMatcher slots from
	/// PartitionType to Pipeline; then five sequences, including FlatFiles over InfPcFlatFile.
	/// SInstanceName is an IMatcher here but an OptionMatcher in the transform resource ref
	/// builder.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSessTransformationInstMatcher(Zenletia.Common.Tools.Matching.IMatcher SInstanceNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher TransformationNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher TransformationTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PartitionTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsRepartitionPointPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher StagePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PipelinePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSessTransformationGroup> SessTransformationGroupsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcPartition> PartitionsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcHashKey> HashKeysPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcFlatFile> FlatFilesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcAttribute> AttributesPropMatcher)
	{
		return new MatcherProcessor.InfPcSessTransformationInstMatcher(SInstanceNamePropMatcher, TransformationNamePropMatcher, TransformationTypePropMatcher, PartitionTypePropMatcher, IsRepartitionPointPropMatcher, StagePropMatcher, PipelinePropMatcher, SessTransformationGroupsPropMatcher, PartitionsPropMatcher, HashKeysPropMatcher, FlatFilesPropMatcher, AttributesPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcShortcutMatcher from 13 slots with no sequence among them. Six are IMatcher
	/// (Name, RepositoryName, RefObjectName, ReferenceType, ObjectType, FolderName) and seven are
	/// OptionMatcher, and the two kinds are interleaved. Any insertion must therefore respect the
	/// exact position rather than a grouping by kind.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcShortcutMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DbdNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher RepositoryNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher RefObjectNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReferencedDbdPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ReferenceTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ObjectTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ObjectSubTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher FolderNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FolderVersionNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CommentSequencePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher VersionNumberPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TemplateIdPropMatcher)
	{
		return new MatcherProcessor.InfPcShortcutMatcher(NamePropMatcher, DbdNamePropMatcher, RepositoryNamePropMatcher, RefObjectNamePropMatcher, ReferencedDbdPropMatcher, ReferenceTypePropMatcher, ObjectTypePropMatcher, ObjectSubTypePropMatcher, FolderNamePropMatcher, FolderVersionNamePropMatcher, CommentSequencePropMatcher, VersionNumberPropMatcher, TemplateIdPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSourceElementMatcher from 18 slots. Name and DatabaseType are the only
	/// IMatcher slots, with DatabaseType in eighth place; twelve are OptionMatcher, among them
	/// FlatFile and XmlInfo; the last four are sequences, including SourceFields over
	/// InfPcSourceField.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSourceElementMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DbdNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher BusinessNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ObjectVersionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OwnerNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IbmCompPropMatcher, Zenletia.Common.Tools.Matching.IMatcher DatabaseTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DatabaseSubTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher VersionNumberPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ComponentVersionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CrcValuePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FlatFilePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher XmlInfoPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcGroup> GroupsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcNameValuePair> TableAttributesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSourceField> SourceFieldsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher)
	{
		return new MatcherProcessor.InfPcSourceElementMatcher(NamePropMatcher, DbdNamePropMatcher, BusinessNamePropMatcher, DescriptionPropMatcher, ObjectVersionPropMatcher, OwnerNamePropMatcher, IbmCompPropMatcher, DatabaseTypePropMatcher, DatabaseSubTypePropMatcher, VersionNumberPropMatcher, ComponentVersionPropMatcher, CrcValuePropMatcher, FlatFilePropMatcher, XmlInfoPropMatcher, GroupsPropMatcher, TableAttributesPropMatcher, SourceFieldsPropMatcher, MetadataExtensionsPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSourceFieldMatcher from 29 slots: Name as IMatcher, 26 OptionMatcher slots
	/// from BusinessName to ShiftState, then two sequences. SourceFields is a sequence over
	/// InfPcSourceField, the same type this builder is named for, so field patterns can nest level
	/// by level. With 26 consecutive OptionMatcher slots, a dropped or extra argument shifts every
	/// later slot without any compile error.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSourceFieldMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher BusinessNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher KeyTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PrecisionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ScalePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NullablePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher UsagePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher UsageFlagsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher LevelPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FieldTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PictureTextPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OccursPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RedefinesPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReferencedTablePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReferencedFieldPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReferencedDbdPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OffsetPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher LengthPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PhysicalOffsetPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PhysicalLengthPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FieldNumberPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FieldPropertyPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher HiddenPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher GroupPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ShiftStatePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSourceField> SourceFieldsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcNameValuePair> FieldAttributesPropMatcher)
	{
		return new MatcherProcessor.InfPcSourceFieldMatcher(NamePropMatcher, BusinessNamePropMatcher, DescriptionPropMatcher, DataTypePropMatcher, KeyTypePropMatcher, PrecisionPropMatcher, ScalePropMatcher, NullablePropMatcher, UsagePropMatcher, UsageFlagsPropMatcher, LevelPropMatcher, FieldTypePropMatcher, PictureTextPropMatcher, OccursPropMatcher, RedefinesPropMatcher, ReferencedTablePropMatcher, ReferencedFieldPropMatcher, ReferencedDbdPropMatcher, OffsetPropMatcher, LengthPropMatcher, PhysicalOffsetPropMatcher, PhysicalLengthPropMatcher, FieldNumberPropMatcher, FieldPropertyPropMatcher, HiddenPropMatcher, GroupPropMatcher, ShiftStatePropMatcher, SourceFieldsPropMatcher, FieldAttributesPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcStartOptionsMatcher from StartDate and StartTime, both OptionMatcher. The
	/// schedule info and timer builders each have a StartOptions slot named for this node.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcStartOptionsMatcher(Zenletia.Common.Tools.Matching.OptionMatcher StartDatePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher StartTimePropMatcher)
	{
		return new MatcherProcessor.InfPcStartOptionsMatcher(StartDatePropMatcher, StartTimePropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcTargetMatcher from 19 slots. Name and DatabaseType are IMatcher, eleven are
	/// OptionMatcher, and six are sequences. Keywords, a sequence over InfPcNamedElement, sits in
	/// twelfth place, before the FlatFile and XmlInfo options and not with the trailing sequence
	/// slots.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcTargetMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher BusinessNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ObjectVersionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ConstraintPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TableOptionsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TableTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher DatabaseTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher VersionNumberPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ComponentVersionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CrcValuePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcNamedElement> KeywordsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FlatFilePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher XmlInfoPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcGroup> GroupsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcTargetField> TargetFieldsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcTargetIndex> TargetIndexesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcNameValuePair> TableAttributesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher)
	{
		return new MatcherProcessor.InfPcTargetMatcher(NamePropMatcher, BusinessNamePropMatcher, DescriptionPropMatcher, ObjectVersionPropMatcher, ConstraintPropMatcher, TableOptionsPropMatcher, TableTypePropMatcher, DatabaseTypePropMatcher, VersionNumberPropMatcher, ComponentVersionPropMatcher, CrcValuePropMatcher, KeywordsPropMatcher, FlatFilePropMatcher, XmlInfoPropMatcher, GroupsPropMatcher, TargetFieldsPropMatcher, TargetIndexesPropMatcher, TableAttributesPropMatcher, MetadataExtensionsPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcTargetFieldMatcher from 15 slots. Name, DataType and Precision are IMatcher,
	/// eleven slots are OptionMatcher, and FieldAttributes is the single sequence. DataType and
	/// Precision are IMatcher here but OptionMatcher in the source field builder, so matchers for
	/// these properties do not carry over between the two.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcTargetFieldMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher BusinessNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher KeyTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher PrecisionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ScalePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FieldNumberPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NullablePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PictureTextPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReferencedTablePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReferencedFieldPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher GroupPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsFilenameFieldPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcNameValuePair> FieldAttributesPropMatcher)
	{
		return new MatcherProcessor.InfPcTargetFieldMatcher(NamePropMatcher, BusinessNamePropMatcher, DescriptionPropMatcher, DataTypePropMatcher, KeyTypePropMatcher, PrecisionPropMatcher, ScalePropMatcher, FieldNumberPropMatcher, NullablePropMatcher, PictureTextPropMatcher, ReferencedTablePropMatcher, ReferencedFieldPropMatcher, GroupPropMatcher, IsFilenameFieldPropMatcher, FieldAttributesPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcTargetIndexMatcher from Name as IMatcher, Unique and Description as
	/// OptionMatcher, and TargetIndexFields as a sequence over InfPcNamedElement. Here Unique comes
	/// before Description, whereas most builders put Description right after Name.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcTargetIndexMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher UniquePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcNamedElement> TargetIndexFieldsPropMatcher)
	{
		return new MatcherProcessor.InfPcTargetIndexMatcher(NamePropMatcher, UniquePropMatcher, DescriptionPropMatcher, TargetIndexFieldsPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcTargetLoadOrderMatcher from TargetInstance as IMatcher and Order as
	/// OptionMatcher; the mapping builder's TargetLoadOrders slot takes a sequence of these.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcTargetLoadOrderMatcher(Zenletia.Common.Tools.Matching.IMatcher TargetInstancePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OrderPropMatcher)
	{
		return new MatcherProcessor.InfPcTargetLoadOrderMatcher(TargetInstancePropMatcher, OrderPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcTaskMatcher from 12 slots. Name, Type and Reusable are IMatcher; Description,
	/// Parent, ParentType, VersionNumber and Timer are OptionMatcher; Attributes,
	/// ExprMacroDependencies, ValuePairs and ResourceReferences are sequences. Timer lies between
	/// two sequence slots, so it must stay in tenth position.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcTaskMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ReusablePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ParentPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ParentTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher VersionNumberPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcAttribute> AttributesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcNamedElement> ExprMacroDependenciesPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TimerPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcValuePair> ValuePairsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcResourceReference> ResourceReferencesPropMatcher)
	{
		return new MatcherProcessor.InfPcTaskMatcher(NamePropMatcher, DescriptionPropMatcher, TypePropMatcher, ReusablePropMatcher, ParentPropMatcher, ParentTypePropMatcher, VersionNumberPropMatcher, AttributesPropMatcher, ExprMacroDependenciesPropMatcher, TimerPropMatcher, ValuePairsPropMatcher, ResourceReferencesPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcTaskInstanceMatcher from 18 slots. Five are IMatcher, including Description,
	/// which is an OptionMatcher in most other builders. Six are OptionMatcher and seven are
	/// sequences. ConfigReference, an OptionMatcher, sits between ValuePairs and SessionComponents,
	/// so its place in the order has to be kept exactly.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcTaskInstanceMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher TaskTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher TaskNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsEnabledPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ReusablePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TreatInputLinkAsAndPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FailParentIfInstanceFailsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FailParentIfInstanceDidNotRunPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ServerOverridePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcAttribute> AttributesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcWorkflowVariable> WorkflowVariablesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcValuePair> ValuePairsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ConfigReferencePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSessionComponent> SessionComponentsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSessionExtension> SessionExtensionsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcResourceReference> ResourceReferencesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcTransformResourceRef> TransformResourceRefsPropMatcher)
	{
		return new MatcherProcessor.InfPcTaskInstanceMatcher(NamePropMatcher, DescriptionPropMatcher, TaskTypePropMatcher, TaskNamePropMatcher, IsEnabledPropMatcher, ReusablePropMatcher, TreatInputLinkAsAndPropMatcher, FailParentIfInstanceFailsPropMatcher, FailParentIfInstanceDidNotRunPropMatcher, ServerOverridePropMatcher, AttributesPropMatcher, WorkflowVariablesPropMatcher, ValuePairsPropMatcher, ConfigReferencePropMatcher, SessionComponentsPropMatcher, SessionExtensionsPropMatcher, ResourceReferencesPropMatcher, TransformResourceRefsPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcTimerMatcher from TimerType as IMatcher and StartOptions and Recurring as
	/// OptionMatcher. The last two are named for nodes that have their own builders in this class.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcTimerMatcher(Zenletia.Common.Tools.Matching.IMatcher TimerTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher StartOptionsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RecurringPropMatcher)
	{
		return new MatcherProcessor.InfPcTimerMatcher(TimerTypePropMatcher, StartOptionsPropMatcher, RecurringPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcTransformationMatcher from 25 slots. Name and Type are IMatcher, fourteen are
	/// OptionMatcher and nine are sequences. FlatFile, an OptionMatcher, comes after eight
	/// sequences and before the last one, ExprMacroDependencies, so the two kinds are mixed near
	/// the end and a positional error there may still compile.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcTransformationMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ObjectVersionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReusablePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsVsamNormalizerPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RefSourceNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RefDbdNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TemplateIdPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TemplateNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ParentPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ParentTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher VersionNumberPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ComponentVersionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CrcValuePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcGroup> GroupsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSourceField> SourceFieldsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcTransformField> TransformFieldsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcNameValuePair> TableAttributesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcInitProp> InitPropsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcTransformFieldAttrDef> TransformFieldAttrDefsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcFieldDependency> FieldDependenciesPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FlatFilePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcNamedElement> ExprMacroDependenciesPropMatcher)
	{
		return new MatcherProcessor.InfPcTransformationMatcher(NamePropMatcher, TypePropMatcher, DescriptionPropMatcher, ObjectVersionPropMatcher, ReusablePropMatcher, IsVsamNormalizerPropMatcher, RefSourceNamePropMatcher, RefDbdNamePropMatcher, TemplateIdPropMatcher, TemplateNamePropMatcher, ParentPropMatcher, ParentTypePropMatcher, VersionNumberPropMatcher, ComponentVersionPropMatcher, CrcValuePropMatcher, GroupsPropMatcher, SourceFieldsPropMatcher, TransformFieldsPropMatcher, TableAttributesPropMatcher, InitPropsPropMatcher, MetadataExtensionsPropMatcher, TransformFieldAttrDefsPropMatcher, FieldDependenciesPropMatcher, FlatFilePropMatcher, ExprMacroDependenciesPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcTransformFieldMatcher from 25 slots. Name, DataType, PortType and Precision
	/// are IMatcher and lead the list, followed by 20 OptionMatcher slots from Description to
	/// IgnoreInCompare, then TransformFieldAttrs as a sequence over InfPcNameValuePair. The run of
	/// 20 same-typed slots is where a misplaced argument is least likely to be noticed.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcTransformFieldMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher PortTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher PrecisionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ScalePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PictureTextPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DefaultValuePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ExpressionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ExpressionTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ExpressionDescriptionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FieldNumberPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RefSourceFieldPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher MappletGroupPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RefFieldPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RefTransformationPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RefInstanceTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SequenceGeneratorValuePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher GroupPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OutputGroupPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsSortKeyPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SortDirectionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IgnoreNullInputsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IgnoreInComparePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcNameValuePair> TransformFieldAttrsPropMatcher)
	{
		return new MatcherProcessor.InfPcTransformFieldMatcher(NamePropMatcher, DataTypePropMatcher, PortTypePropMatcher, PrecisionPropMatcher, DescriptionPropMatcher, ScalePropMatcher, PictureTextPropMatcher, DefaultValuePropMatcher, ExpressionPropMatcher, ExpressionTypePropMatcher, ExpressionDescriptionPropMatcher, FieldNumberPropMatcher, RefSourceFieldPropMatcher, MappletGroupPropMatcher, RefFieldPropMatcher, RefTransformationPropMatcher, RefInstanceTypePropMatcher, SequenceGeneratorValuePropMatcher, GroupPropMatcher, OutputGroupPropMatcher, IsSortKeyPropMatcher, SortDirectionPropMatcher, IgnoreNullInputsPropMatcher, IgnoreInComparePropMatcher, TransformFieldAttrsPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcTransformFieldAttrDefMatcher. Name, Type, DataType and Order are IMatcher and
	/// can be permuted among themselves without an error; Description and DefaultValue follow as
	/// OptionMatcher.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcTransformFieldAttrDefMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher OrderPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DefaultValuePropMatcher)
	{
		return new MatcherProcessor.InfPcTransformFieldAttrDefMatcher(NamePropMatcher, TypePropMatcher, DataTypePropMatcher, OrderPropMatcher, DescriptionPropMatcher, DefaultValuePropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcTransformResourceRefMatcher from SInstanceName and TransformationType as
	/// OptionMatcher, then ResourceReferences as a sequence over InfPcResourceReference. Both
	/// scalar slots are OptionMatcher here, while other builders type slots with these names as
	/// IMatcher.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcTransformResourceRefMatcher(Zenletia.Common.Tools.Matching.OptionMatcher SInstanceNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TransformationTypePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcResourceReference> ResourceReferencesPropMatcher)
	{
		return new MatcherProcessor.InfPcTransformResourceRefMatcher(SInstanceNamePropMatcher, TransformationTypePropMatcher, ResourceReferencesPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcValuePairMatcher from Name and Value as IMatcher, then CommentsOpt, ExecOrder
	/// and ReverseAssignment as OptionMatcher. The session component, task and task instance
	/// builders take sequences of this node type.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcValuePairMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CommentsOptPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ExecOrderPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReverseAssignmentPropMatcher)
	{
		return new MatcherProcessor.InfPcValuePairMatcher(NamePropMatcher, ValuePropMatcher, CommentsOptPropMatcher, ExecOrderPropMatcher, ReverseAssignmentPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcWorkflowMatcher from 26 slots: Name as IMatcher, 15 OptionMatcher slots from
	/// Description to Scheduler, then ten sequences. SchedulerName and Scheduler are both
	/// OptionMatcher and far apart in the list. The first nine sequence slots follow the same order
	/// as in the worklet builder, and ConWfRunInfos is added last.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcWorkflowMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ServerNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ServerDomainNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SuspensionEmailPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SchedulerNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ReusableSchedulerPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsValidPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsEnabledPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SuspendOnErrorPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TasksMustRunOnServerPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher VersionNumberPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsServicePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsRunnableServicePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ServiceLevelNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SchedulerPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcTask> TasksPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSession> SessionsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcWorklet> WorkletsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcTaskInstance> TaskInstancesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcWorkflowLink> WorkflowLinksPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcWorkflowVariable> WorkflowVariablesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcWorkflowEvent> WorkflowEventsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcAttribute> AttributesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcConWfRunInfo> ConWfRunInfosPropMatcher)
	{
		return new MatcherProcessor.InfPcWorkflowMatcher(NamePropMatcher, DescriptionPropMatcher, ServerNamePropMatcher, ServerDomainNamePropMatcher, SuspensionEmailPropMatcher, SchedulerNamePropMatcher, ReusableSchedulerPropMatcher, IsValidPropMatcher, IsEnabledPropMatcher, SuspendOnErrorPropMatcher, TasksMustRunOnServerPropMatcher, VersionNumberPropMatcher, IsServicePropMatcher, IsRunnableServicePropMatcher, ServiceLevelNamePropMatcher, SchedulerPropMatcher, TasksPropMatcher, SessionsPropMatcher, WorkletsPropMatcher, TaskInstancesPropMatcher, WorkflowLinksPropMatcher, WorkflowVariablesPropMatcher, WorkflowEventsPropMatcher, AttributesPropMatcher, MetadataExtensionsPropMatcher, ConWfRunInfosPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcWorkflowEventMatcher from Name as IMatcher and Description as OptionMatcher,
	/// the common leading pair of many builders in this class.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcWorkflowEventMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher)
	{
		return new MatcherProcessor.InfPcWorkflowEventMatcher(NamePropMatcher, DescriptionPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcWorkflowLinkMatcher from FromTask and ToTask as IMatcher, Condition as
	/// OptionMatcher, and ExprMacroDependencies as a sequence over InfPcNamedElement. FromTask and
	/// ToTask share a type, so reversing a link's direction compiles without any warning.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcWorkflowLinkMatcher(Zenletia.Common.Tools.Matching.IMatcher FromTaskPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ToTaskPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ConditionPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcNamedElement> ExprMacroDependenciesPropMatcher)
	{
		return new MatcherProcessor.InfPcWorkflowLinkMatcher(FromTaskPropMatcher, ToTaskPropMatcher, ConditionPropMatcher, ExprMacroDependenciesPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcWorkflowVariableMatcher. Name and UserDefined are IMatcher; Description,
	/// DataType, DefaultValue, IsPersistent and IsNull are OptionMatcher. UserDefined, third here,
	/// is an IMatcher in this builder only; the init prop and mapping variable builders type it as
	/// OptionMatcher.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcWorkflowVariableMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher UserDefinedPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DefaultValuePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsPersistentPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsNullPropMatcher)
	{
		return new MatcherProcessor.InfPcWorkflowVariableMatcher(NamePropMatcher, DescriptionPropMatcher, UserDefinedPropMatcher, DataTypePropMatcher, DefaultValuePropMatcher, IsPersistentPropMatcher, IsNullPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcWorkletMatcher from 15 slots: Name and Reusable as IMatcher, five
	/// OptionMatcher slots, then nine sequences. Worklets is a sequence over InfPcWorklet, the type
	/// this builder is named for, so worklet patterns can contain worklet patterns.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcWorkletMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ReusablePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsValidPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ParentPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ParentTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher VersionNumberPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcTask> TasksPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSession> SessionsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcWorklet> WorkletsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcTaskInstance> TaskInstancesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcWorkflowLink> WorkflowLinksPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcWorkflowVariable> WorkflowVariablesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcWorkflowEvent> WorkflowEventsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcAttribute> AttributesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher)
	{
		return new MatcherProcessor.InfPcWorkletMatcher(NamePropMatcher, DescriptionPropMatcher, ReusablePropMatcher, IsValidPropMatcher, ParentPropMatcher, ParentTypePropMatcher, VersionNumberPropMatcher, TasksPropMatcher, SessionsPropMatcher, WorkletsPropMatcher, TaskInstancesPropMatcher, WorkflowLinksPropMatcher, WorkflowVariablesPropMatcher, WorkflowEventsPropMatcher, AttributesPropMatcher, MetadataExtensionsPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcXmlInfoMatcher from Type and Text as OptionMatcher and XmlTexts as a sequence
	/// over InfPcXmlText. In the xml text builder below, Type and Text are IMatcher instead.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcXmlInfoMatcher(Zenletia.Common.Tools.Matching.OptionMatcher TypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TextPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcXmlText> XmlTextsPropMatcher)
	{
		return new MatcherProcessor.InfPcXmlInfoMatcher(TypePropMatcher, TextPropMatcher, XmlTextsPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcXmlTextMatcher from Type as IMatcher, Namespace as OptionMatcher and Text as
	/// IMatcher. Because the middle slot has a different type, swapping Type and Text across it
	/// still compiles, since both ends are IMatcher.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcXmlTextMatcher(Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NamespacePropMatcher, Zenletia.Common.Tools.Matching.IMatcher TextPropMatcher)
	{
		return new MatcherProcessor.InfPcXmlTextMatcher(TypePropMatcher, NamespacePropMatcher, TextPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcErpInfoMatcher from six sequence slots only, each over a different Sap node
	/// type, in this order: functions, structures, programs, output ports, variables, program flow
	/// objects. The mapping and mapplet builders take sequences of this node in their ErpInfos
	/// slot.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcErpInfoMatcher(Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapFunction> SapFunctionsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapStructure> SapStructuresPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapProgram> SapProgramsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapOutputPort> SapOutputPortsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapVariable> SapVariablesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapProgramFlowObject> SapProgramFlowObjectsPropMatcher)
	{
		return new MatcherProcessor.InfPcErpInfoMatcher(SapFunctionsPropMatcher, SapStructuresPropMatcher, SapProgramsPropMatcher, SapOutputPortsPropMatcher, SapVariablesPropMatcher, SapProgramFlowObjectsPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSapCodeBlockMatcher from Name as IMatcher, Description and CodeBlockContent
	/// as OptionMatcher, and DsqInstName as IMatcher in last place.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSapCodeBlockMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher CodeBlockContentPropMatcher, Zenletia.Common.Tools.Matching.IMatcher DsqInstNamePropMatcher)
	{
		return new MatcherProcessor.InfPcSapCodeBlockMatcher(NamePropMatcher, DescriptionPropMatcher, CodeBlockContentPropMatcher, DsqInstNamePropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSapFuncInstanceParamMatcher from Name and Type as IMatcher, Value as
	/// OptionMatcher, ValueType as IMatcher, and a sequence over InfPcSapFuncInstanceParamFld. The
	/// table instance param builder below has exactly the same slot kinds and element type, so its
	/// arguments line up one for one.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSapFuncInstanceParamMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValueTypePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapFuncInstanceParamFld> FuncInstanceParamFldsPropMatcher)
	{
		return new MatcherProcessor.InfPcSapFuncInstanceParamMatcher(NamePropMatcher, TypePropMatcher, ValuePropMatcher, ValueTypePropMatcher, FuncInstanceParamFldsPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSapFuncInstanceParamFldMatcher from Name as IMatcher, Value as OptionMatcher
	/// and ValueType as IMatcher. These are the same three scalar slots, in the same order, that
	/// follow Type in the param builder above.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSapFuncInstanceParamFldMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValueTypePropMatcher)
	{
		return new MatcherProcessor.InfPcSapFuncInstanceParamFldMatcher(NamePropMatcher, ValuePropMatcher, ValueTypePropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSapFuncParamMatcher from 11 slots. Name, Type and SubType are IMatcher, with
	/// SubType in fourth place after IsReference. The other eight, from IsReference to Order, are
	/// OptionMatcher, and Precision comes before Scale.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSapFuncParamMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsReferencePropMatcher, Zenletia.Common.Tools.Matching.IMatcher SubTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DefPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PrecisionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ScalePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsOptionalPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DefaultValuePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OrderPropMatcher)
	{
		return new MatcherProcessor.InfPcSapFuncParamMatcher(NamePropMatcher, TypePropMatcher, IsReferencePropMatcher, SubTypePropMatcher, DefPropMatcher, DataTypePropMatcher, PrecisionPropMatcher, ScalePropMatcher, IsOptionalPropMatcher, DefaultValuePropMatcher, OrderPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSapFunctionMatcher from Name as IMatcher, Description as OptionMatcher, then
	/// SapFuncParams and SapTableParams as sequences over the node types of the func param and
	/// table param builders.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSapFunctionMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapFuncParam> SapFuncParamsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapTableParam> SapTableParamsPropMatcher)
	{
		return new MatcherProcessor.InfPcSapFunctionMatcher(NamePropMatcher, DescriptionPropMatcher, SapFuncParamsPropMatcher, SapTableParamsPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSapFunctionInstanceMatcher from FunctionName and DsqInstName as IMatcher,
	/// followed by two sequences: one over InfPcSapFuncInstanceParam and one over
	/// InfPcSapTableInstanceParam.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSapFunctionInstanceMatcher(Zenletia.Common.Tools.Matching.IMatcher FunctionNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher DsqInstNamePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapFuncInstanceParam> SapFuncInstanceParamsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapTableInstanceParam> SapTableInstanceParamsPropMatcher)
	{
		return new MatcherProcessor.InfPcSapFunctionInstanceMatcher(FunctionNamePropMatcher, DsqInstNamePropMatcher, SapFuncInstanceParamsPropMatcher, SapTableInstanceParamsPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSapOutputPortMatcher from PortName, FieldName and VarName as OptionMatcher,
	/// then DsqInstName as IMatcher. The three name slots share a type and can be reordered without
	/// any compile error.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSapOutputPortMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PortNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FieldNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher VarNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher DsqInstNamePropMatcher)
	{
		return new MatcherProcessor.InfPcSapOutputPortMatcher(PortNamePropMatcher, FieldNamePropMatcher, VarNamePropMatcher, DsqInstNamePropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSapProgramMatcher from Name and ProgramType as IMatcher, then five
	/// OptionMatcher slots: InstallTime, HostName, UserName, ClientSpace and IsValid.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSapProgramMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ProgramTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher InstallTimePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher HostNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher UserNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ClientSpacePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsValidPropMatcher)
	{
		return new MatcherProcessor.InfPcSapProgramMatcher(NamePropMatcher, ProgramTypePropMatcher, InstallTimePropMatcher, HostNamePropMatcher, UserNamePropMatcher, ClientSpacePropMatcher, IsValidPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSapProgramFlowObjectMatcher from nine slots. The first seven, RefSourceName
	/// through DsqInstName, are IMatcher and interchangeable at compile time; SapFunctionInstance
	/// and SapCodeBlock follow as OptionMatcher, named for nodes built by two other methods here.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSapProgramFlowObjectMatcher(Zenletia.Common.Tools.Matching.IMatcher RefSourceNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher RefDbdNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher RefSourceInstNamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher, Zenletia.Common.Tools.Matching.IMatcher JoinBitmapPropMatcher, Zenletia.Common.Tools.Matching.IMatcher OrderPropMatcher, Zenletia.Common.Tools.Matching.IMatcher DsqInstNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SapFunctionInstancePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher SapCodeBlockPropMatcher)
	{
		return new MatcherProcessor.InfPcSapProgramFlowObjectMatcher(RefSourceNamePropMatcher, RefDbdNamePropMatcher, RefSourceInstNamePropMatcher, TypePropMatcher, JoinBitmapPropMatcher, OrderPropMatcher, DsqInstNamePropMatcher, SapFunctionInstancePropMatcher, SapCodeBlockPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSapStructureMatcher from Name as IMatcher and a sequence over
	/// InfPcSapStructureField, the node type of the next builder.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSapStructureMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapStructureField> SapStructureFieldsPropMatcher)
	{
		return new MatcherProcessor.InfPcSapStructureMatcher(NamePropMatcher, SapStructureFieldsPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSapStructureFieldMatcher from Name and DataType as IMatcher, then Precision,
	/// Scale and Order as OptionMatcher, with Precision ahead of Scale.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSapStructureFieldMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PrecisionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ScalePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OrderPropMatcher)
	{
		return new MatcherProcessor.InfPcSapStructureFieldMatcher(NamePropMatcher, DataTypePropMatcher, PrecisionPropMatcher, ScalePropMatcher, OrderPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSapTableInstanceParamMatcher. Its slots mirror the func instance param
	/// builder: Name and Type as IMatcher, Value as OptionMatcher, ValueType as IMatcher, and a
	/// sequence over InfPcSapFuncInstanceParamFld, the same element type used there.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSapTableInstanceParamMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ValuePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValueTypePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcSapFuncInstanceParamFld> SapFuncInstanceParamFldsPropMatcher)
	{
		return new MatcherProcessor.InfPcSapTableInstanceParamMatcher(NamePropMatcher, TypePropMatcher, ValuePropMatcher, ValueTypePropMatcher, SapFuncInstanceParamFldsPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSapTableParamMatcher from Name and Type as IMatcher, then Def, IsOptional and
	/// Order as OptionMatcher. These three appear in the same relative order in the func param
	/// builder, which adds other slots between them.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSapTableParamMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DefPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsOptionalPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OrderPropMatcher)
	{
		return new MatcherProcessor.InfPcSapTableParamMatcher(NamePropMatcher, TypePropMatcher, DefPropMatcher, IsOptionalPropMatcher, OrderPropMatcher);
	}
	
	/// <summary>
	/// Builds an InfPcSapVariableMatcher from Name and SubType as IMatcher, six OptionMatcher
	/// slots, and DsqInstName as IMatcher last. Scale comes before Precision here, the reverse of
	/// the structure field and func param builders; since both are OptionMatcher, copying argument
	/// lists from those builders compiles but hands the two matchers to each other's slots.
	/// </summary>
	public virtual Zenletia.Common.Tools.Matching.IMatcher CreateInfPcSapVariableMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher SubTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher VarDefPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DataTypePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ScalePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PrecisionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DefaultValuePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher IsOutputPortPropMatcher, Zenletia.Common.Tools.Matching.IMatcher DsqInstNamePropMatcher)
	{
		return new MatcherProcessor.InfPcSapVariableMatcher(NamePropMatcher, SubTypePropMatcher, VarDefPropMatcher, DataTypePropMatcher, ScalePropMatcher, PrecisionPropMatcher, DefaultValuePropMatcher, IsOutputPortPropMatcher, DsqInstNamePropMatcher);
	}
}
