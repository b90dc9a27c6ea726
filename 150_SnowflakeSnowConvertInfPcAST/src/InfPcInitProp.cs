/*
 * Defines the InitProp syntax node: two required literals (name and value) and two optional
 * literals (description and user-defined). Instances come from validating constructors, from the
 * lazily created NodeFactory, from the nested Builder, from the binary Serializer, or from
 * ReadFrom parsing an INITPROP XML element. The four children keep one fixed order, name, value,
 * description, user-defined, across GetSlot, Replace, the Serializer and the Builder. Copy and the
 * Builder's BuildImpl create new nodes through InfPcEmit, and Copy records each copy through
 * TrackCopy.
 */
namespace Snowflake.SnowConvert.InfPc.AST
{
using System;
using System.Xml;
using System.Xml.XPath;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

/// <summary>
/// Immutable once built: every member is readonly, so edits go through Copy, Replace or a Builder,
/// each of which produces a new node.
/// </summary>
public class InfPcInitProp : InfPcCompound {
    #region Node Names

    /// <summary>
    /// The new modifier hides the base class's NodeName; note that the XML element name used by
    /// WriteTo is "INITPROP", not this value.
    /// </summary>
    public new const string NodeName =
        "InitProp";

    #endregion

    #region Node Members

    /// <summary>
    /// Name and Value are required; the validating constructors reject null for them, while error
    /// and text nodes leave them null.
    /// </summary>
    public readonly InfPcLiteral Name;
    public readonly InfPcLiteral Value;
    /// <summary>
    /// Description and UserDefined are optional; an absent attribute is stored as an empty Option
    /// rather than null.
    /// </summary>
    public readonly Option<InfPcLiteral> Description;
    public readonly Option<InfPcLiteral> UserDefined;

    #endregion

    #region Constructor

    #region Helper Constructor

