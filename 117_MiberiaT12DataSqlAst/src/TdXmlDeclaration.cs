using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast
{
/// <summary>
/// Visitable node class for XmlDeclaration.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
[SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented")]
[SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1202:ElementsMustBeOrderedByAccess")]
public class TdXmlDeclaration : SqlCompound, IT12DataAst, ISqlPostArgument {
    /// <summary>
    /// Builder class for TdXmlDeclaration.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public class Builder : CompoundBuilder<TdXmlDeclaration>
    {
        /// <summary>
        /// Builder for InEx member of TdXmlDeclaration.
        /// </summary>
        private InExCludingKeyword inEx;

        /// <summary>
        /// Initializes a new instance of the TdXmlDeclaration.Builder class.
        /// </summary>
        /// <param name="origin">Origin node for rebuilder.</param>
        public Builder(TdXmlDeclaration origin = null)
        :
            base(origin)
        {
            if (origin != null) {
                // The node stores a keyword token, but the builder keeps only its Kind. Rebuilding
                // from an origin therefore starts from the same keyword kind, and the token's own
                // trivia and comments are not carried into the builder state.
                this.inEx = (InExCludingKeyword)origin.InEx.Kind;
            }
        }

        public override int TypeId { get { return TdConstants.XmlDeclaration; } }

        /// <summary>
        /// Gets or sets the InEx.
        /// </summary>
        public InExCludingKeyword InEx {
            get { return this.inEx; }

            set
            {
                // With an origin, only a value that differs from the current one is stored and
                // marks the builder modified.
                if (this.Origin == null || this.inEx != value)
                {
                    this.inEx = value;
                    this.SetModified();
                }
            }
        }

        protected override TdXmlDeclaration BuildImpl()
        {
            if (this.Origin != null) {
                // The Origin branch always passes the builder's keyword value, so Copy always
                // builds a fresh InEx keyword token, even when the value was never changed. The
                // XmlDeclaration keyword is reused from the origin.
                return this.Origin.Copy(this.inEx, CopyTrackerToken);
            } else {
                try {
                    // Without an origin, missing members surface as ArgumentNullException from the
                    // emitter. They are rethrown through GetMissingMemberException so a caller
                    // sees which builder member was left unset.
                    return TdEmit.Instance.XmlDeclaration(this.inEx, this.Comments);
                } catch (ArgumentNullException e) {
                    throw this.GetMissingMemberException(e);
                }
            }
        }

    }

    /// <summary>
    /// Serializer class for TdXmlDeclaration.
    /// </summary>
    /// <remarks>
    /// Based on Zenletia.Common.AST.Compound.CompoundSerializer{T}.
    /// </remarks>
    [Export(typeof(ISerializerDelegate))]
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented")]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdXmlDeclaration> {
        /// <summary>
        /// The key identifies this node type in the serialized stream. Changing uniqueKey breaks
        /// reading data written before the change.
        /// </summary>
        public override long Key { get { return uniqueKey; } }

        /// <summary>
        /// The write order, InEx first and then the XmlDeclaration keyword, must match the read
        /// order in CreateObject. Swapping either side corrupts stored nodes.
        /// </summary>
        protected override void WriteChildren(TdXmlDeclaration node, SerializerContext ctx)
        {
            ctx.Write(node.InEx);
            ctx.Write(node.XmlDeclaration);
        }

        /// <summary>
        /// The trailing 0 selects the filler constructor, which skips MemberValidation. A
        /// deserialized node is therefore accepted even when a stored member is null.
        /// </summary>
        protected override TdXmlDeclaration CreateObject(SerializerContext ctx)
        {
            return new TdXmlDeclaration(
                    ((TdInExCludingKeyword)ctx.Read()),
                    ((TdKeyword)ctx.Read()),
                    0);
        }

    }

    /// <summary>
    /// Factory class for TdXmlDeclaration node instances.
    /// </summary>
    private class NodeFactory : Zenletia.Common.AST.Factory<TdXmlDeclaration, TdXmlDeclaration.Builder> {
        protected override TdXmlDeclaration CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) { return new TdXmlDeclaration(ref location); }

        protected override TdXmlDeclaration CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) { return new TdXmlDeclaration(text); }

        public override TdXmlDeclaration.Builder CreateBuilder(TdXmlDeclaration node) { return new TdXmlDeclaration.Builder(node); }

    }

#pragma warning disable 1591
    public readonly Miberia.T12Data.Sql.Ast.TdInExCludingKeyword InEx;
#pragma warning restore 1591

#pragma warning disable 1591
    public readonly Miberia.T12Data.Sql.Ast.TdKeyword XmlDeclaration;
#pragma warning restore 1591

    /// <summary>
    /// Unique key used internally to serialize this type of nodes.
    /// </summary>
    private const long uniqueKey = 639276723624357227;

    /// <summary>
    /// Node name for XmlDeclaration.
    /// </summary>
    /// <value>
    /// <see cref="System.String"/> with the node name.
    /// </value>
    public const string NodeName = "XmlDeclaration";


    /// <summary>
    /// Static node factory instance used to check syntax for the current node type and create new nodes of it if the type check passes.
    /// </summary>
    /// <value>
    /// Instance of <see cref="TdXmlDeclaration.NodeFactory"/> to check syntax and create new nodes of this type.
    /// </value>
    public static Zenletia.Common.AST.Factory<TdXmlDeclaration, TdXmlDeclaration.Builder> Factory
    {
        get
        {
            // The factory is created lazily on first access and then reused. Every caller after
            // that gets the same instance.
            return factory ?? (factory = new NodeFactory());
        }
    }
    private static NodeFactory factory;

    /// <summary>
    /// Node constructor, using members, with explicit members and missing/unknown location information.
    /// </summary>
    /// <param name="inEx">Explicit value for member InEx.</param>
    /// <param name="xmlDeclaration">Explicit value for member XmlDeclaration.</param>
    [ExcludeFromCodeCoverage()]
    internal TdXmlDeclaration(Miberia.T12Data.Sql.Ast.TdInExCludingKeyword inEx, Miberia.T12Data.Sql.Ast.TdKeyword xmlDeclaration)
    :
        this(MemberValidation(inEx, xmlDeclaration) ? inEx : null, xmlDeclaration, 0)
    {}

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Miberia.T12Data.Sql.Ast.TdInExCludingKeyword inEx, Miberia.T12Data.Sql.Ast.TdKeyword xmlDeclaration)
    {
        // Members are checked in slot order, and only the first null is reported. With both
        // members null, the exception names InEx.
        string errorMissingMember = null;
        if (inEx == null) {
            errorMissingMember = "InEx";
        } else if (xmlDeclaration == null) {
            errorMissingMember = TdXmlDeclaration.NodeName;
        }
        if (errorMissingMember != null) {
            throw new System.ArgumentNullException(errorMissingMember, "TdXmlDeclaration must not contain null members.");
        }
        // This is always true when reached, because any missing member has already thrown.
        return errorMissingMember == null;
    }

    /// <summary>
    /// Node constructor, using members, with explicit members and explicit location data.
    /// </summary>
    /// <param name="inEx">Explicit value for member InEx.</param>
    /// <param name="xmlDeclaration">Explicit value for member XmlDeclaration.</param>
    /// <param name="locationInfo">Location info used to build AST.Locatable location information.</param>
    [ExcludeFromCodeCoverage()]
    internal TdXmlDeclaration(Miberia.T12Data.Sql.Ast.TdInExCludingKeyword inEx, Miberia.T12Data.Sql.Ast.TdKeyword xmlDeclaration, ref Zenletia.Common.AST.LocationInfo locationInfo)
    :
        this(ref locationInfo, MemberValidation(inEx, xmlDeclaration) ? inEx : null, xmlDeclaration)
    {}

    [ExcludeFromCodeCoverage()]
    protected TdXmlDeclaration(ref LocationInfo locationInfo, Miberia.T12Data.Sql.Ast.TdInExCludingKeyword inEx, Miberia.T12Data.Sql.Ast.TdKeyword xmlDeclaration): base(ref locationInfo, false)
    {
        // Touching InitToken forces the static constructor to run, so TdLanguageServices is
        // initialized before any node of this type exists.
        _ = InitToken;
        this.InEx = inEx;
        this.XmlDeclaration = xmlDeclaration;
    }

    [ExcludeFromCodeCoverage()]
    protected TdXmlDeclaration(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage()]
    protected TdXmlDeclaration(Miberia.T12Data.Sql.Ast.TdInExCludingKeyword inEx, Miberia.T12Data.Sql.Ast.TdKeyword xmlDeclaration, int __filler): base(0)
    {
        _ = InitToken;
        this.InEx = inEx;
        this.XmlDeclaration = xmlDeclaration;
    }

    [ExcludeFromCodeCoverage()]
    protected internal TdXmlDeclaration(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text): base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage()]
    protected internal TdXmlDeclaration(ref LocationInfo locationInfo): base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage()]
    protected TdXmlDeclaration(Zenletia.Common.AST.PlainAtom node): base(node)
    {
        _ = InitToken;
    }

    /// <summary>
    /// <see cref="Zenletia.Common.AST.IAst.AstType"/> value for current node.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override int AstType
    {
        get
        {
            return TdConstants.XmlDeclaration;
        }
    }

    [ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        // Slot 0 is InEx and slot 1 is the XmlDeclaration keyword. This order must stay consistent
        // with SlotCount and with the serializer order.
        if (index == 0) {
            return slot.Fill(this.InEx);
        } else if (index == 1) {
            return slot.Fill(this.XmlDeclaration);
        } else {
            throw new System.ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage()]
    protected override int SlotCount
    {
        get
        {
            return 2;
        }
    }

    /// <summary>
    /// Creates a copy from current and optionally new member values.
    /// </summary>
    /// <returns>
    /// New node with members with the supplied values (or current if not supplied).
    /// </returns>
    [ExcludeFromCodeCoverage()]
    public Miberia.T12Data.Sql.Ast.TdXmlDeclaration Copy(Miberia.T12Data.Sql.Ast.InExCludingKeyword? inEx = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null inEx means keep the current token. A supplied value builds a new keyword token
        // with empty comments, so any comments on the old InEx token are dropped.
        var created = TdEmit.Instance.CreateXmlDeclaration(inEx == null ? this.InEx : TdEmit.Instance.InExCludingKeyword(
                ((Miberia.T12Data.Sql.Ast.InExCludingKeyword)inEx), default(Comments)), this.XmlDeclaration);
        // The copy is registered with the tracker token source so later lookups can map it back to
        // this node. A null source is passed through unchanged.
        this.TrackCopy(created, trackerTokenSource);
        return created;
    }

    [ExcludeFromCodeCoverage()]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each member is passed through the replacer context before the node is rebuilt, so
        // replacements inside either child are picked up.
        return TdEmit.Instance.CreateXmlDeclaration(
                ctx.Apply<Miberia.T12Data.Sql.Ast.TdInExCludingKeyword>(this.InEx),
                ctx.Apply<Miberia.T12Data.Sql.Ast.TdKeyword>(this.XmlDeclaration));
    }

    [ExcludeFromCodeCoverage()]
    public override LanguageServices Services { get { return TdLanguageServices.Instance; }}
    private readonly static Nil InitToken;

    static TdXmlDeclaration()
    {
        // The static constructor copies the shared init token, which ties the node type's
        // initialization to the language services.
        InitToken = TdLanguageServices.InitToken;
    }
}
}
