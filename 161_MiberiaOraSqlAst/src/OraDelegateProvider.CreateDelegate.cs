/*
 * Maps a numeric AST type code to a freshly built delegate object for the Oracle extension of the
 * SQL AST, and otherwise defers to the inherited ANSI SQL provider. The single override checks the
 * language extent first: only extent 1 is resolved here, through a switch on the AST type code.
 * Each matched code builds one nested delegate type, handing it this provider and the incoming
 * request. Any other extent, or any code without a label, reaches the base implementation
 * unchanged. No state is read or written, and no instances are cached, so the result depends only
 * on the two integer arguments.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// Override that resolves the delegate for one AST node kind. The pair (languageExtent,
        /// astType) is the lookup key, and request is passed through untouched to whichever
        /// delegate is built. For example, (1, 5) yields an AlterTableStatementDelegate, while (0,
        /// 5) or (2, 5) skip this switch and return whatever base.CreateDelegate(languageExtent,
        /// astType, request) returns for that pair. Each call that matches a label allocates a new
        /// object, so two calls with the same key return two distinct instances.
        /// </summary>
        protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
        {
            // Extent 1 is the only extent this override resolves; codes under any other extent are
            // never looked up in the switch below. The same astType number can therefore name
            // different node kinds under different extents without clashing. For example, astType
            // 9 under extent 1 builds TableLockDelegate, but astType 9 under extent 0 goes
            // straight to the base provider.
            if (languageExtent == 1)
            {
                // The case labels read across the whole switch run from 0 to 1327, but they are
                // not in numeric order in the source. After 0 to 70 comes the block 1171 to 1325,
                // then 71 to 1152, then 1326, 1153, 1327 and 1154, then 1155 to 1170. A switch
                // matches on the label's value, not on its place in the text, so this ordering
                // does not change which delegate is built. When adding a code, any unused integer
                // works. Reusing an existing label is a compile-time error in C#, so a duplicate
                // cannot slip through silently.
                switch (astType)
                {
                    // First block, codes 0 to 70. Each label returns at once, so no case falls
                    // through to the next, and C# would reject a fall-through anyway. Every
                    // constructor call receives the same two arguments: this provider, whose
                    // runtime type is some subclass because the class is abstract, and the request
                    // argument as it arrived. Example: astType 0 builds
                    // AlterSessionParallelDelegate and astType 2 builds
                    // AlterSessionSetClauseDelegate.
                    case 0:
                        return new OraDelegateProvider<TContext>.AlterSessionParallelDelegate(this, request);
                    case 1:
                        return new OraDelegateProvider<TContext>.AlterSessionStatementDelegate(this, request);
                    case 2:
                        return new OraDelegateProvider<TContext>.AlterSessionSetClauseDelegate(this, request);
                    case 3:
                        return new OraDelegateProvider<TContext>.ParameterAssignOptionDelegate(this, request);
                    // Code 4 builds AllTriggersDelegate. The neighbouring codes 3 and 5 build
                    // ParameterAssignOptionDelegate and AlterTableStatementDelegate. This shows
                    // that adjacent numbers carry no shared meaning here: each label is an
                    // independent key-to-type pair, and renumbering one does not affect the
                    // others.
                    case 4:
                        return new OraDelegateProvider<TContext>.AllTriggersDelegate(this, request);
                    case 5:
                        return new OraDelegateProvider<TContext>.AlterTableStatementDelegate(this, request);
                    // Codes 6, 7 and 8 build the three types whose names start with
                    // PostAlterTable. Code 9 builds TableLockDelegate. A call with astType 7 and
                    // extent 1 returns a new PostAlterTableEnableDisableClauseDelegate bound to
                    // this provider.
                    case 6:
                        return new OraDelegateProvider<TContext>.PostAlterTableAllConstraintsDelegate(this, request);
                    case 7:
                        return new OraDelegateProvider<TContext>.PostAlterTableEnableDisableClauseDelegate(this, request);
                    case 8:
                        return new OraDelegateProvider<TContext>.PostAlterTablePropertyDelegate(this, request);
                    case 9:
                        return new OraDelegateProvider<TContext>.TableLockDelegate(this, request);
                    // Codes 10 through 48 form a run whose delegate names start with Add, Alter,
                    // Drop, Modify, Move, Rename and similar prefixes. Each code still maps to
                    // exactly one type. For example, astType 11 yields AddColumnClauseDelegate and
                    // astType 31 yields MoveTableClauseDelegate.
                    case 10:
                        return new OraDelegateProvider<TContext>.AddAttributeClusteringClauseDelegate(this, request);
                    case 11:
                        return new OraDelegateProvider<TContext>.AddColumnClauseDelegate(this, request);
                    case 12:
                        return new OraDelegateProvider<TContext>.AddConstraintDelegate(this, request);
                    case 13:
                        return new OraDelegateProvider<TContext>.AlterTablePropertiesSequenceDelegate(this, request);
                    case 14:
                        return new OraDelegateProvider<TContext>.AlterVarrayColPropertiesDelegate(this, request);
                    case 15:
                        return new OraDelegateProvider<TContext>.ColumnClausesActionSequenceDelegate(this, request);
                    case 16:
                        return new OraDelegateProvider<TContext>.DefaultCollationAlterTableDelegate(this, request);
                    case 17:
                        return new OraDelegateProvider<TContext>.DropClusteringDelegate(this, request);
                    // Codes 17 to 20 build DropClusteringDelegate, DropConstraintClauseDelegate,
                    // DropPeriodClauseDelegate and KeepDropIndexDelegate. The Drop-prefixed types
                    // reached through codes 685 to 689 and 814 are separate labels with separate
                    // types. Code 18 and code 685 therefore never produce the same class.
                    case 18:
                        return new OraDelegateProvider<TContext>.DropConstraintClauseDelegate(this, request);
                    case 19:
                        return new OraDelegateProvider<TContext>.DropPeriodClauseDelegate(this, request);
                    case 20:
                        return new OraDelegateProvider<TContext>.KeepDropIndexDelegate(this, request);
                    case 21:
                        return new OraDelegateProvider<TContext>.LOBParametersItemStorageClauseDelegate(this, request);
                    // Codes 22 to 30 build the Modify-prefixed types. Names that differ only in
                    // letter case, such as ModifyLOBParametersDelegate at 27 and
                    // ModifyLobParametersItemDelegate at 28, are distinct C# identifiers. Each is
                    // selected only by its own number. Tracing astType 29 gives
                    // ModifyLOBStorageClauseDelegate.
                    case 22:
                        return new OraDelegateProvider<TContext>.ModifyClusteringDelegate(this, request);
                    case 23:
                        return new OraDelegateProvider<TContext>.ModifyCollectionRetrievalDelegate(this, request);
                    case 24:
                        return new OraDelegateProvider<TContext>.ModifyColSubstituableDelegate(this, request);
                    case 25:
                        return new OraDelegateProvider<TContext>.ModifyColVisibilityDelegate(this, request);
                    case 26:
                        return new OraDelegateProvider<TContext>.ModifyConstraintClauseDelegate(this, request);
                    case 27:
                        return new OraDelegateProvider<TContext>.ModifyLOBParametersDelegate(this, request);
                    case 28:
                        return new OraDelegateProvider<TContext>.ModifyLobParametersItemDelegate(this, request);
                    case 29:
                        return new OraDelegateProvider<TContext>.ModifyLOBStorageClauseDelegate(this, request);
                    case 30:
                        return new OraDelegateProvider<TContext>.ModifyStorageClauseItemDelegate(this, request);
                    case 31:
                        return new OraDelegateProvider<TContext>.MoveTableClauseDelegate(this, request);
                    // Codes 32 to 39 continue the first block with partition, storage and
                    // visibility related names. As an example, astType 36 lands on
                    // OutOfLinePartStorageSubpartitionDelegate rather than on
                    // OutOfLinePartStorageDelegate at 35. A code that is off by one therefore
                    // builds a different type with no error raised.
                    case 32:
                        return new OraDelegateProvider<TContext>.MoveTablePartitionClauseDelegate(this, request);
                    case 33:
                        return new OraDelegateProvider<TContext>.NestedTableOrLobStorageOrVarrayColPropDelegate(this, request);
                    case 34:
                        return new OraDelegateProvider<TContext>.OutofLineConstraintSequenceDelegate(this, request);
                    case 35:
                        return new OraDelegateProvider<TContext>.OutOfLinePartStorageDelegate(this, request);
                    case 36:
                        return new OraDelegateProvider<TContext>.OutOfLinePartStorageSubpartitionDelegate(this, request);
                    case 37:
                        return new OraDelegateProvider<TContext>.ParenthesizeOutOfLinePartStorageSeqDelegate(this, request);
                    case 38:
                        return new OraDelegateProvider<TContext>.ParentheziseColVisiblitySeqDelegate(this, request);
                    case 39:
                        return new OraDelegateProvider<TContext>.PartitionFilterConditionDelegate(this, request);
                    // Codes 40 to 48 cover names such as ReadOnlyAlterTableProperty,
                    // RekeyAlterTable, RenameColumnClause, RenameConstraint, RenameTable,
                    // RowArchivalAlterTable, ShrinkClause, UniqueWithNameList and
                    // UpdateIndexClause. Code 48 is the last of the table-alteration run before
                    // the type-alteration options start at 49.
                    case 40:
                        return new OraDelegateProvider<TContext>.ReadOnlyAlterTablePropertyDelegate(this, request);
                    case 41:
                        return new OraDelegateProvider<TContext>.RekeyAlterTableDelegate(this, request);
                    case 42:
                        return new OraDelegateProvider<TContext>.RenameColumnClauseDelegate(this, request);
                    case 43:
                        return new OraDelegateProvider<TContext>.RenameConstraintDelegate(this, request);
                    case 44:
                        return new OraDelegateProvider<TContext>.RenameTableDelegate(this, request);
                    case 45:
                        return new OraDelegateProvider<TContext>.RowArchivalAlterTableDelegate(this, request);
                    case 46:
                        return new OraDelegateProvider<TContext>.ShrinkClauseDelegate(this, request);
                    case 47:
                        return new OraDelegateProvider<TContext>.UniqueWithNameListDelegate(this, request);
                    case 48:
                        return new OraDelegateProvider<TContext>.UpdateIndexClauseDelegate(this, request);
                    // Codes 49 to 55 build the Alter...Option and related types: compile,
                    // editionable, enable/disable, instantiable, usable/unusable and
                    // ReuseSettings. A call with astType 53 returns
                    // AlterTypeInstantiableFlagDelegate, which is a different type from
                    // AlterInstantiableOptionDelegate at 52.
                    case 49:
                        return new OraDelegateProvider<TContext>.AlterCompileOptionDelegate(this, request);
                    case 50:
                        return new OraDelegateProvider<TContext>.AlterEditionableOptionDelegate(this, request);
                    case 51:
                        return new OraDelegateProvider<TContext>.AlterEnableDisableOptionDelegate(this, request);
                    case 52:
                        return new OraDelegateProvider<TContext>.AlterInstantiableOptionDelegate(this, request);
                    case 53:
                        return new OraDelegateProvider<TContext>.AlterTypeInstantiableFlagDelegate(this, request);
                    case 54:
                        return new OraDelegateProvider<TContext>.AlterUsableUnusableOptionDelegate(this, request);
                    case 55:
                        return new OraDelegateProvider<TContext>.ReuseSettingsDelegate(this, request);
                    // Codes 56 to 67 build the AlterType-prefixed delegates, from
                    // AlterTypeAddAttributeDelegate at 56 to AlterTypeTableDataHandlingDelegate at
                    // 67. Example: astType 61 yields AlterTypeDropAttributeDelegate and astType 62
                    // yields AlterTypeDropMethodDelegate.
                    case 56:
                        return new OraDelegateProvider<TContext>.AlterTypeAddAttributeDelegate(this, request);
                    case 57:
                        return new OraDelegateProvider<TContext>.AlterTypeAddMethodDelegate(this, request);
                    case 58:
                        return new OraDelegateProvider<TContext>.AlterTypeCascadeClauseDelegate(this, request);
                    case 59:
                        return new OraDelegateProvider<TContext>.AlterTypeConvertToSubstitutableDelegate(this, request);
                    case 60:
                        return new OraDelegateProvider<TContext>.AlterTypeDependentHandlingDelegate(this, request);
                    case 61:
                        return new OraDelegateProvider<TContext>.AlterTypeDropAttributeDelegate(this, request);
                    case 62:
                        return new OraDelegateProvider<TContext>.AlterTypeDropMethodDelegate(this, request);
                    case 63:
                        return new OraDelegateProvider<TContext>.AlterTypeExceptionsClauseDelegate(this, request);
                    case 64:
                        return new OraDelegateProvider<TContext>.AlterTypeIncludingTableDataDelegate(this, request);
                    case 65:
                        return new OraDelegateProvider<TContext>.AlterTypeModifyAttributeDelegate(this, request);
                    case 66:
                        return new OraDelegateProvider<TContext>.AlterTypeModifyElementTypeDelegate(this, request);
                    case 67:
                        return new OraDelegateProvider<TContext>.AlterTypeTableDataHandlingDelegate(this, request);
                    // Codes 68, 69 and 70 close the first numeric run with AlterFunctionDelegate,
                    // AlterPackageDelegate and AlterTriggerDelegate. Code 71 is not the next label
                    // in the text. The switch jumps to 1171 here and only returns to 71 further
                    // down, so a reader scanning for the next number must look past the block that
                    // starts at 1171.
                    case 68:
                        return new OraDelegateProvider<TContext>.AlterFunctionDelegate(this, request);
                    case 69:
                        return new OraDelegateProvider<TContext>.AlterPackageDelegate(this, request);
                    case 70:
                        return new OraDelegateProvider<TContext>.AlterTriggerDelegate(this, request);
                    // Codes 1171 to 1325 are placed here, between 70 and 71 in the text, and their
                    // position has no effect on matching. Most of the types in this block have
                    // names ending in KeywordDelegate, but not all do: for example 1198
                    // ComparisonOperatorDelegate, 1238 HierFunctionNameDelegate, 1254
                    // LeadLagFunctionNameDelegate, 1275 OperatorDelegate and 1286
                    // PunctuatorDelegate. Example: astType 1171 builds
                    // AbsentOrNullKeywordDelegate.
                    case 1171:
                        return new OraDelegateProvider<TContext>.AbsentOrNullKeywordDelegate(this, request);
                    case 1172:
                        return new OraDelegateProvider<TContext>.AccessCreationModificationKeywordDelegate(this, request);
                    case 1173:
                        return new OraDelegateProvider<TContext>.AccessDriverTypesKeywordDelegate(this, request);
                    case 1174:
                        return new OraDelegateProvider<TContext>.AdvancedOrBasicKeywordDelegate(this, request);
                    case 1175:
                        return new OraDelegateProvider<TContext>.AggregateFuncKeywordDelegate(this, request);
                    case 1176:
                        return new OraDelegateProvider<TContext>.AllCurrentKeywordDelegate(this, request);
                    case 1177:
                        return new OraDelegateProvider<TContext>.AllDefaultNoneKeywordDelegate(this, request);
                    case 1178:
                        return new OraDelegateProvider<TContext>.AllowDisallowKeywordDelegate(this, request);
                    case 1179:
                        return new OraDelegateProvider<TContext>.AnyTypesKeywordDelegate(this, request);
                    // Codes 1180 to 1187 build keyword delegates from
                    // AssociateDisassociateKeywordDelegate to CacheNoCacheKeywordDelegate.
                    // CacheNoCacheKeywordDelegate at 1187 and CacheNoCacheClauseDelegate at 95 are
                    // separate labels and separate types. Which one is built depends only on the
                    // number passed in.
                    case 1180:
                        return new OraDelegateProvider<TContext>.AssociateDisassociateKeywordDelegate(this, request);
                    case 1181:
                        return new OraDelegateProvider<TContext>.AutomaticSequentialKeywordDelegate(this, request);
                    case 1182:
                        return new OraDelegateProvider<TContext>.AutoMaxNoneKeywordDelegate(this, request);
                    case 1183:
                        return new OraDelegateProvider<TContext>.BadDiscardLogfileKeywordDelegate(this, request);
                    case 1184:
                        return new OraDelegateProvider<TContext>.BeginningEndKeywordDelegate(this, request);
                    case 1185:
                        return new OraDelegateProvider<TContext>.BlobClobKeywordDelegate(this, request);
                    case 1186:
                        return new OraDelegateProvider<TContext>.BytesCharactersKeywordDelegate(this, request);
                    case 1187:
                        return new OraDelegateProvider<TContext>.CacheNoCacheKeywordDelegate(this, request);
                    case 1188:
                        return new OraDelegateProvider<TContext>.CDeclarationPropertyKeywordDelegate(this, request);
                    // Code 1189 builds CharactersetLanguageTerritoryKeywordDelegate. Code 186
                    // further down builds CharactersetLanguageTerritoryDelegate. The two names
                    // share a stem but are unrelated keys in this switch, so a caller holding 186
                    // never receives the Keyword variant.
                    case 1189:
                        return new OraDelegateProvider<TContext>.CharactersetLanguageTerritoryKeywordDelegate(this, request);
                    case 1190:
                        return new OraDelegateProvider<TContext>.CheckNocheckKeywordDelegate(this, request);
                    case 1191:
                        return new OraDelegateProvider<TContext>.ChunkPctversionFreepoolsKeywordDelegate(this, request);
                    case 1192:
                        return new OraDelegateProvider<TContext>.CollectionMethodNoParamKeywordDelegate(this, request);
                    case 1193:
                        return new OraDelegateProvider<TContext>.CollectionMethodOptionalParamKeywordDelegate(this, request);
                    case 1194:
                        return new OraDelegateProvider<TContext>.CollectionMethodParamKeywordDelegate(this, request);
                    case 1195:
                        return new OraDelegateProvider<TContext>.CollectionSubExprKeywordDelegate(this, request);
                    case 1196:
                        return new OraDelegateProvider<TContext>.CommitWriteOptionKeywordDelegate(this, request);
                    case 1197:
                        return new OraDelegateProvider<TContext>.CommonSequenceKeywordDelegate(this, request);
                    // Code 1198 is one of the non-Keyword names inside the keyword block: it
                    // builds ComparisonOperatorDelegate. Its neighbours 1197 and 1199 build
                    // CommonSequenceKeywordDelegate and CompatibleLatestKeywordDelegate, so
                    // membership in this numeric range says nothing about a type's name or shape.
                    case 1198:
                        return new OraDelegateProvider<TContext>.ComparisonOperatorDelegate(this, request);
                    case 1199:
                        return new OraDelegateProvider<TContext>.CompatibleLatestKeywordDelegate(this, request);
                    case 1200:
                        return new OraDelegateProvider<TContext>.CompileSpecificationKeywordDelegate(this, request);
                    case 1201:
                        return new OraDelegateProvider<TContext>.CompressNoCompressKeywordDelegate(this, request);
                    case 1202:
                        return new OraDelegateProvider<TContext>.ContainerMapDefaultKeywordDelegate(this, request);
                    case 1203:
                        return new OraDelegateProvider<TContext>.CreateTypeOptionKeywordsDelegate(this, request);
                    case 1204:
                        return new OraDelegateProvider<TContext>.CriticalHighLowMediumNoneKeywordDelegate(this, request);
                    case 1205:
                        return new OraDelegateProvider<TContext>.CurrentUserDefinerKeywordDelegate(this, request);
                    case 1206:
                        return new OraDelegateProvider<TContext>.CurrvalNextValKeywordDelegate(this, request);
                    case 1207:
                        return new OraDelegateProvider<TContext>.DatabaseEventKeywordDelegate(this, request);
                    case 1208:
                        return new OraDelegateProvider<TContext>.DataNoneMetadataKeywordDelegate(this, request);
                    case 1209:
                        return new OraDelegateProvider<TContext>.DatapumpAccessParameterKeywordDelegate(this, request);
                    // Codes 1209 to 1221 include DatapumpAccessParameterKeywordDelegate at 1209,
                    // paired by name with DatapumpAccessParameterDelegate at 238.
                    // DnfsSkipDateCacheKeywordDelegate at 1220 and
                    // DnfsSkipDateCacheReadsizeKeywordDelegate at 1221 likewise sit apart from the
                    // non-Keyword 187 and 188. Each name pair uses two independent codes.
                    case 1210:
                        return new OraDelegateProvider<TContext>.DateTimestampKeywordDelegate(this, request);
                    case 1211:
                        return new OraDelegateProvider<TContext>.DaysMonthsYearsKeywordDelegate(this, request);
                    case 1212:
                        return new OraDelegateProvider<TContext>.DdlEventKeywordDelegate(this, request);
                    case 1213:
                        return new OraDelegateProvider<TContext>.DeduplicateOrKeepDuplicatesKeywordDelegate(this, request);
                    case 1214:
                        return new OraDelegateProvider<TContext>.DegreeOrInstancesKeywordDelegate(this, request);
                    case 1215:
                        return new OraDelegateProvider<TContext>.DeleteDisableEnableAllKeywordDelegate(this, request);
                    case 1216:
                        return new OraDelegateProvider<TContext>.DeleteDisableEnableKeywordDelegate(this, request);
                    case 1217:
                        return new OraDelegateProvider<TContext>.DirectNodirectIOKeywordDelegate(this, request);
                    case 1218:
                        return new OraDelegateProvider<TContext>.DmlDdlQueryKeywordDelegate(this, request);
                    case 1219:
                        return new OraDelegateProvider<TContext>.DNFSDisableDirectoryKeywordDelegate(this, request);
                    case 1220:
                        return new OraDelegateProvider<TContext>.DnfsSkipDateCacheKeywordDelegate(this, request);
                    case 1221:
                        return new OraDelegateProvider<TContext>.DnfsSkipDateCacheReadsizeKeywordDelegate(this, request);
                    case 1222:
                        return new OraDelegateProvider<TContext>.DropPreserveKeywordDelegate(this, request);
                    case 1223:
                        return new OraDelegateProvider<TContext>.EditioningOrNonEditionableKeywordDelegate(this, request);
                    // Codes 1222 to 1237 continue the keyword names, for example
                    // DropPreserveKeywordDelegate at 1222 and HashListRangeKeywordDelegate at
                    // 1237. A call with astType 1230 returns FirstOrLastKeywordDelegate, while
                    // 1229 returns FirstAllKeywordDelegate.
                    case 1224:
                        return new OraDelegateProvider<TContext>.EnableDisableForceKeywordDelegate(this, request);
                    case 1225:
                        return new OraDelegateProvider<TContext>.EnforcedTrustedKeywordDelegate(this, request);
                    case 1226:
                        return new OraDelegateProvider<TContext>.ErrorCodeErrorIndexKeywordDelegate(this, request);
                    case 1227:
                        return new OraDelegateProvider<TContext>.ErrorNullDefaultKeywordDelegate(this, request);
                    case 1228:
                        return new OraDelegateProvider<TContext>.ExtendNoExtendKeywordDelegate(this, request);
                    case 1229:
                        return new OraDelegateProvider<TContext>.FirstAllKeywordDelegate(this, request);
                    case 1230:
                        return new OraDelegateProvider<TContext>.FirstOrLastKeywordDelegate(this, request);
                    case 1231:
                        return new OraDelegateProvider<TContext>.FollowsPrecedesKeywordDelegate(this, request);
                    case 1232:
                        return new OraDelegateProvider<TContext>.ForceValidateKeywordDelegate(this, request);
                    case 1233:
                        return new OraDelegateProvider<TContext>.ForCompressKeywordDelegate(this, request);
                    case 1234:
                        return new OraDelegateProvider<TContext>.ForwardReverseKeywordDelegate(this, request);
                    case 1235:
                        return new OraDelegateProvider<TContext>.FullLeftRightKeywordDelegate(this, request);
                    case 1236:
                        return new OraDelegateProvider<TContext>.GlobalOrLocalKeywordDelegate(this, request);
                    case 1237:
                        return new OraDelegateProvider<TContext>.HashListRangeKeywordDelegate(this, request);
                    // Code 1238 builds HierFunctionNameDelegate and code 1239 builds
                    // HierLeadLagKeywordDelegate. The Hier-prefixed expression types are reached
                    // only through codes 847 to 850, so a hierarchy-related node gets a different
                    // delegate depending on which of these numbers it carries.
                    case 1238:
                        return new OraDelegateProvider<TContext>.HierFunctionNameDelegate(this, request);
                    case 1239:
                        return new OraDelegateProvider<TContext>.HierLeadLagKeywordDelegate(this, request);
                    case 1240:
                        return new OraDelegateProvider<TContext>.HighOrLowKeywordDelegate(this, request);
                    case 1241:
                        return new OraDelegateProvider<TContext>.IdentifierOrIdKeywordDelegate(this, request);
                    case 1242:
                        return new OraDelegateProvider<TContext>.IgnoreErrorNullKeywordDelegate(this, request);
                    case 1243:
                        return new OraDelegateProvider<TContext>.IgnoreKeepKeywordDelegate(this, request);
                    case 1244:
                        return new OraDelegateProvider<TContext>.ImmediateOrDeferredKeywordDelegate(this, request);
                    case 1245:
                        return new OraDelegateProvider<TContext>.IncludeOrExcludeKeywordDelegate(this, request);
                    case 1246:
                        return new OraDelegateProvider<TContext>.IncrementDecrementKeywordDelegate(this, request);
                    case 1247:
                        return new OraDelegateProvider<TContext>.InsertingDeletingUpdatingKeywordDelegate(this, request);
                    case 1248:
                        return new OraDelegateProvider<TContext>.InternalExternalKeywordDelegate(this, request);
                    case 1249:
                        return new OraDelegateProvider<TContext>.IsAsKeywordDelegate(this, request);
                    case 1250:
                        return new OraDelegateProvider<TContext>.KeepDropKeywordDelegate(this, request);
                    case 1251:
                        return new OraDelegateProvider<TContext>.KeepNoneDefaultKeywordDelegate(this, request);
                    case 1252:
                        return new OraDelegateProvider<TContext>.KeepRecycleDefaultKeywordDelegate(this, request);
                    // Code 1253 builds the type named KeywordDelegate itself, sitting among the
                    // more specific ...KeywordDelegate names. Code 1254 builds
                    // LeadLagFunctionNameDelegate, another non-Keyword name in this block.
                    // Example: extent 1 with astType 1253 returns a new KeywordDelegate instance.
                    case 1253:
                        return new OraDelegateProvider<TContext>.KeywordDelegate(this, request);
                    case 1254:
                        return new OraDelegateProvider<TContext>.LeadLagFunctionNameDelegate(this, request);
                    case 1255:
                        return new OraDelegateProvider<TContext>.LengthSemanticKeywordDelegate(this, request);
                    case 1256:
                        return new OraDelegateProvider<TContext>.LevelDepthKeywordDelegate(this, request);
                    case 1257:
                        return new OraDelegateProvider<TContext>.LevelParentKeywordDelegate(this, request);
                    case 1258:
                        return new OraDelegateProvider<TContext>.LittleBigKeywordDelegate(this, request);
                    case 1259:
                        return new OraDelegateProvider<TContext>.LobsTablesKeywordDelegate(this, request);
                    case 1260:
                        return new OraDelegateProvider<TContext>.LocatorOrValueKeywordDelegate(this, request);
                    case 1261:
                        return new OraDelegateProvider<TContext>.LockModeKeywordDelegate(this, request);
                    case 1262:
                        return new OraDelegateProvider<TContext>.LogfileNologfileKeywordDelegate(this, request);
                    case 1263:
                        return new OraDelegateProvider<TContext>.LoggingClauseKeywordDelegate(this, request);
                    case 1264:
                        return new OraDelegateProvider<TContext>.MapOrOrderKeywordDelegate(this, request);
                    // Codes 1264 to 1274 run from MapOrOrderKeywordDelegate to
                    // OnlyOrWriteKeywordDelegate. MonitoringNoMonitoringKeywordDelegate at 1268
                    // and MonitoringNoMonitoringClauseDelegate at 102 are again separate codes for
                    // separate types.
                    case 1265:
                        return new OraDelegateProvider<TContext>.MasterLocalKeywordDelegate(this, request);
                    case 1266:
                        return new OraDelegateProvider<TContext>.MemberOrStaticKeywordDelegate(this, request);
                    case 1267:
                        return new OraDelegateProvider<TContext>.MetadataNoneKeywordDelegate(this, request);
                    case 1268:
                        return new OraDelegateProvider<TContext>.MonitoringNoMonitoringKeywordDelegate(this, request);
                    case 1269:
                        return new OraDelegateProvider<TContext>.MutableImmutableKeywordDelegate(this, request);
                    case 1270:
                        return new OraDelegateProvider<TContext>.NoBadDiscardLogfileKeywordDelegate(this, request);
                    case 1271:
                        return new OraDelegateProvider<TContext>.NonEditionableKeywordDelegate(this, request);
                    case 1272:
                        return new OraDelegateProvider<TContext>.NullifNoNullifDefaultifKeywordDelegate(this, request);
                    case 1273:
                        return new OraDelegateProvider<TContext>.ObjectNameKeywordDelegate(this, request);
                    case 1274:
                        return new OraDelegateProvider<TContext>.OnlyOrWriteKeywordDelegate(this, request);
                    // Code 1275 builds OperatorDelegate, which does not end in KeywordDelegate,
                    // and code 1286 builds PunctuatorDelegate. Both are still handled exactly like
                    // their neighbours: constructed with this provider and the request, then
                    // returned immediately.
                    case 1275:
                        return new OraDelegateProvider<TContext>.OperatorDelegate(this, request);
                    case 1276:
                        return new OraDelegateProvider<TContext>.OrderClusterKeywordDelegate(this, request);
                    case 1277:
                        return new OraDelegateProvider<TContext>.OverridingOrFinalOrInstantiableKeywordDelegate(this, request);
                    case 1278:
                        return new OraDelegateProvider<TContext>.PartitionSubpartitionKeywordDelegate(this, request);
                    case 1279:
                        return new OraDelegateProvider<TContext>.PartialOrFullKeywordDelegate(this, request);
                    case 1280:
                        return new OraDelegateProvider<TContext>.PhysicalAttributeTypeKeywordDelegate(this, request);
                    case 1281:
                        return new OraDelegateProvider<TContext>.PlFunctionDescriptionKeywordDelegate(this, request);
                    case 1282:
                        return new OraDelegateProvider<TContext>.PrecheckOrNoPrecheckKeywordDelegate(this, request);
                    case 1283:
                        return new OraDelegateProvider<TContext>.PreservePurgeKeywordDelegate(this, request);
                    case 1284:
                        return new OraDelegateProvider<TContext>.PrivilegeKeywordDelegate(this, request);
                    case 1285:
                        return new OraDelegateProvider<TContext>.ProcedureOrFunctionKeywordDelegate(this, request);
                    case 1286:
                        return new OraDelegateProvider<TContext>.PunctuatorDelegate(this, request);
                    // Codes 1287 to 1299 run from ReadWriteKeywordDelegate to
                    // ScalarTableKeywordDelegate. RefreshMethodKeywordDelegate at 1289 and
                    // RefreshOnOptionKeywordDelegate at 1290 are distinct from
                    // RefreshMethodDelegate at 156 and RefreshOnOptionDelegate at 158, which sit
                    // far away in the second numeric run.
                    case 1287:
                        return new OraDelegateProvider<TContext>.ReadWriteKeywordDelegate(this, request);
                    case 1288:
                        return new OraDelegateProvider<TContext>.ReferencingOptionKeywordDelegate(this, request);
                    case 1289:
                        return new OraDelegateProvider<TContext>.RefreshMethodKeywordDelegate(this, request);
                    case 1290:
                        return new OraDelegateProvider<TContext>.RefreshOnOptionKeywordDelegate(this, request);
                    case 1291:
                        return new OraDelegateProvider<TContext>.RestrictReferencePragmaKeywordDelegate(this, request);
                    case 1292:
                        return new OraDelegateProvider<TContext>.ReturnReturningKeywordDelegate(this, request);
                    case 1293:
                        return new OraDelegateProvider<TContext>.RowColumnKeywordDelegate(this, request);
                    case 1294:
                        return new OraDelegateProvider<TContext>.RowCountBulkRowCountKeywordDelegate(this, request);
                    case 1295:
                        return new OraDelegateProvider<TContext>.RowIdTypeKeywordDelegate(this, request);
                    case 1296:
                        return new OraDelegateProvider<TContext>.RowNoRowDependenciesKeywordDelegate(this, request);
                    case 1297:
                        return new OraDelegateProvider<TContext>.RowTableKeywordDelegate(this, request);
                    case 1298:
                        return new OraDelegateProvider<TContext>.RowTypeTypeKeywordDelegate(this, request);
                    case 1299:
                        return new OraDelegateProvider<TContext>.ScalarTableKeywordDelegate(this, request);
                    // Codes 1300 to 1313 cover names from ScaleShardKeywordDelegate to
                    // TypeAliasKeywordDelegate. SizeClauseKeywordDelegate at 1303 pairs by name
                    // with SizeClauseDelegate at 104, and each is built only from its own code.
                    // Tracing astType 1311 gives ToTimestampKeywordDelegate, not the
                    // ToTimestampFunctionDelegate at 735.
                    case 1300:
                        return new OraDelegateProvider<TContext>.ScaleShardKeywordDelegate(this, request);
                    case 1301:
                        return new OraDelegateProvider<TContext>.ScnOrTimestampKeywordDelegate(this, request);
                    case 1302:
                        return new OraDelegateProvider<TContext>.SecureBasicFileKeywordDelegate(this, request);
                    case 1303:
                        return new OraDelegateProvider<TContext>.SizeClauseKeywordDelegate(this, request);
                    case 1304:
                        return new OraDelegateProvider<TContext>.SortOrNoSortKeywordDelegate(this, request);
                    case 1305:
                        return new OraDelegateProvider<TContext>.SpatialTypesKeywordDelegate(this, request);
                    case 1306:
                        return new OraDelegateProvider<TContext>.SqlPercentKeywordDelegate(this, request);
                    case 1307:
                        return new OraDelegateProvider<TContext>.StrictLaxKeywordDelegate(this, request);
                    case 1308:
                        return new OraDelegateProvider<TContext>.TableScopeKeywordDelegate(this, request);
                    case 1309:
                        return new OraDelegateProvider<TContext>.TdoStructKeywordDelegate(this, request);
                    case 1310:
                        return new OraDelegateProvider<TContext>.TimezoneAbbrRegionKeywordDelegate(this, request);
                    case 1311:
                        return new OraDelegateProvider<TContext>.ToTimestampKeywordDelegate(this, request);
                    case 1312:
                        return new OraDelegateProvider<TContext>.TrimSpecKeywordDelegate(this, request);
                    // Codes 1314 to 1325 finish the keyword block, ending with
                    // XmlTypesKeywordDelegate at 1325. After 1325, the labels 1326 and 1327 appear
                    // only near the end of the switch. A code of 1328 or higher, or any negative
                    // code, matches no label and falls to the base provider.
                    case 1313:
                        return new OraDelegateProvider<TContext>.TypeAliasKeywordDelegate(this, request);
                    case 1314:
                        return new OraDelegateProvider<TContext>.UniqueBitmapMultivalueKeywordDelegate(this, request);
                    case 1315:
                        return new OraDelegateProvider<TContext>.UnitKindKeywordDelegate(this, request);
                    case 1316:
                        return new OraDelegateProvider<TContext>.UpdatedAllKeywordDelegate(this, request);
                    case 1317:
                        return new OraDelegateProvider<TContext>.UsableUnusableKeywordDelegate(this, request);
                    case 1318:
                        return new OraDelegateProvider<TContext>.ValidateNoValidateKeywordDelegate(this, request);
                    case 1319:
                        return new OraDelegateProvider<TContext>.ValueOrIsKeywordDelegate(this, request);
                    case 1320:
                        return new OraDelegateProvider<TContext>.ValuesIndicesPairsKeywordDelegate(this, request);
                    case 1321:
                        return new OraDelegateProvider<TContext>.VariableFixedKeywordDelegate(this, request);
                    case 1322:
                        return new OraDelegateProvider<TContext>.VisibleOrInvisibleKeywordDelegate(this, request);
                    case 1323:
                        return new OraDelegateProvider<TContext>.XmlElementNameFormKeywordDelegate(this, request);
                    case 1324:
                        return new OraDelegateProvider<TContext>.XmlSerializeDocumentContentKeywordDelegate(this, request);
                    case 1325:
                        return new OraDelegateProvider<TContext>.XmlTypesKeywordDelegate(this, request);
                    // The second numeric run resumes at 71 and continues without a gap to 1152.
                    // Codes 71 to 74 build CommentOnAuditClauseDelegate,
                    // ConstraintReferencesDelegate, ScopeIsDelegate and WithRowIDDelegate.
                    // Example: extent 1 with astType 73 returns a new ScopeIsDelegate.
                    case 71:
                        return new OraDelegateProvider<TContext>.CommentOnAuditClauseDelegate(this, request);
                    case 72:
                        return new OraDelegateProvider<TContext>.ConstraintReferencesDelegate(this, request);
                    case 73:
                        return new OraDelegateProvider<TContext>.ScopeIsDelegate(this, request);
                    case 74:
                        return new OraDelegateProvider<TContext>.WithRowIDDelegate(this, request);
                    // Codes 75 to 87 cover column and constraint state names.
                    // ConstraintStateDelegate is at 80, with the ConstraintState-prefixed variants
                    // at 83 to 87. A call with astType 85 yields
                    // ConstraintStateRelyNoRelyDelegate. ConstraintStateValidateNoValidateDelegate
                    // at 87 is separate from ValidateNoValidateKeywordDelegate at 1318.
                    case 75:
                        return new OraDelegateProvider<TContext>.ColumnInlineConstraintDelegate(this, request);
                    case 76:
                        return new OraDelegateProvider<TContext>.ColumnOutOfLineConstraintDelegate(this, request);
                    case 77:
                        return new OraDelegateProvider<TContext>.ForeignKeyConstraintDelegate(this, request);
                    case 78:
                        return new OraDelegateProvider<TContext>.RefConstraintDelegate(this, request);
                    case 79:
                        return new OraDelegateProvider<TContext>.ScopeForConstraintDelegate(this, request);
                    case 80:
                        return new OraDelegateProvider<TContext>.ConstraintStateDelegate(this, request);
                    case 81:
                        return new OraDelegateProvider<TContext>.InitiallyDelegate(this, request);
                    case 82:
                        return new OraDelegateProvider<TContext>.NotDeferrableDelegate(this, request);
                    case 83:
                        return new OraDelegateProvider<TContext>.ConstraintStateEnableDisableDelegate(this, request);
                    case 84:
                        return new OraDelegateProvider<TContext>.ConstraintStateExceptionClauseDelegate(this, request);
                    case 85:
                        return new OraDelegateProvider<TContext>.ConstraintStateRelyNoRelyDelegate(this, request);
                    case 86:
                        return new OraDelegateProvider<TContext>.ConstraintStateUsingIndexDelegate(this, request);
                    case 87:
                        return new OraDelegateProvider<TContext>.ConstraintStateValidateNoValidateDelegate(this, request);
                    // Codes 88 to 94 build index attribute and index type delegates.
                    // IndexAttibuteOnlineDelegate at 88 is spelled differently from the
                    // IndexAttribute-prefixed names at 89 to 92. Code 88 is the only key for that
                    // type, so a lookup by name would not find it under the IndexAttribute prefix.
                    case 88:
                        return new OraDelegateProvider<TContext>.IndexAttibuteOnlineDelegate(this, request);
                    case 89:
                        return new OraDelegateProvider<TContext>.IndexAttributeReverseDelegate(this, request);
                    case 90:
                        return new OraDelegateProvider<TContext>.IndexAttributeSortNoSortDelegate(this, request);
                    case 91:
                        return new OraDelegateProvider<TContext>.IndexAttributeTablespaceDelegate(this, request);
                    case 92:
                        return new OraDelegateProvider<TContext>.IndexAttributeVisibleInvisibleDelegate(this, request);
                    case 93:
                        return new OraDelegateProvider<TContext>.IndexPropertySequenceDelegate(this, request);
                    case 94:
                        return new OraDelegateProvider<TContext>.IndexTypeDelegate(this, request);
                    // Codes 95 to 106 build clause delegates such as CacheNoCacheClauseDelegate,
                    // ComputeStatisticsDelegate, LoggingClauseDelegate and UsingIndexNameDelegate.
                    // Example: astType 104 returns SizeClauseDelegate and astType 105 returns
                    // UsingIndexClauseDelegate.
                    case 95:
                        return new OraDelegateProvider<TContext>.CacheNoCacheClauseDelegate(this, request);
                    case 96:
                        return new OraDelegateProvider<TContext>.ComputeStatisticsDelegate(this, request);
                    case 97:
                        return new OraDelegateProvider<TContext>.CreateIndexWithParenthesisDelegate(this, request);
                    case 98:
                        return new OraDelegateProvider<TContext>.DeferredSegmentCreationDelegate(this, request);
                    case 99:
                        return new OraDelegateProvider<TContext>.ExceptionsClauseDelegate(this, request);
                    case 100:
                        return new OraDelegateProvider<TContext>.LoggingClauseDelegate(this, request);
                    case 101:
                        return new OraDelegateProvider<TContext>.MaxSizeClauseDelegate(this, request);
                    case 102:
                        return new OraDelegateProvider<TContext>.MonitoringNoMonitoringClauseDelegate(this, request);
                    case 103:
                        return new OraDelegateProvider<TContext>.RowNoRowDependenciesClauseDelegate(this, request);
                    case 104:
                        return new OraDelegateProvider<TContext>.SizeClauseDelegate(this, request);
                    case 105:
                        return new OraDelegateProvider<TContext>.UsingIndexClauseDelegate(this, request);
                    case 106:
                        return new OraDelegateProvider<TContext>.UsingIndexNameDelegate(this, request);
                    // Codes 107 to 110 cover NoParallelDelegate, ParallelDelegate,
                    // ParallelOptionItemDelegate and ParallelOptionsDelegate.
                    // AlterSessionParallelDelegate at 0 is a separate key, so parallel-related
                    // nodes are built differently depending on their code.
                    case 107:
                        return new OraDelegateProvider<TContext>.NoParallelDelegate(this, request);
                    case 108:
                        return new OraDelegateProvider<TContext>.ParallelDelegate(this, request);
                    case 109:
                        return new OraDelegateProvider<TContext>.ParallelOptionItemDelegate(this, request);
                    case 110:
                        return new OraDelegateProvider<TContext>.ParallelOptionsDelegate(this, request);
                    // Codes 111 to 116 build OnDeleteDelegate, ReferencesClauseDelegate,
                    // SetNullDelegate, PhysicalAttributeWithTypeDelegate,
                    // SegmentAttributesClauseDelegate and TablespaceClauseDelegate. A call with
                    // astType 113 yields SetNullDelegate.
                    case 111:
                        return new OraDelegateProvider<TContext>.OnDeleteDelegate(this, request);
                    case 112:
                        return new OraDelegateProvider<TContext>.ReferencesClauseDelegate(this, request);
                    case 113:
                        return new OraDelegateProvider<TContext>.SetNullDelegate(this, request);
                    case 114:
                        return new OraDelegateProvider<TContext>.PhysicalAttributeWithTypeDelegate(this, request);
                    case 115:
                        return new OraDelegateProvider<TContext>.SegmentAttributesClauseDelegate(this, request);
                    case 116:
                        return new OraDelegateProvider<TContext>.TablespaceClauseDelegate(this, request);
                    // Codes 117 to 130 build storage attribute delegates, from BufferPoolDelegate
                    // through StorageMaxSizeDelegate. StorageClauseDelegate is at 129. Example:
                    // astType 123 builds InitialDelegate and astType 126 builds NextDelegate.
                    case 117:
                        return new OraDelegateProvider<TContext>.BufferPoolDelegate(this, request);
                    case 118:
                        return new OraDelegateProvider<TContext>.CellFlashCacheDelegate(this, request);
                    case 119:
                        return new OraDelegateProvider<TContext>.EncryptDelegate(this, request);
                    case 120:
                        return new OraDelegateProvider<TContext>.FlashCacheDelegate(this, request);
                    case 121:
                        return new OraDelegateProvider<TContext>.FreeListDelegate(this, request);
                    case 122:
                        return new OraDelegateProvider<TContext>.FreeListsDelegate(this, request);
                    case 123:
                        return new OraDelegateProvider<TContext>.InitialDelegate(this, request);
                    case 124:
                        return new OraDelegateProvider<TContext>.MaxextentsDelegate(this, request);
                    case 125:
                        return new OraDelegateProvider<TContext>.MinextentsDelegate(this, request);
                    case 126:
                        return new OraDelegateProvider<TContext>.NextDelegate(this, request);
                    case 127:
                        return new OraDelegateProvider<TContext>.OptimalDelegate(this, request);
                    case 128:
                        return new OraDelegateProvider<TContext>.PctIncreaseDelegate(this, request);
                    case 129:
                        return new OraDelegateProvider<TContext>.StorageClauseDelegate(this, request);
                    case 130:
                        return new OraDelegateProvider<TContext>.StorageMaxSizeDelegate(this, request);
                    // Codes 131 to 139 cover JsonStorageClauseDelegate,
                    // ObjectTypeColPropertiesDelegate, the Varray-prefixed delegates at 133 to
                    // 137, and the two XMLType delegates at 138 and 139.
                    // AlterVarrayColPropertiesDelegate at 14 is a separate type from
                    // VarrayColPropertiesDelegate at 133.
                    case 131:
                        return new OraDelegateProvider<TContext>.JsonStorageClauseDelegate(this, request);
                    case 132:
                        return new OraDelegateProvider<TContext>.ObjectTypeColPropertiesDelegate(this, request);
                    case 133:
                        return new OraDelegateProvider<TContext>.VarrayColPropertiesDelegate(this, request);
                    case 134:
                        return new OraDelegateProvider<TContext>.VarrayColumnPropertyDescriptionDelegate(this, request);
                    case 135:
                        return new OraDelegateProvider<TContext>.VarrayLobStorageDelegate(this, request);
                    case 136:
                        return new OraDelegateProvider<TContext>.VarrayStorageClauseDelegate(this, request);
                    case 137:
                        return new OraDelegateProvider<TContext>.VarrayStorageLobSegmentDelegate(this, request);
                    case 138:
                        return new OraDelegateProvider<TContext>.XMLTypeColumnPropertiesDelegate(this, request);
                    case 139:
                        return new OraDelegateProvider<TContext>.XMLTypeStorageDelegate(this, request);
                    // Codes 140 to 145 build AsSubqueryDelegate, FlashbackArchiveClauseDelegate,
                    // ForExchangeOrSubqueryDelegate, PhysicalAndTablePropertiesDelegate,
                    // RowArchivalDelegate and RowMovementClauseDelegate. AsSubqueryDelegate at 140
                    // and AsSubqueryClauseDelegate at 286 are two distinct keys.
                    case 140:
                        return new OraDelegateProvider<TContext>.AsSubqueryDelegate(this, request);
                    case 141:
                        return new OraDelegateProvider<TContext>.FlashbackArchiveClauseDelegate(this, request);
                    case 142:
                        return new OraDelegateProvider<TContext>.ForExchangeOrSubqueryDelegate(this, request);
                    case 143:
                        return new OraDelegateProvider<TContext>.PhysicalAndTablePropertiesDelegate(this, request);
                    case 144:
                        return new OraDelegateProvider<TContext>.RowArchivalDelegate(this, request);
                    case 145:
                        return new OraDelegateProvider<TContext>.RowMovementClauseDelegate(this, request);
                    // Codes 146 to 153 build the Dollar-prefixed delegates, from
                    // DollarElseDelegate to DollarIfStatementDelegate. A call with astType 148
                    // yields DollarIfPackageItemDelegate and 150 yields
                    // DollarIfPackageItemElsifDelegate, so the exact number decides which variant
                    // is constructed.
                    case 146:
                        return new OraDelegateProvider<TContext>.DollarElseDelegate(this, request);
                    case 147:
                        return new OraDelegateProvider<TContext>.DollarElsifDelegate(this, request);
                    case 148:
                        return new OraDelegateProvider<TContext>.DollarIfPackageItemDelegate(this, request);
                    case 149:
                        return new OraDelegateProvider<TContext>.DollarIfPackageItemElseDelegate(this, request);
                    case 150:
                        return new OraDelegateProvider<TContext>.DollarIfPackageItemElsifDelegate(this, request);
                    case 151:
                        return new OraDelegateProvider<TContext>.DollarIfPropertyClauseDelegate(this, request);
                    case 152:
                        return new OraDelegateProvider<TContext>.DollarIfPropertyElseDelegate(this, request);
                    case 153:
                        return new OraDelegateProvider<TContext>.DollarIfStatementDelegate(this, request);
                    // Codes 154 to 164 cover materialized view refresh names:
                    // MaterializedViewRefreshDelegate, NeverRefreshDelegate, the Refresh-prefixed
                    // delegates, and RollbackSegmentItemDelegate at 164. Example: astType 160
                    // returns RefreshStartWithNextClauseDelegate, while 159 returns
                    // RefreshStartWithDelegate.
                    case 154:
                        return new OraDelegateProvider<TContext>.MaterializedViewRefreshDelegate(this, request);
                    case 155:
                        return new OraDelegateProvider<TContext>.NeverRefreshDelegate(this, request);
                    case 156:
                        return new OraDelegateProvider<TContext>.RefreshMethodDelegate(this, request);
                    case 157:
                        return new OraDelegateProvider<TContext>.RefreshNextDelegate(this, request);
                    case 158:
                        return new OraDelegateProvider<TContext>.RefreshOnOptionDelegate(this, request);
                    case 159:
                        return new OraDelegateProvider<TContext>.RefreshStartWithDelegate(this, request);
                    case 160:
                        return new OraDelegateProvider<TContext>.RefreshStartWithNextClauseDelegate(this, request);
                    case 161:
                        return new OraDelegateProvider<TContext>.RefreshUsingConstraintsDelegate(this, request);
                    case 162:
                        return new OraDelegateProvider<TContext>.RefreshUsingRollbackSegmentsDelegate(this, request);
                    case 163:
                        return new OraDelegateProvider<TContext>.RefreshWithClauseDelegate(this, request);
                    case 164:
                        return new OraDelegateProvider<TContext>.RollbackSegmentItemDelegate(this, request);
                    // Codes 165 to 179 build further materialized-view-related delegates, starting
                    // with BuildClauseDelegate at 165 and ending with UsingNoIndexClauseDelegate
                    // at 179. QueryRewriteClauseDelegate at 177 differs from
                    // QueryRewriteGrantDelegate at 656.
                    case 165:
                        return new OraDelegateProvider<TContext>.BuildClauseDelegate(this, request);
                    case 166:
                        return new OraDelegateProvider<TContext>.MaterializedViewColumnAliasDelegate(this, request);
                    case 167:
                        return new OraDelegateProvider<TContext>.MaterializedViewColumnElementListDelegate(this, request);
                    case 168:
                        return new OraDelegateProvider<TContext>.MaterializedViewEnableDisableClauseDelegate(this, request);
                    case 169:
                        return new OraDelegateProvider<TContext>.MaterializedViewForUpdateClauseDelegate(this, request);
                    case 170:
                        return new OraDelegateProvider<TContext>.MaterializedViewIndexClauseDelegate(this, request);
                    case 171:
                        return new OraDelegateProvider<TContext>.MaterializedViewScopedTableRefConstraintDelegate(this, request);
                    case 172:
                        return new OraDelegateProvider<TContext>.OfObjectTypeClauseDelegate(this, request);
                    case 173:
                        return new OraDelegateProvider<TContext>.OnPrebuiltTableClauseDelegate(this, request);
                    case 174:
                        return new OraDelegateProvider<TContext>.OnPrebuiltTableOrMaterializedViewPropsDelegate(this, request);
                    case 175:
                        return new OraDelegateProvider<TContext>.OnQueryComputationClauseDelegate(this, request);
                    case 176:
                        return new OraDelegateProvider<TContext>.PhysicalAndMaterializedViewPropertiesDelegate(this, request);
                    case 177:
                        return new OraDelegateProvider<TContext>.QueryRewriteClauseDelegate(this, request);
                    case 178:
                        return new OraDelegateProvider<TContext>.ReducedPrecisionClauseDelegate(this, request);
                    case 179:
                        return new OraDelegateProvider<TContext>.UsingNoIndexClauseDelegate(this, request);
                    // Codes 180 to 185 cover package creation: CreatePackageDelegate,
                    // CreatePackageBodyDelegate, CreatePackageBlockEndDelegate,
                    // PlRoutineHeadingDelegate, CreatePackageBodyStartDelegate and
                    // CreatePackageStartDelegate. The start delegates sit at 184 and 185, after
                    // the body and end delegates, so numbers here do not follow a parse order.
                    case 180:
                        return new OraDelegateProvider<TContext>.CreatePackageDelegate(this, request);
                    case 181:
                        return new OraDelegateProvider<TContext>.CreatePackageBodyDelegate(this, request);
                    case 182:
                        return new OraDelegateProvider<TContext>.CreatePackageBlockEndDelegate(this, request);
                    case 183:
                        return new OraDelegateProvider<TContext>.PlRoutineHeadingDelegate(this, request);
                    case 184:
                        return new OraDelegateProvider<TContext>.CreatePackageBodyStartDelegate(this, request);
                    case 185:
                        return new OraDelegateProvider<TContext>.CreatePackageStartDelegate(this, request);
                    // Codes 186 to 192 build CharactersetLanguageTerritoryDelegate, the two
                    // DnfsSkipDateCache delegates, the three EtOutputFiles delegates and
                    // NameColonDelegate. These are the non-Keyword counterparts of several names
                    // in the 1171 to 1325 block, each reached only through its own number.
                    case 186:
                        return new OraDelegateProvider<TContext>.CharactersetLanguageTerritoryDelegate(this, request);
                    case 187:
                        return new OraDelegateProvider<TContext>.DnfsSkipDateCacheDelegate(this, request);
                    case 188:
                        return new OraDelegateProvider<TContext>.DnfsSkipDateCacheReadsizeDelegate(this, request);
                    case 189:
                        return new OraDelegateProvider<TContext>.EtOutputFilesDelegate(this, request);
                    case 190:
                        return new OraDelegateProvider<TContext>.EtOutputFilesOptionDelegate(this, request);
                    case 191:
                        return new OraDelegateProvider<TContext>.EtOutputFilesSequenceDelegate(this, request);
                    case 192:
                        return new OraDelegateProvider<TContext>.NameColonDelegate(this, request);
                    // Codes 193 to 205 build the RecordSpec-prefixed delegates. Both
                    // RecordSpecByteorderDelegate at 194 and RecoredSpecByteorderDelegate at 205
                    // have labels of their own, and each code builds only the type written on its
                    // line. Example: astType 201 yields RecordSpecLoadWhenDelegate.
                    case 193:
                        return new OraDelegateProvider<TContext>.RecordSpecAllFilesDelegate(this, request);
                    case 194:
                        return new OraDelegateProvider<TContext>.RecordSpecByteorderDelegate(this, request);
                    case 195:
                        return new OraDelegateProvider<TContext>.RecordSpecCredentialDelegate(this, request);
                    case 196:
                        return new OraDelegateProvider<TContext>.RecordSpecDataIsDelegate(this, request);
                    case 197:
                        return new OraDelegateProvider<TContext>.RecordSpecDNFSDisableDirectoryDelegate(this, request);
                    case 198:
                        return new OraDelegateProvider<TContext>.RecordSpecFieldNamesDelegate(this, request);
                    case 199:
                        return new OraDelegateProvider<TContext>.RecordSpecFirstFileDelegate(this, request);
                    case 200:
                        return new OraDelegateProvider<TContext>.RecordSpecIoOptionsDelegate(this, request);
                    case 201:
                        return new OraDelegateProvider<TContext>.RecordSpecLoadWhenDelegate(this, request);
                    case 202:
                        return new OraDelegateProvider<TContext>.RecordSpecOptionDelegate(this, request);
                    case 203:
                        return new OraDelegateProvider<TContext>.RecordSpecPreprocessorDelegate(this, request);
                    case 204:
                        return new OraDelegateProvider<TContext>.RecordSpecStringSizeDelegate(this, request);
                    case 205:
                        return new OraDelegateProvider<TContext>.RecoredSpecByteorderDelegate(this, request);
                    // Codes 206 to 235 build field-definition and loader related delegates, from
                    // BlobClobClauseDelegate to StartofDefinitionDelegate. The
                    // FieldDefinition-prefixed types occupy 212 to 221. Tracing astType 218 gives
                    // FieldDefinitionNullifDelegate and 220 gives FieldDefinitionsDelegate.
                    case 206:
                        return new OraDelegateProvider<TContext>.BlobClobClauseDelegate(this, request);
                    case 207:
                        return new OraDelegateProvider<TContext>.CharacterSetClauseDelegate(this, request);
                    case 208:
                        return new OraDelegateProvider<TContext>.ColumnTransformsClauseDelegate(this, request);
                    case 209:
                        return new OraDelegateProvider<TContext>.ConcatDefinitionDelegate(this, request);
                    case 210:
                        return new OraDelegateProvider<TContext>.ConstantDefinitionDelegate(this, request);
                    case 211:
                        return new OraDelegateProvider<TContext>.DataTypeSpecDelegate(this, request);
                    case 212:
                        return new OraDelegateProvider<TContext>.FieldDefinitionAllDelegate(this, request);
                    case 213:
                        return new OraDelegateProvider<TContext>.FieldDefinitionCsvDelegate(this, request);
                    case 214:
                        return new OraDelegateProvider<TContext>.FieldDefinitionDateFormatDelegate(this, request);
                    case 215:
                        return new OraDelegateProvider<TContext>.FieldDefinitionDelimSpecDelegate(this, request);
                    case 216:
                        return new OraDelegateProvider<TContext>.FieldDefinitionIgnoreCharsDelegate(this, request);
                    case 217:
                        return new OraDelegateProvider<TContext>.FieldDefinitionMissingDelegate(this, request);
                    case 218:
                        return new OraDelegateProvider<TContext>.FieldDefinitionNullifDelegate(this, request);
                    case 219:
                        return new OraDelegateProvider<TContext>.FieldDefinitionRejectDelegate(this, request);
                    case 220:
                        return new OraDelegateProvider<TContext>.FieldDefinitionsDelegate(this, request);
                    case 221:
                        return new OraDelegateProvider<TContext>.FieldDefinitionTrimSpecDelegate(this, request);
                    case 222:
                        return new OraDelegateProvider<TContext>.FieldListDelegate(this, request);
                    case 223:
                        return new OraDelegateProvider<TContext>.FieldListItemDelegate(this, request);
                    case 224:
                        return new OraDelegateProvider<TContext>.FieldListPosSpecDelegate(this, request);
                    case 225:
                        return new OraDelegateProvider<TContext>.FieldOrConstantDefinitionDelegate(this, request);
                    case 226:
                        return new OraDelegateProvider<TContext>.FieldRangeConditionDelegate(this, request);
                    case 227:
                        return new OraDelegateProvider<TContext>.FromDirectoryClauseDelegate(this, request);
                    case 228:
                        return new OraDelegateProvider<TContext>.InitSpecDelegate(this, request);
                    case 229:
                        return new OraDelegateProvider<TContext>.LLSClauseDelegate(this, request);
                    case 230:
                        return new OraDelegateProvider<TContext>.LoaderTransformDelegate(this, request);
                    case 231:
                        return new OraDelegateProvider<TContext>.LoaderTransformNullDelegate(this, request);
                    case 232:
                        return new OraDelegateProvider<TContext>.LobfileDefinitionDelegate(this, request);
                    case 233:
                        return new OraDelegateProvider<TContext>.PosSpecIncrementDelegate(this, request);
                    case 234:
                        return new OraDelegateProvider<TContext>.RejectLimitValueAsFieldListIemDelegate(this, request);
                    case 235:
                        return new OraDelegateProvider<TContext>.StartofDefinitionDelegate(this, request);
                    // Codes 236 to 257 cover access-parameter related names such as
                    // CompressionClauseDelegate, DatapumpClauseDelegate, DelimitedByDelegate,
                    // ExternalTableClauseDelegate, TerminatedByDelegate and XmlTagDelegate.
                    // Example: astType 246 returns ExternalTableClauseDelegate and 253 returns
                    // TerminatedByDelegate.
                    case 236:
                        return new OraDelegateProvider<TContext>.CompatibleLatestOptionDelegate(this, request);
                    case 237:
                        return new OraDelegateProvider<TContext>.CompressionClauseDelegate(this, request);
                    case 238:
                        return new OraDelegateProvider<TContext>.DatapumpAccessParameterDelegate(this, request);
                    case 239:
                        return new OraDelegateProvider<TContext>.DatapumpClauseDelegate(this, request);
                    case 240:
                        return new OraDelegateProvider<TContext>.DebugClauseDelegate(this, request);
                    case 241:
                        return new OraDelegateProvider<TContext>.DelimitedByDelegate(this, request);
                    case 242:
                        return new OraDelegateProvider<TContext>.DetectedNewlineDelegate(this, request);
                    case 243:
                        return new OraDelegateProvider<TContext>.EnclosedByDelegate(this, request);
                    case 244:
                        return new OraDelegateProvider<TContext>.EncryptionClauseDelegate(this, request);
                    case 245:
                        return new OraDelegateProvider<TContext>.ExternalDataPropsDelegate(this, request);
                    case 246:
                        return new OraDelegateProvider<TContext>.ExternalTableClauseDelegate(this, request);
                    case 247:
                        return new OraDelegateProvider<TContext>.HadoopTrailersClauseDelegate(this, request);
                    case 248:
                        return new OraDelegateProvider<TContext>.HexadecimalStringDelegate(this, request);
                    case 249:
                        return new OraDelegateProvider<TContext>.JobClauseDelegate(this, request);
                    case 250:
                        return new OraDelegateProvider<TContext>.LogfileNologfileClauseDelegate(this, request);
                    case 251:
                        return new OraDelegateProvider<TContext>.OpaqueFormatSpecDelegate(this, request);
                    case 252:
                        return new OraDelegateProvider<TContext>.RecordFormatInfoDelegate(this, request);
                    case 253:
                        return new OraDelegateProvider<TContext>.TerminatedByDelegate(this, request);
                    case 254:
                        return new OraDelegateProvider<TContext>.VersionClauseDelegate(this, request);
                    case 255:
                        return new OraDelegateProvider<TContext>.VersionStringDelegate(this, request);
                    case 256:
                        return new OraDelegateProvider<TContext>.WorkeridClauseDelegate(this, request);
                    case 257:
                        return new OraDelegateProvider<TContext>.XmlTagDelegate(this, request);
                    // Codes 258 to 282 build LOB-related delegates, from
                    // CacheNoCacheCacheReadsDelegate to LobSubpartitionDelegate.
                    // LobStorageClauseDelegate is at 279, and
                    // LOBParametersItemStorageClauseDelegate at 21 is a separate key. A call with
                    // astType 267 yields LobParametersDelegate.
                    case 258:
                        return new OraDelegateProvider<TContext>.CacheNoCacheCacheReadsDelegate(this, request);
                    case 259:
                        return new OraDelegateProvider<TContext>.CacheReadsDelegate(this, request);
                    case 260:
                        return new OraDelegateProvider<TContext>.EnableDisableStorageInRowDelegate(this, request);
                    case 261:
                        return new OraDelegateProvider<TContext>.EncryptDecryptDelegate(this, request);
                    case 262:
                        return new OraDelegateProvider<TContext>.LobChunkPctversionFreepoolsDelegate(this, request);
                    case 263:
                        return new OraDelegateProvider<TContext>.LobCompressDelegate(this, request);
                    case 264:
                        return new OraDelegateProvider<TContext>.LobCompressionClauseDelegate(this, request);
                    case 265:
                        return new OraDelegateProvider<TContext>.LobDeduplicatedClauseDelegate(this, request);
                    case 266:
                        return new OraDelegateProvider<TContext>.LobKeywordAsParameterDelegate(this, request);
                    case 267:
                        return new OraDelegateProvider<TContext>.LobParametersDelegate(this, request);
                    case 268:
                        return new OraDelegateProvider<TContext>.LobRetentionClauseDelegate(this, request);
                    case 269:
                        return new OraDelegateProvider<TContext>.LobRetentionMinDelegate(this, request);
                    case 270:
                        return new OraDelegateProvider<TContext>.LobRetentionOptionDelegate(this, request);
                    case 271:
                        return new OraDelegateProvider<TContext>.LobParameterOrTablespaceDelegate(this, request);
                    case 272:
                        return new OraDelegateProvider<TContext>.LobParameterOrTablespaceSeqDelegate(this, request);
                    case 273:
                        return new OraDelegateProvider<TContext>.LobPartitioningStorageDelegate(this, request);
                    case 274:
                        return new OraDelegateProvider<TContext>.LobPartitioningStorageOrVarrayColPropertiesDelegate(this, request);
                    case 275:
                        return new OraDelegateProvider<TContext>.LobPartitioningStoragePartDelegate(this, request);
                    case 276:
                        return new OraDelegateProvider<TContext>.LobPartitionStorageDelegate(this, request);
                    case 277:
                        return new OraDelegateProvider<TContext>.LobSegnameOrLobParametersDelegate(this, request);
                    case 278:
                        return new OraDelegateProvider<TContext>.LobSegnameWithLobParametersDelegate(this, request);
                    case 279:
                        return new OraDelegateProvider<TContext>.LobStorageClauseDelegate(this, request);
                    case 280:
                        return new OraDelegateProvider<TContext>.LobStorageClauseOrVarrayColPropertiesDelegate(this, request);
                    case 281:
                        return new OraDelegateProvider<TContext>.LobStorageParametersDelegate(this, request);
                    case 282:
                        return new OraDelegateProvider<TContext>.LobSubpartitionDelegate(this, request);
                    // Codes 283 to 337 cover table-definition names in roughly alphabetical order,
                    // from AccessParametersDelegate to XMLTypeVirtualColumnsDelegate. Example:
                    // astType 299 builds GeneratedAsIdentityDelegate, 312 builds
                    // RelationalTableDelegate and 324 builds TableCompressionDelegate.
                    case 283:
                        return new OraDelegateProvider<TContext>.AccessParametersDelegate(this, request);
                    case 284:
                        return new OraDelegateProvider<TContext>.AllPrimaryUniqueForeignItemDelegate(this, request);
                    case 285:
                        return new OraDelegateProvider<TContext>.AsExpressionColumnOptionDelegate(this, request);
                    case 286:
                        return new OraDelegateProvider<TContext>.AsSubqueryClauseDelegate(this, request);
                    case 287:
                        return new OraDelegateProvider<TContext>.BinaryXmlDelegate(this, request);
                    case 288:
                        return new OraDelegateProvider<TContext>.ColumnAsExprDelegate(this, request);
                    case 289:
                        return new OraDelegateProvider<TContext>.ColumnConstraintSequenceDelegate(this, request);
                    case 290:
                        return new OraDelegateProvider<TContext>.ColumnEncryptDelegate(this, request);
                    case 291:
                        return new OraDelegateProvider<TContext>.ColumnNoLogDelegate(this, request);
                    case 292:
                        return new OraDelegateProvider<TContext>.CtasColumnNameDelegate(this, request);
                    case 293:
                        return new OraDelegateProvider<TContext>.DefaultClauseDelegate(this, request);
                    case 294:
                        return new OraDelegateProvider<TContext>.EnableDisableClauseDelegate(this, request);
                    case 295:
                        return new OraDelegateProvider<TContext>.EncryptionSpecDelegate(this, request);
                    case 296:
                        return new OraDelegateProvider<TContext>.FileWithClobOrBinaryAndLobParameterDelegate(this, request);
                    case 297:
                        return new OraDelegateProvider<TContext>.ForeignKeyDelegate(this, request);
                    case 298:
                        return new OraDelegateProvider<TContext>.ForExchangeDelegate(this, request);
                    case 299:
                        return new OraDelegateProvider<TContext>.GeneratedAsIdentityDelegate(this, request);
                    case 300:
                        return new OraDelegateProvider<TContext>.IdentityLimitValueDelegate(this, request);
                    case 301:
                        return new OraDelegateProvider<TContext>.IdentitySequenceOptionsDelegate(this, request);
                    case 302:
                        return new OraDelegateProvider<TContext>.IdentityStartWithOptionDelegate(this, request);
                    case 303:
                        return new OraDelegateProvider<TContext>.LogicalReplicationDelegate(this, request);
                    case 304:
                        return new OraDelegateProvider<TContext>.NestedTableColPropertiesDelegate(this, request);
                    case 305:
                        return new OraDelegateProvider<TContext>.NestedTablePropertiesDelegate(this, request);
                    case 306:
                        return new OraDelegateProvider<TContext>.ObjectRelationalDelegate(this, request);
                    case 307:
                        return new OraDelegateProvider<TContext>.ObjectTableDelegate(this, request);
                    case 308:
                        return new OraDelegateProvider<TContext>.OutOfLineConstraintPropertyDelegate(this, request);
                    // Codes 308 to 322 include OutOfLineConstraintPropertyDelegate, the
                    // RejectLimit delegates at 310 and 311, and the Supplemental-prefixed
                    // delegates at 321 to 323. RejectLimitValueAsFieldListIemDelegate at 234 is a
                    // different key from RejectLimitValueDelegate at 311.
                    case 309:
                        return new OraDelegateProvider<TContext>.PrivateTableScopeDelegate(this, request);
                    case 310:
                        return new OraDelegateProvider<TContext>.RejectLimitDelegate(this, request);
                    case 311:
                        return new OraDelegateProvider<TContext>.RejectLimitValueDelegate(this, request);
                    case 312:
                        return new OraDelegateProvider<TContext>.RelationalTableDelegate(this, request);
                    case 313:
                        return new OraDelegateProvider<TContext>.RelationalTableDefaultCollationDelegate(this, request);
                    case 314:
                        return new OraDelegateProvider<TContext>.ReturnAsDelegate(this, request);
                    case 315:
                        return new OraDelegateProvider<TContext>.SaltNoSaltDelegate(this, request);
                    case 316:
                        return new OraDelegateProvider<TContext>.SharingExtendedDataDelegate(this, request);
                    case 317:
                        return new OraDelegateProvider<TContext>.SharingValueDelegate(this, request);
                    case 318:
                        return new OraDelegateProvider<TContext>.SortColumnOptionDelegate(this, request);
                    case 319:
                        return new OraDelegateProvider<TContext>.StoreAsObjectOrFileDelegate(this, request);
                    case 320:
                        return new OraDelegateProvider<TContext>.SubstitutableColumnClauseDelegate(this, request);
                    case 321:
                        return new OraDelegateProvider<TContext>.SupplementalIdKeyClauseDelegate(this, request);
                    case 322:
                        return new OraDelegateProvider<TContext>.SupplementalLoggingPropsDelegate(this, request);
                    case 323:
                        return new OraDelegateProvider<TContext>.SupplementalLogGrpClauseDelegate(this, request);
                    // Codes 324 to 337 finish the table-definition run with TableCompression,
                    // TableMemoptimize, TableOnCommit and TableScope delegates, plus column option
                    // delegates. TableScopeDelegate at 330 and TableScopeKeywordDelegate at 1308
                    // are separate keys, so the number alone decides which is built.
                    case 324:
                        return new OraDelegateProvider<TContext>.TableCompressionDelegate(this, request);
                    case 325:
                        return new OraDelegateProvider<TContext>.TableCompressionBasicAdvancedDelegate(this, request);
                    case 326:
                        return new OraDelegateProvider<TContext>.TableMemoptimizeDelegate(this, request);
                    case 327:
                        return new OraDelegateProvider<TContext>.TableOnCommitDefinitionDelegate(this, request);
                    case 328:
                        return new OraDelegateProvider<TContext>.TableOnCommitRowsDelegate(this, request);
                    case 329:
                        return new OraDelegateProvider<TContext>.TableParentDelegate(this, request);
                    case 330:
                        return new OraDelegateProvider<TContext>.TableScopeDelegate(this, request);
                    case 331:
                        return new OraDelegateProvider<TContext>.TableSharingDelegate(this, request);
                    case 332:
                        return new OraDelegateProvider<TContext>.UniqueIndexDelegate(this, request);
                    case 333:
                        return new OraDelegateProvider<TContext>.UsingClobDelegate(this, request);
                    case 334:
                        return new OraDelegateProvider<TContext>.VariableFixedDelegate(this, request);
                    case 335:
                        return new OraDelegateProvider<TContext>.VirtualColumnOptionDelegate(this, request);
                    case 336:
                        return new OraDelegateProvider<TContext>.VisibleOrInvisibleColumnOptionDelegate(this, request);
                    case 337:
                        return new OraDelegateProvider<TContext>.XMLTypeVirtualColumnsDelegate(this, request);
                    // Codes 338 to 377 cover physical property and in-memory names. Starting at
                    // 338, the ...PhysicalPropertyStart delegates are at 338, 339 and 365. Heap
                    // and index organization delegates are at 340 to 342. Example: astType 340
                    // returns HeapOrgTableClauseDelegate.
                    case 338:
                        return new OraDelegateProvider<TContext>.DeferredSegmentPhysicalPropertyStartDelegate(this, request);
                    case 339:
                        return new OraDelegateProvider<TContext>.ExternalPartitionAttributesPhysicalPropertyStartDelegate(this, request);
                    case 340:
                        return new OraDelegateProvider<TContext>.HeapOrgTableClauseDelegate(this, request);
                    case 341:
                        return new OraDelegateProvider<TContext>.IndexOrgOverflowClauseDelegate(this, request);
                    case 342:
                        return new OraDelegateProvider<TContext>.IndexOrgTableClauseDelegate(this, request);
                    // The Inmemory-prefixed delegates take codes 343 to 360, then 375 to 377, with
                    // NoInmemoryDelegate at 364. Tracing astType 353 gives
                    // InmemoryMemcompressDelegate and 354 gives InmemoryMemcompressAutoDelegate.
                    // TablePartitionInmemoryClauseItemDelegate at 442 is unrelated to these codes.
                    case 343:
                        return new OraDelegateProvider<TContext>.InmemoryAttributesDelegate(this, request);
                    case 344:
                        return new OraDelegateProvider<TContext>.InmemoryAttributesOptionsDelegate(this, request);
                    case 345:
                        return new OraDelegateProvider<TContext>.InmemoryColumItemDelegate(this, request);
                    case 346:
                        return new OraDelegateProvider<TContext>.InmemoryColumnsDelegate(this, request);
                    case 347:
                        return new OraDelegateProvider<TContext>.InmemoryDistributeDelegate(this, request);
                    case 348:
                        return new OraDelegateProvider<TContext>.InmemoryDistributeAutoOrByDelegate(this, request);
                    case 349:
                        return new OraDelegateProvider<TContext>.InmemoryDistributeByDelegate(this, request);
                    case 350:
                        return new OraDelegateProvider<TContext>.InmemoryDistributeForServiceDelegate(this, request);
                    case 351:
                        return new OraDelegateProvider<TContext>.InmemoryDuplicateDelegate(this, request);
                    case 352:
                        return new OraDelegateProvider<TContext>.InmemoryDuplicateAllDelegate(this, request);
                    case 353:
                        return new OraDelegateProvider<TContext>.InmemoryMemcompressDelegate(this, request);
                    case 354:
                        return new OraDelegateProvider<TContext>.InmemoryMemcompressAutoDelegate(this, request);
                    case 355:
                        return new OraDelegateProvider<TContext>.InmemoryMemcompressForDelegate(this, request);
                    case 356:
                        return new OraDelegateProvider<TContext>.InmemoryNoDuplicateDelegate(this, request);
                    case 357:
                        return new OraDelegateProvider<TContext>.InmemoryNoMemcompressDelegate(this, request);
                    case 358:
                        return new OraDelegateProvider<TContext>.InmemoryOrNoInmemoryDelegate(this, request);
                    case 359:
                        return new OraDelegateProvider<TContext>.InmemoryPriorityDelegate(this, request);
                    case 360:
                        return new OraDelegateProvider<TContext>.InmemoryTableClauseDelegate(this, request);
                    // Codes 361 to 374 include mapping table, pctthreshold, PhysicalProperties and
                    // prefix compression delegates, and the two ColumnNameUsing delegates at 373
                    // and 374. Example: astType 369 builds PhysicalPropertiesOrgHeapDelegate and
                    // 372 builds PrefixCompressionNoCompressDelegate.
                    case 361:
                        return new OraDelegateProvider<TContext>.MappingPctthresholdPrefixDelegate(this, request);
                    case 362:
                        return new OraDelegateProvider<TContext>.MappingTableDelegate(this, request);
                    case 363:
                        return new OraDelegateProvider<TContext>.MappingTableClauseDelegate(this, request);
                    case 364:
                        return new OraDelegateProvider<TContext>.NoInmemoryDelegate(this, request);
                    case 365:
                        return new OraDelegateProvider<TContext>.OrganizationPhysicalPropertyStartDelegate(this, request);
                    case 366:
                        return new OraDelegateProvider<TContext>.PctthresholdIntegerDelegate(this, request);
                    case 367:
                        return new OraDelegateProvider<TContext>.PhysicalPropertiesClusterDelegate(this, request);
                    case 368:
                        return new OraDelegateProvider<TContext>.PhysicalPropertiesOrgExternalDelegate(this, request);
                    case 369:
                        return new OraDelegateProvider<TContext>.PhysicalPropertiesOrgHeapDelegate(this, request);
                    case 370:
                        return new OraDelegateProvider<TContext>.PhysicalPropertiesOrgIndexDelegate(this, request);
                    case 371:
                        return new OraDelegateProvider<TContext>.PrefixCompressionCompressDelegate(this, request);
                    case 372:
                        return new OraDelegateProvider<TContext>.PrefixCompressionNoCompressDelegate(this, request);
                    case 373:
                        return new OraDelegateProvider<TContext>.ColumnNameUsingItemDelegate(this, request);
                    case 374:
                        return new OraDelegateProvider<TContext>.ColumnNameUsingSequenceDelegate(this, request);
                    case 375:
                        return new OraDelegateProvider<TContext>.InmemoryClauseDelegate(this, request);
                    case 376:
                        return new OraDelegateProvider<TContext>.InmemoryClauseChildDelegate(this, request);
                    case 377:
                        return new OraDelegateProvider<TContext>.InmemoryTextDelegate(this, request);
                    // Codes 378 to 445 build partitioning delegates: composite, hash, list, range,
                    // reference and system partitioning, subpartition descriptions and templates,
                    // and the TablePartition-prefixed items. Example: astType 402 returns
                    // PartitionByRangeDelegate and astType 431 returns SubpartitionByListDelegate.
                    case 378:
                        return new OraDelegateProvider<TContext>.AutomaticStoreInDelegate(this, request);
                    case 379:
                        return new OraDelegateProvider<TContext>.CommonListPartitionDelegate(this, request);
                    case 380:
                        return new OraDelegateProvider<TContext>.CompositeHashPartitionDelegate(this, request);
                    case 381:
                        return new OraDelegateProvider<TContext>.CompositeListPartitionsDelegate(this, request);
                    case 382:
                        return new OraDelegateProvider<TContext>.CompositeRangePartitionsDelegate(this, request);
                    case 383:
                        return new OraDelegateProvider<TContext>.DefaultDirectoryDelegate(this, request);
                    case 384:
                        return new OraDelegateProvider<TContext>.DirectoryLocationSpecifierDelegate(this, request);
                    case 385:
                        return new OraDelegateProvider<TContext>.GlobalPartitionedIndexDelegate(this, request);
                    case 386:
                        return new OraDelegateProvider<TContext>.GlobalPartitionedRangeDelegate(this, request);
                    case 387:
                        return new OraDelegateProvider<TContext>.HashPartitionByQuantityDelegate(this, request);
                    case 388:
                        return new OraDelegateProvider<TContext>.IndexingClauseDelegate(this, request);
                    case 389:
                        return new OraDelegateProvider<TContext>.IndexPartitioningClauseDelegate(this, request);
                    case 390:
                        return new OraDelegateProvider<TContext>.IndividualHashPartitionItemDelegate(this, request);
                    case 391:
                        return new OraDelegateProvider<TContext>.IndividualHashPartitionsDelegate(this, request);
                    case 392:
                        return new OraDelegateProvider<TContext>.ListPartitionDelegate(this, request);
                    case 393:
                        return new OraDelegateProvider<TContext>.ListPartitionDescriptionDelegate(this, request);
                    case 394:
                        return new OraDelegateProvider<TContext>.ListPartitionItemDelegate(this, request);
                    case 395:
                        return new OraDelegateProvider<TContext>.ListValuesDelegate(this, request);
                    case 396:
                        return new OraDelegateProvider<TContext>.ListValuesClauseDelegate(this, request);
                    case 397:
                        return new OraDelegateProvider<TContext>.ListValuesSpecificationDelegate(this, request);
                    case 398:
                        return new OraDelegateProvider<TContext>.NullOrLiteralDelegate(this, request);
                    case 399:
                        return new OraDelegateProvider<TContext>.OverFlowDelegate(this, request);
                    case 400:
                        return new OraDelegateProvider<TContext>.OverFlowStoreInDelegate(this, request);
                    case 401:
                        return new OraDelegateProvider<TContext>.PartitionByIntervalDelegate(this, request);
                    case 402:
                        return new OraDelegateProvider<TContext>.PartitionByRangeDelegate(this, request);
                    // Codes 401 to 422 include PartitionByIntervalDelegate, range partition
                    // descriptions, store-in and compression delegates, and the three
                    // TablePartitionDescription variants at 420 to 422.
                    // TablePartitionDescriptionDelegate at 413 and
                    // TablePartitionDescriptionLobStorageDelegate at 420 are separate keys.
                    case 403:
                        return new OraDelegateProvider<TContext>.RangePartitionDescDelegate(this, request);
                    case 404:
                        return new OraDelegateProvider<TContext>.PartitionDescOptionsDelegate(this, request);
                    case 405:
                        return new OraDelegateProvider<TContext>.ReadOnlyClauseDelegate(this, request);
                    case 406:
                        return new OraDelegateProvider<TContext>.ReferencePartitioningDelegate(this, request);
                    case 407:
                        return new OraDelegateProvider<TContext>.ReferencePartitioningDescDelegate(this, request);
                    case 408:
                        return new OraDelegateProvider<TContext>.ReferencePartitioningDescSequenceDelegate(this, request);
                    case 409:
                        return new OraDelegateProvider<TContext>.StoreInDelegate(this, request);
                    case 410:
                        return new OraDelegateProvider<TContext>.SystemPartitioningDelegate(this, request);
                    case 411:
                        return new OraDelegateProvider<TContext>.TableOrIndexCompressionDelegate(this, request);
                    case 412:
                        return new OraDelegateProvider<TContext>.TableOrPrefixCompressionDelegate(this, request);
                    case 413:
                        return new OraDelegateProvider<TContext>.TablePartitionDescriptionDelegate(this, request);
                    case 414:
                        return new OraDelegateProvider<TContext>.PartitioningStorageClauseDelegate(this, request);
                    case 415:
                        return new OraDelegateProvider<TContext>.PartitioningStorageOverFlowDelegate(this, request);
                    case 416:
                        return new OraDelegateProvider<TContext>.LiteralOrMaxValueDelegate(this, request);
                    case 417:
                        return new OraDelegateProvider<TContext>.RangePartitionsDelegate(this, request);
                    case 418:
                        return new OraDelegateProvider<TContext>.RangePartitionsItemFromSequenceDelegate(this, request);
                    case 419:
                        return new OraDelegateProvider<TContext>.RangeValuesClauseDelegate(this, request);
                    case 420:
                        return new OraDelegateProvider<TContext>.TablePartitionDescriptionLobStorageDelegate(this, request);
                    case 421:
                        return new OraDelegateProvider<TContext>.TablePartitionDescriptionNestedTableDelegate(this, request);
                    case 422:
                        return new OraDelegateProvider<TContext>.TablePartitionDescriptionVarrayColPropertiesDelegate(this, request);
                    // Codes 423 to 437 cover directory location and subpartition descriptions, for
                    // example ListSubpartitionDescDelegate at 425 and SubpartitionTemplateDelegate
                    // at 436. A call with astType 429 builds SubpartitionByHashDelegate and 430
                    // builds SubpartitionByHashSubpartitionsDelegate.
                    case 423:
                        return new OraDelegateProvider<TContext>.DirectoryLocationDelegate(this, request);
                    case 424:
                        return new OraDelegateProvider<TContext>.IndividualHashSubpartsSequenceDelegate(this, request);
                    case 425:
                        return new OraDelegateProvider<TContext>.ListSubpartitionDescDelegate(this, request);
                    case 426:
                        return new OraDelegateProvider<TContext>.ListSubpartitionDescSequenceDelegate(this, request);
                    case 427:
                        return new OraDelegateProvider<TContext>.RangeSubpartitionDescDelegate(this, request);
                    case 428:
                        return new OraDelegateProvider<TContext>.RangeSubpartitionDescSequenceDelegate(this, request);
                    case 429:
                        return new OraDelegateProvider<TContext>.SubpartitionByHashDelegate(this, request);
                    case 430:
                        return new OraDelegateProvider<TContext>.SubpartitionByHashSubpartitionsDelegate(this, request);
                    case 431:
                        return new OraDelegateProvider<TContext>.SubpartitionByListDelegate(this, request);
                    case 432:
                        return new OraDelegateProvider<TContext>.SubpartitionByRangeDelegate(this, request);
                    case 433:
                        return new OraDelegateProvider<TContext>.SubPartitionOptionDelegate(this, request);
                    case 434:
                        return new OraDelegateProvider<TContext>.SubpartitionSequenceOptionsDelegate(this, request);
                    case 435:
                        return new OraDelegateProvider<TContext>.SubpartitionsOrSubpartitionTemplateDelegate(this, request);
                    case 436:
                        return new OraDelegateProvider<TContext>.SubpartitionTemplateDelegate(this, request);
                    case 437:
                        return new OraDelegateProvider<TContext>.TableSubpartitioningClauseDelegate(this, request);
                    // Codes 438 to 445 build the TablePartition...ItemDelegate types, from
                    // TablePartitionDeferredSegmentItemDelegate to
                    // TablePartitionSegmentAttributesItemDelegate. Example: astType 444 yields
                    // TablePartitionReadOnlyClauseItemDelegate, which is distinct from
                    // ReadOnlyClauseDelegate at 405.
                    case 438:
                        return new OraDelegateProvider<TContext>.TablePartitionDeferredSegmentItemDelegate(this, request);
                    case 439:
                        return new OraDelegateProvider<TContext>.TablePartitionDescriptionOptionItemDelegate(this, request);
                    case 440:
                        return new OraDelegateProvider<TContext>.TablePartitionIlmClauseItemDelegate(this, request);
                    case 441:
                        return new OraDelegateProvider<TContext>.TablePartitionIndexingClauseItemDelegate(this, request);
                    case 442:
                        return new OraDelegateProvider<TContext>.TablePartitionInmemoryClauseItemDelegate(this, request);
                    case 443:
                        return new OraDelegateProvider<TContext>.TablePartitionInternalExternalItemDelegate(this, request);
                    case 444:
                        return new OraDelegateProvider<TContext>.TablePartitionReadOnlyClauseItemDelegate(this, request);
                    case 445:
                        return new OraDelegateProvider<TContext>.TablePartitionSegmentAttributesItemDelegate(this, request);
                    // Codes 446 to 449 build OidClauseDelegate, OidIndexClauseDelegate,
                    // XmlTypeTableDelegate and XmlTypeWithStorageDelegate.
                    // CreateTypeOidClauseDelegate at 478 is a separate key from OidClauseDelegate
                    // at 446.
                    case 446:
                        return new OraDelegateProvider<TContext>.OidClauseDelegate(this, request);
                    case 447:
                        return new OraDelegateProvider<TContext>.OidIndexClauseDelegate(this, request);
                    case 448:
                        return new OraDelegateProvider<TContext>.XmlTypeTableDelegate(this, request);
                    case 449:
                        return new OraDelegateProvider<TContext>.XmlTypeWithStorageDelegate(this, request);
                    // Codes 450 to 468 build trigger-related delegates, from
                    // AssociatesStatisticsTriggerEventDelegate to TriggerOrderingClauseDelegate.
                    // AlterTriggerDelegate at 70 and AllTriggersDelegate at 4 lie outside this
                    // range. Example: astType 452 returns CreateTriggerStartDelegate and 460
                    // returns TimingPointDelegate.
                    case 450:
                        return new OraDelegateProvider<TContext>.AssociatesStatisticsTriggerEventDelegate(this, request);
                    case 451:
                        return new OraDelegateProvider<TContext>.CompoundTriggerDelegate(this, request);
                    case 452:
                        return new OraDelegateProvider<TContext>.CreateTriggerStartDelegate(this, request);
                    case 453:
                        return new OraDelegateProvider<TContext>.DatabaseTriggerEventDelegate(this, request);
                    case 454:
                        return new OraDelegateProvider<TContext>.DdlTriggerEventDelegate(this, request);
                    case 455:
                        return new OraDelegateProvider<TContext>.EachRowTimingOptionDelegate(this, request);
                    case 456:
                        return new OraDelegateProvider<TContext>.ForActionTimeDelegate(this, request);
                    case 457:
                        return new OraDelegateProvider<TContext>.NestedTableOfClauseDelegate(this, request);
                    case 458:
                        return new OraDelegateProvider<TContext>.SetContainerTriggerEventDelegate(this, request);
                    case 459:
                        return new OraDelegateProvider<TContext>.StatementTimingOptionDelegate(this, request);
                    case 460:
                        return new OraDelegateProvider<TContext>.TimingPointDelegate(this, request);
                    case 461:
                        return new OraDelegateProvider<TContext>.TimingPointSectionDelegate(this, request);
                    case 462:
                        return new OraDelegateProvider<TContext>.TransitionTableOrVariableDelegate(this, request);
                    case 463:
                        return new OraDelegateProvider<TContext>.TriggerActionDelegate(this, request);
                    case 464:
                        return new OraDelegateProvider<TContext>.TriggeredBlockStatementDelegate(this, request);
                    case 465:
                        return new OraDelegateProvider<TContext>.TriggerEditionClauseDelegate(this, request);
                    case 466:
                        return new OraDelegateProvider<TContext>.TriggerOnNestedTableDelegate(this, request);
                    case 467:
                        return new OraDelegateProvider<TContext>.TriggerOnPluggableDatabaseDelegate(this, request);
                    case 468:
                        return new OraDelegateProvider<TContext>.TriggerOrderingClauseDelegate(this, request);
                    // Codes 469 to 485 build type specification and creation delegates, from
                    // ConstructorSpecDelegate through TypeDeclElementDelegate. The
                    // CreateType-prefixed delegates occupy 471 to 472 and 475 to 483. A call with
                    // astType 480 builds CreateTypeStartDelegate.
                    case 469:
                        return new OraDelegateProvider<TContext>.ConstructorSpecDelegate(this, request);
                    case 470:
                        return new OraDelegateProvider<TContext>.ConstructorSpecOutDefinitionDelegate(this, request);
                    case 471:
                        return new OraDelegateProvider<TContext>.CreateTypeElementSpecDelegate(this, request);
                    case 472:
                        return new OraDelegateProvider<TContext>.CreateTypeInheritanceClauseDelegate(this, request);
                    case 473:
                        return new OraDelegateProvider<TContext>.MapOrderFunctionSpecDelegate(this, request);
                    case 474:
                        return new OraDelegateProvider<TContext>.SubProgramSpecDelegate(this, request);
                    case 475:
                        return new OraDelegateProvider<TContext>.CreateTypeArrayOrTableDefinitionDelegate(this, request);
                    case 476:
                        return new OraDelegateProvider<TContext>.CreateTypeBodyDelegate(this, request);
                    case 477:
                        return new OraDelegateProvider<TContext>.CreateTypeObjectDefinitionDelegate(this, request);
                    case 478:
                        return new OraDelegateProvider<TContext>.CreateTypeOidClauseDelegate(this, request);
                    case 479:
                        return new OraDelegateProvider<TContext>.CreateTypeOptionDelegate(this, request);
                    case 480:
                        return new OraDelegateProvider<TContext>.CreateTypeStartDelegate(this, request);
                    case 481:
                        return new OraDelegateProvider<TContext>.CreateTypeSubtypeDefinitionDelegate(this, request);
                    case 482:
                        return new OraDelegateProvider<TContext>.CreateTypeVarrayStartDelegate(this, request);
                    case 483:
                        return new OraDelegateProvider<TContext>.CreateTypeVaryingArrayStartDelegate(this, request);
                    case 484:
                        return new OraDelegateProvider<TContext>.TypeDeclBodyDelegate(this, request);
                    case 485:
                        return new OraDelegateProvider<TContext>.TypeDeclElementDelegate(this, request);
                    // Codes 486 to 503 cover view-related names, such as the AllowDisallow
                    // delegates, BequeathDelegate, the ObjView delegates and the View-prefixed
                    // delegates. Example: astType 499 yields ViewOptionsDelegate and 501 yields
                    // ViewSpecificationDelegate.
                    case 486:
                        return new OraDelegateProvider<TContext>.AllowDisallowAnySchemaDelegate(this, request);
                    case 487:
                        return new OraDelegateProvider<TContext>.AllowDisallowNonSchemaDelegate(this, request);
                    case 488:
                        return new OraDelegateProvider<TContext>.BequeathDelegate(this, request);
                    case 489:
                        return new OraDelegateProvider<TContext>.EditionOptionDelegate(this, request);
                    case 490:
                        return new OraDelegateProvider<TContext>.ObjectViewClauseDelegate(this, request);
                    case 491:
                        return new OraDelegateProvider<TContext>.ObjViewClauseConstraintOptionsDelegate(this, request);
                    case 492:
                        return new OraDelegateProvider<TContext>.ObjViewClauseUnderDelegate(this, request);
                    case 493:
                        return new OraDelegateProvider<TContext>.ObjViewClauseWithObjectDelegate(this, request);
                    case 494:
                        return new OraDelegateProvider<TContext>.StoreAllVarraysDelegate(this, request);
                    case 495:
                        return new OraDelegateProvider<TContext>.SubQueryRestrictionClauseDelegate(this, request);
                    case 496:
                        return new OraDelegateProvider<TContext>.ViewAliasInlineConstraintDelegate(this, request);
                    case 497:
                        return new OraDelegateProvider<TContext>.ViewConstraintSequenceDelegate(this, request);
                    case 498:
                        return new OraDelegateProvider<TContext>.ViewEditionableDelegate(this, request);
                    case 499:
                        return new OraDelegateProvider<TContext>.ViewOptionsDelegate(this, request);
                    case 500:
                        return new OraDelegateProvider<TContext>.ViewOutOfLineOrAliasInlineDelegate(this, request);
                    case 501:
                        return new OraDelegateProvider<TContext>.ViewSpecificationDelegate(this, request);
                    case 502:
                        return new OraDelegateProvider<TContext>.ViewXmlObjectOrConstraintsDelegate(this, request);
                    case 503:
                        return new OraDelegateProvider<TContext>.ViewXmlTypeDelegate(this, request);
                    // Codes 504 to 509 build XMLIndexClauseDelegate, XmlSchemaDelegate and the
                    // XMLSchemaSpec and XmlSchemaURLNumeralElement delegates. Each is reached only
                    // through its own code; for example, astType 507 returns
                    // XMLSchemaSpecElementItemDelegate.
                    case 504:
                        return new OraDelegateProvider<TContext>.XMLIndexClauseDelegate(this, request);
                    case 505:
                        return new OraDelegateProvider<TContext>.XmlSchemaDelegate(this, request);
                    case 506:
                        return new OraDelegateProvider<TContext>.XMLSchemaSpecDelegate(this, request);
                    case 507:
                        return new OraDelegateProvider<TContext>.XMLSchemaSpecElementItemDelegate(this, request);
                    case 508:
                        return new OraDelegateProvider<TContext>.XMLSchemaSpecIdDelegate(this, request);
                    case 509:
                        return new OraDelegateProvider<TContext>.XmlSchemaURLNumeralElementDelegate(this, request);
                    // Codes 510 to 675 build grant-related delegates. Nearly all names in this
                    // range end in GrantDelegate, but code 654 builds PrivilegeActionDelegate, so
                    // the suffix is not a rule of the range. Example: astType 510 returns
                    // AdministerDatabaseTriggerGrantDelegate.
                    case 510:
                        return new OraDelegateProvider<TContext>.AdministerDatabaseTriggerGrantDelegate(this, request);
                    case 511:
                        return new OraDelegateProvider<TContext>.AdministerKeyManagementGrantDelegate(this, request);
                    case 512:
                        return new OraDelegateProvider<TContext>.AdministerSqlManagementObjectGrantDelegate(this, request);
                    case 513:
                        return new OraDelegateProvider<TContext>.AdministerSqlTuningSetGrantDelegate(this, request);
                    case 514:
                        return new OraDelegateProvider<TContext>.AlterAnalyticViewGrantDelegate(this, request);
                    case 515:
                        return new OraDelegateProvider<TContext>.AlterAnyIndexGrantDelegate(this, request);
                    case 516:
                        return new OraDelegateProvider<TContext>.AlterAnyProcedureGrantDelegate(this, request);
                    case 517:
                        return new OraDelegateProvider<TContext>.AlterAnyRoleGrantDelegate(this, request);
                    case 518:
                        return new OraDelegateProvider<TContext>.AlterAnyTableGrantDelegate(this, request);
                    case 519:
                        return new OraDelegateProvider<TContext>.AlterAnyTriggerGrantDelegate(this, request);
                    case 520:
                        return new OraDelegateProvider<TContext>.AlterAnyTypeGrantDelegate(this, request);
                    case 521:
                        return new OraDelegateProvider<TContext>.AlterAttributeDimensionGrantDelegate(this, request);
                    case 522:
                        return new OraDelegateProvider<TContext>.AlterClusterGrantDelegate(this, request);
                    case 523:
                        return new OraDelegateProvider<TContext>.AlterCubeGrantDelegate(this, request);
                    case 524:
                        return new OraDelegateProvider<TContext>.AlterDatabaseGrantDelegate(this, request);
                    case 525:
                        return new OraDelegateProvider<TContext>.AlterDatabaseLinkGrantDelegate(this, request);
                    case 526:
                        return new OraDelegateProvider<TContext>.AlterDimensionGrantDelegate(this, request);
                    case 527:
                        return new OraDelegateProvider<TContext>.AlterHierarchyGrantDelegate(this, request);
                    case 528:
                        return new OraDelegateProvider<TContext>.AlterIndexTypeGrantDelegate(this, request);
                    case 529:
                        return new OraDelegateProvider<TContext>.AlterLibraryGrantDelegate(this, request);
                    case 530:
                        return new OraDelegateProvider<TContext>.AlterLockdownProfileGrantDelegate(this, request);
                    case 531:
                        return new OraDelegateProvider<TContext>.AlterMaterializedViewGrantDelegate(this, request);
                    case 532:
                        return new OraDelegateProvider<TContext>.AlterMiningModelGrantDelegate(this, request);
                    case 533:
                        return new OraDelegateProvider<TContext>.AlterOperatorGrantDelegate(this, request);
                    case 534:
                        return new OraDelegateProvider<TContext>.AlterOutlineGrantDelegate(this, request);
                    case 535:
                        return new OraDelegateProvider<TContext>.AlterProfileGrantDelegate(this, request);
                    case 536:
                        return new OraDelegateProvider<TContext>.AlterResourceCostGrantDelegate(this, request);
                    case 537:
                        return new OraDelegateProvider<TContext>.AlterRollbackSegmentGrantDelegate(this, request);
                    case 538:
                        return new OraDelegateProvider<TContext>.AlterSequenceGrantDelegate(this, request);
                    // Codes 538 to 589 continue the grant names, from AlterSequenceGrantDelegate
                    // to CreateTypeGrantDelegate. The CreateAny-prefixed grants sit at 555 to 562.
                    // Example: astType 584 builds CreateSessionGrantDelegate.
                    case 539:
                        return new OraDelegateProvider<TContext>.AlterSessionGrantDelegate(this, request);
                    case 540:
                        return new OraDelegateProvider<TContext>.AlterSqlProfileGrantDelegate(this, request);
                    case 541:
                        return new OraDelegateProvider<TContext>.AlterSqlTranslationProfileGrantDelegate(this, request);
                    case 542:
                        return new OraDelegateProvider<TContext>.AlterSystemGrantDelegate(this, request);
                    case 543:
                        return new OraDelegateProvider<TContext>.AlterTablespaceGrantDelegate(this, request);
                    case 544:
                        return new OraDelegateProvider<TContext>.AlterUserGrantDelegate(this, request);
                    case 545:
                        return new OraDelegateProvider<TContext>.AnalyzeAnyDictionaryGrantDelegate(this, request);
                    case 546:
                        return new OraDelegateProvider<TContext>.AnalyzeAnyGrantDelegate(this, request);
                    case 547:
                        return new OraDelegateProvider<TContext>.AuditAnyGrantDelegate(this, request);
                    case 548:
                        return new OraDelegateProvider<TContext>.AuditSystemGrantDelegate(this, request);
                    case 549:
                        return new OraDelegateProvider<TContext>.BackupAnyTableGrantDelegate(this, request);
                    case 550:
                        return new OraDelegateProvider<TContext>.BecomeUserGrantDelegate(this, request);
                    case 551:
                        return new OraDelegateProvider<TContext>.ChangeNotificationGrantDelegate(this, request);
                    case 552:
                        return new OraDelegateProvider<TContext>.CommentAnyTableGrantDelegate(this, request);
                    case 553:
                        return new OraDelegateProvider<TContext>.CommentMiningModelGrantDelegate(this, request);
                    case 554:
                        return new OraDelegateProvider<TContext>.CreateAnalyticViewGrantDelegate(this, request);
                    case 555:
                        return new OraDelegateProvider<TContext>.CreateAnyContextGrantDelegate(this, request);
                    case 556:
                        return new OraDelegateProvider<TContext>.CreateAnyDirectoryGrantDelegate(this, request);
                    case 557:
                        return new OraDelegateProvider<TContext>.CreateAnyEditionGrantDelegate(this, request);
                    case 558:
                        return new OraDelegateProvider<TContext>.CreateAnyIndexGrantDelegate(this, request);
                    case 559:
                        return new OraDelegateProvider<TContext>.CreateAnyProcedureGrantDelegate(this, request);
                    case 560:
                        return new OraDelegateProvider<TContext>.CreateAnyTableGrantDelegate(this, request);
                    case 561:
                        return new OraDelegateProvider<TContext>.CreateAnyTriggerGrantDelegate(this, request);
                    case 562:
                        return new OraDelegateProvider<TContext>.CreateAnyViewGrantDelegate(this, request);
                    case 563:
                        return new OraDelegateProvider<TContext>.CreateAttributeDimensionGrantDelegate(this, request);
                    case 564:
                        return new OraDelegateProvider<TContext>.CreateClusterGrantDelegate(this, request);
                    case 565:
                        return new OraDelegateProvider<TContext>.CreateCubeBuildProcessGrantDelegate(this, request);
                    case 566:
                        return new OraDelegateProvider<TContext>.CreateCubeGrantDelegate(this, request);
                    case 567:
                        return new OraDelegateProvider<TContext>.CreateDatabaseLinkGrantDelegate(this, request);
                    case 568:
                        return new OraDelegateProvider<TContext>.CreateDimensionGrantDelegate(this, request);
                    case 569:
                        return new OraDelegateProvider<TContext>.CreateExternalJobGrantDelegate(this, request);
                    case 570:
                        return new OraDelegateProvider<TContext>.CreateHierarchyGrantDelegate(this, request);
                    case 571:
                        return new OraDelegateProvider<TContext>.CreateIndexTypeGrantDelegate(this, request);
                    case 572:
                        return new OraDelegateProvider<TContext>.CreateJobGrantDelegate(this, request);
                    case 573:
                        return new OraDelegateProvider<TContext>.CreateLibraryGrantDelegate(this, request);
                    case 574:
                        return new OraDelegateProvider<TContext>.CreateLockdownProfileGrantDelegate(this, request);
                    case 575:
                        return new OraDelegateProvider<TContext>.CreateMaterializedViewGrantDelegate(this, request);
                    case 576:
                        return new OraDelegateProvider<TContext>.CreateMeasureFolderGrantDelegate(this, request);
                    case 577:
                        return new OraDelegateProvider<TContext>.CreateMiningModelGrantDelegate(this, request);
                    case 578:
                        return new OraDelegateProvider<TContext>.CreateOperatorGrantDelegate(this, request);
                    case 579:
                        return new OraDelegateProvider<TContext>.CreateOutlineGrantDelegate(this, request);
                    case 580:
                        return new OraDelegateProvider<TContext>.CreatePluggableDatabaseGrantDelegate(this, request);
                    case 581:
                        return new OraDelegateProvider<TContext>.CreatePublicSynonymGrantDelegate(this, request);
                    case 582:
                        return new OraDelegateProvider<TContext>.CreateRollbackSegmentGrantDelegate(this, request);
                    case 583:
                        return new OraDelegateProvider<TContext>.CreateSequenceGrantDelegate(this, request);
                    case 584:
                        return new OraDelegateProvider<TContext>.CreateSessionGrantDelegate(this, request);
                    case 585:
                        return new OraDelegateProvider<TContext>.CreateSqlProfileGrantDelegate(this, request);
                    case 586:
                        return new OraDelegateProvider<TContext>.CreateSqlTranslationProfileGrantDelegate(this, request);
                    case 587:
                        return new OraDelegateProvider<TContext>.CreateSynonymGrantDelegate(this, request);
                    case 588:
                        return new OraDelegateProvider<TContext>.CreateTablespaceGrantDelegate(this, request);
                    case 589:
                        return new OraDelegateProvider<TContext>.CreateTypeGrantDelegate(this, request);
                    // Codes 590 to 626 cover Debug, Delete and Drop grant delegates.
                    // DropAnyTableGrantDelegate at 602 is unrelated to the statement-level Drop
                    // delegates at 685 to 689. Tracing astType 620 gives
                    // DropPublicSynonymGrantDelegate.
                    case 590:
                        return new OraDelegateProvider<TContext>.DebugAnyProcedureGrantDelegate(this, request);
                    case 591:
                        return new OraDelegateProvider<TContext>.DebugConnectSessionGrantDelegate(this, request);
                    case 592:
                        return new OraDelegateProvider<TContext>.DeleteAnyTableGrantDelegate(this, request);
                    case 593:
                        return new OraDelegateProvider<TContext>.DeleteCubeGrantDelegate(this, request);
                    case 594:
                        return new OraDelegateProvider<TContext>.DeleteMeasureFolderGrantDelegate(this, request);
                    case 595:
                        return new OraDelegateProvider<TContext>.DropAnalyticViewGrantDelegate(this, request);
                    case 596:
                        return new OraDelegateProvider<TContext>.DropAnyContextGrantDelegate(this, request);
                    case 597:
                        return new OraDelegateProvider<TContext>.DropAnyDirectoryGrantDelegate(this, request);
                    case 598:
                        return new OraDelegateProvider<TContext>.DropAnyEditionGrantDelegate(this, request);
                    case 599:
                        return new OraDelegateProvider<TContext>.DropAnyIndexGrantDelegate(this, request);
                    case 600:
                        return new OraDelegateProvider<TContext>.DropAnyProcedureGrantDelegate(this, request);
                    case 601:
                        return new OraDelegateProvider<TContext>.DropAnyRoleGrantDelegate(this, request);
                    case 602:
                        return new OraDelegateProvider<TContext>.DropAnyTableGrantDelegate(this, request);
                    case 603:
                        return new OraDelegateProvider<TContext>.DropAnyTriggerGrantDelegate(this, request);
                    case 604:
                        return new OraDelegateProvider<TContext>.DropAnyViewGrantDelegate(this, request);
                    case 605:
                        return new OraDelegateProvider<TContext>.DropAttributeDimensionGrantDelegate(this, request);
                    case 606:
                        return new OraDelegateProvider<TContext>.DropClusterGrantDelegate(this, request);
                    case 607:
                        return new OraDelegateProvider<TContext>.DropCubeBuildProcessGrantDelegate(this, request);
                    case 608:
                        return new OraDelegateProvider<TContext>.DropCubeGrantDelegate(this, request);
                    case 609:
                        return new OraDelegateProvider<TContext>.DropDatabaseLinkGrantDelegate(this, request);
                    case 610:
                        return new OraDelegateProvider<TContext>.DropDimensionGrantDelegate(this, request);
                    case 611:
                        return new OraDelegateProvider<TContext>.DropHierarchyGrantDelegate(this, request);
                    case 612:
                        return new OraDelegateProvider<TContext>.DropIndexTypeGrantDelegate(this, request);
                    case 613:
                        return new OraDelegateProvider<TContext>.DropLibraryGrantDelegate(this, request);
                    case 614:
                        return new OraDelegateProvider<TContext>.DropLockdownProfileGrantDelegate(this, request);
                    case 615:
                        return new OraDelegateProvider<TContext>.DropMaterializedViewGrantDelegate(this, request);
                    case 616:
                        return new OraDelegateProvider<TContext>.DropMeasureFolderGrantDelegate(this, request);
                    case 617:
                        return new OraDelegateProvider<TContext>.DropMiningModelGrantDelegate(this, request);
                    case 618:
                        return new OraDelegateProvider<TContext>.DropOperatorGrantDelegate(this, request);
                    case 619:
                        return new OraDelegateProvider<TContext>.DropOutlineGrantDelegate(this, request);
                    case 620:
                        return new OraDelegateProvider<TContext>.DropPublicSynonymGrantDelegate(this, request);
                    case 621:
                        return new OraDelegateProvider<TContext>.DropRollbackSegmentGrantDelegate(this, request);
                    case 622:
                        return new OraDelegateProvider<TContext>.DropSequenceGrantDelegate(this, request);
                    case 623:
                        return new OraDelegateProvider<TContext>.DropSqlProfileGrantDelegate(this, request);
                    case 624:
                        return new OraDelegateProvider<TContext>.DropSqlTranslationProfileGrantDelegate(this, request);
                    case 625:
                        return new OraDelegateProvider<TContext>.DropSynonymGrantDelegate(this, request);
                    case 626:
                        return new OraDelegateProvider<TContext>.DropTablespaceGrantDelegate(this, request);
                    // Codes 627 to 653 build Execute, Exempt, Flashback, Grant, Inherit, Insert,
                    // Keep, Lock, Manage, Merge and OnCommitRefresh grant delegates. Example:
                    // astType 639 returns GrantAnyPrivilegeGrantDelegate and 649 returns
                    // LockAnyTableGrantDelegate.
                    case 627:
                        return new OraDelegateProvider<TContext>.ExecuteAnyClassGrantDelegate(this, request);
                    case 628:
                        return new OraDelegateProvider<TContext>.ExecuteAnyProcedureGrantDelegate(this, request);
                    case 629:
                        return new OraDelegateProvider<TContext>.ExecuteAnyProgramGrantDelegate(this, request);
                    case 630:
                        return new OraDelegateProvider<TContext>.ExecuteAnyTypeGrantDelegate(this, request);
                    case 631:
                        return new OraDelegateProvider<TContext>.ExecuteIndexTypeGrantDelegate(this, request);
                    case 632:
                        return new OraDelegateProvider<TContext>.ExecuteLibraryGrantDelegate(this, request);
                    case 633:
                        return new OraDelegateProvider<TContext>.ExecuteOperatorGrantDelegate(this, request);
                    case 634:
                        return new OraDelegateProvider<TContext>.ExemptAccessPolicyGrantDelegate(this, request);
                    case 635:
                        return new OraDelegateProvider<TContext>.ExemptRedactionPolicyGrantDelegate(this, request);
                    case 636:
                        return new OraDelegateProvider<TContext>.FlashbackAnyTableGrantDelegate(this, request);
                    case 637:
                        return new OraDelegateProvider<TContext>.FlashbackArchiveGrantDelegate(this, request);
                    case 638:
                        return new OraDelegateProvider<TContext>.ForceTransactionGrantDelegate(this, request);
                    case 639:
                        return new OraDelegateProvider<TContext>.GrantAnyPrivilegeGrantDelegate(this, request);
                    case 640:
                        return new OraDelegateProvider<TContext>.GrantAnyRoleGrantDelegate(this, request);
                    case 641:
                        return new OraDelegateProvider<TContext>.InheritPrivilegesGrantDelegate(this, request);
                    case 642:
                        return new OraDelegateProvider<TContext>.InheritRemotePrivilegesGrantDelegate(this, request);
                    case 643:
                        return new OraDelegateProvider<TContext>.InsertAnyTableGrantDelegate(this, request);
                    case 644:
                        return new OraDelegateProvider<TContext>.InsertCubeGrantDelegate(this, request);
                    case 645:
                        return new OraDelegateProvider<TContext>.InsertMeasureFolderGrantDelegate(this, request);
                    case 646:
                        return new OraDelegateProvider<TContext>.KeepDatetimeGrantDelegate(this, request);
                    case 647:
                        return new OraDelegateProvider<TContext>.KeepSequenceGrantDelegate(this, request);
                    case 648:
                        return new OraDelegateProvider<TContext>.KeepSysguidGrantDelegate(this, request);
                    case 649:
                        return new OraDelegateProvider<TContext>.LockAnyTableGrantDelegate(this, request);
                    case 650:
                        return new OraDelegateProvider<TContext>.ManageSchedulerGrantDelegate(this, request);
                    case 651:
                        return new OraDelegateProvider<TContext>.ManageTablespaceGrantDelegate(this, request);
                    case 652:
                        return new OraDelegateProvider<TContext>.MergeViewGrantDelegate(this, request);
                    case 653:
                        return new OraDelegateProvider<TContext>.OnCommitRefreshGrantDelegate(this, request);
                    // Code 654 builds PrivilegeActionDelegate, the one name in 510 to 675 without
                    // the Grant suffix. PrivilegeKeywordDelegate at 1284 is a different type under
                    // a different code.
                    case 654:
                        return new OraDelegateProvider<TContext>.PrivilegeActionDelegate(this, request);
                    // Codes 655 to 675 finish the grant run, from PurgeDbaRecyclebinGrantDelegate
                    // to UseSqlTranslationProfileGrantDelegate. Example: astType 661 builds
                    // SelectAnyTableGrantDelegate, and 676 already leaves the grant names behind.
                    case 655:
                        return new OraDelegateProvider<TContext>.PurgeDbaRecyclebinGrantDelegate(this, request);
                    case 656:
                        return new OraDelegateProvider<TContext>.QueryRewriteGrantDelegate(this, request);
                    case 657:
                        return new OraDelegateProvider<TContext>.ReadAnyTableGrantDelegate(this, request);
                    case 658:
                        return new OraDelegateProvider<TContext>.RedefineAnyTableGrantDelegate(this, request);
                    case 659:
                        return new OraDelegateProvider<TContext>.RestrictedSessionGrantDelegate(this, request);
                    case 660:
                        return new OraDelegateProvider<TContext>.SelectAnyDictionaryGrantDelegate(this, request);
                    case 661:
                        return new OraDelegateProvider<TContext>.SelectAnyTableGrantDelegate(this, request);
                    case 662:
                        return new OraDelegateProvider<TContext>.SelectAnyTransactionGrantDelegate(this, request);
                    case 663:
                        return new OraDelegateProvider<TContext>.SelectCubeGrantDelegate(this, request);
                    case 664:
                        return new OraDelegateProvider<TContext>.SelectMiningModelGrantDelegate(this, request);
                    case 665:
                        return new OraDelegateProvider<TContext>.SelectSequenceGrantDelegate(this, request);
                    case 666:
                        return new OraDelegateProvider<TContext>.SetContainerGrantDelegate(this, request);
                    case 667:
                        return new OraDelegateProvider<TContext>.TranslateSqlGrantDelegate(this, request);
                    case 668:
                        return new OraDelegateProvider<TContext>.UnderAnyTypeGrantDelegate(this, request);
                    case 669:
                        return new OraDelegateProvider<TContext>.UnderAnyViewGrantDelegate(this, request);
                    case 670:
                        return new OraDelegateProvider<TContext>.UnlimitedTablespaceGrantDelegate(this, request);
                    case 671:
                        return new OraDelegateProvider<TContext>.UpdateAnyTableGrantDelegate(this, request);
                    case 672:
                        return new OraDelegateProvider<TContext>.UpdateCubeBuildProcessGrantDelegate(this, request);
                    case 673:
                        return new OraDelegateProvider<TContext>.UpdateCubeGrantDelegate(this, request);
                    case 674:
                        return new OraDelegateProvider<TContext>.UseAnyJobResourceGrantDelegate(this, request);
                    case 675:
                        return new OraDelegateProvider<TContext>.UseSqlTranslationProfileGrantDelegate(this, request);
                    // Codes 676 to 684 build option and object delegates used near grants:
                    // CascadeConstraintsOptionDelegate, ContainerOptionDelegate,
                    // ForceOptionDelegate, the Java object delegates, ObjectNameDelegate,
                    // ObjectPrivilegeDelegate, OnMiningClauseDelegate and
                    // SqlTranslationProfileObjectDelegate. ObjectNameDelegate at 681 is separate
                    // from ObjectNameKeywordDelegate at 1273.
                    case 676:
                        return new OraDelegateProvider<TContext>.CascadeConstraintsOptionDelegate(this, request);
                    case 677:
                        return new OraDelegateProvider<TContext>.ContainerOptionDelegate(this, request);
                    case 678:
                        return new OraDelegateProvider<TContext>.ForceOptionDelegate(this, request);
                    case 679:
                        return new OraDelegateProvider<TContext>.JavaResourceObjectDelegate(this, request);
                    case 680:
                        return new OraDelegateProvider<TContext>.JavaSourceObjectDelegate(this, request);
                    case 681:
                        return new OraDelegateProvider<TContext>.ObjectNameDelegate(this, request);
                    case 682:
                        return new OraDelegateProvider<TContext>.ObjectPrivilegeDelegate(this, request);
                    case 683:
                        return new OraDelegateProvider<TContext>.OnMiningClauseDelegate(this, request);
                    case 684:
                        return new OraDelegateProvider<TContext>.SqlTranslationProfileObjectDelegate(this, request);
                    // Codes 685 to 689 build DropBehaviorDelegate, DropPackageDelegate,
                    // DropSynonymDelegate, DropSynonymForceOptionDelegate and DropTypeDelegate.
                    // Example: astType 687 returns DropSynonymDelegate and 688 returns
                    // DropSynonymForceOptionDelegate.
                    case 685:
                        return new OraDelegateProvider<TContext>.DropBehaviorDelegate(this, request);
                    case 686:
                        return new OraDelegateProvider<TContext>.DropPackageDelegate(this, request);
                    case 687:
                        return new OraDelegateProvider<TContext>.DropSynonymDelegate(this, request);
                    case 688:
                        return new OraDelegateProvider<TContext>.DropSynonymForceOptionDelegate(this, request);
                    case 689:
                        return new OraDelegateProvider<TContext>.DropTypeDelegate(this, request);
                    // Codes 690 to 693 build ErrorLoggingClauseDelegate, ExplainPlanDelegate,
                    // IntoDelegate and SetStatementIdDelegate. Code 694 then starts the run of
                    // JSON-related names with AtDbLinkNameExprDelegate. That type is distinct from
                    // AtDbLinkNameDelegate at 782.
                    case 690:
                        return new OraDelegateProvider<TContext>.ErrorLoggingClauseDelegate(this, request);
                    case 691:
                        return new OraDelegateProvider<TContext>.ExplainPlanDelegate(this, request);
                    case 692:
                        return new OraDelegateProvider<TContext>.IntoDelegate(this, request);
                    case 693:
                        return new OraDelegateProvider<TContext>.SetStatementIdDelegate(this, request);
                    case 694:
                        return new OraDelegateProvider<TContext>.AtDbLinkNameExprDelegate(this, request);
                    // Codes 695 to 721 build JSON-related delegates, from FormatJsonDelegate to
                    // JsonPrettyClauseDelegate. The JsonValue-prefixed types sit at 709 to 716.
                    // Example: astType 701 returns JsonObjectFunctionDelegate and 719 returns
                    // JsonArrayAggFunctionDelegate.
                    case 695:
                        return new OraDelegateProvider<TContext>.FormatJsonDelegate(this, request);
                    case 696:
                        return new OraDelegateProvider<TContext>.IsJsonExprDelegate(this, request);
                    case 697:
                        return new OraDelegateProvider<TContext>.ExprColonExprRegularEntryDelegate(this, request);
                    case 698:
                        return new OraDelegateProvider<TContext>.JsonObjectAsteriskExprDelegate(this, request);
                    case 699:
                        return new OraDelegateProvider<TContext>.JsonObjectContentDelegate(this, request);
                    case 700:
                        return new OraDelegateProvider<TContext>.JsonObjectEntrySequenceDelegate(this, request);
                    case 701:
                        return new OraDelegateProvider<TContext>.JsonObjectFunctionDelegate(this, request);
                    case 702:
                        return new OraDelegateProvider<TContext>.JsonObjectReturnVarcharWithTypenameDelegate(this, request);
                    case 703:
                        return new OraDelegateProvider<TContext>.JsonObjectWithUniqueKeysClauseDelegate(this, request);
                    case 704:
                        return new OraDelegateProvider<TContext>.JsonOnNullClauseDelegate(this, request);
                    case 705:
                        return new OraDelegateProvider<TContext>.KeyValueRegularEntryDelegate(this, request);
                    case 706:
                        return new OraDelegateProvider<TContext>.RegularEntryWithFormatClauseDelegate(this, request);
                    case 707:
                        return new OraDelegateProvider<TContext>.WildCardEntryDelegate(this, request);
                    case 708:
                        return new OraDelegateProvider<TContext>.ExtraDataDelegate(this, request);
                    case 709:
                        return new OraDelegateProvider<TContext>.JsonValueFunctionDelegate(this, request);
                    case 710:
                        return new OraDelegateProvider<TContext>.JsonValueOnErrorEmptyClauseDelegate(this, request);
                    case 711:
                        return new OraDelegateProvider<TContext>.JsonValueOnMismatchClauseDelegate(this, request);
                    case 712:
                        return new OraDelegateProvider<TContext>.JsonValueOnMismatchValuesDelegate(this, request);
                    case 713:
                        return new OraDelegateProvider<TContext>.JsonValueReturningClauseDelegate(this, request);
                    case 714:
                        return new OraDelegateProvider<TContext>.JsonValueReturnTypeDelegate(this, request);
                    case 715:
                        return new OraDelegateProvider<TContext>.JsonValueReturnUserDefinedTypeDelegate(this, request);
                    case 716:
                        return new OraDelegateProvider<TContext>.JsonValueReturnVarcharDelegate(this, request);
                    case 717:
                        return new OraDelegateProvider<TContext>.MissingDataDelegate(this, request);
                    case 718:
                        return new OraDelegateProvider<TContext>.TypeErrorDelegate(this, request);
                    case 719:
                        return new OraDelegateProvider<TContext>.JsonArrayAggFunctionDelegate(this, request);
                    case 720:
                        return new OraDelegateProvider<TContext>.JsonObjectAggFunctionDelegate(this, request);
                    case 721:
                        return new OraDelegateProvider<TContext>.JsonPrettyClauseDelegate(this, request);
                    // Codes 722 to 739 build function-call delegates such as CastFunctionDelegate,
                    // FirstOrLastFunctionDelegate, SysdateFunctionDelegate, ToDateFunctionDelegate
                    // and TruncFunctionDelegate. Then come ExprAsIdentifierDelegate at 738 and
                    // ReturningSequenceByRefDelegate at 739. Tracing astType 734 gives
                    // ToNumberFunctionDelegate.
                    case 722:
                        return new OraDelegateProvider<TContext>.CastFunctionDelegate(this, request);
                    case 723:
                        return new OraDelegateProvider<TContext>.CastMultisetDelegate(this, request);
                    case 724:
                        return new OraDelegateProvider<TContext>.ExtractAbbrRegionFieldKeywordDelegate(this, request);
                    case 725:
                        return new OraDelegateProvider<TContext>.FirstOrLastFunctionDelegate(this, request);
                    case 726:
                        return new OraDelegateProvider<TContext>.GeneralSetFunctionDelegate(this, request);
                    case 727:
                        return new OraDelegateProvider<TContext>.KeepDenseRankDelegate(this, request);
                    case 728:
                        return new OraDelegateProvider<TContext>.OverAvWindowClauseDelegate(this, request);
                    case 729:
                        return new OraDelegateProvider<TContext>.RatioToReportFunctionDelegate(this, request);
                    case 730:
                        return new OraDelegateProvider<TContext>.SysdateFunctionDelegate(this, request);
                    case 731:
                        return new OraDelegateProvider<TContext>.ToDateFunctionDelegate(this, request);
                    case 732:
                        return new OraDelegateProvider<TContext>.ToFunctionDefaultDelegate(this, request);
                    case 733:
                        return new OraDelegateProvider<TContext>.ToFunctionFormatNLSParamDelegate(this, request);
                    case 734:
                        return new OraDelegateProvider<TContext>.ToNumberFunctionDelegate(this, request);
                    case 735:
                        return new OraDelegateProvider<TContext>.ToTimestampFunctionDelegate(this, request);
                    case 736:
                        return new OraDelegateProvider<TContext>.TruncFunctionDelegate(this, request);
                    case 737:
                        return new OraDelegateProvider<TContext>.UidFunctionDelegate(this, request);
                    case 738:
                        return new OraDelegateProvider<TContext>.ExprAsIdentifierDelegate(this, request);
                    case 739:
                        return new OraDelegateProvider<TContext>.ReturningSequenceByRefDelegate(this, request);
                    // Codes 740 to 747 build XmlElementDelegate, the XMLNamespaces and XMLPassing
                    // clause delegates, XmlPiDelegate and the XmlSerialize delegates.
                    // XmlSerializeDelegate at 744 and XmlSerializeDocumentContentKeywordDelegate
                    // at 1324 are separate keys.
                    case 740:
                        return new OraDelegateProvider<TContext>.XmlElementDelegate(this, request);
                    case 741:
                        return new OraDelegateProvider<TContext>.XMLNamespacesClauseDelegate(this, request);
                    case 742:
                        return new OraDelegateProvider<TContext>.XMLPassingClauseDelegate(this, request);
                    case 743:
                        return new OraDelegateProvider<TContext>.XmlPiDelegate(this, request);
                    case 744:
                        return new OraDelegateProvider<TContext>.XmlSerializeDelegate(this, request);
                    case 745:
                        return new OraDelegateProvider<TContext>.XmlSerializeAsTypeDelegate(this, request);
                    case 746:
                        return new OraDelegateProvider<TContext>.XmlSerializeIndentDelegate(this, request);
                    case 747:
                        return new OraDelegateProvider<TContext>.XmlSerializeSizeAssignDelegate(this, request);
                    // Codes 748 to 780 cover index creation and policy names, from
                    // AddPolicyClauseDelegate to UsableUnusableOptionDelegate.
                    // CreateIndexStatementDelegate is at 755, and
                    // CreateIndexWithParenthesisDelegate at 97 is a different key. Example:
                    // astType 761 builds LocalPartitionedIndexDelegate.
                    case 748:
                        return new OraDelegateProvider<TContext>.AddPolicyClauseDelegate(this, request);
                    case 749:
                        return new OraDelegateProvider<TContext>.AdvancedIndexCompressionDelegate(this, request);
                    case 750:
                        return new OraDelegateProvider<TContext>.BitmapJoinIndexClauseDelegate(this, request);
                    case 751:
                        return new OraDelegateProvider<TContext>.ClusterIndexClauseDelegate(this, request);
                    case 752:
                        return new OraDelegateProvider<TContext>.CompressAdvancedDelegate(this, request);
                    case 753:
                        return new OraDelegateProvider<TContext>.ConditionClauseDelegate(this, request);
                    case 754:
                        return new OraDelegateProvider<TContext>.CreateIndexPropertiesDelegate(this, request);
                    case 755:
                        return new OraDelegateProvider<TContext>.CreateIndexStatementDelegate(this, request);
                    case 756:
                        return new OraDelegateProvider<TContext>.DeferredImmediateInvalidationDelegate(this, request);
                    case 757:
                        return new OraDelegateProvider<TContext>.DeleteOrEnableOrDisablePolicyDelegate(this, request);
                    case 758:
                        return new OraDelegateProvider<TContext>.IndexCompressionDelegate(this, request);
                    case 759:
                        return new OraDelegateProvider<TContext>.IndexSubpartitionClauseDelegate(this, request);
                    case 760:
                        return new OraDelegateProvider<TContext>.LocalDomainIndexClauseDelegate(this, request);
                    case 761:
                        return new OraDelegateProvider<TContext>.LocalPartitionedIndexDelegate(this, request);
                    case 762:
                        return new OraDelegateProvider<TContext>.LocalXMLIndexClauseDelegate(this, request);
                    case 763:
                        return new OraDelegateProvider<TContext>.NameOrAliasWithIndexExprDelegate(this, request);
                    case 764:
                        return new OraDelegateProvider<TContext>.NameWithAliasDelegate(this, request);
                    case 765:
                        return new OraDelegateProvider<TContext>.OnCompPartitionedTableDelegate(this, request);
                    case 766:
                        return new OraDelegateProvider<TContext>.OnHashPartitionedTableDelegate(this, request);
                    // The OnPartitionedTable-prefixed delegates take codes 767 to 771, with
                    // OnCompPartitionedTableDelegate at 765, OnHashPartitionedTableDelegate at 766
                    // and OnRangeOrListPartitionedTableDelegate at 773. A call with astType 770
                    // returns OnPartitionedTableSequenceDelegate.
                    case 767:
                        return new OraDelegateProvider<TContext>.OnPartitionedTableItemDelegate(this, request);
                    case 768:
                        return new OraDelegateProvider<TContext>.OnPartitionedTableItemDescriptionDelegate(this, request);
                    case 769:
                        return new OraDelegateProvider<TContext>.OnPartitionedTablePartitionItemDelegate(this, request);
                    case 770:
                        return new OraDelegateProvider<TContext>.OnPartitionedTableSequenceDelegate(this, request);
                    case 771:
                        return new OraDelegateProvider<TContext>.OnPartitionedTableSubpartitionItemDelegate(this, request);
                    case 772:
                        return new OraDelegateProvider<TContext>.OnPlSqlFunctionNameDelegate(this, request);
                    case 773:
                        return new OraDelegateProvider<TContext>.OnRangeOrListPartitionedTableDelegate(this, request);
                    case 774:
                        return new OraDelegateProvider<TContext>.OptimizeClauseDelegate(this, request);
                    case 775:
                        return new OraDelegateProvider<TContext>.PolicyClauseDelegate(this, request);
                    case 776:
                        return new OraDelegateProvider<TContext>.SegmentAttrOrIndexCompressionDelegate(this, request);
                    case 777:
                        return new OraDelegateProvider<TContext>.TableIndexClauseDelegate(this, request);
                    case 778:
                        return new OraDelegateProvider<TContext>.TieringClauseDelegate(this, request);
                    case 779:
                        return new OraDelegateProvider<TContext>.TrackingStatisticsClauseDelegate(this, request);
                    case 780:
                        return new OraDelegateProvider<TContext>.UsableUnusableOptionDelegate(this, request);
                    // Codes 781 to 816 build general statement and clause delegates such as
                    // MergeInsertRecordBodyDelegate, the Commit delegates at 795 to 798,
                    // CreateDatabaseLinkDelegate, CreateSynonymDelegate and
                    // DeleteStatementDelegate. Example: astType 812 returns
                    // DeleteStatementDelegate and 806 returns CreateSynonymDelegate.
                    case 781:
                        return new OraDelegateProvider<TContext>.MergeInsertRecordBodyDelegate(this, request);
                    case 782:
                        return new OraDelegateProvider<TContext>.AtDbLinkNameDelegate(this, request);
                    case 783:
                        return new OraDelegateProvider<TContext>.AggregateClauseDelegate(this, request);
                    case 784:
                        return new OraDelegateProvider<TContext>.ArrobaDblinkDelegate(this, request);
                    case 785:
                        return new OraDelegateProvider<TContext>.ArrobaDblinkOrPartitionDelegate(this, request);
                    case 786:
                        return new OraDelegateProvider<TContext>.AsAliasDelegate(this, request);
                    case 787:
                        return new OraDelegateProvider<TContext>.ByDefaultDelegate(this, request);
                    case 788:
                        return new OraDelegateProvider<TContext>.ByReferenceDelegate(this, request);
                    case 789:
                        return new OraDelegateProvider<TContext>.CheckOptionDelegate(this, request);
                    case 790:
                        return new OraDelegateProvider<TContext>.CollateDelegate(this, request);
                    case 791:
                        return new OraDelegateProvider<TContext>.CollationDelegate(this, request);
                    case 792:
                        return new OraDelegateProvider<TContext>.ColumnCompressForTypeDelegate(this, request);
                    case 793:
                        return new OraDelegateProvider<TContext>.ColumnCompressRowLevelLockingDelegate(this, request);
                    case 794:
                        return new OraDelegateProvider<TContext>.CommentClauseDelegate(this, request);
                    case 795:
                        return new OraDelegateProvider<TContext>.CommitDelegate(this, request);
                    case 796:
                        return new OraDelegateProvider<TContext>.CommitBodyDelegate(this, request);
                    case 797:
                        return new OraDelegateProvider<TContext>.CommitCommentWriteClauseDelegate(this, request);
                    case 798:
                        return new OraDelegateProvider<TContext>.CommitForceClauseDelegate(this, request);
                    // Codes 799 and 800 build CommonSequenceDelegate and
                    // CommonSequenceScaleShardOptionDelegate. These are separate from
                    // CommonSequenceKeywordDelegate at 1197 and ScaleShardKeywordDelegate at 1300,
                    // each reached only by its own code.
                    case 799:
                        return new OraDelegateProvider<TContext>.CommonSequenceDelegate(this, request);
                    case 800:
                        return new OraDelegateProvider<TContext>.CommonSequenceScaleShardOptionDelegate(this, request);
                    case 801:
                        return new OraDelegateProvider<TContext>.ConditionalExpressionDelegate(this, request);
                    case 802:
                        return new OraDelegateProvider<TContext>.ConnectByRootDelegate(this, request);
                    case 803:
                        return new OraDelegateProvider<TContext>.ConnectToClauseDelegate(this, request);
                    case 804:
                        return new OraDelegateProvider<TContext>.ConstraintsOptionsDelegate(this, request);
                    case 805:
                        return new OraDelegateProvider<TContext>.CreateDatabaseLinkDelegate(this, request);
                    case 806:
                        return new OraDelegateProvider<TContext>.CreateSynonymDelegate(this, request);
                    case 807:
                        return new OraDelegateProvider<TContext>.CurrentEditionDelegate(this, request);
                    case 808:
                        return new OraDelegateProvider<TContext>.DataBaseLinkRefDelegate(this, request);
                    case 809:
                        return new OraDelegateProvider<TContext>.DbLinkAuthenticationClauseDelegate(this, request);
                    case 810:
                        return new OraDelegateProvider<TContext>.DbLinkPropertyDelegate(this, request);
                    case 811:
                        return new OraDelegateProvider<TContext>.DefaultCollationClauseDelegate(this, request);
                    case 812:
                        return new OraDelegateProvider<TContext>.DeleteStatementDelegate(this, request);
                    case 813:
                        return new OraDelegateProvider<TContext>.DomainIndexClauseDelegate(this, request);
                    case 814:
                        return new OraDelegateProvider<TContext>.DropAllDelegate(this, request);
                    case 815:
                        return new OraDelegateProvider<TContext>.EvaluationEditionClauseDelegate(this, request);
                    case 816:
                        return new OraDelegateProvider<TContext>.EvaluationEditionOptionDelegate(this, request);
                    // Codes 817 to 824 build the Boundary-prefixed delegates plus
                    // CurrentMemberDelegate, FollowingBoundaryDelegate and
                    // PrecedingBoundaryDelegate. BoundaryCurrentMemberDelegate at 817 and
                    // CurrentMemberDelegate at 822 are two separate types under two codes.
                    case 817:
                        return new OraDelegateProvider<TContext>.BoundaryCurrentMemberDelegate(this, request);
                    case 818:
                        return new OraDelegateProvider<TContext>.BoundaryExprFollowingDelegate(this, request);
                    case 819:
                        return new OraDelegateProvider<TContext>.BoundaryExprPrecedingDelegate(this, request);
                    case 820:
                        return new OraDelegateProvider<TContext>.BoundaryPrecedingFollowingDelegate(this, request);
                    case 821:
                        return new OraDelegateProvider<TContext>.BoundaryUnboundedFollowingDelegate(this, request);
                    case 822:
                        return new OraDelegateProvider<TContext>.CurrentMemberDelegate(this, request);
                    case 823:
                        return new OraDelegateProvider<TContext>.FollowingBoundaryDelegate(this, request);
                    case 824:
                        return new OraDelegateProvider<TContext>.PrecedingBoundaryDelegate(this, request);
                    // Codes 825 to 846 cover analytic view, lead/lag, bulk exception, rank, rownum
                    // and share names. LeadLagClauseDelegate and its Across and With variants sit
                    // at 831, 832 and 834, with AcrossAncestorDelegate between them at 833.
                    // Example: astType 842 returns RankClauseDelegate.
                    case 825:
                        return new OraDelegateProvider<TContext>.AncestorAtLevelDelegate(this, request);
                    case 826:
                        return new OraDelegateProvider<TContext>.AvHierExpressionDelegate(this, request);
                    case 827:
                        return new OraDelegateProvider<TContext>.AvWindowClauseDelegate(this, request);
                    case 828:
                        return new OraDelegateProvider<TContext>.AvWindowExpressionDelegate(this, request);
                    case 829:
                        return new OraDelegateProvider<TContext>.CursorExpressionDelegate(this, request);
                    case 830:
                        return new OraDelegateProvider<TContext>.IsTypeDelegate(this, request);
                    case 831:
                        return new OraDelegateProvider<TContext>.LeadLagClauseDelegate(this, request);
                    case 832:
                        return new OraDelegateProvider<TContext>.LeadLagClauseAcrossDelegate(this, request);
                    case 833:
                        return new OraDelegateProvider<TContext>.AcrossAncestorDelegate(this, request);
                    case 834:
                        return new OraDelegateProvider<TContext>.LeadLagClauseWithDelegate(this, request);
                    case 835:
                        return new OraDelegateProvider<TContext>.LeadLagExpressionDelegate(this, request);
                    case 836:
                        return new OraDelegateProvider<TContext>.PlSqlBulkExceptionsDelegate(this, request);
                    case 837:
                        return new OraDelegateProvider<TContext>.PlSqlBulkExceptionsCountDelegate(this, request);
                    case 838:
                        return new OraDelegateProvider<TContext>.PlSqlBulkExceptionsIndexDelegate(this, request);
                    case 839:
                        return new OraDelegateProvider<TContext>.PositionFromDelegate(this, request);
                    case 840:
                        return new OraDelegateProvider<TContext>.QdrExpressionDelegate(this, request);
                    case 841:
                        return new OraDelegateProvider<TContext>.QualifierDelegate(this, request);
                    case 842:
                        return new OraDelegateProvider<TContext>.RankClauseDelegate(this, request);
                    case 843:
                        return new OraDelegateProvider<TContext>.RankExpressionDelegate(this, request);
                    case 844:
                        return new OraDelegateProvider<TContext>.RowNumExprDelegate(this, request);
                    case 845:
                        return new OraDelegateProvider<TContext>.SeqCurrvalNextvalExprDelegate(this, request);
                    case 846:
                        return new OraDelegateProvider<TContext>.ShareClauseDelegate(this, request);
                    // Codes 847 to 861 build the Hier-prefixed expression delegates, the
                    // MemberExpression delegates at 851 to 855, the ShareClauseRef delegates at
                    // 856 to 858, ShareOfExpressionDelegate at 860 and the WithInLevelParent
                    // delegates at 859 and 861. Tracing astType 853 gives
                    // MemberExpressionHierDelegate.
                    case 847:
                        return new OraDelegateProvider<TContext>.HierAncestorExpressionDelegate(this, request);
                    case 848:
                        return new OraDelegateProvider<TContext>.HierLeadLagClauseDelegate(this, request);
                    case 849:
                        return new OraDelegateProvider<TContext>.HierLeadLagExpressionDelegate(this, request);
                    case 850:
                        return new OraDelegateProvider<TContext>.HierParentExpressionDelegate(this, request);
                    case 851:
                        return new OraDelegateProvider<TContext>.MemberExpressionAllDelegate(this, request);
                    case 852:
                        return new OraDelegateProvider<TContext>.MemberExpressionExprDelegate(this, request);
                    case 853:
                        return new OraDelegateProvider<TContext>.MemberExpressionHierDelegate(this, request);
                    case 854:
                        return new OraDelegateProvider<TContext>.MemberExpressionMemberDelegate(this, request);
                    case 855:
                        return new OraDelegateProvider<TContext>.MemberExpressionNullDelegate(this, request);
                    case 856:
                        return new OraDelegateProvider<TContext>.ShareClauseRefLevelDelegate(this, request);
                    case 857:
                        return new OraDelegateProvider<TContext>.ShareClauseRefMemberDelegate(this, request);
                    case 858:
                        return new OraDelegateProvider<TContext>.ShareClauseRefParentDelegate(this, request);
                    case 859:
                        return new OraDelegateProvider<TContext>.WithInLevelParentAcrossDelegate(this, request);
                    case 860:
                        return new OraDelegateProvider<TContext>.ShareOfExpressionDelegate(this, request);
                    case 861:
                        return new OraDelegateProvider<TContext>.WithInLevelParentAncestorDelegate(this, request);
                    // Codes 862 to 868 build ExprListDelegate, ForceStringDelegate,
                    // ForUpdateClauseDelegate, the two IdentifiedBy delegates,
                    // IdentWithColumnConstraintSeqDelegate and IlmClauseDelegate.
                    // ForceStringDelegate at 863 is distinct from
                    // SavepointClauseOrForceStringDelegate at 1042.
                    case 862:
                        return new OraDelegateProvider<TContext>.ExprListDelegate(this, request);
                    case 863:
                        return new OraDelegateProvider<TContext>.ForceStringDelegate(this, request);
                    case 864:
                        return new OraDelegateProvider<TContext>.ForUpdateClauseDelegate(this, request);
                    case 865:
                        return new OraDelegateProvider<TContext>.IdentifiedByClauseDelegate(this, request);
                    case 866:
                        return new OraDelegateProvider<TContext>.IdentifiedByPasswordClauseDelegate(this, request);
                    case 867:
                        return new OraDelegateProvider<TContext>.IdentWithColumnConstraintSeqDelegate(this, request);
                    case 868:
                        return new OraDelegateProvider<TContext>.IlmClauseDelegate(this, request);
                    // Codes 869 to 876 build insert-related delegates, from
                    // ConditionalInsertClauseDelegate to MultiTableInsertAllDelegate. Example:
                    // astType 873 returns InsertIntoBodyDelegate and 875 returns
                    // InsertValuesConstructorDelegate.
                    case 869:
                        return new OraDelegateProvider<TContext>.ConditionalInsertClauseDelegate(this, request);
                    case 870:
                        return new OraDelegateProvider<TContext>.ConditionalInsertElseDelegate(this, request);
                    case 871:
                        return new OraDelegateProvider<TContext>.ConditionalInsertItemDelegate(this, request);
                    case 872:
                        return new OraDelegateProvider<TContext>.InsertColumnListDelegate(this, request);
                    case 873:
                        return new OraDelegateProvider<TContext>.InsertIntoBodyDelegate(this, request);
                    case 874:
                        return new OraDelegateProvider<TContext>.InsertionTargetTableExpressionDelegate(this, request);
                    case 875:
                        return new OraDelegateProvider<TContext>.InsertValuesConstructorDelegate(this, request);
                    case 876:
                        return new OraDelegateProvider<TContext>.MultiTableInsertAllDelegate(this, request);
                    // Codes 877 to 886 include IsEmptyPredicateDelegate, IsOfTypeDelegate,
                    // LabeledStatDelegate, LibraryClauseDelegate and the Lock-prefixed delegates
                    // at 881 to 886. LockTableDelegate at 884 is separate from TableLockDelegate
                    // at 9 and LockModeKeywordDelegate at 1261.
                    case 877:
                        return new OraDelegateProvider<TContext>.IsEmptyPredicateDelegate(this, request);
                    case 878:
                        return new OraDelegateProvider<TContext>.IsOfTypeDelegate(this, request);
                    case 879:
                        return new OraDelegateProvider<TContext>.LabeledStatDelegate(this, request);
                    case 880:
                        return new OraDelegateProvider<TContext>.LibraryClauseDelegate(this, request);
                    case 881:
                        return new OraDelegateProvider<TContext>.LockExclusiveClauseDelegate(this, request);
                    case 882:
                        return new OraDelegateProvider<TContext>.LockRowClauseDelegate(this, request);
                    case 883:
                        return new OraDelegateProvider<TContext>.LockShareClauseDelegate(this, request);
                    case 884:
                        return new OraDelegateProvider<TContext>.LockTableDelegate(this, request);
                    case 885:
                        return new OraDelegateProvider<TContext>.LockTableInModeDelegate(this, request);
                    case 886:
                        return new OraDelegateProvider<TContext>.LockTableNameDelegate(this, request);
                    // Codes 887 to 905 build MergeStatementDelegate,
                    // MergeUpdateSpecificationDelegate, name and edition delegates,
                    // ODCIParametersDelegate and the Partition...ODCI and XMLIndex parameter
                    // delegates. Example: astType 893 returns NowaitOrWaitOrSkipLockedDelegate,
                    // which is distinct from SkipLockedDelegate at 1125.
                    case 887:
                        return new OraDelegateProvider<TContext>.MergeStatementDelegate(this, request);
                    case 888:
                        return new OraDelegateProvider<TContext>.MergeUpdateSpecificationDelegate(this, request);
                    case 889:
                        return new OraDelegateProvider<TContext>.NameClauseDelegate(this, request);
                    case 890:
                        return new OraDelegateProvider<TContext>.NamedEditionDelegate(this, request);
                    case 891:
                        return new OraDelegateProvider<TContext>.NameReturnTypeDelegate(this, request);
                    case 892:
                        return new OraDelegateProvider<TContext>.NoForceDelegate(this, request);
                    case 893:
                        return new OraDelegateProvider<TContext>.NowaitOrWaitOrSkipLockedDelegate(this, request);
                    case 894:
                        return new OraDelegateProvider<TContext>.NullEditionDelegate(this, request);
                    case 895:
                        return new OraDelegateProvider<TContext>.ODCIParametersDelegate(this, request);
                    case 896:
                        return new OraDelegateProvider<TContext>.OnNullDelegate(this, request);
                    case 897:
                        return new OraDelegateProvider<TContext>.OpaqueTypeDelegate(this, request);
                    case 898:
                        return new OraDelegateProvider<TContext>.ParenthesizedLiteralListDelegate(this, request);
                    case 899:
                        return new OraDelegateProvider<TContext>.ParenthesizedNameDelegate(this, request);
                    case 900:
                        return new OraDelegateProvider<TContext>.ParenthesizedPlusDelegate(this, request);
                    case 901:
                        return new OraDelegateProvider<TContext>.PartialIndexClauseDelegate(this, request);
                    case 902:
                        return new OraDelegateProvider<TContext>.PartitionODCIParametersDelegate(this, request);
                    case 903:
                        return new OraDelegateProvider<TContext>.PartitionODCIParametersSeqDelegate(this, request);
                    case 904:
                        return new OraDelegateProvider<TContext>.PartitionXMLIndexParametersClauseDelegate(this, request);
                    case 905:
                        return new OraDelegateProvider<TContext>.PartitionXMLIndexParametersClauseSeqDelegate(this, request);
                    // Code 906 builds PlCaseStatementDelegate. Codes 907 to 1037 then hold most of
                    // the Pl-prefixed delegates, with a few non-Pl names mixed in, such as
                    // AggregateBodyDelegate at 907, FetchBulkCollectDelegate at 908,
                    // GeneralizedInvocationTargetDelegate at 943, SqlMacroTypeDelegate at 996 and
                    // RestrictReferencePragmaModeDelegate at 1037.
                    case 906:
                        return new OraDelegateProvider<TContext>.PlCaseStatementDelegate(this, request);
                    case 907:
                        return new OraDelegateProvider<TContext>.AggregateBodyDelegate(this, request);
                    case 908:
                        return new OraDelegateProvider<TContext>.FetchBulkCollectDelegate(this, request);
                    case 909:
                        return new OraDelegateProvider<TContext>.FetchHostCursorDelegate(this, request);
                    case 910:
                        return new OraDelegateProvider<TContext>.PlAccessorDelegate(this, request);
                    case 911:
                        return new OraDelegateProvider<TContext>.PlAssignmentStatementDelegate(this, request);
                    // Codes 912 to 925 build the PlBoundsClause delegates, the PlCDeclaration
                    // delegates at 916 to 923,
                    // PlExternalParameterPropertyByReferenceClauseDelegate and
                    // PlJavaDeclarationDelegate. A call with astType 920 yields
                    // PlCDeclarationParametersClauseDelegate.
                    case 912:
                        return new OraDelegateProvider<TContext>.PlBoundsClauseBetweenDelegate(this, request);
                    case 913:
                        return new OraDelegateProvider<TContext>.PlBoundsClauseIndicesDelegate(this, request);
                    case 914:
                        return new OraDelegateProvider<TContext>.PlBoundsClauseLowerUpperDelegate(this, request);
                    case 915:
                        return new OraDelegateProvider<TContext>.PlBoundsClauseValuesDelegate(this, request);
                    case 916:
                        return new OraDelegateProvider<TContext>.PlCDeclarationDelegate(this, request);
                    case 917:
                        return new OraDelegateProvider<TContext>.PlCDeclarationAgentInClauseDelegate(this, request);
                    case 918:
                        return new OraDelegateProvider<TContext>.PlCDeclarationExternalParameterDelegate(this, request);
                    case 919:
                        return new OraDelegateProvider<TContext>.PlCDeclarationIndicatorClauseDelegate(this, request);
                    case 920:
                        return new OraDelegateProvider<TContext>.PlCDeclarationParametersClauseDelegate(this, request);
                    case 921:
                        return new OraDelegateProvider<TContext>.PlCDeclarationPropertyDelegate(this, request);
                    case 922:
                        return new OraDelegateProvider<TContext>.PlCDeclarationSelfClauseDelegate(this, request);
                    case 923:
                        return new OraDelegateProvider<TContext>.PlCDeclarationSelfClauseArgumentDelegate(this, request);
                    case 924:
                        return new OraDelegateProvider<TContext>.PlExternalParameterPropertyByReferenceClauseDelegate(this, request);
                    case 925:
                        return new OraDelegateProvider<TContext>.PlJavaDeclarationDelegate(this, request);
                    case 926:
                        return new OraDelegateProvider<TContext>.PlCloseStatementHostDelegate(this, request);
                    // Codes 926 to 939 cover close, collection method, constant, constraint and
                    // cursor delegates. The PlCollectionMethod delegates at 927 to 930 are
                    // separate from the CollectionMethod...KeywordDelegate types at 1192 to 1194.
                    // Example: astType 936 returns PlCursorForLoopDelegate.
                    case 927:
                        return new OraDelegateProvider<TContext>.PlCollectionMethodIndexDelegate(this, request);
                    case 928:
                        return new OraDelegateProvider<TContext>.PlCollectionMethodNoParamDelegate(this, request);
                    case 929:
                        return new OraDelegateProvider<TContext>.PlCollectionMethodOptionalParamDelegate(this, request);
                    case 930:
                        return new OraDelegateProvider<TContext>.PlCollectionMethodParamDelegate(this, request);
                    case 931:
                        return new OraDelegateProvider<TContext>.PlConstantDeclarationDelegate(this, request);
                    case 932:
                        return new OraDelegateProvider<TContext>.PlConstraintDelegate(this, request);
                    case 933:
                        return new OraDelegateProvider<TContext>.PlConstraintOrCharacterSetDelegate(this, request);
                    case 934:
                        return new OraDelegateProvider<TContext>.PlCursorDeclarationDelegate(this, request);
                    case 935:
                        return new OraDelegateProvider<TContext>.PlCursorDefinitionDelegate(this, request);
                    case 936:
                        return new OraDelegateProvider<TContext>.PlCursorForLoopDelegate(this, request);
                    case 937:
                        return new OraDelegateProvider<TContext>.PlCursorNameParametersDelegate(this, request);
                    case 938:
                        return new OraDelegateProvider<TContext>.PlCursorParameterSeqDelegate(this, request);
                    case 939:
                        return new OraDelegateProvider<TContext>.PlCursorReturnDelegate(this, request);
                    // Codes 940 to 953 build PlDbmsSqlParseCallDelegate, assignment and exception
                    // declaration delegates, and expression-level delegates such as
                    // PlExponentExprDelegate and the PlSqlPercent delegates at 951 and 952.
                    // Tracing astType 948 gives PlNamedCursorPercentBooleanDelegate.
                    case 940:
                        return new OraDelegateProvider<TContext>.PlDbmsSqlParseCallDelegate(this, request);
                    case 941:
                        return new OraDelegateProvider<TContext>.PlDefaultExprAssignDelegate(this, request);
                    case 942:
                        return new OraDelegateProvider<TContext>.PlExceptionDeclarationDelegate(this, request);
                    case 943:
                        return new OraDelegateProvider<TContext>.GeneralizedInvocationTargetDelegate(this, request);
                    case 944:
                        return new OraDelegateProvider<TContext>.PlCollectionExistsDelegate(this, request);
                    case 945:
                        return new OraDelegateProvider<TContext>.PlCollectionNumericSubExprDelegate(this, request);
                    case 946:
                        return new OraDelegateProvider<TContext>.PlConditionalPredicateDelegate(this, request);
                    case 947:
                        return new OraDelegateProvider<TContext>.PlExponentExprDelegate(this, request);
                    case 948:
                        return new OraDelegateProvider<TContext>.PlNamedCursorPercentBooleanDelegate(this, request);
                    case 949:
                        return new OraDelegateProvider<TContext>.PlNamedCursorPercentNumericDelegate(this, request);
                    case 950:
                        return new OraDelegateProvider<TContext>.PlPlaceHolderExprDelegate(this, request);
                    case 951:
                        return new OraDelegateProvider<TContext>.PlSqlPercentBooleanDelegate(this, request);
                    case 952:
                        return new OraDelegateProvider<TContext>.PlSqlPercentNumericDelegate(this, request);
                    case 953:
                        return new OraDelegateProvider<TContext>.PlExpressionTargetDelegate(this, request);
                    case 954:
                        return new OraDelegateProvider<TContext>.PlForAllStatementDelegate(this, request);
                    case 955:
                        return new OraDelegateProvider<TContext>.PlForLoopStatementDelegate(this, request);
                    case 956:
                        return new OraDelegateProvider<TContext>.PlFunctionDeclarationDelegate(this, request);
                    case 957:
                        return new OraDelegateProvider<TContext>.PlFunctionDefinitionDelegate(this, request);
                    case 958:
                        return new OraDelegateProvider<TContext>.PlFunctionDescriptionItemDelegate(this, request);
                    case 959:
                        return new OraDelegateProvider<TContext>.PlFunctionHeadingDelegate(this, request);
                    case 960:
                        return new OraDelegateProvider<TContext>.PlInitializeSectionDelegate(this, request);
                    case 961:
                        return new OraDelegateProvider<TContext>.PlNameParametersDelegate(this, request);
                    case 962:
                        return new OraDelegateProvider<TContext>.PlNestedCallDelegate(this, request);
                    case 963:
                        return new OraDelegateProvider<TContext>.PlOpenForStatementDelegate(this, request);
                    case 964:
                        return new OraDelegateProvider<TContext>.PlOpenStatementDelegate(this, request);
                    case 965:
                        return new OraDelegateProvider<TContext>.PlParameterDeclarationDelegate(this, request);
                    case 966:
                        return new OraDelegateProvider<TContext>.PlParameterDescriptionDelegate(this, request);
                    case 967:
                        return new OraDelegateProvider<TContext>.PlPipeRowStatementDelegate(this, request);
                    case 968:
                        return new OraDelegateProvider<TContext>.PlPlaceHolderDelegate(this, request);
                    case 969:
                        return new OraDelegateProvider<TContext>.PlPragmaStatDelegate(this, request);
                    case 970:
                        return new OraDelegateProvider<TContext>.PlProcedureCallDelegate(this, request);
                    case 971:
                        return new OraDelegateProvider<TContext>.PlProcedureDeclarationDelegate(this, request);
                    case 972:
                        return new OraDelegateProvider<TContext>.PlProcedureDefinitionDelegate(this, request);
                    case 973:
                        return new OraDelegateProvider<TContext>.PlAccessibleByClauseDelegate(this, request);
                    case 974:
                        return new OraDelegateProvider<TContext>.PlDefaultCollationClauseDelegate(this, request);
                    case 975:
                        return new OraDelegateProvider<TContext>.PlInvokerRightsClauseDelegate(this, request);
                    case 976:
                        return new OraDelegateProvider<TContext>.PlBodyDelegate(this, request);
                    case 977:
                        return new OraDelegateProvider<TContext>.PlDataTypeAttributeRefDelegate(this, request);
                    case 978:
                        return new OraDelegateProvider<TContext>.PlProcedureDeclareSectionBodyDelegate(this, request);
                    case 979:
                        return new OraDelegateProvider<TContext>.PlRangeBoundsClauseLowerUpperDelegate(this, request);
                    case 980:
                        return new OraDelegateProvider<TContext>.PlRecordCallDelegate(this, request);
                    case 981:
                        return new OraDelegateProvider<TContext>.PlResultCacheClauseDelegate(this, request);
                    case 982:
                        return new OraDelegateProvider<TContext>.PlResultReliesOnDelegate(this, request);
                    case 983:
                        return new OraDelegateProvider<TContext>.PlBulkCollectIntoClauseDelegate(this, request);
                    case 984:
                        return new OraDelegateProvider<TContext>.PlBulkCollectionItemDelegate(this, request);
                    case 985:
                        return new OraDelegateProvider<TContext>.PlDynamicReturningClauseDelegate(this, request);
                    case 986:
                        return new OraDelegateProvider<TContext>.PlReturnTypeAttributeDelegate(this, request);
                    case 987:
                        return new OraDelegateProvider<TContext>.PlRoutineBodyDelegate(this, request);
                    case 988:
                        return new OraDelegateProvider<TContext>.PlSharingClauseDelegate(this, request);
                    case 989:
                        return new OraDelegateProvider<TContext>.PlSqlBlockDelegate(this, request);
                    case 990:
                        return new OraDelegateProvider<TContext>.PlSqlFunctionDeclarationDelegate(this, request);
                    case 991:
                        return new OraDelegateProvider<TContext>.PlSqlMacroClauseDelegate(this, request);
                    case 992:
                        return new OraDelegateProvider<TContext>.PlSqlProcedureDeclarationDelegate(this, request);
                    case 993:
                        return new OraDelegateProvider<TContext>.PlTypeAttributeAccessDelegate(this, request);
                    case 994:
                        return new OraDelegateProvider<TContext>.PlUsingClauseItemDelegate(this, request);
                    case 995:
                        return new OraDelegateProvider<TContext>.PlVariableDeclarationDelegate(this, request);
                    case 996:
                        return new OraDelegateProvider<TContext>.SqlMacroTypeDelegate(this, request);
                    // Codes 997 to 1010 build iteration-control delegates, from
                    // PlCursorIterationControlDelegate to PlSteppedControlDelegate. The
                    // PlIterationValue delegates at 1002 to 1004 differ only in suffix, so the
                    // code alone picks among them. For example, 1003 gives
                    // PlIterationValueExprDelegate.
                    case 997:
                        return new OraDelegateProvider<TContext>.PlCursorIterationControlDelegate(this, request);
                    case 998:
                        return new OraDelegateProvider<TContext>.PlIterandDeclaratorDelegate(this, request);
                    case 999:
                        return new OraDelegateProvider<TContext>.PlIterationOfControlDelegate(this, request);
                    case 1000:
                        return new OraDelegateProvider<TContext>.PlIterationOfControlExprDelegate(this, request);
                    case 1001:
                        return new OraDelegateProvider<TContext>.PlIterationOfControlParenthesizeDelegate(this, request);
                    case 1002:
                        return new OraDelegateProvider<TContext>.PlIterationValueDynamicSqlDelegate(this, request);
                    case 1003:
                        return new OraDelegateProvider<TContext>.PlIterationValueExprDelegate(this, request);
                    case 1004:
                        return new OraDelegateProvider<TContext>.PlIterationValueStatDelegate(this, request);
                    case 1005:
                        return new OraDelegateProvider<TContext>.PlIteratorDelegate(this, request);
                    case 1006:
                        return new OraDelegateProvider<TContext>.PlPredClauseSeqWhenDelegate(this, request);
                    case 1007:
                        return new OraDelegateProvider<TContext>.PlPredClauseSeqWhileDelegate(this, request);
                    case 1008:
                        return new OraDelegateProvider<TContext>.PlQualIterationCtlDelegate(this, request);
                    case 1009:
                        return new OraDelegateProvider<TContext>.PlRepeatExprDelegate(this, request);
                    case 1010:
                        return new OraDelegateProvider<TContext>.PlSteppedControlDelegate(this, request);
                    // Codes 1011 to 1020 build function clause delegates: deterministic, parallel
                    // enable, the PlPartitionArgumentBy variants at 1013 to 1016, pipelined,
                    // polymorphic table, streaming and schema implementation. A call with astType
                    // 1015 yields PlPartitionArgumentByHashRangeDelegate.
                    case 1011:
                        return new OraDelegateProvider<TContext>.PlDeterministicClauseDelegate(this, request);
                    case 1012:
                        return new OraDelegateProvider<TContext>.PlParallelEnableClauseDelegate(this, request);
                    case 1013:
                        return new OraDelegateProvider<TContext>.PlPartitionArgumentByDelegate(this, request);
                    case 1014:
                        return new OraDelegateProvider<TContext>.PlPartitionArgumentByAnyDelegate(this, request);
                    case 1015:
                        return new OraDelegateProvider<TContext>.PlPartitionArgumentByHashRangeDelegate(this, request);
                    case 1016:
                        return new OraDelegateProvider<TContext>.PlPartitionArgumentByValueColumnDelegate(this, request);
                    case 1017:
                        return new OraDelegateProvider<TContext>.PlPipelinedClauseDelegate(this, request);
                    case 1018:
                        return new OraDelegateProvider<TContext>.PlRowTablePolymorphicDelegate(this, request);
                    case 1019:
                        return new OraDelegateProvider<TContext>.PlStreamingClauseDelegate(this, request);
                    case 1020:
                        return new OraDelegateProvider<TContext>.PlUsingSchemaImplementationDelegate(this, request);
                    // Codes 1021 to 1027 build PlItemMemberErrorDelegate and the type-definition
                    // delegates for associative array index, collection, field, record, ref cursor
                    // and subtype. Example: astType 1025 returns PlRecordTypeDefinitionDelegate.
                    case 1021:
                        return new OraDelegateProvider<TContext>.PlItemMemberErrorDelegate(this, request);
                    case 1022:
                        return new OraDelegateProvider<TContext>.PlAssociateArrayIndexByClauseDelegate(this, request);
                    case 1023:
                        return new OraDelegateProvider<TContext>.PlCollectionTypeDefinitionDelegate(this, request);
                    case 1024:
                        return new OraDelegateProvider<TContext>.PlFieldDefinitionDelegate(this, request);
                    case 1025:
                        return new OraDelegateProvider<TContext>.PlRecordTypeDefinitionDelegate(this, request);
                    case 1026:
                        return new OraDelegateProvider<TContext>.PlRefCursorTypeDefinitionDelegate(this, request);
                    case 1027:
                        return new OraDelegateProvider<TContext>.PlSubtypeDefinitionDelegate(this, request);
                    // Codes 1028 to 1036 build the PlPragma-prefixed delegates, and code 1037
                    // builds RestrictReferencePragmaModeDelegate. PlPragmaStatDelegate at 969 and
                    // RestrictReferencePragmaKeywordDelegate at 1291 are separate keys. Tracing
                    // astType 1031 gives PlPragmaExceptionInitDelegate.
                    case 1028:
                        return new OraDelegateProvider<TContext>.PlPragmaAutonomousTransactionDelegate(this, request);
                    case 1029:
                        return new OraDelegateProvider<TContext>.PlPragmaCoverageDelegate(this, request);
                    case 1030:
                        return new OraDelegateProvider<TContext>.PlPragmaDeprecateDelegate(this, request);
                    case 1031:
                        return new OraDelegateProvider<TContext>.PlPragmaExceptionInitDelegate(this, request);
                    case 1032:
                        return new OraDelegateProvider<TContext>.PlPragmaInlineDelegate(this, request);
                    case 1033:
                        return new OraDelegateProvider<TContext>.PlPragmaRestrictReferencesDelegate(this, request);
                    case 1034:
                        return new OraDelegateProvider<TContext>.PlPragmaSeriallyReusableDelegate(this, request);
                    case 1035:
                        return new OraDelegateProvider<TContext>.PlPragmaSuppressesWarningDelegate(this, request);
                    case 1036:
                        return new OraDelegateProvider<TContext>.PlPragmaUdfDelegate(this, request);
                    case 1037:
                        return new OraDelegateProvider<TContext>.RestrictReferencePragmaModeDelegate(this, request);
                    // Codes 1038 to 1043 build QueryOrCapacityHighOrLowStatementDelegate,
                    // ReturningClauseDelegate, RowIdRangeDelegate, SampleClauseDelegate,
                    // SavepointClauseOrForceStringDelegate and SeedDelegate.
                    // ReturningClauseDelegate at 1039 is distinct from
                    // PlDynamicReturningClauseDelegate at 985.
                    case 1038:
                        return new OraDelegateProvider<TContext>.QueryOrCapacityHighOrLowStatementDelegate(this, request);
                    case 1039:
                        return new OraDelegateProvider<TContext>.ReturningClauseDelegate(this, request);
                    case 1040:
                        return new OraDelegateProvider<TContext>.RowIdRangeDelegate(this, request);
                    case 1041:
                        return new OraDelegateProvider<TContext>.SampleClauseDelegate(this, request);
                    case 1042:
                        return new OraDelegateProvider<TContext>.SavepointClauseOrForceStringDelegate(this, request);
                    case 1043:
                        return new OraDelegateProvider<TContext>.SeedDelegate(this, request);
                    // Codes 1044 to 1064 build model-clause delegates, from CellAssignmentDelegate
                    // to UntilConditionDelegate. The Cell-prefixed types take 1044 to 1049, and
                    // the Model-prefixed types take 1051 to 1056. Example: astType 1051 returns
                    // ModelClauseDelegate and 1057 returns MultiColumnForLoopDelegate.
                    case 1044:
                        return new OraDelegateProvider<TContext>.CellAssignmentDelegate(this, request);
                    case 1045:
                        return new OraDelegateProvider<TContext>.CellAssignmentElementExprDelegate(this, request);
                    case 1046:
                        return new OraDelegateProvider<TContext>.CellReferenceOptionsDelegate(this, request);
                    case 1047:
                        return new OraDelegateProvider<TContext>.CellUniqueDimensionDelegate(this, request);
                    case 1048:
                        return new OraDelegateProvider<TContext>.CellUniqueOptionDelegate(this, request);
                    case 1049:
                        return new OraDelegateProvider<TContext>.CellUniqueSingleDelegate(this, request);
                    case 1050:
                        return new OraDelegateProvider<TContext>.MainModelDelegate(this, request);
                    case 1051:
                        return new OraDelegateProvider<TContext>.ModelClauseDelegate(this, request);
                    case 1052:
                        return new OraDelegateProvider<TContext>.ModelColumnClausesDelegate(this, request);
                    case 1053:
                        return new OraDelegateProvider<TContext>.ModelIterateClauseDelegate(this, request);
                    case 1054:
                        return new OraDelegateProvider<TContext>.ModelRulesClauseDelegate(this, request);
                    case 1055:
                        return new OraDelegateProvider<TContext>.ModelRulesClauseRulesDelegate(this, request);
                    case 1056:
                        return new OraDelegateProvider<TContext>.ModelRulesElementDelegate(this, request);
                    case 1057:
                        return new OraDelegateProvider<TContext>.MultiColumnForLoopDelegate(this, request);
                    case 1058:
                        return new OraDelegateProvider<TContext>.PartitionByExpressionDelegate(this, request);
                    case 1059:
                        return new OraDelegateProvider<TContext>.ReferenceModelDelegate(this, request);
                    case 1060:
                        return new OraDelegateProvider<TContext>.ReturnRowClauseDelegate(this, request);
                    case 1061:
                        return new OraDelegateProvider<TContext>.SingleColumnForLoopDelegate(this, request);
                    case 1062:
                        return new OraDelegateProvider<TContext>.SingleColumnInDelegate(this, request);
                    case 1063:
                        return new OraDelegateProvider<TContext>.SingleColumnLikeDelegate(this, request);
                    case 1064:
                        return new OraDelegateProvider<TContext>.UntilConditionDelegate(this, request);
                    // Codes 1065 to 1079 build query-level delegates such as
                    // AnalyticClauseDelegate, ConnectByDelegate, NestedQueryDelegate,
                    // OrderByDelegate, the Over... delegates, RowLimitingClauseDelegate,
                    // SelectDelegate and SelectBodyDelegate. Tracing astType 1076 gives
                    // SelectDelegate and 1077 gives SelectBodyDelegate.
                    case 1065:
                        return new OraDelegateProvider<TContext>.AnalyticClauseDelegate(this, request);
                    case 1066:
                        return new OraDelegateProvider<TContext>.ConnectByDelegate(this, request);
                    case 1067:
                        return new OraDelegateProvider<TContext>.NestedQueryDelegate(this, request);
                    case 1068:
                        return new OraDelegateProvider<TContext>.OnConditionOrUsingDelegate(this, request);
                    case 1069:
                        return new OraDelegateProvider<TContext>.OrderByDelegate(this, request);
                    case 1070:
                        return new OraDelegateProvider<TContext>.OrderByClauseWithWindowingClauseDelegate(this, request);
                    case 1071:
                        return new OraDelegateProvider<TContext>.OverAnalyticClauseDelegate(this, request);
                    case 1072:
                        return new OraDelegateProvider<TContext>.OverAnalyticClauseExprDelegate(this, request);
                    case 1073:
                        return new OraDelegateProvider<TContext>.OverWindowPartitionClauseDelegate(this, request);
                    case 1074:
                        return new OraDelegateProvider<TContext>.QueryPartitionClauseDelegate(this, request);
                    case 1075:
                        return new OraDelegateProvider<TContext>.RowLimitingClauseDelegate(this, request);
                    case 1076:
                        return new OraDelegateProvider<TContext>.SelectDelegate(this, request);
                    case 1077:
                        return new OraDelegateProvider<TContext>.SelectBodyDelegate(this, request);
                    case 1078:
                        return new OraDelegateProvider<TContext>.SetQuantifierUniqueDelegate(this, request);
                    case 1079:
                        return new OraDelegateProvider<TContext>.WindowNameOrPartitionDelegate(this, request);
                    // Codes 1080 to 1094 build JSON table and path delegates, from
                    // ArrayIntegerDelegate to TrueBehaviorDelegate, with FalseBehaviorDelegate at
                    // 1084. Example: astType 1089 returns JsonTableColumnsValueDelegate and 1090
                    // returns JsonTableNestedColumnsDelegate.
                    case 1080:
                        return new OraDelegateProvider<TContext>.ArrayIntegerDelegate(this, request);
                    case 1081:
                        return new OraDelegateProvider<TContext>.ArrayIntegerSequenceDelegate(this, request);
                    case 1082:
                        return new OraDelegateProvider<TContext>.ArrayStepDelegate(this, request);
                    case 1083:
                        return new OraDelegateProvider<TContext>.ArrayStepPointerDelegate(this, request);
                    case 1084:
                        return new OraDelegateProvider<TContext>.FalseBehaviorDelegate(this, request);
                    case 1085:
                        return new OraDelegateProvider<TContext>.JsonExistsColumnDelegate(this, request);
                    case 1086:
                        return new OraDelegateProvider<TContext>.JsonObjectArrayDelegate(this, request);
                    case 1087:
                        return new OraDelegateProvider<TContext>.JsonObjectKeySequenceDelegate(this, request);
                    case 1088:
                        return new OraDelegateProvider<TContext>.JsonQueryColumnDelegate(this, request);
                    case 1089:
                        return new OraDelegateProvider<TContext>.JsonTableColumnsValueDelegate(this, request);
                    case 1090:
                        return new OraDelegateProvider<TContext>.JsonTableNestedColumnsDelegate(this, request);
                    case 1091:
                        return new OraDelegateProvider<TContext>.JsonValueColumnDelegate(this, request);
                    case 1092:
                        return new OraDelegateProvider<TContext>.NestedClauseDelegate(this, request);
                    case 1093:
                        return new OraDelegateProvider<TContext>.NestedIdentifierPathDelegate(this, request);
                    case 1094:
                        return new OraDelegateProvider<TContext>.TrueBehaviorDelegate(this, request);
                    // Codes 1095 to 1123 cover table-reference names, including
                    // AsOfFlashbackDelegate, CrossJoinDelegate, LateralSubqueryDelegate,
                    // PivotOperationDelegate, the RowPattern delegates at 1110 to 1117 and the
                    // UnPivot delegates at 1119 and 1120. A call with astType 1109 yields
                    // PivotOperationDelegate.
                    case 1095:
                        return new OraDelegateProvider<TContext>.AggregateFunctionAsDelegate(this, request);
                    case 1096:
                        return new OraDelegateProvider<TContext>.AnyKeywordAstDelegate(this, request);
                    case 1097:
                        return new OraDelegateProvider<TContext>.AnyKeywordSequenceDelegate(this, request);
                    case 1098:
                        return new OraDelegateProvider<TContext>.AsOfFlashbackDelegate(this, request);
                    case 1099:
                        return new OraDelegateProvider<TContext>.ContainersClauseDelegate(this, request);
                    case 1100:
                        return new OraDelegateProvider<TContext>.CrossJoinDelegate(this, request);
                    case 1101:
                        return new OraDelegateProvider<TContext>.ExprAliasSequenceDelegate(this, request);
                    case 1102:
                        return new OraDelegateProvider<TContext>.ExprAndAliasDelegate(this, request);
                    case 1103:
                        return new OraDelegateProvider<TContext>.LateralSubqueryDelegate(this, request);
                    case 1104:
                        return new OraDelegateProvider<TContext>.ModifiedExternalAccessParametersDelegate(this, request);
                    case 1105:
                        return new OraDelegateProvider<TContext>.ModifiedExternalTableDelegate(this, request);
                    case 1106:
                        return new OraDelegateProvider<TContext>.NameObjectReferenceDelegate(this, request);
                    case 1107:
                        return new OraDelegateProvider<TContext>.OnlyTableReferenceDelegate(this, request);
                    case 1108:
                        return new OraDelegateProvider<TContext>.PartitionExtensionClauseDelegate(this, request);
                    case 1109:
                        return new OraDelegateProvider<TContext>.PivotOperationDelegate(this, request);
                    case 1110:
                        return new OraDelegateProvider<TContext>.RowPatternDelegate(this, request);
                    case 1111:
                        return new OraDelegateProvider<TContext>.RowPatternClauseDelegate(this, request);
                    case 1112:
                        return new OraDelegateProvider<TContext>.RowPatternDefineDelegate(this, request);
                    case 1113:
                        return new OraDelegateProvider<TContext>.RowPatternDefinitionDelegate(this, request);
                    case 1114:
                        return new OraDelegateProvider<TContext>.RowPatternMeasuresDelegate(this, request);
                    case 1115:
                        return new OraDelegateProvider<TContext>.RowPatternPatternDelegate(this, request);
                    case 1116:
                        return new OraDelegateProvider<TContext>.RowPatternRowsPerMatchDelegate(this, request);
                    case 1117:
                        return new OraDelegateProvider<TContext>.RowPatternTermDelegate(this, request);
                    case 1118:
                        return new OraDelegateProvider<TContext>.ShardsClauseDelegate(this, request);
                    case 1119:
                        return new OraDelegateProvider<TContext>.UnPivotInAsLiteralDelegate(this, request);
                    case 1120:
                        return new OraDelegateProvider<TContext>.UnPivotInClauseItemDelegate(this, request);
                    case 1121:
                        return new OraDelegateProvider<TContext>.OptionalHierarchiesClauseDelegate(this, request);
                    case 1122:
                        return new OraDelegateProvider<TContext>.OptionalModifiedExternalDelegate(this, request);
                    case 1123:
                        return new OraDelegateProvider<TContext>.OptionalPartitionExtensionClauseDelegate(this, request);
                    // Codes 1124 to 1139 build SetTransactionStatementDelegate,
                    // SkipLockedDelegate, StatDelegate, UpdateStatementDelegate at 1134 and
                    // VersionsClauseDelegate at 1138, among others. WaitDelegate at 1139 is
                    // distinct from NowaitOrWaitOrSkipLockedDelegate at 893.
                    case 1124:
                        return new OraDelegateProvider<TContext>.SetTransactionStatementDelegate(this, request);
                    case 1125:
                        return new OraDelegateProvider<TContext>.SkipLockedDelegate(this, request);
                    case 1126:
                        return new OraDelegateProvider<TContext>.StatDelegate(this, request);
                    case 1127:
                        return new OraDelegateProvider<TContext>.SubstitutableAtAllLevelsDelegate(this, request);
                    case 1128:
                        return new OraDelegateProvider<TContext>.SystemGeneratedDelegate(this, request);
                    case 1129:
                        return new OraDelegateProvider<TContext>.DropAllOrReuseStorageDelegate(this, request);
                    case 1130:
                        return new OraDelegateProvider<TContext>.MaterializedViewLogDelegate(this, request);
                    case 1131:
                        return new OraDelegateProvider<TContext>.UnusableBeforeDelegate(this, request);
                    case 1132:
                        return new OraDelegateProvider<TContext>.UnusableBeginningWithDelegate(this, request);
                    case 1133:
                        return new OraDelegateProvider<TContext>.UnusableEditionsClauseDelegate(this, request);
                    case 1134:
                        return new OraDelegateProvider<TContext>.UpdateStatementDelegate(this, request);
                    case 1135:
                        return new OraDelegateProvider<TContext>.UpdateTargetNameDelegate(this, request);
                    case 1136:
                        return new OraDelegateProvider<TContext>.UsageQueueDelegate(this, request);
                    case 1137:
                        return new OraDelegateProvider<TContext>.ValuesPasswordDelegate(this, request);
                    case 1138:
                        return new OraDelegateProvider<TContext>.VersionsClauseDelegate(this, request);
                    case 1139:
                        return new OraDelegateProvider<TContext>.WaitDelegate(this, request);
                    // Codes 1140 to 1152 build analytic view clause delegates and WITH-related
                    // delegates: AddCalcsClauseDelegate, the FilterClause delegates,
                    // HierarchiesClauseDelegate, SubAv delegates, WithCteDelegate,
                    // WithContextDelegate, WriteClauseDelegate and
                    // XmlRegularColumnDefinitionDelegate. Example: astType 1149 returns
                    // WithCteDelegate.
                    case 1140:
                        return new OraDelegateProvider<TContext>.AddCalcsClauseDelegate(this, request);
                    case 1141:
                        return new OraDelegateProvider<TContext>.CalcMeasClauseDelegate(this, request);
                    case 1142:
                        return new OraDelegateProvider<TContext>.FilterClauseHierAliasDelegate(this, request);
                    case 1143:
                        return new OraDelegateProvider<TContext>.FilterClauseMeasuresDelegate(this, request);
                    case 1144:
                        return new OraDelegateProvider<TContext>.FilterClausesDelegate(this, request);
                    case 1145:
                        return new OraDelegateProvider<TContext>.HierarchiesClauseDelegate(this, request);
                    case 1146:
                        return new OraDelegateProvider<TContext>.SearchOderNameDelegate(this, request);
                    case 1147:
                        return new OraDelegateProvider<TContext>.SubAvClauseDelegate(this, request);
                    case 1148:
                        return new OraDelegateProvider<TContext>.SubavFactoringClauseDelegate(this, request);
                    case 1149:
                        return new OraDelegateProvider<TContext>.WithCteDelegate(this, request);
                    case 1150:
                        return new OraDelegateProvider<TContext>.WithContextDelegate(this, request);
                    case 1151:
                        return new OraDelegateProvider<TContext>.WriteClauseDelegate(this, request);
                    case 1152:
                        return new OraDelegateProvider<TContext>.XmlRegularColumnDefinitionDelegate(this, request);
                    // Code 1326 is placed beside 1153 rather than after 1325, and 1327 sits beside
                    // 1154 in the same way. QStringLiteralDelegate and QStringLiteralExprDelegate
                    // are therefore next to each other in the text but far apart in number. A call
                    // with 1326 builds only QStringLiteralDelegate, and 1153 builds only the Expr
                    // variant.
                    case 1326:
                        return new OraDelegateProvider<TContext>.QStringLiteralDelegate(this, request);
                    case 1153:
                        return new OraDelegateProvider<TContext>.QStringLiteralExprDelegate(this, request);
                    // Code 1327 builds UStringLiteralDelegate and code 1154 builds
                    // UStringLiteralExprDelegate, mirroring the 1326 and 1153 pair. These two
                    // labels are the highest and one of the middle codes in the switch. Any code
                    // above 1327 matches nothing and reaches the base provider.
                    case 1327:
                        return new OraDelegateProvider<TContext>.UStringLiteralDelegate(this, request);
                    case 1154:
                        return new OraDelegateProvider<TContext>.UStringLiteralExprDelegate(this, request);
                    // Codes 1155 to 1164 build data type related delegates, from
                    // LengthUnitDelegate to WithLocalTimeZoneDelegate. The Precision-prefixed
                    // types sit at 1158 to 1160. Example: astType 1159 returns
                    // PrecisionIntegerDefinedDelegate and 1160 returns
                    // PrecisionIntegerUndefinedDelegate.
                    case 1155:
                        return new OraDelegateProvider<TContext>.LengthUnitDelegate(this, request);
                    case 1156:
                        return new OraDelegateProvider<TContext>.LongRawTypeDelegate(this, request);
                    case 1157:
                        return new OraDelegateProvider<TContext>.NumberPrecisionWithoutParenthesisDelegate(this, request);
                    case 1158:
                        return new OraDelegateProvider<TContext>.PrecisionDecimalsDelegate(this, request);
                    case 1159:
                        return new OraDelegateProvider<TContext>.PrecisionIntegerDefinedDelegate(this, request);
                    case 1160:
                        return new OraDelegateProvider<TContext>.PrecisionIntegerUndefinedDelegate(this, request);
                    case 1161:
                        return new OraDelegateProvider<TContext>.StringTypeDelegate(this, request);
                    case 1162:
                        return new OraDelegateProvider<TContext>.SysPrefixDelegate(this, request);
                    case 1163:
                        return new OraDelegateProvider<TContext>.UriTypeDelegate(this, request);
                    case 1164:
                        return new OraDelegateProvider<TContext>.WithLocalTimeZoneDelegate(this, request);
                    // Codes 1165 to 1170 build the Wrapped-prefixed heading delegates for
                    // function, package body, package, procedure, type body and type. Code 1170 is
                    // the last label in the text. The next code numerically, 1171, starts the
                    // keyword block near the top of the switch.
                    case 1165:
                        return new OraDelegateProvider<TContext>.WrappedFunctionHeadingDelegate(this, request);
                    case 1166:
                        return new OraDelegateProvider<TContext>.WrappedPackageBodyHeadingDelegate(this, request);
                    case 1167:
                        return new OraDelegateProvider<TContext>.WrappedPackageHeadingDelegate(this, request);
                    case 1168:
                        return new OraDelegateProvider<TContext>.WrappedProcedureHeadingDelegate(this, request);
                    case 1169:
                        return new OraDelegateProvider<TContext>.WrappedTypeBodyHeadingDelegate(this, request);
                    case 1170:
                        return new OraDelegateProvider<TContext>.WrappedTypeHeadingDelegate(this, request);
                    // Reached for any astType under extent 1 that has no label, for example a
                    // negative value or a value above 1327. Breaking out of the switch instead of
                    // returning lets control continue to the base call below. So an unknown code
                    // is handed to the inherited provider, with no exception thrown here and no
                    // null returned here.
                    default:
                        break;
                }
            }
            // Shared fallback for two paths: a languageExtent other than 1, and an extent-1 code
            // with no label. All three arguments are passed on as received, so the base
            // implementation sees the original extent and code. Example: (1, 2000, request) and
            // (3, 0, request) both end here, and what they return depends entirely on the base
            // provider.
            return base.CreateDelegate(languageExtent, astType, request);
        }
    }
}
