/*
 * Represents a qualified identifier access in the SsisExpr syntax tree. The identifier is held by
 * the base identifier-access type, and this node adds a node name, a type constant, a serializer
 * key and its own copy and build paths. It has a single child slot for Id, which the constructors
 * validate as non-null except on the serializer and error paths. Its Builder differs from the
 * other node builders here: it stores the identifier directly, and it accepts null when editing an
 * existing node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
namespace Snowflake.SnowConvert.SsisExpr.AST
{
/// <summary>
/// Defines the AST node for SsisExpr QualifiedAccess expressions.</summary>
public class SsisExprQualifiedAccess : SsisExprIdentifierAccess
{
    public const string NodeName = "QualifiedAccess";
    private static NodeFactory factory;
    /// <summary>
    /// Serializer key for this node type; it must differ from the keys of the other node types.
    /// </summary>
    private const long uniqueKey = 639276723397371019L;
    ///<summary>Initializes a new instance of the <see cref="SsisExprQualifiedAccess"/> class.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SsisExprQualifiedAccess(SsisExprIdent id)
        : this(MemberValidation(id)? id: null, 0)
    {
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SsisExprIdent id)
    {
        // Only Id can be missing; a null Id produces an ArgumentNullException that names "Id".
        var memberFound = id == null ? "Id": null;
        if (memberFound != null)
            throw new global::System.ArgumentNullException(memberFound, "SsisExprQualifiedAccess must not contain null members.");
        return true;
    }
    /// <summary>Initializes a new instance of the <see cref="SsisExprQualifiedAccess"/> class.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SsisExprQualifiedAccess(SsisExprIdent id, int __filler)
        : base(id, 0)
    {
    }
    /// <summary>
    /// Validates Id, then passes it and the source location to the base type.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SsisExprQualifiedAccess(SsisExprIdent id, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(id)? id: null) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SsisExprQualifiedAccess(ref LocationInfo locationInfo, SsisExprIdent id)
        : base(ref locationInfo, id)
    {
    }
    /// <summary>
    /// This constructor and the ones below create error nodes with no identifier.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SsisExprQualifiedAccess(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SsisExprQualifiedAccess(Sequence<PlainAtom> text): base(text) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SsisExprQualifiedAccess(ref LocationInfo locationInfo): base(ref locationInfo, isError: true) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SsisExprQualifiedAccess(PlainAtom node): base(node) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType =>SsisExprConstants.QualifiedAccess;
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Only index 0 exists, matching SlotCount of 1; any other index throws.
        if (index == 0)
            return slot.Fill(Id);
        else
            throw new global::System.ArgumentException("Index out of bounds");
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SsisExprQualifiedAccess, Builder> Factory => factory ?? (factory = new NodeFactory());
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override SsisExprIdentifierAccess CopyIdentifierAccess(SsisExprIdent id, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
    {
        // Lets the base identifier-access type copy this node while still producing a
        // QualifiedAccess rather than another subtype.
        return Copy(id, trackerTokenSource);
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SsisExprQualifiedAccess Copy(SsisExprIdent id = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var emit = SsisExprEmit.Instance;
        // A null id keeps the current identifier, so Copy() clones the node as it is.
        var newNode = emit.CreateQualifiedAccess(id ?? Id);
        TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
    {
        var emit = SsisExprEmit.Instance;
        // The new node is built from whatever the replacer returns for Id.
        return emit.CreateQualifiedAccess(ctx.Apply(Id));
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SsisExprQualifiedAccess, Builder>
    {
        protected override SsisExprQualifiedAccess CreateErrorNode(ref LocationInfo location)
        {
            return new SsisExprQualifiedAccess(ref location);
        }
        protected override SsisExprQualifiedAccess CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SsisExprQualifiedAccess(text);
        }
        public override Builder CreateBuilder(SsisExprQualifiedAccess node)
        {
            return new Builder(node);
        }
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SsisExprQualifiedAccess>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(SsisExprQualifiedAccess node, SerializerContext ctx)
        {
            // Writes only the identifier; CreateObject reads it back through the unvalidated
            // constructor.
            ctx.Write(node.Id);
        }
        protected override SsisExprQualifiedAccess CreateObject(SerializerContext ctx)
        {
            return new SsisExprQualifiedAccess((SsisExprIdent)ctx.Read(), 0);
        }
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SsisExprQualifiedAccess>
    {
        /// <summary>
        /// A plain field rather than a builder member, so this builder offers no nested-builder or
        /// slot access for Id.
        /// </summary>
        private SsisExprIdent id;
        public Builder(SsisExprQualifiedAccess origin = null) : base(origin)
        {
            if (origin != null)
                id = origin.Id;
        }
        public override int TypeId => SsisExprConstants.QualifiedAccess;
        public SsisExprIdent Id
        {
            get => id;
            set
            {
                // Null is refused only when there is no origin. For example, a builder made from a
                // node with Id X that is then given null builds through Origin.Copy(null, ...),
                // and Copy's id ?? Id keeps X.
                if (Origin == null && value == null)
                    throw new global::System.ArgumentNullException(nameof(value), "Id value can't be null.");
                id = value;
                // Marks the builder as changed after every assignment, including one that sets
                // null.
                SetModified();
            }
        }
        /// <summary>
        /// With an origin, the node is copied using the builder's current Id. Otherwise a new node
        /// is emitted, and an ArgumentNullException from an Id that was never set becomes the
        /// builder's missing-member exception.
        /// </summary>
        protected override SsisExprQualifiedAccess BuildImpl()
        {
            if (Origin != null)
                return Origin.Copy(id, CopyTrackerToken);
            try
            {
                return SsisExprEmit.Instance.QualifiedAccess(id);
            }
            catch (global::System.ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
    
}

}
