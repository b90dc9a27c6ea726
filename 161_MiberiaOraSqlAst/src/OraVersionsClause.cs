/*
 * Models a versions clause used as a table factor option as an immutable node with six children:
 * the VERSIONS and BETWEEN keywords, an OraScnOrTimestampKeyword, a start bound, the AND keyword
 * and an end bound. Each bound is either a SqlMinMaxValueKeyword or a SqlExpr. The internal
 * constructors check every child for null before storing it, while the filler constructor used by
 * deserialization stores children unchecked. GetSlot, the serializer and Replace all walk the
 * children in the same declared order, so adding or reordering a member means updating all of them
 * together with SlotCount. New or altered nodes come from OraEmit, either directly, through Copy,
 * or through the Builder, which exposes only the three variable members.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    public partial class OraVersionsClause: OraCompound, ISqlTableFactorOption
    {
        public readonly OraKeyword Versions;
        public readonly SqlKeyword Between;
        public readonly OraScnOrTimestampKeyword Keyword;
        /// <summary>
        /// Holds either a SqlMinMaxValueKeyword or a SqlExpr. Emptiness is tested through Value,
        /// and a default Choice has Kind None, which Copy reads as "keep the existing bound".
        /// </summary>
        public readonly Choice<SqlMinMaxValueKeyword, SqlExpr> StartValue;
        public readonly SqlKeyword And;
        public readonly Choice<SqlMinMaxValueKeyword, SqlExpr> EndValue;

        /// <summary>
        /// MemberValidation runs inside the chained call, so a null child throws before any field
        /// is set. It either returns true or throws, so the conditional always forwards versions
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraVersionsClause(OraKeyword versions, SqlKeyword between, OraScnOrTimestampKeyword keyword, Choice<SqlMinMaxValueKeyword, SqlExpr> startValue, SqlKeyword and, Choice<SqlMinMaxValueKeyword, SqlExpr> endValue): this(MemberValidation(versions, between, keyword, startValue, and, endValue) ? versions : null, between, keyword, startValue, and, endValue, 0)
        {
        }

        /// <summary>
        /// Throws on the first null child in declaration order, naming the public member, so with
        /// several nulls only the earliest is reported. Both Choice bounds are checked through
        /// their Value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword versions, SqlKeyword between, OraScnOrTimestampKeyword keyword, Choice<SqlMinMaxValueKeyword, SqlExpr> startValue, SqlKeyword and, Choice<SqlMinMaxValueKeyword, SqlExpr> endValue)
        {
            if (versions == null)
                throw new ArgumentNullException("Versions", "OraVersionsClause must not contain null members.");
            if (between == null)
                throw new ArgumentNullException("Between", "OraVersionsClause must not contain null members.");
            if (keyword == null)
                throw new ArgumentNullException("Keyword", "OraVersionsClause must not contain null members.");
            if (startValue.Value == null)
                throw new ArgumentNullException("StartValue", "OraVersionsClause must not contain null members.");
            if (and == null)
                throw new ArgumentNullException("And", "OraVersionsClause must not contain null members.");
            if (endValue.Value == null)
                throw new ArgumentNullException("EndValue", "OraVersionsClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused __filler argument only separates this unchecked signature from the validating
        /// one above. The serializer calls it with 0, so children read from a stream are stored
        /// without the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraVersionsClause(OraKeyword versions, SqlKeyword between, OraScnOrTimestampKeyword keyword, Choice<SqlMinMaxValueKeyword, SqlExpr> startValue, SqlKeyword and, Choice<SqlMinMaxValueKeyword, SqlExpr> endValue, int __filler) : base(0)
        {
            this.Versions = versions;
            this.Between = between;
            this.Keyword = keyword;
            this.StartValue = startValue;
            this.And = and;
            this.EndValue = endValue;
        }

        /// <summary>
        /// Applies the same validation as the first constructor, then records the source location
        /// through the protected constructor below, which passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraVersionsClause(OraKeyword versions, SqlKeyword between, OraScnOrTimestampKeyword keyword, Choice<SqlMinMaxValueKeyword, SqlExpr> startValue, SqlKeyword and, Choice<SqlMinMaxValueKeyword, SqlExpr> endValue, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(versions, between, keyword, startValue, and, endValue) ? versions : null, between, keyword, startValue, and, endValue)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraVersionsClause(ref LocationInfo locationInfo, OraKeyword versions, SqlKeyword between, OraScnOrTimestampKeyword keyword, Choice<SqlMinMaxValueKeyword, SqlExpr> startValue, SqlKeyword and, Choice<SqlMinMaxValueKeyword, SqlExpr> endValue) : base(ref locationInfo, false)
        {
            this.Versions = versions;
            this.Between = between;
            this.Keyword = keyword;
            this.StartValue = startValue;
            this.And = and;
            this.EndValue = endValue;
        }

        /// <summary>
        /// Lets derived types choose the error flag for a location-only node; all six children stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraVersionsClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; the readonly children are never assigned and so remain
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraVersionsClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node for a location: passes true as the error flag, and NodeFactory uses it for
        /// CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraVersionsClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraVersionsClause(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.VersionsClause; }
        }

        /// <summary>
        /// The index order here defines child order for traversal and must agree with SlotCount.
        /// Choice children fill the slot through their own Fill method rather than slot.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Versions);
                case 1: return slot.Fill(this.Between);
                case 2: return slot.Fill(this.Keyword);
                case 3: return this.StartValue.Fill(ref slot);
                case 4: return slot.Fill(this.And);
                case 5: return this.EndValue.Fill(ref slot);
                // Any index outside 0 to 5, negatives included, throws.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 6; }
        }

        public const string NodeName = "VersionsClause";
    }

    public partial class OraVersionsClause: OraCompound, ISqlTableFactorOption
    {
        /// <summary>
        /// Created on first access and cached in the factory field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraVersionsClause, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723780856223L;

        /// <summary>
        /// Only the three variable children can be replaced; Versions, Between and And are reused
        /// from this node. A null keyword, or a Choice whose Kind is None, keeps the current value,
        /// so Copy(startValue: x) changes just the start bound. The new node is registered through
        /// TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraVersionsClause Copy(OraScnOrTimestampKeyword keyword = null, Choice<SqlMinMaxValueKeyword, SqlExpr> startValue = default(Choice<SqlMinMaxValueKeyword, SqlExpr>), Choice<SqlMinMaxValueKeyword, SqlExpr> endValue = default(Choice<SqlMinMaxValueKeyword, SqlExpr>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = OraEmit.Instance.CreateVersionsClause(this.Versions, this.Between, keyword == null ? this.Keyword : keyword, startValue.Kind == ChoiceKind.None ? this.StartValue : startValue, this.And, endValue.Kind == ChoiceKind.None ? this.EndValue : endValue);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext context)
        {
            // Each of the six children passes through context.Apply in slot order, and the node is
            // rebuilt through OraEmit from the results.
            return OraEmit.Instance.CreateVersionsClause(context.Apply(this.Versions), context.Apply(this.Between), context.Apply(this.Keyword), context.Apply(this.StartValue), context.Apply(this.And), context.Apply(this.EndValue));
        }

        /// <summary>
        /// Supplies error-node and builder creation to the shared Factory type, using the error
        /// constructors above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraVersionsClause, Builder>
        {
            protected override OraVersionsClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraVersionsClause(ref location);
            }

            protected override OraVersionsClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraVersionsClause(text);
            }

            public override OraVersionsClause.Builder CreateBuilder(OraVersionsClause node)
            {
                return new OraVersionsClause.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<OraVersionsClause>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject exactly, because the
            /// children are read back positionally.
            /// </summary>
            protected override void WriteChildren(OraVersionsClause node, SerializerContext ctx)
            {
                ctx.Write(node.Versions);
                ctx.Write(node.Between);
                ctx.Write(node.Keyword);
                node.StartValue.Serialize(ctx);
                ctx.Write(node.And);
                node.EndValue.Serialize(ctx);
            }

            /// <summary>
            /// Goes through the filler constructor, so children read back are not null-checked
            /// here.
            /// </summary>
            protected override OraVersionsClause CreateObject(SerializerContext ctx)
            {
                return new OraVersionsClause(
                    (OraKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (OraScnOrTimestampKeyword)ctx.Read(),
                    Choice<SqlMinMaxValueKeyword, SqlExpr>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    Choice<SqlMinMaxValueKeyword, SqlExpr>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Collects the variable children. When started from an existing node it seeds them from
        /// that node and builds through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraVersionsClause>
        {
            public Builder(OraVersionsClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.keyword = origin.Keyword;
                    this.startValue = origin.StartValue;
                    this.endValue = origin.EndValue;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.VersionsClause; }
            }

            public OraScnOrTimestampKeyword Keyword
            {
                get { return this.keyword; }
                // Null is rejected only for a builder with no origin. With an origin, null is
                // stored and later makes Copy keep the origin's Keyword.
                set { if (this.Origin == null && value == null) throw new ArgumentNullException("value", "Keyword value can't be null."); this.keyword = value; SetModified(); }
            }

            private OraScnOrTimestampKeyword keyword;

            public ChoiceBuilder<SqlMinMaxValueKeyword, SqlExpr> StartValueBuilder
            {
                // Created on first access from the current startValue. Once it exists, BuildImpl
                // builds from it instead of using startValue directly.
                get { return this.startValueBuilder ?? (this.startValueBuilder = CreateChoiceBuilder(startValue)); }
            }

            public Choice<SqlMinMaxValueKeyword, SqlExpr> StartValue
            {
                get { return this.startValue; }
                // Assigning a whole value drops any nested builder, so an older builder can't
                // overwrite this value at build time.
                set { if (this.Origin == null && value.Value == null) throw new ArgumentNullException("value", "StartValue value can't be null."); this.startValue = value; SetModified(); this.startValueBuilder = null; }
            }

            private Choice<SqlMinMaxValueKeyword, SqlExpr> startValue;
            private ChoiceBuilder<SqlMinMaxValueKeyword, SqlExpr> startValueBuilder;
            public ChoiceBuilder<SqlMinMaxValueKeyword, SqlExpr> EndValueBuilder
            {
                get { return this.endValueBuilder ?? (this.endValueBuilder = CreateChoiceBuilder(endValue)); }
            }

            public Choice<SqlMinMaxValueKeyword, SqlExpr> EndValue
            {
                get { return this.endValue; }
                set { if (this.Origin == null && value.Value == null) throw new ArgumentNullException("value", "EndValue value can't be null."); this.endValue = value; SetModified(); this.endValueBuilder = null; }
            }

            private Choice<SqlMinMaxValueKeyword, SqlExpr> endValue;
            private ChoiceBuilder<SqlMinMaxValueKeyword, SqlExpr> endValueBuilder;
            /// <summary>
            /// A nested choice builder, if one was requested, is built and written back into its
            /// field before use, so later reads of StartValue or EndValue see the built value. With
            /// an origin, Copy fills any unset member from it. Without one, OraEmit gets the three
            /// members plus Comments, and an ArgumentNullException becomes the exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override OraVersionsClause BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.keyword, this.startValueBuilder == null ? this.startValue : this.startValue = this.startValueBuilder.Build(), this.endValueBuilder == null ? this.endValue : this.endValue = this.endValueBuilder.Build(), CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.VersionsClause(this.keyword, this.startValueBuilder == null ? this.startValue : this.startValue = this.startValueBuilder.Build(), this.endValueBuilder == null ? this.endValue : this.endValue = this.endValueBuilder.Build(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
