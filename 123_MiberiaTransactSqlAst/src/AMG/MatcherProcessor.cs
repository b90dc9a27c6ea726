using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Transact.Sql.Ast.AMG
{
  ///<summary>
  /// Provides services and functionality for the abstract matcher
  ///</summary>
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {


    #region Back-references to home container


    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlAbortAlterAction.Matcher, which would be returned
    /// by TSqlAbortAlterAction.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareAbortAlterActionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // The cast throws InvalidCastException if xP is not this node type, so the caller must
      // dispatch each node to its matching Prepare method.
      var nd = (TSqlAbortAlterAction)xP;
      // Factory must be assigned before any Prepare method is called, or this line throws
      // NullReferenceException.
      var __node__ = Factory.CreateTSqlAbortAlterActionMatcher(); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlDisableAlterAction.Matcher, which would be returned
    /// by TSqlDisableAlterAction.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareDisableAlterActionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlDisableAlterAction)xP;
      var __node__ = Factory.CreateTSqlDisableAlterActionMatcher(); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlPauseAlterAction.Matcher, which would be returned
    /// by TSqlPauseAlterAction.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PreparePauseAlterActionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlPauseAlterAction)xP;
      var __node__ = Factory.CreateTSqlPauseAlterActionMatcher(); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlRebuildAlterIndexAction.Matcher, which would be returned
    /// by TSqlRebuildAlterIndexAction.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareRebuildAlterIndexActionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // The cast throws InvalidCastException for any other node type. RebuildAlterAction is
      // required and is prepared before the factory call.
      var nd = (TSqlRebuildAlterIndexAction)xP;
      /// Child: TSqlRebuildAlterIndexAction.RebuildAlterAction
      var __RebuildAlterActionMatcher = PrepareTypeMatcher(nd.RebuildAlterAction, ctxt);
      var __node__ = Factory.CreateTSqlRebuildAlterIndexActionMatcher(
          RebuildAlterActionPropMatcher: __RebuildAlterActionMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlReorganizeAlterAction.Matcher, which would be returned
    /// by TSqlReorganizeAlterAction.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareReorganizeAlterActionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // The cast requires a TSqlReorganizeAlterAction. Both of its children are optional, so
      // either matcher may be null before it is wrapped.
      var nd = (TSqlReorganizeAlterAction)xP;
      /// Child: TSqlReorganizeAlterAction.Partition
      var __PartitionMatcher = nd.Partition.HasValue ? PrepareTypeMatcher(nd.Partition.Value, ctxt) : null;
      /// Child: TSqlReorganizeAlterAction.With
      var __WithMatcher = nd.With.HasValue ? PrepareTypeMatcher(nd.With.Value, ctxt) : null;
      // Absent optional children reach here as null and are wrapped by PrepareOptionTypeMatcher.
      // The flag is true for compound children prepared with PrepareTypeMatcher and false for atom
      // values prepared with PrepareAtomValueMatcher, and it must stay paired that way.
      var __node__ = Factory.CreateTSqlReorganizeAlterActionMatcher(
          PartitionPropMatcher: PrepareOptionTypeMatcher(true, __PartitionMatcher), 
          WithPropMatcher: PrepareOptionTypeMatcher(true, __WithMatcher)
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlResumeAlterAction.Matcher, which would be returned
    /// by TSqlResumeAlterAction.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareResumeAlterActionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // The cast requires a TSqlResumeAlterAction. Its With clause is optional and may reach the
      // factory as a wrapped null.
      var nd = (TSqlResumeAlterAction)xP;
      /// Child: TSqlResumeAlterAction.With
      var __WithMatcher = nd.With.HasValue ? PrepareTypeMatcher(nd.With.Value, ctxt) : null;
      var __node__ = Factory.CreateTSqlResumeAlterActionMatcher(
          WithPropMatcher: PrepareOptionTypeMatcher(true, __WithMatcher)
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlSetAlterAction.Matcher, which would be returned
    /// by TSqlSetAlterAction.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareSetAlterActionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // IndexOption is a sequence. Its matcher covers the whole list, so element order follows the
      // node's sequence.
      var nd = (TSqlSetAlterAction)xP;
      /// Child: TSqlSetAlterAction.IndexOption
      var __IndexOptionMatcher = PrepareCompoundSequenceTypeMatcher(nd.IndexOption, ctxt);
      var __node__ = Factory.CreateTSqlSetAlterActionMatcher(
          IndexOptionPropMatcher: __IndexOptionMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlAlterIndex.Matcher, which would be returned
    /// by TSqlAlterIndex.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareAlterIndexMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // Child matchers are built in declaration order before the factory call. Every child is
      // prepared with the same ctxt.
      var nd = (TSqlAlterIndex)xP;
      /// Child: TSqlAlterIndex.IndexName
      var __IndexNameMatcher = nd.IndexName.HasValue ? PrepareTypeMatcher(nd.IndexName.Value, ctxt) : null;
      /// Child: TSqlAlterIndex.All
      var __AllMatcher = nd.All.HasValue ? PrepareAtomValueMatcher(nd.All.Value, ctxt) : null;
      /// Child: TSqlAlterIndex.ObjectName
      var __ObjectNameMatcher = PrepareTypeMatcher(nd.ObjectName, ctxt);
      /// Child: TSqlAlterIndex.Action
      var __ActionMatcher = PrepareTypeMatcher(nd.Action, ctxt);
      // IndexName is a compound child (flag true) and All is an atom (flag false). Passing the
      // wrong flag would wrap the child as the other kind.
      var __node__ = Factory.CreateTSqlAlterIndexMatcher(
          IndexNamePropMatcher: PrepareOptionTypeMatcher(true, __IndexNameMatcher), 
          AllPropMatcher: PrepareOptionTypeMatcher(false, __AllMatcher), 
          ObjectNamePropMatcher: __ObjectNameMatcher, 
          ActionPropMatcher: __ActionMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlAlterPartitionFunction.Matcher, which would be returned
    /// by TSqlAlterPartitionFunction.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareAlterPartitionFunctionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // All three children are required, so none goes through option wrapping.
      var nd = (TSqlAlterPartitionFunction)xP;
      /// Child: TSqlAlterPartitionFunction.Name
      var __NameMatcher = PrepareTypeMatcher(nd.Name, ctxt);
      /// Child: TSqlAlterPartitionFunction.AgumentList
      var __AgumentListMatcher = PrepareTypeMatcher(nd.AgumentList, ctxt);
      /// Child: TSqlAlterPartitionFunction.RangeOption
      var __RangeOptionMatcher = PrepareTypeMatcher(nd.RangeOption, ctxt);
      var __node__ = Factory.CreateTSqlAlterPartitionFunctionMatcher(
          NamePropMatcher: __NameMatcher, 
          AgumentListPropMatcher: __AgumentListMatcher, 
          RangeOptionPropMatcher: __RangeOptionMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlAlterPartitionScheme.Matcher, which would be returned
    /// by TSqlAlterPartitionScheme.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareAlterPartitionSchemeMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // FileGroupName is optional, so the matcher may be built from a null inner matcher.
      var nd = (TSqlAlterPartitionScheme)xP;
      /// Child: TSqlAlterPartitionScheme.SchemeName
      var __SchemeNameMatcher = PrepareTypeMatcher(nd.SchemeName, ctxt);
      /// Child: TSqlAlterPartitionScheme.FileGroupName
      var __FileGroupNameMatcher = nd.FileGroupName.HasValue ? PrepareTypeMatcher(nd.FileGroupName.Value, ctxt) : null;
      var __node__ = Factory.CreateTSqlAlterPartitionSchemeMatcher(
          SchemeNamePropMatcher: __SchemeNameMatcher, 
          FileGroupNamePropMatcher: PrepareOptionTypeMatcher(true, __FileGroupNameMatcher)
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlAlterSchemaTransfer.Matcher, which would be returned
    /// by TSqlAlterSchemaTransfer.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareAlterSchemaTransferMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // EntityType is optional and is wrapped with the true flag. SchemaName and SecurableName are
      // required.
      var nd = (TSqlAlterSchemaTransfer)xP;
      /// Child: TSqlAlterSchemaTransfer.SchemaName
      var __SchemaNameMatcher = PrepareTypeMatcher(nd.SchemaName, ctxt);
      /// Child: TSqlAlterSchemaTransfer.EntityType
      var __EntityTypeMatcher = nd.EntityType.HasValue ? PrepareTypeMatcher(nd.EntityType.Value, ctxt) : null;
      /// Child: TSqlAlterSchemaTransfer.SecurableName
      var __SecurableNameMatcher = PrepareTypeMatcher(nd.SecurableName, ctxt);
      var __node__ = Factory.CreateTSqlAlterSchemaTransferMatcher(
          SchemaNamePropMatcher: __SchemaNameMatcher, 
          EntityTypePropMatcher: PrepareOptionTypeMatcher(true, __EntityTypeMatcher), 
          SecurableNamePropMatcher: __SecurableNameMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlTransferEntityType.Matcher, which would be returned
    /// by TSqlTransferEntityType.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareTransferEntityTypeMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // Each keyword atom is prepared only when it is present in the node.
      var nd = (TSqlTransferEntityType)xP;
      /// Child: TSqlTransferEntityType.Object
      var __ObjectMatcher = nd.Object.HasValue ? PrepareAtomValueMatcher(nd.Object.Value, ctxt) : null;
      /// Child: TSqlTransferEntityType.Type
      var __TypeMatcher = nd.Type.HasValue ? PrepareAtomValueMatcher(nd.Type.Value, ctxt) : null;
      /// Child: TSqlTransferEntityType.Xml
      var __XmlMatcher = nd.Xml.HasValue ? PrepareAtomValueMatcher(nd.Xml.Value, ctxt) : null;
      /// Child: TSqlTransferEntityType.Schema
      var __SchemaMatcher = nd.Schema.HasValue ? PrepareAtomValueMatcher(nd.Schema.Value, ctxt) : null;
      /// Child: TSqlTransferEntityType.Collection
      var __CollectionMatcher = nd.Collection.HasValue ? PrepareAtomValueMatcher(nd.Collection.Value, ctxt) : null;
      // All five children are optional atoms, so each is wrapped with the false flag. A missing
      // keyword arrives as null rather than being skipped, which keeps every parameter position
      // filled.
      var __node__ = Factory.CreateTSqlTransferEntityTypeMatcher(
          ObjectPropMatcher: PrepareOptionTypeMatcher(false, __ObjectMatcher), 
          TypePropMatcher: PrepareOptionTypeMatcher(false, __TypeMatcher), 
          XmlPropMatcher: PrepareOptionTypeMatcher(false, __XmlMatcher), 
          SchemaPropMatcher: PrepareOptionTypeMatcher(false, __SchemaMatcher), 
          CollectionPropMatcher: PrepareOptionTypeMatcher(false, __CollectionMatcher)
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlAlterAssembly.Matcher, which would be returned
    /// by TSqlAlterAssembly.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareAlterAssemblyMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // Only Name is required. The other clauses are prepared only when HasValue is true.
      var nd = (TSqlAlterAssembly)xP;
      /// Child: TSqlAlterAssembly.Name
      var __NameMatcher = PrepareTypeMatcher(nd.Name, ctxt);
      /// Child: TSqlAlterAssembly.From
      var __FromMatcher = nd.From.HasValue ? PrepareTypeMatcher(nd.From.Value, ctxt) : null;
      /// Child: TSqlAlterAssembly.With
      var __WithMatcher = nd.With.HasValue ? PrepareTypeMatcher(nd.With.Value, ctxt) : null;
      /// Child: TSqlAlterAssembly.DropFile
      var __DropFileMatcher = nd.DropFile.HasValue ? PrepareTypeMatcher(nd.DropFile.Value, ctxt) : null;
      /// Child: TSqlAlterAssembly.AddFile
      var __AddFileMatcher = nd.AddFile.HasValue ? PrepareTypeMatcher(nd.AddFile.Value, ctxt) : null;
      // Name is required and passed directly. The four optional clauses are compounds, so each is
      // wrapped with the true flag even when null.
      var __node__ = Factory.CreateTSqlAlterAssemblyMatcher(
          NamePropMatcher: __NameMatcher, 
          FromPropMatcher: PrepareOptionTypeMatcher(true, __FromMatcher), 
          WithPropMatcher: PrepareOptionTypeMatcher(true, __WithMatcher), 
          DropFilePropMatcher: PrepareOptionTypeMatcher(true, __DropFileMatcher), 
          AddFilePropMatcher: PrepareOptionTypeMatcher(true, __AddFileMatcher)
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlAlterAssemblyAddFile.Matcher, which would be returned
    /// by TSqlAlterAssemblyAddFile.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareAlterAssemblyAddFileMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // Files is prepared as a sequence matcher over the whole list.
      var nd = (TSqlAlterAssemblyAddFile)xP;
      /// Child: TSqlAlterAssemblyAddFile.Files
      var __FilesMatcher = PrepareCompoundSequenceTypeMatcher(nd.Files, ctxt);
      var __node__ = Factory.CreateTSqlAlterAssemblyAddFileMatcher(
          FilesPropMatcher: __FilesMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlAlterAssemblyDropFile.Matcher, which would be returned
    /// by TSqlAlterAssemblyDropFile.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareAlterAssemblyDropFileMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // All and FileNames are independent children, and each is prepared whether or not the other
      // is present.
      var nd = (TSqlAlterAssemblyDropFile)xP;
      /// Child: TSqlAlterAssemblyDropFile.All
      var __AllMatcher = nd.All.HasValue ? PrepareAtomValueMatcher(nd.All.Value, ctxt) : null;
      /// Child: TSqlAlterAssemblyDropFile.FileNames
      var __FileNamesMatcher = PrepareCompoundSequenceTypeMatcher(nd.FileNames, ctxt);
      // All is an optional atom, so it takes the false flag. FileNames is a sequence, and its
      // matcher comes from PrepareCompoundSequenceTypeMatcher, not from option wrapping.
      var __node__ = Factory.CreateTSqlAlterAssemblyDropFileMatcher(
          AllPropMatcher: PrepareOptionTypeMatcher(false, __AllMatcher), 
          FileNamesPropMatcher: __FileNamesMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlAlterAssemblyFrom.Matcher, which would be returned
    /// by TSqlAlterAssemblyFrom.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareAlterAssemblyFromMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlAlterAssemblyFrom)xP;
      /// Child: TSqlAlterAssemblyFrom.Source
      var __SourceMatcher = PrepareTypeMatcher(nd.Source, ctxt);
      var __node__ = Factory.CreateTSqlAlterAssemblyFromMatcher(
          SourcePropMatcher: __SourceMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlAlterAssemblyWith.Matcher, which would be returned
    /// by TSqlAlterAssemblyWith.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareAlterAssemblyWithMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // Options is a sequence, so the resulting matcher follows its element order.
      var nd = (TSqlAlterAssemblyWith)xP;
      /// Child: TSqlAlterAssemblyWith.Options
      var __OptionsMatcher = PrepareCompoundSequenceTypeMatcher(nd.Options, ctxt);
      var __node__ = Factory.CreateTSqlAlterAssemblyWithMatcher(
          OptionsPropMatcher: __OptionsMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlAssemblyFile.Matcher, which would be returned
    /// by TSqlAssemblyFile.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareAssemblyFileMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // Source is required, while Aas and FileName are both optional.
      var nd = (TSqlAssemblyFile)xP;
      /// Child: TSqlAssemblyFile.Source
      var __SourceMatcher = PrepareTypeMatcher(nd.Source, ctxt);
      /// Child: TSqlAssemblyFile.Aas
      var __AasMatcher = nd.Aas.HasValue ? PrepareAtomValueMatcher(nd.Aas.Value, ctxt) : null;
      /// Child: TSqlAssemblyFile.FileName
      var __FileNameMatcher = nd.FileName.HasValue ? PrepareTypeMatcher(nd.FileName.Value, ctxt) : null;
      // Aas is an optional atom (false) while FileName is an optional compound (true). Source is
      // required and is passed without wrapping.
      var __node__ = Factory.CreateTSqlAssemblyFileMatcher(
          SourcePropMatcher: __SourceMatcher, 
          AasPropMatcher: PrepareOptionTypeMatcher(false, __AasMatcher), 
          FileNamePropMatcher: PrepareOptionTypeMatcher(true, __FileNameMatcher)
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlAssemblyPermissionSetOption.Matcher, which would be returned
    /// by TSqlAssemblyPermissionSetOption.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareAssemblyPermissionSetOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlAssemblyPermissionSetOption)xP;
      /// Child: TSqlAssemblyPermissionSetOption.Level
      var __LevelMatcher = PrepareTypeMatcher(nd.Level, ctxt);
      var __node__ = Factory.CreateTSqlAssemblyPermissionSetOptionMatcher(
          LevelPropMatcher: __LevelMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlAssemblyUncheckedDataOption.Matcher, which would be returned
    /// by TSqlAssemblyUncheckedDataOption.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareAssemblyUncheckedDataOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlAssemblyUncheckedDataOption)xP;
      var __node__ = Factory.CreateTSqlAssemblyUncheckedDataOptionMatcher(); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlAssemblyVisibilityOption.Matcher, which would be returned
    /// by TSqlAssemblyVisibilityOption.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareAssemblyVisibilityOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlAssemblyVisibilityOption)xP;
      /// Child: TSqlAssemblyVisibilityOption.OnOff
      var __OnOffMatcher = PrepareAtomValueMatcher(nd.OnOff, ctxt);
      var __node__ = Factory.CreateTSqlAssemblyVisibilityOptionMatcher(
          OnOffPropMatcher: __OnOffMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlAcceleratedRecovery.Matcher, which would be returned
    /// by TSqlAcceleratedRecovery.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareAcceleratedRecoveryMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // OnOff is required as an atom, and PersistentVersion is an optional compound wrapped with
      // the true flag.
      var nd = (TSqlAcceleratedRecovery)xP;
      /// Child: TSqlAcceleratedRecovery.OnOff
      var __OnOffMatcher = PrepareAtomValueMatcher(nd.OnOff, ctxt);
      /// Child: TSqlAcceleratedRecovery.PersistentVersion
      var __PersistentVersionMatcher = nd.PersistentVersion.HasValue ? PrepareTypeMatcher(nd.PersistentVersion.Value, ctxt) : null;
      var __node__ = Factory.CreateTSqlAcceleratedRecoveryMatcher(
          OnOffPropMatcher: __OnOffMatcher, 
          PersistentVersionPropMatcher: PrepareOptionTypeMatcher(true, __PersistentVersionMatcher)
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlAutoCleanup.Matcher, which would be returned
    /// by TSqlAutoCleanup.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareAutoCleanupMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlAutoCleanup)xP;
      /// Child: TSqlAutoCleanup.Keyword
      var __KeywordMatcher = PrepareAtomValueMatcher(nd.Keyword, ctxt);
      var __node__ = Factory.CreateTSqlAutoCleanupMatcher(
          KeywordPropMatcher: __KeywordMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlAutoCreateStatistics.Matcher, which would be returned
    /// by TSqlAutoCreateStatistics.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareAutoCreateStatisticsMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // Incremental is an optional compound, so it is wrapped with the true flag.
      var nd = (TSqlAutoCreateStatistics)xP;
      /// Child: TSqlAutoCreateStatistics.OnOff
      var __OnOffMatcher = PrepareAtomValueMatcher(nd.OnOff, ctxt);
      /// Child: TSqlAutoCreateStatistics.Incremental
      var __IncrementalMatcher = nd.Incremental.HasValue ? PrepareTypeMatcher(nd.Incremental.Value, ctxt) : null;
      var __node__ = Factory.CreateTSqlAutoCreateStatisticsMatcher(
          OnOffPropMatcher: __OnOffMatcher, 
          IncrementalPropMatcher: PrepareOptionTypeMatcher(true, __IncrementalMatcher)
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlAutomaticTuning.Matcher, which would be returned
    /// by TSqlAutomaticTuning.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareAutomaticTuningMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlAutomaticTuning)xP;
      /// Child: TSqlAutomaticTuning.KeywordValue
      var __KeywordValueMatcher = PrepareChoiceTypeMatcher((int)nd.KeywordValue.Kind, nd.KeywordValue.Kind == 1 ? PrepareAtomValueMatcher(nd.KeywordValue.Value1, ctxt) : PrepareAtomValueMatcher(nd.KeywordValue.Value2, ctxt));
      var __node__ = Factory.CreateTSqlAutomaticTuningMatcher(
          KeywordValuePropMatcher: __KeywordValueMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlChangeRetention.Matcher, which would be returned
    /// by TSqlChangeRetention.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareChangeRetentionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlChangeRetention)xP;
      /// Child: TSqlChangeRetention.RetentionPeriod
      var __RetentionPeriodMatcher = PrepareTypeMatcher(nd.RetentionPeriod, ctxt);
      /// Child: TSqlChangeRetention.Keyword
      var __KeywordMatcher = PrepareAtomValueMatcher(nd.Keyword, ctxt);
      var __node__ = Factory.CreateTSqlChangeRetentionMatcher(
          RetentionPeriodPropMatcher: __RetentionPeriodMatcher, 
          KeywordPropMatcher: __KeywordMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlChangeTracking.Matcher, which would be returned
    /// by TSqlChangeTracking.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareChangeTrackingMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlChangeTracking)xP;
      /// Child: TSqlChangeTracking.Value
      var __ValueMatcher = PrepareTypeMatcher(nd.Value, ctxt);
      var __node__ = Factory.CreateTSqlChangeTrackingMatcher(
          ValuePropMatcher: __ValueMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlChangeTrackingOnOff.Matcher, which would be returned
    /// by TSqlChangeTrackingOnOff.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareChangeTrackingOnOffMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // OptionList is an optional compound here, unlike the sequence of the same name inside
      // TSqlChangeTrackingOptionList.
      var nd = (TSqlChangeTrackingOnOff)xP;
      /// Child: TSqlChangeTrackingOnOff.Keyword
      var __KeywordMatcher = PrepareAtomValueMatcher(nd.Keyword, ctxt);
      /// Child: TSqlChangeTrackingOnOff.OptionList
      var __OptionListMatcher = nd.OptionList.HasValue ? PrepareTypeMatcher(nd.OptionList.Value, ctxt) : null;
      var __node__ = Factory.CreateTSqlChangeTrackingOnOffMatcher(
          KeywordPropMatcher: __KeywordMatcher, 
          OptionListPropMatcher: PrepareOptionTypeMatcher(true, __OptionListMatcher)
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlChangeTrackingOptionList.Matcher, which would be returned
    /// by TSqlChangeTrackingOptionList.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareChangeTrackingOptionListMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // OptionList here is a sequence and is not optional.
      var nd = (TSqlChangeTrackingOptionList)xP;
      /// Child: TSqlChangeTrackingOptionList.OptionList
      var __OptionListMatcher = PrepareCompoundSequenceTypeMatcher(nd.OptionList, ctxt);
      var __node__ = Factory.CreateTSqlChangeTrackingOptionListMatcher(
          OptionListPropMatcher: __OptionListMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlCleanupPolicy.Matcher, which would be returned
    /// by TSqlCleanupPolicy.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareCleanupPolicyMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlCleanupPolicy)xP;
      /// Child: TSqlCleanupPolicy.NumberValue
      var __NumberValueMatcher = PrepareTypeMatcher(nd.NumberValue, ctxt);
      var __node__ = Factory.CreateTSqlCleanupPolicyMatcher(
          NumberValuePropMatcher: __NumberValueMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlCompatibilityLevelOption.Matcher, which would be returned
    /// by TSqlCompatibilityLevelOption.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareCompatibilityLevelOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlCompatibilityLevelOption)xP;
      /// Child: TSqlCompatibilityLevelOption.OptionValue
      var __OptionValueMatcher = PrepareTypeMatcher(nd.OptionValue, ctxt);
      var __node__ = Factory.CreateTSqlCompatibilityLevelOptionMatcher(
          OptionValuePropMatcher: __OptionValueMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlContainment.Matcher, which would be returned
    /// by TSqlContainment.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareContainmentMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlContainment)xP;
      /// Child: TSqlContainment.Keyword
      var __KeywordMatcher = PrepareAtomValueMatcher(nd.Keyword, ctxt);
      var __node__ = Factory.CreateTSqlContainmentMatcher(
          KeywordPropMatcher: __KeywordMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlCursorDefault.Matcher, which would be returned
    /// by TSqlCursorDefault.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareCursorDefaultMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlCursorDefault)xP;
      /// Child: TSqlCursorDefault.Keyword
      var __KeywordMatcher = PrepareAtomValueMatcher(nd.Keyword, ctxt);
      var __node__ = Factory.CreateTSqlCursorDefaultMatcher(
          KeywordPropMatcher: __KeywordMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlDefaultLanguageOption.Matcher, which would be returned
    /// by TSqlDefaultLanguageOption.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareDefaultLanguageOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlDefaultLanguageOption)xP;
      /// Child: TSqlDefaultLanguageOption.Keyword
      var __KeywordMatcher = PrepareAtomValueMatcher(nd.Keyword, ctxt);
      /// Child: TSqlDefaultLanguageOption.Value
      var __ValueMatcher = PrepareChoiceTypeMatcher((int)nd.Value.Kind, nd.Value.Kind == 1 ? PrepareTypeMatcher(nd.Value.Value1, ctxt) : PrepareTypeMatcher(nd.Value.Value2, ctxt));
      var __node__ = Factory.CreateTSqlDefaultLanguageOptionMatcher(
          KeywordPropMatcher: __KeywordMatcher, 
          ValuePropMatcher: __ValueMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlDelayedDurability.Matcher, which would be returned
    /// by TSqlDelayedDurability.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareDelayedDurabilityMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlDelayedDurability)xP;
      /// Child: TSqlDelayedDurability.Keyword
      var __KeywordMatcher = PrepareAtomValueMatcher(nd.Keyword, ctxt);
      var __node__ = Factory.CreateTSqlDelayedDurabilityMatcher(
          KeywordPropMatcher: __KeywordMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlDirectoryNameOption.Matcher, which would be returned
    /// by TSqlDirectoryNameOption.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareDirectoryNameOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlDirectoryNameOption)xP;
      /// Child: TSqlDirectoryNameOption.DirectoryName
      var __DirectoryNameMatcher = PrepareTypeMatcher(nd.DirectoryName, ctxt);
      var __node__ = Factory.CreateTSqlDirectoryNameOptionMatcher(
          DirectoryNamePropMatcher: __DirectoryNameMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlFederatedService.Matcher, which would be returned
    /// by TSqlFederatedService.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareFederatedServiceMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlFederatedService)xP;
      /// Child: TSqlFederatedService.OnOff
      var __OnOffMatcher = PrepareAtomValueMatcher(nd.OnOff, ctxt);
      var __node__ = Factory.CreateTSqlFederatedServiceMatcher(
          OnOffPropMatcher: __OnOffMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlFileStreamOption.Matcher, which would be returned
    /// by TSqlFileStreamOption.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareFileStreamOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlFileStreamOption)xP;
      /// Child: TSqlFileStreamOption.OptionValue
      var __OptionValueMatcher = PrepareTypeMatcher(nd.OptionValue, ctxt);
      var __node__ = Factory.CreateTSqlFileStreamOptionMatcher(
          OptionValuePropMatcher: __OptionValueMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlIncrementalOnOff.Matcher, which would be returned
    /// by TSqlIncrementalOnOff.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareIncrementalOnOffMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlIncrementalOnOff)xP;
      /// Child: TSqlIncrementalOnOff.OnOff
      var __OnOffMatcher = PrepareAtomValueMatcher(nd.OnOff, ctxt);
      var __node__ = Factory.CreateTSqlIncrementalOnOffMatcher(
          OnOffPropMatcher: __OnOffMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlKeywordEqualNumber.Matcher, which would be returned
    /// by TSqlKeywordEqualNumber.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareKeywordEqualNumberMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlKeywordEqualNumber)xP;
      /// Child: TSqlKeywordEqualNumber.Keyword
      var __KeywordMatcher = PrepareTypeMatcher(nd.Keyword, ctxt);
      /// Child: TSqlKeywordEqualNumber.NumberValue
      var __NumberValueMatcher = PrepareTypeMatcher(nd.NumberValue, ctxt);
      var __node__ = Factory.CreateTSqlKeywordEqualNumberMatcher(
          KeywordPropMatcher: __KeywordMatcher, 
          NumberValuePropMatcher: __NumberValueMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlModeCopyOnly.Matcher, which would be returned
    /// by TSqlModeCopyOnly.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareModeCopyOnlyMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlModeCopyOnly)xP;
      var __node__ = Factory.CreateTSqlModeCopyOnlyMatcher(); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlNonTransactedAccess.Matcher, which would be returned
    /// by TSqlNonTransactedAccess.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareNonTransactedAccessMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlNonTransactedAccess)xP;
      /// Child: TSqlNonTransactedAccess.Keyword
      var __KeywordMatcher = PrepareAtomValueMatcher(nd.Keyword, ctxt);
      var __node__ = Factory.CreateTSqlNonTransactedAccessMatcher(
          KeywordPropMatcher: __KeywordMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlParameterizationOption.Matcher, which would be returned
    /// by TSqlParameterizationOption.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareParameterizationOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlParameterizationOption)xP;
      /// Child: TSqlParameterizationOption.Keyword
      var __KeywordMatcher = PrepareAtomValueMatcher(nd.Keyword, ctxt);
      var __node__ = Factory.CreateTSqlParameterizationOptionMatcher(
          KeywordPropMatcher: __KeywordMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlPersistentVersion.Matcher, which would be returned
    /// by TSqlPersistentVersion.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PreparePersistentVersionMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlPersistentVersion)xP;
      /// Child: TSqlPersistentVersion.FileGroupName
      var __FileGroupNameMatcher = PrepareTypeMatcher(nd.FileGroupName, ctxt);
      var __node__ = Factory.CreateTSqlPersistentVersionMatcher(
          FileGroupNamePropMatcher: __FileGroupNameMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlQueryCapturePolicy.Matcher, which would be returned
    /// by TSqlQueryCapturePolicy.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareQueryCapturePolicyMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // List is prepared as a sequence matcher.
      var nd = (TSqlQueryCapturePolicy)xP;
      /// Child: TSqlQueryCapturePolicy.List
      var __ListMatcher = PrepareCompoundSequenceTypeMatcher(nd.List, ctxt);
      var __node__ = Factory.CreateTSqlQueryCapturePolicyMatcher(
          ListPropMatcher: __ListMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlQueryCapturePolicyOptionList.Matcher, which would be returned
    /// by TSqlQueryCapturePolicyOptionList.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareQueryCapturePolicyOptionListMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlQueryCapturePolicyOptionList)xP;
      /// Child: TSqlQueryCapturePolicyOptionList.KeywordEqualNumber
      var __KeywordEqualNumberMatcher = PrepareTypeMatcher(nd.KeywordEqualNumber, ctxt);
      /// Child: TSqlQueryCapturePolicyOptionList.DaysHours
      var __DaysHoursMatcher = nd.DaysHours.HasValue ? PrepareAtomValueMatcher(nd.DaysHours.Value, ctxt) : null;
      // DaysHours is an optional atom, so it takes the false flag. KeywordEqualNumber is required
      // and is passed unwrapped.
      var __node__ = Factory.CreateTSqlQueryCapturePolicyOptionListMatcher(
          KeywordEqualNumberPropMatcher: __KeywordEqualNumberMatcher, 
          DaysHoursPropMatcher: PrepareOptionTypeMatcher(false, __DaysHoursMatcher)
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlQueryStoreClear.Matcher, which would be returned
    /// by TSqlQueryStoreClear.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareQueryStoreClearMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // All is an optional atom, so it takes the false flag.
      var nd = (TSqlQueryStoreClear)xP;
      /// Child: TSqlQueryStoreClear.All
      var __AllMatcher = nd.All.HasValue ? PrepareAtomValueMatcher(nd.All.Value, ctxt) : null;
      var __node__ = Factory.CreateTSqlQueryStoreClearMatcher(
          AllPropMatcher: PrepareOptionTypeMatcher(false, __AllMatcher)
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlQueryStoreKeywordEqual.Matcher, which would be returned
    /// by TSqlQueryStoreKeywordEqual.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareQueryStoreKeywordEqualMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // FirstKeyword is a compound and SecondKeyword is an atom. The two are prepared with
      // different helpers.
      var nd = (TSqlQueryStoreKeywordEqual)xP;
      /// Child: TSqlQueryStoreKeywordEqual.FirstKeyword
      var __FirstKeywordMatcher = PrepareTypeMatcher(nd.FirstKeyword, ctxt);
      /// Child: TSqlQueryStoreKeywordEqual.SecondKeyword
      var __SecondKeywordMatcher = PrepareAtomValueMatcher(nd.SecondKeyword, ctxt);
      var __node__ = Factory.CreateTSqlQueryStoreKeywordEqualMatcher(
          FirstKeywordPropMatcher: __FirstKeywordMatcher, 
          SecondKeywordPropMatcher: __SecondKeywordMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlQueryStoreList.Matcher, which would be returned
    /// by TSqlQueryStoreList.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareQueryStoreListMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // OptionList is prepared as a sequence matcher.
      var nd = (TSqlQueryStoreList)xP;
      /// Child: TSqlQueryStoreList.OptionList
      var __OptionListMatcher = PrepareCompoundSequenceTypeMatcher(nd.OptionList, ctxt);
      var __node__ = Factory.CreateTSqlQueryStoreListMatcher(
          OptionListPropMatcher: __OptionListMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlQueryStoreNumber.Matcher, which would be returned
    /// by TSqlQueryStoreNumber.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareQueryStoreNumberMatcher(ICompound xP, IPrepareContext ctxt)
    {
      var nd = (TSqlQueryStoreNumber)xP;
      /// Child: TSqlQueryStoreNumber.Keyword
      var __KeywordMatcher = PrepareTypeMatcher(nd.Keyword, ctxt);
      var __node__ = Factory.CreateTSqlQueryStoreNumberMatcher(
          KeywordPropMatcher: __KeywordMatcher
        ); 
      return __node__;
    }

    /// <summary>
    /// This method provides a join-point for code that must be executed
    /// in order to prepare TSqlQueryStoreOff.Matcher, which would be returned
    /// by TSqlQueryStoreOff.CoerceMatcher method
    /// </summary>
    /// <param name="xP">The node to which the matcher is being prepared</param>
    /// <param name="ctxt">The context in which the matching takes place</param>
    /// <returns>A prepared matcher to execute the current node</returns>
    public virtual IMatcher PrepareQueryStoreOffMatcher(ICompound xP, IPrepareContext ctxt)
    {
      // Forced is an optional atom, so it takes the false flag.
      var nd = (TSqlQueryStoreOff)xP;
      /// Child: TSqlQueryStoreOff.Forced
      var __ForcedMatcher = nd.Forced.HasValue ? PrepareAtomValueMatcher(nd.Forced.Value, ctxt) : null;
      var __node__ = Factory.CreateTSqlQueryStoreOffMatcher(
          ForcedPropMatcher: PrepareOptionTypeMatcher(false, __ForcedMatcher)
        ); 
      return __node__;
    }
    #endregion Back-references to home container

  }
}
