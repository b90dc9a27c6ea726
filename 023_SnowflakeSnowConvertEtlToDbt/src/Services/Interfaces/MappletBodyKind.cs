/*
 * Two cases classifying a mapplet body: Pure or Imperative.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

public enum MappletBodyKind
{
    Pure,
    Imperative
}
