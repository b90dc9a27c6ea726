namespace Miberia.Pg.Script.Ast;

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
    PgsqlCommandOption,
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
