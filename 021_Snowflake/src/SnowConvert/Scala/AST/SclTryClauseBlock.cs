/*
 * Defines the syntax-tree node for a try clause written as a braced block, with its opening brace,
 * block and closing brace as three ordered slots. Nodes come from validating constructors, are
 * rebuilt by Copy and Replace through SclEmit, are restored by the nested Serializer and are
 * edited through the nested Builder. The Builder can change only the block. The slot order 0
 * Lbrace, 1 Block, 2 Rbrace is shared by GetSlot, the serializer's write and read order, and
 * Replace, so a change to the members must be made in all of them together.
 */
namespace Snowflake.SnowConvert.Scala.AST;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

public class SclTryClauseBlock: SclTryClause
{
    /// <summary>
    /// Name of this node type.
    /// </summary>
    public new const string NodeName = "TryClauseBlock";

    /// <summary>
    /// Gets the Lbrace slot.
    /// </summary>
    public readonly SclPunctuator Lbrace;
    /// <summary>
    /// Gets the Block slot.
    /// </summary>
    public readonly SclBlock Block;
    /// <summary>
    /// Gets the Rbrace slot.
    /// </summary>
    public readonly SclPunctuator Rbrace;

    /// <summary>
    /// Initializes a new instance of the <see cref="SclTryClauseBlock"/> class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclTryClauseBlock(SclPunctuator lbrace, SclBlock block, SclPunctuator rbrace)
        : this(MemberValidation(lbrace, block, rbrace) ? lbrace : null, block, rbrace, 0)
    {}

