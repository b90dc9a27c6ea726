// Added: interfaces the first commit's node classes implement (PyAtom : IPyAtom, PyComment : IPyComment,
// PyAssignName/PyAssignStar/PyAssignSingleSubs/PyExprAsName/PyGlobalStat/PyWithItem : IPyVariableDecl) and
// that PyCompound.GetLine and 121's variable loaders (PyVariableLoader<T> where T : IPyVariableDecl) use,
// but that no file declares; written from those callers beside IPy.cs.
namespace Snowflake.SnowConvert.Python.AST;

/// <summary>A Python token (name, keyword, punctuator, literal ...).</summary>
public interface IPyAtom : IPy
{
}

/// <summary>A Python comment.</summary>
public interface IPyComment
{
}

/// <summary>A node that declares variables; GetName gives the declared name.</summary>
public interface IPyVariableDecl : IPy
{
}
