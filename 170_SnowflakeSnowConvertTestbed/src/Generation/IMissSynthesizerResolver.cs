/*
 * Chooses the miss synthesizer for a given CLR value type.
 */
namespace Snowflake.SnowConvert.Testbed.Generation;

public interface IMissSynthesizerResolver
{
    IMissSynthesizer Resolve(System.Type valueType);
}
