using System;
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
/// Visitable node class for XmlRegularColumnDefinition.
/// </summary>
[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
[SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented")]
[SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1202:ElementsMustBeOrderedByAccess")]
public class TdXmlRegularColumnDefinition : TdXmlColumnsElement {
    /// <summary>
    /// Builder class for TdXmlRegularColumnDefinition.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public class Builder : CompoundBuilder<TdXmlRegularColumnDefinition>
    {
        /// <summary>
        /// Builder for ColumnDefinition member of TdXmlRegularColumnDefinition.
        /// </summary>
        Zenletia.Common.AST.BaseBuilder.Member<SqlColumnDefinition> columnDefinition;
        /// <summary>
        /// Builder for Element member of TdXmlRegularColumnDefinition.
        /// </summary>
        private Zenletia.Common.AST.Sequence<TdRegularColumnDefinitionElement> element;
        private SequenceBuilder<TdRegularColumnDefinitionElement> elementBuilder;

        /// <summary>
        /// Initializes a new instance of the TdXmlRegularColumnDefinition.Builder class.
        /// </summary>
        /// <param name="origin">Origin node for rebuilder.</param>
        public Builder(TdXmlRegularColumnDefinition origin = null)
        :
            base(origin)
        {
            if (origin != null) {
                // Rebuilding from an origin seeds both members from that node. The element builder
                // stays null until ElementBuilder is first read.
                this.columnDefinition.Value = origin.ColumnDefinition;
                this.element = origin.Element;
            }
        }

        public override int TypeId { get { return TdConstants.XmlRegularColumnDefinition; } }

        /// <summary>
        /// Gets or sets the ColumnDefinition.
        /// </summary>
        public SqlColumnDefinition ColumnDefinition {
            get { return this.columnDefinition.Value; }

            set
            {
                // A null value is rejected here rather than at build time. The only way to clear
                // the member is through the builder or slot APIs.
                SqlColumnDefinition member = value == null
                                            ? throw new ArgumentNullException("value", "ColumnDefinition value can't be null.")
                                            : value;
                this.columnDefinition.SetValue(member, this);
            }
        }

        /// <summary>
        /// Gets a builder for the ColumnDefinition.
        /// </summary>
        public TBuilder GetColumnDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlColumnDefinition
        where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.columnDefinition);
        }

        /// <summary>
        /// Gets a builder for the ColumnDefinition.
        /// </summary>
        public SqlColumnDefinition.Builder GetColumnDefinitionBuilder(){
            return GetColumnDefinitionBuilder<SqlColumnDefinition, SqlColumnDefinition.Builder>(SqlColumnDefinition.Factory);
        }

        /// <summary>
        /// Sets a builder for the ColumnDefinition.
        /// </summary>
        public void SetColumnDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlColumnDefinition
        {
            this.columnDefinition.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets a slot proxy for the ColumnDefinition.
        /// </summary>
        public MemberProxy<SqlColumnDefinition> GetColumnDefinitionSlot() {
            return CreateMemberProxy(this, a => ref a.columnDefinition);
        }

        public Zenletia.Common.AST.SequenceBuilder<TdRegularColumnDefinitionElement> ElementBuilder {
            get {
                // The sequence builder is created on first access from the current element
                // sequence. Once it exists, BuildImpl uses its result instead of the element
                // field.
                return this.elementBuilder
                    ?? (this.elementBuilder = CreateSequenceBuilder<TdRegularColumnDefinitionElement>(this.element));
            }
        }

        /// <summary>
        /// Gets or sets the Element.
        /// </summary>
        public Zenletia.Common.AST.Sequence<TdRegularColumnDefinitionElement> Element {
            get { return this.element; }

            set
            {
                // Assigning a new sequence drops any existing element builder. Edits made through
                // a previously obtained ElementBuilder are discarded, and the next access starts
                // from this value.
                this.element = value;
                this.SetModified();
                this.elementBuilder = null;
            }
        }

        protected override TdXmlRegularColumnDefinition BuildImpl()
        {
            if (this.Origin != null) {
                // The element builder, when one was created, takes precedence over the stored
                // sequence. Members left unset on the builder fall back to the origin's values
                // through Copy's null defaults.
                return this.Origin.Copy(columnDefinition.GetValue(), this.elementBuilder?.Build() ?? this.element, CopyTrackerToken);
            } else {
                try {
                    // The emitter is expected to reject a missing ColumnDefinition or Element with
                    // ArgumentNullException. That exception is turned into a missing-member error
                    // for the builder.
                    return TdEmit.Instance.XmlRegularColumnDefinition(columnDefinition.GetValue(), this.elementBuilder?.Build() ?? this.element);
                } catch (ArgumentNullException e) {
                    throw this.GetMissingMemberException(e);
                }
            }
        }

    }

    /// <summary>
    /// Serializer class for TdXmlRegularColumnDefinition.
    /// </summary>
    /// <remarks>
    /// Based on Zenletia.Common.AST.Compound.CompoundSerializer{T}.
    /// </remarks>
    [Export(typeof(ISerializerDelegate))]
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented")]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdXmlRegularColumnDefinition> {
        /// <summary>
        /// This key tags serialized instances of this node type. Altering uniqueKey makes
        /// previously written data unreadable as this type.
        /// </summary>
        public override long Key { get { return uniqueKey; } }

        /// <summary>
        /// ColumnDefinition is written before the element sequence. CreateObject reads in the same
        /// order, and the two must change together.
        /// </summary>
        protected override void WriteChildren(TdXmlRegularColumnDefinition node, SerializerContext ctx)
        {
            ctx.Write(node.ColumnDefinition);
            node.Element.Serialize(ctx);
        }

        /// <summary>
        /// The filler argument 0 bypasses MemberValidation, so null members coming from the stream
        /// are not rejected.
        /// </summary>
        protected override TdXmlRegularColumnDefinition CreateObject(SerializerContext ctx)
        {
            return new TdXmlRegularColumnDefinition(
                    ((SqlColumnDefinition)ctx.Read()),
                    Zenletia.Common.AST.Sequence<TdRegularColumnDefinitionElement>.Read(ctx),
                    0);
        }

    }

    /// <summary>
    /// Factory class for TdXmlRegularColumnDefinition node instances.
    /// </summary>
    private class NodeFactory : Zenletia.Common.AST.Factory<TdXmlRegularColumnDefinition, TdXmlRegularColumnDefinition.Builder> {
        protected override TdXmlRegularColumnDefinition CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) { return new TdXmlRegularColumnDefinition(ref location); }

        protected override TdXmlRegularColumnDefinition CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) { return new TdXmlRegularColumnDefinition(text); }

        public override TdXmlRegularColumnDefinition.Builder CreateBuilder(TdXmlRegularColumnDefinition node) { return new TdXmlRegularColumnDefinition.Builder(node); }

    }

