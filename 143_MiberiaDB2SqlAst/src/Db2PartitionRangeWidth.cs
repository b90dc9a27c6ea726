/*
 * An immutable DB2 partition property node made of a required keyword and literal constant, plus
 * an optional opening parenthesis, duration label and closing parenthesis. The internal
 * constructors check the two required members before the protected constructors store the fields.
 * The error-node constructors store no members at all. Traversal sees the children as slots 0 to 4
 * in field order, and the nested serializer writes and reads them in that same order. The Builder
 * keeps parentheses as flags and the label as a kind. It then either copies its origin through
 * Copy or asks the emitter for a new node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast;

public class Db2PartitionRangeWidth : Db2PartitionProperty
{
    /// <summary>
    /// Every and Constant are required. The three Option fields may be empty.
    /// </summary>
    public readonly SqlKeyword Every;
    public readonly Option<SqlPunctuator> Lpar;
    public readonly SqlLiteralExpr Constant;
    public readonly Option<Db2DurationLabel> DurationLabel;
    public readonly Option<SqlPunctuator> Rpar;

    /// <summary>
    /// Name of node that signals this class: PartitionRangeWidth
    /// </summary>
    public new const string NodeName = "PartitionRangeWidth";

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned as the serializer's Key to identify this node type's serialized form.
    /// </summary>
    private const long uniqueKey = 639276723740181576L;

    /// <summary>
    /// MemberValidation runs inside the this(...) argument list, so the check happens before any
    /// field is assigned. It returns true or throws, so the ternary never passes null. The trailing
    /// 0 only picks the storing overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2PartitionRangeWidth(SqlKeyword every, Option<SqlPunctuator> lpar, SqlLiteralExpr constant, Option<Db2DurationLabel> durationLabel, Option<SqlPunctuator> rpar)
        : this(MemberValidation(every, constant) ? every : null, lpar, constant, durationLabel, rpar, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword every, SqlLiteralExpr constant)
    {
        // Every is tested first, so when both are null the exception names "Every".
        string missing = every is null ? "Every" : constant is null ? "Constant" : null;
        if (missing != null)
        {
            throw new ArgumentNullException(missing, "Db2PartitionRangeWidth must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The int parameter only tells this overload apart from the validating one with the same
    /// members. No check runs here, and the serializer calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2PartitionRangeWidth(SqlKeyword every, Option<SqlPunctuator> lpar, SqlLiteralExpr constant, Option<Db2DurationLabel> durationLabel, Option<SqlPunctuator> rpar, int __filler)
        : base(0)
    {
        Every = every;
        Lpar = lpar;
        Constant = constant;
        DurationLabel = durationLabel;
        Rpar = rpar;
    }

    /// <summary>
    /// Same check as the first constructor, but the node also takes a source location and is marked
    /// as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2PartitionRangeWidth(SqlKeyword every, Option<SqlPunctuator> lpar, SqlLiteralExpr constant, Option<Db2DurationLabel> durationLabel, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(every, constant) ? every : null, lpar, constant, durationLabel, rpar)
    {
    }

    [ExcludeFromCodeCoverage]
    protected Db2PartitionRangeWidth(ref LocationInfo locationInfo, SqlKeyword every, Option<SqlPunctuator> lpar, SqlLiteralExpr constant, Option<Db2DurationLabel> durationLabel, Option<SqlPunctuator> rpar)
        : base(ref locationInfo, false)
    {
        Every = every;
        Lpar = lpar;
        Constant = constant;
        DurationLabel = durationLabel;
        Rpar = rpar;
    }

    /// <summary>
    /// The error-node constructors below leave every member field null or empty-default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2PartitionRangeWidth(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal Db2PartitionRangeWidth(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Creates an error node that has a location but no members. NodeFactory.CreateErrorNode uses
    /// this.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2PartitionRangeWidth(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected Db2PartitionRangeWidth(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => Db2Constants.PartitionRangeWidth;

    /// <summary>
    /// The slot index follows field order. The casts pick the Fill overload: Every as an atom,
    /// Constant as a compound. The Option members fill themselves, so an empty one is handled by
    /// Option.Fill. SlotCount must equal the five cases here; any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill((Atom)Every);
            case 1:
                return Lpar.Fill(ref slot);
            case 2:
                return slot.Fill((ICompound)Constant);
            case 3:
                return DurationLabel.Fill(ref slot);
            case 4:
                return Rpar.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 5;

    [ExcludeFromCodeCoverage]
    public static Factory<Db2PartitionRangeWidth, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// A null argument keeps the current member. For lpar and rpar, true creates a new punctuator
    /// and false empties the slot. Every is always reused. A null durationLabel keeps the existing
    /// label, so this method cannot remove a label. Example: Copy(lpar: false) gives a node with no
    /// opening parenthesis and the same Rpar and Constant.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2PartitionRangeWidth Copy(bool? lpar = null, SqlLiteralExpr constant = null, DurationLabel? durationLabel = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        Db2PartitionRangeWidth copy = Db2Emit.Instance.CreatePartitionRangeWidth(
            Every,
            lpar.HasValue ? (lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar : Option.Empty) : Lpar,
            constant ?? Constant,
            durationLabel.HasValue ? (Option<Db2DurationLabel>)(Db2DurationLabel)durationLabel.Value : DurationLabel,
            rpar.HasValue ? (rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar : Option.Empty) : Rpar);
        // Links the new node to this one using the optional token source.
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Runs the context over each child in slot order and rebuilds the node through the emitter.
    /// Option members go through Apply as well, so empty stays empty.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return Db2Emit.Instance.CreatePartitionRangeWidth(
            ctx.Apply<SqlKeyword>(Every),
            ctx.Apply<SqlPunctuator>(Lpar),
            ctx.Apply<SqlLiteralExpr>(Constant),
            ctx.Apply<Db2DurationLabel>(DurationLabel),
            ctx.Apply<SqlPunctuator>(Rpar));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2PartitionRangeWidth, Builder>
    {
        protected override Db2PartitionRangeWidth CreateErrorNode(ref LocationInfo location)
        {
            return new Db2PartitionRangeWidth(ref location);
        }

        protected override Db2PartitionRangeWidth CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new Db2PartitionRangeWidth(text);
        }

        public override Builder CreateBuilder(Db2PartitionRangeWidth node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<Db2PartitionRangeWidth>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order must match the read order in CreateObject.
        /// </summary>
        protected override void WriteChildren(Db2PartitionRangeWidth node, SerializerContext ctx)
        {
            ctx.Write<SqlKeyword>(node.Every);
            node.Lpar.Serialize(ctx);
            ctx.Write<SqlLiteralExpr>(node.Constant);
            node.DurationLabel.Serialize(ctx);
            node.Rpar.Serialize(ctx);
        }

        protected override Db2PartitionRangeWidth CreateObject(SerializerContext ctx)
        {
            // Uses the non-validating constructor with the filler argument. No source location is
            // attached.
            return new Db2PartitionRangeWidth(
                (SqlKeyword)ctx.Read(),
                Option<SqlPunctuator>.Read(ctx),
                (SqlLiteralExpr)ctx.Read(),
                Option<Db2DurationLabel>.Read(ctx),
                Option<SqlPunctuator>.Read(ctx),
                0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2PartitionRangeWidth>
    {
        /// <summary>
        /// A null flag or label means "not set". On a build with an origin, that keeps the origin's
        /// part.
        /// </summary>
        private bool? lpar;
        private BaseBuilder.Member<SqlLiteralExpr> constant;
        private DurationLabel? durationLabel;
        private bool? rpar;

        /// <summary>
        /// Parentheses present on the origin become true; absent ones stay null.
        /// </summary>
        public Builder(Db2PartitionRangeWidth origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                if (origin.Lpar.HasValue)
                {
                    lpar = true;
                }
                constant.Value = origin.Constant;
                if (origin.DurationLabel.HasValue)
                {
                    // Turns the label node's Kind into the DurationLabel enum.
                    durationLabel = (DurationLabel)origin.DurationLabel.Value.Kind;
                }
                if (origin.Rpar.HasValue)
                {
                    rpar = true;
                }
            }
        }

        public override int TypeId => Db2Constants.PartitionRangeWidth;

        public bool? Lpar
        {
            get => lpar;
            set
            {
                lpar = value;
                SetModified();
            }
        }

        public SqlLiteralExpr Constant
        {
            get => constant.Value;
            // Rejects null at once. Other members are checked only when the node is built.
            set => constant.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Constant value can't be null."), this);
        }

        public TBuilder GetConstantBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlLiteralExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlLiteralExpr, TNode, TBuilder>(factory, ref constant);
        }

        public void SetConstantBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlLiteralExpr
        {
            constant.SetBuilder((IAstBuilder<SqlLiteralExpr>)builder, this);
        }

        public MemberProxy<SqlLiteralExpr> GetConstantSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, SqlLiteralExpr>(this, static builder => ref builder.constant);
        }

        public DurationLabel? DurationLabel
        {
            get => durationLabel;
            set
            {
                durationLabel = value;
                SetModified();
            }
        }

        public bool? Rpar
        {
            get => rpar;
            set
            {
                rpar = value;
                SetModified();
            }
        }

        /// <summary>
        /// With an origin, the node is built through Copy, so unset flags keep the origin's parts.
        /// Otherwise the emitter builds it from the flags and the builder's comments. An
        /// ArgumentNullException from the emitter is turned into the builder's missing-member
        /// exception.
        /// </summary>
        protected override Db2PartitionRangeWidth BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(lpar, constant.GetValue(), durationLabel, rpar, CopyTrackerToken);
            }
            try
            {
                return Db2Emit.Instance.PartitionRangeWidth(constant.GetValue(), lpar, durationLabel, rpar, Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
