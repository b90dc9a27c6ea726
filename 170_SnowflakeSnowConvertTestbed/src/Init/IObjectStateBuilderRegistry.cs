/*
 * Returns the object state builder for an object type name.
 */
namespace Snowflake.SnowConvert.Testbed.Init;

internal interface IObjectStateBuilderRegistry
{
    IObjectStateBuilder GetBuilder(string objectType);
}
