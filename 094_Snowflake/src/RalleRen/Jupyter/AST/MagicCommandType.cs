/*
 * Classifies a magic command as Python, Scala, Sql, Other or None.
 */
namespace Snowflake.SnowConvert.Jupyter.AST;

public enum MagicCommandType
{
    Python,
    Scala,
    Sql,
    Other,
    None
}
