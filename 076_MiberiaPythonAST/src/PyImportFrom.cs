/*
 * Serves as an abstract base, below PyImport, for the "from" form of import statements. It adds no
 * members of its own, only forwarding constructors and its NodeName constant.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST;
public abstract class PyImportFrom : PyImport
{
    
    /// <summary>
    /// The filler value is ignored: PyImport always receives 0.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected PyImportFrom(int __filler)
            : base(0)
        {
        }
    
    /// <summary>
    /// Forwards the location and the error flag unchanged, so concrete subclasses decide whether
    /// the node is an error.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected PyImportFrom(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected PyImportFrom(Sequence<PlainAtom> text)
            : base(text)
        {
        }
    
    /// <summary>
    /// Location-only form that always marks the node as an error by passing isError true.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected PyImportFrom(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected PyImportFrom(PlainAtom node)
            : base(node)
        {
        }
    public const string NodeName = "ImportFrom";
}
