/*
 * Defines an immutable SQL syntax tree node for a table period definition. It holds a required
 * SqlPeriodSpecification, an optional SqlArgumentList for the period bounds and a required
 * sequence of SqlAddSystemTimePeriodColumnList children. Internal constructors check the two
 * required members through MemberValidation, then chain to protected constructors that only assign
 * fields; other constructors build error nodes from a location or from raw atoms. Traversal reads
 * the children through GetSlot in the fixed order 0 to 2, and the nested Serializer writes and
 * reads them in that same order. Changes are made either with Copy, which keeps a member whose
 * argument is left null, or with the nested Builder, whose BuildImpl copies from its origin node
 * when it has one and otherwise asks SqlEmit for a new node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// The fields are readonly and set only in constructors, so any edit produces a new node
    /// through Copy, Replace or the Builder.
    /// </summary>
    public class SqlTablePeriodDefinition : SqlTableElement
    {
        /// <summary>
        /// Required child: the validating constructors throw ArgumentNullException when it is null.
        /// It is slot 0 and the first value serialized.
        /// </summary>
        public readonly SqlPeriodSpecification PeriodSpecification;
        /// <summary>
        /// Optional child. Absence is expressed by the Option rather than by this field, and
        /// GetSlot and the Serializer hand it to the Option's own Fill and Serialize.
        /// </summary>
        public readonly Option<SqlArgumentList> PeriodBeginEnd;
        /// <summary>
        /// Required sequence: MemberValidation rejects null, but an empty sequence passes the
        /// check.
        /// </summary>
        public readonly Sequence<SqlAddSystemTimePeriodColumnList> PeriodColumnList;
        //SqlTablePeriodDefinition
        #region Members
        public const string NodeName = "TablePeriodDefinition";
        /// <summary>
        /// Created on the first read of the Factory property and reused on later reads.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// MemberValidation either returns true or throws, so the null branch of the conditional is
        /// never taken. The trailing 0 selects the protected overload that assigns the fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTablePeriodDefinition(
            SqlPeriodSpecification periodSpecification,
            Option<SqlArgumentList> periodBeginEnd,
            Sequence<SqlAddSystemTimePeriodColumnList> periodColumnList)
            : this(MemberValidation(periodSpecification,periodColumnList)?periodSpecification:null,periodBeginEnd, periodColumnList, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlPeriodSpecification periodSpecification,
            Sequence<SqlAddSystemTimePeriodColumnList> periodColumnList)
        {
            // PeriodSpecification is tested first, so when both members are null the exception
            // names PeriodSpecification; PeriodBeginEnd is not checked at all.
            var message = periodSpecification == null ? "PeriodSpecification" : (periodColumnList == null ? "PeriodColumnList" : null);
            if(message!=null) throw new ArgumentNullException(message, "SqlTablePeriodDefinition must not contain null members.");
            return true;
        }
        /// <summary>
        /// Serializer.Key returns this value to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723485421210L;
        /// <summary>
        /// Assigns fields without any validation. The int parameter only tells this overload apart,
        /// and Serializer.CreateObject uses it to rebuild nodes from stored data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTablePeriodDefinition(
            SqlPeriodSpecification periodSpecification,
            Option<SqlArgumentList> periodBeginEnd,
            Sequence<SqlAddSystemTimePeriodColumnList> periodColumnList,
            int __filler)
        : base(0)
        {
            this.PeriodSpecification = periodSpecification;
            this.PeriodBeginEnd = periodBeginEnd;
            this.PeriodColumnList = periodColumnList;
        }

        /// <summary>
        /// Runs the same null check as the other internal constructor, but the node also records
        /// the given source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTablePeriodDefinition(
            SqlPeriodSpecification periodSpecification,
            Option<SqlArgumentList> periodBeginEnd,
            Sequence<SqlAddSystemTimePeriodColumnList> periodColumnList,
            ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(periodSpecification,periodColumnList)?periodSpecification:null, periodBeginEnd, periodColumnList)
        {
        }
        /// <summary>
        /// Passes isError as false to the base, which marks a regular node that carries a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTablePeriodDefinition(
            ref LocationInfo locationInfo,
            SqlPeriodSpecification periodSpecification,
            Option<SqlArgumentList> periodBeginEnd,
            Sequence<SqlAddSystemTimePeriodColumnList> periodColumnList)
        : base(ref locationInfo, false)
        {
            this.PeriodSpecification = periodSpecification;
            this.PeriodBeginEnd = periodBeginEnd;
            this.PeriodColumnList = periodColumnList;
        }

        [ExcludeFromCodeCoverage]
        protected SqlTablePeriodDefinition(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Builds an error node from raw text atoms, as NodeFactory does; the three child fields
        /// keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlTablePeriodDefinition(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Builds an error node at a location: isError is passed as true and no children are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlTablePeriodDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SqlTablePeriodDefinition(PlainAtom node) : base(node) { }

        /// <summary>
        /// Uses the same id as Builder.TypeId, so a node and its builder report one type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.TablePeriodDefinition;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            {
            // Slots come in the order PeriodSpecification, PeriodBeginEnd, PeriodColumnList. This
            // matches the Serializer's write order and the argument order in Replace.
            switch(index)
                {
                case 0:
                    return slot.Fill(this.PeriodSpecification);
                case 1:
                    // The Option fills the slot itself, which lets it handle the case where no
                    // argument list is present.
                    return this.PeriodBeginEnd.Fill(ref slot);
                case 2:
                    return (this.PeriodColumnList).Fill(ref slot);
                // Any index outside 0 to 2 throws, so SlotCount must stay equal to the number of
                // cases.
                default:
                    throw new IndexOutOfRangeException("Index out of bounds");
                }
            }
        }

        [ExcludeFromCodeCoverage]
                protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlTablePeriodDefinition, SqlTablePeriodDefinition.Builder> Factory => factory ?? ( factory = new NodeFactory() );

        /// <summary>
        /// Returns a new node built through SqlEmit, where each argument left null keeps this
        /// node's value. For example, Copy(periodColumnList: list) replaces only the column list
        /// and reuses the other two members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlTablePeriodDefinition Copy(
            SqlPeriodSpecification periodSpecification = null,
            Option<SqlArgumentList>? periodBeginEnd = null,
            Sequence<SqlAddSystemTimePeriodColumnList> periodColumnList = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateTablePeriodDefinition(
                periodSpecification ?? this.PeriodSpecification,
                periodBeginEnd.HasValue ? periodBeginEnd.Value : this.PeriodBeginEnd,
                periodColumnList ?? this.PeriodColumnList);
            // Links the result to this node through the tracker token source before it is
            // returned.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node through SqlEmit, passing each child through ctx.Apply in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            { return SqlEmit.Instance.CreateTablePeriodDefinition(
                                    ctx.Apply<SqlPeriodSpecification>(this.PeriodSpecification),
                                    ctx.Apply<SqlArgumentList>(this.PeriodBeginEnd),
                                    ctx.Apply<SqlAddSystemTimePeriodColumnList>(this.PeriodColumnList)); }
        }

        /// <summary>
        /// Supplies error nodes and builders for the public Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlTablePeriodDefinition, SqlTablePeriodDefinition.Builder>
        {
            protected override SqlTablePeriodDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new SqlTablePeriodDefinition(ref location);
            }

            protected override SqlTablePeriodDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlTablePeriodDefinition(text);
            }

            public override SqlTablePeriodDefinition.Builder CreateBuilder(SqlTablePeriodDefinition node)
            {
                return new SqlTablePeriodDefinition.Builder(node);
            }
        }

        #endregion

        #region Serializer

        /// <summary>
        /// The Export attribute registers this class with MEF composition as an
        /// ISerializerDelegate, so composition can find it by that contract.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlTablePeriodDefinition>
        {
            public override long Key => SqlTablePeriodDefinition.uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject: specification, then the
            /// optional begin/end list, then the column list.
            /// </summary>
            protected override void WriteChildren(SqlTablePeriodDefinition node, SerializerContext ctx)
            {
                ctx.Write<SqlPeriodSpecification>(node.PeriodSpecification);
                node.PeriodBeginEnd.Serialize(ctx);
                SequenceExt.Serialize(node.PeriodColumnList, ctx);
            }

            /// <summary>
            /// Reads the children back in the order WriteChildren wrote them. It calls the
            /// non-validating constructor, so no null check runs on this path.
            /// </summary>
            protected override SqlTablePeriodDefinition CreateObject(SerializerContext ctx)
            {
                return new SqlTablePeriodDefinition(
                (SqlPeriodSpecification)ctx.Read(),
                Option<SqlArgumentList>.Read(ctx),
                Sequence<SqlAddSystemTimePeriodColumnList>.Read(ctx),
                0);
            }
        }

        #endregion

        #region Builder

        /// <summary>
        /// Mutable counterpart of the node. Each member holds either a value or a nested builder,
        /// and BuildImpl turns the current state into a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlTablePeriodDefinition>
        {
            private BaseBuilder.Member<SqlPeriodSpecification> periodSpecification;
            private BaseBuilder.Member<SqlArgumentList> periodBeginEnd;
            /// <summary>
            /// Plain sequence value. Once periodColumnListBuilder exists, BuildImpl uses that
            /// builder's output instead of this field.
            /// </summary>
            private Sequence<SqlAddSystemTimePeriodColumnList> periodColumnList;
            private SequenceBuilder<SqlAddSystemTimePeriodColumnList> periodColumnListBuilder;
            /// <summary>
            /// With an origin, the three members are seeded from it. PeriodBeginEnd is copied only
            /// when present, so an absent list leaves that member unset.
            /// </summary>
            public Builder(SqlTablePeriodDefinition origin = null) : base(origin)
            {
                if(origin!=null)
                {
                    this.periodSpecification.Value = origin.PeriodSpecification;
                    if (origin.PeriodBeginEnd.HasValue)
                        this.periodBeginEnd.Value = origin.PeriodBeginEnd.Value;
                    this.periodColumnList = origin.PeriodColumnList;
                }
            }

            public override int TypeId=> SqlConstants.TablePeriodDefinition;

            public SqlPeriodSpecification PeriodSpecification
            {
                get { return this.periodSpecification.Value; }
                // Rejects null, unlike the PeriodBeginEnd setter, which accepts null to mean no
                // argument list.
                set { this.periodSpecification.SetValue(value?? throw new ArgumentNullException("value", "PeriodSpecification value can't be null."), this); }
            }

            /// <summary>
            /// Returns a nested builder for the member through the shared base helper, which stores
            /// it in this.periodSpecification.
            /// </summary>
            public TBuilder GetPeriodSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlPeriodSpecification where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ( (BaseBuilder.IBaseBuilder)( this ) ).GetBuilder<SqlPeriodSpecification, TNode, TBuilder>(factory, ref this.periodSpecification); }

            public void SetPeriodSpecificationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlPeriodSpecification
            { this.periodSpecification.SetBuilder(builder, this); }

            /// <summary>
            /// The lambda reaches the member field by reference, so writes through the proxy change
            /// this builder.
            /// </summary>
            public MemberProxy<SqlPeriodSpecification> GetPeriodSpecificationSlot()
            {
                return CreateMemberProxy<Builder, SqlPeriodSpecification>(this,
                    builder => ref builder.periodSpecification);
            }

            public SqlArgumentList PeriodBeginEnd
            {
                get { return this.periodBeginEnd.Value; }
                set { this.periodBeginEnd.SetValue(value, this); }
            }

            public TBuilder GetPeriodBeginEndBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlArgumentList where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ( (BaseBuilder.IBaseBuilder)( this ) ).GetBuilder<SqlArgumentList, TNode, TBuilder>(factory, ref this.periodBeginEnd); }

            /// <summary>
            /// Shortcut that uses SqlArgumentList.Factory as the builder factory.
            /// </summary>
            public SqlArgumentList.Builder GetPeriodBeginEndBuilder()
            { return this.GetPeriodBeginEndBuilder(SqlArgumentList.Factory); }

            public void SetPeriodBeginEndBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlArgumentList
            { this.periodBeginEnd.SetBuilder(builder, this); }

            public MemberProxy<SqlArgumentList> GetPeriodBeginEndSlot()
            {
                return CreateMemberProxy<Builder, SqlArgumentList>(this,
                    builder => ref builder.periodBeginEnd);
            }

            // property PeriodColumnList [Builder]

            public SequenceBuilder<SqlAddSystemTimePeriodColumnList> PeriodColumnListBuilder
            {
                get
                {
                    // Created on first access from the current periodColumnList and reused
                    // afterwards, so edits accumulate in one builder.
                    return this.periodColumnListBuilder != null ? this.periodColumnListBuilder :
                        (this.periodColumnListBuilder = base.CreateSequenceBuilder<SqlAddSystemTimePeriodColumnList>(this.periodColumnList));
                }
            }


            // Setter of the property [PeriodColumnList] 
            public Sequence<SqlAddSystemTimePeriodColumnList> PeriodColumnList
            {
                get { return this.periodColumnList; }
                set
                {
                    this.periodColumnList = value;
                    this.SetModified();
                    // Dropping the builder makes BuildImpl use the newly assigned sequence instead
                    // of any edits made to the old builder.
                    this.periodColumnListBuilder = null;
                }
            }

            // end property PeriodColumnList

            protected override SqlTablePeriodDefinition BuildImpl()
            {
                // With an origin, the node is built by copying the origin. A nested builder's
                // output takes precedence over a stored value, and Option.New wraps the begin/end
                // result, which may be null.
                if (this.Origin != null)
                    return this.Origin.Copy(
                    this.periodSpecification.GetValue(),
                        Option.New<SqlArgumentList>(this.periodBeginEnd.Builder?.Build() ?? this.periodBeginEnd.Value),
                        this.periodColumnListBuilder?.Build() ?? this.periodColumnList, CopyTrackerToken);
                // If building throws an ArgumentNullException, it is rethrown as the exception
                // that GetMissingMemberException makes from it.
                try
                {
                    // Without an origin, SqlEmit creates a new node, with nested builder output
                    // again taking precedence over stored values.
                    return SqlEmit.Instance.TablePeriodDefinition(
                        this.periodSpecification.GetValue(),
                        this.periodBeginEnd.Builder?.Build() ?? this.periodBeginEnd.Value,
                        this.periodColumnListBuilder?.Build() ?? this.periodColumnList);
                }
                catch (ArgumentNullException argNullEx) { throw this.GetMissingMemberException(argNullEx); }
            }
        }
        #endregion
    }
}
