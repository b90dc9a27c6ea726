/*
 * Builds matcher objects for tree nodes: each public virtual method passes the matchers it
 * receives for a node's parts, unchanged and in the same order, to the constructor of the
 * same-named type nested in MatcherProcessor, and returns the new instance as an IMatcher. Callers
 * assemble a whole pattern bottom-up. They create child matchers first and hand them to the
 * parent's factory method, so the only call order required is children before parents. No method
 * reads or writes fields of this partial class, so calls are independent and can be repeated.
 * Because every method is virtual, a subclass can replace any single matcher kind and inherit the
 * rest.
 */
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST.AMG;

namespace Miberia.Ora.Sql.Ast.AMG
{
   [ExcludeFromCodeCoverage]
   public partial class ASTMatcherFactory
   {
      /// <summary>
      /// Takes no part matchers, so the returned matcher gets no children from this factory. A new
      /// instance is constructed on every call instead of a shared one being handed out.
      /// </summary>
      public virtual IMatcher CreateOraWithRowIDMatcher()
      {
         // Returned through IMatcher, so callers cannot reach members of the concrete nested type
         // without a cast.
         return new MatcherProcessor.OraWithRowIDMatcher();
      }

      /// <summary>
      /// Two children: the first may be any IMatcher, while the second must be an OptionMatcher.
      /// The compiler rejects any other matcher kind for StatePropMatcher.
      /// </summary>
      public virtual IMatcher CreateOraColumnInlineConstraintMatcher(IMatcher ColumnConstraintPropMatcher, OptionMatcher StatePropMatcher)
      {
         // Nothing is checked here. Any argument, null included, reaches the constructor as given,
         // and the nested type decides what happens next.
         return new MatcherProcessor.OraColumnInlineConstraintMatcher(ColumnConstraintPropMatcher, StatePropMatcher);
      }

      /// <summary>
      /// Three children are passed by position. Swapping the two OptionMatcher arguments still
      /// compiles because they share a type, so the caller must keep their order.
      /// </summary>
      public virtual IMatcher CreateOraColumnOutOfLineConstraintMatcher(IMatcher ConstraintPropMatcher, OptionMatcher StatePropMatcher, OptionMatcher PrechekOrNoPrecheckPropMatcher)
      {
         return new MatcherProcessor.OraColumnOutOfLineConstraintMatcher(ConstraintPropMatcher, StatePropMatcher, PrechekOrNoPrecheckPropMatcher);
      }

      /// <summary>
      /// Example of bottom-up assembly: first build the name OptionMatcher, the referential
      /// IMatcher (which could itself come from CreateOraReferencesClauseMatcher further down) and
      /// the state OptionMatcher, then pass all three here.
      /// </summary>
      public virtual IMatcher CreateOraForeignKeyConstraintMatcher(OptionMatcher ConstraintNamePropMatcher, IMatcher ReferentialConstraintPropMatcher, OptionMatcher StatePropMatcher)
      {
         return new MatcherProcessor.OraForeignKeyConstraintMatcher(ConstraintNamePropMatcher, ReferentialConstraintPropMatcher, StatePropMatcher);
      }

      /// <summary>
      /// The one child matcher is forwarded unchanged; this method adds no matching logic of its
      /// own.
      /// </summary>
      public virtual IMatcher CreateOraRefConstraintMatcher(IMatcher IdentifierPropMatcher)
      {
         return new MatcherProcessor.OraRefConstraintMatcher(IdentifierPropMatcher);
      }

      /// <summary>
      /// Both children are plain IMatcher, so either one can itself be the result of another call
      /// on this factory.
      /// </summary>
      public virtual IMatcher CreateOraScopeForConstraintMatcher(IMatcher IdentifierPropMatcher, IMatcher ScopeTablePropMatcher)
      {
         return new MatcherProcessor.OraScopeForConstraintMatcher(IdentifierPropMatcher, ScopeTablePropMatcher);
      }

