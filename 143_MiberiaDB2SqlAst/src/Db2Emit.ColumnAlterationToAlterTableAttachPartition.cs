/*
 * Factory methods that build the syntax nodes for DB2 ALTER TABLE actions and column alterations.
 * Each public method takes only the variable parts of a clause and builds the fixed keyword tokens
 * itself: ANSI keywords come from SqlEmit.Instance and DB2-only keywords from this class's
 * Instance. It then hands everything to a matching internal Create method, which only calls the
 * node's constructor. A null optional child is handled in one of two ways: it is replaced by a
 * node from another parameterless factory method, or it is wrapped with Option.New. A nullable
 * bool switch that is left null falls back to one of the default fields to decide whether its
 * keyword appears. One Comments value, the last argument, is passed to every keyword token built
 * in a call.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Provides methods for constructing instances of Language AST types.
    /// </summary>
    public partial class Db2Emit : Zenletia.Common.AST.Emit
    {
        /// <summary>
        /// Default values for optional keyword switches. When a factory method gets null for a
        /// bool? switch, it reads the matching field to decide whether the keyword is emitted. None
        /// has an initializer here, so each starts as false. With that value, an omitted switch
        /// leaves its keyword out unless something sets the field before the call.
        /// </summary>
        private bool alterTableAddMaterializedMaterializedDefaultValue;
        /// <summary>
        /// Read by AlterTableAddMaterialized for its query switch. The field above covers the
        /// materialized switch, and each of the two decides its own keyword separately from the
        /// other.
        /// </summary>
        private bool alterTableAddMaterializedQueryDefaultValue;
        private bool alterTableDropQueryMaterializedDefaultValue;
        private bool alterNicknameAlterColumnColumnDefaultValue;
        private bool clusterNotDefaultValue;
        private bool extendUsingLparDefaultValue;
        private bool extendUsingRparDefaultValue;
        private bool indexOptionPctfreeLEVELTWODefaultValue;
        private bool paddedNotDefaultValue;
        private bool partitionByIndexOptionRangeDefaultValue;
        private bool partitionedNotDefaultValue;
        private bool columnOptionSecuredWithColumnDefaultValue;
        private bool defaultOptionWithDefaultValue;
        private bool lobOptionNotDefaultValue;
        private bool trustedKeywordNotDefaultValue;
        private bool likeClauseColumnDefaultOptionColumnDefaultValue;
        private bool createTableOptionsElementAddDefaultValue;
        private bool dimensionsClauseDIMENSIONSDefaultValue;
        private bool distributionClauseColumnNameHashDefaultValue;
        private bool distributionClauseColumnNameUsingDefaultValue;
        private bool distributionClauseColumnNameHASHINGDefaultValue;
        private bool endingAtAtDefaultValue;
        private bool notLoggedInitiallyNotDefaultValue;
        private bool notLoggedInitiallyInitiallyDefaultValue;
        private bool organizeByDimensionsClauseRowDefaultValue;
        private bool organizeByDimensionsClauseUsingDefaultValue;
        private bool organizeByInsertTimeRowDefaultValue;
        private bool organizeByInsertTimeUsingDefaultValue;
        private bool organizeByKeySequenceRowDefaultValue;
        private bool organizeByKeySequenceUsingDefaultValue;
        private bool partitionBySizeEveryDefaultValue;
        private bool partitioningClauseRangeDefaultValue;
        private bool partitionRangeWidthLparDefaultValue;
        private bool partitionRangeWidthRparDefaultValue;
        private bool sequenceGeneratorElementCommaDefaultValue;
        private bool startingClauseFromDefaultValue;
        private bool startingEndingOptionsLparDefaultValue;
        private bool startingEndingOptionsRparDefaultValue;
        private bool tablespaceClauseNoDefaultValue;
        private bool tablespaceClauseCycleDefaultValue;
        private bool volatileOptionNotDefaultValue;
        private bool volatileOptionCARDINALITYDefaultValue;
        private bool businessTimeWithoutOverlapsCommaDefaultValue;
        private bool oIDColumnDefinitionLparDefaultValue;
        private bool oIDColumnDefinitionUNCHECKEDDefaultValue;
        private bool oIDColumnDefinitionRparDefaultValue;
        private bool typedElementConstraintLparDefaultValue;
        private bool typedElementConstraintRparDefaultValue;
        private bool withOptionsLparDefaultValue;
        private bool withOptionsRparDefaultValue;
        private bool rootViewDefinitionLparDefaultValue;
        private bool rootViewDefinitionCommaDefaultValue;
        private bool rootViewDefinitionRparDefaultValue;
        private bool subViewDefinitionLparDefaultValue;
        private bool subViewDefinitionRparDefaultValue;
        private bool subViewDefinitionEXTENDDefaultValue;
        private bool withRowMovementNoDefaultValue;
        private bool anchoredDataTypeDataDefaultValue;
        private bool anchoredDataTypeTypeDefaultValue;
        private bool anchoredDataTypeToDefaultValue;
        private bool anchoredDataTypeRowDefaultValue;
        private bool anchoredDataTypeOfDefaultValue;
        private bool distinctDataTypeNotDefaultValue;
        private bool distinctDataTypeNullDefaultValue;
        private bool distinctDataTypeCheckDefaultValue;
        private bool securityLabelTypeSYSPROCDefaultValue;
        private bool securityLabelTypeDotDefaultValue;
        private bool asCorrelationNameAasDefaultValue;
        private bool atomicOptionNotDefaultValue;
        private bool cardinalityClauseMULTIPLIERDefaultValue;
        private bool continueHandlerWithinDefaultValue;
        private bool lateralTableFactorLateralDefaultValue;
        private bool mergeStatementIntoDefaultValue;
        private bool skipLockedDataDefaultValue;
        private bool specificContinueValueValueDefaultValue;
        private bool specificContinueValueSqlCodeDefaultValue;
        private bool statSemicolonDefaultValue;
        private bool withReturnToDefaultValue;
        private bool accordingToClauseInDefaultValue;
        private bool accordingToClauseLparDefaultValue;
        private bool accordingToClauseRparDefaultValue;
        private bool booleanPredicateNotDefaultValue;
        private bool cursorPredicateNotDefaultValue;
        private bool indicatorParameterIndicatorDefaultValue;
        private bool isValidatedPredicateNotDefaultValue;
        private bool ofDynamicTypeIsDefaultValue;
        private bool ofDynamicTypeNotDefaultValue;
        private bool xmlExistsPassingByDefaultValue;
        private bool xmlExistsPassingRefDefaultValue;
        private bool xQueryArgumentByDefaultValue;
        private bool xQueryArgumentRefDefaultValue;
        private bool errorStateWithEscapeConditionSqlStateDefaultValue;
        private bool errorStateWithEscapeConditionEscapeDefaultValue;
        private bool errorStateWithParenthesizedConditionSqlStateDefaultValue;
        private bool prepareOutputClauseOutputDefaultValue;
        private bool prepareStatementFromDefaultValue;
        private bool externalActionNoDefaultValue;
        private bool indexExploitationEXACTDefaultValue;
        private bool nullCallNotDefaultValue;
        private bool securedClauseNotDefaultValue;
        private bool selectLparDefaultValue;
        private bool selectRparDefaultValue;
        private bool updateClauseOfDefaultValue;
        private bool valuesRowLparDefaultValue;
        private bool valuesRowRparDefaultValue;
        private bool fileSystemCachingNoDefaultValue;
        private bool fromNToMToDefaultValue;
        private bool inDatabasePartitionGroupDatabaseDefaultValue;
        private bool inDatabasePartitionGroupPartitionDefaultValue;
        private bool inDatabasePartitionGroupGroupDefaultValue;
        private bool conditionDeclarationForDefaultValue;
        private bool cursorValueConstructorLparDefaultValue;
        private bool cursorValueConstructorRparDefaultValue;
        private bool returnCodesDeclarationDefaultDefaultValue;

        /// <summary>
        /// Creates an instance of the "ColumnAlterationCompress" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2ColumnAlterationCompress ColumnAlterationCompress(Zenletia.Common.AST.Choice<Db2CompressOff, Db2ColumnOptionCompressSystem> value)
        {
            // The Choice argument already holds either a CompressOff node or a compress-system
            // column option, so no keyword token is built here and the value is passed straight
            // through. That is also why there is no comments parameter.
            return CreateColumnAlterationCompress(value);
        }

        /// <summary>
        /// Creates an instance of the "ColumnAlterationCompress" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2ColumnAlterationCompress CreateColumnAlterationCompress(Zenletia.Common.AST.Choice<Db2CompressOff, Db2ColumnOptionCompressSystem> value)
        {
            // Only calls the constructor. The public overload adds nothing to the value, so both
            // routes give the same node for the same input.
            return new Db2ColumnAlterationCompress(value);
        }

        /// <summary>
        /// Creates an instance of the "ColumnAlterationDropColumnSecurity" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2ColumnAlterationDropColumnSecurity ColumnAlterationDropColumnSecurity(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Builds DROP, COLUMN and SECURITY as three separate tokens in that order. Each token
            // receives the same comments object, so a comment from the caller is attached to all
            // three and not only to the first.
            return CreateColumnAlterationDropColumnSecurity(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Column, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Security, comments));
        }

        /// <summary>
        /// Creates an instance of the "ColumnAlterationDropColumnSecurity" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2ColumnAlterationDropColumnSecurity CreateColumnAlterationDropColumnSecurity(SqlKeyword drop, SqlKeyword column, SqlKeyword security)
        {
            // Takes tokens that are already built, so a caller inside the assembly can give each
            // keyword its own comments, which the public overload cannot do.
            return new Db2ColumnAlterationDropColumnSecurity(drop, column, security);
        }

        /// <summary>
        /// Creates an instance of the "ColumnAlterationDropGenerated" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2ColumnAlterationDropGenerated ColumnAlterationDropGenerated(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Same pattern with two fixed keywords. The node has no variable part, so the comments
            // for both tokens are the only input.
            return CreateColumnAlterationDropGenerated(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Generated, comments));
        }

        /// <summary>
        /// Creates an instance of the "ColumnAlterationDropGenerated" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2ColumnAlterationDropGenerated CreateColumnAlterationDropGenerated(SqlKeyword drop, SqlKeyword generated)
        {
            // Both parameters are SqlKeyword, so swapping the drop and generated arguments would
            // still compile. The order here is the only thing that ties each token to its role.
            return new Db2ColumnAlterationDropGenerated(drop, generated);
        }

        /// <summary>
        /// Creates an instance of the "ColumnAlterationSecured" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2ColumnAlterationSecured ColumnAlterationSecured(Db2SecuredWithSecurity value)
        {
            // The secured-with part arrives as a Db2SecuredWithSecurity node built elsewhere and
            // is passed through unchanged. No token is created here, so there is no comments
            // parameter.
            return CreateColumnAlterationSecured(value);
        }

        /// <summary>
        /// Creates an instance of the "ColumnAlterationSecured" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2ColumnAlterationSecured CreateColumnAlterationSecured(Db2SecuredWithSecurity value)
        {
            // Only constructs the node from the given value; nothing is added or checked here.
            return new Db2ColumnAlterationSecured(value);
        }

        /// <summary>
        /// Creates an instance of the "ColumnAlterationSetDataType" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2ColumnAlterationSetDataType ColumnAlterationSetDataType(SqlDataType dataType, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Emits SET, DATA and TYPE, then the caller's SqlDataType. The data type is the one
            // required argument and has no default, so omitting it is a compile error rather than
            // a substituted node.
            return CreateColumnAlterationSetDataType(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Data, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Type, comments), dataType);
        }

        /// <summary>
        /// Creates an instance of the "ColumnAlterationSetDataType" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2ColumnAlterationSetDataType CreateColumnAlterationSetDataType(SqlKeyword set, SqlKeyword data, SqlKeyword type, SqlDataType dataType)
        {
            // All three keyword parameters share the type SqlKeyword, so their position is the
            // only thing that binds set, data and type to their roles.
            return new Db2ColumnAlterationSetDataType(set, data, type, dataType);
        }

        /// <summary>
        /// Creates an instance of the "ColumnAlterationSetExpression" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2ColumnAlterationSetExpression ColumnAlterationSetExpression(Db2AsGeneratedExpressionClause clause = default(Db2AsGeneratedExpressionClause), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // When clause is null, which is its default, a node from the parameterless
            // AsGeneratedExpressionClause factory is used instead. For example,
            // ColumnAlterationSetExpression() with no arguments yields SET and EXPRESSION tokens
            // plus that factory-built clause. The comments reach only the two keywords, not the
            // substituted clause.
            return CreateColumnAlterationSetExpression(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Expression, comments), clause ?? Instance.AsGeneratedExpressionClause());
        }

        /// <summary>
        /// Creates an instance of the "ColumnAlterationSetExpression" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2ColumnAlterationSetExpression CreateColumnAlterationSetExpression(SqlKeyword set, SqlKeyword expression, Db2AsGeneratedExpressionClause clause)
        {
            // Unlike the public overload, this passes clause through with no default substituted,
            // so a null given here reaches the constructor as null.
            return new Db2ColumnAlterationSetExpression(set, expression, clause);
        }

        /// <summary>
        /// Creates an instance of the "ColumnAlterationSetGeneratedClause" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2ColumnAlterationSetGeneratedClause ColumnAlterationSetGeneratedClause(SqlGeneratedClause generatedClause, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Only the SET token is created here. The generated clause arrives prebuilt with
            // whatever tokens it holds, so the comments argument affects SET alone.
            return CreateColumnAlterationSetGeneratedClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), generatedClause);
        }

        /// <summary>
        /// Creates an instance of the "ColumnAlterationSetGeneratedClause" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2ColumnAlterationSetGeneratedClause CreateColumnAlterationSetGeneratedClause(SqlKeyword set, SqlGeneratedClause generatedClause)
        {
            // Only constructs the node from the SET token and the given clause.
            return new Db2ColumnAlterationSetGeneratedClause(set, generatedClause);
        }

        /// <summary>
        /// Creates an instance of the "ColumnAlterationSetHidden" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2ColumnAlterationSetHidden ColumnAlterationSetHidden(Db2ColumnOptionHidden hidden, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Same shape as the generated-clause variant: one SET token built here plus a prebuilt
            // hidden-option node passed as given.
            return CreateColumnAlterationSetHidden(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), hidden);
        }

        /// <summary>
        /// Creates an instance of the "ColumnAlterationSetHidden" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2ColumnAlterationSetHidden CreateColumnAlterationSetHidden(SqlKeyword set, Db2ColumnOptionHidden hidden)
        {
            // Only constructs the node from the SET token and the hidden option.
            return new Db2ColumnAlterationSetHidden(set, hidden);
        }

        /// <summary>
        /// Creates an instance of the "ColumnAlterationSetInline" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2ColumnAlterationSetInline ColumnAlterationSetInline(Db2ColumnOptionInlineLength inlineLength, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Builds SET followed by the caller's inline-length option node. Any length value
            // lives inside that node and is not touched here.
            return CreateColumnAlterationSetInline(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments), inlineLength);
        }

        /// <summary>
        /// Creates an instance of the "ColumnAlterationSetInline" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2ColumnAlterationSetInline CreateColumnAlterationSetInline(SqlKeyword set, Db2ColumnOptionInlineLength inlineLength)
        {
            // Only constructs the node from the SET token and the inline-length option.
            return new Db2ColumnAlterationSetInline(set, inlineLength);
        }

        /// <summary>
        /// Creates an instance of the "CompressOff" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2CompressOff CompressOff(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Mixes keyword sources. COMPRESS comes from this class's Instance as a DB2 keyword,
            // and OFF comes from SqlEmit.Instance as an ANSI keyword. That is why the internal
            // overload takes a Db2Keyword first and a SqlKeyword second.
            return CreateCompressOff(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.COMPRESS, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Off, comments));
        }

        /// <summary>
        /// Creates an instance of the "CompressOff" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2CompressOff CreateCompressOff(Db2Keyword cOMPRESS, SqlKeyword off)
        {
            // Takes the two tokens in the order they are passed: the DB2 keyword, then the ANSI
            // one.
            return new Db2CompressOff(cOMPRESS, off);
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableAccessControl" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2AlterTableAccessControl AlterTableAccessControl(Db2ActivateDeactivateKeyword keyword, Db2RowColumnKeyword rowColumn, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // The two caller-supplied keyword nodes come first and are passed as given. This
            // method adds ACCESS, an ANSI keyword, and CONTROL, a DB2 keyword, and only those two
            // added tokens receive the comments.
            return CreateAlterTableAccessControl(keyword, rowColumn, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Access, comments), Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.CONTROL, comments));
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableAccessControl" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2AlterTableAccessControl CreateAlterTableAccessControl(Db2ActivateDeactivateKeyword keyword, Db2RowColumnKeyword rowColumn, SqlKeyword access, Db2Keyword cONTROL)
        {
            // Argument order here is the node's order: the two caller keywords, then ACCESS, then
            // CONTROL.
            return new Db2AlterTableAccessControl(keyword, rowColumn, access, cONTROL);
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableActivateNotLogged" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2AlterTableActivateNotLogged AlterTableActivateNotLogged(Db2NotLoggedInitially notLogged = default(Db2NotLoggedInitially), Db2WithEmptyTable withEmpty = default(Db2WithEmptyTable), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // A null notLogged is replaced by a node from NotLoggedInitially(), while a null
            // withEmpty is only wrapped by Option.New. So the not-logged part is always supplied,
            // and the with-empty part stays optional. Example: AlterTableActivateNotLogged() gives
            // ACTIVATE, a default not-logged node, and an Option made from null.
            return CreateAlterTableActivateNotLogged(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.ACTIVATE, comments), notLogged ?? Instance.NotLoggedInitially(), Zenletia.Common.AST.Option.New<Db2WithEmptyTable>(withEmpty));
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableActivateNotLogged" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2AlterTableActivateNotLogged CreateAlterTableActivateNotLogged(Db2Keyword aCTIVATE, Db2NotLoggedInitially notLogged, Zenletia.Common.AST.Option<Db2WithEmptyTable> withEmpty)
        {
            // Here notLogged is passed as given with no default substituted, unlike the public
            // overload.
            return new Db2AlterTableActivateNotLogged(aCTIVATE, notLogged, withEmpty);
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableAddDistributionClause" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2AlterTableAddDistributionClause AlterTableAddDistributionClause(Db2DistributionClauseOption distributionClause, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Builds ADD followed by the distribution clause option. No default is supplied for
            // it, so the caller must provide the node.
            return CreateAlterTableAddDistributionClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Add, comments), distributionClause);
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableAddDistributionClause" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2AlterTableAddDistributionClause CreateAlterTableAddDistributionClause(SqlKeyword add, Db2DistributionClauseOption distributionClause)
        {
            // Only constructs the node from the ADD token and the distribution clause.
            return new Db2AlterTableAddDistributionClause(add, distributionClause);
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableAddMaterialized" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2AlterTableAddMaterialized AlterTableAddMaterialized(SqlSubQuery subQuery, bool? materialized = default(bool?), bool? query = default(bool?), Db2RefreshableTable refreshableTable = default(Db2RefreshableTable), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Each bool? switch uses its default field when it is null: true produces the keyword
            // token, and false produces Option<SqlKeyword>.Empty. Example with both fields false:
            // AlterTableAddMaterialized(q) yields ADD, no MATERIALIZED, no QUERY, q, and a table
            // from RefreshableTable(). Passing materialized: true and query: true adds both
            // keywords. A null refreshableTable is always replaced by RefreshableTable().
            return CreateAlterTableAddMaterialized(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Add, comments), ((materialized ?? alterTableAddMaterializedMaterializedDefaultValue)) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Materialized, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty, ((query ?? alterTableAddMaterializedQueryDefaultValue)) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Query, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty, subQuery, refreshableTable ?? Instance.RefreshableTable());
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableAddMaterialized" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2AlterTableAddMaterialized CreateAlterTableAddMaterialized(SqlKeyword add, Zenletia.Common.AST.Option<SqlKeyword> materialized, Zenletia.Common.AST.Option<SqlKeyword> query, SqlSubQuery subQuery, Db2RefreshableTable refreshableTable)
        {
            // Receives the two switches already resolved to options, so here absence is
            // Option.Empty rather than a false flag.
            return new Db2AlterTableAddMaterialized(add, materialized, query, subQuery, refreshableTable);
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableAddPartition" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2AlterTableAddPartition AlterTableAddPartition(Db2BoundarySpec boundarySpec, SqlName partitionName = default(SqlName), Db2PartitionProperty partitionProperties = default(Db2PartitionProperty), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // partitionName and partitionProperties both default to null and are wrapped with
            // Option.New. The boundary spec is required and is passed between them, so the node
            // order is ADD, PARTITION, name, boundary, properties, which differs from the public
            // parameter order.
            return CreateAlterTableAddPartition(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Add, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments), Zenletia.Common.AST.Option.New<SqlName>(partitionName), boundarySpec, Zenletia.Common.AST.Option.New<Db2PartitionProperty>(partitionProperties));
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableAddPartition" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2AlterTableAddPartition CreateAlterTableAddPartition(SqlKeyword add, SqlKeyword partition, Zenletia.Common.AST.Option<SqlName> partitionName, Db2BoundarySpec boundarySpec, Zenletia.Common.AST.Option<Db2PartitionProperty> partitionProperties)
        {
            // Only constructs the node from the tokens and options in the order given.
            return new Db2AlterTableAddPartition(add, partition, partitionName, boundarySpec, partitionProperties);
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableAddPeriod" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2AlterTableAddPeriod AlterTableAddPeriod(Db2PeriodDefinition periodDefinition, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Builds ADD followed by the caller's period definition, which is required and passed
            // as given.
            return CreateAlterTableAddPeriod(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Add, comments), periodDefinition);
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableAddPeriod" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2AlterTableAddPeriod CreateAlterTableAddPeriod(SqlKeyword add, Db2PeriodDefinition periodDefinition)
        {
            // Only constructs the node from the ADD token and the period definition.
            return new Db2AlterTableAddPeriod(add, periodDefinition);
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableAddRestrict" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2AlterTableAddRestrict AlterTableAddRestrict(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Builds four fixed keywords, ADD RESTRICT ON DROP, all from SqlEmit.Instance and all
            // sharing the comments argument. The node has no variable part.
            return CreateAlterTableAddRestrict(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Add, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Restrict, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments));
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableAddRestrict" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2AlterTableAddRestrict CreateAlterTableAddRestrict(SqlKeyword add, SqlKeyword restrict, SqlKeyword on, SqlKeyword drop)
        {
            // Four SqlKeyword parameters in a row, so argument position is the only binding
            // between each token and its role.
            return new Db2AlterTableAddRestrict(add, restrict, on, drop);
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableAddSecurityPolicy" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2AlterTableAddSecurityPolicy AlterTableAddSecurityPolicy(Db2SecurityPolicy securityPolicy, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Builds ADD followed by the caller's security policy node, which has no default.
            return CreateAlterTableAddSecurityPolicy(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Add, comments), securityPolicy);
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableAddSecurityPolicy" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2AlterTableAddSecurityPolicy CreateAlterTableAddSecurityPolicy(SqlKeyword add, Db2SecurityPolicy securityPolicy)
        {
            // Only constructs the node from the ADD token and the security policy.
            return new Db2AlterTableAddSecurityPolicy(add, securityPolicy);
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableAddVersioning" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2AlterTableAddVersioning AlterTableAddVersioning(SqlName historyTableName, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Builds ADD VERSIONING USE HISTORY TABLE, then the history table name. HISTORY is the
            // only DB2-specific keyword in the sequence, which is why the fourth parameter of the
            // internal overload is a Db2Keyword.
            return CreateAlterTableAddVersioning(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Add, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Versioning, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Use, comments), Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.HISTORY, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments), historyTableName);
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableAddVersioning" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2AlterTableAddVersioning CreateAlterTableAddVersioning(SqlKeyword add, SqlKeyword versioning, SqlKeyword use, Db2Keyword hISTORY, SqlKeyword table, SqlName historyTableName)
        {
            // Only constructs the node from the five tokens and the table name in the order given.
            return new Db2AlterTableAddVersioning(add, versioning, use, hISTORY, table, historyTableName);
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableAlterCheck" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2AlterTableAlterCheck AlterTableAlterCheck(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Builds only the CHECK keyword; the node holds nothing else.
            return CreateAlterTableAlterCheck(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Check, comments));
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableAlterCheck" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2AlterTableAlterCheck CreateAlterTableAlterCheck(SqlKeyword check)
        {
            // Only constructs the node from the CHECK token.
            return new Db2AlterTableAlterCheck(check);
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableAlterConstraint" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2AlterTableAlterConstraint AlterTableAlterConstraint(Db2AlterTableAlterKeyword keyword, SqlName constraintName, ISqlConstraintCharacteristics constraintAlteration, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // ALTER is created here, then the caller's keyword node, constraint name and
            // constraint alteration follow. The alteration is typed by interface, so any
            // ISqlConstraintCharacteristics implementation is accepted.
            return CreateAlterTableAlterConstraint(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments), keyword, constraintName, constraintAlteration);
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableAlterConstraint" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2AlterTableAlterConstraint CreateAlterTableAlterConstraint(SqlKeyword alter, Db2AlterTableAlterKeyword keyword, SqlName constraintName, ISqlConstraintCharacteristics constraintAlteration)
        {
            // Only constructs the node from the ALTER token and the three caller parts.
            return new Db2AlterTableAlterConstraint(alter, keyword, constraintName, constraintAlteration);
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableAlterForeignKey" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2AlterTableAlterForeignKey AlterTableAlterForeignKey(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Builds FOREIGN and KEY only, with no name or target, and both tokens carry the
            // comments argument.
            return CreateAlterTableAlterForeignKey(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Foreign, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Key, comments));
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableAlterForeignKey" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2AlterTableAlterForeignKey CreateAlterTableAlterForeignKey(SqlKeyword foreign, SqlKeyword key)
        {
            // Only constructs the node from the two tokens.
            return new Db2AlterTableAlterForeignKey(foreign, key);
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableAppend" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2AlterTableAppend AlterTableAppend(OnOffKeyword keyword, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // APPEND is a DB2 keyword. The caller's OnOffKeyword value is turned into a
            // SqlOnOffKeyword token through SqlEmit.Instance.OnOffKeyword, and that token gets the
            // same comments.
            return CreateAlterTableAppend(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.APPEND, comments), SqlEmit.Instance.OnOffKeyword(keyword, comments));
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableAppend" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2AlterTableAppend CreateAlterTableAppend(Db2Keyword aPPEND, SqlOnOffKeyword keyword)
        {
            // Only constructs the node from the APPEND token and the on/off token.
            return new Db2AlterTableAppend(aPPEND, keyword);
        }

        /// <summary>
        /// Creates an instance of the "Db2AlterTableAttachPartition" AST type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2AlterTableAttachPartition AlterTableAttachPartition(Db2BoundarySpec boundarySpec, SqlName tableName, SqlName partitionName = default(SqlName), Db2AttachOption optionValue = default(Db2AttachOption), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments))
        {
            // Assembles ATTACH, PARTITION, an optional partition name, the required boundary spec,
            // FROM, the required table name, and an optional attach option. partitionName and
            // optionValue default to null and are wrapped with Option.New. The public parameters
            // list boundarySpec and tableName first, but in the node the partition name comes
            // before the boundary spec, and FROM comes before the table name.
            return CreateAlterTableAttachPartition(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Attach, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments), Zenletia.Common.AST.Option.New<SqlName>(partitionName), boundarySpec, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.From, comments), tableName, Zenletia.Common.AST.Option.New<Db2AttachOption>(optionValue));
        }
    }
}
