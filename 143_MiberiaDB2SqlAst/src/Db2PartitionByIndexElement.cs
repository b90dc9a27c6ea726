/*
 * Represents one element of a DB2 partition-by-index clause as an immutable syntax-tree node with
 * four members: a PARTITION keyword, an integer expression, an optional boundary spec and a
 * sequence of options. The internal constructors check the required members through
 * MemberValidation and then pass to protected constructors that only assign fields. GetSlot, the
 * serializer and Replace all handle the members in the same fixed order: Partition, IntegerValue,
 * Value, Options. Copy and the nested Builder produce new nodes through Db2Emit instead of
 * changing this one.
 */
namespace Miberia.DB2.Sql.Ast {
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    //--------------------------------------------------------------------------------
    //  Db2PartitionByIndexElement class
    //--------------------------------------------------------------------------------
    /// <summary>
    /// Element of a partition-by-index clause.
    /// </summary>
    ///  <remarks>EBNF: Db2PartitionByIndexElement = 
    /// "PARTITION"
    /// IntegerValue:IntegerValue
    /// Value:[Db2BoundarySpec]
    /// Options:{Db2PartitionByIndexElementOption}
    /// .</remarks>
    public class Db2PartitionByIndexElement : Db2Compound {
        //  N o d e   m e m b e r s 
        //------------
        public readonly SqlKeyword Partition;
        /// <summary>
        /// Required member, checked for null by the validating constructors.
        /// </summary>
        public readonly SqlExpr IntegerValue;
        /// <summary>
        /// Optional; an Option without a value means the element has no boundary spec.
        /// </summary>
        public readonly Option<Db2BoundarySpec> Value;
        /// <summary>
        /// Checked for null by the validating constructors; it may still be an empty sequence.
        /// </summary>
        public readonly Sequence<IDb2PartitionByIndexElementOption> Options;
        public const string NodeName = "PartitionByIndexElement";
        //  U n i q u e   K e y 
        //------------
        private const long uniqueKey = 639276723740062198L;
        //  N o d e   C o n s t r u c t o r
        //------------
        [ExcludeFromCodeCoverage]
        internal Db2PartitionByIndexElement(SqlKeyword partition, SqlExpr integerValue, Option<Db2BoundarySpec> value, Sequence<IDb2PartitionByIndexElementOption> options) : this(MemberValidation(partition, integerValue, options) ? partition : null, integerValue, value, options, 0) { 
        }
        /// <summary>
        /// Checks Partition, then IntegerValue, then Options, and reports only the first null it
        /// finds. Value is not checked because it is an Option. It returns true so the call can sit
        /// inside the constructor-chaining ternary, which therefore always passes Partition
        /// through: a null member throws before that branch is reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword partition, SqlExpr integerValue, Sequence<IDb2PartitionByIndexElementOption> options) { 
            var memberName =
                partition == null ? "Partition" :
                integerValue == null ? "IntegerValue" :
                options == null ? "Options" :
                null;
            if (memberName != null) {
                // The member name becomes the exception's ParamName, which the Builder later turns
                // into a missing-member error.
                throw new ArgumentNullException(memberName, "Db2PartitionByIndexElement must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected Db2PartitionByIndexElement(SqlKeyword partition, SqlExpr integerValue, Option<Db2BoundarySpec> value, Sequence<IDb2PartitionByIndexElementOption> options, int __filler) : base(0) {
            this.Partition = partition;
            this.IntegerValue = integerValue;
            this.Value = value;
            this.Options = options;
        }
        //  C o n s t r u c t o r   w i t h   l o c a t i o n   i n f o
        //------------
        [ExcludeFromCodeCoverage]
        internal Db2PartitionByIndexElement(SqlKeyword partition, SqlExpr integerValue, Option<Db2BoundarySpec> value, Sequence<IDb2PartitionByIndexElementOption> options, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(partition, integerValue, options) ? partition : null, integerValue, value, options) { 
        }
        [ExcludeFromCodeCoverage]
        protected Db2PartitionByIndexElement(ref LocationInfo locationInfo, SqlKeyword partition, SqlExpr integerValue, Option<Db2BoundarySpec> value, Sequence<IDb2PartitionByIndexElementOption> options) : base(ref locationInfo, false) {
            this.Partition = partition;
            this.IntegerValue = integerValue;
            this.Value = value;
            this.Options = options;
        }
        /// <summary>
        /// Leaves every member at its default, so Partition, IntegerValue and Options are null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2PartitionByIndexElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        [ExcludeFromCodeCoverage]
        protected internal Db2PartitionByIndexElement(Sequence<PlainAtom> text) : base(text) {
        }
        /// <summary>
        /// Builds an error node at the given location with all members left unset; NodeFactory uses
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2PartitionByIndexElement(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        /// <summary>
        /// Wraps a single atom; the members stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2PartitionByIndexElement(PlainAtom node) : base(node) {
        }
        //  S l o t s
        //------------
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.PartitionByIndexElement; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Slot indexes 0 to 3 match SlotCount; the Option and Sequence members fill the slot
            // themselves.
            switch (index) {
                case 0:
                    return slot.Fill(this.Partition);
                case 1:
                    return slot.Fill(this.IntegerValue);
                case 2:
                    return this.Value.Fill(ref slot);
                case 3:
                    return this.Options.Fill(ref slot);
                default:
                    // Any index outside 0 to 3 is rejected.
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }
        //  F a c t o r y 
        //------------
        [ExcludeFromCodeCoverage]
        public static Factory<Db2PartitionByIndexElement, Builder> Factory {
            // Created on first access and cached in the static field after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;
        //  C o p y
        //------------
        [ExcludeFromCodeCoverage]
        public Db2PartitionByIndexElement Copy(SqlExpr integerValue = null, Option<Db2BoundarySpec>? value = null, Sequence<IDb2PartitionByIndexElementOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // A null argument keeps the current member, so Copy cannot set a member to null. For
            // Value, a null Option? keeps the existing spec, while passing an Option with no value
            // removes it. Partition is always carried over unchanged.
            var copy = Db2Emit.Instance.CreatePartitionByIndexElement(this.Partition, integerValue ?? this.IntegerValue, value ?? this.Value, options ?? this.Options);
            // Records that the copy came from this node, using the supplied token source.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Runs each member through the replacer context and rebuilds the node through the
            // emitter, so any member can change during replacement.
            return Db2Emit.Instance.CreatePartitionByIndexElement(ctx.Apply<SqlKeyword>(this.Partition), ctx.Apply<SqlExpr>(this.IntegerValue), ctx.Apply<Db2BoundarySpec>(this.Value), ctx.Apply<IDb2PartitionByIndexElementOption>(this.Options));
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2PartitionByIndexElement, Builder> {
            protected override Db2PartitionByIndexElement CreateErrorNode(ref LocationInfo location) {
                return new Db2PartitionByIndexElement(ref location);
            }
            protected override Db2PartitionByIndexElement CreateErrorNode(Sequence<PlainAtom> text) {
                return new Db2PartitionByIndexElement(text);
            }
            public override Builder CreateBuilder(Db2PartitionByIndexElement node) {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<Db2PartitionByIndexElement> {
            /// <summary>
            /// Identifies this node type in the serialized stream.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            //
            protected override void WriteChildren(Db2PartitionByIndexElement node, Zenletia.Common.Serialization.SerializerContext ctx) {
                // The write order must match the read order in CreateObject, or members would be
                // read into the wrong positions.
                ctx.Write(node.Partition);
                ctx.Write(node.IntegerValue);
                node.Value.Serialize(ctx);
                node.Options.Serialize(ctx);
            }
            //
            protected override Db2PartitionByIndexElement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                // Reads in write order and uses the unchecked constructor, so null members that
                // were written are restored as they are.
                return new Db2PartitionByIndexElement((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), Option<Db2BoundarySpec>.Read(ctx), Sequence<IDb2PartitionByIndexElementOption>.Read(ctx), 0);
            }
        }
        //  B u i l d e r 
        //------------
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2PartitionByIndexElement> {
            /// <summary>
            /// Holds either a finished expression or a child builder for it.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> integerValue;
            private BaseBuilder.Member<Db2BoundarySpec> value;
            /// <summary>
            /// The builder keeps no Partition member: BuildImpl gets it from the origin through
            /// Copy or has the emitter create it.
            /// </summary>
            private Sequence<IDb2PartitionByIndexElementOption> options;
            private SequenceBuilder<IDb2PartitionByIndexElementOption> optionsBuilder;

            /// <summary>
            /// With an origin, the builder starts from its members; a missing boundary spec leaves
            /// value unset.
            /// </summary>
            public Builder(Db2PartitionByIndexElement origin = null) : base(origin) {
                if (origin != null) {
                    this.integerValue.Value = origin.IntegerValue;
                    if (origin.Value.HasValue) {
                        this.value.Value = origin.Value.Value;
                    }
                    this.options = origin.Options;
                }
            }

            public override int TypeId { get { return Db2Constants.PartitionByIndexElement; } }
            public SqlExpr IntegerValue {
                get { return this.integerValue.Value; }
                // Unlike Value, IntegerValue rejects null right away.
                set { this.integerValue.SetValue((value ?? throw new ArgumentNullException("value", "IntegerValue value can't be null.")), this); }
            }
            public TBuilder GetIntegerValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref this.integerValue);
            }
            public void SetIntegerValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr {
                this.integerValue.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }
            public MemberProxy<SqlExpr> GetIntegerValueSlot() {
                // The proxy gets and sets the integerValue member through a static ref accessor.
                return CreateMemberProxy(this, (static builder => ref builder.integerValue));
            }
            public Db2BoundarySpec Value {
                get { return this.value.Value; }
                set { this.value.SetValue(value, this); }
            }
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Db2BoundarySpec where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref this.value);
            }
            public Db2BoundarySpec.Builder GetValueBuilder() {
                return this.GetValueBuilder(Db2BoundarySpec.Factory);
            }
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2BoundarySpec {
                this.value.SetBuilder((IAstBuilder<Db2BoundarySpec>)builder, this);
            }
            public MemberProxy<Db2BoundarySpec> GetValueSlot() {
                return CreateMemberProxy(this, (static builder => ref builder.value));
            }
            public SequenceBuilder<IDb2PartitionByIndexElementOption> OptionsBuilder {
                // Created the first time it is used, from the current options, and then reused so
                // edits build up in one place.
                get { return (this.optionsBuilder ?? (this.optionsBuilder = CreateSequenceBuilder<IDb2PartitionByIndexElementOption>(this.options))); }
            }
            public Sequence<IDb2PartitionByIndexElementOption> Options {
                get { return this.options; }
                // Assigning a whole sequence drops any pending sequence builder, so earlier edits
                // made through OptionsBuilder are lost.
                set { this.options = value; SetModified(); this.optionsBuilder = null; }
            }
            //
            protected override Db2PartitionByIndexElement BuildImpl() {
                // A builder made from an existing node builds through Copy, so Partition and copy
                // tracking carry over. A child builder's output takes priority over a directly set
                // value.
                if (this.Origin != null) {
                    return this.Origin.Copy(integerValue: this.integerValue.GetValue(), value: Option.New(this.value.Builder?.Build() ?? this.value.Value), options: this.optionsBuilder?.Build() ?? this.options, trackerTokenSource: this.CopyTrackerToken);
                }
                try {
                    // A new node is built by the emitter, which also receives the collected
                    // comments.
                    return Db2Emit.Instance.PartitionByIndexElement(integerValue: this.integerValue.GetValue(), value: this.value.Builder?.Build() ?? this.value.Value, options: this.optionsBuilder?.Build() ?? this.options, comments: this.Comments);
                } catch (ArgumentNullException exception) {
                    // A null required member from the emitter is turned into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(exception);
                }
            }
        }
    }
}
