/*
 * Defines an immutable syntax node that holds a required Name literal and four optional literals
 * (start range, end range, source instance name, group), plus what other components need to
 * create, walk, copy, rewrite and serialize it. Public construction goes through internal
 * constructors that reject a null name and then forward to protected constructors that store the
 * fields. Error-node constructors leave every member at its default. Tree walkers reach the five
 * children through GetSlot by index in declaration order, and the serializer writes and reads them
 * in that same order. The nested Builder gathers values or child builders per member and turns
 * them into a node, either by copying an origin node or by calling the emitter.
 */
namespace Snowflake.SnowConvert.InfPc.AST
{
    using System;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    
    public partial class InfPcKeyRange : InfPcCompound
    {
        /// <summary>
        /// Required member: the validating constructors throw ArgumentNullException when it is
        /// null, so only the protected and error-node constructors can leave it unset.
        /// </summary>
        public readonly InfPcLiteral Name;
        
        /// <summary>
        /// Optional member: an empty Option means no value, and GetSlot, the serializer and WriteTo
        /// each handle that case through Option rather than through null checks.
        /// </summary>
        public readonly Option<InfPcLiteral> StartRange;
        
        public readonly Option<InfPcLiteral> EndRange;
        
        public readonly Option<InfPcLiteral> SrcInstanceName;
        
        public readonly Option<InfPcLiteral> Group;
        
        /// <summary>
        /// MemberValidation either throws or returns true, so when this constructor completes the
        /// conditional has passed name itself; the trailing 0 only selects the non-validating
        /// overload below.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal InfPcKeyRange(InfPcLiteral name, Option<InfPcLiteral> startRange, Option<InfPcLiteral> endRange, Option<InfPcLiteral> srcInstanceName, Option<InfPcLiteral> group) : 
                this(MemberValidation(name) ? name : default, startRange, endRange, srcInstanceName, group, 0)
        {
        }
        
        /// <summary>
        /// Returns a bool so the check can sit inside a constructor initializer expression, where
        /// statements are not allowed; a null name throws instead, with "Name" as the parameter
        /// name.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(InfPcLiteral name)
        {
            if ((name == null))
            {
                throw new System.ArgumentNullException("Name", "InfPcKeyRange must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Stores the members without validation; the unused int parameter only gives this overload
        /// a signature distinct from the internal validating one, and the serializer's CreateObject
        /// calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected InfPcKeyRange(InfPcLiteral name, Option<InfPcLiteral> startRange, Option<InfPcLiteral> endRange, Option<InfPcLiteral> srcInstanceName, Option<InfPcLiteral> group, int __filler) : 
                base(0)
        {
            this.Name = name;
            this.StartRange = startRange;
            this.EndRange = endRange;
            this.SrcInstanceName = srcInstanceName;
            this.Group = group;
        }
        
        /// <summary>
        /// Performs the same validation as the first constructor but also carries a source
        /// location; moving the location to the front gives the protected overload a signature
        /// distinct from this one.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal InfPcKeyRange(InfPcLiteral name, Option<InfPcLiteral> startRange, Option<InfPcLiteral> endRange, Option<InfPcLiteral> srcInstanceName, Option<InfPcLiteral> group, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(name) ? name : default, startRange, endRange, srcInstanceName, group)
        {
        }
        
        /// <summary>
        /// Stores the members with a location and passes false for the same base argument that the
        /// overload below forwards as isError.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected InfPcKeyRange(ref LocationInfo locationInfo, InfPcLiteral name, Option<InfPcLiteral> startRange, Option<InfPcLiteral> endRange, Option<InfPcLiteral> srcInstanceName, Option<InfPcLiteral> group) : 
                base(ref locationInfo, false)
        {
            this.Name = name;
            this.StartRange = startRange;
            this.EndRange = endRange;
            this.SrcInstanceName = srcInstanceName;
            this.Group = group;
        }
        
        [ExcludeFromCodeCoverage()]
        protected InfPcKeyRange(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error-node form built from raw atoms: all five members keep their default values, so
        /// Name is null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal InfPcKeyRange(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Error-node form built from a location only, passing true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal InfPcKeyRange(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected InfPcKeyRange(PlainAtom node) : 
                base(node)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return InfPcConstants.KeyRange;
            }
        }
        
        /// <summary>
        /// Exposes children by position for generic traversal: 0 is Name and 1 to 4 are the
        /// optional members in declaration order; any other index throws, so the cases must stay in
        /// step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Name);
                case 1:
                    // Optional members fill the slot through Option itself, while Name at index 0
                    // goes straight to slot.Fill.
                    return this.StartRange.Fill(ref slot);
                case 2:
                    return this.EndRange.Fill(ref slot);
                case 3:
                    return this.SrcInstanceName.Fill(ref slot);
                case 4:
                    return this.Group.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases in GetSlot; adding a member means updating both,
                // plus the serializer order, Replace, Copy and the Builder.
                return 5;
            }
        }
        
        /// <summary>
        /// Created on the first access to Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        
        private const long uniqueKey = 639276723730795067L;
        
