using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Building-block emitters shared by the T-SQL XML translations, keeping the VARIANT-map contract
/// (the element text under a <c>$</c> key, the element tag under a <c>@</c> key) in one place.
/// </summary>
public static class TSqlXmlNodeEmit
{
    /// <summary>Key of the text chunk of an element VARIANT map.</summary>
    public const string ElementTextKey = "$";

    /// <summary>Key of the tag string of an element VARIANT map.</summary>
    public const string ElementTagKey = "@";

    /// <summary>The anonymous parameter of every emitted element-filter lambda.</summary>
    public const string FilterLambdaParameter = "e";

    private static SqlEmit Sql => SqlEmit.Instance;

    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>Builds <c>NAME(argument, ...)</c> - a plain function call with positional arguments.</summary>
    public static SqlExpr Function(string functionName, params SqlExpr[] arguments)
    {
        var argumentListElements = new List<SqlArgumentBase>();
        foreach (var argument in arguments)
        {
            argumentListElements.Add(Sql.Argument(argument));
        }

        return Sql.FunctionExpr(Sql.SingleNameExpr(functionName), Sql.ArgumentList(argumentListElements));
    }

    /// <summary>Builds <c>node["key"]</c> - the value one VARIANT-map key holds.</summary>
    public static SqlExpr KeyAccess(SqlExpr node, string key)
    {
        // The key is emitted double-quoted, so "$" and "@" survive as identifiers.
        return Sf.SemiStructuredAccessExpression(node, Sql.SimpleName(Sql.Ident($"\"{key}\"")));
    }

    /// <summary>Builds the element's children array - <c>node["$"]::ARRAY</c>.</summary>
    public static SqlExpr ChildrenArray(SqlExpr node)
    {
        // The children sit under the text key: an element's "$" value holds its child array.
        return Sql.ExplicitCast(KeyAccess(node, ElementTextKey), Sf.ArrayType());
    }

    /// <summary>Builds <c>readTag::STRING = elementTag</c>.</summary>
    public static SqlExpr TagMatches(SqlExpr readTag, string elementTag)
    {
        // The tag is cast to STRING before comparing, so a VARIANT tag compares as text and not as
        // a VARIANT.
        return Sql.Eql(Sql.ExplicitCast(readTag, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.STRING))), Sql.LiteralExpr(elementTag));
    }

    /// <summary>Builds <c>GET(node, '@')::STRING = elementTag</c> - the element's tag equals the given one.</summary>
    public static SqlExpr NodeTagMatches(SqlExpr node, string elementTag)
    {
        return TagMatches(Function("GET", node, Sql.LiteralExpr(ElementTagKey)), elementTag);
    }

    /// <summary>Builds the element-filter lambda's bare <c>e</c> argument.</summary>
    public static SqlExpr LambdaParameterExpr()
    {
        return Sql.SingleNameExpr(FilterLambdaParameter);
    }

    /// <summary>Builds <c>GET(e, '@')::STRING = elementTag</c> - the filter condition for one element tag.</summary>
    public static SqlExpr LambdaTagMatches(string elementTag)
    {
        return NodeTagMatches(LambdaParameterExpr(), elementTag);
    }

    /// <summary>Builds <c>FILTER(array, e -&gt; GET(e, '@')::STRING = elementTag)</c>.</summary>
    public static SqlExpr FilterByElementTag(SqlExpr array, string elementTag)
    {
        // The lambda parameter is always "e", so a body built elsewhere must reference that same
        // name.
        return FilterByLambdaBody(array, LambdaTagMatches(elementTag));
    }

    /// <summary>Builds <c>FILTER(array, e -&gt; body)</c> - any condition an anonymous element can satisfy.</summary>
    public static SqlExpr FilterByLambdaBody(SqlExpr array, SqlExpr lambdaBody)
    {
        var lambda = Sf.LambdaArrowExpression(Sql.SingleNameExpr(FilterLambdaParameter), lambdaBody);
        return Function("FILTER", array, lambda);
    }

    /// <summary>Builds <c>IFF(condition, when-true, when-false)</c>.</summary>
    public static SqlExpr Iff(SqlExpr condition, SqlExpr whenTrue, SqlExpr whenFalse)
    {
        return Function("IFF", condition, whenTrue, whenFalse);
    }

    /// <summary>
    /// Builds <c>IFF(GET(receiver, '@')::STRING = rootTag, children, ARRAY_CONSTRUCT())</c> - the children
    /// only when the receiver's tag is the given root tag.
    /// </summary>
    public static SqlExpr GuardChildrenByRoot(SqlExpr receiver, string rootTag, SqlExpr children)
    {
        // A receiver with another root tag yields an empty array, so flattening it produces no
        // rows instead of failing.
        return Iff(NodeTagMatches(receiver, rootTag), children, Function("ARRAY_CONSTRUCT"));
    }

    /// <summary>
    /// Builds <c>IFF(GET(node, '@')::STRING = rootTag, node, NULL)</c> - the node only when its tag is the
    /// given root tag, so every later XMLGET on a node with another tag returns NULL.
    /// </summary>
    public static SqlExpr NullUnlessTagMatches(SqlExpr node, string rootTag)
    {
        return Iff(NodeTagMatches(node, rootTag), node, Sql.LiteralExpr(SqlLiteral.Null));
    }
}