      /// <summary>
      /// The sequence matcher is typed by its element, OraConstraintStateItem, so a sequence
      /// matcher built for another element type does not compile here.
      /// </summary>
      public virtual IMatcher CreateOraConstraintStateMatcher(ISeqMatcher<OraConstraintStateItem> ItemsPropMatcher)
      {
         return new MatcherProcessor.OraConstraintStateMatcher(ItemsPropMatcher);
      }

      public virtual IMatcher CreateOraInitiallyMatcher(IMatcher ImmediateOrDeferredPropMatcher)
      {
         return new MatcherProcessor.OraInitiallyMatcher(ImmediateOrDeferredPropMatcher);
      }

      /// <summary>
      /// Accepts only an OptionMatcher, whereas most single-child methods in this factory accept
      /// any IMatcher.
      /// </summary>
      public virtual IMatcher CreateOraNotDeferrableMatcher(OptionMatcher NotPropMatcher)
      {
         return new MatcherProcessor.OraNotDeferrableMatcher(NotPropMatcher);
      }

      /// <summary>
      /// This method and the next four each wrap one IMatcher child in a different nested
      /// constraint-state type. Their bodies differ only in the type that is constructed.
      /// </summary>
      public virtual IMatcher CreateOraConstraintStateEnableDisableMatcher(IMatcher EnableDisableKeywordPropMatcher)
      {
         return new MatcherProcessor.OraConstraintStateEnableDisableMatcher(EnableDisableKeywordPropMatcher);
      }

      public virtual IMatcher CreateOraConstraintStateExceptionClauseMatcher(IMatcher ExceptionClausePropMatcher)
      {
         return new MatcherProcessor.OraConstraintStateExceptionClauseMatcher(ExceptionClausePropMatcher);
      }

      public virtual IMatcher CreateOraConstraintStateRelyNoRelyMatcher(IMatcher RelyNorelyKeywordPropMatcher)
      {
         return new MatcherProcessor.OraConstraintStateRelyNoRelyMatcher(RelyNorelyKeywordPropMatcher);
      }

      public virtual IMatcher CreateOraConstraintStateUsingIndexMatcher(IMatcher UsingIndexClausePropMatcher)
      {
         return new MatcherProcessor.OraConstraintStateUsingIndexMatcher(UsingIndexClausePropMatcher);
      }

      public virtual IMatcher CreateOraConstraintStateValidateNoValidateMatcher(IMatcher ValidateNoValidateKeywordPropMatcher)
      {
         return new MatcherProcessor.OraConstraintStateValidateNoValidateMatcher(ValidateNoValidateKeywordPropMatcher);
      }

      /// <summary>
      /// Parameterless, like CreateOraIndexAttributeReverseMatcher just below. Leaf matchers like
      /// these are where bottom-up assembly starts.
      /// </summary>
      public virtual IMatcher CreateOraIndexAttibuteOnlineMatcher()
      {
         return new MatcherProcessor.OraIndexAttibuteOnlineMatcher();
      }

      public virtual IMatcher CreateOraIndexAttributeReverseMatcher()
      {
         return new MatcherProcessor.OraIndexAttributeReverseMatcher();
      }

      public virtual IMatcher CreateOraIndexAttributeSortNoSortMatcher(IMatcher SortNoSortPropMatcher)
      {
         return new MatcherProcessor.OraIndexAttributeSortNoSortMatcher(SortNoSortPropMatcher);
      }

      /// <summary>
      /// The tablespace slot takes only a ChoiceMatcher, so a plain IMatcher has to be wrapped or
      /// built as a ChoiceMatcher before it is passed.
      /// </summary>
      public virtual IMatcher CreateOraIndexAttributeTablespaceMatcher(ChoiceMatcher TablespaceNameOrDefaultPropMatcher)
      {
         return new MatcherProcessor.OraIndexAttributeTablespaceMatcher(TablespaceNameOrDefaultPropMatcher);
      }

      public virtual IMatcher CreateOraIndexAttributeVisibleInvisibleMatcher(IMatcher VisibleOrInvisiblePropMatcher)
      {
         return new MatcherProcessor.OraIndexAttributeVisibleInvisibleMatcher(VisibleOrInvisiblePropMatcher);
      }

