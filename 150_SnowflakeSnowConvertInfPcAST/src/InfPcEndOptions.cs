/*
 * Represents an end-options element as an AST node with one required literal (EndType) and three
 * optional ones (EndOn, EndAfter, RunForever). ReadFrom turns the XML element's attributes into
 * literals, and WriteTo writes them back, leaving out absent optional members. The same four
 * members appear in a fixed order everywhere: slots 0–3 in GetSlot, Serializer.WriteChildren, and
 * the Option reads in CreateObject. Builder keeps mutable copies of the members and, in BuildImpl,
 * either copies its origin node or creates a new node through the emitter.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using System.Xml;

namespace Snowflake.SnowConvert.InfPc.AST
{
public partial class InfPcEndOptions : InfPcCompound
{
    /// <summary>
    /// The only required member. The validating internal constructors throw ArgumentNullException
    /// when it is null.
    /// </summary>
    public readonly InfPcLiteral EndType;
    /// <summary>
    /// Stays empty when ReadFrom finds no ENDON attribute, and WriteTo then writes no ENDON
    /// attribute.
    /// </summary>
    public readonly Option<InfPcLiteral> EndOn;
    public readonly Option<InfPcLiteral> EndAfter;
    public readonly Option<InfPcLiteral> RunForever;

    public new const string NodeName = "EndOptions";

    /// <summary>
    /// Returned as the Serializer's Key.
    /// </summary>
    private const long uniqueKey = 639276723730745126L;

    /// <summary>
    /// Expects the reader to be on the element. It reads every attribute, checks that the element
    /// is empty, and leaves the reader after the element.
    /// </summary>
    public static InfPcEndOptions ReadFrom(XmlReader reader)
    {
        InfPcLiteral endType = null;
        Option<InfPcLiteral> endOn = Option<InfPcLiteral>.Empty;
        Option<InfPcLiteral> endAfter = Option<InfPcLiteral>.Empty;
        Option<InfPcLiteral> runForever = Option<InfPcLiteral>.Empty;

        for (int i = 0; i < reader.AttributeCount; ++i)
        {
            // Each attribute's value goes through LiteralFromString before its name is checked, so
            // even an unknown attribute is converted before the exception is thrown.
            reader.MoveToAttribute(i);
            var attrValue = InfPcEmit.Instance.LiteralFromString(reader.Value);
            switch (reader.Name)
            {
                // If an attribute appears more than once, the last occurrence wins, because each
                // case just overwrites the local.
                case "ENDTYPE":
                    endType = attrValue;
                    break;
                case "ENDON":
                    endOn = (Option<InfPcLiteral>)attrValue;
                    break;
                case "ENDAFTER":
                    endAfter = (Option<InfPcLiteral>)attrValue;
                    break;
                case "RUNFOREVER":
                    runForever = (Option<InfPcLiteral>)attrValue;
                    break;
                default:
                    // Any attribute name other than these four, matched case-sensitively in upper
                    // case, makes parsing fail.
                    throw new InvalidOperationException("Unexpected attribute " + reader.Name);
            }
        }

        // This check runs only after all attributes are read, so an unexpected attribute is
        // reported before a missing ENDTYPE.
        if (endType is null)
        {
            throw new InvalidOperationException("Required attribute ENDTYPE is missing");
        }

        // The loop leaves the reader on the last attribute. It has to return to the element node
        // before IsEmptyElement can be checked.
        reader.MoveToElement();
        if (!reader.IsEmptyElement)
        {
            throw new InvalidOperationException("EndOptions element must be empty");
        }

        // Moves past the empty element so the caller continues at whatever follows it.
        reader.Read();
        return InfPcEmit.Instance.EndOptions(endType, (InfPcLiteral)endOn, (InfPcLiteral)endAfter, (InfPcLiteral)runForever);
    }

    public override void WriteTo(XmlWriter writer)
    {
        writer.WriteStartElement("ENDOPTIONS");

        // ENDTYPE is always written. The optional attributes follow in a fixed order and only when
        // present, using the same names ReadFrom accepts.
        writer.WriteAttributeString("ENDTYPE", this.EndType.Value.AsString());
        this.EndOn.IfSome(value => writer.WriteAttributeString("ENDON", value.Value.AsString()));
        this.EndAfter.IfSome(value => writer.WriteAttributeString("ENDAFTER", value.Value.AsString()));
        this.RunForever.IfSome(value => writer.WriteAttributeString("RUNFOREVER", value.Value.AsString()));
        writer.WriteEndElement();
    }

    [ExcludeFromCodeCoverage]
    internal InfPcEndOptions(InfPcLiteral endType, Option<InfPcLiteral> endOn, Option<InfPcLiteral> endAfter, Option<InfPcLiteral> runForever) : this(MemberValidation(endType) ? endType : default, endOn, endAfter, runForever, 0) { }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(InfPcLiteral endType)
    {
        // Produces the member name for the exception only when endType is null. The optional
        // members are never checked here.
        var argumentErrorMessage = default(string);
        argumentErrorMessage = endType is null ? nameof(EndType) : argumentErrorMessage;
        if(argumentErrorMessage != null) throw new System.ArgumentNullException(argumentErrorMessage, nameof(InfPcEndOptions) + " must not contain null members.");
        return true;
    }

    /// <summary>
    /// Assigns the members without validation. Serializer.CreateObject calls this constructor
    /// directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfPcEndOptions(InfPcLiteral endType, Option<InfPcLiteral> endOn, Option<InfPcLiteral> endAfter, Option<InfPcLiteral> runForever, int __filler) : base(0)
    {
        this.EndType = endType;
        this.EndOn = endOn;
        this.EndAfter = endAfter;
        this.RunForever = runForever;
    }

    /// <summary>
    /// Like the constructor above, but it also records the source location. MemberValidation is
    /// evaluated among the constructor arguments, so a null endType throws before the base
    /// constructor runs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal InfPcEndOptions(InfPcLiteral endType, Option<InfPcLiteral> endOn, Option<InfPcLiteral> endAfter, Option<InfPcLiteral> runForever, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(endType) ? endType : default, endOn, endAfter, runForever) { }

    [ExcludeFromCodeCoverage]
    protected InfPcEndOptions(ref LocationInfo locationInfo, InfPcLiteral endType, Option<InfPcLiteral> endOn, Option<InfPcLiteral> endAfter, Option<InfPcLiteral> runForever) : base(ref locationInfo, false)
    {
        this.EndType = endType;
        this.EndOn = endOn;
        this.EndAfter = endAfter;
        this.RunForever = runForever;
    }

    /// <summary>
    /// Error-node constructors leave all four members unassigned, so EndType stays null on such
    /// nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfPcEndOptions(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// NodeFactory uses this constructor for error nodes built from text.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal InfPcEndOptions(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// NodeFactory uses this constructor for error nodes built from a location; it passes isError
    /// as true to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal InfPcEndOptions(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected InfPcEndOptions(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return InfPcConstants.EndOptions; }
    }
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(this.EndType);
            case 1: return this.EndOn.Fill(ref slot);
            case 2: return this.EndAfter.Fill(ref slot);
            case 3: return this.RunForever.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 4; }
    }

    [ExcludeFromCodeCoverage]
    private sealed class NodeFactory : Factory<InfPcEndOptions, Builder>
    {
        protected override InfPcEndOptions CreateErrorNode(ref LocationInfo location) => new InfPcEndOptions(ref location);
        protected override InfPcEndOptions CreateErrorNode(Sequence<PlainAtom> text) => new InfPcEndOptions(text);
        public override Builder CreateBuilder(InfPcEndOptions node) => new Builder(node);
    }

    private static Factory<InfPcEndOptions, Builder> factory;

    [ExcludeFromCodeCoverage]
    public static Factory<InfPcEndOptions, Builder> Factory
    {
        // Created on first access and then reused.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Each argument left null keeps the current member. To clear an optional member, pass an empty
    /// Option, because null means "unchanged". TrackCopy links the new node to this one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public InfPcEndOptions Copy(InfPcLiteral endType = null, Option<InfPcLiteral>? endOn = null, Option<InfPcLiteral>? endAfter = null, Option<InfPcLiteral>? runForever = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var node = InfPcEmit.Instance.CreateEndOptions(endType ?? this.EndType, endOn ?? this.EndOn, endAfter ?? this.EndAfter, runForever ?? this.RunForever);
        this.TrackCopy(node, trackerTokenSource);
        return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Runs every member, including the optional ones, through the replacer context and
        // rebuilds the node from the results.
        return InfPcEmit.Instance.CreateEndOptions(ctx.Apply<InfPcLiteral>(this.EndType), ctx.Apply<InfPcLiteral>(this.EndOn), ctx.Apply<InfPcLiteral>(this.EndAfter), ctx.Apply<InfPcLiteral>(this.RunForever));
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<InfPcEndOptions>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        /// <summary>
        /// The write order must match the read order in CreateObject: EndType first, then EndOn,
        /// EndAfter and RunForever.
        /// </summary>
        protected override void WriteChildren(InfPcEndOptions node, SerializerContext ctx)
        {
            ctx.Write(node.EndType);
            node.EndOn.Serialize(ctx);
            node.EndAfter.Serialize(ctx);
            node.RunForever.Serialize(ctx);
        }

        /// <summary>
        /// Skips MemberValidation, so a deserialized node is not checked for a null EndType.
        /// </summary>
        protected override InfPcEndOptions CreateObject(SerializerContext ctx) => new InfPcEndOptions((InfPcLiteral)ctx.Read(), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), 0);
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<InfPcEndOptions>
    {
        private Member<InfPcLiteral> endType;
        private Member<InfPcLiteral> endOn;
        private Member<InfPcLiteral> endAfter;
        private Member<InfPcLiteral> runForever;

        /// <summary>
        /// Takes EndType from the origin unconditionally, but takes an optional member only when
        /// the origin has a value for it, so absent members keep their default Member state.
        /// </summary>
        public Builder(InfPcEndOptions origin = null) : base(origin)
        {
            if(origin is not null)
            {
                this.endType.Value = origin.EndType;
                if(origin.EndOn.HasValue) endOn.Value = origin.EndOn.Value;
                if(origin.EndAfter.HasValue) endAfter.Value = origin.EndAfter.Value;
                if(origin.RunForever.HasValue) runForever.Value = origin.RunForever.Value;
            }
        }

        public override int TypeId { get { return InfPcConstants.EndOptions; } }
        public InfPcLiteral EndType
        {
            get { return this.endType.Value; }
            // Only EndType rejects null. The optional setters accept null.
            set { this.endType.SetValue(value ?? throw new ArgumentNullException(nameof(value), nameof(this.EndType) + " value can't be null."), this); }
        }

        public TBuilder GetEndTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
            GetBuilder(factory, ref this.endType);

        public void SetEndTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.endType.SetBuilder(builder, this);

        /// <summary>
        /// The static lambda returns a ref to the field, so the proxy reads and writes this
        /// builder's member in place.
        /// </summary>
        public MemberProxy<InfPcLiteral> GetEndTypeSlot() => CreateMemberProxy(this, static builder => ref builder.endType);
        
        public InfPcLiteral EndOn
        {
            get { return this.endOn.Value; }
            set { this.endOn.SetValue(value, this); }
        }

        public TBuilder GetEndOnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
            GetBuilder(factory, ref this.endOn);

        public void SetEndOnBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.endOn.SetBuilder(builder, this);

        public MemberProxy<InfPcLiteral> GetEndOnSlot() => CreateMemberProxy(this, static builder => ref builder.endOn);
        
        public InfPcLiteral EndAfter
        {
            get { return this.endAfter.Value; }
            set { this.endAfter.SetValue(value, this); }
        }

        public TBuilder GetEndAfterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
            GetBuilder(factory, ref this.endAfter);

        public void SetEndAfterBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.endAfter.SetBuilder(builder, this);

        public MemberProxy<InfPcLiteral> GetEndAfterSlot() => CreateMemberProxy(this, static builder => ref builder.endAfter);
        
        public InfPcLiteral RunForever
        {
            get { return this.runForever.Value; }
            set { this.runForever.SetValue(value, this); }
        }

        public TBuilder GetRunForeverBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
            GetBuilder(factory, ref this.runForever);

        public void SetRunForeverBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.runForever.SetBuilder(builder, this);

        public MemberProxy<InfPcLiteral> GetRunForeverSlot() => CreateMemberProxy(this, static builder => ref builder.runForever);
        
        /// <summary>
        /// For each optional member, a pending InfPcLiteral.Builder is built if one exists;
        /// otherwise the stored value is used. With an origin, the results are wrapped by
        /// Option.New and passed to Copy together with the copy-tracking token.
        /// </summary>
        protected override InfPcEndOptions BuildImpl()
        {
            if(Origin != null)
                return Origin.Copy(
                   endType: this.endType.GetValue(),
                   endOn: Option.New((this.endOn.Builder as InfPcLiteral.Builder)?.Build() ?? this.endOn.Value),
                   endAfter: Option.New((this.endAfter.Builder as InfPcLiteral.Builder)?.Build() ?? this.endAfter.Value),
                   runForever: Option.New((this.runForever.Builder as InfPcLiteral.Builder)?.Build() ?? this.runForever.Value),
                   trackerTokenSource: CopyTrackerToken
                );

            // Without an origin, the node is created through the emitter, and an
            // ArgumentNullException raised there is turned into a missing-member exception.
            try
            {
                return InfPcEmit.Instance.EndOptions(
                    endType: this.endType.GetValue(),
                    endOn: (this.endOn.Builder as InfPcLiteral.Builder)?.Build() ?? this.endOn.Value,
                    endAfter: (this.endAfter.Builder as InfPcLiteral.Builder)?.Build() ?? this.endAfter.Value,
                    runForever: (this.runForever.Builder as InfPcLiteral.Builder)?.Build() ?? this.runForever.Value
                );
            }
            catch (ArgumentNullException exc)
            {
                throw GetMissingMemberException(exc);
            }
        }
    }
}

}
