/*
 * Builds the matcher objects for a group of Ora syntax nodes: materialized view refresh, build and
 * index options, package declarations, and record spec, field list, loader transform and lobfile
 * definitions. Each method takes matchers for a node's properties, passes them positionally to the
 * constructor of a nested MatcherProcessor type and returns the new instance as IMatcher. No state
 * is kept between calls, so every call yields a fresh matcher and the methods can be called in any
 * order. Because every method is virtual, a subclass can override one to supply a different
 * matcher for that node kind while the others keep their default.
 */
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public partial class ASTMatcherFactory
    {
        /// <summary>
        /// Like every method in this class, this one only forwards its argument to the constructor
        /// and does no null or type check of its own, so any handling of a null argument is left to
        /// the MatcherProcessor constructor.
        /// </summary>
        public virtual IMatcher CreateOraRefreshOnOptionMatcher(IMatcher OptionKeywordPropMatcher) => new MatcherProcessor.OraRefreshOnOptionMatcher(OptionKeywordPropMatcher);
        public virtual IMatcher CreateOraRefreshStartWithMatcher(IMatcher DatePropMatcher) => new MatcherProcessor.OraRefreshStartWithMatcher(DatePropMatcher);
        /// <summary>
        /// The sequence parameter is typed ISeqMatcher&lt;OraStartWithNextElement&gt;, so a
        /// sequence matcher for any other element type is rejected at compile time rather than
        /// failing later during matching.
        /// </summary>
        public virtual IMatcher CreateOraRefreshStartWithNextClauseMatcher(ISeqMatcher<OraStartWithNextElement> StartWithNextSequencePropMatcher) => new MatcherProcessor.OraRefreshStartWithNextClauseMatcher(StartWithNextSequencePropMatcher);
        public virtual IMatcher CreateOraRefreshUsingConstraintsMatcher(IMatcher EnforcedOrTrustedPropMatcher) => new MatcherProcessor.OraRefreshUsingConstraintsMatcher(EnforcedOrTrustedPropMatcher);
        public virtual IMatcher CreateOraRefreshUsingRollbackSegmentsMatcher(ISeqMatcher<OraRollbackSegmentItem> RollbackSegmentsPropMatcher) => new MatcherProcessor.OraRefreshUsingRollbackSegmentsMatcher(RollbackSegmentsPropMatcher);
        /// <summary>
        /// The parameter is declared as the concrete ChoiceMatcher type, so unlike most
        /// single-argument methods here a caller cannot pass an arbitrary IMatcher.
        /// </summary>
        public virtual IMatcher CreateOraRefreshWithClauseMatcher(ChoiceMatcher PrimaryKeyOrRowidPropMatcher) => new MatcherProcessor.OraRefreshWithClauseMatcher(PrimaryKeyOrRowidPropMatcher);
        /// <summary>
        /// The three OptionMatcher parameters share one type, so the compiler cannot catch swapped
        /// arguments; they are forwarded in declaration order (default, master-or-local keyword,
        /// segment name), and passing them in another order attaches each matcher to the wrong
        /// property.
        /// </summary>
        public virtual IMatcher CreateOraRollbackSegmentItemMatcher(
            OptionMatcher DefaultPropMatcher,
            OptionMatcher MasterOrLocalKeywordPropMatcher,
            OptionMatcher RollbackSegmentNamePropMatcher) => new MatcherProcessor.OraRollbackSegmentItemMatcher(DefaultPropMatcher, MasterOrLocalKeywordPropMatcher, RollbackSegmentNamePropMatcher);
        /// <summary>
        /// The return type is IMatcher, not the concrete OraBuildClauseMatcher, so a caller that
        /// casts to the concrete type can fail once a subclass overrides this method with another
        /// matcher.
        /// </summary>
        public virtual IMatcher CreateOraBuildClauseMatcher(IMatcher ImmediateOrDeferredPropMatcher) => new MatcherProcessor.OraBuildClauseMatcher(ImmediateOrDeferredPropMatcher);
        /// <summary>
        /// Mixes parameter types: the alias matcher may be any IMatcher while the encrypt matcher
        /// must be an OptionMatcher; they reach the constructor in that order.
        /// </summary>
        public virtual IMatcher CreateOraMaterializedViewColumnAliasMatcher(IMatcher ColumnAliasPropMatcher, OptionMatcher EncryptPropMatcher) => new MatcherProcessor.OraMaterializedViewColumnAliasMatcher(ColumnAliasPropMatcher, EncryptPropMatcher);
        public virtual IMatcher CreateOraMaterializedViewColumnElementListMatcher(ISeqMatcher<OraMaterializedViewColumnElement> TableElementsPropMatcher) => new MatcherProcessor.OraMaterializedViewColumnElementListMatcher(TableElementsPropMatcher);
        /// <summary>
        /// The sequence element type is the SqlClause base type from Miberia.AnsiSql.AST rather
        /// than an Ora-specific element, so any clause matched as that base type fits the sequence.
        /// </summary>
        public virtual IMatcher CreateOraMaterializedViewEnableDisableClauseMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlClause> EnableDisableClausesPropMatcher) => new MatcherProcessor.OraMaterializedViewEnableDisableClauseMatcher(EnableDisableClausesPropMatcher);
        /// <summary>
        /// Takes no property matchers, so the returned matcher is configured by its type alone; the
        /// other parameterless methods below (using-no-index, field definition all, ignore chars,
        /// missing, reject and loader transform null) work the same way.
        /// </summary>
        public virtual IMatcher CreateOraMaterializedViewForUpdateClauseMatcher() => new MatcherProcessor.OraMaterializedViewForUpdateClauseMatcher();
        public virtual IMatcher CreateOraMaterializedViewIndexClauseMatcher(ChoiceMatcher UsingIndexOrUsingNoIndexPropMatcher) => new MatcherProcessor.OraMaterializedViewIndexClauseMatcher(UsingIndexOrUsingNoIndexPropMatcher);
        public virtual IMatcher CreateOraMaterializedViewScopedTableRefConstraintMatcher(IMatcher ScopeForConstraintPropMatcher) => new MatcherProcessor.OraMaterializedViewScopedTableRefConstraintMatcher(ScopeForConstraintPropMatcher);
        public virtual IMatcher CreateOraOfObjectTypeClauseMatcher(IMatcher TypeNamePropMatcher) => new MatcherProcessor.OraOfObjectTypeClauseMatcher(TypeNamePropMatcher);
        public virtual IMatcher CreateOraOnPrebuiltTableClauseMatcher(OptionMatcher ReducedPrecisionPropMatcher) => new MatcherProcessor.OraOnPrebuiltTableClauseMatcher(ReducedPrecisionPropMatcher);
        public virtual IMatcher CreateOraOnPrebuiltTableOrMaterializedViewPropsMatcher(ChoiceMatcher OnPrebuiltTableOrViewPropsPropMatcher) => new MatcherProcessor.OraOnPrebuiltTableOrMaterializedViewPropsMatcher(OnPrebuiltTableOrViewPropsPropMatcher);
        public virtual IMatcher CreateOraOnQueryComputationClauseMatcher(IMatcher EnableDisableKeywordPropMatcher) => new MatcherProcessor.OraOnQueryComputationClauseMatcher(EnableDisableKeywordPropMatcher);
        /// <summary>
        /// Arguments go in order: physical properties start (OptionMatcher), the properties
        /// sequence typed to SqlClause as in the enable/disable method above, then the build clause
        /// (OptionMatcher).
        /// </summary>
        public virtual IMatcher CreateOraPhysicalAndMaterializedViewPropertiesMatcher(OptionMatcher PhysicalPropertiesStartPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlClause> PropertiesPropMatcher, OptionMatcher BuildClausePropMatcher) => new MatcherProcessor.OraPhysicalAndMaterializedViewPropertiesMatcher(PhysicalPropertiesStartPropMatcher, PropertiesPropMatcher, BuildClausePropMatcher);
        public virtual IMatcher CreateOraQueryRewriteClauseMatcher(IMatcher EnableDisablePropMatcher) => new MatcherProcessor.OraQueryRewriteClauseMatcher(EnableDisablePropMatcher);
        public virtual IMatcher CreateOraReducedPrecisionClauseMatcher(IMatcher WithWithoutPropMatcher) => new MatcherProcessor.OraReducedPrecisionClauseMatcher(WithWithoutPropMatcher);
        public virtual IMatcher CreateOraUsingNoIndexClauseMatcher() => new MatcherProcessor.OraUsingNoIndexClauseMatcher();
        /// <summary>
        /// The package and package body methods have identical parameter lists and differ only in
        /// the MatcherProcessor type they construct, so the caller chooses the node kind by method
        /// name; arguments go in order start, properties, is/as keyword, content, block end.
        /// </summary>
        public virtual IMatcher CreateOraCreatePackageMatcher(
            IMatcher PackageStartPropMatcher,
            ISeqMatcher<IOraPropertyClause> PackagePropertiesPropMatcher,
            IMatcher IsAsKeywordPropMatcher,
            ISeqMatcher<Miberia.AnsiSql.AST.ISqlDeclarationItem> PackageContentPropMatcher,
            IMatcher PackageBlockEndPropMatcher) => new MatcherProcessor.OraCreatePackageMatcher(PackageStartPropMatcher, PackagePropertiesPropMatcher, IsAsKeywordPropMatcher, PackageContentPropMatcher, PackageBlockEndPropMatcher);
        /// <summary>
        /// Overriding only one of this pair leaves the other on its default matcher, since neither
        /// method calls the other.
        /// </summary>
        public virtual IMatcher CreateOraCreatePackageBodyMatcher(
            IMatcher PackageStartPropMatcher,
            ISeqMatcher<IOraPropertyClause> PackagePropertiesPropMatcher,
            IMatcher IsAsKeywordPropMatcher,
            ISeqMatcher<Miberia.AnsiSql.AST.ISqlDeclarationItem> PackageContentPropMatcher,
            IMatcher PackageBlockEndPropMatcher) => new MatcherProcessor.OraCreatePackageBodyMatcher(PackageStartPropMatcher, PackagePropertiesPropMatcher, IsAsKeywordPropMatcher, PackageContentPropMatcher, PackageBlockEndPropMatcher);
        /// <summary>
        /// Both parameters are OptionMatcher, initialize section first and package name second, so
        /// reversing them compiles but wires each matcher to the other property.
        /// </summary>
        public virtual IMatcher CreateOraCreatePackageBlockEndMatcher(OptionMatcher InitializeSectionPropMatcher, OptionMatcher PackageNamePropMatcher) => new MatcherProcessor.OraCreatePackageBlockEndMatcher(InitializeSectionPropMatcher, PackageNamePropMatcher);
        public virtual IMatcher CreateOraPlRoutineHeadingMatcher(IMatcher ProcedureOrFunctionPropMatcher, IMatcher NamePropMatcher, OptionMatcher ParametersListPropMatcher) => new MatcherProcessor.OraPlRoutineHeadingMatcher(ProcedureOrFunctionPropMatcher, NamePropMatcher, ParametersListPropMatcher);
        /// <summary>
        /// Same signature as the package start method below; only the name matcher is a plain
        /// IMatcher, and the four OptionMatchers are positional, so their order (or-replace,
        /// editionable keyword, if-not-exists, then sharing clause after the name) must match the
        /// constructor.
        /// </summary>
        public virtual IMatcher CreateOraCreatePackageBodyStartMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher EditionableKeywordPropMatcher, OptionMatcher IfNotExistsPropMatcher, IMatcher NamePropMatcher, OptionMatcher SharingClausePropMatcher) => new MatcherProcessor.OraCreatePackageBodyStartMatcher(OrReplacePropMatcher, EditionableKeywordPropMatcher, IfNotExistsPropMatcher, NamePropMatcher, SharingClausePropMatcher);
        public virtual IMatcher CreateOraCreatePackageStartMatcher(OptionMatcher OrReplacePropMatcher, OptionMatcher EditionableKeywordPropMatcher, OptionMatcher IfNotExistsPropMatcher, IMatcher NamePropMatcher, OptionMatcher SharingClausePropMatcher) => new MatcherProcessor.OraCreatePackageStartMatcher(OrReplacePropMatcher, EditionableKeywordPropMatcher, IfNotExistsPropMatcher, NamePropMatcher, SharingClausePropMatcher);
        /// <summary>
        /// The keyword matcher is any IMatcher while the value must be a ChoiceMatcher.
        /// </summary>
        public virtual IMatcher CreateOraCharactersetLanguageTerritoryMatcher(IMatcher KeywordPropMatcher, ChoiceMatcher ValuePropMatcher) => new MatcherProcessor.OraCharactersetLanguageTerritoryMatcher(KeywordPropMatcher, ValuePropMatcher);
        public virtual IMatcher CreateOraDnfsSkipDateCacheMatcher(IMatcher KeywordPropMatcher, IMatcher ValuePropMatcher) => new MatcherProcessor.OraDnfsSkipDateCacheMatcher(KeywordPropMatcher, ValuePropMatcher);
        /// <summary>
        /// Unlike the method above, which takes two plain matchers, this one places an
        /// OptionMatcher for the equals sign between the keyword and value matchers.
        /// </summary>
        public virtual IMatcher CreateOraDnfsSkipDateCacheReadsizeMatcher(IMatcher KeywordPropMatcher, OptionMatcher EqualPropMatcher, IMatcher ValuePropMatcher) => new MatcherProcessor.OraDnfsSkipDateCacheReadsizeMatcher(KeywordPropMatcher, EqualPropMatcher, ValuePropMatcher);
        public virtual IMatcher CreateOraEtOutputFilesMatcher(ChoiceMatcher FileOptionPropMatcher) => new MatcherProcessor.OraEtOutputFilesMatcher(FileOptionPropMatcher);
        /// <summary>
        /// Keyword first, then directory and file name as OptionMatchers in that order.
        /// </summary>
        public virtual IMatcher CreateOraEtOutputFilesOptionMatcher(IMatcher KeywordPropMatcher, OptionMatcher DirectoryPropMatcher, OptionMatcher FileNamePropMatcher) => new MatcherProcessor.OraEtOutputFilesOptionMatcher(KeywordPropMatcher, DirectoryPropMatcher, FileNamePropMatcher);
        public virtual IMatcher CreateOraEtOutputFilesSequenceMatcher(ISeqMatcher<OraEtOutputFiles> OutputFilesOptionsPropMatcher) => new MatcherProcessor.OraEtOutputFilesSequenceMatcher(OutputFilesOptionsPropMatcher);
        public virtual IMatcher CreateOraNameColonMatcher(ChoiceMatcher NamePropMatcher) => new MatcherProcessor.OraNameColonMatcher(NamePropMatcher);
        /// <summary>
        /// Takes a single OptionMatcher named for the ignore property, the same shape as the
        /// first-file method below.
        /// </summary>
        public virtual IMatcher CreateOraRecordSpecAllFilesMatcher(OptionMatcher IgnorePropMatcher) => new MatcherProcessor.OraRecordSpecAllFilesMatcher(IgnorePropMatcher);
        public virtual IMatcher CreateOraRecordSpecByteorderMatcher(IMatcher KeywordPropMatcher) => new MatcherProcessor.OraRecordSpecByteorderMatcher(KeywordPropMatcher);
        public virtual IMatcher CreateOraRecordSpecCredentialMatcher(ChoiceMatcher ValuePropMatcher) => new MatcherProcessor.OraRecordSpecCredentialMatcher(ValuePropMatcher);
        public virtual IMatcher CreateOraRecordSpecDataIsMatcher(IMatcher KeywordPropMatcher) => new MatcherProcessor.OraRecordSpecDataIsMatcher(KeywordPropMatcher);
        public virtual IMatcher CreateOraRecordSpecDNFSDisableDirectoryMatcher(IMatcher KeywordPropMatcher) => new MatcherProcessor.OraRecordSpecDNFSDisableDirectoryMatcher(KeywordPropMatcher);
        public virtual IMatcher CreateOraRecordSpecFieldNamesMatcher(ChoiceMatcher ValuePropMatcher) => new MatcherProcessor.OraRecordSpecFieldNamesMatcher(ValuePropMatcher);
        public virtual IMatcher CreateOraRecordSpecFirstFileMatcher(OptionMatcher IgnorePropMatcher) => new MatcherProcessor.OraRecordSpecFirstFileMatcher(IgnorePropMatcher);
        public virtual IMatcher CreateOraRecordSpecIoOptionsMatcher(IMatcher ValuePropMatcher) => new MatcherProcessor.OraRecordSpecIoOptionsMatcher(ValuePropMatcher);
        public virtual IMatcher CreateOraRecordSpecLoadWhenMatcher(IMatcher ConditionPropMatcher) => new MatcherProcessor.OraRecordSpecLoadWhenMatcher(ConditionPropMatcher);
        /// <summary>
        /// The record spec item list is matched by one ISeqMatcher&lt;OraRecordSpecItem&gt; instead
        /// of one matcher per item.
        /// </summary>
        public virtual IMatcher CreateOraRecordSpecOptionMatcher(ISeqMatcher<OraRecordSpecItem> ItemsPropMatcher) => new MatcherProcessor.OraRecordSpecOptionMatcher(ItemsPropMatcher);
        public virtual IMatcher CreateOraRecordSpecPreprocessorMatcher(OptionMatcher DirectoryPropMatcher, IMatcher NamePropMatcher) => new MatcherProcessor.OraRecordSpecPreprocessorMatcher(DirectoryPropMatcher, NamePropMatcher);
        public virtual IMatcher CreateOraRecordSpecStringSizeMatcher(IMatcher ValuePropMatcher) => new MatcherProcessor.OraRecordSpecStringSizeMatcher(ValuePropMatcher);
        /// <summary>
        /// A separate method from CreateOraRecordSpecByteorderMatcher with the same parameter shape
        /// but a different MatcherProcessor type, so the two are chosen by exact name and are not
        /// interchangeable.
        /// </summary>
        public virtual IMatcher CreateOraRecoredSpecByteorderMatcher(IMatcher KeywordPropMatcher) => new MatcherProcessor.OraRecoredSpecByteorderMatcher(KeywordPropMatcher);
        public virtual IMatcher CreateOraBlobClobClauseMatcher(IMatcher BlobOrClobPropMatcher) => new MatcherProcessor.OraBlobClobClauseMatcher(BlobOrClobPropMatcher);
        public virtual IMatcher CreateOraCharacterSetClauseMatcher(IMatcher CharacterSetClausePropMatcher) => new MatcherProcessor.OraCharacterSetClauseMatcher(CharacterSetClausePropMatcher);
        public virtual IMatcher CreateOraColumnTransformsClauseMatcher(ISeqMatcher<OraLoaderTransform> TransformDescriptionPropMatcher) => new MatcherProcessor.OraColumnTransformsClauseMatcher(TransformDescriptionPropMatcher);
        /// <summary>
        /// The element type OraFieldOrConstantDefinition is the same one the lobfile definition
        /// method at the end of the class uses for its first sequence.
        /// </summary>
        public virtual IMatcher CreateOraConcatDefinitionMatcher(ISeqMatcher<OraFieldOrConstantDefinition> FieldOrConstantSequencePropMatcher) => new MatcherProcessor.OraConcatDefinitionMatcher(FieldOrConstantSequencePropMatcher);
        public virtual IMatcher CreateOraConstantDefinitionMatcher(IMatcher ConstantNamePropMatcher, OptionMatcher ColonPropMatcher) => new MatcherProcessor.OraConstantDefinitionMatcher(ConstantNamePropMatcher, ColonPropMatcher);
        /// <summary>
        /// Ten positional arguments, of which only the type matcher is a plain IMatcher; the nine
        /// OptionMatchers are forwarded in declaration order (unsigned, then type, size, format,
        /// counted, external, external size, delim spec, trim spec, date format), and any two
        /// swapped OptionMatchers compile but bind to the wrong properties.
        /// </summary>
        public virtual IMatcher CreateOraDataTypeSpecMatcher(
            OptionMatcher UnsignedPropMatcher,
            IMatcher TypePropMatcher,
            OptionMatcher SizePropMatcher,
            OptionMatcher FormatPropMatcher,
            OptionMatcher CountedPropMatcher,
            OptionMatcher ExternalPropMatcher,
            OptionMatcher ExternalSizePropMatcher,
            OptionMatcher DelimSpecPropMatcher,
            OptionMatcher TrimSpecPropMatcher,
            OptionMatcher DateFormatPropMatcher) => new MatcherProcessor.OraDataTypeSpecMatcher(UnsignedPropMatcher, TypePropMatcher, SizePropMatcher, FormatPropMatcher, CountedPropMatcher, ExternalPropMatcher, ExternalSizePropMatcher, DelimSpecPropMatcher, TrimSpecPropMatcher, DateFormatPropMatcher);
        public virtual IMatcher CreateOraFieldDefinitionAllMatcher() => new MatcherProcessor.OraFieldDefinitionAllMatcher();
        public virtual IMatcher CreateOraFieldDefinitionCsvMatcher(OptionMatcher KeywordPropMatcher, OptionMatcher EmbeddedPropMatcher) => new MatcherProcessor.OraFieldDefinitionCsvMatcher(KeywordPropMatcher, EmbeddedPropMatcher);
        /// <summary>
        /// All four parameters are OptionMatcher, passed as date format, date type, mask, value;
        /// the compiler cannot detect a reordering.
        /// </summary>
        public virtual IMatcher CreateOraFieldDefinitionDateFormatMatcher(OptionMatcher Date_FormatPropMatcher, OptionMatcher DateTypePropMatcher, OptionMatcher MaskPropMatcher, OptionMatcher ValuePropMatcher) => new MatcherProcessor.OraFieldDefinitionDateFormatMatcher(Date_FormatPropMatcher, DateTypePropMatcher, MaskPropMatcher, ValuePropMatcher);
        /// <summary>
        /// Terminated-by, optionally and enclosed-by matchers are all OptionMatcher and reach the
        /// constructor in that order.
        /// </summary>
        public virtual IMatcher CreateOraFieldDefinitionDelimSpecMatcher(OptionMatcher TerminatedByPropMatcher, OptionMatcher OptionallyPropMatcher, OptionMatcher EnclosedByPropMatcher) => new MatcherProcessor.OraFieldDefinitionDelimSpecMatcher(TerminatedByPropMatcher, OptionallyPropMatcher, EnclosedByPropMatcher);
        public virtual IMatcher CreateOraFieldDefinitionIgnoreCharsMatcher() => new MatcherProcessor.OraFieldDefinitionIgnoreCharsMatcher();
        public virtual IMatcher CreateOraFieldDefinitionMissingMatcher() => new MatcherProcessor.OraFieldDefinitionMissingMatcher();
        /// <summary>
        /// Keyword and comparison are plain IMatchers while the value must be a ChoiceMatcher.
        /// </summary>
        public virtual IMatcher CreateOraFieldDefinitionNullifMatcher(IMatcher KeywordPropMatcher, IMatcher ComparisonPropMatcher, ChoiceMatcher ValuePropMatcher) => new MatcherProcessor.OraFieldDefinitionNullifMatcher(KeywordPropMatcher, ComparisonPropMatcher, ValuePropMatcher);
        public virtual IMatcher CreateOraFieldDefinitionRejectMatcher() => new MatcherProcessor.OraFieldDefinitionRejectMatcher();
        /// <summary>
        /// Takes the definitions sequence first and the field list OptionMatcher second.
        /// </summary>
        public virtual IMatcher CreateOraFieldDefinitionsMatcher(ISeqMatcher<OraFieldDefinitionsItem> DefinitionsPropMatcher, OptionMatcher FieldListPropMatcher) => new MatcherProcessor.OraFieldDefinitionsMatcher(DefinitionsPropMatcher, FieldListPropMatcher);
        public virtual IMatcher CreateOraFieldDefinitionTrimSpecMatcher(IMatcher TrimPropMatcher) => new MatcherProcessor.OraFieldDefinitionTrimSpecMatcher(TrimPropMatcher);
        public virtual IMatcher CreateOraFieldListMatcher(ISeqMatcher<OraFieldListItem> ItemsPropMatcher) => new MatcherProcessor.OraFieldListMatcher(ItemsPropMatcher);
        /// <summary>
        /// Six arguments: the field name must be a ChoiceMatcher and the remaining five (position
        /// spec, data type spec, init spec, LLS clause, comma) are OptionMatchers forwarded in that
        /// order.
        /// </summary>
        public virtual IMatcher CreateOraFieldListItemMatcher(ChoiceMatcher FieldNamePropMatcher, OptionMatcher PosSpecPropMatcher, OptionMatcher DataTypeSpecPropMatcher, OptionMatcher InitSpecPropMatcher, OptionMatcher LLSClausePropMatcher, OptionMatcher CommaPropMatcher) => new MatcherProcessor.OraFieldListItemMatcher(FieldNamePropMatcher, PosSpecPropMatcher, DataTypeSpecPropMatcher, InitSpecPropMatcher, LLSClausePropMatcher, CommaPropMatcher);
        /// <summary>
        /// Position, colon, plus and end-or-length are OptionMatchers and only the value is a
        /// ChoiceMatcher, in the order position, value, colon, plus, end-or-length.
        /// </summary>
        public virtual IMatcher CreateOraFieldListPosSpecMatcher(OptionMatcher PositionPropMatcher, ChoiceMatcher ValuePropMatcher, OptionMatcher ColonPropMatcher, OptionMatcher PlusPropMatcher, OptionMatcher EndOrLengthPropMatcher) => new MatcherProcessor.OraFieldListPosSpecMatcher(PositionPropMatcher, ValuePropMatcher, ColonPropMatcher, PlusPropMatcher, EndOrLengthPropMatcher);
        public virtual IMatcher CreateOraFieldOrConstantDefinitionMatcher(ChoiceMatcher FieldNameOrConstantPropMatcher) => new MatcherProcessor.OraFieldOrConstantDefinitionMatcher(FieldNameOrConstantPropMatcher);
        /// <summary>
        /// Both bounds are plain IMatchers, lower first and upper second; swapping them compiles
        /// but matches the bounds against the wrong properties.
        /// </summary>
        public virtual IMatcher CreateOraFieldRangeConditionMatcher(IMatcher LowerRangePropMatcher, IMatcher UpperRangePropMatcher) => new MatcherProcessor.OraFieldRangeConditionMatcher(LowerRangePropMatcher, UpperRangePropMatcher);
        /// <summary>
        /// The directory names are matched as a sequence of SqlName from Miberia.AnsiSql.AST.
        /// </summary>
        public virtual IMatcher CreateOraFromDirectoryClauseMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlName> DirectoryNamePropMatcher) => new MatcherProcessor.OraFromDirectoryClauseMatcher(DirectoryNamePropMatcher);
        public virtual IMatcher CreateOraInitSpecMatcher(IMatcher KeywordPropMatcher, IMatcher ConditionPropMatcher) => new MatcherProcessor.OraInitSpecMatcher(KeywordPropMatcher, ConditionPropMatcher);
        public virtual IMatcher CreateOraLLSClauseMatcher(OptionMatcher NamePropMatcher) => new MatcherProcessor.OraLLSClauseMatcher(NamePropMatcher);
        /// <summary>
        /// Column name matcher first, transform option matcher second, both plain IMatchers.
        /// </summary>
        public virtual IMatcher CreateOraLoaderTransformMatcher(IMatcher ColumnNamePropMatcher, IMatcher TransformOptionPropMatcher) => new MatcherProcessor.OraLoaderTransformMatcher(ColumnNamePropMatcher, TransformOptionPropMatcher);
        public virtual IMatcher CreateOraLoaderTransformNullMatcher() => new MatcherProcessor.OraLoaderTransformNullMatcher();
        /// <summary>
        /// The two sequence matchers have different element types (OraFieldOrConstantDefinition and
        /// IOraLobfileAttr), so passing them in the wrong order fails to compile.
        /// </summary>
        public virtual IMatcher CreateOraLobfileDefinitionMatcher(ISeqMatcher<OraFieldOrConstantDefinition> FieldOrConstantSequencePropMatcher, ISeqMatcher<IOraLobfileAttr> LobfileAttrListPropMatcher) => new MatcherProcessor.OraLobfileDefinitionMatcher(FieldOrConstantSequencePropMatcher, LobfileAttrListPropMatcher);
    }
}