      /// <summary>
      /// The element type is SqlClause, the same as in CreateOraSegmentAttributesClauseMatcher and
      /// CreateOraPhysicalAndTablePropertiesMatcher, so one sequence matcher type fits all three
      /// methods.
      /// </summary>
      public virtual IMatcher CreateOraIndexPropertySequenceMatcher(ISeqMatcher<SqlClause> ItemsPropMatcher)
      {
         return new MatcherProcessor.OraIndexPropertySequenceMatcher(ItemsPropMatcher);
      }

      /// <summary>
      /// Takes a single ChoiceMatcher, the same shape as CreateOraMaxSizeClauseMatcher,
      /// CreateOraMaxextentsMatcher and CreateOraOptimalMatcher.
      /// </summary>
      public virtual IMatcher CreateOraIndexTypeMatcher(ChoiceMatcher DomainOrXmlClausePropMatcher)
      {
         return new MatcherProcessor.OraIndexTypeMatcher(DomainOrXmlClausePropMatcher);
      }

      public virtual IMatcher CreateOraCacheNoCacheClauseMatcher(IMatcher KeywordPropMatcher)
      {
         return new MatcherProcessor.OraCacheNoCacheClauseMatcher(KeywordPropMatcher);
      }

      /// <summary>
      /// Both children are OptionMatcher instances and are forwarded as SystemPropMatcher, then
      /// ForClausePropMatcher, matching the constructor's parameter order.
      /// </summary>
      public virtual IMatcher CreateOraComputeStatisticsMatcher(OptionMatcher SystemPropMatcher, OptionMatcher ForClausePropMatcher)
      {
         return new MatcherProcessor.OraComputeStatisticsMatcher(SystemPropMatcher, ForClausePropMatcher);
      }

      /// <summary>
      /// Takes one IMatcher child, which may be any matcher this factory produces, including
      /// another result of a Create call.
      /// </summary>
      public virtual IMatcher CreateOraCreateIndexWithParenthesisMatcher(IMatcher CreateIndexPropMatcher)
      {
         return new MatcherProcessor.OraCreateIndexWithParenthesisMatcher(CreateIndexPropMatcher);
      }

      /// <summary>
      /// Forwards one IMatcher child to OraDeferredSegmentCreationMatcher. The parameter name is
      /// used as spelled, and the constructor receives it by position, not by name.
      /// </summary>
      public virtual IMatcher CreateOraDeferredSegmentCreationMatcher(IMatcher ImmediateOrDefferedPropMatcher)
      {
         return new MatcherProcessor.OraDeferredSegmentCreationMatcher(ImmediateOrDefferedPropMatcher);
      }

      public virtual IMatcher CreateOraExceptionsClauseMatcher(IMatcher TableNamePropMatcher)
      {
         return new MatcherProcessor.OraExceptionsClauseMatcher(TableNamePropMatcher);
      }

      public virtual IMatcher CreateOraLoggingClauseMatcher(IMatcher KeywordPropMatcher)
      {
         return new MatcherProcessor.OraLoggingClauseMatcher(KeywordPropMatcher);
      }

      public virtual IMatcher CreateOraMaxSizeClauseMatcher(ChoiceMatcher SizeOrKeywordPropMatcher)
      {
         return new MatcherProcessor.OraMaxSizeClauseMatcher(SizeOrKeywordPropMatcher);
      }

      public virtual IMatcher CreateOraMonitoringNoMonitoringClauseMatcher(IMatcher KeywordPropMatcher)
      {
         return new MatcherProcessor.OraMonitoringNoMonitoringClauseMatcher(KeywordPropMatcher);
      }

      public virtual IMatcher CreateOraRowNoRowDependenciesClauseMatcher(IMatcher KeywordPropMatcher)
      {
         return new MatcherProcessor.OraRowNoRowDependenciesClauseMatcher(KeywordPropMatcher);
      }

      /// <summary>
      /// Mixed kinds: the integer child may be any IMatcher, while the keyword child must be an
      /// OptionMatcher.
      /// </summary>
      public virtual IMatcher CreateOraSizeClauseMatcher(IMatcher IntegerPropMatcher, OptionMatcher KeywordPropMatcher)
      {
         return new MatcherProcessor.OraSizeClauseMatcher(IntegerPropMatcher, KeywordPropMatcher);
      }

