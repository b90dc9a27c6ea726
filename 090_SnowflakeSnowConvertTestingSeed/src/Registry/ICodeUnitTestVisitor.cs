/*
 * Visitor with one overload per code-unit kind, each producing a T.
 */
namespace Snowflake.SnowConvert.Testing.Seed.Registry;

internal interface ICodeUnitTestVisitor<out T>
{
    T Visit(CodeUnitWithSignatureTest unit);
    T Visit(BteqScriptTest unit);
}
