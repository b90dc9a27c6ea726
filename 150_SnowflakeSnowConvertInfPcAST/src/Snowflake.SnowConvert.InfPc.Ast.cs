/*
 * Represents a recurring schedule interval as an immutable tree node with three optional literal
 * parts: days, hours and minutes. Nodes come in from XML through ReadFrom, which maps each
 * attribute to one part. They go out through WriteTo, which writes back only the parts that are
 * present, while the binary Serializer stores and restores the same three parts in a fixed order.
 * Changes go through Copy, Replace or the nested Builder, and each of these asks InfPcEmit for a
 * node instead of mutating an existing one. The order Days, Hours, Minutes is shared by GetSlot,
 * the serializer and every constructor, so all of them must keep it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Schema;



using System.Collections.Concurrent;
namespace Snowflake.SnowConvert.InfPc.AST
{
    /// <summary>
    /// The three parts are readonly fields that only constructors assign, so every edit produces a
    /// new node. The error-node constructors further down leave all three fields at their default
    /// value.
    /// </summary>
    public class InfPcRecurring : InfPcCompound
        {
            /// <summary>
            /// Empty when the DAYS attribute was absent from the XML, and WriteTo then omits DAYS
            /// on output; Hours and Minutes behave the same way for their attributes.
            /// </summary>
            public readonly global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral> Days;
            public readonly global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral> Hours;
            public readonly global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral> Minutes;
            public const string NodeName = "Recurring";
            /// <summary>
            /// Expects the reader to be positioned on the element. It walks the attributes by index
            /// and converts each value through LiteralFromString before it checks the name. Any
            /// attribute other than DAYS, HOURS or MINUTES, compared case-sensitively, aborts with
            /// InvalidOperationException. For an element with DAYS="1" and MINUTES="30", Days and
            /// Minutes receive literals and Hours stays Empty.
            /// </summary>
            public static global::Snowflake.SnowConvert.InfPc.AST.InfPcRecurring ReadFrom(global::System.Xml.XmlReader reader)
            {
                // Each part starts as Empty, so a missing attribute leaves that part absent
                // instead of failing the read.
                var options0 = global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral>.Empty;
                var options1 = global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral>.Empty;
                var options2 = global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral>.Empty;
                // The count is taken once before the loop because MoveToAttribute moves the reader
                // off the element, and the index loop depends on that fixed count.
                int __nAttributes__ = reader.AttributeCount;
                for (int __i_attribute__0 = 0; __i_attribute__0 < __nAttributes__; ++__i_attribute__0)
                {
                    reader.MoveToAttribute(__i_attribute__0);
                    var attribute = InfPcEmit.Instance.LiteralFromString(reader.Value);
                    switch (reader.Name)
                    {
                        case "DAYS":
                            options0 = attribute;
                            break;
                        case "HOURS":
                            options1 = attribute;
                            break;
                        case "MINUTES":
                            options2 = attribute;
                            break;
                        default:
                            throw new global::System.InvalidOperationException("Unexpected attribute " + reader.Name);
                    }
                }
                // Moves from the last attribute, or from the element itself when it had none, to
                // the next node, so the caller carries on after this element's start tag.
                reader.Read();
                // The node is built through InfPcEmit instead of a constructor, in the same way
                // that Copy and the Builder create nodes.
                var __node0__ = InfPcEmit.Instance.Recurring(days: (global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral)options0, hours: (global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral)options1, minutes: (global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral)options2);
                return __node0__;
            }
            public override void WriteTo(global::System.Xml.XmlWriter writer)
            {
                // The element and attribute names written here are the ones ReadFrom accepts, so
                // output from WriteTo can be read back into an equal set of parts.
                writer.WriteStartElement("RECURRING");
                // IfSome runs the lambda only when the part is present, so an absent part produces
                // no attribute at all rather than an empty one.
                this.Days.IfSome(days =>
                {

                    writer.WriteAttributeString("DAYS", days.Value.AsString());
                });
                this.Hours.IfSome(hours =>
                {

                    writer.WriteAttributeString("HOURS", hours.Value.AsString());
                });
                this.Minutes.IfSome(minutes =>
                {

                    writer.WriteAttributeString("MINUTES", minutes.Value.AsString());
                });
                writer.WriteEndElement();
            }

            [ExcludeFromCodeCoverage]
            private static bool MemberValidation()
            {
                string __some_member_is_null__30__ = null;
                if (__some_member_is_null__30__ is string __non_null_member_name__30__)
                {
                    throw new global::System.ArgumentNullException(__non_null_member_name__30__, "InfPcRecurring must not contain null members.");
                }
                return true;
            }

            #region Auxiliary Constructors
            /// <summary>
            /// The unused int parameter only sets this overload apart from the one taking a
            /// location; the deserializer calls it with 0.
            /// </summary>
            // Added: the forms InfPcEmit creates this node with (not in the first commit).
            internal InfPcRecurring(global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral> days ,global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral> hours ,global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral> minutes) : this(days, hours, minutes, 0) { }
            /// <summary>
            /// The location is received by value and its local copy is handed by ref to the
            /// location constructor, so the caller's own LocationInfo variable is never passed
            /// along.
            /// </summary>
            internal InfPcRecurring(global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral> days ,global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral> hours ,global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral> minutes, Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, days, hours, minutes) { }

            /// <summary>
            /// Used by the filler overload and by the deserializer. It passes 0 to the base instead
            /// of a location and then stores the three parts.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected InfPcRecurring(
                 global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral> days
,global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral> hours
,global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral> minutes, int __filler)
                : base(0)
            {
                
                this.Days = days;
    
                this.Hours = hours;
    
                this.Minutes = minutes;
            }
            /// <summary>
            /// The constructor for a normal node, not an error node: it passes false as the error
            /// flag together with the location, then stores the three parts.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected InfPcRecurring(
                 ref global::Zenletia.Common.AST.LocationInfo locationInfo
,global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral> days
,global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral> hours
,global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral> minutes)
                : base(ref locationInfo, false)
            {
                
                this.Days = days;
    
                this.Hours = hours;
    
                this.Minutes = minutes;
            }
            
            /// <summary>
            /// An error-capable constructor that takes an explicit flag. The three Option fields
            /// keep their default value.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected InfPcRecurring(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
            {
            }
            /// <summary>
            /// Builds an error node from raw text atoms. Days, Hours and Minutes are not assigned,
            /// and NodeFactory uses this constructor for text-based error nodes.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected internal InfPcRecurring(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text)
            {
            }
            /// <summary>
            /// Builds an error node from a location alone, with isError fixed to true.
            /// NodeFactory.CreateErrorNode calls it for location-based errors.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected internal InfPcRecurring(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, isError: true)
            {
            }
            /// <summary>
            /// Wraps a single plain atom. As with the other error constructors, the three parts
            /// stay unassigned.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected InfPcRecurring(global::Zenletia.Common.AST.PlainAtom node) : base(node)
            {
            }
            #endregion

            #region Instance Members

            [ExcludeFromCodeCoverage]
            protected override int AstType
            {
                // Builder.TypeId returns the same constant, so the node and its builder report one
                // type.
                get { return InfPcConstants.Recurring; }
            }
            [ExcludeFromCodeCoverage]
            protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
            {
                // Index 0 is Days, 1 is Hours and 2 is Minutes, matching SlotCount of 3. Any other
                // index, negative or 3 and above, throws ArgumentException.
                switch (index)
                {
                    case 0: return Days.Fill(ref slot);
                    case 1: return Hours.Fill(ref slot);
                    case 2: return Minutes.Fill(ref slot);
                    default: throw new ArgumentException("Index out of bounds");
                }
            }
            [ExcludeFromCodeCoverage]
            protected override int SlotCount
            {
                get { return 3; }
            }

            /// <summary>
            /// Created on the first read of Factory and reused after that.
            /// </summary>
            private static NodeFactory factory;
            /// <summary>
            /// Serializer.Key returns this constant to tag this node type in serialized data.
            /// </summary>
            private const long uniqueKey = 639276723730825696L;
            [ExcludeFromCodeCoverage]
            public static global::Zenletia.Common.AST.Factory<global::Snowflake.SnowConvert.InfPc.AST.InfPcRecurring,global::Snowflake.SnowConvert.InfPc.AST.InfPcRecurring.Builder> Factory {
                get { return factory ?? (factory = new NodeFactory()); }
            }

            /// <summary>
            /// A null argument keeps the current part, while an explicit Option value, Empty
            /// included, replaces it. For example, Copy(minutes: Option.New(lit)) yields a node
            /// with the original Days and Hours and the new Minutes. The new node is then passed to
            /// TrackCopy along with the token source, which may be null.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public InfPcRecurring Copy(Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral>? days = default,Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral>? hours = default,Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral>? minutes = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
            {
                var __node__ = InfPcEmit.Instance.CreateRecurring(days ?? this.Days, hours ?? this.Hours, minutes ?? this.Minutes);
                this.TrackCopy(__node__, trackerTokenSource);
                return __node__;
            }
            [ExcludeFromCodeCoverage]
            protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
            {
                // Each part goes through the replacement context in slot order, and the node is
                // rebuilt from the three results.
                return InfPcEmit.Instance.CreateRecurring(ctx.Apply(Days), ctx.Apply(Hours), ctx.Apply(Minutes));
            }

            [ExcludeFromCodeCoverage]
            private class NodeFactory : global::Zenletia.Common.AST.Factory<global::Snowflake.SnowConvert.InfPc.AST.InfPcRecurring,global::Snowflake.SnowConvert.InfPc.AST.InfPcRecurring.Builder>
            {
                /// <summary>
                /// Error nodes requested from the factory are routed to the matching error
                /// constructors of the node.
                /// </summary>
                protected override global::Snowflake.SnowConvert.InfPc.AST.InfPcRecurring CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
                {
                    return new global::Snowflake.SnowConvert.InfPc.AST.InfPcRecurring(ref location);
                }
                protected override global::Snowflake.SnowConvert.InfPc.AST.InfPcRecurring CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
                {
                    return new global::Snowflake.SnowConvert.InfPc.AST.InfPcRecurring(text);
                }
                /// <summary>
                /// The builder is seeded from the given node, so unchanged parts carry over when
                /// the builder is built.
                /// </summary>
                public override global::Snowflake.SnowConvert.InfPc.AST.InfPcRecurring.Builder CreateBuilder(global::Snowflake.SnowConvert.InfPc.AST.InfPcRecurring node)
                {
                    return new global::Snowflake.SnowConvert.InfPc.AST.InfPcRecurring.Builder(node);
                }
            }
            #endregion

            /// <summary>
            /// Exported to MEF as an ISerializerDelegate so that the serialization system can find
            /// it by composition, and it is identified by the Key below.
            /// </summary>
            [ExcludeFromCodeCoverage]
            [Export(typeof(ISerializerDelegate))]
            internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<global::Snowflake.SnowConvert.InfPc.AST.InfPcRecurring>
            {
                public override long Key { get { return InfPcRecurring.uniqueKey; } }

                /// <summary>
                /// The write order must equal the read order in CreateObject: Days, Hours, Minutes.
                /// Swapping two lines in either method would load values into the wrong parts
                /// without any error.
                /// </summary>
                protected override void WriteChildren(global::Snowflake.SnowConvert.InfPc.AST.InfPcRecurring node, SerializerContext ctx)
                {
                    node.Days.Serialize(ctx);
                    node.Hours.Serialize(ctx);
                    node.Minutes.Serialize(ctx);
                }
                protected override global::Snowflake.SnowConvert.InfPc.AST.InfPcRecurring CreateObject(SerializerContext ctx)
                {
                    // The trailing 0 selects the filler constructor, so no location is read from
                    // the stream or passed to the node.
                    return new global::Snowflake.SnowConvert.InfPc.AST.InfPcRecurring
                        (
                            global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral>.Read(ctx),
                            global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral>.Read(ctx),
                            global::Zenletia.Common.AST.Option<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral>.Read(ctx), 0
                        );
                }
            }

            #region Builder
            [ExcludeFromCodeCoverage]
            public class Builder : global::Zenletia.Common.AST.CompoundBuilder<global::Snowflake.SnowConvert.InfPc.AST.InfPcRecurring>
            {
                /// <summary>
                /// Copies only the parts that are present on origin, and absent parts leave their
                /// member unset. The base keeps origin so that BuildImpl can copy from it.
                /// </summary>
                public Builder(global::Snowflake.SnowConvert.InfPc.AST.InfPcRecurring origin = null) : base(origin)
                {
                    if (origin != null)
                    {
                        if(origin.Days.HasValue) { this.days.Value = origin.Days.Value; }
                        if(origin.Hours.HasValue) { this.hours.Value = origin.Hours.Value; }
                        if(origin.Minutes.HasValue) { this.minutes.Value = origin.Minutes.Value; }
                    }

                }

                public override int TypeId { get { return InfPcConstants.Recurring; } }

                /// <summary>
                /// Holds either a plain value or a nested builder attached by SetDaysBuilder. When
                /// both are set, BuildImpl prefers the builder's result.
                /// </summary>
                private BaseBuilder.Member<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral> days;
                public global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral Days
                {
                    get
                    {
                        return this.days.Value;
                    }
                    set
                    {
                        this.days.SetValue(value, this);
                    }
                }

                /// <summary>
                /// Passes the days member by ref so that the builder obtained from the factory can
                /// be stored in it, and BuildImpl later builds that stored builder.
                /// </summary>
                public TBuilder GetDaysBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
                {
                    return ((BaseBuilder.IBaseBuilder)this).GetBuilder<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral, TNode, TBuilder>(factory, ref this.days);
                }

                /// <summary>
                /// Attaches an existing builder to the days member. From then on BuildImpl uses
                /// that builder's result in place of any plain value.
                /// </summary>
                public void SetDaysBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral
                {
                    this.days.SetBuilder(builder, this);
                }

                /// <summary>
                /// The static lambda returns a ref to the field, so reads and writes through the
                /// proxy reach this builder's days member directly, not a copy of it.
                /// </summary>
                public Zenletia.Common.AST.MemberProxy<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral> GetDaysSlot()
                {
                    return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.days);
                }

                /// <summary>
                /// Same scheme as days: a plain value or a nested builder, with the builder taking
                /// precedence at build time.
                /// </summary>
                private BaseBuilder.Member<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral> hours;
                public global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral Hours
                {
                    get
                    {
                        return this.hours.Value;
                    }
                    set
                    {
                        this.hours.SetValue(value, this);
                    }
                }

                public TBuilder GetHoursBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
                {
                    return ((BaseBuilder.IBaseBuilder)this).GetBuilder<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral, TNode, TBuilder>(factory, ref this.hours);
                }

                public void SetHoursBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral
                {
                    this.hours.SetBuilder(builder, this);
                }

                public Zenletia.Common.AST.MemberProxy<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral> GetHoursSlot()
                {
                    return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.hours);
                }

                /// <summary>
                /// Same scheme as days: a plain value or a nested builder, with the builder taking
                /// precedence at build time.
                /// </summary>
                private BaseBuilder.Member<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral> minutes;
                public global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral Minutes
                {
                    get
                    {
                        return this.minutes.Value;
                    }
                    set
                    {
                        this.minutes.SetValue(value, this);
                    }
                }

                public TBuilder GetMinutesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
                {
                    return ((BaseBuilder.IBaseBuilder)this).GetBuilder<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral, TNode, TBuilder>(factory, ref this.minutes);
                }

                public void SetMinutesBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral
                {
                    this.minutes.SetBuilder(builder, this);
                }

                public Zenletia.Common.AST.MemberProxy<global::Snowflake.SnowConvert.InfPc.AST.InfPcLiteral> GetMinutesSlot()
                {
                    return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.minutes);
                }

                /// <summary>
                /// For each part, a nested builder's Build result wins over the stored value. With
                /// an origin, every part is wrapped in Option.New before calling Copy, so no part
                /// falls back to the origin through Copy's null check, and the copy is tracked with
                /// CopyTrackerToken. Without an origin, a fresh node is created through InfPcEmit.
                /// </summary>
                protected override global::Snowflake.SnowConvert.InfPc.AST.InfPcRecurring BuildImpl()
                {
                    if (this.Origin != null)
                    {
                        return this.Origin.Copy(days: Option.New(this.days.Builder?.Build() ?? days.Value),hours: Option.New(this.hours.Builder?.Build() ?? hours.Value),minutes: Option.New(this.minutes.Builder?.Build() ?? minutes.Value), trackerTokenSource:CopyTrackerToken);
                    }
                    // An ArgumentNullException raised while creating the node is turned into the
                    // exception from GetMissingMemberException, so a missing part reaches the
                    // caller as a missing-member error.
                    try{
                        return InfPcEmit.Instance.Recurring(days: this.days.Builder?.Build() ?? days.Value,hours: this.hours.Builder?.Build() ?? hours.Value,minutes: this.minutes.Builder?.Build() ?? minutes.Value);
                    }
                    catch(ArgumentNullException exc)
                    {
                        throw GetMissingMemberException(exc);
                    }
                }
            }
            #endregion
        }
    }
