/*
 * Serves as an abstract base for import statements in the syntax tree, placed under PySmallStat.
 * It declares no members of its own beyond constructors that forward to the base and the NodeName
 * constant.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST;
public abstract class PyImport : PySmallStat
{
    
    /// <summary>
    /// The filler value is ignored: the base always receives 0.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected PyImport(int __filler)
            : base(0)
        {
        }
    
    /// <summary>
    /// Forwards the location and the error flag unchanged, so derived classes choose whether the
    /// node is an error.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected PyImport(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected PyImport(Sequence<PlainAtom> text)
            : base(text)
        {
        }
    
    /// <summary>
    /// Location-only form that always marks the node as an error by passing isError true.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected PyImport(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    protected PyImport(PlainAtom node)
            : base(node)
        {
        }
    public const string NodeName = "Import";
}
