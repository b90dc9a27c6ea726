/*
 * Immutable snapshot of status, spec, compute pool, warehouse, external access integrations and
 * owner, where only the integration list is non-nullable.
 */
#nullable enable
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Databases.Snowflake.Models;

public sealed record SpcsServiceInfo(
    string? Status,
    string? Spec,
    string? ComputePool,
    string? QueryWarehouse,
    IReadOnlyList<string> ExternalAccessIntegrations,
    string? Owner = null
);