    /// <summary>
    /// Validation has to run inside the this(...) argument list because a chained constructor body
    /// runs too late; the ternary always yields name because MemberValidation either returns true
    /// or throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal InfPcInitProp(InfPcLiteral name, InfPcLiteral value, Option<InfPcLiteral> description, Option<InfPcLiteral> userDefined)
        : this(MemberValidation(name, value) ? name : default(InfPcLiteral), value, description, userDefined, 0) {}

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(
        InfPcLiteral name, InfPcLiteral value) {
        // Name is checked before Value, so when both are null the exception names only "Name".
        string nullMemberName = null;

        if (name == null) {
            nullMemberName = "Name";
        } else if (value == null) {
            nullMemberName = "Value";
        }

        if (nullMemberName != null) {
            throw new ArgumentNullException(nullMemberName, $"InfPcInitProp must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// The unused int parameter only gives this constructor a signature distinct from the internal
    /// helper constructor; it stores members without validating them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfPcInitProp(InfPcLiteral name, InfPcLiteral value, Option<InfPcLiteral> description, Option<InfPcLiteral> userDefined, int __filler)
        : base(0) {
        this.Name = name;
        this.Value = value;
        this.Description = description;
        this.UserDefined = userDefined;
    }
    #endregion

    #region Factory Constructor

    /// <summary>
    /// Same validation as the helper constructor, but it also carries source location information
    /// into the base node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal InfPcInitProp(InfPcLiteral name, InfPcLiteral value, Option<InfPcLiteral> description, Option<InfPcLiteral> userDefined, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(name, value) ? name : default(InfPcLiteral), value, description, userDefined) {}

    /// <summary>
    /// The ref location comes first here because, placed last, the parameter list would be
    /// identical to the internal constructor's and the two could not coexist.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfPcInitProp(ref LocationInfo locationInfo, InfPcLiteral name, InfPcLiteral value, Option<InfPcLiteral> description, Option<InfPcLiteral> userDefined)
        : base(ref locationInfo, false) {
        this.Name = name;
        this.Value = value;
        this.Description = description;
        this.UserDefined = userDefined;
    }
    #endregion

    #region Error Constructor

    /// <summary>
    /// Leaves all four members at their defaults: Name and Value null, and both options default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfPcInitProp(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) {}
    #endregion

    #region Text Constructor

    /// <summary>
    /// Builds an error node from raw text; members stay unset, which is what
    /// NodeFactory.CreateErrorNode relies on.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal InfPcInitProp(Sequence<PlainAtom> text)
        : base(text) {}
    #endregion

    #region Location Constructor

    /// <summary>
    /// Passes true as the second base argument where the factory constructor passes false;
    /// NodeFactory uses this constructor to make error nodes at a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal InfPcInitProp(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) {}
    #endregion

    #region Property Constructor

    [ExcludeFromCodeCoverage]
    protected InfPcInitProp(PlainAtom node)
        : base(node) {}
    #endregion
    #endregion

    #region Node Factory

    /// <summary>
    /// Created on first read of the Factory property and reused afterwards.
    /// </summary>
    private static NodeFactory factory;

    #endregion

    #region Compound

    /// <summary>
    /// Must match Builder.TypeId, which returns the same InfPcConstants.InitProp.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType {
        get {
            return InfPcConstants.InitProp;
        }
    }

    /// <summary>
    /// Index order must agree with SlotCount and with the serializer's read and write order; the
    /// optional members delegate to Option.Fill so that an empty option is handled there. Any index
    /// outside 0 to 3 throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        switch (index) {
            case 0:
                return slot.Fill(this.Name);
            case 1:
                return slot.Fill(this.Value);
            case 2:
                return this.Description.Fill(ref slot);
            case 3:
                return this.UserDefined.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
        get {
            return 4;
        }
    }
    #endregion

    [ExcludeFromCodeCoverage]
    public static Factory<InfPcInitProp, InfPcInitProp.Builder> Factory {
        get {
            return factory ?? (factory = new NodeFactory());
        }
    }

    /// <summary>
    /// A null argument means keep this node's member. The options use Option? so that omitting them
    /// (null) keeps the current value, while passing Option&lt;InfPcLiteral&gt;.Empty clears it;
    /// for example Copy(description: Option&lt;InfPcLiteral&gt;.Empty) returns a node with the same
    /// name, value and user-defined but no description. Name and Value cannot be cleared this way.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public InfPcInitProp Copy(InfPcLiteral name = null, InfPcLiteral value = null, Option<InfPcLiteral>? description = null, Option<InfPcLiteral>? userDefined = null, ICopyTrackerTokenSource trackerTokenSource = null) {
        InfPcInitProp result = InfPcEmit.Instance.CreateInitProp(name ?? this.Name, value ?? this.Value, description.HasValue ? description.Value : this.Description, userDefined.HasValue ? userDefined.Value : this.UserDefined);

        this.TrackCopy(result, trackerTokenSource);

        return result;
    }

