/*
 * Represents an immutable syntax node for EXECUTE IMMEDIATE FROM a stage path, holding a From
 * keyword, a StagePath name and the execute options inherited from SqlExecuteBody. The internal
 * constructors check that no member is null and then chain to protected constructors that only
 * assign fields; the error constructors leave the members unset. Slots, copying, replacement and
 * serialization all visit the members in the same order: From, StagePath, ExecuteOptions. Changes
 * go through Copy or the nested Builder, which keeps From from the original node and rebuilds
 * through SfEmit.
 */
using Miberia.AnsiSql.AST;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast;

/// <summary>
/// EXECUTE IMMEDIATE FROM stagePath
/// </summary>
public class SfExecuteImmediateFromBody : SqlExecuteBody, ISfAst
{
    public readonly SqlKeyword From;
    public readonly SqlName StagePath;
    public const string NodeName = "ExecuteImmediateFromBody";
    /// <summary>
    /// Set from SfLanguageServices.InitToken by the static constructor, so SfLanguageServices is
    /// initialized before any node of this type exists; every instance constructor reads it.
    /// </summary>
    private static readonly Nil InitToken;
    private static NodeFactory factory;
    /// <summary>
    /// Exposed as Serializer.Key, which identifies this serializer.
    /// </summary>
    private const long uniqueKey = 639276724023021994L;

    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so a null member throws before the
    /// base constructor runs. It either returns true or throws, so the conditional always forwards
    /// from unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfExecuteImmediateFromBody(SqlKeyword from, SqlName stagePath, Sequence<SqlExecuteBodyOption> executeOptions)
        : this(MemberValidation(from, stagePath, executeOptions) ? @from : null, stagePath, executeOptions, 0)

    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword from, SqlName stagePath, Sequence<SqlExecuteBodyOption> executeOptions)
    {
        {
            // Only the first null member is reported, checked in the order From, StagePath,
            // ExecuteOptions; with both from and stagePath null, the exception names From.
            var temp0 = default(string);
            if (from == null)
                temp0 = nameof(From);
            else if (stagePath == null)
                temp0 = nameof(StagePath);
            else
            {
                if (executeOptions == null)
                    temp0 = nameof(ExecuteOptions);
            }
            if (temp0 != null)
                throw new ArgumentNullException(temp0, "SfExecuteImmediateFromBody must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Assigns fields without any null check; both the validating path and Serializer.CreateObject
    /// end here, and the trailing int is not read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfExecuteImmediateFromBody(SqlKeyword from, SqlName stagePath, Sequence<SqlExecuteBodyOption> executeOptions, int __filler)
        : base(executeOptions, 0)
    {
        _ = InitToken;
        this.From = from;
        this.StagePath = stagePath;
    }

    /// <summary>
    /// Runs the same validation as the plain constructor but passes the source location on to the
    /// base constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfExecuteImmediateFromBody(SqlKeyword from, SqlName stagePath, Sequence<SqlExecuteBodyOption> executeOptions, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(from, stagePath, executeOptions) ? @from : null, stagePath, executeOptions)

    {
    }

    [ExcludeFromCodeCoverage]
    protected SfExecuteImmediateFromBody(ref LocationInfo locationInfo, SqlKeyword from, SqlName stagePath, Sequence<SqlExecuteBodyOption> executeOptions)
        : base(ref locationInfo, executeOptions)
    {
        _ = InitToken;
        this.From = from;
        this.StagePath = stagePath;
    }

    [ExcludeFromCodeCoverage]
    protected SfExecuteImmediateFromBody(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    /// <summary>
    /// NodeFactory uses this to make an error node from raw text; From and StagePath stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfExecuteImmediateFromBody(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// NodeFactory uses this to make an error node at a location; it passes isError true to the
    /// base and leaves From and StagePath null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfExecuteImmediateFromBody(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SfExecuteImmediateFromBody(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SfConstants.ExecuteImmediateFromBody;
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Indices 0 to 2 follow member order and must agree with SlotCount. Any other index, for
        // example 3, throws ArgumentException.
        switch (index)
        {
            case 0:
                return slot.Fill(From);
            case 1:
                return slot.Fill(StagePath);
            case 2:
                // The options sequence fills the slot itself rather than going through slot.Fill.
                return ExecuteOptions.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;
    /// <summary>
    /// Created on first access and cached in the factory field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SfExecuteImmediateFromBody, SfExecuteImmediateFromBody.Builder> Factory => factory ?? (factory = new NodeFactory());
    [ExcludeFromCodeCoverage]
    protected override SqlExecuteBody CopyExecuteBody(Sequence<SqlExecuteBodyOption> executeOptions, ICopyTrackerTokenSource trackerTokenSource)
    {
        // Base-class hook for replacing the options; it forwards to Copy, so From and StagePath
        // carry over.
        return Copy(
            executeOptions: executeOptions,
            trackerTokenSource: trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public SfExecuteImmediateFromBody Copy(SqlName stagePath = null, Sequence<SqlExecuteBodyOption> executeOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument means keep the current member, so Copy(stagePath: x) keeps
        // ExecuteOptions and neither member can be cleared this way; From is always reused.
        var ret = SfEmit.Instance.CreateExecuteImmediateFromBody(From, stagePath ?? StagePath, executeOptions ?? ExecuteOptions);
        // Links the copy to this node through the tracker token source, which may be null.
        this.TrackCopy(ret, trackerTokenSource);
        return ret;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Every member, From included, passes through the context before a new node is created.
        return SfEmit.Instance.CreateExecuteImmediateFromBody(
            ctx.Apply(this.From),
            ctx.Apply(this.StagePath),
            ctx.Apply(this.ExecuteOptions));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => SfLanguageServices.Instance;

    static SfExecuteImmediateFromBody()
    {
        InitToken = SfLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SfExecuteImmediateFromBody, SfExecuteImmediateFromBody.Builder>
    {
        protected override SfExecuteImmediateFromBody CreateErrorNode(ref LocationInfo location)
        {
            return new SfExecuteImmediateFromBody(ref location);
        }

        protected override SfExecuteImmediateFromBody CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SfExecuteImmediateFromBody(text);
        }

        public override SfExecuteImmediateFromBody.Builder CreateBuilder(SfExecuteImmediateFromBody node)
        {
            return new SfExecuteImmediateFromBody.Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SfExecuteImmediateFromBody>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(SfExecuteImmediateFromBody node, SerializerContext ctx)
        {
            // Write order must match the read order in CreateObject: From, StagePath, then the
            // options sequence.
            ctx.Write(node.From);
            ctx.Write(node.StagePath);
            node.ExecuteOptions.Serialize(ctx);
        }

        protected override SfExecuteImmediateFromBody CreateObject(SerializerContext ctx)
        {
            // Uses the non-validating constructor, so a null read back from the stream is not
            // rejected here.
            return new SfExecuteImmediateFromBody((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (Sequence<SqlExecuteBodyOption>)Sequence<SqlExecuteBodyOption>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfExecuteImmediateFromBody>
    {
        /// <summary>
        /// There is no builder member for From; it comes only from Origin.
        /// </summary>
        private BaseBuilder.Member<SqlName> stagePath;
        private Sequence<SqlExecuteBodyOption> executeOptions;
        private SequenceBuilder<SqlExecuteBodyOption> executeOptionsBuilder;

        public Builder(SfExecuteImmediateFromBody origin = null) : base(origin)
        {
           if (origin != null)
           {
                // Seeds the builder from the node it edits, so unchanged members build back as
                // they were.
                this.stagePath.Value = origin.StagePath;
                this.executeOptions = origin.ExecuteOptions;
            }
        }

        public override Int32 TypeId => SfConstants.ExecuteImmediateFromBody;

        public SqlName StagePath
        {
            get => stagePath.Value;
            // Null is rejected right away, unlike a StagePath that was never set, which fails only
            // in BuildImpl.
            set => stagePath.SetValue(value ?? throw new ArgumentNullException(nameof(value), "StagePath value can't be null."), this);
        }

        public TBuilder GetStagePathBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref stagePath);
        }

        public void SetStagePathBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
        {
            stagePath.SetBuilder((IAstBuilder<SqlName>)builder, this);
        }

        public MemberProxy<SqlName> GetStagePathSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.stagePath);
        }

        /// <summary>
        /// Built lazily from the current executeOptions; once it exists, BuildImpl uses its result
        /// instead of the stored sequence.
        /// </summary>
        public SequenceBuilder<SqlExecuteBodyOption> ExecuteOptionsBuilder => executeOptionsBuilder ?? (executeOptionsBuilder = CreateSequenceBuilder(executeOptions));
        public Sequence<SqlExecuteBodyOption> ExecuteOptions
        {
            get => executeOptions;
            set
            {
                this.executeOptions = value;
                this.SetModified();
                // Dropping the cached builder makes the next ExecuteOptionsBuilder start from the
                // new sequence, so stale edits cannot override it at build time.
                this.executeOptionsBuilder = null;
            }
        }

        protected override SfExecuteImmediateFromBody BuildImpl()
        {
            // With an origin, the node is built by copying it, which keeps its From keyword and
            // records the copy against CopyTrackerToken.
            if (Origin != null)
                return Origin.Copy(stagePath.GetValue(), executeOptionsBuilder?.Build() ?? executeOptions, CopyTrackerToken);
            try
            {
                // Without an origin, the members and Comments go to SfEmit. A member that was
                // never set surfaces as ArgumentNullException and is rethrown as a missing-member
                // error.
                return SfEmit.Instance.ExecuteImmediateFromBody(stagePath.GetValue(), executeOptionsBuilder?.Build() ?? executeOptions, Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
