using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using PyToken = Zenletia.Common.AST.Token<Zenletia.Common.AST.PlainAtom, Snowflake.RalleRen.Python.AST.PyErrorAtom>;
using Snowflake.RalleRen.Json.AST;
using Snowflake.RalleRen.Python.AST;
using System.Collections.Immutable;

using Snowflake.RalleRen.Jupyter.AST;
using Snowflake.RalleRen.Jupyter.AST.Atoms;
namespace Snowflake.RalleRen.Jupyter.AST;

/// <summary>
/// Abstract base for Scala-content cell elements; it only forwards constructors to JupyterElement.
/// </summary>
public abstract class JupyterScalaElement : JupyterElement
{
    public new const string NodeName = "ScalaElement";
    [ExcludeFromCodeCoverage]
    protected JupyterScalaElement(int __filler)
        : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected JupyterScalaElement(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected JupyterScalaElement(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected JupyterScalaElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected JupyterScalaElement(PlainAtom node) : base(node)
    {
    }
}
