/*
 * Holds the uppercase argument name and output column names of Snowflake's FLATTEN table function;
 * INPUT is the argument.
 */
namespace Miberia.Snow.Constants;

public static class FlattenColumns
{
    public const string InputArgument = "INPUT";
    public const string IndexColumn = "INDEX";
    public const string KeyColumn = "KEY";
    public const string PathColumn = "PATH";
    public const string SeqColumn = "SEQ";
    public const string ThisColumn = "THIS";
    public const string ValueColumn = "VALUE";
}
