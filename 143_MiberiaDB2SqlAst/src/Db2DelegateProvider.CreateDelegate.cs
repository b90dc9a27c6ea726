/*
 * Builds the AST delegate object for a pair of integer codes (a language extent and an AST type)
 * and sends every pair it does not recognize to the SqlDelegateProvider base class. The outer
 * switch handles only extent 1. Within it, each astType from 0 through 514 picks one concrete
 * delegate class, which is constructed with this provider and the incoming VisitorRequest. Any
 * other extent, and any astType outside 0 to 514 under extent 1, reaches the base call with the
 * same three arguments. The method reads and writes no fields and caches nothing, so every
 * recognised call allocates a new delegate object.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Gets its result in one of two ways: it returns a newly constructed delegate when both
        /// codes match a case below, or it returns whatever the base implementation gives back for
        /// the same arguments. Both codes are plain ints, so no range check happens before the
        /// switches. A negative astType, or one above 514, simply matches no case. The request
        /// argument is not inspected here; it is handed on unchanged, either to the chosen
        /// delegate's constructor or to the base method.
        /// </summary>
        protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
        {
            // Only one extent value has a case here, so this switch acts as a single equality
            // test. Any extent other than 1 leaves the switch without returning and drops straight
            // to the base call at the end of the method. For example, extent 0 with astType 5
            // never reaches the Db2 table below and is resolved entirely by the base class.
            switch (languageExtent)
            {
                // Every astType listed under this case is read as a code of extent 1 only. The
                // same integer under a different extent does not reach this table. For example,
                // astType 23 under extent 1 yields an AlterTableAttachPartitionDelegate, but
                // astType 23 under extent 2 is handed to the base method.
                case 1: // Db2LanguageServices.Instance.Extent
                    // The astType codes form three blocks in numeric order: 0 to 53, 54 to 431 and
                    // 432 to 514, with no gaps, which gives 515 cases. The keyword block appears
                    // before the block numbered 54 onward, but a C# switch selects by value, not
                    // by position, so the order of the case labels in the text has no effect on
                    // which one matches. C# also rejects two case labels with the same value at
                    // compile time, so a new entry needs a number that is not already used.
                    switch (astType)
                    {
                        // DELEGATE ELEMENTS

                            case 0: return new ColumnAlterationCompressDelegate(this,request);
                            // Each case returns at once, so no break is needed and control never
                            // falls into the next label, which C# would refuse to compile anyway.
                            // The integer is the only link between an AST type code and its
                            // delegate class. Moving a class to another number changes which
                            // delegate that code yields, with no error at compile time or at run
                            // time. For example, astType 1 yields a
                            // ColumnAlterationDropColumnSecurityDelegate.
                            case 1: return new ColumnAlterationDropColumnSecurityDelegate(this,request);
                            case 2: return new ColumnAlterationDropGeneratedDelegate(this,request);
                            case 3: return new ColumnAlterationSecuredDelegate(this,request);
                            case 4: return new ColumnAlterationSetDataTypeDelegate(this,request);
                            // For example, astType 5 matches here and returns a new
                            // ColumnAlterationSetExpressionDelegate built with this provider and
                            // the unchanged request. Calling again with 5 builds another, separate
                            // instance.
                            case 5: return new ColumnAlterationSetExpressionDelegate(this,request);
                            case 6: return new ColumnAlterationSetGeneratedClauseDelegate(this,request);
                            case 7: return new ColumnAlterationSetHiddenDelegate(this,request);
                            case 8: return new ColumnAlterationSetInlineDelegate(this,request);
                            // Codes 1 through 8, together with the unnumbered code 0 just above,
                            // hold the ColumnAlteration classes. Code 9 breaks that naming pattern
                            // with CompressOffDelegate; the case order alone decides which code
                            // reaches it.
                            case 9: return new CompressOffDelegate(this,request);
                            // Codes 10 through 40 are a run of classes whose names all start with
                            // AlterTable, listed in alphabetical order of the rest of the name. A
                            // new class slotted into this run by name would still need an unused
                            // number, because code 41 and the ones after it are already taken.
                            case 10: return new AlterTableAccessControlDelegate(this,request);
                            case 11: return new AlterTableActivateNotLoggedDelegate(this,request);
                            case 12: return new AlterTableAddDistributionClauseDelegate(this,request);
                            case 13: return new AlterTableAddMaterializedDelegate(this,request);
                            case 14: return new AlterTableAddPartitionDelegate(this,request);
                            case 15: return new AlterTableAddPeriodDelegate(this,request);
                            case 16: return new AlterTableAddRestrictDelegate(this,request);
                            case 17: return new AlterTableAddSecurityPolicyDelegate(this,request);
                            case 18: return new AlterTableAddVersioningDelegate(this,request);
                            case 19: return new AlterTableAlterCheckDelegate(this,request);
                            case 20: return new AlterTableAlterConstraintDelegate(this,request);
                            case 21: return new AlterTableAlterForeignKeyDelegate(this,request);
                            case 22: return new AlterTableAppendDelegate(this,request);
                            // Code 41 (AttachOptionDelegate) sits between the AlterTable run and
                            // this one. Codes 42 through 49 hold the AlterNickname classes; code
                            // 47 is spelled AlterNickName, and the class name must match that
                            // exact casing for the code to compile.
                            case 23: return new AlterTableAttachPartitionDelegate(this,request);
                            case 24: return new AlterTableCompressDelegate(this,request);
                            case 25: return new AlterTableDataCaptureDelegate(this,request);
                            case 26: return new AlterTableDetachPartitionDelegate(this,request);
                            case 27: return new AlterTableDropConstraintNameDelegate(this,request);
                            case 28: return new AlterTableDropDistributionDelegate(this,request);
                            case 29: return new AlterTableDropForeignKeyDelegate(this,request);
                            case 30: return new AlterTableDropPeriodDelegate(this,request);
                            // Codes 50 and 51 interrupt the nickname classes with two clause
                            // delegates. Codes 52 and 53 then return to AlterNickname option
                            // classes. The numbering is the only thing that groups these four
                            // codes together.
                            case 31: return new AlterTableDropPrimaryKeyDelegate(this,request);
                            case 32: return new AlterTableDropQueryDelegate(this,request);
                            case 33: return new AlterTableDropRestrictDelegate(this,request);
                            case 34: return new AlterTableDropSecurityPolicyDelegate(this,request);
                            case 35: return new AlterTableDropVersioningDelegate(this,request);
                            case 36: return new AlterTableLocksizeDelegate(this,request);
                            case 37: return new AlterTableLogIndexDelegate(this,request);
                            case 38: return new AlterTablePctfreeDelegate(this,request);
                            case 39: return new AlterTableValueCompressionDelegate(this,request);
                            case 40: return new AlterTableVolatileDelegate(this,request);
                            case 41: return new AttachOptionDelegate(this,request);
                            case 42: return new AlterNicknameLocalNameClauseDelegate(this,request);
                            case 43: return new AlterNicknameLocalTypeClauseDelegate(this,request);
                            case 44: return new AlterNicknameAddConstraintDelegate(this,request);
                            case 45: return new AlterNicknameAllowDisallowCachingDelegate(this,request);
                            case 46: return new AlterNicknameAlterColumnDelegate(this,request);
                            case 47: return new AlterNickNameAlterConstraintDelegate(this,request);
                            case 48: return new AlterNicknameDropDelegate(this,request);
                            case 49: return new AlterNicknameStatementDelegate(this,request);
                            case 50: return new CheckOrConstraintClauseDelegate(this,request);
                            case 51: return new ForeignKeyClauseDelegate(this,request);
                            case 52: return new AlterNicknameOptionDelegate(this,request);
                            // This is the last code of the first block. The next higher code, 54,
                            // is handled much further down, after the keyword block.
                            case 53: return new AlterNicknameOptionClauseDelegate(this,request);

                            // DELEGATE KEYWORDS

                            case 432: return new ActivateDeactivateKeywordDelegate(this,request);
                            // The keyword block, codes 432 through 514, lists its classes in
                            // alphabetical order of class name. With a class name in hand, its
                            // place in the sequence can be estimated by counting from the
                            // unnumbered code 432 just above. For example, code 433 is the second
                            // entry.
                            case 433: return new AddSetDropKeywordDelegate(this,request);
                            case 434: return new AllowDisallowKeywordDelegate(this,request);
                            case 435: return new AscDescRandomKeywordDelegate(this,request);
                            case 436: return new BeginEndKeywordDelegate(this,request);
                            case 437: return new BoolStyleKeywordDelegate(this,request);
                            case 438: return new ByOnKeywordDelegate(this,request);
                            case 439: return new CallerClientKeywordDelegate(this,request);
                            case 440: return new CcsiClauseKeywordValueDelegate(this,request);
                            case 441: return new ChangedAllKeywordDelegate(this,request);
                            case 442: return new CharCharacterIntIntegerKeywordDelegate(this,request);
                            case 443: return new CheckConstraintKeywordDelegate(this,request);
                            case 444: return new ClientKeywordValueDelegate(this,request);
                            case 445: return new CodeunitsKeywordDelegate(this,request);
                            // Code 446 returns a ComparisonOperatorDelegate, and later in this
                            // block codes 484 and 487 return OperatorDelegate and
                            // PunctuatorDelegate. These three class names do not end in Keyword,
                            // yet they are numbered inside the keyword block; their codes are what
                            // place them here.
                            case 446: return new ComparisonOperatorDelegate(this,request);
                            case 447: return new CompressOptionKeywordDelegate(this,request);
                            case 448: return new ConditionInformationKeywordDelegate(this,request);
                            case 449: return new CurrentClientKeywordValueDelegate(this,request);
                            case 450: return new DateTimeSpecialRegisterKeywordDelegate(this,request);
                            case 451: return new DefaultConstantKeywordDelegate(this,request);
                            case 452: return new DeferredImmediateKeywordDelegate(this,request);
                            case 453: return new DropElementKeywordValueDelegate(this,request);
                            case 454: return new DurationLabelDelegate(this,request);
                            case 455: return new EncodingValueKeywordDelegate(this,request);
                            case 456: return new FileDeviceKeywordDelegate(this,request);
                            case 457: return new FormatFileFormatKeywordDelegate(this,request);
                            case 458: return new FoundOpenKeywordDelegate(this,request);
                            case 459: return new IgnoreZeroTrimNullsKeywordDelegate(this,request);
                            case 460: return new ImplicitlyNotKeywordDelegate(this,request);
                            case 461: return new IncludeHeaderColumnNamesKeywordDelegate(this,request);
                            case 462: return new InclusiveExclusiveKeywordDelegate(this,request);
                            case 463: return new IndexLongKeywordDelegate(this,request);
                            case 464: return new InheritNoneKeywordDelegate(this,request);
                            case 465: return new IsolationLevelKeywordDelegate(this,request);
                            case 466: return new JsonBsonKeywordDelegate(this,request);
                            // Code 467 maps to the plainly named KeywordDelegate, and code 468
                            // maps to KeywordOnErrorDelegate. The two names share a prefix, but
                            // the codes are separate and each picks only its own class.
                            case 467: return new KeywordDelegate(this,request);
                            case 468: return new KeywordOnErrorDelegate(this,request);
                            case 469: return new LargeRegularKeywordDelegate(this,request);
                            case 470: return new LcKeywordDelegate(this,request);
                            case 471: return new LeadingTrailingBothNoneKeywordDelegate(this,request);
                            case 472: return new LocalYesGZipLZ4KeywordDelegate(this,request);
                            case 473: return new LockTypeKeywordDelegate(this,request);
                            case 474: return new LoggedCompactKeywordDelegate(this,request);
                            case 475: return new MaintainedByKeywordDelegate(this,request);
                            case 476: return new MaxErrorsKeywordDelegate(this,request);
                            case 477: return new MaxRowsKeywordDelegate(this,request);
                            case 478: return new MinValueMaxValueKeywordDelegate(this,request);
                            case 479: return new NoneChangesKeywordDelegate(this,request);
                            case 480: return new NonePlusBlankKeywordDelegate(this,request);
                            case 481: return new NullValueKeywordDelegate(this,request);
                            case 482: return new OnOffModeKeywordDelegate(this,request);
                            case 483: return new OnOffTrueFalseKeepKeywordDelegate(this,request);
                            case 484: return new OperatorDelegate(this,request);
                            // Codes 485 and 486 return different classes, even though both names
                            // begin with Partition. The exact integer decides which one is chosen.
                            case 485: return new PartitionKeywordDelegate(this,request);
                            case 486: return new PartitionNumKeywordDelegate(this,request);
                            case 487: return new PunctuatorDelegate(this,request);
                            case 488: return new QuotedValueStringDelimiterKeywordDelegate(this,request);
                            case 489: return new ReadFetchKeywordDelegate(this,request);
                            case 490: return new RecordDelimKeywordDelegate(this,request);
                            case 491: return new ReplicationRandomKeywordDelegate(this,request);
                            case 492: return new RowColumnKeywordDelegate(this,request);
                            case 493: return new RowTableBlockinsertKeywordDelegate(this,request);
                            case 494: return new SampledUnsampledKeywordDelegate(this,request);
                            case 495: return new SingleYesDoubleNoKeywordDelegate(this,request);
                            case 496: return new SizeKindKeywordDelegate(this,request);
                            case 497: return new SkipRowsKeywordDelegate(this,request);
                            case 498: return new SqlstateSqlcodeKeywordDelegate(this,request);
                            case 499: return new StatementInformationKeywordDelegate(this,request);
                            case 500: return new StaticAdaptiveKeywordDelegate(this,request);
                            case 501: return new StringSubtypeKeywordDelegate(this,request);
                            case 502: return new SymmetricHighLowKeywordDelegate(this,request);
                            case 503: return new SystemUserKeywordDelegate(this,request);
                            case 504: return new TextInternalBinaryFixedKeywordDelegate(this,request);
                            case 505: return new TimeRoundNanosTimeExtraZerosKeywordDelegate(this,request);
                            case 506: return new TimestampTokenKeywordDelegate(this,request);
                            case 507: return new TreatXmlcastKeywordDelegate(this,request);
                            case 508: return new TruncStringKeywordDelegate(this,request);
                            case 509: return new TypeAliasKeywordDelegate(this,request);
                            // Code 510 returns TypeStringConstantDelegate. Code 309, in the later
                            // block, returns TypeStringConstantExprDelegate, a different class.
                            // The two similar names map to unrelated codes.
                            case 510: return new TypeStringConstantDelegate(this,request);
                            case 511: return new UriLocationKeywordDelegate(this,request);
                            case 512: return new UserGroupRoleKeywordDelegate(this,request);
                            case 513: return new UserSchemaMemberKeywordDelegate(this,request);
                            // Code 514 is the highest value this method recognises. An astType of
                            // 515 or above under extent 1 matches nothing and reaches the base
                            // call.
                            case 514: return new YesNoKeywordDelegate(this,request);

                            // SPECIAL DELEGATES

                            case 54: return new CloseYesNoDelegate(this,request);
                        
                            // The third block starts with the unnumbered code 54 just above and
                            // continues without gaps up to code 431. From code 55 onward, each
                            // entry's code is one higher than the one before it, so a code can be
                            // found by counting from any known entry. For example, code 55 is a
                            // ClusterDelegate and code 83 is a VcatCatalogNameDelegate.
                            case 55: return new ClusterDelegate(this,request);
                            case 56: return new CollectStatisticsDelegate(this,request);
                            // Codes 54, 57, 58 and 61 return classes whose names end in YesNo.
                            // They share no number range of their own and are mixed in
                            // alphabetically with the classes around them.
                            case 57: return new CopyYesNoDelegate(this,request);
                            case 58: return new DeferYesNoDelegate(this,request);
                            case 59: return new DefineDelegate(this,request);
                            case 60: return new DetailedDelegate(this,request);
                            case 61: return new EraseYesNoDelegate(this,request);
                            case 62: return new ExtendUsingDelegate(this,request);
                            case 63: return new FreePageDelegate(this,request);
                            case 64: return new GbpcacheDelegate(this,request);
                            // Code 65 returns IndexOptionPctfreeDelegate, code 130 returns
                            // PctfreeDelegate, and code 38 returns AlterTablePctfreeDelegate.
                            // These are three separate codes, so each one must keep its own
                            // number.
                            case 65: return new IndexOptionPctfreeDelegate(this,request);
                            case 66: return new InTablespaceDelegate(this,request);
                            case 67: return new MinpctusedDelegate(this,request);
                            case 68: return new NoneIndexOptionDelegate(this,request);
                            case 69: return new NullKeysDelegate(this,request);
                            case 70: return new PaddedDelegate(this,request);
                            case 71: return new PageSplitDelegate(this,request);
                            // Codes 72 and 73 both begin with PartitionByIndex but map to an
                            // Element class and an Option class respectively. Swapping the two
                            // numbers would quietly swap the delegates the caller receives.
                            case 72: return new PartitionByIndexElementDelegate(this,request);
                            case 73: return new PartitionByIndexOptionDelegate(this,request);
                            case 74: return new PartitionedDelegate(this,request);
                            case 75: return new PiecesizeIntegerDelegate(this,request);
                            case 76: return new PriqtyDelegate(this,request);
                            case 77: return new RandomOptionDelegate(this,request);
                            case 78: return new ReverseScansDelegate(this,request);
                            case 79: return new SecqtyDelegate(this,request);
                            case 80: return new SpecificationOnlyDelegate(this,request);
                            case 81: return new UsingSpecificationDelegate(this,request);
                            case 82: return new UsingStogroupDelegate(this,request);
                            case 83: return new VcatCatalogNameDelegate(this,request);
                            // Codes 84 through 99 are another alphabetical run. It starts with the
                            // As... clause classes and includes the ColumnOption classes from 87
                            // to 91. It ends with the two LikeClause classes at 98 and 99.
                            case 84: return new AsGeneratedExpressionClauseDelegate(this,request);
                            case 85: return new AsRowChangeTimestampClauseDelegate(this,request);
                            case 86: return new AsRowTransactionStartIdClauseDelegate(this,request);
                            case 87: return new ColumnOptionCompressSystemDelegate(this,request);
                            case 88: return new ColumnOptionHiddenDelegate(this,request);
                            case 89: return new ColumnOptionInlineLengthDelegate(this,request);
                            case 90: return new ColumnOptionScopeDelegate(this,request);
                            case 91: return new ColumnOptionSecuredWithDelegate(this,request);
                            case 92: return new DefaultOptionDelegate(this,request);
                            case 93: return new EnableDisableQueryOptimizationDelegate(this,request);
                            case 94: return new EnforcedTrustedDelegate(this,request);
                            case 95: return new LobOptionDelegate(this,request);
                            case 96: return new TrustedKeywordDelegate(this,request);
                            case 97: return new ColumnAttributesDelegate(this,request);
                            case 98: return new LikeClauseColumnDefaultOptionDelegate(this,request);
                            case 99: return new LikeClauseIdentityOptionDelegate(this,request);
                            // Codes 100 through 146 form an alphabetical run from
                            // AppendOptionDelegate to WithRestrictOnDropDelegate. For example,
                            // code 118 returns OrganizeByDelegate, and codes 119 through 122
                            // return the four OrganizeBy... variants that follow it
                            // alphabetically.
                            case 100: return new AppendOptionDelegate(this,request);
                            case 101: return new BoundarySpecDelegate(this,request);
                            case 102: return new CcsidAsciiUnicodeDelegate(this,request);
                            case 103: return new CompressClauseDelegate(this,request);
                            case 104: return new CreateTableOptionsClauseDelegate(this,request);
                            case 105: return new CreateTableOptionsElementDelegate(this,request);
                            case 106: return new CurrentSpecialRegisterDelegate(this,request);
                            case 107: return new DataCaptureDelegate(this,request);
                            // Code 108 returns DateTimeSpecialRegisterDelegate. The keyword class
                            // DateTimeSpecialRegisterKeywordDelegate is code 450, so the keyword
                            // and non-keyword forms are chosen by unrelated numbers.
                            case 108: return new DateTimeSpecialRegisterDelegate(this,request);
                            case 109: return new DimensionsClauseDelegate(this,request);
                            case 110: return new DimensionsClauseElementDelegate(this,request);
                            case 111: return new DistributeByOnDelegate(this,request);
                            case 112: return new DistributionClauseDelegate(this,request);
                            case 113: return new DistributionClauseColumnNameDelegate(this,request);
                            case 114: return new DistributionClauseKeywordDelegate(this,request);
                            case 115: return new EndingAtDelegate(this,request);
                            case 116: return new NotLoggedInitiallyDelegate(this,request);
                            case 117: return new OnRollbackDelegate(this,request);
                            case 118: return new OrganizeByDelegate(this,request);
                            case 119: return new OrganizeByDimensionsClauseDelegate(this,request);
                            case 120: return new OrganizeByInsertTimeDelegate(this,request);
                            case 121: return new OrganizeByKeySequenceDelegate(this,request);
                            case 122: return new OrganizeByRowColumnDelegate(this,request);
                            // Codes 123 through 129 are the Partition... classes of this run. Code
                            // 485 in the keyword block and code 257 further down also start with
                            // Partition, but they belong to separate runs.
                            case 123: return new PartitionBySizeDelegate(this,request);
                            case 124: return new PartitionElementDelegate(this,request);
                            case 125: return new PartitionHashSpaceDelegate(this,request);
                            case 126: return new PartitioningClauseDelegate(this,request);
                            case 127: return new PartitioningKeyDelegate(this,request);
                            case 128: return new PartitionRangeWidthDelegate(this,request);
                            case 129: return new PartitionTablespaceDelegate(this,request);
                            case 130: return new PctfreeDelegate(this,request);
                            case 131: return new RangePartitionSpecDelegate(this,request);
                            case 132: return new ReplicatedDelegate(this,request);
                            case 133: return new SecurityPolicyDelegate(this,request);
                            case 134: return new SequenceGeneratorElementDelegate(this,request);
                            case 135: return new SequenceKeySpecDelegate(this,request);
                            case 136: return new SequenceKeySpecElementDelegate(this,request);
                            case 137: return new StartingClauseDelegate(this,request);
                            case 138: return new StartingEndingClauseElementDelegate(this,request);
                            case 139: return new StartingEndingOptionsDelegate(this,request);
                            case 140: return new TablespaceClauseDelegate(this,request);
                            case 141: return new TablespaceDatabaseOptionDelegate(this,request);
                            case 142: return new TablespaceDefinitionDelegate(this,request);
                            case 143: return new ValueCompressionDelegate(this,request);
                            case 144: return new ValuesDelegate(this,request);
                            case 145: return new VolatileOptionDelegate(this,request);
                            case 146: return new WithRestrictOnDropDelegate(this,request);
                            // Codes 147 through 169 begin a new alphabetical run, starting again
                            // at the letter A with AsResultTableDelegate. A name's alphabetical
                            // position therefore only helps within its own run, not across the
                            // whole block.
                            case 147: return new AsResultTableDelegate(this,request);
                            case 148: return new BusinessTimeWithoutOverlapsDelegate(this,request);
                            case 149: return new CcsiClauseDelegate(this,request);
                            case 150: return new CheckConstraintDefinitionDelegate(this,request);
                            case 151: return new DataInitiallyDeferredDelegate(this,request);
                            case 152: return new DefinitionOnlyDelegate(this,request);
                            case 153: return new ForStringSubtypeDataDelegate(this,request);
                            case 154: return new HierarchyDelegate(this,request);
                            case 155: return new MaintainedByDelegate(this,request);
                            case 156: return new MaterializedQueryDefinitionDelegate(this,request);
                            case 157: return new OfTypeNameDelegate(this,request);
                            case 158: return new OIDColumnDefinitionDelegate(this,request);
                            case 159: return new PeriodDefinitionDelegate(this,request);
                            case 160: return new RefreshableTableDelegate(this,request);
                            case 161: return new RefreshableTableMaintainedByDelegate(this,request);
                            case 162: return new RefreshableTableOptimizationDelegate(this,request);
                            case 163: return new RefreshDeferredImmediateDelegate(this,request);
                            case 164: return new StagingTableDefinitionDelegate(this,request);
                            case 165: return new SummaryDelegate(this,request);
                            case 166: return new TypedElementConstraintDelegate(this,request);
                            case 167: return new UnderClauseDelegate(this,request);
                            case 168: return new WithOptionsDelegate(this,request);
                            case 169: return new WithReplaceDelegate(this,request);
                            // Codes 170 and 171 form a two-entry run. Code 172
                            // (ColumnOptionReadOnlyDelegate) stands alone, outside the
                            // ColumnOption run at 87 to 91. Its number is what keeps it separate.
                            case 170: return new CreateDistinctTypeStartDelegate(this,request);
                            case 171: return new WithComparisonsOptionDelegate(this,request);
                            case 172: return new ColumnOptionReadOnlyDelegate(this,request);
                            case 173: return new OfTypeViewDefinitionDelegate(this,request);
                            // Codes 173 through 176 hold the view-definition and row-movement
                            // classes. After them, the numbering starts another alphabetical run
                            // at code 177.
                            case 174: return new RootViewDefinitionDelegate(this,request);
                            case 175: return new SubViewDefinitionDelegate(this,request);
                            case 176: return new WithRowMovementDelegate(this,request);
                            // Codes 177 through 190 are a run of data type classes, in
                            // alphabetical order from AnchoredDataTypeDelegate to
                            // TypeDeclarationDelegate. For example, code 185 returns
                            // RowDataTypeDelegate.
                            case 177: return new AnchoredDataTypeDelegate(this,request);
                            case 178: return new ArrayDataTypeDelegate(this,request);
                            case 179: return new DistinctDataTypeDelegate(this,request);
                            case 180: return new GraphicTypeDelegate(this,request);
                            case 181: return new LengthUnitDelegate(this,request);
                            case 182: return new LongDataTypeDelegate(this,request);
                            case 183: return new ParenthesizedTypedColumnListDelegate(this,request);
                            case 184: return new RefTypeDelegate(this,request);
                            case 185: return new RowDataTypeDelegate(this,request);
                            case 186: return new SecurityLabelTypeDelegate(this,request);
                            case 187: return new TableTypeAnchoredDelegate(this,request);
                            case 188: return new TableTypeElementOfDelegate(this,request);
                            case 189: return new TableTypeNameDelegate(this,request);
                            case 190: return new TypeDeclarationDelegate(this,request);
                            // Codes 191 through 290 make up the largest alphabetical run in the
                            // file, from AllArgumentDelegate to
                            // XmlRegularColumnDefinitionDelegate. For example, code 247 returns
                            // MergeStatementDelegate, and the Merge... classes around it sit at
                            // 245 through 248.
                            case 191: return new AllArgumentDelegate(this,request);
                            case 192: return new AnalyzeTableFactorDelegate(this,request);
                            case 193: return new AsCorrelationNameDelegate(this,request);
                            case 194: return new AtomicOptionDelegate(this,request);
                            case 195: return new BoolStyleOptionDelegate(this,request);
                            case 196: return new BuildMissingIndexesDelegate(this,request);
                            case 197: return new ByRefDelegate(this,request);
                            case 198: return new CardinalityClauseDelegate(this,request);
                            case 199: return new CardinalityOptionDelegate(this,request);
                            case 200: return new ColumnDelegate(this,request);
                            case 201: return new ColumnDelimiterOptionDelegate(this,request);
                            case 202: return new ColumnListDelegate(this,request);
                            case 203: return new CompoundStatDelegate(this,request);
                            case 204: return new CompressOptionDelegate(this,request);
                            case 205: return new ConditionInformationDelegate(this,request);
                            case 206: return new ConditionInformationItemDelegate(this,request);
                            case 207: return new ContainerOptionDelegate(this,request);
                            case 208: return new ContinueHandlerDelegate(this,request);
                            case 209: return new CrInStringOptionDelegate(this,request);
                            case 210: return new CtrlCharsOptionDelegate(this,request);
                            case 211: return new DataInsertStatementDelegate(this,request);
                            case 212: return new DataObjectOptionDelegate(this,request);
                            case 213: return new DateDelimOptionDelegate(this,request);
                            case 214: return new DateFormatOptionDelegate(this,request);
                            case 215: return new DateStyleOptionDelegate(this,request);
                            case 216: return new DateTimeDelimOptionDelegate(this,request);
                            case 217: return new DateTimeExpressionDelegate(this,request);
                            case 218: return new DecimalCharacterOptionDelegate(this,request);
                            case 219: return new DecimalDelimOptionDelegate(this,request);
                            case 220: return new DecPlusBlankOptionDelegate(this,request);
                            // Code 221 returns DeleteStatementDelegate. Codes 352 and 414, further
                            // down, return InsertStatementDelegate and UpdateStatementDelegate, so
                            // the statement classes are spread across different runs rather than
                            // grouped together.
                            case 221: return new DeleteStatementDelegate(this,request);
                            case 222: return new DelimiterOptionDelegate(this,request);
                            case 223: return new ElementOfDelegate(this,request);
                            case 224: return new ElseIgnoreDelegate(this,request);
                            case 225: return new EncodingOptionDelegate(this,request);
                            case 226: return new ExecuteBodyForClauseDelegate(this,request);
                            case 227: return new ExternalTableReferenceDelegate(this,request);
                            case 228: return new FileNameOptionDelegate(this,request);
                            case 229: return new FillRecordOptionDelegate(this,request);
                            case 230: return new FormatFileFormatOptionDelegate(this,request);
                            case 231: return new ForPeriodClauseDelegate(this,request);
                            case 232: return new FunctionalDependencyDelegate(this,request);
                            case 233: return new IgnoreZeroTrimNullsOptionDelegate(this,request);
                            case 234: return new ImportingOptionWithSeparatorDelegate(this,request);
                            case 235: return new IncludeColumnsDelegate(this,request);
                            case 236: return new IncludeHeaderColumnNamesOptionDelegate(this,request);
                            case 237: return new IncludeHiddenOptionDelegate(this,request);
                            case 238: return new IncludeLongVarColumnsDelegate(this,request);
                            case 239: return new InputSequenceDelegate(this,request);
                            case 240: return new LateralTableFactorDelegate(this,request);
                            case 241: return new LfInStringOptionDelegate(this,request);
                            // Code 242 returns LockRequestClauseDelegate. The keyword class
                            // LockTypeKeywordDelegate is code 473, in the keyword block.
                            case 242: return new LockRequestClauseDelegate(this,request);
                            case 243: return new MaxErrorsOptionDelegate(this,request);
                            case 244: return new MaxRowsOptionDelegate(this,request);
                            case 245: return new MergeDeleteSpecificationDelegate(this,request);
                            case 246: return new MergeSignalStatementDelegate(this,request);
                            case 247: return new MergeStatementDelegate(this,request);
                            case 248: return new MergeUpdateSpecificationDelegate(this,request);
                            case 249: return new MeridianDelimOptionDelegate(this,request);
                            case 250: return new NestedTableExpressionDelegate(this,request);
                            case 251: return new NoLogOptionDelegate(this,request);
                            case 252: return new NoWaitDelegate(this,request);
                            // Code 253 returns NToNArgumentDelegate. The class name is used
                            // exactly as it stands; only the code decides when it is chosen.
                            case 253: return new NToNArgumentDelegate(this,request);
                            case 254: return new NullValueOptionDelegate(this,request);
                            case 255: return new OrderOfTableDesignatorDelegate(this,request);
                            case 256: return new ParameterDeclarationValueDelegate(this,request);
                            case 257: return new PartitionListDelegate(this,request);
                            case 258: return new PartitionOptionDelegate(this,request);
                            case 259: return new ProcedureBodyDelegate(this,request);
                            case 260: return new ProcedureDeclarationDelegate(this,request);
                            case 261: return new QuotedNullOptionDelegate(this,request);
                            case 262: return new QuotedValueStringDelimiterOptionDelegate(this,request);
                            case 263: return new RecordDelimOptionDelegate(this,request);
                            case 264: return new RemoteSourceOptionDelegate(this,request);
                            case 265: return new RequiredQuotesOptionDelegate(this,request);
                            case 266: return new RequireMatchingIndexesDelegate(this,request);
                            case 267: return new SecuredWithSecurityDelegate(this,request);
                            case 268: return new SkipLockedDelegate(this,request);
                            case 269: return new SkipRowsOptionDelegate(this,request);
                            case 270: return new SocketBufSizeOptionDelegate(this,request);
                            case 271: return new SpecificContinueValueDelegate(this,request);
                            // Code 272 returns StatDelegate, and code 203, earlier in the same
                            // run, returns CompoundStatDelegate. They are separate entries with
                            // separate codes.
                            case 272: return new StatDelegate(this,request);
                            case 273: return new StatementInformationDelegate(this,request);
                            case 274: return new StrictNumericOptionDelegate(this,request);
                            case 275: return new TableFunctionExprDelegate(this,request);
                            case 276: return new TableFunctionReferenceDelegate(this,request);
                            case 277: return new TimeDelimOptionDelegate(this,request);
                            case 278: return new TimeFormatOptionDelegate(this,request);
                            case 279: return new TimeRoundNanosOrTimeExtraZerosOptionDelegate(this,request);
                            case 280: return new TimestampFormatOptionDelegate(this,request);
                            case 281: return new TrimBlanksOptionDelegate(this,request);
                            case 282: return new TruncStringTrucateStringOptionDelegate(this,request);
                            case 283: return new TypedTableOptionDelegate(this,request);
                            case 284: return new WaitForOutcomeDelegate(this,request);
                            case 285: return new WaitTimeSecDelegate(this,request);
                            case 286: return new WithEmptyTableDelegate(this,request);
                            case 287: return new WithIsolationLevelDelegate(this,request);
                            case 288: return new WithReturnDelegate(this,request);
                            // Codes 289 and 290 end this run with the two Xml... classes. Code 291
                            // starts another alphabetical run at the letter A.
                            case 289: return new XmlPassingClauseExprDelegate(this,request);
                            case 290: return new XmlRegularColumnDefinitionDelegate(this,request);
                            // Codes 291 through 317 run alphabetically from
                            // AccordingToClauseDelegate to XQueryArgumentDelegate. For example,
                            // code 303 returns JsonExistsFunctionDelegate and code 311 returns
                            // XmlExistsFunctionDelegate.
                            case 291: return new AccordingToClauseDelegate(this,request);
                            case 292: return new ArrayFullSelectDelegate(this,request);
                            case 293: return new AttributeAccessDelegate(this,request);
                            case 294: return new BooleanPredicateDelegate(this,request);
                            case 295: return new ConcatExprDelegate(this,request);
                            case 296: return new CurrentServerExprDelegate(this,request);
                            case 297: return new CursorPredicateDelegate(this,request);
                            case 298: return new FormatJsonBsonDelegate(this,request);
                            case 299: return new FunctionCastExprDelegate(this,request);
                            case 300: return new HostParameterNameDelegate(this,request);
                            case 301: return new IndicatorParameterDelegate(this,request);
                            case 302: return new IsValidatedPredicateDelegate(this,request);
                            case 303: return new JsonExistsFunctionDelegate(this,request);
                            case 304: return new OfDynamicTypeDelegate(this,request);
                            case 305: return new OnErrorClauseDelegate(this,request);
                            case 306: return new PreviousValueExprDelegate(this,request);
                            case 307: return new RowChangeExpressionDelegate(this,request);
                            case 308: return new SelectivityDelegate(this,request);
                            case 309: return new TypeStringConstantExprDelegate(this,request);
                            case 310: return new VariableAttributeDelegate(this,request);
                            case 311: return new XmlExistsFunctionDelegate(this,request);
                            case 312: return new XmlExistsPassingDelegate(this,request);
                            case 313: return new XmlSchemaIdNameDelegate(this,request);
                            case 314: return new XmlSchemaNoNamespaceDelegate(this,request);
                            case 315: return new XmlSchemaUriLocationValueDelegate(this,request);
                            case 316: return new XmlSchemaUriNoNamespaceLocationDelegate(this,request);
                            case 317: return new XQueryArgumentDelegate(this,request);
                            // Codes 318 through 343 are the Client and Current... classes, in
                            // alphabetical order. Code 318 (ClientKeywordDelegate) and code 444
                            // (ClientKeywordValueDelegate) are different classes chosen by
                            // different codes.
                            case 318: return new ClientKeywordDelegate(this,request);
                            case 319: return new CurrentClientKeywordDelegate(this,request);
                            case 320: return new CurrentDbpartitionnumDelegate(this,request);
                            case 321: return new CurrentDecfloatRoundingModeDelegate(this,request);
                            case 322: return new CurrentDefaultTransformGroupDelegate(this,request);
                            case 323: return new CurrentDegreeDelegate(this,request);
                            case 324: return new CurrentExplainModeDelegate(this,request);
                            case 325: return new CurrentExplainSnapshotDelegate(this,request);
                            case 326: return new CurrentFederatedAsynchronyDelegate(this,request);
                            case 327: return new CurrentImplicitXmlparseOptionDelegate(this,request);
                            // Code 328 returns CurrentIsolationDelegate. The similarly named
                            // IsolationClauseDelegate is code 376 and
                            // IsolationLevelKeywordDelegate is code 465, so the three are
                            // unrelated entries in this table.
                            case 328: return new CurrentIsolationDelegate(this,request);
                            case 329: return new CurrentLocaleLcKeywordDelegate(this,request);
                            case 330: return new CurrentLockTimeoutDelegate(this,request);
                            case 331: return new CurrentMaintainedTableDelegate(this,request);
                            case 332: return new CurrentMdcRolloutModeDelegate(this,request);
                            case 333: return new CurrentOptimizationProfileDelegate(this,request);
                            case 334: return new CurrentPackagePathDelegate(this,request);
                            case 335: return new CurrentPathDelegate(this,request);
                            case 336: return new CurrentQueryOptimizationDelegate(this,request);
                            case 337: return new CurrentRefreshAgeDelegate(this,request);
                            case 338: return new CurrentSqlCcflagsDelegate(this,request);
                            case 339: return new CurrentTemporalBusinessTimeDelegate(this,request);
                            case 340: return new CurrentTemporalSystemTimeDelegate(this,request);
                            case 341: return new CurrentTimezoneDelegate(this,request);
                            case 342: return new CurrentUnderscoreServerDelegate(this,request);
                            case 343: return new CurrentUnderscoreTimezoneDelegate(this,request);
                            // Codes 344 and 345 stand alone. Codes 346 through 349 then hold the
                            // ErrorState... and SpecificCondition... classes.
                            case 344: return new ControlActionDelegate(this,request);
                            case 345: return new RoleNameDelegate(this,request);
                            case 346: return new ErrorStateWithEscapeConditionDelegate(this,request);
                            case 347: return new ErrorStateWithParenthesizedConditionDelegate(this,request);
                            case 348: return new SpecificConditionNameDelegate(this,request);
                            case 349: return new SpecificConditionSqlStateDelegate(this,request);
                            // Codes 350 through 352 are the three Insert classes. Codes 353
                            // through 357 return classes with short names such as DiffBDelegate
                            // and GtEqCDelegate, and these names are used exactly as they stand.
                            case 350: return new InsertIntoValuesDelegate(this,request);
                            case 351: return new InsertionQueryTargetDelegate(this,request);
                            case 352: return new InsertStatementDelegate(this,request);
                            case 353: return new DiffBDelegate(this,request);
                            case 354: return new GtEqBDelegate(this,request);
                            case 355: return new GtEqCDelegate(this,request);
                            case 356: return new LtEqBDelegate(this,request);
                            case 357: return new LtEqCDelegate(this,request);
                            // Codes 358 through 360 hold the Prepare... classes. Codes 361 through
                            // 375 follow as an alphabetical run from AutonomusDelegate to
                            // SecuredClauseDelegate, with the name spelled exactly as written.
                            case 358: return new PrepareInputClauseDelegate(this,request);
                            case 359: return new PrepareOutputClauseDelegate(this,request);
                            case 360: return new PrepareStatementDelegate(this,request);
                            case 361: return new AutonomusDelegate(this,request);
                            case 362: return new CommitOnReturnDelegate(this,request);
                            case 363: return new DataFilterDelegate(this,request);
                            case 364: return new DispatchClauseDelegate(this,request);
                            case 365: return new ExploitationRuleDelegate(this,request);
                            case 366: return new ExpressionAsDelegate(this,request);
                            case 367: return new ExternalActionDelegate(this,request);
                            case 368: return new IndexExploitationDelegate(this,request);
                            case 369: return new InheritIsolationDelegate(this,request);
                            case 370: return new InheritSpecialDelegate(this,request);
                            case 371: return new NullCallDelegate(this,request);
                            case 372: return new ParallelClauseDelegate(this,request);
                            case 373: return new ParameterCcsidDelegate(this,request);
                            case 374: return new PredicateSpecificationDelegate(this,request);
                            case 375: return new SecuredClauseDelegate(this,request);
                            // Codes 376 through 382 run alphabetically from
                            // IsolationClauseDelegate to ValuesRowDelegate. Code 381
                            // (ValuesClauseDelegate) is distinct from code 144 (ValuesDelegate).
                            case 376: return new IsolationClauseDelegate(this,request);
                            case 377: return new OptimizeClauseDelegate(this,request);
                            case 378: return new ReadOnlyClauseDelegate(this,request);
                            case 379: return new SelectDelegate(this,request);
                            case 380: return new UpdateClauseDelegate(this,request);
                            case 381: return new ValuesClauseDelegate(this,request);
                            case 382: return new ValuesRowDelegate(this,request);
                            // Codes 383 and 384 are the SetVariable pair. Code 385 then starts the
                            // run that covers codes 385 through 412.
                            case 383: return new SetVariableDelegate(this,request);
                            case 384: return new SetVariableElementDelegate(this,request);
                            // Codes 385 through 412 run alphabetically from AutoresizeDelegate to
                            // TransferrateDelegate. For example, code 389 returns
                            // CreateTablespaceDelegate and codes 400 through 402 return the three
                            // ManagedBy... classes.
                            case 385: return new AutoresizeDelegate(this,request);
                            case 386: return new BufferPoolDelegate(this,request);
                            case 387: return new ContainerClauseDelegate(this,request);
                            case 388: return new ContainerItemDelegate(this,request);
                            case 389: return new CreateTablespaceDelegate(this,request);
                            case 390: return new DatabaseContainerDelegate(this,request);
                            case 391: return new DataTagDelegate(this,request);
                            case 392: return new DroppedTableRecoveryDelegate(this,request);
                            case 393: return new ExtentSizeDelegate(this,request);
                            case 394: return new FileSystemCachingDelegate(this,request);
                            case 395: return new FromNToMDelegate(this,request);
                            case 396: return new IncreaseSizeDelegate(this,request);
                            case 397: return new InDatabasePartitionGroupDelegate(this,request);
                            case 398: return new InitialSizeDelegate(this,request);
                            case 399: return new LargeOrRegularModeDelegate(this,request);
                            case 400: return new ManagedByAutomaticStorageDelegate(this,request);
                            case 401: return new ManagedByDatabaseDelegate(this,request);
                            case 402: return new ManagedBySystemDelegate(this,request);
                            case 403: return new MaxsizeDelegate(this,request);
                            case 404: return new OnDBPartitionsClauseDelegate(this,request);
                            case 405: return new OverheadDelegate(this,request);
                            case 406: return new PageSizeClauseDelegate(this,request);
                            case 407: return new PrefetchSizeDelegate(this,request);
                            case 408: return new SizeAttributesDelegate(this,request);
                            case 409: return new StorageGroupDelegate(this,request);
                            case 410: return new SystemContainerDelegate(this,request);
                            case 411: return new SystemUserTemporaryDelegate(this,request);
                            case 412: return new TransferrateDelegate(this,request);
                            // Codes 413 through 424 hold the Update... classes. For example, code
                            // 414 returns UpdateStatementDelegate, and codes 417 through 424
                            // return the Update...Option classes in alphabetical order.
                            case 413: return new UpdateQueryTargetNameDelegate(this,request);
                            case 414: return new UpdateStatementDelegate(this,request);
                            case 415: return new UpdateTargetNameDelegate(this,request);
                            case 416: return new UpdateTargetOnlyDelegate(this,request);
                            case 417: return new UpdateFetchOptionDelegate(this,request);
                            case 418: return new UpdateNoWaitOptionDelegate(this,request);
                            case 419: return new UpdateOffsetOptionDelegate(this,request);
                            case 420: return new UpdateOrderByOptionDelegate(this,request);
                            case 421: return new UpdateSkipLockedOptionDelegate(this,request);
                            case 422: return new UpdateWaitForOptionDelegate(this,request);
                            case 423: return new UpdateWaitTimeSecOptionDelegate(this,request);
                            case 424: return new UpdateWithOptionDelegate(this,request);
                            // Codes 425 through 431 close the block, from AssignConstantDelegate
                            // to VariableDeclarationResultSetDelegate. Together with the first
                            // block and the keyword block, this covers every value from 0 to 514
                            // exactly once.
                            case 425: return new AssignConstantDelegate(this,request);
                            case 426: return new ConditionDeclarationDelegate(this,request);
                            case 427: return new CursorParameterContainerDelegate(this,request);
                            case 428: return new CursorParameterDeclarationDelegate(this,request);
                            case 429: return new CursorValueConstructorDelegate(this,request);
                            case 430: return new ReturnCodesDeclarationDelegate(this,request);
                            // Code 431 is the highest code in this block. Code 432, the next
                            // value, is the first entry of the keyword block listed earlier in the
                            // method.
                            case 431: return new VariableDeclarationResultSetDelegate(this,request);
                            
                    }
                    // Control reaches this line only when the inner switch found no matching
                    // astType, such as 515 or -1 under extent 1. The break is needed because C#
                    // does not allow the end of a case section to be reachable. It sends that
                    // unmatched extent-1 call to the base call below instead of returning nothing.
                    break;
            }
            // This is the single fallback path. It handles every extent other than 1, and any
            // extent-1 astType that has no case above. The original arguments are passed through
            // unchanged, and whatever the base implementation returns is returned here without
            // further checks.
            return base.CreateDelegate(languageExtent, astType, request);
        }
    }
}
