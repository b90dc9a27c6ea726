/*
 * Represents a hash key node that has a required Name literal and an optional Group literal, and
 * moves it between XML, the binary serializer and its builder. ReadFrom parses a HASHKEY-style
 * element through InfPcEmit, and WriteTo writes it back with the same two attributes. The
 * constructors, GetSlot/SlotCount, the NodeFactory, the Serializer and the Builder all treat the
 * node as exactly two children, in the fixed order Name then Group. Copy and Replace create new
 * nodes instead of changing this one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Xml;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Transformers = Snowflake.SnowConvert.InfPc.AST.InfPcEmit;

namespace Snowflake.SnowConvert.InfPc.AST
{
    public class InfPcHashKey : InfPcCompound
    {
        public readonly InfPcLiteral Name;
        public readonly Option<InfPcLiteral> Group;
        public new const string NodeName = "HashKey";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723730768060L;

        #region ReadFrom

        /// <summary>
        /// Expects the reader to be on the element, with attributes still unread. Each attribute
        /// value becomes a literal, and any attribute other than NAME or GROUP throws. If NAME is
        /// missing, name stays null when it is passed on.
        /// </summary>
        public static InfPcHashKey ReadFrom(XmlReader reader)
        {
            InfPcLiteral name = null, group = null;

            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                var attribValue = InfPcEmit.Instance.LiteralFromString(reader.Value);

                switch (reader.Name)
                {
                    case "NAME": name = attribValue;  break;
                    case "GROUP": group = attribValue;  break;
                    default: throw new InvalidOperationException("Unexpected attribute " + reader.Name);
                }
            }
            // Returns from the last attribute to the element node so that IsEmptyElement and the
            // reads below work on the element itself.
            reader.MoveToElement();

            // Consumes the whole element so the reader ends past it. An empty tag takes one Read,
            // and an open/close pair takes a start and end read, so child elements make
            // ReadEndElement fail.
            if (reader.IsEmptyElement)
                reader.Read();
            else
            {
                reader.ReadStartElement();
                reader.ReadEndElement();
            }


            // A missing GROUP attribute becomes an empty option, not a null literal.
            var groupoption = group == null ? Option<InfPcLiteral>.Empty : group;

            return InfPcEmit.Instance.HashKey(name, (InfPcLiteral)groupoption);
        }
        #endregion ReadFrom

        #region Write

        /// <summary>
        /// GROUP is written only when the option holds a value, so an empty Group round-trips
        /// through ReadFrom as an absent attribute.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement("HASHKEY");
            writer.WriteAttributeString("NAME", this.Name.Value.AsString());
            this.Group.IfSome(group => writer.WriteAttributeString("GROUP", group.Value.AsString()));
            writer.WriteEndElement();
        }
        #endregion Write

        #region AST
        /// <summary>
        /// MemberValidation sits inside a conditional expression so that the null check runs before
        /// the chained constructor. It either throws or returns true, so name is passed through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcHashKey(InfPcLiteral name, Option<InfPcLiteral> group) : this(MemberValidation(name) ? name : null, group, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfPcLiteral name)
        {
            // Puts the parameter name "Name" in the ArgumentNullException when name is null.
            var __v_name = name == null ? "Name" : null;
            if (__v_name != null)
                throw new ArgumentNullException(__v_name, "InfPcHashKey must not contain null members.");
            return true;
        }
        /// <summary>
        /// The unused int only tells this overload apart from the validating one. The serializer
        /// calls it directly, so this path does no null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcHashKey(InfPcLiteral name, Option<InfPcLiteral> group, int __filler) : base(0)
        {
            this.Name = name;
            this.Group = group;
        }
        [ExcludeFromCodeCoverage]
        internal InfPcHashKey(InfPcLiteral name, Option<InfPcLiteral> group, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name) ? name : null, group)
        {
        }
        [ExcludeFromCodeCoverage]
        protected InfPcHashKey(ref LocationInfo locationInfo, InfPcLiteral name, Option<InfPcLiteral> group) : base(ref locationInfo, false)
        {
            this.Name = name;
            this.Group = group;
        }
        /// <summary>
        /// This constructor and the two after it build error or text-only nodes through the base
        /// class and leave Name and Group unset. NodeFactory uses them for its error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcHashKey(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal InfPcHashKey(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal InfPcHashKey(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected InfPcHashKey(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return InfPcConstants.HashKey; }
        }
        /// <summary>
        /// Slot 0 is Name and slot 1 is Group, which matches SlotCount of 2. Any other index
        /// throws, so both must change together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Name);
                case 1: return Group.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }
        /// <summary>
        /// Creates the factory on first access and reuses the cached instance after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<InfPcHashKey, InfPcHashKey.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Zenletia.Common.AST.Factory<InfPcHashKey, InfPcHashKey.Builder>
        {
            protected override InfPcHashKey CreateErrorNode(ref LocationInfo location)
            {
                return new InfPcHashKey(ref location);
            }
            protected override InfPcHashKey CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfPcHashKey(text);
            }
            public override Builder CreateBuilder(InfPcHashKey node)
            {
                return new Builder(node);
            }
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal sealed class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<InfPcHashKey>
        {
            /// <summary>
            /// Identifies this serializer's records. Changing it would stop earlier serialized hash
            /// keys from matching this type.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }
            /// <summary>
            /// Writes Name before Group, and CreateObject reads them back in that same order.
            /// </summary>
            protected override void WriteChildren(InfPcHashKey node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                node.Group.Serialize(ctx);
            }
            protected override InfPcHashKey CreateObject(SerializerContext ctx)
            {
                return new InfPcHashKey((InfPcLiteral)ctx.Read(), Option<InfPcLiteral>.Read(ctx), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<InfPcHashKey>
        {
            /// <summary>
            /// When started from an existing node, the builder copies Name, and copies Group only
            /// if it is present. An absent Group leaves the group member unset.
            /// </summary>
            public Builder(InfPcHashKey origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                    if (origin.Group.HasValue) this.group.Value = origin.Group.Value;
                }
            }
            public override int TypeId
            {
                get { return InfPcConstants.HashKey; }
            }

            private BaseBuilder.Member<InfPcLiteral> name;
            public InfPcLiteral Name
            {
                get { return this.name.Value; }
                // Rejects null for Name. The Group setter below accepts null, which is how an
                // absent group is expressed.
                set { this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref this.name); }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { this.name.SetBuilder(builder, this); }
            public MemberProxy<InfPcLiteral> GetNameSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(
                    this,
                    __m_name ?? (__m_name = (Builder builder) => ref builder.name));
            }
            static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> __m_name;


            private BaseBuilder.Member<InfPcLiteral> group;
            public InfPcLiteral Group
            {
                get { return this.group.Value; }
                set { this.group.SetValue(value, this); }
            }
            public TBuilder GetGroupBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref this.group); }
            public void SetGroupBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral { this.group.SetBuilder(builder, this); }
            public MemberProxy<InfPcLiteral> GetGroupSlot()
            {
                return CreateMemberProxy<Builder, InfPcLiteral>(
                    this,
                    __m_group ?? (__m_group = (Builder builder) => ref builder.group));
            }
            static BaseBuilder.MemberAccessor<InfPcLiteral, Builder> __m_group;


            /// <summary>
            /// A child builder set on group takes precedence over the stored group value.
            /// </summary>
            protected override InfPcHashKey BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        this.name.GetValue(),
                        Option.New(this.group.Builder?.Build() ?? this.group.Value),
                        CopyTrackerToken);
                else
                {
                    // With no origin, a missing required member surfaces as ArgumentNullException
                    // and is rethrown as the builder's missing-member exception.
                    try
                    {
                        return InfPcEmit.Instance.HashKey(
                            this.name.GetValue(),
                            this.group.Builder?.Build() ?? this.group.Value);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
        /// <summary>
        /// A null name keeps the current Name. For group, default (null Option?) keeps the current
        /// Group. For example, passing Option&lt;InfPcLiteral&gt;.Empty gives a copy with no group,
        /// while omitting the argument keeps this node's group.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfPcHashKey Copy(InfPcLiteral name = null, Option<InfPcLiteral>? group = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = InfPcEmit.Instance.CreateHashKey(name ?? this.Name, group.HasValue ? group.Value : this.Group);
            // Records the new node as a copy of this one for the given tracker token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Applies the replacer to each child separately and builds a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return InfPcEmit.Instance.CreateHashKey(
                ctx.Apply(this.Name),
                ctx.Apply(this.Group));
        }
        #endregion AST
    }
}
