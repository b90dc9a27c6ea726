using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Emits the <c>nodes()</c> derived-table shape: a lateral subquery that wraps the receiver value, flattens
/// it once per XPath step keeping only the elements whose tag matches the step, and selects the last
/// step's value under the shred column name. A leading descendant step flattens recursively and tests the
/// tag in the WHERE clause instead.
/// </summary>
public static class TSqlXmlNodesDerivedTableEmit
{
    // FLATTEN's INPUT parameter and the RECURSIVE flag of its descendant passes.
    private const string InputArgument = "input";
    private const string RecursiveArgument = "RECURSIVE";
    private const string TrueLiteral = "TRUE";

    // Alias prefix of the flattening passes, numbered from 1.
    private const string StepAliasPrefix = "f";

    // Strips a namespace prefix: everything up to and including the first colon.
    private const string NamespacePrefixPattern = "^[^:]*:";

    private const string FlattenFunctionName = "FLATTEN";
    private const string ElementValueColumn = "value";
    private const string ReceiverDerivedAlias = "r";

    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Builds the lateral derived table over <paramref name="variableReference"/> that flattens the path's
    /// steps and yields the selected elements as the <paramref name="columnName"/> column under
    /// <paramref name="correlationName"/>.
    /// </summary>
    public static SqlTableReference BuildDerivedTable(TSqlXmlNodesDerivedPath path, SqlExpr variableReference, string columnName, string correlationName)
    {
        var factor = BuildMaterializedValue(variableReference);
        var flattenElements = new List<SqlFromElement> { factor };
        SqlExpr condition = null;
        // Each step reads the previous step's value, and the first reads the receiver's value
        // column.
        var inputExpression = MemberAccess(ReceiverDerivedAlias, ElementValueColumn);

        for (var stepIndex = 0; stepIndex < path.Steps.Count; stepIndex++)
        {
            var nameTest = path.Steps[stepIndex];
            // For example, three steps take the aliases f1, f2 and f3.
            var tableAlias = $"{StepAliasPrefix}{stepIndex + 1}";
            List<SqlArgumentBase> flattenArguments;
            // A recursive FLATTEN yields every nested value, so its tag is tested afterwards in
            // WHERE and not by FILTER on its input.
            if (stepIndex == 0 && path.StartsWithDescendant)
            {
                // FLATTEN(input => ARRAY_CONSTRUCT(receiver), RECURSIVE => TRUE), the tag tested in the WHERE clause.
                flattenArguments =
                [
                    Sql.NamedArgument(Sql.SimpleName(InputArgument), TSqlXmlNodeEmit.Function("ARRAY_CONSTRUCT", inputExpression)),
                    Sql.NamedArgument(Sql.SimpleName(RecursiveArgument), Sql.SingleNameExpr(TrueLiteral)),
                ];
                // Only one step can lead with "//", so at most one condition is ever set and
                // nothing needs combining.
                condition = NameTestMatches(MemberAccess(tableAlias, ElementValueColumn), nameTest);
            }
            else
            {
                SqlExpr input;
                if (stepIndex == 0)
                {
                    // The first step wraps the receiver itself as a one-element array; the compact
                    // form leaves out a NULL receiver, so no rows come out.
                    input = TSqlXmlNodeEmit.Function("ARRAY_CONSTRUCT_COMPACT", inputExpression);
                }
                else
                {
                    // Later steps descend into the previous element's children.
                    input = ChildrenArray(inputExpression);
                }

                flattenArguments = [Sql.NamedArgument(Sql.SimpleName(InputArgument), FilterByNameTest(input, nameTest))];
            }

            var tableReference = Sql.TableValuedFunctionCall(Sql.SimpleName(FlattenFunctionName), Sql.ArgumentList(flattenArguments), new List<ISqlTableFactorOption>());
            flattenElements.Add(Lateral(tableReference, tableAlias, true));
            // After the loop this points at the last step's value, which becomes the selected
            // column.
            inputExpression = MemberAccess(tableAlias, ElementValueColumn);
        }

        var selectItem = Sql.ExprAlias(inputExpression, Sql.AsClause(Sql.SimpleName(columnName), true));
        var selectBodyClauses = new List<SqlSelectBodyClause>
        {
            Sql.FromClause(true, flattenElements),
        };
        if (condition != null)
        {
            selectBodyClauses.Add(Sql.WhereClause(condition));
        }

        var selectBody = Sql.SelectBody(null, new List<SqlExpr> { selectItem }, selectBodyClauses);
        var subQuery = Sql.Select(selectBody);
        // The subquery is not lateral itself; it takes the caller's correlation name.
        return Lateral(Sql.SubQuery(subQuery, true, true), correlationName, false);
    }

