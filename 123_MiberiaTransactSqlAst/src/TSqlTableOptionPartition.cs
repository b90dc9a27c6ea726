/*
 * Models a T-SQL table option written as PARTITION ( column RANGE [direction] FOR VALUES ( expr,
 * ... ) ) as an immutable syntax node that keeps every keyword and punctuator token beside the
 * column name, an optional direction keyword and a comma-separated list of boundary expressions.
 * The internal constructors validate the required members and then delegate to protected
 * constructors that only assign fields. Other constructors build error nodes from a location or
 * raw text. GetSlot, SlotCount and the nested Serializer all walk the eleven children in the same
 * declaration order, so a change to one must be mirrored in the others. Copy and the Builder never
 * mutate a node; they produce a new one through TSqlEmit.
 */
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Atom = Zenletia.Common.AST.Atom;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Transact.Sql.Ast
{
    public class TSqlTableOptionPartition : TSqlTableOption
    {
        public readonly SqlKeyword Partition;
        public readonly SqlPunctuator Lpar;
        public readonly SqlName PartitionColumnName;
        public readonly SqlKeyword Range;
        /// <summary>
        /// Only member allowed to be absent, which is why MemberValidation skips it; the empty case
        /// is expressed by the Option, not by null.
        /// </summary>
        public readonly Option<SqlOuterJoinTypeKeyword> LeftRight;
        public readonly SqlKeyword For;
        public readonly SqlKeyword Values;
        public readonly SqlPunctuator Lpar2;
        /// <summary>
        /// Must be non-null, but nothing here requires it to contain at least one expression.
        /// </summary>
        public readonly Sequence<SqlExpr, SqlComma> BoundaryValue;
        public readonly SqlPunctuator Rpar;
        public readonly SqlPunctuator Rpar2;

        /// <summary>
        /// Validation runs inside the this(...) argument list, so it happens before any field is
        /// set. The ternary always yields partition, because MemberValidation either returns true
        /// or throws. The trailing default selects the assigning overload that takes a filler int.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlTableOptionPartition(SqlKeyword partition, SqlPunctuator lpar, SqlName partitionColumnName, SqlKeyword range, Option<SqlOuterJoinTypeKeyword> leftRight, SqlKeyword @for, SqlKeyword values, SqlPunctuator lpar2, Sequence<SqlExpr, SqlComma> boundaryValue, SqlPunctuator rpar, SqlPunctuator rpar2)
            : this(MemberValidation(partition, lpar, partitionColumnName, range, @for, values, lpar2, boundaryValue, rpar, rpar2) ? partition : default, lpar, partitionColumnName, range, leftRight, @for, values, lpar2, boundaryValue, rpar, rpar2, default)
        {
        }
        /// <summary>
        /// Checks the required members in declaration order and reports only the first null one.
        /// For example, if both lpar and range are null, the exception names Lpar, not Range.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword partition, SqlPunctuator lpar, SqlName partitionColumnName, SqlKeyword range, SqlKeyword @for, SqlKeyword values, SqlPunctuator lpar2, Sequence<SqlExpr, SqlComma> boundaryValue, SqlPunctuator rpar, SqlPunctuator rpar2)
        {
            var __invalidMember =
               partition == null ? nameof(Partition) :
               lpar == null ? nameof(Lpar) :
               partitionColumnName == null ? nameof(PartitionColumnName) :
               range == null ? nameof(Range) :
               @for == null ? nameof(For) :
               values == null ? nameof(Values) :
               lpar2 == null ? nameof(Lpar2) :
               boundaryValue == null ? nameof(BoundaryValue) :
               rpar == null ? nameof(Rpar) :
               rpar2 == null ? nameof(Rpar2) :
               null;
            if (__invalidMember != null)
               throw new ArgumentNullException(__invalidMember, $"{nameof(TSqlTableOptionPartition)} must not contain null members.");
            // Returns true instead of void so the check can be used as an expression inside a
            // constructor initializer.
            return true;
        }
        /// <summary>
        /// Assigns fields without any null checks; the filler int exists only to give this overload
        /// a distinct signature, and the serializer reaches it by passing 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlTableOptionPartition(SqlKeyword partition, SqlPunctuator lpar, SqlName partitionColumnName, SqlKeyword range, Option<SqlOuterJoinTypeKeyword> leftRight, SqlKeyword @for, SqlKeyword values, SqlPunctuator lpar2, Sequence<SqlExpr, SqlComma> boundaryValue, SqlPunctuator rpar, SqlPunctuator rpar2, int __filler) : base(0)
        {
            this.Partition = partition;
            this.Lpar = lpar;
            this.PartitionColumnName = partitionColumnName;
            this.Range = range;
            this.LeftRight = leftRight;
            this.For = @for;
            this.Values = values;
            this.Lpar2 = lpar2;
            this.BoundaryValue = boundaryValue;
            this.Rpar = rpar;
            this.Rpar2 = rpar2;
        }
        /// <summary>
        /// Same validation path as the plain internal constructor, but it also records source
        /// location through the ref parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlTableOptionPartition(SqlKeyword partition, SqlPunctuator lpar, SqlName partitionColumnName, SqlKeyword range, Option<SqlOuterJoinTypeKeyword> leftRight, SqlKeyword @for, SqlKeyword values, SqlPunctuator lpar2, Sequence<SqlExpr, SqlComma> boundaryValue, SqlPunctuator rpar, SqlPunctuator rpar2, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(partition, lpar, partitionColumnName, range, @for, values, lpar2, boundaryValue, rpar, rpar2) ? partition : default, lpar, partitionColumnName, range, leftRight, @for, values, lpar2, boundaryValue, rpar, rpar2)
        {
        }
        /// <summary>
        /// Location-carrying assigning constructor; it passes default for the base flag that the
        /// error-node constructors set explicitly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlTableOptionPartition(ref LocationInfo locationInfo, SqlKeyword partition, SqlPunctuator lpar, SqlName partitionColumnName, SqlKeyword range, Option<SqlOuterJoinTypeKeyword> leftRight, SqlKeyword @for, SqlKeyword values, SqlPunctuator lpar2, Sequence<SqlExpr, SqlComma> boundaryValue, SqlPunctuator rpar, SqlPunctuator rpar2)
            : base(ref locationInfo, default)
        {
            this.Partition = partition;
            this.Lpar = lpar;
            this.PartitionColumnName = partitionColumnName;
            this.Range = range;
            this.LeftRight = leftRight;
            this.For = @for;
            this.Values = values;
            this.Lpar2 = lpar2;
            this.BoundaryValue = boundaryValue;
            this.Rpar = rpar;
            this.Rpar2 = rpar2;
        }
        /// <summary>
        /// Builds a node with location only, leaving every child field null, so GetSlot on such a
        /// node fills null children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlTableOptionPartition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TSqlTableOptionPartition(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Marks the node as an error by passing true; NodeFactory uses this overload for
        /// location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlTableOptionPartition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TSqlTableOptionPartition(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.TableOptionPartition;
        /// <summary>
        /// Maps a child index 0 to 10 to its member in declaration order; the optional and sequence
        /// members fill the slot themselves. Any index outside that range throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Partition);
                case 1: return slot.Fill(this.Lpar);
                case 2: return slot.Fill(this.PartitionColumnName);
                case 3: return slot.Fill(this.Range);
                case 4: return this.LeftRight.Fill(ref slot);
                case 5: return slot.Fill(this.For);
                case 6: return slot.Fill(this.Values);
                case 7: return slot.Fill(this.Lpar2);
                case 8: return this.BoundaryValue.Fill(ref slot);
                case 9: return slot.Fill(this.Rpar);
                case 10: return slot.Fill(this.Rpar2);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of cases in GetSlot, indexes 0 through 10.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 11;

        public const string NodeName = "TableOptionPartition";
        /// <summary>
        /// Created on first access to Factory and reused on every later access.
        /// </summary>
        private static TSqlTableOptionPartition.NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static global::Zenletia.Common.AST.Factory<TSqlTableOptionPartition, TSqlTableOptionPartition.Builder> Factory
        {
            get { return factory ??= new TSqlTableOptionPartition.NodeFactory(); }
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TSqlTableOptionPartition, TSqlTableOptionPartition.Builder>
        {
            protected override TSqlTableOptionPartition CreateErrorNode(ref LocationInfo location) =>
               new TSqlTableOptionPartition(ref location);

            protected override TSqlTableOptionPartition CreateErrorNode(Sequence<PlainAtom> text) =>
               new TSqlTableOptionPartition(text);

            public override TSqlTableOptionPartition.Builder CreateBuilder(TSqlTableOptionPartition node) =>
               new TSqlTableOptionPartition.Builder(node);
        }

        /// <summary>
        /// A null argument keeps the current value. leftRight is a nullable Option so that "not
        /// given" (null) differs from an explicitly empty Option. For example, passing only
        /// boundaryValue yields a node with the same column and direction and the new list. Every
        /// keyword and punctuator token is always carried over from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlTableOptionPartition Copy(
            SqlName partitionColumnName = null,
            Option<SqlOuterJoinTypeKeyword>? leftRight = default,
            Sequence<SqlExpr, SqlComma> boundaryValue = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __node__ = TSqlEmit.Instance.
                CreateTableOptionPartition(
                    this.Partition,
                    this.Lpar,
                    partitionColumnName ?? this.PartitionColumnName,
                    this.Range,
                    leftRight.HasValue ? leftRight.Value : this.LeftRight,
                    this.For,
                    this.Values,
                    this.Lpar2,
                    boundaryValue ?? this.BoundaryValue,
                    this.Rpar,
                    this.Rpar2);
            // Links the new node to this one through the optional token source before it is
            // returned.
            this.TrackCopy(__node__, trackerTokenSource);
            return __node__;
        }
        /// <summary>
        /// Rebuilds the node by passing every child, including tokens, through the replacer
        /// context, in the same order as the slots.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
           TSqlEmit.Instance.
                CreateTableOptionPartition(
                    ctx.Apply(this.Partition),
                    ctx.Apply(this.Lpar),
                    ctx.Apply(this.PartitionColumnName),
                    ctx.Apply(this.Range),
                    ctx.Apply(this.LeftRight),
                    ctx.Apply(this.For),
                    ctx.Apply(this.Values),
                    ctx.Apply(this.Lpar2),
                    ctx.Apply(this.BoundaryValue),
                    ctx.Apply(this.Rpar),
                    ctx.Apply(this.Rpar2));
        //-----------------------------------------------------------------------------------------
        //                                      Serializer
        //-----------------------------------------------------------------------------------------
        [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<TSqlTableOptionPartition>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order here must match the read order in CreateObject exactly, because
            /// children are read back positionally.
            /// </summary>
            protected override void WriteChildren(TSqlTableOptionPartition node, SerializerContext ctx)
            {
                ctx.Write(node.Partition);
                ctx.Write(node.Lpar);
                ctx.Write(node.PartitionColumnName);
                ctx.Write(node.Range);
                // The optional member and the sequence member write their own encoding instead of
                // going through ctx.Write.
                node.LeftRight.Serialize(ctx);
                ctx.Write(node.For);
                ctx.Write(node.Values);
                ctx.Write(node.Lpar2);
                node.BoundaryValue.Serialize(ctx);
                ctx.Write(node.Rpar);
                ctx.Write(node.Rpar2);
            }
            /// <summary>
            /// Passing 0 picks the filler constructor, so a deserialized node skips
            /// MemberValidation and takes whatever the stream contains.
            /// </summary>
            protected override TSqlTableOptionPartition CreateObject(SerializerContext ctx) =>
               new TSqlTableOptionPartition(
                  (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                  (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
                  (Miberia.AnsiSql.AST.SqlName)ctx.Read(),
                  (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                  Option<SqlOuterJoinTypeKeyword>.Read(ctx),
                  (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                  (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                  (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
                  Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>.Read(ctx),
                  (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
                  (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
                  0);
        }

        /// <summary>
        /// The serializer reports this constant through Key to identify this node type.
        /// </summary>
        private const long uniqueKey = 639276723842226129L;
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlTableOptionPartition>
        {
            /// <summary>
            /// Shared across all builders and created on the first GetPartitionColumnNameSlot call.
            /// </summary>
            private static MemberAccessor<SqlName, TSqlTableOptionPartition.Builder> partitionColumnNameAccessor;
            private Member<SqlName> partitionColumnName;
            /// <summary>
            /// Kept as a plain keyword, which stays null when the origin has no direction or when
            /// there is no origin.
            /// </summary>
            private SqlOuterJoinTypeKeyword leftRight;
            private Sequence<SqlExpr, SqlComma> boundaryValue;
            private SequenceBuilder<SqlExpr, SqlComma> boundaryValueBuilder;
            public Builder(TSqlTableOptionPartition origin = default) : base(origin)
            {
                // Without an origin, all three editable members start unset, so they must be
                // supplied before Build.
                if(origin != null)
                {
                    partitionColumnName.Value = origin.PartitionColumnName;
                    if(origin.LeftRight.HasValue)
                        leftRight = origin.LeftRight.Value;
                    boundaryValue = origin.BoundaryValue;
                }
            }
            public override int TypeId => TSqlConstants.TableOptionPartition;
            public SqlName PartitionColumnName
            {
                get => partitionColumnName.Value;
                // Null is rejected at once rather than at build time.
                set => partitionColumnName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PartitionColumnName value can't be null."), this);
            }
            /// <summary>
            /// Returns a nested builder for the column name, stored in the same member as a
            /// directly set value.
            /// </summary>
            public TBuilder GetPartitionColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
               ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.partitionColumnName);
            public void SetPartitionColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName =>
               partitionColumnName.SetBuilder(builder, this);
            public MemberProxy<SqlName> GetPartitionColumnNameSlot() =>
               CreateMemberProxy(
                  this, 
                  partitionColumnNameAccessor ??= new MemberAccessor<SqlName, TSqlTableOptionPartition.Builder>(static builder => ref builder.partitionColumnName));

            public SqlOuterJoinTypeKeyword LeftRight { get => leftRight; set { leftRight = value; SetModified(); } }
            /// <summary>
            /// Created lazily from the current boundaryValue; after creation, edits go through this
            /// builder, and BuildImpl prefers it over the raw value.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> BoundaryValueBuilder => boundaryValueBuilder ??= CreateSequenceBuilder(boundaryValue);
            public Sequence<SqlExpr, SqlComma> BoundaryValue
            {
                get => boundaryValue;
                // Discards any existing sequence builder so that a later BoundaryValueBuilder call
                // starts from the newly assigned list.
                set { boundaryValue = value; SetModified();  boundaryValueBuilder = null; }
            }
            /// <summary>
            /// An origin causes a Copy, so unchanged tokens and values are reused and the copy can
            /// be tracked; otherwise a fresh node is emitted.
            /// </summary>
            protected override TSqlTableOptionPartition BuildImpl()
            {
                if(Origin != null)
                    return Origin.Copy(
                        partitionColumnName.GetValue(), 
                        leftRight, 
                        boundaryValueBuilder?.Build() ?? boundaryValue, 
                        CopyTrackerToken);
                else
                    try
                    {
                        // Only the three editable members and the collected comments are passed;
                        // TSqlEmit is responsible for supplying the keyword and punctuator tokens.
                        return TSqlEmit.Instance.TableOptionPartition(
                            partitionColumnName.GetValue(), 
                            leftRight, 
                            boundaryValueBuilder?.Build() ?? boundaryValue,
                            Comments);
                    }
                    catch (ArgumentNullException arg)
                    {
                        // A null member, such as an unset column name, surfaces as the builder's
                        // missing-member exception instead of a raw ArgumentNullException.
                        throw GetMissingMemberException(arg);
                    }
            }
        }    }
}
