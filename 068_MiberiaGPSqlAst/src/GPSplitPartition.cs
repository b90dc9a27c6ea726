/*
 * Holds an immutable syntax-tree node made of a split keyword, a partition keyword, a choice
 * value, an AT value and an optional into-partition child. Internal constructors check the four
 * required children and then chain to protected constructors that only assign fields, while the
 * error-node constructors leave the children unassigned. GetSlot and SlotCount expose the children
 * by index, and the nested Serializer writes and reads them in that same order. Copy and Replace
 * rebuild the node through GPEmit. The nested Builder edits only the three non-keyword children
 * and, on Build, either copies its origin or creates a fresh node through GPEmit.
 */
namespace Miberia.GP.Sql.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    using Miberia.AnsiSql.AST;

    public class GPSplitPartition : GPPartitionAction
    {
        /// <summary>
        /// Required children; MemberValidation rejects null for these four when the node is created
        /// through the internal constructors.
        /// </summary>
        public readonly GPKeyword Split;
        public readonly SqlKeyword Partition;
        public readonly GPAlterPartitionChoiceValue Value;
        public readonly GPAtValue AtValue;
        /// <summary>
        /// Optional trailing child; an empty Option is a valid state, and it fills slot 4 through
        /// Option.Fill.
        /// </summary>
        public readonly Option<GPIntoPartition> IntoPartition;

        public const string NodeName = "SplitPartition";
        /// <summary>
        /// Cached NodeFactory, created on the first read of Factory.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Exposed only through Serializer.Key; two node types sharing this value would give their
        /// serializers the same key.
        /// </summary>
        private const long uniqueKey = 639276723827861954L;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null required child
        /// throws before any field is assigned. On success it returns true, the ternary passes
        /// split through unchanged, and the trailing 0 selects the assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPSplitPartition(
            GPKeyword split
            , SqlKeyword partition
            , GPAlterPartitionChoiceValue value
            , GPAtValue atValue
            , Option<GPIntoPartition> intoPartition)
            : this(
            MemberValidation(split, partition, value, atValue) ? split : null
            , partition
            , value
            , atValue
            , intoPartition
            , 0)
        {
        }

        /// <summary>
        /// Checks the required children in declaration order and names the first null one; for
        /// example, a null Value together with a null AtValue reports "Value". It returns true so
        /// that it can sit inside a constructor-initializer ternary.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            GPKeyword split
            , SqlKeyword partition
            , GPAlterPartitionChoiceValue value
            , GPAtValue atValue)
        {
            string param = split == null ? "Split" : partition == null ? "Partition" : value == null ? "Value" : atValue == null ? "AtValue" : null;
            if (param != null)
            {
                throw new ArgumentNullException(param, "GPSplitPartition must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns without validation; used after MemberValidation has passed and by
        /// Serializer.CreateObject. The int parameter is never read and only separates this
        /// overload from the validating one with the same five children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPSplitPartition(
            GPKeyword split
            , SqlKeyword partition
            , GPAlterPartitionChoiceValue value
            , GPAtValue atValue
            , Option<GPIntoPartition> intoPartition
            , int __filler)
            : base(0)
        {
            this.Split = split;
            this.Partition = partition;
            this.Value = value;
            this.AtValue = atValue;
            this.IntoPartition = intoPartition;
        }

        /// <summary>
        /// Validates like the first internal constructor but also carries a source location, which
        /// the protected overload passes to the base with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPSplitPartition(
            GPKeyword split
            , SqlKeyword partition
            , GPAlterPartitionChoiceValue value
            , GPAtValue atValue
            , Option<GPIntoPartition> intoPartition
            , ref LocationInfo locationInfo)
            : this(
            ref locationInfo
            , MemberValidation(split, partition, value, atValue) ? split : null
            , partition
            , value
            , atValue
            , intoPartition)
        {
        }

        [ExcludeFromCodeCoverage]
        protected GPSplitPartition(
            ref LocationInfo locationInfo
            , GPKeyword split
            , SqlKeyword partition
            , GPAlterPartitionChoiceValue value
            , GPAtValue atValue
            , Option<GPIntoPartition> intoPartition)
            : base(ref locationInfo, false)
        {
            this.Split = split;
            this.Partition = partition;
            this.Value = value;
            this.AtValue = atValue;
            this.IntoPartition = intoPartition;
        }

        /// <summary>
        /// Sets only base state from the location and the given isError flag; no children are
        /// assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPSplitPartition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; the children are left unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPSplitPartition(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, passing isError true; NodeFactory uses this overload and the
        /// text overload for CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPSplitPartition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected GPSplitPartition(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return GPConstants.SplitPartition; }
        }

        /// <summary>
        /// Maps indexes 0 to 4 to the children in field order, which is also
        /// Serializer.WriteChildren order. Adding a child needs matching changes here, in SlotCount
        /// and in the serializer. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Split);
                case 1:
                    return slot.Fill(this.Partition);
                case 2:
                    return slot.Fill(this.Value);
                case 3:
                    return slot.Fill(this.AtValue);
                case 4:
                    // The optional child fills the slot itself, so an empty Option is handled by
                    // Option.Fill.
                    return this.IntoPartition.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 5; }
        }

        /// <summary>
        /// Created lazily and cached in the static factory field, so later reads return the same
        /// instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<GPSplitPartition, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Null arguments keep the current child, and Split and Partition are always reused from
        /// this node. intoPartition is a nullable Option, so callers can tell keep (null) from
        /// clear (an empty Option). The new node comes from GPEmit.CreateSplitPartition, and
        /// TrackCopy links it to this one using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public GPSplitPartition Copy(
            GPAlterPartitionChoiceValue value = null
            , GPAtValue atValue = null
            , Option<GPIntoPartition>? intoPartition = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var emitResult = GPEmit.Instance.CreateSplitPartition(
                this.Split
                , this.Partition
                , value ?? this.Value
                , atValue ?? this.AtValue
                , intoPartition.HasValue ? intoPartition.Value : this.IntoPartition);

            this.TrackCopy(emitResult, trackerTokenSource);
            return emitResult;
        }

        /// <summary>
        /// Passes every child, including the optional one, through ctx.Apply and builds a new node
        /// from the results via GPEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return GPEmit.Instance.CreateSplitPartition(
                ctx.Apply(this.Split)
                , ctx.Apply(this.Partition)
                , ctx.Apply(this.Value)
                , ctx.Apply(this.AtValue)
                , ctx.Apply(this.IntoPartition));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<GPSplitPartition, Builder>
        {
            protected override GPSplitPartition CreateErrorNode(
                ref LocationInfo location)
            {
                return new GPSplitPartition(ref location);
            }

            protected override GPSplitPartition CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new GPSplitPartition(text);
            }

            public override Builder CreateBuilder(GPSplitPartition node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets MEF composition discover this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPSplitPartition>
        {
            public override long Key
            {
                get { return GPSplitPartition.uniqueKey; }
            }

            /// <summary>
            /// Writes the children in slot order; the optional child serializes itself through
            /// Option.Serialize, which Option.Read matches in CreateObject.
            /// </summary>
            protected override void WriteChildren(
                GPSplitPartition node
                , SerializerContext ctx)
            {
                ctx.Write(node.Split);
                ctx.Write(node.Partition);
                ctx.Write(node.Value);
                ctx.Write(node.AtValue);
                node.IntoPartition.Serialize(ctx);
            }

            /// <summary>
            /// Reads the children in exactly the order WriteChildren wrote them and casts each one.
            /// It uses the non-validating constructor, so stored nulls are not rejected here.
            /// </summary>
            protected override GPSplitPartition CreateObject(
                SerializerContext ctx)
            {
                return new GPSplitPartition(
                    (GPKeyword)ctx.Read()
                    , (SqlKeyword)ctx.Read()
                    , (GPAlterPartitionChoiceValue)ctx.Read()
                    , (GPAtValue)ctx.Read()
                    , Option<GPIntoPartition>.Read(ctx)
                    , 0);
            }
        }

        /// <summary>
        /// Mutable editor for the node. It stores only Value, AtValue and IntoPartition, each as a
        /// Member that can hold either a node or a child builder. The keywords come from the origin
        /// when copying, or from GPEmit when building a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<GPSplitPartition>
        {
            private BaseBuilder.Member<GPAlterPartitionChoiceValue> value;
            private BaseBuilder.Member<GPAtValue> atValue;
            private BaseBuilder.Member<GPIntoPartition> intoPartition;

            /// <summary>
            /// Seeds the members from origin; IntoPartition is set only when the origin has one, so
            /// an absent clause stays unset.
            /// </summary>
            public Builder(GPSplitPartition origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.value.Value = origin.Value;
                    this.atValue.Value = origin.AtValue;
                    if (origin.IntoPartition.HasValue)
                    {
                        this.intoPartition.Value = origin.IntoPartition.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return GPConstants.SplitPartition; }
            }

            public GPAlterPartitionChoiceValue Value
            {
                get { return this.value.Value; }
                // Rejects null because Value is a required child, unlike the IntoPartition setter.
                set
                {
                    this.value.SetValue(
                        value ?? throw new ArgumentNullException(
                            "value",
                            "Value value can't be null."),
                        this);
                }
            }

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : GPAlterPartitionChoiceValue where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.value);
            }

            public GPAlterPartitionChoiceValue.Builder GetValueBuilder()
            {
                return this.GetValueBuilder(GPAlterPartitionChoiceValue.Factory);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPAlterPartitionChoiceValue
            {
                this.value.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda hands the proxy the builder's own field rather than a copy,
            /// so reads and writes through the proxy reach this builder.
            /// </summary>
            public MemberProxy<GPAlterPartitionChoiceValue> GetValueSlot()
            {
                return CreateMemberProxy(
                    this,
                    b => ref b.value);
            }

            public GPAtValue AtValue
            {
                get { return this.atValue.Value; }
                set
                {
                    this.atValue.SetValue(
                        value ?? throw new ArgumentNullException(
                            "value",
                            "AtValue value can't be null."),
                        this);
                }
            }

            public TBuilder GetAtValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : GPAtValue where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.atValue);
            }

            public GPAtValue.Builder GetAtValueBuilder()
            {
                return this.GetAtValueBuilder(GPAtValue.Factory);
            }

            public void SetAtValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPAtValue
            {
                this.atValue.SetBuilder(builder, this);
            }

            public MemberProxy<GPAtValue> GetAtValueSlot()
            {
                return CreateMemberProxy(
                    this,
                    b => ref b.atValue);
            }

            /// <summary>
            /// Accepts null, since the into-partition child is optional.
            /// </summary>
            public GPIntoPartition IntoPartition
            {
                get { return this.intoPartition.Value; }
                set { this.intoPartition.SetValue(value, this); }
            }

            public TBuilder GetIntoPartitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : GPIntoPartition where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.intoPartition);
            }

            public void SetIntoPartitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPIntoPartition
            {
                this.intoPartition.SetBuilder(builder, this);
            }

            public MemberProxy<GPIntoPartition> GetIntoPartitionSlot()
            {
                return CreateMemberProxy(
                    this,
                    b => ref b.intoPartition);
            }

            /// <summary>
            /// With an origin, this delegates to Origin.Copy, so the keywords are reused and the
            /// copy is tracked. For AtValue and IntoPartition, a pending child builder is built
            /// first and wins over a stored node, while Value comes from value.GetValue(). Without
            /// an origin, GPEmit.SplitPartition creates the node with the builder's Comments. An
            /// ArgumentNullException from a missing required child is replaced by the exception
            /// that GetMissingMemberException returns.
            /// </summary>
            protected override GPSplitPartition BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.value.GetValue(), this.atValue.Builder?.Build() ?? this.atValue.Value, Option.New(this.intoPartition.Builder?.Build() ?? this.intoPartition.Value), CopyTrackerToken);
                }
                try
                {
                    return GPEmit.Instance.SplitPartition(this.value.GetValue(), this.atValue.Builder?.Build() ?? this.atValue.Value, this.intoPartition.Builder?.Build() ?? this.intoPartition.Value, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
