/*
 * Represents one operator token as an SQL atom that stores its Operator kind in a 16-bit field.
 * Nodes come either from RSEmit through the explicit conversion, with their text taken from
 * OperatorExt, or from parsed text. Equality compares only the kind, and a nested serializer
 * exported through MEF recreates the nodes.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast;

public partial class RSOperator : SqlAtom
{
    private const long uniqueKey = 639276723833044760L;

    protected RSOperator() { }

    internal RSOperator(Operator kind, ref EmitMetadata md)
    : base(kind.ToText(), (int)kind, ref md)
    { }

    internal RSOperator(string text, Operator kind, ref AtomMetadata md)
    : base(text, (int)kind, ref md)
    { }

    /// <summary>
    /// Static field initializers run in the order written, so this read happens before GetNodeIndex
    /// is called.
    /// </summary>
    static readonly Nil InitToken = RSLanguageServices.InitToken;

    static readonly int nodeIndex = GetNodeIndex();

    private ushort kind;

    [ExcludeFromCodeCoverage]
    protected override int AstType => RSConstants.Operator;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;

    [ExcludeFromCodeCoverage]
    public Operator Kind => (Operator)kind;

    [ExcludeFromCodeCoverage]
    protected override int IntKind => kind;

    [ExcludeFromCodeCoverage]
    protected override string SetKind(int value, bool getText)
    {
        // The cast keeps only the low 16 bits in an unchecked context, so 65536 would be stored as
        // 0.
        kind = (ushort)value;

        if (!getText)
            return null;

        return ((Operator)kind).ToText();
    }

    [ExcludeFromCodeCoverage]
    public override bool SEquals(IAst other)
    {
        // Text and metadata are ignored, so two operators with the same kind but different source
        // text are equal.
        return other is RSOperator me && me.kind == this.kind;
    }
}

public partial class RSOperator
{
    public static explicit operator RSOperator(Operator keyword)
    {
        return RSEmit.Instance.Operator(keyword);
    }
}

public partial class RSOperator
{
    [Export(typeof(ISerializerDelegate))]
    private class Serializer : Serializer<RSOperator>
    {
        protected override RSOperator CreateObject(SerializerContext ctx)
        { return new RSOperator(); }

        public override long Key => uniqueKey;
    }
}