    /// <summary>
    /// This runs inside the constructor initializer, before any base constructor, because a
    /// this(...) call cannot be preceded by statements. It either throws or returns true, so the
    /// ternary always forwards lbrace unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclPunctuator lbrace, SclBlock block, SclPunctuator rbrace)
    {
        // Members are checked in slot order and only the first null is reported. For example, with
        // lbrace present and both block and rbrace null, the exception names "Block".
        string paramName = lbrace == null ? "Lbrace" :
                          block == null ? "Block" :
                          rbrace == null ? "Rbrace" : null;
        if (paramName != null)
        {
            throw new System.ArgumentNullException(paramName, "SclTryClauseBlock must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// This is the unchecked constructor, reached after validation and also called directly by the
    /// serializer. The int parameter only separates its signature from the validating overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclTryClauseBlock(SclPunctuator lbrace, SclBlock block, SclPunctuator rbrace, int __filler)
        : base(0)
    {
        Lbrace = lbrace;
        Block = block;
        Rbrace = rbrace;
    }

    [ExcludeFromCodeCoverage]
    internal SclTryClauseBlock(SclPunctuator lbrace, SclBlock block, SclPunctuator rbrace, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(lbrace, block, rbrace) ? lbrace : null, block, rbrace)
    {}

    [ExcludeFromCodeCoverage]
    protected SclTryClauseBlock(ref LocationInfo locationInfo, SclPunctuator lbrace, SclBlock block, SclPunctuator rbrace)
        : base(ref locationInfo, false)
    {
        Lbrace = lbrace;
        Block = block;
        Rbrace = rbrace;
    }

    [ExcludeFromCodeCoverage]
    protected SclTryClauseBlock(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    { }

    [ExcludeFromCodeCoverage]
    protected internal SclTryClauseBlock(Sequence<PlainAtom> text)
        : base(text)
    {}

    [ExcludeFromCodeCoverage]
    protected internal SclTryClauseBlock(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {}

    [ExcludeFromCodeCoverage]
    protected SclTryClauseBlock(PlainAtom node)
        : base(node)
    {}

    [ExcludeFromCodeCoverage]
    protected override int AstType => SclConstants.TryClauseBlock;

    /// <summary>
    /// The index must be 0 to 2 and must agree with SlotCount; 3 or any other value throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) => index switch
    {
        0 => slot.Fill(Lbrace),
        1 => slot.Fill(Block),
        2 => slot.Fill(Rbrace),
        _ => throw new System.ArgumentException("Index out of bounds")
    };

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    private static Factory121 factory;

    /// <summary>
    /// The factory is created on first access and cached in the static field, so later calls return
    /// the same instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SclTryClauseBlock, Builder> Factory =>
        factory ?? (factory = new Factory121());

    [ExcludeFromCodeCoverage]
    public SclTryClauseBlock Copy(SclBlock block = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // The braces are taken from this node and only the block can be replaced; a null block
        // argument keeps the current Block.
        var copy = SclEmit.Instance.CreateTryClauseBlock(Lbrace, block ?? Block, Rbrace);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Every child is passed through the context in slot order, and a new node is emitted from the
    /// results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
         SclEmit.Instance.CreateTryClauseBlock(ctx.Apply(Lbrace), ctx.Apply(Block), ctx.Apply(Rbrace));

    [ExcludeFromCodeCoverage]
    class Factory121 : Factory<SclTryClauseBlock, Builder>
    {
        protected override SclTryClauseBlock CreateErrorNode(ref LocationInfo location) =>
            new(ref location);

        protected override SclTryClauseBlock CreateErrorNode(Sequence<PlainAtom> text) =>
            new(text);

        public override Builder CreateBuilder(SclTryClauseBlock node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SclTryClauseBlock>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(SclTryClauseBlock node, SerializerContext ctx)
        {
            // Children are written in slot order, and CreateObject must read them back in the same
            // order with the same casts. It goes through the filler constructor, so deserialized
            // members are not null-checked.
            ctx.Write(node.Lbrace);
            ctx.Write(node.Block);
            ctx.Write(node.Rbrace);
        }

        protected override SclTryClauseBlock CreateObject(SerializerContext ctx)
        {
            return new SclTryClauseBlock(
                (SclPunctuator)ctx.Read(),
                (SclBlock)ctx.Read(),
                (SclPunctuator)ctx.Read(),
                0
            );
        }
    }

    const long uniqueKey = 637648331226721942L;

    /// <summary>
    /// Builder class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<SclTryClauseBlock>
    {
        /// <summary>
        /// Holds either a finished block or a child builder for one; the braces have no member in
        /// this builder.
        /// </summary>
        private Member<SclBlock> block;
        public Builder(SclTryClauseBlock origin = null) : base(origin)
        {
            if (origin != null)
            {
                block.Value = origin.Block;
            }
        }

        public override int TypeId => SclConstants.TryClauseBlock;

        public SclBlock Block
        {
            get => block.Value;
            // Null is rejected here; a block that was never set is left to the
            // ArgumentNullException handling in BuildImpl.
            set => block.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Block value can't be null."), this);
        }

        public TBuilder GetBlockBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclBlock
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder<SclBlock, TNode, TBuilder>(factory, ref block);
        }

        public SclBlock.Builder GetBlockBuilder() =>
            GetBlockBuilder<SclBlock, SclBlock.Builder>(SclBlock.Factory);
        public void SetBlockBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SclBlock
        {
            block.SetBuilder(builder, this);
        }

        public MemberProxy<SclBlock> GetBlockSlot()
        {
            // The static lambda returns a reference to the builder's own field, so the proxy reads
            // and writes the member in place without capturing this builder.
            return CreateMemberProxy(this, static builder => ref builder.block);
        }

        protected override SclTryClauseBlock BuildImpl()
        {
            if (Origin != null)
            {
                // A child builder, if one was set, is built and takes precedence over the stored
                // value. With an origin, Copy keeps the origin's braces and records the copy under
                // CopyTrackerToken.
                return Origin.Copy(((IBuilder<SclBlock>)block.Builder)?.Build() ?? block.Value, CopyTrackerToken);
            }
            // Without an origin, the node comes from SclEmit with the builder's comments, and a
            // null-argument failure is rethrown as a missing-member exception.
            try { return SclEmit.Instance.TryClauseBlock(((IBuilder<SclBlock>)block.Builder)?.Build() ?? block.Value, Comments); }
            catch (System.ArgumentNullException e) { throw GetMissingMemberException(e); }
        }
    }
}
