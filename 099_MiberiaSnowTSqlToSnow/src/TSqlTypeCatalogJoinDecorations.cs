/*
 * Extension methods that store and read per-item decorations used to drop joins against a type
 * catalog. A prior pass calls the setters. TSqlTypeCatalogJoinReplacer,
 * TSqlTypeCatalogFactorReplacer and TSqlTypeCatalogNameColumnReplacer read the values back. Each
 * value is stored through DecorationUtils against the given IDecorable instance and a long key, so
 * a mark is only visible under the same instance that set it.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.TSqlToSnow
{
    public static class TSqlTypeCatalogJoinDecorations
    {
        /// <summary>
        /// Each key must differ from the others. If two keys were the same, one decoration would
        /// overwrite the other on the same node.
        /// </summary>
        private const long EliminableTypeCatalogJoinKey = 639012840000000001L;
        private const long EliminatedTypeCatalogFactorKey = 639012840000000003L;
        private const long TypeNameColumnTargetAliasKey = 639012840000000004L;
        private const long CollapsedTypeCatalogSourceNameKey = 639012840000000005L;
        private const long CollapsedTypeCatalogJoinKeyKey = 639012840000000006L;
        private const long TypeNameValueSourceCatalogKey = 639012840000000007L;

        public static void MarkEliminableTypeCatalogJoin(this SqlJoinedTable node, IDecorable instance)
        {
            DecorationUtils.SetDecoration(node, instance, EliminableTypeCatalogJoinKey, true);
        }

        public static bool IsEliminableTypeCatalogJoin(this SqlJoinedTable node, IDecorable instance)
        {
            // An unmarked join reads as false, so the join replacer ignores it.
            return DecorationUtils.GetDecoration(node, instance, EliminableTypeCatalogJoinKey, false);
        }

        /// <summary>
        /// The source name and the join key are stored under separate keys. A reader only treats
        /// the collapse as present when both are set.
        /// </summary>
        public static void MarkTypeCatalogJoinCollapsesRows(this SqlJoinedTable node, IDecorable instance, string typeCatalogSourceName, string joinKeyColumn)
        {
            DecorationUtils.SetDecoration(node, instance, CollapsedTypeCatalogSourceNameKey, typeCatalogSourceName);
            DecorationUtils.SetDecoration(node, instance, CollapsedTypeCatalogJoinKeyKey, joinKeyColumn);
        }

        /// <summary>
        /// The ?? turns a stored null into an empty string. The method returns true only when both
        /// values are non-empty. For example, with a source name set but no join key, it returns
        /// false with joinKeyColumn "", and no cardinality issue is added.
        /// </summary>
        public static bool TryGetTypeCatalogJoinRowCollapse(this SqlJoinedTable node, IDecorable instance, out string typeCatalogSourceName, out string joinKeyColumn)
        {
            typeCatalogSourceName = DecorationUtils.GetDecoration(node, instance, CollapsedTypeCatalogSourceNameKey, string.Empty) ?? string.Empty;
            joinKeyColumn = DecorationUtils.GetDecoration(node, instance, CollapsedTypeCatalogJoinKeyKey, string.Empty) ?? string.Empty;
            return !string.IsNullOrEmpty(typeCatalogSourceName) && !string.IsNullOrEmpty(joinKeyColumn);
        }

        public static void MarkEliminatedTypeCatalogFactor(this SqlTableOrQueryFactor node, IDecorable instance)
        {
            DecorationUtils.SetDecoration(node, instance, EliminatedTypeCatalogFactorKey, true);
        }

        public static bool IsEliminatedTypeCatalogFactor(this SqlTableOrQueryFactor node, IDecorable instance)
        {
            return DecorationUtils.GetDecoration(node, instance, EliminatedTypeCatalogFactorKey, false);
        }

        /// <summary>
        /// The alias names the column catalog that the name column replacer qualifies DATA_TYPE
        /// with.
        /// </summary>
        public static void SetTypeNameColumnTargetAlias(this SqlQualifiedNameExprBase node, IDecorable instance, string columnCatalogAlias)
        {
            DecorationUtils.SetDecoration(node, instance, TypeNameColumnTargetAliasKey, columnCatalogAlias);
        }

        public static string GetTypeNameColumnTargetAlias(this SqlQualifiedNameExprBase node, IDecorable instance)
        {
            // An empty string means no alias was set. TSqlTypeCatalogNameColumnReplacer treats
            // that as not applicable.
            return DecorationUtils.GetDecoration(node, instance, TypeNameColumnTargetAliasKey, string.Empty) ?? string.Empty;
        }

        public static void SetTypeNameValueSourceCatalog(this SqlQualifiedNameExprBase node, IDecorable instance, string typeCatalogSourceName)
        {
            DecorationUtils.SetDecoration(node, instance, TypeNameValueSourceCatalogKey, typeCatalogSourceName);
        }

        public static string GetTypeNameValueSourceCatalog(this SqlQualifiedNameExprBase node, IDecorable instance)
        {
            return DecorationUtils.GetDecoration(node, instance, TypeNameValueSourceCatalogKey, string.Empty) ?? string.Empty;
        }
    }
}
