/*
 * Outcomes of drawing a foreign-key value, from drawn and orphan through missing parent, deferred
 * cycle and unavailable miss.
 */
namespace Snowflake.SnowConvert.Testbed.Generation;

internal enum FkDrawStatus
{
    Drawn = 0,
    Orphan = 1,
    EmptyDeclaredParent = 2,
    MissingParent = 3,
    DeferredCycle = 4,
    MissUnavailable = 5,
}
