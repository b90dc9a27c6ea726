// Added: the enums of the Redshift script AST (LiteralKind, Keyword, Operator, Punctuator: RSsEmit and the
// atoms name them) are not held by the first commit; written on the pattern of the PostgreSQL script twin
// (048's Constants.cs), whose script language has no psql command lines here.
namespace Miberia.RS.Script.Ast;

/// <summary>
/// The constants used in the Redshift script version.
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
    LAST
}

/// <summary>
/// The constants used in the Redshift script version.
/// </summary>
public enum Keyword
{
    /// <summary>
    /// This enum has only LAST, which is 0, so the language defines no keywords of its own here.
    /// </summary>
    LAST
}

/// <summary>
/// The constants used in the Redshift script version.
/// </summary>
public enum Operator
{
    LAST
}

/// <summary>
/// The constants used in the Redshift script version.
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
