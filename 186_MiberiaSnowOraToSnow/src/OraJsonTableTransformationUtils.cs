using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.AnsiToSnow.Interfaces;
using LiteralValue = Miberia.AnsiSql.AST.LiteralValue;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Building blocks for the SqlJsonTable → LATERAL FLATTEN rewrite. Kept separate from the
/// replacer so the shape checks and the emitted expressions are plain functions over the
/// Sql.Ast / Sf.Ast emission helpers.
/// </summary>
internal static class OraJsonTableTransformationUtils
{
    /// <summary>The row path this release transforms — the implicit row of a document array.</summary>
    internal const string SupportedRowPath = "$[*]";

    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>Whether the cleansed row path is exactly the implicit document array, "$[*]".</summary>
    internal static bool RowPathIsSupported(SqlLiteralExpr pathLiteral) =>
        string.Equals(pathLiteral.GetLiteral(LiteralFormat.Unquoted), SupportedRowPath, System.StringComparison.Ordinal);

    /// <summary>
    /// Whether the document literal opens a JSON array. A syntactic check: the literal's first
    /// significant character is '['.
    /// </summary>
    internal static bool DocumentIsJsonArray(SqlLiteralExpr document)
    {
        string literal = document.GetLiteral(LiteralFormat.Unquoted);
        // A null or empty literal is never treated as an array.
        if (string.IsNullOrEmpty(literal)) return false;

        int index = 0;
        while (index < literal.Length && char.IsWhiteSpace(literal[index])) index++;
        // Leading whitespace is skipped, so "  [1,2]" counts as an array; an all-whitespace
        // literal gives false.
        return index < literal.Length && literal[index] == '[';
    }

    /// <summary>
    /// The member path an absolute dotted path names — the text after "$.", provided the path is
    /// made only of plain dotted members. Returns null for bracketed, wildcard or predicated paths.
    /// </summary>
    private static readonly Regex SimpleDottedPath = new Regex(@"^\$(\.[A-Za-z_][A-Za-z0-9_$]*)+$", RegexOptions.Compiled);

    internal static string TryGetSimpleMember(SqlLiteralExpr pathLiteral)
    {
        string path = pathLiteral.GetLiteral(LiteralFormat.Unquoted);
        // Substring(2) drops the leading "$." once the regex has matched, so "$.a.b" yields "a.b";
        // a bracketed, wildcard or predicated path yields null.
        return SimpleDottedPath.IsMatch(path) ? path.Substring(2) : null;
    }

    /// <summary>
    /// The OraJsonTableColumnsValue of a node, but only when the clause is the supported shape:
    /// no input clause and no PASSING clause, a "$[*]" row path, and a column list without
    /// error behaviour. Null otherwise.
    /// </summary>
    internal static OraJsonTableColumnsValue TryGetSupportedColumns(SqlJsonTable node)
    {
        SqlJsonAPICommonSyntax syntax = node.APICommonSyntax;

        // Any input clause or PASSING clause makes the shape unsupported, even when the rest would
        // fit.
        if (syntax.ContextItem.InputClause.HasValue || syntax.PassingClause.HasValue)
            return null;

        // Only the exact ordinal text "$[*]" is accepted; "$[0]" or "$.items[*]" return null.
        if (!syntax.JsonPathSpecification.HasValue || !RowPathIsSupported(syntax.JsonPathSpecification.Value))
            return null;

        OraJsonTableColumnsValue columns = node.ColumnsContainer as OraJsonTableColumnsValue;
        // Any ON ERROR / ON EMPTY behaviour on the column list rejects the whole clause.
        if (columns == null || columns.ErrorBehaviour.Count > 0)
            return null;

        return columns;
    }

    internal static SqlName GetColumnName(SqlJsonTableColumnDefinition column)
    {
        if (column is SqlJsonTableOrdinalityColumnDefinition ordinality) return ordinality.ColumnName;
        if (column is SqlJsonTableRegularColumnDefinition regular) return regular.ColumnName;
        return null;
    }

    internal static string GetColumnSimpleName(SqlJsonTableColumnDefinition column) =>
        GetColumnName(column)?.GetName(NameFormat.UidFormat);

    /// <summary>
    /// The bare projection of a column over the flattened alias: the FOR ORDINALITY position, or
    /// the scalar shred of a regular column. Null when the column has no supported projection.
    /// </summary>
    internal static SqlExpr TryBuildBareProjection(SqlJsonTableColumnDefinition column, string alias)
    {
        // The ordinality column and the always-unsupported shapes are decided here, the same way
        // for the bare and the correlated projections.
        SqlExpr shared = TryBuildSharedColumnProjection(column, alias, out bool handled);
        if (handled) return shared;
        // A column that is neither shared nor regular has no projection.
        if (column is not SqlJsonTableRegularColumnDefinition regular) return null;
        return TryBuildScalarBare(regular, alias);
    }

