/*
 * Holds the markers for an object-id identity comparison and its OBJECT_ID operand, each stored on
 * the IDecorable instance under its own key against a node. One entry is a string naming the
 * comparand's catalog. The other four are flags for the comparison itself, its admission, the
 * comparand body and a grouping key. Every flag setter writes true, so each flag reads false until
 * its setter runs.
 */
using Miberia.Snow.Common.Utils;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow;

// Node-bound decorations for the T-SQL object-id identity comparison
// (`X.id = O.object_id`) and its `OBJECT_ID('schema.name')` operand: the
// comparand catalog, the comparison and admission markers, the comparand body
// marker and the grouping key marker.
public static class TSqlSystemObjectKindIdentityDecorations
{
    private const long ObjectIdIdentityComparandCatalogKey = 639925000000004672L;

    private const long ObjectIdIdentityComparisonKey = 639925000000004673L;

    private const long ObjectIdIdentityAdmittedKey = 639925000000004674L;

    private const long ObjectIdIdentityComparandBodyKey = 639925000000004675L;

    private const long ObjectIdIdentityGroupingKeyKey = 639925000000004676L;

    /// <summary>
    /// The catalogKey string is stored exactly as it is passed in.
    /// </summary>
    public static void SetObjectIdIdentityComparandCatalog(this ICompound node, IDecorable instance, string catalogKey)
        => node.SetDecoration(instance, ObjectIdIdentityComparandCatalogKey, catalogKey);

    /// <summary>
    /// Falls back to string.Empty, and the ?? also turns a stored null into string.Empty, so
    /// callers always get a non-null string. An unset catalog therefore reads the same as one set
    /// to empty.
    /// </summary>
    public static string GetObjectIdIdentityComparandCatalog(this ICompound node, IDecorable instance)
        => node.GetDecoration<string>(instance, ObjectIdIdentityComparandCatalogKey, string.Empty) ?? string.Empty;

    public static void SetObjectIdIdentityComparison(this ICompound node, IDecorable instance)
        => node.SetDecoration(instance, ObjectIdIdentityComparisonKey, true);

    public static bool IsObjectIdIdentityComparison(this ICompound node, IDecorable instance)
        => node.GetDecoration(instance, ObjectIdIdentityComparisonKey, false);

    public static void SetObjectIdIdentityAdmitted(this ICompound node, IDecorable instance)
        => node.SetDecoration(instance, ObjectIdIdentityAdmittedKey, true);

    public static bool IsObjectIdIdentityAdmitted(this ICompound node, IDecorable instance)
        => node.GetDecoration(instance, ObjectIdIdentityAdmittedKey, false);

    public static void SetObjectIdIdentityComparandBody(this ICompound node, IDecorable instance)
        => node.SetDecoration(instance, ObjectIdIdentityComparandBodyKey, true);

    public static bool IsObjectIdIdentityComparandBody(this ICompound node, IDecorable instance)
        => node.GetDecoration(instance, ObjectIdIdentityComparandBodyKey, false);

    public static void SetObjectIdIdentityGroupingKey(this ICompound node, IDecorable instance)
        => node.SetDecoration(instance, ObjectIdIdentityGroupingKeyKey, true);

    public static bool IsObjectIdIdentityGroupingKey(this ICompound node, IDecorable instance)
        => node.GetDecoration(instance, ObjectIdIdentityGroupingKeyKey, false);
}
