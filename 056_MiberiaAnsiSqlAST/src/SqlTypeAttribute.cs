/*
 * Abstract base for type attribute nodes that count as SQL data types. Subclasses supply the name
 * through GetTypeName, and each constructor forwards to SqlCompound, the location-only one marking
 * an error.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public abstract class SqlTypeAttribute : SqlCompound, ISqlDataType
{
    public const string NodeName = "TypeAttribute";

    /// <summary>
    /// Each concrete subclass decides the text returned here.
    /// </summary>
    public abstract string GetTypeName();

    [ExcludeFromCodeCoverage]
    protected SqlTypeAttribute(int __filler)
        : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlTypeAttribute(
        ref LocationInfo locationInfo,
        bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlTypeAttribute(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlTypeAttribute(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlTypeAttribute(PlainAtom node)
        : base(node)
    {
    }
}
