/*
 * Represents a Scala function definition whose body is braced: a signature, an opening brace, an
 * optional block and a closing brace. Name and parameter queries are delegated to the signature.
 * Nodes are created through validating constructors, rebuilt through Copy or Replace, walked slot
 * by slot in member order, and persisted by a nested serializer that writes and reads the four
 * members in one fixed order. The nested Builder edits the signature and block of an existing node
 * or assembles a new one.
 */
using System.Diagnostics.CodeAnalysis;

using Microsoft.VisualBasic.CompilerServices;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Scala.AST;
public class SclFunDefBlock : SclFunDef
{
    /// <summary>
    /// Never null on nodes from the validating constructors; the error-node constructors leave all
    /// four members unset.
    /// </summary>
    public readonly SclFunSig FunSig;
    public readonly SclPunctuator Lbrace;
    /// <summary>
    /// An Option because the body may be absent, which is why validation and the Builder setter let
    /// it through while the other three members are required.
    /// </summary>
    public readonly Zenletia.Common.AST.Option<SclBlock> Block;
    public readonly SclPunctuator Rbrace;

    public const string NodeName = "FunDefBlock";

    public override string GetName()
    {
        return FunSig.GetName();
    }

    public override int GetParamListCount()
    {
        return FunSig.GetParamListCount();
    }

    public override string[] GetParamTypes()
    {
        return FunSig.GetParamTypes();
    }