      /// <summary>
      /// The only child is an OptionMatcher, so callers must supply one even where the node's index
      /// element is to be matched loosely.
      /// </summary>
      public virtual IMatcher CreateOraUsingIndexClauseMatcher(OptionMatcher IndexElementPropMatcher)
      {
         return new MatcherProcessor.OraUsingIndexClauseMatcher(IndexElementPropMatcher);
      }

      public virtual IMatcher CreateOraUsingIndexNameMatcher(IMatcher IndexNamePropMatcher)
      {
         return new MatcherProcessor.OraUsingIndexNameMatcher(IndexNamePropMatcher);
      }

      /// <summary>
      /// A leaf, unlike CreateOraParallelMatcher just below, which takes two OptionMatcher
      /// children.
      /// </summary>
      public virtual IMatcher CreateOraNoParallelMatcher()
      {
         return new MatcherProcessor.OraNoParallelMatcher();
      }

      public virtual IMatcher CreateOraParallelMatcher(OptionMatcher IntegerPropMatcher, OptionMatcher ParallelOptionsPropMatcher)
      {
         return new MatcherProcessor.OraParallelMatcher(IntegerPropMatcher, ParallelOptionsPropMatcher);
      }

      /// <summary>
      /// Items and their container are built by separate calls: this method builds one item from a
      /// degree-or-instance IMatcher and an integer-or-default ChoiceMatcher, while
      /// CreateOraParallelOptionsMatcher takes a sequence typed by OraParallelOptionItem.
      /// </summary>
      public virtual IMatcher CreateOraParallelOptionItemMatcher(IMatcher DegreeOrInstancePropMatcher, ChoiceMatcher IntegerOrDefaultPropMatcher)
      {
         return new MatcherProcessor.OraParallelOptionItemMatcher(DegreeOrInstancePropMatcher, IntegerOrDefaultPropMatcher);
      }

      public virtual IMatcher CreateOraParallelOptionsMatcher(ISeqMatcher<OraParallelOptionItem> ParallelOptionsSequencePropMatcher)
      {
         return new MatcherProcessor.OraParallelOptionsMatcher(ParallelOptionsSequencePropMatcher);
      }

      public virtual IMatcher CreateOraOnDeleteMatcher(ChoiceMatcher CascadeOrSetNullPropMatcher)
      {
         return new MatcherProcessor.OraOnDeleteMatcher(CascadeOrSetNullPropMatcher);
      }

      /// <summary>
      /// Three children of three kinds: a plain IMatcher, a sequence typed by
      /// ISqlColumnDefinitionOption, and an OptionMatcher, in that order.
      /// </summary>
      public virtual IMatcher CreateOraReferencesClauseMatcher(IMatcher ReferencedTableAndColumnsPropMatcher, ISeqMatcher<ISqlColumnDefinitionOption> OptionsPropMatcher, OptionMatcher OnDeletePropMatcher)
      {
         return new MatcherProcessor.OraReferencesClauseMatcher(ReferencedTableAndColumnsPropMatcher, OptionsPropMatcher, OnDeletePropMatcher);
      }

      /// <summary>
      /// A leaf with no children. CreateOraOnDeleteMatcher above instead takes a ChoiceMatcher for
      /// its cascade-or-set-null part.
      /// </summary>
      public virtual IMatcher CreateOraSetNullMatcher()
      {
         return new MatcherProcessor.OraSetNullMatcher();
      }

      /// <summary>
      /// Both children are plain IMatcher, so swapping them compiles; the type child must come
      /// first and the number child second.
      /// </summary>
      public virtual IMatcher CreateOraPhysicalAttributeWithTypeMatcher(IMatcher TypePropMatcher, IMatcher NumberPropMatcher)
      {
         return new MatcherProcessor.OraPhysicalAttributeWithTypeMatcher(TypePropMatcher, NumberPropMatcher);
      }

