/*
 * Builds T-SQL syntax-tree nodes for table options, table element lists, unique constraints,
 * CREATE TYPE ... FROM bodies and the ALLOW_ENCRYPTED_VALUE_MODIFICATIONS option. Each public
 * method takes the node's variable parts, makes the fixed keyword, operator and punctuator tokens
 * through the shared TSqlEmit.Instance and SqlEmit.Instance, and passes everything in node order
 * to an internal Create* method. Each Create* method only calls the node's constructor. The one
 * Comments value given to a public method is passed to every token that call creates.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlEmit : Emit
    {

        /// <summary>
        /// Nullable flags decide optional tokens: true adds the token, false leaves an empty
        /// Option, and null falls back to the matching tableOptionClusteredIndex...DefaultValue
        /// field. A null column sequence becomes an empty sequence. The CLUSTERED and INDEX
        /// keywords are always created. For example, columnstore: true with lpar: false gives a
        /// COLUMNSTORE token and no Lpar, while ORDER and Rpar follow their default fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlTableOptionClusteredIndex TableOptionClusteredIndex(bool? columnstore = null, bool? order = null, bool? lpar = null, Sequence<SqlColumnNameElement, SqlComma>? tableIndexSequence = null, bool? rpar = null, Comments comments = default)
        {
            // COLUMNSTORE and CLUSTERED come from the T-SQL keyword set, and INDEX and ORDER come
            // from the ANSI set. That is why the calls alternate between TSqlEmit.Instance and
            // SqlEmit.Instance.
            return CreateTableOptionClusteredIndex(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Clustered, comments), (columnstore ?? tableOptionClusteredIndexColumnstoreDefaultValue) ? TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Columnstore, comments) : Option<TSqlKeyword>.Empty, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments), (order ?? tableOptionClusteredIndexOrderDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Order, comments) : Option<SqlKeyword>.Empty, (lpar ?? tableOptionClusteredIndexLparDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, tableIndexSequence ?? Sequence<SqlColumnNameElement, SqlComma>.Empty, (rpar ?? tableOptionClusteredIndexRparDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);
        }

        /// <summary>
        /// Takes the tokens in source order: CLUSTERED, optional COLUMNSTORE, INDEX, optional
        /// ORDER, optional Lpar, the column list and optional Rpar. It adds no tokens of its own.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlTableOptionClusteredIndex CreateTableOptionClusteredIndex(TSqlKeyword clustered, Option<TSqlKeyword> columnstore, SqlKeyword index, Option<SqlKeyword> order, Option<SqlPunctuator> lpar, Sequence<SqlColumnNameElement, SqlComma> tableIndexSequence, Option<SqlPunctuator> rpar)
        {
            return new TSqlTableOptionClusteredIndex(clustered, columnstore, index, order, lpar, tableIndexSequence, rpar);
        }

        /// <summary>
        /// Takes no Comments argument because it creates no tokens. The given compression node is
        /// passed on unchanged as the option's only child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlTableOptionDataCompression TableOptionDataCompression(TSqlDataCompression dataCompression)
        {
            return CreateTableOptionDataCompression(dataCompression);
        }

        [ExcludeFromCodeCoverage]
        internal TSqlTableOptionDataCompression CreateTableOptionDataCompression(TSqlDataCompression dataCompression)
        {
            return new TSqlTableOptionDataCompression(dataCompression);
        }

        /// <summary>
        /// Always creates the DATA_DELETION keyword, an Equal operator and the ON/OFF token from
        /// onOff. The deletion body is optional and is wrapped with Option.New before the node is
        /// built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlTableOptionDataDeletion TableOptionDataDeletion(OnOffKeyword onOff, TSqlDataDeletionBody? deletionBody = null, Comments comments = default)
        {
            return CreateTableOptionDataDeletion(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Data_Deletion, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), SqlEmit.Instance.OnOffKeyword(onOff, comments), Option.New(deletionBody));
        }

        /// <summary>
        /// The argument order matches the option's text: keyword, equals sign, ON/OFF, then the
        /// optional body.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlTableOptionDataDeletion CreateTableOptionDataDeletion(TSqlKeyword data_Deletion, SqlOperator equals, SqlOnOffKeyword onOff, Option<TSqlDataDeletionBody> deletionBody)
        {
            return new TSqlTableOptionDataDeletion(data_Deletion, equals, onOff, deletionBody);
        }

        /// <summary>
        /// The value name is required. The parentheses follow the same pattern as elsewhere: an
        /// explicit flag wins, and null uses tableOptionDistributionLparDefaultValue or
        /// tableOptionDistributionRparDefaultValue. A null column-name list becomes empty, so only
        /// the parentheses can appear with no names between them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlTableOptionDistribution TableOptionDistribution(SqlName value, bool? lpar = null, Sequence<SqlName, SqlComma>? distributionColumnName = null, bool? rpar = null, Comments comments = default)
        {
            return CreateTableOptionDistribution(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Distribution, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), value, (lpar ?? tableOptionDistributionLparDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, distributionColumnName ?? Sequence<SqlName, SqlComma>.Empty, (rpar ?? tableOptionDistributionRparDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);
        }

        /// <summary>
        /// Takes DISTRIBUTION, the Equal operator, the value, optional Lpar, the comma-separated
        /// names and optional Rpar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlTableOptionDistribution CreateTableOptionDistribution(TSqlKeyword distribution, SqlOperator equals, SqlName value, Option<SqlPunctuator> lpar, Sequence<SqlName, SqlComma> distributionColumnName, Option<SqlPunctuator> rpar)
        {
            return new TSqlTableOptionDistribution(distribution, equals, value, lpar, distributionColumnName, rpar);
        }

        /// <summary>
        /// Wraps a ready-made keyword-equals-expression node and creates no tokens, so it has no
        /// Comments parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlTableOptionFileTable TableOptionFileTable(TSqlKeywordEqualsExpr fileTable)
        {
            return CreateTableOptionFileTable(fileTable);
        }

        [ExcludeFromCodeCoverage]
        internal TSqlTableOptionFileTable CreateTableOptionFileTable(TSqlKeywordEqualsExpr fileTable)
        {
            return new TSqlTableOptionFileTable(fileTable);
        }

        /// <summary>
        /// HEAP is a single keyword, so the node holds one token, and that token carries the given
        /// comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlTableOptionHeap TableOptionHeap(Comments comments = default)
        {
            return CreateTableOptionHeap(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Heap, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlTableOptionHeap CreateTableOptionHeap(TSqlKeyword heap)
        {
            return new TSqlTableOptionHeap(heap);
        }

        /// <summary>
        /// The separator between MEMORY_OPTIMIZED and the ON/OFF token is built from
        /// Operator.Assign, not Operator.Equal as in DATA_DELETION and DISTRIBUTION. The same holds
        /// for SYSTEM_VERSIONING.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlTableOptionMemoryOptimized TableOptionMemoryOptimized(OnOffKeyword onOff, Comments comments = default)
        {
            return CreateTableOptionMemoryOptimized(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Memory_Optimized, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Assign, comments), SqlEmit.Instance.OnOffKeyword(onOff, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlTableOptionMemoryOptimized CreateTableOptionMemoryOptimized(TSqlKeyword memory_Optimized, SqlOperator equal, SqlOnOffKeyword onOff)
        {
            return new TSqlTableOptionMemoryOptimized(memory_Optimized, equal, onOff);
        }

        /// <summary>
        /// Only the partition column is required. The range side is optional, and null
        /// boundaryValue becomes an empty list. PARTITION, RANGE, FOR, VALUES, both opening
        /// parentheses and both closing parentheses are always created, so the bracket pairs stay
        /// balanced even with no boundary values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlTableOptionPartition TableOptionPartition(SqlName partitionColumnName, SqlOuterJoinTypeKeyword? leftRight = null, Sequence<SqlExpr, SqlComma>? boundaryValue = null, Comments comments = default)
        {
            // Passes tokens in this order: PARTITION, Lpar, column, RANGE, optional side, FOR,
            // VALUES, Lpar, values, Rpar, Rpar. The first Rpar closes the values list and the
            // second closes the outer Lpar.
            return CreateTableOptionPartition(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), partitionColumnName, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Range, comments), Option.New(leftRight), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Values, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), boundaryValue ?? Sequence<SqlExpr, SqlComma>.Empty, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        /// <summary>
        /// lpar and rpar2 are the outer pair, and lpar2 and rpar are the inner pair around the
        /// boundary values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlTableOptionPartition CreateTableOptionPartition(SqlKeyword partition, SqlPunctuator lpar, SqlName partitionColumnName, SqlKeyword range, Option<SqlOuterJoinTypeKeyword> leftRight, SqlKeyword @for, SqlKeyword values, SqlPunctuator lpar2, Sequence<SqlExpr, SqlComma> boundaryValue, SqlPunctuator rpar, SqlPunctuator rpar2)
        {
            return new TSqlTableOptionPartition(partition, lpar, partitionColumnName, range, leftRight, @for, values, lpar2, boundaryValue, rpar, rpar2);
        }

        /// <summary>
        /// The value is a Choice between stretch options and an off-migration-state node. The
        /// caller picks the branch, and the method only adds the REMOTE_DATA_ARCHIVE keyword and an
        /// Equal operator in front.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlTableOptionRemote TableOptionRemote(Choice<TSqlOnTableStretchOptions, TSqlOffMigrationState> value, Comments comments = default)
        {
            return CreateTableOptionRemote(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Remote_Data_Archive, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), value);
        }

        [ExcludeFromCodeCoverage]
        internal TSqlTableOptionRemote CreateTableOptionRemote(TSqlKeyword remote_Data_Archive, SqlOperator equals, Choice<TSqlOnTableStretchOptions, TSqlOffMigrationState> value)
        {
            return new TSqlTableOptionRemote(remote_Data_Archive, equals, value);
        }

        /// <summary>
        /// Builds SYSTEM_VERSIONING, an Assign operator and the ON/OFF token, followed by an
        /// optional body wrapped with Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlTableOptionSystemVersioning TableOptionSystemVersioning(OnOffKeyword onOff, TSqlSystemVersioningBody? body = null, Comments comments = default)
        {
            return CreateTableOptionSystemVersioning(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.System_Versioning, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Assign, comments), SqlEmit.Instance.OnOffKeyword(onOff, comments), Option.New(body));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlTableOptionSystemVersioning CreateTableOptionSystemVersioning(TSqlKeyword system_Versioning, SqlOperator equal, SqlOnOffKeyword onOff, Option<TSqlSystemVersioningBody> body)
        {
            return new TSqlTableOptionSystemVersioning(system_Versioning, equal, onOff, body);
        }

        /// <summary>
        /// The parameters list migrationState first, but the node takes the optional filter
        /// predicate, then the optional comma, then the migration state. A null comma flag uses
        /// tableStretchOptionsCommaDefaultValue. The comma token is decided on its own, so it does
        /// not depend on whether filterPredicate is given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlTableStretchOptions TableStretchOptions(TSqlKeywordEqualsExpr migrationState, TSqlKeywordEqualsExpr? filterPredicate = null, bool? comma = null, Comments comments = default)
        {
            return CreateTableStretchOptions(Option.New(filterPredicate), (comma ?? tableStretchOptionsCommaDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty, migrationState);
        }

        /// <summary>
        /// The argument order here is the order of the parts in the node, which differs from the
        /// public method's parameter order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlTableStretchOptions CreateTableStretchOptions(Option<TSqlKeywordEqualsExpr> filterPredicate, Option<SqlPunctuator> comma, TSqlKeywordEqualsExpr migrationState)
        {
            return new TSqlTableStretchOptions(filterPredicate, comma, migrationState);
        }

        /// <summary>
        /// Creates the Aas keyword from the ANSI set and FILETABLE from the T-SQL set. Both tokens
        /// carry the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAsFileTable AsFileTable(Comments comments = default)
        {
            return CreateAsFileTable(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Filetable, comments));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlAsFileTable CreateAsFileTable(SqlKeyword aas, TSqlKeyword filetable)
        {
            return new TSqlAsFileTable(aas, filetable);
        }

        /// <summary>
        /// Takes only the two column names. PERIOD, FOR, SYSTEM_TIME, Lpar, a separating Comma and
        /// Rpar are always created around them, so the node always holds exactly two columns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlPeriodSystemTime PeriodSystemTime(SqlName systemStartTimeColumn, SqlName systemEndTimeColumn, Comments comments = default)
        {
            return CreatePeriodSystemTime(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Period, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.SystemTime, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), systemStartTimeColumn, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments), systemEndTimeColumn, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        /// <summary>
        /// The argument order is keyword tokens, Lpar, start column, Comma, end column, Rpar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlPeriodSystemTime CreatePeriodSystemTime(SqlKeyword period, SqlKeyword @for, SqlKeyword systemTime, SqlPunctuator lpar, SqlName systemStartTimeColumn, SqlPunctuator comma, SqlName systemEndTimeColumn, SqlPunctuator rpar)
        {
            return new TSqlPeriodSystemTime(period, @for, systemTime, lpar, systemStartTimeColumn, comma, systemEndTimeColumn, rpar);
        }

        /// <summary>
        /// Both sequences default to empty when null, and the parentheses are always created. With
        /// neither list given, the node is just an empty pair of parentheses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlTableElementList TableElementList(Sequence<ISqlTableElement, SqlComma>? tableElements = null, Sequence<ISqlTableElement, SqlComma>? tableConstraints = null, Comments comments = default)
        {
            return CreateTableElementList(SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), tableElements ?? Sequence<ISqlTableElement, SqlComma>.Empty, tableConstraints ?? Sequence<ISqlTableElement, SqlComma>.Empty, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        /// <summary>
        /// Column elements and table constraints are held in two separate sequences between the
        /// same Lpar and Rpar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlTableElementList CreateTableElementList(SqlPunctuator lpar, Sequence<ISqlTableElement, SqlComma> tableElements, Sequence<ISqlTableElement, SqlComma> tableConstraints, SqlPunctuator rpar)
        {
            return new TSqlTableElementList(lpar, tableElements, tableConstraints, rpar);
        }

        /// <summary>
        /// unique is the only required part. The clustered/nonclustered keyword, the overlap
        /// specification, the WITH part and the ON part are optional and wrapped with Option.New.
        /// The parentheses use the uniqueConstraintDefinition...DefaultValue fields when their
        /// flags are null, and a null column list becomes empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlUniqueConstraintDefinition UniqueConstraintDefinition(SqlUniqueSpecification unique, TSqlClusteredNonClusteredKeyword? keyword = null, bool? lpar = null, Sequence<SqlColumnNameElement, SqlComma>? columnList = null, SqlWithoutOverlapSpecification? overlapsSpecification = null, bool? rpar = null, TSqlUniqueColumnConstraintWith? uniqueColumnConstraintWith = null, TSqlOnPartitionOrExpr? onPartitionOrExpr = null, Comments comments = default)
        {
            return CreateUniqueConstraintDefinition(unique, Option.New(keyword), (lpar ?? uniqueConstraintDefinitionLparDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, columnList ?? Sequence<SqlColumnNameElement, SqlComma>.Empty, Option.New(overlapsSpecification), (rpar ?? uniqueConstraintDefinitionRparDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty, Option.New(uniqueColumnConstraintWith), Option.New(onPartitionOrExpr));
        }

        /// <summary>
        /// Takes the parts in node order: unique spec, optional keyword, optional Lpar, columns,
        /// optional overlap spec, optional Rpar, optional WITH part, then optional ON part.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlUniqueConstraintDefinition CreateUniqueConstraintDefinition(SqlUniqueSpecification unique, Option<TSqlClusteredNonClusteredKeyword> keyword, Option<SqlPunctuator> lpar, Sequence<SqlColumnNameElement, SqlComma> columnList, Option<SqlWithoutOverlapSpecification> overlapsSpecification, Option<SqlPunctuator> rpar, Option<TSqlUniqueColumnConstraintWith> uniqueColumnConstraintWith, Option<TSqlOnPartitionOrExpr> onPartitionOrExpr)
        {
            return new TSqlUniqueConstraintDefinition(unique, keyword, lpar, columnList, overlapsSpecification, rpar, uniqueColumnConstraintWith, onPartitionOrExpr);
        }

        /// <summary>
        /// Unlike UniqueConstraintDefinition, this always creates HASH, NONCLUSTERED and WITH, and
        /// it requires a bucket clause. The parentheses and the column list are optional in the
        /// same way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlUniqueIndexConstraintDefinition UniqueIndexConstraintDefinition(SqlUniqueSpecification unique, TSqlBucketClause bucketClause, bool? lpar = null, Sequence<SqlColumnNameElement, SqlComma>? columnList = null, SqlWithoutOverlapSpecification? overlapsSpecification = null, bool? rpar = null, Comments comments = default)
        {
            // HASH and NONCLUSTERED come from the T-SQL keyword set, while WITH and the
            // parentheses come from the ANSI set.
            return CreateUniqueIndexConstraintDefinition(unique, TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Hash, comments), TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Nonclustered, comments), (lpar ?? uniqueIndexConstraintDefinitionLparDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, columnList ?? Sequence<SqlColumnNameElement, SqlComma>.Empty, Option.New(overlapsSpecification), (rpar ?? uniqueIndexConstraintDefinitionRparDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), bucketClause);
        }

        /// <summary>
        /// The argument order is unique spec, HASH, NONCLUSTERED, optional Lpar, columns, optional
        /// overlap spec, optional Rpar, WITH, then the bucket clause last.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlUniqueIndexConstraintDefinition CreateUniqueIndexConstraintDefinition(SqlUniqueSpecification unique, TSqlKeyword hash, TSqlKeyword nonclustered, Option<SqlPunctuator> lpar, Sequence<SqlColumnNameElement, SqlComma> columnList, Option<SqlWithoutOverlapSpecification> overlapsSpecification, Option<SqlPunctuator> rpar, SqlKeyword @with, TSqlBucketClause bucketClause)
        {
            return new TSqlUniqueIndexConstraintDefinition(unique, hash, nonclustered, lpar, columnList, overlapsSpecification, rpar, @with, bucketClause);
        }

        /// <summary>
        /// Always creates the FROM keyword in front of the required data type. The NOT NULL clause
        /// is optional and wrapped with Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlCreateTypeFromBody CreateTypeFromBody(SqlDataType type, SqlNotNullClause? notNullClause = null, Comments comments = default)
        {
            return CreateCreateTypeFromBody(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.From, comments), type, Option.New(notNullClause));
        }

        [ExcludeFromCodeCoverage]
        internal TSqlCreateTypeFromBody CreateCreateTypeFromBody(SqlKeyword from, SqlDataType type, Option<SqlNotNullClause> notNullClause)
        {
            return new TSqlCreateTypeFromBody(from, type, notNullClause);
        }

        /// <summary>
        /// Creates the ALLOW_ENCRYPTED_VALUE_MODIFICATIONS keyword, an Equal operator and the
        /// ON/OFF token from onOrOff, all with the same comments. It then passes the three tokens
        /// in that order to CreateAllowEncryptedValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAllowEncryptedValue AllowEncryptedValue(OnOffKeyword onOrOff, Comments comments = default)
        {
            return CreateAllowEncryptedValue(TSqlEmit.Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Allow_Encrypted_Value_Modifications, comments), SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), SqlEmit.Instance.OnOffKeyword(onOrOff, comments));
        }
    }
}
