
/*
 * Represents a schedule-information node with four optional children: a schedule-type literal and
 * the start, schedule and end option nodes. Nodes come from the constructors reached through
 * InfPcEmit and the Serializer, from ReadFrom parsing a SCHEDULEINFO XML element, or from the
 * nested Builder, whose BuildImpl either copies an origin node or asks InfPcEmit for a new one.
 * WriteTo emits the same element shape that ReadFrom accepts: the type as a SCHEDULETYPE attribute
 * and the option nodes as child elements. GetSlot, Replace and the Serializer's WriteChildren and
 * CreateObject all walk the children in one fixed order (type, start, schedule, end), so changing
 * that order in one place but not the others would mismatch slots or misread serialized data.
 */
namespace Snowflake.SnowConvert.InfPc.AST;

public class InfPcScheduleInfo : InfPcCompound
{
    public const string NodeName = "ScheduleInfo";
    // Added: the forms InfPcEmit creates this node with (not in the first commit).
    internal InfPcScheduleInfo(Zenletia.Common.AST.Option<InfPcLiteral> scheduleType, Zenletia.Common.AST.Option<InfPcStartOptions> startOptions, Zenletia.Common.AST.Option<InfPcScheduleOptions> scheduleOptions, Zenletia.Common.AST.Option<InfPcEndOptions> endOptions) : this(scheduleType, startOptions, scheduleOptions, endOptions, 0) { }
    /// <summary>
    /// Forwards to the ref-location constructor, so the node keeps the given location and is marked
    /// as a non-error node (isError false).
    /// </summary>
    internal InfPcScheduleInfo(Zenletia.Common.AST.Option<InfPcLiteral> scheduleType, Zenletia.Common.AST.Option<InfPcStartOptions> startOptions, Zenletia.Common.AST.Option<InfPcScheduleOptions> scheduleOptions, Zenletia.Common.AST.Option<InfPcEndOptions> endOptions, Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, scheduleType, startOptions, scheduleOptions, endOptions) { }

    /// <summary>
    /// The trailing int is never read; it only gives this overload a distinct signature. The
    /// four-option internal constructor and the Serializer's CreateObject both land here, and the
    /// base receives default(int) instead of a location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected InfPcScheduleInfo(Zenletia.Common.AST.Option<InfPcLiteral> scheduleType, Zenletia.Common.AST.Option<InfPcStartOptions> startOptions, Zenletia.Common.AST.Option<InfPcScheduleOptions> scheduleOptions, Zenletia.Common.AST.Option<InfPcEndOptions> endOptions, int __filler) : base(default(int))
    {
        this.ScheduleType = scheduleType;
        this.StartOptions = startOptions;
        this.ScheduleOptions = scheduleOptions;
        this.EndOptions = endOptions;
    }

    /// <summary>
    /// Normal construction path that carries a location; the false flag marks the node as valid
    /// rather than an error placeholder.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected InfPcScheduleInfo(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Option<InfPcLiteral> scheduleType, Zenletia.Common.AST.Option<InfPcStartOptions> startOptions, Zenletia.Common.AST.Option<InfPcScheduleOptions> scheduleOptions, Zenletia.Common.AST.Option<InfPcEndOptions> endOptions) : base(ref locationInfo, false)
    {
        this.ScheduleType = scheduleType;
        this.StartOptions = startOptions;
        this.ScheduleOptions = scheduleOptions;
        this.EndOptions = endOptions;
    }

    /// <summary>
    /// Sets no children, so all four fields keep their default value whatever the flag says.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected InfPcScheduleInfo(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Reached from NodeFactory.CreateErrorNode(text) to wrap unparsed text as a node with no
    /// children set.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal InfPcScheduleInfo(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Reached from NodeFactory.CreateErrorNode(location); unlike the constructor above, it always
    /// passes isError true to the base.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal InfPcScheduleInfo(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected InfPcScheduleInfo(Zenletia.Common.AST.PlainAtom node) : base(node)
    {
    }

    /// <summary>
    /// Stays Empty when ReadFrom meets no SCHEDULETYPE attribute, and WriteTo then leaves the
    /// attribute out.
    /// </summary>
    public readonly Zenletia.Common.AST.Option<InfPcLiteral> ScheduleType;

