/*
 * Rewrites the T-SQL XML `modify()` call `insert attribute ... into (/Root)[1]` as Snowflake SQL
 * that edits the document held in the variable. TryMatch accepts exactly one string-literal
 * argument that matches one of two anchored patterns, and records the variable, root name, root
 * namespace, attribute name and value. BuildStatement then emits a block that raises a declared
 * exception when the variable is NULL and otherwise assigns it a scalar subquery from
 * BuildRendering. That query runs PARSE_XML on the variable, edits the object with OBJECT_INSERT
 * only when the root's local name and namespace match, and turns the result back into text with
 * TO_VARCHAR.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.XML;

/// <summary>
/// Recognizes only full-expression root-level <c>insert ... into (/Root)[1]</c> invocations
/// whose constructor grammar has been explicitly admitted.
/// </summary>
public static class TSqlXmlModifyInsertAttributeIdiom
{
    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;
    private static TSqlEmit TSql => TSqlEmit.Instance;

    public const string XmlSchemaInstanceNamespace = "http://www.w3.org/2001/XMLSchema-instance";
    private const string XsiPrefix = "xsi";
    private const string GeneratedPrefixStem = "p";
    private const string ReservedNamePrefix = "xml";
    private const string SchemaLocationAttribute = "schemaLocation";
    /// <summary>
    /// In the object that PARSE_XML builds, the "@" key holds the element name, and each attribute
    /// is stored under "@" followed by its name.
    /// </summary>
    private const string ElementNameKey = "@";
    private const string AttributeKeyPrefix = "@";
    private const string DefaultNamespaceKey = "@xmlns";
    private const string PrefixBindingKeyPrefix = "@xmlns:";
    private const string PrefixSeparator = ":";
    private const string NoNamespace = "";
    private const string NullText = "NULL";
    private const string DocumentColumn = "doc";
    private const string XsiPrefixColumn = "xsi_prefix";
    private const string GeneratedPrefixColumn = "generated_prefix";
    private const string KeyAlias = "k";
    /// <summary>
    /// A name starts with a letter or underscore. It cannot contain a colon, so prefix and local
    /// name are captured as separate groups.
    /// </summary>
    private const string Name = @"[A-Za-z_][A-Za-z0-9_.\-]*";
    /// <summary>
    /// The URI class covers printable non-space ASCII minus quotes, ampersand, angle brackets,
    /// backslash and braces, so a captured URI needs no unescaping.
    /// </summary>
    private const string Uri = @"[\x21-\x7E-[""&'<>\\{}]]+";
    /// <summary>
    /// The same set as the URI class, except that spaces are also allowed, so a value such as
    /// "urn:x a.xsd" matches.
    /// </summary>
    private const string Value = @"[\x20-\x7E-[""&'<>\\{}]]+";

    /// <summary>
    /// The attribute name is fixed as xsi:schemaLocation. Both the parenthesized and bare
    /// constructor forms capture the same named "value" group.
    /// </summary>
    private const string PrefixedConstructor =
        @"(?:\(\s*attribute\s+xsi:schemaLocation\s*\{\s*""(?<value>" + Value + @")""\s*\}\s*\)|" +
        @"attribute\s+xsi:schemaLocation\s*\{\s*""(?<value>" + Value + @")""\s*\})";

    private const string UnprefixedConstructor =
        @"(?:\(\s*attribute\s+(?<attribute>" + Name + @")\s*\{\s*""(?<value>" + Value + @")""\s*\}\s*\)|" +
        @"attribute\s+(?<attribute>" + Name + @")\s*\{\s*""(?<value>" + Value + @")""\s*\})";

    /// <summary>
    /// The match is anchored at both ends and needs the namespace declaration first, an optional
    /// leading slash and a literal [1]. For example, `declare namespace ns="urn:x"; insert
    /// attribute xsi:schemaLocation {"urn:x a.xsd"} into (/ns:Root)[1]` gives prefix ns, rootPrefix
    /// ns, uri urn:x and value "urn:x a.xsd".
    /// </summary>
    private static readonly Regex PrefixedRootInsert = new(
        @"^\s*declare\s+namespace\s+(?<prefix>" + Name + @")\s*=\s*""(?<uri>" + Uri + @")""\s*;\s*" +
        @"insert\s*" + PrefixedConstructor + @"\s*into\s*\(\s*/?(?<rootPrefix>" + Name + @"):(?<root>" + Name + @")\s*\)\s*\[\s*1\s*\]\s*$",
        RegexOptions.Compiled | RegexOptions.ExplicitCapture);

    /// <summary>
    /// For example, `insert attribute id {"7"} into (/Root)[1]` gives root Root, attribute id and
    /// value 7. ExplicitCapture keeps only the named groups.
    /// </summary>
    private static readonly Regex UnprefixedRootInsert = new(
        @"^\s*insert\s*" + UnprefixedConstructor + @"\s*into\s*\(\s*/?(?<root>" + Name + @")\s*\)\s*\[\s*1\s*\]\s*$",
        RegexOptions.Compiled | RegexOptions.ExplicitCapture);

    public static bool TryMatch(
        TSqlSetVariableMethod node,
        [NotNullWhen(true)] out TSqlXmlInsertAttributeMutation? mutation
    )
    {
        // The out value is cleared first, so every false return leaves it null, as
        // NotNullWhen(true) requires.
        mutation = null;
        var method = node.Value;
        if (!method.MethodName.GetName(NameFormat.NameOnly).Equals("modify", StringComparison.OrdinalIgnoreCase)) return false;

        var variable = TSqlXmlModifyDeleteIdiom.GetVariableName(method.ValueExpressionPrimary);
        if (variable is null) return false;

        // The argument list must hold exactly one argument, and that argument must be a literal.
        // Calls with a variable or expression argument are not handled here.
        if (method.ArgumentList is not { HasValue: true, Value.Arguments.Count: 1 } arguments
            || arguments.Value.Arguments.First is not SqlArgument { Expr: SqlLiteralExpr literal })
            return false;

        var text = literal.GetLiteral();

        var prefixed = PrefixedRootInsert.Match(text);
        if (prefixed.Success)
        {
            var prefix = prefixed.Groups["prefix"].Value;
            // The declared prefix must be the one on the root and cannot be xsi itself or any
            // xml-prefixed name. A root bound to the same prefix as the xsi namespace is rejected.
            if (!prefix.Equals(prefixed.Groups["rootPrefix"].Value, StringComparison.Ordinal) ||
                prefix.Equals(XsiPrefix, StringComparison.Ordinal) || IsReservedName(prefix)) return false;

            // A null attribute name marks the schemaLocation case for BuildRendering. The declared
            // URI becomes the namespace the root must have.
            mutation = new TSqlXmlInsertAttributeMutation(
                variable,
                prefixed.Groups["root"].Value,
                prefixed.Groups["uri"].Value,
                null,
                prefixed.Groups["value"].Value);
            return true;
        }

        var unprefixed = UnprefixedRootInsert.Match(text);
        // Names starting with xml in any case are rejected, so for example xmlns cannot be
        // inserted this way.
        if (unprefixed.Success && !IsReservedName(unprefixed.Groups["attribute"].Value))
        {
            // Without a namespace declaration the root must be in no namespace, so NoNamespace is
            // compared against the root's namespace, which defaults to empty text.
            mutation = new TSqlXmlInsertAttributeMutation(
                variable,
                unprefixed.Groups["root"].Value,
                NoNamespace,
                unprefixed.Groups["attribute"].Value,
                unprefixed.Groups["value"].Value);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Raises the given exception when the variable is null; otherwise assigns it the rendered
    /// document, emitted as a complete scalar subquery.
    /// </summary>
    public static SqlStat BuildStatement(
        TSqlXmlInsertAttributeMutation mutation,
        string exceptionName,
        int exceptionCode)
    {
        var variableName = mutation.VariableName;
        // The variable name is shown with its @ sign in the raised message.
        var message = "Mutator ''modify()'' on ''@" + variableName + "'' cannot be called on a null value.";

        var exceptionDeclaration = Sf.ExceptionDeclaration(
            Sql.SimpleName(exceptionName),
            Sf.ExceptionData(Sql.Literal(exceptionCode), Sql.Literal(message)));

        var declaration = Sql.DeclareStatement(
            declare: true,
            Sql.DeclarationItemList(new[] { Sql.DeclarationItemWithSemiColon(exceptionDeclaration) }));

        // The predicate built without the NOT keyword is the null test that guards the raise.
        var nullPredicate = Sql.NullPredicate(
            Sql.SingleNameExpr(variableName),
            Sql.NullPredicateIsNotNull());

        var raise = Sf.Stat(
            Sql.Raise(
                new ISqlRaiseOption[] { Sql.SingleNameExpr(exceptionName) }));

        var throwIfNull = Sf.Stat(
            Sql.IfStatement(
                Sql.ParenthesizedExpr(
                    Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(new SqlExpr[] { nullPredicate })),
                Zenletia.Common.AST.Sequence.Create<ISqlStatement>(raise)));

        // The assignment comes after the guard in the same compound statement, so a NULL variable
        // is never parsed.
        var assignment = Sf.Stat(
            Sf.AssignStat(
                Sql.SimpleName(variableName),
                TSqlXmlExpressionBuilder.ScalarSubQuery(BuildRendering(mutation))));

        return Sf.CompoundStat(
            declaration,
            Zenletia.Common.AST.Sequence.Create<ISqlStatement>(throwIfNull, assignment));
    }

    /// <summary>
    /// Builds the attribute mutator's complete document transformation.
    /// </summary>
    private static SqlSelect BuildRendering(TSqlXmlInsertAttributeMutation mutation)
    {
        // The innermost query parses the variable's text into an object exposed as the doc column.
        // Every later layer reads that column.
        var parsedDocument = Sql.Select(Sql.SelectBody(
            null,
            new List<SqlExpr>
            {
                Sql.ExprAlias(
                    TSqlFunctionCallBuilder.Call(
                        "PARSE_XML",
                        Sql.HostParameterName(TSql.AtNameExpr(mutation.VariableName))),
                    Sql.AsClause(
                        Sql.SimpleName(DocumentColumn),
                        aas: true)),
            },
            null));

        var source = parsedDocument;
        SqlExpr returnedDocument;
        if (mutation.AttributeName is not null)
        {
            // A plain attribute is added under the key "@name". For example, id with value 7 adds
            // "@id": "7" to the root object.
            returnedDocument = ObjectInsert(
                Column(DocumentColumn),
                TSqlXmlExpressionBuilder.Text("@" + mutation.AttributeName),
                TSqlXmlExpressionBuilder.Text(mutation.Value));
        }
        else
        {
            // xsi prefixes are only needed for the schemaLocation insertion.
            returnedDocument = InsertSchemaLocation(mutation.Value);
            // This middle layer keeps doc and adds two correlated scalar columns, the existing
            // xsi-namespace prefix and a free generated prefix. InsertSchemaLocation reads these
            // columns in the outer query.
            source = Sql.Select(Sql.SelectBody(
                null,
                new List<SqlExpr>
                {
                    Column(DocumentColumn),
                    Sql.ExprAlias(
                        TSqlXmlExpressionBuilder.ScalarSubQuery(BoundXsiPrefix()),
                        Sql.AsClause(
                            Sql.SimpleName(XsiPrefixColumn),
                            aas: true)),
                    Sql.ExprAlias(
                        TSqlXmlExpressionBuilder.ScalarSubQuery(UnusedGeneratedPrefix()),
                        Sql.AsClause(
                            Sql.SimpleName(GeneratedPrefixColumn),
                            aas: true)),
                },
                new List<SqlSelectBodyClause> { From(parsedDocument) }));
        }

        // When the root does not match, IFF returns doc unchanged. Either way the object is
        // converted back to XML text.
        return Sql.Select(Sql.SelectBody(
            null,
            new List<SqlExpr>
            {
                TSqlFunctionCallBuilder.Call(
                    "TO_VARCHAR",
                    TSqlFunctionCallBuilder.Call(
                        "IFF",
                        RootMatches(mutation.RootName, mutation.RootNamespace),
                        returnedDocument,
                        Column(DocumentColumn))),
            },
            new List<SqlSelectBodyClause> { From(source) }));
    }

    /// <summary>Returns a predicate for an unprefixed, or exactly <c>namespace:Root</c>, root.</summary>
    private static SqlExpr RootMatches(string localName, string namespaceUri)
    {
        // The element name read from the "@" key, such as "ns:Root" or "Root".
        SqlExpr QualifiedName() => TSqlXmlExpressionBuilder.ToVarchar(
            Get(Column(DocumentColumn), TSqlXmlExpressionBuilder.Text(ElementNameKey)));

        SqlExpr HasPrefix() => TSqlFunctionCallBuilder.Call(
            "CONTAINS",
            QualifiedName(),
            TSqlXmlExpressionBuilder.Text(PrefixSeparator));

        SqlExpr NamePart(int part) => TSqlFunctionCallBuilder.Call(
            "SPLIT_PART",
            QualifiedName(),
            TSqlXmlExpressionBuilder.Text(PrefixSeparator),
            Sql.LiteralExpr(Sql.Literal(part)));

        // For example, "ns:Root" gives the local name Root and the namespace taken from the
        // "@xmlns:ns" key, while "Root" gives Root and the "@xmlns" value. With no default
        // declaration, NVL turns the missing "@xmlns" value into empty text.
        var rootLocalName = Iff(HasPrefix(), NamePart(2), QualifiedName());
        var rootNamespace = Iff(
            HasPrefix(),
            TSqlXmlExpressionBuilder.ToVarchar(
                Get(Column(DocumentColumn), Sql.Concatenation(TSqlXmlExpressionBuilder.Text(PrefixBindingKeyPrefix), NamePart(1)))),
            TSqlFunctionCallBuilder.Call(
                "NVL",
                TSqlXmlExpressionBuilder.ToVarchar(
                    Get(Column(DocumentColumn), TSqlXmlExpressionBuilder.Text(DefaultNamespaceKey))),
                TSqlXmlExpressionBuilder.Text(NoNamespace)));

        // EQUAL_NULL compares NULL-safely. An unbound root prefix yields NULL, which fails against
        // any non-null expected text instead of making the whole predicate NULL.
        return Sql.And(
            TSqlFunctionCallBuilder.Call(
                "EQUAL_NULL",
                rootLocalName,
                TSqlXmlExpressionBuilder.Text(localName)),
            TSqlFunctionCallBuilder.Call(
                "EQUAL_NULL",
                rootNamespace,
                TSqlXmlExpressionBuilder.Text(namespaceUri)));
    }

    /// <summary>
    /// Adds the schemaLocation attribute under an existing XML-Schema-instance prefix, under a
    /// newly declared xsi prefix, or under a generated prefix when xsi is already bound elsewhere.
    /// </summary>
    private static SqlExpr InsertSchemaLocation(string value)
    {
        // The namespace binding is inserted before the attribute that uses it, both into the same
        // doc object.
        SqlExpr Declared(SqlExpr bindingKey, SqlExpr attributeKey) =>
            ObjectInsert(ObjectInsert(Column(DocumentColumn), bindingKey,
                TSqlXmlExpressionBuilder.Text(XmlSchemaInstanceNamespace)), attributeKey,
                TSqlXmlExpressionBuilder.Text(value));

        // Used when a prefix already bound to the schema-instance namespace was found. The
        // attribute is placed under that prefix and no new binding is added.
        var prefixedDocument = ObjectInsert(Column(DocumentColumn), SchemaLocationKey(Column(XsiPrefixColumn)),
            TSqlXmlExpressionBuilder.Text(value));
        // Used when xsi is unbound. It adds "@xmlns:xsi" bound to the schema-instance URI and
        // "@xsi:schemaLocation".
        var boundDocument = Declared(TSqlXmlExpressionBuilder.Text(PrefixBindingKeyPrefix + XsiPrefix),
            TSqlXmlExpressionBuilder.Text(AttributeKeyPrefix + XsiPrefix + PrefixSeparator + SchemaLocationAttribute));
        // Used when xsi is bound to some other URI. The generated prefix, such as p1, gets its own
        // binding and attribute.
        var freshDocument = Declared(Sql.Concatenation(TSqlXmlExpressionBuilder.Text(PrefixBindingKeyPrefix),
            Column(GeneratedPrefixColumn)), SchemaLocationKey(Column(GeneratedPrefixColumn)));

        // Tests whether the root has no "@xmlns:xsi" key at all.
        var xsiMissing = Sql.NullPredicate(Get(Column(DocumentColumn),
            TSqlXmlExpressionBuilder.Text(PrefixBindingKeyPrefix + XsiPrefix)),
            Sql.NullPredicateIsNotNull());

        // The branches are tried in order: the found prefix, then binding xsi, then the generated
        // prefix.
        return Iff(Sql.NullPredicate(Column(XsiPrefixColumn), Sql.NullPredicateIsNotNull(Sql.NotKeyword())),
            prefixedDocument,
            Iff(xsiMissing, boundDocument, freshDocument));
    }

    private static SqlExpr SchemaLocationKey(SqlExpr prefix) => Sql.Concatenation(Sql.Concatenation(
        TSqlXmlExpressionBuilder.Text(AttributeKeyPrefix), prefix), TSqlXmlExpressionBuilder.Text(PrefixSeparator + SchemaLocationAttribute));

    /// <summary>
    /// Returns a prefix bound to the XML-Schema-instance namespace, preferring one that already
    /// carries schemaLocation, or NULL when no such binding exists.
    /// </summary>
    private static SqlSelect BoundXsiPrefix()
    {
        // Removes "@xmlns:" from the key by starting at character 8. For example, "@xmlns:xs"
        // gives xs.
        SqlExpr Prefix() => TSqlFunctionCallBuilder.Call(
            "SUBSTR",
            Key(),
            Sql.LiteralExpr(Sql.Literal(PrefixBindingKeyPrefix.Length + 1)));

        var hasSchemaLocation = Sql.NullPredicate(
            Get(Column(DocumentColumn), SchemaLocationKey(Prefix())),
            Sql.NullPredicateIsNotNull(Sql.NotKeyword()));

        // MIN ignores the NULLs that IFF gives for prefixes without schemaLocation, so the
        // smallest prefix that already carries the attribute wins. COALESCE falls back to the
        // smallest bound prefix. For example, with a and b both bound and only b carrying
        // schemaLocation, the result is b.
        var prefixes = TSqlFunctionCallBuilder.Call("MIN", Iff(
            hasSchemaLocation,
            Prefix(),
            Sql.LiteralExpr(Sql.Literal(NullText, literalKind: LiteralKind.NullLiteral))));

        var singlePrefix = TSqlFunctionCallBuilder.Call("COALESCE", prefixes,
            TSqlFunctionCallBuilder.Call("MIN", Prefix()));

        // Only the root's namespace-binding keys whose value equals the schema-instance URI are
        // scanned.
        return OverRootKeys(singlePrefix, Sql.And(
            TSqlFunctionCallBuilder.Call("STARTSWITH", Key(), TSqlXmlExpressionBuilder.Text(PrefixBindingKeyPrefix)),
            TSqlFunctionCallBuilder.Call("EQUAL_NULL", TSqlXmlExpressionBuilder.ToVarchar(
                Get(Column(DocumentColumn), Key())), TSqlXmlExpressionBuilder.Text(XmlSchemaInstanceNamespace))));
    }

    /// <summary>Returns a <c>p</c> prefix numbered one more than the largest existing numeric <c>p</c> suffix.</summary>
    private static SqlSelect UnusedGeneratedPrefix()
    {
        var generatedPrefixBinding = PrefixBindingKeyPrefix + GeneratedPrefixStem;
        // The text after "@xmlns:p" is read as a number. Non-numeric suffixes give NULL and are
        // ignored by MAX.
        var suffix = TSqlFunctionCallBuilder.Call("TRY_TO_NUMBER",
            TSqlFunctionCallBuilder.Call("SUBSTR", Key(),
                Sql.LiteralExpr(Sql.Literal(generatedPrefixBinding.Length + 1))));
        // For example, keys p1, p3 and pa give suffixes 1, 3 and NULL, so the result is p4. With
        // no p bindings MAX is NULL, COALESCE gives 0, and the result is p1.
        var next = Sql.Plus(TSqlFunctionCallBuilder.Call("COALESCE", TSqlFunctionCallBuilder.Call("MAX", suffix),
            Sql.LiteralExpr(Sql.Literal(0))), Sql.LiteralExpr(Sql.Literal(1)));

        return OverRootKeys(Sql.Concatenation(TSqlXmlExpressionBuilder.Text(GeneratedPrefixStem),
            TSqlXmlExpressionBuilder.ToVarchar(next)), TSqlFunctionCallBuilder.Call("STARTSWITH",
            Key(), TSqlXmlExpressionBuilder.Text(generatedPrefixBinding)));
    }

    /// <summary>FLATTEN returns zero rows for empty objects.</summary>
    private static SqlSelect OverRootKeys(SqlExpr projection, SqlExpr filter)
    {
        // OBJECT_KEYS lists the root object's keys, and FLATTEN turns each key into a row aliased
        // k.
        var rootKeys = Sql.TableValuedFunctionCall(
            Sql.SimpleName("TABLE"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.FunctionExpr(
                    Sql.SingleNameExpr("FLATTEN"),
                    Sql.ArgumentList(new List<SqlArgumentBase>
                    {
                        Sql.NamedArgument(Sql.SimpleName("INPUT"), TSqlFunctionCallBuilder.Call(
                            "OBJECT_KEYS", Column(DocumentColumn))),
                    }))),
            }),
            new List<ISqlTableFactorOption> { Sql.AsCorrelationName(null, Sql.SimpleName(KeyAlias)) });

        // The projection is an aggregate with no GROUP BY, so one row comes back even when no key
        // passes the filter.
        return Sql.Select(Sql.SelectBody(
            null,
            new List<SqlExpr> { projection },
            new List<SqlSelectBodyClause>
            {
                Sql.FromClause(true, new List<SqlFromElement> { rootKeys }),
                Sql.WhereClause(filter),
            }));
    }

    /// <summary>
    /// Each flattened key, read as text from k.VALUE.
    /// </summary>
    private static SqlExpr Key() => TSqlXmlExpressionBuilder.ToVarchar(
        Sql.QualifiedNameExpr(Sql.SingleNameExpr(KeyAlias), Sql.SingleNameExpr("VALUE")));

    private static bool IsReservedName(string name) => name.StartsWith(ReservedNamePrefix, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Wraps a query as a derived table so the outer select can read its columns by name.
    /// </summary>
    private static SqlFromClause From(SqlSelect derived) =>
        Sql.FromClause(true, new List<SqlFromElement>
        {
            Sql.DerivedTableFactor(Sql.SubQuery(derived, true, true), null),
        });

    private static SqlExpr ObjectInsert(SqlExpr document, SqlExpr key, SqlExpr value) =>
        TSqlFunctionCallBuilder.Call("OBJECT_INSERT", document, key, value);

    private static SqlExpr Iff(SqlExpr condition, SqlExpr whenTrue, SqlExpr whenFalse) =>
        TSqlFunctionCallBuilder.Call("IFF", condition, whenTrue, whenFalse);

    private static SqlExpr Get(SqlExpr value, SqlExpr key) => TSqlFunctionCallBuilder.Call("GET", value, key);

    private static SqlExpr Column(string name) => Sql.SingleNameExpr(name);
}
