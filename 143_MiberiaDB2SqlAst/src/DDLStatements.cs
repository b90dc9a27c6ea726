/*
 * Defines two DB2 syntax-tree nodes for ALTER TABLE clauses: detaching a named partition into
 * another table, and dropping a constraint by name. Each node keeps its children in readonly
 * fields and exposes them to the generic tree code through GetSlot and SlotCount in a fixed order.
 * The nested Serializer writes and reads children in that same order. Internal constructors reject
 * null children; the protected ones, used by deserialization and error recovery, do no check.
 * Copy, Replace and the nested Builder all create new nodes through Db2Emit, and Builder either
 * copies an origin node or builds a new one from its member values.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast {

    /// <summary>
    /// AlterTableDetachPartition
    /// </summary>
    public class Db2AlterTableDetachPartition : SqlAlterTableDetachPartition, IDb2Ast
    {
        /// <summary>
        /// Child that follows the partition name; GetSlot exposes it at index 3, after the three
        /// children stored by the base class.
        /// </summary>
        public readonly SqlKeyword Into;
        /// <summary>
        /// Target table of the detach; slot index 4, the last child.
        /// </summary>
        public readonly SqlName TableName;

        #region Constructors

        /// <summary>
        /// Validates all five children before chaining. MemberValidation either returns true or
        /// throws, so the conditional always passes detach through; it exists only to run the check
        /// inside the constructor initializer, before the base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2AlterTableDetachPartition(
            SqlKeyword detach,
            SqlKeyword partition,
            SqlName partitionName,
            SqlKeyword into,
            SqlName tableName)
            : this(
                MemberValidation(
                    detach,
                    partition,
                    partitionName,
                    into,
                    tableName)
                    ? detach
                    : default(SqlKeyword),
                partition,
                partitionName,
                into,
                tableName,
                0)
        { }

        /// <summary>
        /// Checks children in declaration order and reports only the first null one. For example,
        /// if both into and tableName are null, the exception's parameter name is "Into".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword detach,
            SqlKeyword partition,
            SqlName partitionName,
            SqlKeyword into,
            SqlName tableName)
        {
            // The chained conditional stops at the first null; a null result means every child is
            // present.
            string missing =
                detach is null ? "Detach" :
                partition is null ? "Partition" :
                partitionName is null ? "PartitionName" :
                into is null ? "Into" :
                tableName is null ? "TableName" :
                default(string);
            if (missing != null)
            {
                throw new System.ArgumentNullException(missing, "Db2AlterTableDetachPartition must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked constructor that stores children as given. The trailing int only tells this
        /// overload apart from the internal one with the same five parameters and is not read. The
        /// serializer's CreateObject reaches this overload by passing 0, so deserialized nodes skip
        /// the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterTableDetachPartition(
            SqlKeyword detach,
            SqlKeyword partition,
            SqlName partitionName,
            SqlKeyword into,
            SqlName tableName,
            int __filler)
            : base(
                detach,
                partition,
                partitionName,
                0)
        {
            ReferenceEquals(InitToken, null);
            // Into and TableName are set here because the base constructor only knows the first
            // three children.
            this.Into = into;
            this.TableName = tableName;
        }

        /// <summary>
        /// Same validation as the parameterless-location overload, but it also records source
        /// position through locationInfo, which is passed by ref to the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2AlterTableDetachPartition(
            SqlKeyword detach,
            SqlKeyword partition,
            SqlName partitionName,
            SqlKeyword into,
            SqlName tableName,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(
                    detach,
                    partition,
                    partitionName,
                    into,
                    tableName)
                    ? detach
                    : default(SqlKeyword),
                partition,
                partitionName,
                into,
                tableName)
        { }

        /// <summary>
        /// Unchecked counterpart of the validated location overload; locationInfo comes first in
        /// the parameter list so the two signatures differ.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterTableDetachPartition(
            ref LocationInfo locationInfo,
            SqlKeyword detach,
            SqlKeyword partition,
            SqlName partitionName,
            SqlKeyword into,
            SqlName tableName)
            : base(
                ref locationInfo,
                detach,
                partition,
                partitionName)
        {
            ReferenceEquals(InitToken, null);
            this.Into = into;
            this.TableName = tableName;
        }


        /// <summary>
        /// Node with no children; isError tells the base class whether it represents a parse error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterTableDetachPartition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { ReferenceEquals(InitToken, null); }

        /// <summary>
        /// Builds an error node from raw text; NodeFactory uses this for recovery when a clause
        /// cannot be parsed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2AlterTableDetachPartition(Sequence<PlainAtom> text)
            : base(text)
        { ReferenceEquals(InitToken, null); }

        /// <summary>
        /// Location-only constructor; it always marks the node as an error by passing true to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2AlterTableDetachPartition(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        { ReferenceEquals(InitToken, null); }

        [ExcludeFromCodeCoverage]
        protected Db2AlterTableDetachPartition(PlainAtom node) : base(node)
        {
            ReferenceEquals(InitToken, null);
        }

        #endregion Constructors

        #region Compound Methods

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Db2Constants.AlterTableDetachPartition; }
        }

        /// <summary>
        /// Maps a slot index to a child: 0 Detach, 1 Partition, 2 PartitionName, 3 Into, 4
        /// TableName. Any other index throws. The order must match SlotCount and the serializer's
        /// write and read order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index) {
                case 0: return slot.Fill(this.Detach);
                case 1: return slot.Fill(this.Partition);
                case 2: return slot.Fill(this.PartitionName);
                case 3: return slot.Fill(this.Into);
                case 4: return slot.Fill(this.TableName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get {
                // Equals the number of cases in GetSlot; the two change together.
                return 5;
            }
        }

        /// <summary>
        /// The factory is created on first access and then cached in the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<Db2AlterTableDetachPartition,Builder> Factory
        {
            get {
                if (factory == null) {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }
        private static NodeFactory factory;

        /// <summary>
        /// Supplies error nodes and builders to generic parsing and editing code without that code
        /// knowing the concrete constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2AlterTableDetachPartition,Builder>
        {
            protected override Db2AlterTableDetachPartition CreateErrorNode(ref LocationInfo location)
            {
                // Goes through the location-only constructor, so the result is flagged as an error
                // node.
                return new Db2AlterTableDetachPartition(ref location);
            }

            protected override Db2AlterTableDetachPartition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2AlterTableDetachPartition(text);
            }

            public override Builder CreateBuilder(Db2AlterTableDetachPartition node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as ISerializerDelegate so it can be found by composition rather than registered
        /// by hand.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<Db2AlterTableDetachPartition>
        {
            public override long Key
            {
                // Returns this class's uniqueKey constant, which sets this serializer apart from
                // the other node serializers.
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes children in slot order; CreateObject must read them back in exactly this
            /// sequence.
            /// </summary>
            protected override void WriteChildren(Db2AlterTableDetachPartition node, SerializerContext ctx)
            {
                ctx.Write(node.Detach);
                ctx.Write(node.Partition);
                ctx.Write(node.PartitionName);
                ctx.Write(node.Into);
                ctx.Write(node.TableName);
            }

            /// <summary>
            /// Reads the five children in write order and casts each to its field type. It calls
            /// the unchecked constructor, so a null read from the stream is stored as is.
            /// </summary>
            protected override Db2AlterTableDetachPartition CreateObject(SerializerContext ctx)
            {
                return new Db2AlterTableDetachPartition(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    0);
            }
        }

        #endregion

        #region Language Services

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            // Ties this node to the DB2 language services singleton.
            get { return Db2LanguageServices.Instance; }
        }

        #endregion Language Services

        #region Node declaration

        public const string NodeName = "AlterTableDetachPartition";

        /// <summary>
        /// Set once by the static constructor and read by every instance constructor.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        /// <summary>
        /// Reading Db2LanguageServices.InitToken here makes that type initialize before the first
        /// node of this class is created.
        /// </summary>
        static Db2AlterTableDetachPartition() {
            InitToken = Db2LanguageServices.InitToken;
        }

        #endregion

        #region Unique Key
        /// <summary>
        /// Serializer key for this node type; it differs from the one used by the drop-constraint
        /// node.
        /// </summary>
        const long uniqueKey = 639276723740000626L;
        #endregion
        #region Copy and builder methods
        /// <summary>
        /// Only the two names can be replaced; Detach, Partition and Into are always reused from
        /// this node. A null argument keeps the current value, so Copy(tableName: t) changes only
        /// the table name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2AlterTableDetachPartition Copy(SqlName partitionName = null, SqlName tableName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Db2Emit.Instance.CreateAlterTableDetachPartition( this.Detach, this.Partition, partitionName ?? this.PartitionName, this.Into, tableName ?? this.TableName);
            // Records the copy against this node through trackerTokenSource, which may be null.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes each child through ctx in slot order and rebuilds the node from the results. All
        /// five children go through ctx, including the keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateAlterTableDetachPartition(
                ctx.Apply<SqlKeyword>(this.Detach),
                ctx.Apply<SqlKeyword>(this.Partition),
                ctx.Apply<SqlName>(this.PartitionName),
                ctx.Apply<SqlKeyword>(this.Into),
                ctx.Apply<SqlName>(this.TableName));
        }

        /// <summary>
        /// Editable form of the node. Only PartitionName and TableName can be set; the keywords
        /// come from the origin or from Db2Emit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<Db2AlterTableDetachPartition>
        {
            /// <summary>
            /// Member wrappers hold either a value or a nested builder for the child, which is why
            /// each name has Get/Set builder and slot methods.
            /// </summary>
            Member<SqlName> partitionName;
            Member<SqlName> tableName;
            /// <summary>
            /// With an origin, the builder starts from that node's names; without one, both members
            /// start empty.
            /// </summary>
            public Builder(Db2AlterTableDetachPartition origin = null) : base(origin) {
                if (origin != null) {
                    partitionName.Value = origin.PartitionName;
                    tableName.Value = origin.TableName;
                }
            }
            public override int TypeId { get { return Db2Constants.AlterTableDetachPartition; } }
            /// <summary>
            /// Null is rejected at assignment, so a name can only be left unset, not cleared.
            /// </summary>
            public SqlName PartitionName {
                get { return this.partitionName.Value; }
                set {
                    this.partitionName.SetValue(
                        value ?? throw new System.ArgumentNullException("value", "PartitionName value can't be null."),
                        this
                    );
                }
            }
            /// <summary>
            /// Returns a builder for the partition name, made through factory and kept in the
            /// member so that BuildImpl picks up its result.
            /// </summary>
            public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.partitionName);
            }
            /// <summary>
            /// Replaces the partition name with a nested builder whose output is used at build
            /// time.
            /// </summary>
            public void SetPartitionNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.partitionName.SetBuilder( builder, this);
            }
            /// <summary>
            /// The proxy gets the member by ref through the static lambda, so writes through it go
            /// to this builder's field.
            /// </summary>
            public MemberProxy<SqlName> GetPartitionNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(
                    this,
                    static (Builder builder) => ref builder.partitionName
                );
            }

            public SqlName TableName {
                get { return this.tableName.Value; }
                set {
                    this.tableName.SetValue(
                        value ?? throw new System.ArgumentNullException("value", "TableName value can't be null."),
                        this
                    );
                }
            }
            public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.tableName);
            }
            public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.tableName.SetBuilder( builder, this);
            }
            public MemberProxy<SqlName> GetTableNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(
                    this,
                    static (Builder builder) => ref builder.tableName
                );
            }

            /// <summary>
            /// With an origin, builds through Copy, so the origin's keywords are kept. Without one,
            /// builds a new node with Db2Emit's own keywords.
            /// </summary>
            protected override Db2AlterTableDetachPartition BuildImpl()
            {
                if((object)this.Origin != null)
                {
                    return this.Origin.Copy(this.partitionName.GetValue(), this.tableName.GetValue(), this.CopyTrackerToken);
                }
                try {
                    // Comments collected on the builder are passed only on this path; the Copy
                    // path does not take them.
                    return Db2Emit.Instance.AlterTableDetachPartition(this.partitionName.GetValue(), this.tableName.GetValue(), this.Comments);
                }
                catch (System.ArgumentNullException e) {
                    // Turns a null-argument failure, such as an unset TableName, into the
                    // builder's missing-member error.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}




namespace Miberia.DB2.Sql.Ast {

    /// <summary>
    /// AlterTableDropConstraintName
    /// </summary>
    public class Db2AlterTableDropConstraintName : SqlDropTableElement, IDb2Ast
    {
        /// <summary>
        /// Hides the base class's Keyword with a DB2-specific type; slot 0 and serialization use
        /// this field.
        /// </summary>
        public new readonly Db2DropElementKeywordValue Keyword;
        /// <summary>
        /// Name of the constraint to drop; slot index 1.
        /// </summary>
        public readonly SqlName ConstraintName;

        #region Constructors

        /// <summary>
        /// Validates both children before chaining; the conditional always yields keyword, because
        /// MemberValidation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2AlterTableDropConstraintName(
            Db2DropElementKeywordValue keyword,
            SqlName constraintName)
            : this(
                MemberValidation(
                    keyword,
                    constraintName)
                    ? keyword
                    : default(Db2DropElementKeywordValue),
                constraintName,
                0)
        { }

        /// <summary>
        /// Reports the first null in the order Keyword, then ConstraintName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            Db2DropElementKeywordValue keyword,
            SqlName constraintName)
        {
            string missing =
                keyword is null ? "Keyword" :
                constraintName is null ? "ConstraintName" :
                default(string);
            if (missing != null)
            {
                throw new System.ArgumentNullException(missing, "Db2AlterTableDropConstraintName must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked constructor reached by deserialization through the trailing int, which is not
        /// read. The base gets only 0, so both children live in this class's fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterTableDropConstraintName(
            Db2DropElementKeywordValue keyword,
            SqlName constraintName, int __filler)
            : base(0)
        {
            ReferenceEquals(InitToken, null);
            this.Keyword = keyword;
            this.ConstraintName = constraintName;
        }

        [ExcludeFromCodeCoverage]
        internal Db2AlterTableDropConstraintName(
            Db2DropElementKeywordValue keyword,
            SqlName constraintName, ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(
                    keyword,
                    constraintName)
                    ? keyword
                    : default(Db2DropElementKeywordValue),
                constraintName)
        { }

        /// <summary>
        /// Unchecked constructor that records position; it passes false so the base does not treat
        /// the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterTableDropConstraintName(
            ref LocationInfo locationInfo,
            Db2DropElementKeywordValue keyword,
            SqlName constraintName)
            : base(
                ref locationInfo,
                false)
        {
            ReferenceEquals(InitToken, null);
            this.Keyword = keyword;
            this.ConstraintName = constraintName;
        }


        [ExcludeFromCodeCoverage]
        protected Db2AlterTableDropConstraintName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { ReferenceEquals(InitToken, null); }

        [ExcludeFromCodeCoverage]
        protected internal Db2AlterTableDropConstraintName(Sequence<PlainAtom> text)
            : base(text)
        { ReferenceEquals(InitToken, null); }

        /// <summary>
        /// Location-only constructor, used by NodeFactory; it always creates an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2AlterTableDropConstraintName(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        { ReferenceEquals(InitToken, null); }

        [ExcludeFromCodeCoverage]
        protected Db2AlterTableDropConstraintName(PlainAtom node) : base(node)
        {
            ReferenceEquals(InitToken, null);
        }

        #endregion Constructors

        #region Compound Methods

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Db2Constants.AlterTableDropConstraintName; }
        }

        /// <summary>
        /// Slot 0 is the hiding Keyword field, not the base one; slot 1 is ConstraintName. Any
        /// other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index) {
                case 0: return slot.Fill(this.Keyword);
                case 1: return slot.Fill(this.ConstraintName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get {
                // Matches the two cases in GetSlot.
                return 2;
            }
        }

        /// <summary>
        /// Cached on first access, like the detach-partition factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<Db2AlterTableDropConstraintName,Builder> Factory
        {
            get {
                if (factory == null) {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2AlterTableDropConstraintName,Builder>
        {
            protected override Db2AlterTableDropConstraintName CreateErrorNode(ref LocationInfo location)
            {
                return new Db2AlterTableDropConstraintName(ref location);
            }

            protected override Db2AlterTableDropConstraintName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2AlterTableDropConstraintName(text);
            }

            public override Builder CreateBuilder(Db2AlterTableDropConstraintName node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<Db2AlterTableDropConstraintName>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(Db2AlterTableDropConstraintName node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                ctx.Write(node.ConstraintName);
            }

            /// <summary>
            /// Reads Keyword then ConstraintName, matching WriteChildren. It uses the unchecked
            /// constructor.
            /// </summary>
            protected override Db2AlterTableDropConstraintName CreateObject(SerializerContext ctx)
            {
                return new Db2AlterTableDropConstraintName(
                    (Db2DropElementKeywordValue)ctx.Read(),
                    (SqlName)ctx.Read(), 0);
            }
        }

        #endregion

        #region Language Services

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return Db2LanguageServices.Instance; }
        }

        #endregion Language Services

        #region Node declaration

        public new const string NodeName = "AlterTableDropConstraintName";

        private static readonly Zenletia.Common.Nil InitToken;

        /// <summary>
        /// Makes Db2LanguageServices initialize before any node of this class is constructed.
        /// </summary>
        static Db2AlterTableDropConstraintName() {
            InitToken = Db2LanguageServices.InitToken;
        }

        #endregion

        #region Unique Key
        /// <summary>
        /// Serializer key for this node type.
        /// </summary>
        const long uniqueKey = 639276723740002374L;
        #endregion
        #region Copy and builder methods
        /// <summary>
        /// Unlike the detach-partition Copy, the keyword can also be replaced here; null for any
        /// argument keeps the current value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2AlterTableDropConstraintName Copy(Db2DropElementKeywordValue keyword = null, SqlName constraintName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Db2Emit.Instance.CreateAlterTableDropConstraintName( keyword ?? this.Keyword, constraintName ?? this.ConstraintName);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes both children through ctx and rebuilds the node through Db2Emit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateAlterTableDropConstraintName(
                ctx.Apply<Db2DropElementKeywordValue>(this.Keyword),
                ctx.Apply<SqlName>(this.ConstraintName));
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<Db2AlterTableDropConstraintName>
        {
            /// <summary>
            /// Plain field rather than a Member wrapper, so the keyword has no nested-builder or
            /// slot methods; setting it calls SetModified directly.
            /// </summary>
            Db2DropElementKeywordValue keyword;
            Member<SqlName> constraintName;
            /// <summary>
            /// Copies the origin's keyword and constraint name so that the getters report them
            /// before any edit.
            /// </summary>
            public Builder(Db2AlterTableDropConstraintName origin = null) : base(origin) {
                if (origin != null) {
                    this.keyword = origin.Keyword;
                    this.constraintName.Value = origin.ConstraintName;
                }
            }
            public override int TypeId { get { return Db2Constants.AlterTableDropConstraintName; } }
            public Db2DropElementKeywordValue Keyword {
                get { return this.keyword; }
                set {
                    // Null is allowed only when there is an origin. For example, a builder made
                    // from a node with keyword K and then given Keyword = null passes null to
                    // Copy, where keyword ?? this.Keyword restores K.
                    if((object)this.Origin == null && (object)value == null)
                    {
                        throw new System.ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    this.keyword = value;
                    SetModified();
                }
            }
            public SqlName ConstraintName {
                get { return this.constraintName.Value; }
                set {
                    // Null is always rejected here, origin or not.
                    this.constraintName.SetValue(
                        value ?? throw new System.ArgumentNullException("value", "ConstraintName value can't be null."),
                        this
                    );
                }
            }
            public TBuilder GetConstraintNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Creates or reuses a nested builder for the constraint name through factory.
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.constraintName);
            }
            public void SetConstraintNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.constraintName.SetBuilder( builder, this);
            }
            /// <summary>
            /// The ref-returning lambda lets the proxy read and write this builder's constraintName
            /// member in place.
            /// </summary>
            public MemberProxy<SqlName> GetConstraintNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(
                    this,
                    static (Builder builder) => ref builder.constraintName
                );
            }

            /// <summary>
            /// With an origin, delegates to Copy, whose null fallbacks keep any unset values.
            /// Without one, the keyword must have been set or Db2Emit receives null.
            /// </summary>
            protected override Db2AlterTableDropConstraintName BuildImpl()
            {
                if((object)this.Origin != null)
                {
                    return this.Origin.Copy(this.keyword, this.constraintName.GetValue(), this.CopyTrackerToken);
                }
                try {
                    // No comments are passed on this path. Any ArgumentNullException from Db2Emit
                    // becomes the builder's missing-member error.
                    return Db2Emit.Instance.AlterTableDropConstraintName(this.keyword, this.constraintName.GetValue());
                }
                catch (System.ArgumentNullException e) {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
