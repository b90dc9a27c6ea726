/*
 * Defines an immutable syntax node for a comment-on-dynamic-table statement, holding two keywords
 * and an object name in readonly fields. The internal constructors run MemberValidation before
 * delegating to protected constructors that only assign fields. The serializer and the factory
 * call the protected and error constructors directly. GetSlot, WriteChildren, CreateObject and
 * Replace all visit the children in the same order, Dynamic, Table, ObjectName, and that order has
 * to stay in step across all four. Copy and Replace build new nodes through SfEmit instead of
 * changing this one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

#nullable enable

namespace Miberia.SnowFlake.Sql.Ast
{
    public partial class SfCommentOnDynamicTable : SfCompound, ISqlCommentType
    {
        public readonly SqlKeyword Dynamic;
        public readonly SqlKeyword Table;
        public readonly SqlName ObjectName;

        public const string NodeName = "CommentOnDynamicTable";
        /// <summary>
        /// Created on first use by the Factory property and reused afterwards.
        /// </summary>
        private static NodeFactory factory = null!;

        private const long uniqueKey = 639276724022978918L;

        /// <summary>
        /// Joins the two keyword texts with one space between them, e.g. "DYNAMIC" and "TABLE"
        /// give "DYNAMIC TABLE".
        /// </summary>
        public string GetCommentType()
        {
            return this.Dynamic.Text + " " + this.Table.Text;
        }

        [ExcludeFromCodeCoverage]
        internal SfCommentOnDynamicTable(SqlKeyword @dynamic, SqlKeyword table, SqlName objectName) : this( MemberValidation( @dynamic, table, objectName) ? @dynamic : null, table, objectName, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @dynamic, SqlKeyword table, SqlName objectName)
        {
            // Reports only the first null member, checked in the order Dynamic, Table, ObjectName.
            // For example, when both table and objectName are null, the exception names Table.
            string? n = @dynamic == null ? nameof(Dynamic) : table == null ? nameof(Table) : objectName == null ? nameof(ObjectName) : null;
            if(n != null)
            {
                throw new ArgumentNullException(n, "SfCommentOnDynamicTable must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SfCommentOnDynamicTable(SqlKeyword @dynamic, SqlKeyword table, SqlName objectName, int __filler) : base(0)
        {
            this.Dynamic = @dynamic;
            this.Table = table;
            this.ObjectName = objectName;
        }

        [ExcludeFromCodeCoverage]
        internal SfCommentOnDynamicTable(SqlKeyword @dynamic, SqlKeyword table, SqlName objectName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation( @dynamic, table, objectName) ? @dynamic : null, table, objectName) { }

        [ExcludeFromCodeCoverage]
        protected SfCommentOnDynamicTable(ref LocationInfo locationInfo, SqlKeyword @dynamic, SqlKeyword table, SqlName objectName) : base(ref locationInfo, false)
        {
            this.Dynamic = @dynamic;
            this.Table = table;
            this.ObjectName = objectName;
        }

        [ExcludeFromCodeCoverage]
        protected SfCommentOnDynamicTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SfCommentOnDynamicTable(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes true as the error flag to the base and assigns no members, so all three stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfCommentOnDynamicTable(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfCommentOnDynamicTable(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.CommentOnDynamicTable;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Maps indexes 0 to 2 onto the three children, and any other index, including a
            // negative one, throws.
            switch (index)
            {
                case 0: return slot.Fill(this.Dynamic);
                case 1: return slot.Fill(this.Table);
                case 2: return slot.Fill(this.ObjectName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<SfCommentOnDynamicTable, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public SfCommentOnDynamicTable Copy(SqlName? objectName = null, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // The keywords are reused from this node, and a null objectName argument keeps the
            // current name.
            var result = SfEmit.Instance.CreateCommentOnDynamicTable(this.Dynamic, this.Table, objectName ?? this.ObjectName);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => SfEmit.Instance.CreateCommentOnDynamicTable(
                ctx.Apply(this.Dynamic),
                ctx.Apply(this.Table),
                ctx.Apply(this.ObjectName));
    }

    public partial class SfCommentOnDynamicTable
    {

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<SfCommentOnDynamicTable, Builder>
        {
            protected override SfCommentOnDynamicTable CreateErrorNode(ref LocationInfo location)
            {
                return new SfCommentOnDynamicTable(ref location);
            }

            protected override SfCommentOnDynamicTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfCommentOnDynamicTable(text);
            }

            /// <summary>
            /// Wraps an existing node in a Builder seeded from it.
            /// </summary>
            public override Builder CreateBuilder(SfCommentOnDynamicTable node) => new Builder(node);

        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfCommentOnDynamicTable>
        {
            /// <summary>
            /// Returns the fixed key that ties this serializer to the node type.
            /// </summary>
            public override long Key => SfCommentOnDynamicTable.uniqueKey;

            protected override void WriteChildren(SfCommentOnDynamicTable node, SerializerContext ctx)
            {
                ctx.Write(node.Dynamic);
                ctx.Write(node.Table);
                ctx.Write(node.ObjectName);
            }

            protected override SfCommentOnDynamicTable CreateObject(SerializerContext ctx)
            {
#pragma warning disable CS8700 
                // Reads the children back in the order WriteChildren wrote them. It uses the
                // unvalidated filler constructor, so the null checks in MemberValidation are not
                // run on deserialized members.
                return new SfCommentOnDynamicTable(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    0);
#pragma warning restore CS8700 
            }
        }
    }
}
