/*
 * Holds the operations parsed from one SQL endpoint, in traversal order.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testing.Coverage.History;

internal sealed record ParsedEndpoint(List<CoverageOperation> Operations);
