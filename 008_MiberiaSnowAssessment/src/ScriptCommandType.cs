/*
 * Kinds of script commands, numbered implicitly in declaration order from Accept 0 to
 * WheneverError 18.
 */
namespace Miberia.Snow.Assessment;

/// <summary>
/// Kinds of script commands.
/// </summary>
public enum ScriptCommandType
{
    Accept,
    Append,
    ArchiveLog,
    Attribute,
    Break,
    Btitle,
    Change,
    Clear,
    Column,
    Compute,
    Define,
    Host,
    Prompt,
    Remark,
    Set,
    Show,
    Spool,
    Start,
    WheneverError,
}
