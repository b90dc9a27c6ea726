/*
 * Represents a time zone specifier made of a time zone element and an interval expression, both
 * required children. The validating constructors reject a null member and name it, and the error
 * constructors produce placeholder nodes with neither child. GetSlot and SlotCount expose
 * TimeZone, then Interval, to the generic tree code; the Serializer stores them in that order, and
 * Copy and Replace rebuild through SqlEmit.Instance. The nested Builder holds each child either as
 * a value or as a nested builder, seeds both from an origin node, and in BuildImpl either copies
 * the origin with its current members or asks SqlEmit for a new node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using BaseBuilder = Zenletia.Common.AST.BaseBuilder;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Represents a IntervalTimeZoneSpecifier element of the SqlLanguage domain.
    /// </summary>
    public class SqlIntervalTimeZoneSpecifier : SqlTimeZoneSpecifier
    {
        /// <summary>
        /// Slot 0 child; non-null when built through the validating constructors and null on error
        /// nodes.
        /// </summary>
        public readonly SqlTimeZone TimeZone;
        /// <summary>
        /// Slot 1 child, written and read after TimeZone by the Serializer.
        /// </summary>
        public readonly SqlExpr Interval;

        /// <summary>
        /// Represents the class name as string.
        /// </summary>
        public const string NodeName = "IntervalTimeZoneSpecifier";

#region Constructors
        [ExcludeFromCodeCoverage]
        internal SqlIntervalTimeZoneSpecifier(SqlTimeZone timeZone, SqlExpr interval)
            : this(MemberValidation(timeZone, interval) ? timeZone : default(SqlTimeZone), interval, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlTimeZone timeZone, SqlExpr interval)
        {
            // TimeZone is checked before Interval, so when both are null the exception names
            // "TimeZone".
            var nullMember = timeZone == null ? "TimeZone" : interval == null ? "Interval" : null;
            if(nullMember != null) {
                throw new ArgumentNullException(nullMember, "SqlIntervalTimeZoneSpecifier must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Skips validation; the int parameter only distinguishes the signature. The Serializer
        /// uses it, so deserialized nodes are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIntervalTimeZoneSpecifier(SqlTimeZone timeZone, SqlExpr interval, int __filler) : base(0)
        {
            TimeZone = timeZone;
            Interval = interval;
        }

        [ExcludeFromCodeCoverage]
        internal SqlIntervalTimeZoneSpecifier(SqlTimeZone timeZone, SqlExpr interval, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(timeZone, interval) ? timeZone : default(SqlTimeZone), interval) { }

        [ExcludeFromCodeCoverage]
        protected SqlIntervalTimeZoneSpecifier(ref LocationInfo locationInfo, SqlTimeZone timeZone, SqlExpr interval) : base(ref locationInfo, false)
        {
            TimeZone = timeZone;
            Interval = interval;
        }

        /// <summary>
        /// Error-node constructors leave TimeZone and Interval null, so readers of either field
        /// have to allow for that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIntervalTimeZoneSpecifier(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlIntervalTimeZoneSpecifier(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlIntervalTimeZoneSpecifier(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlIntervalTimeZoneSpecifier(PlainAtom node) : base(node)
        {
        }
#endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.IntervalTimeZoneSpecifier;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 yields TimeZone and 1 yields Interval; any other index throws, in line with
            // SlotCount of 2.
            if(index == 0) {
                return slot.Fill(TimeZone);
            }
            if(index == 1) {
                return slot.Fill(Interval);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

#region Factory
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SqlIntervalTimeZoneSpecifier, Builder> Factory
        {
            get
            {
                // Created on first access and reused afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

        private const long uniqueKey = 639276723486538492L;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlIntervalTimeZoneSpecifier, Builder>
        {
            protected override SqlIntervalTimeZoneSpecifier CreateErrorNode(ref LocationInfo location)
            {
                return new SqlIntervalTimeZoneSpecifier(ref location);
            }

            protected override SqlIntervalTimeZoneSpecifier CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlIntervalTimeZoneSpecifier(text);
            }

            public override Builder CreateBuilder(SqlIntervalTimeZoneSpecifier node)
            {
                return new Builder(node);
            }
        }
#endregion
#region Copy
        [ExcludeFromCodeCoverage]
        public SqlIntervalTimeZoneSpecifier Copy(SqlTimeZone timeZone = null, SqlExpr interval = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current child. For example, Copy(interval: x) keeps
            // TimeZone and swaps only Interval, so Copy cannot clear a member.
            var clone_ = SqlEmit.Instance.CreateIntervalTimeZoneSpecifier(timeZone ?? TimeZone, interval ?? Interval);
            TrackCopy(clone_, trackerTokenSource);
            return clone_;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer context, so substitutions inside either
            // subtree carry into the new node.
            return SqlEmit.Instance.CreateIntervalTimeZoneSpecifier(ctx.Apply(TimeZone), ctx.Apply(Interval));
        }
#endregion Copy

#region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlIntervalTimeZoneSpecifier>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(SqlIntervalTimeZoneSpecifier node, SerializerContext ctx)
            {
                ctx.Write((SqlTimeZone)node.TimeZone);
                ctx.Write((SqlExpr)node.Interval);
            }

            protected override SqlIntervalTimeZoneSpecifier CreateObject(SerializerContext ctx)
            {
                // The first Read returns the TimeZone written first in WriteChildren and the
                // second returns the Interval, because arguments are evaluated left to right.
                return new SqlIntervalTimeZoneSpecifier((SqlTimeZone)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }
#endregion Serializer

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlIntervalTimeZoneSpecifier>
        {
            public Builder(SqlIntervalTimeZoneSpecifier origin = null) : base(origin)
            {
                // Seeding both members from the origin lets BuildImpl copy it with its own
                // children when the caller changes nothing.
                if(origin != null) {
                    timeZone.Value = origin.TimeZone;
                    interval.Value = origin.Interval;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.IntervalTimeZoneSpecifier;
                }
            }

            BaseBuilder.Member<SqlTimeZone> timeZone;
            public SqlTimeZone TimeZone
            {
                get
                {
                    return timeZone.Value;
                }
                set
                {
                    // A null value throws ArgumentNullException before anything is stored.
                    timeZone.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TimeZone value can't be null."), this);
                }
            }
            public TBuilder GetTimeZoneBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlTimeZone
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Returns a nested builder bound to the timeZone member; BuildImpl later builds it
                // through timeZone.Builder.
                return GetBuilder(factory, ref timeZone);
            }
            public void SetTimeZoneBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SqlTimeZone
            {
                timeZone.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<SqlTimeZone> GetTimeZoneSlot()
            {
                // The static lambda returns a reference to the builder's field, so the proxy reads
                // and writes that member in place without capturing anything.
                return CreateMemberProxy<Builder, SqlTimeZone>(this, static (builder) => ref builder.timeZone);
            }
            BaseBuilder.Member<SqlExpr> interval;
            public SqlExpr Interval
            {
                get
                {
                    return interval.Value;
                }
                set
                {
                    // Same null rule as the TimeZone setter: null throws instead of being stored.
                    interval.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Interval value can't be null."), this);
                }
            }
            public TBuilder GetIntervalBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Same pattern as GetTimeZoneBuilder, bound to the interval member.
                return GetBuilder(factory, ref interval);
            }
            public void SetIntervalBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                interval.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<SqlExpr> GetIntervalSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, static (builder) => ref builder.interval);
            }
            protected override SqlIntervalTimeZoneSpecifier BuildImpl()
            {
                if(Origin != null) {
                    // The time zone comes from its nested builder when one is set, otherwise from
                    // the stored value, and the interval is read through GetValue. Origin.Copy
                    // then keeps the origin's child wherever either result is null.
                    return Origin.Copy(timeZone.Builder?.Build() ?? timeZone.Value, interval.GetValue(), CopyTrackerToken);
                }
                try {
                    // SqlEmit's factory takes the interval before the time zone, the reverse of
                    // the constructor order. A missing member surfaces as ArgumentNullException
                    // and becomes a missing-member error.
                    return SqlEmit.Instance.IntervalTimeZoneSpecifier(interval.GetValue(), timeZone.Builder?.Build() ?? timeZone.Value);
                } catch(ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
