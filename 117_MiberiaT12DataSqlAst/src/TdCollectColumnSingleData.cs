/*
 * Defines an immutable syntax-tree node derived from TdCollectColumnOptions with two children.
 * SingleData is either a SqlExpr or a SqlName and must hold a value; AsStatistic is an optional
 * TdCollectColumnAsStatistics. Nodes come from the validating constructors, from TdEmit via Copy,
 * Replace and the nested Builder, from the Serializer, or from NodeFactory as error nodes. The
 * generic tree layer reads the children through GetSlot, SingleData in slot 0 and AsStatistic in
 * slot 1. In the Builder, SingleData is a plain Choice with an optional child builder, while
 * AsStatistic lives in a BaseBuilder.Member that can hold either a finished node or a builder for
 * one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common.Serialization;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Immutable;

    public class TdCollectColumnSingleData : TdCollectColumnOptions
    {
        /// <summary>
        /// Only SingleData is checked, and AsStatistic may be empty. The method throws
        /// ArgumentNullException when the Choice holds no value and otherwise returns true, so the
        /// caller's ternary always passes singleData through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlName> singleData)
        {
            if (singleData.Value == null) throw new ArgumentNullException("SingleData", "TdCollectColumnSingleData must not contain null members.");
            return true;
        }

        /// <summary>
        /// Validating constructor; forwards to the overload whose trailing int only selects it and
        /// is not used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCollectColumnSingleData(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlName> singleData, Zenletia.Common.AST.Option<TdCollectColumnAsStatistics> asStatistic) : this(MemberValidation(singleData) ? singleData : default, asStatistic, 0) { }

        /// <summary>
        /// Runs the same check, then forwards to the location-carrying constructor, which tells the
        /// base the node is not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCollectColumnSingleData(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlName> singleData, Zenletia.Common.AST.Option<TdCollectColumnAsStatistics> asStatistic, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(singleData) ? singleData : default, asStatistic) { }

        /// <summary>
        /// Assigns both children with no validation. Serializer.CreateObject reaches this overload
        /// by passing 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCollectColumnSingleData(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlName> singleData, Zenletia.Common.AST.Option<TdCollectColumnAsStatistics> asStatistic, int __filler)
                : base(0)
        {
            this.SingleData = singleData;
            this.AsStatistic = asStatistic;
        }

        [ExcludeFromCodeCoverage]
        protected TdCollectColumnSingleData(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlName> singleData, Zenletia.Common.AST.Option<TdCollectColumnAsStatistics> asStatistic)
                : base(ref locationInfo, false)
        {
            this.SingleData = singleData;
            this.AsStatistic = asStatistic;
        }

        /// <summary>
        /// Sets neither child; isError goes to the base unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCollectColumnSingleData(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError)
        {
            
        }

        /// <summary>
        /// Error node built from raw source text with no children; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCollectColumnSingleData(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
                : base(text)
        {
            
        }

        /// <summary>
        /// Error-node constructor: passes true as the base error flag. NodeFactory calls it with
        /// the failing location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCollectColumnSingleData(ref Zenletia.Common.AST.LocationInfo locationInfo)
                : base(ref locationInfo, true)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected TdCollectColumnSingleData(Zenletia.Common.AST.PlainAtom node)
                : base(node)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.CollectColumnSingleData; } }

        /// <summary>
        /// Slot 0 is SingleData and slot 1 is AsStatistic, and each child's Fill writes it into the
        /// slot. Any other index throws, so adding a child needs a new case here, a larger
        /// SlotCount and matching serializer and Copy code.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            { switch (index) {
                case 0: return this.SingleData.Fill(ref slot);
                case 1: return this.AsStatistic.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            } }
        }

        public readonly Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlName> SingleData;

        public readonly Zenletia.Common.AST.Option<TdCollectColumnAsStatistics> AsStatistic;

        /// <summary>
        /// Equals the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        public const string NodeName = "CollectColumnSingleData";

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdCollectColumnSingleData, TdCollectColumnSingleData.Builder>
        {
            protected override TdCollectColumnSingleData CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdCollectColumnSingleData(ref location);
            }

            protected override TdCollectColumnSingleData CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdCollectColumnSingleData(text);
            }

            public override TdCollectColumnSingleData.Builder CreateBuilder(TdCollectColumnSingleData node)
            {
                return new TdCollectColumnSingleData.Builder(node);
            }
        }

        /// <summary>
        /// The factory is created on first read and cached in the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdCollectColumnSingleData, TdCollectColumnSingleData.Builder> Factory
        {
            get { return factory ?? (factory = new TdCollectColumnSingleData.NodeFactory()); }
        }
        private static TdCollectColumnSingleData.NodeFactory factory = null;
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization layer can find it;
        /// Key is the identifier it reports for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdCollectColumnSingleData>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            private const long uniqueKey = 639276723623957150L;

            /// <summary>
            /// Writes SingleData, then AsStatistic. C# evaluates CreateObject's arguments left to
            /// right, so its two Read calls consume them in this same order.
            /// </summary>
            protected override void WriteChildren(TdCollectColumnSingleData node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.SingleData.Serialize(ctx);
                node.AsStatistic.Serialize(ctx);
            }

            /// <summary>
            /// Rebuilds through the non-validating constructor, so a stored node is not
            /// null-checked here.
            /// </summary>
            protected override TdCollectColumnSingleData CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TdCollectColumnSingleData(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlName>.Read(ctx), Zenletia.Common.AST.Option<TdCollectColumnAsStatistics>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// asStatistic is a nullable Option so that leaving it out differs from passing an Option
        /// with no value. Null keeps this.AsStatistic, while an Option with no value gives a copy
        /// with no AsStatistic. Copy() with no arguments therefore reproduces both children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCollectColumnSingleData Copy(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlName> singleData = default(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlName>), System.Nullable<Zenletia.Common.AST.Option<TdCollectColumnAsStatistics>> asStatistic = default(System.Nullable<Zenletia.Common.AST.Option<TdCollectColumnAsStatistics>>), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A singleData Choice with Kind 0, as the parameter default gives, keeps this node's
            // SingleData.
            TdCollectColumnSingleData newNode = TdEmit.Instance.CreateCollectColumnSingleData(singleData.Kind == 0 ? this.SingleData : singleData, asStatistic.HasValue ? asStatistic.Value : this.AsStatistic);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Passes both children through ctx.Apply and builds a new node from the results, so
        /// replacements below this node yield a new parent.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateCollectColumnSingleData(ctx.Apply(this.SingleData), ctx.Apply(this.AsStatistic));
        }

        /// <summary>
        /// Mutable counterpart of the node. BuildImpl turns the stored values or pending child
        /// builders into a new node, or into a copy of the origin when one was given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdCollectColumnSingleData>
        {
            private Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlName> singleData;
            /// <summary>
            /// Created lazily by SingleDataBuilder from the current value. While it is set,
            /// BuildImpl builds it instead of using singleData.
            /// </summary>
            private Zenletia.Common.AST.ChoiceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlName> singleDataBuilder;
            /// <summary>
            /// Holds either a finished AsStatistic node or a builder for one. BuildImpl takes the
            /// builder's output whenever a builder is set.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<TdCollectColumnAsStatistics> asStatistic;

            /// <summary>
            /// Copies the origin's AsStatistic into the member only when the origin has one;
            /// otherwise the member stays empty.
            /// </summary>
            public Builder(TdCollectColumnSingleData origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.singleData = origin.SingleData;
                    if (origin.AsStatistic.HasValue)
                    this.asStatistic.Value = origin.AsStatistic.Value;
                }
            }

            public override int TypeId { get { return TdConstants.CollectColumnSingleData; } }

            public Zenletia.Common.AST.ChoiceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlName> SingleDataBuilder
            {
                get { return this.singleDataBuilder ?? (this.singleDataBuilder = this.CreateChoiceBuilder(this.singleData)); }
            }

            public Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlName> SingleData
            {
                get { return this.singleData; }

                // The null check runs only when there is no origin. Assigning marks the builder
                // modified and discards singleDataBuilder, so this value is what BuildImpl uses.
                set
                {
                    if (this.Origin == null && value.Value == null) throw new ArgumentNullException("value", "SingleData value can't be null.");
                    this.singleData = value;
                    this.SetModified();
                    this.singleDataBuilder = null;
                }
            }

            /// <summary>
            /// Setting goes through the member's SetValue with this builder passed along, unlike
            /// SingleData, which calls SetModified itself.
            /// </summary>
            public TdCollectColumnAsStatistics AsStatistic
            {
                get { return this.asStatistic.Value; }
                set { this.asStatistic.SetValue(value, this); }
            }

            /// <summary>
            /// Returns a builder of the factory's type for AsStatistic. It goes through the base
            /// builder's GetBuilder, which receives the member by ref and so can store the builder
            /// in it.
            /// </summary>
            public TBuilder GetAsStatisticBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : TdCollectColumnAsStatistics where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> { return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<TdCollectColumnAsStatistics, TNode, TBuilder>(factory, ref this.asStatistic); }

            /// <summary>
            /// Attaches an outside builder to the member; BuildImpl will build it in place of any
            /// stored value.
            /// </summary>
            public void SetAsStatisticBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TdCollectColumnAsStatistics { this.asStatistic.SetBuilder(builder, this); }

            /// <summary>
            /// The lambda returns a ref to the asStatistic field, so the proxy reads and writes
            /// this builder's own member.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<TdCollectColumnAsStatistics> GetAsStatisticSlot() { return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<TdCollectColumnSingleData.Builder, TdCollectColumnAsStatistics>(this, _builder => ref _builder.asStatistic); }

            /// <summary>
            /// With an origin, the AsStatistic result is wrapped in Option.New, so Copy always
            /// receives an asStatistic argument and the builder's state replaces the origin's.
            /// Without an origin, TdEmit builds a fresh node, and an ArgumentNullException for a
            /// missing child becomes the builder's missing-member exception. In both paths a
            /// pending singleDataBuilder is built and its result is written back into singleData.
            /// </summary>
            protected override TdCollectColumnSingleData BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(singleData: this.singleDataBuilder != null ? this.singleData = this.singleDataBuilder.Build() : this.singleData, asStatistic: Zenletia.Common.AST.Option.New(((Zenletia.Common.AST.IBuilder<TdCollectColumnAsStatistics>)this.asStatistic.Builder) != null ? ((Zenletia.Common.AST.IBuilder<TdCollectColumnAsStatistics>)this.asStatistic.Builder).Build() : this.asStatistic.Value), trackerTokenSource: this.CopyTrackerToken);
                }
                try { return TdEmit.Instance.CollectColumnSingleData(singleData: this.singleDataBuilder != null ? this.singleData = this.singleDataBuilder.Build() : this.singleData, asStatistic: ((Zenletia.Common.AST.IBuilder<TdCollectColumnAsStatistics>)this.asStatistic.Builder) != null ? ((Zenletia.Common.AST.IBuilder<TdCollectColumnAsStatistics>)this.asStatistic.Builder).Build() : this.asStatistic.Value); } catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
            }
        }
    }
}
