/*
 * Represents the start-options node of the InfPc syntax tree, which holds an optional start date
 * literal and an optional start time literal. ReadFrom parses the node from an XmlReader and
 * WriteTo writes it back with the same uppercase attribute names. The rest of the class plugs the
 * node into the shared AST machinery: slot access, copying, replacement, binary serialization and
 * a mutable Builder. Every one of these paths takes the two members in the same order: date first,
 * then time.
 */
using System;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Snowflake.Etl.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Xml;

namespace Snowflake.SnowConvert.InfPc.AST;

[SuppressMessage("Style", "IDE1006")]
public class InfPcStartOptions: InfPcCompound
{
    public const string NodeName = "StartOptions";
    public readonly Option<InfPcLiteral> StartDate;
    public readonly Option<InfPcLiteral> StartTime;
    
    /// <summary>
    /// Accepts only the STARTDATE and STARTTIME attributes. Any other attribute throws
    /// InvalidOperationException. An attribute that is absent becomes an empty option.
    /// </summary>
    public static InfPcStartOptions ReadFrom(XmlReader reader)
    {
        InfPcLiteral startDate = null;
        InfPcLiteral startTime = null;
        
        for (var i = 0; i < reader.AttributeCount; i++)
        {
            reader.MoveToAttribute(i);
            // Each attribute value is turned into a literal before its name is checked, so an
            // unknown attribute is still parsed before the throw.
            var attrValue = InfPcEmit.Instance.LiteralFromString(reader.Value);

            switch (reader.Name)
            {
                case "STARTDATE":
                    startDate = attrValue;
                    break;
                case "STARTTIME":
                    startTime = attrValue;
                    break;
                default:
                    throw new InvalidOperationException("Unexpected attribute " + reader.Name);
            }
        }

        // Moving back from the last attribute to the element is needed: IsEmptyElement and
        // ReadStartElement act on the element node, not on an attribute.
        reader.MoveToElement();

        if (reader.IsEmptyElement)
        {
            // A self-closing element has no end tag, so one Read moves past it and leaves the
            // reader on whatever follows.
            reader.Read();
            return InfPcEmit.Instance.CreateStartOptions(startDate ?? Option<InfPcLiteral>.Empty, startTime ?? Option<InfPcLiteral>.Empty);
        }

        // Otherwise the element must be closed right after it opens. Child elements are not read
        // and make ReadEndElement fail.
        reader.ReadStartElement();
        reader.ReadEndElement();
        return InfPcEmit.Instance.CreateStartOptions(startDate ?? Option<InfPcLiteral>.Empty, startTime ?? Option<InfPcLiteral>.Empty);
    }

    /// <summary>
    /// Writes an attribute only when its option has a value, so a node with both options empty
    /// becomes a bare STARTOPTIONS element that ReadFrom reads back as empty.
    /// </summary>
    public override void WriteTo(XmlWriter writer)
    {
        writer.WriteStartElement("STARTOPTIONS");
        StartDate.IfSome(startDate =>
        {
            writer.WriteAttributeString("STARTDATE", startDate.Value.AsString());
        });
        StartTime.IfSome(startTime =>
        {
            writer.WriteAttributeString("STARTTIME", startTime.Value.AsString());
        });
        writer.WriteEndElement();
    }
    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation()
    {
        string? errNull = null;
        if (errNull is not null) throw new ArgumentNullException(errNull, "InfPcStartOptions must not contain null members.");
        return true;
    }

    // Added: the forms InfPcEmit creates this node with (not in the first commit).
    internal InfPcStartOptions(Option<InfPcLiteral> startDate, Option<InfPcLiteral> startTime) : this(startDate, startTime, 0) { }
    /// <summary>
    /// Builds a non-error node that keeps the given source location.
    /// </summary>
    internal InfPcStartOptions(Option<InfPcLiteral> startDate, Option<InfPcLiteral> startTime, Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, startDate, startTime) { }

    [ExcludeFromCodeCoverage]
    protected InfPcStartOptions(Option<InfPcLiteral> startDate, Option<InfPcLiteral> startTime, int __filler): base(0)
    {
        StartDate = startDate;
        StartTime = startTime;
    }

    [ExcludeFromCodeCoverage]
    protected InfPcStartOptions(ref LocationInfo locationInfo, Option<InfPcLiteral> startDate, Option<InfPcLiteral> startTime) : base(ref locationInfo, false)
    {
        StartDate = startDate;
        StartTime = startTime;
    }
    
