// Added: the interfaces ISparksAtom, ISparksCompound, ISparksComment (the bases of the Spark script tokens,
// nodes and comments) are used by the first commit (SparksAtom, SparksCompound, SparksComment, SparksWhitespace)
// but not held by it; written from those callers on the pattern of the Snowflake script twin (137).
using Zenletia.Common.AST;

namespace Snowflake.CodeModeling.Spark.Script.AST;

/// <summary>A Spark script token.</summary>
public interface ISparksAtom : IAtom
{
}

/// <summary>A Spark script node.</summary>
public interface ISparksCompound : ICompound
{
}

/// <summary>A Spark script comment (or the whitespace kept with the tokens).</summary>
public interface ISparksComment : IComment
{
}
