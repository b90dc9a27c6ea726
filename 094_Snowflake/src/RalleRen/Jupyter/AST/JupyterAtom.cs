/*
 * Abstract base shared by the Jupyter leaf node types, layered on the JSON atom. Its constructors
 * only forward the text, an optional integer kind and the emit or atom metadata to the matching
 * base constructor.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Snowflake.SnowConvert.Json.AST;

namespace Snowflake.SnowConvert.Jupyter.AST;

public abstract class JupyterAtom : JsonAtom, IJupyterAtom
{
    protected JupyterAtom() : base() { }
    protected JupyterAtom(string text, ref EmitMetadata md) : base(text, ref md) { }
    protected JupyterAtom(string text, int kind, ref EmitMetadata md) : base(text, kind, ref md) { }
    protected JupyterAtom(string text, int kind, ref AtomMetadata md) : base(text, kind, ref md) { }
    protected JupyterAtom(string text, ref AtomMetadata md) : base(text, ref md) { }

    /// <summary>
    /// Reading this static value ties this type's initialization to
    /// JupyterLanguageServices.InitToken.
    /// </summary>
    private static readonly Zenletia.Common.Nil InitToken = JupyterLanguageServices.InitToken;
}