        [ExcludeFromCodeCoverage()]
        public static Factory<InfPcKeyRange, Builder> Factory
        {
            get
            {
                // The assignment and the return happen in one expression, so the first caller
                // creates the instance and later callers get the same one.
                return (factory = (factory ?? new NodeFactory()));
            }
        }
        
        /// <summary>
        /// A parameter left at its default keeps the current member: null for name, and a null
        /// Nullable for each Option. Because the Options are wrapped in Nullable, passing
        /// Option&lt;InfPcLiteral&gt;.Empty explicitly clears that member, e.g. Copy(group:
        /// Option&lt;InfPcLiteral&gt;.Empty) gives a node with no group, while Name can never be
        /// cleared this way. The new node comes from the emitter and is then registered through
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public InfPcKeyRange Copy(InfPcLiteral name = default(InfPcLiteral), Option<InfPcLiteral>? startRange = default(Option<InfPcLiteral>?), Option<InfPcLiteral>? endRange = default(Option<InfPcLiteral>?), Option<InfPcLiteral>? srcInstanceName = default(Option<InfPcLiteral>?), Option<InfPcLiteral>? group = default(Option<InfPcLiteral>?), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            var copy = InfPcEmit.Instance.CreateKeyRange((name ?? this.Name), (startRange ?? this.StartRange), (endRange ?? this.EndRange), (srcInstanceName ?? this.SrcInstanceName), (group ?? this.Group));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from each child passed through the replacer context, keeping the
            // member order the emitter expects.
            return InfPcEmit.Instance.CreateKeyRange(ctx.Apply(Name), ctx.Apply(StartRange), ctx.Apply(EndRange), ctx.Apply(SrcInstanceName), ctx.Apply(Group));
        }
        
        /// <summary>
        /// Gives the shared Factory base its error nodes, built from either a location or raw
        /// atoms, and builders that start from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<InfPcKeyRange, Builder>
        {
            protected override InfPcKeyRange CreateErrorNode(ref LocationInfo location)
            {
                return new InfPcKeyRange(ref location);
            }
            
            protected override InfPcKeyRange CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfPcKeyRange(text);
            }
            
            public override Builder CreateBuilder(InfPcKeyRange node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// The MEF Export attribute publishes this serializer as an ISerializerDelegate, so
        /// composition discovers it and no explicit registration is needed.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<InfPcKeyRange>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(InfPcKeyRange node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: Name first, then the
                // four Options in declaration order.
                ctx.Write(node.Name);
                node.StartRange.Serialize(ctx);
                node.EndRange.Serialize(ctx);
                node.SrcInstanceName.Serialize(ctx);
                node.Group.Serialize(ctx);
            }
            
