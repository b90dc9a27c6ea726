/*
 * Public names of three value providers: bothify, free text and lexify.
 */
namespace Snowflake.SnowConvert.Testbed.Generation;

public static class FakerProviderNames
{
    public const string Bothify = "bothify";
    public const string FreeText = "free_text";
    public const string Lexify = "lexify";
}
