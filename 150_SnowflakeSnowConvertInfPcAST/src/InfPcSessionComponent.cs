/*
 * Represents a session component parsed from XML as a tree node with readonly fields: three
 * required literals, an optional literal and an optional task, and sequences of value pairs and
 * attributes. Nodes come from ReadFrom, a Builder, Copy, Replace or the binary Serializer, and
 * WriteTo writes them back using the same element and attribute names that ReadFrom accepts. The
 * internal constructors check the required members for null and then chain to protected
 * constructors that assign the fields. GetSlot exposes the seven members by index in declaration
 * order, and the serializer writes and reads them in that same order.
 */
using System.CodeDom.Compiler;
using System.Xml;
using System.Collections.Generic;
using System.Collections.Immutable;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Snowflake.SnowConvert.InfPc.AST
{
    public class InfPcSessionComponent: InfPcCompound
    {
        public readonly InfPcLiteral Type;
        public readonly InfPcLiteral RefObjectName;
        public readonly InfPcLiteral Reusable;
        public readonly Option<InfPcLiteral> IsNone;
        public readonly Option<InfPcTask> Task;
        public readonly Zenletia.Common.AST.Sequence<InfPcValuePair> ValuePairs;
        public readonly Zenletia.Common.AST.Sequence<InfPcAttribute> Attributes;

        /// <summary>
        /// Validation runs inside the argument list, so it happens before the protected constructor
        /// assigns anything. MemberValidation either throws or returns true, so the conditional
        /// always passes type through. The trailing default fills the int parameter that selects
        /// the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcSessionComponent(InfPcLiteral type, InfPcLiteral refObjectName, InfPcLiteral reusable, Option<InfPcLiteral> isNone, Option<InfPcTask> task, Zenletia.Common.AST.Sequence<InfPcValuePair> valuePairs, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes): this(MemberValidation(type, refObjectName, reusable, valuePairs, attributes)? type: default, refObjectName, reusable, isNone, task, valuePairs, attributes, default)
        {
        }
    
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfPcLiteral type, InfPcLiteral refObjectName, InfPcLiteral reusable, Zenletia.Common.AST.Sequence<InfPcValuePair> valuePairs, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes)
        {
            // Checks members in the order Type, RefObjectName, Reusable, ValuePairs, Attributes,
            // and reports only the first null one. For example, if both Reusable and Attributes
            // are null, the exception names Reusable. IsNone and Task are Option values and are
            // not checked, because an empty Option is a legal absent value.
            var nullMember = type is null? nameof(Type): refObjectName is null? nameof(RefObjectName): reusable is null? nameof(Reusable): valuePairs is null? nameof(ValuePairs): attributes is null? nameof(Attributes): null;
            if(nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "InfPcSessionComponent must not contain null members.");
            }
            return true;
        }
    
        /// <summary>
        /// The unused int parameter only gives this overload a signature distinct from the internal
        /// one. That lets Serializer.CreateObject reach it directly, which bypasses the null checks
        /// in MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcSessionComponent(InfPcLiteral type, InfPcLiteral refObjectName, InfPcLiteral reusable, Option<InfPcLiteral> isNone, Option<InfPcTask> task, Zenletia.Common.AST.Sequence<InfPcValuePair> valuePairs, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes, int __filler): base(0)
        {
            Type = type;
            RefObjectName = refObjectName;
            Reusable = reusable;
            IsNone = isNone;
            Task = task;
            ValuePairs = valuePairs;
            Attributes = attributes;
        }
    
        /// <summary>
        /// This is the located counterpart of the first internal constructor. It runs the same null
        /// check, then forwards the location to the protected constructor that passes it to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal  InfPcSessionComponent(InfPcLiteral type, InfPcLiteral refObjectName, InfPcLiteral reusable, Option<InfPcLiteral> isNone, Option<InfPcTask> task, Zenletia.Common.AST.Sequence<InfPcValuePair> valuePairs, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(type, refObjectName, reusable, valuePairs, attributes)? type: default, refObjectName, reusable, isNone, task, valuePairs, attributes)
        {
        }
    
        /// <summary>
        /// The base is told this is not an error node, unlike the location-only constructor below,
        /// which passes isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcSessionComponent(ref LocationInfo locationInfo, InfPcLiteral type, InfPcLiteral refObjectName, InfPcLiteral reusable, Option<InfPcLiteral> isNone, Option<InfPcTask> task, Zenletia.Common.AST.Sequence<InfPcValuePair> valuePairs, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes): base(ref locationInfo, false)
        {
            Type = type;
            RefObjectName = refObjectName;
            Reusable = reusable;
            IsNone = isNone;
            Task = task;
            ValuePairs = valuePairs;
            Attributes = attributes;
        }
    
        /// <summary>
        /// Creates a node whose members are all left at their defaults; only the location and the
        /// error flag reach the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcSessionComponent(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }
    
        /// <summary>
        /// Builds an error node from raw text, with every member left unset.
        /// NodeFactory.CreateErrorNode uses this for the text case.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected InfPcSessionComponent(Zenletia.Common.AST.Sequence<PlainAtom> text): base(text)
        {
        }
    
        /// <summary>
        /// Builds an error node that carries only a location, with every member left unset.
        /// NodeFactory.CreateErrorNode uses this for the location case.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected InfPcSessionComponent(ref LocationInfo locationInfo): base(ref locationInfo, isError: true)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected InfPcSessionComponent(PlainAtom node): base(node)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType { get => InfPcConstants.SessionComponent; }
    
        /// <summary>
        /// Maps index 0 to 6 onto the members in declaration order. The Option and Sequence members
        /// fill the slot themselves, so an empty optional member is handled by its own Fill. Any
        /// index outside 0 to 6 throws ArgumentException, so SlotCount must stay equal to the
        /// number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(Type);
                case 1:
                    return slot.Fill(RefObjectName);
                case 2:
                    return slot.Fill(Reusable);
                case 3:
                    return IsNone.Fill(ref slot);
                case 4:
                    return Task.Fill(ref slot);
                case 5:
                    return ValuePairs.Fill(ref slot);
                case 6:
                    return Attributes.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }
    
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 7; }
    
        public const string NodeName = "SessionComponent";
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<InfPcSessionComponent, Builder>
        {
            protected override InfPcSessionComponent CreateErrorNode(ref LocationInfo location)
            { return new InfPcSessionComponent  (ref location); }
            
            protected override InfPcSessionComponent CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            { return new InfPcSessionComponent (text); }
            
            public override Builder CreateBuilder(InfPcSessionComponent node) => new Builder(node);
        }
        
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<InfPcSessionComponent, Builder> Factory { get => factory ?? (factory = new NodeFactory()); }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfPcSessionComponent>
        {
            private Member<InfPcLiteral> type;
            private Member<InfPcLiteral> refObjectName;
            private Member<InfPcLiteral> reusable;
            private Member<InfPcLiteral> isNone;
            private Member<InfPcTask> task;
            private Zenletia.Common.AST.Sequence<InfPcValuePair> valuePairs;
            private SequenceBuilder<InfPcValuePair> valuePairsBuilder;
            private Zenletia.Common.AST.Sequence<InfPcAttribute> attributes;
            private SequenceBuilder<InfPcAttribute> attributesBuilder;
            /// <summary>
            /// When an origin node is given, its members are copied into the builder. The two
            /// optional members are set only if the origin holds a value, so an absent IsNone or
            /// Task stays unset. The sequences are stored as they are, and their builders are
            /// created only when ValuePairsBuilder or AttributesBuilder is first read.
            /// </summary>
            public Builder(InfPcSessionComponent origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    type.Value = origin.Type;
                    refObjectName.Value = origin.RefObjectName;
                    reusable.Value = origin.Reusable;
                    if(origin.IsNone.HasValue)
                    {
                        isNone.Value = origin.IsNone.Value;
                    }
                    if(origin.Task.HasValue)
                    {
                        task.Value = origin.Task.Value;
                    }
                    valuePairs = origin.ValuePairs;
                    attributes = origin.Attributes;
                }
            }

            public override int TypeId => InfPcConstants.SessionComponent;
            public InfPcLiteral Type
            {
                [ExcludeFromCodeCoverage]
                get => type.Value;
                [ExcludeFromCodeCoverage]
                set => type.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Type value can't be null."), this);
            }

            /// <summary>
            /// Hands out a builder for the type member from the given factory through the base
            /// GetBuilder, which receives the member by reference.
            /// </summary>
            public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: InfPcLiteral where TBuilder: BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref type);
            public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: InfPcLiteral => type.SetBuilder(builder, this);

            /// <summary>
            /// The accessor returns the field by reference, so the proxy reads and writes the
            /// builder's own type member rather than a copy of it.
            /// </summary>
            public MemberProxy<InfPcLiteral> GetTypeSlot() => CreateMemberProxy(this, new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static (builder) => ref builder.type));
            public InfPcLiteral RefObjectName
            {
                [ExcludeFromCodeCoverage]
                get => refObjectName.Value;
                [ExcludeFromCodeCoverage]
                set => refObjectName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RefObjectName value can't be null."), this);
            }

            public TBuilder GetRefObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: InfPcLiteral where TBuilder: BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref refObjectName);
            public void SetRefObjectNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: InfPcLiteral => refObjectName.SetBuilder(builder, this);

            public MemberProxy<InfPcLiteral> GetRefObjectNameSlot() => CreateMemberProxy(this, new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static (builder) => ref builder.refObjectName));
            public InfPcLiteral Reusable
            {
                [ExcludeFromCodeCoverage]
                get => reusable.Value;
                [ExcludeFromCodeCoverage]
                set => reusable.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Reusable value can't be null."), this);
            }

            public TBuilder GetReusableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: InfPcLiteral where TBuilder: BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref reusable);
            public void SetReusableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: InfPcLiteral => reusable.SetBuilder(builder, this);

            public MemberProxy<InfPcLiteral> GetReusableSlot() => CreateMemberProxy(this, new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static (builder) => ref builder.reusable));
            public InfPcLiteral IsNone
            {
                [ExcludeFromCodeCoverage]
                get => isNone.Value;
                [ExcludeFromCodeCoverage]
                set => isNone.SetValue(value, this);
            }

            public TBuilder GetIsNoneBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: InfPcLiteral where TBuilder: BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref isNone);
            public void SetIsNoneBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: InfPcLiteral => isNone.SetBuilder(builder, this);

            public MemberProxy<InfPcLiteral> GetIsNoneSlot() => CreateMemberProxy(this, new BaseBuilder.MemberAccessor<InfPcLiteral, Builder>(static (builder) => ref builder.isNone));
            public InfPcTask Task
            {
                [ExcludeFromCodeCoverage]
                get => task.Value;
                [ExcludeFromCodeCoverage]
                set => task.SetValue(value, this);
            }

            public TBuilder GetTaskBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: InfPcTask where TBuilder: BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref task);
            /// <summary>
            /// Convenience overload that uses InfPcTask's own Factory, so callers need not pass
            /// one.
            /// </summary>
            public InfPcTask.Builder GetTaskBuilder() => GetTaskBuilder(InfPcTask.Factory);
            public void SetTaskBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: InfPcTask => task.SetBuilder(builder, this);

            public MemberProxy<InfPcTask> GetTaskSlot() => CreateMemberProxy(this, new BaseBuilder.MemberAccessor<InfPcTask, Builder>(static (builder) => ref builder.task));
            /// <summary>
            /// Created on first use from the current valuePairs and then cached. BuildImpl prefers
            /// this builder's result over the plain valuePairs field whenever the builder exists.
            /// </summary>
            public SequenceBuilder<InfPcValuePair> ValuePairsBuilder => valuePairsBuilder ??= CreateSequenceBuilder(valuePairs);
            public Zenletia.Common.AST.Sequence<InfPcValuePair> ValuePairs
            {
                [ExcludeFromCodeCoverage]
                get => valuePairs;
                // Assigning a whole sequence discards any cached sequence builder. Without that
                // step, BuildImpl would still build from the stale builder and ignore the new
                // value. SetModified marks the builder as changed.
                set
                {
                    valuePairs = value;
                    SetModified();
                    valuePairsBuilder = null;
                }
            }

            public SequenceBuilder<InfPcAttribute> AttributesBuilder => attributesBuilder ??= CreateSequenceBuilder(attributes);
            public Zenletia.Common.AST.Sequence<InfPcAttribute> Attributes
            {
                [ExcludeFromCodeCoverage]
                get => attributes;
                set
                {
                    attributes = value;
                    SetModified();
                    attributesBuilder = null;
                }
            }

            /// <summary>
            /// For each member, a child builder's Build result takes precedence over a directly set
            /// value, and a sequence builder's result takes precedence over the stored sequence.
            /// With an origin, the node is produced through Copy, passing CopyTrackerToken so the
            /// copy can be tracked. Without an origin, the Emit factory is called, and an
            /// ArgumentNullException from a missing required member is rethrown as the builder's
            /// missing-member exception.
            /// </summary>
            protected override InfPcSessionComponent BuildImpl()
            {
                if(Origin is not null)
                {
                    return Origin.Copy(type: type.GetValue(), refObjectName: refObjectName.GetValue(), reusable: reusable.GetValue(), isNone: Option.New(isNone.Builder?.Build() ?? isNone.Value), task: Option.New(task.Builder?.Build() ?? task.Value), valuePairs: valuePairsBuilder?.Build() ?? valuePairs, attributes: attributesBuilder?.Build() ?? attributes, trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return InfPcEmit.Instance.SessionComponent(type.GetValue(), refObjectName.GetValue(), reusable.GetValue(), isNone.Builder?.Build() ?? isNone.Value, task.Builder?.Build() ?? task.Value, valuePairsBuilder?.Build() ?? valuePairs, attributesBuilder?.Build() ?? attributes);
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// A null or omitted argument keeps the current member, so Copy cannot clear a required
        /// member. The optional members are wrapped in Nullable so that omitting them keeps the
        /// current value. Passing an explicit empty Option clears the member; for example,
        /// Copy(task: Option&lt;InfPcTask&gt;.Empty) yields a node without a task.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfPcSessionComponent Copy(InfPcLiteral type = default, InfPcLiteral refObjectName = default, InfPcLiteral reusable = default, Nullable<Option<InfPcLiteral>> isNone = default, Nullable<Option<InfPcTask>> task = default, Zenletia.Common.AST.Sequence<InfPcValuePair> valuePairs = default, Zenletia.Common.AST.Sequence<InfPcAttribute> attributes = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var __result = InfPcEmit.Instance.CreateSessionComponent(type ?? Type, refObjectName ?? RefObjectName, reusable ?? Reusable, isNone.HasValue? isNone.Value: IsNone, task.HasValue? task.Value: Task, valuePairs ?? ValuePairs, attributes ?? Attributes);
            // Records the new node against the tracker token source given by the caller; BuildImpl
            // supplies CopyTrackerToken here.
            TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        /// <summary>
        /// Rebuilds the node with ctx.Apply run on every member, taken in the same order as the
        /// slots.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) => InfPcEmit.Instance.CreateSessionComponent(ctx.Apply(Type), ctx.Apply(RefObjectName), ctx.Apply(Reusable), ctx.Apply(IsNone), ctx.Apply(Task), ctx.Apply(ValuePairs), ctx.Apply(Attributes));
        /// <summary>
        /// Exported as an ISerializerDelegate through System.ComponentModel.Composition so it can
        /// be discovered; Key ties this delegate to the uniqueKey constant.
        /// </summary>
        [ExportAttribute(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<InfPcSessionComponent>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order here must match the read order in CreateObject, because the stream
            /// carries no member names.
            /// </summary>
            protected override void WriteChildren(InfPcSessionComponent node, SerializerContext ctx)
            {
                ctx.Write(node.Type);
                ctx.Write(node.RefObjectName);
                ctx.Write(node.Reusable);
                node.IsNone.Serialize(ctx);
                node.Task.Serialize(ctx);
                node.ValuePairs.Serialize(ctx);
                node.Attributes.Serialize(ctx);
            }
            /// <summary>
            /// C# evaluates arguments left to right, so the ctx.Read calls run in the same order
            /// WriteChildren wrote the members. The trailing 0 selects the filler constructor,
            /// which has no null check and no location.
            /// </summary>
            protected override InfPcSessionComponent CreateObject(SerializerContext ctx) => new InfPcSessionComponent((InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), Option<InfPcLiteral>.Read(ctx), Option<InfPcTask>.Read(ctx), Zenletia.Common.AST.Sequence<InfPcValuePair>.Read(ctx), Zenletia.Common.AST.Sequence<InfPcAttribute>.Read(ctx), 0);
        }

        /// <summary>
        /// Value returned by Serializer.Key.
        /// </summary>
        const long uniqueKey = 639276723730856560;
        static NodeFactory factory;
        /// <summary>
        /// Reads one SESSIONCOMPONENT element. Attributes become literals, and any attribute name
        /// not listed below throws InvalidOperationException. Attributes that are absent stay null
        /// and are passed on as they are.
        /// </summary>
        public static InfPcSessionComponent ReadFrom(XmlReader reader)
        {
            InfPcLiteral type = default;
            InfPcLiteral refObjectName = default;
            InfPcLiteral reusable = default;
            InfPcLiteral isNone = default;
            InfPcTask task = default;
            List<InfPcValuePair> valuePairs;
            List<InfPcAttribute> attributes;
    
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                var value = InfPcEmit.Instance.LiteralFromString(reader.Value);
                switch (reader.Name)
                {
                    case "TYPE":
                        type = value;
                        break;
                    case "REFOBJECTNAME":
                        refObjectName = value;
                        break;
                    case "REUSABLE":
                        reusable = value;
                        break;
                    case "ISNONE":
                        isNone = value;
                        break;
                    default:
                        throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }
            // Moves the reader back from the last attribute to the element itself, so
            // IsEmptyElement and ReadStartElement act on the element.
            reader.MoveToElement();
            // A self-closing element has no children, so Read consumes it and the node is built
            // with no task and empty sequences. WriteTo produces this form when the node has no
            // task, value pairs or attributes, because XmlWriter closes an element with no content
            // as self-closing.
            if(reader.IsEmptyElement)
            {
                reader.Read();
                return InfPcEmit.Instance.SessionComponent(type, refObjectName, reusable, isNone, (InfPcTask)Option<InfPcTask>.Empty, Zenletia.Common.AST.Sequence<InfPcValuePair>.Empty, Zenletia.Common.AST.Sequence<InfPcAttribute>.Empty);
            }
            reader.ReadStartElement();
            task = default;
            valuePairs = new List<InfPcValuePair>();
            attributes = new List<InfPcAttribute>();
            // Loops over the children until the closing tag. Each child reader called here must
            // advance past its own element, or the loop would not make progress.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                if(reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case "TASK":
                            // If several TASK elements appear, each replaces the previous one, so
                            // the last one wins.
                            task = InfPcTask.ReadFrom(reader);
                            break;
                        case "VALUEPAIR":
                            // Value pairs and attributes are appended, so they keep their document
                            // order.
                            valuePairs.Add(InfPcValuePair.ReadFrom(reader));
                            break;
                        case "ATTRIBUTE":
                            attributes.Add(InfPcAttribute.ReadFrom(reader));
                            break;
                        default:
                            // Unknown child elements are skipped together with their whole
                            // subtree, rather than raising an error as unknown attributes do.
                            reader.Skip();
                            break;
                    }
                }
                else
                {
                    // Non-element nodes such as whitespace, text and comments are stepped over one
                    // at a time.
                    reader.Read();
                }
            }
            
            // Consumes the closing tag, leaving the reader after this element for the caller.
            reader.ReadEndElement();
            // The collected lists are converted to arrays for the sequence parameters.
            return InfPcEmit.Instance.SessionComponent(type, refObjectName, reusable, isNone, task, valuePairs.ToArray(), attributes.ToArray());
        }
        /// <summary>
        /// Attributes are written before any child element, because XmlWriter requires attributes
        /// to come before the element's content. The element and attribute names match the ones
        /// ReadFrom accepts.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("SESSIONCOMPONENT");
            writer.WriteAttributeString("TYPE", Type.Value.AsString());
            writer.WriteAttributeString("REFOBJECTNAME", RefObjectName.Value.AsString());
            writer.WriteAttributeString("REUSABLE", Reusable.Value.AsString());
            // ISNONE is written only when IsNone holds a value, so a node without it round-trips
            // with the member still absent.
            IsNone.IfSome(isn => 
            {
                writer.WriteAttributeString("ISNONE", isn.Value.AsString());
            });
            // The task, if present, is written first, followed by the value pairs and then the
            // attributes, each in sequence order.
            Task.IfSome(t =>
            {
                t.WriteTo(writer);
            });
            foreach (var i0 in ValuePairs)
            {
                    i0.WriteTo(writer);
            };
            foreach (var i0 in Attributes)
            {
                    i0.WriteTo(writer);
            };
    
            writer.WriteEndElement();
        }
    }
}