      public virtual IMatcher CreateOraSegmentAttributesClauseMatcher(ISeqMatcher<SqlClause> ItemsPropMatcher)
      {
         return new MatcherProcessor.OraSegmentAttributesClauseMatcher(ItemsPropMatcher);
      }

      /// <summary>
      /// The OptionMatcher comes first and the IMatcher second, the reverse of the order in
      /// CreateOraSizeClauseMatcher.
      /// </summary>
      public virtual IMatcher CreateOraTablespaceClauseMatcher(OptionMatcher SetPropMatcher, IMatcher TablespaceNamePropMatcher)
      {
         return new MatcherProcessor.OraTablespaceClauseMatcher(SetPropMatcher, TablespaceNamePropMatcher);
      }

      public virtual IMatcher CreateOraBufferPoolMatcher(IMatcher KeywordPropMatcher)
      {
         return new MatcherProcessor.OraBufferPoolMatcher(KeywordPropMatcher);
      }

      public virtual IMatcher CreateOraCellFlashCacheMatcher(IMatcher DefaultPropMatcher)
      {
         return new MatcherProcessor.OraCellFlashCacheMatcher(DefaultPropMatcher);
      }

      /// <summary>
      /// A leaf. Each call returns a separate OraEncryptMatcher instance.
      /// </summary>
      public virtual IMatcher CreateOraEncryptMatcher()
      {
         return new MatcherProcessor.OraEncryptMatcher();
      }

      public virtual IMatcher CreateOraFlashCacheMatcher(IMatcher KeywordPropMatcher)
      {
         return new MatcherProcessor.OraFlashCacheMatcher(KeywordPropMatcher);
      }

      /// <summary>
      /// This method and CreateOraFreeListsMatcher have identical parameter lists but construct
      /// different nested types, so choosing the method is what chooses the node type.
      /// </summary>
      public virtual IMatcher CreateOraFreeListMatcher(IMatcher IntegerPropMatcher)
      {
         return new MatcherProcessor.OraFreeListMatcher(IntegerPropMatcher);
      }

      public virtual IMatcher CreateOraFreeListsMatcher(IMatcher IntegerPropMatcher)
      {
         return new MatcherProcessor.OraFreeListsMatcher(IntegerPropMatcher);
      }

      /// <summary>
      /// Same shape as CreateOraNextMatcher: one IMatcher size child, forwarded unchanged.
      /// </summary>
      public virtual IMatcher CreateOraInitialMatcher(IMatcher SizePropMatcher)
      {
         return new MatcherProcessor.OraInitialMatcher(SizePropMatcher);
      }

      public virtual IMatcher CreateOraMaxextentsMatcher(ChoiceMatcher IntegerOrKeywordPropMatcher)
      {
         return new MatcherProcessor.OraMaxextentsMatcher(IntegerOrKeywordPropMatcher);
      }

      public virtual IMatcher CreateOraMinextentsMatcher(IMatcher IntegerPropMatcher)
      {
         return new MatcherProcessor.OraMinextentsMatcher(IntegerPropMatcher);
      }

      public virtual IMatcher CreateOraNextMatcher(IMatcher SizePropMatcher)
      {
         return new MatcherProcessor.OraNextMatcher(SizePropMatcher);
      }

      public virtual IMatcher CreateOraOptimalMatcher(ChoiceMatcher SizeOrNullPropMatcher)
      {
         return new MatcherProcessor.OraOptimalMatcher(SizeOrNullPropMatcher);
      }

      public virtual IMatcher CreateOraPctIncreaseMatcher(IMatcher IntegerPropMatcher)
      {
         return new MatcherProcessor.OraPctIncreaseMatcher(IntegerPropMatcher);
      }

      /// <summary>
      /// The sequence is typed by OraStorageClauseItem, so only a sequence matcher over that
      /// element type is accepted.
      /// </summary>
      public virtual IMatcher CreateOraStorageClauseMatcher(ISeqMatcher<OraStorageClauseItem> ItemsPropMatcher)
      {
         return new MatcherProcessor.OraStorageClauseMatcher(ItemsPropMatcher);
      }

