/*
 * Builds matcher objects for Oracle-specific syntax-tree node types, one virtual factory method
 * per node type, as part of the partial ASTMatcherFactory class. Each method takes the
 * sub-matchers for that node's properties and passes them straight into the constructor of the
 * nested MatcherProcessor class with the same name, in the same order, without checking or
 * changing them. The methods keep no state and share none, so they can be called in any order.
 * Composite matchers are built bottom-up: a caller first builds the sub-matchers, then hands them
 * to the method for the enclosing node. Because every method is virtual, a subclass can substitute
 * its own matcher for any single node type.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;


///
/// ORACLE
///

namespace Miberia.Ora.Sql.Ast.AMG
{
    public partial class ASTMatcherFactory
    {
        /// <summary>
        /// ByPropMatcher and ValuePropMatcher are both OptionMatcher, so swapping them at a call
        /// site still compiles; only their position decides which constructor parameter each one
        /// fills. The sequence argument is typed to OraExprAsIdentifier, so the compiler rejects a
        /// sequence matcher built for any other element type.
        /// </summary>
        public virtual IMatcher CreateOraXMLPassingClauseMatcher(OptionMatcher ByPropMatcher, OptionMatcher ValuePropMatcher, ISeqMatcher<OraExprAsIdentifier> ExpressionsSequencePropMatcher)
        {
            // A new matcher is allocated on every call and nothing is cached, so two calls with
            // the same arguments return two distinct objects.
            return new MatcherProcessor.OraXMLPassingClauseMatcher(ByPropMatcher, ValuePropMatcher, ExpressionsSequencePropMatcher);
        }
        

        /// <summary>
        /// TargetPropMatcher is a plain IMatcher, while the comma and value-expression matchers are
        /// both OptionMatcher. Those two are interchangeable to the compiler, so their order here
        /// must match the constructor's order.
        /// </summary>
        public virtual IMatcher CreateOraXmlPiMatcher(IMatcher TargetPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher ValueExprPropMatcher)
        {
            return new MatcherProcessor.OraXmlPiMatcher(TargetPropMatcher, CommaPropMatcher, ValueExprPropMatcher);
        }
        

        /// <summary>
        /// The first two parameters are both IMatcher and the last two are both OptionMatcher, so
        /// within each pair an argument mix-up compiles cleanly. The matchers returned by the
        /// AsType and Indent factories below are typed as IMatcher. C# has no implicit conversion
        /// from an interface type, so the caller must turn them into OptionMatcher values before
        /// passing them here.
        /// </summary>
        public virtual IMatcher CreateOraXmlSerializeMatcher(IMatcher DocumentContentPropMatcher, IMatcher ValueExprPropMatcher, OptionMatcher AsTypePropMatcher, OptionMatcher IndentPropMatcher)
        {
            return new MatcherProcessor.OraXmlSerializeMatcher(DocumentContentPropMatcher, ValueExprPropMatcher, AsTypePropMatcher, IndentPropMatcher);
        }
        

        /// <summary>
        /// Wraps one data-type matcher. Its IMatcher result feeds the enclosing serialize matcher
        /// only through the OptionMatcher-typed AsTypePropMatcher, after the caller has converted
        /// it.
        /// </summary>
        public virtual IMatcher CreateOraXmlSerializeAsTypeMatcher(IMatcher DataTypePropMatcher)
        {
            return new MatcherProcessor.OraXmlSerializeAsTypeMatcher(DataTypePropMatcher);
        }
        

        /// <summary>
        /// Both parameters are OptionMatcher. SizeAssignPropMatcher is typically built from the
        /// matcher returned by CreateOraXmlSerializeSizeAssignMatcher, converted by the caller to
        /// OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateOraXmlSerializeIndentMatcher(OptionMatcher NoPropMatcher, OptionMatcher SizeAssignPropMatcher)
        {
            return new MatcherProcessor.OraXmlSerializeIndentMatcher(NoPropMatcher, SizeAssignPropMatcher);
        }
        

        public virtual IMatcher CreateOraXmlSerializeSizeAssignMatcher(IMatcher SizeValuePropMatcher)
        {
            return new MatcherProcessor.OraXmlSerializeSizeAssignMatcher(SizeValuePropMatcher);
        }
        

        /// <summary>
        /// Of the single-parameter wrappers in this class, some take an OptionMatcher, some a
        /// ChoiceMatcher and some a plain IMatcher. The declared type fixes which kind a caller
        /// must supply, and an IMatcher cannot be passed where OptionMatcher or ChoiceMatcher is
        /// declared without a conversion.
        /// </summary>
        public virtual IMatcher CreateOraAddPolicyClauseMatcher(OptionMatcher PolicyClausePropMatcher)
        {
            return new MatcherProcessor.OraAddPolicyClauseMatcher(PolicyClausePropMatcher);
        }
        

        /// <summary>
        /// Takes a ChoiceMatcher, so a plain IMatcher from another factory method cannot be passed
        /// here directly.
        /// </summary>
        public virtual IMatcher CreateOraAdvancedIndexCompressionMatcher(ChoiceMatcher CompressPropMatcher)
        {
            return new MatcherProcessor.OraAdvancedIndexCompressionMatcher(CompressPropMatcher);
        }
        

        /// <summary>
        /// Has six parameters: two distinct sequence element types, OraNameOrAliasWithIndexExpr and
        /// OraNameWithAlias, plus a SqlClause sequence. Because the generic arguments differ, the
        /// compiler catches a swap between those sequence matchers. It does not catch a swap
        /// between TableNamePropMatcher and WhereConditionPropMatcher, which are both IMatcher.
        /// </summary>
        public virtual IMatcher CreateOraBitmapJoinIndexClauseMatcher(IMatcher TableNamePropMatcher, ISeqMatcher<OraNameOrAliasWithIndexExpr> BitmapJoinIndexClauseSeqPropMatcher, ISeqMatcher<OraNameWithAlias> NameWithAliaSequencePropMatcher, IMatcher WhereConditionPropMatcher, OptionMatcher LocalPartitionedIndexPropMatcher, ISeqMatcher<SqlClause> IndexAttributesPropMatcher)
        {
            return new MatcherProcessor.OraBitmapJoinIndexClauseMatcher(TableNamePropMatcher, BitmapJoinIndexClauseSeqPropMatcher, NameWithAliaSequencePropMatcher, WhereConditionPropMatcher, LocalPartitionedIndexPropMatcher, IndexAttributesPropMatcher);
        }
        

        /// <summary>
        /// IndexAttributesPropMatcher has the same ISeqMatcher&lt;SqlClause&gt; type as the one in
        /// the bitmap join index factory above, so one attribute sequence matcher instance can be
        /// passed to either method.
        /// </summary>
        public virtual IMatcher CreateOraClusterIndexClauseMatcher(IMatcher ClusterNamePropMatcher, ISeqMatcher<SqlClause> IndexAttributesPropMatcher)
        {
            return new MatcherProcessor.OraClusterIndexClauseMatcher(ClusterNamePropMatcher, IndexAttributesPropMatcher);
        }
        

        public virtual IMatcher CreateOraCompressAdvancedMatcher(IMatcher HighOrLowPropMatcher)
        {
            return new MatcherProcessor.OraCompressAdvancedMatcher(HighOrLowPropMatcher);
        }
        

        public virtual IMatcher CreateOraConditionClauseMatcher(ChoiceMatcher ConditionClauseChoicePropMatcher)
        {
            return new MatcherProcessor.OraConditionClauseMatcher(ConditionClauseChoicePropMatcher);
        }
        

        public virtual IMatcher CreateOraCreateIndexPropertiesMatcher(IMatcher KeywPropMatcher)
        {
            return new MatcherProcessor.OraCreateIndexPropertiesMatcher(KeywPropMatcher);
        }
        

        /// <summary>
        /// The index options sequence is typed to the interface ISqlCreateIndexOption rather than a
        /// concrete class. The three leading OptionMatcher parameters are interchangeable to the
        /// compiler, so their order must follow Properties, IndexName, Ilm.
        /// </summary>
        public virtual IMatcher CreateOraCreateIndexStatementMatcher(OptionMatcher PropertiesPropMatcher, OptionMatcher IndexNamePropMatcher, OptionMatcher IlmPropMatcher, IMatcher IndexDefinitionPropMatcher, ISeqMatcher<ISqlCreateIndexOption> IndexOptionPropMatcher)
        {
            return new MatcherProcessor.OraCreateIndexStatementMatcher(PropertiesPropMatcher, IndexNamePropMatcher, IlmPropMatcher, IndexDefinitionPropMatcher, IndexOptionPropMatcher);
        }
        

        public virtual IMatcher CreateOraDeferredImmediateInvalidationMatcher(IMatcher ImmediateOrDeferredPropMatcher)
        {
            return new MatcherProcessor.OraDeferredImmediateInvalidationMatcher(ImmediateOrDeferredPropMatcher);
        }
        

        public virtual IMatcher CreateOraDeleteOrEnableOrDisablePolicyMatcher(IMatcher KeywPropMatcher, IMatcher PolicyNamePropMatcher)
        {
            return new MatcherProcessor.OraDeleteOrEnableOrDisablePolicyMatcher(KeywPropMatcher, PolicyNamePropMatcher);
        }
        

        public virtual IMatcher CreateOraIndexCompressionMatcher(ChoiceMatcher CompressionPropMatcher)
        {
            return new MatcherProcessor.OraIndexCompressionMatcher(CompressionPropMatcher);
        }
        

        public virtual IMatcher CreateOraIndexSubpartitionClauseMatcher(ChoiceMatcher StoreInOrPartitionSequencePropMatcher)
        {
            return new MatcherProcessor.OraIndexSubpartitionClauseMatcher(StoreInOrPartitionSequencePropMatcher);
        }
        

        /// <summary>
        /// The left and right parenthesis matchers are both OptionMatcher and sit on either side of
        /// the parameter-sequence matcher. Reversing the outer two would still compile, so the
        /// positions must be kept exactly.
        /// </summary>
        public virtual IMatcher CreateOraLocalDomainIndexClauseMatcher(OptionMatcher LparPropMatcher, OptionMatcher PartitionODCIParametersSeqPropMatcher, OptionMatcher RparPropMatcher)
        {
            return new MatcherProcessor.OraLocalDomainIndexClauseMatcher(LparPropMatcher, PartitionODCIParametersSeqPropMatcher, RparPropMatcher);
        }
        

        public virtual IMatcher CreateOraLocalPartitionedIndexMatcher(OptionMatcher PartitionedTablePropMatcher)
        {
            return new MatcherProcessor.OraLocalPartitionedIndexMatcher(PartitionedTablePropMatcher);
        }
        

        /// <summary>
        /// Same shape as the local domain index factory: three OptionMatcher values in positional
        /// order, with the parameter name ParitionXMLIndexParametersClauseSeqPropMatcher passed
        /// through unchanged.
        /// </summary>
        public virtual IMatcher CreateOraLocalXMLIndexClauseMatcher(OptionMatcher LparPropMatcher, OptionMatcher ParitionXMLIndexParametersClauseSeqPropMatcher, OptionMatcher RparPropMatcher)
        {
            return new MatcherProcessor.OraLocalXMLIndexClauseMatcher(LparPropMatcher, ParitionXMLIndexParametersClauseSeqPropMatcher, RparPropMatcher);
        }
        

        /// <summary>
        /// NameOrAliasPropMatcher is optional-typed and IndexExprPropMatcher is plain IMatcher. The
        /// result is a candidate element matcher for the OraNameOrAliasWithIndexExpr sequence in
        /// the bitmap join index factory, once the caller wraps it in an ISeqMatcher.
        /// </summary>
        public virtual IMatcher CreateOraNameOrAliasWithIndexExprMatcher(OptionMatcher NameOrAliasPropMatcher, IMatcher IndexExprPropMatcher)
        {
            return new MatcherProcessor.OraNameOrAliasWithIndexExprMatcher(NameOrAliasPropMatcher, IndexExprPropMatcher);
        }
        

        public virtual IMatcher CreateOraNameWithAliasMatcher(IMatcher TableNamePropMatcher, OptionMatcher AliasPropMatcher)
        {
            return new MatcherProcessor.OraNameWithAliasMatcher(TableNamePropMatcher, AliasPropMatcher);
        }
        

        public virtual IMatcher CreateOraOnCompPartitionedTableMatcher(OptionMatcher StoreInPropMatcher, IMatcher PartitionSequencePropMatcher)
        {
            return new MatcherProcessor.OraOnCompPartitionedTableMatcher(StoreInPropMatcher, PartitionSequencePropMatcher);
        }
        

        public virtual IMatcher CreateOraOnHashPartitionedTableMatcher(ChoiceMatcher ListOrRangePartitionSequencePropMatcher)
        {
            return new MatcherProcessor.OraOnHashPartitionedTableMatcher(ListOrRangePartitionSequencePropMatcher);
        }
        

        /// <summary>
        /// The partitioned-table item, partition item and subpartition item factories share an
        /// identical signature (OptionMatcher, IMatcher). Calling the wrong one of the three
        /// compiles silently and yields a matcher of a different MatcherProcessor type.
        /// </summary>
        public virtual IMatcher CreateOraOnPartitionedTableItemMatcher(OptionMatcher IdentPropMatcher, IMatcher PartitionDescriptionPropMatcher)
        {
            return new MatcherProcessor.OraOnPartitionedTableItemMatcher(IdentPropMatcher, PartitionDescriptionPropMatcher);
        }
        

        /// <summary>
        /// Both segment-attribute sequences have the element type OraSegmentAttrOrIndexCompression.
        /// The leading and trailing sequences can therefore be swapped without a compile error, and
        /// position alone tells the constructor which is which.
        /// </summary>
        public virtual IMatcher CreateOraOnPartitionedTableItemDescriptionMatcher(ISeqMatcher<OraSegmentAttrOrIndexCompression> SegmentAttrOrIndexCompressionSequencePropMatcher, OptionMatcher UsableOrUnsablePropMatcher, ISeqMatcher<OraSegmentAttrOrIndexCompression> TrailingSegmentAttrOrIndexCompressionSequencePropMatcher, OptionMatcher IndexSubpartitionClausePropMatcher)
        {
            return new MatcherProcessor.OraOnPartitionedTableItemDescriptionMatcher(SegmentAttrOrIndexCompressionSequencePropMatcher, UsableOrUnsablePropMatcher, TrailingSegmentAttrOrIndexCompressionSequencePropMatcher, IndexSubpartitionClausePropMatcher);
        }
        

        public virtual IMatcher CreateOraOnPartitionedTablePartitionItemMatcher(OptionMatcher IdentPropMatcher, IMatcher PartitionDescriptionPropMatcher)
        {
            return new MatcherProcessor.OraOnPartitionedTablePartitionItemMatcher(IdentPropMatcher, PartitionDescriptionPropMatcher);
        }
        

        /// <summary>
        /// Takes only a sequence typed to OraOnPartitionedTableItem. Item matchers from the
        /// factories above return IMatcher, so the caller must collect them into an ISeqMatcher of
        /// that element type first.
        /// </summary>
        public virtual IMatcher CreateOraOnPartitionedTableSequenceMatcher(ISeqMatcher<OraOnPartitionedTableItem> ItemsPropMatcher)
        {
            return new MatcherProcessor.OraOnPartitionedTableSequenceMatcher(ItemsPropMatcher);
        }
        

        public virtual IMatcher CreateOraOnPartitionedTableSubpartitionItemMatcher(OptionMatcher IdentPropMatcher, IMatcher PartitionDescriptionPropMatcher)
        {
            return new MatcherProcessor.OraOnPartitionedTableSubpartitionItemMatcher(IdentPropMatcher, PartitionDescriptionPropMatcher);
        }
        

        public virtual IMatcher CreateOraOnPlSqlFunctionNameMatcher(IMatcher PlSqlFunctionNamePropMatcher)
        {
            return new MatcherProcessor.OraOnPlSqlFunctionNameMatcher(PlSqlFunctionNamePropMatcher);
        }
        

        public virtual IMatcher CreateOraOnRangeOrListPartitionedTableMatcher(IMatcher ListOrRangePartitionSequencePropMatcher)
        {
            return new MatcherProcessor.OraOnRangeOrListPartitionedTableMatcher(ListOrRangePartitionSequencePropMatcher);
        }
        

        public virtual IMatcher CreateOraOptimizeClauseMatcher(IMatcher ConditionClausePropMatcher)
        {
            return new MatcherProcessor.OraOptimizeClauseMatcher(ConditionClausePropMatcher);
        }
        

        public virtual IMatcher CreateOraPolicyClauseMatcher(ChoiceMatcher PolicyClauseChoicePropMatcher)
        {
            return new MatcherProcessor.OraPolicyClauseMatcher(PolicyClauseChoicePropMatcher);
        }
        

        public virtual IMatcher CreateOraSegmentAttrOrIndexCompressionMatcher(ChoiceMatcher SegmentAttrOrIndexCompressionPropMatcher)
        {
            return new MatcherProcessor.OraSegmentAttrOrIndexCompressionMatcher(SegmentAttrOrIndexCompressionPropMatcher);
        }
        

        /// <summary>
        /// Six parameters, four of them OptionMatcher: alias, left parenthesis, right parenthesis
        /// and properties. Every permutation of those four compiles, so argument order must follow
        /// this signature exactly. ElementListPropMatcher is the only one typed to SqlIndexElement.
        /// </summary>
        public virtual IMatcher CreateOraTableIndexClauseMatcher(IMatcher TableNamePropMatcher, OptionMatcher AliasPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlIndexElement> ElementListPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher PropertiesPropMatcher)
        {
            return new MatcherProcessor.OraTableIndexClauseMatcher(TableNamePropMatcher, AliasPropMatcher, LparPropMatcher, ElementListPropMatcher, RparPropMatcher, PropertiesPropMatcher);
        }
        

        /// <summary>
        /// Has no sub-matchers to configure. Each call still allocates a new instance, and an
        /// override can return a different matcher.
        /// </summary>
        public virtual IMatcher CreateOraTieringClauseMatcher()
        {
            return new MatcherProcessor.OraTieringClauseMatcher();
        }
        

        /// <summary>
        /// KeywPropMatcher and Keyw2PropMatcher are both IMatcher, and NoPropMatcher sits between
        /// them. The positions of the first keyword, the optional one and the second keyword must
        /// be kept.
        /// </summary>
        public virtual IMatcher CreateOraTrackingStatisticsClauseMatcher(IMatcher TimeIntervalPropMatcher, IMatcher KeywPropMatcher, OptionMatcher NoPropMatcher, IMatcher Keyw2PropMatcher)
        {
            return new MatcherProcessor.OraTrackingStatisticsClauseMatcher(TimeIntervalPropMatcher, KeywPropMatcher, NoPropMatcher, Keyw2PropMatcher);
        }
        

        public virtual IMatcher CreateOraUsableUnusableOptionMatcher(IMatcher KeywordPropMatcher)
        {
            return new MatcherProcessor.OraUsableUnusableOptionMatcher(KeywordPropMatcher);
        }
        

        public virtual IMatcher CreateOraMergeInsertRecordBodyMatcher(IMatcher ExprPropMatcher)
        {
            return new MatcherProcessor.OraMergeInsertRecordBodyMatcher(ExprPropMatcher);
        }
        

        /// <summary>
        /// The left and right matchers are both IMatcher, so reversing them compiles. The
        /// constructor receives them in the order Left, Right.
        /// </summary>
        public virtual IMatcher CreateOraAtDbLinkNameMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new MatcherProcessor.OraAtDbLinkNameMatcher(LeftPropMatcher, RightPropMatcher);
        }
        

        public virtual IMatcher CreateOraAggregateClauseMatcher(IMatcher ImplementationTypePropMatcher)
        {
            return new MatcherProcessor.OraAggregateClauseMatcher(ImplementationTypePropMatcher);
        }
        

        public virtual IMatcher CreateOraArrobaDblinkMatcher(IMatcher DblinkPropMatcher)
        {
            return new MatcherProcessor.OraArrobaDblinkMatcher(DblinkPropMatcher);
        }
        

        public virtual IMatcher CreateOraArrobaDblinkOrPartitionMatcher(ChoiceMatcher ArrobaDblinkOrPartitionPropMatcher)
        {
            return new MatcherProcessor.OraArrobaDblinkOrPartitionMatcher(ArrobaDblinkOrPartitionPropMatcher);
        }
        

        /// <summary>
        /// The first parameter is named AasPropMatcher and is optional-typed, while
        /// AliasPropMatcher is required-typed IMatcher.
        /// </summary>
        public virtual IMatcher CreateOraAsAliasMatcher(OptionMatcher AasPropMatcher, IMatcher AliasPropMatcher)
        {
            return new MatcherProcessor.OraAsAliasMatcher(AasPropMatcher, AliasPropMatcher);
        }
        

        public virtual IMatcher CreateOraByDefaultMatcher(OptionMatcher OnNullPropMatcher)
        {
            return new MatcherProcessor.OraByDefaultMatcher(OnNullPropMatcher);
        }
        

        /// <summary>
        /// One of several parameterless factories in this class (with tiering clause, check option
        /// and current edition). Each returns a fresh matcher holding no sub-matchers.
        /// </summary>
        public virtual IMatcher CreateOraByReferenceMatcher()
        {
            return new MatcherProcessor.OraByReferenceMatcher();
        }
        

        public virtual IMatcher CreateOraCheckOptionMatcher()
        {
            return new MatcherProcessor.OraCheckOptionMatcher();
        }
        

        public virtual IMatcher CreateOraCollateMatcher(IMatcher CollationNamePropMatcher)
        {
            return new MatcherProcessor.OraCollateMatcher(CollationNamePropMatcher);
        }
        

        public virtual IMatcher CreateOraCollationMatcher(IMatcher CollationNamePropMatcher)
        {
            return new MatcherProcessor.OraCollationMatcher(CollationNamePropMatcher);
        }
        

        /// <summary>
        /// The first parameter is a required IMatcher and the second an OptionMatcher, so the
        /// compiler rejects a swap unless the first argument is itself declared as OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateOraColumnCompressForTypeMatcher(IMatcher ForCompressKeywordCKeywordPropMatcher, OptionMatcher HighOrLowKeywPropMatcher)
        {
            return new MatcherProcessor.OraColumnCompressForTypeMatcher(ForCompressKeywordCKeywordPropMatcher, HighOrLowKeywPropMatcher);
        }
        

        public virtual IMatcher CreateOraColumnCompressRowLevelLockingMatcher(OptionMatcher NoPropMatcher)
        {
            return new MatcherProcessor.OraColumnCompressRowLevelLockingMatcher(NoPropMatcher);
        }
        

        public virtual IMatcher CreateOraCommentClauseMatcher(IMatcher LiteralPropMatcher)
        {
            return new MatcherProcessor.OraCommentClauseMatcher(LiteralPropMatcher);
        }
        

        /// <summary>
        /// All three parameters are OptionMatcher, so any permutation compiles. BodyPropMatcher is
        /// typically fed from the IMatcher returned by CreateOraCommitBodyMatcher, which the caller
        /// must first convert to OptionMatcher.
        /// </summary>
        public virtual IMatcher CreateOraCommitMatcher(OptionMatcher WorkTransactionPropMatcher, OptionMatcher AndChainPropMatcher, OptionMatcher BodyPropMatcher)
        {
            return new MatcherProcessor.OraCommitMatcher(WorkTransactionPropMatcher, AndChainPropMatcher, BodyPropMatcher);
        }
        

        /// <summary>
        /// Takes a ChoiceMatcher whose alternatives are supplied by the caller; this method only
        /// forwards it.
        /// </summary>
        public virtual IMatcher CreateOraCommitBodyMatcher(ChoiceMatcher ClausePropMatcher)
        {
            return new MatcherProcessor.OraCommitBodyMatcher(ClausePropMatcher);
        }
        

        /// <summary>
        /// Comment and write matchers are both OptionMatcher, so their order here is not checked by
        /// the compiler.
        /// </summary>
        public virtual IMatcher CreateOraCommitCommentWriteClauseMatcher(OptionMatcher CommentPropMatcher, OptionMatcher WritePropMatcher)
        {
            return new MatcherProcessor.OraCommitCommentWriteClauseMatcher(CommentPropMatcher, WritePropMatcher);
        }
        

        /// <summary>
        /// StringPropMatcher is required-typed and IntegerPropMatcher optional-typed, passed in
        /// that order.
        /// </summary>
        public virtual IMatcher CreateOraCommitForceClauseMatcher(IMatcher StringPropMatcher, OptionMatcher IntegerPropMatcher)
        {
            return new MatcherProcessor.OraCommitForceClauseMatcher(StringPropMatcher, IntegerPropMatcher);
        }
        

        public virtual IMatcher CreateOraCommonSequenceMatcher(IMatcher KeywordPropMatcher)
        {
            return new MatcherProcessor.OraCommonSequenceMatcher(KeywordPropMatcher);
        }
        

        /// <summary>
        /// Both keyword matchers are IMatcher, so KeywordPropMatcher and ExtendKeywordPropMatcher
        /// can be swapped without a compile error.
        /// </summary>
        public virtual IMatcher CreateOraCommonSequenceScaleShardOptionMatcher(IMatcher KeywordPropMatcher, IMatcher ExtendKeywordPropMatcher)
        {
            return new MatcherProcessor.OraCommonSequenceScaleShardOptionMatcher(KeywordPropMatcher, ExtendKeywordPropMatcher);
        }
        

        public virtual IMatcher CreateOraConditionalExpressionMatcher(IMatcher ConditionalExpressionPropMatcher)
        {
            return new MatcherProcessor.OraConditionalExpressionMatcher(ConditionalExpressionPropMatcher);
        }
        

        public virtual IMatcher CreateOraConnectByRootMatcher(IMatcher ExpressionPropMatcher)
        {
            return new MatcherProcessor.OraConnectByRootMatcher(ExpressionPropMatcher);
        }
        

        public virtual IMatcher CreateOraConnectToClauseMatcher(ChoiceMatcher UserPropMatcher)
        {
            return new MatcherProcessor.OraConnectToClauseMatcher(UserPropMatcher);
        }
        

        public virtual IMatcher CreateOraConstraintsOptionsMatcher(ChoiceMatcher ConstraintsPropMatcher)
        {
            return new MatcherProcessor.OraConstraintsOptionsMatcher(ConstraintsPropMatcher);
        }
        

        /// <summary>
        /// The shared and public matchers are both OptionMatcher and come before the required link
        /// matcher. The property list is typed to OraDbLinkProperty, whose element matchers can
        /// come from CreateOraDbLinkPropertyMatcher once the caller gathers them into an
        /// ISeqMatcher.
        /// </summary>
        public virtual IMatcher CreateOraCreateDatabaseLinkMatcher(OptionMatcher SharedPropMatcher, OptionMatcher PublicPropMatcher, IMatcher DbLinkPropMatcher, ISeqMatcher<OraDbLinkProperty> PropertiesPropMatcher, OptionMatcher UsingClausePropMatcher)
        {
            return new MatcherProcessor.OraCreateDatabaseLinkMatcher(SharedPropMatcher, PublicPropMatcher, DbLinkPropMatcher, PropertiesPropMatcher, UsingClausePropMatcher);
        }
        

        /// <summary>
        /// Six parameters: four OptionMatcher (or-replace, non-editionable keyword, public,
        /// sharing) and two IMatcher (synonym name, object name). Swapping SynonymNamePropMatcher
        /// and ObjectNamePropMatcher compiles, so their order must match the constructor.
        /// </summary>
        public virtual IMatcher CreateOraCreateSynonymMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher NonEditionableKeywordPropMatcher, OptionMatcher PublicPropMatcher, IMatcher SynonymNamePropMatcher, OptionMatcher SharingPropMatcher, IMatcher ObjectNamePropMatcher)
        {
            return new MatcherProcessor.OraCreateSynonymMatcher(OrReplacePropMatcher, NonEditionableKeywordPropMatcher, PublicPropMatcher, SynonymNamePropMatcher, SharingPropMatcher, ObjectNamePropMatcher);
        }
        

        public virtual IMatcher CreateOraCurrentEditionMatcher()
        {
            return new MatcherProcessor.OraCurrentEditionMatcher();
        }
        

        public virtual IMatcher CreateOraDataBaseLinkRefMatcher(IMatcher NamePropMatcher, OptionMatcher DblinkPropMatcher)
        {
            return new MatcherProcessor.OraDataBaseLinkRefMatcher(NamePropMatcher, DblinkPropMatcher);
        }
        

        /// <summary>
        /// Both parameters are IMatcher. The factory only forwards IdentifiedByPasswordPropMatcher
        /// to the constructor and does not inspect it.
        /// </summary>
        public virtual IMatcher CreateOraDbLinkAuthenticationClauseMatcher(IMatcher UserNamePropMatcher, IMatcher IdentifiedByPasswordPropMatcher)
        {
            return new MatcherProcessor.OraDbLinkAuthenticationClauseMatcher(UserNamePropMatcher, IdentifiedByPasswordPropMatcher);
        }
        

        public virtual IMatcher CreateOraDbLinkPropertyMatcher(ChoiceMatcher PropertyPropMatcher)
        {
            return new MatcherProcessor.OraDbLinkPropertyMatcher(PropertyPropMatcher);
        }
        

        /// <summary>
        /// The parameter name CollattionPropMatcher is passed through as is. The collate and
        /// collation factories above both take a single IMatcher, so a call to the wrong one
        /// compiles and returns a different matcher type.
        /// </summary>
        public virtual IMatcher CreateOraDefaultCollationClauseMatcher(IMatcher CollattionPropMatcher)
        {
            return new MatcherProcessor.OraDefaultCollationClauseMatcher(CollattionPropMatcher);
        }
        

        /// <summary>
        /// Five OptionMatcher parameters in the order from, where, using, returning, error logging.
        /// Any reordering compiles, so the call order must follow this signature.
        /// </summary>
        public virtual IMatcher CreateOraDeleteStatementMatcher(OptionMatcher FromClausePropMatcher, OptionMatcher WherePropMatcher, OptionMatcher UsingPropMatcher, OptionMatcher ReturningClausePropMatcher, OptionMatcher ErrorLoggingPropMatcher)
        {
            return new MatcherProcessor.OraDeleteStatementMatcher(FromClausePropMatcher, WherePropMatcher, UsingPropMatcher, ReturningClausePropMatcher, ErrorLoggingPropMatcher);
        }
        

        /// <summary>
        /// IndexTypeNamePropMatcher is the only required-typed parameter. The three OptionMatcher
        /// values after it, including ParallerlClausePropMatcher, are matched to the constructor
        /// only by position.
        /// </summary>
        public virtual IMatcher CreateOraDomainIndexClauseMatcher(IMatcher IndexTypeNamePropMatcher, OptionMatcher LocalDomainIndexClausePropMatcher, OptionMatcher ParallerlClausePropMatcher, OptionMatcher ODCIParametersPropMatcher)
        {
            return new MatcherProcessor.OraDomainIndexClauseMatcher(IndexTypeNamePropMatcher, LocalDomainIndexClausePropMatcher, ParallerlClausePropMatcher, ODCIParametersPropMatcher);
        }
        

        public virtual IMatcher CreateOraDropAllMatcher(OptionMatcher AllPropMatcher)
        {
            return new MatcherProcessor.OraDropAllMatcher(AllPropMatcher);
        }
        

        /// <summary>
        /// Wraps a single IMatcher for the evaluation edition option, allocating a new matcher on
        /// each call like every other method in this class.
        /// </summary>
        public virtual IMatcher CreateOraEvaluationEditionClauseMatcher(IMatcher EvaluationEditionOptionPropMatcher)
        {
            return new MatcherProcessor.OraEvaluationEditionClauseMatcher(EvaluationEditionOptionPropMatcher);
        }
    }
}
