/*
 * Builds the Sf-prefixed SQL syntax tree nodes, with two methods per node: a public factory that
 * fills in defaults and an internal Create method that only passes its arguments to the node
 * constructor. The public factory builds each fixed token itself. Tokens of type SfKeyword come
 * from Instance with Ast.Keyword values, tokens of type SqlKeyword or SqlPunctuator come from
 * SqlEmit.Instance with AnsiKeyword or Punctuator values, and the same comments value is handed to
 * every token the factory builds. Nullable flags are resolved against per-node default fields to
 * decide whether an optional keyword is present. Null sequences are replaced by Empty, and single
 * optional children go through Option.New before the internal call.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using System.Diagnostics.CodeAnalysis;
    using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;

    public partial class SfEmit : Emit
    {
        /// <summary>
        /// Builds the time-zone timestamp type from the Ast.Keyword.Timestamp_TZ token and an
        /// optional precision. The precision defaults to null and is passed through Option.New, so
        /// callers may leave it out.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfTimestampTZ TimestampTZ(SqlDataTypeSize precision = null, Comments comments = default)
        {
            return CreateTimestampTZ(
                Instance.Keyword(Ast.Keyword.Timestamp_TZ, comments),
                Option.New(precision));
        }

        /// <summary>
        /// Does no checking: the keyword token and the precision option reach the SfTimestampTZ
        /// constructor unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfTimestampTZ CreateTimestampTZ(SfKeyword timestamp_TZ, Option<SqlDataTypeSize> precision)
        {
            return new SfTimestampTZ(
                timestamp_TZ,
                precision);
        }




        /// <summary>
        /// Has no size argument, so the node holds only the Double keyword. That keyword comes from
        /// the AnsiKeyword set, which makes it a SqlKeyword rather than an SfKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDoubleType DoubleType(Comments comments = default)
        {
            return CreateDoubleType(
                SqlEmit.Instance.Keyword(AnsiKeyword.Double, comments));
        }

        /// <summary>
        /// Forwards the single keyword; the public factory is the only place that decides which
        /// keyword value is used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDoubleType CreateDoubleType(SqlKeyword @double)
        {
            return new SfDoubleType(
                @double);
        }


        /// <summary>
        /// Pairs the AnsiKeyword.Number token with an optional size. The size defaults to null and
        /// is passed through Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfNumberType NumberType(SqlDataTypeSize size = default, Comments comments = default)
        {
            return CreateNumberType(
                SqlEmit.Instance.Keyword(AnsiKeyword.Number, comments),
                Option.New(size));
        }

        /// <summary>
        /// Passes the keyword and size option in the same order the public factory produced them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfNumberType CreateNumberType(SqlKeyword number, Option<SqlDataTypeSize> size)
        {
            return new SfNumberType(
                number,
                size);
        }



        /// <summary>
        /// Each paren flag has three states: true adds the token, false leaves the slot as
        /// Option&lt;SqlPunctuator&gt;.Empty, and null falls back to arrayTypeLparDefaultValue or
        /// arrayTypeRparDefaultValue. For example, ArrayType(lpar: true, rpar: false) yields an
        /// Lpar token and an empty rpar slot. The two flags are resolved separately from each
        /// other. The comments value is attached to the ARRAY keyword and to each paren that is
        /// built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfArrayType ArrayType(
            bool? lpar = default,
            SqlDataType innerType = default,
            bool? rpar = default,
            Comments comments = default)
        {
            return CreateArrayType(
                    SqlEmit.Instance.Keyword(AnsiKeyword.Array, comments),
                    (lpar.HasValue ? lpar.Value : arrayTypeLparDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty,
                    Option.New(innerType),
                    (rpar.HasValue ? rpar.Value : arrayTypeRparDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);
        }

        /// <summary>
        /// All three optional parts arrive already wrapped, so this step only orders them for the
        /// constructor: keyword, left paren, inner type, right paren.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfArrayType CreateArrayType(SqlKeyword array, Option<SqlPunctuator> lpar, Option<SqlDataType> innerType, Option<SqlPunctuator> rpar)
        {
            return new SfArrayType(
                array,
                lpar,
                innerType,
                rpar);
        }



        /// <summary>
        /// Builds the Object keyword token and passes the optional field list through Option.New.
        /// The list defaults to null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfObjectType ObjectType(SqlParameterList fields = default, Comments comments = default)
        {
            return CreateObjectType(
                SqlEmit.Instance.Keyword(AnsiKeyword.Object, comments),
                Option.New(fields));
        }

        /// <summary>
        /// Forwards the keyword and the optional field list without checking them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfObjectType CreateObjectType(SqlKeyword @object, Option<SqlParameterList> fields)
        {
            return new SfObjectType(
                @object,
                fields);
        }



        /// <summary>
        /// Uses the ANSI Table keyword and an optional parameter list as the table signature; a
        /// missing signature still goes through Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfTableDataType TableDataType(SqlParameterList tableSignature = default, Comments comments = default)
        {
            return CreateTableDataType(
                SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments),
                Option.New(tableSignature));
        }



        /// <summary>
        /// Forwards the keyword and signature option unchanged to the SfTableDataType constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfTableDataType CreateTableDataType(SqlKeyword table, Option<SqlParameterList> tableSignature)
        {
            return new SfTableDataType(
                table,
                tableSignature);
        }



        /// <summary>
        /// Unlike DoubleType, this uses Ast.Keyword.Binary through Instance, so the node receives
        /// an SfKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfBinaryType BinaryType(Comments comments = default)
        {
            return CreateBinaryType(
                Instance.Keyword(Ast.Keyword.Binary, comments));
        }

        /// <summary>
        /// Takes an SfKeyword, not a SqlKeyword, which matches the token the public factory builds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfBinaryType CreateBinaryType(SfKeyword binary)
        {
            return new SfBinaryType(
                binary);
        }
    
    
    
        /// <summary>
        /// Builds the ANSI String keyword with an optional size. It follows the same pattern as
        /// NumberType and TextType.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfStringType StringType(SqlDataTypeSize size = default, Comments comments = default)
        {
            return CreateStringType(
                SqlEmit.Instance.Keyword(AnsiKeyword.String, comments),
                Option.New(size));
        }

        /// <summary>
        /// Forwards the string keyword and size option unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfStringType CreateStringType(SqlKeyword @string, Option<SqlDataTypeSize> size)
        {
            return new SfStringType(
                @string,
                size);
        }
    
    
    
        /// <summary>
        /// Builds the ANSI Text keyword with an optional size, the same way StringType does.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfTextType TextType(SqlDataTypeSize size = default, Comments comments = default)
        {
            return CreateTextType(
                SqlEmit.Instance.Keyword(AnsiKeyword.Text, comments),
                Option.New(size));
        }

        /// <summary>
        /// Forwards the text keyword and size option unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfTextType CreateTextType(SqlKeyword text, Option<SqlDataTypeSize> size)
        {
            return new SfTextType(
                text,
                size);
        }



        /// <summary>
        /// The name is required and passed as given. When transient resolves to true, either
        /// directly or through defineDatabaseTransientDefaultValue, an Ast.Keyword.Transient token
        /// is built; otherwise the slot is Option&lt;SfKeyword&gt;.Empty. A null options argument
        /// becomes Sequence&lt;ISqlDdlOption&gt;.Empty, so the node never receives a null option
        /// list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDefineDatabase DefineDatabase(SqlName name, bool? transient = default, Sequence<ISqlDdlOption> options = default, Comments comments = default)
        {
            return CreateDefineDatabase(
                    Instance.Keyword(Ast.Keyword.Define, comments),
                    (transient.HasValue ? transient.Value : defineDatabaseTransientDefaultValue) ? Instance.Keyword(Ast.Keyword.Transient, comments) : Option<SfKeyword>.Empty,
                    SqlEmit.Instance.Keyword(AnsiKeyword.Database, comments),
                    name,
                    options is null ? Sequence<ISqlDdlOption>.Empty : options);
        }

        /// <summary>
        /// The parameters follow the order in which the public factory builds the tokens: DEFINE,
        /// optional TRANSIENT, DATABASE, then the name and options.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDefineDatabase CreateDefineDatabase(
            SfKeyword define,
            Option<SfKeyword> transient,
            SqlKeyword database,
            SqlName name,
            Sequence<ISqlDdlOption> options)
        {
            return new SfDefineDatabase(
                define,
                transient,
                database,
                name,
                options);
        }



        /// <summary>
        /// Builds four fixed tokens: the dialect Define keyword, and ANSI Dynamic, Table and Aas
        /// keywords. The option list is normalised from null to Empty and passed before the Aas
        /// keyword and the required query.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDefineDynamicTable DefineDynamicTable(
            SqlName name,
            SqlViewQuery queryExpression,
            Sequence<ISqlCreateTableOption> dynamicTableOptions = default,
            Comments comments = default)
        {
            return CreateDefineDynamicTable(
                Instance.Keyword(Ast.Keyword.Define, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.Dynamic, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments),
                name,
                dynamicTableOptions is null ? Sequence<ISqlCreateTableOption>.Empty : dynamicTableOptions,
                SqlEmit.Instance.Keyword(AnsiKeyword.Aas, comments),
                queryExpression);
        }

        /// <summary>
        /// Keeps the caller-supplied query and name as they are, next to the keyword tokens built
        /// by DefineDynamicTable.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDefineDynamicTable CreateDefineDynamicTable(
            SfKeyword define,
            SqlKeyword @dynamic,
            SqlKeyword table,
            SqlName name,
            Sequence<ISqlCreateTableOption> dynamicTableOptions,
            SqlKeyword aas,
            SqlViewQuery queryExpression)
        {
            return new SfDefineDynamicTable(
                define,
                @dynamic,
                table,
                name,
                dynamicTableOptions,
                aas,
                queryExpression);
        }
        


        /// <summary>
        /// Builds only the head of a function definition: DEFINE, any start options, and the
        /// FUNCTION keyword. A null option sequence becomes Sequence&lt;SqlStartOption&gt;.Empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDefineFunctionStart DefineFunctionStart(Sequence<SqlStartOption> options = null, Comments comments = default)
        {
            return CreateDefineFunctionStart(
                Instance.Keyword(Ast.Keyword.Define, comments),
                options is null ? Sequence<SqlStartOption>.Empty : options,
                SqlEmit.Instance.Keyword(AnsiKeyword.Function, comments));
        }

        /// <summary>
        /// Forwards the three head parts unchanged to the SfDefineFunctionStart constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDefineFunctionStart CreateDefineFunctionStart(SfKeyword define, Sequence<SqlStartOption> options, SqlKeyword function)
        {
            return new SfDefineFunctionStart(
                define,
                options,
                function);
        }



        /// <summary>
        /// Same head shape as DefineFunctionStart, with the ANSI Procedure keyword. A null
        /// startOptions argument is replaced by Empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDefineProcedureStart DefineProcedureStart(Sequence<SqlStartOption> startOptions = default, Comments comments = default)
        {
            return CreateDefineProcedureStart(
                Instance.Keyword(Ast.Keyword.Define, comments),
                startOptions is null ? Sequence<SqlStartOption>.Empty : startOptions,
                SqlEmit.Instance.Keyword(AnsiKeyword.Procedure, comments));
        }

        /// <summary>
        /// Forwards the define keyword, the start options and the procedure keyword unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDefineProcedureStart CreateDefineProcedureStart(SfKeyword define, Sequence<SqlStartOption> startOptions, SqlKeyword procedure)
        {
            return new SfDefineProcedureStart(
                define,
                startOptions,
                procedure);
        }
        
        
        
        /// <summary>
        /// When name is null, a fresh clause from SqlEmit.Instance.SchemaNameClause() with its own
        /// defaults is used, so the node always gets a clause object. A null transient falls back
        /// to defineSchemaTransientDefaultValue, and null options become Empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDefineSchema DefineSchema(bool? transient = default, SqlSchemaNameClause name = default, Sequence<ISqlDdlOption> options = default, Comments comments = default)
        {
            return CreateDefineSchema(
                Instance.Keyword(Ast.Keyword.Define, comments),
                (transient.HasValue ? transient.Value : defineSchemaTransientDefaultValue) ? Instance.Keyword(Ast.Keyword.Transient, comments) : Option<SfKeyword>.Empty,
                SqlEmit.Instance.Keyword(AnsiKeyword.Schema, comments),
                name ?? SqlEmit.Instance.SchemaNameClause(),
                options is null ? Sequence<ISqlDdlOption>.Empty : options);
        }

        /// <summary>
        /// Receives an already resolved schema name clause; no null replacement happens at this
        /// level.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDefineSchema CreateDefineSchema(
            SfKeyword define,
            Option<SfKeyword> transient,
            SqlKeyword schema,
            SqlSchemaNameClause name,
            Sequence<ISqlDdlOption> options)
        {
            return new SfDefineSchema(
                define,
                transient,
                schema,
                name,
                options);
        }



        /// <summary>
        /// The with flag adds an ANSI With keyword right after the generator name when it is true,
        /// or when it is null and defineSequenceWithDefaultValue is true. The comment clause is
        /// optional and goes through Option.New, and null options become Empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDefineSequence DefineSequence(SqlName sequenceGeneratorName, bool? with = default, Sequence<ISqlCommonSequenceGeneratorOption> options = default, SfCommentClause commentClause = default, Comments comments = default)
        {
            return CreateDefineSequence(
                    Instance.Keyword(Ast.Keyword.Define, comments),
                    SqlEmit.Instance.Keyword(AnsiKeyword.Sequence_, comments),
                    sequenceGeneratorName,
                    (with.HasValue ? with.Value : defineSequenceWithDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.With, comments) : Option<SqlKeyword>.Empty,
                    options is null ? Sequence<ISqlCommonSequenceGeneratorOption>.Empty : options,
                    Option.New(commentClause));
        }

        /// <summary>
        /// Takes the Sequence_ keyword and the optional With and comment-clause slots in the order
        /// the public factory builds them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDefineSequence CreateDefineSequence(
            SfKeyword define,
            SqlKeyword sequence_,
            SqlName sequenceGeneratorName,
            Option<SqlKeyword> with,
            Sequence<ISqlCommonSequenceGeneratorOption> options,
            Option<SfCommentClause> commentClause)
        {
            return new SfDefineSequence(
                define,
                sequence_,
                sequenceGeneratorName,
                with,
                options,
                commentClause);
        }



        /// <summary>
        /// The temporary slot holds an ANSI Temporary keyword (SqlKeyword), while Stage is the
        /// dialect keyword (SfKeyword). A null temporary falls back to
        /// defineStageTemporaryDefaultValue, and null options become
        /// Sequence&lt;ISfStageOption&gt;.Empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDefineStage DefineStage(SqlName name, bool? temporary = default, Sequence<ISfStageOption> options = default, Comments comments = default)
        {
            return CreateDefineStage(
                Instance.Keyword(Ast.Keyword.Define, comments),
                (temporary.HasValue ? temporary.Value : defineStageTemporaryDefaultValue) ? SqlEmit.Instance.Keyword(AnsiKeyword.Temporary, comments) : Option<SqlKeyword>.Empty,
                Instance.Keyword(Ast.Keyword.Stage, comments),
                name,
                options is null ? Sequence<ISfStageOption>.Empty : options);
        }

        /// <summary>
        /// The parameter types mirror the mix of token sources chosen in DefineStage: an optional
        /// SqlKeyword for temporary and an SfKeyword for stage.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDefineStage CreateDefineStage(
            SfKeyword define,
            Option<SqlKeyword> temporary,
            SfKeyword stage,
            SqlName name,
            Sequence<ISfStageOption> options)
        {
            return new SfDefineStage(
                define,
                temporary,
                stage,
                name,
                options);
        }



        /// <summary>
        /// Three arguments are required and passed as given: the stream name, the source kind and
        /// the source name. The method itself builds the DEFINE, STREAM and ON tokens. A null
        /// configurationElements argument becomes an empty sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDefineStream DefineStream(
            SqlName name,
            SfCreateStreamSource streamSource,
            SqlName sourceName,
            Sequence<ISqlCreateTableOption> configurationElements = default,
            Comments comments = default)
        {
            return CreateDefineStream(
                Instance.Keyword(Ast.Keyword.Define, comments),
                Instance.Keyword(Ast.Keyword.Stream, comments),
                name,
                SqlEmit.Instance.Keyword(AnsiKeyword.On, comments),
                streamSource,
                sourceName,
                configurationElements is null ? Sequence<ISqlCreateTableOption>.Empty : configurationElements);
        }

        /// <summary>
        /// The ON keyword comes between the stream name and the source kind, matching the order the
        /// public factory builds them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDefineStream CreateDefineStream(
            SfKeyword define,
            SfKeyword stream,
            SqlName name,
            SqlKeyword on,
            SfCreateStreamSource streamSource,
            SqlName sourceName,
            Sequence<ISqlCreateTableOption> configurationElements)
        {
            return new SfDefineStream(
                define,
                stream,
                name,
                on,
                streamSource,
                sourceName,
                configurationElements);
        }



        /// <summary>
        /// The table scope is optional and goes through Option.New, placed between the DEFINE and
        /// TABLE keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDefineTableStart DefineTableStart(SqlTableScope tableScope = default, Comments comments = default)
        {
            return CreateDefineTableStart(
                Instance.Keyword(Ast.Keyword.Define, comments),
                Option.New(tableScope),
                SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments));
        }

        /// <summary>
        /// Forwards the define keyword, scope option and table keyword unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDefineTableStart CreateDefineTableStart(SfKeyword define, Option<SqlTableScope> tableScope, SqlKeyword table)
        {
            return new SfDefineTableStart(
                define,
                tableScope,
                table);
        }



        /// <summary>
        /// Same pattern as the function and procedure heads, ending with the ANSI View keyword. A
        /// null optionalStart argument is replaced by Empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDefineViewStart DefineViewStart(Sequence<SqlStartOption> optionalStart = null, Comments comments = default)
        {
            return CreateDefineViewStart(
                Instance.Keyword(Ast.Keyword.Define, comments),
                optionalStart is null ? Sequence<SqlStartOption>.Empty : optionalStart,
                SqlEmit.Instance.Keyword(AnsiKeyword.View, comments));
        }

        
        /// <summary>
        /// Forwards the view head parts unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDefineViewStart CreateDefineViewStart(SfKeyword define, Sequence<SqlStartOption> optionalStart, SqlKeyword view)
        {
            return new SfDefineViewStart(
                define,
                optionalStart,
                view);
        }



        /// <summary>
        /// Differs from DefineDynamicTable in two ways: it starts with an ANSI Create keyword
        /// instead of the dialect Define keyword, and it adds an optional orReplace slot wrapped
        /// with Option.New. The remaining tokens, and the null-to-Empty handling of the options,
        /// are the same.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfCreateDynamicTable CreateDynamicTable(
            SqlName name,
            SqlViewQuery queryExpression,
            SqlOrReplace orReplace = default,
            Sequence<ISqlCreateTableOption> dynamicTableOptions = null,
            Comments comments = default)
        {
            return CreateCreateDynamicTable(
                SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments),
                Option.New(orReplace),
                SqlEmit.Instance.Keyword(AnsiKeyword.Dynamic, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments),
                name,
                dynamicTableOptions is null ? Sequence<ISqlCreateTableOption>.Empty : dynamicTableOptions,
                SqlEmit.Instance.Keyword(AnsiKeyword.Aas, comments),
                queryExpression);
        }

        /// <summary>
        /// The doubled name keeps the usual Create prefix for internal methods, because the public
        /// factory is already called CreateDynamicTable.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCreateDynamicTable CreateCreateDynamicTable(
            SqlKeyword create,
            Option<SqlOrReplace> orReplace,
            SqlKeyword @dynamic,
            SqlKeyword table,
            SqlName name,
            Sequence<ISqlCreateTableOption> dynamicTableOptions,
            SqlKeyword aas,
            SqlViewQuery queryExpression)
        {
            return new SfCreateDynamicTable(
                create,
                orReplace,
                @dynamic,
                table,
                name,
                dynamicTableOptions,
                aas,
                queryExpression);
        }



        /// <summary>
        /// The node holds only the dialect Downstream keyword, which carries the comments value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDownstreamConfigurationValue DownstreamConfigurationValue(Comments comments = default)
        {
            return CreateDownstreamConfigurationValue(
                Instance.Keyword(Ast.Keyword.Downstream, comments));
        }

        /// <summary>
        /// Forwards the single keyword token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDownstreamConfigurationValue CreateDownstreamConfigurationValue(SfKeyword downstream)
        {
            return new SfDownstreamConfigurationValue(
                downstream);
        }


        
        /// <summary>
        /// Receives a refresh-mode keyword the caller has already built. There is no comments
        /// parameter, so any comments must already be on that token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfRefreshModeConfigurationValue RefreshModeConfigurationValue(SfRefreshModeTypeKeyword refreshModeType)
        {
            return CreateRefreshModeConfigurationValue(
                refreshModeType);
        }

        /// <summary>
        /// Forwards the caller's refresh-mode token unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfRefreshModeConfigurationValue CreateRefreshModeConfigurationValue(SfRefreshModeTypeKeyword refreshModeType)
        {
            return new SfRefreshModeConfigurationValue(
                refreshModeType);
        }




        /// <summary>
        /// Temporary is resolved against createFileFormatTemporaryDefaultValue. When it is true, a
        /// TempOrTemporaryKeyword token with the Temporary choice is built, which differs from the
        /// plain Temporary keyword used by DefineStage. The dialect FileUpperCase keyword is
        /// followed by the ANSI Format keyword. IfNotExist and orReplace are optional, and null
        /// options become Empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfCreateFileFormat CreateFileFormat(
            SqlName name,
            SqlOrReplace orReplace = default,
            bool? temporary = default,
            SqlIfNotExists ifNotExist = default,
            Sequence<SqlNameExprValue> options = default,
            Comments comments = default)
        {
            return CreateCreateFileFormat(
                SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments),
                Option.New(orReplace),
                (temporary.HasValue ? temporary.Value : createFileFormatTemporaryDefaultValue) ? SqlEmit.Instance.TempOrTemporaryKeyword(TempOrTemporaryKeyword.Temporary, comments) : Option<SqlTempOrTemporaryKeyword>.Empty,
                Instance.Keyword(Ast.Keyword.FileUpperCase, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.Format, comments),
                Option.New(ifNotExist),
                name,
                options is null ? Sequence<SqlNameExprValue>.Empty : options);
        }


        /// <summary>
        /// The optional temporary slot is typed as SqlTempOrTemporaryKeyword, which matches the
        /// token CreateFileFormat builds for that slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCreateFileFormat CreateCreateFileFormat(
            SqlKeyword create,
            Option<SqlOrReplace> orReplace,
            Option<SqlTempOrTemporaryKeyword> temporary,
            SfKeyword fileUpperCase,
            SqlKeyword format,
            Option<SqlIfNotExists> ifNotExist,
            SqlName name,
            Sequence<SqlNameExprValue> options)
        {
            return new SfCreateFileFormat(
                create,
                orReplace,
                temporary,
                fileUpperCase,
                format,
                ifNotExist,
                name,
                options);
        }


        
        /// <summary>
        /// The node holds only the dialect Aggregate keyword, built with the given comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfAggregateOption AggregateOption(Comments comments = default)
        {
            return CreateAggregateOption(
                Instance.Keyword(Ast.Keyword.Aggregate, comments));
        }

        /// <summary>
        /// Forwards the aggregate keyword unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfAggregateOption CreateAggregateOption(SfKeyword aggregate)
        {
            return new SfAggregateOption(
                aggregate);
        }




        /// <summary>
        /// The routine invocation is required and passed as given. The Into keyword is built on
        /// every call, whether or not targets are supplied. A null intoTargets argument becomes an
        /// empty comma-separated sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfCall Call(
            SqlRoutineInvocation routineInvocation,
            Sequence<SqlExpr, SqlComma> intoTargets = default,
            Comments comments = default)
        {
            return CreateCall(
                SqlEmit.Instance.Keyword(AnsiKeyword.Call, comments),
                routineInvocation,
                SqlEmit.Instance.Keyword(AnsiKeyword.Into, comments),
                intoTargets is null ? Sequence<SqlExpr, SqlComma>.Empty : intoTargets);
        }
    }
}
