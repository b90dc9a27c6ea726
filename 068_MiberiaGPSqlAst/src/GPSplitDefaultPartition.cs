/*
 * Defines a syntax-tree node for a split-default-partition action. It has three required keyword
 * members and four optional parts held in Option fields. The validating constructors check the
 * keywords through MemberValidation, then chain to protected constructors that assign the readonly
 * fields, while the error-node constructors pass only location, text or an atom to the base.
 * GetSlot, the Serializer and Replace all walk the seven children in the same order: Split,
 * Default, Partition, At, Start, End, IntoPartition. Copy and Replace rebuild through GPEmit. The
 * nested Builder gathers only the optional parts and in BuildImpl either copies its Origin or asks
 * GPEmit for a fresh node.
 */
using System;

using Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.GP.Sql.Ast
{
    public class GPSplitDefaultPartition : GPPartitionAction
    {
        /// <summary>
        /// Required keyword members; they are checked for null on the validating constructor paths,
        /// and Copy always reuses them unchanged from this node.
        /// </summary>
        public readonly GPKeyword Split;
        public readonly SqlKeyword Default;
        public readonly SqlKeyword Partition;
        /// <summary>
        /// Optional clauses; each is an Option, so absence is a value without HasValue rather than
        /// null.
        /// </summary>
        public readonly Option<GPAtValue> At;
        public readonly Option<GPStartOrEndPartitionElement> Start;
        public readonly Option<GPStartOrEndPartitionElement> End;
        public readonly Option<GPIntoPartition> IntoPartition;
        public const string NodeName = "SplitDefaultPartition";

        /// <summary>
        /// MemberValidation runs inside the argument list, so it executes before the chained
        /// constructor. It either throws or returns true, so split always passes through unchanged.
        /// The trailing 0 selects the protected overload that takes __filler.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal GPSplitDefaultPartition(
              GPKeyword split
            , SqlKeyword @default
            , SqlKeyword partition
            , Option<GPAtValue> at
            , Option<GPStartOrEndPartitionElement> start
            , Option<GPStartOrEndPartitionElement> end
            , Option<GPIntoPartition> intoPartition)
            : this(
                  MemberValidation(split, @default, partition) ? split : default
                , @default
                , partition
                , at
                , start
                , end
                , intoPartition,0)
        { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
              GPKeyword split
            , SqlKeyword @default
            , SqlKeyword partition)
        {
            // Picks the first null member in the order Split, Default, Partition. For example,
            // with split set and default null the name is "Default", and with all three null it is
            // "Split". When none is null it stays null and no exception is thrown.
            string errorMember
                = split == null ? "Split" : @default == null ? "Default" : partition == null ? "Partition" : default;
            if (errorMember != null) {
                throw new ArgumentNullException(errorMember, "GPSplitDefaultPartition must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The __filler argument only gives this overload a distinct signature; its value is never
        /// read. Serializer.CreateObject calls this overload directly, so deserialized members do
        /// not pass through MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPSplitDefaultPartition(
              GPKeyword split
            , SqlKeyword @default
            , SqlKeyword partition
            , Option<GPAtValue> at
            , Option<GPStartOrEndPartitionElement> start
            , Option<GPStartOrEndPartitionElement> end
            , Option<GPIntoPartition> intoPartition,int __filler) : base(0)
        {
            this.Split = split;
            this.Default = @default;
            this.Partition = partition;
            this.At = at;
            this.Start = start;
            this.End = end;
            this.IntoPartition = intoPartition;
        }

        /// <summary>
        /// Same validation as the first constructor, but forwards locationInfo by reference to the
        /// location-aware protected constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal GPSplitDefaultPartition(
              GPKeyword split
            , SqlKeyword @default
            , SqlKeyword partition
            , Option<GPAtValue> at
            , Option<GPStartOrEndPartitionElement> start
            , Option<GPStartOrEndPartitionElement> end
            , Option<GPIntoPartition> intoPartition
            , ref LocationInfo locationInfo)
            : this(
                  ref locationInfo
                , MemberValidation(split, @default, partition) ? split : default
                , @default
                , partition
                , at
                , start
                , end
                , intoPartition)
        {   }
        /// <summary>
        /// Passes false as the base error flag, so nodes built here are regular nodes with members,
        /// unlike the error constructors below.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPSplitDefaultPartition(
              ref LocationInfo locationInfo
            , GPKeyword split
            , SqlKeyword @default
            , SqlKeyword partition
            , Option<GPAtValue> at
            , Option<GPStartOrEndPartitionElement> start
            , Option<GPStartOrEndPartitionElement> end
            , Option<GPIntoPartition> intoPartition)
            : base(ref locationInfo, false)
        {
            this.Split = split;
            this.Default = @default;
            this.Partition = partition;
            this.At = at;
            this.Start = start;
            this.End = end;
            this.IntoPartition = intoPartition;
        }

        //============
        // ERROR NODE
        //============

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPSplitDefaultPartition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        /// <summary>
        /// Builds an error node from raw text with no members set;
        /// NodeFactory.CreateErrorNode(text) uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal GPSplitDefaultPartition(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Passes true as the error flag; NodeFactory.CreateErrorNode(location) uses it, and the
        /// member fields stay at their defaults.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal GPSplitDefaultPartition(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected GPSplitDefaultPartition(PlainAtom node) : base(node) { }

        //==============
        // AST RELATED
        //==============

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return GPConstants.SplitDefaultPartition; } }
        /// <summary>
        /// Maps indexes 0 to 6 onto the children in declaration order. The three keywords fill the
        /// slot directly, while the Option members fill it through their own Fill. Any other index
        /// throws ArgumentException, so SlotCount must stay in step with these cases.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) {
                case 0: return slot.Fill(this.Split);
                case 1: return slot.Fill(this.Default);
                case 2: return slot.Fill(this.Partition);
                case 3: return this.At.Fill(ref slot);
                case 4: return this.Start.Fill(ref slot);
                case 5: return this.End.Fill(ref slot);
                case 6: return this.IntoPartition.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of cases handled in GetSlot; adding a member means updating both.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 7; } }

        /// <summary>
        /// Backing field for Factory; it starts null and is filled on the first read of the
        /// property.
        /// </summary>
        private static GPSplitDefaultPartition.NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<GPSplitDefaultPartition,GPSplitDefaultPartition.Builder> Factory
        {
            // Creates the NodeFactory on first access and returns the cached instance afterwards.
            get { return factory ?? (factory = new GPSplitDefaultPartition.NodeFactory()); }
        }

        /// <summary>
        /// Each Nullable parameter left at its default keeps this node's current value. Passing one
        /// with a value substitutes it; for example Copy(end: e) keeps At, Start and IntoPartition
        /// and uses e for End. The keywords cannot be changed here. TrackCopy then links the new
        /// node to this one, with the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public GPSplitDefaultPartition Copy(
            System.Nullable<Option<GPAtValue>> at = default,
            System.Nullable<Option<GPStartOrEndPartitionElement>> start = default,
            System.Nullable<Option<GPStartOrEndPartitionElement>> end = default,
            System.Nullable<Option<GPIntoPartition>> intoPartition = default,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var result = GPEmit.Instance.CreateSplitDefaultPartition(this.Split, this.Default, this.Partition, at.HasValue ? at.Value : this.At, start.HasValue ? start.Value : this.Start, end.HasValue ? end.Value : this.End, intoPartition.HasValue ? intoPartition.Value : this.IntoPartition);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Unlike Copy, this runs the replacer context over all seven children, keywords included,
        /// and rebuilds through GPEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => GPEmit.Instance.CreateSplitDefaultPartition(ctx.Apply(this.Split), ctx.Apply(this.Default), ctx.Apply(this.Partition), ctx.Apply(this.At), ctx.Apply(this.Start), ctx.Apply(this.End), ctx.Apply(this.IntoPartition));

        /// <summary>
        /// Supplies the generic factory with this type's error-node constructors and with a Builder
        /// seeded from an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<GPSplitDefaultPartition, GPSplitDefaultPartition.Builder>
        {
            protected override GPSplitDefaultPartition CreateErrorNode(ref LocationInfo location)
                => new GPSplitDefaultPartition(ref location);
            protected override GPSplitDefaultPartition CreateErrorNode(Sequence<PlainAtom> text)
                => new GPSplitDefaultPartition(text);
            public override GPSplitDefaultPartition.Builder CreateBuilder(GPSplitDefaultPartition node)
                => new GPSplitDefaultPartition.Builder(node);
        }

        /// <summary>
        /// Exported as an ISerializerDelegate; Key exposes uniqueKey for this node type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<GPSplitDefaultPartition>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes the three keywords and then the four Options; CreateObject must read them
            /// back in exactly this order.
            /// </summary>
            protected override void WriteChildren(GPSplitDefaultPartition node, SerializerContext ctx)
            {
                ctx.Write(node.Split);
                ctx.Write(node.Default);
                ctx.Write(node.Partition);
                node.At.Serialize(ctx);
                node.Start.Serialize(ctx);
                node.End.Serialize(ctx);
                node.IntoPartition.Serialize(ctx);
            }
            /// <summary>
            /// Reads in the same order WriteChildren wrote, casting the first three values to their
            /// keyword types, and uses the __filler overload, which skips MemberValidation.
            /// </summary>
            protected override GPSplitDefaultPartition CreateObject(SerializerContext ctx)
                => new GPSplitDefaultPartition(
                    (GPKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    Option<GPAtValue>.Read(ctx),
                    Option<GPStartOrEndPartitionElement>.Read(ctx),
                    Option<GPStartOrEndPartitionElement>.Read(ctx),
                    Option<GPIntoPartition>.Read(ctx),0);
        }
        private const long uniqueKey = 639276723827859562L;

        /// <summary>
        /// Holds only the four optional parts; the keywords come either from Origin in BuildImpl or
        /// from GPEmit.SplitDefaultPartition.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<GPSplitDefaultPartition>
        {
            /// <summary>
            /// Cached lambdas returning a reference to the matching Member field; each is created
            /// on the first call of its Get...Slot method and shared by all builders.
            /// </summary>
            private static MemberAccessor<GPAtValue, GPSplitDefaultPartition.Builder> atAccessor;
            private static MemberAccessor<GPStartOrEndPartitionElement, GPSplitDefaultPartition.Builder> startAccessor;
            private static MemberAccessor<GPStartOrEndPartitionElement, GPSplitDefaultPartition.Builder> endAccessor;
            private static MemberAccessor<GPIntoPartition, GPSplitDefaultPartition.Builder> intoPartitionAccessor;

            /// <summary>
            /// Seeds each Member from origin only when that Option has a value; absent parts keep
            /// their default Member.
            /// </summary>
            public Builder(GPSplitDefaultPartition origin = default)
                : base(origin)
            {
                if (origin != null) {
                    if (origin.At.HasValue) { this.at.Value = origin.At.Value; }
                    if (origin.Start.HasValue) { this.start.Value = origin.Start.Value; }
                    if (origin.End.HasValue) { this.end.Value = origin.End.Value; }
                    if (origin.IntoPartition.HasValue) { this.intoPartition.Value = origin.IntoPartition.Value; }
                }
            }
            public override int TypeId { get { return GPConstants.SplitDefaultPartition; } }

            private Member<GPAtValue> at;
            public GPAtValue At
            {
                get { return this.at.Value; }
                set { this.at.SetValue(value, this); }
            }
            /// <summary>
            /// Returns a child builder for At created by the given factory, working on the at field
            /// by reference so the builder is stored in that Member.
            /// </summary>
            public TBuilder GetAtBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : GPAtValue
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref at);
            /// <summary>
            /// Convenience overload using GPAtValue's own factory.
            /// </summary>
            public GPAtValue.Builder GetAtBuilder()
                => this.GetAtBuilder(GPAtValue.Factory);
            /// <summary>
            /// Attaches an existing builder; at build time a builder's output takes precedence over
            /// a plain value.
            /// </summary>
            public void SetAtBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPAtValue
                => this.at.SetBuilder(builder, this);
            /// <summary>
            /// Gives a proxy over the at field through the cached accessor.
            /// </summary>
            public MemberProxy<GPAtValue> GetAtSlot()
                => CreateMemberProxy(this, atAccessor ?? (atAccessor = _ => ref _.at));

            private Member<GPStartOrEndPartitionElement> start;
            public GPStartOrEndPartitionElement Start
            {
                get { return this.start.Value; }
                set { this.start.SetValue(value, this); }
            }
            /// <summary>
            /// Same child-builder pattern as At, for the Start member.
            /// </summary>
            public TBuilder GetStartBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : GPStartOrEndPartitionElement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref start);
            public void SetStartBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPStartOrEndPartitionElement
                => this.start.SetBuilder(builder, this);
            public MemberProxy<GPStartOrEndPartitionElement> GetStartSlot()
                => CreateMemberProxy(this, startAccessor ?? (startAccessor = _ => ref _.start));

            private Member<GPStartOrEndPartitionElement> end;
            public GPStartOrEndPartitionElement End
            {
                get { return this.end.Value; }
                set { this.end.SetValue(value, this); }
            }
            /// <summary>
            /// Same child-builder pattern as At, for the End member.
            /// </summary>
            public TBuilder GetEndBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : GPStartOrEndPartitionElement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref end);
            public void SetEndBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPStartOrEndPartitionElement
                => this.end.SetBuilder(builder, this);
            public MemberProxy<GPStartOrEndPartitionElement> GetEndSlot()
                => CreateMemberProxy(this, endAccessor ?? (endAccessor = _ => ref _.end));

            private Member<GPIntoPartition> intoPartition;
            public GPIntoPartition IntoPartition
            {
                get { return this.intoPartition.Value; }
                set { this.intoPartition.SetValue(value, this); }
            }
            /// <summary>
            /// Same child-builder pattern as At, for the IntoPartition member.
            /// </summary>
            public TBuilder GetIntoPartitionBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : GPIntoPartition
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref intoPartition);
            public void SetIntoPartitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPIntoPartition
                => this.intoPartition.SetBuilder(builder, this);
            public MemberProxy<GPIntoPartition> GetIntoPartitionSlot()
                => CreateMemberProxy(this, intoPartitionAccessor ?? (intoPartitionAccessor = _ => ref _.intoPartition));

            /// <summary>
            /// For each part, a set child builder wins: Builder?.Build() is used, falling back to
            /// the stored Value. The cast to object makes the Origin test a plain reference check.
            /// With an Origin, all four parts are wrapped in Option.New and passed to Copy, so each
            /// one replaces the origin's value. The constructor seeded those values from the
            /// origin, and Copy keeps its keywords.
            /// </summary>
            protected override GPSplitDefaultPartition BuildImpl()
            {
                if ((object)this.Origin != null) { return this.Origin.Copy(at: Option.New(this.at.Builder?.Build() ?? this.at.Value), start: Option.New(this.start.Builder?.Build() ?? this.start.Value), end: Option.New(this.end.Builder?.Build() ?? this.end.Value), intoPartition: Option.New(this.intoPartition.Builder?.Build() ?? this.intoPartition.Value), trackerTokenSource: this.CopyTrackerToken); }
                // Without an Origin, GPEmit builds a new node carrying the builder's Comments. An
                // ArgumentNullException from it is rethrown as the builder's missing-member
                // exception.
                try { return GPEmit.Instance.SplitDefaultPartition(this.at.Builder?.Build() ?? this.at.Value, this.start.Builder?.Build() ?? this.start.Value, this.end.Builder?.Build() ?? this.end.Value, this.intoPartition.Builder?.Build() ?? this.intoPartition.Value, this.Comments); }
                catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
            }
        }
    }
}
