/*
 * Builds matcher objects from parsed InfPc AST nodes, one method per node kind. Each method casts
 * the generic compound node to its concrete type and passes the factory one sub-matcher per
 * property, in the positional order of the matching Create method. Plain properties go through
 * PrepareTypeMatcher. Properties that expose HasValue go through PrepareOptionTypeMatcher, with
 * either a prepared inner matcher or null. Child lists go through
 * PrepareCompoundSequenceTypeMatcher. The same ctxt is passed to every sub-call, and each method
 * is virtual, so a subclass can override how one node kind is prepared.
 */
namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    using Zenletia.Common.Tools.Matching;
    
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		/// <summary>
		/// Prepares the matcher for a session-extension node from ten positional arguments: five
		/// required properties, three optional ones and two child sequences. The factory receives
		/// them strictly by position, so adding a property to the node means inserting its
		/// sub-matcher at the matching slot. Appending it would shift every later argument.
		/// </summary>
		public virtual IMatcher PrepareSessionExtensionMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
		{
		    // The explicit cast throws InvalidCastException when xP is a different node kind, and
		    // nothing here checks the type first. The caller must dispatch only session-extension
		    // nodes to this method.
		    Snowflake.SnowConvert.InfPc.AST.InfPcSessionExtension n = (Snowflake.SnowConvert.InfPc.AST.InfPcSessionExtension)xP;
		    return (
		        Factory.CreateInfPcSessionExtensionMatcher(
		            PrepareTypeMatcher(n.Name, ctxt),
		            PrepareTypeMatcher(n.Type, ctxt),
		            PrepareTypeMatcher(n.SubType, ctxt),
		            PrepareTypeMatcher(n.SInstanceName, ctxt),
		            PrepareTypeMatcher(n.TransformationType, ctxt),
		            PrepareOptionTypeMatcher(true, n.DsqInstName.HasValue ? PrepareTypeMatcher(n.DsqInstName.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.DsqInstType.HasValue ? PrepareTypeMatcher(n.DsqInstType.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.ComponentVersion.HasValue ? PrepareTypeMatcher(n.ComponentVersion.Value, ctxt) : null),
		            PrepareCompoundSequenceTypeMatcher(n.ConnectionReferences, ctxt),
		            PrepareCompoundSequenceTypeMatcher(n.Attributes, ctxt)                
		        )        
		    );
		}


		/// <summary>
		/// Two-argument case: the required Group is always prepared, while PartitionType becomes an
		/// option matcher over null when the node has none.
		/// </summary>
		public virtual IMatcher PrepareSessTransformationGroupMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
		{
		    // Same cast rule as the other methods: a node of another kind fails here before any
		    // sub-matcher is built.
		    Snowflake.SnowConvert.InfPc.AST.InfPcSessTransformationGroup n = (Snowflake.SnowConvert.InfPc.AST.InfPcSessTransformationGroup)xP;
		    return (
		        Factory.CreateInfPcSessTransformationGroupMatcher(
		            PrepareTypeMatcher(n.Group, ctxt),
		            PrepareOptionTypeMatcher(true, n.PartitionType.HasValue ? PrepareTypeMatcher(n.PartitionType.Value, ctxt) : null)                
		        )        
		    );
		}


		/// <summary>
		/// Prepares a session transformation instance from three required names, four optional
		/// settings and five child sequences, twelve arguments in all. C# evaluates arguments left
		/// to right, so the sub-matchers are prepared in exactly this order against the shared
		/// ctxt. That order matters if preparing one of them changes the context.
		/// </summary>
		public virtual IMatcher PrepareSessTransformationInstMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
		{
		    Snowflake.SnowConvert.InfPc.AST.InfPcSessTransformationInst n = (Snowflake.SnowConvert.InfPc.AST.InfPcSessTransformationInst)xP;
		    return (
		        Factory.CreateInfPcSessTransformationInstMatcher(
		            PrepareTypeMatcher(n.SInstanceName, ctxt),
		            PrepareTypeMatcher(n.TransformationName, ctxt),
		            PrepareTypeMatcher(n.TransformationType, ctxt),
		            PrepareOptionTypeMatcher(true, n.PartitionType.HasValue ? PrepareTypeMatcher(n.PartitionType.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.IsRepartitionPoint.HasValue ? PrepareTypeMatcher(n.IsRepartitionPoint.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.Stage.HasValue ? PrepareTypeMatcher(n.Stage.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.Pipeline.HasValue ? PrepareTypeMatcher(n.Pipeline.Value, ctxt) : null),
		            PrepareCompoundSequenceTypeMatcher(n.SessTransformationGroups, ctxt),
		            PrepareCompoundSequenceTypeMatcher(n.Partitions, ctxt),
		            PrepareCompoundSequenceTypeMatcher(n.HashKeys, ctxt),
		            PrepareCompoundSequenceTypeMatcher(n.FlatFiles, ctxt),
		            PrepareCompoundSequenceTypeMatcher(n.Attributes, ctxt)                
		        )        
		    );
		}


		/// <summary>
		/// Shortcut nodes interleave required and optional properties across thirteen arguments.
		/// Name, RepositoryName, RefObjectName, ReferenceType, ObjectType and FolderName are
		/// prepared directly, and the other seven pass through the HasValue guard. The node has no
		/// child sequences.
		/// </summary>
		public virtual IMatcher PrepareShortcutMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
		{
		    Snowflake.SnowConvert.InfPc.AST.InfPcShortcut n = (Snowflake.SnowConvert.InfPc.AST.InfPcShortcut)xP;
		    return (
		        Factory.CreateInfPcShortcutMatcher(
		            PrepareTypeMatcher(n.Name, ctxt),
		            PrepareOptionTypeMatcher(true, n.DbdName.HasValue ? PrepareTypeMatcher(n.DbdName.Value, ctxt) : null),
		            PrepareTypeMatcher(n.RepositoryName, ctxt),
		            PrepareTypeMatcher(n.RefObjectName, ctxt),
		            PrepareOptionTypeMatcher(true, n.ReferencedDbd.HasValue ? PrepareTypeMatcher(n.ReferencedDbd.Value, ctxt) : null),
		            PrepareTypeMatcher(n.ReferenceType, ctxt),
		            PrepareTypeMatcher(n.ObjectType, ctxt),
		            PrepareOptionTypeMatcher(true, n.ObjectSubType.HasValue ? PrepareTypeMatcher(n.ObjectSubType.Value, ctxt) : null),
		            PrepareTypeMatcher(n.FolderName, ctxt),
		            PrepareOptionTypeMatcher(true, n.FolderVersionName.HasValue ? PrepareTypeMatcher(n.FolderVersionName.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.CommentSequence.HasValue ? PrepareTypeMatcher(n.CommentSequence.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.VersionNumber.HasValue ? PrepareTypeMatcher(n.VersionNumber.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.TemplateId.HasValue ? PrepareTypeMatcher(n.TemplateId.Value, ctxt) : null)                
		        )        
		    );
		}


		/// <summary>
		/// Prepares a source element from eighteen arguments. Only Name and DatabaseType are
		/// required, twelve properties are optional, and the last four arguments are child
		/// sequences. FlatFile and XmlInfo are handled here as optional single values, not as
		/// lists.
		/// </summary>
		public virtual IMatcher PrepareSourceElementMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
		{
		    Snowflake.SnowConvert.InfPc.AST.InfPcSourceElement n = (Snowflake.SnowConvert.InfPc.AST.InfPcSourceElement)xP;
		    return (
		        Factory.CreateInfPcSourceElementMatcher(
		            PrepareTypeMatcher(n.Name, ctxt),
		            PrepareOptionTypeMatcher(true, n.DbdName.HasValue ? PrepareTypeMatcher(n.DbdName.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.BusinessName.HasValue ? PrepareTypeMatcher(n.BusinessName.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.Description.HasValue ? PrepareTypeMatcher(n.Description.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.ObjectVersion.HasValue ? PrepareTypeMatcher(n.ObjectVersion.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.OwnerName.HasValue ? PrepareTypeMatcher(n.OwnerName.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.IbmComp.HasValue ? PrepareTypeMatcher(n.IbmComp.Value, ctxt) : null),
		            PrepareTypeMatcher(n.DatabaseType, ctxt),
		            PrepareOptionTypeMatcher(true, n.DatabaseSubType.HasValue ? PrepareTypeMatcher(n.DatabaseSubType.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.VersionNumber.HasValue ? PrepareTypeMatcher(n.VersionNumber.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.ComponentVersion.HasValue ? PrepareTypeMatcher(n.ComponentVersion.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.CrcValue.HasValue ? PrepareTypeMatcher(n.CrcValue.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.FlatFile.HasValue ? PrepareTypeMatcher(n.FlatFile.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.XmlInfo.HasValue ? PrepareTypeMatcher(n.XmlInfo.Value, ctxt) : null),
		            PrepareCompoundSequenceTypeMatcher(n.Groups, ctxt),
		            PrepareCompoundSequenceTypeMatcher(n.TableAttributes, ctxt),
		            PrepareCompoundSequenceTypeMatcher(n.SourceFields, ctxt),
		            PrepareCompoundSequenceTypeMatcher(n.MetadataExtensions, ctxt)                
		        )        
		    );
		}


		/// <summary>
		/// Prepares a source field from twenty-nine arguments: Name is the only required property,
		/// twenty-six are optional, and two are child sequences. Unlike on target fields, DataType
		/// and Precision are optional here, so a source field with no data type still yields a
		/// matcher.
		/// </summary>
		public virtual IMatcher PrepareSourceFieldMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
		{
		    Snowflake.SnowConvert.InfPc.AST.InfPcSourceField n = (Snowflake.SnowConvert.InfPc.AST.InfPcSourceField)xP;
		    return (
		        Factory.CreateInfPcSourceFieldMatcher(
		            PrepareTypeMatcher(n.Name, ctxt),
		            PrepareOptionTypeMatcher(true, n.BusinessName.HasValue ? PrepareTypeMatcher(n.BusinessName.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.Description.HasValue ? PrepareTypeMatcher(n.Description.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.DataType.HasValue ? PrepareTypeMatcher(n.DataType.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.KeyType.HasValue ? PrepareTypeMatcher(n.KeyType.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.Precision.HasValue ? PrepareTypeMatcher(n.Precision.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.Scale.HasValue ? PrepareTypeMatcher(n.Scale.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.Nullable.HasValue ? PrepareTypeMatcher(n.Nullable.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.Usage.HasValue ? PrepareTypeMatcher(n.Usage.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.UsageFlags.HasValue ? PrepareTypeMatcher(n.UsageFlags.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.Level.HasValue ? PrepareTypeMatcher(n.Level.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.FieldType.HasValue ? PrepareTypeMatcher(n.FieldType.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.PictureText.HasValue ? PrepareTypeMatcher(n.PictureText.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.Occurs.HasValue ? PrepareTypeMatcher(n.Occurs.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.Redefines.HasValue ? PrepareTypeMatcher(n.Redefines.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.ReferencedTable.HasValue ? PrepareTypeMatcher(n.ReferencedTable.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.ReferencedField.HasValue ? PrepareTypeMatcher(n.ReferencedField.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.ReferencedDbd.HasValue ? PrepareTypeMatcher(n.ReferencedDbd.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.Offset.HasValue ? PrepareTypeMatcher(n.Offset.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.Length.HasValue ? PrepareTypeMatcher(n.Length.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.PhysicalOffset.HasValue ? PrepareTypeMatcher(n.PhysicalOffset.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.PhysicalLength.HasValue ? PrepareTypeMatcher(n.PhysicalLength.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.FieldNumber.HasValue ? PrepareTypeMatcher(n.FieldNumber.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.FieldProperty.HasValue ? PrepareTypeMatcher(n.FieldProperty.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.Hidden.HasValue ? PrepareTypeMatcher(n.Hidden.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.Group.HasValue ? PrepareTypeMatcher(n.Group.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.ShiftState.HasValue ? PrepareTypeMatcher(n.ShiftState.Value, ctxt) : null),
		            PrepareCompoundSequenceTypeMatcher(n.SourceFields, ctxt),
		            PrepareCompoundSequenceTypeMatcher(n.FieldAttributes, ctxt)                
		        )        
		    );
		}


		/// <summary>
		/// Both properties are optional. A start-options node with neither date nor time still
		/// produces a matcher, made of two option matchers over null.
		/// </summary>
		public virtual IMatcher PrepareStartOptionsMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
		{
		    Snowflake.SnowConvert.InfPc.AST.InfPcStartOptions n = (Snowflake.SnowConvert.InfPc.AST.InfPcStartOptions)xP;
		    return (
		        Factory.CreateInfPcStartOptionsMatcher(
		            PrepareOptionTypeMatcher(true, n.StartDate.HasValue ? PrepareTypeMatcher(n.StartDate.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.StartTime.HasValue ? PrepareTypeMatcher(n.StartTime.Value, ctxt) : null)                
		        )        
		    );
		}


		/// <summary>
		/// Prepares a target from nineteen arguments, with Name and DatabaseType the only required
		/// properties. Keywords is a sequence placed between the optional CrcValue and FlatFile
		/// rather than with the other lists at the end. Its position follows the factory signature,
		/// not grouping by kind.
		/// </summary>
		public virtual IMatcher PrepareTargetMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
		{
		    Snowflake.SnowConvert.InfPc.AST.InfPcTarget n = (Snowflake.SnowConvert.InfPc.AST.InfPcTarget)xP;
		    return (
		        Factory.CreateInfPcTargetMatcher(
		            PrepareTypeMatcher(n.Name, ctxt),
		            PrepareOptionTypeMatcher(true, n.BusinessName.HasValue ? PrepareTypeMatcher(n.BusinessName.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.Description.HasValue ? PrepareTypeMatcher(n.Description.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.ObjectVersion.HasValue ? PrepareTypeMatcher(n.ObjectVersion.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.Constraint.HasValue ? PrepareTypeMatcher(n.Constraint.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.TableOptions.HasValue ? PrepareTypeMatcher(n.TableOptions.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.TableType.HasValue ? PrepareTypeMatcher(n.TableType.Value, ctxt) : null),
		            PrepareTypeMatcher(n.DatabaseType, ctxt),
		            PrepareOptionTypeMatcher(true, n.VersionNumber.HasValue ? PrepareTypeMatcher(n.VersionNumber.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.ComponentVersion.HasValue ? PrepareTypeMatcher(n.ComponentVersion.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.CrcValue.HasValue ? PrepareTypeMatcher(n.CrcValue.Value, ctxt) : null),
		            PrepareCompoundSequenceTypeMatcher(n.Keywords, ctxt),
		            PrepareOptionTypeMatcher(true, n.FlatFile.HasValue ? PrepareTypeMatcher(n.FlatFile.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.XmlInfo.HasValue ? PrepareTypeMatcher(n.XmlInfo.Value, ctxt) : null),
		            PrepareCompoundSequenceTypeMatcher(n.Groups, ctxt),
		            PrepareCompoundSequenceTypeMatcher(n.TargetFields, ctxt),
		            PrepareCompoundSequenceTypeMatcher(n.TargetIndexes, ctxt),
		            PrepareCompoundSequenceTypeMatcher(n.TableAttributes, ctxt),
		            PrepareCompoundSequenceTypeMatcher(n.MetadataExtensions, ctxt)                
		        )        
		    );
		}


		/// <summary>
		/// Prepares a target field from fifteen arguments. Name, DataType and Precision are
		/// required, which differs from source fields, where only Name is. Eleven properties are
		/// optional, and FieldAttributes is the only sequence.
		/// </summary>
		public virtual IMatcher PrepareTargetFieldMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
		{
		    Snowflake.SnowConvert.InfPc.AST.InfPcTargetField n = (Snowflake.SnowConvert.InfPc.AST.InfPcTargetField)xP;
		    return (
		        Factory.CreateInfPcTargetFieldMatcher(
		            PrepareTypeMatcher(n.Name, ctxt),
		            PrepareOptionTypeMatcher(true, n.BusinessName.HasValue ? PrepareTypeMatcher(n.BusinessName.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.Description.HasValue ? PrepareTypeMatcher(n.Description.Value, ctxt) : null),
		            PrepareTypeMatcher(n.DataType, ctxt),
		            PrepareOptionTypeMatcher(true, n.KeyType.HasValue ? PrepareTypeMatcher(n.KeyType.Value, ctxt) : null),
		            PrepareTypeMatcher(n.Precision, ctxt),
		            PrepareOptionTypeMatcher(true, n.Scale.HasValue ? PrepareTypeMatcher(n.Scale.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.FieldNumber.HasValue ? PrepareTypeMatcher(n.FieldNumber.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.Nullable.HasValue ? PrepareTypeMatcher(n.Nullable.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.PictureText.HasValue ? PrepareTypeMatcher(n.PictureText.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.ReferencedTable.HasValue ? PrepareTypeMatcher(n.ReferencedTable.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.ReferencedField.HasValue ? PrepareTypeMatcher(n.ReferencedField.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.Group.HasValue ? PrepareTypeMatcher(n.Group.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.IsFilenameField.HasValue ? PrepareTypeMatcher(n.IsFilenameField.Value, ctxt) : null),
		            PrepareCompoundSequenceTypeMatcher(n.FieldAttributes, ctxt)                
		        )        
		    );
		}


		/// <summary>
		/// Prepares a target index from four arguments: the required Name, the optional Unique and
		/// Description, and the list of index fields.
		/// </summary>
		public virtual IMatcher PrepareTargetIndexMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
		{
		    Snowflake.SnowConvert.InfPc.AST.InfPcTargetIndex n = (Snowflake.SnowConvert.InfPc.AST.InfPcTargetIndex)xP;
		    return (
		        Factory.CreateInfPcTargetIndexMatcher(
		            PrepareTypeMatcher(n.Name, ctxt),
		            PrepareOptionTypeMatcher(true, n.Unique.HasValue ? PrepareTypeMatcher(n.Unique.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.Description.HasValue ? PrepareTypeMatcher(n.Description.Value, ctxt) : null),
		            PrepareCompoundSequenceTypeMatcher(n.TargetIndexFields, ctxt)                
		        )        
		    );
		}


		/// <summary>
		/// Prepares a target load-order entry: TargetInstance is always prepared, and Order becomes
		/// an option matcher over null when the node has no order value.
		/// </summary>
		public virtual IMatcher PrepareTargetLoadOrderMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
		{
		    Snowflake.SnowConvert.InfPc.AST.InfPcTargetLoadOrder n = (Snowflake.SnowConvert.InfPc.AST.InfPcTargetLoadOrder)xP;
		    return (
		        Factory.CreateInfPcTargetLoadOrderMatcher(
		            PrepareTypeMatcher(n.TargetInstance, ctxt),
		            PrepareOptionTypeMatcher(true, n.Order.HasValue ? PrepareTypeMatcher(n.Order.Value, ctxt) : null)                
		        )        
		    );
		}


		/// <summary>
		/// Prepares a task from twelve arguments. Name, Type and Reusable are required;
		/// Description, Parent, ParentType, VersionNumber and Timer are optional; and four
		/// arguments are child sequences. Timer sits between the ExprMacroDependencies and
		/// ValuePairs sequences, so its slot position must be kept when editing.
		/// </summary>
		public virtual IMatcher PrepareTaskMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
		{
		    Snowflake.SnowConvert.InfPc.AST.InfPcTask n = (Snowflake.SnowConvert.InfPc.AST.InfPcTask)xP;
		    return (
		        Factory.CreateInfPcTaskMatcher(
		            PrepareTypeMatcher(n.Name, ctxt),
		            PrepareOptionTypeMatcher(true, n.Description.HasValue ? PrepareTypeMatcher(n.Description.Value, ctxt) : null),
		            PrepareTypeMatcher(n.Type, ctxt),
		            PrepareTypeMatcher(n.Reusable, ctxt),
		            PrepareOptionTypeMatcher(true, n.Parent.HasValue ? PrepareTypeMatcher(n.Parent.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.ParentType.HasValue ? PrepareTypeMatcher(n.ParentType.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.VersionNumber.HasValue ? PrepareTypeMatcher(n.VersionNumber.Value, ctxt) : null),
		            PrepareCompoundSequenceTypeMatcher(n.Attributes, ctxt),
		            PrepareCompoundSequenceTypeMatcher(n.ExprMacroDependencies, ctxt),
		            PrepareOptionTypeMatcher(true, n.Timer.HasValue ? PrepareTypeMatcher(n.Timer.Value, ctxt) : null),
		            PrepareCompoundSequenceTypeMatcher(n.ValuePairs, ctxt),
		            PrepareCompoundSequenceTypeMatcher(n.ResourceReferences, ctxt)                
		        )        
		    );
		}


		/// <summary>
		/// Prepares a task instance from eighteen arguments. Name, Description, TaskType, TaskName
		/// and Reusable are required; IsEnabled, the three flag-like settings, ServerOverride and
		/// ConfigReference are optional; and eight arguments are child sequences. ConfigReference
		/// is an optional single value placed between the ValuePairs and SessionComponents
		/// sequences.
		/// </summary>
		public virtual IMatcher PrepareTaskInstanceMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
		{
		    Snowflake.SnowConvert.InfPc.AST.InfPcTaskInstance n = (Snowflake.SnowConvert.InfPc.AST.InfPcTaskInstance)xP;
		    return (
		        Factory.CreateInfPcTaskInstanceMatcher(
		            PrepareTypeMatcher(n.Name, ctxt),
		            PrepareTypeMatcher(n.Description, ctxt),
		            PrepareTypeMatcher(n.TaskType, ctxt),
		            PrepareTypeMatcher(n.TaskName, ctxt),
		            PrepareOptionTypeMatcher(true, n.IsEnabled.HasValue ? PrepareTypeMatcher(n.IsEnabled.Value, ctxt) : null),
		            PrepareTypeMatcher(n.Reusable, ctxt),
		            PrepareOptionTypeMatcher(true, n.TreatInputLinkAsAnd.HasValue ? PrepareTypeMatcher(n.TreatInputLinkAsAnd.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.FailParentIfInstanceFails.HasValue ? PrepareTypeMatcher(n.FailParentIfInstanceFails.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.FailParentIfInstanceDidNotRun.HasValue ? PrepareTypeMatcher(n.FailParentIfInstanceDidNotRun.Value, ctxt) : null),
		            PrepareOptionTypeMatcher(true, n.ServerOverride.HasValue ? PrepareTypeMatcher(n.ServerOverride.Value, ctxt) : null),
		            PrepareCompoundSequenceTypeMatcher(n.Attributes, ctxt),
		            PrepareCompoundSequenceTypeMatcher(n.WorkflowVariables, ctxt),
		            PrepareCompoundSequenceTypeMatcher(n.ValuePairs, ctxt),
		            PrepareOptionTypeMatcher(true, n.ConfigReference.HasValue ? PrepareTypeMatcher(n.ConfigReference.Value, ctxt) : null),
		            PrepareCompoundSequenceTypeMatcher(n.SessionComponents, ctxt),
		            PrepareCompoundSequenceTypeMatcher(n.SessionExtensions, ctxt),
		            PrepareCompoundSequenceTypeMatcher(n.ResourceReferences, ctxt),
		            PrepareCompoundSequenceTypeMatcher(n.TransformResourceRefs, ctxt)                
		        )        
		    );
		}
	}
}
