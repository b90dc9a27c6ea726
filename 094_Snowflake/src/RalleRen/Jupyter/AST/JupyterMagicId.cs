/*
 * Leaf node that holds arbitrary magic-identifier text. A plain string converts implicitly through
 * JupyterEmit.Instance.MagicId, and equality needs the same node type plus equal text. A nested
 * serializer, exported through MEF, creates an empty instance with the parameterless constructor
 * and identifies itself with a fixed per-type key.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Json.AST;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Jupyter.AST;

public class JupyterMagicId : JupyterAtom, IUnfixedAtom
{
    internal JupyterMagicId() : base() { }
    internal JupyterMagicId(string value, ref AtomMetadata md) : base(value, ref md) { }
    internal JupyterMagicId(string value, ref EmitMetadata md) : base(value, ref md) { }

    /// <summary>
    /// Lets callers write a string where a JupyterMagicId is expected, so node creation goes
    /// through the shared emitter instead of a constructor.
    /// </summary>
    public static implicit operator JupyterMagicId(string value)
    {
        return JupyterEmit.Instance.MagicId(value);
    }

    /// <summary>
    /// Any other node type never matches, even if its Text is the same, because the pattern test
    /// fails first.
    /// </summary>
    public override bool SEquals(IAst other)
    {
        return other is JupyterMagicId jmagicid && jmagicid.Text.Equals(Text);
    }


    #region Nodes overrides

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return JupyterConstants.MagicId;
        }
    }
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    /// <summary>
    /// Computed once per type during static initialization by Atom.GetNodeIndex, then returned by
    /// NodeIndex for every instance.
    /// </summary>
    static private readonly int nodeIndex = Atom.GetNodeIndex();

    #endregion

    #region CLONE and SERIALIZATION

    /// <summary>
    /// Hides the inherited uniqueKey so that this type's Serializer.Key reports a value distinct
    /// from the keys of the other node types here.
    /// </summary>
    new private const long uniqueKey = 638309937996488130L;

    /// <summary>
    /// The MEF export under ISerializerDelegate lets the serializer be found by that contract type.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Atom.Serializer<JupyterMagicId>
    {
        protected override JupyterMagicId CreateObject(SerializerContext ctx)
        {
            return new JupyterMagicId();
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
