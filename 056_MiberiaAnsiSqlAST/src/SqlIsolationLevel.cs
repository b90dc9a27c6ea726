/*
 * Abstract base for the isolation-level nodes of the SQL syntax tree. It adds no members and only
 * passes each constructor form to SqlCompound, so that subclasses can be built plainly, with a
 * source location, or as error nodes from a location, normalized text or a single atom.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
public abstract class SqlIsolationLevel : SqlCompound
{
    public const string NodeName = "IsolationLevel";

    /// <summary>
    /// The int is never read; it only tells this overload apart from the others, and it calls the
    /// base the same way.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlIsolationLevel(int __filler)
        : base(0)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SqlIsolationLevel(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }
    [ExcludeFromCodeCoverage]
    /// <param name="text">Normalized text of this node.  Used to report syntax errors.</param>
    protected SqlIsolationLevel(Sequence<PlainAtom> text)
        : base(text) { }
    [ExcludeFromCodeCoverage]
    protected SqlIsolationLevel(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) { }
    [ExcludeFromCodeCoverage]
    protected SqlIsolationLevel(PlainAtom node)
        : base(node) { }
}
}
