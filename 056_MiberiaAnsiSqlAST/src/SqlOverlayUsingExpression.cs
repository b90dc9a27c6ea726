/*
 * Defines an immutable syntax node with two children, a keyword and a length unit, plus the tools
 * to enumerate, copy, rewrite, serialize and build it. The internal constructors reject null
 * members and then hand off to protected constructors that only store the fields; the remaining
 * constructors create error nodes whose members stay null. Children are exposed through numbered
 * slots, and the serializer writes and reads them in the same order, Using then LengthUnit. The
 * nested Builder edits only the length unit and produces a node either by copying its origin or
 * through SqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.AST
{
#pragma warning disable CS0162
public class SqlOverlayUsingExpression : SqlCompound
{

    public readonly SqlKeyword Using;
    public readonly SqlLengthUnit LengthUnit;

    public const string NodeName = "OverlayUsingExpression";

        /// <summary>
        /// MemberValidation runs inside the constructor chain, so a null member throws before any
        /// field is assigned; its true result only lets the call sit in the argument expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
    internal SqlOverlayUsingExpression(SqlKeyword @using, SqlLengthUnit lengthUnit) : this((MemberValidation(@using, lengthUnit) ? @using : null), lengthUnit, 0)
    {
    }

        [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword @using, SqlLengthUnit lengthUnit)
    {
        // Using is tested first, so when both members are null the exception names "Using".
        string msg = @using == null ? "Using" : lengthUnit == null ? "LengthUnit" : null;
        if(msg != null)
            throw new ArgumentNullException(msg, @"SqlOverlayUsingExpression must not contain null members.");
        return true;
    }

        /// <summary>
        /// The unused int parameter only separates this overload from the validating one; the
        /// serializer calls it directly and skips null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
    protected SqlOverlayUsingExpression(SqlKeyword @using, SqlLengthUnit lengthUnit, int __filler) : base(0)
    {
        this.Using = @using;
        this.LengthUnit = lengthUnit;
    }

        [ExcludeFromCodeCoverage]
    internal SqlOverlayUsingExpression(SqlKeyword @using, SqlLengthUnit lengthUnit, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(@using, lengthUnit) ? @using : null), lengthUnit)
    {
    }

        [ExcludeFromCodeCoverage]
    protected SqlOverlayUsingExpression(ref LocationInfo locationInfo, SqlKeyword @using, SqlLengthUnit lengthUnit) : base(ref locationInfo, false)
    {
        this.Using = @using;
        this.LengthUnit = lengthUnit;
    }
        /// <summary>
        /// Error-node constructors leave Using and LengthUnit null.
        /// </summary>
        [ExcludeFromCodeCoverage]
    protected SqlOverlayUsingExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

        [ExcludeFromCodeCoverage]
    protected internal SqlOverlayUsingExpression(Sequence<PlainAtom> text) : base(text)
    {
    }

        [ExcludeFromCodeCoverage]
    protected internal SqlOverlayUsingExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

        [ExcludeFromCodeCoverage]
    protected SqlOverlayUsingExpression(PlainAtom node) : base(node)
    {
    }

        [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return SqlConstants.OverlayUsingExpression;
        }
    }

        /// <summary>
        /// Index 0 is Using and index 1 is LengthUnit; this order must stay consistent with
        /// SlotCount and with WriteChildren.
        /// </summary>
        [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch(index)
        {
            case 0:
                return slot.Fill(Using);
            case 1:
                return slot.Fill(LengthUnit);
            default:
                throw new ArgumentException(@"Index out of bounds");
        }
    }

        [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            return 2;
        }
    }
    /// <summary>
    /// Created on first access to Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
    public static global::Zenletia.Common.AST.Factory<SqlOverlayUsingExpression, Builder> Factory
    {
        get
        {
            return factory ?? (factory = new NodeFactory());
        }
    }

        /// <summary>
        /// Only the length unit can be replaced, and a null argument keeps the current one: Copy()
        /// yields an equal node, while Copy(u) keeps Using and takes u.
        /// </summary>
        [ExcludeFromCodeCoverage]
    public SqlOverlayUsingExpression Copy(SqlLengthUnit lengthUnit = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        SqlOverlayUsingExpression copy = SqlEmit.Instance.CreateOverlayUsingExpression(Using, lengthUnit ?? LengthUnit);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

        [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each child goes through the replacer context, and the result is rebuilt through SqlEmit
        // rather than being mutated in place.
        return SqlEmit.Instance.CreateOverlayUsingExpression(ctx.Apply<SqlKeyword>(Using), ctx.Apply<SqlLengthUnit>(LengthUnit));
    }

        [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlOverlayUsingExpression, Builder>
    {
        protected override SqlOverlayUsingExpression CreateErrorNode(ref LocationInfo location)
        {
            return new SqlOverlayUsingExpression(ref location);
        }

        protected override SqlOverlayUsingExpression CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlOverlayUsingExpression(text);
        }

        public override Builder CreateBuilder(SqlOverlayUsingExpression node)
        {
            return new Builder(node);
        }
    }

        /// <summary>
        /// The Export attribute lets the serialization host discover this delegate as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SqlOverlayUsingExpression>
    {

        /// <summary>
        /// The key ties serialized records to this node type, so it must not change once data has
        /// been written with it.
        /// </summary>
        public override long Key
        {
            get
            {
                return uniqueKey;
            }
        }

        protected override void WriteChildren(SqlOverlayUsingExpression node, SerializerContext ctx)
        {
            ctx.Write(node.Using);
            ctx.Write(node.LengthUnit);
        }

        protected override SqlOverlayUsingExpression CreateObject(SerializerContext ctx)
        {
            // Reads must follow the order used in WriteChildren; the cast throws if the stream
            // holds a different node type in either position.
            return new SqlOverlayUsingExpression((SqlKeyword)ctx.Read(), (SqlLengthUnit)ctx.Read(), 0);
        }

        public Serializer()
        {
        }
    }
    private const long uniqueKey = 639276723485779540L;

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlOverlayUsingExpression>
    {
        /// <summary>
        /// Holds either a value or a child builder; the Builder has no counterpart for Using.
        /// </summary>
        private Member<SqlLengthUnit> lengthUnit;

        public Builder(SqlOverlayUsingExpression origin = null) : base(origin)
        {
            if(origin != null)
            {
                this.lengthUnit.Value = origin.LengthUnit;
            }
        }

        public override int TypeId
        {
            get
            {
                return SqlConstants.OverlayUsingExpression;
            }
        }

        public SqlLengthUnit LengthUnit
        {
            get
            {
                return lengthUnit.Value;
            }
            set
            {
                // Null is rejected at once, so a missing length unit shows up at assignment rather
                // than at Build.
                lengthUnit.SetValue(value ?? throw new ArgumentNullException(@"value", @"LengthUnit value can't be null."), this);
            }
        }

        public TBuilder GetLengthUnitBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLengthUnit where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlLengthUnit, TNode, TBuilder>(factory, ref lengthUnit);
        }

        public void SetLengthUnitBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLengthUnit
        {
            lengthUnit.SetBuilder((IAstBuilder<SqlLengthUnit>)builder, this);
        }

        public MemberProxy<SqlLengthUnit> GetLengthUnitSlot()
        {
            // The proxy reaches the field by reference, so changes made through it land in this
            // builder's member.
            return CreateMemberProxy<Builder, SqlLengthUnit>(this, builder => ref builder.lengthUnit);
        }

        protected override SqlOverlayUsingExpression BuildImpl()
        {
            // With an origin, the node is a copy; if GetValue returns null, Copy falls back to the
            // origin's length unit.
            if(Origin != null)
                return Origin.Copy(lengthUnit.GetValue(), this.CopyTrackerToken);
            try
            {
                // Without an origin, SqlEmit receives only the length unit and comments. Its
                // ArgumentNullException for a missing member is rethrown below as the builder's
                // missing-member exception.
                return SqlEmit.Instance.OverlayUsingExpression(lengthUnit.GetValue(), this.Comments);
            }
            catch(ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    } // Builder

}
#pragma warning restore CS0162
} // namespace Miberia.AnsiSql.AST
