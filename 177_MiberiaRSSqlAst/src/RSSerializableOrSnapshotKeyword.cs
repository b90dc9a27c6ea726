/*
 * Defines a keyword node limited to RSSerializableOrSnapshotKeywords values. A node is constructed
 * either from parsed text with atom metadata or from emit metadata. An enum value converts
 * implicitly by delegating to RSEmit, and a nested serializer exported through MEF builds empty
 * instances for deserialization.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.RS.Sql.Ast;

public partial class RSSerializableOrSnapshotKeyword : RSKeyword
{
    private const long uniqueKey = 639276723833045338L;

    protected RSSerializableOrSnapshotKeyword() { }

    /// <summary>
    /// The numeric cast to Keyword means each kind maps to the Keyword member with the same
    /// underlying value.
    /// </summary>
    internal RSSerializableOrSnapshotKeyword(string text, RSSerializableOrSnapshotKeywords kind, ref AtomMetadata md)
    : base(text, (Keyword)kind, ref md)
    { }

    internal RSSerializableOrSnapshotKeyword(RSSerializableOrSnapshotKeywords kind, ref EmitMetadata md)
    : base((Keyword)kind, ref md)
    { }

    /// <summary>
    /// Evaluated once for this type while its static fields initialize.
    /// </summary>
    static readonly int nodeIndex = GetNodeIndex();

    [ExcludeFromCodeCoverage]
    protected override int AstType => RSConstants.SerializableOrSnapshotKeyword;

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex => nodeIndex;
}

public partial class RSSerializableOrSnapshotKeyword
{
    public static implicit operator RSSerializableOrSnapshotKeyword(RSSerializableOrSnapshotKeywords kind)
    {
        return RSEmit.Instance.SerializableOrSnapshotKeyword(kind);
    }
}

public partial class RSSerializableOrSnapshotKeyword
{
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : Serializer<RSSerializableOrSnapshotKeyword>
    {
        protected override RSSerializableOrSnapshotKeyword CreateObject(SerializerContext ctx)
        { return new RSSerializableOrSnapshotKeyword(); }

        /// <summary>
        /// Returned as this serializer's Key; each class here declares a different constant.
        /// </summary>
        public override long Key => uniqueKey;
    }
}
