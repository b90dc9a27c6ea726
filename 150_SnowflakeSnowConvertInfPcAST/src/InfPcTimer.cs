/*
 * Models a timer node in the InfPc syntax tree, with a required timer-type literal and optional
 * start-options and recurring children. ReadFrom builds the node from XML and WriteTo writes it
 * back; both hand the child elements to the children's own ReadFrom and WriteTo. The tree
 * framework reaches the three members through AstType, GetSlot and SlotCount. The nested
 * Serializer writes and reads them in that same fixed order. New instances come from InfPcEmit,
 * Copy, Replace or the mutable Builder, whose BuildImpl either copies an origin node or emits a
 * fresh one.
 */
using System;
using System.Xml;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;

namespace Snowflake.SnowConvert.InfPc.AST
{
    public class InfPcTimer : InfPcCompound
    {
        /// <summary>
        /// Required member. The validating constructors and the Builder setter reject null for it.
        /// </summary>
        public readonly InfPcLiteral TimerType;
        /// <summary>
        /// Optional child. Option.Empty here means no STARTOPTIONS element was present.
        /// </summary>
        public readonly Option<InfPcStartOptions>  StartOptions ;
        public readonly Option<InfPcRecurring>  Recurring ;

        public const string NodeName = "Timer";

        // Reader and Writer
        public static InfPcTimer ReadFrom(XmlReader reader)
        {
                // Stays null if the element has no TIMERTYPE attribute, and is then passed on
                // unchanged.
                InfPcLiteral timerType = null ;

                // Attributes are read by index. Any name other than TIMERTYPE stops parsing with
                // an exception, so unknown attributes are never silently dropped.
                for (int i = 0; i < reader.AttributeCount; i++)
                {
                    reader.MoveToAttribute(i);

                    // Each attribute value is converted to a literal before the name is checked,
                    // so it is built even for an attribute that then throws.
                    InfPcLiteral value = InfPcEmit.Instance.LiteralFromString(reader.Value);

                    switch (reader.Name)
                    {
                        case "TIMERTYPE" :
                            timerType = value;
                            break;
                        default:
                            throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                    }
                }

                // Moves back from the last attribute to the element, so that IsEmptyElement and
                // ReadStartElement apply to the element itself.
                reader.MoveToElement();
                // A self-closing TIMER element has no children. Read steps past it, and the node
                // is built with no start options and no recurring settings.
                if (reader.IsEmptyElement)
                {
                    reader.Read();
                    return InfPcEmit.Instance.Timer(timerType, null, null);
                }

                reader.ReadStartElement();

                InfPcStartOptions startOptions = null ;
                InfPcRecurring recurring = null ;

                // Each child ReadFrom must leave the reader past its own element, or this loop
                // would see the same element again. The loop ends at the first node that is not an
                // element, normally the closing tag.
                while (reader.NodeType == XmlNodeType.Element)
                {
                    switch(reader.Name)
                    {
                        case "STARTOPTIONS" :
                            // If STARTOPTIONS appears twice, the later element replaces the
                            // earlier one. The same holds for RECURRING below.
                            startOptions = InfPcStartOptions.ReadFrom(reader);
                            break;
                        
                        case "RECURRING" :
                            recurring = InfPcRecurring.ReadFrom(reader);
                            break;
                        
                        default :
                            throw new InvalidOperationException("Unexpected element " + reader.Name);
                    }
                }

                // Consumes the closing tag, leaving the reader on the node after this timer, which
                // is where the caller's loop expects it.
                reader.ReadEndElement();

                // Null locals are turned into explicit Empty options here, so the node never
                // stores null where an Option is expected.
                return InfPcEmit.Instance.CreateTimer(timerType, startOptions != null ? startOptions : Option<InfPcStartOptions>.Empty, recurring != null ? recurring : Option<InfPcRecurring>.Empty);
        }

        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("TIMER");
            // The timer-type attribute is written unconditionally, so TimerType must be set. Each
            // optional child is then written only when present.
            writer.WriteAttributeString("TIMERTYPE", TimerType.Value.AsString());

