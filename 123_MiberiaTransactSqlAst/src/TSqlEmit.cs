/*
 * Builds Transact-SQL syntax tree nodes for ALTER INDEX actions, partition function and scheme
 * changes, schema transfers and assembly changes. Most public factory methods create the keyword,
 * punctuator and operator tokens their node needs, taking ANSI tokens from SqlEmit.Instance and
 * T-SQL tokens from TSqlEmit.Instance, and pass the caller's Comments to each token they build.
 * Optional children are wrapped with Option.New, and null sequences are swapped for empty ones.
 * The tokens and children then go to a matching internal Create method, which passes them to the
 * node constructor. Optional keywords controlled by a nullable bool fall back to a private field
 * of the instance when the argument is null.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using AnsiPunctuator = Miberia.AnsiSql.AST.Punctuator;

namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlEmit : Emit
    {
        /// <summary>
        /// Shared instance through which the factory methods create T-SQL keywords and operators
        /// and build default sub-nodes. Token creation goes through this static instance, but the
        /// bool defaults are read from the instance the method is called on, so callers normally
        /// use Instance for both.
        /// </summary>
        public static readonly TSqlEmit Instance = new ();

        /// <summary>
        /// Fallback for the all argument of AlterIndex. It is false, so ALL is left out unless the
        /// caller passes true.
        /// </summary>
        private bool alterIndexAllDefaultValue = false;
        /// <summary>
        /// These five fields back the five flags of TransferEntityType, one per optional keyword.
        /// All start false, so a call that passes no flags yields just the scope resolution
        /// operator.
        /// </summary>
        private bool transferEntityTypeObjectDefaultValue = false;
        private bool transferEntityTypeTypeDefaultValue = false;
        private bool transferEntityTypeXmlDefaultValue = false;
        private bool transferEntityTypeSchemaDefaultValue = false;
        private bool transferEntityTypeCollectionDefaultValue = false;
        private bool alterAssemblyDropFileAllDefaultValue = false;
        private bool assemblyFileAasDefaultValue = false;
        /// <summary>
        /// Every field in this block starts false. Where a factory method uses one as the fallback
        /// for a nullable bool, the matching optional token is omitted unless the caller asks for
        /// it explicitly.
        /// </summary>
        private bool queryStoreClearAllDefaultValue = false;
        private bool queryStoreOffForcedDefaultValue = false;
        private bool rollbackAfterValueSecondsDefaultValue = false;
        private bool setPasswordHashedDefaultValue = false;
        private bool addFileGroupBodyNonclusteredDefaultValue = false;
        private bool nonClusteredClauseNonclusteredDefaultValue = false;
        private bool nonClusteredHashBucketClauseNonclusteredDefaultValue = false;
        private bool alterColumnDataTypeNotDefaultValue = false;
        private bool alterColumnDataTypeNullDefaultValue = false;
        private bool alterColumnDataTypeSparseDefaultValue = false;
        private bool alterColumnDefinitionColumnDefaultValue = false;
        private bool addTableElementColumnDefaultValue = false;
        private bool addTableElementLparDefaultValue = false;
        private bool addTableElementRparDefaultValue = false;
        private bool dropColumnDefinitionColumnDefaultValue = false;
        private bool generatedAlwaysColumnConstraintsHiddenDefaultValue = false;
        private bool generatedAlwaysColumnConstraintsConstraintDefaultValue = false;
        private bool generatedAlwaysColumnValuesWithDefaultValue = false;
        private bool generatedAlwaysColumnValuesValuesDefaultValue = false;
        private bool backupDatabaseRead_Write_FilegroupsDefaultValue = false;
        private bool backupDatabaseCommaDefaultValue = false;
        private bool isNotDefaultValue = false;
        private bool createIndexColumnstoreDefaultValue = false;
        private bool createIndexKindPrimaryDefaultValue = false;
        private bool createIndexKindXmlDefaultValue = false;
        private bool createIndexKindSpatialDefaultValue = false;
        private bool indexUsingClauseXmlDefaultValue = false;
        private bool indexUsingClauseIndexDefaultValue = false;
        private bool indexUsingClauseForDefaultValue = false;
        private bool indexUsingClauseValueDefaultValue = false;
        private bool indexUsingClausePathDefaultValue = false;
        private bool indexUsingClausePropertyDefaultValue = false;
        private bool createPartitionSchemeAllDefaultValue = false;
        private bool createProcedureStartSemicolonDefaultValue = false;
        private bool procedureParameterAasDefaultValue = false;
        private bool procedureParameterVaryingDefaultValue = false;
        private bool procedureParameterReadonlyDefaultValue = false;
        private bool columnMaskedOptionWithDefaultValue = false;
        private bool columnMaskedOptionLparDefaultValue = false;
        private bool columnMaskedOptionFunctionDefaultValue = false;
        private bool columnMaskedOptionEqualDefaultValue = false;
        private bool columnMaskedOptionRparDefaultValue = false;
        private bool generatedAsRowHiddenDefaultValue = false;
        private bool indexOptionCompressionDelayMinutesDefaultValue = false;
        private bool maxDurationOptionMinutesDefaultValue = false;
        private bool onlineIndexOptionLparDefaultValue = false;
        private bool onlineIndexOptionRparDefaultValue = false;
        private bool partitionsItemToDefaultValue = false;
        private bool tableIndexUniqueDefaultValue = false;
        private bool tableIndexColumnstoreDefaultValue = false;
        private bool tableIndexLparDefaultValue = false;
        private bool tableIndexRparDefaultValue = false;
        private bool onTableStretchOptionsOnDefaultValue = false;
        private bool onTableStretchOptionsLparDefaultValue = false;
        private bool onTableStretchOptionsRparDefaultValue = false;
        private bool tableOptionClusteredIndexColumnstoreDefaultValue = false;
        private bool tableOptionClusteredIndexOrderDefaultValue = false;
        private bool tableOptionClusteredIndexLparDefaultValue = false;
        private bool tableOptionClusteredIndexRparDefaultValue = false;
        private bool tableOptionDistributionLparDefaultValue = false;
        private bool tableOptionDistributionRparDefaultValue = false;
        private bool tableStretchOptionsCommaDefaultValue = false;
        private bool uniqueConstraintDefinitionLparDefaultValue = false;
        private bool uniqueConstraintDefinitionRparDefaultValue = false;
        private bool uniqueIndexConstraintDefinitionLparDefaultValue = false;
        private bool uniqueIndexConstraintDefinitionRparDefaultValue = false;
        private bool viewWithClauseLparDefaultValue = false;
        private bool viewWithClauseRparDefaultValue = false;
        private bool cursorDynamismStaticDefaultValue = false;
        private bool cursorDynamismKeysetDefaultValue = false;
        private bool cursorDynamismDynamicDefaultValue = false;
        private bool cursorDynamismFast_ForwardDefaultValue = false;
        private bool cursorForwardScrollForward_OnlyDefaultValue = false;
        private bool cursorForwardScrollScrollDefaultValue = false;
        private bool closeGlobalDefaultValue = false;
        private bool deallocateGlobalDefaultValue = false;
        private bool fetchStatementGlobalDefaultValue = false;
        private bool openGlobalDefaultValue = false;
        private bool indexOnObjectOnDefaultValue = false;
        private bool executeBodyAssignDefaultValue = false;
        private bool executeOpenDataSourceBodyAssignDefaultValue = false;
        private bool executeProcedureArgAssignDefaultValue = false;
        private bool executeProcedureArgCommaDefaultValue = false;
        private bool executeResultSetOptionLparDefaultValue = false;
        private bool executeResultSetOptionRparDefaultValue = false;
        private bool executeSpExecSqlBodyAssignDefaultValue = false;
        private bool executeStringBodyAasDefaultValue = false;
        private bool moduleNameSemicolonDefaultValue = false;
        private bool resultSetsDefinitionColumnAasDefaultValue = false;
        private bool resultSetsDefinitionForXmlAasDefaultValue = false;
        private bool resultSetsDefinitionObjectAasDefaultValue = false;
        private bool resultSetsDefinitionTypeAasDefaultValue = false;
        private bool resultSetsNoneAasDefaultValue = false;
        private bool resultSetsUndefinedAasDefaultValue = false;
        private bool objectNamePrivilegesObjectDefaultValue = false;
        private bool objectNamePrivilegesDoubleColonDefaultValue = false;
        private bool indexHintEqualDefaultValue = false;
        private bool noExpandValueCommaDefaultValue = false;
        private bool optimizeForVariableItemEqualDefaultValue = false;
        private bool tableQueryHintCommaDefaultValue = false;
        private bool insertIntoBodyStatementIntoDefaultValue = false;
        private bool atNameDotDefaultValue = false;
        private bool fromBackupDeviceEqualDefaultValue = false;
        private bool pointInTimeWithOptionAfterDefaultValue = false;
        private bool restoreOptionStatsEqualDefaultValue = false;
        private bool revokeClassTypeScopeResolutionDefaultValue = false;
        private bool waitForCommaDefaultValue = false;
        private bool waitForTimeoutDefaultValue = false;
        private bool waitForStatementGetConversationGroupLparDefaultValue = false;
        private bool waitForStatementGetConversationGroupRparDefaultValue = false;
        private bool waitForStatementReceiveLparDefaultValue = false;
        private bool waitForStatementReceiveRparDefaultValue = false;
        private bool atomicBlockAtomicDefaultValue = false;
        private bool beginDialogStatementConversationDefaultValue = false;
        private bool beginDialogToServiceCommaDefaultValue = false;
        private bool beginDialogWithElementCommaDefaultValue = false;
        private bool beginTransactionDistributedDefaultValue = false;
        private bool beginTransactionWithDefaultValue = false;
        private bool beginTransactionMarkDefaultValue = false;
        private bool columnJsonPathHintAasDefaultValue = false;
        private bool columnJsonPathHintJsonDefaultValue = false;
        private bool commitTransactionWithDefaultValue = false;
        private bool commitTransactionDelayed_DurabilityDefaultValue = false;
        private bool commitTransactionEqualDefaultValue = false;
        private bool cursorPropertiesType_WarningDefaultValue = false;
        private bool deleteFromDefaultValue = false;
        private bool deleteTableValuedFunctionCallFromDefaultValue = false;
        private bool forArgumentsCallsOptionsLparDefaultValue = false;
        private bool forArgumentsCallsOptionsRparDefaultValue = false;
        private bool localVariableDeclareAasDefaultValue = false;
        private bool mergeHintCommaDefaultValue = false;
        private bool mergeHintIndexDefaultValue = false;
        private bool mergeHintLparDefaultValue = false;
        private bool mergeHintRparDefaultValue = false;
        private bool mergeStatementIntoDefaultValue = false;
        private bool naturalQualifiedJoinNaturalDefaultValue = false;
        private bool openRowsetBulkFunctionCallCommaDefaultValue = false;
        private bool reconfigureStatementWithDefaultValue = false;
        private bool reconfigureStatementOverrideDefaultValue = false;
        private bool revertStatementWithDefaultValue = false;
        private bool routineBodyAasDefaultValue = false;
        private bool routineBodyBeginDefaultValue = false;
        private bool routineBodyEnd_DefaultValue = false;
        private bool sendStatementLparDefaultValue = false;
        private bool sendStatementRparDefaultValue = false;
        private bool sendStatementMessageDefaultValue = false;
        private bool sendStatementTypeDefaultValue = false;
        private bool setUserStatementWithDefaultValue = false;
        private bool setUserStatementNoresetDefaultValue = false;
        private bool statSemicolonDefaultValue = false;
        private bool tableHintLimitedCommaDefaultValue = false;
        private bool topClausePercentDefaultValue = false;
        private bool updatetextBulkDefaultValue = false;
        private bool dateTimesLbracketDefaultValue = false;
        private bool dateTimesRbracketDefaultValue = false;
        private bool simpleDataTypeDotDefaultValue = false;
        private bool simpleDataTypeLbracketDefaultValue = false;
        private bool simpleDataTypeRbracketDefaultValue = false;
        private bool xmlTypeLbracketDefaultValue = false;
        private bool xmlTypeRbracketDefaultValue = false;
        private bool persistSamplePercentCommaDefaultValue = false;
        private bool updateStatisticsWithIncrementalCommaDefaultValue = false;
        private bool updateStatisticsWithKeywordCommaDefaultValue = false;
        private bool updateStatisticsWithMaxopCommaDefaultValue = false;
        private bool updateStatisticsWithNorecomputeCommaDefaultValue = false;
        private bool withTableHintClauseWithDefaultValue = false;

        /// <summary>
        /// Builds an action made of the single ABORT keyword from the T-SQL keyword set, carrying
        /// the given comments. The attribute on each factory keeps it out of code coverage figures.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAbortAlterAction AbortAlterAction(Comments comments = null)
        {
            return CreateAbortAlterAction(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Abort, comments));
        }

        /// <summary>
        /// Takes a ready-made token and only constructs the node. Being internal, it leaves outside
        /// callers to go through the public factory, which supplies the keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAbortAlterAction CreateAbortAlterAction(TSqlKeyword abort)
        {
            return new TSqlAbortAlterAction(abort);
        }

        /// <summary>
        /// Same shape as the abort action, but holds the DISABLE keyword from the T-SQL set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDisableAlterAction DisableAlterAction(Comments comments = null)
        {
            return CreateDisableAlterAction(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Disable, comments));
        }

        /// <summary>
        /// Wraps an already built DISABLE token in its node without further checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDisableAlterAction CreateDisableAlterAction(TSqlKeyword disable)
        {
            return new TSqlDisableAlterAction(disable);
        }

        /// <summary>
        /// Same shape again, holding the PAUSE keyword from the T-SQL set with the given comments
        /// attached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlPauseAlterAction PauseAlterAction(Comments comments = null)
        {
            return CreatePauseAlterAction(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Pause, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlPauseAlterAction CreatePauseAlterAction(TSqlKeyword pause)
        {
            return new TSqlPauseAlterAction(pause);
        }

        /// <summary>
        /// Unlike its neighbours this factory creates no token itself. It wraps a rebuild compound,
        /// creating one when none is given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRebuildAlterIndexAction RebuildAlterIndexAction(TSqlRebuildAlterCompound rebuildAlterAction = null)
        {
            // A null argument is replaced by a freshly built default compound from
            // Instance.RebuildAlterCompound(), so the node is always handed a compound object.
            var createAction = rebuildAlterAction ?? Instance.RebuildAlterCompound();
            return CreateRebuildAlterIndexAction(createAction);
        }

        [ExcludeFromCodeCoverage]
        internal TSqlRebuildAlterIndexAction CreateRebuildAlterIndexAction(TSqlRebuildAlterCompound rebuildAlterAction)
        {
            return new TSqlRebuildAlterIndexAction(rebuildAlterAction);
        }

        /// <summary>
        /// Builds REORGANIZE followed by an optional partition clause and an optional WITH option
        /// list. Both children are wrapped with Option.New, which is how optional children reach
        /// every node in this class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlReorganizeAlterAction ReorganizeAlterAction(TSqlIndexPartition partition = null, TSqlWithIndexOption with = null, Comments comments = null)
        {
            return CreateReorganizeAlterAction(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Reorganize, comments), Option.New(partition), Option.New(with));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlReorganizeAlterAction CreateReorganizeAlterAction(TSqlKeyword reorganize, Option<TSqlIndexPartition> partition, Option<TSqlWithIndexOption> with)
        {
            return new TSqlReorganizeAlterAction(reorganize, partition, with);
        }

        /// <summary>
        /// Builds RESUME with an optional WITH option list. The RESUME keyword is taken from the
        /// T-SQL set and the WITH part from the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlResumeAlterAction ResumeAlterAction(TSqlWithIndexOption with = null, Comments comments = null)
        {
            return CreateResumeAlterAction(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Resume, comments), Option.New(with));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlResumeAlterAction CreateResumeAlterAction(TSqlKeyword resume, Option<TSqlWithIndexOption> with)
        {
            return new TSqlResumeAlterAction(resume, with);
        }

        /// <summary>
        /// Builds SET followed by a parenthesised, comma separated index option list. All three
        /// tokens come from the ANSI set. A null list becomes Sequence.Empty, so SetAlterAction()
        /// still yields SET with an empty pair of parentheses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlSetAlterAction SetAlterAction(Sequence<TSqlIndexOption, SqlComma> indexOption = null, Comments comments = null)
        {
            return CreateSetAlterAction(SqlEmit.Instance.Keyword(AnsiKeyword.Set, comments), SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments), indexOption == null ? Sequence<TSqlIndexOption, SqlComma>.Empty : indexOption, SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments));
        }

        /// <summary>
        /// Receives the tokens in source order, set, lpar, options, rpar, and passes them straight
        /// to the constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlSetAlterAction CreateSetAlterAction(SqlKeyword set, SqlPunctuator lpar, Sequence<TSqlIndexOption, SqlComma> indexOption, SqlPunctuator rpar)
        {
            return new TSqlSetAlterAction(set, lpar, indexOption, rpar);
        }

        /// <summary>
        /// Builds ALTER INDEX, then an optional index name, an optional ALL, then ON, the object
        /// name and the action. Tracing all: a null value falls back to alterIndexAllDefaultValue,
        /// which is false, giving Option&lt;SqlKeyword&gt;.Empty; all: true inserts the ALL
        /// keyword. The index name and ALL are passed through exactly as supplied.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAlterIndex AlterIndex(SqlName objectName, ISqlAlterStatementAction action, SqlName indexName = null, bool? all = null, Comments comments = null)
        {
            return CreateAlterIndex(SqlEmit.Instance.Keyword(AnsiKeyword.Alter, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Index, comments), Option.New(indexName), (all ?? alterIndexAllDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.All, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(AnsiKeyword.On, comments), objectName, action);
        }

        /// <summary>
        /// Parameter order follows the token order of the statement, not the order of the public
        /// factory's arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterIndex CreateAlterIndex(SqlKeyword alter, SqlKeyword index, Option<SqlName> indexName, Option<SqlKeyword> all, SqlKeyword on, SqlName objectName, ISqlAlterStatementAction action)
        {
            return new TSqlAlterIndex(alter, index, indexName, all, on, objectName, action);
        }

        /// <summary>
        /// Builds ALTER PARTITION FUNCTION name, an argument list, then the range option. Although
        /// rangeOption is the second public parameter, it is placed last when the node is created,
        /// matching statement order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAlterPartitionFunction AlterPartitionFunction(SqlName name, TSqlRangeOptionStatement rangeOption, SqlArgumentList agumentList = null, Comments comments = null)
        {
            var alter = SqlEmit.Instance.Keyword(AnsiKeyword.Alter, comments);
            var partition = SqlEmit.Instance.Keyword(AnsiKeyword.Partition, comments);
            var function = SqlEmit.Instance.Keyword(AnsiKeyword.Function, comments);
            // The local copy keeps the parameter unchanged while the null case is filled in.
            var agumentList1 = agumentList;
            // A missing argument list becomes an empty one built by
            // SqlEmit.Instance.ArgumentList(), so the node never receives null here.
            if (agumentList == null)
            {
                agumentList1 = SqlEmit.Instance.ArgumentList();
            }
            return CreateAlterPartitionFunction(alter, partition, function, name, agumentList1, rangeOption);
        }

        /// <summary>
        /// Internal counterpart that takes the three keywords, the name, the argument list and the
        /// range option, in that order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterPartitionFunction CreateAlterPartitionFunction(SqlKeyword alter, SqlKeyword partition, SqlKeyword function, SqlName name, SqlArgumentList agumentList, TSqlRangeOptionStatement rangeOption)
        {
            return new TSqlAlterPartitionFunction(alter, partition, function, name, agumentList, rangeOption);
        }

        /// <summary>
        /// Builds ALTER PARTITION SCHEME name NEXT USED, optionally followed by a filegroup name.
        /// ALTER, PARTITION and NEXT come from the ANSI keyword set, while SCHEME and USED come
        /// from the T-SQL set. Leaving fileGroupName null yields the statement without a trailing
        /// name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAlterPartitionScheme AlterPartitionScheme(SqlName schemeName, SqlName fileGroupName = null, Comments comments = null)
        {
            return CreateAlterPartitionScheme(SqlEmit.Instance.Keyword(AnsiKeyword.Alter, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Partition, comments), Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Scheme, comments), schemeName, SqlEmit.Instance.Keyword(AnsiKeyword.Next, comments), Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Used, comments), Option.New(fileGroupName));
        }

        /// <summary>
        /// Takes the mixed ANSI and T-SQL keyword tokens, the scheme name and the optional
        /// filegroup, and forwards them unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterPartitionScheme CreateAlterPartitionScheme(SqlKeyword alter, SqlKeyword partition, TSqlKeyword scheme, SqlName schemeName, SqlKeyword next, TSqlKeyword used, Option<SqlName> fileGroupName)
        {
            return new TSqlAlterPartitionScheme(alter, partition, scheme, schemeName, next, used, fileGroupName);
        }

        /// <summary>
        /// Builds ALTER SCHEMA name TRANSFER, an optional entity type prefix, then the securable
        /// name. The securable is the second public parameter but the last child of the node, after
        /// the optional entity type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAlterSchemaTransfer AlterSchemaTransfer(SqlName schemaName, SqlName securableName, TSqlTransferEntityType entityType = null, Comments comments = null)
        {
            return CreateAlterSchemaTransfer(SqlEmit.Instance.Keyword(AnsiKeyword.Alter, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Schema, comments), schemaName, Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Transfer, comments), Option.New(entityType), securableName);
        }

        /// <summary>
        /// Forwards the keywords, names and optional entity type to the constructor in statement
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterSchemaTransfer CreateAlterSchemaTransfer(SqlKeyword alter, SqlKeyword schema, SqlName schemaName, TSqlKeyword transfer, Option<TSqlTransferEntityType> entityType, SqlName securableName)
        {
            return new TSqlAlterSchemaTransfer(alter, schema, schemaName, transfer, entityType, securableName);
        }

        /// <summary>
        /// Each of the five flags chooses one optional keyword on its own. A null flag falls back
        /// to its false field, so TransferEntityType(type: true) yields only TYPE followed by the
        /// scope resolution operator, which is always added. The flags are not exclusive: setting
        /// several keeps them all. COLLECTION comes from the T-SQL set, the other four from the
        /// ANSI set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlTransferEntityType TransferEntityType(bool? @object = null, bool? type = null, bool? xml = null, bool? schema = null, bool? collection = null, Comments comments = null)
        {
            return CreateTransferEntityType((@object ?? transferEntityTypeObjectDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.Object, comments) : Option<SqlKeyword>.Empty, (type ?? transferEntityTypeTypeDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.Type, comments) : Option<SqlKeyword>.Empty, (xml ?? transferEntityTypeXmlDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.Xml, comments) : Option<SqlKeyword>.Empty, (schema ?? transferEntityTypeSchemaDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.Schema, comments) : Option<SqlKeyword>.Empty, (collection ?? transferEntityTypeCollectionDefaultValue) ? Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Collection, comments) : Option<TSqlKeyword>.Empty, Instance.Operator(Miberia.Transact.Sql.Ast.Operator.ScopeResolution, comments));
        }

        /// <summary>
        /// Each keyword arrives as an Option; an empty Option marks a keyword the caller did not
        /// request. The scope resolution operator is required.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlTransferEntityType CreateTransferEntityType(Option<SqlKeyword> @object, Option<SqlKeyword> type, Option<SqlKeyword> xml, Option<SqlKeyword> schema, Option<TSqlKeyword> collection, TSqlOperator scopeResolution)
        {
            return new TSqlTransferEntityType(@object, type, xml, schema, collection, scopeResolution);
        }

        /// <summary>
        /// Builds ALTER ASSEMBLY name followed by four optional clauses in a fixed order: FROM,
        /// WITH, DROP FILE, ADD FILE. Each clause is wrapped with Option.New, so any combination,
        /// including none, can be passed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAlterAssembly AlterAssembly(SqlName name, TSqlAlterAssemblyFrom from = null, TSqlAlterAssemblyWith with = null, TSqlAlterAssemblyDropFile dropFile = null, TSqlAlterAssemblyAddFile addFile = null, Comments comments = null)
        {
            return CreateAlterAssembly(SqlEmit.Instance.Keyword(AnsiKeyword.Alter, comments), Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Assembly, comments), name, Option.New(from), Option.New(with), Option.New(dropFile), Option.New(addFile));
        }

        /// <summary>
        /// Takes the two keywords, the name and the four optional clauses, and passes them in that
        /// order to the constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterAssembly CreateAlterAssembly(SqlKeyword alter, TSqlKeyword assembly, SqlName name, Option<TSqlAlterAssemblyFrom> from, Option<TSqlAlterAssemblyWith> with, Option<TSqlAlterAssemblyDropFile> dropFile, Option<TSqlAlterAssemblyAddFile> addFile)
        {
            return new TSqlAlterAssembly(alter, assembly, name, from, with, dropFile, addFile);
        }

        /// <summary>
        /// Builds ADD FILE FROM followed by a comma separated list of assembly files. A null list
        /// becomes Sequence.Empty, so the three keywords are still produced with no files after
        /// them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAlterAssemblyAddFile AlterAssemblyAddFile(Sequence<TSqlAssemblyFile, SqlComma> files = null, Comments comments = null)
        {
            return CreateAlterAssemblyAddFile(SqlEmit.Instance.Keyword(AnsiKeyword.Add, comments), SqlEmit.Instance.Keyword(AnsiKeyword.File, comments), SqlEmit.Instance.Keyword(AnsiKeyword.From, comments), files == null ? Sequence<TSqlAssemblyFile, SqlComma>.Empty : files);
        }

        /// <summary>
        /// Receives the ADD, FILE and FROM tokens plus the file list and constructs the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterAssemblyAddFile CreateAlterAssemblyAddFile(SqlKeyword add, SqlKeyword file, SqlKeyword from, Sequence<TSqlAssemblyFile, SqlComma> files)
        {
            return new TSqlAlterAssemblyAddFile(add, file, from, files);
        }

        /// <summary>
        /// Builds DROP FILE, an optional ALL, then a comma separated list of file name expressions.
        /// A null all falls back to alterAssemblyDropFileAllDefaultValue, which is false. For
        /// example, all: true with fileNames null gives DROP FILE ALL with an empty name list. The
        /// finished parts go to CreateAlterAssemblyDropFile.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAlterAssemblyDropFile AlterAssemblyDropFile(bool? all = null, Sequence<SqlExpr, SqlComma> fileNames = null, Comments comments = null)
        {
            return CreateAlterAssemblyDropFile(SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments), SqlEmit.Instance.Keyword(AnsiKeyword.File, comments), (all ?? alterAssemblyDropFileAllDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.All, comments) : Option<SqlKeyword>.Empty, fileNames == null ? Sequence<SqlExpr, SqlComma>.Empty : fileNames);
        }
    }
}