    private static SqlExpr TryBuildSharedColumnProjection(SqlJsonTableColumnDefinition column, string alias, out bool handled)
    {
        // handled stays true for every listed case, including the ones that return null, so
        // callers stop on those instead of trying the scalar shred.
        handled = true;
        switch (column)
        {
            case SqlJsonTableOrdinalityColumnDefinition _:
                return BuildOrdinalityBare(alias);
            case OraJsonQueryColumn _:
            case OraJsonExistsColumn _:
            case SqlJsonTableFormattedColumnDefinition _:
            case SqlJsonTableNestedColumns _:
                return null;
            default:
                // Only an unlisted column type falls through to the caller's regular-column
                // handling.
                handled = false;
                return null;
        }
    }

    /// <summary>FOR ORDINALITY: positions flow 1,2,..., so the projection is INDEX+1.</summary>
    internal static SqlExpr BuildOrdinalityBare(string alias) =>
        Sql.Plus(IndexRef(alias), Sql.SignedNumericLiteral(1), new Comments());

    /// <summary>The flattened element: alias."VALUE".</summary>
    internal static SqlExpr ValueRef(string alias) =>
        Sql.QualifiedNameExpr(Sql.SingleNameExpr(alias), Sql.SingleNameExpr("VALUE"), new Comments());

    /// <summary>The flattened position: alias."INDEX" (0-based; the ordinality lowering adds 1).</summary>
    internal static SqlExpr IndexRef(string alias) =>
        Sql.QualifiedNameExpr(Sql.SingleNameExpr(alias), Sql.SingleNameExpr("INDEX"), new Comments());

