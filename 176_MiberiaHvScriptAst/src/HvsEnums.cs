// Added: the LiteralKind, Keyword, Operator and Punctuator enumerations of the Hive script AST, used by the
// first commit (176's own nodes, language services and delegate provider, 159's HvsParser, 208's DbxsParser, 064 HvToSnow) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and of its Pg twin (048).
namespace Miberia.Hv.Script.Ast;

/// <summary>
/// The constants used in the Pg.net version.
/// </summary>
public enum LiteralKind
{
    String,
    Integer,
    Real,
    Null,
    /// <summary>
    /// LAST always comes last, so its numeric value equals the number of kinds before it; new kinds
    /// must be inserted above it.
    /// </summary>
    HvsqlCommandOption,
    LAST
}

/// <summary>
/// The constants used in the Pg.net version.
/// </summary>
public enum Keyword
{
    /// <summary>
    /// This enum has only LAST, which is 0, so the language defines no keywords of its own here.
    /// </summary>
    LAST
}

/// <summary>
/// The constants used in the Pg.net version.
/// </summary>
public enum Operator
{
    LAST
}

/// <summary>
/// The constants used in the Pg.net version.
/// </summary>
public enum Punctuator
{
    Dollar,
    Slash,
    Comma,
    Lpar,
    Rpar,
    Lbrack,
    Rbrack,
    Semicolon,
    Apostrophe,
    LAST
}
