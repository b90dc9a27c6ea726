/*
 * Turns a namespace-aware XML path into a call to a Snowflake SQL function, and builds the CREATE
 * OR REPLACE statement that defines that function. The function walks the parsed document one step
 * at a time. At each step it keeps child elements whose resolved namespace URI and local name
 * match. Prefixes resolve against xmlns declarations inherited from ancestors, and the xml prefix
 * maps to its fixed namespace. An unprefixed name with no default namespace gets an empty URI.
 * Call and CreateHelper must agree on the DOC, STEPS, ATTR argument order.
 */
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Snowflake helper used by XML namespace path metadata calls.
/// </summary>
public static class TSqlXmlNamespacePathHelper
{
    /// <summary>Gets the helper name emitted by metadata calls.</summary>
    public const string HelperName = "SSC_XML_NS_PATH";

    /// <summary>
    /// Snowflake Scripting body of the helper function.
    /// </summary>
    private const string HelperBody = @"
DECLARE
  lvl ARRAY;
  nxt ARRAY;
  kids ARRAY;
  keys ARRAY;
  n VARCHAR;
  c VARCHAR;
  s OBJECT;
  e OBJECT;
  k VARCHAR;
  t VARCHAR;
  p VARCHAR;
  u VARCHAR;
  want INTEGER;
  seen INTEGER;
BEGIN
  IF (DOC IS NULL) THEN
    RETURN NULL;
  END IF;
  lvl := ARRAY_CONSTRUCT(ARRAY_CONSTRUCT(NULL, OBJECT_CONSTRUCT()));
  FOR i IN 0 TO ARRAY_SIZE(STEPS) - 1 DO
    nxt := ARRAY_CONSTRUCT();
    want := STEPS[i][2]::INTEGER;
    FOR j IN 0 TO ARRAY_SIZE(lvl) - 1 DO
      n := lvl[j][0]::VARCHAR;
      s := lvl[j][1]::OBJECT;
      IF (n IS NULL) THEN
        kids := ARRAY_CONSTRUCT(TO_VARCHAR(PARSE_XML(DOC)));
      ELSEIF (IS_ARRAY(GET(PARSE_XML(n), '$'))) THEN
        kids := ARRAY_CONSTRUCT();
        FOR m IN 0 TO ARRAY_SIZE(GET(PARSE_XML(n), '$')) - 1 DO
          IF (TYPEOF(GET(PARSE_XML(n), '$')[m]) = 'XML') THEN
            kids := ARRAY_APPEND(kids, TO_VARCHAR(GET(PARSE_XML(n), '$')[m]));
          END IF;
        END FOR;
      ELSEIF (TYPEOF(GET(PARSE_XML(n), '$')) = 'XML') THEN
        kids := ARRAY_CONSTRUCT(TO_VARCHAR(GET(PARSE_XML(n), '$')));
      ELSE
        kids := ARRAY_CONSTRUCT();
      END IF;
      seen := 0;
      FOR m IN 0 TO ARRAY_SIZE(kids) - 1 DO
        c := kids[m]::VARCHAR;
        e := s;
        keys := OBJECT_KEYS(PARSE_XML(c));
        FOR q IN 0 TO ARRAY_SIZE(keys) - 1 DO
          k := keys[q]::VARCHAR;
          IF (k = '@xmlns') THEN
            e := OBJECT_INSERT(e, ':', GET(PARSE_XML(c), k)::VARCHAR, TRUE);
          ELSEIF (STARTSWITH(k, '@xmlns:')) THEN
            e := OBJECT_INSERT(e, SUBSTR(k, 8) || ':', GET(PARSE_XML(c), k)::VARCHAR, TRUE);
          END IF;
        END FOR;
        t := GET(PARSE_XML(c), '@')::VARCHAR;
        p := '';
        IF (POSITION(':' IN t) > 0) THEN
          p := LEFT(t, POSITION(':' IN t) - 1);
          t := SUBSTR(t, POSITION(':' IN t) + 1);
        END IF;
        IF (p = 'xml') THEN
          u := 'http://www.w3.org/XML/1998/namespace';
        ELSE
          u := GET(e, p || ':')::VARCHAR;
        END IF;
        IF (u IS NULL AND p = '') THEN
          u := '';
        END IF;
        IF (u = STEPS[i][0]::VARCHAR AND t = STEPS[i][1]::VARCHAR) THEN
          IF (want < 0 OR seen = want) THEN
            nxt := ARRAY_APPEND(nxt, ARRAY_CONSTRUCT(c, e));
          END IF;
          seen := seen + 1;
        END IF;
      END FOR;
    END FOR;
    lvl := nxt;
  END FOR;
  FOR j IN 0 TO ARRAY_SIZE(lvl) - 1 DO
    IF (ATTR IS NULL OR GET(PARSE_XML(lvl[j][0]::VARCHAR), ATTR) IS NOT NULL) THEN
      RETURN lvl[j][0]::VARCHAR;
    END IF;
  END FOR;
  RETURN NULL;
END;
";

