using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Detects the typed-shred <c>CROSS APPLY OPENJSON(@Json) WITH (...)</c> source and builds
/// the Snowflake inline <c>TABLE(FLATTEN(...))</c> row source with literal path reads.
///
/// <para><b>Support envelope.</b> A CROSS APPLY whose target is <c>OPENJSON</c> with exactly
/// one input argument and an inline WITH schema of plain columns (<c>Name type [$.path]</c>).
/// Anything else (OUTER APPLY, a path that is not a simple member path, a non-expressible
/// column type, an <c>AS JSON</c> column) declines back to the existing handling.</para>
///
/// <para><b>Lowering shape.</b> The input becomes a normalizing <c>CASE</c>:
/// <c>WHEN IS_ARRAY(PARSE_JSON(input)) THEN PARSE_JSON(input)</c>, <c>WHEN
/// IS_OBJECT(PARSE_JSON(input)) AND ARRAY_SIZE(OBJECT_KEYS(PARSE_JSON(input))) &gt; 0 THEN
/// ARRAY_CONSTRUCT(PARSE_JSON(input))</c>, <c>ELSE ARRAY_CONSTRUCT()</c>, passed to a single
/// FLATTEN call. Each column is read as <c>GET_PATH(&lt;alias&gt;.VALUE, 'path')</c> <c>::</c>
/// the declared type.</para>
/// </summary>
public static class TSqlOpenJsonWithSchemaShred
{
    /// <summary>
    /// The column of the FLATTEN row source that holds each element
    /// (<c>SELECT value FROM TABLE(FLATTEN(...)) s</c>).
    /// </summary>
    public const string ValueColumn = "value";

    private const string OpenJson = "OPENJSON";
    private const string InputArgument = "INPUT";

