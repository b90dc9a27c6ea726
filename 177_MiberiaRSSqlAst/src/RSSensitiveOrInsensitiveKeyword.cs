/*
 * Defines a keyword node whose kind is an RSSensitiveOrInsensitiveKeywords value. A node is built
 * either from parsed text with atom metadata or from emit metadata. An enum value converts to a
 * node implicitly by calling RSEmit's factory, and a nested serializer exported through MEF
 * creates the node's instances.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.RS.Sql.Ast;

public partial class RSSensitiveOrInsensitiveKeyword : RSKeyword
{
    private const long uniqueKey = 639276723833045193L;

    protected RSSensitiveOrInsensitiveKeyword() { }

    /// <summary>
    /// The text comes from the caller; the enum value reaches RSKeyword as a Keyword with the same
    /// number.
    /// </summary>
    internal RSSensitiveOrInsensitiveKeyword(string text, RSSensitiveOrInsensitiveKeywords kind, ref AtomMetadata md)
    : base(text, (Keyword)kind, ref md)
    { }

    internal RSSensitiveOrInsensitiveKeyword(RSSensitiveOrInsensitiveKeywords kind, ref EmitMetadata md)
    : base((Keyword)kind, ref md)
    { }

    /// <summary>
    /// Computed once per type when its static fields initialize.
    /// </summary>
    static readonly int nodeIndex = GetNodeIndex();

    [ExcludeFromCodeCoverage]
    protected override int AstType => RSConstants.SensitiveOrInsensitiveKeyword;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
}

public partial class RSSensitiveOrInsensitiveKeyword
{
    public static implicit operator RSSensitiveOrInsensitiveKeyword(RSSensitiveOrInsensitiveKeywords kind)
    {
        return RSEmit.Instance.SensitiveOrInsensitiveKeyword(kind);
    }
}

public partial class RSSensitiveOrInsensitiveKeyword
{
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Serializer<RSSensitiveOrInsensitiveKeyword>
    {
        /// <summary>
        /// Serializer instances start from the protected parameterless constructor.
        /// </summary>
        protected override RSSensitiveOrInsensitiveKeyword CreateObject(SerializerContext ctx)
        { return new RSSensitiveOrInsensitiveKeyword(); }

        public override long Key => uniqueKey;
    }
}