    /// <summary>
    /// Applies the replacer context to each child in slot order and emits a fresh node from the
    /// results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        return InfPcEmit.Instance.CreateInitProp(
            ctx.Apply<InfPcLiteral>(Name), ctx.Apply<InfPcLiteral>(Value), ctx.Apply<InfPcLiteral>(Description), ctx.Apply<InfPcLiteral>(UserDefined));
    }

    #region NodeFactory

    /// <summary>
    /// Error nodes come from the location and text constructors, so they have no members set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<InfPcInitProp, InfPcInitProp.Builder> {
        protected override InfPcInitProp CreateErrorNode(ref LocationInfo location) {
            return new InfPcInitProp(ref location);
        }

        protected override InfPcInitProp CreateErrorNode(Sequence<PlainAtom> text) {
            return new InfPcInitProp(text);
        }

        public override Builder CreateBuilder(InfPcInitProp node) {
            return new Builder(node);
        }
    }
    #endregion

    #region Serializer

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate; its Key is the uniqueKey constant declared
    /// below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<InfPcInitProp> {
        public override long Key {
            get {
                return uniqueKey;
            }
        }

        /// <summary>
        /// Write order must match CreateObject's read order exactly, or later fields would be read
        /// into the wrong members.
        /// </summary>
        protected override void WriteChildren(InfPcInitProp node, SerializerContext ctx) {
            ctx.Write(node.Name);
            ctx.Write(node.Value);
            node.Description.Serialize(ctx);
            node.UserDefined.Serialize(ctx);
        }

        /// <summary>
        /// Uses the unvalidated constructor, so null literals read from the stream are stored as
        /// they are rather than rejected.
        /// </summary>
        protected override InfPcInitProp CreateObject(SerializerContext ctx) {
            var type = ((InfPcLiteral) ctx.Read());
            var type1 = ((InfPcLiteral) ctx.Read());
            var type2 = Option<InfPcLiteral>.Read(ctx);
            var type3 = Option<InfPcLiteral>.Read(ctx);

            return new InfPcInitProp(type, type1, type2, type3, 0);
        }
    }
    #endregion
    private const long uniqueKey =
        639276723730770093L;

    /// <summary>
    /// Expects the reader to be positioned on the element. Each attribute value is converted with
    /// LiteralFromString before its name is checked, and names are matched case-sensitively; any
    /// other attribute throws InvalidOperationException. The element name itself is not checked,
    /// and a missing NAME or VALUE leaves null to be handled by CreateInitProp.
    /// </summary>
    public static InfPcInitProp ReadFrom(XmlReader reader) {
        InfPcLiteral name = null;
        InfPcLiteral value = null;
        InfPcLiteral desc = null;
        InfPcLiteral userDefined = null;

        for (var i = 0; i < reader.AttributeCount; ++i) {
            reader.MoveToAttribute(i);
            var attribute = InfPcEmit.Instance.LiteralFromString(reader.Value);
            switch (reader.Name) {
                case "NAME":
                    name = attribute;
                    break;
                case "VALUE":
                    value = attribute;
                    break;
                case "DESCRIPTION":
                    desc = attribute;
                    break;
                case "USERDEFINED":
                    userDefined = attribute;
                    break;
                default:
                    throw new InvalidOperationException($"Unexpected attribute {reader.Name}");
            }
        }

        // ReadStartElement first moves the reader back from the last attribute to the owning
        // element, then consumes the start tag; the matching end tag is left for the caller.
        reader.ReadStartElement();

        // An absent DESCRIPTION or USERDEFINED attribute becomes an empty Option instead of a
        // wrapped null.
        return InfPcEmit.Instance.CreateInitProp(
            name,
            value,
            desc != null ? desc : Option<InfPcLiteral>.Empty,
            userDefined != null ? userDefined : Option<InfPcLiteral>.Empty);
    }

    /// <summary>
    /// Writes NAME and VALUE unconditionally and the optional attributes only when present, using
    /// the same attribute names ReadFrom accepts.
    /// </summary>
    public override void WriteTo(XmlWriter writer) {
        writer.WriteStartElement("INITPROP");
        writer.WriteAttributeString("NAME", this.Name.Value.AsString());
        writer.WriteAttributeString("VALUE", this.Value.Value.AsString());
        this.Description.IfSome(desc => {
            writer.WriteAttributeString("DESCRIPTION", desc.Value.AsString());
        });
        this.UserDefined.IfSome(userDef => {
            writer.WriteAttributeString("USERDEFINED", userDef.Value.AsString());
        });
        writer.WriteEndElement();
    }

    #region Builder

    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<InfPcInitProp> {

        /// <summary>
        /// With no origin the builder starts empty; with one, it copies the required members and
        /// each optional member only if that option has a value.
        /// </summary>
        public Builder(
            InfPcInitProp origin
                = null)
            : base(origin) {

            if (origin != null) {
                this.name.Value = origin.Name;
                this.value.Value = origin.Value;
                if ((origin.Description).HasValue) {
                    this.description.Value = origin.Description.Value;
                }
                if ((origin.UserDefined).HasValue) {
                    this.userDefined.Value = origin.UserDefined.Value;
                }
            }
        }

        public override int TypeId {
            get {
                return InfPcConstants.InitProp;
            }
        }

        public InfPcLiteral Name {
            get {
                return this.name.Value;
            }
            // Null is rejected here; the Description and UserDefined setters below accept it.
            set {
                this.name.SetValue(
                    value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
            }
        }

        /// <summary>
        /// Returns a child builder for the name slot, created through the given factory via the
        /// base GetBuilder on the name field.
        /// </summary>
        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : InfPcLiteral
            where TBuilder : BaseBuilder, IAstBuilder<TNode> {

            return this.GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref name);
        }

        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral {
            this.name.SetBuilder(builder, this);
        }

        public MemberProxy<InfPcLiteral> GetNameSlot() {
            // The static lambda returns a ref to the field, so the proxy reads and writes this
            // builder's stored member directly.
            return CreateMemberProxy(this, static (builder) => ref builder.name);
        }

        public InfPcLiteral Value {
            get {
                return this.value.Value;
            }
            set {
                this.value.SetValue(
                    value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
            }
        }

        public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : InfPcLiteral
            where TBuilder : BaseBuilder, IAstBuilder<TNode> {

            return this.GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref value);
        }

        public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral {
            this.value.SetBuilder(builder, this);
        }

        public MemberProxy<InfPcLiteral> GetValueSlot() {
            return CreateMemberProxy(this, static (builder) => ref builder.value);
        }

        public InfPcLiteral Description {
            get {
                return this.description.Value;
            }
            set {
                this.description.SetValue(value, this);
            }
        }

        public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : InfPcLiteral
            where TBuilder : BaseBuilder, IAstBuilder<TNode> {

            return this.GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref description);
        }

        public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral {
            this.description.SetBuilder(builder, this);
        }

        public MemberProxy<InfPcLiteral> GetDescriptionSlot() {
            return CreateMemberProxy(this, static (builder) => ref builder.description);
        }

        public InfPcLiteral UserDefined {
            get {
                return this.userDefined.Value;
            }
            set {
                this.userDefined.SetValue(value, this);
            }
        }

        public TBuilder GetUserDefinedBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : InfPcLiteral
            where TBuilder : BaseBuilder, IAstBuilder<TNode> {

            return this.GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref userDefined);
        }

        public void SetUserDefinedBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral {
            this.userDefined.SetBuilder(builder, this);
        }

        public MemberProxy<InfPcLiteral> GetUserDefinedSlot() {
            return CreateMemberProxy(this, static (builder) => ref builder.userDefined);
        }

        /// <summary>
        /// An attached child builder for an optional member takes precedence over its stored value.
        /// With an origin, the result goes through Copy so the copy is tracked with this builder's
        /// token; without one, a null required member surfaces as an ArgumentNullException that is
        /// rethrown as the builder's missing-member exception.
        /// </summary>
        protected override InfPcInitProp BuildImpl() {
            if (this.Origin != null) {
                return this.Origin.Copy(
                    this.name.GetValue(),
                    this.value.GetValue(),
                    description: Option.New(this.description.Builder?.Build() ?? this.description.Value),
                    userDefined: Option.New(this.userDefined.Builder?.Build() ?? this.userDefined.Value),
                    trackerTokenSource: this.CopyTrackerToken);
            } else {
                try {
                    return InfPcEmit.Instance.InitProp(this.name.GetValue(), this.value.GetValue(), this.description.Builder?.Build() ?? this.description.Value, this.userDefined.Builder?.Build() ?? this.userDefined.Value);
                } catch(ArgumentNullException ex) {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Each Member holds either a plain value or an attached child builder, as set through
        /// SetValue and SetBuilder; all four start at their defaults.
        /// </summary>
        private Zenletia.Common.AST.BaseBuilder.Member<InfPcLiteral> name = default;
        private Zenletia.Common.AST.BaseBuilder.Member<InfPcLiteral> value = default;
        private Zenletia.Common.AST.BaseBuilder.Member<InfPcLiteral> description = default;
        private Zenletia.Common.AST.BaseBuilder.Member<InfPcLiteral> userDefined = default;
    }
    #endregion
}
}
