/*
 * Defines an immutable syntax-tree node with two children, an In keyword and a parenthesized
 * expression stored as ColumnsWithAlias. Validating constructors reject a null child before the
 * base constructor runs, error-node constructors leave both children null, and copies or
 * replacements come from BQEmit. Children are exposed by position, a cached NodeFactory creates
 * error nodes and builders, and the exported Serializer writes and reads the children in a fixed
 * order. The nested Builder edits only the parenthesized expression, which can be set as a
 * finished node or through a nested builder; at build time a nested builder's result takes
 * precedence over a stored value.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast;

public class BQPivotingIn : BQCompound
{
    public readonly SqlKeyword In;

    public readonly SqlParenthesizedExpr ColumnsWithAlias;

    public const string NodeName = "PivotingIn";

    private static NodeFactory factory;

    private const long uniqueKey = 639276723730166191L;

    [ExcludeFromCodeCoverage]
    internal BQPivotingIn(global::Miberia.AnsiSql.AST.SqlKeyword @in, global::Miberia.AnsiSql.AST.SqlParenthesizedExpr columnsWithAlias)
        : this(MemberValidation(@in, columnsWithAlias) ? @in : null, columnsWithAlias, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword @in, global::Miberia.AnsiSql.AST.SqlParenthesizedExpr columnsWithAlias)
    {
        // In is checked first, so when both children are null the exception names In.
        string text = ((@in == null) ? "In" : ((columnsWithAlias == null) ? "ColumnsWithAlias" : null));
        if (text != null)
        {
            throw new ArgumentNullException(text, "BQPivotingIn must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// The unused int separates this overload from the validating one; the serializer uses it to
    /// rebuild nodes without the null check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected BQPivotingIn(global::Miberia.AnsiSql.AST.SqlKeyword @in, global::Miberia.AnsiSql.AST.SqlParenthesizedExpr columnsWithAlias, int __filler)
        : base(0)
    {
        In = @in;
        ColumnsWithAlias = columnsWithAlias;
    }

    [ExcludeFromCodeCoverage]
    internal BQPivotingIn(global::Miberia.AnsiSql.AST.SqlKeyword @in, global::Miberia.AnsiSql.AST.SqlParenthesizedExpr columnsWithAlias, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(@in, columnsWithAlias) ? @in : null, columnsWithAlias)
    {
    }

    /// <summary>
    /// Stores both children with a source location and isError false; reached through the
    /// validating location constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected BQPivotingIn(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlKeyword @in, global::Miberia.AnsiSql.AST.SqlParenthesizedExpr columnsWithAlias)
        : base(ref locationInfo, isError: false)
    {
        In = @in;
        ColumnsWithAlias = columnsWithAlias;
    }

    [ExcludeFromCodeCoverage]
    protected BQPivotingIn(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal BQPivotingIn(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Error node with isError true and both children left null; NodeFactory's location-based
    /// CreateErrorNode calls it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal BQPivotingIn(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected BQPivotingIn(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => BQConstants.PivotingIn;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot 0 is In and slot 1 is ColumnsWithAlias; any other index throws, matching the
        // SlotCount of 2.
        if (index == 0)
        {
            return slot.Fill(In);
        }

        if (index == 1)
        {
            return slot.Fill(ColumnsWithAlias);
        }

        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    /// <summary>
    /// NodeFactory is created on first read and then reused from the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<BQPivotingIn, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    public BQPivotingIn Copy(global::Miberia.AnsiSql.AST.SqlParenthesizedExpr columnsWithAlias = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument keeps the current ColumnsWithAlias; the In keyword is always carried
        // over unchanged.
        BQPivotingIn bQPivotingIn = BQEmit.Instance.CreatePivotingIn(In, columnsWithAlias ?? ColumnsWithAlias);
        TrackCopy(bQPivotingIn, trackerTokenSource);
        return bQPivotingIn;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Both children, the keyword included, go through the replacer context.
        return BQEmit.Instance.CreatePivotingIn(ctx.Apply(In), ctx.Apply(ColumnsWithAlias));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<BQPivotingIn, Builder>
    {
        protected override BQPivotingIn CreateErrorNode(ref LocationInfo location)
        {
            return new BQPivotingIn(ref location);
        }

        protected override BQPivotingIn CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new BQPivotingIn(text);
        }

        public override Builder CreateBuilder(BQPivotingIn node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<BQPivotingIn>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(BQPivotingIn node, SerializerContext ctx)
        {
            // CreateObject reads In and then ColumnsWithAlias, so this write order must match it.
            ctx.Write(node.In);
            ctx.Write(node.ColumnsWithAlias);
        }

        protected override BQPivotingIn CreateObject(SerializerContext ctx)
        {
            return new BQPivotingIn((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlParenthesizedExpr)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<BQPivotingIn>
    {
        /// <summary>
        /// Holds either a finished expression or a nested builder for one; the In keyword is not
        /// kept by the builder.
        /// </summary>
        private BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlParenthesizedExpr> columnsWithAlias;

        public override int TypeId => BQConstants.PivotingIn;

        public global::Miberia.AnsiSql.AST.SqlParenthesizedExpr ColumnsWithAlias
        {
            get
            {
                return columnsWithAlias.Value;
            }
            set
            {
                // Null is rejected at assignment rather than later at build time.
                columnsWithAlias.SetValue(value ?? throw new ArgumentNullException("value", "ColumnsWithAlias value can't be null."), this);
            }
        }

        public Builder(BQPivotingIn origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                columnsWithAlias.Value = origin.ColumnsWithAlias;
            }
        }

        public TBuilder GetColumnsWithAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlParenthesizedExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref columnsWithAlias);
        }

        /// <summary>
        /// Supplies SqlParenthesizedExpr.Factory, so callers get that type's own builder without
        /// naming a factory.
        /// </summary>
        public global::Miberia.AnsiSql.AST.SqlParenthesizedExpr.Builder GetColumnsWithAliasBuilder()
        {
            return GetColumnsWithAliasBuilder(global::Miberia.AnsiSql.AST.SqlParenthesizedExpr.Factory);
        }

        public void SetColumnsWithAliasBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlParenthesizedExpr
        {
            columnsWithAlias.SetBuilder(builder, this);
        }

        public MemberProxy<global::Miberia.AnsiSql.AST.SqlParenthesizedExpr> GetColumnsWithAliasSlot()
        {
            // The proxy reaches the field through a ref-returning lambda, so edits land in this
            // builder's own member rather than in a copy of it.
            return CreateMemberProxy(this, (Builder b) => ref b.columnsWithAlias);
        }

        protected override BQPivotingIn BuildImpl()
        {
            if (base.Origin != null)
            {
                // A nested builder, if one is set, is built and used first, otherwise the stored
                // value is used; with an origin the result is a copy of it carrying the copy
                // tracker token.
                return base.Origin.Copy((columnsWithAlias.Builder?.Build()) ?? columnsWithAlias.Value, base.CopyTrackerToken);
            }

            try
            {
                // Without an origin, BQEmit makes a new node from the expression and the builder's
                // comments; an ArgumentNullException is rethrown as the builder's missing-member
                // exception.
                return BQEmit.Instance.PivotingIn((columnsWithAlias.Builder?.Build()) ?? columnsWithAlias.Value, base.Comments);
            }
            catch (ArgumentNullException x)
            {
                throw GetMissingMemberException(x);
            }
        }
    }
}
