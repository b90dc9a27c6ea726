/*
 * Leaf node for the keyword text "sql", which both metadata constructors supply. Equality needs
 * the same type and equal text, and AstType returns JupyterConstants.SqlKeyword. The nested
 * serializer, exported through MEF, builds an empty instance with the parameterless constructor
 * and reports its own fixed key.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Json.AST;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Jupyter.AST;

public class JupyterSqlKeyword : JupyterAtom, IUnfixedAtom
{
    const string SqlKeyword = "sql";
    /// <summary>
    /// Leaves the text unset; only the serializer below needs this constructor.
    /// </summary>
    internal JupyterSqlKeyword() : base() { }
    internal JupyterSqlKeyword(ref AtomMetadata md) : base(SqlKeyword, ref md) { }
    internal JupyterSqlKeyword(ref EmitMetadata md) : base(SqlKeyword, ref md) { }

    /// <summary>
    /// The type pattern fails for every other node class, so only sql keyword nodes can be equal.
    /// </summary>
    public override bool SEquals(IAst other)
    {
        return other is JupyterSqlKeyword jsqlkeyword && jsqlkeyword.Text.Equals(Text);
    }


    #region Nodes overrides

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return JupyterConstants.SqlKeyword;
        }
    }
    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
    /// <summary>
    /// Obtained once from Atom.GetNodeIndex during static initialization and shared by all
    /// instances.
    /// </summary>
    static private readonly int nodeIndex = Atom.GetNodeIndex();

    #endregion

    #region CLONE and SERIALIZATION

    /// <summary>
    /// Distinct from the serializer keys of the other node types in these files.
    /// </summary>
    new private const long uniqueKey = 638340210501708990L;

    /// <summary>
    /// Exported under ISerializerDelegate; CreateObject returns a blank sql keyword.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Atom.Serializer<JupyterSqlKeyword>
    {
        protected override JupyterSqlKeyword CreateObject(SerializerContext ctx)
        {
            return new JupyterSqlKeyword();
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
