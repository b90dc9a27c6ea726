/*
 * Builds the state of one object from a build context and returns nothing.
 */
namespace Snowflake.SnowConvert.Testbed.Init;

internal interface IObjectStateBuilder
{
    void Build(ObjectBuildContext context);
}
