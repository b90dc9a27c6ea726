/*
 * Builds syntax-tree nodes for SQL function calls, clauses and a parenthesised column-name and
 * data-type list. Most nodes pair a public factory with an internal Create method. The factory
 * makes the keyword and punctuation tokens the node needs and replaces an omitted list with an
 * empty sequence. It wraps each other optional argument with Option.New and passes everything to
 * Create in the order the tokens appear in the SQL text. A single Comments value given to a
 * factory is passed to every token it creates.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast;

public partial class TdEmit : Emit
{
    #region Sql Data Types

    /// <summary>
    /// A null columns argument becomes Sequence.Empty, so the node always has lpar, columns and
    /// rpar. Calling it with no arguments yields the tokens () around an empty list. Both
    /// parentheses get the same comments value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdColumnNameDataTypeList ColumnNameDataTypeList(Sequence<TdColumnNameDataType, SqlComma>? columns = null, Comments comments = default)
    {
        return CreateColumnNameDataTypeList(SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments), columns ?? Sequence<TdColumnNameDataType, SqlComma> .Empty, SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
    }
    /// <summary>
    /// Takes tokens that already exist, so a caller holding parsed tokens can rebuild the node
    /// without new ones. It only calls the constructor, and like every member in this file it is
    /// marked ExcludeFromCodeCoverage.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdColumnNameDataTypeList CreateColumnNameDataTypeList(SqlPunctuator lpar, Sequence<TdColumnNameDataType, SqlComma> columns, SqlPunctuator rpar)
    {
        return new TdColumnNameDataTypeList(lpar, columns, rpar);
    }

    #endregion

    #region General Function

    /// <summary>
    /// Builds the CSUM keyword, an opening parenthesis, the value, a comma, the sort list and a
    /// closing parenthesis. The comma is created even when sortExpression is null, so
    /// CSumFunction(v) yields the tokens CSUM ( v , ) around an empty sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdCSumFunction CSumFunction(SqlExpr value, Sequence<SqlOrderDirection, SqlComma>? sortExpression = null, Comments comments = default)
    {
        return CreateCSumFunction(Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Csum, comments), SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments), value, SqlEmit.Instance.Punctuator(Punctuator.Comma, comments), sortExpression ?? Sequence<SqlOrderDirection, SqlComma> .Empty, SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdCSumFunction CreateCSumFunction(TdKeyword csum, SqlPunctuator lpar, SqlExpr value, SqlPunctuator comma, Sequence<SqlOrderDirection, SqlComma> sortExpression, SqlPunctuator rpar)
    {
        return new TdCSumFunction(csum, lpar, value, comma, sortExpression, rpar);
    }

    /// <summary>
    /// The function name comes from the caller as an SqlExpr, not as a created keyword, so only the
    /// parentheses are made here. No comma is created: the optional null treatment follows the
    /// expression directly inside the parentheses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdFirstLastValueFunction FirstLastValueFunction(SqlExpr name, SqlExpr expression, SqlNullTreatment nullTreatment = null, Comments comments = default)
    {
        return CreateFirstLastValueFunction(name, SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments), expression, Option.New<SqlNullTreatment>(nullTreatment), SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdFirstLastValueFunction CreateFirstLastValueFunction(SqlExpr name, SqlPunctuator lpar, SqlExpr expression, Option<SqlNullTreatment> nullTreatment, SqlPunctuator rpar)
    {
        return new TdFirstLastValueFunction(name, lpar, expression, nullTreatment, rpar);
    }

    /// <summary>
    /// The operation alias is supplied by the caller. The optional set quantifier sits between the
    /// opening parenthesis and the value expression, which is why Create takes setQuantifier before
    /// valueExpression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdGeneralSetFunction GeneralSetFunction(TdComputationalOperationAlias computationalOperation, SqlExpr valueExpression, SqlSetQuantifier setQuantifier = null, Comments comments = default)
    {
        return CreateGeneralSetFunction(computationalOperation, SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments), Option.New<SqlSetQuantifier>(setQuantifier), valueExpression, SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdGeneralSetFunction CreateGeneralSetFunction(TdComputationalOperationAlias computationalOperation, SqlPunctuator lpar, Option<SqlSetQuantifier> setQuantifier, SqlExpr valueExpression, SqlPunctuator rpar)
    {
        return new TdGeneralSetFunction(computationalOperation, lpar, setQuantifier, valueExpression, rpar);
    }

    /// <summary>
    /// Token order is the keyword, then "(", the optional on-expression and using values, then ")".
    /// The required AS clause and the optional column-name list come after the closing parenthesis,
    /// not inside it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdGeometryToRows GeometryToRows(SqlAsClause asClause, TdOnExpression onExpression = null, TdUsingNameValues usingNameValues = null, SqlColumnNameList columnNameList = null, Comments comments = default)
    {
        return CreateGeometryToRows(Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.GeometryToRows, comments), SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments), Option.New<TdOnExpression>(onExpression), Option.New<TdUsingNameValues>(usingNameValues), SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments), asClause, Option.New<SqlColumnNameList>(columnNameList));
    }
    [ExcludeFromCodeCoverage]
    internal TdGeometryToRows CreateGeometryToRows(TdKeyword geometryToRows, SqlPunctuator lpar, Option<TdOnExpression> onExpression, Option<TdUsingNameValues> usingNameValues, SqlPunctuator rpar, SqlAsClause asClause, Option<SqlColumnNameList> columnNameList)
    {
        return new TdGeometryToRows(geometryToRows, lpar, onExpression, usingNameValues, rpar, asClause, columnNameList);
    }

    /// <summary>
    /// Both the value and the map option may be omitted. Each is wrapped with Option.New, and the
    /// two are placed inside the parentheses with no comma token between them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdHashampFunction HashampFunction(SqlExpr value = null, TdMapOption mapOption = null, Comments comments = default)
    {
        return CreateHashampFunction(Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Hashamp, comments), SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments), Option.New<SqlExpr>(value), Option.New<TdMapOption>(mapOption), SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdHashampFunction CreateHashampFunction(TdKeyword hashamp, SqlPunctuator lpar, Option<SqlExpr> value, Option<TdMapOption> mapOption, SqlPunctuator rpar)
    {
        return new TdHashampFunction(hashamp, lpar, value, mapOption, rpar);
    }

    /// <summary>
    /// Same shape as HashampFunction; only the Td keyword created at the front differs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdHashbakampFunction HashbakampFunction(SqlExpr value = null, TdMapOption mapOption = null, Comments comments = default)
    {
        return CreateHashbakampFunction(Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Hashbakamp, comments), SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments), Option.New<SqlExpr>(value), Option.New<TdMapOption>(mapOption), SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdHashbakampFunction CreateHashbakampFunction(TdKeyword hashbakamp, SqlPunctuator lpar, Option<SqlExpr> value, Option<TdMapOption> mapOption, SqlPunctuator rpar)
    {
        return new TdHashbakampFunction(hashbakamp, lpar, value, mapOption, rpar);
    }

    /// <summary>
    /// No parentheses are created here. The two ANSI keywords are followed directly by the column
    /// sequence, and a null columns argument becomes an empty sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdHashBy HashBy(Sequence<SqlName, SqlComma>? columns = null, Comments comments = default)
    {
        return CreateHashBy(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Hash, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), columns ?? Sequence<SqlName, SqlComma>.Empty);
    }
    [ExcludeFromCodeCoverage]
    internal TdHashBy CreateHashBy(SqlKeyword hash, SqlKeyword by, Sequence<SqlName, SqlComma> columns)
    {
        return new TdHashBy(hash, by, columns);
    }

    /// <summary>
    /// The alias token is chosen by the caller. The parameter list goes inside the parentheses, and
    /// the optional returns clause follows the closing parenthesis.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdJsonAggOrCompose JsonAggOrCompose(TdJsonAggOrComposeAlias alias, Sequence<TdParamFormatAsName, SqlComma>? paramList = null, SqlReturnsClause returnsClause = null, Comments comments = default)
    {
        return CreateJsonAggOrCompose(alias, SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments), paramList ?? Sequence<TdParamFormatAsName, SqlComma> .Empty, SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments), Option.New<SqlReturnsClause>(returnsClause));
    }
    [ExcludeFromCodeCoverage]
    internal TdJsonAggOrCompose CreateJsonAggOrCompose(TdJsonAggOrComposeAlias alias, SqlPunctuator lpar, Sequence<TdParamFormatAsName, SqlComma> paramList, SqlPunctuator rpar, Option<SqlReturnsClause> returnsClause)
    {
        return new TdJsonAggOrCompose(alias, lpar, paramList, rpar, returnsClause);
    }

    /// <summary>
    /// Every argument is required. A comma is created only between the JSON object and the path;
    /// the as-data-type part follows the path with no separator before the closing parenthesis.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdJsonGetValueFunction JsonGetValueFunction(SqlExpr jsonObject, SqlLiteralExpr jsonPath, TdAsDataType asDataType, Comments comments = default)
    {
        return CreateJsonGetValueFunction(Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.JsonGetValue, comments), SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments), jsonObject, SqlEmit.Instance.Punctuator(Punctuator.Comma, comments), jsonPath, asDataType, SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdJsonGetValueFunction CreateJsonGetValueFunction(TdKeyword jsonGetValue, SqlPunctuator lpar, SqlExpr jsonObject, SqlPunctuator comma, SqlLiteralExpr jsonPath, TdAsDataType asDataType, SqlPunctuator rpar)
    {
        return new TdJsonGetValueFunction(jsonGetValue, lpar, jsonObject, comma, jsonPath, asDataType, rpar);
    }

    [ExcludeFromCodeCoverage]
    public TdJsonPublish JsonPublish(SqlAsClause asClause, TdOnExpression onExpression = null, TdUsingNameValues usingNameValues = null, SqlColumnNameList columnNameList = null, Comments comments = default)
    {
        return CreateJsonPublish(Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Json_Publish, comments), SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments), Option.New<TdOnExpression>(onExpression), Option.New<TdUsingNameValues>(usingNameValues), SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments), asClause, Option.New<SqlColumnNameList>(columnNameList));
    }
    [ExcludeFromCodeCoverage]
    internal TdJsonPublish CreateJsonPublish(TdKeyword json_Publish, SqlPunctuator lpar, Option<TdOnExpression> onExpression, Option<TdUsingNameValues> usingNameValues, SqlPunctuator rpar, SqlAsClause asClause, Option<SqlColumnNameList> columnNameList)
    {
        return new TdJsonPublish(json_Publish, lpar, onExpression, usingNameValues, rpar, asClause, columnNameList);
    }

    /// <summary>
    /// The optional library prefix is placed first, ahead of the alias, so Create takes it as its
    /// first argument. The two commas are created separately and arrive in Create as comma1 and
    /// comma2, around shredStatement.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdJsonShredBatchFunction JsonShredBatchFunction(TdJsonShredBatchAlias jsonShredBatchAlias, SqlLiteralExpr inputQuery, SqlLiteralExpr shredStatement, SqlHostParameterName resultCode, TdSysLibDot tdSyslibDot = null, Comments comments = default)
    {
        return CreateJsonShredBatchFunction(Option.New<TdSysLibDot>(tdSyslibDot), jsonShredBatchAlias, SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments), inputQuery, SqlEmit.Instance.Punctuator(Punctuator.Comma, comments), shredStatement, SqlEmit.Instance.Punctuator(Punctuator.Comma, comments), resultCode, SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdJsonShredBatchFunction CreateJsonShredBatchFunction(Option<TdSysLibDot> tdSyslibDot, TdJsonShredBatchAlias jsonShredBatchAlias, SqlPunctuator lpar, SqlLiteralExpr inputQuery, SqlPunctuator comma1, SqlLiteralExpr shredStatement, SqlPunctuator comma2, SqlHostParameterName resultCode, SqlPunctuator rpar)
    {
        return new TdJsonShredBatchFunction(tdSyslibDot, jsonShredBatchAlias, lpar, inputQuery, comma1, shredStatement, comma2, resultCode, rpar);
    }

    /// <summary>
    /// When local is null, localOrderByLocalDefaultValue decides instead. A true result puts the
    /// LOCAL keyword first, and false passes Option&lt;SqlKeyword&gt;.Empty. For example,
    /// LocalOrderBy(false, cols) gives ORDER BY cols, and LocalOrderBy(true) gives LOCAL ORDER BY
    /// with an empty list. The conditional compiles only because SqlKeyword converts implicitly to
    /// Option&lt;SqlKeyword&gt;.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdLocalOrderBy LocalOrderBy(bool? local = null, Sequence<SqlOrderDirection, SqlComma>? columns = null, Comments comments = default)
    {
        return CreateLocalOrderBy((local ?? localOrderByLocalDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Local, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Order, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), columns ?? Sequence<SqlOrderDirection, SqlComma>.Empty);
    }
    [ExcludeFromCodeCoverage]
    internal TdLocalOrderBy CreateLocalOrderBy(Option<SqlKeyword> local, SqlKeyword order, SqlKeyword by, Sequence<SqlOrderDirection, SqlComma> columns)
    {
        return new TdLocalOrderBy(local, order, by, columns);
    }

    /// <summary>
    /// Wraps one quoted string literal in parentheses after the Td keyword. The literal is required
    /// and goes into the node as given.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdNullHandling NullHandling(SqlLiteral quotedString, Comments comments = default)
    {
        return CreateNullHandling(Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Null_handling, comments), SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments), quotedString, SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdNullHandling CreateNullHandling(TdKeyword null_handling, SqlPunctuator lpar, SqlLiteral quotedString, SqlPunctuator rpar)
    {
        return new TdNullHandling(null_handling, lpar, quotedString, rpar);
    }

    /// <summary>
    /// Same layout as NullHandling, but the leading keyword comes from SqlEmit.Instance as an ANSI
    /// SqlKeyword, not a TdKeyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdOutput Output(SqlLiteral quotedString, Comments comments = default)
    {
        return CreateOutput(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Output, comments), SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments), quotedString, SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdOutput CreateOutput(SqlKeyword output, SqlPunctuator lpar, SqlLiteral quotedString, SqlPunctuator rpar)
    {
        return new TdOutput(output, lpar, quotedString, rpar);
    }

    /// <summary>
    /// Builds the same token layout as CSumFunction, with the comma always present.
    /// QuantileFunction(q) yields QUANTILE ( q , ) with an empty sort sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdQuantileFunction QuantileFunction(SqlExpr quantileLiteral, Sequence<SqlOrderDirection , SqlComma>? sortExpression  = null, Comments comments = default)
    {
        return CreateQuantileFunction(Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Quantile, comments), SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments), quantileLiteral, SqlEmit.Instance.Punctuator(Punctuator.Comma, comments), sortExpression ?? Sequence<SqlOrderDirection , SqlComma> .Empty, SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdQuantileFunction CreateQuantileFunction(TdKeyword quantile, SqlPunctuator lpar, SqlExpr quantileLiteral, SqlPunctuator comma, Sequence<SqlOrderDirection, SqlComma> sortExpression, SqlPunctuator rpar)
    {
        return new TdQuantileFunction(quantile, lpar, quantileLiteral, comma, sortExpression, rpar);
    }

    /// <summary>
    /// Takes no value argument; only the sort list sits between the parentheses. A null
    /// sortExpression makes the node read RANK().
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdRankFunction RankFunction(Sequence<SqlOrderDirection, SqlComma>? sortExpression = null, Comments comments = default)
    {
        return CreateRankFunction(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Rank, comments), SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments), sortExpression ?? Sequence<SqlOrderDirection, SqlComma> .Empty, SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
    }
    [ExcludeFromCodeCoverage]
    internal TdRankFunction CreateRankFunction(SqlKeyword rank, SqlPunctuator lpar, Sequence<SqlOrderDirection, SqlComma> sortExpression, SqlPunctuator rpar)
    {
        return new TdRankFunction(rank, lpar, sortExpression, rpar);
    }

    /// <summary>
    /// Creates no tokens and takes no comments. The returns keyword arrives from the caller as an
    /// SqlName, and only the optional attribute is wrapped with Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdReturnsElements ReturnsElements(SqlName returnsKeyword, SqlDataType dataType, TdDataTypeAttribute dataTypeAttribute = null)
    {
        return CreateReturnsElements(returnsKeyword, dataType, Option.New<TdDataTypeAttribute>(dataTypeAttribute));
    }
    [ExcludeFromCodeCoverage]
    internal TdReturnsElements CreateReturnsElements(SqlName returnsKeyword, SqlDataType dataType, Option<TdDataTypeAttribute> dataTypeAttribute)
    {
        return new TdReturnsElements(returnsKeyword, dataType, dataTypeAttribute);
    }

    /// <summary>
    /// The RETURNS keyword is followed by whichever branch the Choice holds: a single name or a
    /// parenthesised column-name and data-type list such as the one ColumnNameDataTypeList builds.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdReturnsNameOrList ReturnsNameOrList(Choice<SqlName, TdColumnNameDataTypeList> returnsValue, Comments comments = default)
    {
        return CreateReturnsNameOrList(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Returns, comments), returnsValue);
    }
    [ExcludeFromCodeCoverage]
    internal TdReturnsNameOrList CreateReturnsNameOrList(SqlKeyword returns, Choice<SqlName, TdColumnNameDataTypeList> returnsValue)
    {
        return new TdReturnsNameOrList(returns, returnsValue);
    }

    /// <summary>
    /// The optional library prefix comes first, then the Td keyword and the values expression with
    /// no parentheses created around it. Next come RETURNS and the parenthesised returns elements,
    /// where a null list becomes an empty sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdSplitToTable SplitToTable(SqlExpr values, TdSysfnlib sysfnlib = null, Sequence<TdReturnsElements, SqlComma>? returnsElements = null, Comments comments = default)
    {
        // Tokens are passed to CreateSplitToTable in reading order, so reordering these arguments
        // would change the order of the emitted SQL.
        return CreateSplitToTable(Option.New<TdSysfnlib>(sysfnlib), Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Strtok_split_to_table, comments), values, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Returns, comments), SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments), returnsElements ?? Sequence<TdReturnsElements, SqlComma>.Empty, SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
    }

    #endregion
}
