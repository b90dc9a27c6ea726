/*
 * Models a SQL temporal clause as a compound node with readonly members: For, a system or business
 * time keyword, the Aas and Of keywords, and a point-in-time expression. The public construction
 * paths check that none of the five members is null before storing them, while deserialization
 * rebuilds the node through an unchecked constructor. GetSlot exposes the five members in one
 * fixed order, and the serializer writes and reads them in that same order, so these three must
 * stay aligned. Changed versions come from Copy, which emits a new node via SqlEmit.Instance, or
 * from the nested Builder, which edits only SystemTime and PointInTime.
 */
using System.Diagnostics.CodeAnalysis;
using System;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Serialization = Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
    public class SqlForKeywordPeriodAs : SqlForKeywordTime
    {
        public readonly SqlKeyword Aas;
        public readonly SqlKeyword Of;
        public readonly SqlExpr PointInTime;

        public const string NodeName = "ForKeywordPeriodAs";

        [ExcludeFromCodeCoverage]
        internal SqlForKeywordPeriodAs(SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime, SqlKeyword aas, SqlKeyword of, SqlExpr pointInTime)
            : this((MemberValidation(@for, systemTime, aas, of, pointInTime) ? @for : default(SqlKeyword)), systemTime, aas, of, pointInTime, 0)
        {}

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime, SqlKeyword aas, SqlKeyword of, SqlExpr pointInTime)
        {
            // The chained conditionals name only the first null member, in the order For,
            // SystemTime, Aas, Of, PointInTime. For example, with For set and both Aas and
            // PointInTime null, paramName is "Aas". When every member is set, paramName stays null
            // and nothing is thrown.
            string paramName = @for == null ? "For" : systemTime == null ? "SystemTime" : aas == null ? "Aas" : of == null ? "Of" : pointInTime == null ? "PointInTime" : default(string);

            if (paramName != null) throw new ArgumentNullException(paramName, "SqlForKeywordPeriodAs must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the validating one. It stores the
        /// members without null checks, and it is the constructor that the serializer's
        /// CreateObject calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlForKeywordPeriodAs(SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime, SqlKeyword aas, SqlKeyword of, SqlExpr pointInTime, int __filler)
            : base(@for, systemTime, (int) 0)
        {
            this.Aas = aas;
            this.Of = of;
            this.PointInTime = pointInTime;
        }

        /// <summary>
        /// Applies the same validation as the other internal constructor, but also keeps source
        /// location information on the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlForKeywordPeriodAs(SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime, SqlKeyword aas, SqlKeyword of, SqlExpr pointInTime, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(@for, systemTime, aas, of, pointInTime) ? @for : default(SqlKeyword)), systemTime, aas, of, pointInTime)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlForKeywordPeriodAs(ref LocationInfo locationInfo, SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime, SqlKeyword aas, SqlKeyword of, SqlExpr pointInTime)
            : base(ref locationInfo, @for, systemTime)
        {
            this.Aas = aas;
            this.Of = of;
            this.PointInTime = pointInTime;
        }

        /// <summary>
        /// isError is forwarded so the base can mark the node as an error node that carries only
        /// locations.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlForKeywordPeriodAs(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}

        [ExcludeFromCodeCoverage]
        protected internal SqlForKeywordPeriodAs(Sequence<PlainAtom> text) : base(text){}

        // Use it to create a ForKeywordPeriodAs partial node with just locations
        [ExcludeFromCodeCoverage]
        protected internal SqlForKeywordPeriodAs(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {}

		[ExcludeFromCodeCoverage]
        protected SqlForKeywordPeriodAs(PlainAtom node) : base( node) {}
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.ForKeywordPeriodAs; } }

        /// <summary>Gets a slot for a given index.</summary>
        /// <remarks>See <see cref="Compound.GetSlot"/> method.</remarks>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow the member order, from 0 For to 4 PointInTime. Any other index
            // throws, and SlotCount must stay at 5 to match.
            switch (index)
            {
                case 0: return slot.Fill(For);
                case 1: return slot.Fill(SystemTime);
                case 2: return slot.Fill(Aas);
                case 3: return slot.Fill(Of);
                case 4: return slot.Fill(PointInTime);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        /// <summary>
        /// Created on the first read of Factory and cached here for later reads.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlForKeywordPeriodAs, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        const long uniqueKey = 639276723485818388L;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlForKeywordPeriodAs, Builder>
        {
            /// <summary>
            /// Error nodes come from the location-only or text-only constructors, which assign none
            /// of Aas, Of or PointInTime.
            /// </summary>
            protected override SqlForKeywordPeriodAs CreateErrorNode(ref LocationInfo location) { return new SqlForKeywordPeriodAs(ref location); }
            protected override SqlForKeywordPeriodAs CreateErrorNode(Sequence<PlainAtom> text) { return new SqlForKeywordPeriodAs(text); }
            public override Builder CreateBuilder(SqlForKeywordPeriodAs node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        protected override SqlForKeywordTime CopyForKeywordTime(SystemBusinessTimeKeyword? systemTime, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Lets code that only knows the SqlForKeywordTime base change the SystemTime kind
            // while keeping the rest of this node.
            return this.Copy(systemTime: systemTime, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// A null argument keeps the current member, and a SystemTime kind is turned into a new
        /// keyword node through SqlEmit.Instance. For, Aas and Of are always reused from this node.
        /// TrackCopy then records the copy against the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlForKeywordPeriodAs Copy(SystemBusinessTimeKeyword? systemTime = null/*SystemTime*/, SqlExpr pointInTime = null/*PointInTime*/, ICopyTrackerTokenSource trackerTokenSource = null)
        {            SqlForKeywordPeriodAs copy = SqlEmit.Instance.CreateForKeywordPeriodAs(this.For, systemTime == null ? this.SystemTime : SqlEmit.Instance.SystemBusinessTimeKeyword(systemTime.Value), this.Aas, this.Of, pointInTime ?? this.PointInTime);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member is passed through ctx.Apply, and a new node is emitted from the results.
            return SqlEmit.Instance.CreateForKeywordPeriodAs(ctx.Apply(this.For), ctx.Apply(this.SystemTime), ctx.Apply(this.Aas), ctx.Apply(this.Of), ctx.Apply(this.PointInTime));
        }

        [System.ComponentModel.Composition.Export(typeof(Serialization.ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<SqlForKeywordPeriodAs>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlForKeywordPeriodAs node, Serialization.SerializerContext ctx)
            {
                // This write order must match the read order in CreateObject and the slot order in
                // GetSlot.
                ctx.Write(node.For);
                ctx.Write(node.SystemTime);
                ctx.Write(node.Aas);
                ctx.Write(node.Of);
                ctx.Write(node.PointInTime);
            }

            protected override SqlForKeywordPeriodAs CreateObject(Serialization.SerializerContext ctx)
            {
                // Reads the five children in the order they were written and uses the unchecked
                // constructor, so no null validation happens on deserialization.
                return new SqlForKeywordPeriodAs((SqlKeyword)ctx.Read(), (SqlSystemBusinessTimeKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlForKeywordPeriodAs>
        {
            /// <summary>
            /// With an origin, the builder starts from the origin's SystemTime kind and PointInTime
            /// node. Without one, both stay unset until assigned.
            /// </summary>
            public Builder(SqlForKeywordPeriodAs origin = null) : base(origin) {
                if (origin != null) {
                    systemTime = (SystemBusinessTimeKeyword) origin.SystemTime.Kind;
                    pointInTime.Value = origin.PointInTime;
                }
            }

            public override int TypeId { get { return SqlConstants.ForKeywordPeriodAs; } }

                        /// <summary>Sets or gets the SystemTime member of this builder.</summary>
            public SystemBusinessTimeKeyword SystemTime
            {
                get { return systemTime; }
                set { if (this.Origin != null); systemTime = value; SetModified(); }
            }
            SystemBusinessTimeKeyword systemTime;

            BaseBuilder.Member<SqlExpr> pointInTime;

            /// <summary>Sets or gets the PointInTime node of this builder.</summary>
            public SqlExpr PointInTime
            {
                get { return pointInTime.Value; }
                // Null is rejected at assignment. A PointInTime that is never set is left to the
                // ArgumentNullException handling in BuildImpl.
                set { pointInTime.SetValue(value ?? throw new ArgumentNullException("value", "PointInTime value can't be null."), this); }
            }

                        /// <summary>Gets a specific builder for the PointInTime node of this builder.</summary>
            public TBuilder GetPointInTimeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref pointInTime);
            }

            /// <summary>Sets a builder for the PointInTime member of this builder.</summary>
            public void SetPointInTimeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                pointInTime.SetBuilder(builder, this);
            }

            /// <summary>Gets a member proxy to the PointInTime</summary>
            public MemberProxy<SqlExpr> GetPointInTimeSlot()
            {
                 // The proxy reaches the pointInTime field by reference, so reads and writes act
                 // on this builder's own member.
                 return CreateMemberProxy(this, builder => ref builder.pointInTime);
            }

            protected override SqlForKeywordPeriodAs BuildImpl()
            {
                // With an origin, the result is a Copy. Because systemTime is a non-nullable enum,
                // it arrives as a non-null argument, so Copy always emits a new SystemTime
                // keyword.
                if (this.Origin != null) {
                    return this.Origin.Copy(systemTime, pointInTime.GetValue(), this.CopyTrackerToken);
                }
                // Without an origin, the node is emitted from the builder's values and comments.
                // An ArgumentNullException for a missing member is rethrown through
                // GetMissingMemberException.
                try {
                    return SqlEmit.Instance.ForKeywordPeriodAs(
                            systemTime: systemTime,
                            pointInTime: pointInTime.GetValue(),
                            comments: this.Comments);
                }
                catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
