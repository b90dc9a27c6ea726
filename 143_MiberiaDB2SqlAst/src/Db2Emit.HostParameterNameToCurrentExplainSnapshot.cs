using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using Ansi = Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast;

public partial class Db2Emit : Emit
{
    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2HostParameterName"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2HostParameterName CreateHostParameterName(SqlPunctuator colon, SqlExpr identifier, Option<Db2IndicatorParameter> indicatorParameter)
    {
        // The indicator is already an Option, so this creator performs no defaulting of its own.
        return new Db2HostParameterName(colon, identifier, indicatorParameter);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2IndicatorParameter"/> node.
    /// </summary>
    /// <param name="indicatorParameter">text: <c>[indicator]</c></param>
    [ExcludeFromCodeCoverage]
    public Db2IndicatorParameter IndicatorParameter(SqlHostParameterName hostParameterName, bool? indicator = default, Comments comments = default)
    {
        // A null indicator falls back to the class-level default. When the result is true, the
        // INDICATOR keyword carries the comments; when it is false, no keyword is built and those
        // comments are not attached anywhere in this node.
        return CreateIndicatorParameter(
            (indicator ?? indicatorParameterIndicatorDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Indicator, comments) : Option<SqlKeyword>.Empty,
            hostParameterName
        );
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2IndicatorParameter"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2IndicatorParameter CreateIndicatorParameter(Option<SqlKeyword> indicator, SqlHostParameterName hostParameterName)
    {
        return new Db2IndicatorParameter(indicator, hostParameterName);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2IsValidatedPredicate"/> node.
    /// </summary>
    /// <param name="isValidatedPredicate">text: <c>expr IS [NOT] VALIDATED ...</c></param>
    [ExcludeFromCodeCoverage]
    public Db2IsValidatedPredicate IsValidatedPredicate(SqlExpr expr, bool? not = default, Db2AccordingToClause accordingClause = default, Comments comments = default)
    {
        // The same comments value is passed to IS, NOT and VALIDATED, so each of those tokens
        // receives it. NOT is present only when not, or the default used when it is null, is true.
        // A null according-to clause is wrapped with Option.New rather than passed through as a
        // raw null.
        return CreateIsValidatedPredicate(
            expr,
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Is, comments),
            (not ?? isValidatedPredicateNotDefaultValue) ? SqlEmit.Instance.Keyword(Ansi.Keyword.Not, comments) : Option<SqlKeyword>.Empty,
            Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.VALIDATED, comments),
            Option.New(accordingClause)
        );
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2IsValidatedPredicate"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2IsValidatedPredicate CreateIsValidatedPredicate(SqlExpr expr, SqlKeyword is_, Option<SqlKeyword> not, Db2Keyword vALIDATED, Option<Db2AccordingToClause> accordingClause)
    {
        return new Db2IsValidatedPredicate(expr, is_, not, vALIDATED, accordingClause);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2JsonExistsFunction"/> node.
    /// </summary>
    /// <param name="jsonExistsFunction">text: <c>JSON_EXISTS(jsonExpr [format json|bson] , pathExpression AS path_name on empty|on error)</c></param>
    [ExcludeFromCodeCoverage]
    public Db2JsonExistsFunction JsonExistsFunction(SqlExpr jsonExpr, SqlExpr pathExpression, Db2FormatJsonBson formatNode = default, SqlAsClause asPathName = default, Db2OnErrorClause onErrorNode = default, Comments comments = default)
    {
        // The children are passed in source order: keyword, '(', JSON expression, optional format,
        // ',', path, optional AS name, optional error clause, ')'. The comma is always present
        // because the path expression is required.
        return CreateJsonExistsFunction(
            Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.JSON_EXISTS, comments),
            SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
            jsonExpr,
            Option.New(formatNode),
            SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments),
            pathExpression,
            Option.New(asPathName),
            Option.New(onErrorNode),
            SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments)
        );
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2JsonExistsFunction"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2JsonExistsFunction CreateJsonExistsFunction(Db2Keyword jSON_EXISTS, SqlPunctuator lpar, SqlExpr jsonExpr, Option<Db2FormatJsonBson> formatNode, SqlPunctuator comma, SqlExpr pathExpression, Option<SqlAsClause> asPathName, Option<Db2OnErrorClause> onErrorNode, SqlPunctuator rpar)
    {
        return new Db2JsonExistsFunction(jSON_EXISTS, lpar, jsonExpr, formatNode, comma, pathExpression, asPathName, onErrorNode, rpar);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2OfDynamicType"/> node.
    /// </summary>
    /// <param name="ofDynamicType">text:<c>expr IS NOT OF DYNAMIC TYPE (typeList)</c></param>
    [ExcludeFromCodeCoverage]
    public Db2OfDynamicType OfDynamicType(SqlExpr expr, bool? @is = default, bool? not = default, SqlTypeList typeList = default, Comments comments = default)
    {
        // IS and NOT are each optional and controlled separately, while OF DYNAMIC TYPE is always
        // emitted. When typeList is null, an empty type list is built instead, so the node always
        // holds a list object even if nothing will print between the parentheses.
        return CreateOfDynamicType(
            expr,
            (@is ?? ofDynamicTypeIsDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Is, comments) : Option<SqlKeyword>.Empty,
            (not ?? ofDynamicTypeNotDefaultValue) ? SqlEmit.Instance.Keyword(Ansi.Keyword.Not, comments) : Option<SqlKeyword>.Empty,
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Of, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Dynamic, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Type, comments),
            typeList ?? SqlEmit.Instance.TypeList(null, default)
        );
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2OfDynamicType"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2OfDynamicType CreateOfDynamicType(SqlExpr expr, Option<SqlKeyword> is_, Option<SqlKeyword> not, SqlKeyword of, SqlKeyword dynamic, SqlKeyword type, SqlTypeList typeList)
    {
        return new Db2OfDynamicType(expr, is_, not, of, dynamic, type, typeList);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2OnErrorClause"/> node.
    /// </summary>
    /// <param name="keyword">text: <c>ON ERROR|ON EMPTY|ON MODE</c></param>
    [ExcludeFromCodeCoverage]
    public Db2OnErrorClause OnErrorClause(KeywordOnError keyword, Comments comments = default)
    {
        // The caller's keyword is passed to KeywordOnError, and ON and ERROR are always built
        // alongside it. The same comments value goes to all three tokens.
        return CreateOnErrorClause(Instance.KeywordOnError(keyword, comments), SqlEmit.Instance.Keyword(Ansi.Keyword.On, comments), SqlEmit.Instance.Keyword(Ansi.Keyword.Error, comments));
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2OnErrorClause"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2OnErrorClause CreateOnErrorClause(Db2KeywordOnError keyword, SqlKeyword on, SqlKeyword error)
    {
        return new Db2OnErrorClause(keyword, on, error);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2PreviousValueExpr"/> node.
    /// </summary>
    /// <param name="previousValueExpr">text: <c>PREVIOUS VALUE FOR qualifiedName</c></param>
    [ExcludeFromCodeCoverage]
    public Db2PreviousValueExpr PreviousValueExpr(SqlName qualifedName, Comments comments = default)
    {
        // PREVIOUS comes from the dialect's own keyword set, while VALUE and FOR come from the
        // ANSI set. Each keyword is built through the emitter that owns its enum.
        return CreatePreviousValueExpr(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.PREVIOUS, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Value, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), qualifedName);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2PreviousValueExpr"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2PreviousValueExpr CreatePreviousValueExpr(Db2Keyword pREVIOUS, SqlKeyword value, SqlKeyword for_, SqlName qualifedName)
    {
        return new Db2PreviousValueExpr(pREVIOUS, value, for_, qualifedName);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2RowChangeExpression"/> node.
    /// </summary>
    /// <param name="rowChange">text: <c>ROW CHANGE timestamp-token FOR tableDesignator</c></param>
    [ExcludeFromCodeCoverage]
    public Db2RowChangeExpression RowChangeExpression(Db2TimestampTokenKeyword keyword, SqlName tableDesignator, Comments comments = default)
    {
        // The timestamp token is supplied by the caller as a ready-made node and is placed between
        // CHANGE and FOR. Only ROW, CHANGE and FOR are built here from the comments value.
        return CreateRowChangeExpression(
            SqlEmit.Instance.Keyword(Ansi.Keyword.Row, comments),
            Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.CHANGE, comments),
            keyword,
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments),
            tableDesignator
        );
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2RowChangeExpression"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2RowChangeExpression CreateRowChangeExpression(SqlKeyword row, Db2Keyword cHANGE, Db2TimestampTokenKeyword keyword, SqlKeyword for_, SqlName tableDesignator)
    {
        return new Db2RowChangeExpression(row, cHANGE, keyword, for_, tableDesignator);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2Selectivity"/> node.
    /// </summary>
    /// <param name="selectivity">text: <c>predicate SELECTIVITY literal</c></param>
    [ExcludeFromCodeCoverage]
    public Db2Selectivity Selectivity(SqlExpr expr, SqlLiteralExpr literalExpr, Comments comments = default)
    {
        // The keyword is placed after the predicate and before the literal, which matches the
        // order in the text form.
        return CreateSelectivity(expr, Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.SELECTIVITY, comments), literalExpr);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2Selectivity"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2Selectivity CreateSelectivity(SqlExpr expr, Db2Keyword sELECTIVITY, SqlLiteralExpr literalExpr)
    {
        return new Db2Selectivity(expr, sELECTIVITY, literalExpr);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2TypeStringConstantExpr"/> node.
    /// </summary>
    /// <param name="typeStringConstantExpr">text: <c>SYSTEM | IMPLICIT | EXPLICIT</c></param>
    [ExcludeFromCodeCoverage]
    public Db2TypeStringConstantExpr TypeStringConstantExpr(Db2TypeStringConstant value)
    {
        // This wraps the enum value directly and takes no comments, so the node carries no keyword
        // tokens.
        return CreateTypeStringConstantExpr(value);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2TypeStringConstantExpr"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2TypeStringConstantExpr CreateTypeStringConstantExpr(Db2TypeStringConstant value)
    {
        return new Db2TypeStringConstantExpr(value);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2VariableAttribute"/> node.
    /// </summary>
    /// <param name="variableAttribute">text: <c>varName..attributeName</c></param>
    [ExcludeFromCodeCoverage]
    public Db2VariableAttribute VariableAttribute(SqlIdent variableName, Sequence<Db2AttributeAccess> attributes = null)
    {
        // A null attribute sequence is replaced by the empty sequence, so the node never stores
        // null. With no attributes, the node holds only the variable name.
        return CreateVariableAttribute(variableName, attributes is null ? Sequence<Db2AttributeAccess>.Empty : attributes);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2VariableAttribute"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2VariableAttribute CreateVariableAttribute(SqlIdent variableName, Sequence<Db2AttributeAccess> attributes)
    {
        return new Db2VariableAttribute(variableName, attributes);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2XmlExistsFunction"/> node.
    /// </summary>
    /// <param name="xmlExistsFunction">text: <c>XMLEXISTS(xmlExpr passing)</c></param>
    [ExcludeFromCodeCoverage]
    public Db2XmlExistsFunction XmlExistsFunction(SqlExpr jsonExpr, Db2XmlExistsPassing passingNode = default, Comments comments = default)
    {
        // The expression parameter is placed between '(' and ')' together with an optional PASSING
        // node. The PASSING node is wrapped with Option.New, so calling this without one still
        // produces a complete function node.
        return CreateXmlExistsFunction(
            Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.XMLEXISTS, comments),
            SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
            jsonExpr, Option.New(passingNode),
            SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments)
        );
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2XmlExistsFunction"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2XmlExistsFunction CreateXmlExistsFunction(Db2Keyword xMLEXISTS, SqlPunctuator lpar, SqlExpr jsonExpr, Option<Db2XmlExistsPassing> passingNode, SqlPunctuator rpar)
    {
        return new Db2XmlExistsFunction(xMLEXISTS, lpar, jsonExpr, passingNode, rpar);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2XmlExistsPassing"/> node.
    /// </summary>
    /// <param name="xmlExistsPassing">text: <c>PASSING [BY [REF|VALUE]] (xQueryArgument)*</c></param>
    [ExcludeFromCodeCoverage]
    public Db2XmlExistsPassing XmlExistsPassing(bool? by = default, bool? @ref = default, Sequence<Db2XQueryArgument, SqlComma> arguments = default, Comments comments = default)
    {
        // The PASSING keyword is always emitted, while BY and REF each appear only when their
        // flag, or the class-level default used when the flag is null, is true. A null argument
        // list becomes the empty sequence, so the node never holds a null list and can carry
        // PASSING with no arguments after it.
        return CreateXmlExistsPassing(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Passing, comments),
            (by ?? xmlExistsPassingByDefaultValue) ? SqlEmit.Instance.Keyword(Ansi.Keyword.By, comments) : Option<SqlKeyword>.Empty,
            (@ref ?? xmlExistsPassingRefDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Ref, comments) : Option<SqlKeyword>.Empty,
            arguments is not null ? arguments : Sequence<Db2XQueryArgument, SqlComma>.Empty
         );
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2XmlExistsPassing"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2XmlExistsPassing CreateXmlExistsPassing(SqlKeyword passing, Option<SqlKeyword> by, Option<SqlKeyword> ref_, Sequence<Db2XQueryArgument, SqlComma> arguments)
    {
        return new Db2XmlExistsPassing(passing, by, ref_, arguments);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2XmlSchemaIdName"/> node.
    /// </summary>
    /// <param name="xmlSchemaIdName">text: <c>ID db2-name</c></param>
    [ExcludeFromCodeCoverage]
    public Db2XmlSchemaIdName XmlSchemaIdName(SqlName value, Comments comments = default)
    {
        // Only the ID keyword is built here; the name is stored as the caller gives it.
        return CreateXmlSchemaIdName(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.ID, comments), value);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2XmlSchemaIdName"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2XmlSchemaIdName CreateXmlSchemaIdName(Db2Keyword iD, SqlName value)
    {
        return new Db2XmlSchemaIdName(iD, value);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2XmlSchemaNoNamespace"/> node.
    /// </summary>
    /// <param name="xmlSchemaNoNamespace">text: <c>NO NAMESPACE</c></param>
    [ExcludeFromCodeCoverage]
    public Db2XmlSchemaNoNamespace XmlSchemaNoNamespace(Comments comments = default)
    {
        // NO is taken from the ANSI keyword set and NAMESPACE from the dialect set.
        return CreateXmlSchemaNoNamespace(SqlEmit.Instance.Keyword(Ansi.Keyword.No, comments), Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.NAMESPACE, comments));
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2XmlSchemaNoNamespace"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2XmlSchemaNoNamespace CreateXmlSchemaNoNamespace(SqlKeyword no, Db2Keyword nAMESPACE)
    {
        return new Db2XmlSchemaNoNamespace(no, nAMESPACE);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2XmlSchemaUriLocationValue"/> node.
    /// </summary>
    /// <param name="xmlSchemaUriLocationValue">text: <c>LOCATION value</c></param>
    [ExcludeFromCodeCoverage]
    public Db2XmlSchemaUriLocationValue XmlSchemaUriLocationValue(Db2UriLocationKeyword keyword, SqlLiteralExpr value)
    {
        // Both children are passed through unchanged and no tokens are built, so no comments
        // parameter is needed.
        return CreateXmlSchemaUriLocationValue(keyword, value);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2XmlSchemaUriLocationValue"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2XmlSchemaUriLocationValue CreateXmlSchemaUriLocationValue(Db2UriLocationKeyword keyword, SqlLiteralExpr value)
    {
        return new Db2XmlSchemaUriLocationValue(keyword, value);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2XmlSchemaUriNoNamespaceLocation"/> node.
    /// </summary>
    /// <param name="XmlSchemaUriNoNamespaceLocation">text: <c>uri-location-specifier no-namespace-location-specifier</c></param>
    [ExcludeFromCodeCoverage]
    public Db2XmlSchemaUriNoNamespaceLocation XmlSchemaUriNoNamespaceLocation(Db2XmlSchemaElement value, Db2XmlSchemaUriLocationValue locationValue = null)
    {
        // The location value is optional and is wrapped with Option.New. Omitting it leaves only
        // the schema element in the node.
        return CreateXmlSchemaUriNoNamespaceLocation(value, Option.New(locationValue));
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2XmlSchemaUriNoNamespaceLocation"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2XmlSchemaUriNoNamespaceLocation CreateXmlSchemaUriNoNamespaceLocation(Db2XmlSchemaElement value, Option<Db2XmlSchemaUriLocationValue> locationValue)
    {
        return new Db2XmlSchemaUriNoNamespaceLocation(value, locationValue);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2XQueryArgument"/> node.
    /// </summary>
    /// <param name="xQueryArgument">text: <c>valueExpression AS [BY [VALUE|REF]] identifier</c></param>
    [ExcludeFromCodeCoverage]
    public Db2XQueryArgument XQueryArgument(SqlExpr valueExpression, SqlName identifier, bool? by = default, bool? @ref = default, Comments comments = default)
    {
        // The arguments go to the node in the order value expression, AS, identifier, BY, REF.
        // That order differs from the call's parameter order, so keep it in step with the
        // Db2XQueryArgument constructor. BY and REF are decided separately, so a caller can get
        // REF without BY or BY without REF.
        return CreateXQueryArgument(
            valueExpression,
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments),
            identifier,
            (by ?? xQueryArgumentByDefaultValue) ? SqlEmit.Instance.Keyword(Ansi.Keyword.By, comments) : Option<SqlKeyword>.Empty,
            (@ref ?? xQueryArgumentRefDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Ref, comments) : Option<SqlKeyword>.Empty
        );
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2XQueryArgument"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2XQueryArgument CreateXQueryArgument(SqlExpr valueExpression, SqlKeyword as_, SqlName identifier, Option<SqlKeyword> by, Option<SqlKeyword> ref_)
    {
        return new Db2XQueryArgument(valueExpression, as_, identifier, by, ref_);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2ClientKeyword"/> node.
    /// </summary>
    /// <param name="clientKeyword">text: <c>CLIENT keyword</c></param>
    [ExcludeFromCodeCoverage]
    public Db2ClientKeyword ClientKeyword(Db2ClientKeywordValue keyword, Comments comments = default)
    {
        // The value node is supplied by the caller, so only CLIENT is built here.
        return CreateClientKeyword(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.CLIENT, comments), keyword);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2ClientKeyword"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2ClientKeyword CreateClientKeyword(Db2Keyword cLIENT, Db2ClientKeywordValue keyword)
    {
        return new Db2ClientKeyword(cLIENT, keyword);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2CurrentClientKeyword"/> node.
    /// </summary>
    /// <param name="currentClientKeyword">text: <c>CURRENT CLIENT keyword</c></param>
    [ExcludeFromCodeCoverage]
    public Db2CurrentClientKeyword CurrentClientKeyword(Db2CurrentClientKeywordValue keyword, Comments comments = default)
    {
        // The value node is supplied by the caller, so only CURRENT is built here.
        return CreateCurrentClientKeyword(SqlEmit.Instance.Keyword(Ansi.Keyword.Current, comments), keyword);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2CurrentClientKeyword"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2CurrentClientKeyword CreateCurrentClientKeyword(SqlKeyword current, Db2CurrentClientKeywordValue keyword)
    {
        return new Db2CurrentClientKeyword(current, keyword);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2CurrentDbpartitionnum"/> node.
    /// </summary>
    /// <param name="currentDbpartitionnum">text: <c>CURRENT DBPARTITIONNUM</c></param>
    [ExcludeFromCodeCoverage]
    public Db2CurrentDbpartitionnum CurrentDbpartitionnum(Comments comments = default)
    {
        // CURRENT is taken from the ANSI set and DBPARTITIONNUM from the dialect set.
        return CreateCurrentDbpartitionnum(SqlEmit.Instance.Keyword(Ansi.Keyword.Current, comments), Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.DBPARTITIONNUM, comments));
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2CurrentDbpartitionnum"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2CurrentDbpartitionnum CreateCurrentDbpartitionnum(SqlKeyword current, Db2Keyword dBPARTITIONNUM)
    {
        return new Db2CurrentDbpartitionnum(current, dBPARTITIONNUM);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2CurrentDecfloatRoundingMode"/> node.
    /// </summary>
    /// <param name="currentDecfloatRoundingMode">text: <c>CURRENT DECFLOAT ROUNDING MODE</c></param>
    [ExcludeFromCodeCoverage]
    public Db2CurrentDecfloatRoundingMode CurrentDecfloatRoundingMode(Comments comments = default)
    {
        // CURRENT and DECFLOAT come from the ANSI keyword set, and ROUNDING and MODE come from the
        // dialect set. The four keywords are passed in the order they are written.
        return CreateCurrentDecfloatRoundingMode(
            SqlEmit.Instance.Keyword(Ansi.Keyword.Current, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Decfloat, comments),
            Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.ROUNDING, comments),
            Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.MODE, comments)
        );
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2CurrentDecfloatRoundingMode"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2CurrentDecfloatRoundingMode CreateCurrentDecfloatRoundingMode(SqlKeyword current, SqlKeyword decfloat, Db2Keyword rOUNDING, Db2Keyword mODE)
    {
        return new Db2CurrentDecfloatRoundingMode(current, decfloat, rOUNDING, mODE);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2CurrentDefaultTransformGroup"/> node.
    /// </summary>
    /// <param name="currentDefaultTransformGroup">text: <c>CURRENT DEFAULT TRANSFORM GROUP</c></param>
    [ExcludeFromCodeCoverage]
    public Db2CurrentDefaultTransformGroup CurrentDefaultTransformGroup(Comments comments = default)
    {
        // All four keywords of this register come from the ANSI set.
        return CreateCurrentDefaultTransformGroup(
            SqlEmit.Instance.Keyword(Ansi.Keyword.Current, comments),
            SqlEmit.Instance.Keyword(Ansi.Keyword.Default, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Transform, comments),
            SqlEmit.Instance.Keyword(Ansi.Keyword.Group, comments)
        );
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2CurrentDefaultTransformGroup"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2CurrentDefaultTransformGroup CreateCurrentDefaultTransformGroup(SqlKeyword current, SqlKeyword default_, SqlKeyword transform, SqlKeyword group)
    {
        return new Db2CurrentDefaultTransformGroup(current, default_, transform, group);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2CurrentDegree"/> node.
    /// </summary>
    /// <param name="currentDegree">text: <c>CURRENT DEGREE</c></param>
    [ExcludeFromCodeCoverage]
    public Db2CurrentDegree CurrentDegree(Comments comments = default)
    {
        // CURRENT is taken from the ANSI set and DEGREE from the dialect set.
        return CreateCurrentDegree(SqlEmit.Instance.Keyword(Ansi.Keyword.Current, comments), Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.DEGREE, comments));
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2CurrentDegree"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2CurrentDegree CreateCurrentDegree(SqlKeyword current, Db2Keyword dEGREE)
    {
        return new Db2CurrentDegree(current, dEGREE);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2CurrentExplainMode"/> node.
    /// </summary>
    /// <param name="currentExplainMode">text: <c>CURRENT EXPLAIN MODE</c></param>
    [ExcludeFromCodeCoverage]
    public Db2CurrentExplainMode CurrentExplainMode(Comments comments = default)
    {
        // EXPLAIN and MODE are dialect keywords and are built after CURRENT, in the order they are
        // written.
        return CreateCurrentExplainMode(SqlEmit.Instance.Keyword(Ansi.Keyword.Current, comments), Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.EXPLAIN, comments), Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.MODE, comments));
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2CurrentExplainMode"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2CurrentExplainMode CreateCurrentExplainMode(SqlKeyword current, Db2Keyword eXPLAIN, Db2Keyword mODE)
    {
        return new Db2CurrentExplainMode(current, eXPLAIN, mODE);
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2CurrentExplainSnapshot"/> node.
    /// </summary>
    /// <param name="currentExplainSnapshot">text: <c>CURRENT EXPLAIN SNAPSHOT</c></param>
    [ExcludeFromCodeCoverage]
    public Db2CurrentExplainSnapshot CurrentExplainSnapshot(Comments comments = default)
    {
        // EXPLAIN and SNAPSHOT are dialect keywords and are built after CURRENT, in the order they
        // are written.
        return CreateCurrentExplainSnapshot(SqlEmit.Instance.Keyword(Ansi.Keyword.Current, comments), Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.EXPLAIN, comments), Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.SNAPSHOT, comments));
    }

    /// <summary>
    /// Creates a <see cref="Miberia.DB2.Sql.Ast.Db2CurrentExplainSnapshot"/> node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2CurrentExplainSnapshot CreateCurrentExplainSnapshot(SqlKeyword current, Db2Keyword eXPLAIN, Db2Keyword sNAPSHOT)
    {
        return new Db2CurrentExplainSnapshot(current, eXPLAIN, sNAPSHOT);
    }
}
