/*
 * Builds Oracle SQL syntax-tree nodes for JSON_VALUE, JSON_ARRAYAGG, JSON_OBJECTAGG and their
 * clauses, plus CAST and MULTISET forms, by placing fixed keyword and punctuation tokens around
 * sub-nodes the caller supplies. Each public method first turns its inputs into constructor
 * arguments. Fixed keywords come from SqlEmit.Instance for ANSI words or from this class's
 * Instance for Oracle-only words. Nullable flags become optional keywords, nullable clauses are
 * wrapped with Option.New, and null sequences become empty ones. The result then goes to an
 * internal Create method, which calls the node constructor with named arguments in the order the
 * tokens are written.
 */
#nullable enable
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

public partial class OraEmit : Emit
{
    /// <summary>
    /// Builds the unique-keys clause from a WITH or WITHOUT keyword chosen by the caller, followed
    /// by UNIQUE and KEYS. The comments value reaches only the two fixed keywords; the leading
    /// keyword keeps whatever comments the caller built into it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraJsonObjectWithUniqueKeysClause JsonObjectWithUniqueKeysClause(
        SqlWithOrWithoutKeyword with,
        Zenletia.Common.AST.Comments comments = default)
    {
        // Both fixed tokens come from the ANSI keyword set through SqlEmit.Instance, so this
        // clause needs no Oracle-only keyword.
        return CreateJsonObjectWithUniqueKeysClause(
            with,
            SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Unique, comments),
            SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Keys, comments));
    }

    /// <summary>
    /// The caller's ABSENT-or-NULL keyword comes first, so the clause is written as that choice
    /// followed by ON NULL.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraJsonOnNullClause JsonOnNullClause(
        OraAbsentOrNullKeyword absentOrNullKeyword,
        Zenletia.Common.AST.Comments comments = default)
    {
        // ON and NULL are built as two separate keyword tokens, and each receives the same
        // comments value.
        return CreateJsonOnNullClause(
            absentOrNullKeyword,
            SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.On, comments),
            SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Null, comments));
    }

    /// <summary>
    /// The leading KEY keyword is optional. A null key falls back to
    /// keyValueRegularEntryKeyDefaultValue, true emits KEY and false leaves it out. The VALUE-or-IS
    /// separator comes from the caller and is not built here.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraKeyValueRegularEntry KeyValueRegularEntry(
        SqlExpr keyExpr,
        OraValueOrIsKeyword value,
        SqlExpr valueExpr,
        bool? key = default,
        Zenletia.Common.AST.Comments comments = default)
    {
        // For example, key: true puts an option holding KEY before keyExpr, key: false passes
        // Option<SqlKeyword>.Empty, and an omitted key uses whatever the default field holds. The
        // explicit cast gives both branches of the conditional the same Option<SqlKeyword> type.
        return CreateKeyValueRegularEntry(
            (key ?? keyValueRegularEntryKeyDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Key, comments) : Option<SqlKeyword>.Empty,
            keyExpr,
            value,
            valueExpr);
    }

    /// <summary>
    /// Wraps an existing regular entry with optional FORMAT and JSON keywords. Each flag is checked
    /// against its own default field, so format: true with json: false yields FORMAT without JSON.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraRegularEntryWithFormatClause RegularEntryWithFormatClause(
        IOraRegularEntry regularEntry,
        bool? format = default,
        bool? json = default,
        Zenletia.Common.AST.Comments comments = default)
    {
        // The entry goes first, then FORMAT, then JSON, matching the constructor's parameter
        // order.
        return CreateRegularEntryWithFormatClause(
            regularEntry,
            (format ?? regularEntryWithFormatClauseFormatDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Format, comments) : Option<SqlKeyword>.Empty,
            (json ?? regularEntryWithFormatClauseJsonDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Json, comments) : Option<SqlKeyword>.Empty);
    }

    /// <summary>
    /// Only wraps a qualified asterisk as a wildcard entry. No tokens are built, so the method
    /// takes no comments parameter.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraWildCardEntry WildCardEntry(SqlQualifiedAsterisk id)
    {
        return CreateWildCardEntry(id);
    }

    /// <summary>
    /// Pairs the Oracle-only EXTRA keyword with the ANSI DATA keyword. The two belong to different
    /// keyword enums, so one is built through Instance and the other through SqlEmit.Instance.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraExtraData ExtraData(
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateExtraData(
            Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Extra, comments),
            SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Data, comments));
    }

    /// <summary>
    /// Assembles a JSON_VALUE call in which only jsonExpr is required. FORMAT and JSON follow the
    /// flag-or-default rule, the path expression and the RETURNING, ON ERROR and ON EMPTY clauses
    /// are optional, and any number of ON MISMATCH clauses may follow.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraJsonValueFunction JsonValueFunction(
        SqlExpr jsonExpr,
        bool? format = default,
        bool? json = default,
        SqlExpr? jsonPathExpr = default,
        OraJsonValueReturningClause? returningClause = default,
        OraJsonValueOnErrorEmptyClause? onErrorClause = default,
        OraJsonValueOnErrorEmptyClause? onEmptyClause = default,
        Sequence<OraJsonValueOnMismatchClause>? onMismatchClause = default,
        Zenletia.Common.AST.Comments comments = default)
    {
        // Arguments are passed in written order: JSON_VALUE, left parenthesis, the JSON expression
        // with its optional FORMAT and JSON, comma, the path and clauses, then the right
        // parenthesis. A null onMismatchClause becomes an empty sequence, so that argument is
        // never null.
        return CreateJsonValueFunction(
            Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Json_value, comments),
            SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
            jsonExpr,
            (format ?? jsonValueFunctionFormatDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Format, comments) : Option<SqlKeyword>.Empty,
            (json ?? jsonValueFunctionJsonDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Json, comments) : Option<SqlKeyword>.Empty,
            SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Comma, comments),
            Option.New(jsonPathExpr),
            Option.New(returningClause),
            Option.New(onErrorClause),
            Option.New(onEmptyClause),
            onMismatchClause ?? Sequence<OraJsonValueOnMismatchClause>.Empty,
            SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
    }

    /// <summary>
    /// One node type serves both ON ERROR and ON EMPTY, and the emptyErrorKeyword the caller passes
    /// decides which one it is. The optional literal sits between the ERROR/NULL/DEFAULT keyword
    /// and ON, as in a DEFAULT literal form.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraJsonValueOnErrorEmptyClause JsonValueOnErrorEmptyClause(
        OraErrorNullDefaultKeyword errorNullDefault,
        EmptyErrorKeyword emptyErrorKeyword,
        SqlLiteral? literal = default,
        Zenletia.Common.AST.Comments comments = default)
    {
        // emptyErrorKeyword arrives as a plain enum value. SqlEmit.Instance.EmptyErrorKeyword
        // turns it into a token, which therefore receives the comments just like ON does.
        return CreateJsonValueOnErrorEmptyClause(
            errorNullDefault,
            Option.New(literal),
            SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.On, comments),
            SqlEmit.Instance.EmptyErrorKeyword(emptyErrorKeyword, comments));
    }

    /// <summary>
    /// Builds the ON MISMATCH clause: the caller's IGNORE/ERROR/NULL keyword, then ON, then
    /// MISMATCH, then an optional parenthesised list of mismatch values.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraJsonValueOnMismatchClause JsonValueOnMismatchClause(
        OraIgnoreErrorNullKeyword ignoreOrErrorOrNull,
        OraJsonValueOnMismatchValues? values = default,
        Zenletia.Common.AST.Comments comments = default)
    {
        // ON is built from the ANSI keyword set and MISMATCH from the Oracle-only set, so two
        // different emitters are used.
        return CreateJsonValueOnMismatchClause(
            ignoreOrErrorOrNull,
            SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.On, comments),
            Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Mismatch, comments),
            Option.New(values));
    }

    /// <summary>
    /// Both parentheses are always built. A null values argument therefore still gives a pair of
    /// parentheses around an empty sequence.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraJsonValueOnMismatchValues JsonValueOnMismatchValues(
        Sequence<OraOnMismatchValue, SqlComma>? values = default,
        Zenletia.Common.AST.Comments comments = default)
    {
        // The separating SqlComma tokens belong to the caller's sequence; none are built here.
        return CreateJsonValueOnMismatchValues(
            SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
            values ?? Sequence<OraOnMismatchValue, SqlComma>.Empty,
            SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
    }

    /// <summary>
    /// Puts RETURNING before the caller's return type. ASCII is appended when the ascii flag is
    /// true, or, when the flag is null, when jsonValueReturningClauseAsciiDefaultValue is true.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraJsonValueReturningClause JsonValueReturningClause(
        OraJsonValueReturnType returnType,
        bool? ascii = default,
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateJsonValueReturningClause(
            SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Returning, comments),
            returnType,
            (ascii ?? jsonValueReturningClauseAsciiDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Ascii, comments) : Option<SqlKeyword>.Empty);
    }

    /// <summary>
    /// Wraps a data type without adding tokens, so there is no comments parameter.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraJsonValueReturnType JsonValueReturnType(
        SqlDataType dataType)
    {
        return CreateJsonValueReturnType(dataType);
    }

    /// <summary>
    /// Writes the data type followed by USING CASE-SENSITIVE MAPPING. The hyphen is built as a
    /// minus operator token between CASE and SENSITIVE, and MAPPING comes from the Oracle-only
    /// keyword set.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraJsonValueReturnUserDefinedType JsonValueReturnUserDefinedType(
        SqlDataType dataType,
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateJsonValueReturnUserDefinedType(
            dataType,
            SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Using, comments),
            SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Case, comments),
            SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Minus, comments),
            SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Sensitive, comments),
            Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Mapping, comments));
    }

    /// <summary>
    /// TRUNCATE is always added after the data type; this node has no form without it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraJsonValueReturnVarchar JsonValueReturnVarchar(
        SqlDataType dataType,
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateJsonValueReturnVarchar(
            dataType,
            SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Truncate, comments));
    }

    /// <summary>
    /// Mirrors ExtraData: the Oracle-only MISSING keyword followed by the ANSI DATA keyword, both
    /// with the same comments.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraMissingData MissingData(
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateMissingData(
            Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Missing, comments),
            SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Data, comments));
    }

    /// <summary>
    /// TYPE and ERROR both come from the ANSI keyword set.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraTypeError TypeError(
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateTypeError(
            SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Type, comments),
            SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Error, comments));
    }

    /// <summary>
    /// Assembles JSON_ARRAYAGG around a required expression. It has optional FORMAT and JSON flags,
    /// an optional ORDER BY, ON NULL and RETURNING clause, and a STRICT flag. Each flag is resolved
    /// against its own default field.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraJsonArrayAggFunction JsonArrayAggFunction(
        SqlExpr expr,
        bool? format = default,
        bool? json = default,
        SqlOrderBy? orderBy = default,
        OraJsonOnNullClause? onNullClause = default,
        OraJsonValueReturningClause? returningClause = default,
        bool? strict = default,
        Zenletia.Common.AST.Comments comments = default)
    {
        // STRICT comes after the returning clause, just before the closing parenthesis. For
        // example, strict: true with format: null emits STRICT, and FORMAT then depends on
        // jsonArrayAggFunctionFormatDefaultValue.
        return CreateJsonArrayAggFunction(
            Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Json_Arrayagg, comments),
            SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
            expr,
            (format ?? jsonArrayAggFunctionFormatDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Format, comments) : Option<SqlKeyword>.Empty,
            (json ?? jsonArrayAggFunctionJsonDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Json, comments) : Option<SqlKeyword>.Empty,
            Option.New(orderBy),
            Option.New(onNullClause),
            Option.New(returningClause),
            (strict ?? jsonArrayAggFunctionStrictDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Strict, comments) : Option<SqlKeyword>.Empty,
            SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
    }

    /// <summary>
    /// JSON_OBJECTAGG takes a single entry of type OraRegularEntryWithFormatClause, so any FORMAT
    /// or JSON keywords travel inside that entry rather than as flags of this method.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraJsonObjectAggFunction JsonObjectAggFunction(
        OraRegularEntryWithFormatClause entry,
        OraJsonOnNullClause? onNullClause = default,
        OraJsonValueReturningClause? returningClause = default,
        bool? strict = default,
        OraJsonObjectWithUniqueKeysClause? withUniqueKeysClause = default,
        Zenletia.Common.AST.Comments comments = default)
    {
        // The written order inside the parentheses is entry, ON NULL, RETURNING, STRICT and then
        // the unique-keys clause.
        return CreateJsonObjectAggFunction(
            Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Json_Objectagg, comments),
            SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
            entry,
            Option.New(onNullClause),
            Option.New(returningClause),
            (strict ?? jsonObjectAggFunctionStrictDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Strict, comments) : Option<SqlKeyword>.Empty,
            Option.New(withUniqueKeysClause),
            SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
    }

    /// <summary>
    /// The clause consists of the single Oracle-only PRETTY keyword.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraJsonPrettyClause JsonPrettyClause(
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateJsonPrettyClause(Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Pretty, comments));
    }

    /// <summary>
    /// Builds CAST, a left parenthesis, the operand, the Keyword.Aas token, the target, the two
    /// optional Oracle clauses and the right parenthesis.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraCastFunction CastFunction(
        SqlCastOperand castOperand,
        SqlCastTarget target,
        OraToFunctionDefault? defaultClause = default,
        OraToFunctionFormatNLSParam? fmtClause = default,
        Zenletia.Common.AST.Comments comments = default)
    {
        // The default and format clauses come after the target and before the closing parenthesis,
        // and each is wrapped with Option.New.
        return CreateCastFunction(
            SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Cast, comments),
            SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
            castOperand,
            SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Aas, comments),
            target,
            Option.New(defaultClause),
            Option.New(fmtClause),
            SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
    }

    /// <summary>
    /// Only the MULTISET keyword is built here, so the comments value reaches just that token. The
    /// bracket tokens around the subquery are supplied by the caller.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraCastMultiset CastMultiset(
        SqlLbOrLbT leftPunctuator,
        SqlSubQuery subQuery,
        SqlRbOrRbT rightPunctuator,
        Zenletia.Common.AST.Comments comments = default)
    {
        return CreateCastMultiset(
            SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Multiset, comments),
            leftPunctuator,
            subQuery,
            rightPunctuator);
    }

    /// <summary>
    /// Wraps a timezone abbreviation-or-region keyword node as an extract field keyword. No token
    /// is built and no comments are taken.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public OraExtractAbbrRegionFieldKeyword ExtractAbbrRegionFieldKeyword(
        OraTimezoneAbbrRegionKeyword timezoneAbbrRegion)
    {
        return CreateExtractAbbrRegionFieldKeyword(timezoneAbbrRegion);
    }

    #region Generated
    #nullable enable
    // -------------------------------------------------------------------------
    // THIS IS GENERATED CODE! DO NOT CHANGE!!
    // -------------------------------------------------------------------------
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraJsonObjectReturnVarcharWithTypename CreateJsonObjectReturnVarcharWithTypename(SqlDataType dataType, SqlKeyword @with, OraKeyword typename) {
        // Each Create method forwards its arguments by name to the node constructor. The @ prefix
        // lets C# keywords such as with, null, using and case serve as parameter names.
        return new OraJsonObjectReturnVarcharWithTypename(
            dataType: dataType,
            with: @with,
            typename: typename);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraJsonObjectWithUniqueKeysClause CreateJsonObjectWithUniqueKeysClause(SqlWithOrWithoutKeyword @with, SqlKeyword unique, SqlKeyword keys) {
        return new OraJsonObjectWithUniqueKeysClause(
            with: @with,
            unique: unique,
            keys: keys);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraJsonOnNullClause CreateJsonOnNullClause(OraAbsentOrNullKeyword absentOrNullKeyword, SqlKeyword on, SqlKeyword @null) {
        return new OraJsonOnNullClause(
            absentOrNullKeyword: absentOrNullKeyword,
            on: on,
            @null: @null);
    }

    /// <summary>
    /// The key argument is already an Option here, because KeyValueRegularEntry resolves the
    /// nullable flag before calling.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraKeyValueRegularEntry CreateKeyValueRegularEntry(Option<SqlKeyword> key, SqlExpr keyExpr, OraValueOrIsKeyword value, SqlExpr valueExpr) {
        return new OraKeyValueRegularEntry(
            key: key,
            keyExpr: keyExpr,
            value: value,
            valueExpr: valueExpr);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraRegularEntryWithFormatClause CreateRegularEntryWithFormatClause(IOraRegularEntry regularEntry, Option<SqlKeyword> format, Option<SqlKeyword> json) {
        return new OraRegularEntryWithFormatClause(
            regularEntry: regularEntry,
            format: format,
            json: json);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraWildCardEntry CreateWildCardEntry(SqlQualifiedAsterisk id) {
        return new OraWildCardEntry(
            id: id);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraExtraData CreateExtraData(OraKeyword extra, SqlKeyword data) {
        return new OraExtraData(
            extra: extra,
            data: data);
    }

    /// <summary>
    /// JsonValueFunction resolves every optional piece before calling this method, so it receives
    /// Option and Sequence values in place of nullable arguments.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraJsonValueFunction CreateJsonValueFunction(OraKeyword json_value, SqlPunctuator lpar, SqlExpr jsonExpr, Option<SqlKeyword> format, Option<SqlKeyword> json, SqlPunctuator comma, Option<SqlExpr> jsonPathExpr, Option<OraJsonValueReturningClause> returningClause, Option<OraJsonValueOnErrorEmptyClause> onErrorClause, Option<OraJsonValueOnErrorEmptyClause> onEmptyClause, Sequence<OraJsonValueOnMismatchClause> onMismatchClause, SqlPunctuator rpar) {
        return new OraJsonValueFunction(
            json_value: json_value,
            lpar: lpar,
            jsonExpr: jsonExpr,
            format: format,
            json: json,
            comma: comma,
            jsonPathExpr: jsonPathExpr,
            returningClause: returningClause,
            onErrorClause: onErrorClause,
            onEmptyClause: onEmptyClause,
            onMismatchClause: onMismatchClause,
            rpar: rpar);
    }

    /// <summary>
    /// Parameter order differs from the written order only in that the literal is listed right
    /// after errorNullDefault, before ON and the empty-or-error keyword.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraJsonValueOnErrorEmptyClause CreateJsonValueOnErrorEmptyClause(OraErrorNullDefaultKeyword errorNullDefault, Option<SqlLiteral> literal, SqlKeyword on, SqlEmptyErrorKeyword emptyErrorKeyword) {
        return new OraJsonValueOnErrorEmptyClause(
            errorNullDefault: errorNullDefault,
            literal: literal,
            on: on,
            emptyErrorKeyword: emptyErrorKeyword);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraJsonValueOnMismatchClause CreateJsonValueOnMismatchClause(OraIgnoreErrorNullKeyword ignoreOrErrorOrNull, SqlKeyword on, OraKeyword mismatch, Option<OraJsonValueOnMismatchValues> values) {
        return new OraJsonValueOnMismatchClause(
            ignoreOrErrorOrNull: ignoreOrErrorOrNull,
            on: on,
            mismatch: mismatch,
            values: values);
    }

    /// <summary>
    /// Takes the parenthesis tokens as separate arguments, so the values sequence holds only the
    /// values and their comma separators.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraJsonValueOnMismatchValues CreateJsonValueOnMismatchValues(SqlPunctuator lpar, Sequence<OraOnMismatchValue, SqlComma> values, SqlPunctuator rpar) {
        return new OraJsonValueOnMismatchValues(
            lpar: lpar,
            values: values,
            rpar: rpar);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraJsonValueReturningClause CreateJsonValueReturningClause(SqlKeyword returning, OraJsonValueReturnType returnType, Option<SqlKeyword> ascii) {
        return new OraJsonValueReturningClause(
            returning: returning,
            returnType: returnType,
            ascii: ascii);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraJsonValueReturnType CreateJsonValueReturnType(SqlDataType dataType) {
        return new OraJsonValueReturnType(
            dataType: dataType);
    }

    /// <summary>
    /// All five fixed tokens are passed in written order after the data type.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraJsonValueReturnUserDefinedType CreateJsonValueReturnUserDefinedType(SqlDataType dataType, SqlKeyword @using, SqlKeyword @case, SqlOperator minus, SqlKeyword sensitive, OraKeyword mapping) {
        return new OraJsonValueReturnUserDefinedType(
            dataType: dataType,
            @using: @using,
            @case: @case,
            minus: minus,
            sensitive: sensitive,
            mapping: mapping);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraJsonValueReturnVarchar CreateJsonValueReturnVarchar(SqlDataType dataType, SqlKeyword truncate) {
        return new OraJsonValueReturnVarchar(
            dataType: dataType,
            truncate: truncate);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraMissingData CreateMissingData(OraKeyword missing, SqlKeyword data) {
        return new OraMissingData(
            missing: missing,
            data: data);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraTypeError CreateTypeError(SqlKeyword type, SqlKeyword error) {
        return new OraTypeError(
            type: type,
            error: error);
    }

    /// <summary>
    /// STRICT arrives as an Option, and the node stores it between the returning clause and the
    /// right parenthesis.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraJsonArrayAggFunction CreateJsonArrayAggFunction(OraKeyword json_Arrayagg, SqlPunctuator lpar, SqlExpr expr, Option<SqlKeyword> format, Option<SqlKeyword> json, Option<SqlOrderBy> orderBy, Option<OraJsonOnNullClause> onNullClause, Option<OraJsonValueReturningClause> returningClause, Option<SqlKeyword> strict, SqlPunctuator rpar) {
        return new OraJsonArrayAggFunction(
            json_Arrayagg: json_Arrayagg,
            lpar: lpar,
            expr: expr,
            format: format,
            json: json,
            orderBy: orderBy,
            onNullClause: onNullClause,
            returningClause: returningClause,
            strict: strict,
            rpar: rpar);
    }

    /// <summary>
    /// The unique-keys clause is the last optional part before the closing parenthesis.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraJsonObjectAggFunction CreateJsonObjectAggFunction(OraKeyword json_Objectagg, SqlPunctuator lpar, OraRegularEntryWithFormatClause entry, Option<OraJsonOnNullClause> onNullClause, Option<OraJsonValueReturningClause> returningClause, Option<SqlKeyword> strict, Option<OraJsonObjectWithUniqueKeysClause> withUniqueKeysClause, SqlPunctuator rpar) {
        return new OraJsonObjectAggFunction(
            json_Objectagg: json_Objectagg,
            lpar: lpar,
            entry: entry,
            onNullClause: onNullClause,
            returningClause: returningClause,
            strict: strict,
            withUniqueKeysClause: withUniqueKeysClause,
            rpar: rpar);
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraJsonPrettyClause CreateJsonPrettyClause(OraKeyword pretty) {
        return new OraJsonPrettyClause(
            pretty: pretty);
    }

    /// <summary>
    /// The Keyword.Aas token is passed between the operand and the target, in written order.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraCastFunction CreateCastFunction(SqlKeyword cast, SqlPunctuator lpar, SqlCastOperand castOperand, SqlKeyword aas, SqlCastTarget target, Option<OraToFunctionDefault> defaultClause, Option<OraToFunctionFormatNLSParam> fmtClause, SqlPunctuator rpar) {
        return new OraCastFunction(
            cast: cast,
            lpar: lpar,
            castOperand: castOperand,
            aas: aas,
            target: target,
            defaultClause: defaultClause,
            fmtClause: fmtClause,
            rpar: rpar);
    }

    /// <summary>
    /// The bracket tokens are kept as the caller built them, with SqlLbOrLbT before the subquery
    /// and SqlRbOrRbT after it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal OraCastMultiset CreateCastMultiset(SqlKeyword multiset, SqlLbOrLbT leftPunctuator, SqlSubQuery subQuery, SqlRbOrRbT rightPunctuator) {
        return new OraCastMultiset(
            multiset: multiset,
            leftPunctuator: leftPunctuator,
            subQuery: subQuery,
            rightPunctuator: rightPunctuator);
    }
    #endregion
}
