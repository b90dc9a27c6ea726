/*
 * Defines a keyword node whose kind is an RSUnloadOptionKeywords value. A node is constructed
 * either from parsed text with atom metadata or from emit metadata. An enum value converts
 * implicitly through RSEmit's factory, and a nested serializer exported through MEF creates empty
 * instances.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.RS.Sql.Ast;

public partial class RSUnloadOptionKeyword : RSKeyword
{
    private const long uniqueKey = 639276723833046021L;

    protected RSUnloadOptionKeyword() { }

    /// <summary>
    /// The enum value reaches RSKeyword as the Keyword with the same underlying number.
    /// </summary>
    internal RSUnloadOptionKeyword(string text, RSUnloadOptionKeywords kind, ref AtomMetadata md)
    : base(text, (Keyword)kind, ref md)
    { }

    internal RSUnloadOptionKeyword(RSUnloadOptionKeywords kind, ref EmitMetadata md)
    : base((Keyword)kind, ref md)
    { }

    /// <summary>
    /// Computed once for this type during static initialization.
    /// </summary>
    static readonly int nodeIndex = GetNodeIndex();

    [ExcludeFromCodeCoverage]
    protected override int AstType => RSConstants.UnloadOptionKeyword;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
}

public partial class RSUnloadOptionKeyword
{
    public static implicit operator RSUnloadOptionKeyword(RSUnloadOptionKeywords kind)
    {
        return RSEmit.Instance.UnloadOptionKeyword(kind);
    }
}

public partial class RSUnloadOptionKeyword
{
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Serializer<RSUnloadOptionKeyword>
    {
        protected override RSUnloadOptionKeyword CreateObject(SerializerContext ctx)
        { return new RSUnloadOptionKeyword(); }

        public override long Key => uniqueKey;
    }
}
