/*
 * Abstract base for SQL-kind Jupyter elements. It declares no children and only forwards each
 * constructor form, plain, located, located error, text-based and atom-based, to JupyterElement,
 * so that subclasses can use them.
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

public abstract class JupyterSqlElement : JupyterElement
{
    /// <summary>
    /// Hides the inherited NodeName with this kind's own name.
    /// </summary>
    public new const string NodeName = "SqlElement";
    [ExcludeFromCodeCoverage]
    protected JupyterSqlElement(int __filler)
        : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected JupyterSqlElement(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected JupyterSqlElement(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Always creates an error node, because it passes true as isError.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected JupyterSqlElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected JupyterSqlElement(PlainAtom node) : base(node)
    {
    }
}
