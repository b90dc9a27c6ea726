/*
 * Builds syntax-tree nodes for comment-on targets and copy options through pairs of methods: a
 * public factory and an internal Create method. Each public method builds the fixed keyword and
 * punctuator tokens its node needs and hands the same comments argument to every one of them. It
 * settles any bool? flag against a per-node default field, then passes everything to its Create
 * partner, which only calls the node constructor. Dialect keywords come from Instance with
 * Ast.Keyword and are PgKeyword; shared ones come from SqlEmit.Instance and are SqlKeyword. The
 * Create parameter types fix which source each slot needs.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
    public partial class PgEmit : Emit
    {
        /// <summary>
        /// FOREIGN is built first and goes before the caller's keyword. A null wrapper reads
        /// commentOnForeignWrapperDefaultValue; true stores a WRAPPER token and false stores
        /// Option&lt;SqlKeyword&gt;.Empty. So wrapper: false leaves the token out even when the
        /// default is true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCommentOnForeign CommentOnForeign(PgDataTableKeyword keyword, SqlName objectName, bool? wrapper = null, Comments comments = null) =>
            CreateCommentOnForeign(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Foreign, comments), keyword, (wrapper ?? commentOnForeignWrapperDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Wrapper, comments) : Option<SqlKeyword>.Empty, objectName);
        /// <summary>
        /// Takes tokens that are already built and does no defaulting or checks, so a direct caller
        /// must pass the FOREIGN keyword and a settled wrapper option itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCommentOnForeign CreateCommentOnForeign(SqlKeyword foreign, PgDataTableKeyword keyword, Option<SqlKeyword> wrapper, SqlName objectName) =>
            new PgCommentOnForeign(foreign, keyword, wrapper, objectName);
        /// <summary>
        /// The optional PROCEDURAL token goes before LANGUAGE in the constructor call. Both are
        /// dialect keywords from Instance, unlike FOREIGN above, which comes from SqlEmit.Instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCommentOnLanguage CommentOnLanguage(SqlName objectName, bool? procedural = null, Comments comments = null) =>
            CreateCommentOnLanguage((procedural ?? commentOnLanguageProceduralDefaultValue) ? Instance.Keyword(Ast.Keyword.Procedural, comments) : Option<PgKeyword>.Empty, Instance.Keyword(Ast.Keyword.Language, comments), objectName);
        /// <summary>
        /// Forwards without change; the Option lets a node be built with no PROCEDURAL token at
        /// all.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCommentOnLanguage CreateCommentOnLanguage(Option<PgKeyword> procedural, PgKeyword language, SqlName objectName) =>
            new PgCommentOnLanguage(procedural, language, objectName);
        /// <summary>
        /// Builds LARGE and OBJECT as two separate shared keywords, each given the same comments.
        /// The object identifier arrives as a literal node that the caller has already formed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCommentOnLargeObject CommentOnLargeObject(SqlLiteral largeObjectOID, Comments comments = null) =>
            CreateCommentOnLargeObject(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Large, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Object, comments), largeObjectOID);
        [ExcludeFromCodeCoverage]
        internal PgCommentOnLargeObject CreateCommentOnLargeObject(SqlKeyword large, SqlKeyword @object, SqlLiteral largeObjectOID) =>
            new PgCommentOnLargeObject(large, @object, largeObjectOID);
        /// <summary>
        /// Builds no tokens, so there is no comments parameter and nothing to attach comments to;
        /// the keyword node the caller built is stored as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCommentOnObject CommentOnObject(PgCommentOnObjectKeyword keyword, SqlName objectName) =>
            CreateCommentOnObject(keyword, objectName);
        /// <summary>
        /// Same two arguments as the public method, forwarded straight to the constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCommentOnObject CreateCommentOnObject(PgCommentOnObjectKeyword keyword, SqlName objectName) =>
            new PgCommentOnObject(keyword, objectName);
        /// <summary>
        /// The ON token is built here and goes between the two names, giving the order keyword,
        /// object name, ON, table name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCommentOnObjectOn CommentOnObjectOn(PgCommentOnObjectOnKeyword keyword, SqlName objectName, SqlName tableName, Comments comments = null) =>
            CreateCommentOnObjectOn(keyword, objectName, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments), tableName);
        /// <summary>
        /// Arguments follow token order. objectName and tableName are both SqlName, so swapping
        /// them still compiles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCommentOnObjectOn CreateCommentOnObjectOn(PgCommentOnObjectOnKeyword keyword, SqlName objectName, SqlKeyword on, SqlName tableName) =>
            new PgCommentOnObjectOn(keyword, objectName, on, tableName);
        /// <summary>
        /// Produces a node holding only the OPERATOR keyword, with no name or operand types;
        /// CommentOnOperatorFunction and CommentOnOperatorUsing build the fuller forms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCommentOnOperator CommentOnOperator(Comments comments = null) =>
            CreateCommentOnOperator(Instance.Keyword(Ast.Keyword.Operator, comments));
        [ExcludeFromCodeCoverage]
        internal PgCommentOnOperator CreateCommentOnOperator(PgKeyword @operator) =>
            new PgCommentOnOperator(@operator);
        /// <summary>
        /// Builds OPERATOR, left parenthesis, comma and right parenthesis, each with the same
        /// comments. These are interleaved with the caller's parts as OPERATOR name ( type , type2
        /// ). Each operand slot is a Choice of data type or keyword, so a side with no type is
        /// passed as a keyword token, not null. objectName may be a name or an operator node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCommentOnOperatorFunction CommentOnOperatorFunction(Choice<SqlName, PgOperator> objectName, Choice<SqlDataType, SqlKeyword> typeOrNone, Choice<SqlDataType, SqlKeyword> typeOrNone2, Comments comments = null) =>
            CreateCommentOnOperatorFunction(Instance.Keyword(Ast.Keyword.Operator, comments), objectName, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), typeOrNone, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments), typeOrNone2, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        /// <summary>
        /// Seven positional arguments in token order. lpar, comma and rpar share one type, and so
        /// do the two operand slots, so swapping either pair would still compile.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCommentOnOperatorFunction CreateCommentOnOperatorFunction(PgKeyword @operator, Choice<SqlName, PgOperator> objectName, SqlPunctuator lpar, Choice<SqlDataType, SqlKeyword> typeOrNone, SqlPunctuator comma, Choice<SqlDataType, SqlKeyword> typeOrNone2, SqlPunctuator rpar) =>
            new PgCommentOnOperatorFunction(@operator, objectName, lpar, typeOrNone, comma, typeOrNone2, rpar);
        /// <summary>
        /// Token order is OPERATOR, the caller's class-or-family keyword, name, USING, index
        /// method. OPERATOR comes from the dialect set and USING from the shared set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCommentOnOperatorUsing CommentOnOperatorUsing(PgClassFamilyKeyword keyword, SqlName objectName, SqlName indexMethod, Comments comments = null) =>
            CreateCommentOnOperatorUsing(Instance.Keyword(Ast.Keyword.Operator, comments), keyword, objectName, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments), indexMethod);
        /// <summary>
        /// Forwards unchanged; objectName and indexMethod are both SqlName, so the compiler does
        /// not check their order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCommentOnOperatorUsing CreateCommentOnOperatorUsing(PgKeyword @operator, PgClassFamilyKeyword keyword, SqlName objectName, SqlKeyword @using, SqlName indexMethod) =>
            new PgCommentOnOperatorUsing(@operator, keyword, objectName, @using, indexMethod);
        /// <summary>
        /// TEXT and SEARCH are built as two shared keywords ahead of the caller's keyword, giving
        /// TEXT SEARCH keyword name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCommentOnText CommentOnText(PgCommentOnTextKeyword keyword, SqlName objectName, Comments comments = null) =>
            CreateCommentOnText(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Text, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Search, comments), keyword, objectName);
        /// <summary>
        /// Pass-through in token order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCommentOnText CreateCommentOnText(SqlKeyword text, SqlKeyword search, PgCommentOnTextKeyword keyword, SqlName objectName) =>
            new PgCommentOnText(text, search, keyword, objectName);
        /// <summary>
        /// Mixes the two sources: TRANSFORM and FOR are shared keywords while LANGUAGE is a dialect
        /// keyword, matching the Create method's SqlKeyword and PgKeyword parameters. Order is
        /// TRANSFORM FOR type LANGUAGE lang.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCommentOnTransform CommentOnTransform(SqlName typeName, SqlName langName, Comments comments = null) =>
            CreateCommentOnTransform(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Transform, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), typeName, Instance.Keyword(Ast.Keyword.Language, comments), langName);
        /// <summary>
        /// typeName and langName are both SqlName with the language token between them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCommentOnTransform CreateCommentOnTransform(SqlKeyword transform, SqlKeyword @for, SqlName typeName, PgKeyword language, SqlName langName) =>
            new PgCommentOnTransform(transform, @for, typeName, language, langName);
        /// <summary>
        /// Builds three separate tokens: FORCE, NOT and NULL. When columnList is null, the result
        /// of SqlEmit.Instance.NameList(null) is passed on in its place.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyCsvForceNotNull CopyCsvForceNotNull(SqlNameList columnList = null, Comments comments = null) =>
            CreateCopyCsvForceNotNull(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Force, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Null, comments), columnList ?? SqlEmit.Instance.NameList(null));
        [ExcludeFromCodeCoverage]
        internal PgCopyCsvForceNotNull CreateCopyCsvForceNotNull(SqlKeyword force, SqlKeyword @not, SqlKeyword @null, SqlNameList columnList) =>
            new PgCopyCsvForceNotNull(force, @not, @null, columnList);
        /// <summary>
        /// columnList has no default here, unlike the not-null form. The Choice takes either an
        /// operator token in place of a list, or a name list. FORCE is shared and QUOTE is a
        /// dialect keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyCsvForceQuote CopyCsvForceQuote(Choice<SqlOperator, SqlNameList> columnList, Comments comments = null) =>
            CreateCopyCsvForceQuote(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Force, comments), Instance.Keyword(Ast.Keyword.Quote, comments), columnList);
        /// <summary>
        /// Forwards the Choice as given; which branch is set is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyCsvForceQuote CreateCopyCsvForceQuote(SqlKeyword force, PgKeyword quote, Choice<SqlOperator, SqlNameList> columnList) =>
            new PgCopyCsvForceQuote(force, quote, columnList);
        /// <summary>
        /// Creates only the PROGRAM keyword; the command can be any expression and is stored
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyFromProgram CopyFromProgram(SqlExpr command, Comments comments = null) =>
            CreateCopyFromProgram(Instance.Keyword(Ast.Keyword.Program, comments), command);
        /// <summary>
        /// Pass-through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyFromProgram CreateCopyFromProgram(PgKeyword program, SqlExpr command) =>
            new PgCopyFromProgram(program, command);
        /// <summary>
        /// Node made of the single dialect keyword STDIN.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyFromStdin CopyFromStdin(Comments comments = null) =>
            CreateCopyFromStdin(Instance.Keyword(Ast.Keyword.Stdin, comments));
        /// <summary>
        /// Pass-through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyFromStdin CreateCopyFromStdin(PgKeyword stdin) =>
            new PgCopyFromStdin(stdin);
        /// <summary>
        /// Node made of the single dialect keyword STDOUT, built the same way as the STDIN node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyFromStdout CopyFromStdout(Comments comments = null) =>
            CreateCopyFromStdout(Instance.Keyword(Ast.Keyword.Stdout, comments));
        /// <summary>
        /// Pass-through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyFromStdout CreateCopyFromStdout(PgKeyword stdout) =>
            new PgCopyFromStdout(stdout);
        /// <summary>
        /// Worked case: CopyWithDelimiter(e) with aas null reads copyWithDelimiterAasDefaultValue.
        /// If that is true the node holds DELIMITER, the Aas keyword, e; otherwise it holds
        /// DELIMITER, an empty option, e. Passing aas: true or false overrides the default for this
        /// call only.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyWithDelimiter CopyWithDelimiter(SqlExpr delimiterExpr, bool? aas = null, Comments comments = null) =>
            CreateCopyWithDelimiter(Instance.Keyword(Ast.Keyword.Delimiter, comments), (aas ?? copyWithDelimiterAasDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty, delimiterExpr);
        /// <summary>
        /// Pass-through in token order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyWithDelimiter CreateCopyWithDelimiter(PgKeyword delimiter, Option<SqlKeyword> aas, SqlExpr delimiterExpr) =>
            new PgCopyWithDelimiter(delimiter, aas, delimiterExpr);
        /// <summary>
        /// No optional token here: ENCODING is followed directly by the caller's expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyWithEncoding CopyWithEncoding(SqlExpr encodingExpr, Comments comments = null) =>
            CreateCopyWithEncoding(Instance.Keyword(Ast.Keyword.Encoding, comments), encodingExpr);
        /// <summary>
        /// Pass-through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyWithEncoding CreateCopyWithEncoding(PgKeyword encoding, SqlExpr encodingExpr) =>
            new PgCopyWithEncoding(encoding, encodingExpr);
        /// <summary>
        /// Same flag logic as the delimiter option, with the default read from
        /// copyWithEscapeAasDefaultValue. ESCAPE comes from the shared set, whereas DELIMITER is a
        /// dialect keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyWithEscape CopyWithEscape(SqlExpr escapeExpr, bool? aas = null, Comments comments = null) =>
            CreateCopyWithEscape(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Escape, comments), (aas ?? copyWithEscapeAasDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty, escapeExpr);
        /// <summary>
        /// Pass-through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyWithEscape CreateCopyWithEscape(SqlKeyword escape, Option<SqlKeyword> aas, SqlExpr escapeExpr) =>
            new PgCopyWithEscape(escape, aas, escapeExpr);
        /// <summary>
        /// Uses one combined Force_not_null keyword, unlike the three-token CSV form. A null
        /// columnList is replaced by SqlEmit.Instance.ColumnNameList(default).
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyWithForceNotNull CopyWithForceNotNull(SqlColumnNameList columnList = null, Comments comments = null) =>
            CreateCopyWithForceNotNull(Instance.Keyword(Ast.Keyword.Force_not_null, comments), columnList ?? SqlEmit.Instance.ColumnNameList(default));
        /// <summary>
        /// Pass-through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyWithForceNotNull CreateCopyWithForceNotNull(PgKeyword force_not_null, SqlColumnNameList columnList) =>
            new PgCopyWithForceNotNull(force_not_null, columnList);
        /// <summary>
        /// Mirrors the force-not-null option with the combined Force_null keyword and the same
        /// ColumnNameList(default) fallback.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyWithForceNull CopyWithForceNull(SqlColumnNameList columnList = null, Comments comments = null) =>
            CreateCopyWithForceNull(Instance.Keyword(Ast.Keyword.Force_null, comments), columnList ?? SqlEmit.Instance.ColumnNameList(default));
        /// <summary>
        /// Pass-through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyWithForceNull CreateCopyWithForceNull(PgKeyword force_null, SqlColumnNameList columnList) =>
            new PgCopyWithForceNull(force_null, columnList);
        /// <summary>
        /// The Choice lets the caller pass an operator token in place of a column list; the value
        /// is stored as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyWithForceQuote CopyWithForceQuote(Choice<SqlOperator, SqlColumnNameList> operatorOrColumn, Comments comments = null) =>
            CreateCopyWithForceQuote(Instance.Keyword(Ast.Keyword.Force_quote, comments), operatorOrColumn);
        /// <summary>
        /// Pass-through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyWithForceQuote CreateCopyWithForceQuote(PgKeyword force_quote, Choice<SqlOperator, SqlColumnNameList> operatorOrColumn) =>
            new PgCopyWithForceQuote(force_quote, operatorOrColumn);
        /// <summary>
        /// Shared FORMAT keyword plus the caller's format name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyWithFormat CopyWithFormat(SqlName formatName, Comments comments = null) =>
            CreateCopyWithFormat(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Format, comments), formatName);
        /// <summary>
        /// Pass-through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyWithFormat CreateCopyWithFormat(SqlKeyword format, SqlName formatName) =>
            new PgCopyWithFormat(format, formatName);
        /// <summary>
        /// value defaults to null and is wrapped with Option.New before storage, so the node holds
        /// an Option, not a raw expression. What Option.New does with null decides the omitted
        /// case.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyWithFreeze CopyWithFreeze(SqlExpr value = null, Comments comments = null) =>
            CreateCopyWithFreeze(Instance.Keyword(Ast.Keyword.Freeze, comments), Option.New(value));
        /// <summary>
        /// Pass-through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyWithFreeze CreateCopyWithFreeze(PgKeyword freeze, Option<SqlExpr> value) =>
            new PgCopyWithFreeze(freeze, value);
        /// <summary>
        /// Bare HEADER keyword with no value; CopyWithHeaderExpr covers the case where a value
        /// follows.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyWithHeader CopyWithHeader(Comments comments = null) =>
            CreateCopyWithHeader(Instance.Keyword(Ast.Keyword.Header, comments));
        /// <summary>
        /// Pass-through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyWithHeader CreateCopyWithHeader(PgKeyword header) =>
            new PgCopyWithHeader(header);
        /// <summary>
        /// The same HEADER keyword followed by a Choice of a literal expression or a keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyWithHeaderExpr CopyWithHeaderExpr(Choice<SqlLiteralExpr, SqlKeyword> exprOrKeyword, Comments comments = null) =>
            CreateCopyWithHeaderExpr(Instance.Keyword(Ast.Keyword.Header, comments), exprOrKeyword);
        /// <summary>
        /// Pass-through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyWithHeaderExpr CreateCopyWithHeaderExpr(PgKeyword header, Choice<SqlLiteralExpr, SqlKeyword> exprOrKeyword) =>
            new PgCopyWithHeaderExpr(header, exprOrKeyword);
        /// <summary>
        /// Shared NULL keyword with an optional Aas token; when aas is null, the flag is read from
        /// copyWithNullAasDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyWithNull CopyWithNull(SqlExpr value, bool? aas = null, Comments comments = null) =>
            CreateCopyWithNull(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Null, comments), (aas ?? copyWithNullAasDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty, value);
        /// <summary>
        /// Pass-through in token order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyWithNull CreateCopyWithNull(SqlKeyword @null, Option<SqlKeyword> aas, SqlExpr value) =>
            new PgCopyWithNull(@null, aas, value);
        /// <summary>
        /// QUOTE is a dialect keyword here while the Aas token still comes from the shared set, so
        /// the Create parameters are PgKeyword and Option&lt;SqlKeyword&gt;.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyWithQuote CopyWithQuote(SqlExpr value, bool? aas = null, Comments comments = null) =>
            CreateCopyWithQuote(Instance.Keyword(Ast.Keyword.Quote, comments), (aas ?? copyWithQuoteAasDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty, value);
        /// <summary>
        /// Pass-through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyWithQuote CreateCopyWithQuote(PgKeyword quote, Option<SqlKeyword> aas, SqlExpr value) =>
            new PgCopyWithQuote(quote, aas, value);
        /// <summary>
        /// Node made of the single shared BINARY keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyBinaryOption CopyBinaryOption(Comments comments = null) =>
            CreateCopyBinaryOption(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Binary, comments));
        /// <summary>
        /// Pass-through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyBinaryOption CreateCopyBinaryOption(SqlKeyword binary) =>
            new PgCopyBinaryOption(binary);
        /// <summary>
        /// A null options sequence becomes Sequence&lt;IPgCopyCsvOption&gt;.Empty, so CSV with no
        /// options still gets a sequence. Options are stored in the order given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyCsvClauseOption CopyCsvClauseOption(Sequence<IPgCopyCsvOption> options = null, Comments comments = null) =>
            CreateCopyCsvClauseOption(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Csv, comments), options ?? Sequence<IPgCopyCsvOption>.Empty);
        /// <summary>
        /// Pass-through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyCsvClauseOption CreateCopyCsvClauseOption(SqlKeyword csv, Sequence<IPgCopyCsvOption> options) =>
            new PgCopyCsvClauseOption(csv, options);
        /// <summary>
        /// Unlike the delimiter option, the optional token here is USING and it comes before the
        /// keyword. Order is optional USING, DELIMITERS, expression, with the flag read from
        /// copyDelimitersOptionUsingDefaultValue when null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCopyDelimitersOption CopyDelimitersOption(SqlExpr expr, bool? @using = null, Comments comments = null) =>
            CreateCopyDelimitersOption((@using ?? copyDelimitersOptionUsingDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Ast.Keyword.Delimiters, comments), expr);
        [ExcludeFromCodeCoverage]
        internal PgCopyDelimitersOption CreateCopyDelimitersOption(Option<SqlKeyword> @using, PgKeyword delimiters, SqlExpr expr) =>
            new PgCopyDelimitersOption(@using, delimiters, expr);
    }
}