    /// <summary>Raw-literal path members only — no escapes, brackets, or array indices.</summary>
    private static readonly Regex MemberPath = new(@"^\$(\.[A-Za-z_][A-Za-z0-9_]*)+$", RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>A declared OPENJSON column name usable as an implicit JSON member name.</summary>
    private static readonly Regex MemberName = new(@"^[A-Za-z_][A-Za-z0-9_]*$", RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// OPENJSON declared types that can be expressed as a cast over the path read.
    /// </summary>
    private static readonly HashSet<SqlType> ExpressibleTypes = new()
    {
        SqlType.Bigint,
        SqlType.IntType,
        SqlType.Smallint,
        SqlType.Tinyint,
        SqlType.Varbinary,
        SqlType.Varchar,
        SqlType.NVarchar,
        SqlType.NChar,
        SqlType.Bit,
        SqlType.Char,
        SqlType.Binary,
        SqlType.Xml,
        SqlType.FloatType,
        SqlType.Double,
        SqlType.VariantType,
    };

    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Recognizes a single-argument <c>OPENJSON</c> call as the target of a <c>CROSS APPLY</c>
    /// with a correlation name and a readable WITH schema. Everything outside that envelope
    /// (OUTER APPLY, other call shapes, unreadable columns) returns null.
    /// </summary>
    public static SqlTableValuedFunctionCall TryRecognizeCrossApplyCall(SqlFromElement element)
    {
        if (element is not SqlJoinedTable
            {
                Join: TSqlCrossOuterApplyClause
                {
                    CrossOuter: { Text: { } crossOuter },
                    TableReference2: { HasValue: true, Value: SqlTableValuedFunctionCall call },
                },
            }
            || !string.Equals(crossOuter, "Cross", StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        // The correlation name and WITH schema are checked here too, so a call is only claimed
        // when the rewrite can use both.
        if (!IsSingleArgumentOpenJson(call)
            || TSqlOpenJsonShred.GetCorrelationName(call).Length == 0
            || !TryGetDeclaredColumns(call, out _))
        {
            return null;
        }

        return call;
    }

    /// <summary>
    /// Reads the inline WITH schema into ordered columns. False when any column cannot be read
    /// or when no columns are declared — the whole call then keeps the existing behavior.
    /// </summary>
    public static bool TryGetDeclaredColumns(SqlTableValuedFunctionCall call, out List<TSqlOpenJsonDeclaredColumn> columns)
    {
        columns = new List<TSqlOpenJsonDeclaredColumn>();

        // No WITH clause, or hints not in comma-separated form, means there is no schema to shred.
        if (call.GetOption<TSqlWithTableHintClause>()?.TableHints is not TSqlCommaSeparatedTableHints hints)
            return false;

        foreach (TSqlTableHint hint in hints.TableHints)
        {
            TSqlOpenJsonDeclaredColumn column = TryReadDeclaredColumn(hint);
            if (column is null)
                return false;

            columns.Add(column);
        }

        // An empty WITH list counts as unreadable and keeps the existing handling.
        return columns.Count > 0;
    }

    /// <summary>
    /// True when either the node or the original node is marked as a lowered OPENJSON shred.
    /// </summary>
    public static bool IsClaimedShred(ICompound node, IAst originalNode, IDecorable instance)
        => (node is not null && TSqlOpenJsonWithSchemaShredDecorations.IsLoweredOpenJsonWithSchemaShred(node, instance))
           || (originalNode is ICompound originalCompound
               && TSqlOpenJsonWithSchemaShredDecorations.IsLoweredOpenJsonWithSchemaShred(
                   originalCompound, instance));

    /// <summary>
    /// Builds the inline row source <c>TABLE(FLATTEN(INPUT =&gt; &lt;CASE type-predicate
    /// normalizer&gt;)) &lt;call's alias&gt;</c>. The input expression is copied from the call
    /// for every place it is used. Null when the input is not a single plain argument.
    /// </summary>
    public static SqlTableFactor BuildNormalizedFlattenRowSource(
        SqlTableValuedFunctionCall call, ICopyTrackerTokenSource tracker)
    {
        // Each use of the input gets its own copy, so the five calls are needed; one shared node
        // cannot sit in five places of the tree.
        SqlExpr arrayTestInput = ParsedInput(call, tracker);
        SqlExpr arrayValueInput = ParsedInput(call, tracker);
        SqlExpr objectTestInput = ParsedInput(call, tracker);
        SqlExpr objectKeysInput = ParsedInput(call, tracker);
        SqlExpr objectValueInput = ParsedInput(call, tracker);

        // If any copy fails the whole row source is dropped, because a CASE with a missing branch
        // cannot be emitted.
        if (arrayTestInput is null
            || arrayValueInput is null
            || objectTestInput is null
            || objectKeysInput is null
            || objectValueInput is null)
        {
            return null;
        }

        var arrayBranch = Sql.CaseWhen(
            Call("IS_ARRAY", arrayTestInput),
            arrayValueInput);

        // An empty object ({}) has zero keys and falls through to the empty array, so it yields no
        // rows rather than one row of nulls.
        var objectBranch = Sql.CaseWhen(
            Sql.And(
                Call("IS_OBJECT", objectTestInput),
                Sql.Gt(Call("ARRAY_SIZE", Call("OBJECT_KEYS", objectKeysInput)), Sql.SignedNumericLiteral(0))),
            Call("ARRAY_CONSTRUCT", objectValueInput));

        // Scalars, null and empty objects all flatten to zero rows.
        var emptyElse = Sql.CaseElse(Call("ARRAY_CONSTRUCT"));

        SqlCaseExpr normalizer = Sql.CaseExpr(
            null,
            new List<SqlCaseOption> { arrayBranch, objectBranch, emptyElse });

        var arguments = new List<SqlArgumentBase>
        {
            Sql.NamedArgument(Sql.SimpleName(InputArgument), normalizer),
        };

        SqlFunctionExpr flattenCall = Sql.FunctionExpr(
            Sql.SingleNameExpr("FLATTEN"),
            Sql.ArgumentList(arguments));

        // The call's own correlation name (if any) is carried over as the row source's alias.
        SqlAsCorrelationName alias = call.GetOption<SqlAsCorrelationName>();
        List<ISqlTableFactorOption> options = alias is null
            ? null
            : new List<ISqlTableFactorOption> { alias };

        return Sql.TableValuedFunctionCall(
            Sql.SimpleName("TABLE"),
            Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(flattenCall, null) }),
            options);
    }

    /// <summary>
    /// Builds one literal-path column read
    /// <c>GET_PATH(&lt;qualifier&gt;.value, '&lt;path&gt;')</c> <c>::</c> declared type.
    /// </summary>
    public static SqlExpr BuildColumnRead(string qualifier, string path, SqlDataType declaredType)
    {
        SqlExpr getPath = Call(
            "GET_PATH",
            Sql.QualifiedNameExpr(Sql.SingleNameExpr(qualifier), Sql.SingleNameExpr(ValueColumn)),
            Sql.LiteralExpr(path));

        return Sql.CastSpecification(
            Sql.CastOperand(getPath),
            Sql.CastTargetType(declaredType));
    }

    /// <summary>
    /// One declared column from a <c>WITH</c> table hint.
    /// <para>A plain <c>Name type</c> definition without options uses the column name as the
    /// implicit JSON key. A <c>TSqlColumnJsonPathHint</c> without <c>AS JSON</c> uses its literal
    /// <c>$.path</c> when present, otherwise the implicit key. Other shapes return null.</para>
    /// </summary>
    private static TSqlOpenJsonDeclaredColumn TryReadDeclaredColumn(TSqlTableHint hint)
    {
        // A definition with options (for example a default or constraint) is declined rather than
        // read as an implicit key.
        if (hint is TSqlColumnDefinitionTableHint { Options.Count: 0 } plain)
            return BuildImplicitPathColumn(plain.ColumnName.GetName(), plain.DataType);

        if (hint is not TSqlColumnJsonPathHint
            {
                // Aas and Json both absent rules out AS JSON columns, whose value is a JSON
                // fragment and not a typed scalar.
                Aas.HasValue: false,
                Json.HasValue: false,
                ColumnName: ISqlName columnName,
            } column)
        {
            return null;
        }

        SqlDataType columnType = column.ColumnType;

        if (!column.Path.HasValue)
            return BuildImplicitPathColumn(columnName.GetName(), columnType);

        if (column.Path.Value is not SqlLiteralExpr { Literal: { } pathLiteral })
            return null;

        // The literal text keeps its quotes, so '$.a.b' becomes $.a.b before matching; Trim also
        // strips any quote doubled at either end.
        string path = pathLiteral.Text.Trim('\'');
        if (!MemberPath.IsMatch(path) || !IsExpressibleDeclaredType(columnType))
            return null;

        return new TSqlOpenJsonDeclaredColumn(
            TSqlOpenJsonShred.Normalize(columnName.GetName()),
            path[2..],
            columnType);
    }

    /// <summary>
    /// Implicit JSON key path (no explicit <c>$.path</c>): the path segment equals the
    /// normalized column name, which must be a valid member name of an expressible type.
    /// </summary>
    private static TSqlOpenJsonDeclaredColumn BuildImplicitPathColumn(string columnName, SqlDataType declaredType)
    {
        string normalized = TSqlOpenJsonShred.Normalize(columnName);
        if (!MemberName.IsMatch(normalized) || !IsExpressibleDeclaredType(declaredType))
            return null;

        return new TSqlOpenJsonDeclaredColumn(normalized, normalized, declaredType);
    }

    private static bool IsExpressibleDeclaredType(SqlDataType declaredType)
    {
        if (declaredType is null || !ExpressibleTypes.Contains(declaredType.Value))
            return false;

        // A type with no size passes; a type with a size passes only when the size has a
        // precision, so sizes without one are declined.
        return declaredType.GetSize() is not { } size || size.HasPrecision;
    }

    private static bool IsSingleArgumentOpenJson(SqlTableValuedFunctionCall call)
    {
        if (!string.Equals(call.Name?.GetName(), OpenJson, StringComparison.OrdinalIgnoreCase))
            return false;

        // A second argument (a root path) is outside the envelope, so only the one-argument form
        // is taken.
        return call.ArgumentList?.Arguments.Count == 1;
    }

    private static SqlExpr ParsedInput(SqlTableValuedFunctionCall call, ICopyTrackerTokenSource tracker)
    {
        // The argument list is copied before its first argument is read, so the call's own tree is
        // never moved into the output.
        if (call.ArgumentList?.Copy(null, tracker).Arguments.First is not SqlArgument { Expr: { } input })
            return null;

        return Call("PARSE_JSON", input);
    }

    private static SqlExpr Call(string functionName, params SqlExpr[] arguments)
    {
        var argumentList = new List<SqlArgumentBase>();
        foreach (SqlExpr argument in arguments)
            argumentList.Add(Sql.Argument(argument, null));

        return Sql.FunctionExpr(
            Sql.SingleNameExpr(functionName),
            Sql.ArgumentList(argumentList));
    }
}
