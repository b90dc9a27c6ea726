/*
 * Defines a keyword node whose kind is an RSYesOrNoKeywords value. A node is built either from
 * parsed text with atom metadata or from emit metadata. An enum value converts implicitly through
 * RSEmit's factory, and a nested serializer exported through MEF creates instances.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.RS.Sql.Ast;

public partial class RSYesOrNoKeyword : RSKeyword
{
    private const long uniqueKey = 639276723833046166L;

    protected RSYesOrNoKeyword() { }

    /// <summary>
    /// The cast to Keyword keeps the enum's number, not its name.
    /// </summary>
    internal RSYesOrNoKeyword(string text, RSYesOrNoKeywords kind, ref AtomMetadata md)
    : base(text, (Keyword)kind, ref md)
    { }

    internal RSYesOrNoKeyword(RSYesOrNoKeywords kind, ref EmitMetadata md)
    : base((Keyword)kind, ref md)
    { }

    /// <summary>
    /// Evaluated once per type at static initialization.
    /// </summary>
    static readonly int nodeIndex = GetNodeIndex();

    [ExcludeFromCodeCoverage]
    protected override int AstType => RSConstants.YesOrNoKeyword;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
}

public partial class RSYesOrNoKeyword
{
    public static implicit operator RSYesOrNoKeyword(RSYesOrNoKeywords kind)
    {
        return RSEmit.Instance.YesOrNoKeyword(kind);
    }
}

public partial class RSYesOrNoKeyword
{
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Serializer<RSYesOrNoKeyword>
    {
        protected override RSYesOrNoKeyword CreateObject(SerializerContext ctx)
        { return new RSYesOrNoKeyword(); }

        public override long Key => uniqueKey;
    }
}
