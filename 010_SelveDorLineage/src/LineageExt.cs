/*
 * Holds extension helpers for lineage analysis. They build the caller element for a relation, mark
 * and query ignored nodes through a boolean decoration, and decide whether a SQL name should be
 * reported. GetObjectName reads the context's flag for reporting member access, and
 * GetCalledSymbolName uses the symbol resolver to drop calls made through a type.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using SnowFlake.Common.Script.Ast;

namespace SelveDor.Lineage;

public static class LineageExt
{
    /// <summary>
    /// This is the decoration key shared by Ignore and ShouldBeIgnored.
    /// </summary>
    private const long ExpectedIgnoredNodeKey = 638241593286798730L;

    public static CallerElement GetCallerElement(this ILineageTracker tracker, object node, RelationKind relationKind)
    {
        // Starts from the tracker's current caller, and a node that implements
        // IDynamicCallerElement may replace it based on the relation kind.
        CallerElement myCaller = new(tracker.CurrentCallerObjectType,
            tracker.CurrentCallerObjectName,
            tracker.CurrentCallerObjectDatabase,
            tracker.CurrentCallerObjectSchema,
            tracker.CurrentCallerObjectFullName);
        if (node is IDynamicCallerElement dynamicCaller)
        {
            myCaller = dynamicCaller.GetCallerElement(relationKind, myCaller);
        }

        return myCaller;
    }

    public static void Ignore(this ICompound node, IDecorable instance)
    {
        instance.GetDecoration<bool>(ExpectedIgnoredNodeKey)
            .Save(node,true);
    }

    public static bool ShouldBeIgnored(this ICompound node, IDecorable instance)
    {
        // Returns false when the node was never marked with Ignore.
        return GetDecoration(node, instance, ExpectedIgnoredNodeKey, false);
    }

    internal static ISqlName? GetObjectName(this SqlMemberAccessExpr node, ILineageContext ctx)
    {
        // Inside DML or a host parameter name the function returns null, so no member access is
        // reported there.
        if (!ctx.ShouldReportMemberAccessAsReference)
        {
            return null;
        }

        if (node.Owner is ISqlName ownerName)
        {
            return ownerName.ValidateMemberAccess();
        }

        return null;
    }

    internal static ISqlName? GetCalledSymbolName(this ISqlName node, ILineageContext ctx)
    {
        var key = SqlSymbolKeyFactory.Instance.CreateKey(
            node.GetName(NameFormat.FullyQualified));
        // Only the qualifier part of the name is looked up as a type.
        if (key is IQualifiedSymbolKey qualifiedKey)
        {
            key = qualifiedKey.PruneChild();
            // A qualifier that resolves to a type symbol gives null. Any other qualifier, and an
            // unqualified name, returns the node unchanged.
            return ctx.SymbolResolver.GetSymbol<ISqlTypeSymbol>(key.Key) is { } typeSymbol
                ? null
                : node;
        }

        return node;
    }

    private static ISqlName? ValidateMemberAccess(this ISqlName node)
    {
        switch (node) {
            case SqlMemberAccessExpr memberAccess:
                // A member access whose owner is a function call is not reported, for example a
                // member read from a call's result.
                return memberAccess.Owner is SqlFunctionExpr ? null : node;
            default:
                return node;
        }
    }

    private static T GetDecoration<T>(ICompound node, IDecorable instance, long decorationKey, T defaultValue)
    {
        var decoration = instance.GetDecoration<T>(decorationKey);
        // Falls back to the default when the decoration is missing or has no entry for this node.
        return decoration?.TryGetValue(node, out T result) == true ? result : defaultValue;
    }
}
