using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.Threading.Tasks;
namespace Miberia.Ora.Sql.Ast.AMG {
  /// <summary>
  /// Instantiates matchers
  /// </summary>
  public partial class ASTMatcherFactory
  {
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterSessionParallelMatcher
    /// </summary>/// <param name='EnableDisableForceKeywordPropMatcher'>An IMatcher for matching property EnableDisableForceKeyword</param>/// <param name='DmlDdlQueryKeywordPropMatcher'>An IMatcher for matching property DmlDdlQueryKeyword</param>/// <param name='Parallel2PropMatcher'>An IMatcher for matching property Parallel2</param>/// <param name='NumberPropMatcher'>An IMatcher for matching property Number</param>
    public virtual IMatcher CreateOraAlterSessionParallelMatcher(IMatcher EnableDisableForceKeywordPropMatcher, IMatcher DmlDdlQueryKeywordPropMatcher, OptionMatcher Parallel2PropMatcher, OptionMatcher NumberPropMatcher)
    {
      // Arguments are forwarded in declaration order, and the constructor shown takes them
      // positionally. Reordering parameters here without changing the call would silently swap
      // which property each matcher is applied to, because all four are matcher types and the
      // compiler cannot catch a swap between two IMatcher or two OptionMatcher arguments.
      return new MatcherProcessor.OraAlterSessionParallelMatcher(EnableDisableForceKeywordPropMatcher, DmlDdlQueryKeywordPropMatcher, Parallel2PropMatcher, NumberPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterSessionStatementMatcher
    /// </summary>/// <param name='SessionOptionPropMatcher'>An IMatcher for matching property SessionOption</param>
    public virtual IMatcher CreateOraAlterSessionStatementMatcher(IMatcher SessionOptionPropMatcher)
    {
      // The argument is passed through unchanged with no null check here. Because the method is
      // virtual, a subclass can return a different matcher for this node type.
      return new MatcherProcessor.OraAlterSessionStatementMatcher(SessionOptionPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterSessionSetClauseMatcher
    /// </summary>/// <param name='SetOptionPropMatcher'>An IMatcher for matching property SetOption</param>
    public virtual IMatcher CreateOraAlterSessionSetClauseMatcher(IMatcher SetOptionPropMatcher)
    {
      // The argument is passed through unchanged with no null check here.
      return new MatcherProcessor.OraAlterSessionSetClauseMatcher(SetOptionPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraParameterAssignOptionMatcher
    /// </summary>/// <param name='SetClauseListPropMatcher'>An IMatcher for matching property SetClauseList</param>
    public virtual IMatcher CreateOraParameterAssignOptionMatcher(ISeqMatcher<SqlExpr> SetClauseListPropMatcher)
    {
      // The argument must be a sequence matcher over SqlExpr, so a plain IMatcher is rejected at
      // compile time.
      return new MatcherProcessor.OraParameterAssignOptionMatcher(SetClauseListPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAllTriggersMatcher
    /// </summary>
    public virtual IMatcher CreateOraAllTriggersMatcher()
    {
      // The constructor gets no arguments, so this factory puts no constraint on any property of
      // the matched node.
      return new MatcherProcessor.OraAllTriggersMatcher();
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterTableStatementMatcher
    /// </summary>/// <param name='TableNamePropMatcher'>An IMatcher for matching property TableName</param>/// <param name='ReadClausePropMatcher'>An IMatcher for matching property ReadClause</param>/// <param name='WriteClausePropMatcher'>An IMatcher for matching property WriteClause</param>/// <param name='AlterTableActionPropMatcher'>An IMatcher for matching property AlterTableAction</param>/// <param name='ItemsPropMatcher'>An IMatcher for matching property Items</param>
    public virtual IMatcher CreateOraAlterTableStatementMatcher(ISeqMatcher<SqlName> TableNamePropMatcher, OptionMatcher ReadClausePropMatcher, OptionMatcher WriteClausePropMatcher, ISeqMatcher<SqlAlterTableAction> AlterTableActionPropMatcher, ISeqMatcher<OraPostAlterTableActionItem> ItemsPropMatcher)
    {
      // TableName and AlterTableAction are both sequence matchers but with different element
      // types, so the compiler rejects a swap between them. ReadClause and WriteClause are both
      // OptionMatcher, so only their position keeps them apart.
      return new MatcherProcessor.OraAlterTableStatementMatcher(TableNamePropMatcher, ReadClausePropMatcher, WriteClausePropMatcher, AlterTableActionPropMatcher, ItemsPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraPostAlterTableAllConstraintsMatcher
    /// </summary>/// <param name='EnableDisablePropMatcher'>An IMatcher for matching property EnableDisable</param>
    public virtual IMatcher CreateOraPostAlterTableAllConstraintsMatcher(IMatcher EnableDisablePropMatcher)
    {
      // Has the same signature as the enable/disable clause factory that follows. Only the type
      // constructed differs.
      return new MatcherProcessor.OraPostAlterTableAllConstraintsMatcher(EnableDisablePropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraPostAlterTableEnableDisableClauseMatcher
    /// </summary>/// <param name='EnableDisablePropMatcher'>An IMatcher for matching property EnableDisable</param>
    public virtual IMatcher CreateOraPostAlterTableEnableDisableClauseMatcher(IMatcher EnableDisablePropMatcher)
    {
      // Has the same signature as the all-constraints factory above. Only the type constructed
      // differs.
      return new MatcherProcessor.OraPostAlterTableEnableDisableClauseMatcher(EnableDisablePropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraPostAlterTablePropertyMatcher
    /// </summary>/// <param name='EnableDisablePropMatcher'>An IMatcher for matching property EnableDisable</param>/// <param name='PropertyPropMatcher'>An IMatcher for matching property Property</param>
    public virtual IMatcher CreateOraPostAlterTablePropertyMatcher(IMatcher EnableDisablePropMatcher, ChoiceMatcher PropertyPropMatcher)
    {
      // EnableDisable takes a general IMatcher, while Property must be a ChoiceMatcher.
      return new MatcherProcessor.OraPostAlterTablePropertyMatcher(EnableDisablePropMatcher, PropertyPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraTableLockMatcher
    /// </summary>
    public virtual IMatcher CreateOraTableLockMatcher()
    {
      // Takes no property matchers. Whatever the constructor does is the whole of the matching.
      return new MatcherProcessor.OraTableLockMatcher();
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAddAttributeClusteringClauseMatcher
    /// </summary>/// <param name='AttributePropMatcher'>An IMatcher for matching property Attribute</param>
    public virtual IMatcher CreateOraAddAttributeClusteringClauseMatcher(IMatcher AttributePropMatcher)
    {
      // The single matcher is forwarded as is.
      return new MatcherProcessor.OraAddAttributeClusteringClauseMatcher(AttributePropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAddColumnClauseMatcher
    /// </summary>/// <param name='LparPropMatcher'>An IMatcher for matching property Lpar</param>/// <param name='ColumnsPropMatcher'>An IMatcher for matching property Columns</param>/// <param name='RparPropMatcher'>An IMatcher for matching property Rpar</param>/// <param name='PropertiesPropMatcher'>An IMatcher for matching property Properties</param>/// <param name='OutOfLinePartStoragePropMatcher'>An IMatcher for matching property OutOfLinePartStorage</param>
    public virtual IMatcher CreateOraAddColumnClauseMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<ISqlTableElement> ColumnsPropMatcher, OptionMatcher RparPropMatcher, ISeqMatcher<OraColumnProperty> PropertiesPropMatcher, OptionMatcher OutOfLinePartStoragePropMatcher)
    {
      // Lpar and Rpar are both OptionMatcher and sit on either side of the Columns sequence.
      // Swapping them still compiles but matches each parenthesis property with the other's
      // matcher.
      return new MatcherProcessor.OraAddColumnClauseMatcher(LparPropMatcher, ColumnsPropMatcher, RparPropMatcher, PropertiesPropMatcher, OutOfLinePartStoragePropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAddConstraintMatcher
    /// </summary>/// <param name='ConstraintPropMatcher'>An IMatcher for matching property Constraint</param>
    public virtual IMatcher CreateOraAddConstraintMatcher(ChoiceMatcher ConstraintPropMatcher)
    {
      // Constraint must be a ChoiceMatcher, not a general IMatcher.
      return new MatcherProcessor.OraAddConstraintMatcher(ConstraintPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterTablePropertiesSequenceMatcher
    /// </summary>/// <param name='PropertiesPropMatcher'>An IMatcher for matching property Properties</param>
    public virtual IMatcher CreateOraAlterTablePropertiesSequenceMatcher(ISeqMatcher<SqlClause> PropertiesPropMatcher)
    {
      // Properties is a sequence matcher over SqlClause.
      return new MatcherProcessor.OraAlterTablePropertiesSequenceMatcher(PropertiesPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterVarrayColPropertiesMatcher
    /// </summary>/// <param name='VarrrayItemPropMatcher'>An IMatcher for matching property VarrrayItem</param>/// <param name='ParametersPropMatcher'>An IMatcher for matching property Parameters</param>
    public virtual IMatcher CreateOraAlterVarrayColPropertiesMatcher(IMatcher VarrrayItemPropMatcher, IMatcher ParametersPropMatcher)
    {
      // VarrrayItem and Parameters are both IMatcher. The parameter name is kept exactly as the
      // property it matches.
      return new MatcherProcessor.OraAlterVarrayColPropertiesMatcher(VarrrayItemPropMatcher, ParametersPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraColumnClausesActionSequenceMatcher
    /// </summary>/// <param name='ItemsPropMatcher'>An IMatcher for matching property Items</param>
    public virtual IMatcher CreateOraColumnClausesActionSequenceMatcher(ISeqMatcher<OraColumnClausesActionSequenceItem> ItemsPropMatcher)
    {
      // Items is a sequence matcher over OraColumnClausesActionSequenceItem.
      return new MatcherProcessor.OraColumnClausesActionSequenceMatcher(ItemsPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraDefaultCollationAlterTableMatcher
    /// </summary>/// <param name='ClausePropMatcher'>An IMatcher for matching property Clause</param>
    public virtual IMatcher CreateOraDefaultCollationAlterTableMatcher(IMatcher ClausePropMatcher)
    {
      // The single matcher is forwarded as is.
      return new MatcherProcessor.OraDefaultCollationAlterTableMatcher(ClausePropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraDropClusteringMatcher
    /// </summary>
    public virtual IMatcher CreateOraDropClusteringMatcher()
    {
      // Takes no property matchers, so nothing here narrows the match.
      return new MatcherProcessor.OraDropClusteringMatcher();
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraDropConstraintClauseMatcher
    /// </summary>/// <param name='NameOrPrimaryOrUniquePropMatcher'>An IMatcher for matching property NameOrPrimaryOrUnique</param>/// <param name='CascadePropMatcher'>An IMatcher for matching property Cascade</param>/// <param name='KeepDropIndexPropMatcher'>An IMatcher for matching property KeepDropIndex</param>/// <param name='OnlinePropMatcher'>An IMatcher for matching property Online</param>
    public virtual IMatcher CreateOraDropConstraintClauseMatcher(ChoiceMatcher NameOrPrimaryOrUniquePropMatcher, OptionMatcher CascadePropMatcher, OptionMatcher KeepDropIndexPropMatcher, OptionMatcher OnlinePropMatcher)
    {
      // Cascade, KeepDropIndex and Online are three OptionMatcher parameters in a row. Only their
      // order links each one to its property, so keep this call in step with the parameter list.
      return new MatcherProcessor.OraDropConstraintClauseMatcher(NameOrPrimaryOrUniquePropMatcher, CascadePropMatcher, KeepDropIndexPropMatcher, OnlinePropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraDropPeriodClauseMatcher
    /// </summary>/// <param name='PeriodDefinitionPropMatcher'>An IMatcher for matching property PeriodDefinition</param>
    public virtual IMatcher CreateOraDropPeriodClauseMatcher(IMatcher PeriodDefinitionPropMatcher)
    {
      // The single matcher is forwarded as is.
      return new MatcherProcessor.OraDropPeriodClauseMatcher(PeriodDefinitionPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraKeepDropIndexMatcher
    /// </summary>/// <param name='KeepOrDropPropMatcher'>An IMatcher for matching property KeepOrDrop</param>
    public virtual IMatcher CreateOraKeepDropIndexMatcher(IMatcher KeepOrDropPropMatcher)
    {
      // The single matcher is forwarded as is.
      return new MatcherProcessor.OraKeepDropIndexMatcher(KeepOrDropPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraLOBParametersItemStorageClauseMatcher
    /// </summary>/// <param name='ClausePropMatcher'>An IMatcher for matching property Clause</param>
    public virtual IMatcher CreateOraLOBParametersItemStorageClauseMatcher(IMatcher ClausePropMatcher)
    {
      // The single matcher is forwarded as is.
      return new MatcherProcessor.OraLOBParametersItemStorageClauseMatcher(ClausePropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraModifyClusteringMatcher
    /// </summary>
    public virtual IMatcher CreateOraModifyClusteringMatcher()
    {
      // Takes no property matchers, so nothing here narrows the match.
      return new MatcherProcessor.OraModifyClusteringMatcher();
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraModifyCollectionRetrievalMatcher
    /// </summary>/// <param name='CollectionItemPropMatcher'>An IMatcher for matching property CollectionItem</param>/// <param name='LocatorOrValuePropMatcher'>An IMatcher for matching property LocatorOrValue</param>
    public virtual IMatcher CreateOraModifyCollectionRetrievalMatcher(IMatcher CollectionItemPropMatcher, IMatcher LocatorOrValuePropMatcher)
    {
      // CollectionItem and LocatorOrValue are both IMatcher and are forwarded positionally.
      return new MatcherProcessor.OraModifyCollectionRetrievalMatcher(CollectionItemPropMatcher, LocatorOrValuePropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraModifyColSubstituableMatcher
    /// </summary>/// <param name='ColumNamePropMatcher'>An IMatcher for matching property ColumName</param>/// <param name='NotPropMatcher'>An IMatcher for matching property Not</param>/// <param name='ForcePropMatcher'>An IMatcher for matching property Force</param>
    public virtual IMatcher CreateOraModifyColSubstituableMatcher(IMatcher ColumNamePropMatcher, OptionMatcher NotPropMatcher, OptionMatcher ForcePropMatcher)
    {
      // NotPropMatcher and ForcePropMatcher are both OptionMatcher. Their order here is what binds
      // each to its property.
      return new MatcherProcessor.OraModifyColSubstituableMatcher(ColumNamePropMatcher, NotPropMatcher, ForcePropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraModifyColVisibilityMatcher
    /// </summary>/// <param name='NamePropMatcher'>An IMatcher for matching property Name</param>/// <param name='VisibleOrInvisiblePropMatcher'>An IMatcher for matching property VisibleOrInvisible</param>
    public virtual IMatcher CreateOraModifyColVisibilityMatcher(IMatcher NamePropMatcher, IMatcher VisibleOrInvisiblePropMatcher)
    {
      // Name and VisibleOrInvisible are both IMatcher and are forwarded positionally.
      return new MatcherProcessor.OraModifyColVisibilityMatcher(NamePropMatcher, VisibleOrInvisiblePropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraModifyConstraintClauseMatcher
    /// </summary>/// <param name='NameOrPrimaryOrUniquePropMatcher'>An IMatcher for matching property NameOrPrimaryOrUnique</param>/// <param name='StatePropMatcher'>An IMatcher for matching property State</param>/// <param name='CascadePropMatcher'>An IMatcher for matching property Cascade</param>
    public virtual IMatcher CreateOraModifyConstraintClauseMatcher(ChoiceMatcher NameOrPrimaryOrUniquePropMatcher, IMatcher StatePropMatcher, OptionMatcher CascadePropMatcher)
    {
      // NameOrPrimaryOrUnique is a ChoiceMatcher, State is an IMatcher and Cascade is an
      // OptionMatcher. A ChoiceMatcher is accepted only in the first position.
      return new MatcherProcessor.OraModifyConstraintClauseMatcher(NameOrPrimaryOrUniquePropMatcher, StatePropMatcher, CascadePropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraModifyLOBParametersMatcher
    /// </summary>/// <param name='ParametersPropMatcher'>An IMatcher for matching property Parameters</param>
    public virtual IMatcher CreateOraModifyLOBParametersMatcher(ISeqMatcher<OraModifyLOBParameterItem> ParametersPropMatcher)
    {
      // Parameters is a sequence matcher over OraModifyLOBParameterItem.
      return new MatcherProcessor.OraModifyLOBParametersMatcher(ParametersPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraModifyLobParametersItemMatcher
    /// </summary>/// <param name='ItemPropMatcher'>An IMatcher for matching property Item</param>
    public virtual IMatcher CreateOraModifyLobParametersItemMatcher(IMatcher ItemPropMatcher)
    {
      // The single matcher is forwarded as is.
      return new MatcherProcessor.OraModifyLobParametersItemMatcher(ItemPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraModifyLOBStorageClauseMatcher
    /// </summary>/// <param name='LobItemPropMatcher'>An IMatcher for matching property LobItem</param>/// <param name='ParamsPropMatcher'>An IMatcher for matching property Params</param>
    public virtual IMatcher CreateOraModifyLOBStorageClauseMatcher(IMatcher LobItemPropMatcher, IMatcher ParamsPropMatcher)
    {
      // LobItem and Params are both IMatcher and are forwarded positionally.
      return new MatcherProcessor.OraModifyLOBStorageClauseMatcher(LobItemPropMatcher, ParamsPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraModifyStorageClauseItemMatcher
    /// </summary>/// <param name='StoragePropMatcher'>An IMatcher for matching property Storage</param>
    public virtual IMatcher CreateOraModifyStorageClauseItemMatcher(IMatcher StoragePropMatcher)
    {
      // The single matcher is forwarded as is.
      return new MatcherProcessor.OraModifyStorageClauseItemMatcher(StoragePropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraMoveTableClauseMatcher
    /// </summary>/// <param name='OnlinePropMatcher'>An IMatcher for matching property Online</param>/// <param name='SegmentAttributesPropMatcher'>An IMatcher for matching property SegmentAttributes</param>/// <param name='CompressionPropMatcher'>An IMatcher for matching property Compression</param>/// <param name='ParallelPropMatcher'>An IMatcher for matching property Parallel</param>
    public virtual IMatcher CreateOraMoveTableClauseMatcher(OptionMatcher OnlinePropMatcher, OptionMatcher SegmentAttributesPropMatcher, OptionMatcher CompressionPropMatcher, OptionMatcher ParallelPropMatcher)
    {
      // All four parameters are OptionMatcher, so the order Online, SegmentAttributes,
      // Compression, Parallel is kept only by the call itself.
      return new MatcherProcessor.OraMoveTableClauseMatcher(OnlinePropMatcher, SegmentAttributesPropMatcher, CompressionPropMatcher, ParallelPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraMoveTablePartitionClauseMatcher
    /// </summary>/// <param name='PartitionNamePropMatcher'>An IMatcher for matching property PartitionName</param>/// <param name='OptionsPropMatcher'>An IMatcher for matching property Options</param>/// <param name='OnlinePropMatcher'>An IMatcher for matching property Online</param>
    public virtual IMatcher CreateOraMoveTablePartitionClauseMatcher(IMatcher PartitionNamePropMatcher, ISeqMatcher<SqlClause> OptionsPropMatcher, OptionMatcher OnlinePropMatcher)
    {
      // PartitionName is a single IMatcher, Options is a sequence of SqlClause and Online is an
      // OptionMatcher.
      return new MatcherProcessor.OraMoveTablePartitionClauseMatcher(PartitionNamePropMatcher, OptionsPropMatcher, OnlinePropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraNestedTableOrLobStorageOrVarrayColPropMatcher
    /// </summary>/// <param name='ItemPropMatcher'>An IMatcher for matching property Item</param>
    public virtual IMatcher CreateOraNestedTableOrLobStorageOrVarrayColPropMatcher(ChoiceMatcher ItemPropMatcher)
    {
      // Item must be a ChoiceMatcher.
      return new MatcherProcessor.OraNestedTableOrLobStorageOrVarrayColPropMatcher(ItemPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraOutofLineConstraintSequenceMatcher
    /// </summary>/// <param name='LparPropMatcher'>An IMatcher for matching property Lpar</param>/// <param name='ConstraintsPropMatcher'>An IMatcher for matching property Constraints</param>/// <param name='RparPropMatcher'>An IMatcher for matching property Rpar</param>
    public virtual IMatcher CreateOraOutofLineConstraintSequenceMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<OraColumnOutOfLineConstraint> ConstraintsPropMatcher, OptionMatcher RparPropMatcher)
    {
      // Same Lpar, sequence, Rpar layout as the add-column factory. The two parenthesis matchers
      // share a type, so their order is the only thing that ties each to its property.
      return new MatcherProcessor.OraOutofLineConstraintSequenceMatcher(LparPropMatcher, ConstraintsPropMatcher, RparPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraOutOfLinePartStorageMatcher
    /// </summary>/// <param name='NamePropMatcher'>An IMatcher for matching property Name</param>/// <param name='ItemsPropMatcher'>An IMatcher for matching property Items</param>/// <param name='LparPropMatcher'>An IMatcher for matching property Lpar</param>/// <param name='SubpartitionsPropMatcher'>An IMatcher for matching property Subpartitions</param>/// <param name='RparPropMatcher'>An IMatcher for matching property Rpar</param>
    public virtual IMatcher CreateOraOutOfLinePartStorageMatcher(IMatcher NamePropMatcher, ISeqMatcher<OraNestedTableOrLobStorageOrVarrayColProp> ItemsPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<OraOutOfLinePartStorageSubpartition> SubpartitionsPropMatcher, OptionMatcher RparPropMatcher)
    {
      // The two OptionMatcher parameters are not adjacent: Lpar comes after Items and Rpar comes
      // after Subpartitions. Any reordering must keep this call matching that layout.
      return new MatcherProcessor.OraOutOfLinePartStorageMatcher(NamePropMatcher, ItemsPropMatcher, LparPropMatcher, SubpartitionsPropMatcher, RparPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraOutOfLinePartStorageSubpartitionMatcher
    /// </summary>/// <param name='NamePropMatcher'>An IMatcher for matching property Name</param>/// <param name='PropsPropMatcher'>An IMatcher for matching property Props</param>
    public virtual IMatcher CreateOraOutOfLinePartStorageSubpartitionMatcher(IMatcher NamePropMatcher, ISeqMatcher<OraNestedTableOrLobStorageOrVarrayColProp> PropsPropMatcher)
    {
      // Props is a sequence of the same element type as Items in
      // CreateOraOutOfLinePartStorageMatcher.
      return new MatcherProcessor.OraOutOfLinePartStorageSubpartitionMatcher(NamePropMatcher, PropsPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraParenthesizeOutOfLinePartStorageSeqMatcher
    /// </summary>/// <param name='PartitionsPropMatcher'>An IMatcher for matching property Partitions</param>
    public virtual IMatcher CreateOraParenthesizeOutOfLinePartStorageSeqMatcher(ISeqMatcher<OraOutOfLinePartStorage> PartitionsPropMatcher)
    {
      // Partitions is a sequence matcher over OraOutOfLinePartStorage, the node type that
      // CreateOraOutOfLinePartStorageMatcher is for.
      return new MatcherProcessor.OraParenthesizeOutOfLinePartStorageSeqMatcher(PartitionsPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraParentheziseColVisiblitySeqMatcher
    /// </summary>/// <param name='ItemsPropMatcher'>An IMatcher for matching property Items</param>
    public virtual IMatcher CreateOraParentheziseColVisiblitySeqMatcher(ISeqMatcher<OraModifyColVisibility> ItemsPropMatcher)
    {
      // Items is a sequence matcher over OraModifyColVisibility.
      return new MatcherProcessor.OraParentheziseColVisiblitySeqMatcher(ItemsPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraPartitionFilterConditionMatcher
    /// </summary>/// <param name='WherePropMatcher'>An IMatcher for matching property Where</param>
    public virtual IMatcher CreateOraPartitionFilterConditionMatcher(IMatcher WherePropMatcher)
    {
      // The single matcher is forwarded as is.
      return new MatcherProcessor.OraPartitionFilterConditionMatcher(WherePropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraReadOnlyAlterTablePropertyMatcher
    /// </summary>/// <param name='ClausePropMatcher'>An IMatcher for matching property Clause</param>
    public virtual IMatcher CreateOraReadOnlyAlterTablePropertyMatcher(IMatcher ClausePropMatcher)
    {
      // The single matcher is forwarded as is.
      return new MatcherProcessor.OraReadOnlyAlterTablePropertyMatcher(ClausePropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraRekeyAlterTableMatcher
    /// </summary>/// <param name='EncryptionSpecPropMatcher'>An IMatcher for matching property EncryptionSpec</param>
    public virtual IMatcher CreateOraRekeyAlterTableMatcher(IMatcher EncryptionSpecPropMatcher)
    {
      // The single matcher is forwarded as is.
      return new MatcherProcessor.OraRekeyAlterTableMatcher(EncryptionSpecPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraRenameColumnClauseMatcher
    /// </summary>/// <param name='OldNamePropMatcher'>An IMatcher for matching property OldName</param>/// <param name='NewNamePropMatcher'>An IMatcher for matching property NewName</param>
    public virtual IMatcher CreateOraRenameColumnClauseMatcher(IMatcher OldNamePropMatcher, IMatcher NewNamePropMatcher)
    {
      // OldName and NewName are both IMatcher. Passing them in the opposite order still compiles
      // but matches the rename in reverse.
      return new MatcherProcessor.OraRenameColumnClauseMatcher(OldNamePropMatcher, NewNamePropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraRenameConstraintMatcher
    /// </summary>/// <param name='OldNamePropMatcher'>An IMatcher for matching property OldName</param>/// <param name='NewNamePropMatcher'>An IMatcher for matching property NewName</param>
    public virtual IMatcher CreateOraRenameConstraintMatcher(IMatcher OldNamePropMatcher, IMatcher NewNamePropMatcher)
    {
      // As with column renames, OldName comes before NewName, and both share IMatcher, so the
      // order is what keeps them straight.
      return new MatcherProcessor.OraRenameConstraintMatcher(OldNamePropMatcher, NewNamePropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraRenameTableMatcher
    /// </summary>/// <param name='NewNamePropMatcher'>An IMatcher for matching property NewName</param>
    public virtual IMatcher CreateOraRenameTableMatcher(IMatcher NewNamePropMatcher)
    {
      // Only NewName is matched here. No old-name matcher is taken.
      return new MatcherProcessor.OraRenameTableMatcher(NewNamePropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraRowArchivalAlterTableMatcher
    /// </summary>/// <param name='NoPropMatcher'>An IMatcher for matching property No</param>
    public virtual IMatcher CreateOraRowArchivalAlterTableMatcher(OptionMatcher NoPropMatcher)
    {
      // The only property matcher is an OptionMatcher for No.
      return new MatcherProcessor.OraRowArchivalAlterTableMatcher(NoPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraShrinkClauseMatcher
    /// </summary>/// <param name='CompactPropMatcher'>An IMatcher for matching property Compact</param>/// <param name='CascadePropMatcher'>An IMatcher for matching property Cascade</param>
    public virtual IMatcher CreateOraShrinkClauseMatcher(OptionMatcher CompactPropMatcher, OptionMatcher CascadePropMatcher)
    {
      // Compact and Cascade share the OptionMatcher type, so only their position distinguishes
      // them.
      return new MatcherProcessor.OraShrinkClauseMatcher(CompactPropMatcher, CascadePropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraUniqueWithNameListMatcher
    /// </summary>/// <param name='NameListPropMatcher'>An IMatcher for matching property NameList</param>
    public virtual IMatcher CreateOraUniqueWithNameListMatcher(IMatcher NameListPropMatcher)
    {
      // The single matcher is forwarded as is.
      return new MatcherProcessor.OraUniqueWithNameListMatcher(NameListPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraUpdateIndexClauseMatcher
    /// </summary>/// <param name='UpdatePropMatcher'>An IMatcher for matching property Update</param>/// <param name='InvalidatePropMatcher'>An IMatcher for matching property Invalidate</param>/// <param name='GlobalPropMatcher'>An IMatcher for matching property Global</param>
    public virtual IMatcher CreateOraUpdateIndexClauseMatcher(OptionMatcher UpdatePropMatcher, OptionMatcher InvalidatePropMatcher, OptionMatcher GlobalPropMatcher)
    {
      // Update, Invalidate and Global are all OptionMatcher and are forwarded positionally.
      return new MatcherProcessor.OraUpdateIndexClauseMatcher(UpdatePropMatcher, InvalidatePropMatcher, GlobalPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterCompileOptionMatcher
    /// </summary>/// <param name='DebugPropMatcher'>An IMatcher for matching property Debug</param>/// <param name='CompileSpecificationPropMatcher'>An IMatcher for matching property CompileSpecification</param>/// <param name='ReuseSettingsPropMatcher'>An IMatcher for matching property ReuseSettings</param>
    public virtual IMatcher CreateOraAlterCompileOptionMatcher(OptionMatcher DebugPropMatcher, OptionMatcher CompileSpecificationPropMatcher, OptionMatcher ReuseSettingsPropMatcher)
    {
      // Debug, CompileSpecification and ReuseSettings are all OptionMatcher and are forwarded
      // positionally.
      return new MatcherProcessor.OraAlterCompileOptionMatcher(DebugPropMatcher, CompileSpecificationPropMatcher, ReuseSettingsPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterEditionableOptionMatcher
    /// </summary>/// <param name='NonEditionablePropMatcher'>An IMatcher for matching property NonEditionable</param>
    public virtual IMatcher CreateOraAlterEditionableOptionMatcher(IMatcher NonEditionablePropMatcher)
    {
      // The single matcher is forwarded as is.
      return new MatcherProcessor.OraAlterEditionableOptionMatcher(NonEditionablePropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterEnableDisableOptionMatcher
    /// </summary>/// <param name='EnableDisableKeywordPropMatcher'>An IMatcher for matching property EnableDisableKeyword</param>
    public virtual IMatcher CreateOraAlterEnableDisableOptionMatcher(IMatcher EnableDisableKeywordPropMatcher)
    {
      // The single matcher is forwarded as is.
      return new MatcherProcessor.OraAlterEnableDisableOptionMatcher(EnableDisableKeywordPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterInstantiableOptionMatcher
    /// </summary>/// <param name='FlagsPropMatcher'>An IMatcher for matching property Flags</param>/// <param name='DependentHandlingPropMatcher'>An IMatcher for matching property DependentHandling</param>
    public virtual IMatcher CreateOraAlterInstantiableOptionMatcher(ISeqMatcher<OraAlterTypeInstantiableFlag> FlagsPropMatcher, OptionMatcher DependentHandlingPropMatcher)
    {
      // Flags is a sequence of OraAlterTypeInstantiableFlag, the node type that
      // CreateOraAlterTypeInstantiableFlagMatcher is for, and DependentHandling is an
      // OptionMatcher.
      return new MatcherProcessor.OraAlterInstantiableOptionMatcher(FlagsPropMatcher, DependentHandlingPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterTypeInstantiableFlagMatcher
    /// </summary>/// <param name='NotPropMatcher'>An IMatcher for matching property Not</param>/// <param name='FinalInstantiableKeywordPropMatcher'>An IMatcher for matching property FinalInstantiableKeyword</param>
    public virtual IMatcher CreateOraAlterTypeInstantiableFlagMatcher(OptionMatcher NotPropMatcher, IMatcher FinalInstantiableKeywordPropMatcher)
    {
      // Not is an OptionMatcher and FinalInstantiableKeyword is an IMatcher, forwarded in that
      // order.
      return new MatcherProcessor.OraAlterTypeInstantiableFlagMatcher(NotPropMatcher, FinalInstantiableKeywordPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterUsableUnusableOptionMatcher
    /// </summary>/// <param name='KeywordPropMatcher'>An IMatcher for matching property Keyword</param>/// <param name='OnlinePropMatcher'>An IMatcher for matching property Online</param>/// <param name='InvalidationPropMatcher'>An IMatcher for matching property Invalidation</param>
    public virtual IMatcher CreateOraAlterUsableUnusableOptionMatcher(IMatcher KeywordPropMatcher, OptionMatcher OnlinePropMatcher, OptionMatcher InvalidationPropMatcher)
    {
      // Keyword is a plain IMatcher, while Online and Invalidation are both OptionMatcher and are
      // forwarded positionally.
      return new MatcherProcessor.OraAlterUsableUnusableOptionMatcher(KeywordPropMatcher, OnlinePropMatcher, InvalidationPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraReuseSettingsMatcher
    /// </summary>
    public virtual IMatcher CreateOraReuseSettingsMatcher()
    {
      // Takes no property matchers, so nothing here narrows the match.
      return new MatcherProcessor.OraReuseSettingsMatcher();
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterTypeAddAttributeMatcher
    /// </summary>/// <param name='LparPropMatcher'>An IMatcher for matching property Lpar</param>/// <param name='AttributesPropMatcher'>An IMatcher for matching property Attributes</param>/// <param name='RparPropMatcher'>An IMatcher for matching property Rpar</param>/// <param name='DependentHandlingPropMatcher'>An IMatcher for matching property DependentHandling</param>
    public virtual IMatcher CreateOraAlterTypeAddAttributeMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<SqlColumnDefinition> AttributesPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher DependentHandlingPropMatcher)
    {
      // Lpar, Attributes, Rpar and DependentHandling are passed in this order. Three of them are
      // OptionMatcher, so a misordered call still compiles.
      return new MatcherProcessor.OraAlterTypeAddAttributeMatcher(LparPropMatcher, AttributesPropMatcher, RparPropMatcher, DependentHandlingPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterTypeAddMethodMatcher
    /// </summary>/// <param name='ModifiersPropMatcher'>An IMatcher for matching property Modifiers</param>/// <param name='MethodSpecPropMatcher'>An IMatcher for matching property MethodSpec</param>/// <param name='DependentHandlingPropMatcher'>An IMatcher for matching property DependentHandling</param>
    public virtual IMatcher CreateOraAlterTypeAddMethodMatcher(ISeqMatcher<OraCreateTypeInheritanceClause> ModifiersPropMatcher, IMatcher MethodSpecPropMatcher, OptionMatcher DependentHandlingPropMatcher)
    {
      // Modifiers is a sequence of OraCreateTypeInheritanceClause, MethodSpec is a single IMatcher
      // and DependentHandling is an OptionMatcher.
      return new MatcherProcessor.OraAlterTypeAddMethodMatcher(ModifiersPropMatcher, MethodSpecPropMatcher, DependentHandlingPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterTypeCascadeClauseMatcher
    /// </summary>/// <param name='TableDataHandlingPropMatcher'>An IMatcher for matching property TableDataHandling</param>/// <param name='ExceptionsPropMatcher'>An IMatcher for matching property Exceptions</param>
    public virtual IMatcher CreateOraAlterTypeCascadeClauseMatcher(OptionMatcher TableDataHandlingPropMatcher, OptionMatcher ExceptionsPropMatcher)
    {
      // TableDataHandling and Exceptions share the OptionMatcher type, so only their position
      // distinguishes them.
      return new MatcherProcessor.OraAlterTypeCascadeClauseMatcher(TableDataHandlingPropMatcher, ExceptionsPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterTypeConvertToSubstitutableMatcher
    /// </summary>
    public virtual IMatcher CreateOraAlterTypeConvertToSubstitutableMatcher()
    {
      // Takes no property matchers, so nothing here narrows the match.
      return new MatcherProcessor.OraAlterTypeConvertToSubstitutableMatcher();
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterTypeDependentHandlingMatcher
    /// </summary>/// <param name='HandlingPropMatcher'>An IMatcher for matching property Handling</param>
    public virtual IMatcher CreateOraAlterTypeDependentHandlingMatcher(ChoiceMatcher HandlingPropMatcher)
    {
      // Handling must be a ChoiceMatcher.
      return new MatcherProcessor.OraAlterTypeDependentHandlingMatcher(HandlingPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterTypeDropAttributeMatcher
    /// </summary>/// <param name='LparPropMatcher'>An IMatcher for matching property Lpar</param>/// <param name='AttributesPropMatcher'>An IMatcher for matching property Attributes</param>/// <param name='RparPropMatcher'>An IMatcher for matching property Rpar</param>/// <param name='DependentHandlingPropMatcher'>An IMatcher for matching property DependentHandling</param>
    public virtual IMatcher CreateOraAlterTypeDropAttributeMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<SqlName> AttributesPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher DependentHandlingPropMatcher)
    {
      // Mirrors the add-attribute factory except that Attributes is a sequence of SqlName rather
      // than SqlColumnDefinition. Swapping the two factories' sequence matchers is therefore a
      // compile error.
      return new MatcherProcessor.OraAlterTypeDropAttributeMatcher(LparPropMatcher, AttributesPropMatcher, RparPropMatcher, DependentHandlingPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterTypeDropMethodMatcher
    /// </summary>/// <param name='MethodSpecPropMatcher'>An IMatcher for matching property MethodSpec</param>/// <param name='DependentHandlingPropMatcher'>An IMatcher for matching property DependentHandling</param>
    public virtual IMatcher CreateOraAlterTypeDropMethodMatcher(IMatcher MethodSpecPropMatcher, OptionMatcher DependentHandlingPropMatcher)
    {
      // MethodSpec comes before DependentHandling, the same relative order as in the add-method
      // factory.
      return new MatcherProcessor.OraAlterTypeDropMethodMatcher(MethodSpecPropMatcher, DependentHandlingPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterTypeExceptionsClauseMatcher
    /// </summary>/// <param name='ForcePropMatcher'>An IMatcher for matching property Force</param>/// <param name='TableNamePropMatcher'>An IMatcher for matching property TableName</param>
    public virtual IMatcher CreateOraAlterTypeExceptionsClauseMatcher(OptionMatcher ForcePropMatcher, IMatcher TableNamePropMatcher)
    {
      // Force is an OptionMatcher and comes before the IMatcher for TableName.
      return new MatcherProcessor.OraAlterTypeExceptionsClauseMatcher(ForcePropMatcher, TableNamePropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterTypeIncludingTableDataMatcher
    /// </summary>/// <param name='NotPropMatcher'>An IMatcher for matching property Not</param>
    public virtual IMatcher CreateOraAlterTypeIncludingTableDataMatcher(OptionMatcher NotPropMatcher)
    {
      // The only property matcher is an OptionMatcher for Not.
      return new MatcherProcessor.OraAlterTypeIncludingTableDataMatcher(NotPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterTypeModifyAttributeMatcher
    /// </summary>/// <param name='LparPropMatcher'>An IMatcher for matching property Lpar</param>/// <param name='AttributesPropMatcher'>An IMatcher for matching property Attributes</param>/// <param name='RparPropMatcher'>An IMatcher for matching property Rpar</param>/// <param name='DependentHandlingPropMatcher'>An IMatcher for matching property DependentHandling</param>
    public virtual IMatcher CreateOraAlterTypeModifyAttributeMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<SqlColumnDefinition> AttributesPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher DependentHandlingPropMatcher)
    {
      // Takes the same parameter types as the add-attribute factory, so a matcher built for one
      // can be passed to the other without any compile error. The factory name is the only thing
      // that tells them apart.
      return new MatcherProcessor.OraAlterTypeModifyAttributeMatcher(LparPropMatcher, AttributesPropMatcher, RparPropMatcher, DependentHandlingPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterTypeModifyElementTypeMatcher
    /// </summary>/// <param name='ElementTypePropMatcher'>An IMatcher for matching property ElementType</param>/// <param name='DependentHandlingPropMatcher'>An IMatcher for matching property DependentHandling</param>
    public virtual IMatcher CreateOraAlterTypeModifyElementTypeMatcher(IMatcher ElementTypePropMatcher, OptionMatcher DependentHandlingPropMatcher)
    {
      // ElementType comes before DependentHandling, the same relative order as in the other
      // alter-type factories.
      return new MatcherProcessor.OraAlterTypeModifyElementTypeMatcher(ElementTypePropMatcher, DependentHandlingPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterTypeTableDataHandlingMatcher
    /// </summary>/// <param name='HandlingPropMatcher'>An IMatcher for matching property Handling</param>
    public virtual IMatcher CreateOraAlterTypeTableDataHandlingMatcher(ChoiceMatcher HandlingPropMatcher)
    {
      // Handling must be a ChoiceMatcher.
      return new MatcherProcessor.OraAlterTypeTableDataHandlingMatcher(HandlingPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterFunctionMatcher
    /// </summary>/// <param name='FunctionNamePropMatcher'>An IMatcher for matching property FunctionName</param>/// <param name='ActionPropMatcher'>An IMatcher for matching property Action</param>
    public virtual IMatcher CreateOraAlterFunctionMatcher(IMatcher FunctionNamePropMatcher, IMatcher ActionPropMatcher)
    {
      // FunctionName is forwarded before Action. Both are IMatcher, so a swap still compiles.
      return new MatcherProcessor.OraAlterFunctionMatcher(FunctionNamePropMatcher, ActionPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterPackageMatcher
    /// </summary>/// <param name='PackageNamePropMatcher'>An IMatcher for matching property PackageName</param>/// <param name='ActionPropMatcher'>An IMatcher for matching property Action</param>
    public virtual IMatcher CreateOraAlterPackageMatcher(IMatcher PackageNamePropMatcher, IMatcher ActionPropMatcher)
    {
      // PackageName is forwarded before Action. Both are IMatcher, so a swap still compiles.
      return new MatcherProcessor.OraAlterPackageMatcher(PackageNamePropMatcher, ActionPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraAlterTriggerMatcher
    /// </summary>/// <param name='TriggerNamePropMatcher'>An IMatcher for matching property TriggerName</param>/// <param name='ActionPropMatcher'>An IMatcher for matching property Action</param>
    public virtual IMatcher CreateOraAlterTriggerMatcher(IMatcher TriggerNamePropMatcher, IMatcher ActionPropMatcher)
    {
      // TriggerName is forwarded before Action. Both are IMatcher, so a swap still compiles.
      return new MatcherProcessor.OraAlterTriggerMatcher(TriggerNamePropMatcher, ActionPropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraCommentOnAuditClauseMatcher
    /// </summary>/// <param name='ObjectNamePropMatcher'>An IMatcher for matching property ObjectName</param>
    public virtual IMatcher CreateOraCommentOnAuditClauseMatcher(IMatcher ObjectNamePropMatcher)
    {
      // The single matcher is forwarded as is.
      return new MatcherProcessor.OraCommentOnAuditClauseMatcher(ObjectNamePropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraConstraintReferencesMatcher
    /// </summary>/// <param name='ConstraintNamePropMatcher'>An IMatcher for matching property ConstraintName</param>/// <param name='ReferencesClausePropMatcher'>An IMatcher for matching property ReferencesClause</param>/// <param name='ConstraintStatePropMatcher'>An IMatcher for matching property ConstraintState</param>
    public virtual IMatcher CreateOraConstraintReferencesMatcher(OptionMatcher ConstraintNamePropMatcher, IMatcher ReferencesClausePropMatcher, OptionMatcher ConstraintStatePropMatcher)
    {
      // ConstraintName and ConstraintState are both OptionMatcher. They are kept apart by the
      // IMatcher ReferencesClause between them, and by their position.
      return new MatcherProcessor.OraConstraintReferencesMatcher(ConstraintNamePropMatcher, ReferencesClausePropMatcher, ConstraintStatePropMatcher);
    }
    
    /// <summary>
    /// Instantiates an IMatcher for OraScopeIsMatcher
    /// </summary>/// <param name='ScopeTableNamePropMatcher'>An IMatcher for matching property ScopeTableName</param>
    public virtual IMatcher CreateOraScopeIsMatcher(IMatcher ScopeTableNamePropMatcher)
    {
      // The single matcher is forwarded as is.
      return new MatcherProcessor.OraScopeIsMatcher(ScopeTableNamePropMatcher);
    }

  }
}