      public virtual IMatcher CreateOraStorageMaxSizeMatcher(IMatcher SizeClausePropMatcher)
      {
         return new MatcherProcessor.OraStorageMaxSizeMatcher(SizeClausePropMatcher);
      }

      /// <summary>
      /// Three children: a sequence typed by SqlName followed by two OptionMatcher children, which
      /// share a type and must therefore stay in order.
      /// </summary>
      public virtual IMatcher CreateOraJsonStorageClauseMatcher(ISeqMatcher<SqlName> JsonColumnsPropMatcher, OptionMatcher LobSegnamePropMatcher, OptionMatcher JsonParametersPropMatcher)
      {
         return new MatcherProcessor.OraJsonStorageClauseMatcher(JsonColumnsPropMatcher, LobSegnamePropMatcher, JsonParametersPropMatcher);
      }

      public virtual IMatcher CreateOraObjectTypeColPropertiesMatcher(IMatcher ColumnNamePropMatcher, IMatcher SubstitutableColumnClausePropMatcher)
      {
         return new MatcherProcessor.OraObjectTypeColPropertiesMatcher(ColumnNamePropMatcher, SubstitutableColumnClausePropMatcher);
      }

      /// <summary>
      /// Five children, the longest parameter list in this factory. The two OptionMatcher arguments
      /// and the two ChoiceMatcher arguments can be swapped without a compile error, so positions
      /// must be kept exactly.
      /// </summary>
      public virtual IMatcher CreateOraVarrayColPropertiesMatcher(ChoiceMatcher VarrayOrOpaqueTypePropMatcher, OptionMatcher LparPropMatcher, IMatcher VarrayNamePropMatcher, OptionMatcher RparPropMatcher, ChoiceMatcher VarrayColumDescriptionPropMatcher)
      {
         return new MatcherProcessor.OraVarrayColPropertiesMatcher(VarrayOrOpaqueTypePropMatcher, LparPropMatcher, VarrayNamePropMatcher, RparPropMatcher, VarrayColumDescriptionPropMatcher);
      }

      public virtual IMatcher CreateOraVarrayColumnPropertyDescriptionMatcher(OptionMatcher SubstitutableColumnPropMatcher, IMatcher VarrayStorageClausePropMatcher)
      {
         return new MatcherProcessor.OraVarrayColumnPropertyDescriptionMatcher(SubstitutableColumnPropMatcher, VarrayStorageClausePropMatcher);
      }

      /// <summary>
      /// One ChoiceMatcher for the varray-or-lob part and an OptionMatcher for the partition part,
      /// forwarded in that order.
      /// </summary>
      public virtual IMatcher CreateOraVarrayLobStorageMatcher(ChoiceMatcher VarrayOrLobPropMatcher, OptionMatcher PartitionPropMatcher)
      {
         return new MatcherProcessor.OraVarrayLobStorageMatcher(VarrayOrLobPropMatcher, PartitionPropMatcher);
      }

      public virtual IMatcher CreateOraVarrayStorageClauseMatcher(OptionMatcher SecureOrBasicFilePropMatcher, OptionMatcher LobSegnameOrLobParametersPropMatcher)
      {
         return new MatcherProcessor.OraVarrayStorageClauseMatcher(SecureOrBasicFilePropMatcher, LobSegnameOrLobParametersPropMatcher);
      }

      public virtual IMatcher CreateOraVarrayStorageLobSegmentMatcher(OptionMatcher SegmentNamePropMatcher, IMatcher LobStorageParametersPropMatcher)
      {
         return new MatcherProcessor.OraVarrayStorageLobSegmentMatcher(SegmentNamePropMatcher, LobStorageParametersPropMatcher);
      }

      /// <summary>
      /// Four children: three OptionMatcher arguments around one IMatcher for the column name. Only
      /// the IMatcher slot is checked by type against the others.
      /// </summary>
      public virtual IMatcher CreateOraXMLTypeColumnPropertiesMatcher(OptionMatcher ColumnPropMatcher, IMatcher ColumnNamePropMatcher, OptionMatcher XMLTypeStoragePropMatcher, OptionMatcher XMLSchemaSpecPropMatcher)
      {
         return new MatcherProcessor.OraXMLTypeColumnPropertiesMatcher(ColumnPropMatcher, ColumnNamePropMatcher, XMLTypeStoragePropMatcher, XMLSchemaSpecPropMatcher);
      }

