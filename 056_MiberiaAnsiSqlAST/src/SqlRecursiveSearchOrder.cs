/*
 * Models a recursive search-order clause as four children: a depth/breadth keyword, two fixed
 * keywords, and a comma-separated sequence of SqlSearchOderName items. It also supplies
 * construction, slot traversal, copying, serialization and builder support for that node. The
 * internal constructors run MemberValidation before chaining to the constructors that assign
 * fields, so a node made through them has no null child. The serializer uses the unvalidated
 * filler constructor instead. GetSlot and SlotCount expose the children in declaration order, and
 * the Serializer writes and reads them in that same order. The nested Builder tracks only the
 * keyword kind and the column sequence; BuildImpl either copies its origin, reusing First and By,
 * or asks SqlEmit for a fresh node.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Both AstType and Builder.TypeId return SqlConstants.RecursiveSearchOrder, so the node and
    /// its builder report the same type id.
    /// </summary>
    public class SqlRecursiveSearchOrder : SqlCompound
    {
        #region Children

        /// <summary>
        /// Keyword child (SqlDepthBreadthKeyword node)
        /// </summary>
        public readonly SqlDepthBreadthKeyword Keyword;

        /// <summary>
        /// First child (SqlKeyword node)
        /// </summary>
        public readonly SqlKeyword First;

        /// <summary>
        /// By child (SqlKeyword node)
        /// </summary>
        public readonly SqlKeyword By;

        /// <summary>
        /// ColumnNames child (Sequence&lt;SqlSearchOderName&gt; node)
        /// </summary>
        public readonly Sequence<SqlSearchOderName, SqlComma> ColumnNames;
        #endregion

        /// <summary>
        /// Node's name (RecursiveSearchOrder)
        /// </summary>
        public const string NodeName = "RecursiveSearchOrder";
        /// <summary>
        /// Cached NodeFactory, created on the first read of the Factory property and reused after
        /// that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, before any field is set. It
        /// either throws on the first null child or returns true, so the ternary always passes
        /// keyword through and its null branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlRecursiveSearchOrder(SqlDepthBreadthKeyword keyword, SqlKeyword first, SqlKeyword by, Sequence<SqlSearchOderName, SqlComma> columnNames) : this(MemberValidation(keyword, first, by, columnNames)? keyword: null, first, by, columnNames, 0)
        {
        }
        /// <summary>
        /// Children are checked in the order Keyword, First, By, ColumnNames, and only the first
        /// null one is named. For example, with First and ColumnNames both null, the
        /// ArgumentNullException's parameter name is "First".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlDepthBreadthKeyword keyword, SqlKeyword first, SqlKeyword by, Sequence<SqlSearchOderName, SqlComma> columnNames)
        {
            string nullMember = keyword == null? "Keyword": first == null? "First": by == null? "By": columnNames == null? "ColumnNames": null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "SqlRecursiveSearchOrder must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Assigns the children with no null checks. The int parameter is ignored and only
        /// separates this signature from the validating four-argument constructor; the Serializer
        /// calls it directly with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRecursiveSearchOrder(SqlDepthBreadthKeyword keyword, SqlKeyword first, SqlKeyword by, Sequence<SqlSearchOderName, SqlComma> columnNames, int __filler) : base(0)
        {
            this.Keyword = keyword;
            this.First = first;
            this.By = by;
            this.ColumnNames = columnNames;
        }
        /// <summary>
        /// Same null checks as the validating constructor above, then chains to the constructor
        /// that hands locationInfo to the base with isError set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlRecursiveSearchOrder(SqlDepthBreadthKeyword keyword, SqlKeyword first, SqlKeyword by, Sequence<SqlSearchOderName, SqlComma> columnNames, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword, first, by, columnNames)? keyword: null, first, by, columnNames)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlRecursiveSearchOrder(ref LocationInfo locationInfo, SqlDepthBreadthKeyword keyword, SqlKeyword first, SqlKeyword by, Sequence<SqlSearchOderName, SqlComma> columnNames) : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
            this.First = first;
            this.By = by;
            this.ColumnNames = columnNames;
        }
        /// <summary>
        /// Sets no children, so all four child fields stay null; the caller decides the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRecursiveSearchOrder(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// One of the two error-node constructors that NodeFactory.CreateErrorNode uses; the
        /// children stay null and the node is built from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRecursiveSearchOrder(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Passes isError as true to the base, giving an error node with every child field null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlRecursiveSearchOrder(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        /// <summary>
        /// Builds the node from a single PlainAtom through the base; no child field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRecursiveSearchOrder(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.RecursiveSearchOrder;
            }
        }
        /// <summary>
        /// Maps indexes 0 to 3 onto Keyword, First, By and ColumnNames. At index 3 the sequence
        /// fills the slot itself through its own Fill instead of slot.Fill. Any other index throws
        /// ArgumentException, which matches SlotCount returning 4.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(this.Keyword);
                case 1:
                    return slot.Fill(this.First);
                case 2:
                    return slot.Fill(this.By);
                case 3:
                    return this.ColumnNames.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of indexes GetSlot accepts; adding a child needs a new
                // case there and a larger count here.
                return 4;
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<SqlRecursiveSearchOrder, Builder> Factory
        {
            get
            {
                // The NodeFactory is built only when the field is still null, then stored and
                // returned on later reads.
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// Reuses First and By as they are, and takes Keyword and ColumnNames from the arguments
        /// when supplied. The keyword argument is an enum kind, not a node, so a new
        /// SqlDepthBreadthKeyword is emitted with default comments. Passing null keeps the existing
        /// keyword node and its comments. The result is registered through TrackCopy with the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlRecursiveSearchOrder Copy(DepthBreadthKeyword? keyword = null, Sequence<SqlSearchOderName, SqlComma> columnNames = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlRecursiveSearchOrder copy = SqlEmit.Instance.CreateRecursiveSearchOrder(keyword.HasValue ? SqlEmit.Instance.DepthBreadthKeyword(keyword.Value, default(Comments)) : this.Keyword, this.First, this.By, columnNames ?? this.ColumnNames);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Passes every child, including the fixed First and By keywords, through ctx.Apply in slot
        /// order before creating the replacement node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateRecursiveSearchOrder(ctx.Apply<SqlDepthBreadthKeyword>(this.Keyword), ctx.Apply<SqlKeyword>(this.First), ctx.Apply<SqlKeyword>(this.By), ctx.Apply<SqlSearchOderName, SqlComma>(this.ColumnNames));
        }
        /// <summary>
        /// Backs the public Factory property: error nodes come from the location-only and text
        /// constructors, and builders take an existing node as their origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlRecursiveSearchOrder, Builder>
        {
            protected override SqlRecursiveSearchOrder CreateErrorNode(ref LocationInfo location)
            {
                return new SqlRecursiveSearchOrder(ref location);
            }
            protected override SqlRecursiveSearchOrder CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlRecursiveSearchOrder(text);
            }
            public override Builder CreateBuilder(SqlRecursiveSearchOrder node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Exported for composition as an ISerializerDelegate. Key returns the uniqueKey constant
        /// declared at the end of the class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlRecursiveSearchOrder>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            protected override void WriteChildren(SqlRecursiveSearchOrder node, SerializerContext ctx)
            {
                // Writes Keyword, First, By and then the column sequence. CreateObject reads them
                // back in exactly this order, so changing the order on one side breaks the other.
                ctx.Write(node.Keyword);
                ctx.Write(node.First);
                ctx.Write(node.By);
                SequenceExt.Serialize(node.ColumnNames, ctx);
            }
            protected override SqlRecursiveSearchOrder CreateObject(SerializerContext ctx)
            {
                // Each ctx.Read result is cast to the child type expected at that position. Going
                // through the filler constructor means null children read here are not rejected.
                return new SqlRecursiveSearchOrder((SqlDepthBreadthKeyword)((object)ctx.Read()), (SqlKeyword)((object)ctx.Read()), (SqlKeyword)((object)ctx.Read()), Sequence<SqlSearchOderName, SqlComma>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// The keyword kind and the column sequence are the only editable parts; First and By have
        /// no members here and are reused from the origin by Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlRecursiveSearchOrder>
        {
            /// <summary>
            /// Stored as the enum kind rather than a node. For a builder with no origin it holds
            /// the enum's default value until the Keyword property is set.
            /// </summary>
            DepthBreadthKeyword keyword;
            Sequence<SqlSearchOderName, SqlComma> columnNames;
            /// <summary>
            /// Created only on demand by ColumnNamesBuilder. When present, its Build result takes
            /// precedence over columnNames in BuildImpl.
            /// </summary>
            SequenceBuilder<SqlSearchOderName, SqlComma> columnNamesBuilder;
            public Builder(SqlRecursiveSearchOrder origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Casts the origin keyword node's Kind back to the enum, so building later
                    // works from the kind and not from the original node.
                    this.keyword = (DepthBreadthKeyword)origin.Keyword.Kind;
                    this.columnNames = origin.ColumnNames;
                }
            }
            public override int TypeId
            {
                get
                {
                    return SqlConstants.RecursiveSearchOrder;
                }
            }
            public DepthBreadthKeyword Keyword
            {
                get
                {
                    return this.keyword;
                }
                set
                {
                    var origin = Origin;
                    this.keyword = value;
                    // Any assignment marks the builder modified, even when the new kind equals the
                    // old one.
                    this.SetModified();
                }
            }
            public SequenceBuilder<SqlSearchOderName, SqlComma> ColumnNamesBuilder
            {
                get
                {
                    // Starts from whatever columnNames holds at first access: the origin's
                    // sequence, or the last value assigned to ColumnNames.
                    return this.columnNamesBuilder ?? (this.columnNamesBuilder = base.CreateSequenceBuilder(this.columnNames));
                }
            }
            public Sequence<SqlSearchOderName, SqlComma> ColumnNames
            {
                get
                {
                    return this.columnNames;
                }
                set
                {
                    this.columnNames = value;
                    this.SetModified();
                    // Dropping the sequence builder is required. Otherwise its Build result would
                    // still override the newly assigned sequence in BuildImpl.
                    this.columnNamesBuilder = null;
                }
            }
            protected override SqlRecursiveSearchOrder BuildImpl()
            {
                if (Origin != null)
                {
                    // this.keyword converts to a nullable that always has a value. As a result,
                    // Copy always emits a new keyword node from the kind, even when it is
                    // unchanged, while First and By are reused.
                    return Origin.Copy(this.keyword, this.columnNamesBuilder?.Build() ?? this.columnNames, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // With no origin, SqlEmit creates the node from the kind, the columns and
                        // the builder's comments.
                        return SqlEmit.Instance.RecursiveSearchOrder(this.keyword, this.columnNamesBuilder?.Build() ?? this.columnNames, this.Comments);
                    }
                    catch(ArgumentNullException e)
                    {
                        // An ArgumentNullException from a missing member, such as a null column
                        // sequence, is rethrown in the form produced by GetMissingMemberException.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
        /// <summary>
        /// Value returned by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723486366104L;
    }
}
