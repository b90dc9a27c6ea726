/*
 * Represents a parsed DROP INDEX statement as an immutable AST node. It holds the DROP and INDEX
 * keywords and a comma-separated list of index entries, each of which may name the object it is
 * on. The internal constructors null-check the three children before storing them; the protected
 * constructors serve copies, plain text and error nodes. GetSlot and the nested Serializer expose
 * and persist the children in one fixed order. The nested Builder holds an editable index list and
 * builds either a copy of an origin node or a fresh node through SqlEmit.
 */
namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    /// <summary>
    /// <para>
    ///   Generic <c>DROP INDEX</c> AST node.
    /// </para>
    /// </summary>
    public class SqlDropIndex : SqlDropStatement, ISqlCodeUnit
    {
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Index;
        /// <summary>
        /// Index entries separated by commas; GetObjectNames reads only each entry's optional
        /// ObjectName from them.
        /// </summary>
        public readonly Sequence<SqlIndexOnObject, SqlComma> IndexNames;

        public const string NodeName = "DropIndex";

        private static NodeFactory? factory;

        /// <summary>
        /// Returned as the Serializer's Key so serialized data can be matched back to this node
        /// type.
        /// </summary>
        private const long uniqueKey = 639276723486014792L;

        public string CodeUnitCategory
        {
            get { return "INDEX"; }
        }

        public override IEnumerable<ISqlName> GetObjectNames()
        {
            // Only entries whose ObjectName has a value contribute, so the result can be shorter
            // than IndexNames; for example, two entries where only the second names an object
            // yield one name. The LINQ query is deferred and runs again on each enumeration.
            return this.IndexNames.Where(x => x.ObjectName.HasValue).Select(x => x.ObjectName.Value);
        }

        public override ElementKind GetElementKind()
        {
            return ElementKind.DropIndex;
        }

        /// <summary>
        ///   <para>
        ///     Public factory constructor.
        ///   </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropIndex(SqlKeyword drop, SqlKeyword index, Sequence<SqlIndexOnObject, SqlComma> indexNames)
            : this(MemberValidation(drop, index, indexNames) ? drop : null!, index, indexNames, 0)
        {
        }

        /// <summary>
        /// Runs in the constructor initializer before the base constructor. It either throws or
        /// returns true, so the caller's null! branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword drop, SqlKeyword index, Sequence<SqlIndexOnObject, SqlComma> indexNames)
        {
            // Checks run in the order Drop, Index, IndexNames, and only the first null is named;
            // for example, a null index with a null indexNames reports "Index".
            var memberName = drop is null ? "Drop" : 
                                index is null ? "Index" :
                                indexNames is null ? "IndexNames" :
                                null;
            if(memberName is not null)
            {
                throw new global::System.ArgumentNullException(memberName, "SqlDropIndex must not contain null members.");
            }
            return true;
        }

        /// <summary>
        ///   <para>
        ///     Protected constructor for manual copies.
        ///   </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropIndex(SqlKeyword drop, SqlKeyword index, Sequence<SqlIndexOnObject, SqlComma> indexNames, int __filler) : base(0)
        {
            // Stores children without validation. This path is reached after validation from the
            // internal constructor and directly from Serializer.CreateObject; the int parameter
            // only separates the overload, and no LocationInfo is passed to the base.
            this.Drop = drop;
            this.Index = index;
            this.IndexNames = indexNames;
        }

        /// <summary>
        ///   <para>
        ///     Standard constructor with location information.
        ///   </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropIndex(SqlKeyword drop, SqlKeyword index, Sequence<SqlIndexOnObject, SqlComma> indexNames, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, index, indexNames) ? drop : null!, index, indexNames)
        {
        }

        /// <summary>
        ///   <para>
        ///     Protected constructor for manual copies with location info.
        ///   </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropIndex(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword index, Sequence<SqlIndexOnObject, SqlComma> indexNames)
            : base(ref locationInfo, false)
        {
            // Same stores as the filler constructor, but the location is forwarded with isError
            // false.
            this.Drop = drop;
            this.Index = index;
            this.IndexNames = indexNames;
        }

        /// <summary>
        ///   <para>
        ///     Error constructor.
        ///   </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropIndex(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        ///   <para>
        ///     Plain text constructor.
        ///   </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDropIndex(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        ///   <para>
        ///     Error node constructor with location information.
        ///   </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDropIndex(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        /// <summary>
        ///   <para>
        ///     Plain text node copy constructor.
        ///   </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropIndex(PlainAtom node) : base(node) { }

        /// <summary>
        ///   Returns node's syntax type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.DropIndex; } }


        /// <summary>
        ///   <para>
        ///     Fills slot.
        ///   </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0 to 2 must stay in step with SlotCount and with the Serializer's order. The
            // list fills the slot through its own Fill method.
            switch (index)
            {
                case 0: return slot.Fill(this.Drop);
                case 1: return slot.Fill(this.Index);
                case 2: return this.IndexNames.Fill(ref slot);
                default:
                    // Any index outside 0 to 2 throws.
                    throw new global::System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        ///   Gets slot count.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Gets the singleton factory of <see cref="T:SqlDropIndex"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlDropIndex, Builder> Factory
        {
            // Creates the NodeFactory on first access and returns the same instance afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates a new copy of SqlDropIndex node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDropIndex Copy(Sequence<SqlIndexOnObject, SqlComma> indexNames = null!, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // A null indexNames keeps this node's list, and the Drop and Index keywords are always
            // taken from this node.
            var result = SqlEmit.Instance.CreateDropIndex(this.Drop, this.Index, indexNames != null ? indexNames : this.IndexNames
);
            // Records the new node as a copy against the given tracker token source, which may be
            // null.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Creates a new copy of SqlDropIndex node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes every child through ctx.Apply so replacements inside the index entries reach
            // the rebuilt node.
            return SqlEmit.Instance.CreateDropIndex(ctx.Apply(this.Drop), ctx.Apply(this.Index), ctx.Apply(this.IndexNames));
        }

        /// <summary>
        /// DropIndex factory class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDropIndex, Builder>
        {
            /// <summary>
            /// Lets the shared factory make SqlDropIndex error nodes from a location or from raw
            /// text.
            /// </summary>
            protected override SqlDropIndex CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDropIndex(ref location);
            }

            protected override SqlDropIndex CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDropIndex(text);
            }

            /// <summary>
            /// The given node becomes the Builder's origin, which sends BuildImpl down its copy
            /// path.
            /// </summary>
            public sealed override Builder CreateBuilder(SqlDropIndex node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlDropIndex>
        {
            public override long Key
            { get { return uniqueKey; } }

            /// <summary>
            /// Writes Drop, Index, IndexNames in that order. CreateObject reads them back in the
            /// same order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(SqlDropIndex node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Index);
                node.IndexNames.Serialize(ctx);
            }
            protected override SqlDropIndex CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Goes through the filler constructor, which skips MemberValidation and location
                // info.
                return new SqlDropIndex((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Sequence<SqlIndexOnObject, SqlComma>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDropIndex>
        {
            /// <summary>
            /// Only the index list is taken from the origin; the keywords come from the origin's
            /// Copy or from SqlEmit in BuildImpl.
            /// </summary>
            public Builder(SqlDropIndex? origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.indexNames = origin.IndexNames;

                }
            }

            public sealed override int TypeId
            {
                get
                {
                    return SqlConstants.DropIndex;
                }
            }

            Sequence<SqlIndexOnObject, SqlComma> indexNames;
            SequenceBuilder<SqlIndexOnObject, SqlComma>? indexNamesBuilder;

            public SequenceBuilder<SqlIndexOnObject, SqlComma> IndexNamesBuilder
            {
                // Created on first use from the current indexNames. Once created, BuildImpl builds
                // the list from it instead of from the field.
                get { return this.indexNamesBuilder ?? (this.indexNamesBuilder = this.CreateSequenceBuilder<SqlIndexOnObject, SqlComma>(indexNames)); }
            }
            public Sequence<SqlIndexOnObject, SqlComma> IndexNames
            {
                get
                {
                    return this.indexNames;
                }

                set
                {
                    // Setting the list marks the builder modified and discards any sequence
                    // builder, so the value just set is the one BuildImpl uses.
                    this.indexNames = value;
                    SetModified();
                    this.indexNamesBuilder = null;
                }
            }

            protected override SqlDropIndex BuildImpl()
            {
                // With an origin, the result is a copy keeping the origin's keywords, with the
                // list taken from the sequence builder if one exists, else from the field.
                if (this.Origin != null)
                {
                    var result = this.Origin.Copy(
                                    indexNames
                                                  : this.indexNamesBuilder?.Build() ?? this.indexNames,
                                    base.CopyTrackerToken);
                    return result;
                }

                // Without an origin, SqlEmit.DropIndex builds a fresh node from the list and
                // Comments. An ArgumentNullException from a missing member is rethrown as the
                // builder's missing-member exception.
                try
                {
                    var result = SqlEmit.Instance
                                    .DropIndex(
                                        indexNames
                                                    : this.indexNamesBuilder?.Build() ?? this.indexNames,
                                        Comments);
                    return result;
                }
                catch (global::System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
