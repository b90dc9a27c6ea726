using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.SystemTables;

namespace Miberia.Snow.TSqlToSnow;

public static class SystemColumnRerouteScope
{
    // Classifies the column against the system reroute of the enclosing select body. The column's own
    // owner is compared with the reroute origin: a mismatch is another source, and a missing origin or
    // owner means the reroute is not this column's source.
    public static RerouteScope Classify(string columnFullName, TSqlToSnowContext ctx, out string reroutedObjectKey)
    {
        // The out key stays empty on every path except ResolvesHere.
        reroutedObjectKey = string.Empty;
        var selectBody = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);
        if (selectBody == null)
        {
            return RerouteScope.NoReroute;
        }
        var objectKey = Decorations.GetSourceSystemBuiltinObjectKey(selectBody, ctx.ItemInstance);
        if (string.IsNullOrEmpty(objectKey))
        {
            return RerouteScope.NoReroute;
        }
        var origin = TSqlDecorations.GetSystemCatalogRerouteOrigin(selectBody, ctx.ItemInstance);
        var owner = GetOwner(columnFullName, ctx);
        // NotThisColumnsSource differs from OtherSource: the reroute exists, but without an origin
        // or a resolvable owner the column cannot be matched to it either way.
        if (string.IsNullOrEmpty(origin) || owner == null)
        {
            return RerouteScope.NotThisColumnsSource;
        }
        if (!IsObject(owner, origin))
        {
            return RerouteScope.OtherSource;
        }
        reroutedObjectKey = objectKey;
        return RerouteScope.ResolvesHere;
    }

    // Correlated counterpart of Classify: the qualifier binds a source declared by an outer select
    // body. That body's key is used only when it is a kind reroute whose origin is the column's owner;
    // everything else is NoReroute.
    public static RerouteScope ClassifyCorrelated(string qualifier, string columnFullName, TSqlToSnowContext ctx, out string reroutedObjectKey)
    {
        reroutedObjectKey = string.Empty;
        var selectBody = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);
        SqlSelectBody outer = null;
        SqlTableFactor source;
        // A declaring source equal to the nearest select body is not correlated, and Classify
        // handles it instead.
        if (selectBody == null ||
            !TSqlSystemObjectKindIdentityOperand.TryGetDeclaringSource([.. ctx.GetParents()], 0, qualifier, out outer, out source) ||
            ReferenceEquals(outer, selectBody))
        {
            return RerouteScope.NoReroute;
        }
        var objectKey = Decorations.GetSourceSystemBuiltinObjectKey(outer, ctx.ItemInstance);
        var origin = TSqlDecorations.GetSystemCatalogRerouteOrigin(outer, ctx.ItemInstance);
        // Only kind reroutes apply across a correlation; any other outer reroute leaves the column
        // unmapped here.
        if (!TSqlSystemObjectKindColumns.IsKindReroute(objectKey) || string.IsNullOrEmpty(origin))
        {
            return RerouteScope.NoReroute;
        }
        var owner = GetOwner(columnFullName, ctx);
        if (owner == null || !IsObject(owner, origin))
        {
            return RerouteScope.NoReroute;
        }
        reroutedObjectKey = objectKey;
        return RerouteScope.ResolvesHere;
    }

    // Whether the enclosing select body carries a non-empty catalog reroute key.
    public static bool IsRerouted(TSqlToSnowContext ctx)
    {
        var selectBody = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);
        return selectBody != null &&
            !string.IsNullOrEmpty(Decorations.GetSourceSystemBuiltinObjectKey(selectBody, ctx.ItemInstance));
    }

    // The select body's own reroute key wins over the scoped key; a column of another source gets no key.
    public static string MappingObjectKey(RerouteScope rerouteScope, SqlSelectBody selectBody, string scopedObjectKey, IDecorable instance)
    {
        // OtherSource yields an empty key even when the select body has its own reroute, so a
        // column of an unrerouted table is never mapped against it.
        if (rerouteScope == RerouteScope.OtherSource)
        {
            return string.Empty;
        }
        var own = selectBody != null ? Decorations.GetSourceSystemBuiltinObjectKey(selectBody, instance) : null;
        return string.IsNullOrEmpty(own) ? scopedObjectKey : own;
    }

    private static IDdlSymbol GetOwner(string columnFullName, TSqlToSnowContext ctx) =>
        ctx.SymbolResolver.GetSymbol<IColumnSymbol>(columnFullName)?.Parent as IDdlSymbol;

    /// <summary>
    /// The owner is matched as "schema.object", ignoring case, e.g. owner sys.objects matches
    /// origin "SYS.OBJECTS".
    /// </summary>
    private static bool IsObject(IDdlSymbol owner, string objectKey) =>
        $"{owner.SchemaName}.{owner.ObjectName}".Equals(objectKey, StringComparison.OrdinalIgnoreCase);
}
