/*
 * Defines three immutable syntax-tree nodes for a Scala grammar: an existential type declaration
 * (keyword plus type declaration), an existential value declaration (keyword plus value
 * declaration) and a compound type built from one refinement. Each node keeps its children in
 * readonly fields and exposes them by index through GetSlot and SlotCount. A node is never changed
 * in place: Copy, Replace or the nested Builder produce a new node through the shared SclEmit
 * instance. A nested Serializer writes the children in slot order and reads them back in that same
 * order. A nested factory supplies error nodes and builders seeded from an existing node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.SnowConvert.Scala.AST
{
    //
    // Node SclExistentialDclType Definition
    //
    // ExistentialDclType :=  type TypeDcl 
    public class SclExistentialDclType : SclExistentialDcl
    {
        /// <summary>
        /// Keyword child at slot 0. Copy passes this same keyword on to the new node, and the
        /// Builder has no member for it.
        /// </summary>
        public readonly SclKeyword Type;
        /// <summary>
        /// Declaration child at slot 1. It is the only child that Copy and the Builder let a caller
        /// change.
        /// </summary>
        public readonly SclTypeDcl TypeDcl;
        public const string NodeName = "ExistentialDclType";
        /// <summary>
        /// Cached factory, created on the first read of the Factory property and reused after that.
        /// </summary>
        private static SclExistentialDclType.Factory202 factory;
        /// <summary>
        /// Identifies this node type to serialization; the nested Serializer returns it as its Key.
        /// </summary>
        private const long uniqueKey = 637665213549648825L;
        /// <summary>
        /// Validating constructor. MemberValidation runs inside the argument list, so a null child
        /// throws before any base constructor runs. When it returns, the ternary always yields
        /// type, because the check can only return true or throw.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:UsePropertiesWhereAppropriate", Justification = "Internal use constructor for tree transformation tasks.")]
        [ExcludeFromCodeCoverage]
        internal SclExistentialDclType (SclKeyword type, SclTypeDcl typeDcl) :
            this(MemberValidation(type, typeDcl) ? type : null, typeDcl, 0)
        {
        }
        /// <summary>
        /// Throws ArgumentNullException naming the first null member, else returns true. Returning
        /// bool lets the call sit inside a constructor initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclKeyword type, SclTypeDcl typeDcl)
        {
            // Type is checked first, so when both children are null the exception names "Type",
            // not "TypeDcl".
            string paramName =
                type == null ? "Type" :
                typeDcl == null ? "TypeDcl" :
                null;
            if (paramName != null)
                throw new System.ArgumentNullException(paramName, "SclExistentialDclType must not contain null members.");
            return true;
        }
        /// <summary>
        /// Assigns the children with no null check. The Serializer's CreateObject and the
        /// validating overload both use it, passing 0 as a filler that the body ignores and that
        /// only sets this signature apart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclExistentialDclType(SclKeyword type, SclTypeDcl typeDcl, int __filler)
            : base(0)
        {
            this.Type = type;
            this.TypeDcl = typeDcl;
        }
        /// <summary>
        /// Same validation as the two-argument constructor, but the node also receives the source
        /// location passed by ref.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:UsePropertiesWhereAppropriate", Justification = "Internal use constructor for tree transformation tasks.")]
        [ExcludeFromCodeCoverage]
        internal SclExistentialDclType(SclKeyword type, SclTypeDcl typeDcl, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(type, typeDcl) ? type : null, typeDcl)
        {
        }
        /// <summary>
        /// Passes isError false to the base, giving a well-formed located node. It does no
        /// validation itself; the internal overload above runs it first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclExistentialDclType(ref LocationInfo locationInfo, SclKeyword type, SclTypeDcl typeDcl)
            :base(ref locationInfo, false)
        {
            this.Type = type;
            this.TypeDcl = typeDcl;
        }
        /// <summary>
        /// Lets derived types choose the error flag; neither child is assigned here, so both stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclExistentialDclType(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Used by Factory202 to make an error node from raw text atoms. Type and TypeDcl remain
        /// null, so code reading them on such a node must allow for that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclExistentialDclType(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        /// <summary>
        /// Always passes isError true; Factory202 uses it for error nodes at a location, and both
        /// children remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclExistentialDclType(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        /// <summary>
        /// Wraps a single plain atom through the base constructor; no children are assigned.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:UsePropertiesWhereAppropriate", Justification = "Internal use constructor for tree transformation tasks.")]
        [ExcludeFromCodeCoverage]
        protected SclExistentialDclType(PlainAtom node)
            : base(node)
        {
        }
        /// <summary>
        /// Returns the same constant as the Builder's TypeId, so a node and its builder report the
        /// same type id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SclConstants.ExistentialDclType; }
        }
        /// <summary>
        /// Maps slot 0 to Type and slot 1 to TypeDcl and returns whatever Slot.Fill returns. Any
        /// other index, negatives included, falls out of the switch and throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Type);
                case 1: return slot.Fill(this.TypeDcl);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        /// <summary>
        /// Must equal the number of cases in GetSlot; asking GetSlot for index 2 or more throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get{ return 2; }
        }
        /// <summary>
        /// Lazily creates one Factory202 and returns that same instance on later reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SclExistentialDclType, SclExistentialDclType.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory202());
            }
        }
        /// <summary>
        /// Makes a new node that keeps the current keyword. A null typeDcl argument keeps the
        /// current declaration, so Copy() reproduces the node as is. For example, Copy(newDcl)
        /// yields a node holding this.Type and newDcl.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclExistentialDclType Copy(
            SclTypeDcl typeDcl = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SclEmit.Instance.CreateExistentialDclType(
                /*Type*/ this.Type,
                /*TypeDcl*/ typeDcl ?? this.TypeDcl);
            // Records result as a copy of this node, using the caller's token source when one is
            // given.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Rebuilds the node from each child after the replacer context has processed it, in slot
        /// order. Unlike in Copy, the keyword also passes through the context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateExistentialDclType(
                /*Type=*/ ctx.Apply(this.Type),
                /*TypeDcl=*/ ctx.Apply(this.TypeDcl)
            );
        }
        /// <summary>
        /// Gives the generic factory its error nodes and builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory202 : Factory<SclExistentialDclType, SclExistentialDclType.Builder>
        {
            /// <summary>
            /// Uses the location-only constructor, which flags the node as an error.
            /// </summary>
            protected override SclExistentialDclType CreateErrorNode(ref LocationInfo location)
            {
                return new SclExistentialDclType(ref location);
            }
            protected override SclExistentialDclType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclExistentialDclType(text);
            }
            /// <summary>
            /// Returns a builder whose origin is node, so building it later goes through node.Copy.
            /// </summary>
            public override SclExistentialDclType.Builder CreateBuilder(SclExistentialDclType node)
            {
                return new SclExistentialDclType.Builder(node);
            }
        }
        /// <summary>
        /// MEF export under the ISerializerDelegate contract, so a composition container importing
        /// that contract can find this serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclExistentialDclType>
        {
            public override long Key
            {
                get
                {
                    return SclExistentialDclType.uniqueKey;
                }
            }
            /// <summary>
            /// Writes Type, then TypeDcl. CreateObject reads them back in this order, so the two
            /// methods must change together.
            /// </summary>
            protected override void WriteChildren(SclExistentialDclType node, SerializerContext ctx)
            {
                ctx.Write(node.Type);
                ctx.Write(node.TypeDcl);
            }
            protected override SclExistentialDclType CreateObject(SerializerContext ctx)
            {
                // Reads the keyword first and the declaration second and casts each one. It uses
                // the non-validating constructor, so nulls read from the stream are not rejected
                // here.
                return new SclExistentialDclType((SclKeyword)ctx.Read(), (SclTypeDcl)ctx.Read(),0);
            }
        }
        /// <summary>
        /// Mutable staging object for a new or changed node. It holds only the declaration; the
        /// keyword comes from the origin when there is one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclExistentialDclType>
        {
            /// <summary>
            /// Storage for the declaration. It is set either directly as a value or through a
            /// nested builder via SetTypeDclBuilder, and the accessors below reach it by ref.
            /// </summary>
            private Member<SclTypeDcl> typeDcl;
            [ExcludeFromCodeCoverage]
            public Builder(SclExistentialDclType origin = null)
                : base(origin)
            {
                // Seeds the member from the origin, so reading TypeDcl before any change returns
                // the origin's declaration.
                if(origin != null)
                {
                    this.typeDcl.Value = origin.TypeDcl;
                }
            }
             ///<inheritdoc/>
            [ExcludeFromCodeCoverage]
            public override int TypeId
            {
                get { return SclConstants.ExistentialDclType; }
            }
            [ExcludeFromCodeCoverage]
            public SclTypeDcl TypeDcl
            {
                get { return this.typeDcl.Value; }
                // A null value throws at once from the throw expression, before the member is
                // touched.
                set { this.typeDcl.SetValue(value ?? throw new System.ArgumentNullException("value", "TypeDcl value can't be null."), this); }
            }
            /// <summary>
            /// Gets a nested builder for the declaration from the given factory. The member is
            /// passed by ref, so GetBuilder works on the stored field itself.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TBuilder GetTypeDclBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : SclTypeDcl
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.typeDcl);
            }
            /// <summary>
            /// Attaches an existing builder for the declaration to the member, passing this builder
            /// along to SetBuilder.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public void SetTypeDclBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclTypeDcl
            {
                this.typeDcl.SetBuilder(builder, this);
            }
            /// <summary>
            /// Returns a proxy over the member. The static lambda returns a ref to the field, so
            /// the proxy reaches this builder's own storage without capturing anything.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<SclTypeDcl> GetTypeDclSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.typeDcl);
            }
            /// <summary>
            /// With an origin, building is a tracked Copy of that origin carrying the current
            /// declaration. Without one, the emitter receives the declaration and the collected
            /// comments.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override SclExistentialDclType BuildImpl()
            {
                if(this.Origin != null)
                {
                    // Comments are not passed on this path. If GetValue yields null, Copy's
                    // null-coalescing falls back to the origin's TypeDcl.
                    return this.Origin.Copy(
                        typeDcl: this.typeDcl.GetValue(),
                        trackerTokenSource: this.CopyTrackerToken);
                }
                // The emitter signals a missing member with ArgumentNullException; the catch turns
                // it into the builder's missing-member exception.
                try
                {
                    return SclEmit.Instance.ExistentialDclType(
                        /*typeDcl=*/ this.typeDcl.GetValue(),
                        /*comments=*/ this.Comments);
                }
                catch(System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
    //
    // Node SclExistentialDclVal Definition
    //
    // ExistentialDclVal :=  val ValDcl 
    public class SclExistentialDclVal : SclExistentialDcl
    {
        /// <summary>
        /// Keyword child at slot 0. The Serializer writes it first, and Copy hands it on unchanged.
        /// </summary>
        public readonly SclKeyword Val;
        public readonly SclValDcl ValDcl;
        public const string NodeName = "ExistentialDclVal";
        private static SclExistentialDclVal.Factory203 factory;
        /// <summary>
        /// Serialization key for this node type, returned by its own Serializer; it differs from
        /// the key of SclExistentialDclType.
        /// </summary>
        private const long uniqueKey = 637665217854786518L;
        /// <summary>
        /// Validating entry point: a null val or valDcl throws ArgumentNullException before the
        /// node exists.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:UsePropertiesWhereAppropriate", Justification = "Internal use constructor for tree transformation tasks.")]
        [ExcludeFromCodeCoverage]
        internal SclExistentialDclVal (SclKeyword val, SclValDcl valDcl) :
            this(MemberValidation(val, valDcl) ? val : null, valDcl, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclKeyword val, SclValDcl valDcl)
        {
            // Checks val before valDcl. For example, with val null and valDcl set, the message
            // names "Val".
            string paramName =
                val == null ? "Val" :
                valDcl == null ? "ValDcl" :
                null;
            if (paramName != null)
                throw new System.ArgumentNullException(paramName, "SclExistentialDclVal must not contain null members.");
            return true;
        }
        /// <summary>
        /// Unchecked constructor, used by deserialization and by the validating overload above; it
        /// chains to the base with 0 instead of a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclExistentialDclVal(SclKeyword val, SclValDcl valDcl, int __filler)
            : base(0)
        {
            this.Val = val;
            this.ValDcl = valDcl;
        }
        /// <summary>
        /// Located variant of the validating constructor; the check runs before the protected
        /// located constructor assigns the fields.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:UsePropertiesWhereAppropriate", Justification = "Internal use constructor for tree transformation tasks.")]
        [ExcludeFromCodeCoverage]
        internal SclExistentialDclVal(SclKeyword val, SclValDcl valDcl, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(val, valDcl) ? val : null, valDcl)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SclExistentialDclVal(ref LocationInfo locationInfo, SclKeyword val, SclValDcl valDcl)
            :base(ref locationInfo, false)
        {
            this.Val = val;
            this.ValDcl = valDcl;
        }
        [ExcludeFromCodeCoverage]
        protected SclExistentialDclVal(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SclExistentialDclVal(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SclExistentialDclVal(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [SuppressMessage("Microsoft.Performance", "CA1811:UsePropertiesWhereAppropriate", Justification = "Internal use constructor for tree transformation tasks.")]
        [ExcludeFromCodeCoverage]
        protected SclExistentialDclVal(PlainAtom node)
            : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SclConstants.ExistentialDclVal; }
        }
        /// <summary>
        /// Slot 0 is Val and slot 1 is ValDcl, the same order the Serializer writes them in; any
        /// other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Val);
                case 1: return slot.Fill(this.ValDcl);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get{ return 2; }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<SclExistentialDclVal, SclExistentialDclVal.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory203());
            }
        }
        /// <summary>
        /// Only ValDcl can be swapped, and Val is always this node's keyword. Passing null keeps
        /// this.ValDcl.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclExistentialDclVal Copy(
            SclValDcl valDcl = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SclEmit.Instance.CreateExistentialDclVal(
                /*Val*/ this.Val,
                /*ValDcl*/ valDcl ?? this.ValDcl);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply before the emitter rebuilds the node.
            return SclEmit.Instance.CreateExistentialDclVal(
                /*Val=*/ ctx.Apply(this.Val),
                /*ValDcl=*/ ctx.Apply(this.ValDcl)
            );
        }
        /// <summary>
        /// Supplies error nodes and builders for SclExistentialDclVal, in the same way Factory202
        /// does for the type form.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory203 : Factory<SclExistentialDclVal, SclExistentialDclVal.Builder>
        {
            protected override SclExistentialDclVal CreateErrorNode(ref LocationInfo location)
            {
                return new SclExistentialDclVal(ref location);
            }
            protected override SclExistentialDclVal CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclExistentialDclVal(text);
            }
            public override SclExistentialDclVal.Builder CreateBuilder(SclExistentialDclVal node)
            {
                return new SclExistentialDclVal.Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclExistentialDclVal>
        {
            public override long Key
            {
                get
                {
                    return SclExistentialDclVal.uniqueKey;
                }
            }
            /// <summary>
            /// Children are written in slot order: Val, then ValDcl.
            /// </summary>
            protected override void WriteChildren(SclExistentialDclVal node, SerializerContext ctx)
            {
                ctx.Write(node.Val);
                ctx.Write(node.ValDcl);
            }
            protected override SclExistentialDclVal CreateObject(SerializerContext ctx)
            {
                // Reads in the order written. A stream holding the declaration first would fail
                // the SclKeyword cast with InvalidCastException.
                return new SclExistentialDclVal((SclKeyword)ctx.Read(), (SclValDcl)ctx.Read(),0);
            }
        }
        /// <summary>
        /// Builder for the value-declaration node. It stores only ValDcl; the keyword comes from
        /// the origin through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclExistentialDclVal>
        {
            private Member<SclValDcl> valDcl;
            [ExcludeFromCodeCoverage]
            public Builder(SclExistentialDclVal origin = null)
                : base(origin)
            {
                if(origin != null)
                {
                    // Starts the member at the origin's declaration, so an untouched builder
                    // rebuilds an equivalent node.
                    this.valDcl.Value = origin.ValDcl;
                }
            }
             ///<inheritdoc/>
            [ExcludeFromCodeCoverage]
            public override int TypeId
            {
                get { return SclConstants.ExistentialDclVal; }
            }
            [ExcludeFromCodeCoverage]
            public SclValDcl ValDcl
            {
                get { return this.valDcl.Value; }
                // Setting null throws ArgumentNullException and leaves the member unchanged.
                set { this.valDcl.SetValue(value ?? throw new System.ArgumentNullException("value", "ValDcl value can't be null."), this); }
            }
            [ExcludeFromCodeCoverage]
            public TBuilder GetValDclBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : SclValDcl
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.valDcl);
            }
            /// <summary>
            /// Shortcut that uses SclValDcl.Factory, so callers need not name the node and builder
            /// types.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public SclValDcl.Builder GetValDclBuilder()
            {
                return this.GetValDclBuilder(SclValDcl.Factory);
            }
            [ExcludeFromCodeCoverage]
            public void SetValDclBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclValDcl
            {
                this.valDcl.SetBuilder(builder, this);
            }
            [ExcludeFromCodeCoverage]
            public MemberProxy<SclValDcl> GetValDclSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.valDcl);
            }
            [ExcludeFromCodeCoverage]
            protected override SclExistentialDclVal BuildImpl()
            {
                // An origin turns building into origin.Copy with the current ValDcl and the
                // builder's copy-tracker token.
                if(this.Origin != null)
                {
                    return this.Origin.Copy(
                        valDcl: this.valDcl.GetValue(),
                        trackerTokenSource: this.CopyTrackerToken);
                }
                try
                {
                    return SclEmit.Instance.ExistentialDclVal(
                        /*valDcl=*/ this.valDcl.GetValue(),
                        /*comments=*/ this.Comments);
                }
                catch(System.ArgumentNullException ex)
                {
                    // Reports the absent ValDcl as the builder's missing-member exception instead
                    // of the emitter's ArgumentNullException.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
    //
    // Node SclCompoundTypeRefinement Definition
    //
    // CompoundTypeRefinement :=  Refinement 
    public class SclCompoundTypeRefinement : SclCompoundType
    {
        /// <summary>
        /// Sole child, at slot 0; SlotCount is 1 to match.
        /// </summary>
        public readonly SclRefinement Refinement;
        public const string NodeName = "CompoundTypeRefinement";
        private static SclCompoundTypeRefinement.Factory201 factory;
        /// <summary>
        /// Serialization key for this node type, returned by its nested Serializer.
        /// </summary>
        private const long uniqueKey = 637641136405147654L;
        /// <summary>
        /// Validating constructor. A null refinement throws before the node is created; otherwise
        /// the refinement is passed through unchanged.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:UsePropertiesWhereAppropriate", Justification = "Internal use constructor for tree transformation tasks.")]
        [ExcludeFromCodeCoverage]
        internal SclCompoundTypeRefinement (SclRefinement refinement) :
            this(MemberValidation(refinement) ? refinement : null, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclRefinement refinement)
        {
            // There is only one member to check, so a failure always names "Refinement".
            string paramName =
                refinement == null ? "Refinement" :
                null;
            if (paramName != null)
                throw new System.ArgumentNullException(paramName, "SclCompoundTypeRefinement must not contain null members.");
            return true;
        }
        /// <summary>
        /// Unchecked constructor, used by CreateObject and by the validating overload above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclCompoundTypeRefinement(SclRefinement refinement, int __filler)
            : base(0)
        {
            this.Refinement = refinement;
        }
        [SuppressMessage("Microsoft.Performance", "CA1811:UsePropertiesWhereAppropriate", Justification = "Internal use constructor for tree transformation tasks.")]
        [ExcludeFromCodeCoverage]
        internal SclCompoundTypeRefinement(SclRefinement refinement, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(refinement) ? refinement : null)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SclCompoundTypeRefinement(ref LocationInfo locationInfo, SclRefinement refinement)
            :base(ref locationInfo, false)
        {
            this.Refinement = refinement;
        }
        [ExcludeFromCodeCoverage]
        protected SclCompoundTypeRefinement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SclCompoundTypeRefinement(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SclCompoundTypeRefinement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [SuppressMessage("Microsoft.Performance", "CA1811:UsePropertiesWhereAppropriate", Justification = "Internal use constructor for tree transformation tasks.")]
        [ExcludeFromCodeCoverage]
        protected SclCompoundTypeRefinement(PlainAtom node)
            : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SclConstants.CompoundTypeRefinement; }
        }
        /// <summary>
        /// Only index 0 is valid here; index 1 throws, though it is valid on the two-child nodes
        /// above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Refinement);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get{ return 1; }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<SclCompoundTypeRefinement, SclCompoundTypeRefinement.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory201());
            }
        }
        /// <summary>
        /// Unlike the other Copy methods, this one reaches inside the child. refineStats goes to
        /// Refinement.Copy along with the token source, and the outer node wraps the refinement
        /// that call returns. A null refineStats is passed on as is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclCompoundTypeRefinement Copy(
            Sequence<SclRefineStat, SclSemi> refineStats = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SclEmit.Instance.CreateCompoundTypeRefinement(
                /*Refinement*/ this.Refinement.Copy(refineStats, trackerTokenSource));
            // The same token source serves both levels: Refinement.Copy receives it, and the outer
            // result is tracked against this node.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds around whatever the replacer context returns for the refinement.
            return SclEmit.Instance.CreateCompoundTypeRefinement(
                /*Refinement=*/ ctx.Apply(this.Refinement)
            );
        }
        [ExcludeFromCodeCoverage]
        private class Factory201 : Factory<SclCompoundTypeRefinement, SclCompoundTypeRefinement.Builder>
        {
            protected override SclCompoundTypeRefinement CreateErrorNode(ref LocationInfo location)
            {
                return new SclCompoundTypeRefinement(ref location);
            }
            protected override SclCompoundTypeRefinement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclCompoundTypeRefinement(text);
            }
            public override SclCompoundTypeRefinement.Builder CreateBuilder(SclCompoundTypeRefinement node)
            {
                return new SclCompoundTypeRefinement.Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclCompoundTypeRefinement>
        {
            public override long Key
            {
                get
                {
                    return SclCompoundTypeRefinement.uniqueKey;
                }
            }
            /// <summary>
            /// Writes the single child; CreateObject reads exactly one object back and casts it to
            /// SclRefinement.
            /// </summary>
            protected override void WriteChildren(SclCompoundTypeRefinement node, SerializerContext ctx)
            {
                ctx.Write(node.Refinement);
            }
            protected override SclCompoundTypeRefinement CreateObject(SerializerContext ctx)
            {
                return new SclCompoundTypeRefinement((SclRefinement)ctx.Read(),0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclCompoundTypeRefinement>
        {
            /// <summary>
            /// Storage for the refinement, holding either a value or a nested builder. BuildImpl
            /// prefers the nested builder.
            /// </summary>
            private Member<SclRefinement> refinement;
            [ExcludeFromCodeCoverage]
            public Builder(SclCompoundTypeRefinement origin = null)
                : base(origin)
            {
                if(origin != null)
                {
                    // Seeds the member from the origin, so an untouched builder reproduces the
                    // origin's refinement.
                    this.refinement.Value = origin.Refinement;
                }
            }
             ///<inheritdoc/>
            [ExcludeFromCodeCoverage]
            public override int TypeId
            {
                get { return SclConstants.CompoundTypeRefinement; }
            }
            [ExcludeFromCodeCoverage]
            public SclRefinement Refinement
            {
                get { return this.refinement.Value; }
                // Null is rejected by the throw expression before SetValue runs.
                set { this.refinement.SetValue(value ?? throw new System.ArgumentNullException("value", "Refinement value can't be null."), this); }
            }
            [ExcludeFromCodeCoverage]
            public TBuilder GetRefinementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : SclRefinement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.refinement);
            }
            /// <summary>
            /// Shortcut that uses SclRefinement.Factory as the builder factory.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public SclRefinement.Builder GetRefinementBuilder()
            {
                return this.GetRefinementBuilder(SclRefinement.Factory);
            }
            [ExcludeFromCodeCoverage]
            public void SetRefinementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclRefinement
            {
                this.refinement.SetBuilder(builder, this);
            }
            /// <summary>
            /// The proxy gets a ref to this builder's own refinement field through a non-capturing
            /// static lambda.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<SclRefinement> GetRefinementSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.refinement);
            }
            [ExcludeFromCodeCoverage]
            protected override SclCompoundTypeRefinement BuildImpl()
            {
                // Nothing goes through Copy; with an origin the built node is tracked as its copy.
                // A nested builder's result wins over the stored Value, and a missing refinement
                // becomes the missing-member exception.
                SclCompoundTypeRefinement result;
                try
                {
                    result = SclEmit.Instance.CompoundTypeRefinement(
                        /*refinement=*/ this.refinement.Builder?.Build() ?? this.refinement.Value);
                }
                catch(System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
                // Tracking happens only after the emitter has succeeded, so a failed build records
                // no copy.
                if(this.Origin != null)
                {
                    this.Origin.TrackCopy(result, this.CopyTrackerToken);
                }
                return result;
            }
        }
    }
}
