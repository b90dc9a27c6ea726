/*
 * Defines a keyword node whose kind comes from RSOnOffOrTrueFalseKeywords. A node is built either
 * from emit metadata or from parsed text with atom metadata, and an enum value converts to a node
 * implicitly through RSEmit. A nested serializer is exported through MEF so the node can be
 * serialized.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.RS.Sql.Ast;

public partial class RSOnOffOrTrueFalseKeyword : RSKeyword
{
    private const long uniqueKey = 639276723833044625L;

    /// <summary>
    /// Parameterless so that the nested Serializer's CreateObject can make an instance.
    /// </summary>
    protected RSOnOffOrTrueFalseKeyword() { }

    /// <summary>
    /// The cast to Keyword keeps the underlying number, not the member name.
    /// </summary>
    internal RSOnOffOrTrueFalseKeyword(RSOnOffOrTrueFalseKeywords kind, ref EmitMetadata metadata)
    : base((Keyword)kind, ref metadata)
    { }

    internal RSOnOffOrTrueFalseKeyword(string text, RSOnOffOrTrueFalseKeywords kind, ref AtomMetadata metadata)
    : base(text, (Keyword)kind, ref metadata)
    { }

    /// <summary>
    /// Computed once for this type, while its static fields initialize, and then returned by
    /// NodeIndex.
    /// </summary>
    static readonly int nodeIndex = GetNodeIndex();

    [ExcludeFromCodeCoverage]
    protected override int AstType => RSConstants.OnOffOrTrueFalseKeyword;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
}

public partial class RSOnOffOrTrueFalseKeyword
{
    public static implicit operator RSOnOffOrTrueFalseKeyword(RSOnOffOrTrueFalseKeywords kind)
    {
        return RSEmit.Instance.OnOffOrTrueFalseKeyword(kind);
    }
}

public partial class RSOnOffOrTrueFalseKeyword
{
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Serializer<RSOnOffOrTrueFalseKeyword>
    {
        protected override RSOnOffOrTrueFalseKeyword CreateObject(SerializerContext ctx)
        { return new RSOnOffOrTrueFalseKeyword(); }

        public override long Key => uniqueKey;
    }
}
