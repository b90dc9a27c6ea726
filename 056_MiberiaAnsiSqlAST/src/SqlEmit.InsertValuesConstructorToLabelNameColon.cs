/*
 * Factory methods on the partial SqlEmit class that build syntax-tree nodes for INSERT value
 * sources, JSON_TABLE clauses with their column and behavior parts, and labeled statements. Each
 * public method takes plain or nullable arguments and builds the fixed keyword and punctuator
 * tokens through Instance, passing the caller's comments value to every token it creates. It turns
 * null nodes into empty Option or Sequence values, and turns nullable flags into optional tokens,
 * using the matching ...DefaultValue member when a flag is null. It then hands everything to an
 * internal Create method, which passes the arguments unchanged to the node's constructor. Several
 * builders take nodes made by others in this file, such as JsonTableBehavior sequences or a
 * JsonTableColumnsClause, so callers usually build inner nodes first.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;

    public partial class SqlEmit :
        Emit
    {
        /// <summary>
        /// Builds the VALUES form of an INSERT source. The same comments value goes to the VALUES
        /// keyword and to both parentheses, so it is attached to each of those tokens. For lpar and
        /// rpar, null means insertValuesConstructorLparDefaultValue or
        /// insertValuesConstructorRparDefaultValue decides, and an explicit true or false overrides
        /// it. For example, lpar: false omits "(" whatever the default is. A null
        /// tableValueConstructor becomes Sequence.Empty rather than null. The two parentheses are
        /// decided separately, so a caller can ask for one without the other.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlInsertValuesConstructor InsertValuesConstructor(

            // Combination of <sql-insert-column-list> <override-clause> VALUES ...
            SqlInsertColumnList columnList = null,
            SqlOverrideClause overrideClause = null,


            // - VALUES (
            bool? lpar = null,

            // - Value items
            Sequence<SqlExpr, SqlComma> tableValueConstructor = null,

            // - [ ) ] - Optional<SqlPunctuator>
            bool? rpar = null,

            // - For Postgresql only scenario. (INSERT INTO table VALUES (1,2,3) ON CONFLICT....)
            SqlUsing usingClause = null,

            Comments comments = default
        ) => CreateInsertValuesConstructor(
            Option.New(columnList),
            Option.New(overrideClause),
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Values, comments),
            (lpar ?? insertValuesConstructorLparDefaultValue) ? Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty,
            (tableValueConstructor == null) ? Sequence<SqlExpr, SqlComma>.Empty : tableValueConstructor,
            (rpar ?? insertValuesConstructorRparDefaultValue) ? Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments): Option<SqlPunctuator>.Empty,
            Option.New(usingClause)
        );


        /// <summary>
        /// Passes its arguments to the constructor in the same order without checking them. Callers
        /// must already have turned absent parts into Option or Sequence values, as the public
        /// overload does.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlInsertValuesConstructor CreateInsertValuesConstructor(
            Option<SqlInsertColumnList> columnList,
            Option<SqlOverrideClause> overrideClause,
            SqlKeyword values,
            Option<SqlPunctuator> lpar,
            Sequence<SqlExpr, SqlComma> tableValueConstructor,
            Option<SqlPunctuator> rpar,
            Option<SqlUsing> usingClause
        ) => new SqlInsertValuesConstructor(
            columnList,
            overrideClause,
            values,
            lpar,
            tableValueConstructor,
            rpar,
            usingClause
        );


        /// <summary>
        /// Builds the DEFAULT VALUES source from two fixed keywords. Both keywords carry the same
        /// comments value, and nothing about the result can be configured.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlInsertValuesDefaultValues InsertValuesDefaultValues(Comments comments = default) => CreateInsertValuesDefaultValues(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments),
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Values, comments)
        );


        /// <summary>
        /// Wraps the two keyword tokens unchanged, in DEFAULT then VALUES order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlInsertValuesDefaultValues CreateInsertValuesDefaultValues(
            SqlKeyword @default,
            SqlKeyword values
        ) => new SqlInsertValuesDefaultValues(
            @default,
            values
        );


        /// <summary>
        /// Builds an INSERT source fed by a query. queryExpression is required and has no null
        /// fallback. Unlike the other parts, it is not wrapped in an Option. There is no comments
        /// parameter, because this method creates no tokens of its own.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlInsertValuesSubQuery InsertValuesSubQuery(
            ISqlQuery queryExpression,

            // - Combination of <sql-insert-column-list> and <override-clause>
            SqlInsertColumnList columnList = null,
            SqlOverrideClause overrideClause = null,

            // - For Postgresql only scenario. (INSERT INTO table values () ON CONFLICT....)
            SqlUsing usingClause = null
        ) => CreateInsertValuesSubQuery(
            Option.New(columnList),
            Option.New(overrideClause),
            queryExpression,
            Option.New(usingClause)
        );


        /// <summary>
        /// The query sits third here, after the column list and override clause, though it comes
        /// first in the public overload. Reordering these parameters would silently mismatch the
        /// public call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlInsertValuesSubQuery CreateInsertValuesSubQuery(
            Option<SqlInsertColumnList> columnList,
            Option<SqlOverrideClause> overrideClause,
            ISqlQuery queryExpression,
            Option<SqlUsing> usingClause
        ) => new SqlInsertValuesSubQuery(
            columnList,
            overrideClause,
            queryExpression,
            usingClause
        );


        /// <summary>
        /// Adds a WRAPPER keyword after the caller's wrapper behavior keywords. behaviorKeywords is
        /// passed through as given, and only the new keyword receives comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlJsonColumnWrapperBehavior JsonColumnWrapperBehavior(
            SqlWrapperBehavior behaviorKeywords,
            Comments comments = default
        ) => CreateJsonColumnWrapperBehavior(
            behaviorKeywords,
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Wrapper, comments)
        );


        /// <summary>
        /// Keeps the order of the behavior keywords first and the WRAPPER keyword second.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlJsonColumnWrapperBehavior CreateJsonColumnWrapperBehavior(
            SqlWrapperBehavior behaviorKeywords,
            SqlKeyword wrapper
        ) => new SqlJsonColumnWrapperBehavior(
            behaviorKeywords,
            wrapper
        );


        /// <summary>
        /// Builds a KEEP or OMIT QUOTES clause. The enum value is turned into a token by
        /// Instance.KeepOmitKeyword, and QUOTES is always added. ON, SCALAR and STRING are each
        /// optional, and each has its own default member when its flag is null. For example,
        /// JsonQuotesBehavior(k, on: true, scalar: false) yields k, QUOTES and ON, with no SCALAR.
        /// STRING then depends on jsonQuotesBehaviorStringDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlJsonQuotesBehavior JsonQuotesBehavior(
            KeepOmitKeyword keyword,
            bool? on = null,
            bool? scalar = null,
            bool? @string = null,
            Comments comments = default
        ) => CreateJsonQuotesBehavior(
            Instance.KeepOmitKeyword(keyword, comments),
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Quotes, comments),
            (on ?? jsonQuotesBehaviorOnDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments) : Option<SqlKeyword>.Empty,
            (scalar ?? jsonQuotesBehaviorScalarDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Scalar, comments) : Option<SqlKeyword>.Empty,
            (@string ?? jsonQuotesBehaviorStringDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.String, comments) : Option<SqlKeyword>.Empty
        );


        /// <summary>
        /// The three optional keywords arrive as Options in ON, SCALAR, STRING order and are stored
        /// as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlJsonQuotesBehavior CreateJsonQuotesBehavior(
            SqlKeepOmitKeyword keyword,
            SqlKeyword quotes,
            Option<SqlKeyword> on,
            Option<SqlKeyword> scalar,
            Option<SqlKeyword> @string
        ) => new SqlJsonQuotesBehavior(
            keyword,
            quotes,
            on,
            scalar,
            @string
        );


        /// <summary>
        /// Builds a JSON_TABLE column with FORMAT JSON. The FORMAT and JSON keywords are always
        /// created, whatever the other arguments are. PATH is optional through its flag and
        /// jsonTableFormattedColumnDefinitionPathDefaultValue. The data type, path specification,
        /// wrapper and quotes behaviors each become empty Options when null. A null onEmptyError
        /// becomes an empty sequence, so the node never holds a null sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlJsonTableFormattedColumnDefinition JsonTableFormattedColumnDefinition(
            SqlName columnName,
            SqlDataType dataType = null,
            bool? path = null,
            SqlLiteralExpr columnPathSpecification = null,
            SqlJsonColumnWrapperBehavior wrapperBehavior = null,
            SqlJsonQuotesBehavior quotesBehavior = null,
            Sequence<SqlJsonTableBehavior> onEmptyError = null,
            Comments comments = default
        ) => CreateJsonTableFormattedColumnDefinition(
            columnName,
            Option.New(dataType),
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Format, comments),
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Json, comments),
            (path ?? jsonTableFormattedColumnDefinitionPathDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Path, comments) : Option<SqlKeyword>.Empty,
            Option.New(columnPathSpecification),
            Option.New(wrapperBehavior),
            Option.New(quotesBehavior),
            onEmptyError == null ? Sequence<SqlJsonTableBehavior>.Empty : onEmptyError
        );


        /// <summary>
        /// Stores the nine parts in the order the public overload builds them, with FORMAT and JSON
        /// between the data type and PATH.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlJsonTableFormattedColumnDefinition CreateJsonTableFormattedColumnDefinition(
            SqlName columnName,
            Option<SqlDataType> dataType,
            SqlKeyword format,
            SqlKeyword json,
            Option<SqlKeyword> path,
            Option<SqlLiteralExpr> columnPathSpecification,
            Option<SqlJsonColumnWrapperBehavior> wrapperBehavior,
            Option<SqlJsonQuotesBehavior> quotesBehavior,
            Sequence<SqlJsonTableBehavior> onEmptyError
        ) => new SqlJsonTableFormattedColumnDefinition(
            columnName,
            dataType,
            format,
            json,
            path,
            columnPathSpecification,
            wrapperBehavior,
            quotesBehavior,
            onEmptyError
        );


        /// <summary>
        /// Builds a NESTED [PATH] column. pathSpecification is required. When columnsClause is
        /// null, Instance.JsonTableColumnsClause() supplies a COLUMNS clause with an empty
        /// definition list. That fallback is built with default comments, not with the comments
        /// passed here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlJsonTableNestedColumns JsonTableNestedColumns(
            SqlExpr pathSpecification,
            bool? path = null,
            SqlAsClause nestedPathName = null,
            SqlJsonTableColumnsClause columnsClause = null,
            Comments comments = default
        ) => CreateJsonTableNestedColumns(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Nested, comments),
            (path ?? jsonTableNestedColumnsPathDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Path, comments) : Option<SqlKeyword>.Empty,
            pathSpecification,
            Option.New(nestedPathName),
            columnsClause == null ? Instance.JsonTableColumnsClause() : columnsClause
        );


        /// <summary>
        /// Unlike the optional parts, columnsClause is a plain node here, because the public
        /// overload never leaves it empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlJsonTableNestedColumns CreateJsonTableNestedColumns(
            SqlKeyword nested,
            Option<SqlKeyword> path,
            SqlExpr pathSpecification,
            Option<SqlAsClause> nestedPathName,
            SqlJsonTableColumnsClause columnsClause
        ) => new SqlJsonTableNestedColumns(
            nested,
            path,
            pathSpecification,
            nestedPathName,
            columnsClause
        );


        /// <summary>
        /// Builds a FOR ORDINALITY column from a name and two fixed keywords that share the
        /// comments value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlJsonTableOrdinalityColumnDefinition JsonTableOrdinalityColumnDefinition(
            SqlName columnName,
            Comments comments = default
        ) => CreateJsonTableOrdinalityColumnDefinition(
            columnName,
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments),
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Ordinality, comments)
        );


        /// <summary>
        /// Keeps the column name ahead of the FOR and ORDINALITY keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlJsonTableOrdinalityColumnDefinition CreateJsonTableOrdinalityColumnDefinition(
            SqlName columnName,
            SqlKeyword @for,
            SqlKeyword ordinality
        ) => new SqlJsonTableOrdinalityColumnDefinition(
            columnName,
            @for,
            ordinality
        );


        /// <summary>
        /// Builds a plain JSON_TABLE column. It follows the same null handling as the formatted
        /// variant but has no FORMAT JSON keywords and no wrapper or quotes behavior. PATH follows
        /// jsonTableRegularColumnDefinitionPathDefaultValue when the flag is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlJsonTableRegularColumnDefinition JsonTableRegularColumnDefinition(
            SqlName columnName,
            SqlDataType dataType = null,
            bool? path = null,
            SqlLiteralExpr columnPathSpecification = null,
            Sequence<SqlJsonTableBehavior> onEmptyError = null,
            Comments comments = default
        ) => CreateJsonTableRegularColumnDefinition(
            columnName,
            Option.New(dataType),
            (path ?? jsonTableRegularColumnDefinitionPathDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Path, comments) : Option<SqlKeyword>.Empty,
            Option.New(columnPathSpecification),
            onEmptyError == null ? Sequence<SqlJsonTableBehavior>.Empty : onEmptyError
        );


        /// <summary>
        /// Passes the five parts to the constructor unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlJsonTableRegularColumnDefinition CreateJsonTableRegularColumnDefinition(
            SqlName columnName,
            Option<SqlDataType> dataType,
            Option<SqlKeyword> path,
            Option<SqlLiteralExpr> columnPathSpecification,
            Sequence<SqlJsonTableBehavior> onEmptyError
        ) => new SqlJsonTableRegularColumnDefinition(
            columnName,
            dataType,
            path,
            columnPathSpecification,
            onEmptyError
        );


        /// <summary>
        /// Builds WITH [CONDITIONAL|UNCONDITIONAL] [ARRAY]. The nullable enum has no default
        /// member, so a missing value simply omits that keyword, while ARRAY still falls back to
        /// withConditionalUnconditionalArrayArrayDefaultValue. For example,
        /// WithConditionalUnconditionalArray(array: true) yields WITH and ARRAY only.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlWithConditionalUnconditionalArray WithConditionalUnconditionalArray(
            ConditionalUnconditionalKeyword? conKeyword = null,
            bool? array = null,
            Comments comments = default
        ) => CreateWithConditionalUnconditionalArray(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments),
            (!conKeyword.HasValue) ? Option<SqlConditionalUnconditionalKeyword>.Empty : Instance.ConditionalUnconditionalKeyword(conKeyword.Value, comments),
            (array ?? withConditionalUnconditionalArrayArrayDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Array, comments) : Option<SqlKeyword>.Empty
        );


        /// <summary>
        /// WITH is required, and the other two parts arrive as Options.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWithConditionalUnconditionalArray CreateWithConditionalUnconditionalArray(
            SqlKeyword with,
            Option<SqlConditionalUnconditionalKeyword> conKeyword,
            Option<SqlKeyword> array
        ) => new SqlWithConditionalUnconditionalArray(
            with,
            conKeyword,
            array
        );


        /// <summary>
        /// Builds WITHOUT [ARRAY]. ARRAY appears when the flag is true, or when it is null and
        /// withoutArrayArrayDefaultValue is true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlWithoutArray WithoutArray(
            bool? array = null,
            Comments comments = default
        ) => CreateWithoutArray(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Without, comments),
            (array ?? withoutArrayArrayDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Array, comments) : Option<SqlKeyword>.Empty
        );


        /// <summary>
        /// Pairs the required WITHOUT keyword with the optional ARRAY.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWithoutArray CreateWithoutArray(
            SqlKeyword without,
            Option<SqlKeyword> array
        ) => new SqlWithoutArray(
            without,
            array
        );


        /// <summary>
        /// Builds DEFAULT followed by the caller's expression. Only the keyword receives comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDefaultExprBehavior DefaultExprBehavior(
            SqlExpr valueExpression,
            Comments comments = default
        ) => CreateDefaultExprBehavior(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments),
            valueExpression
        );


        /// <summary>
        /// Keeps the keyword ahead of the expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDefaultExprBehavior CreateDefaultExprBehavior(
            SqlKeyword @default,
            SqlExpr valueExpression
        ) => new SqlDefaultExprBehavior(
            @default,
            valueExpression
        );


        /// <summary>
        /// Builds the EMPTY ARRAY behavior from two fixed keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlEmptyArrayBehavior EmptyArrayBehavior(Comments comments = default) => CreateEmptyArrayBehavior(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Empty, comments),
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Array, comments)
        );


        /// <summary>
        /// Stores EMPTY then ARRAY.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlEmptyArrayBehavior CreateEmptyArrayBehavior(
            SqlKeyword empty,
            SqlKeyword array
        ) => new SqlEmptyArrayBehavior(
            empty,
            array
        );


        /// <summary>
        /// Builds the single-keyword EMPTY behavior.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlEmptyBehavior EmptyBehavior(Comments comments = default) => CreateEmptyBehavior(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Empty, comments)
        );


        /// <summary>
        /// Wraps the single keyword token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlEmptyBehavior CreateEmptyBehavior(
            SqlKeyword empty
        ) => new SqlEmptyBehavior(
            empty
        );


        /// <summary>
        /// Builds the EMPTY OBJECT behavior from two fixed keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlEmptyObjectBehavior EmptyObjectBehavior(Comments comments = default) => CreateEmptyObjectBehavior(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Empty, comments),
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Object, comments)
        );


        /// <summary>
        /// Stores EMPTY then OBJECT.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlEmptyObjectBehavior CreateEmptyObjectBehavior(
            SqlKeyword empty,
            SqlKeyword @object
        ) => new SqlEmptyObjectBehavior(
            empty,
            @object
        );


        /// <summary>
        /// Builds the single-keyword ERROR behavior.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlErrorBehavior ErrorBehavior(Comments comments = default) => CreateErrorBehavior(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Error, comments)
        );


        /// <summary>
        /// Wraps the single ERROR token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlErrorBehavior CreateErrorBehavior(
            SqlKeyword error
        ) => new SqlErrorBehavior(
            error
        );


        /// <summary>
        /// Builds the shared head of JSON API calls, which is the context item followed by optional
        /// parts. The comma token comes from Instance.Comma and is included when the flag is true,
        /// or when it is null and jsonAPICommonSyntaxCommaDefaultValue is true. The path
        /// specification, AS name and PASSING clause are each independent Options. Because of that,
        /// a path can be present while the comma is omitted, or the reverse.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlJsonAPICommonSyntax JsonAPICommonSyntax(
            SqlJsonValueExpression contextItem,
            bool? comma = null,
            SqlLiteralExpr jsonPathSpecification = null,
            SqlAsClause asJsonTablePathName = null,
            SqlJsonPassingClause passingClause = null,
            Comments comments = default
        ) => CreateJsonAPICommonSyntax(
            contextItem,
            (comma ?? jsonAPICommonSyntaxCommaDefaultValue) ? Instance.Comma(comments) : Option<SqlComma>.Empty,
            Option.New(jsonPathSpecification),
            Option.New(asJsonTablePathName),
            Option.New(passingClause)
        );


        /// <summary>
        /// Stores the context item and the four optional parts in the order they are written.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlJsonAPICommonSyntax CreateJsonAPICommonSyntax(
            SqlJsonValueExpression contextItem,
            Option<SqlComma> comma,
            Option<SqlLiteralExpr> jsonPathSpecification,
            Option<SqlAsClause> asJsonTablePathName,
            Option<SqlJsonPassingClause> passingClause
        ) => new SqlJsonAPICommonSyntax(
            contextItem,
            comma,
            jsonPathSpecification,
            asJsonTablePathName,
            passingClause
        );


        /// <summary>
        /// Builds a PASSING argument: a value, then the Aas keyword, then the identifier. Only the
        /// keyword receives comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlJsonArgument JsonArgument(
            SqlJsonValueExpression valueExpression,
            SqlName identifier,
            Comments comments = default
        ) => CreateJsonArgument(
            valueExpression,
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments),
            identifier
        );


        /// <summary>
        /// Keeps the value, keyword and identifier in that order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlJsonArgument CreateJsonArgument(
            SqlJsonValueExpression valueExpression,
            SqlKeyword aas,
            SqlName identifier
        ) => new SqlJsonArgument(
            valueExpression,
            aas,
            identifier
        );


        /// <summary>
        /// Builds the FORMAT JSON input clause from two fixed keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlJsonInputClause JsonInputClause(Comments comments = default) => CreateJsonInputClause(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Format, comments),
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Json, comments)
        );


        /// <summary>
        /// Stores FORMAT then JSON.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlJsonInputClause CreateJsonInputClause(
            SqlKeyword format,
            SqlKeyword json
        ) => new SqlJsonInputClause(
            format,
            json
        );


        /// <summary>
        /// Builds PASSING followed by comma-separated arguments. A null list becomes an empty
        /// sequence, which leaves a bare PASSING keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlJsonPassingClause JsonPassingClause(
            Sequence<SqlJsonArgument, SqlComma> arguments = null,
            Comments comments = default
        ) => CreateJsonPassingClause(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Passing, comments),
            arguments == null ? Sequence<SqlJsonArgument, SqlComma>.Empty : arguments
        );


        /// <summary>
        /// Pairs the keyword with the argument sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlJsonPassingClause CreateJsonPassingClause(
            SqlKeyword passing,
            Sequence<SqlJsonArgument, SqlComma> arguments
        ) => new SqlJsonPassingClause(
            passing,
            arguments
        );


        /// <summary>
        /// Builds JSON_TABLE(...). Unlike InsertValuesConstructor, both parentheses are always
        /// created here. The common syntax and the columns container are required. A null options
        /// list becomes an empty sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlJsonTable JsonTable(
            SqlJsonAPICommonSyntax aPICommonSyntax,
            SqlJsonTableColumnsContainer columnsContainer,
            Sequence<ISqlTableFactorOption> options = null,
            Comments comments = default
        ) => CreateJsonTable(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Json_Table, comments),
            Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
            aPICommonSyntax,
            columnsContainer,
            Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments),
            options == null ? Sequence<ISqlTableFactorOption>.Empty : options
        );


        /// <summary>
        /// Stores the tokens and parts in written order: keyword, "(", common syntax, columns, ")"
        /// and then the options.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlJsonTable CreateJsonTable(
            SqlKeyword json_Table,
            SqlPunctuator lpar,
            SqlJsonAPICommonSyntax aPICommonSyntax,
            SqlJsonTableColumnsContainer columnsContainer,
            SqlPunctuator rpar,
            Sequence<ISqlTableFactorOption> options
        ) => new SqlJsonTable(
            json_Table,
            lpar,
            aPICommonSyntax,
            columnsContainer,
            rpar,
            options
        );


        /// <summary>
        /// Builds "&lt;start&gt; ON EMPTY|ERROR". The start node is passed through, ON is fixed,
        /// and the enum is turned into a token by Instance.EmptyErrorKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlJsonTableBehavior JsonTableBehavior(
            SqlJsonTableBehaviorStart start,
            EmptyErrorKeyword endKeyword,
            Comments comments = default
        ) => CreateJsonTableBehavior(
            start,
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
            Instance.EmptyErrorKeyword(endKeyword, comments)
        );


        /// <summary>
        /// Keeps the start node, then ON, then the closing keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlJsonTableBehavior CreateJsonTableBehavior(
            SqlJsonTableBehaviorStart start,
            SqlKeyword on,
            SqlEmptyErrorKeyword endKeyword
        ) => new SqlJsonTableBehavior(
            start,
            on,
            endKeyword
        );


        /// <summary>
        /// Builds COLUMNS ( ... ). The keyword and both parentheses are always present. A null
        /// definition list becomes an empty sequence, so calling with no arguments yields "COLUMNS
        /// ( )". Other builders in this file use that as their fallback.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlJsonTableColumnsClause JsonTableColumnsClause(
            Sequence<SqlJsonTableColumnDefinition, SqlComma> columnsDefinition = null,
            Comments comments = default
        ) => CreateJsonTableColumnsClause(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Columns, comments),
            Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
            (columnsDefinition == null) ? Sequence<SqlJsonTableColumnDefinition, SqlComma>.Empty : columnsDefinition,
            Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments)
        );


        /// <summary>
        /// Stores the keyword, "(", the definitions and ")" in order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlJsonTableColumnsClause CreateJsonTableColumnsClause(
            SqlKeyword columns,
            SqlPunctuator lpar,
            Sequence<SqlJsonTableColumnDefinition, SqlComma> columnsDefinition,
            SqlPunctuator rpar
        ) => new SqlJsonTableColumnsClause(
            columns,
            lpar,
            columnsDefinition,
            rpar
        );


        /// <summary>
        /// Has no comments parameter. A null clause becomes an empty COLUMNS clause, and a null
        /// behavior list becomes an empty sequence, so both parts of the node are always set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlJsonTableColumnsValue JsonTableColumnsValue(
            SqlJsonTableColumnsClause tableColumnsClause = null,
            Sequence<SqlJsonTableBehavior> errorBehaviour = null
        ) => CreateJsonTableColumnsValue(
            tableColumnsClause == null ? Instance.JsonTableColumnsClause() : tableColumnsClause,
            errorBehaviour == null ? Sequence<SqlJsonTableBehavior>.Empty : errorBehaviour
        );


        /// <summary>
        /// Pairs the columns clause with its behavior sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlJsonTableColumnsValue CreateJsonTableColumnsValue(
            SqlJsonTableColumnsClause tableColumnsClause,
            Sequence<SqlJsonTableBehavior> errorBehaviour
        ) => new SqlJsonTableColumnsValue(
            tableColumnsClause,
            errorBehaviour
        );


        /// <summary>
        /// Wraps an expression with an optional FORMAT JSON input clause. No tokens are created
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlJsonValueExpression JsonValueExpression(
            SqlExpr valueExpression,
            SqlJsonInputClause inputClause = null
        ) => CreateJsonValueExpression(
            valueExpression,
            Option.New(inputClause)
        );


        /// <summary>
        /// Stores the expression and the Option holding the input clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlJsonValueExpression CreateJsonValueExpression(
            SqlExpr valueExpression,
            Option<SqlJsonInputClause> inputClause
        ) => new SqlJsonValueExpression(
            valueExpression,
            inputClause
        );


        /// <summary>
        /// Builds the single-keyword NULL behavior.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlNullBehavior NullBehavior(Comments comments = default) => CreateNullBehavior(
            Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Null, comments)
        );


        /// <summary>
        /// Wraps the single NULL token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlNullBehavior CreateNullBehavior(
            SqlKeyword @null
        ) => new SqlNullBehavior(
            @null
        );


        /// <summary>
        /// Pairs a statement with a trailing label name. No tokens are created, so there is no
        /// comments parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlEndLabeledStat EndLabeledStat(ISqlStatement statement, SqlName labelName) => CreateEndLabeledStat(
            statement,
            labelName
        );


        /// <summary>
        /// Keeps the statement ahead of the label name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlEndLabeledStat CreateEndLabeledStat(
            ISqlStatement statement,
            SqlName labelName
        ) => new SqlEndLabeledStat(
            statement,
            labelName
        );


        /// <summary>
        /// Puts a label in front of a statement. The label is typically built with BaseLabel.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlLabeledStat LabeledStat(SqlBaseLabel label, ISqlStatement statement) => CreateLabeledStat(
            label,
            statement
        );


        /// <summary>
        /// Keeps the label ahead of the statement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlLabeledStat CreateLabeledStat(
            SqlBaseLabel label,
            ISqlStatement statement
        ) => new SqlLabeledStat(
            label,
            statement
        );


        /// <summary>
        /// Wraps a label name as a label node without adding any punctuation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlBaseLabel BaseLabel(SqlName labelName) => CreateBaseLabel(
            labelName
        );


        /// <summary>
        /// Wraps the name unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlBaseLabel CreateBaseLabel(
            SqlName labelName
        ) => new SqlBaseLabel(
            labelName
        );


        /// <summary>
        /// Builds "name:". Only the colon token receives comments, and the name is passed through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlLabelNameColon LabelNameColon(
            SqlName labelName,
            Comments comments = default
        ) => CreateLabelNameColon(
            labelName,
            Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Colon, comments)
        );


        /// <summary>
        /// Keeps the name ahead of the colon token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlLabelNameColon CreateLabelNameColon(
            SqlName labelName,
            SqlPunctuator colon
        ) => new SqlLabelNameColon(
            labelName,
            colon
        );
    }
}
