/*
 * Tags for LIKE pattern pieces: literal text, any run, one character and a character class.
 */
namespace Snowflake.SnowConvert.Testbed.State;

internal static class LikePatternKinds
{
    public const string Literal = "literal";
    public const string AnyRun = "any";
    public const string AnyChar = "one";
    public const string CharacterClass = "class";
}
