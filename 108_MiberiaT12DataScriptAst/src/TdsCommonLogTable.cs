/*
 * Represents one parsed CommonLogTable statement as an immutable syntax node holding an optional
 * Point operator, a LogTable keyword and a table name. The internal constructors check that both
 * required members are non-null before storing them, while the serializer and the error paths use
 * overloads that skip that check. Copy, Replace and the nested Builder never change this node;
 * they make new nodes through TdsEmit.Instance. GetSlot, WriteChildren and CreateObject all use
 * the same child order: Point, LogTable, TableName.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Ast node for symbol CommonLogTable
    /// </summary>
    public class TdsCommonLogTable : TdsStatWithPoint
    {
        public readonly TdsKeyword LogTable;
        public readonly TdsTableName TableName;
        public const string NodeName = "CommonLogTable";

        /// <summary>
        /// Throws ArgumentNullException naming the first null member, checking LogTable before
        /// TableName, so when both are null the message names LogTable. It returns true rather than
        /// void so it can be called inside a constructor initializer's conditional expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword logTable, TdsTableName tableName)
        {
            var name = logTable == null ? "LogTable" : tableName == null ? "TableName" : null;
            if (name != null)
            {
                throw new ArgumentNullException(name, "TdsCommonLogTable must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Validation runs before the chained call, and since MemberValidation either throws or
        /// returns true, the conditional always passes point on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsCommonLogTable(Option<TdsOperator> point, TdsKeyword logTable, TdsTableName tableName) : this(MemberValidation(logTable, tableName) ? point : default, logTable, tableName, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsCommonLogTable(Option<TdsOperator> point, TdsKeyword logTable, TdsTableName tableName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(logTable, tableName) ? point : default, logTable, tableName) { }

        /// <summary>
        /// The int argument only separates this unvalidated overload from the validating internal
        /// one; Serializer.CreateObject calls it directly with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonLogTable(Option<TdsOperator> point, TdsKeyword logTable, TdsTableName tableName, int __filler)
            : base(point, 0)
        {
            LogTable = logTable;
            TableName = tableName;
        }

        [ExcludeFromCodeCoverage]
        protected TdsCommonLogTable(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword logTable, TdsTableName tableName)
            : base(ref locationInfo, point)
        {
            LogTable = logTable;
            TableName = tableName;
        }

        /// <summary>
        /// Leaves every member unset, so an error node built here has null LogTable and TableName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsCommonLogTable(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsCommonLogTable(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Marks the node as an error by passing true; NodeFactory uses it to create an error node
        /// at a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsCommonLogTable(ref LocationInfo locationInfo)
            : this(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsCommonLogTable(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.CommonLogTable; }
        }

        /// <summary>
        /// Point may be empty, so it fills its slot through the Option, while the two required
        /// members fill it directly. Any index outside 0 to 2 throws, in line with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Point.Fill(ref slot);
                case 1: return slot.Fill(LogTable);
                case 2: return slot.Fill(TableName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        #region Factory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsCommonLogTable, Builder>
        {
            protected override TdsCommonLogTable CreateErrorNode(ref LocationInfo location)
            {
                return new TdsCommonLogTable( ref location);
            }
            protected override TdsCommonLogTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsCommonLogTable(text);
            }
            public override Builder CreateBuilder(TdsCommonLogTable node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The factory is created on the first read and then reused for every later read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsCommonLogTable, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;
        #endregion

        /// <summary>
        /// Passing null for the table name keeps TableName, so only the point flag and the tracker
        /// reach Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, null, trackerTokenSource);
        }

        /// <summary>
        /// Builds a new TdsCommonLogTable copying all the properties from the current node.
        /// Optionally allows to overwrite one or multiple properties.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsCommonLogTable Copy(bool? point = default(bool?), TdsTableName tableName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null point keeps the current Point, true inserts Operator.Point and false empties
            // it. For example, Copy(false) on a node with a point yields the same LogTable and
            // TableName without one, while Copy() yields an equal copy. LogTable is always taken
            // from this node.
            TdsCommonLogTable node = TdsEmit.Instance.CreateCommonLogTable(
                point.HasValue ? (point.Value ? (TdsOperator)Operator.Point : Option.Empty) : Point,
                LogTable, 
                tableName ?? TableName);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, including the possibly empty Point, goes through the replacer context in
            // slot order, and a new node is emitted while this one stays as it was.
            return TdsEmit.Instance.CreateCommonLogTable(
                ctx.Apply(Point),
                ctx.Apply(LogTable),
                ctx.Apply(TableName));
        }

        #region Serialization

        /// <summary>
        /// MEF exports this class as an ISerializerDelegate, so it is found through composition
        /// rather than by explicit registration.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdsCommonLogTable>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdsCommonLogTable node, SerializerContext ctx)
            {
                // This write order must match the reads in CreateObject. C# evaluates constructor
                // arguments left to right, so they are read back as Point, LogTable, TableName.
                node.Point.Serialize(ctx);
                ctx.Write(node.LogTable);
                ctx.Write(node.TableName);
            }

            protected override TdsCommonLogTable CreateObject(SerializerContext ctx)
            {
                // This path builds the node through the unvalidated overload, so MemberValidation
                // is not run on deserialized members.
                return new TdsCommonLogTable(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), (TdsTableName)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key to identify this serializer among the exported delegates.
        /// </summary>
        private const long uniqueKey = 639276723738859222L;
        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsCommonLogTable>
        {
            public Builder(TdsCommonLogTable origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Point is copied only when the origin has one, so a builder made from a node
                    // without a point holds null, which Copy treats as keeping the current value
                    // rather than removing it.
                    if (origin.Point.HasValue)
                        this.point = origin.Point.HasValue;
                    this.tableName.Value = origin.TableName;
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.CommonLogTable; }
            }

            private bool? point;
            public bool? Point
            {
                get { return point; }
                set
                {
                    this.point = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Null is rejected at assignment time with ArgumentNullException, so a missing table
            /// name shows up when it is set rather than at build.
            /// </summary>
            public TdsTableName TableName { get { return tableName.Value; } set { tableName.SetValue(value ?? throw new ArgumentNullException("value", "TableName value can't be null."), this); } }
            public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTableName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref this.tableName); }
            public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTableName { tableName.SetBuilder(builder, this); }
            /// <summary>
            /// The static lambda returns a reference to the builder's own tableName field, so the
            /// proxy works on that storage rather than on a copy.
            /// </summary>
            public MemberProxy<TdsTableName> GetTableNameSlot() { return CreateMemberProxy(this, static (builder) => ref builder.tableName); }
            private Member<TdsTableName> tableName;
            /// <summary>
            /// With an origin, builds by copying it with the builder's point and table name, so
            /// LogTable always comes from the origin. Without one, it emits a new node from the
            /// table name, point and comments. Any ArgumentNullException from that call is replaced
            /// by the exception from GetMissingMemberException.
            /// </summary>
            protected override TdsCommonLogTable BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(point, tableName.GetValue(), CopyTrackerToken);
                try
                {
                    return TdsEmit.Instance.CommonLogTable(tableName.GetValue(), point, Comments);
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }
        }
        #endregion

    }
}
