/*
 * Recognizes references to three built-in high-availability catalog views and replaces each with a
 * derived table that has the view's column names and types but no rows. IsApplicable and NewNode
 * both run TryGetProjection, which resolves the reference to a built-in sys symbol, looks its
 * object name up in ProjectionsByView and checks how the reference is schema-qualified. NewNode
 * runs that check against the context's original node, while IsApplicable runs it against the node
 * it was given. Column types are kept as factories, so a type node is built only when the factory
 * is invoked.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Runtime.InteropServices;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replaces HADR built-in catalog views with empty derived tables.
    /// </summary>
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlHighAvailabilityCatalogViewReplacer :
        TSqlSingleReplaceAstDelegate<SqlTableOrQueryFactor, SqlTableFactor, TSqlToSnowContext>
    {
        /// <summary>
        /// Column sizes and precisions passed to Sized, Number and Datetime when the projections
        /// below are built.
        /// </summary>
        private const int UniqueIdentifierLength = 36;
        private const int NameLength = 128;
        private const int ServerNameLength = 256;
        private const int DescriptionLength = 60;
        private const int SidLength = 85;
        private const int ClusterNodeStatusDescriptionLength = 7;
        private const int TinyintPrecision = 3;
        private const int DatetimeFractionalSecondPrecision = 3;

        /// <summary>
        /// Passed to TryGetBuiltinSysSymbol to decide whether a table reference is a built-in sys
        /// object.
        /// </summary>
        private readonly ISystemCatalogMapper systemCatalogMapper;

        [ImportingConstructor]
        public TSqlHighAvailabilityCatalogViewReplacer(ISystemCatalogMapper systemCatalogMapper)
        {
            this.systemCatalogMapper = systemCatalogMapper;
        }

        public override PriorityLevel SCPriority => PriorityLevel.PriorityStatement100;

        protected override object SelectionKey => AnyKey;

        protected override bool IsApplicable(
            SqlTableOrQueryFactor node,
            TSqlToSnowContext ctx)
        {
            // Passes the node as both the current and the original factor, so applicability is
            // judged on the tree as it is now.
            return TryGetProjection(node, node, ctx, out _);
        }

        protected override SqlTableFactor NewNode(
            SqlTableOrQueryFactor node,
            TSqlToSnowContext ctx)
        {
            // NewNode returns null if the context holds no original table factor or if the
            // projection lookup fails on that original.
            if (ctx.OriginalNode is not SqlTableOrQueryFactor originalNode)
            {
                return null;
            }

            if (!TryGetProjection(node, originalNode, ctx, out var projection))
            {
                return null;
            }

            // Builds the empty derived table from the matched view's column list, with the current
            // node also passed in.
            return TSqlEmptyRelation.BuildDerivedTable(projection, node);
        }

        /// <summary>
        /// Each helper returns a factory rather than a type, so the static projection arrays hold
        /// no type nodes, only closures over an alias, a length or a precision.
        /// </summary>
        private static System.Func<SqlDataType> Sized(SqlTypeAlias alias, int length)
        {
            return () => TSqlEmptyRelation.Sized(alias, length);
        }

        private static System.Func<SqlDataType> Simple(SqlTypeAlias alias)
        {
            return () => TSqlEmptyRelation.Simple(alias);
        }

        /// <summary>
        /// Scale is fixed at 0, so Number(TinyintPrecision) describes a number with precision 3 and
        /// no fractional digits.
        /// </summary>
        private static System.Func<SqlDataType> Number(int precision)
        {
            return () => Sf.NumberType(Sql.DataTypeSize(Sql.LiteralPrecision(precision), true, Sql.LiteralPrecision(0)));
        }

        private static System.Func<SqlDataType> Datetime()
        {
            // Timestamp without time zone, with DatetimeFractionalSecondPrecision (3)
            // fractional-second digits.
            return () => Sql.DateTimeType(Sql.TimestampNTZ(Sql.DataTypeSize(Sql.LiteralPrecision(DatetimeFractionalSecondPrecision))));
        }

        private bool TryGetProjection(
            SqlTableOrQueryFactor node,
            SqlTableOrQueryFactor original,
            TSqlToSnowContext ctx,
            out ImmutableArray<(string Name, System.Func<SqlDataType> Type)> projection)
        {
            // Gives the out parameter a value on the paths where the chain stops before
            // TryGetValue. If TryGetValue succeeds but a later check fails, projection holds the
            // view's columns even though the method returns false, so callers may use it only when
            // the result is true.
            projection = ImmutableArray<(string Name, System.Func<SqlDataType> Type)>.Empty;

            // All four conditions must hold in order: the reference resolves to a built-in sys
            // symbol with a name, that name is one of the mapped views, an original factor exists,
            // and the HA schema-qualification helper accepts the original reference.
            if (TSqlSystemCatalogObject.TryGetBuiltinSysSymbol(node.TableOrQuery, systemCatalogMapper,
                ctx.SymbolResolver, out var builtinSymbol) &&
                builtinSymbol.ObjectName is { } objectName &&
                ProjectionsByView.TryGetValue(objectName, out projection) &&
                original is not null &&
                TSqlHighAvailabilityCatalogDecorations.TryGetHaCatalogSchemaQualifiedReference(original, ctx.ItemInstance, out bool hasExplicitNonSysSchema))
            {
                // A reference carrying an explicit schema other than sys is rejected, so it is not
                // replaced even though the view name matches.
                return !hasExplicitNonSysSchema;
            }

            return false;
        }

        /// <summary>
        /// Columns are listed in the order handed to BuildDerivedTable.
        /// </summary>
        private static readonly ImmutableArray<(string Name, System.Func<SqlDataType> Type)> AvailabilityReplicasProjection = ImmutableArray.Create<(string, System.Func<SqlDataType>)>(
            ("replica_id", Sized(SqlTypeAlias.NVarchar, UniqueIdentifierLength)),
            ("group_id", Sized(SqlTypeAlias.NVarchar, UniqueIdentifierLength)),
            ("replica_metadata_id", Simple(SqlTypeAlias.Int)),
            ("replica_server_name", Sized(SqlTypeAlias.NVarchar, ServerNameLength)),
            ("owner_sid", Sized(SqlTypeAlias.Varbinary, SidLength)),
            ("endpoint_url", Sized(SqlTypeAlias.NVarchar, ServerNameLength)),
            ("availability_mode", Number(TinyintPrecision)),
            ("availability_mode_desc", Sized(SqlTypeAlias.NVarchar, DescriptionLength)),
            ("failover_mode", Number(TinyintPrecision)),
            ("failover_mode_desc", Sized(SqlTypeAlias.NVarchar, DescriptionLength)),
            ("session_timeout", Simple(SqlTypeAlias.Int)),
            ("primary_role_allow_connections", Number(TinyintPrecision)),
            ("primary_role_allow_connections_desc", Sized(SqlTypeAlias.NVarchar, DescriptionLength)),
            ("secondary_role_allow_connections", Number(TinyintPrecision)),
            ("secondary_role_allow_connections_desc", Sized(SqlTypeAlias.NVarchar, DescriptionLength)),
            ("create_date", Datetime()),
            ("modify_date", Datetime()),
            ("backup_priority", Simple(SqlTypeAlias.Int)),
            ("read_only_routing_url", Sized(SqlTypeAlias.NVarchar, ServerNameLength)),
            ("seeding_mode", Number(TinyintPrecision)),
            ("seeding_mode_desc", Sized(SqlTypeAlias.NVarchar, DescriptionLength)),
            ("read_write_routing_url", Sized(SqlTypeAlias.NVarchar, ServerNameLength)));

        private static readonly ImmutableArray<(string Name, System.Func<SqlDataType> Type)> AvailabilityGroupStatesProjection = ImmutableArray.Create<(string, System.Func<SqlDataType>)>(
            ("group_id", Sized(SqlTypeAlias.NVarchar, UniqueIdentifierLength)),
            ("primary_replica", Sized(SqlTypeAlias.NVarchar, NameLength)),
            ("primary_recovery_health", Number(TinyintPrecision)),
            ("primary_recovery_health_desc", Sized(SqlTypeAlias.NVarchar, DescriptionLength)),
            ("secondary_recovery_health", Number(TinyintPrecision)),
            ("secondary_recovery_health_desc", Sized(SqlTypeAlias.NVarchar, DescriptionLength)),
            ("synchronization_health", Number(TinyintPrecision)),
            ("synchronization_health_desc", Sized(SqlTypeAlias.NVarchar, DescriptionLength)));

        private static readonly ImmutableArray<(string Name, System.Func<SqlDataType> Type)> ClusterNodesProjection = ImmutableArray.Create<(string, System.Func<SqlDataType>)>(
            ("NodeName", Sized(SqlTypeAlias.NVarchar, NameLength)),
            ("status", Simple(SqlTypeAlias.Int)),
            ("status_description", Sized(SqlTypeAlias.NVarchar, ClusterNodeStatusDescriptionLength)),
            ("is_current_owner", Simple(SqlTypeAlias.Bit)));

        /// <summary>
        /// Keyed by bare view name with the identifier comparer, and the dictionary is built with
        /// that same comparer, so lookups match names the way that comparer does. Any view not
        /// listed here makes TryGetProjection return false.
        /// </summary>
        private static readonly ImmutableDictionary<string, ImmutableArray<(string Name, System.Func<SqlDataType> Type)>> ProjectionsByView =
            new Dictionary<string, ImmutableArray<(string Name, System.Func<SqlDataType> Type)>>(
                TSqlSystemTablesUtilities.IdentifierComparer)
            {
                ["availability_replicas"] = AvailabilityReplicasProjection,
                ["dm_hadr_availability_group_states"] = AvailabilityGroupStatesProjection,
                ["dm_os_cluster_nodes"] = ClusterNodesProjection
            }.ToImmutableDictionary(TSqlSystemTablesUtilities.IdentifierComparer);
    }
}