    /// <summary>
    /// Shorthand for the shared SqlEmit instance that builds expressions, names and declarations.
    /// </summary>
    private static SqlEmit Sql
    {
        get { return SqlEmit.Instance; }
    }

    /// <summary>
    /// Shorthand for the shared SfEmit instance that supplies Snowflake types and the function
    /// statement.
    /// </summary>
    private static SfEmit Sf
    {
        get { return SfEmit.Instance; }
    }

    /// <summary>Creates a call to the Snowflake helper function.</summary>
    public static SqlExpr Call(SqlExpr documentText, TSqlXmlNamespacedPath path)
    {
        // Each step becomes ARRAY_CONSTRUCT(uri, localName, instance), which the helper reads as
        // STEPS[i][0], [1] and [2]. An instance below zero keeps every match. Otherwise only the
        // match at that zero-based position under each parent is kept, so instance 1 keeps the
        // second matching child of each parent.
        var steps = path.Steps
            .Select(s => TSqlXmlNodeEmit.Function(
                "ARRAY_CONSTRUCT",
                Sql.LiteralExpr((SqlLiteral)s.Uri),
                Sql.LiteralExpr((SqlLiteral)s.LocalName),
                Sql.LiteralExpr((SqlLiteral)s.Instance)))
            .ToArray();
        // With SQL NULL, the helper returns the first node reached by the last step. With a name,
        // it returns the first such node where GET with that key on the parsed node is not NULL.
        var attr = path.AttributeName == null
            ? Sql.LiteralExpr(SqlLiteral.Null)
            : Sql.LiteralExpr((SqlLiteral)path.AttributeName);
        // Yields the matched node as XML text, or NULL when the document is NULL or nothing
        // matches.
        return TSqlXmlNodeEmit.Function(HelperName, documentText, TSqlXmlNodeEmit.Function("ARRAY_CONSTRUCT", steps), attr);
    }

    /// <summary>Creates the helper function statement.</summary>
    public static ISqlStatement CreateHelper()
    {
        // HelperBody refers to DOC, STEPS and ATTR by name, so renaming a parameter here means
        // editing the body too.
        var parameters = new[] {
            Sql.ParameterDeclarationValue(Sf.StringType(), name: Sql.SimpleName("DOC")),
            Sql.ParameterDeclarationValue(Sf.ArrayType(), name: Sql.SimpleName("STEPS")),
            Sql.ParameterDeclarationValue(Sf.StringType(), name: Sql.SimpleName("ATTR"))
        };
        // OR REPLACE lets the statement run again when the function already exists.
        return Sf.CreateFunction(
            Sql.CreateFunctionStart(new SqlStartOption[] { Sql.OrReplace() }),
            Sql.SimpleName(HelperName),
            Sql.ParameterList(true, parameters, true),
            Sql.ReturnsClause(Sql.ReturnsDataType(Sf.StringType())),
            new ISqlRoutineCharacteristic[] { Sql.LanguageClause(Sf.SpecificLanguague(Sf.LanguagueNameKeyword(Miberia.SnowFlake.Sql.Ast.LanguageName.SQL))) },
            null, null, null, Sf.AsStringBody(Sf.ProcedureBodyString(HelperBody)));
    }
}