      public virtual IMatcher CreateOraXMLTypeStorageMatcher(ChoiceMatcher StoreOptionsPropMatcher)
      {
         return new MatcherProcessor.OraXMLTypeStorageMatcher(StoreOptionsPropMatcher);
      }

      /// <summary>
      /// Forwards one IMatcher child that stands for the subquery part. It is not restricted to any
      /// particular matcher kind.
      /// </summary>
      public virtual IMatcher CreateOraAsSubqueryMatcher(IMatcher TableSubqueryPropMatcher)
      {
         return new MatcherProcessor.OraAsSubqueryMatcher(TableSubqueryPropMatcher);
      }

      public virtual IMatcher CreateOraFlashbackArchiveClauseMatcher(OptionMatcher NoPropMatcher, OptionMatcher NamePropMatcher)
      {
         return new MatcherProcessor.OraFlashbackArchiveClauseMatcher(NoPropMatcher, NamePropMatcher);
      }

      public virtual IMatcher CreateOraForExchangeOrSubqueryMatcher(ChoiceMatcher ItemPropMatcher)
      {
         return new MatcherProcessor.OraForExchangeOrSubqueryMatcher(ItemPropMatcher);
      }

      /// <summary>
      /// The first and third children are OptionMatcher instances with a SqlClause sequence between
      /// them. Passing the two options in the wrong order still compiles.
      /// </summary>
      public virtual IMatcher CreateOraPhysicalAndTablePropertiesMatcher(OptionMatcher PhysicalPropertiesStartPropMatcher, ISeqMatcher<SqlClause> PropertiesPropMatcher, OptionMatcher ExchangeOrSubqueryPropMatcher)
      {
         return new MatcherProcessor.OraPhysicalAndTablePropertiesMatcher(PhysicalPropertiesStartPropMatcher, PropertiesPropMatcher, ExchangeOrSubqueryPropMatcher);
      }

      /// <summary>
      /// A leaf matcher. Like every parameterless method here, it shares nothing between calls.
      /// </summary>
      public virtual IMatcher CreateOraRowArchivalMatcher()
      {
         return new MatcherProcessor.OraRowArchivalMatcher();
      }

      public virtual IMatcher CreateOraRowMovementClauseMatcher(IMatcher StatePropMatcher)
      {
         return new MatcherProcessor.OraRowMovementClauseMatcher(StatePropMatcher);
      }

      /// <summary>
      /// The sequence is typed by ISqlStatement, the same element type used for the statement
      /// sequences in CreateOraDollarElsifMatcher and CreateOraDollarIfStatementMatcher.
      /// </summary>
      public virtual IMatcher CreateOraDollarElseMatcher(ISeqMatcher<ISqlStatement> StatementsPropMatcher)
      {
         return new MatcherProcessor.OraDollarElseMatcher(StatementsPropMatcher);
      }

      public virtual IMatcher CreateOraDollarElsifMatcher(IMatcher ConditionalExpressionPropMatcher, ISeqMatcher<ISqlStatement> StatementsPropMatcher)
      {
         return new MatcherProcessor.OraDollarElsifMatcher(ConditionalExpressionPropMatcher, StatementsPropMatcher);
      }

      /// <summary>
      /// The elsif sequence is typed by OraDollarIfPackageItemElsif, a different element type from
      /// the OraDollarElsif used by CreateOraDollarIfStatementMatcher, so the two elsif sequence
      /// matchers cannot be exchanged.
      /// </summary>
      public virtual IMatcher CreateOraDollarIfPackageItemMatcher(IMatcher ConditionalExpressionPropMatcher, ISeqMatcher<ISqlDeclarationItem> ItemsPropMatcher, ISeqMatcher<OraDollarIfPackageItemElsif> ElsIfPropMatcher, OptionMatcher ElsePropMatcher)
      {
         return new MatcherProcessor.OraDollarIfPackageItemMatcher(ConditionalExpressionPropMatcher, ItemsPropMatcher, ElsIfPropMatcher, ElsePropMatcher);
      }

