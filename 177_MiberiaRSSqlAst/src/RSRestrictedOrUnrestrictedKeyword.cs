/*
 * Defines a keyword node limited to RSRestrictedOrUnrestrictedKeywords values. A node is built
 * either from parsed text with atom metadata or from emit metadata alone. An enum value converts
 * to a node implicitly through RSEmit's factory, and MEF composition finds the node's exported
 * nested serializer.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.RS.Sql.Ast;

public partial class RSRestrictedOrUnrestrictedKeyword : RSKeyword
{
    private const long uniqueKey = 639276723833045048L;

    protected RSRestrictedOrUnrestrictedKeyword() { }

    /// <summary>
    /// Keeps the source spelling that is passed in; the kind is cast to Keyword by its underlying
    /// number.
    /// </summary>
    internal RSRestrictedOrUnrestrictedKeyword(string text, RSRestrictedOrUnrestrictedKeywords kind, ref AtomMetadata md)
    : base(text, (Keyword)kind, ref md)
    { }

    internal RSRestrictedOrUnrestrictedKeyword(RSRestrictedOrUnrestrictedKeywords kind, ref EmitMetadata md)
    : base((Keyword)kind, ref md)
    { }

    /// <summary>
    /// Evaluated once for this type during static initialization and returned by NodeIndex.
    /// </summary>
    static readonly int nodeIndex = GetNodeIndex();

    [ExcludeFromCodeCoverage]
    protected override int AstType => RSConstants.RestrictedOrUnrestrictedKeyword;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
}

public partial class RSRestrictedOrUnrestrictedKeyword
{
    public static implicit operator RSRestrictedOrUnrestrictedKeyword(RSRestrictedOrUnrestrictedKeywords kind)
    {
        return RSEmit.Instance.RestrictedOrUnrestrictedKeyword(kind);
    }
}

public partial class RSRestrictedOrUnrestrictedKeyword
{
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Serializer<RSRestrictedOrUnrestrictedKeyword>
    {
        /// <summary>
        /// Uses the protected parameterless constructor, so the new instance has no kind or text
        /// set by this class.
        /// </summary>
        protected override RSRestrictedOrUnrestrictedKeyword CreateObject(SerializerContext ctx)
        { return new RSRestrictedOrUnrestrictedKeyword(); }

        public override long Key => uniqueKey;
    }
}