    /// <summary>Builds <c>TO_ARRAY(node["$"])</c> - the children of a flattened element.</summary>
    public static SqlExpr ChildrenArray(SqlExpr node)
    {
        // TO_ARRAY wraps a single child that is not an array, so one child and many children
        // flatten alike.
        return TSqlXmlNodeEmit.Function("TO_ARRAY", TSqlXmlNodeEmit.KeyAccess(node, TSqlXmlNodeEmit.ElementTextKey));
    }

    /// <summary>Builds <c>FILTER(array, e -&gt; ...)</c> keeping the elements that pass the name test.</summary>
    public static SqlExpr FilterByNameTest(SqlExpr array, TSqlXmlNameTest nameTest)
    {
        return TSqlXmlNodeEmit.FilterByLambdaBody(array, NameTestMatches(TSqlXmlNodeEmit.LambdaParameterExpr(), nameTest));
    }

    /// <summary>
    /// Builds the tag test of one step over an element VARIANT node: the <c>@</c> tag compared literally, or,
    /// for the any-namespace wildcard, with its namespace prefix stripped.
    /// </summary>
    public static SqlExpr NameTestMatches(SqlExpr node, TSqlXmlNameTest nameTest)
    {
        if (!nameTest.IsAnyNamespace)
        {
            return TSqlXmlNodeEmit.NodeTagMatches(node, nameTest.LocalName);
        }

        // The tag is cast to STRING first so REGEXP_REPLACE works on text.
        var tag = Sql.ExplicitCast(TSqlXmlNodeEmit.Function("GET", node, Sql.LiteralExpr(TSqlXmlNodeEmit.ElementTagKey)), Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.STRING)));
        // Only the first "prefix:" is removed; an unprefixed tag is left unchanged and still
        // compared.
        var matched = TSqlXmlNodeEmit.Function("REGEXP_REPLACE", tag, Sql.LiteralExpr(NamespacePrefixPattern), Sql.LiteralExpr(string.Empty));
        return Sql.Eql(matched, Sql.LiteralExpr(nameTest.LocalName));
    }

    /// <summary>Selects the receiver as the <c>value</c> column behind the <c>r</c> derived alias.</summary>
    private static SqlTableReference BuildMaterializedValue(SqlExpr value)
    {
        var selectItem = Sql.ExprAlias(value, Sql.AsClause(Sql.SimpleName(ElementValueColumn), true));
        var selectBody = Sql.SelectBody(null, new List<SqlExpr> { selectItem }, null);
        var subQuery = Sql.Select(selectBody);
        var castedSubquery = Sql.SubQuery(subQuery, true, true);
        // Later FLATTEN passes read r.value, so this alias must match ReceiverDerivedAlias.
        return Lateral(castedSubquery, ReceiverDerivedAlias, false);
    }

    /// <summary>Builds a table factor under its correlation name, optionally LATERAL.</summary>
    private static SqlTableReference Lateral(ISqlDerivedTableItem item, string alias, bool lateral)
    {
        var correlationName = Sql.AsCorrelationName(false, Sql.SimpleName(alias));
        return Sql.LateralTableFactor(item, lateral, TableFactorOptionEmitter.CreateSequence(new ISqlTableFactorOption[] { correlationName }));
    }

    /// <summary>Builds <c>qualifier.member</c>.</summary>
    private static SqlExpr MemberAccess(string qualifier, string member)
    {
        return Sql.QualifiedNameExpr(Sql.SingleNameExpr(qualifier), Sql.SingleNameExpr(member));
    }
}