      public virtual IMatcher CreateOraDollarIfPackageItemElseMatcher(ISeqMatcher<ISqlDeclarationItem> ItemsPropMatcher)
      {
         return new MatcherProcessor.OraDollarIfPackageItemElseMatcher(ItemsPropMatcher);
      }

      /// <summary>
      /// Builds a single elsif node from a condition IMatcher and a declaration-item sequence. The
      /// parent method above receives these nodes through a sequence typed by
      /// OraDollarIfPackageItemElsif.
      /// </summary>
      public virtual IMatcher CreateOraDollarIfPackageItemElsifMatcher(IMatcher ConditionalExpressionPropMatcher, ISeqMatcher<ISqlDeclarationItem> ItemsPropMatcher)
      {
         return new MatcherProcessor.OraDollarIfPackageItemElsifMatcher(ConditionalExpressionPropMatcher, ItemsPropMatcher);
      }

      /// <summary>
      /// Three children: a condition IMatcher, a sequence typed by IOraPropertyClause, and an else
      /// OptionMatcher.
      /// </summary>
      public virtual IMatcher CreateOraDollarIfPropertyClauseMatcher(IMatcher ConditionalExpressionPropMatcher, ISeqMatcher<IOraPropertyClause> ThenPropertiesPropMatcher, OptionMatcher ElsePropMatcher)
      {
         return new MatcherProcessor.OraDollarIfPropertyClauseMatcher(ConditionalExpressionPropMatcher, ThenPropertiesPropMatcher, ElsePropMatcher);
      }

      public virtual IMatcher CreateOraDollarIfPropertyElseMatcher(ISeqMatcher<IOraPropertyClause> PropertiesPropMatcher)
      {
         return new MatcherProcessor.OraDollarIfPropertyElseMatcher(PropertiesPropMatcher);
      }

      /// <summary>
      /// Same four-part shape as CreateOraDollarIfPackageItemMatcher, but its sequences are typed
      /// by ISqlStatement and OraDollarElsif.
      /// </summary>
      public virtual IMatcher CreateOraDollarIfStatementMatcher(IMatcher ConditionalExpressionPropMatcher, ISeqMatcher<ISqlStatement> StatementsPropMatcher, ISeqMatcher<OraDollarElsif> ElsIfPropMatcher, OptionMatcher ElsePropMatcher)
      {
         return new MatcherProcessor.OraDollarIfStatementMatcher(ConditionalExpressionPropMatcher, StatementsPropMatcher, ElsIfPropMatcher, ElsePropMatcher);
      }

      /// <summary>
      /// The sequence is typed by OraRefreshElement, so only a sequence matcher over that element
      /// type is accepted here.
      /// </summary>
      public virtual IMatcher CreateOraMaterializedViewRefreshMatcher(ISeqMatcher<OraRefreshElement> RefreshElementsPropMatcher)
      {
         return new MatcherProcessor.OraMaterializedViewRefreshMatcher(RefreshElementsPropMatcher);
      }

      /// <summary>
      /// A leaf. CreateOraRefreshMethodMatcher and CreateOraRefreshNextMatcher below each take one
      /// IMatcher child instead.
      /// </summary>
      public virtual IMatcher CreateOraNeverRefreshMatcher()
      {
         return new MatcherProcessor.OraNeverRefreshMatcher();
      }

      public virtual IMatcher CreateOraRefreshMethodMatcher(IMatcher KeywordPropMatcher)
      {
         return new MatcherProcessor.OraRefreshMethodMatcher(KeywordPropMatcher);
      }

      /// <summary>
      /// The last factory method here. It forwards one IMatcher child for the date part, unchanged,
      /// to OraRefreshNextMatcher.
      /// </summary>
      public virtual IMatcher CreateOraRefreshNextMatcher(IMatcher DatePropMatcher)
      {
         return new MatcherProcessor.OraRefreshNextMatcher(DatePropMatcher);
      }
   }
}