    [ExcludeFromCodeCoverage]
    protected InfPcStartOptions(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    
    [ExcludeFromCodeCoverage]
    protected internal InfPcStartOptions(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal InfPcStartOptions(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    
    [ExcludeFromCodeCoverage]
    protected InfPcStartOptions(PlainAtom node): base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => InfPcConstants.StartOptions;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0) return StartDate.Fill(ref slot);
        if (index == 1) return StartTime.Fill(ref slot);
        throw new ArgumentException("Index out of bounds");
    }
      
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;
    
    [ExcludeFromCodeCoverage]
    public static Factory<InfPcStartOptions, Builder> Factory
    {
        get
        {
            // The factory is created on first access and then reused.
            return factory ??=  new NodeFactory();
        }
    }
    
    [ExcludeFromCodeCoverage]
    public InfPcStartOptions Copy(
        Option<InfPcLiteral>? startDate = null, 
        Option<InfPcLiteral>? startTime = null, 
        ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        var node = InfPcEmit.Instance.CreateStartOptions(startDate.HasValue ? startDate.Value!: this.StartDate, startTime.HasValue ? startTime.Value!: this.StartTime);
        TrackCopy(node, trackerTokenSource);
        return node;
    }
    
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Builds a new node from the context's result for each member and leaves this node
        // unchanged.
        return InfPcEmit.Instance.CreateStartOptions(ctx.Apply<InfPcLiteral>(StartDate),ctx.Apply<InfPcLiteral>(StartTime));
    }
    
    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<InfPcStartOptions, Builder>
    {
        protected override InfPcStartOptions CreateErrorNode(ref LocationInfo location)
        {
            return new InfPcStartOptions(ref location);
        }
        protected override InfPcStartOptions CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new InfPcStartOptions(text);
        }
        public override Builder CreateBuilder(InfPcStartOptions node)
        {
            return new Builder(node);
        }
    }
    
    private static NodeFactory? factory;
    
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<InfPcStartOptions>
    {
        /// <summary>
        /// The constant key identifies this node type to the serializer.
        /// </summary>
        public override long Key => uniqueKey;

        protected override void WriteChildren(InfPcStartOptions node, SerializerContext ctx)
        {
            // The write order must match the read order in CreateObject. If either is swapped, the
            // date and time are exchanged on deserialization.
            node.StartDate.Serialize(ctx); node.StartTime.Serialize(ctx);
        }

        protected override InfPcStartOptions CreateObject(SerializerContext ctx) 
            => new (Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), 0);
    }

    private const long uniqueKey = 639276723730880355L;
    
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<InfPcStartOptions>
    {
        /// <summary>
        /// Only members that hold a value are copied into the builder. Empty options leave the
        /// builder's member unset.
        /// </summary>
        public Builder(InfPcStartOptions? origin = null): base(origin)
        {
            if(origin is not null)
            {
                if (origin.StartDate.HasValue)
                    startDate.Value = origin.StartDate.Value;
                if (origin.StartTime.HasValue)
                    startTime.Value = origin.StartTime.Value;
            }
        }

        public override int TypeId => InfPcConstants.StartOptions;
        
        private Member<InfPcLiteral> startDate;
        
        /// <summary>
        /// The setter passes the builder itself to SetValue, so the member is set through this
        /// builder instance.
        /// </summary>
        public InfPcLiteral StartDate { get => startDate.Value; set => startDate.SetValue(value, this); }
            
        public TBuilder GetStartDateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: InfPcLiteral where TBuilder: BaseBuilder, IAstBuilder<TNode>
            => GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref startDate);
            
        public void SetStartDateBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: InfPcLiteral
            => startDate.SetBuilder(builder, this);
            
        /// <summary>
        /// The proxy reads and writes the startDate field by reference, so changes through it
        /// affect this builder's member directly.
        /// </summary>
        public MemberProxy<InfPcLiteral> GetStartDateSlot() => BaseBuilder.CreateMemberProxy(this, b => ref b.startDate);
            
        private Member<InfPcLiteral> startTime;
        
        public InfPcLiteral StartTime { get => startTime.Value; set => startTime.SetValue(value, this); }
            
        public TBuilder GetStartTimeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: InfPcLiteral where TBuilder: BaseBuilder, IAstBuilder<TNode>
            => GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref startTime);
            
        public void SetStartTimeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: InfPcLiteral
            => startTime.SetBuilder(builder, this);
            
        public MemberProxy<InfPcLiteral> GetStartTimeSlot() => BaseBuilder.CreateMemberProxy(this, b => ref b.startTime);

        /// <summary>
        /// For each member, a nested builder's Build result wins over a directly set value.
        /// </summary>
        protected override InfPcStartOptions BuildImpl()
        {
            // With an origin, the result is a tracked copy of that node.
            if (Origin is not null)
              return Origin.Copy(startDate: Option.New<InfPcLiteral>(startDate.Builder?.Build() ?? startDate.Value), startTime: Option.New<InfPcLiteral>(startTime.Builder?.Build() ?? startTime.Value), trackerTokenSource: CopyTrackerToken);
            try {
                // Without an origin, a new node is emitted. A required member left unset surfaces
                // as ArgumentNullException, which is rethrown as the builder's missing-member
                // exception.
                return InfPcEmit.Instance.StartOptions(startDate.Builder?.Build() ?? startDate.Value, startTime.Builder?.Build() ?? startTime.Value);
            } catch(ArgumentNullException ex) {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
