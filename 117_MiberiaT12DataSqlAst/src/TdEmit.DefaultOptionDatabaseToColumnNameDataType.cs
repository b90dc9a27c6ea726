/*
 * Builds syntax-tree nodes for a T12Data SQL dialect: default options, literal aliases, pre- and
 * post-arguments, SUBSTR-style calls, table operators, CALCMATRIX calls and column name/data type
 * pairs. The public methods take the parts a caller varies and create the fixed keyword and
 * parenthesis tokens themselves. They pass nullable optional parts through Option.New and replace
 * null sequences with Empty ones, then hand the complete token list to an internal Create method.
 * Each Create method forwards its arguments to the node constructor in the node's own order, so
 * code in the assembly that already holds the tokens can call it directly. ANSI keywords and
 * punctuators come from SqlEmit.Instance, and dialect keywords come from Instance.Keyword with the
 * T12Data Keyword enum.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdEmit : Emit
    {
        /// <summary>
        /// The optional comments are attached to the DATABASE keyword token, not stored on the node
        /// itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDefaultOptionDatabase DefaultOptionDatabase(Comments comments = null) =>
            CreateDefaultOptionDatabase(SqlEmit.Instance.Keyword(AnsiKeyword.Database, comments));

        /// <summary>
        /// The keyword is stored as given, so a caller must supply the DATABASE keyword to get the
        /// same node the public overload builds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDefaultOptionDatabase CreateDefaultOptionDatabase(SqlKeyword database) =>
            new TdDefaultOptionDatabase(database);

        /// <summary>
        /// The date is either a keyword or a date literal, and the Choice is passed on unchanged,
        /// so the caller decides which alternative the node holds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDefaultOptionDate DefaultOptionDate(Choice<SqlKeyword, SqlDateLiteral> date) =>
            CreateDefaultOptionDate(date);

        [ExcludeFromCodeCoverage]
        internal TdDefaultOptionDate CreateDefaultOptionDate(Choice<SqlKeyword, SqlDateLiteral> date) =>
            new TdDefaultOptionDate(date);

        /// <summary>
        /// The period expression is required and is passed on without any Option wrapping.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDefaultOptionPeriod DefaultOptionPeriod(SqlExpr periodExpr) =>
            CreateDefaultOptionPeriod(periodExpr);

        [ExcludeFromCodeCoverage]
        internal TdDefaultOptionPeriod CreateDefaultOptionPeriod(SqlExpr periodExpr) =>
            new TdDefaultOptionPeriod(periodExpr);

        /// <summary>
        /// Works like DefaultOptionDatabase but with the SESSION keyword, and the comments again go
        /// onto that keyword token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDefaultOptionSession DefaultOptionSession(Comments comments = null) =>
            CreateDefaultOptionSession(SqlEmit.Instance.Keyword(AnsiKeyword.Session, comments));

        [ExcludeFromCodeCoverage]
        internal TdDefaultOptionSession CreateDefaultOptionSession(SqlKeyword session) =>
            new TdDefaultOptionSession(session);

        /// <summary>
        /// The Choice arms are in the opposite order from DefaultOptionDate: the time literal comes
        /// first and the keyword second. These type arguments must keep matching the
        /// TdDefaultOptionTime constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDefaultOptionTime DefaultOptionTime(Choice<SqlTimeLiteral, SqlKeyword> time) =>
            CreateDefaultOptionTime(time);

        [ExcludeFromCodeCoverage]
        internal TdDefaultOptionTime CreateDefaultOptionTime(Choice<SqlTimeLiteral, SqlKeyword> time) =>
            new TdDefaultOptionTime(time);

        /// <summary>
        /// A null aas falls back to asLiteralAasDefaultValue. When the result is true, an AS
        /// keyword carrying the comments is created. When it is false, Option.Empty is used and the
        /// comments go nowhere. Example: AsLiteral(x, false, c) gives a node with no AS token, and
        /// c is not attached to anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdAsLiteral AsLiteral(SqlExpr literalValue, bool? aas = null, Comments comments = null) =>
            CreateAsLiteral(
                (aas ?? asLiteralAasDefaultValue) ?
                    SqlEmit.Instance.Keyword(AnsiKeyword.Aas, comments) :
                    Option<SqlKeyword>.Empty
                , literalValue
            );

        /// <summary>
        /// Receives the AS decision already resolved into an Option, with the keyword placed before
        /// the literal as the constructor expects.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdAsLiteral CreateAsLiteral(Option<SqlKeyword> aas, SqlExpr literalValue) =>
            new TdAsLiteral(aas, literalValue);

        /// <summary>
        /// Pairs an expression with an alias node, usually built by AsLiteral. Both parts are
        /// required.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdExprAsLiteral ExprAsLiteral(SqlExpr expr, TdAsLiteral alias) =>
            CreateExprAsLiteral(expr, alias);

        [ExcludeFromCodeCoverage]
        internal TdExprAsLiteral CreateExprAsLiteral(SqlExpr expr, TdAsLiteral alias) =>
            new TdExprAsLiteral(expr, alias);

        /// <summary>
        /// Wraps a TdLiteralNExpr, which LiteralNExpr builds from a TdLiteralN. A caller therefore
        /// chains LiteralNExpr and then LiteralNameNExpr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdLiteralNameNExpr LiteralNameNExpr(TdLiteralNExpr literalValue) =>
            CreateLiteralNameNExpr(literalValue);

        [ExcludeFromCodeCoverage]
        internal TdLiteralNameNExpr CreateLiteralNameNExpr(TdLiteralNExpr literalValue) =>
            new TdLiteralNameNExpr(literalValue);

        [ExcludeFromCodeCoverage]
        public TdLiteralNExpr LiteralNExpr(TdLiteralN literal) =>
            CreateLiteralNExpr(literal);

        [ExcludeFromCodeCoverage]
        internal TdLiteralNExpr CreateLiteralNExpr(TdLiteralN literal) =>
            new TdLiteralNExpr(literal);

        /// <summary>
        /// Creates the four-keyword lead-in ACCORDING TO XMLSCHEMA VALUE ahead of the expression.
        /// ACCORDING and XMLSCHEMA are dialect keywords, while TO and VALUE are ANSI ones. The same
        /// comments object is passed to all four keyword calls, so any comments supplied are
        /// attached to each keyword token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdAccordingToXmlSchemaValuePostArgument AccordingToXmlSchemaValuePostArgument(
            SqlExpr xmlValueExpr,
            Comments comments = null
        ) =>
            CreateAccordingToXmlSchemaValuePostArgument(
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.According, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.To, comments),
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.XmlSchema, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.Value, comments),
                xmlValueExpr
            );

        /// <summary>
        /// The parameter order is the token order: the four keywords, then the XML value
        /// expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdAccordingToXmlSchemaValuePostArgument CreateAccordingToXmlSchemaValuePostArgument(
            TdKeyword according,
            SqlKeyword to,
            TdKeyword xmlSchema,
            SqlKeyword value,
            SqlExpr xmlValueExpr
        ) =>
            new TdAccordingToXmlSchemaValuePostArgument(according, to, xmlSchema, value, xmlValueExpr);

        /// <summary>
        /// The direction keyword is required. The NULLS FIRST/LAST part is optional and goes
        /// through Option.New before reaching the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDirectionPostArgument DirectionPostArgument(SqlDirectionKeyword direction, SqlNullsFirstLast nullsFirstLast = null) =>
            CreateDirectionPostArgument(direction, Option.New(nullsFirstLast));

        [ExcludeFromCodeCoverage]
        internal TdDirectionPostArgument CreateDirectionPostArgument(SqlDirectionKeyword direction, Option<SqlNullsFirstLast> nullsFirstLast) =>
            new TdDirectionPostArgument(direction, nullsFirstLast);

        /// <summary>
        /// Places the ELEMENT keyword, which carries the comments, before the element name
        /// expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdElementExpressionPostArgument ElementExpressionPostArgument(SqlExpr validElementName, Comments comments = null) =>
            CreateElementExpressionPostArgument(
                SqlEmit.Instance.Keyword(AnsiKeyword.Element, comments),
                validElementName
            );

        [ExcludeFromCodeCoverage]
        internal TdElementExpressionPostArgument CreateElementExpressionPostArgument(SqlKeyword element, SqlExpr validElementName) =>
            new TdElementExpressionPostArgument(element, validElementName);

        /// <summary>
        /// When usingNameValues is null, it is replaced by Instance.UsingNameValues() called with
        /// its defaults. The arguments also swap places: colExpr is first here but second in the
        /// Create call, matching the constructor's order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdUsingNameValuesPostArgument UsingNameValuesPostArgument(SqlExpr colExpr, TdUsingNameValues usingNameValues = null) =>
            CreateUsingNameValuesPostArgument(
                usingNameValues ?? Instance.UsingNameValues(),
                colExpr
            );

        [ExcludeFromCodeCoverage]
        internal TdUsingNameValuesPostArgument CreateUsingNameValuesPostArgument(TdUsingNameValues usingNameValues, SqlExpr colExpr) =>
            new TdUsingNameValuesPostArgument(usingNameValues, colExpr);

        /// <summary>
        /// Only the dialect WHITESPACE keyword is stored, and the comments are attached to it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdWhitespacePostArgument WhitespacePostArgument(Comments comments = null) =>
            CreateWhitespacePostArgument(
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Whitespace, comments)
            );

        [ExcludeFromCodeCoverage]
        internal TdWhitespacePostArgument CreateWhitespacePostArgument(TdKeyword whitespace) =>
            new TdWhitespacePostArgument(whitespace);

        /// <summary>
        /// The NAME keyword is always created. The name that follows it is optional and wrapped
        /// through Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdNamePreArgument NamePreArgument(SqlName optionalName = null, Comments comments = null) =>
            CreateNamePreArgument(
                SqlEmit.Instance.Keyword(AnsiKeyword.Name, comments),
                Option.New(optionalName)
            );

        [ExcludeFromCodeCoverage]
        internal TdNamePreArgument CreateNamePreArgument(SqlKeyword name, Option<SqlName> optionalName) =>
            new TdNamePreArgument(name, optionalName);

        /// <summary>
        /// Only the ANSI ON keyword is stored, and it carries the comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdOnPreArgument OnPreArgument(Comments comments = null) =>
            CreateOnPreArgument(
                SqlEmit.Instance.Keyword(AnsiKeyword.On, comments)
            );

        [ExcludeFromCodeCoverage]
        internal TdOnPreArgument CreateOnPreArgument(SqlKeyword on) =>
            new TdOnPreArgument(on);

        /// <summary>
        /// The caller supplies the SUBSTR/SUBSTRING keyword and the separators, while both
        /// parentheses are created here with the same comments. The first separator and n1 are
        /// required. The second separator and n2 are wrapped by two separate Option.New calls, so
        /// nothing ties one to the other, and a caller wanting a third argument must pass both.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCharacterSubstrFunctionExpr CharacterSubstrFunctionExpr(
            TdSubstrSubstringKeyword keyword,
            SqlExpr stringExpression,
            TdSubstrFunctionSeparator firstSeparator,
            SqlExpr n1,
            TdSubstrFunctionSeparator secondSeparator = null,
            SqlExpr n2 = null,
            Comments comments = null
        ) =>
            CreateCharacterSubstrFunctionExpr(
                keyword,
                SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments),
                stringExpression,
                firstSeparator,
                n1,
                Option.New(secondSeparator),
                Option.New(n2),
                SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments)
            );

        /// <summary>
        /// Token order is keyword, left parenthesis, string expression, first separator, n1,
        /// optional second separator, optional n2, right parenthesis.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCharacterSubstrFunctionExpr CreateCharacterSubstrFunctionExpr(
            TdSubstrSubstringKeyword keyword,
            SqlPunctuator lpar,
            SqlExpr stringExpression,
            TdSubstrFunctionSeparator firstSeparator,
            SqlExpr n1,
            Option<TdSubstrFunctionSeparator> secondSeparator,
            Option<SqlExpr> n2,
            SqlPunctuator rpar
        ) =>
            new TdCharacterSubstrFunctionExpr(
                keyword,
                lpar,
                stringExpression,
                firstSeparator,
                n1,
                secondSeparator,
                n2,
                rpar
            );

        /// <summary>
        /// A separator is either a punctuator or a separator keyword, and the caller builds the
        /// Choice.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSubstrFunctionSeparator SubstrFunctionSeparator(Choice<SqlPunctuator, TdSubstrFunctionSeparatorKeyword> separator) =>
            CreateSubstrFunctionSeparator(separator);

        [ExcludeFromCodeCoverage]
        internal TdSubstrFunctionSeparator CreateSubstrFunctionSeparator(Choice<SqlPunctuator, TdSubstrFunctionSeparatorKeyword> separator) =>
            new TdSubstrFunctionSeparator(separator);

        /// <summary>
        /// Only the ANSI USER keyword is stored, and the comments are attached to it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdUserValueFunction UserValueFunction(Comments comments = null) =>
            CreateUserValueFunction(
                SqlEmit.Instance.Keyword(AnsiKeyword.User, comments)
            );

        [ExcludeFromCodeCoverage]
        internal TdUserValueFunction CreateUserValueFunction(SqlKeyword user) =>
            new TdUserValueFunction(user);

        /// <summary>
        /// Creates a BY keyword followed by a comma-separated expression list. A null exprSeq
        /// becomes Sequence.Empty, so the node never receives a null list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdByExpressionSequence ByExpressionSequence(
            Sequence<SqlExpr, SqlComma> exprSeq = null,
            Comments comments = null
        ) =>
            CreateByExpressionSequence(
                SqlEmit.Instance.Keyword(AnsiKeyword.By, comments),
                exprSeq == null ? Sequence<SqlExpr, SqlComma>.Empty : exprSeq
            );

        [ExcludeFromCodeCoverage]
        internal TdByExpressionSequence CreateByExpressionSequence(
            SqlKeyword by,
            Sequence<SqlExpr, SqlComma> exprSeq
        ) =>
            new TdByExpressionSequence(by, exprSeq);

        /// <summary>
        /// Places the ANSI EXECUTE keyword, which carries the comments, before the required map
        /// option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdExecuteMap ExecuteMap(TdMapOption mapOption, Comments comments = null) =>
            CreateExecuteMap(
                SqlEmit.Instance.Keyword( AnsiKeyword.Execute, comments),
                mapOption
            );

        [ExcludeFromCodeCoverage]
        internal TdExecuteMap CreateExecuteMap(SqlKeyword execute, TdMapOption mapOption) =>
            new TdExecuteMap(execute, mapOption);

        /// <summary>
        /// The leading keyword may be either ANSI or dialect, chosen by the caller through the
        /// Choice. The BY expression sequence after it is optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdHashOrPartitionOrDimension HashOrPartitionOrDimension(
            Choice<SqlKeyword, TdKeyword> keyword,
            TdByExpressionSequence byExpressionSequence = null
        ) =>
            CreateHashOrPartitionOrDimension(keyword, Option.New(byExpressionSequence));

        [ExcludeFromCodeCoverage]
        internal TdHashOrPartitionOrDimension CreateHashOrPartitionOrDimension(
            Choice<SqlKeyword, TdKeyword> keyword,
            Option<TdByExpressionSequence> byExpressionSequence
        ) =>
            new TdHashOrPartitionOrDimension(keyword, byExpressionSequence);

        /// <summary>
        /// Produces OUT TABLE name ( outputTable ). It creates four tokens, the two keywords and
        /// both parentheses, and every one of them receives the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdOutTable OutTable(SqlName name, SqlName outputTable, Comments comments = null) =>
            CreateOutTable(
                SqlEmit.Instance.Keyword(AnsiKeyword.Out, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.Table, comments),
                name,
                SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments),
                outputTable,
                SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments)
            );

        [ExcludeFromCodeCoverage]
        internal TdOutTable CreateOutTable(
            SqlKeyword @out,
            SqlKeyword table,
            SqlName name,
            SqlPunctuator lpar,
            SqlName outputTable,
            SqlPunctuator rpar
        ) =>
            new TdOutTable(@out, table, name, lpar, outputTable, rpar);

        /// <summary>
        /// A null tableSequence becomes Sequence.Empty before CreateOutTableSequence picks a
        /// constructor, so that method never sees null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdOutTableSequence OutTableSequence(Sequence<TdOutTable> tableSequence = null) =>
            CreateOutTableSequence(
                tableSequence == null ? Sequence<TdOutTable>.Empty : tableSequence
            );

        /// <summary>
        /// Chooses between two constructor overloads based on whether the sequence holds any
        /// tables.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdOutTableSequence CreateOutTableSequence(Sequence<TdOutTable> tableSequence)
        {
            if (tableSequence.IsEmpty)
            {
                // The location is stored in a local variable because the constructor takes it by
                // ref, which requires a variable rather than an expression.
                var location = default(LocationInfo);
                // The empty case uses the overload that receives an explicit default LocationInfo.
                return new TdOutTableSequence(tableSequence, ref location);
            }
            // A non-empty sequence uses the overload without a location argument.
            return new TdOutTableSequence(tableSequence);
        }

        /// <summary>
        /// Token order is name ( on-clauses [execute map] [out tables] [using] ) correlation-alias
        /// [column names]. A null on-clause sequence becomes Empty. The correlation alias is
        /// required and is passed unwrapped, unlike the optional AS clause in CalcMatrix. Both
        /// parentheses receive the comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdTableOperator TableOperator(
            SqlName name,
            SqlAsClause asCorrelationName,
            Sequence<TdTableOperatorOnClause> tableOperatorOnClauseSequence = null,
            TdExecuteMap executeMap = null,
            TdOutTableSequence outTableSequence = null,
            TdUsingNameValues usingNameValues = null,
            TdColumnNamesSequence columnNamesSequence = null,
            Comments comments = null
        ) =>
            CreateTableOperator(
                name,
                SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments),
                tableOperatorOnClauseSequence == null ? Sequence<TdTableOperatorOnClause>.Empty : tableOperatorOnClauseSequence,
                Option.New(executeMap),
                Option.New(outTableSequence),
                Option.New(usingNameValues),
                SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments),
                asCorrelationName,
                Option.New(columnNamesSequence)
            );

        /// <summary>
        /// Parameters follow the token order exactly, with the alias after the right parenthesis.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdTableOperator CreateTableOperator(
            SqlName name,
            SqlPunctuator lpar,
            Sequence<TdTableOperatorOnClause> tableOperatorOnClauseSequence,
            Option<TdExecuteMap> executeMap,
            Option<TdOutTableSequence> outTableSequence,
            Option<TdUsingNameValues> usingNameValues,
            SqlPunctuator rpar,
            SqlAsClause asCorrelationName,
            Option<TdColumnNamesSequence> columnNamesSequence
        ) =>
            new TdTableOperator(
                name,
                lpar,
                tableOperatorOnClauseSequence,
                executeMap,
                outTableSequence,
                usingNameValues,
                rpar,
                asCorrelationName,
                columnNamesSequence
            );

        /// <summary>
        /// The ON expression is required. The AS clause, the HASH/PARTITION/DIMENSION part and the
        /// local ORDER BY are each optional and wrapped on their own.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdTableOperatorOnClause TableOperatorOnClause(
            TdOnExpression onExpression,
            SqlAsClause asClause = null,
            TdHashOrPartitionOrDimension hashOrPartitionOrDimension = null,
            TdLocalOrderBy orderBy = null
        ) =>
            CreateTableOperatorOnClause(
                onExpression,
                Option.New(asClause),
                Option.New(hashOrPartitionOrDimension),
                Option.New(orderBy)
            );

        [ExcludeFromCodeCoverage]
        internal TdTableOperatorOnClause CreateTableOperatorOnClause(
            TdOnExpression onExpression,
            Option<SqlAsClause> asClause,
            Option<TdHashOrPartitionOrDimension> hashOrPartitionOrDimension,
            Option<TdLocalOrderBy> orderBy
        ) =>
            new TdTableOperatorOnClause(
                onExpression,
                asClause,
                hashOrPartitionOrDimension,
                orderBy
            );

        /// <summary>
        /// Token order is [SYSFNLIB prefix] CALCMATRIX ( ON onOption [hash by] [local order]
        /// usingPhase [calc type] [output] [null handling] ) [AS clause]. The public parameters put
        /// the two required parts, onOption and usingPhase, first. All four created tokens receive
        /// the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCalcMatrix CalcMatrix(
            TdOnOption onOption,
            TdUsingPhase usingPhase,
            TdSysFnLibDot sysfnlibDot = null,
            TdHashBy hashBy = null,
            TdLocalOrderBy localOrder = null,
            TdCalcType calcType = null,
            TdOutput output = null,
            TdNullHandling nullHandling = null,
            SqlAsClause asClause = null,
            Comments comments = null
        ) =>
            CreateCalcMatrix(
                Option.New(sysfnlibDot),
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Calcmatrix, comments),
                SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.On, comments),
                onOption,
                Option.New(hashBy),
                Option.New(localOrder),
                usingPhase,
                Option.New(calcType),
                Option.New(output),
                Option.New(nullHandling),
                SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments),
                Option.New(asClause)
            );

        /// <summary>
        /// Unlike the public method, the parameters here follow the token order, so the two lists
        /// are not interchangeable by position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCalcMatrix CreateCalcMatrix(
            Option<TdSysFnLibDot> sysfnlibDot,
            TdKeyword calcmatrix,
            SqlPunctuator lpar,
            SqlKeyword on,
            TdOnOption onOption,
            Option<TdHashBy> hashBy,
            Option<TdLocalOrderBy> localOrder,
            TdUsingPhase usingPhase,
            Option<TdCalcType> calcType,
            Option<TdOutput> output,
            Option<TdNullHandling> nullHandling,
            SqlPunctuator rpar,
            Option<SqlAsClause> asClause
        ) =>
            new TdCalcMatrix(
                sysfnlibDot,
                calcmatrix,
                lpar,
                on,
                onOption,
                hashBy,
                localOrder,
                usingPhase,
                calcType,
                output,
                nullHandling,
                rpar,
                asClause
            );

        /// <summary>
        /// Produces CALCTYPE ( quoted string ). The dialect keyword and both parentheses all
        /// receive the comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCalcType CalcType(
            SqlLiteral quotedString,
            Comments comments = null
        ) =>
            CreateCalcType(
                Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Calctype, comments),
                SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments),
                quotedString,
                SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments)
            );

        [ExcludeFromCodeCoverage]
        internal TdCalcType CreateCalcType(
            TdKeyword calctype,
            SqlPunctuator lpar,
            SqlLiteral quotedString,
            SqlPunctuator rpar
        ) =>
            new TdCalcType(calctype, lpar, quotedString, rpar);

        /// <summary>
        /// Produces CHARACTER ( arguments ). A null argument list becomes Sequence.Empty, which
        /// gives an empty pair of parentheses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCharacterFunction CharacterFunction(
            Sequence<SqlExpr, SqlComma> arguments = null,
            Comments comments = null
        ) =>
            CreateCharacterFunction(
                SqlEmit.Instance.Keyword(AnsiKeyword.Character, comments),
                SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments),
                arguments == null ? Sequence<SqlExpr, SqlComma>.Empty : arguments,
                SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments)
            );

        [ExcludeFromCodeCoverage]
        internal TdCharacterFunction CreateCharacterFunction(
            SqlKeyword character,
            SqlPunctuator lpar,
            Sequence<SqlExpr, SqlComma> arguments,
            SqlPunctuator rpar
        ) =>
            new TdCharacterFunction(character, lpar, arguments, rpar);

        /// <summary>
        /// The column name is required. The data type and the character set are optional and
        /// wrapped independently, so either one can be present without the other.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdColumnNameDataType ColumnNameDataType(
            SqlName columnName,
            SqlDataType dataType = null,
            TdAbstractCharacterDataType characterSet = null
        ) =>
            CreateColumnNameDataType(
                columnName,
                Option.New(dataType),
                Option.New(characterSet)
            );

        /// <summary>
        /// Forwards the already wrapped options to the constructor in the same order as the public
        /// method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdColumnNameDataType CreateColumnNameDataType(
            SqlName columnName,
            Option<SqlDataType> dataType,
            Option<TdAbstractCharacterDataType> characterSet
        ) =>
            new TdColumnNameDataType(
                columnName,
                dataType,
                characterSet
            );
    }
}