    public readonly Zenletia.Common.AST.Option<InfPcStartOptions> StartOptions;

    public readonly Zenletia.Common.AST.Option<InfPcScheduleOptions> ScheduleOptions;

    public readonly Zenletia.Common.AST.Option<InfPcEndOptions> EndOptions;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation()
    {
        string nullMember = null;
        if (nullMember != null)
        {
            throw new System.ArgumentNullException(nullMember, "InfPcScheduleInfo must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Same constant as Builder.TypeId, so a node and its builder report the same kind.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => InfPcConstants.ScheduleInfo;

    /// <summary>
    /// Maps slot 0 to ScheduleType, 1 to StartOptions, 2 to ScheduleOptions and 3 to EndOptions;
    /// any other index throws ArgumentException. SlotCount below must stay 4 while this switch has
    /// four cases.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
        switch (index)
        {
            case 0:
                return ScheduleType.Fill(ref slot);
            case 1:
                return StartOptions.Fill(ref slot);
            case 2:
                return ScheduleOptions.Fill(ref slot);
            case 3:
                return EndOptions.Fill(ref slot);
            default:
                throw new System.ArgumentException("Index out of bounds");
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    static InfPcScheduleInfo.NodeFactory factory;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<InfPcScheduleInfo, InfPcScheduleInfo.Builder> Factory
    {
        get
        {
            return factory ?? (factory = new InfPcScheduleInfo.NodeFactory());
        }
    }

    /// <summary>
    /// Each argument left null keeps this node's current child, while any supplied value, an Empty
    /// option included, replaces it. For example, Copy(startOptions:
    /// Option&lt;InfPcStartOptions&gt;.Empty) gives a new node with the same type, schedule and end
    /// options but no start options. This node is not changed because its fields are readonly;
    /// TrackCopy links the result to it through the optional token source.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public InfPcScheduleInfo Copy(System.Nullable<Zenletia.Common.AST.Option<InfPcLiteral>> scheduleType = default(System.Nullable<Zenletia.Common.AST.Option<InfPcLiteral>>), System.Nullable<Zenletia.Common.AST.Option<InfPcStartOptions>> startOptions = default(System.Nullable<Zenletia.Common.AST.Option<InfPcStartOptions>>), System.Nullable<Zenletia.Common.AST.Option<InfPcScheduleOptions>> scheduleOptions = default(System.Nullable<Zenletia.Common.AST.Option<InfPcScheduleOptions>>), System.Nullable<Zenletia.Common.AST.Option<InfPcEndOptions>> endOptions = default(System.Nullable<Zenletia.Common.AST.Option<InfPcEndOptions>>), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default(Zenletia.Common.Tools.ICopyTrackerTokenSource))
    {
        var res = InfPcEmit.Instance.CreateScheduleInfo(scheduleType.HasValue ? scheduleType.Value : this.ScheduleType, startOptions.HasValue ? startOptions.Value : this.StartOptions, scheduleOptions.HasValue ? scheduleOptions.Value : this.ScheduleOptions, endOptions.HasValue ? endOptions.Value : this.EndOptions);
        TrackCopy(res, trackerTokenSource);
        return res;
    }

    /// <summary>
    /// Creates error nodes through the error constructors above and wraps an existing node as the
    /// origin of a new Builder.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    class NodeFactory : Zenletia.Common.AST.Factory<InfPcScheduleInfo, InfPcScheduleInfo.Builder>
    {
        protected override InfPcScheduleInfo CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new InfPcScheduleInfo(ref location);
        }

        protected override InfPcScheduleInfo CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        {
            return new InfPcScheduleInfo(text);
        }

        public override InfPcScheduleInfo.Builder CreateBuilder(InfPcScheduleInfo node)
        {
            return new InfPcScheduleInfo.Builder(node);
        }
    }

    /// <summary>
    /// Returned by Serializer.Key below.
    /// </summary>
    const long uniqueKey = 639276723730833835L;

    /// <summary>
    /// The Export attribute lets composition find this serializer as an ISerializerDelegate.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<InfPcScheduleInfo>
    {
        public override long Key
        {
            get
            {
                return uniqueKey;
            }
        }

        /// <summary>
        /// Writes the four children in slot order; CreateObject reads them back in this same order,
        /// so the two methods must change together.
        /// </summary>
        protected override void WriteChildren(InfPcScheduleInfo node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            node.ScheduleType.Serialize(ctx);
            node.StartOptions.Serialize(ctx);
            node.ScheduleOptions.Serialize(ctx);
            node.EndOptions.Serialize(ctx);
        }

        protected override InfPcScheduleInfo CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Reads the options in the order WriteChildren wrote them and builds through the
            // filler constructor, so the result carries no location.
            return new InfPcScheduleInfo(Zenletia.Common.AST.Option<InfPcLiteral>.Read(ctx), Zenletia.Common.AST.Option<InfPcStartOptions>.Read(ctx), Zenletia.Common.AST.Option<InfPcScheduleOptions>.Read(ctx), Zenletia.Common.AST.Option<InfPcEndOptions>.Read(ctx), default(int));
        }
    }

    /// <summary>
    /// Applies the context to each child and builds a new node from the results; this node is left
    /// untouched.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        return InfPcEmit.Instance.CreateScheduleInfo(ctx.Apply<InfPcLiteral>(this.ScheduleType), ctx.Apply<InfPcStartOptions>(this.StartOptions), ctx.Apply<InfPcScheduleOptions>(this.ScheduleOptions), ctx.Apply<InfPcEndOptions>(this.EndOptions));
    }

    /// <summary>
    /// Expects the reader on a schedule element but does not check its name. Example:
    /// &lt;SCHEDULEINFO SCHEDULETYPE="X"&gt;&lt;ENDOPTIONS/&gt;&lt;/SCHEDULEINFO&gt; yields a
    /// literal type, empty start and schedule options, and the parsed end options.
    /// </summary>
    public static InfPcScheduleInfo ReadFrom(System.Xml.XmlReader reader)
    {
        // Null marks the attribute as absent until it is turned into an Option at the end.
        InfPcLiteral scheduleType = null;
        Zenletia.Common.AST.Option<InfPcStartOptions> startOptions = Zenletia.Common.AST.Option<InfPcStartOptions>.Empty;
        Zenletia.Common.AST.Option<InfPcScheduleOptions> scheduleOptions = Zenletia.Common.AST.Option<InfPcScheduleOptions>.Empty;
        Zenletia.Common.AST.Option<InfPcEndOptions> endOptions = Zenletia.Common.AST.Option<InfPcEndOptions>.Empty;
        // Each attribute value is converted to a literal before its name is checked; any name
        // other than SCHEDULETYPE throws InvalidOperationException.
        for (int i = 0; i < reader.AttributeCount; i++)
        {
            reader.MoveToAttribute(i);
            InfPcLiteral attr = InfPcEmit.Instance.LiteralFromString(reader.Value);
            switch (reader.Name)
            {
                case "SCHEDULETYPE":
                    scheduleType = attr;
                    break;
                default:
                    throw new System.InvalidOperationException("Unexpected attribute " + reader.Name);
            }
        }

        // Returns from the last attribute to the element so that IsEmptyElement describes the
        // element itself.
        reader.MoveToElement();
        if (!reader.IsEmptyElement)
        {
            reader.ReadStartElement();
            // Child elements may come in any order. If one repeats, the later one replaces the
            // earlier.
            while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "STARTOPTIONS":
                            // continue skips reader.Read, so each child ReadFrom must move the
                            // reader past its own element or this loop would read the same element
                            // again.
                            startOptions = InfPcStartOptions.ReadFrom(reader);
                            continue;
                        case "SCHEDULEOPTIONS":
                            scheduleOptions = InfPcScheduleOptions.ReadFrom(reader);
                            continue;
                        case "ENDOPTIONS":
                            endOptions = InfPcEndOptions.ReadFrom(reader);
                            continue;
                        default:
                            throw new System.InvalidOperationException("Unexpected element " + reader.Name);
                    }
                }
                else
                {
                    // Whitespace, comments and other non-element nodes between children are
                    // skipped.
                    reader.Read();
                }
            }

