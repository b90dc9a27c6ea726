using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Snow.OraToSnow.DataTypes;

/// <summary>
/// Lowers a collection used in table position to <c>FLATTEN</c>.
/// Supports two source shapes:
/// <list type="bullet">
///   <item>Scalar collections — <c>TABLE(nt_varchar_type)</c> becomes
///         <c>(SELECT VALUE::&lt;snowtype&gt; AS COLUMN_VALUE FROM TABLE(FLATTEN(INPUT =&gt; nt_varchar_type))) AS &lt;correlation&gt;</c>.</item>
///   <item>Schema-based record collections — <c>TABLE(TABSTYPE)</c> where the
///         collection's element type is a SQL object/record type. The output
///         preserves the record shape so outer references resolve naturally:
///         <c>(SELECT VALUE:COL1 AS COL1, VALUE:COL2 AS COL2 FROM TABLE(FLATTEN(INPUT =&gt; ...))) AS &lt;correlation&gt;</c>.</item>
/// </list>
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraTableCollectionExpressionReplacer : OraSingleReplaceAstDelegate<SqlTableFunctionFactor, SqlTableFactor, OraToSnowContext>
{
    private readonly ISqlDataTypeMapper dataTypeMapper;
    private readonly IOraSymbolTypeHelper symbolTypeHelper;

    // Built-in TABLE OF types are registered without element info,
    // so they are mapped by type name.
    private static readonly Dictionary<string, SqlSymbolType> BuiltInScalarCollectionElementTypes
        = new Dictionary<string, SqlSymbolType>(System.StringComparer.OrdinalIgnoreCase)
        {
            ["VARCHAR2_TABLE"] = new SqlSymbolType(SqlType.Varchar, "VARCHAR", null),
            ["VARCHAR2A"] = new SqlSymbolType(SqlType.Varchar, "VARCHAR", null),
            ["VARCHAR2S"] = new SqlSymbolType(SqlType.Varchar, "VARCHAR", null),
            ["NUMBER_TABLE"] = new SqlSymbolType(SqlType.Number, "NUMBER", null),
            ["DATE_TABLE"] = new SqlSymbolType(SqlType.Date, "DATE", null),
        };

    [ImportingConstructor]
    public OraTableCollectionExpressionReplacer(
        [Import("Ora->Snow", typeof(ISqlDataTypeMapper))] ISqlDataTypeMapper dataTypeMapper,
        [Import(AllowDefault = true)] IOraSymbolTypeHelper symbolTypeHelper)
    {
        this.dataTypeMapper = dataTypeMapper;
        this.symbolTypeHelper = symbolTypeHelper;
    }

    protected override bool IsApplicable(SqlTableFunctionFactor node, OraToSnowContext ctx)
    {
        // A member access such as pkg.var is only lowered when it names a package collection; any
        // other member access is still taken here so NewNode can mark it as not translated.
        bool hasUnsupportedBinds = node.TableArguments.Expr.Any(fromArgument => fromArgument is SqlMemberAccessExpr);
        if (hasUnsupportedBinds && !TryGetPackageCollectionName(ctx, node, out _))
        {
            // Claiming the node routes it to the fallback warning in NewNode instead of leaving it
            // silently unchanged.
            return true;
        }

        if (!TryGetCollectionReferenceName(ctx, node, out var name, out var isPackageCollection))
        {
            return false;
        }

        // Package collections were already confirmed as collections by TryGetCollectionKind, so
        // only bare names need the symbol check.
        return isPackageCollection || ctx.SymbolResolver.IsTypeOf<ISqlCollectionCustomSymbolType>(name, out _);
    }

    protected override SqlTableFactor NewNode(SqlTableFunctionFactor node, OraToSnowContext ctx)
    {
        // Don't rewrite when already inside an UPDATE target.
        if (ctx.Parent is not SqlUpdateStatement
            && TryGetCollectionReferenceName(ctx, node, out var collectionVariableName, out var isPackageCollection))
        {
            // 1) Scalar collection: TABLE OF <primitive>
            if (TryResolveScalarElementType(collectionVariableName, ctx, out var elementType))
            {
                var sfProjection = BuildScalarProjection(elementType, ctx);
                return BuildFlattenDerivedTable(node, sfProjection, ctx, isPackageCollection);
            }

            // 2) Schema-based record collection: TABSTYPE -> TABLE OF [OBJECT|RECORD]
            if (OraCollectionHelper.TryGetUnnestElementFieldNames(ctx.SymbolResolver, collectionVariableName, out var fieldNames))
            {
                var sfProjection = BuildRecordProjection(fieldNames);
                return BuildFlattenDerivedTable(node, sfProjection, ctx, isPackageCollection);
            }
        }

        // Reached for UPDATE targets, member accesses that are not package collections, and
        // collections that are neither scalar nor record; the node is kept and only marked.
        EwiProcessor.AddEwiDecoration(node, ctx, OraIssueNames.CollectionPackageFunctionReturnNotTranslated);

        return node;
    }

    private static bool TryGetCollectionReferenceName(OraToSnowContext ctx, SqlTableFunctionFactor node,
        [NotNullWhen(true)] out string name, out bool isPackageCollection)
    {
        // Set first so every return path leaves the out value defined.
        isPackageCollection = false;

        // Bare names are tried before package names; a single-name argument can never be a member
        // access, so the order only decides which check runs first.
        if (TryGetBareCollectionName(ctx, node, out name))
        {
            return true;
        }

        if (TryGetPackageCollectionName(ctx, node, out name))
        {
            isPackageCollection = true;
            return true;
        }

        name = null;
        return false;
    }

    private static bool TryGetBareCollectionName(OraToSnowContext ctx, SqlTableFunctionFactor node,
        [NotNullWhen(true)] out string name)
    {
        // Names are read from the original node because earlier rewrites may have changed the
        // argument, for example wrapping a package variable in a cast; the current node is used
        // only when there is no original.
        var originalNode = (ctx.OriginalNode as SqlTableFunctionFactor) ?? node;
        if (originalNode.TableArguments.Expr.Count == 1
            && originalNode.TableArguments.Expr.First is SqlSingleNameExpr singleNameExpr)
        {
            name = singleNameExpr.GetName();
            return true;
        }

        name = null;
        return false;
    }

    private static bool TryGetPackageCollectionName(OraToSnowContext ctx, SqlTableFunctionFactor node,
        [NotNullWhen(true)] out string qualifiedName)
    {
        qualifiedName = null;

        var originalNode = (ctx.OriginalNode as SqlTableFunctionFactor) ?? node;
        if (originalNode.TableArguments.Expr.Count != 1
            || originalNode.TableArguments.Expr.First is not SqlMemberAccessExpr { Owner: ISqlName owner, Member: { } member })
        {
            return false;
        }

        if (!OraPackageVariablesTransformationUtils.TryGetPackageVariableSymbol(member, owner, ctx.SymbolResolver, out _))
        {
            return false;
        }

        var ownerName = owner.GetName();
        var memberName = member.GetName();
        // The joined name, for example PKG.COLL, is the key the collection helper resolves, so it
        // must match how package collections are registered.
        qualifiedName = ownerName + "." + memberName;

        // A package variable that is not a collection yields false, yet the qualified name is
        // already set; callers must rely on the return value alone.
        return OraCollectionHelper.TryGetCollectionKind(ctx.SymbolResolver, qualifiedName, out _);
    }

    /// <summary>
    /// Tries to resolve the element type of <paramref name="collectionVariableName"/>
    /// (e.g. <c>nt_varchar_type</c>) into a SQL scalar type. Returns <c>false</c> for
    /// associative arrays, object collections, and anything else FLATTEN cannot serve.
    /// </summary>
    private bool TryResolveScalarElementType(string collectionVariableName, OraToSnowContext ctx,
        [NotNullWhen(true)] out SqlSymbolType elementType)
    {
        elementType = null;

        if (!OraCollectionHelper.TryGetCollectionKind(ctx.SymbolResolver, collectionVariableName, out var declaredType)
            || declaredType is not ISqlCollectionCustomSymbolType collectionSymbolType)
        {
            return false;
        }

        var contentType = collectionSymbolType.ContentType;

        // Built-in collection types are registered without element info, so fall back
        // to the type-name lookup only when ContentType isn't available.
        if (contentType == null && BuiltInScalarCollectionElementTypes.TryGetValue(collectionSymbolType.Name, out var builtinElementType))
        {
            contentType = builtinElementType;
        }

        // Record and object element types fail here and fall through to the record projection in
        // NewNode.
        if (contentType == null || !symbolTypeHelper.IsScalarType(contentType))
        {
            return false;
        }

        elementType = contentType;
        return true;
    }

    /// <summary>
    /// Builds <c>VALUE::&lt;snowtype&gt; AS COLUMN_VALUE</c> for FLATTEN's projection.
    /// </summary>
    private Sequence<SqlExpr, SqlComma> BuildScalarProjection(SqlSymbolType elementType, OraToSnowContext ctx)
    {
        // The element type is mapped so COLUMN_VALUE gets the Snowflake type, for example VARCHAR2
        // to VARCHAR, rather than staying a variant.
        var snowType = dataTypeMapper.Transform(Miberia.Snow.AnsiToSnow.DataTypes.SqlDataTypeMapper.AstType(elementType), ctx);

        var colValueRef = Sql.SingleNameExpr(Sql.Ident("VALUE"));
        var castExpr = Sql.ExplicitCast(colValueRef, snowType);
        var aliasExpr = Sql.ExprAlias(
            castExpr,
            Sql.AsClause(Sql.SimpleName(Sql.Ident("COLUMN_VALUE")), true));

        return Sequence.Create<SqlExpr, SqlComma>(aliasExpr);
    }

    /// <summary>
    /// Builds <c>VALUE:&lt;field&gt; AS &lt;field&gt;</c> for each record field,
    /// preserving the original column names so outer references resolve to the same names.
    /// </summary>
    private Sequence<SqlExpr, SqlComma> BuildRecordProjection(System.Collections.Generic.IReadOnlyList<string> fieldNames)
    {
        var columns = new List<SqlExpr>();
        foreach (var fieldName in fieldNames)
        {
            // Upper case matches Snowflake's folding of unquoted names, so outer references such
            // as t.col1 resolve to COL1.
            var sfFieldName = fieldName.ToUpperInvariant();
            var semiAccess = Sf.SemiStructuredAccessExpression(
                Sql.SingleNameExpr(Sql.Ident("VALUE")),
                Sql.SimpleName(Sql.Ident(sfFieldName)));

            // No cast: semi-structured access already returns a variant.
            var alias = Sql.ExprAlias(
                semiAccess,
                Sql.AsClause(Sql.SimpleName(Sql.Ident(sfFieldName)), true));
            columns.Add(alias);
        }

        return Sequence.Create<SqlExpr, SqlComma>(columns);
    }

    /// <summary>
    /// Builds <c>(SELECT &lt;columns&gt; FROM TABLE(FLATTEN(INPUT =&gt; source))) AS &lt;correlation&gt;</c>
    /// where <paramref name="columns"/> is either a single <c>VALUE::type</c> projection
    /// or one alias per record field.
    /// </summary>
    private SqlTableFactor BuildFlattenDerivedTable(SqlTableFunctionFactor node,
        Sequence<SqlExpr, SqlComma> columns, OraToSnowContext ctx, bool isPackageCollection)
    {
        // The argument is taken from the current node, which may already hold the rewritten
        // package variable access.
        var collectionArg = node.TableArguments.Expr.First;
        if (isPackageCollection)
        {
            // FLATTEN needs the variant from GETVARIABLE; the cast that an earlier rewrite added
            // around it is removed so the collection is not turned into a scalar.
            collectionArg = GetUncastGetVariableExpr(collectionArg);
        }

        // TABLE(FLATTEN(INPUT => <collection>))
        var flattenCall = Sql.FunctionExpr(
            Sql.SingleNameExpr(Sql.Ident("FLATTEN")),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.NamedArgument(Sql.SimpleName(Sql.Ident("INPUT")), collectionArg)
            }));

        var flattenTable = Sql.TableValuedFunctionCall(
            Sql.SimpleName(Sql.Ident("TABLE")),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(flattenCall)
            }));

        var fromClause = Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(flattenTable));
        var selectBody = Sql.SelectBody(null, columns, Sequence.Create<SqlSelectBodyClause>(fromClause));
        var innerSelect = Sql.Select(selectBody);

        var derivedTable = Sql.DerivedTableFactor(
            Sql.SubQuery(innerSelect, true, true),
            GetDerivedTableOptions(node));

        // Every flattened collection is marked, whether scalar or record.
        EwiProcessor.AddEwiDecoration(derivedTable, ctx, OraIssueNames.CollectionExpressionFlattened);
        return derivedTable;
    }

    private static SqlExpr GetUncastGetVariableExpr(SqlExpr expr)
    {
        if (expr is SqlExplicitCast cast
            && cast.Expr is SqlFunctionExpr functionExpr
            && functionExpr.Name is SqlSingleNameExpr { } functionName
            && functionName.GetName().Equals("GETVARIABLE", System.StringComparison.OrdinalIgnoreCase))
        {
            return cast.Expr;
        }

        return expr;
    }

    private static Sequence<ISqlTableFactorOption> GetDerivedTableOptions(SqlTableFunctionFactor node)
    {
        // Only the correlation name is carried over; any other option on the original factor is
        // dropped.
        var alias = node.GetOption<SqlAsCorrelationName>();
        return alias != null
            ? Sequence.Create<ISqlTableFactorOption>(alias)
            : Sequence<ISqlTableFactorOption>.Empty;
    }
}
