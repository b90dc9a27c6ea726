/*
 * Walks one procedure's source text and returns its coverable nodes and nested call targets.
 */
using Snowflake.SnowConvert.Testing.Coverage.Models;

namespace Snowflake.SnowConvert.Testing.Coverage.Abstractions;

public interface ISourceWalker
{
    WalkResult Walk(string sourceText, string procedureId);
}
