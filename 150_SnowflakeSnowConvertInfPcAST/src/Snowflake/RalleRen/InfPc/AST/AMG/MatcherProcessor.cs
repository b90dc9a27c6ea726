using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.RalleRen.InfPc.AST.AMG;

/// <summary>
/// Base class for Matcher Processors that (attempt to) construct a matcher from any given AST element hierarchy
/// </summary>
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
	/// <summary>
	/// Create a matcher for an INFPC AST element of type INFPCMAPDEPENDENCY
	/// </summary>
	/// <param name="xP">the AST compound to create a matcher from</param>
	/// <param name="ctxt">current prepare context information</param>
	/// <returns>the matcher created for the given AST element</returns> 
	public virtual IMatcher PrepareMapDependencyMatcher(ICompound xP, IPrepareContext ctxt)
	{
	    // The direct cast throws InvalidCastException if this method is called for any compound
	    // other than InfPcMapDependency, so the dispatcher must route only that element type here.
	    var AstElement = (InfPcMapDependency)xP;
	    // The four sub-matchers must stay in this order (from instance, its type, to instance, its
	    // type), because the factory takes them positionally. Swapping the "from" and "to" pairs
	    // would still compile but would match dependencies in the reverse direction.
	    return Factory.CreateInfPcMapDependencyMatcher(
	        PrepareTypeMatcher(AstElement.FromInstance, ctxt), 
	        PrepareTypeMatcher(AstElement.FromInstanceType, ctxt), 
	        PrepareTypeMatcher(AstElement.ToInstance, ctxt), 
	        PrepareTypeMatcher(AstElement.ToInstanceType, ctxt));
	}
	/// <summary>
	/// Create a matcher for an INFPC AST element of type INFPCMAPPING
	/// </summary>
	/// <param name="xP">the AST compound to create a matcher from</param>
	/// <param name="ctxt">current prepare context information</param>
	/// <returns>the matcher created for the given AST element</returns> 
	public virtual IMatcher PrepareMappingMatcher(ICompound xP, IPrepareContext ctxt)
	{
	    // The cast fixes the element type. A mismatched compound fails here, before any
	    // sub-matcher is built.
	    var AstElement = (InfPcMapping)xP;
	    // Arguments follow the factory's parameter order: the required name, then six optional
	    // scalars, then eight sequences. Each optional scalar becomes null when absent and is then
	    // wrapped by PrepareOptionTypeMatcher with the flag set to true. That way an absent value
	    // and a present one both reach the factory through the same option path. Sequences are
	    // passed whole and are not split by emptiness.
	    return Factory.CreateInfPcMappingMatcher(
	        PrepareTypeMatcher(AstElement.Name, ctxt), 
	        PrepareOptionTypeMatcher(true, AstElement.Description.HasValue ? PrepareTypeMatcher(AstElement.Description.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.ObjectVersion.HasValue ? PrepareTypeMatcher(AstElement.ObjectVersion.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.IsValid.HasValue ? PrepareTypeMatcher(AstElement.IsValid.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.IsProfileMapping.HasValue ? PrepareTypeMatcher(AstElement.IsProfileMapping.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.VersionNumber.HasValue ? PrepareTypeMatcher(AstElement.VersionNumber.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.CrcValue.HasValue ? PrepareTypeMatcher(AstElement.CrcValue.Value, ctxt) : null), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.Transformations,ctxt), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.Instances,ctxt), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.Connectors,ctxt), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.MapDependencies,ctxt), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.TargetLoadOrders,ctxt), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.ErpInfos,ctxt), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.MetadataExtensions,ctxt), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.MappingVariables,ctxt));
	}
	/// <summary>
	/// Create a matcher for an INFPC AST element of type INFPCMAPPINGVARIABLE
	/// </summary>
	/// <param name="xP">the AST compound to create a matcher from</param>
	/// <param name="ctxt">current prepare context information</param>
	/// <returns>the matcher created for the given AST element</returns> 
	public virtual IMatcher PrepareMappingVariableMatcher(ICompound xP, IPrepareContext ctxt)
	{
	    // The cast requires a mapping variable. Any other compound type throws here.
	    var AstElement = (InfPcMappingVariable)xP;
	    // Name, data type and precision are read unconditionally. The seven trailing members are
	    // optional, and each one that is absent is passed to PrepareOptionTypeMatcher as null,
	    // with the flag set to true. Adding a field means inserting it at the position the factory
	    // expects. It cannot simply be appended.
	    return Factory.CreateInfPcMappingVariableMatcher(
	        PrepareTypeMatcher(AstElement.Name, ctxt), 
	        PrepareTypeMatcher(AstElement.DataType, ctxt), 
	        PrepareTypeMatcher(AstElement.Precision, ctxt), 
	        PrepareOptionTypeMatcher(true, AstElement.Description.HasValue ? PrepareTypeMatcher(AstElement.Description.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.Scale.HasValue ? PrepareTypeMatcher(AstElement.Scale.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.DefaultValue.HasValue ? PrepareTypeMatcher(AstElement.DefaultValue.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.AggFunction.HasValue ? PrepareTypeMatcher(AstElement.AggFunction.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.UserDefined.HasValue ? PrepareTypeMatcher(AstElement.UserDefined.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.IsParam.HasValue ? PrepareTypeMatcher(AstElement.IsParam.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.IsExpressionVariable.HasValue ? PrepareTypeMatcher(AstElement.IsExpressionVariable.Value, ctxt) : null));
	}
	/// <summary>
	/// Create a matcher for an INFPC AST element of type INFPCMAPPLET
	/// </summary>
	/// <param name="xP">the AST compound to create a matcher from</param>
	/// <param name="ctxt">current prepare context information</param>
	/// <returns>the matcher created for the given AST element</returns> 
	public virtual IMatcher PrepareMappletMatcher(ICompound xP, IPrepareContext ctxt)
	{
	    // The cast requires a mapplet. Other compound types throw here.
	    var AstElement = (InfPcMapplet)xP;
	    // This mirrors the mapping matcher but has a shorter argument list. There are no
	    // profile-mapping, dependency or target-load-order slots, and the sequence order differs:
	    // mapping variables come before the ERP infos and metadata extensions. Copying argument
	    // lists between the two factory calls would misalign them.
	    return Factory.CreateInfPcMappletMatcher(
	        PrepareTypeMatcher(AstElement.Name, ctxt), 
	        PrepareOptionTypeMatcher(true, AstElement.Description.HasValue ? PrepareTypeMatcher(AstElement.Description.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.ObjectVersion.HasValue ? PrepareTypeMatcher(AstElement.ObjectVersion.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.IsValid.HasValue ? PrepareTypeMatcher(AstElement.IsValid.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.VersionNumber.HasValue ? PrepareTypeMatcher(AstElement.VersionNumber.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.CrcValue.HasValue ? PrepareTypeMatcher(AstElement.CrcValue.Value, ctxt) : null), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.Transformations,ctxt), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.Instances,ctxt), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.Connectors,ctxt), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.MappingVariables,ctxt), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.ErpInfos,ctxt), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.MetadataExtensions,ctxt));
	}
	/// <summary>
	/// Create a matcher for an INFPC AST element of type INFPCMETADATAEXTENSION
	/// </summary>
	/// <param name="xP">the AST compound to create a matcher from</param>
	/// <param name="ctxt">current prepare context information</param>
	/// <returns>the matcher created for the given AST element</returns> 
	public virtual IMatcher PrepareMetadataExtensionMatcher(ICompound xP, IPrepareContext ctxt)
	{
	    // The cast requires a metadata extension. Other compound types throw here.
	    var AstElement = (InfPcMetadataExtension)xP;
	    // The first five members are required and are matched as they stand. The remaining eight
	    // are optional, and each is null-guarded through HasValue before PrepareOptionTypeMatcher
	    // receives it.
	    return Factory.CreateInfPcMetadataExtensionMatcher(
	        PrepareTypeMatcher(AstElement.Name, ctxt), 
	        PrepareTypeMatcher(AstElement.VendorName, ctxt), 
	        PrepareTypeMatcher(AstElement.DomainName, ctxt), 
	        PrepareTypeMatcher(AstElement.DataType, ctxt), 
	        PrepareTypeMatcher(AstElement.Value, ctxt), 
	        PrepareOptionTypeMatcher(true, AstElement.MaxLength.HasValue ? PrepareTypeMatcher(AstElement.MaxLength.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.Description.HasValue ? PrepareTypeMatcher(AstElement.Description.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.IsShareRead.HasValue ? PrepareTypeMatcher(AstElement.IsShareRead.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.IsShareWrite.HasValue ? PrepareTypeMatcher(AstElement.IsShareWrite.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.IsClientVisible.HasValue ? PrepareTypeMatcher(AstElement.IsClientVisible.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.IsClientEditable.HasValue ? PrepareTypeMatcher(AstElement.IsClientEditable.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.IsReusable.HasValue ? PrepareTypeMatcher(AstElement.IsReusable.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.ComponentVersion.HasValue ? PrepareTypeMatcher(AstElement.ComponentVersion.Value, ctxt) : null));
	}
	/// <summary>
	/// Create a matcher for an INFPC AST element of type INFPCNAMEDELEMENT
	/// </summary>
	/// <param name="xP">the AST compound to create a matcher from</param>
	/// <param name="ctxt">current prepare context information</param>
	/// <returns>the matcher created for the given AST element</returns> 
	public virtual IMatcher PrepareNamedElementMatcher(ICompound xP, IPrepareContext ctxt)
	{
	    // The cast requires a named element. Other compound types throw here.
	    var AstElement = (InfPcNamedElement)xP;
	    // Only the name takes part in matching, so the matcher cannot tell apart two named
	    // elements that share a name.
	    return Factory.CreateInfPcNamedElementMatcher(
	        PrepareTypeMatcher(AstElement.Name, ctxt));
	}
	/// <summary>
	/// Create a matcher for an INFPC AST element of type INFPCNAMEVALUEPAIR
	/// </summary>
	/// <param name="xP">the AST compound to create a matcher from</param>
	/// <param name="ctxt">current prepare context information</param>
	/// <returns>the matcher created for the given AST element</returns> 
	public virtual IMatcher PrepareNameValuePairMatcher(ICompound xP, IPrepareContext ctxt)
	{
	    // The cast requires a name/value pair. Other compound types throw here.
	    var AstElement = (InfPcNameValuePair)xP;
	    // Name comes before value, in the factory's positional order. Both are required.
	    return Factory.CreateInfPcNameValuePairMatcher(
	        PrepareTypeMatcher(AstElement.Name, ctxt), 
	        PrepareTypeMatcher(AstElement.Value, ctxt));
	}
	/// <summary>
	/// Create a matcher for an INFPC AST element of type INFPCPARTITION
	/// </summary>
	/// <param name="xP">the AST compound to create a matcher from</param>
	/// <param name="ctxt">current prepare context information</param>
	/// <returns>the matcher created for the given AST element</returns> 
	public virtual IMatcher PreparePartitionMatcher(ICompound xP, IPrepareContext ctxt)
	{
	    // The cast requires a partition. Other compound types throw here.
	    var AstElement = (InfPcPartition)xP;
	    // The key ranges are passed as one sequence matcher, with no check for an empty sequence.
	    // The description is optional and becomes null when absent.
	    return Factory.CreateInfPcPartitionMatcher(
	        PrepareTypeMatcher(AstElement.Name, ctxt), 
	        PrepareOptionTypeMatcher(true, AstElement.Description.HasValue ? PrepareTypeMatcher(AstElement.Description.Value, ctxt) : null), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.KeyRanges,ctxt));
	}
	/// <summary>
	/// Create a matcher for an INFPC AST element of type INFPCPOWRMART
	/// </summary>
	/// <param name="xP">the AST compound to create a matcher from</param>
	/// <param name="ctxt">current prepare context information</param>
	/// <returns>the matcher created for the given AST element</returns> 
	public virtual IMatcher PreparePowrmartMatcher(ICompound xP, IPrepareContext ctxt)
	{
	    // The cast requires the root powrmart element. Other compound types throw here.
	    var AstElement = (InfPcPowrmart)xP;
	    // The optional parse-failure reason comes last, after the repository sequence. This is the
	    // factory's positional order, and it is not grouped with the other scalars.
	    return Factory.CreateInfPcPowrmartMatcher(
	        PrepareTypeMatcher(AstElement.CreationDate, ctxt), 
	        PrepareTypeMatcher(AstElement.RepositoryVersion, ctxt), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.Repositories,ctxt), 
	        PrepareOptionTypeMatcher(true, AstElement.ParseFailureReason.HasValue ? PrepareTypeMatcher(AstElement.ParseFailureReason.Value, ctxt) : null));
	}
	/// <summary>
	/// Create a matcher for an INFPC AST element of type INFPCRECURRING
	/// </summary>
	/// <param name="xP">the AST compound to create a matcher from</param>
	/// <param name="ctxt">current prepare context information</param>
	/// <returns>the matcher created for the given AST element</returns> 
	public virtual IMatcher PrepareRecurringMatcher(ICompound xP, IPrepareContext ctxt)
	{
	    // The cast requires a recurring element. Other compound types throw here.
	    var AstElement = (InfPcRecurring)xP;
	    // Days, hours and minutes are all optional, so an element that has none of them still
	    // yields a matcher in which every slot is an option built from null.
	    return Factory.CreateInfPcRecurringMatcher(
	        PrepareOptionTypeMatcher(true, AstElement.Days.HasValue ? PrepareTypeMatcher(AstElement.Days.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.Hours.HasValue ? PrepareTypeMatcher(AstElement.Hours.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.Minutes.HasValue ? PrepareTypeMatcher(AstElement.Minutes.Value, ctxt) : null));
	}
	/// <summary>
	/// Create a matcher for an INFPC AST element of type INFPCREPEAT
	/// </summary>
	/// <param name="xP">the AST compound to create a matcher from</param>
	/// <param name="ctxt">current prepare context information</param>
	/// <returns>the matcher created for the given AST element</returns> 
	public virtual IMatcher PrepareRepeatMatcher(ICompound xP, IPrepareContext ctxt)
	{
	    // The cast requires a repeat element. Other compound types throw here.
	    var AstElement = (InfPcRepeat)xP;
	    // Type and interval are optional and become null when absent. The filters are always
	    // passed as a sequence.
	    return Factory.CreateInfPcRepeatMatcher(
	        PrepareOptionTypeMatcher(true, AstElement.Type.HasValue ? PrepareTypeMatcher(AstElement.Type.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.Interval.HasValue ? PrepareTypeMatcher(AstElement.Interval.Value, ctxt) : null), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.Filters,ctxt));
	}
	/// <summary>
	/// Create a matcher for an INFPC AST element of type INFPCREPOSITORY
	/// </summary>
	/// <param name="xP">the AST compound to create a matcher from</param>
	/// <param name="ctxt">current prepare context information</param>
	/// <returns>the matcher created for the given AST element</returns> 
	public virtual IMatcher PrepareRepositoryMatcher(ICompound xP, IPrepareContext ctxt)
	{
	    // The cast requires a repository. Other compound types throw here.
	    var AstElement = (InfPcRepository)xP;
	    // Only the name is required. The four optional scalars come before the folders sequence,
	    // in the factory's order.
	    return Factory.CreateInfPcRepositoryMatcher(
	        PrepareTypeMatcher(AstElement.Name, ctxt), 
	        PrepareOptionTypeMatcher(true, AstElement.DatabaseType.HasValue ? PrepareTypeMatcher(AstElement.DatabaseType.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.CodePage.HasValue ? PrepareTypeMatcher(AstElement.CodePage.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.Version.HasValue ? PrepareTypeMatcher(AstElement.Version.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.ParentRepository.HasValue ? PrepareTypeMatcher(AstElement.ParentRepository.Value, ctxt) : null), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.Folders,ctxt));
	}
	/// <summary>
	/// Create a matcher for an INFPC AST element of type INFPCRESOURCEREFERENCE
	/// </summary>
	/// <param name="xP">the AST compound to create a matcher from</param>
	/// <param name="ctxt">current prepare context information</param>
	/// <returns>the matcher created for the given AST element</returns> 
	public virtual IMatcher PrepareResourceReferenceMatcher(ICompound xP, IPrepareContext ctxt)
	{
	    // The cast requires a resource reference. Other compound types throw here.
	    var AstElement = (InfPcResourceReference)xP;
	    // Type comes before name here, unlike most elements in this file, where the name is passed
	    // first. Keep this order when editing the call.
	    return Factory.CreateInfPcResourceReferenceMatcher(
	        PrepareTypeMatcher(AstElement.Type, ctxt), 
	        PrepareTypeMatcher(AstElement.Name, ctxt));
	}
	/// <summary>
	/// Create a matcher for an INFPC AST element of type INFPCSCHEDULEINFO
	/// </summary>
	/// <param name="xP">the AST compound to create a matcher from</param>
	/// <param name="ctxt">current prepare context information</param>
	/// <returns>the matcher created for the given AST element</returns> 
	public virtual IMatcher PrepareScheduleInfoMatcher(ICompound xP, IPrepareContext ctxt)
	{
	    // The cast requires schedule info. Other compound types throw here.
	    var AstElement = (InfPcScheduleInfo)xP;
	    // All four members are optional and are null-guarded through HasValue. Schedule options
	    // and the other members are handed to PrepareTypeMatcher as values here, even though other
	    // methods in this file build their matchers.
	    return Factory.CreateInfPcScheduleInfoMatcher(
	        PrepareOptionTypeMatcher(true, AstElement.ScheduleType.HasValue ? PrepareTypeMatcher(AstElement.ScheduleType.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.StartOptions.HasValue ? PrepareTypeMatcher(AstElement.StartOptions.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.ScheduleOptions.HasValue ? PrepareTypeMatcher(AstElement.ScheduleOptions.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.EndOptions.HasValue ? PrepareTypeMatcher(AstElement.EndOptions.Value, ctxt) : null));
	}
	/// <summary>
	/// Create a matcher for an INFPC AST element of type INFPCSCHEDULEOPTIONS
	/// </summary>
	/// <param name="xP">the AST compound to create a matcher from</param>
	/// <param name="ctxt">current prepare context information</param>
	/// <returns>the matcher created for the given AST element</returns> 
	public virtual IMatcher PrepareScheduleOptionsMatcher(ICompound xP, IPrepareContext ctxt)
	{
	    // The cast requires schedule options. Other compound types throw here.
	    var AstElement = (InfPcScheduleOptions)xP;
	    // The schedule type is required. Recurring and custom are optional, so either one, both or
	    // neither may be present.
	    return Factory.CreateInfPcScheduleOptionsMatcher(
	        PrepareTypeMatcher(AstElement.ScheduleType, ctxt), 
	        PrepareOptionTypeMatcher(true, AstElement.Recurring.HasValue ? PrepareTypeMatcher(AstElement.Recurring.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.Custom.HasValue ? PrepareTypeMatcher(AstElement.Custom.Value, ctxt) : null));
	}
	/// <summary>
	/// Create a matcher for an INFPC AST element of type INFPCSCHEDULER
	/// </summary>
	/// <param name="xP">the AST compound to create a matcher from</param>
	/// <param name="ctxt">current prepare context information</param>
	/// <returns>the matcher created for the given AST element</returns> 
	public virtual IMatcher PrepareSchedulerMatcher(ICompound xP, IPrepareContext ctxt)
	{
	    // The cast requires a scheduler. Other compound types throw here.
	    var AstElement = (InfPcScheduler)xP;
	    // Reusable and schedule info are read without a HasValue guard. Description and version
	    // number are optional. Required and optional arguments are interleaved in the factory's
	    // order.
	    return Factory.CreateInfPcSchedulerMatcher(
	        PrepareTypeMatcher(AstElement.Name, ctxt), 
	        PrepareOptionTypeMatcher(true, AstElement.Description.HasValue ? PrepareTypeMatcher(AstElement.Description.Value, ctxt) : null), 
	        PrepareTypeMatcher(AstElement.Reusable, ctxt), 
	        PrepareOptionTypeMatcher(true, AstElement.VersionNumber.HasValue ? PrepareTypeMatcher(AstElement.VersionNumber.Value, ctxt) : null), 
	        PrepareTypeMatcher(AstElement.ScheduleInfo, ctxt));
	}
	/// <summary>
	/// Create a matcher for an INFPC AST element of type INFPCSEBLJOIN
	/// </summary>
	/// <param name="xP">the AST compound to create a matcher from</param>
	/// <param name="ctxt">current prepare context information</param>
	/// <returns>the matcher created for the given AST element</returns> 
	public virtual IMatcher PrepareSeblJoinMatcher(ICompound xP, IPrepareContext ctxt)
	{
	    // The cast requires a join element. Other compound types throw here.
	    var AstElement = (InfPcSeblJoin)xP;
	    // The optional outer-join relation sits between the required table and column arguments,
	    // so its position must be kept when editing the call.
	    return Factory.CreateInfPcSeblJoinMatcher(
	        PrepareTypeMatcher(AstElement.Name, ctxt), 
	        PrepareTypeMatcher(AstElement.PkTable, ctxt), 
	        PrepareTypeMatcher(AstElement.FkTable, ctxt), 
	        PrepareOptionTypeMatcher(true, AstElement.OuterJoinRel.HasValue ? PrepareTypeMatcher(AstElement.OuterJoinRel.Value, ctxt) : null), 
	        PrepareTypeMatcher(AstElement.SrcCol, ctxt), 
	        PrepareTypeMatcher(AstElement.DestCol, ctxt));
	}
	/// <summary>
	/// Create a matcher for an INFPC AST element of type INFPCSEBLLINK
	/// </summary>
	/// <param name="xP">the AST compound to create a matcher from</param>
	/// <param name="ctxt">current prepare context information</param>
	/// <returns>the matcher created for the given AST element</returns> 
	public virtual IMatcher PrepareSeblLinkMatcher(ICompound xP, IPrepareContext ctxt)
	{
	    // The cast requires a link element. Other compound types throw here.
	    var AstElement = (InfPcSeblLink)xP;
	    // The nine leading members are required and are passed in the factory's order. Only the
	    // primary id, in last place, is optional.
	    return Factory.CreateInfPcSeblLinkMatcher(
	        PrepareTypeMatcher(AstElement.Name, ctxt), 
	        PrepareTypeMatcher(AstElement.ParentBc, ctxt), 
	        PrepareTypeMatcher(AstElement.ChildBc, ctxt), 
	        PrepareTypeMatcher(AstElement.DestBcBaseTable, ctxt), 
	        PrepareTypeMatcher(AstElement.SrcCol, ctxt), 
	        PrepareTypeMatcher(AstElement.DestCol, ctxt), 
	        PrepareTypeMatcher(AstElement.InterChildCol, ctxt), 
	        PrepareTypeMatcher(AstElement.InterParentCol, ctxt), 
	        PrepareTypeMatcher(AstElement.InterTable, ctxt), 
	        PrepareOptionTypeMatcher(true, AstElement.PrimaryId.HasValue ? PrepareTypeMatcher(AstElement.PrimaryId.Value, ctxt) : null));
	}
	/// <summary>
	/// Create a matcher for an INFPC AST element of type INFPCSEBLMVLINK
	/// </summary>
	/// <param name="xP">the AST compound to create a matcher from</param>
	/// <param name="ctxt">current prepare context information</param>
	/// <returns>the matcher created for the given AST element</returns> 
	public virtual IMatcher PrepareSeblMvLinkMatcher(ICompound xP, IPrepareContext ctxt)
	{
	    // The cast requires a multi-value link. Other compound types throw here.
	    var AstElement = (InfPcSeblMvLink)xP;
	    // Five required members come first. The optional primary id comes last and becomes null
	    // when absent.
	    return Factory.CreateInfPcSeblMvLinkMatcher(
	        PrepareTypeMatcher(AstElement.BcName, ctxt), 
	        PrepareTypeMatcher(AstElement.MvLink, ctxt), 
	        PrepareTypeMatcher(AstElement.DestLink, ctxt), 
	        PrepareTypeMatcher(AstElement.DestBc, ctxt), 
	        PrepareTypeMatcher(AstElement.SrcField, ctxt), 
	        PrepareOptionTypeMatcher(true, AstElement.PrimaryId.HasValue ? PrepareTypeMatcher(AstElement.PrimaryId.Value, ctxt) : null));
	}
	/// <summary>
	/// Create a matcher for an INFPC AST element of type INFPCSEBLMVLINKREL
	/// </summary>
	/// <param name="xP">the AST compound to create a matcher from</param>
	/// <param name="ctxt">current prepare context information</param>
	/// <returns>the matcher created for the given AST element</returns> 
	public virtual IMatcher PrepareSeblMvLinkRelMatcher(ICompound xP, IPrepareContext ctxt)
	{
	    // The cast requires a multi-value link relation. Other compound types throw here.
	    var AstElement = (InfPcSeblMvLinkRel)xP;
	    // Both link ends are optional, but the field is always required, so a relation with
	    // neither end still yields a matcher.
	    return Factory.CreateInfPcSeblMvLinkRelMatcher(
	        PrepareOptionTypeMatcher(true, AstElement.SrcMvLink.HasValue ? PrepareTypeMatcher(AstElement.SrcMvLink.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.DestMvLink.HasValue ? PrepareTypeMatcher(AstElement.DestMvLink.Value, ctxt) : null), 
	        PrepareTypeMatcher(AstElement.Field, ctxt));
	}
	/// <summary>
	/// Create a matcher for an INFPC AST element of type INFPCSEBLSRCINFO
	/// </summary>
	/// <param name="xP">the AST compound to create a matcher from</param>
	/// <param name="ctxt">current prepare context information</param>
	/// <returns>the matcher created for the given AST element</returns> 
	public virtual IMatcher PrepareSeblSrcInfoMatcher(ICompound xP, IPrepareContext ctxt)
	{
	    // The cast requires source info. Other compound types throw here.
	    var AstElement = (InfPcSeblSrcInfo)xP;
	    // The element consists only of four sequences, passed as joins, links, multi-value links
	    // and their relations, in that order.
	    return Factory.CreateInfPcSeblSrcInfoMatcher(
	        PrepareCompoundSequenceTypeMatcher(AstElement.Joins,ctxt), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.Links,ctxt), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.MvLinks,ctxt), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.MvLinkRels,ctxt));
	}
	/// <summary>
	/// Create a matcher for an INFPC AST element of type INFPCSESSION
	/// </summary>
	/// <param name="xP">the AST compound to create a matcher from</param>
	/// <param name="ctxt">current prepare context information</param>
	/// <returns>the matcher created for the given AST element</returns> 
	public virtual IMatcher PrepareSessionMatcher(ICompound xP, IPrepareContext ctxt)
	{
	    // The cast requires a session. Other compound types throw here.
	    var AstElement = (InfPcSession)xP;
	    // This is the longest argument list in the file. The required name, reusable flag and
	    // mapping name are interleaved with optional scalars, and the optional config reference
	    // sits between the transformation-instance and session-component sequences. Every position
	    // must match the factory's parameters.
	    return Factory.CreateInfPcSessionMatcher(
	        PrepareTypeMatcher(AstElement.Name, ctxt), 
	        PrepareOptionTypeMatcher(true, AstElement.Description.HasValue ? PrepareTypeMatcher(AstElement.Description.Value, ctxt) : null), 
	        PrepareTypeMatcher(AstElement.Reusable, ctxt), 
	        PrepareOptionTypeMatcher(true, AstElement.IsValid.HasValue ? PrepareTypeMatcher(AstElement.IsValid.Value, ctxt) : null), 
	        PrepareTypeMatcher(AstElement.MappingName, ctxt), 
	        PrepareOptionTypeMatcher(true, AstElement.MappingVersion.HasValue ? PrepareTypeMatcher(AstElement.MappingVersion.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.SortOrder.HasValue ? PrepareTypeMatcher(AstElement.SortOrder.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.Parent.HasValue ? PrepareTypeMatcher(AstElement.Parent.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.ParentType.HasValue ? PrepareTypeMatcher(AstElement.ParentType.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.VersionNumber.HasValue ? PrepareTypeMatcher(AstElement.VersionNumber.Value, ctxt) : null), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.Tasks,ctxt), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.SessTransformationInsts,ctxt), 
	        PrepareOptionTypeMatcher(true, AstElement.ConfigReference.HasValue ? PrepareTypeMatcher(AstElement.ConfigReference.Value, ctxt) : null), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.SessionComponents,ctxt), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.SessionExtensions,ctxt), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.Attributes,ctxt), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.MetadataExtensions,ctxt));
	}
	/// <summary>
	/// Create a matcher for an INFPC AST element of type INFPCSESSIONCOMPONENT
	/// </summary>
	/// <param name="xP">the AST compound to create a matcher from</param>
	/// <param name="ctxt">current prepare context information</param>
	/// <returns>the matcher created for the given AST element</returns> 
	public virtual IMatcher PrepareSessionComponentMatcher(ICompound xP, IPrepareContext ctxt)
	{
	    // The cast requires a session component. Other compound types throw here.
	    var AstElement = (InfPcSessionComponent)xP;
	    // Type, referenced object name and reusable flag are required. IsNone and Task are
	    // optional and become null when absent. The value pairs come before the attributes.
	    return Factory.CreateInfPcSessionComponentMatcher(
	        PrepareTypeMatcher(AstElement.Type, ctxt), 
	        PrepareTypeMatcher(AstElement.RefObjectName, ctxt), 
	        PrepareTypeMatcher(AstElement.Reusable, ctxt), 
	        PrepareOptionTypeMatcher(true, AstElement.IsNone.HasValue ? PrepareTypeMatcher(AstElement.IsNone.Value, ctxt) : null), 
	        PrepareOptionTypeMatcher(true, AstElement.Task.HasValue ? PrepareTypeMatcher(AstElement.Task.Value, ctxt) : null), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.ValuePairs,ctxt), 
	        PrepareCompoundSequenceTypeMatcher(AstElement.Attributes,ctxt));
	}
}
