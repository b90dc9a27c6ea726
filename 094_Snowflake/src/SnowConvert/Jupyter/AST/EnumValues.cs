/*
 * Maps Punctuator values to their literal source text through an extension method that delegates
 * to a private switch.
 */
namespace Snowflake.SnowConvert.Jupyter.AST;

internal static class EnumValues 
{ 
    public static string ToText(this Punctuator pt) => GetText(pt);

    private static string GetText(Punctuator kind)
    {
        // Unlisted values, including any added later, throw InvalidOperationException instead of
        // returning text.
        return kind switch
        {
            Punctuator.Quote => "\"",
            Punctuator.LBracket => "[",
            Punctuator.RBracket => "]",
            Punctuator.Percentage => "%",
            Punctuator.DoublePercentage => "%%",
            _ => throw new System.InvalidOperationException(),
        };
    }
}
