/*
 * Defines the syntax-tree node for a braced block inside an interpolation: a left brace, a block
 * and a right brace, held in read-only fields and exposed to tree walkers as three ordered slots.
 * The internal constructors reject null children before chaining to protected constructors that
 * only assign, while the serializer and error-recovery paths skip that check. Copies and
 * replacements are rebuilt through SclEmit.Instance. The nested Builder lets a caller change only
 * the block, either directly or through a nested block builder, and BuildImpl then copies the
 * origin node or emits a new one.
 */
using System;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST
{
    // Element: InterpolatedBlock
    /**!
     <summary>
      Represents a node for 'InterpolatedBlock' construction.
     </summary>
     <remarks>
       Production:  Lbrace Block Rbrace
     </remarks>
    !**/
    [ExcludeFromCodeCoverage]
    public class SclInterpolatedBlock:SclInterpolationItem
    {
        /// <summary>
        /// Name of the grammar element this node stands for, kept as a constant so it can be read
        /// without an instance.
        /// </summary>
        public const string NodeName = @"InterpolatedBlock";
        // Class members.
        public readonly SclPunctuator Lbrace;
        /// <summary>
        /// Of the three children, only Block can be overridden in Copy and edited through the
        /// Builder; both braces always come from the existing node.
        /// </summary>
        public readonly SclBlock Block;
        public readonly SclPunctuator Rbrace;

        /// <summary>
        /// Always returns the fixed text "{ }", whatever the block contains, so the literal form
        /// never shows the inner code.
        /// </summary>
        public override string GetLiteralExpression()
        {
            return "{ }";
        }
    
        #region Constructors
    
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null child throws before
        /// any base constructor runs; it returns true or throws, so the ternary always passes
        /// lbrace on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclInterpolatedBlock(SclPunctuator lbrace, SclBlock block, SclPunctuator rbrace)
            :this(MemberValidation(lbrace, block, rbrace)? lbrace : default(SclPunctuator), block, rbrace, 0)
        {}
    
        /// <summary>
        /// Checks the children in source order and names only the first null one: with block and
        /// rbrace both null, the exception names "Block".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclPunctuator lbrace, SclBlock block, SclPunctuator rbrace)
        {
            var nullParameter = default(string);
            if(lbrace == null) nullParameter = "Lbrace";
            else if(block == null) nullParameter = "Block";
            else if(rbrace == null) nullParameter = "Rbrace";
            if(nullParameter != null) throw new System.ArgumentNullException(nullParameter, "SclInterpolatedBlock must not contain null members.");
            return true;
        }
    
        /// <summary>
        /// Assigns without validating; the unused int only gives this overload a signature distinct
        /// from the internal one, and the serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclInterpolatedBlock(SclPunctuator lbrace, SclBlock block, SclPunctuator rbrace, int __filler)
            :base(0)
            
        {
            Lbrace = lbrace;
            Block = block;
            Rbrace = rbrace;
        }
    
        #endregion // Constructors
    
        #region Factory methods
    
        /// <summary>
        /// Same null check as the plain internal constructor, but the node is also given source
        /// location information and marked as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclInterpolatedBlock(SclPunctuator lbrace, SclBlock block, SclPunctuator rbrace, ref LocationInfo locationInfo)
            :this(ref locationInfo, MemberValidation(lbrace, block, rbrace)? lbrace : default(SclPunctuator), block, rbrace)
        {}
    
        [ExcludeFromCodeCoverage]
        protected SclInterpolatedBlock(ref LocationInfo locationInfo, SclPunctuator lbrace, SclBlock block, SclPunctuator rbrace)
            :base(ref locationInfo, false)
        {
            Lbrace = lbrace;
            Block = block;
            Rbrace = rbrace;
        }
    
        /// <summary>
        /// Lets derived types pick the error flag themselves; no children are assigned, so all
        /// three fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclInterpolatedBlock(ref LocationInfo locationInfo, bool isError)
            :base(ref locationInfo, isError)
        {}
    
        #endregion
    
        #region Error recovery constructors
    
        /// <summary>
        /// Builds an error-recovery node from raw text; the brace and block fields are left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclInterpolatedBlock(Sequence<PlainAtom> text)
            :base(text)
        {}
    
        // This constructor is used for error reporting:
        [ExcludeFromCodeCoverage]
        protected internal SclInterpolatedBlock(ref LocationInfo locationInfo)
            :base(ref locationInfo, true)
        {}
    
        // This constructor is used by InplaceParser().GrabNode()
        [ExcludeFromCodeCoverage]
        protected SclInterpolatedBlock(PlainAtom node)
            : base(node)
        {}
    
        #endregion
    
        #region Explicit AST node contract implementation
    
        /// <summary>
        /// Type identifier that generic tree code uses to tell this node apart; the Builder's
        /// TypeId returns the same constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SclConstants.InterpolatedBlock; }
        }


        /// <summary>
        /// Slots follow source order: 0 is the left brace, 1 the block, 2 the right brace. Any
        /// other index throws, so walkers must stay below SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lbrace);
                case 1: return slot.Fill(Block);
                case 2: return slot.Fill(Rbrace);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot; a mismatch would make walkers skip children
        /// or hit the out-of-bounds exception.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        #endregion
        // Instance creation and other static AST operations.
        #region AST Factory

        private static Factory183 factory;
        /// <summary>
        /// Created on first access and cached in the static field, so later calls return the same
        /// factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SclInterpolatedBlock, SclInterpolatedBlock.Builder> Factory
        { get { return factory ?? (factory = new Factory183()); } }

        /// <summary>
        /// Routes the generic factory's error-node requests to the two error-recovery constructors,
        /// and builder requests to a Builder seeded from the given node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory183:Factory<SclInterpolatedBlock, SclInterpolatedBlock.Builder>
        {
            protected override SclInterpolatedBlock CreateErrorNode(ref LocationInfo location)
            {
                return new SclInterpolatedBlock(ref location);
            }

            protected override SclInterpolatedBlock CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclInterpolatedBlock(text);
            }

            public override SclInterpolatedBlock.Builder CreateBuilder(SclInterpolatedBlock node)
            {
                return new SclInterpolatedBlock.Builder(node);
            }
        }

        /// <summary>
        /// A null block keeps the current Block; for example, Copy() rebuilds the node with the
        /// same three children, while Copy(b) keeps both braces and uses b. The copy is then
        /// recorded through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclInterpolatedBlock Copy(SclBlock block = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SclInterpolatedBlock copy = SclEmit.Instance.CreateInterpolatedBlock(Lbrace, block ?? Block, Rbrace);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion

        #region Replace members implementation
        /// <summary>
        /// Runs the replacer over each of the three children and emits a new node from the results,
        /// so a replacement can reach the braces as well as the block.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateInterpolatedBlock(ctx.Apply(this.Lbrace), ctx.Apply(this.Block), ctx.Apply(this.Rbrace));
        }
        #endregion //Replace members implementation

        /// <summary>
        /// Serialization key returned by Serializer.Key, which ties serialized data back to this
        /// node type.
        /// </summary>
        internal static readonly long uniqueKey = 637904595783703469L;

        // This serializer is automatically registered using Reflection
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclInterpolatedBlock>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Children are written in slot order; CreateObject reads them back in that same order,
            /// so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(SclInterpolatedBlock node, SerializerContext ctx)
            {
                ctx.Write(node.Lbrace);
                ctx.Write(node.Block);
                ctx.Write(node.Rbrace);
            }

            /// <summary>
            /// Casts each read value to the expected child type and uses the non-validating
            /// constructor, so null children in the stream are not rejected here.
            /// </summary>
            protected override SclInterpolatedBlock CreateObject(SerializerContext ctx)
            {
                return new SclInterpolatedBlock(
                    (SclPunctuator)ctx.Read(),
                    (SclBlock)ctx.Read(),
                    (SclPunctuator)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Holds only the block as a backing member, which can carry either a finished node or a
        /// nested builder; the braces cannot be set here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder:CompoundBuilder<SclInterpolatedBlock>
        {
            // Backing members.
            BaseBuilder.Member<SclBlock> block;
            /// <summary>
            /// With an origin, the block starts as the origin's Block, so a build with no edits
            /// reproduces the original children.
            /// </summary>
            public Builder(SclInterpolatedBlock origin = null)
                : base(origin)
            {
                if(origin != null)
                {
                    this.block.Value = origin.Block;
                }
            }

            public override int TypeId { get { return SclConstants.InterpolatedBlock; } }

            public SclBlock Block
            {
                get { return (SclBlock)this.block.Value; }
                // Rejects null whether or not an origin exists, so the block can never be cleared
                // through this setter.
                set
                {
                    this.block.SetValue(value ?? throw new ArgumentNullException("value", "Block value can't be null."), this);
                }
            }

            /// <summary>
            /// Obtains a builder of the requested type for the block slot through the base builder,
            /// storing it in the backing member so later edits flow into BuildImpl.
            /// </summary>
            public TBuilder GetBlockBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode:SclBlock
                where TBuilder:BaseBuilder, IAstBuilder<TNode>
            { return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclBlock, TNode, TBuilder>(factory, ref this.block); }

            /// <summary>
            /// Convenience overload that uses SclBlock's own factory.
            /// </summary>
            public SclBlock.Builder GetBlockBuilder()
            { return this.GetBlockBuilder(SclBlock.Factory); }

            /// <summary>
            /// Attaches an existing block builder; BuildImpl builds it and prefers its result over
            /// the stored Block.
            /// </summary>
            public void SetBlockBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode:SclBlock
            { this.block.SetBuilder(builder, this); }

            /// <summary>
            /// Exposes the block backing member by reference through a proxy, so generic code can
            /// read or replace it without the typed accessors.
            /// </summary>
            public MemberProxy<SclBlock> GetBlockSlot()
            { return CreateMemberProxy(this, b => ref b.block); }

            /// <summary>
            /// The nested block builder, when present, wins over the stored Block. Without an
            /// origin the node is emitted with the builder's Comments, and a missing-member
            /// ArgumentNullException is rethrown as the builder's own missing-member exception.
            /// </summary>
            protected override SclInterpolatedBlock BuildImpl()
            {
                // With an origin the result is a copy that keeps the origin's braces; Comments are
                // not passed on this path.
                if (this.Origin != null) return this.Origin.Copy(this.block.Builder?.Build() ?? this.Block, this.CopyTrackerToken);
                try
                {
                    return SclEmit.Instance.InterpolatedBlock(
                        this.block.Builder?.Build() ?? this.Block,
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
    // class SclInterpolatedBlock
}
