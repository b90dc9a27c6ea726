/*
 * Defines an immutable syntax-tree node for a LIMIT clause: a keyword, an optional offset-within
 * clause and a limit expression, with support to build, copy, rewrite, enumerate and serialize it.
 * The internal constructors check that the keyword and value are not null, then pass to protected
 * constructors that assign the fields. The error-node constructors leave the fields unset. GetSlot
 * exposes the three children in a fixed order, and the serializer writes and reads them in that
 * same order. The nested Builder either starts from an existing node and produces a tracked copy,
 * or builds a new node through SqlEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    [Category("Query", true, false)]
    [GrammarElement("LIMIT", true, false)]
    public class SqlLimitClause : SqlSelectBodyClause, ISqlPostArgument
    {
        public readonly SqlKeyword Limit;
        public readonly Option<SqlOffsetWithinLimitClause> OffsetWithin;
        public readonly SqlExpr LimitValue;
        public const string NodeName = "LimitClause";
        private static NodeFactory factory;
        /// <summary>
        /// The nested Serializer reports this value as its Key.
        /// </summary>
        private const long uniqueKey = 639276723486182718L;

        /// <summary>
        /// Validation runs inside the chained constructor call, so the exception is thrown before
        /// any field is assigned; the trailing 0 only selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlLimitClause(SqlKeyword limit, Option<SqlOffsetWithinLimitClause> offsetWithin, SqlExpr limitValue)
            : this(MemberValidation(limit, limitValue) ? limit : null, offsetWithin, limitValue, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword limit, SqlExpr limitValue)
        {
            // Limit is checked first, so when both members are null the exception names Limit;
            // OffsetWithin is not checked because it is optional.
            string missingMember = limit is null ? "Limit" : limitValue is null ? "LimitValue" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlLimitClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns the fields without validation; the serializer's CreateObject calls this
        /// overload, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLimitClause(SqlKeyword limit, Option<SqlOffsetWithinLimitClause> offsetWithin, SqlExpr limitValue, int __filler)
            : base(0)
        {
            Limit = limit;
            OffsetWithin = offsetWithin;
            LimitValue = limitValue;
        }

        /// <summary>
        /// Runs the same null check as the other internal constructor, but keeps the source
        /// location of the parsed text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlLimitClause(SqlKeyword limit, Option<SqlOffsetWithinLimitClause> offsetWithin, SqlExpr limitValue, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(limit, limitValue) ? limit : null, offsetWithin, limitValue)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlLimitClause(ref LocationInfo locationInfo, SqlKeyword limit, Option<SqlOffsetWithinLimitClause> offsetWithin, SqlExpr limitValue)
            : base(ref locationInfo, false)
        {
            Limit = limit;
            OffsetWithin = offsetWithin;
            LimitValue = limitValue;
        }

        /// <summary>
        /// Only the base is initialized here, so Limit, OffsetWithin and LimitValue keep their
        /// default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLimitClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlLimitClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at the given location; passes isError as true and leaves every
        /// child field at its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlLimitClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlLimitClause(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.LimitClause;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Limit, 1 is OffsetWithin and 2 is LimitValue; this order must agree with
            // SlotCount, and index 3 or higher throws.
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Limit);
                case 1:
                    // The optional child fills the slot through the Option's own Fill, not through
                    // slot.Fill.
                    return OffsetWithin.Fill(ref slot);
                case 2:
                    return slot.Fill((ICompound)LimitValue);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// The factory is created on first access and then cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlLimitClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public SqlLimitClause Copy(Option<SqlOffsetWithinLimitClause>? offsetWithin = default, SqlExpr limitValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The nullable Option lets the caller tell "not given" (null keeps the current offset)
            // apart from an explicit Option, which replaces the offset. A null limitValue keeps
            // the current one, and the Limit keyword is always reused.
            SqlLimitClause copy = SqlEmit.Instance.CreateLimitClause(Limit, offsetWithin.HasValue ? offsetWithin.Value : OffsetWithin, limitValue ?? LimitValue);
            // TrackCopy links the new node to this one, using the optional token source.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through the replacer context, and the node is rebuilt from the
            // results, so the keyword can also be replaced here.
            return SqlEmit.Instance.CreateLimitClause(ctx.Apply<SqlKeyword>(Limit), ctx.Apply<SqlOffsetWithinLimitClause>(OffsetWithin), ctx.Apply<SqlExpr>(LimitValue));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlLimitClause, Builder>
        {
            /// <summary>
            /// The factory produces its error nodes through the error-only constructors, which
            /// leave the children unset.
            /// </summary>
            protected override SqlLimitClause CreateErrorNode(ref LocationInfo location)
            {
                return new SqlLimitClause(ref location);
            }

            protected override SqlLimitClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlLimitClause(text);
            }

            public override Builder CreateBuilder(SqlLimitClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlLimitClause>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlLimitClause node, SerializerContext ctx)
            {
                // Write order is keyword, optional offset, then expression; CreateObject reads
                // them back in exactly this order.
                ctx.Write<SqlKeyword>(node.Limit);
                node.OffsetWithin.Serialize(ctx);
                ctx.Write<SqlExpr>(node.LimitValue);
            }

            protected override SqlLimitClause CreateObject(SerializerContext ctx)
            {
                return new SqlLimitClause((SqlKeyword)ctx.Read(), Option<SqlOffsetWithinLimitClause>.Read(ctx), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlLimitClause>
        {
            private BaseBuilder.Member<SqlOffsetWithinLimitClause> offsetWithin;
            private BaseBuilder.Member<SqlExpr> limitValue;

            public Builder(SqlLimitClause origin = null)
                : base(origin)
            {
                // The builder keeps no member for the Limit keyword; the keyword is only carried
                // over through Origin in BuildImpl.
                if (origin is not null)
                {
                    // The offset member is set only when the origin has an offset, so an empty
                    // option leaves it unset.
                    if (origin.OffsetWithin.HasValue)
                    {
                        offsetWithin.Value = origin.OffsetWithin.Value;
                    }
                    limitValue.Value = origin.LimitValue;
                }
            }

            public override int TypeId => SqlConstants.LimitClause;

            public SqlOffsetWithinLimitClause OffsetWithin
            {
                get => offsetWithin.Value;
                set => offsetWithin.SetValue(value, this);
            }

            public TBuilder GetOffsetWithinBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlOffsetWithinLimitClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlOffsetWithinLimitClause, TNode, TBuilder>(factory, ref offsetWithin);
            }

            public void SetOffsetWithinBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlOffsetWithinLimitClause
            {
                offsetWithin.SetBuilder((IAstBuilder<SqlOffsetWithinLimitClause>)builder, this);
            }

            public MemberProxy<SqlOffsetWithinLimitClause> GetOffsetWithinSlot()
            {
                // The proxy reaches the member field by reference, so writes through it change
                // this builder's state.
                return BaseBuilder.CreateMemberProxy<Builder, SqlOffsetWithinLimitClause>(this, (Builder builder) => ref builder.offsetWithin);
            }

            public SqlExpr LimitValue
            {
                get => limitValue.Value;
                // A null value is rejected right away rather than when the node is built.
                set => limitValue.SetValue(value ?? throw new ArgumentNullException("value", "LimitValue value can't be null."), this);
            }

            public TBuilder GetLimitValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref limitValue);
            }

            public void SetLimitValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                limitValue.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetLimitValueSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, (Builder builder) => ref builder.limitValue);
            }

            protected override SqlLimitClause BuildImpl()
            {
                if (Origin is not null)
                {
                    // A pending sub-builder for the offset takes precedence over a directly stored
                    // value. The result is always wrapped in an Option, so Copy never falls back
                    // to the origin's offset.
                    return Origin.Copy(
                        Option.New<SqlOffsetWithinLimitClause>(((IBuilder<SqlOffsetWithinLimitClause>)offsetWithin.Builder)?.Build() ?? offsetWithin.Value),
                        limitValue.GetValue(),
                        CopyTrackerToken);
                }
                try
                {
                    // With no origin, SqlEmit creates the node from the value, the offset and the
                    // builder's Comments, and the keyword is not supplied here.
                    return SqlEmit.Instance.LimitClause(limitValue.GetValue(), ((IBuilder<SqlOffsetWithinLimitClause>)offsetWithin.Builder)?.Build() ?? offsetWithin.Value, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // A null member reported by SqlEmit is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