    /// <summary>
    /// Validation runs as an argument of the chained constructor call, so a missing member throws
    /// before the base constructor runs; the conditional always yields funSig because
    /// MemberValidation either returns true or throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclFunDefBlock(SclFunSig funSig, SclPunctuator lbrace, Zenletia.Common.AST.Option<SclBlock> block, SclPunctuator rbrace)
        : this(MemberValidation(funSig, lbrace, rbrace) ? funSig : null, lbrace, block, rbrace, 0)
    { }
     
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclFunSig funSig, SclPunctuator lbrace, SclPunctuator rbrace)
    {
        // Members are checked in the order FunSig, Lbrace, Rbrace, and the first null one names
        // the exception's parameter; with both braces missing, the name is Lbrace.
        var error = 
           funSig is null ? "FunSig"
         : lbrace is null ? "Lbrace"
         : rbrace is null ? "Rbrace"
         : null;
        if (error is not null)
        {
            throw new System.ArgumentNullException(error, "SclFunDefBlock must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Assigns members without validation; the serializer uses this path when rebuilding a node
    /// from stored data.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclFunDefBlock(SclFunSig funSig, SclPunctuator lbrace, Zenletia.Common.AST.Option<SclBlock> block, SclPunctuator rbrace, int __filler) : base(0)
    {
        this.FunSig = funSig;
        this.Lbrace = lbrace;
        this.Block = block;
        this.Rbrace = rbrace;
    }

    /// <summary>
    /// Same validation as the location-free constructor, but the node records its location and
    /// passes false as the error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclFunDefBlock(SclFunSig funSig, SclPunctuator lbrace, Zenletia.Common.AST.Option<SclBlock> block, SclPunctuator rbrace, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(funSig, lbrace, rbrace) ? funSig : null, lbrace, block, rbrace)
    { }

    [ExcludeFromCodeCoverage]
    protected SclFunDefBlock(ref LocationInfo locationInfo, SclFunSig funSig, SclPunctuator lbrace, Zenletia.Common.AST.Option<SclBlock> block, SclPunctuator rbrace) : base(ref locationInfo, false)
    {
        this.FunSig = funSig;
        this.Lbrace = lbrace;
        this.Block = block;
        this.Rbrace = rbrace;
    }

    [ExcludeFromCodeCoverage]
    protected SclFunDefBlock(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    { }

    [ExcludeFromCodeCoverage]
    protected internal SclFunDefBlock(Sequence<PlainAtom> text) : base(text)
    { }

    /// <summary>
    /// Passes true as the error flag and sets no members; this is the form the factory uses for
    /// error nodes at a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SclFunDefBlock(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    { }

    [ExcludeFromCodeCoverage]
    protected SclFunDefBlock(PlainAtom node)
        : base(node)
    { }
    [ExcludeFromCodeCoverage]
    protected override int AstType => Snowflake.SnowConvert.Scala.AST.SclConstants.FunDefBlock;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot indices follow member order 0 to 3 and must agree with SlotCount; the Block slot is
        // filled through the Option, so an absent body is handled there.
        switch (index)
        {
            case 0: return slot.Fill(FunSig);
            case 1: return slot.Fill(Lbrace);
            case 2: return Block.Fill(ref slot);
            case 3: return slot.Fill(Rbrace);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    /// <summary>
    /// Created on first access to Factory and reused after that.
    /// </summary>
    private static Factory<SclFunDefBlock, Builder> factory;
    [ExcludeFromCodeCoverage]
    public static Factory<SclFunDefBlock, Builder> Factory => factory ?? (factory = new Factory41());

    [ExcludeFromCodeCoverage]
    private class Factory41 : Factory<SclFunDefBlock, Builder>
    {
        protected override SclFunDefBlock CreateErrorNode(ref LocationInfo location)
        {
            return new SclFunDefBlock(ref location);
        }

        protected override SclFunDefBlock CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SclFunDefBlock(text);
        }

        public override Builder CreateBuilder(SclFunDefBlock node)
        {
            return new Builder(node);
        }
    }

    /// <summary>Creates a copy with the given members replaced.</summary>
    /// <param name="funSig">Original: <see cref="FunSig"/></param>
    /// <param name="block">Original: <see cref="Block"/></param>
    /// <param name="trackerTokenSource">The copy tracker token source.</param>
    [ExcludeFromCodeCoverage]
    public SclFunDefBlock Copy(
            Snowflake.SnowConvert.Scala.AST.SclFunSig funSig = null, Zenletia.Common.AST.Option<Snowflake.SnowConvert.Scala.AST.SclBlock>? block = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Only FunSig and Block can be replaced; both braces are carried over from this node, and
        // a null argument keeps the current member.
        var result = SclEmit.Instance.CreateFunDefBlock(
            funSig ?? this.FunSig,
            this.Lbrace,
            block ?? this.Block,
            this.Rbrace
        );
        TrackCopy(result, trackerTokenSource);
        return result;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Every member, braces included, goes through the replacer context, and a fresh node is
        // emitted from the results.
        return SclEmit.Instance.CreateFunDefBlock(
            ctx.Apply(this.FunSig),
            ctx.Apply(this.Lbrace),
            ctx.Apply(this.Block),
            ctx.Apply(this.Rbrace)
        );
    }
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SclFunDefBlock>
    {
        [ExcludeFromCodeCoverage]
        public override long Key => uniqueKey;
        /// <summary>
        /// Returned by Key to identify this serializer.
        /// </summary>
        private const long uniqueKey = 637643597497848875L;
        [ExcludeFromCodeCoverage]
        protected override void WriteChildren(SclFunDefBlock node, SerializerContext ctx)
        {
            // Write order must match the read order in CreateObject: FunSig, Lbrace, Block,
            // Rbrace.
            ctx.Write(node.FunSig);
            ctx.Write(node.Lbrace);
            node.Block.Serialize(ctx);
            ctx.Write(node.Rbrace);
        }
        [ExcludeFromCodeCoverage]
        protected override SclFunDefBlock CreateObject(SerializerContext ctx)
        {
            // Reads the members in write order and uses the unvalidated constructor, so stored
            // members are taken as they are.
            return new SclFunDefBlock((SclFunSig)ctx.Read(), (SclPunctuator)ctx.Read(), Option<SclBlock>.Read(ctx), (SclPunctuator)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<SclFunDefBlock>
    {
        /// <summary>
        /// Seeds the editable members from the origin; the braces have no builder members and come
        /// from the origin when BuildImpl copies it. An absent block leaves the block member unset.
        /// </summary>
        public Builder(SclFunDefBlock origin = null)
            : base(origin)
        {
            if (origin is object)
            {
                funSig.Value = origin.FunSig;
                if (origin.Block.HasValue)
                {
                    block.Value = origin.Block.Value;
                }
            }
        }

        public override int TypeId => Snowflake.SnowConvert.Scala.AST.SclConstants.FunDefBlock;

        private BaseBuilder.Member<SclFunSig> funSig;
        public SclFunSig FunSig
        {
            get => funSig.Value;
            set
            {
                // Rejects null at once, since the signature is required.
                funSig.SetValue(value ?? throw new System.ArgumentNullException("value", "FunSig value can't be null."), this);
            }
        }
        public TBuilder GetFunSigBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclFunSig
            where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref funSig);
        }

        public void SetFunSigBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclFunSig
        {
            funSig.SetBuilder(builder, this);
        }
        public Zenletia.Common.AST.MemberProxy<SclFunSig> GetFunSigSlot()
        {
            return CreateMemberProxy(this, (x) => ref x.funSig);
        }

        private BaseBuilder.Member<SclBlock> block;
        public SclBlock Block
        {
            get => block.Value;
            set
            {
                // Null is accepted because the block is optional.
                block.SetValue(value, this);
            }
        }
        public TBuilder GetBlockBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclBlock
            where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref block);
        }

        /// <summary>
        /// Shortcut that uses SclBlock's own factory to obtain a nested block builder.
        /// </summary>
        public SclBlock.Builder GetBlockBuilder()
        {
            return GetBlockBuilder(SclBlock.Factory);
        }

        public void SetBlockBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclBlock
        {
            block.SetBuilder(builder, this);
        }
        public Zenletia.Common.AST.MemberProxy<SclBlock> GetBlockSlot()
        {
            return CreateMemberProxy(this, (x) => ref x.block);
        }

        protected override SclFunDefBlock BuildImpl()
        {
            // With an origin, the result is a copy: a set signature wins over the origin's, and a
            // nested block builder's output wins over a directly set block.
            if (this.Origin is object)
            {
                return this.Origin.Copy(
                    funSig.GetValue() ?? this.Origin.FunSig,
                    block.Builder?.Build() ?? block.Value,
                    this.CopyTrackerToken);
            }
            try
            {
                // Without an origin, the node is emitted from the collected members and comments;
                // a missing required member surfaces as ArgumentNullException, which is rethrown
                // as the exception GetMissingMemberException returns.
                return SclEmit.Instance.FunDefBlock(
                    funSig.GetValue(),
                    block.Builder?.Build() ?? block.Value,
                    Comments
                );
            }
            catch (System.ArgumentNullException error)
            {
                throw GetMissingMemberException(error);
            }
        }
    }
}
