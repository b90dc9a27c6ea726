// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

/// <summary>A data type node.</summary>
public interface IType : ICompound
{
    /// <summary>The kind of the type (187's type replacers key their mappings by it).</summary>
    SqlType Value { get; }

    /// <summary>The size (precision and scale) the type was written with, or null.</summary>
    ITypeSize GetSize();
}
