/*
 * Represents a scheduler element as an immutable syntax node with five children in fixed slot
 * order: name, optional description, reusable flag, optional version number and schedule info.
 * ReadFrom parses an XML SCHEDULER element (its attributes, then one SCHEDULEINFO child) and hands
 * the parts to InfPcEmit.Instance.CreateScheduler. WriteTo emits the same shape back. The nested
 * Serializer writes the children in slot order and reads them back in that same order. The Builder
 * either rebuilds through Copy when it starts from an existing node, or creates a fresh node
 * through InfPcEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Xml;

namespace Snowflake.SnowConvert.InfPc.AST;


public class InfPcScheduler : InfPcCompound
{
    public readonly InfPcLiteral Name;
    public readonly Option<InfPcLiteral> Description;
    public readonly InfPcLiteral Reusable;
    public readonly Option<InfPcLiteral> VersionNumber;

    public readonly InfPcScheduleInfo ScheduleInfo;


    public const string NodeName = "Scheduler";

    private static NodeFactory? factory;

    /// <summary>
    /// Returned as the Key of the nested Serializer.
    /// </summary>
    private const long uniqueKey = 639276723730838012L;

    #region Constructors
    /// <summary>
    /// MemberValidation runs inside the constructor initializer, before the chained constructor. It
    /// either throws or returns true, so the default! branch is never taken and name passes through
    /// unchanged.
    /// </summary>
    internal InfPcScheduler(InfPcLiteral name, Option<InfPcLiteral> description, InfPcLiteral reusable, Option<InfPcLiteral> versionNumber, InfPcScheduleInfo scheduleInfo) : this(MemberValidation(name, reusable, scheduleInfo) ? name : default!, description, reusable, versionNumber, scheduleInfo, __filler: 0) { }
    
    private static bool MemberValidation(InfPcLiteral name, InfPcLiteral reusable, InfPcScheduleInfo scheduleInfo)
    {
        // Reports only the first null in the order Name, Reusable, ScheduleInfo. For example, if
        // both name and scheduleInfo are null, the exception names Name. Description and
        // VersionNumber are Option values and are not checked here.
        string? fault = name == null ? nameof(Name)
            : reusable == null ? nameof(Reusable)
            : scheduleInfo == null ? nameof(ScheduleInfo)
            : default;
        if (fault is not null)
            throw new System.ArgumentNullException(fault, $"{nameof(InfPcScheduler)} must not contain null members.");
        return true;
    }
    /// <summary>
    /// The __filler parameter only gives this constructor a signature distinct from the validating
    /// internal one, so it assigns members without any null check. Serializer.CreateObject relies
    /// on it.
    /// </summary>
    protected InfPcScheduler(InfPcLiteral name, Option<InfPcLiteral> description, InfPcLiteral reusable, Option<InfPcLiteral> versionNumber, InfPcScheduleInfo scheduleInfo, int __filler) : base(0)
    {
        this.Name = name;
        this.Description = description;
        this.Reusable = reusable;
        this.VersionNumber = versionNumber;
        this.ScheduleInfo = scheduleInfo;
    }
    /// <summary>
    /// Same validation as the first constructor, but it also records source location through the
    /// location-aware base constructor.
    /// </summary>
    internal InfPcScheduler(InfPcLiteral name, Option<InfPcLiteral> description, InfPcLiteral reusable, Option<InfPcLiteral> versionNumber, InfPcScheduleInfo scheduleInfo, ref LocationInfo locationInfo) : this(ref  locationInfo, MemberValidation(name, reusable, scheduleInfo) ? name : default!, description, reusable, versionNumber, scheduleInfo) { }
    
    protected InfPcScheduler(ref LocationInfo locationInfo, InfPcLiteral name, Option<InfPcLiteral> description, InfPcLiteral reusable, Option<InfPcLiteral> versionNumber, InfPcScheduleInfo scheduleInfo) : base(ref locationInfo, false)
    {
        this.Name = name;
        this.Description = description;
        this.Reusable = reusable;
        this.VersionNumber = versionNumber;
        this.ScheduleInfo = scheduleInfo;
    }
    /// <summary>
    /// These constructors assign none of the five fields, so the fields stay at their defaults.
    /// NodeFactory uses the text and location-only overloads to create error nodes; the
    /// location-only one passes true to the base.
    /// </summary>
    protected InfPcScheduler(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
    protected internal InfPcScheduler(Sequence<PlainAtom> text) : base(text) { }
    protected internal InfPcScheduler(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    protected InfPcScheduler(PlainAtom node) : base(node) { }
    #endregion

    #region Children
    protected override int AstType => InfPcConstants.Scheduler;

    /// <summary>
    /// Index order 0 to 4 follows field declaration order and must agree with SlotCount and with
    /// Serializer.WriteChildren. Optional members fill the slot through their Option, and any index
    /// outside 0..4 throws.
    /// </summary>
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(this.Name);
            case 1: return this.Description.Fill(ref slot);
            case 2: return slot.Fill(this.Reusable);
            case 3: return this.VersionNumber.Fill(ref slot);
            case 4: return slot.Fill(this.ScheduleInfo);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    protected override int SlotCount => 5;
    #endregion

    #region Factory

    /// <summary>
    /// Created on first access and reused by later calls.
    /// </summary>
    public static Factory<InfPcScheduler, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// The reader must already be positioned on a SCHEDULER start element. On success it is left on
    /// the node after that element's end tag.
    /// </summary>
    public static InfPcScheduler ReadFrom(XmlReader reader)
    {
        if (reader == null)
        {
            throw new System.ArgumentNullException(nameof(reader));
        }

        if (reader.NodeType != XmlNodeType.Element || reader.Name != "SCHEDULER")
        {
            throw new System.InvalidOperationException($"Expected SCHEDULER element but found {reader.NodeType} {reader.Name}");
        }

        InfPcLiteral? name = null;
        InfPcLiteral? description = null;
        InfPcLiteral? reusable = null;
        InfPcLiteral? versionNumber = null;

        // Each attribute value becomes a literal through InfPcEmit before its name is checked. Any
        // attribute other than the four known ones aborts parsing.
        for (int i = 0; i < reader.AttributeCount; i++)
        {
            reader.MoveToAttribute(i);
            InfPcLiteral value = InfPcEmit.Instance.LiteralFromString(reader.Value);

            switch (reader.Name)
            {
                case "NAME":
                    name = value;
                    break;
                case "DESCRIPTION":
                    description = value;
                    break;
                case "REUSABLE":
                    reusable = value;
                    break;
                case "VERSIONNUMBER":
                    versionNumber = value;
                    break;
                default:
                    throw new System.InvalidOperationException($"Unexpected attribute {reader.Name}");
            }
        }

        // Returns the reader from the last attribute to the element itself, so that IsEmptyElement
        // and the Read below act on SCHEDULER.
        reader.MoveToElement();

        if (name == null)
        {
            throw new System.InvalidOperationException("Required attribute NAME is missing.");
        }
        if (reusable == null)
        {
            throw new System.InvalidOperationException("Required attribute REUSABLE is missing.");
        }

        InfPcScheduleInfo? scheduleInfo = null;

        // Captured before Read, because Read moves the reader past the start tag. An empty
        // <SCHEDULER/> skips the child loop, leaves scheduleInfo null and then fails the
        // required-child check.
        bool isEmpty = reader.IsEmptyElement;
        reader.Read();
        if (!isEmpty)
        {

            // Stops at the first non-element node, which must be the SCHEDULER end tag. If
            // SCHEDULEINFO appears more than once, the last one read is kept. The loop advances
            // only if InfPcScheduleInfo.ReadFrom moves the reader past the child it reads.
            while (reader.NodeType == XmlNodeType.Element)
            {
                if (reader.Name == "SCHEDULEINFO")
                {
                    scheduleInfo = InfPcScheduleInfo.ReadFrom(reader);
                }
                else
                {
                    throw new System.InvalidOperationException($"Unexpected element {reader.Name}");
                }
            }

            if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "SCHEDULER")
            {
                reader.Read();
            }
            else
            {
                throw new System.InvalidOperationException($"Expected end of SCHEDULER element but found {reader.NodeType} {reader.Name}");
            }
        }
        else
        {
            reader.Read();
        }

        if (scheduleInfo == null)
        {
            throw new System.InvalidOperationException("Required child element SCHEDULEINFO is missing.");
        }

        // Absent optional attributes become Option<InfPcLiteral>.Empty rather than null.
        return InfPcEmit.Instance.CreateScheduler(
            name: name,
            description: description != null ? Option.New(description) : Option<InfPcLiteral>.Empty,
            reusable: reusable,
            versionNumber: versionNumber != null ? Option.New(versionNumber) : Option<InfPcLiteral>.Empty,
            scheduleInfo: scheduleInfo);
    }

    /// <summary>
    /// Writes attributes in the order NAME, DESCRIPTION, REUSABLE, VERSIONNUMBER, then the
    /// SCHEDULEINFO child. Optional attributes are omitted when empty, which matches what ReadFrom
    /// accepts. ReadFrom does not depend on attribute order.
    /// </summary>
    public override void WriteTo(XmlWriter writer)
    {
        writer.WriteStartElement("SCHEDULER");
        writer.WriteAttributeString("NAME", this.Name.Value.AsString());

        this.Description.IfSome(desc => writer.WriteAttributeString("DESCRIPTION", desc.Value.AsString()));
        writer.WriteAttributeString("REUSABLE", this.Reusable.Value.AsString());
        this.VersionNumber.IfSome(version => writer.WriteAttributeString("VERSIONNUMBER", version.Value.AsString()));
        this.ScheduleInfo.WriteTo(writer);

        writer.WriteEndElement();
    }
    /// <summary>
    /// A null argument keeps the current member, so passing null for description cannot clear it.
    /// To remove it, pass Option&lt;InfPcLiteral&gt;.Empty; that is a non-null Option and replaces
    /// the current one. TrackCopy then links the new node to this one using the optional token
    /// source.
    /// </summary>
    public InfPcScheduler Copy(InfPcLiteral? name = default, Option<InfPcLiteral>? description = default, InfPcLiteral? reusable = default, Option<InfPcLiteral>? versionNumber = default, InfPcScheduleInfo? scheduleInfo = default, ICopyTrackerTokenSource? trackerTokenSource = default)
    {
        InfPcScheduler copy = InfPcEmit.Instance.CreateScheduler(name: name ?? this.Name, description: description ?? this.Description, reusable: reusable ?? this.Reusable, versionNumber: versionNumber ?? this.VersionNumber, scheduleInfo: scheduleInfo ?? this.ScheduleInfo);

        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Rebuilds the node from each child after the replacer context has been applied to it, in the
    /// same order as the slots.
    /// </summary>
    protected override Compound Replace(ReplacerContext ctx){
        return InfPcEmit.Instance.CreateScheduler(name: ctx.Apply(this.Name), description: ctx.Apply(this.Description), reusable: ctx.Apply(this.Reusable), versionNumber: ctx.Apply(this.VersionNumber), scheduleInfo: ctx.Apply(this.ScheduleInfo));
    }

    /// <summary>
    /// Supplies error nodes through the constructors that leave members unset, and wraps a node in
    /// a Builder for editing.
    /// </summary>
    private class NodeFactory : Factory<InfPcScheduler, Builder>
    {
        protected override InfPcScheduler CreateErrorNode(ref LocationInfo location) => new InfPcScheduler(ref location);
        protected override InfPcScheduler CreateErrorNode(Sequence<PlainAtom> text) => new InfPcScheduler(text);
        public override Builder CreateBuilder(InfPcScheduler node) => new Builder(node);
    }

    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<InfPcScheduler>
    {
        public override long Key { get => uniqueKey; }

        /// <summary>
        /// The write order here must exactly match the read order in CreateObject. Swapping two
        /// entries would give the wrong children to the wrong members on read-back, or fail the
        /// casts.
        /// </summary>
        protected override void WriteChildren(InfPcScheduler node, SerializerContext ctx)
        {
            ctx.Write(node.Name);
            node.Description.Serialize(ctx);
            ctx.Write(node.Reusable);
            node.VersionNumber.Serialize(ctx);
            ctx.Write(node.ScheduleInfo);
        }

        /// <summary>
        /// Uses the __filler constructor, so deserialized nodes skip the null check on Name,
        /// Reusable and ScheduleInfo.
        /// </summary>
        protected override InfPcScheduler CreateObject(SerializerContext ctx)
        {
            return new InfPcScheduler
            (
                (InfPcLiteral)ctx.Read(),
                Option<InfPcLiteral>.Read(ctx),
                (InfPcLiteral)ctx.Read(),
                Option<InfPcLiteral>.Read(ctx),
                (InfPcScheduleInfo)ctx.Read(),
                __filler: 0
            );
        }
    }
    public class Builder : CompoundBuilder<InfPcScheduler>
    {
        private Member<InfPcLiteral> name;
        private Member<InfPcLiteral> description;
        private Member<InfPcLiteral> reusable;
        private Member<InfPcLiteral> versionNumber;
        private Member<InfPcScheduleInfo> scheduleInfo;
        /// <summary>
        /// With an origin, copies the three required members directly. Optional members are copied
        /// only when present, so an empty Option stays unset in the builder.
        /// </summary>
        public Builder(InfPcScheduler? origin = default) : base(origin)
        {
            if (origin != null)
            {
                this.name.Value = origin.Name;
                if (origin.Description.HasValue)
                {
                    this.description.Value = origin.Description.Value;
                }
                this.reusable.Value = origin.Reusable;
                if (origin.VersionNumber.HasValue)
                {
                    this.versionNumber.Value = origin.VersionNumber.Value;
                }
                this.scheduleInfo.Value = origin.ScheduleInfo;
            }
        }

        public override int TypeId => InfPcConstants.Scheduler;
        /// <summary>
        /// Required members (Name, Reusable, ScheduleInfo) reject null in their setters. The
        /// optional members Description and VersionNumber accept null.
        /// </summary>
        public InfPcLiteral Name { get => this.name.Value; set => this.name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this); }
        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref this.name);
        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.name.SetBuilder(builder, this);
        public MemberProxy<InfPcLiteral> GetNameSlot() => BaseBuilder.CreateMemberProxy(this, static builder => ref builder.name);
        public InfPcLiteral? Description { get => this.description.Value; set => this.description.SetValue(value, this); }
        public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref this.description);
        public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.description.SetBuilder(builder, this);
        public MemberProxy<InfPcLiteral> GetDescriptionSlot() => BaseBuilder.CreateMemberProxy(this, static builder => ref builder.description);
        public InfPcLiteral Reusable { get => this.reusable.Value; set => this.reusable.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Reusable value can't be null."), this); }
        public TBuilder GetReusableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref this.reusable);
        public void SetReusableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.reusable.SetBuilder(builder, this);
        public MemberProxy<InfPcLiteral> GetReusableSlot() => BaseBuilder.CreateMemberProxy(this, static builder => ref builder.reusable);
        public InfPcLiteral? VersionNumber { get => this.versionNumber.Value; set => this.versionNumber.SetValue(value, this); }
        public TBuilder GetVersionNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref this.versionNumber);
        public void SetVersionNumberBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral => this.versionNumber.SetBuilder(builder, this);
        public MemberProxy<InfPcLiteral> GetVersionNumberSlot() => BaseBuilder.CreateMemberProxy(this, static builder => ref builder.versionNumber);
        public InfPcScheduleInfo ScheduleInfo { get => this.scheduleInfo.Value; set => this.scheduleInfo.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ScheduleInfo value can't be null."), this); }
        public TBuilder GetScheduleInfoBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcScheduleInfo where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref this.scheduleInfo);
        public void SetScheduleInfoBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcScheduleInfo => this.scheduleInfo.SetBuilder(builder, this);
        public MemberProxy<InfPcScheduleInfo> GetScheduleInfoSlot() => BaseBuilder.CreateMemberProxy(this, static builder => ref builder.scheduleInfo);

        /// <summary>
        /// For each member, a pending child builder takes priority over the stored value. With an
        /// origin, the result comes from Origin.Copy, so the copy is tracked with CopyTrackerToken.
        /// </summary>
        protected override InfPcScheduler BuildImpl()
        {
            if (this.Origin != null)
            {
                return this.Origin.Copy(this.name.GetValue(), Option.New(this.description.Builder?.Build() ?? this.description.Value), this.reusable.GetValue(), Option.New(this.versionNumber.Builder?.Build() ?? this.versionNumber.Value), this.scheduleInfo.Builder?.Build() ?? this.scheduleInfo.Value, trackerTokenSource: this.CopyTrackerToken);
            }

            try
            {
                // Note the argument order here: name, reusable, description, versionNumber,
                // scheduleInfo. It differs from the constructor order, where description comes
                // second.
                return InfPcEmit.Instance.Scheduler(this.name.GetValue(), this.reusable.GetValue(), this.description.Builder?.Build() ?? this.description.Value, this.versionNumber.Builder?.Build() ?? this.versionNumber.Value, this.scheduleInfo.Builder?.Build() ?? this.scheduleInfo.Value);
            }
            catch (System.ArgumentNullException missingMemberException)
            {
                // Turns a null-member failure from InfPcEmit into the builder's own missing-member
                // exception, with the original passed in.
                throw this.GetMissingMemberException(missingMemberException);
            }
        }
    }
    #endregion
}
