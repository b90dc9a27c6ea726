/*
 * Represents a log-off statement node in an immutable syntax tree: a required keyword, an optional
 * point operator and an optional literal return code. Nodes are made through constructors, a
 * lazily created factory, `Copy`, `Replace` or the nested `Builder`, and each path ends in the
 * same field assignments. Children are exposed as three ordered slots for tree walking. They are
 * written and read by a serializer in that same order: point, keyword, return code. The builder
 * either copies an origin node with overrides or emits a new node, turning a missing required
 * member into a builder-specific exception.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;


namespace Miberia.T12Data.Script.Ast;

public class TdsCommonLogOff : TdsStatWithPoint
{
    public const string NodeName = "CommonLogOff";
    public readonly TdsKeyword LogOff;
    public readonly Option<TdsLiteralExpr> Retcode;

    /// <summary>
    /// Created on first access of `Factory` and reused after that.
    /// </summary>
    private static NodeFactory factory;
    private const long uniqueKey = 639276723738856152L;

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdsKeyword logOff)
    {
        // Runs inside the constructor chaining expression, so a null keyword is rejected before
        // the base constructor runs; it only ever returns true.
        if (logOff is null)
        {
            throw new ArgumentNullException(nameof(LogOff), $"{nameof(TdsCommonLogOff)} must not contain null members.");
        }

        return true;
    }

    [ExcludeFromCodeCoverage]
    internal TdsCommonLogOff(Option<TdsOperator> point, TdsKeyword logOff, Option<TdsLiteralExpr> retcode) : this(MemberValidation(logOff) ? point : default, logOff, retcode, 0) { }

    [ExcludeFromCodeCoverage]
    internal TdsCommonLogOff(Option<TdsOperator> point, TdsKeyword logOff, Option<TdsLiteralExpr> retcode, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(logOff) ? point : default, logOff, retcode) { }

    [ExcludeFromCodeCoverage]
    protected TdsCommonLogOff(Option<TdsOperator> point, TdsKeyword logOff, Option<TdsLiteralExpr> retcode, int __filler)
        : base(point, 0)
    {
        LogOff = logOff;
        Retcode = retcode;
    }

    [ExcludeFromCodeCoverage]
    protected TdsCommonLogOff(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword logOff, Option<TdsLiteralExpr> retcode)
        : base(ref locationInfo, point)
    {
        LogOff = logOff;
        Retcode = retcode;
    }

    public new partial class Builder
    {
        public Builder(TdsCommonLogOff? origin = null)
            : base(origin)
        {
            // Without an origin, the builder starts with no point and an empty return code.
            if (origin is not null)
            {
                if(origin.Point.HasValue)
                {
                    // The point field becomes true whenever the origin has a point operator.
                    point = origin.Point.HasValue;
                }
                if(origin.Retcode.HasValue)
                {
                    retcode.Value = origin.Retcode.Value;
                }
            }
        }
    }

    [ExcludeFromCodeCoverage]
    protected TdsCommonLogOff(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdsCommonLogOff(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdsCommonLogOff(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdsCommonLogOff(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.CommonLogOff;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot order must match `SlotCount` and the serializer order: 0 is the point, 1 the
        // keyword and 2 the return code; any other index throws.
        switch (index)
        {
            case 0:
                return Point.Fill(ref slot);
            case 1:
                return slot.Fill(LogOff);
            case 2:
                return Retcode.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsCommonLogOff, Builder>
    {
        protected override TdsCommonLogOff CreateErrorNode(ref LocationInfo location)
        {
            return new TdsCommonLogOff(ref location);
        }

        protected override TdsCommonLogOff CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdsCommonLogOff(text);
        }

        public override Builder CreateBuilder(TdsCommonLogOff node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    public new static Factory<TdsCommonLogOff, Builder> Factory
    {
        get
        {
            return factory ?? (factory = new NodeFactory());
        }
    }

    [ExcludeFromCodeCoverage]
    protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource? trackerTokenSource)
    {
        // Passing null for the return code keeps the current value, so only the point can change
        // here.
        return Copy(point: point, retcode: null, trackerTokenSource: trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public TdsCommonLogOff Copy(bool? point = default, Option<TdsLiteralExpr>? retcode = default, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        // A null point keeps the existing operator, true inserts the point operator and false
        // leaves it empty. For example, Copy(point: false) on a node with a point gives the same
        // keyword and return code but no point.
        var node = TdsEmit.Instance.CreateCommonLogOff(
                point.HasValue ? (point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty) : Point,
                LogOff,
                retcode.HasValue ? retcode.Value : Retcode
            );
        // Registers the copy with the tracker token source, if one is given, so the copy can be
        // related to this node.
        TrackCopy(node, trackerTokenSource);
        return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Applies the replacer to each child in slot order and emits a fresh node from the
        // results.
        return TdsEmit.Instance.CreateCommonLogOff(ctx.Apply(Point), ctx.Apply(LogOff), ctx.Apply(Retcode));
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsCommonLogOff>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(TdsCommonLogOff node, SerializerContext ctx)
        {
            // The write order here must match the read order in `CreateObject`, or deserialized
            // fields will shift.
            node.Point.Serialize(ctx);
            ctx.Write(node.LogOff);
            node.Retcode.Serialize(ctx);
        }

        protected override TdsCommonLogOff CreateObject(SerializerContext ctx)
        {
            // Uses the filler constructor, so deserialization bypasses the null check on the
            // keyword.
            return new TdsCommonLogOff(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), Option<TdsLiteralExpr>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public new partial class Builder : CompoundBuilder<TdsCommonLogOff>
    {
        public override int TypeId
        {
            get
            {
                return TdsConstants.CommonLogOff;
            }
        }

        private bool? point;
        public bool? Point
        {
            get
            {
                return point;
            }
            set
            {
                point = value;
                // Marks the builder as changed so the build step knows an override was set.
                SetModified();
            }
        }

        private Member<TdsLiteralExpr> retcode;
        public TdsLiteralExpr Retcode
        {
            get { return retcode.Value; }
            set { retcode.SetValue(value, this); }
        }
        public TBuilder GetRetcodeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdsLiteralExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Hands out a nested builder for the return code and stores it in the member, where it
            // takes precedence over a plain value at build time.
            return GetBuilder(factory, ref retcode);
        }
        public void SetRetcodeBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdsLiteralExpr
        {
            retcode.SetBuilder(builder, this);
        }
        public MemberProxy<TdsLiteralExpr> GetRetcodeSlot()
        {
            return CreateMemberProxy(this, static builder => ref builder.retcode);
        }

        protected override TdsCommonLogOff BuildImpl()
        {
            if (Origin is not null)
            {
                // The return code is always wrapped in `Option.New`, so building from an origin
                // always passes an explicit return code to `Copy` rather than falling back to the
                // origin's.
                return Origin.Copy(
                    point: point,
                    retcode: Option.New(retcode.Builder?.Build() ?? retcode.Value),
                    trackerTokenSource: CopyTrackerToken
                );
            }

            try
            {
                return TdsEmit.Instance.CommonLogOff(point, retcode.Builder?.Build() ?? retcode.Value, Comments);
            }
            catch (ArgumentNullException ex)
            {
                // Turns the emitter's null-argument failure into the builder's missing-member
                // exception, so callers see which required member was left unset.
                throw GetMissingMemberException(ex);
            }
        }
    }
}
