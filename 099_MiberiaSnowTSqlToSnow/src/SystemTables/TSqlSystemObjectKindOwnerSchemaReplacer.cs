/*
 * When the claimed catalog is a kind reroute, rewrites the comparison of the SYS.SYSOBJECTS uid
 * column with the integer literal 1 into UPPER(schema column) = 'DBO'. IsApplicable first requires
 * that uid maps to exactly one column under the claimed key, then checks both operand orders.
 * NewNode repeats that lookup to get the column name and rebuilds the comparison. BeforeChildren
 * stops the visitor from descending into the comparison's operands.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Transact.Sql.Ast;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<
    Miberia.AnsiSql.AST.SqlEql,
    Miberia.AnsiSql.AST.SqlExpr,
    Miberia.Snow.TSqlToSnow.TSqlToSnowContext>;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// The OWNER-SCHEMA half of the split kind-reroute decomposition: rewrites the
/// literal owner id predicate over SYS.SYSOBJECTS (`uid = 1`, in either operand
/// order) into an upper-cased comparison of the mapped schema column with 'DBO'.
/// An alias qualifier on the column is kept.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemObjectKindOwnerSchemaReplacer
    : TSqlSingleReplaceAstDelegate<SqlEql, SqlExpr, TSqlToSnowContext>
{
    private const string OwnerIdColumn = "uid";
    /// <summary>The owner id of the dbo schema.</summary>
    private const int DboSchemaId = 1;
    /// <summary>The schema name the owner id predicate is rewritten to compare against.</summary>
    private const string DboSchemaName = "DBO";
    /// <summary>
    /// This is compared, ignoring case, with the resolved parent's schema and object names joined
    /// by a dot.
    /// </summary>
    private const string SystemObjectsTable = "SYS.SYSOBJECTS";
    private readonly ISystemCatalogMapper systemCatalogMapper;

    [ImportingConstructor]
    public TSqlSystemObjectKindOwnerSchemaReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Critical;

    protected override object SelectionKey => AnyKey;

    protected override bool IsApplicable(SqlEql node, TSqlToSnowContext ctx)
    {
        if (!TryGetOwnerSchemaColumn(ctx, out _)) {
            return false;
        }

        // The literal test comes before the column test in each order, so symbol resolution runs
        // only when the other side is the literal 1.
        return (IsDboSchemaId(node.Right) && IsOwnerIdColumn(node.Left, ctx))
            || (IsDboSchemaId(node.Left) && IsOwnerIdColumn(node.Right, ctx));
    }

    protected override SqlExpr NewNode(SqlEql node, TSqlToSnowContext ctx)
    {
        // The result is ignored because IsApplicable already succeeded against the same context.
        TryGetOwnerSchemaColumn(ctx, out var ownerSchemaColumn);
        // For 1 = o.uid the left side is the literal, so o.uid is taken as the column operand.
        var columnOperand = IsDboSchemaId(node.Left) ? node.Right : node.Left;
        SqlExpr schemaReference = Sql.SingleNameExpr(Sql.Ident(ownerSchemaColumn));
        // A qualified operand keeps its qualifier and only the final name is replaced, so o.uid
        // becomes o followed by the mapped schema column.
        if (columnOperand is TSqlQualifiedNameExpr qualified) {
            schemaReference = qualified.Copy(
                null, null, TSqlEmit.Instance.SingleNameExpr(Sql.Ident(ownerSchemaColumn)), ctx);
        }

        return node.Copy(
            CaseSensitivityUtils.ApplyUpper(schemaReference),
            null,
            Sql.LiteralExpr(Sql.Literal($"'{DboSchemaName}'", LiteralKind.String)),
            ctx);
    }

    protected override void BeforeChildren(SqlEql node, TSqlToSnowContext ctx)
    {
        ctx.Visitor.SkipChildren();
    }

    /// <summary>
    /// NumberStyles.None allows digits only, so '+1' and '1.0' are rejected. '01' parses to 1 and
    /// matches.
    /// </summary>
    private static bool IsDboSchemaId(SqlExpr operand)
    {
        return operand is SqlLiteralExpr
        {
            Literal.Kind: LiteralKind.Int,
        } literal
            && int.TryParse(
                literal.Literal!.Text,
                System.Globalization.NumberStyles.None,
                System.Globalization.CultureInfo.InvariantCulture,
                out var value)
            && value == DboSchemaId;
    }

    private bool TryGetOwnerSchemaColumn(TSqlToSnowContext ctx, out string schemaColumn)
    {
        schemaColumn = string.Empty;
        var catalogKey = TSqlSystemObjectKindReroute.GetClaimedCatalogKey(ctx);
        // A uid mapped to several columns, or to none, cannot be replaced by one column reference,
        // so the rewrite is skipped.
        if (!TSqlSystemObjectKindColumns.IsKindReroute(catalogKey)
            || !systemCatalogMapper.TryToMapColumn(catalogKey, OwnerIdColumn, out var schemaColumns)
            || schemaColumns.Count != 1) {
            return false;
        }

        schemaColumn = schemaColumns[0];
        return true;
    }

    /// <summary>
    /// Whether the operand is a uid column of the built-in SYS.SYSOBJECTS table,
    /// whether qualified by an alias or bare.
    /// </summary>
    private bool IsOwnerIdColumn(SqlExpr operand, TSqlToSnowContext ctx)
    {
        // The cheap simple-name check runs before any symbol lookup.
        if (!TSqlSystemObjectKindPredicate.GetSimpleColumnName(operand)
            .Equals(OwnerIdColumn, StringComparison.OrdinalIgnoreCase)) {
            return false;
        }

        // A qualified operand is looked up by its full name, alias included. Any shape other than
        // a single or qualified name gives an empty string.
        var columnName = operand is TSqlQualifiedNameExpr qualified
            ? qualified.GetName(NameFormat.Ansi)
            : operand is TSqlSingleNameExpr single ? single.GetName(NameFormat.Ansi) : string.Empty;
        // The parent must be built in and be exactly SYS.SYSOBJECTS. A uid column of a user table,
        // or of another system table, does not match.
        return ctx.SymbolResolver.GetSymbol<IColumnSymbol>(columnName)?.Parent is IDdlSymbol parent
            && systemCatalogMapper.IsBuiltinViewOrTable(parent)
            && (parent.SchemaName + "." + parent.ObjectName)
                .Equals(SystemObjectsTable, StringComparison.OrdinalIgnoreCase);
    }
}
