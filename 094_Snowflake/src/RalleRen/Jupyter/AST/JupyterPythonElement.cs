/*
 * Abstract base for Python-kind Jupyter elements. It adds no members and only forwards each
 * constructor form, plain, located, located error, text-based and atom-based, straight to
 * JupyterElement, so subclasses such as JupyterStringPythonElement can reach them.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Python.AST;
using System.Collections.Immutable;

using Snowflake.SnowConvert.Jupyter.AST;
namespace Snowflake.SnowConvert.Jupyter.AST;

public abstract class JupyterPythonElement : JupyterElement
{
    /// <summary>
    /// Hides the inherited NodeName with this kind's own name.
    /// </summary>
    public new const string NodeName = "PythonElement";
    [ExcludeFromCodeCoverage]
    protected JupyterPythonElement(int __filler)
        : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected JupyterPythonElement(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected JupyterPythonElement(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Always creates an error node, because it passes true as isError.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected JupyterPythonElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected JupyterPythonElement(PlainAtom node) : base(node)
    {
    }
}
