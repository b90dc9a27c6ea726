// Added: interfaces the first commit's node classes implement (PyAtom : IPyAtom, IPy; PyCompound : IPyCompound, IPy;
// PyComment : IPyComment, IPy) and that the pretty printer and PyExtensions.Inherited use, but that no file of this
// part declares; written in the form of the twin part's IPy.cs (168); the callers here use no member of their own.
using Zenletia.Common.AST;

namespace Miberia.Python.AST;

/// <summary>A Python node.</summary>
public interface IPy : IAst
{
}

/// <summary>A Python compound node; it can expose several names.</summary>
public interface IPyCompound : ICompound, IPy
{
}

/// <summary>A Python token (name, keyword, punctuator, literal ...).</summary>
public interface IPyAtom : IAtom, IPy
{
}

/// <summary>A Python comment.</summary>
public interface IPyComment
{
}
