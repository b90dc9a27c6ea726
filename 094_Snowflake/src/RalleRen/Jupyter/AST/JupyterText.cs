/*
 * Leaf node that carries free text. Outside serialization, it can be built only through the
 * internal metadata constructors or the implicit string conversion, which calls
 * JupyterEmit.Instance.Text. The private parameterless constructor is reached only from the nested
 * serializer, which MEF exports with its own key.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Json.AST;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Jupyter.AST;

public class JupyterText : JupyterAtom, IUnfixedAtom
{
    internal JupyterText(string value, ref AtomMetadata md) : base(value, ref md) { }
    internal JupyterText(string value, ref EmitMetadata md) : base(value, ref md) { }
    /// <summary>
    /// Although it is private, the nested Serializer can call it, because nested types can access
    /// their enclosing type's private members.
    /// </summary>
    private JupyterText() : base() { }

    /// <summary>
    /// Routes string-to-node conversion through the shared emitter instead of the internal
    /// constructors.
    /// </summary>
    public static implicit operator JupyterText(string value)
    {
        return JupyterEmit.Instance.Text(value);
    }

    /// <summary>
    /// Only another JupyterText with equal Text matches; the keyword and magic-id nodes fail the
    /// type test.
    /// </summary>
    public override bool SEquals(IAst other)
    {
        return other is JupyterText jtext && jtext.Text.Equals(Text);
    }


    #region Nodes overrides

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return JupyterConstants.Text;
        }
    }
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    static private readonly int nodeIndex = Atom.GetNodeIndex();

    #endregion

    #region CLONE and SERIALIZATION

    /// <summary>
    /// Serializer.Key returns this value; it differs from every other node type's key here.
    /// </summary>
    new private const long uniqueKey = 638340068627678150L;

    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Atom.Serializer<JupyterText>
    {
        protected override JupyterText CreateObject(SerializerContext ctx)
        {
            return new JupyterText();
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
