/*
 * Defines the syntax-tree node for one case clause of a Python match statement, made of the case
 * keyword, patterns, an optional guard, the colon and the body block. The internal constructors
 * check that the four required children are non-null, while the guard is an Option and may be
 * absent. The serializer rebuilds nodes through the non-validating overload. GetSlot exposes the
 * five children in clause order, and the Option fills the guard slot itself. Copy and the Builder
 * can change only the patterns, guard and block. Replace, by contrast, runs every child through
 * the replacer context.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST;

public partial class PyCaseBlock : PyCompound
{
    public readonly PyKeyword Case;
    public readonly PyPatterns Patterns;
    public readonly Option<PyGuard> Guard;
    public readonly PyPunctuator Colon;
    public readonly PyBlock Block;
    public const string NodeName = "CaseBlock";

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<PyCaseBlock, Builder>
    {
        protected override PyCaseBlock CreateErrorNode(ref LocationInfo location) => new(
            ref location);
        protected override PyCaseBlock CreateErrorNode(Sequence<PlainAtom> text) => new(text);
        public override Builder CreateBuilder(PyCaseBlock node) => new(node);
    }
}

[ExcludeFromCodeCoverage]
public partial class PyCaseBlock
{
    /// <summary>
    /// The clause's name comes from its patterns child.
    /// </summary>
    public override string GetName() => Patterns.GetName();
    const long uniqueKey = 638309936253255300;
    internal PyCaseBlock(PyKeyword @case,
        PyPatterns patterns,
        Option<PyGuard> guard,
        PyPunctuator colon,
        PyBlock block)
        : this(MemberValidation(@case,   patterns,   colon,   block) ? @case : null!,
              patterns,
              guard,
              colon,
              block, 0) { }
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(PyKeyword @case,
        PyPatterns patterns,
        PyPunctuator colon,
        PyBlock block)
    {
        // Only the first null member is reported, checked in the order Case, Patterns, Colon,
        // Block. For example, if both patterns and block are null, the exception names "Patterns".
        string? missingParameterName =
@case is null ? nameof(Case) :
patterns is null ? nameof(Patterns) :
colon is null ? nameof(Colon) :
block is null ? nameof(Block) :
null;

        if (missingParameterName is not null)
            throw new ArgumentNullException(
                missingParameterName,
                "PyCaseBlock must not contain null members.");
        return true;
    }

    /// <summary>
    /// This overload skips validation, and the int only tells it apart from the internal overload.
    /// The serializer's CreateObject calls it with 0.
    /// </summary>
    protected PyCaseBlock(PyKeyword @case,
        PyPatterns patterns,
        Option<PyGuard> guard,
        PyPunctuator colon,
        PyBlock block, int __filler) : base(0)
    {
        Case = @case;
        Patterns = patterns;
        Guard = guard;
        Colon = colon;
        Block = block;
    }

    /// <summary>
    /// Validates like the first internal constructor, then chains to the location-based constructor
    /// with isError false.
    /// </summary>
    internal PyCaseBlock(PyKeyword @case,
        PyPatterns patterns,
        Option<PyGuard> guard,
        PyPunctuator colon,
        PyBlock block,
        ref LocationInfo locationInfo)
        : this(
              ref locationInfo,
              MemberValidation(@case,patterns,colon,block) ? @case : null!,
              patterns,
              guard,
              colon,
              block
        ) { }

    protected PyCaseBlock(
        ref LocationInfo locationInfo,
        PyKeyword @case,
        PyPatterns patterns,
        Option<PyGuard> guard,
        PyPunctuator colon,
        PyBlock block)
        : base(ref locationInfo, false)
    {
        Case = @case;
        Patterns = patterns;
        Guard = guard;
        Colon = colon;
        Block = block;
    }

    /// <summary>
    /// Lets derived types mark a located node as an error node; all child fields stay unset.
    /// </summary>
    protected PyCaseBlock(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    protected internal PyCaseBlock(Sequence<PlainAtom> text) : base(text) { }
    /// <summary>
    /// Builds an error node at a location with isError true; all child fields stay unset.
    /// </summary>
    protected internal PyCaseBlock(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    protected PyCaseBlock(PlainAtom node) : base(node) { }
}

public partial class PyCaseBlock
{
    protected override int AstType => PyConstants.CaseBlock;
    protected override int GetSlot(int index, ref Slot slot)
    {
        // The slot indexes follow clause order. Slot 2 is filled through the Option, so how an
        // absent guard fills its slot is left to Option.Fill.
        return index switch
        {
            0 => slot.Fill(Case),
            1 => slot.Fill(Patterns),
            2 => Guard.Fill(ref slot),
            3 => slot.Fill(Colon),
            4 => slot.Fill(Block),
            _ => throw new ArgumentException("Index out of bounds")
        };
    }

    protected override int SlotCount => 5;
}

public partial class PyCaseBlock
{
    static Factory<PyCaseBlock, Builder>? factory;
    public static Factory<PyCaseBlock, Builder> Factory => factory ??= new NodeFactory();
}

public partial class PyCaseBlock// builder methods
{
    /// <summary>
    /// Case and Colon are always reused from this node, because no parameters exist for them. A
    /// null argument for patterns, guard or block keeps the current member.
    /// </summary>
    public PyCaseBlock Copy(
        PyPatterns? patterns = null,
        Option<PyGuard>? guard = null,
        PyBlock? block = null,
        ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        var copy = PyEmit
            .Instance
            .CreateCaseBlock(
                Case,
                patterns ?? Patterns,
                guard ?? Guard,
                Colon,
                block ?? Block);
        TrackCopy(copy, trackerTokenSource);

        return copy;
    }
}

public partial class PyCaseBlock// factory methods
{
    /// <summary>
    /// Unlike Copy, all five children, including the keyword and colon, go through the replacer
    /// context.
    /// </summary>
    protected override Compound Replace(ReplacerContext ctx)
    {
        return PyEmit
            .Instance
            .CreateCaseBlock(
                ctx.Apply(Case),
                ctx.Apply(Patterns),
                ctx.Apply<PyGuard>(Guard),
                ctx.Apply(Colon),
                ctx.Apply(Block));
    }
}

public partial class PyCaseBlock// serialization
{
    [global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyCaseBlock>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(PyCaseBlock node, global::Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // The write order must match the read order in CreateObject. The guard is written and
            // read through Option's own Serialize and Read, so an absent guard needs no separate
            // handling.
            ctx.Write(node.Case);
            ctx.Write(node.Patterns);
            node.Guard.Serialize(ctx);
            ctx.Write(node.Colon);
            ctx.Write(node.Block);
        }

        protected override PyCaseBlock CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
        {
            return new(         @case: (PyKeyword)ctx.Read(),              patterns: (PyPatterns)ctx.Read(),                  guard: Option<PyGuard>.Read(ctx),                  colon: (PyPunctuator)ctx.Read(),                  block: (PyBlock)ctx.Read(),0);
        }
    }

}

public partial class PyCaseBlock// builder class
{
    public class Builder : CompoundBuilder<PyCaseBlock>
    {
        public Builder(PyCaseBlock? origin = null) : base(origin)
        {
            // Patterns and block are copied from the origin unconditionally. The guard is copied
            // only when present, so an absent guard leaves the member at its default.
            if (origin is not null)
            {
                patterns.Value = origin.Patterns;
                if (origin.Guard.HasValue) { guard.Value = origin.Guard.Value; }
                block.Value = origin.Block;
            }
        }

        public override int TypeId => PyConstants.CaseBlock;
        BaseBuilder.Member<PyPatterns> patterns;
        public PyPatterns Patterns
        {
            get => patterns.Value!;
            // Null is rejected here even when the builder has an origin, unlike the name setter in
            // PyCapturePattern.Builder.
            set => patterns.SetValue(value ?? throw new ArgumentNullException("value", "Patterns value can't be null."), this);
        }
        public TBuilder GetPatternsBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
            where TNode : PyPatterns
            where TBuilder : BaseBuilder, IAstBuilder<TNode> => 
            ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref patterns);

        public void SetPatternsBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : PyPatterns => 
            patterns.SetBuilder(builder, this);

        /// <summary>
        /// The proxy reaches the patterns member by reference through a static accessor.
        /// </summary>
        public MemberProxy<PyPatterns> GetPatternsSlot() => CreateMemberProxy(this, static builder => ref builder.patterns);

BaseBuilder.Member<PyGuard> guard;
        /// <summary>
        /// The guard is optional, so the setter accepts null without throwing.
        /// </summary>
        public PyGuard? Guard
        {
            get => guard.Value;
            set => guard.SetValue(value, this);
        }
        public TBuilder GetGuardBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
            where TNode : PyGuard
            where TBuilder : BaseBuilder, IAstBuilder<TNode> => 
            ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref guard);

        public void SetGuardBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : PyGuard => 
            guard.SetBuilder(builder, this);

        public MemberProxy<PyGuard> GetGuardSlot() => CreateMemberProxy(this, static builder => ref builder.guard);

BaseBuilder.Member<PyBlock> block;
        public PyBlock Block
        {
            get => block.Value;
            set => block.SetValue(value ?? throw new ArgumentNullException("value", "Block value can't be null."), this);
        }
        public TBuilder GetBlockBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
            where TNode : PyBlock
            where TBuilder : BaseBuilder, IAstBuilder<TNode> => 
            ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref block);

        /// <summary>
        /// Shorthand that uses PyBlock's shared factory to get a nested block builder.
        /// </summary>
        public PyBlock.Builder GetBlockBuilder() => GetBlockBuilder(PyBlock.Factory);

        public void SetBlockBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : PyBlock => 
            block.SetBuilder(builder, this);

        public MemberProxy<PyBlock> GetBlockSlot() => CreateMemberProxy(this, static builder => ref builder.block);

        /// <summary>
        /// For guard and block, a nested builder's built result takes precedence over a value set
        /// directly; patterns comes from GetValue. With an origin, Copy receives only patterns,
        /// guard and block, and the origin supplies the keyword and colon.
        /// </summary>
        protected override PyCaseBlock BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(
                    patterns: patterns.GetValue(),
                    guard: (Option<PyGuard>)((PyGuard?)guard.Builder?.Build() ?? guard.Value),
                    block: (PyBlock?)block.Builder?.Build() ?? block.Value,
                    trackerTokenSource: CopyTrackerToken);
            }
            try
            {
                // Without an origin, only patterns, guard, block and the builder's comments are
                // passed to PyEmit. An ArgumentNullException for a missing member is turned into
                // the builder's missing-member exception.
                return PyEmit.Instance.CaseBlock(
                    patterns: patterns.GetValue(),
                    guard: (PyGuard?)guard.Builder?.Build() ?? guard.Value,
                    block: (PyBlock?)block.Builder?.Build() ?? block.Value,
                    comments: Comments);
            }
            catch (global::System.ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
