/*
 * Abstract base shared by the constraint and period drop-table nodes; its constructors only
 * forward to SqlCompound so subclasses can build either regular nodes or error nodes.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST;

public abstract class SqlDropTableElement : SqlCompound
{
    public const string NodeName = "DropTableElement";
    /// <summary>
    /// The argument is ignored and 0 is always passed on; subclasses reach this overload through
    /// base(0).
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlDropTableElement(int __filler) : base(0) { }
    /// <summary>
    /// Subclasses pass false here for regular nodes, while the overload below passes true for error
    /// nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlDropTableElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
                                  
    /// <summary>Creates an error node containing a character string .</summary>
    [ExcludeFromCodeCoverage]
    protected SqlDropTableElement(Sequence<PlainAtom> text) : base(text){}

    /// <summary>Creates an error node using a pre existent LocationInfo instance.</summary>
    [ExcludeFromCodeCoverage]
    protected SqlDropTableElement(ref LocationInfo locationInfo) : base(ref locationInfo, true){ }

    [ExcludeFromCodeCoverage]
    protected SqlDropTableElement(PlainAtom node ):base(node){}
}