            StartOptions.IfSome(startOptions =>
            {
                startOptions.WriteTo(writer);
            });

            Recurring.IfSome(recurring =>
            {
                recurring.WriteTo(writer);
            });
            writer.WriteEndElement();
        }

        #region Constructors

        [ExcludeFromCodeCoverage]
        internal InfPcTimer(InfPcLiteral timerType, Option<InfPcStartOptions> startOptions, Option<InfPcRecurring> recurring)
          : this(MemberValidation(timerType) ? timerType : null, startOptions, recurring, 0)
        {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfPcLiteral timerType)
        {
            string ErrorMessageString = timerType == null ? "TimerType" : null
                    ;
            if (ErrorMessageString != null) throw new System.ArgumentNullException(ErrorMessageString, "InfPcTimer must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected InfPcTimer(InfPcLiteral timerType, Option<InfPcStartOptions> startOptions, Option<InfPcRecurring> recurring,  int __filler) : base(0)
        {
            TimerType = timerType;
            StartOptions = startOptions;
            Recurring = recurring;
        }

        [ExcludeFromCodeCoverage]
        internal InfPcTimer(InfPcLiteral timerType, Option<InfPcStartOptions> startOptions, Option<InfPcRecurring> recurring, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(timerType) ? timerType : null, startOptions, recurring)
        {}

        [ExcludeFromCodeCoverage]
        protected InfPcTimer(ref LocationInfo locationInfo, InfPcLiteral timerType, Option<InfPcStartOptions> startOptions, Option<InfPcRecurring> recurring)
          :
          base(ref locationInfo, false)
        {
            TimerType = timerType;
            StartOptions = startOptions;
            Recurring = recurring;
        }

        [ExcludeFromCodeCoverage]
        protected InfPcTimer(ref LocationInfo locationInfo, bool isError)
          :
          base(ref locationInfo, isError)
        {}

        [ExcludeFromCodeCoverage]
        protected internal InfPcTimer(Sequence<PlainAtom> text) : base(text)
        {}

        [ExcludeFromCodeCoverage]
        protected internal InfPcTimer(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {}

        [ExcludeFromCodeCoverage]
        protected InfPcTimer(PlainAtom node) : base(node)
        {}

        #endregion

        #region Compound Contract

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return InfPcConstants.Timer;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(TimerType);
                case 1:
                    // An empty option fills the slot through its own Fill, so absent children
                    // still occupy their index.
                    return StartOptions.Fill(ref slot);
                case 2:
                    return Recurring.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        #endregion

        [ExcludeFromCodeCoverage]
        public static Factory<InfPcTimer, Builder> Factory
        {
            get
            {
                // The factory is created on first access and then cached in the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfPcTimer, Builder>
        {

            protected override InfPcTimer CreateErrorNode(ref LocationInfo location)
            {
                return new InfPcTimer(ref location);
            }

            protected override InfPcTimer CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfPcTimer(text);
            }

            public override Builder CreateBuilder(InfPcTimer node)
            {
                return new Builder(node);
            }
        }

        #region Copy

        [ExcludeFromCodeCoverage]
        public InfPcTimer Copy(
          InfPcLiteral timerType = null,
          Option<InfPcStartOptions>? startOptions = null,
          Option<InfPcRecurring>? recurring = null,
          ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = InfPcEmit.Instance.CreateTimer(timerType ?? TimerType, startOptions ?? StartOptions, recurring ?? Recurring);
            // Records the new node as a copy of this one, using the optional tracker token source.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        #endregion

        #region Replace

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member is passed through the replacer context, and a new node is emitted from
            // the results rather than changing this one.
            return InfPcEmit.Instance.CreateTimer(
                ctx.Apply<InfPcLiteral>(TimerType),
                ctx.Apply<InfPcStartOptions>(StartOptions),
                ctx.Apply<InfPcRecurring>(Recurring));
        }

        #endregion

        #region Serializer

        /// <summary>
        /// The Export attribute makes this serializer discoverable through MEF as an
        /// ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<InfPcTimer>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(InfPcTimer node, SerializerContext ctx)
            {
                // Write order here must match the read order in CreateObject: literal, then start
                // options, then recurring.
                ctx.Write(node.TimerType);
                node.StartOptions.Serialize(ctx);
                node.Recurring.Serialize(ctx);
            }

            protected override InfPcTimer CreateObject(SerializerContext ctx)
            {
                // Reads the three members back in the order WriteChildren wrote them, using the
                // constructor that skips validation.
                return new InfPcTimer((InfPcLiteral)ctx.Read(), Option<InfPcStartOptions>.Read(ctx), Option<InfPcRecurring>.Read(ctx),  0);
            }
        }

        private const long uniqueKey = 639276723730903590L;
        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfPcTimer>
        {
            /// <summary>
            /// Starting from an origin copies its members into the builder. Absent options leave
            /// the matching member unset rather than set to null.
            /// </summary>
            public Builder(InfPcTimer origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.timerType.Value = origin.TimerType;
                    if (origin.StartOptions.HasValue)
                    {
                        this.startOptions.Value = origin.StartOptions.Value;
                    }
                    if (origin.Recurring.HasValue)
                    {
                        this.recurring.Value = origin.Recurring.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return InfPcConstants.Timer;
                }
            }

            #region Members

            public InfPcLiteral TimerType
            {
                get
                {
                    return this.timerType.Value;
                }
                set
                {
                    // The throw expression rejects null before SetValue runs, so the builder can
                    // never hold a null TimerType. The optional setters below accept null.
                    this.timerType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TimerType value can't be null."), this);
                }
            }
            private Member<InfPcLiteral> timerType;

            /// <summary>
            /// Returns a child builder for the timer-type member, created through the given
            /// factory. BuildImpl prefers such a builder for the options, but reads TimerType
            /// through GetValue.
            /// </summary>
            public TBuilder GetTimerTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.timerType);
            }

            public void SetTimerTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                this.timerType.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetTimerTypeSlot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes the
                // builder's member directly without capturing state.
                return CreateMemberProxy(this, static (builder) => ref builder.timerType);
            }

            public InfPcStartOptions StartOptions
            {
                get
                {
                    return this.startOptions.Value;
                }
                set
                {
                    // Null is allowed and leaves start options absent in the built node.
                    this.startOptions.SetValue(value, this);
                }
            }
            private Member<InfPcStartOptions> startOptions;

            public TBuilder GetStartOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcStartOptions
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.startOptions);
            }

            public void SetStartOptionsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcStartOptions
            {
                this.startOptions.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcStartOptions> GetStartOptionsSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.startOptions);
            }

            public InfPcRecurring Recurring
            {
                get
                {
                    return this.recurring.Value;
                }
                set
                {
                    this.recurring.SetValue(value, this);
                }
            }
            private Member<InfPcRecurring> recurring;

            public TBuilder GetRecurringBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcRecurring
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.recurring);
            }

            public void SetRecurringBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcRecurring
            {
                this.recurring.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcRecurring> GetRecurringSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.recurring);
            }
            #endregion

            #region Build

            protected override InfPcTimer BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the build goes through Copy so the result is tracked with
                    // this builder's token. For each option, a nested builder's output takes
                    // precedence over the stored value. Each option is wrapped with Option.New
                    // rather than passed as null, so Copy is handed the builder's own state
                    // instead of keeping the origin's.
                    return this.Origin.Copy(this.timerType.GetValue(), Option.New(this.startOptions.Builder?.Build() ?? this.startOptions.Value), Option.New(this.recurring.Builder?.Build() ?? this.recurring.Value), CopyTrackerToken);
                }

                try
                {
                    // Without an origin, a fresh node is emitted from the current members, again
                    // preferring nested builders over stored values.
                    return InfPcEmit.Instance.Timer(this.timerType.GetValue(), this.startOptions.Builder?.Build() ?? this.startOptions.Value, this.recurring.Builder?.Build() ?? this.recurring.Value);
                }
                catch(System.ArgumentNullException e)
                {
                    // An ArgumentNullException from emitting, such as an unset TimerType, is
                    // converted into the framework's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }

            #endregion
        }

        #endregion
    }
}
