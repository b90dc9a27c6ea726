/*
 * Defines the syntax node for a workflow event, which holds a required name literal and an
 * optional description literal, and moves it between XML, a binary serializer, a mutable builder
 * and copies. ReadFrom turns XML attributes into literals and hands them to InfPcEmit to create
 * the node, and WriteTo writes them back as attributes. The internal constructors reject a null
 * name, while the error-node constructors take only a location, text or atom and leave both
 * members unset. The Builder keeps per-member state, and BuildImpl either copies its origin node
 * or emits a fresh one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.InfPc.AST
{
    /// <summary>
    /// Node with two child slots: Name at index 0 and Description at index 1.
    /// </summary>
    public class InfPcWorkflowEvent
    : InfPcCompound
    {
        /// <summary>
        /// Required member. The internal constructors reject null here, but the error-node
        /// constructors leave it null.
        /// </summary>
        public readonly InfPcLiteral Name;

        public readonly Option<InfPcLiteral> Description;

        public const string NodeName = "WorkflowEvent";


        /// <summary>
        /// Reads parameters from and XML reader and creates a new <see cref="InfPcWorkflowEvent"/> with those parameters.
        /// </summary>
        /// <param name="reader">The readder used to read.</param>
        /// <returns>An instance of <see cref="InfPcWorkflowEvent"/>.</returns>
        public static InfPcWorkflowEvent ReadFrom(XmlReader reader)
        {

             // Null marks that no NAME attribute was seen, which the check after the loop relies
             // on.
             InfPcLiteral nameValue = null;
             Option<InfPcLiteral> descriptionValue = Option<InfPcLiteral>.Empty; 

            // Each attribute must be NAME or DESCRIPTION, and any other attribute aborts the whole
            // read. If a name repeated, the later value would overwrite the earlier one.
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                // The value is converted before the switch, so an unknown attribute is still
                // turned into a literal before it is rejected.
                var value = InfPcEmit.Instance.LiteralFromString(reader.Value);

                switch(reader.Name)
                {
                    case "NAME":
                        nameValue = value;
                        break;

                    case "DESCRIPTION": 
                        descriptionValue = value; 
                        break;

                    default:
                        throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }

            // Checking that required parameter Name is present.
            if (nameValue == null)
            {
                throw new InvalidOperationException("Required attribute NAME is missing");
            }

            // Consume the node.
            reader.Read();

            // The Option is cast back to a plain literal because the emit method takes the
            // description as an InfPcLiteral, just as BuildImpl passes it.
            return InfPcEmit.Instance.WorkflowEvent(nameValue, (InfPcLiteral)descriptionValue);
        }


        /// <summary>
        /// Writes a single empty element with no children. NAME is always written and DESCRIPTION
        /// only when present, so a name of E1 with no description gives &lt;WORKFLOWEVENT NAME="E1"
        /// /&gt;.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("WORKFLOWEVENT");

            writer.WriteAttributeString("NAME", Name.Value.AsString());

            Description.IfSome(description => writer.WriteAttributeString("DESCRIPTION", description.Value.AsString()));
            

            writer.WriteEndElement();
        }

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes name
        /// on. The filler argument of 0 only selects the location-free protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcWorkflowEvent(
              InfPcLiteral name
            , Option<InfPcLiteral> description)
        : this(MemberValidation(name)
            ? name
            : null
            , description
            , 0)
        {
        }

        /// <summary>
        /// Never returns false. It exists so validation can run inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
              InfPcLiteral name
            )
        {
            if (name == null)
            {
                throw new ArgumentNullException("Name", "InfPcWorkflowEvent must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The __filler parameter only gives this overload a distinct signature. It assigns members
        /// without any validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcWorkflowEvent(
              InfPcLiteral name
            , Option<InfPcLiteral> description
            , int __filler)
        : base(0)
        {
            Name = name;
            Description = description;
        }

        /// <summary>
        /// Same validation as the location-free constructor, but it records source location
        /// information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcWorkflowEvent(
              InfPcLiteral name
            , Option<InfPcLiteral> description
            , ref LocationInfo locationInfo)
        : this(ref locationInfo
            , MemberValidation(name)
                ? name
                : null
            , description
            )
        {
        }

        /// <summary>
        /// Passes false for the error flag, unlike the location-only error constructor, which
        /// passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcWorkflowEvent(ref LocationInfo locationInfo,
              InfPcLiteral name
            , Option<InfPcLiteral> description)
        : base(ref locationInfo, false)
        {
            Name = name;
            Description = description;
        }

        /// <summary>
        /// Leaves Name and Description unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcWorkflowEvent(
            ref LocationInfo locationInfo
            , bool isError)
        : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// NodeFactory uses this for error nodes built from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcWorkflowEvent(Sequence<PlainAtom> text)
        : base(text)
        {
        }

        /// <summary>
        /// Error node: the flag is true and both members are left null or default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcWorkflowEvent(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected InfPcWorkflowEvent(PlainAtom node)
        : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType 
        { 
            get
            {
                return InfPcConstants.WorkflowEvent; 
            }
        }

        /// <summary>
        /// Indices outside 0 and 1, including negative ones, throw. The optional description fills
        /// the slot through its Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) 
        { 
            if (index == 0)
            {
                return slot.Fill(Name);
            }  
            
            if (index == 1)
            {
                return Description.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must match the indices that GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount 
        { 
            get
            {
                return 2; 
            }
        }

        /// <summary>
        /// Returns the factory for <see cref="InfPcWorkflowEvent"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<InfPcWorkflowEvent, Builder> Factory 
        { 
            // Created on first access and cached in the static factory field.
            get
            { 
                return factory ?? (factory = new NodeFactory()); 
            }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory
        : Factory<InfPcWorkflowEvent, Builder>
        {
            protected override InfPcWorkflowEvent CreateErrorNode
                (ref LocationInfo location)
            {
                 return new InfPcWorkflowEvent( ref location);
            }

            protected override InfPcWorkflowEvent CreateErrorNode
                (Sequence<PlainAtom> text)
            {
                 return new InfPcWorkflowEvent(text);
            }

            public override Builder CreateBuilder(
                InfPcWorkflowEvent node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization framework can
        /// discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
        : CompoundSerializer<
            InfPcWorkflowEvent>
        {
            public override long Key 
            { 
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes Name and then Description. CreateObject reads them in the same order, so both
            /// methods must change together.
            /// </summary>
            protected override void WriteChildren(InfPcWorkflowEvent node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                node.Description.Serialize(ctx);
                
            }

            protected override InfPcWorkflowEvent CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, which bypasses MemberValidation when rebuilding
                // from serialized data.
                return new InfPcWorkflowEvent(
                    (InfPcLiteral) ctx.Read(), 
                    Option<InfPcLiteral>.Read(ctx),
                     __filler: 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder
        : CompoundBuilder<
            InfPcWorkflowEvent>
        {
            /// <summary>
            /// With an origin, the builder starts from the origin's members. The description member
            /// is only set when the origin has one.
            /// </summary>
            public Builder(InfPcWorkflowEvent origin = null)
            : base(origin)
            { 
                if (origin != null)
                {
                    name.Value = origin.Name;
                    if (origin.Description.HasValue)
                    {
                        description.Value = origin.Description.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return InfPcConstants.WorkflowEvent;
                }
            }

            Member<InfPcLiteral> name;
            public InfPcLiteral Name 
            { 
                get
                {
                    return name.Value;
                }
                set
                {
                    // Null is refused here, whereas the Description setter accepts null.
                    name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetNameSlot()
            {
                // The static ref-returning lambda lets the proxy read and write the name member
                // stored in this builder.
                return CreateMemberProxy(this, static builder => ref builder.name);
            }

            Member<InfPcLiteral> description;
            public InfPcLiteral Description 
            { 
                get
                {
                    return description.Value;
                }
                set
                {
                    description.SetValue(value, this);
                }
            }

            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : InfPcLiteral
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref description);
            }

            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : InfPcLiteral
            {
                description.SetBuilder(builder, this);
            }

            public MemberProxy<InfPcLiteral> GetDescriptionSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.description);
            }
            /// <summary>
            /// Each member value comes from its nested builder when one was set, and otherwise from
            /// the stored value. With an origin, the node is copied and the copy-tracker token is
            /// passed on. Without one, a new node is emitted.
            /// </summary>
            protected override InfPcWorkflowEvent BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        name.GetValue(), 
                        Option.New(description.Builder?.Build() ?? description.Value),
                        base.CopyTrackerToken);
                }

                try
                {
                    var node = InfPcEmit.Instance.WorkflowEvent(
                        name.GetValue(), 
                        description.Builder?.Build() ?? description.Value);
                    return node;
                }
                catch (ArgumentNullException e)
                {
                    // For example, when Name was never set, name.GetValue() leads to an
                    // ArgumentNullException, which is turned into a missing-member error.
                    throw GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// A null name keeps the current Name. A null Nullable for description keeps the current
        /// Description, so passing an empty Option clears it. The new node is then registered
        /// through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfPcWorkflowEvent Copy(
            InfPcLiteral name = null
            , Option<InfPcLiteral>? description = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
 
             var copy = InfPcEmit.Instance.CreateWorkflowEvent(
                name: name ?? Name
                , description: description != null ? description.Value : Description
                );
             TrackCopy(copy, trackerTokenSource);
             return copy;
        }

        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723730928313;
        static NodeFactory factory;
        /// <summary>
        /// Applies the replacer context to each member and builds a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return InfPcEmit.Instance.CreateWorkflowEvent(
                ctx.Apply(Name)
                , ctx.Apply(Description)); 
        }

    }
}
