/*
 * Defines a Scala syntax tree node that holds an optional implicit keyword and an identifier.
 * These come ahead of the colon, compound type, right arrow and block that it passes to its base
 * class. Nodes come from the validating internal constructors, the deserializer, the error-node
 * factory, or the nested Builder, which either copies an origin node or emits a new one through
 * SclEmit. Copy and Replace build a new node through SclEmit rather than changing this one, and
 * the node's own fields are readonly. GetSlot and the serializer visit the six members in the same
 * order: Implicit, Id, Colon, CompoundType, RightArrow, Block.
 */
using The = Snowflake.SnowConvert.Scala.AST.SclConstants;
using Atom = Zenletia.Common.AST.Atom;
using Node = Zenletia.Common.AST.Compound;
using ArgumentException = System.ArgumentException;
using ArgumentNullException = System.ArgumentNullException;
using ExportAttribute = System.ComponentModel.Composition.ExportAttribute;
using ExcludeFromCodeCoverageAttribute = System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute;
using ISerializerDelegate = Zenletia.Common.Serialization.ISerializerDelegate;
using SerializerContext = Zenletia.Common.Serialization.SerializerContext;

namespace Snowflake.SnowConvert.Scala.AST
{
    using AST = Zenletia.Common.AST;

    /// <summary>
    /// Extends the base node, which holds Colon, CompoundType, RightArrow and Block, with the
    /// leading Implicit and Id members.
    /// </summary>
    public class SclResultExprBlockCompoundTypeId : SclResultExprBlockCompoundType
    {
        public const string NodeName = "ResultExprBlockCompoundTypeId";

        /// <summary>
        /// Created on the first read of the Factory property and reused after that.
        /// </summary>
        private static Factory154 factory;
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 637666250970201434L;

        [AST.Compound.FirstAttribute]
        public readonly AST.Option<SclKeyword> Implicit;
        /// <summary>
        /// Orders Id directly after Implicit among the compound's members.
        /// </summary>
        [Node.After("Implicit")]
        public readonly SclIdent Id;

        /// <summary>
        /// Checks the required members in declaration order and reports only the first null one by
        /// name, so a node missing both Id and Block throws for "Id". Implicit is not checked
        /// because an empty Option is a valid value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclIdent id, SclPunctuator colon, SclCompoundType compoundType, SclOperator rightArrow, SclBlock block)
        {
           string failedMember = null;

           if (id == null)
           {
              failedMember = "Id";
           }
           else if (colon == null)
           {
              failedMember = "Colon";
           }
           else if (compoundType == null)
           {
              failedMember = "CompoundType";
           }
           else if (rightArrow == null)
           {
              failedMember = "RightArrow";
           }
           else if (block == null)
           {
              failedMember = "Block";
           }

           if (failedMember != null)
           {
              throw new ArgumentNullException(failedMember, "SclResultExprBlockCompoundTypeId must not contain null members.");
           }

           // Returns true so that the constructor initializers can call it inside a ternary before
           // chaining to the storing constructor.
           return true;
        }

