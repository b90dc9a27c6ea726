/*
 * Leaf node for a punctuation token identified by a Punctuator enum value. The constructors hand
 * the base both the enum's text, from EnumValues.ToText, and its integer value. The kind field
 * keeps the value as a ushort: SetKind writes it, and Kind, IntKind and equality read it back. A
 * Punctuator converts implicitly through JupyterEmit, and the nested serializer creates a blank
 * instance under its own key.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using static Zenletia.Common.AST.Atom;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Json.AST;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Jupyter.AST;

using static Punctuator;

public class JupyterPunctuator : JupyterAtom
{
    /// <summary>
    /// Stored as a ushort, so SetKind keeps only the low 16 bits of its int argument; for example,
    /// 65537 is stored as 1.
    /// </summary>
    ushort kind;
    protected JupyterPunctuator() : base() { }

    internal JupyterPunctuator(Punctuator kind, ref EmitMetadata md) : base(EnumValues.ToText(kind), (int)kind, ref md) { }
    internal JupyterPunctuator(Punctuator kind, ref AtomMetadata md) : base(EnumValues.ToText(kind), (int)kind, ref md) { }
    /// <summary>
    /// Every punctuator reports Flag.Explicit, whatever its kind.
    /// </summary>
    protected override Flag Flags
    {
        get
        {
            return Flag.Explicit;
        }
    }

    /// <summary>
    /// The conversion takes an enum value, not a string, so callers write a Punctuator member
    /// directly.
    /// </summary>
    public static implicit operator JupyterPunctuator(Punctuator value)
    {
        return JupyterEmit.Instance.Punctuator(value);
    }


    #region Nodes overrides

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return JupyterConstants.Punctuator;
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;

    [ExcludeFromCodeCoverage]
    public Punctuator Kind
    {
        get
        {
            return (Punctuator)kind;
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int IntKind
    {
        get
        {
            return kind;
        }
    }

    [ExcludeFromCodeCoverage]
    protected override string SetKind(int value, bool getText)
    {
        kind = (ushort)value;
        // When getText is false, the method returns null and skips the text lookup; when it is
        // true, the text comes from the stored, already narrowed kind.
        return getText ? EnumValues.ToText((Punctuator)kind) : default;
    }

    [ExcludeFromCodeCoverage]
    public override bool SEquals(IAst other)
    {
        // Only the stored kinds are compared, not the text, so two punctuators of the same kind
        // are equal.
        return other is JupyterPunctuator jpunc && jpunc.kind == this.kind;
    }

    private static readonly int nodeIndex = Atom.GetNodeIndex();

    #endregion


    #region CLONE and SERIALIZATION

    /// <summary>
    /// Hides the base constant; this type's serializer returns it as Key, and it differs from the
    /// keys of the other node types here.
    /// </summary>
    new private const long uniqueKey = 638309937996488250L;

    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Atom.Serializer<JupyterPunctuator>
    {
        protected override JupyterPunctuator CreateObject(SerializerContext ctx)
        {
            return new JupyterPunctuator();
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
