/*
 * Leaf node whose text is always "scala" when it is built with metadata. Equality needs another
 * JupyterScalaKeyword with equal text, AstType reports JupyterConstants.ScalaKeyword, and a node
 * index is assigned once per type. A nested MEF-exported serializer creates blank instances under
 * its own key.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Json.AST;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Jupyter.AST;

public class JupyterScalaKeyword : JupyterAtom, IUnfixedAtom
{
    const string ScalaKeyword = "scala";
    /// <summary>
    /// The only constructor that sets no text; the serializer's CreateObject uses it.
    /// </summary>
    internal JupyterScalaKeyword() : base() { }
    internal JupyterScalaKeyword(ref AtomMetadata md) : base(ScalaKeyword, ref md) { }
    internal JupyterScalaKeyword(ref EmitMetadata md) : base(ScalaKeyword, ref md) { }

    /// <summary>
    /// Nodes of any other type, including the python and sql keywords, fail the type test and
    /// compare unequal.
    /// </summary>
    public override bool SEquals(IAst other)
    {
        return other is JupyterScalaKeyword jscalakeyword && jscalakeyword.Text.Equals(Text);
    }


    #region Nodes overrides

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return JupyterConstants.ScalaKeyword;
        }
    }
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    /// <summary>
    /// Runs once, when the type is statically initialized, so all instances share one index.
    /// </summary>
    static private readonly int nodeIndex = Atom.GetNodeIndex();

    #endregion

    #region CLONE and SERIALIZATION

    /// <summary>
    /// Returned as this serializer's Key and distinct from the other node types' keys here.
    /// </summary>
    new private const long uniqueKey = 638309937996488460L;

    /// <summary>
    /// The MEF export lets this delegate be found by its contract type, ISerializerDelegate.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Atom.Serializer<JupyterScalaKeyword>
    {
        protected override JupyterScalaKeyword CreateObject(SerializerContext ctx)
        {
            return new JupyterScalaKeyword();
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
