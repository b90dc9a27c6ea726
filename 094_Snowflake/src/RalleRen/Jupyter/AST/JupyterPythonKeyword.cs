/*
 * Leaf node for the fixed keyword text "python". Both metadata constructors hard-code that text,
 * and the nested serializer uses the parameterless one. Equality needs the same type and equal
 * text. AstType returns JupyterConstants.PythonKeyword, and a per-type node index is taken once
 * from Atom.GetNodeIndex.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Json.AST;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Jupyter.AST;

public class JupyterPythonKeyword : JupyterAtom, IUnfixedAtom
{
    const string PythonKeyword = "python";
    /// <summary>
    /// Gives no text to the base; CreateObject in the serializer below uses this constructor.
    /// </summary>
    internal JupyterPythonKeyword() : base() { }
    internal JupyterPythonKeyword(ref AtomMetadata md) : base(PythonKeyword, ref md) { }
    internal JupyterPythonKeyword(ref EmitMetadata md) : base(PythonKeyword, ref md) { }

    /// <summary>
    /// The type test comes first, so the scala and sql keyword nodes never match this one.
    /// </summary>
    public override bool SEquals(IAst other)
    {
        return other is JupyterPythonKeyword jpythonkeyword && jpythonkeyword.Text.Equals(Text);
    }


    #region Nodes overrides

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return JupyterConstants.PythonKeyword;
        }
    }
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    static private readonly int nodeIndex = Atom.GetNodeIndex();

    #endregion

    #region CLONE and SERIALIZATION

    /// <summary>
    /// Returned by Serializer.Key; it differs from the keys of every other node type in these
    /// files.
    /// </summary>
    new private const long uniqueKey = 638309937996488340L;

    /// <summary>
    /// The MEF export as ISerializerDelegate makes this nested class discoverable; CreateObject
    /// returns a keyword built without text.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Atom.Serializer<JupyterPythonKeyword>
    {
        protected override JupyterPythonKeyword CreateObject(SerializerContext ctx)
        {
            return new JupyterPythonKeyword();
        }

        [ExcludeFromCodeCoverage]
        public override long Key
        {
            get
            {
                return uniqueKey;
            }
        }
    }
    #endregion
}
