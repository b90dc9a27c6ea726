/*
 * Lowercase string labels for kinds of schema objects, the sort of text a TSqlTypeRule carries as
 * its ObjectType.
 */
namespace Snowflake.SnowConvert.Arrange;

public static class ArrangeObjectTypes
{
    public const string Table = "table";
    public const string View = "view";
    public const string Procedure = "procedure";
    public const string Function = "function";
    public const string Trigger = "trigger";
    public const string Sequence = "sequence";
    public const string Type = "type";
    public const string Alter = "alter";
    public const string Schema = "schema";
    public const string Database = "database";
    public const string User = "user";
    public const string Role = "role";
    public const string Index = "index";
    /// <summary>
    /// Unlike the others, this label is not a bare kind name but carries a suffix.
    /// </summary>
    public const string Unknown = "unknown_type";
}