            // Consumes the closing tag so the caller's reader sits after this element.
            reader.ReadEndElement();
        }
        else
        {
            // A self-closing element has no end tag; one Read moves past it.
            reader.Read();
        }

        // Turns the null sentinel into an Empty option before the call below, which takes bare
        // nodes rather than the options CreateScheduleInfo takes.
        Zenletia.Common.AST.Option<InfPcLiteral> scheduleTypeOption = scheduleType is not null ? (Zenletia.Common.AST.Option<InfPcLiteral>)scheduleType : Zenletia.Common.AST.Option<InfPcLiteral>.Empty;
        return InfPcEmit.Instance.ScheduleInfo((InfPcLiteral)scheduleTypeOption, (InfPcStartOptions)startOptions, (InfPcScheduleOptions)scheduleOptions, (InfPcEndOptions)endOptions);
    }

    /// <summary>
    /// Children are written as start, schedule, end; ReadFrom accepts them in any order.
    /// </summary>
    public override void WriteTo(System.Xml.XmlWriter writer)
    {
        writer.WriteStartElement("SCHEDULEINFO");
        // XmlWriter requires attributes to be written before any child content, so the schedule
        // type must be emitted before the option elements.
        this.ScheduleType.IfSome(scheduleType =>
        {
            writer.WriteAttributeString("SCHEDULETYPE", scheduleType.Value.AsString());
        });
        this.StartOptions.IfSome(options =>
        {
            options.WriteTo(writer);
        });
        this.ScheduleOptions.IfSome(options =>
        {
            options.WriteTo(writer);
        });
        this.EndOptions.IfSome(options =>
        {
            options.WriteTo(writer);
        });
        writer.WriteEndElement();
    }

    /// <summary>
    /// Mutable counterpart of the node; BuildImpl turns it back into an immutable
    /// InfPcScheduleInfo.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<InfPcScheduleInfo>
    {
        /// <summary>
        /// Copies only the children the origin actually has; absent ones leave their member unset.
        /// </summary>
        public Builder(InfPcScheduleInfo origin = default(InfPcScheduleInfo)) : base(origin)
        {
            if (origin is not null)
            {
                if (origin.ScheduleType.HasValue)
                {
                    this.scheduleType.Value = origin.ScheduleType.Value;
                }

                if (origin.StartOptions.HasValue)
                {
                    this.startOptions.Value = origin.StartOptions.Value;
                }

                if (origin.ScheduleOptions.HasValue)
                {
                    this.scheduleOptions.Value = origin.ScheduleOptions.Value;
                }

                if (origin.EndOptions.HasValue)
                {
                    this.endOptions.Value = origin.EndOptions.Value;
                }
            }
        }
        /// <summary>
        /// Matches AstType on the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override int TypeId => InfPcConstants.ScheduleInfo;

        /// <summary>
        /// Holds either a literal value or a child builder for the schedule type; BuildImpl prefers
        /// the builder when one is set.
        /// </summary>
        Zenletia.Common.AST.BaseBuilder.Member<InfPcLiteral> scheduleType;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcLiteral ScheduleType
        {
            get
            {
                return scheduleType.Value;
            }

            set
            {
                scheduleType.SetValue(value, this);
            }
        }

        /// <summary>
        /// Passes the member by ref, so the child builder the base obtains is stored in this
        /// builder's own slot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TBuilder GetScheduleTypeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.scheduleType);
        }

        /// <summary>
        /// Makes the given child builder the source for the schedule type, which BuildImpl then
        /// builds in place of any stored value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public void SetScheduleTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : InfPcLiteral
        {
            this.scheduleType.SetBuilder(builder, this);
        }

        /// <summary>
        /// The ref-returning lambda lets the proxy read and write the builder's field itself rather
        /// than a copy of it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Zenletia.Common.AST.MemberProxy<InfPcLiteral> GetScheduleTypeSlot()
        {
            return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<InfPcScheduleInfo.Builder, InfPcLiteral>(this, builder => ref builder.scheduleType);
        }

        /// <summary>
        /// Follows the same value-or-builder pattern as scheduleType, here for the start options.
        /// </summary>
        Zenletia.Common.AST.BaseBuilder.Member<InfPcStartOptions> startOptions;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcStartOptions StartOptions
        {
            get
            {
                return startOptions.Value;
            }

            set
            {
                startOptions.SetValue(value, this);
            }
        }

        /// <summary>
        /// Passes the start-options member by ref, so the child builder lands in this builder's
        /// slot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TBuilder GetStartOptionsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcStartOptions where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcStartOptions, TNode, TBuilder>(factory, ref this.startOptions);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public void SetStartOptionsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : InfPcStartOptions
        {
            this.startOptions.SetBuilder(builder, this);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Zenletia.Common.AST.MemberProxy<InfPcStartOptions> GetStartOptionsSlot()
        {
            return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<InfPcScheduleInfo.Builder, InfPcStartOptions>(this, builder => ref builder.startOptions);
        }

        /// <summary>
        /// Value-or-builder member for the schedule options, handled as the members above.
        /// </summary>
        Zenletia.Common.AST.BaseBuilder.Member<InfPcScheduleOptions> scheduleOptions;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcScheduleOptions ScheduleOptions
        {
            get
            {
                return scheduleOptions.Value;
            }

            set
            {
                scheduleOptions.SetValue(value, this);
            }
        }

        /// <summary>
        /// Passes the schedule-options member by ref, so the child builder lands in this builder's
        /// slot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TBuilder GetScheduleOptionsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcScheduleOptions where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcScheduleOptions, TNode, TBuilder>(factory, ref this.scheduleOptions);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public void SetScheduleOptionsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : InfPcScheduleOptions
        {
            this.scheduleOptions.SetBuilder(builder, this);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Zenletia.Common.AST.MemberProxy<InfPcScheduleOptions> GetScheduleOptionsSlot()
        {
            return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<InfPcScheduleInfo.Builder, InfPcScheduleOptions>(this, builder => ref builder.scheduleOptions);
        }

        /// <summary>
        /// Value-or-builder member for the end options, handled as the members above.
        /// </summary>
        Zenletia.Common.AST.BaseBuilder.Member<InfPcEndOptions> endOptions;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public InfPcEndOptions EndOptions
        {
            get
            {
                return endOptions.Value;
            }

            set
            {
                endOptions.SetValue(value, this);
            }
        }

        /// <summary>
        /// Passes the end-options member by ref, so the child builder lands in this builder's slot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TBuilder GetEndOptionsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcEndOptions where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<InfPcEndOptions, TNode, TBuilder>(factory, ref this.endOptions);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public void SetEndOptionsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : InfPcEndOptions
        {
            this.endOptions.SetBuilder(builder, this);
        }

        /// <summary>
        /// As with the other slots, the ref lambda makes the proxy act on the field itself.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Zenletia.Common.AST.MemberProxy<InfPcEndOptions> GetEndOptionsSlot()
        {
            return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<InfPcScheduleInfo.Builder, InfPcEndOptions>(this, builder => ref builder.endOptions);
        }

        /// <summary>
        /// For every member, a set child builder is built and wins over the stored value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override InfPcScheduleInfo BuildImpl()
        {
            // With an origin, every argument to Copy is wrapped in an option, so all four children
            // are replaced rather than kept, and the builder's token links the copy to its origin.
            if (this.Origin is not null)
            {
                return this.Origin.Copy(Zenletia.Common.AST.Option.New(scheduleType.Builder?.Build() ?? scheduleType.Value), Zenletia.Common.AST.Option.New(startOptions.Builder?.Build() ?? startOptions.Value), Zenletia.Common.AST.Option.New(scheduleOptions.Builder?.Build() ?? scheduleOptions.Value), Zenletia.Common.AST.Option.New(endOptions.Builder?.Build() ?? endOptions.Value), this.CopyTrackerToken);
            }
            else
            {
                // Without an origin the node comes straight from InfPcEmit.
                try
                {
                    return InfPcEmit.Instance.ScheduleInfo(scheduleType.Builder?.Build() ?? scheduleType.Value, startOptions.Builder?.Build() ?? startOptions.Value, scheduleOptions.Builder?.Build() ?? scheduleOptions.Value, endOptions.Builder?.Build() ?? endOptions.Value);
                }
                catch (System.ArgumentNullException initExc)
                {
                    throw GetMissingMemberException(initExc);
                }
            }
        }
    }
}
