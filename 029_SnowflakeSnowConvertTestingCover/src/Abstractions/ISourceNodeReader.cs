/*
 * Returns a mutable list of coverable nodes for one registry entry, given the project root.
 */
using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.Abstractions;

internal interface ISourceNodeReader
{
    System.Collections.Generic.List<CoverableNode> TryRead(ScaiRegistryEntry entry, string projectRoot);
}