            protected override InfPcKeyRange CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the reads consume the stream in the
                // order WriteChildren wrote it; the final 0 selects the non-validating
                // constructor, so a null Name read back is not rejected here.
                return new InfPcKeyRange(((InfPcLiteral)(ctx.Read())), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), 0);
            }
        }
        
        /// <summary>
        /// Mutable counterpart used to assemble or modify a node; each member can hold either a
        /// plain value or a nested builder, and BuildImpl resolves them into an immutable node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<InfPcKeyRange>
        {
            private Member<InfPcLiteral> name;
            
            private Member<InfPcLiteral> startRange;
            
            private Member<InfPcLiteral> endRange;
            
            private Member<InfPcLiteral> srcInstanceName;
            
            private Member<InfPcLiteral> group;
            
            /// <summary>
            /// Seeds the members from an origin node; an empty Option on the origin leaves the
            /// builder member unset instead of storing an empty value.
            /// </summary>
            public Builder(InfPcKeyRange origin = default(InfPcKeyRange)) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.name.Value = origin.Name;
                    if (origin.StartRange.HasValue)
                    {
                        this.startRange.Value = origin.StartRange.Value;
                    }
                    if (origin.EndRange.HasValue)
                    {
                        this.endRange.Value = origin.EndRange.Value;
                    }
                    if (origin.SrcInstanceName.HasValue)
                    {
                        this.srcInstanceName.Value = origin.SrcInstanceName.Value;
                    }
                    if (origin.Group.HasValue)
                    {
                        this.group.Value = origin.Group.Value;
                    }
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return InfPcConstants.KeyRange;
                }
            }
            
            public InfPcLiteral Name
            {
                get
                {
                    return this.name.Value;
                }
                set
                {
                    // Rejects null at once, unlike the optional members' setters, because Name is
                    // the one required member.
                    this.name.SetValue((value ?? throw new System.ArgumentNullException("value", "Name value can't be null.")), this);
                }
            }
            
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : InfPcLiteral
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member is passed by ref so the base helper can store the nested builder in
                // this builder's own field and not in a copy of it.
                return this.GetBuilder(factory, ref this.name);
            }
            
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                        where TNode : InfPcLiteral
            {
                this.name.SetBuilder(builder, this);
            }
            
            public MemberProxy<InfPcLiteral> GetNameSlot()
            {
                // The accessor returns the field by reference, so the proxy reads and writes the
                // member stored in this builder.
                return CreateMemberProxy(this, new BaseBuilder.MemberAccessor<InfPcLiteral, InfPcKeyRange.Builder>(builder => ref builder.name));
            }
            
            public InfPcLiteral StartRange
            {
                get
                {
                    return this.startRange.Value;
                }
                set
                {
                    // Null is passed on to SetValue without a check, which the Name setter does
                    // not allow.
                    this.startRange.SetValue(value, this);
                }
            }
            
            public TBuilder GetStartRangeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : InfPcLiteral
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.startRange);
            }
            
            public void SetStartRangeBuilder<TNode>(IAstBuilder<TNode> builder)
                        where TNode : InfPcLiteral
            {
                this.startRange.SetBuilder(builder, this);
            }
            
            public MemberProxy<InfPcLiteral> GetStartRangeSlot()
            {
                return CreateMemberProxy(this, new BaseBuilder.MemberAccessor<InfPcLiteral, InfPcKeyRange.Builder>(builder => ref builder.startRange));
            }
            
            public InfPcLiteral EndRange
            {
                get
                {
                    return this.endRange.Value;
                }
                set
                {
                    this.endRange.SetValue(value, this);
                }
            }
            
            public TBuilder GetEndRangeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : InfPcLiteral
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.endRange);
            }
            
            public void SetEndRangeBuilder<TNode>(IAstBuilder<TNode> builder)
                        where TNode : InfPcLiteral
            {
                this.endRange.SetBuilder(builder, this);
            }
            
            public MemberProxy<InfPcLiteral> GetEndRangeSlot()
            {
                return CreateMemberProxy(this, new BaseBuilder.MemberAccessor<InfPcLiteral, InfPcKeyRange.Builder>(builder => ref builder.endRange));
            }
            
            public InfPcLiteral SrcInstanceName
            {
                get
                {
                    return this.srcInstanceName.Value;
                }
                set
                {
                    this.srcInstanceName.SetValue(value, this);
                }
            }
            
            public TBuilder GetSrcInstanceNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : InfPcLiteral
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.srcInstanceName);
            }
            
            public void SetSrcInstanceNameBuilder<TNode>(IAstBuilder<TNode> builder)
                        where TNode : InfPcLiteral
            {
                this.srcInstanceName.SetBuilder(builder, this);
            }
            
            public MemberProxy<InfPcLiteral> GetSrcInstanceNameSlot()
            {
                return CreateMemberProxy(this, new BaseBuilder.MemberAccessor<InfPcLiteral, InfPcKeyRange.Builder>(builder => ref builder.srcInstanceName));
            }
            
            public InfPcLiteral Group
            {
                get
                {
                    return this.group.Value;
                }
                set
                {
                    this.group.SetValue(value, this);
                }
            }
            
            public TBuilder GetGroupBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : InfPcLiteral
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.group);
            }
            
            public void SetGroupBuilder<TNode>(IAstBuilder<TNode> builder)
                        where TNode : InfPcLiteral
            {
                this.group.SetBuilder(builder, this);
            }
            
            public MemberProxy<InfPcLiteral> GetGroupSlot()
            {
                return CreateMemberProxy(this, new BaseBuilder.MemberAccessor<InfPcLiteral, InfPcKeyRange.Builder>(builder => ref builder.group));
            }
            
            /// <summary>
            /// With an origin, the node is copied, and each optional member is always passed as a
            /// present Option, so Copy takes the builder's state rather than falling back to the
            /// origin's values. The origin's values survive only because the constructor copied
            /// them in. A nested builder's result wins over a stored value.
            /// </summary>
            protected override InfPcKeyRange BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.name.GetValue(), Option.New(((IBuilder<InfPcLiteral>)this.startRange.Builder)?.Build() ?? startRange.Value), Option.New(((IBuilder<InfPcLiteral>)this.endRange.Builder)?.Build() ?? endRange.Value), Option.New(((IBuilder<InfPcLiteral>)this.srcInstanceName.Builder)?.Build() ?? srcInstanceName.Value), Option.New(((IBuilder<InfPcLiteral>)this.group.Builder)?.Build() ?? group.Value), this.CopyTrackerToken);
                }
                // Without an origin, the emitter builds a fresh node from the resolved values,
                // again preferring each nested builder's result over the stored value.
                try
                {
                    return InfPcEmit.Instance.KeyRange(this.name.GetValue(), ((IBuilder<InfPcLiteral>)this.startRange.Builder)?.Build() ?? startRange.Value, ((IBuilder<InfPcLiteral>)this.endRange.Builder)?.Build() ?? endRange.Value, ((IBuilder<InfPcLiteral>)this.srcInstanceName.Builder)?.Build() ?? srcInstanceName.Value, ((IBuilder<InfPcLiteral>)this.group.Builder)?.Build() ?? group.Value);
                }
                catch (System.ArgumentNullException sourceException)
                {
                    // An ArgumentNullException, such as one raised when Name was never set, is
                    // turned into the builder's missing-member exception.
                    throw this.GetMissingMemberException(sourceException);
                }
            }
        }
    }
}