#pragma warning disable 1591
    public readonly Miberia.AnsiSql.AST.SqlColumnDefinition ColumnDefinition;
#pragma warning restore 1591

#pragma warning disable 1591
    public readonly Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.TdRegularColumnDefinitionElement> Element;
#pragma warning restore 1591

    /// <summary>
    /// Unique key used internally to serialize this type of nodes.
    /// </summary>
    private const long uniqueKey = 639276723624358308;

    /// <summary>
    /// Node name for XmlRegularColumnDefinition.
    /// </summary>
    /// <value>
    /// <see cref="System.String"/> with the node name.
    /// </value>
    public const string NodeName = "XmlRegularColumnDefinition";


    /// <summary>
    /// Static node factory instance used to check syntax for the current node type and create new nodes of it if the type check passes.
    /// </summary>
    /// <value>
    /// Instance of <see cref="TdXmlRegularColumnDefinition.NodeFactory"/> to check syntax and create new nodes of this type.
    /// </value>
    public static Zenletia.Common.AST.Factory<TdXmlRegularColumnDefinition, TdXmlRegularColumnDefinition.Builder> Factory
    {
        get
        {
            // The factory is instantiated on first use and then cached for later calls.
            return factory ?? (factory = new NodeFactory());
        }
    }
    private static NodeFactory factory;

    /// <summary>
    /// Node constructor, using members, with explicit members and missing/unknown location information.
    /// </summary>
    /// <param name="columnDefinition">Explicit value for member ColumnDefinition.</param>
    /// <param name="element">Explicit value for member Element.</param>
    [ExcludeFromCodeCoverage()]
    internal TdXmlRegularColumnDefinition(Miberia.AnsiSql.AST.SqlColumnDefinition columnDefinition, Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.TdRegularColumnDefinitionElement> element)
    :
        this(MemberValidation(columnDefinition, element) ? columnDefinition : null, element, 0)
    {}

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlColumnDefinition columnDefinition, Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.TdRegularColumnDefinitionElement> element)
    {
        // ColumnDefinition is checked first, so when both members are null only ColumnDefinition
        // is named in the exception.
        string errorMissingMember = null;
        if (columnDefinition == null) {
            errorMissingMember = "ColumnDefinition";
        } else if (element == null) {
            errorMissingMember = "Element";
        }
        if (errorMissingMember != null) {
            throw new System.ArgumentNullException(errorMissingMember, "TdXmlRegularColumnDefinition must not contain null members.");
        }
        return errorMissingMember == null;
    }

    /// <summary>
    /// Node constructor, using members, with explicit members and explicit location data.
    /// </summary>
    /// <param name="columnDefinition">Explicit value for member ColumnDefinition.</param>
    /// <param name="element">Explicit value for member Element.</param>
    /// <param name="locationInfo">Location info used to build AST.Locatable location information.</param>
    [ExcludeFromCodeCoverage()]
    internal TdXmlRegularColumnDefinition(Miberia.AnsiSql.AST.SqlColumnDefinition columnDefinition, Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.TdRegularColumnDefinitionElement> element, ref Zenletia.Common.AST.LocationInfo locationInfo)
    :
        this(ref locationInfo, MemberValidation(columnDefinition, element) ? columnDefinition : null, element)
    {}

    [ExcludeFromCodeCoverage()]
    protected TdXmlRegularColumnDefinition(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlColumnDefinition columnDefinition, Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.TdRegularColumnDefinitionElement> element): base(ref locationInfo, false)
    {
        this.ColumnDefinition = columnDefinition;
        this.Element = element;
    }

    [ExcludeFromCodeCoverage()]
    protected TdXmlRegularColumnDefinition(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
    {}

    [ExcludeFromCodeCoverage()]
    protected TdXmlRegularColumnDefinition(Miberia.AnsiSql.AST.SqlColumnDefinition columnDefinition, Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.TdRegularColumnDefinitionElement> element, int __filler): base(0)
    {
        this.ColumnDefinition = columnDefinition;
        this.Element = element;
    }

    [ExcludeFromCodeCoverage()]
    protected internal TdXmlRegularColumnDefinition(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text): base(text)
    {}

    [ExcludeFromCodeCoverage()]
    protected internal TdXmlRegularColumnDefinition(ref LocationInfo locationInfo): base(ref locationInfo, true)
    {}

    [ExcludeFromCodeCoverage()]
    protected TdXmlRegularColumnDefinition(Zenletia.Common.AST.PlainAtom node): base(node)
    {}

    /// <summary>
    /// <see cref="Zenletia.Common.AST.IAst.AstType"/> value for current node.
    /// </summary>
    [ExcludeFromCodeCoverage()]
    protected override int AstType
    {
        get
        {
            return TdConstants.XmlRegularColumnDefinition;
        }
    }

    [ExcludeFromCodeCoverage()]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        // Slot 0 holds the column definition. Slot 1 is filled by the element sequence itself,
        // which writes its items into the slot.
        if (index == 0) {
            return slot.Fill(this.ColumnDefinition);
        } else if (index == 1) {
            return this.Element.Fill(ref slot);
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
    public Miberia.T12Data.Sql.Ast.TdXmlRegularColumnDefinition Copy(Miberia.AnsiSql.AST.SqlColumnDefinition columnDefinition = null, Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.TdRegularColumnDefinitionElement> element = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument keeps the current member. An empty sequence is not null, so passing one
        // replaces the elements.
        var created = TdEmit.Instance.CreateXmlRegularColumnDefinition(columnDefinition ?? this.ColumnDefinition, element ?? this.Element);
        // The new node is recorded against this one through the optional tracker token source.
        this.TrackCopy(created, trackerTokenSource);
        return created;
    }

    [ExcludeFromCodeCoverage()]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Both the column definition and each element are run through the replacer before a new
        // node is emitted.
        return TdEmit.Instance.CreateXmlRegularColumnDefinition(
                ctx.Apply<Miberia.AnsiSql.AST.SqlColumnDefinition>(this.ColumnDefinition),
                ctx.Apply<Miberia.T12Data.Sql.Ast.TdRegularColumnDefinitionElement>(this.Element));
    }

}
}
