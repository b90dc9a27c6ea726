using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
    /// <summary>
    /// HvDistributeBy represents a pertinent node element.
    /// </summary>
    ///
    /// <remarks>
    /// <para>
    /// For additional information, refer to the description of
    /// <see cref="HvAst"/>.
    /// </para>
    /// <para>
    /// This class implements immutable objects that contain three
    /// mandatory members and; <see cref="HvDistributeBy.Distribute"/>,
    /// <see cref="HvDistributeBy.By"/>, and <see cref="HvDistributeBy.Columns"/>.
    /// </para>
    /// </remarks>
    [GrammarElementAttribute("DISTRIBUTE BY")]
    [CategoryAttribute("DDL Content")]
    public class HvDistributeBy : SqlSelectBodyClause, IHvAst, ISqlWindowPartitioning
    {
        public readonly HvKeyword Distribute;
        public readonly SqlKeyword By;
        public readonly Sequence<SqlOrderByValue, SqlComma> Columns;

        public const string NodeName = "DistributeBy";
        private static readonly Nil InitToken = HvLanguageServices.InitToken;

        /// <summary>
        /// Yields one entry per column in order; an entry that is not a SqlOrderDirection yields
        /// null rather than being skipped, so callers must handle null elements.
        /// </summary>
        public IEnumerable<SqlExpr> GetPartitionElements()
        {
            foreach (var instance in this.Columns)
            {
                yield return (instance as SqlOrderDirection)?.Expr;
            }
        }
        /// <summary>
        /// Initializes an instance of
        /// <see cref="HvDistributeBy"/>.
        /// </summary>
        ///
        /// <param name="distribute" type="HvKeyword">
        /// A <c>constant</c> <see cref="HvKeyword.DistributeDesignator"/>.
        /// </param>
        /// <param name="by" type="Miberia.AnsiSql.AST.SqlKeyword">
        /// A <c>constant</c> <see cref="SqlKeyword.By"/>.
        /// </param>
        /// <param name="columns" type="Zenletia.Common.AST.Sequence<SqlOrderByValue, SqlComma>">
        /// A <c>non-null</c> <see cref="ISqlExpr"/> object.
        /// </param>
        ///
        /// <exception cref="System.ArgumentNullException">
        /// Thrown when either <paramref name="distribute"/>, <paramref name="by"/>, or <paramref name="columns"/> are <c>null</c>.
        /// </exception>
        [ExcludeFromCodeCoverage]
        internal HvDistributeBy(HvKeyword distribute, SqlKeyword by, Sequence<SqlOrderByValue, SqlComma> columns) : this(MemberValidation(distribute, by, columns) ? distribute : null, by, columns, 0)
        { }

        /// <summary>
        /// Called from constructor initializers so all three members are checked before the base
        /// constructor runs; it throws on the first null in the order distribute, by, columns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(HvKeyword distribute, SqlKeyword by, Sequence<SqlOrderByValue, SqlComma> columns)
        {
            if (distribute == null) { throw new ArgumentNullException(nameof(Distribute), $"HvDistributeBy must not contain null members."); };
            if (by == null) { throw new ArgumentNullException(nameof(By), $"HvDistributeBy must not contain null members."); };
            if (columns == null) { throw new ArgumentNullException(nameof(Columns), $"HvDistributeBy must not contain null members."); };
            return true;
        }

        /// <summary>
        /// Non-validating path used by the validating overload and by deserialization; the int
        /// argument exists only to tell the overloads apart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvDistributeBy(HvKeyword distribute, SqlKeyword by, Sequence<SqlOrderByValue, SqlComma> columns, int __filler) : base(0)
        {
            // Touching InitToken forces Hive language service initialization, because this class
            // derives from SqlSelectBodyClause rather than HvCompound and so would not get it from
            // the base.
            object init = InitToken;

            this.Distribute = distribute;
            this.By = by;
            this.Columns = columns;
        }

        [ExcludeFromCodeCoverage]
        internal HvDistributeBy(HvKeyword distribute, SqlKeyword by, Sequence<SqlOrderByValue, SqlComma> columns, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(distribute, by, columns) ? distribute : null, by, columns)
        { }

        [ExcludeFromCodeCoverage]
        protected HvDistributeBy(ref LocationInfo locationInfo, HvKeyword distribute, SqlKeyword by, Sequence<SqlOrderByValue, SqlComma> columns) : base(locationInfo: ref locationInfo, isError: false)
        {
            object init = InitToken;

            this.Distribute = distribute;
            this.By = by;
            this.Columns = columns;
        }

        /// <summary>
        /// Error-node constructors leave Distribute, By and Columns null; GetSlot and
        /// GetPartitionElements would then fail on the null Columns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvDistributeBy(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            object init = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal HvDistributeBy(Sequence<PlainAtom> text) : base(text)
        {
            object init = InitToken;

        }

        [ExcludeFromCodeCoverage]
        protected internal HvDistributeBy(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            object init = InitToken;

        }

        [ExcludeFromCodeCoverage]
        protected HvDistributeBy(PlainAtom node) : base(node)
        {
            object init = InitToken;

        }

        /// <summary>
        /// The ast node type.
        /// </summary>
        ///
        /// <value>
        /// <c>HvConstants.DistributeBy</c>.
        /// </value>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return HvConstants.DistributeBy; } }

        /// <summary>
        /// Populates a slot based on an index.
        /// </summary>
        /// <param name="index">
        /// The index of the slot to be populated.
        /// </param>
        /// <param name="slot">
        /// A <c>target</c> <see cref="Slot"/> to be populated.
        /// </param>
        /// <returns>
        /// An <c>integer</c> representing the first index
        /// after the slot's indexes.
        /// </returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots follow source order: DISTRIBUTE, BY, then the column list. The column sequence
            // fills its own slots, so the returned index may advance past more than one slot.
            switch (index)
            {
                case 0:
                    return slot.Fill(Distribute);
                case 1:
                    return slot.Fill(By);
                case 2:
                    return Columns.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        /// <summary>
        /// Gets a factory that creates
        /// new instances of <see cref="HvDistributeBy"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<HvDistributeBy, Builder> Factory
        {
            // Lazy creation without locking; a race can create two stateless factories, and either
            // is equivalent.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;

        /// <summary>
        /// Serialization key for this node type; it must stay unique and stable or stored data will
        /// no longer deserialize.
        /// </summary>
        private const long uniqueKey = 639276723729528003L;

        /// <summary>
        /// Creates a copy of the current <see cref="HvDistributeBy"/>, updating any number of
        /// its properties.
        /// </summary>
        ///
        /// <param name="columns" type="Zenletia.Common.AST.Sequence<SqlOrderByValue, SqlComma>">
        /// The <see cref="Zenletia.Common.AST.Sequence<SqlOrderByValue, SqlComma>"/> of the node to be copied.
        ///  The new node's <see cref="HvDistributeBy.Columns"/> property will be set to this value and not to the current node's.
        /// </param>
        ///
        /// <returns>
        /// A new <see cref="HvDistributeBy"/> object or a subtype if overriden.
        /// </returns>
        [ExcludeFromCodeCoverage]
        public HvDistributeBy Copy(Sequence<SqlOrderByValue, SqlComma> columns = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the column list can be replaced; both keywords are always taken from this node.
            // Passing null keeps the current columns.
            HvDistributeBy retNode = HvEmit.Instance.CreateDistributeBy(distribute: this.Distribute, by: this.By, columns: columns ?? this.Columns);
            TrackCopy(retNode, trackerTokenSource);
            return retNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return HvEmit.Instance.CreateDistributeBy(distribute: ctx.Apply(this.Distribute), by: ctx.Apply(this.By), columns: ctx.Apply(this.Columns));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return HvLanguageServices.Instance;
            }
        }


        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvDistributeBy, HvDistributeBy.Builder>
        {
            protected override HvDistributeBy CreateErrorNode(ref LocationInfo location) { return new HvDistributeBy(ref location); }

            protected override HvDistributeBy CreateErrorNode(Sequence<PlainAtom> text) { return new HvDistributeBy(text); }

            public override HvDistributeBy.Builder CreateBuilder(HvDistributeBy node)
            {
                return new HvDistributeBy.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<HvDistributeBy>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The keywords are written as single objects but Columns writes itself; CreateObject
            /// must mirror this, reading two objects and then calling Sequence.Read.
            /// </summary>
            protected override void WriteChildren(HvDistributeBy node, SerializerContext ctx)
            {
                ctx.Write(node.Distribute);
                ctx.Write(node.By);
                node.Columns.Serialize(ctx);
            }

            protected override HvDistributeBy CreateObject(SerializerContext ctx)
            {
                // Bypasses member validation, so a malformed stream produces a node with null
                // members instead of an exception.
                return new HvDistributeBy((HvKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                Sequence<SqlOrderByValue, SqlComma>.Read(ctx),
                0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<HvDistributeBy>
        {
            private Sequence<SqlOrderByValue, SqlComma> columns;
            private SequenceBuilder<SqlOrderByValue, SqlComma> columnsBuilder;

            public Builder(HvDistributeBy origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.columns = origin.Columns;
                }
            }

            public override int TypeId { get { return HvConstants.DistributeBy; } }

            /// <summary>
            /// Created lazily from the current column sequence; once it exists it takes priority
            /// over the columns field in BuildImpl.
            /// </summary>
            public SequenceBuilder<SqlOrderByValue, SqlComma> ColumnsBuilder
            {
                get { return columnsBuilder ?? (columnsBuilder = CreateSequenceBuilder(this.columns)); }
            }
            public Sequence<SqlOrderByValue, SqlComma> Columns
            {
                get => columns;
                set
                {
                    // Assigning a sequence discards any pending column builder so the new value is
                    // not overridden by stale builder edits, and marks the builder as changed.
                    this.columns = value; this.SetModified(); this.columnsBuilder = null;
                }

            }

            protected override HvDistributeBy BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Builder edits win over the stored sequence; with an origin, the result is a
                    // tracked copy that keeps the original keywords.
                    return this.Origin.Copy(
                        columns: this.columnsBuilder?.Build() ?? this.columns,
                        trackerTokenSource: this.CopyTrackerToken);
                }

                // A null column list surfaces as ArgumentNullException from node creation and is
                // rethrown as a missing-member error.
                try
                {
                    return HvEmit.Instance.DistributeBy(columns: this.columnsBuilder?.Build() ?? this.columns,
                        comments: this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        
    }
}
