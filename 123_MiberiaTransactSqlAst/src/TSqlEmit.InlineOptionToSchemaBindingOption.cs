/*
 * Builds T-SQL syntax-tree nodes for index, login, partition, procedure-header and routine-option
 * clauses from a few semantic arguments. Each public method creates the fixed keyword, operator
 * and punctuator tokens itself and attaches the same comments value to every token it creates. It
 * wraps optional node arguments with Option.New, replaces null sequences with empty ones, and
 * passes the finished tokens to an internal Create method. Each internal Create method takes the
 * tokens in the order they appear in the SQL text and forwards them to the node constructor; only
 * CreateCreateIndexKind adds any logic, choosing between two constructor overloads. Each nullable
 * bool flag chooses between emitting its keyword and an empty option, and a null flag falls back
 * to a per-clause default field.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
namespace Miberia.Transact.Sql.Ast
{
    public partial class TSqlEmit : Zenletia.Common.AST.Emit
    {
        /// <summary>
        /// Builds an INLINE = on/off option from three tokens: the INLINE keyword, the equal
        /// operator and an on/off keyword. The caller picks only the on/off value. All three tokens
        /// come from the ANSI SqlEmit.Instance, and each one carries the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlInlineOption InlineOption(Miberia.AnsiSql.AST.OnOffKeyword keyword, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            // The tokens are passed as inline, equal, keyword, which matches the parameter order
            // of CreateInlineOption and the order they are written in the source.
            return CreateInlineOption(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Inline, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.OnOffKeyword(keyword, comments));
        }
        /// <summary>
        /// Takes tokens that are already built and does no defaulting. InlineOption above calls it
        /// once it has built the tokens itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlInlineOption CreateInlineOption(SqlKeyword inline, SqlOperator equal, SqlOnOffKeyword keyword) {
            return new TSqlInlineOption(inline, equal, keyword);
        }
        /// <summary>
        /// Only indexDefinition is required. properties, clusteredNonClustered and indexName become
        /// options, indexOption may be null, and the CREATE, INDEX and ON keywords are always
        /// emitted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlCreateIndex CreateIndex(SqlIndexDefinition indexDefinition, SqlCreateIndexProperties properties = null, TSqlClusteredNonClusteredKeyword clusteredNonClustered = default(TSqlClusteredNonClusteredKeyword), bool? columnstore = default(bool?), SqlName indexName = null, Sequence<ISqlCreateIndexOption> indexOption = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            // The columnstore flag has three states. true emits the Columnstore keyword from the
            // T-SQL keyword set (Instance, not SqlEmit.Instance). false gives
            // Option<TSqlKeyword>.Empty whatever the default field holds. null defers to
            // createIndexColumnstoreDefaultValue. A null indexOption becomes
            // Sequence<ISqlCreateIndexOption>.Empty, so the node never receives a null sequence.
            return CreateCreateIndex(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), Option.New(properties), Option.New(clusteredNonClustered), ((!columnstore.HasValue ? createIndexColumnstoreDefaultValue : columnstore.Value) ? Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Columnstore, comments) : Zenletia.Common.AST.Option<TSqlKeyword>.Empty), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments), Option.New(indexName), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments), indexDefinition, (indexOption != null ? indexOption : Sequence<ISqlCreateIndexOption>.Empty));
        }
        /// <summary>
        /// The token order is CREATE, properties, clustered/nonclustered, COLUMNSTORE, INDEX, name,
        /// ON, definition, options, and it must match the TSqlCreateIndex constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlCreateIndex CreateCreateIndex(SqlKeyword create, Option<SqlCreateIndexProperties> properties, Option<TSqlClusteredNonClusteredKeyword> clusteredNonClustered, Option<TSqlKeyword> columnstore, SqlKeyword index, Option<SqlName> indexName, SqlKeyword on, SqlIndexDefinition indexDefinition, Sequence<ISqlCreateIndexOption> indexOption) {
            return new TSqlCreateIndex(create, properties, clusteredNonClustered, columnstore, index, indexName, on, indexDefinition, indexOption);
        }
        /// <summary>
        /// Resolves three independent flags, each against its own default field. Nothing here stops
        /// a caller from setting more than one of them, or none.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlCreateIndexKind CreateIndexKind(bool? primary = default(bool?), bool? xml = default(bool?), bool? spatial = default(bool?), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            // PRIMARY and XML come from the ANSI keyword set, while SPATIAL comes from the T-SQL
            // set. That is why the third argument is an Option<TSqlKeyword> and not an
            // Option<SqlKeyword>.
            return CreateCreateIndexKind(((!primary.HasValue ? createIndexKindPrimaryDefaultValue : primary.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Primary, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty), ((!xml.HasValue ? createIndexKindXmlDefaultValue : xml.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Xml, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty), ((!spatial.HasValue ? createIndexKindSpatialDefaultValue : spatial.Value) ? Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Spatial, comments) : Zenletia.Common.AST.Option<TSqlKeyword>.Empty));
        }
        /// <summary>
        /// This is the only internal factory in this class that branches on its input. It chooses a
        /// constructor overload depending on whether any kind keyword is present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlCreateIndexKind CreateCreateIndexKind(Option<SqlKeyword> primary, Option<SqlKeyword> xml, Option<TSqlKeyword> spatial) {
            // All three options are empty when every flag resolves to false. For example,
            // CreateIndexKind(false, false, false) lands here no matter what the default fields
            // hold.
            if (!primary.HasValue && !xml.HasValue && !spatial.HasValue) {
                // A ref argument needs a variable, so the parameterless LocationInfo is first
                // stored in a local.
                LocationInfo location = new LocationInfo();
                // The overload that takes a LocationInfo is used only when the node has no tokens
                // at all.
                return new TSqlCreateIndexKind(primary, xml, spatial, ref location);
            }
            // At least one of PRIMARY, XML or SPATIAL is present, so the three-argument overload
            // is used.
            return new TSqlCreateIndexKind(primary, xml, spatial);
        }
        /// <summary>
        /// Builds INCLUDE followed by a column name list. The INCLUDE keyword comes from the T-SQL
        /// keyword set, and the list is optional for the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlIncludeColumns IncludeColumns(SqlColumnNameList columnNameList = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            return CreateIncludeColumns(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Include, comments), (columnNameList != null ? columnNameList : Miberia.AnsiSql.AST.SqlEmit.Instance.ColumnNameList(null)));
        }
        [ExcludeFromCodeCoverage]
        internal TSqlIncludeColumns CreateIncludeColumns(TSqlKeyword include, SqlColumnNameList columnNameList) {
            return new TSqlIncludeColumns(include, columnNameList);
        }
        /// <summary>
        /// Only name is required, and USING is the only keyword that is always emitted. The six
        /// flags xml, index, for, value, path and property are each resolved against their own
        /// default field and do not limit one another. For example, xml: true with index: false
        /// gives USING XML name with no INDEX keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlIndexUsingClause IndexUsingClause(SqlName name, bool? xml = default(bool?), bool? index = default(bool?), bool? @for = default(bool?), bool? value = default(bool?), bool? path = default(bool?), bool? property = default(bool?), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            // The tokens are passed in source order: USING, XML, INDEX, name, FOR, VALUE, PATH,
            // PROPERTY. PROPERTY comes from the T-SQL keyword set and all the others from the ANSI
            // set, which is why the last option has a different type.
            return CreateIndexUsingClause(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments), ((!xml.HasValue ? indexUsingClauseXmlDefaultValue : xml.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Xml, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty), ((!index.HasValue ? indexUsingClauseIndexDefaultValue : index.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty), name, ((!@for.HasValue ? indexUsingClauseForDefaultValue : @for.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty), ((!value.HasValue ? indexUsingClauseValueDefaultValue : value.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Value, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty), ((!path.HasValue ? indexUsingClausePathDefaultValue : path.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Path, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty), ((!property.HasValue ? indexUsingClausePropertyDefaultValue : property.Value) ? Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Property, comments) : Zenletia.Common.AST.Option<TSqlKeyword>.Empty));
        }
        [ExcludeFromCodeCoverage]
        internal TSqlIndexUsingClause CreateIndexUsingClause(SqlKeyword @using, Option<SqlKeyword> xml, Option<SqlKeyword> index, SqlName name, Option<SqlKeyword> @for, Option<SqlKeyword> value, Option<SqlKeyword> path, Option<TSqlKeyword> property) {
            return new TSqlIndexUsingClause(@using, xml, index, name, @for, value, path, property);
        }
        /// <summary>
        /// CREATE (ANSI) and LOGIN (T-SQL) are always emitted after the login name. withOption and
        /// externalProvider are each wrapped independently, so the call accepts both, either or
        /// neither.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlCreateLoginStatement CreateLoginStatement(SqlName loginName, TSqlWithAlterLoginOption withOption = null, TSqlExternalProvider externalProvider = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            return CreateCreateLoginStatement(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Login, comments), loginName, Option.New(withOption), Option.New(externalProvider));
        }
        [ExcludeFromCodeCoverage]
        internal TSqlCreateLoginStatement CreateCreateLoginStatement(SqlKeyword create, TSqlKeyword login, SqlName loginName, Option<TSqlWithAlterLoginOption> withOption, Option<TSqlExternalProvider> externalProvider) {
            return new TSqlCreateLoginStatement(create, login, loginName, withOption, externalProvider);
        }
        /// <summary>
        /// name and parameterType are required. leftRight is optional and becomes an option.
        /// boundaryValues is a comma-separated sequence of expressions.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlCreatePartitionFunction CreatePartitionFunction(SqlName name, SqlDataType parameterType, SqlOuterJoinTypeKeyword leftRight = null, Sequence<SqlExpr, SqlComma> boundaryValues = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            // Two parenthesis pairs are built. The first encloses the parameter type and the
            // second encloses the boundary values. A null boundaryValues becomes Sequence<SqlExpr,
            // SqlComma>.Empty, so the node still gets both parentheses of the second pair with an
            // empty sequence between them. The Aas keyword is what supplies AS.
            return CreateCreatePartitionFunction(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Function, comments), name, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), parameterType, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Range, comments), Option.New(leftRight), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Values, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), (boundaryValues != null ? boundaryValues : Sequence<SqlExpr, SqlComma>.Empty), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        /// <summary>
        /// lpar2 and rpar2 are the second parenthesis pair. The constructor receives all fifteen
        /// tokens in the order CREATE PARTITION FUNCTION name ( type ) AS RANGE [left/right] FOR
        /// VALUES ( values ).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlCreatePartitionFunction CreateCreatePartitionFunction(SqlKeyword create, SqlKeyword partition, SqlKeyword function, SqlName name, SqlPunctuator lpar, SqlDataType parameterType, SqlPunctuator rpar, SqlKeyword aas, SqlKeyword range, Option<SqlOuterJoinTypeKeyword> leftRight, SqlKeyword @for, SqlKeyword values, SqlPunctuator lpar2, Sequence<SqlExpr, SqlComma> boundaryValues, SqlPunctuator rpar2) {
            return new TSqlCreatePartitionFunction(create, partition, function, name, lpar, parameterType, rpar, aas, range, leftRight, @for, values, lpar2, boundaryValues, rpar2);
        }
        /// <summary>
        /// PARTITION appears twice in this statement: once after CREATE and once after AS, before
        /// the function name. SCHEME comes from the T-SQL keyword set and the rest from the ANSI
        /// set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlCreatePartitionScheme CreatePartitionScheme(SqlName name, SqlName functionName, bool? all = default(bool?), Sequence<SqlName, SqlComma> fileGroups = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            // The all flag emits ALL or an empty option. Falling back to
            // createPartitionSchemeAllDefaultValue on null works the same way as the other flags.
            // A null fileGroups becomes an empty sequence, so the TO parentheses are still present
            // with nothing inside.
            return CreateCreatePartitionScheme(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments), Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Scheme, comments), name, Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments), functionName, ((!all.HasValue ? createPartitionSchemeAllDefaultValue : all.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.To, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), (fileGroups != null ? fileGroups : Sequence<SqlName, SqlComma>.Empty), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        /// <summary>
        /// partition2 is the second PARTITION keyword, the one that sits between AS and the
        /// function name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlCreatePartitionScheme CreateCreatePartitionScheme(SqlKeyword create, SqlKeyword partition, TSqlKeyword scheme, SqlName name, SqlKeyword aas, SqlKeyword partition2, SqlName functionName, Option<SqlKeyword> all, SqlKeyword to, SqlPunctuator lpar, Sequence<SqlName, SqlComma> fileGroups, SqlPunctuator rpar) {
            return new TSqlCreatePartitionScheme(create, partition, scheme, name, aas, partition2, functionName, all, to, lpar, fileGroups, rpar);
        }
        /// <summary>
        /// procedureOrProc is a ready-made node passed in by the caller. startOptions defaults to
        /// an empty sequence, semicolon is a flag that yields a Semicolon punctuator, and number
        /// becomes an option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlCreateProcedureStart CreateProcedureStart(TSqlProcedureOrProcKeyword procedureOrProc, Sequence<SqlStartOption> startOptions = null, bool? semicolon = default(bool?), SqlLiteralExpr number = null, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            // startOptions is placed between CREATE and the procedure keyword. The semicolon
            // punctuator is built with the same comments as CREATE.
            return CreateCreateProcedureStart(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), (startOptions != null ? startOptions : Sequence<SqlStartOption>.Empty), procedureOrProc, ((!semicolon.HasValue ? createProcedureStartSemicolonDefaultValue : semicolon.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Semicolon, comments) : Zenletia.Common.AST.Option<SqlPunctuator>.Empty), Option.New(number));
        }
        [ExcludeFromCodeCoverage]
        internal TSqlCreateProcedureStart CreateCreateProcedureStart(SqlKeyword create, Sequence<SqlStartOption> startOptions, TSqlProcedureOrProcKeyword procedureOrProc, Option<SqlPunctuator> semicolon, Option<SqlLiteralExpr> number) {
            return new TSqlCreateProcedureStart(create, startOptions, procedureOrProc, semicolon, number);
        }
        /// <summary>
        /// Single-token option: just the ENCRYPTION keyword from the T-SQL keyword set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlEncryptionOption EncryptionOption(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            return CreateEncryptionOption(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Encryption, comments));
        }
        [ExcludeFromCodeCoverage]
        internal TSqlEncryptionOption CreateEncryptionOption(TSqlKeyword encryption) {
            return new TSqlEncryptionOption(encryption);
        }
        /// <summary>
        /// The EXECUTE keyword is always chosen through ExecuteExecKeyword.Execute. After it come
        /// AS and the caller's clause expression, which is used unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlExecuteOption ExecuteOption(SqlExpr clause, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            return CreateExecuteOption(Miberia.AnsiSql.AST.SqlEmit.Instance.ExecuteExecKeyword(Miberia.AnsiSql.AST.ExecuteExecKeyword.Execute, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), clause);
        }
        [ExcludeFromCodeCoverage]
        internal TSqlExecuteOption CreateExecuteOption(SqlExecuteExecKeyword execute, SqlKeyword aas, SqlExpr clause) {
            return new TSqlExecuteOption(execute, aas, clause);
        }
        /// <summary>
        /// Emits EXTERNAL NAME followed by the caller's name. Both keywords come from the ANSI set,
        /// and the Name keyword token is separate from the fullyQualifiedName node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlExternalNameOption ExternalNameOption(SqlName fullyQualifiedName, Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            return CreateExternalNameOption(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.External, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Name, comments), fullyQualifiedName);
        }
        [ExcludeFromCodeCoverage]
        internal TSqlExternalNameOption CreateExternalNameOption(SqlKeyword external, SqlKeyword name, SqlName fullyQualifiedName) {
            return new TSqlExternalNameOption(external, name, fullyQualifiedName);
        }
        /// <summary>
        /// FOR comes from the ANSI keyword set and REPLICATION from the T-SQL set, which is why the
        /// two parameters of CreateForReplicationClause have different types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlForReplicationClause ForReplicationClause(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            return CreateForReplicationClause(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Replication, comments));
        }
        [ExcludeFromCodeCoverage]
        internal TSqlForReplicationClause CreateForReplicationClause(SqlKeyword @for, TSqlKeyword replication) {
            return new TSqlForReplicationClause(@for, replication);
        }
        /// <summary>
        /// Single-token option built from the Native_Compilation keyword of the T-SQL keyword set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlNativeCompilationOption NativeCompilationOption(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            return CreateNativeCompilationOption(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Native_Compilation, comments));
        }
        [ExcludeFromCodeCoverage]
        internal TSqlNativeCompilationOption CreateNativeCompilationOption(TSqlKeyword native_Compilation) {
            return new TSqlNativeCompilationOption(native_Compilation);
        }
        [ExcludeFromCodeCoverage]
        public TSqlProcedureParameter ProcedureParameter(SqlDataType dataType, SqlName name = null, bool? aas = default(bool?), bool? varying = default(bool?), ISqlParameterDefaultValue @default = null, SqlNotNullClause nullClause = null, TSqlOutOrOutput outOrOutput = null, bool? @readonly = default(bool?), Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            // The argument order differs from the signature. name comes first, then AS, the data
            // type, VARYING, the default, the null clause, OUT/OUTPUT and READONLY. For example,
            // aas: true with name n and type t gives the tokens n, AS, t.
            return CreateProcedureParameter(Option.New(name), ((!aas.HasValue ? procedureParameterAasDefaultValue : aas.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty), dataType, ((!varying.HasValue ? procedureParameterVaryingDefaultValue : varying.Value) ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Varying, comments) : Zenletia.Common.AST.Option<SqlKeyword>.Empty), Option.New(@default), Option.New(nullClause), Option.New(outOrOutput), ((!@readonly.HasValue ? procedureParameterReadonlyDefaultValue : @readonly.Value) ? Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Readonly, comments) : Zenletia.Common.AST.Option<TSqlKeyword>.Empty));
        }
        [ExcludeFromCodeCoverage]
        internal TSqlProcedureParameter CreateProcedureParameter(Option<SqlName> name, Option<SqlKeyword> aas, SqlDataType dataType, Option<SqlKeyword> varying, Option<ISqlParameterDefaultValue> @default, Option<SqlNotNullClause> nullClause, Option<TSqlOutOrOutput> outOrOutput, Option<TSqlKeyword> @readonly) {
            return new TSqlProcedureParameter(name, aas, dataType, varying, @default, nullClause, outOrOutput, @readonly);
        }
        /// <summary>
        /// Single-token option holding the RECOMPILE keyword from the T-SQL keyword set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRecompileOption RecompileOption(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            return CreateRecompileOption(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Recompile, comments));
        }
        [ExcludeFromCodeCoverage]
        internal TSqlRecompileOption CreateRecompileOption(TSqlKeyword recompile) {
            return new TSqlRecompileOption(recompile);
        }
        /// <summary>
        /// Single-token option holding the SCHEMABINDING keyword from the T-SQL keyword set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlSchemaBindingOption SchemaBindingOption(Zenletia.Common.AST.Comments comments = default(Zenletia.Common.AST.Comments)) {
            return CreateSchemaBindingOption(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Schemabinding, comments));
        }
        [ExcludeFromCodeCoverage]
        internal TSqlSchemaBindingOption CreateSchemaBindingOption(TSqlKeyword schemabinding) {
            return new TSqlSchemaBindingOption(schemabinding);
        }
    }
}
