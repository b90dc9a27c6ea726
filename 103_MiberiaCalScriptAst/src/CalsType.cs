// Added: CalsDelegateProvider names the node kinds and the language extent through these enums
// ([DelegateRequest((byte)CalsLanguageExtent.Cal, (short)CalsType.Comma, ...)]) but the first commit
// does not hold them; written from those callers, with the values of CalsConstants and the extent of
// CalsLanguageServices (setup.Extent = 0).
namespace Miberia.Cal.Script.Ast;

/// <summary>The language extents of the Cal script grammar.</summary>
public enum CalsLanguageExtent : byte
{
    Cal = 0,
}

/// <summary>The node kinds of the Cal script grammar (the values of <see cref="CalsConstants"/>).</summary>
public enum CalsType : short
{
    EmptyStat = CalsConstants._EmptyStat,
    StatWithTermination = CalsConstants._StatWithTermination,
    Unit = CalsConstants._Unit,
    Comma = CalsConstants._Comma,
    Ident = CalsConstants._Ident,
    Keyword = CalsConstants._Keyword,
    Literal = CalsConstants._Literal,
    Operator = CalsConstants._Operator,
    Punctuator = CalsConstants._Punctuator,
    Whitespace = CalsConstants._Whitespace,
    Stat = CalsConstants._Stat,
    TextComment = CalsConstants._TextComment,
    Atom = CalsConstants._Atom,
    Comment = CalsConstants._Comment,
    Compound = CalsConstants._Compound,
}
