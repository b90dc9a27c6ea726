// Added: the first commit uses these interfaces (in its node classes and callers, e.g. 186's
// transformers test `is IJSProgramElement`) but does not hold them; written from their callers.
using Zenletia.Common.AST;

namespace Zenletia.JavaScript.AST;

/// <summary>The root of every JavaScript syntax node.</summary>
public interface IJS : IAst
{
}

/// <summary>A JavaScript token (keyword, punctuator, operator, identifier, literal ...).</summary>
public interface IJSAtom : IAtom, IJS
{
}

/// <summary>A JavaScript compound node.</summary>
public interface IJSCompound : ICompound, IJS
{
}

/// <summary>What may stand in a parameter list (JSParamList.Params, a setter's parameter).</summary>
public interface IJSParameter : IJSCompound
{
}

/// <summary>What may stand at the top of a program or function body: statements and function declarations.</summary>
public interface IJSProgramElement : IJSCompound
{
}

/// <summary>An expression that names what it accesses (JSSingleAccess).</summary>
public interface IJSAccess : IJSCompound
{
}
