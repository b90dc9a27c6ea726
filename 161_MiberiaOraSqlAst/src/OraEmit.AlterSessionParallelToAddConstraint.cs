/*
 * Builds Oracle SQL syntax-tree nodes for ALTER SESSION, ALTER TABLE and related clauses, as part
 * of the OraEmit factory class. Each node kind has a public method that takes the caller's parts
 * and fills in the fixed keywords and punctuators. It also replaces null sequences with empty
 * ones, wraps optional children in Option values, and turns optional-token flags into either a
 * token or an empty option. It then passes the assembled parts to an internal Create method, which
 * only calls the node's constructor. When a flag argument is null, the matching instance field
 * below decides, and every field starts as false.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Kw = Miberia.Ora.Sql.Ast.Keyword;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit : Zenletia.Common.AST.Emit
    {
        /// <summary>
        /// Fallbacks for the nullable bool parameters that decide whether an optional keyword or
        /// punctuator is emitted. A factory reads its field only when the caller passes null for
        /// that flag. Every field is initialized to false, so by default the optional token is left
        /// out. Each name pairs a node with the token it controls; for example,
        /// AlterSessionParallel reads this field for its second PARALLEL keyword. The fields belong
        /// to the instance and are not readonly, so assigning a new value changes every later call
        /// on that instance that leaves the flag null.
        /// </summary>
        bool alterSessionParallelParallel2DefaultValue = false;
        /// <summary>
        /// AddColumnClause reads this when its lpar argument is null. Because it is false, an
        /// omitted lpar produces an empty option instead of an opening parenthesis.
        /// </summary>
        bool addColumnClauseLparDefaultValue = false;
        /// <summary>
        /// Counterpart of the lpar fallback for rpar in AddColumnClause. It is resolved separately
        /// from the lpar flag, so the two do not have to agree.
        /// </summary>
        bool addColumnClauseRparDefaultValue = false;
        bool dropConstraintClauseCascadeDefaultValue = false;
        bool dropConstraintClauseOnlineDefaultValue = false;
        bool modifyColSubstituableNotDefaultValue = false;
        bool modifyColSubstituableForceDefaultValue = false;
        bool modifyConstraintClauseCascadeDefaultValue = false;
        bool moveTableClauseOnlineDefaultValue = false;
        bool moveTablePartitionClauseOnlineDefaultValue = false;
        bool outofLineConstraintSequenceLparDefaultValue = false;
        bool outofLineConstraintSequenceRparDefaultValue = false;
        bool outOfLinePartStorageLparDefaultValue = false;
        bool outOfLinePartStorageRparDefaultValue = false;
        bool rowArchivalAlterTableNoDefaultValue = false;
        bool shrinkClauseCompactDefaultValue = false;
        bool shrinkClauseCascadeDefaultValue = false;
        bool updateIndexClauseUpdateDefaultValue = false;
        bool updateIndexClauseInvalidateDefaultValue = false;
        bool updateIndexClauseGlobalDefaultValue = false;
        bool alterCompileOptionDebugDefaultValue = false;
        bool alterTypeInstantiableFlagNotDefaultValue = false;
        bool alterUsableUnusableOptionOnlineDefaultValue = false;
        bool alterTypeAddAttributeLparDefaultValue = false;
        bool alterTypeAddAttributeRparDefaultValue = false;
        bool alterTypeDropAttributeLparDefaultValue = false;
        bool alterTypeDropAttributeRparDefaultValue = false;
        bool alterTypeExceptionsClauseForceDefaultValue = false;
        bool alterTypeIncludingTableDataNotDefaultValue = false;
        bool alterTypeModifyAttributeLparDefaultValue = false;
        bool alterTypeModifyAttributeRparDefaultValue = false;
        bool notDeferrableNotDefaultValue = false;
        bool computeStatisticsSystemDefaultValue = false;
        bool tablespaceClauseSetDefaultValue = false;
        bool varrayColPropertiesLparDefaultValue = false;
        bool varrayColPropertiesRparDefaultValue = false;
        bool xMLTypeColumnPropertiesColumnDefaultValue = false;
        bool flashbackArchiveClauseNoDefaultValue = false;
        bool rollbackSegmentItemDefaultDefaultValue = false;
        bool dnfsSkipDateCacheReadsizeEqualDefaultValue = false;
        bool recordSpecAllFilesIgnoreDefaultValue = false;
        bool recordSpecFirstFileIgnoreDefaultValue = false;
        bool constantDefinitionColonDefaultValue = false;
        bool dataTypeSpecUnsignedDefaultValue = false;
        bool dataTypeSpecCountedDefaultValue = false;
        bool dataTypeSpecExternalDefaultValue = false;
        bool fieldDefinitionCsvEmbeddedDefaultValue = false;
        bool fieldDefinitionDateFormatDate_FormatDefaultValue = false;
        bool fieldDefinitionDateFormatMaskDefaultValue = false;
        bool fieldDefinitionDelimSpecOptionallyDefaultValue = false;
        bool fieldListItemCommaDefaultValue = false;
        bool fieldListPosSpecPositionDefaultValue = false;
        bool fieldListPosSpecColonDefaultValue = false;
        bool fieldListPosSpecPlusDefaultValue = false;
        bool posSpecIncrementPointerDefaultValue = false;
        bool posSpecIncrementPlusDefaultValue = false;
        bool posSpecIncrementMinusDefaultValue = false;
        bool posSpecIncrementIncrementDefaultValue = false;
        bool detectedNewlineDetectedDefaultValue = false;
        bool enclosedByAndDefaultValue = false;
        bool externalTableClauseTypeDefaultValue = false;
        bool versionClauseEqualDefaultValue = false;
        bool lobPartitioningStoragePartLparDefaultValue = false;
        bool lobPartitioningStoragePartRparDefaultValue = false;
        bool asSubqueryClauseAasDefaultValue = false;
        bool columnNoLogNoDefaultValue = false;
        bool columnNoLogLogDefaultValue = false;
        bool enableDisableClauseCascadeDefaultValue = false;
        bool encryptionSpecUsingDefaultValue = false;
        bool identitySequenceOptionsLparDefaultValue = false;
        bool identitySequenceOptionsRparDefaultValue = false;
        bool logicalReplicationAllDefaultValue = false;
        bool logicalReplicationKeysDefaultValue = false;
        bool returnAsAasDefaultValue = false;
        bool saltNoSaltNoDefaultValue = false;
        bool supplementalLogGrpClauseAlwaysDefaultValue = false;
        bool tableCompressionStoreDefaultValue = false;
        bool uniqueIndexIndexDefaultValue = false;
        bool indexOrgOverflowClauseIncludingDefaultValue = false;
        bool inmemoryDuplicateAllAllDefaultValue = false;
        bool directoryLocationSpecifierColonDefaultValue = false;
        bool listValuesClauseLparDefaultValue = false;
        bool listValuesClauseRparDefaultValue = false;
        bool listValuesSpecificationLparDefaultValue = false;
        bool listValuesSpecificationRparDefaultValue = false;
        bool directoryLocationLparDefaultValue = false;
        bool directoryLocationRparDefaultValue = false;
        bool triggerOnPluggableDatabasePluggableDefaultValue = false;
        bool constructorSpecFinalDefaultValue = false;
        bool constructorSpecInstantiableDefaultValue = false;
        bool constructorSpecOutDefinitionSelfDefaultValue = false;
        bool constructorSpecOutDefinitionInDefaultValue = false;
        bool constructorSpecOutDefinitionOutDefaultValue = false;
        bool constructorSpecOutDefinitionCommaDefaultValue = false;
        bool createTypeElementSpecCommaDefaultValue = false;
        bool createTypeInheritanceClauseNotDefaultValue = false;
        bool createTypeArrayOrTableDefinitionLparDefaultValue = false;
        bool createTypeArrayOrTableDefinitionNotDefaultValue = false;
        bool createTypeArrayOrTableDefinitionNullDefaultValue = false;
        bool createTypeArrayOrTableDefinitionRparDefaultValue = false;
        bool createTypeBodyForceDefaultValue = false;
        bool createTypeOptionNotDefaultValue = false;
        bool createTypeVaryingArrayStartVaryingDefaultValue = false;
        bool viewEditionableEditioningDefaultValue = false;
        bool xMLIndexClauseXdbDefaultValue = false;
        bool xMLIndexClauseDotDefaultValue = false;
        bool xMLSchemaSpecElementDefaultValue = false;
        bool administerSqlTuningSetGrantAnyDefaultValue = false;
        bool alterCubeGrantDimensionDefaultValue = false;
        bool alterDatabaseLinkGrantPublicDefaultValue = false;
        bool createAnalyticViewGrantAnyDefaultValue = false;
        bool createAttributeDimensionGrantAnyDefaultValue = false;
        bool createClusterGrantAnyDefaultValue = false;
        bool createCubeBuildProcessGrantAnyDefaultValue = false;
        bool createCubeGrantAnyDefaultValue = false;
        bool createCubeGrantDimensionDefaultValue = false;
        bool createDatabaseLinkGrantPublicDefaultValue = false;
        bool createDimensionGrantAnyDefaultValue = false;
        bool createHierarchyGrantAnyDefaultValue = false;
        bool createIndexTypeGrantAnyDefaultValue = false;
        bool createJobGrantAnyDefaultValue = false;
        bool createLibraryGrantAnyDefaultValue = false;
        bool createMaterializedViewGrantAnyDefaultValue = false;
        bool createMeasureFolderGrantAnyDefaultValue = false;
        bool createMiningModelGrantAnyDefaultValue = false;
        bool createOperatorGrantAnyDefaultValue = false;
        bool createSequenceGrantAnyDefaultValue = false;
        bool createSqlTranslationProfileGrantAnyDefaultValue = false;
        bool createSynonymGrantAnyDefaultValue = false;
        bool createTypeGrantAnyDefaultValue = false;
        bool deleteCubeGrantDimensionDefaultValue = false;
        bool dropCubeGrantDimensionDefaultValue = false;
        bool flashbackArchiveGrantAdministerDefaultValue = false;
        bool forceTransactionGrantAnyDefaultValue = false;
        bool grantAnyPrivilegeGrantObjectDefaultValue = false;
        bool inheritPrivilegesGrantAnyDefaultValue = false;
        bool inheritRemotePrivilegesGrantAnyDefaultValue = false;
        bool insertCubeGrantDimensionDefaultValue = false;
        bool mergeViewGrantAnyDefaultValue = false;
        bool queryRewriteGrantGlobalDefaultValue = false;
        bool selectCubeGrantDimensionDefaultValue = false;
        bool translateSqlGrantAnyDefaultValue = false;
        bool updateCubeGrantDimensionDefaultValue = false;
        bool dropPackageBodyDefaultValue = false;
        bool dropSynonymPublicDefaultValue = false;
        bool errorLoggingClauseIntoDefaultValue = false;
        bool formatJsonJsonDefaultValue = false;
        bool formatJsonOsonDefaultValue = false;
        bool isJsonExprNotDefaultValue = false;
        bool exprColonExprRegularEntryColonDefaultValue = false;
        bool jsonObjectContentStrictDefaultValue = false;
        bool keyValueRegularEntryKeyDefaultValue = false;
        bool regularEntryWithFormatClauseFormatDefaultValue = false;
        bool regularEntryWithFormatClauseJsonDefaultValue = false;
        bool jsonValueFunctionFormatDefaultValue = false;
        bool jsonValueFunctionJsonDefaultValue = false;
        bool jsonValueReturningClauseAsciiDefaultValue = false;
        bool jsonArrayAggFunctionFormatDefaultValue = false;
        bool jsonArrayAggFunctionJsonDefaultValue = false;
        bool jsonArrayAggFunctionStrictDefaultValue = false;
        bool jsonObjectAggFunctionStrictDefaultValue = false;
        bool toFunctionFormatNLSParamComma2DefaultValue = false;
        bool returningSequenceByRefReturningDefaultValue = false;
        bool returningSequenceByRefLparDefaultValue = false;
        bool returningSequenceByRefRparDefaultValue = false;
        bool xmlElementCommaDefaultValue = false;
        bool xMLPassingClauseByDefaultValue = false;
        bool xMLPassingClauseValueDefaultValue = false;
        bool xmlPiCommaDefaultValue = false;
        bool xmlSerializeIndentNoDefaultValue = false;
        bool localDomainIndexClauseLparDefaultValue = false;
        bool localDomainIndexClauseRparDefaultValue = false;
        bool localXMLIndexClauseLparDefaultValue = false;
        bool localXMLIndexClauseRparDefaultValue = false;
        bool tableIndexClauseLparDefaultValue = false;
        bool tableIndexClauseRparDefaultValue = false;
        bool trackingStatisticsClauseNoDefaultValue = false;
        bool asAliasAasDefaultValue = false;
        bool columnCompressRowLevelLockingNoDefaultValue = false;
        bool createDatabaseLinkSharedDefaultValue = false;
        bool createDatabaseLinkPublicDefaultValue = false;
        bool createSynonymPublicDefaultValue = false;
        bool dropAllAllDefaultValue = false;
        bool forUpdateClauseOfDefaultValue = false;
        bool insertIntoBodyIntoDefaultValue = false;
        bool insertValuesConstructorLparDefaultValue = false;
        bool insertValuesConstructorRparDefaultValue = false;
        bool isOfTypeElementDefaultValue = false;
        bool isOfTypeTypeDefaultValue = false;
        bool lockShareClauseExclusiveDefaultValue = false;
        bool mergeStatementIntoDefaultValue = false;
        bool mergeUpdateSpecificationDeleteDefaultValue = false;
        bool noForceNoDefaultValue = false;
        bool plCaseStatementCase2DefaultValue = false;
        bool fetchBulkCollectLimitDefaultValue = false;
        bool plCollectionMethodNoParamLparDefaultValue = false;
        bool plCollectionMethodNoParamRparDefaultValue = false;
        bool plDefaultExprAssignNotDefaultValue = false;
        bool plDefaultExprAssignNullDefaultValue = false;
        bool plCollectionNumericSubExprLparDefaultValue = false;
        bool plCollectionNumericSubExprRparDefaultValue = false;
        bool plConditionalPredicateLparDefaultValue = false;
        bool plConditionalPredicateRparDefaultValue = false;
        bool plSqlPercentNumericLparDefaultValue = false;
        bool plSqlPercentNumericRparDefaultValue = false;
        bool plForAllStatementSaveDefaultValue = false;
        bool plForAllStatementExceptionsDefaultValue = false;
        bool plParameterDescriptionInDefaultValue = false;
        bool plParameterDescriptionOutDefaultValue = false;
        bool plParameterDescriptionNocopyDefaultValue = false;
        bool plPlaceHolderIndicatorDefaultValue = false;
        bool plDataTypeAttributeRefRefDefaultValue = false;
        bool plUsingClauseItemInDefaultValue = false;
        bool plUsingClauseItemOutDefaultValue = false;
        bool sqlMacroTypeTypeDefaultValue = false;
        bool sqlMacroTypeNamedAnnotationDefaultValue = false;
        bool plIteratorCommaDefaultValue = false;
        bool plQualIterationCtlReverseDefaultValue = false;
        bool plRepeatExprRepeatDefaultValue = false;
        bool plSteppedControlByDefaultValue = false;
        bool plParallelEnableClauseLparDefaultValue = false;
        bool plParallelEnableClauseRparDefaultValue = false;
        bool plRefCursorTypeDefinitionReturnDefaultValue = false;
        bool plSubtypeDefinitionNotDefaultValue = false;
        bool plSubtypeDefinitionNullDefaultValue = false;
        bool plPragmaDeprecateCommaDefaultValue = false;
        bool restrictReferencePragmaModeCommaDefaultValue = false;
        bool sampleClauseBlockDefaultValue = false;
        bool cellReferenceOptionsNavDefaultValue = false;
        bool mainModelMainDefaultValue = false;
        bool singleColumnLikeLikeDefaultValue = false;
        bool connectByNocycleDefaultValue = false;
        bool orderBySiblingsDefaultValue = false;
        bool queryPartitionClauseLparDefaultValue = false;
        bool queryPartitionClauseRparDefaultValue = false;
        bool arrayIntegerToDefaultValue = false;
        bool jsonExistsColumnPathDefaultValue = false;
        bool jsonQueryColumnTruncateDefaultValue = false;
        bool jsonQueryColumnPathDefaultValue = false;
        bool jsonTableNestedColumnsPathDefaultValue = false;
        bool jsonValueColumnTruncateDefaultValue = false;
        bool jsonValueColumnPathDefaultValue = false;
        bool nestedClausePathDefaultValue = false;
        bool rowPatternTermPlusDefaultValue = false;
        bool setTransactionStatementUseDefaultValue = false;
        bool setTransactionStatementRollbackDefaultValue = false;
        bool setTransactionStatementSegmentDefaultValue = false;
        bool setTransactionStatementNameDefaultValue = false;
        bool statSemicolonDefaultValue = false;
        bool substitutableAtAllLevelsNotDefaultValue = false;
        bool usageQueueQueueDefaultValue = false;
        bool withCteLparDefaultValue = false;
        bool withCteRparDefaultValue = false;
        bool longRawTypeRawDefaultValue = false;
        bool withLocalTimeZoneLocalDefaultValue = false;
        bool wrappedFunctionHeadingOrDefaultValue = false;
        bool wrappedFunctionHeadingREPLACEDefaultValue = false;
        bool wrappedPackageBodyHeadingOrDefaultValue = false;
        bool wrappedPackageBodyHeadingREPLACEDefaultValue = false;
        bool wrappedPackageHeadingOrDefaultValue = false;
        bool wrappedPackageHeadingREPLACEDefaultValue = false;
        bool wrappedProcedureHeadingOrDefaultValue = false;
        bool wrappedProcedureHeadingREPLACEDefaultValue = false;
        bool wrappedTypeBodyHeadingOrDefaultValue = false;
        bool wrappedTypeBodyHeadingREPLACEDefaultValue = false;
        bool wrappedTypeHeadingOrDefaultValue = false;
        bool wrappedTypeHeadingREPLACEDefaultValue = false;


        /// <summary>
        /// Builds an ALTER SESSION PARALLEL node. The first PARALLEL keyword is always created. A
        /// second PARALLEL is added only when parallel2 is true, or when parallel2 is null and the
        /// field default is true. For example, parallel2 = true gives two PARALLEL keyword nodes,
        /// while null or false gives one keyword plus an empty option. The optional number literal
        /// is wrapped with Option.New. The attribute keeps this and every other factory here out of
        /// code-coverage results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterSessionParallel AlterSessionParallel(OraEnableDisableForceKeyword enableDisableForceKeyword, OraDmlDdlQueryKeyword dmlDdlQueryKeyword, bool? parallel2 = null, SqlLiteral number = null, Zenletia.Common.AST.Comments comments = default)
        {
            // Arguments follow the constructor's order: the enable/disable/force keyword, the
            // fixed PARALLEL keyword, the DML/DDL/query keyword, the optional second PARALLEL, and
            // then the number. Both PARALLEL keywords receive the same comments value.
            return CreateAlterSessionParallel(enableDisableForceKeyword,
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Parallel, comments),
                dmlDdlQueryKeyword,
            ((parallel2 ?? alterSessionParallelParallel2DefaultValue) ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Parallel, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty),
            Zenletia.Common.AST.Option.New(number));
        }

        /// <summary>
        /// Passes its arguments straight to the constructor. The public overload has already
        /// decided which optional parts exist, so callers of this method must supply finished
        /// keywords and options, not flags.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterSessionParallel CreateAlterSessionParallel(OraEnableDisableForceKeyword enableDisableForceKeyword, SqlKeyword parallel, OraDmlDdlQueryKeyword dmlDdlQueryKeyword, Zenletia.Common.AST.Option<SqlKeyword> parallel2, Zenletia.Common.AST.Option<SqlLiteral> number)
        {
            return new OraAlterSessionParallel(enableDisableForceKeyword, parallel, dmlDdlQueryKeyword, parallel2, number);
        }

        /// <summary>
        /// Builds an ALTER SESSION statement around the given session option. The ALTER and SESSION
        /// keywords are created here, and both carry the same comments value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterSessionStatement AlterSessionStatement(OraAlterSessionOption sessionOption, Zenletia.Common.AST.Comments comments = default)
        {
            // ALTER and SESSION come from the ANSI SqlEmit instance, not from the Oracle keyword
            // set used for TRIGGERS and LOCK further down.
            return CreateAlterSessionStatement(
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Alter, comments),
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Session, comments),
                sessionOption);
        }

        /// <summary>
        /// Constructor pass-through. It takes the two keywords already built, so a caller can
        /// supply keyword nodes made some other way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterSessionStatement CreateAlterSessionStatement(SqlKeyword alter, SqlKeyword session, OraAlterSessionOption sessionOption)
        {
            return new OraAlterSessionStatement(alter, session, sessionOption);
        }

        /// <summary>
        /// Puts a SET keyword, carrying the given comments, in front of the supplied set option to
        /// form the session SET clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterSessionSetClause AlterSessionSetClause(OraAlterSessionSetClauseOption setOption, Zenletia.Common.AST.Comments comments = default)
        {
            return CreateAlterSessionSetClause(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Set, comments), setOption);
        }

        /// <summary>
        /// Constructor pass-through. The set keyword node is stored as given, ahead of the option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterSessionSetClause CreateAlterSessionSetClause(SqlKeyword @set, OraAlterSessionSetClauseOption setOption)
        {
            return new OraAlterSessionSetClause(@set, setOption);
        }

        /// <summary>
        /// Builds a parameter assignment list. A null setClauseList becomes the empty sequence, so
        /// the internal factory never receives null from this path and can test IsEmpty directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraParameterAssignOption ParameterAssignOption(Zenletia.Common.AST.Sequence<SqlExpr> setClauseList = null)
        {
            return CreateParameterAssignOption(setClauseList ?? Zenletia.Common.AST.Sequence<SqlExpr>.Empty);
        }

        /// <summary>
        /// Chooses between two constructor overloads depending on whether the list has any
        /// elements.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraParameterAssignOption CreateParameterAssignOption(Zenletia.Common.AST.Sequence<SqlExpr> setClauseList)
        {
            // An empty list is built through the overload that takes a LocationInfo by reference,
            // here the default value, so the node gets an explicit default location. A non-empty
            // list uses the overload without a location argument.
            if (setClauseList.IsEmpty)
            {
                // A local variable is needed because a ref argument must refer to a variable, not
                // to a default expression.
                var location = default(Zenletia.Common.AST.LocationInfo);
                return new OraParameterAssignOption(setClauseList, ref location);
            }
            else
                return new OraParameterAssignOption(setClauseList);
        }

        /// <summary>
        /// Builds an ALL TRIGGERS node. ALL is an ANSI keyword from SqlEmit, while TRIGGERS is made
        /// through this class's Instance with the Kw alias. That yields the OraKeyword that
        /// CreateAllTriggers requires. Both keywords get the same comments value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAllTriggers AllTriggers(Zenletia.Common.AST.Comments comments = default)
        {
            // Mixing the two keyword sources is required by the Create signature, which takes a
            // SqlKeyword for ALL and an OraKeyword for TRIGGERS.
            return CreateAllTriggers(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.All, comments), Instance.Keyword(Kw.Triggers, comments));
        }

        /// <summary>
        /// Constructor pass-through, with ALL and TRIGGERS in reading order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAllTriggers CreateAllTriggers(SqlKeyword all, OraKeyword triggers)
        {
            return new OraAllTriggers(all, triggers);
        }

        /// <summary>
        /// Builds an ALTER TABLE statement. Null table-name, action and post-action sequences
        /// become empty sequences. readClause and writeClause share the OraTableMemoptimize type
        /// but are wrapped separately with Option.New, so their position alone tells them apart. A
        /// call with no arguments still produces a node holding ALTER, TABLE and empty parts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterTableStatement AlterTableStatement(Zenletia.Common.AST.Sequence<SqlName, SqlComma> tableName = null, OraTableMemoptimize readClause = null, OraTableMemoptimize writeClause = null, Zenletia.Common.AST.Sequence<SqlAlterTableAction> alterTableAction = null, Zenletia.Common.AST.Sequence<OraPostAlterTableActionItem> items = null, Zenletia.Common.AST.Comments comments = default)
        {
            // The table name is a sequence of names with comma separators. It is kept as given,
            // and its order and separators are not checked here.
            return CreateAlterTableStatement(
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Alter, comments),
                SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Table, comments),
                tableName ?? Zenletia.Common.AST.Sequence<SqlName, SqlComma>.Empty,
                Zenletia.Common.AST.Option.New(readClause), Zenletia.Common.AST.Option.New(writeClause),
                alterTableAction ?? Zenletia.Common.AST.Sequence<SqlAlterTableAction>.Empty,
                items ?? Zenletia.Common.AST.Sequence<OraPostAlterTableActionItem>.Empty);
        }

        /// <summary>
        /// Constructor pass-through. The argument order matches the statement's reading order:
        /// keywords, name, read and write clauses, actions, then post-action items.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterTableStatement CreateAlterTableStatement(SqlKeyword alter, SqlKeyword table, Zenletia.Common.AST.Sequence<SqlName, SqlComma> tableName, Zenletia.Common.AST.Option<OraTableMemoptimize> readClause, Zenletia.Common.AST.Option<OraTableMemoptimize> writeClause, Zenletia.Common.AST.Sequence<SqlAlterTableAction> alterTableAction, Zenletia.Common.AST.Sequence<OraPostAlterTableActionItem> items)
        {
            return new OraAlterTableStatement(alter, table, tableName, readClause, writeClause, alterTableAction, items);
        }

        /// <summary>
        /// Builds an enable/disable ALL CONSTRAINTS item for use after ALTER TABLE actions. The
        /// caller's enable/disable keyword comes first, followed by ALL and CONSTRAINTS, which are
        /// created here with the given comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPostAlterTableAllConstraints PostAlterTableAllConstraints(SqlEnableDisableKeyword enableDisable, Zenletia.Common.AST.Comments comments = default)
        {
            return CreatePostAlterTableAllConstraints(enableDisable, SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.All, comments), SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Constraints, comments));
        }

        /// <summary>
        /// Constructor pass-through, in the same keyword order as the public overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPostAlterTableAllConstraints CreatePostAlterTableAllConstraints(SqlEnableDisableKeyword enableDisable, SqlKeyword all, SqlKeyword constraints)
        {
            return new OraPostAlterTableAllConstraints(enableDisable, all, constraints);
        }

        /// <summary>
        /// Wraps an existing enable/disable clause as a post-ALTER TABLE item. No tokens are
        /// created here, so there is no comments parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPostAlterTableEnableDisableClause PostAlterTableEnableDisableClause(OraEnableDisableClause enableDisable)
        {
            return CreatePostAlterTableEnableDisableClause(enableDisable);
        }

        /// <summary>
        /// Constructor pass-through for the wrapped clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPostAlterTableEnableDisableClause CreatePostAlterTableEnableDisableClause(OraEnableDisableClause enableDisable)
        {
            return new OraPostAlterTableEnableDisableClause(enableDisable);
        }

        /// <summary>
        /// Pairs an enable/disable keyword with a property given as a Choice. The property is one
        /// of a container-map/default keyword, a TABLE LOCK node or an ALL TRIGGERS node. The last
        /// two are what TableLock and AllTriggers build. The Choice is passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPostAlterTableProperty PostAlterTableProperty(SqlEnableDisableKeyword enableDisable, Zenletia.Common.AST.Choice<OraContainerMapDefaultKeyword, OraTableLock, OraAllTriggers> property)
        {
            return CreatePostAlterTableProperty(enableDisable, property);
        }

        /// <summary>
        /// Constructor pass-through. It does not look at which Choice alternative is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPostAlterTableProperty CreatePostAlterTableProperty(SqlEnableDisableKeyword enableDisable, Zenletia.Common.AST.Choice<OraContainerMapDefaultKeyword, OraTableLock, OraAllTriggers> property)
        {
            return new OraPostAlterTableProperty(enableDisable, property);
        }

        /// <summary>
        /// Builds a TABLE LOCK node. TABLE is an ANSI keyword, while LOCK comes from the Oracle
        /// keyword set through Instance and Kw, matching the OraKeyword parameter below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTableLock TableLock(Zenletia.Common.AST.Comments comments = default)
        {
            return CreateTableLock(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Table, comments), Instance.Keyword(Kw.Lock, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraTableLock CreateTableLock(SqlKeyword table, OraKeyword @lock)
        {
            return new OraTableLock(table, @lock);
        }

        /// <summary>
        /// Puts an ADD keyword in front of an attribute clustering clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAddAttributeClusteringClause AddAttributeClusteringClause(OraAttributeClusteringClause attribute, Zenletia.Common.AST.Comments comments = default)
        {
            return CreateAddAttributeClusteringClause(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Add, comments), attribute);
        }

        [ExcludeFromCodeCoverage]
        internal OraAddAttributeClusteringClause CreateAddAttributeClusteringClause(SqlKeyword @add, OraAttributeClusteringClause attribute)
        {
            return new OraAddAttributeClusteringClause(@add, attribute);
        }

        /// <summary>
        /// Builds an ADD column clause. Null columns and properties become empty sequences, and
        /// outOfLinePartStorage is wrapped with Option.New. Each parenthesis flag falls back to its
        /// own field and is resolved on its own. For example, lpar = true with rpar left null gives
        /// an opening parenthesis but an empty option for the closing one, so a parenthesized list
        /// needs both flags set to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAddColumnClause AddColumnClause(bool? lpar = null, Zenletia.Common.AST.Sequence<ISqlTableElement, SqlComma> columns = null, bool? rpar = null, Zenletia.Common.AST.Sequence<OraColumnProperty> properties = null, OraParenthesizeOutOfLinePartStorageSeq outOfLinePartStorage = null, Zenletia.Common.AST.Comments comments = default)
        {
            // Parentheses are built as punctuator tokens and receive the same comments value as
            // the ADD keyword.
            return CreateAddColumnClause(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Add, comments),
                ((lpar ?? addColumnClauseLparDefaultValue) ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments) : Zenletia.Common.AST.Option<SqlPunctuator>.Empty),
                columns ?? Zenletia.Common.AST.Sequence<ISqlTableElement, SqlComma>.Empty,
                ((rpar ?? addColumnClauseRparDefaultValue) ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments) : Zenletia.Common.AST.Option<SqlPunctuator>.Empty),
                properties ?? Zenletia.Common.AST.Sequence<OraColumnProperty>.Empty,
                Zenletia.Common.AST.Option.New(outOfLinePartStorage));
        }

        /// <summary>
        /// Constructor pass-through. The parenthesis options arrive already resolved, and nothing
        /// here pairs them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAddColumnClause CreateAddColumnClause(SqlKeyword @add, Zenletia.Common.AST.Option<SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<ISqlTableElement, SqlComma> columns, Zenletia.Common.AST.Option<SqlPunctuator> rpar, Zenletia.Common.AST.Sequence<OraColumnProperty> properties, Zenletia.Common.AST.Option<OraParenthesizeOutOfLinePartStorageSeq> outOfLinePartStorage)
        {
            return new OraAddColumnClause(@add, lpar, columns, rpar, properties, outOfLinePartStorage);
        }

        /// <summary>
        /// Builds ADD followed by a constraint given as a Choice: either an out-of-line ref
        /// constraint or an out-of-line constraint sequence. Only ADD is created here, with the
        /// given comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAddConstraint AddConstraint(Zenletia.Common.AST.Choice<OraOutOfLineRefConstraint, OraOutofLineConstraintSequence> constraint, Zenletia.Common.AST.Comments comments = default)
        {
            return CreateAddConstraint(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Add, comments), constraint);
        }

        /// <summary>
        /// Constructor pass-through that keeps the ADD keyword ahead of the chosen constraint.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAddConstraint CreateAddConstraint(SqlKeyword @add, Zenletia.Common.AST.Choice<OraOutOfLineRefConstraint, OraOutofLineConstraintSequence> constraint)
        {
            return new OraAddConstraint(@add, constraint);
        }
    }
}
