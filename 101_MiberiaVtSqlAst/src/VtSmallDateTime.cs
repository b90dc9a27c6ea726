/*
 * Models a smalldatetime data type node: a required keyword plus an optional time precision,
 * reported as SqlType.SmallDateTime through the SqlDateTime overrides. Only the keyword is
 * null-checked. The precision is an Option, so its absence is a normal state, and the Option's own
 * Fill, Serialize and Read methods carry it through slot filling and serialization. The nested
 * Builder tracks only the precision. When building, it prefers the output of a nested precision
 * builder over a directly set value, then either copies the origin node or calls VtEmit. Keyword
 * then precision is the shared order for GetSlot, Replace and the serializer.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Vt.Sql.Ast
{
    public class VtSmallDateTime : SqlDateTime, IVtAst
    {
        public readonly VtKeyword Smalldatetime;
        /// <summary>
        /// Child in slot 1; it may hold no value.
        /// </summary>
        public readonly Option<SqlDataTypeSize> TimePrecision;
        public const string NodeName = "SmallDateTime";
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723730662427L;

        /// <summary>
        /// A fixed type tag that does not depend on the precision.
        /// </summary>
        public override SqlType Value
        {
            get { return Miberia.AnsiSql.AST.SqlType.SmallDateTime; }
        }

        /// <summary>
        /// Reads the Option's Value directly, without the HasValue test that the Builder
        /// constructor makes.
        /// </summary>
        public override SqlDataTypeSize GetSize()
        {
            return TimePrecision.Value;
        }

        /// <summary>
        /// Checks only the keyword before chaining; an empty precision is accepted as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtSmallDateTime(VtKeyword smalldatetime, Option<SqlDataTypeSize> timePrecision)
            : this(MemberValidation(smalldatetime) ? smalldatetime : null, timePrecision, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(VtKeyword smalldatetime)
        {
            // Reports the missing member under the name Smalldatetime, which matches the field.
            string missing = smalldatetime is null ? "Smalldatetime" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "VtSmallDateTime must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// This constructor does no validation; the int only selects the overload. The Serializer
        /// uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtSmallDateTime(VtKeyword smalldatetime, Option<SqlDataTypeSize> timePrecision, int __filler)
            : base(0)
        {
            _ = InitToken;
            Smalldatetime = smalldatetime;
            TimePrecision = timePrecision;
        }

        /// <summary>
        /// Applies the keyword check, then records the source location with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtSmallDateTime(VtKeyword smalldatetime, Option<SqlDataTypeSize> timePrecision, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(smalldatetime) ? smalldatetime : null, timePrecision)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtSmallDateTime(ref LocationInfo locationInfo, VtKeyword smalldatetime, Option<SqlDataTypeSize> timePrecision)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Smalldatetime = smalldatetime;
            TimePrecision = timePrecision;
        }

        [ExcludeFromCodeCoverage]
        protected VtSmallDateTime(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal VtSmallDateTime(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node for a source span with isError forced to true; neither the keyword
        /// nor the precision field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtSmallDateTime(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected VtSmallDateTime(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Reading VtLanguageServices.InitToken makes that type initialize before this one finishes
        /// initializing.
        /// </summary>
        static VtSmallDateTime()
        {
            InitToken = VtLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return VtConstants.SmallDateTime; }
        }

        /// <summary>
        /// Slot 0 is the keyword. Slot 1 is filled by the Option itself, so an empty precision is
        /// handled there, not here. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Smalldatetime);
            }
            if (index == 1)
            {
                return TimePrecision.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<VtSmallDateTime, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument keeps the current precision, while any Option passed in replaces it, an
        /// empty one included. For example, Copy() keeps the precision and Copy(emptyOption) drops
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtSmallDateTime Copy(Option<SqlDataTypeSize>? timePrecision = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            VtSmallDateTime copy = VtEmit.Instance.CreateSmallDateTime(Smalldatetime, timePrecision ?? TimePrecision);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes the keyword and the whole precision Option through the context, then emits a new
        /// node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return VtEmit.Instance.CreateSmallDateTime(ctx.Apply<VtKeyword>(Smalldatetime), ctx.Apply<SqlDataTypeSize>(TimePrecision));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return VtLanguageServices.Instance; }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtSmallDateTime, Builder>
        {
            protected override VtSmallDateTime CreateErrorNode(ref LocationInfo location)
            {
                return new VtSmallDateTime(ref location);
            }

            protected override VtSmallDateTime CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtSmallDateTime(text);
            }

            public override Builder CreateBuilder(VtSmallDateTime node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<VtSmallDateTime>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The keyword is written first, then the Option serializes itself. CreateObject reads
            /// them back in the same order with Option.Read.
            /// </summary>
            protected override void WriteChildren(VtSmallDateTime node, SerializerContext ctx)
            {
                ctx.Write<VtKeyword>(node.Smalldatetime);
                node.TimePrecision.Serialize(ctx);
            }

            /// <summary>
            /// Skips validation, so a stream holding a null keyword still produces a node.
            /// </summary>
            protected override VtSmallDateTime CreateObject(SerializerContext ctx)
            {
                return new VtSmallDateTime((VtKeyword)ctx.Read(), Option<SqlDataTypeSize>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Holds only the precision. The keyword comes from the origin when copying and is not
        /// passed to VtEmit.SmallDateTime for a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtSmallDateTime>
        {
            private BaseBuilder.Member<SqlDataTypeSize> timePrecision;

            public Builder(VtSmallDateTime origin = null)
                : base(origin)
            {
                // Copies the precision only when the origin has one, so an empty Option leaves the
                // member unset.
                if (origin is not null)
                {
                    if (origin.TimePrecision.HasValue)
                    {
                        timePrecision.Value = origin.TimePrecision.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return VtConstants.SmallDateTime; }
            }

            public SqlDataTypeSize TimePrecision
            {
                get { return timePrecision.Value; }
                // Accepts null without any check, unlike setters that throw on null.
                set { timePrecision.SetValue(value, this); }
            }

            public TBuilder GetTimePrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataTypeSize
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDataTypeSize, TNode, TBuilder>(factory, ref timePrecision);
            }

            public void SetTimePrecisionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDataTypeSize
            {
                timePrecision.SetBuilder((IAstBuilder<SqlDataTypeSize>)builder, this);
            }

            public MemberProxy<SqlDataTypeSize> GetTimePrecisionSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlDataTypeSize>(this, (Builder builder) => ref builder.timePrecision);
            }

            /// <summary>
            /// A nested precision builder takes priority: its Build result is used, and the stored
            /// value only when there is no builder or Build returns null. With an origin, the
            /// result is wrapped in Option.New, so Copy always gets a non-null Option and replaces
            /// the origin's precision. Without an origin, an ArgumentNullException from VtEmit is
            /// rethrown through GetMissingMemberException.
            /// </summary>
            protected override VtSmallDateTime BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(Option.New<SqlDataTypeSize>(timePrecision.Builder?.Build() ?? timePrecision.Value), CopyTrackerToken);
                }
                try
                {
                    return VtEmit.Instance.SmallDateTime(timePrecision.Builder?.Build() ?? timePrecision.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