    /// <summary>A bare VARCHAR data type without a size, the intermediate type of the scalar shred.</summary>
    internal static SqlDataType BareVarchar() =>
        Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar, new Comments()), null);

    /// <summary>PARSE_JSON(arg) — the Snowflake bridge from a JSON document in a string to the
    /// semi-structured value FLATTEN consumes and the ":column" paths read.</summary>
    internal static SqlExpr BuildParseJson(SqlExpr arg) =>
        Call("PARSE_JSON", arg);

    /// <summary>FLATTEN(INPUT => input), with the input passed as a named argument.</summary>
    internal static SqlExpr BuildFlattenCall(SqlExpr input) =>
        Sql.FunctionExpr(
            Sql.SingleNameExpr("FLATTEN"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.NamedArgument(Sql.SimpleName("INPUT"), input, new Comments())
            }, new Comments()));

    /// <summary>FLATTEN as a table factor: TABLE(FLATTEN(INPUT => input)) AS alias.</summary>
    internal static SqlTableFactor BuildTableFlatten(SqlExpr input, string alias) =>
        Sql.TableValuedFunctionCall(
            Sql.SimpleName("TABLE"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(BuildFlattenCall(input), null, new Comments())
            }, new Comments()),
            new System.Collections.Generic.List<ISqlTableFactorOption>
            {
                Sql.AsCorrelationName(null, Sql.SimpleName(alias), new Comments())
            });

    /// <summary>
    /// The input guard for the flatten: the document is converted with TO_VARCHAR and parsed with
    /// PARSE_JSON. An ARRAY is flattened as it is, an OBJECT is wrapped in ARRAY_CONSTRUCT so it
    /// yields a single row, and anything else becomes NULL.
    /// </summary>
    /// <remarks>The document expression is built anew for every use through the factory.</remarks>
    internal static SqlExpr BuildGuardedFlattenInput(System.Func<SqlExpr> documentFactory)
    {
        // Each call builds a fresh document expression from the factory, so the four uses below
        // never share one node in the tree.
        SqlExpr Value() => BuildParseJson(Call("TO_VARCHAR", documentFactory()));

        // The IS_OBJECT branch is evaluated only once the document is known not to be an array.
        SqlExpr wrappedObjectOrNull =
            Iff(Call("IS_OBJECT", Value()), Call("ARRAY_CONSTRUCT", Value()), NullLiteral());

        // The array test comes first: an ARRAY is flattened as it is, an OBJECT becomes a
        // one-element array and so yields one row, and a scalar or unparsable value gives NULL.
        return Iff(Call("IS_ARRAY", Value()), Value(), wrappedObjectOrNull);
    }

    /// <summary>The correlation name a table factor carries, or null when it has none.</summary>
    internal static string GetJsonTableAlias(SqlJsonTable node) =>
        node.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value?.GetName(NameFormat.UidFormat);

    /// <summary>Whether the target data type is one the scalar shred supports.</summary>
    internal static bool IsSupportedScalarType(SqlDataType type) =>
        SupportedScalarTypes.Contains(type.Value);

    /// <summary>Whether the target data type is a character type, which gets the object/array mask.</summary>
    private static bool IsCharacterScalarType(SqlDataType type) =>
        CharacterScalarTypes.Contains(type.Value);

    /// <summary>
    /// Column projection for the correlated plan: the shared column shapes, or the scalar shred
    /// of a simple member whose mapped target type is supported. Null when the column cannot be
    /// projected.
    /// </summary>
    internal static SqlExpr BuildCorrelatedColumnRef(
        SqlJsonTableColumnDefinition column, string alias, ISqlDataTypeMapper mapper, Common.ToSnowContext ctx)
    {
        SqlExpr shared = TryBuildSharedColumnProjection(column, alias, out bool handled);
        if (handled) return shared;
        if (column is not SqlJsonTableRegularColumnDefinition regular) return null;

        // TRUNCATE, ON EMPTY/ON ERROR behaviour, a missing data type or a missing path each rule
        // out the column.
        if (regular is OraJsonValueColumn { Truncate.HasValue: true } ||
            regular.OnEmptyError.Count > 0 ||
            !regular.DataType.HasValue || !regular.ColumnPathSpecification.HasValue)
            return null;

        string member = TryGetSimpleMember(regular.ColumnPathSpecification.Value);
        if (member == null) return null;

        // Unlike the bare projection, the type check runs on the mapped target type, not on the
        // source data type.
        SqlDataType targetType = mapper.Transform(regular.DataType.Value, ctx, false);

        // A mapped type outside the character and numeric sets returns null, and the plan then
        // falls back as a whole.
        return IsSupportedScalarType(targetType) ? BuildScalarShred(alias, member, targetType) : null;
    }

    /// <summary>
    /// Whether every column of a correlated plan can be projected, computed once per plan and
    /// kept on it.
    /// </summary>
    internal static bool CorrelatedTypesAllSupported(OraJsonTableCorrelatedPlan plan, ISqlDataTypeMapper mapper, Common.ToSnowContext ctx)
    {
        // A cached verdict is returned as is, so the columns are checked at most once per plan.
        if (plan.TypesVerdict != 0)
            return plan.TypesVerdict == 1;

        bool allSupported = true;
        foreach (SqlJsonTableColumnDefinition column in plan.Columns)
        {
            // The first unprojectable column settles the verdict; the remaining columns are not
            // checked.
            if (BuildCorrelatedColumnRef(column, plan.Alias, mapper, ctx) == null)
            {
                allSupported = false;
                break;
            }
        }

        // The verdict is stored on the plan so later calls take the cached branch above.
        plan.TypesVerdict = allSupported ? 1 : 2;
        return allSupported;
    }

    /// <summary>
    /// The TABLE(FLATTEN(guarded input)) AS alias factor of a correlated plan: the document is
    /// the plan's document member, qualified by its owner when it has one.
    /// </summary>
    internal static SqlTableFactor BuildCorrelatedFlatten(OraJsonTableCorrelatedPlan plan)
    {
        // The names are copied into locals so the factory closes over strings, not over the plan.
        string owner = plan.DocumentOwner;
        string memberName = plan.DocumentMember;
        return BuildTableFlatten(
            BuildGuardedFlattenInput(() => owner == null
                ? Sql.SingleNameExpr(memberName)
                : Sql.QualifiedNameExpr(Sql.SingleNameExpr(owner), Sql.SingleNameExpr(memberName), new Comments())),
            plan.Alias);
    }

    /// <summary>The owner name of a member access.</summary>
    internal static string GetOwnerSimpleName(SqlMemberAccessExpr access) =>
        access.GetOwnerName(NameFormat.UidFormat);

    /// <summary>The member name of a member access, or null when it has none.</summary>
    internal static string GetMemberSimpleName(SqlMemberAccessExpr access) =>
        ((SqlName)access.Member)?.GetName(NameFormat.UidFormat);

    /// <summary>
    /// The scalar shred of a regular column: no TRUNCATE, no ON EMPTY/ON ERROR behaviour, a
    /// supported data type and a simple member path. Null otherwise.
    /// </summary>
    private static SqlExpr TryBuildScalarBare(SqlJsonTableRegularColumnDefinition regular, string alias)
    {
        if (regular is OraJsonValueColumn { Truncate.HasValue: true })
            return null;
        if (regular.OnEmptyError.Count > 0)
            return null;
        // Here the source data type itself must be in the supported set; no mapper is applied.
        if (!regular.DataType.HasValue || !SupportedScalarTypes.Contains(regular.DataType.Value.Value))
            return null;
        if (!regular.ColumnPathSpecification.HasValue)
            return null;

        string member = TryGetSimpleMember(regular.ColumnPathSpecification.Value);
        if (member == null)
            return null;

        return BuildScalarShred(alias, member, regular.DataType.Value);
    }

    /// <summary>
    /// TRY_CAST(alias."VALUE":member::VARCHAR AS targetType). For character targets an OBJECT or
    /// ARRAY element is turned into NULL before the cast; every other target casts the element
    /// as it is.
    /// </summary>
    private static SqlExpr BuildScalarShred(string alias, string member, SqlDataType targetType)
    {
        SqlExpr Access() => Sf.SemiStructuredAccessExpression(ValueRef(alias), Sql.SimpleName(member), new Comments());

        // Only character targets mask OBJECT and ARRAY to NULL, so a nested value is not stored as
        // its JSON text; numeric targets rely on TRY_CAST giving NULL.
        SqlExpr shreddedValue = IsCharacterScalarType(targetType)
            ? Iff(Sql.Or(Call("IS_OBJECT", Access()), Call("IS_ARRAY", Access()), new Comments()), NullLiteral(), Access())
            : Access();

        // Casting to VARCHAR first means TRY_CAST always receives a string, whatever the element's
        // JSON type.
        SqlExplicitCast casted = Sql.ExplicitCast(shreddedValue, BareVarchar(), new Comments());
        return Sf.TryCastFunction(casted, targetType, new Comments());
    }

    /// <summary>The character target types, where an OBJECT or ARRAY element becomes NULL.</summary>
    private static readonly HashSet<SqlType> CharacterScalarTypes = new HashSet<SqlType>
    {
        SqlType.Char,
        SqlType.Character,
        SqlType.CharacterVarying,
        SqlType.Clob,
        SqlType.NChar,
        SqlType.NationalCharacter,
        SqlType.NationalCharacterLargeObject,
        SqlType.NationalCharacterVarying,
        SqlType.NVarchar,
        SqlType.Varchar,
    };

    private static readonly HashSet<SqlType> NumericScalarTypes = new HashSet<SqlType>
    {
        SqlType.Bigint,
        (SqlType)OraType.BinaryDouble,
        (SqlType)OraType.BinaryFloat,
        SqlType.Dec,
        SqlType.Decimal,
        SqlType.Double,
        SqlType.DoublePrecision,
        SqlType.Float,
        SqlType.Int,
        SqlType.Integer,
        SqlType.Number,
        SqlType.Numeric,
        SqlType.Real,
        SqlType.Smallint
    };

    /// <summary>The character and numeric target types the scalar shred supports.</summary>
    private static readonly HashSet<SqlType> SupportedScalarTypes = BuildSupportedScalarTypes();

    /// <summary>
    /// The supported set is exactly the union of the character and numeric sets, so a new type must
    /// go into one of those two.
    /// </summary>
    private static HashSet<SqlType> BuildSupportedScalarTypes()
    {
        var union = new HashSet<SqlType>(CharacterScalarTypes);
        union.UnionWith(NumericScalarTypes);
        return union;
    }

    /// <summary>IFF(condition, whenTrue, whenFalse).</summary>
    private static SqlExpr Iff(SqlExpr condition, SqlExpr whenTrue, SqlExpr whenFalse) =>
        Sql.FunctionExpr(
            Sql.SingleNameExpr("IFF"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(condition, null, new Comments()),
                Sql.Argument(whenTrue, null, new Comments()),
                Sql.Argument(whenFalse, null, new Comments())
            }, new Comments()));

    /// <summary>A single-argument function call — the shared form behind IS_OBJECT, IS_ARRAY, ARRAY_CONSTRUCT, PARSE_JSON and TO_VARCHAR.</summary>
    private static SqlExpr Call(string functionName, SqlExpr arg) =>
        Sql.FunctionExpr(
            Sql.SingleNameExpr(functionName),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(arg, null, new Comments())
            }, new Comments()));

    /// <summary>A NULL literal.</summary>
    private static SqlExpr NullLiteral() =>
        Sql.LiteralExpr(Sql.Literal(LiteralValue.Null, new Comments()));
}