        /// <summary>
        /// Stores the members without validation, and the int parameter only keeps this signature
        /// apart from the validating internal one. The deserializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclResultExprBlockCompoundTypeId(AST.Option<SclKeyword> implicit_, SclIdent id, SclPunctuator colon, SclCompoundType compoundType, SclOperator rightArrow, SclBlock block, int __filler)
            :base(colon, compoundType, rightArrow, block, 0)
        {
           Implicit = implicit_;
           Id = id;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclResultExprBlockCompoundTypeId(AST.Option<SclKeyword> implicit_, SclIdent id, SclPunctuator colon, SclCompoundType compoundType, SclOperator rightArrow, SclBlock block)
            : this(implicit_, MemberValidation(id, colon, compoundType, rightArrow, block) ? id : default, colon, compoundType, rightArrow, block, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclResultExprBlockCompoundTypeId(AST.Option<SclKeyword> implicit_, SclIdent id, SclPunctuator colon, SclCompoundType compoundType, SclOperator rightArrow, SclBlock block, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, implicit_, MemberValidation(id, colon, compoundType, rightArrow, block) ? id : default, colon, compoundType, rightArrow, block)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclResultExprBlockCompoundTypeId(ref AST.LocationInfo locationInfo, AST.Option<SclKeyword> implicit_, SclIdent id, SclPunctuator colon, SclCompoundType compoundType, SclOperator rightArrow, SclBlock block)
            :base(ref locationInfo, colon, compoundType, rightArrow, block)
        {
           Implicit = implicit_;
           Id = id;
        }

        [ExcludeFromCodeCoverage]
        protected SclResultExprBlockCompoundTypeId(ref AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclResultExprBlockCompoundTypeId(AST.Sequence<AST.PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclResultExprBlockCompoundTypeId(ref AST.LocationInfo locationInfo)
            : base(ref locationInfo, isError:true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclResultExprBlockCompoundTypeId(AST.PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => The.ResultExprBlockCompoundTypeId;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref AST.Slot slot)
        {
            // Index order must match WriteChildren and SlotCount, and any index outside 0 to 5
            // throws.
            switch (index)
            {
                // Implicit fills the slot through the Option itself, so an empty Option is handled
                // there rather than cast to an Atom.
                case  0: return Implicit.Fill(ref slot);
                case  1: return slot.Fill((Atom)Id);
                case  2: return slot.Fill((Atom)Colon);
                case  3: return slot.Fill((AST.ICompound)CompoundType);
                case  4: return slot.Fill((Atom)RightArrow);
                case  5: return slot.Fill((AST.ICompound)Block);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        /// <summary>
        /// Built on the first read and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static AST.Factory<SclResultExprBlockCompoundTypeId, SclResultExprBlockCompoundTypeId.Builder> Factory { get { return factory ?? (factory = new Factory154()); } }

        [ExcludeFromCodeCoverage]
        private class Factory154 : AST.Factory<SclResultExprBlockCompoundTypeId, SclResultExprBlockCompoundTypeId.Builder>
        {
            protected override SclResultExprBlockCompoundTypeId CreateErrorNode(ref AST.LocationInfo location)
            {
                return new SclResultExprBlockCompoundTypeId(ref location);
            }
            protected override SclResultExprBlockCompoundTypeId CreateErrorNode(AST.Sequence<AST.PlainAtom> text)
            {
                return new SclResultExprBlockCompoundTypeId(text);
            }
            public override SclResultExprBlockCompoundTypeId.Builder CreateBuilder(SclResultExprBlockCompoundTypeId node)
            {
                return new SclResultExprBlockCompoundTypeId.Builder(node);
            }
        }

        /// <summary>
        /// Passes null for implicit and id, which Copy reads as keep the current values, so only
        /// the base-level members change.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SclResultExprBlockCompoundType CopyResultExprBlockCompoundType(SclCompoundType compoundType, SclBlock block, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource) { return Copy(null, null, compoundType, block, trackerTokenSource); }
        [ExcludeFromCodeCoverage]
        protected override SclResultExprBlock CopyResultExprBlock(SclBlock block, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource) { return Copy(null, null, null, block, trackerTokenSource); }

        [ExcludeFromCodeCoverage]
        public SclResultExprBlockCompoundTypeId Copy(bool? @implicit = null, SclIdent id = null, SclCompoundType compoundType = null, SclBlock block = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SclEmit.Instance.CreateResultExprBlockCompoundTypeId(@implicit == null ? Implicit : (@implicit == true ? (AST.Option<SclKeyword>)(SclKeyword)Keyword.Implicit : (AST.Option<SclKeyword>)AST.Option.Empty), id == null ? Id : id, Colon, compoundType ?? CompoundType, RightArrow, block ?? Block);
            // Records the copy against the tracker token source given to this call.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Passes every member, including the Option, through the replacer context and builds a
            // new node from the results.
            return SclEmit.Instance.CreateResultExprBlockCompoundTypeId(ctx.Apply<SclKeyword>(Implicit), ctx.Apply<SclIdent>(Id), ctx.Apply<SclPunctuator>(Colon), ctx.Apply<SclCompoundType>(CompoundType), ctx.Apply<SclOperator>(RightArrow), ctx.Apply<SclBlock>(Block));
        }

        [ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : AST.Compound.CompoundSerializer<SclResultExprBlockCompoundTypeId>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(SclResultExprBlockCompoundTypeId node, SerializerContext ctx)
            {
                // Writes in the same order that CreateObject reads back; changing one order
                // without the other would misread every later member.
                node.Implicit.Serialize(ctx);
                ctx.Write(node.Id);
                ctx.Write(node.Colon);
                ctx.Write(node.CompoundType);
                ctx.Write(node.RightArrow);
                ctx.Write(node.Block);
            }
            protected override SclResultExprBlockCompoundTypeId CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so members are restored exactly as read
                // without null checks.
                return new SclResultExprBlockCompoundTypeId(AST.Option<SclKeyword>.Read(ctx), (SclIdent)ctx.Read(), (SclPunctuator)ctx.Read(), (SclCompoundType)ctx.Read(), (SclOperator)ctx.Read(), (SclBlock)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : AST.CompoundBuilder<SclResultExprBlockCompoundTypeId>
        {
            /// <summary>
            /// Null means unset; with an origin, Copy then keeps the origin's Implicit value.
            /// </summary>
            private bool? implicit_;
            private SclIdent id;
            private AST.BaseBuilder.Member<SclCompoundType> compoundType;
            private AST.BaseBuilder.Member<SclBlock> block;
    
            public Builder(SclResultExprBlockCompoundTypeId origin = null)
                : base(origin)
            {
                // Starting from an origin copies its members into the builder, so setting one
                // member and building changes only that member.
                if (origin != null)
                {
                    if (origin.Implicit.HasValue)
                    {
                        // Set only when the origin has the keyword, so the stored value is then
                        // always true; otherwise it stays null.
                        this.implicit_ = new bool?(origin.Implicit.HasValue);
                    }
                    this.id = origin.Id;
                    this.compoundType.Value = origin.CompoundType;
                    this.block.Value = origin.Block;
                }
            }
    
            public override int TypeId => The.ResultExprBlockCompoundTypeId;
    
            public bool? Implicit
            {
                get { return this.implicit_; }
                set
                {
                    this.implicit_ = value;
                    this.SetModified();
                }
            }
    
            public SclIdent Id
            {
                get { return this.id; }
                set
                {
                    // Null is rejected only without an origin, because with an origin a null Id
                    // makes Copy keep the origin's Id.
                    if (Origin == null && value == null) throw new ArgumentNullException(nameof(value), "Id value can't be null.");
                    this.id = value;
                    this.SetModified();
                }
            }
    
            public SclCompoundType CompoundType
            {
                get { return this.compoundType.Value; }
                // Also stores this builder as the member's owner in SetValue, so the change is
                // tracked.
                set { this.compoundType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "CompoundType value can't be null."), this); }
            }
    
            public TBuilder GetCompoundTypeBuilder<TNode, TBuilder>(AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclCompoundType
                where TBuilder : AST.BaseBuilder, AST.IAstBuilder<TNode>
            {
                // Gets a child builder for CompoundType from the factory, working on the stored
                // member through the reference.
                return ((AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclCompoundType, TNode, TBuilder>(factory, ref this.compoundType);
            }
    
            public void SetCompoundTypeBuilder<TNode>(AST.IAstBuilder<TNode> builder)
                where TNode : SclCompoundType
            {
                this.compoundType.SetBuilder(builder, this);
            }
    
            public AST.MemberProxy<SclCompoundType> GetCompoundTypeSlot()
            {
                // The member is taken through a ref-returning lambda, so the proxy reads and
                // writes this builder's field itself rather than a copy.
                return CreateMemberProxy<Builder, SclCompoundType>(this, (Builder builder) => ref builder.compoundType);
            }
    
            public SclBlock Block
            {
                get { return this.block.Value; }
                set { this.block.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Block value can't be null."), this); }
            }
    
            public TBuilder GetBlockBuilder<TNode, TBuilder>(AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclBlock
                where TBuilder : AST.BaseBuilder, AST.IAstBuilder<TNode>
            {
                return ((AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SclBlock, TNode, TBuilder>(factory, ref this.block);
            }
    
            public SclBlock.Builder GetBlockBuilder()
            {
                // Uses the plain block factory, for a block that needs no more specific subtype.
                return this.GetBlockBuilder<SclBlock, SclBlock.Builder>(SclBlock.Factory);
            }
    
            public void SetBlockBuilder<TNode>(AST.IAstBuilder<TNode> builder)
                where TNode : SclBlock
            {
                this.block.SetBuilder(builder, this);
            }
    
            public AST.MemberProxy<SclBlock> GetBlockSlot()
            {
                return CreateMemberProxy<Builder, SclBlock>(this, (Builder builder) => ref builder.block);
            }
    
            /// <summary>
            /// A pending block builder takes precedence and is built here; otherwise the stored
            /// block value is used.
            /// </summary>
            protected override SclResultExprBlockCompoundTypeId BuildImpl()
            {
                if (Origin != null)
                {
                    // Rebuilds from the origin through Copy and passes this builder's copy tracker
                    // token, so the result is recorded as a copy.
                    return Origin.Copy(this.implicit_, this.id, this.compoundType.GetValue(), block: ((AST.IBuilder<SclBlock>)this.block.Builder)?.Build() ?? block.Value, CopyTrackerToken);
                }
    
                try
                {
                    return SclEmit.Instance.ResultExprBlockCompoundTypeId(this.id, this.compoundType.GetValue(), this.implicit_, block: ((AST.IBuilder<SclBlock>)this.block.Builder)?.Build() ?? block.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null required member from SclEmit is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
