/*
 * Defines an immutable syntax-tree node with two children, a keyword and a name, and connects it
 * to the shared node machinery. Nodes built through the internal constructors or TdEmit reject
 * null children. Error nodes and deserialized nodes use constructors that skip that check. GetSlot
 * and SlotCount expose the children in a fixed order (keyword at 0, name at 1), and Serializer
 * writes and reads them in that same order. The nested Builder edits only the name: building
 * either copies its origin node with the new name or asks TdEmit for a fresh node.
 */
#pragma warning disable CS0108
#pragma warning disable CS0114
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// TdLockingDbConfig Data structure definition.
    /// </summary>
    public class TdLockingDbConfig : TdLockingConfig
    {
        /// <summary>
        /// Child node: Database
        /// </summary>
        public readonly SqlKeyword Database;
        /// <summary>
        /// Child node: DbName
        /// </summary>
        public readonly SqlName DbName;

        /// <summary>
        /// Node Type name.
        /// </summary>
        public const string NodeName = "LockingDbConfig";

#pragma warning restore CS0108
#pragma warning restore CS0114

        /// <summary>
        /// Created the first time Factory is read, then reused for every later read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key; each node type in these files has its own constant.
        /// </summary>
        private const long uniqueKey = 639276723624105562L;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer because no statement can come
        /// before the : this(...) call. It either throws or returns true, so the default branch is
        /// never taken.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdLockingDbConfig(SqlKeyword database, SqlName dbName)
            : this(
                MemberValidation(database, dbName) ? database : default,
                dbName, 0)
        { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword database, SqlName dbName)
        {
            // Only the first null child is reported, checked in declaration order; if both are
            // null, the exception names Database.
            string nullMemberName =
                database == null ? "Database" :
                dbName == null ? "DbName" :
                null;
            if (nullMemberName != null)
            {
                throw new global::System.ArgumentNullException(nullMemberName, "TdLockingDbConfig must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns without any check. The extra int only makes this signature differ from the
        /// internal two-argument overload. It is reached with 0 after validation, or directly from
        /// Serializer with values read back.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLockingDbConfig(SqlKeyword database, SqlName dbName, int __filler) : base(0)
        {
            this.Database = database;
            this.DbName = dbName;
        }

        /// <summary>
        /// Performs the same null check as the two-argument constructor, but also keeps the source
        /// location and passes false as the base error flag.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdLockingDbConfig(SqlKeyword database, SqlName dbName, ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(database, dbName) ? database : default,
                dbName)
        { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLockingDbConfig(ref LocationInfo locationInfo, SqlKeyword database, SqlName dbName) : base(ref locationInfo, false)
        {
            this.Database = database;
            this.DbName = dbName;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLockingDbConfig(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Builds an error node from raw text for NodeFactory; Database and DbName stay null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdLockingDbConfig(Sequence<PlainAtom> text)
            : base(text)
        {

        }

        /// <summary>
        /// Builds an error node at a location for NodeFactory. It passes true as the error flag,
        /// and both children stay null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdLockingDbConfig(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {

        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdLockingDbConfig(PlainAtom node) : base(node) { }

        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.LockingDbConfig; } }

        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Database and index 1 is DbName. This order must match SlotCount, which is
            // 2, and the write order in Serializer.
            if (index == 0)
            {
                return slot.Fill(this.Database);
            }
            else
            {
                if (index == 1)
                {
                    return slot.Fill(this.DbName);
                }
                else
                {
                    throw new global::System.ArgumentException("Index out of bounds");
                }
            }
        }

        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Factory object to create instances of TdLockingDbConfig.Builder
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new static Factory<TdLockingDbConfig, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Passing null for dbName keeps the current name, so Copy() with no arguments gives a node
        /// with the same Database and DbName. The Database keyword is always carried over.
        /// TrackCopy then links the copy to this node through the optional token source.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdLockingDbConfig Copy(SqlName dbName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdLockingDbConfig copy = TdEmit.Instance.CreateLockingDbConfig(
                this.Database,
                dbName ?? this.DbName);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds a new node from the replacer's result for each child, in slot order; this
            // node is not changed.
            return TdEmit.Instance.CreateLockingDbConfig(
                ctx.Apply(this.Database),
                ctx.Apply(this.DbName));
        }

        /// <summary>
        /// Provides the error nodes and builders that the Factory property hands out.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdLockingDbConfig, Builder>
        {
            protected override TdLockingDbConfig CreateErrorNode(ref LocationInfo location)
            {
                return new TdLockingDbConfig(ref location);
            }

            protected override TdLockingDbConfig CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdLockingDbConfig(text);
            }

            public override Builder CreateBuilder(TdLockingDbConfig node)
            {
                return new Builder(node);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdLockingDbConfig>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the children in slot order. CreateObject reads them back in that same order,
            /// so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(TdLockingDbConfig node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Database);
                ctx.Write(node.DbName);
            }

            protected override TdLockingDbConfig CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the unchecked constructor, so children read back are not tested for null
                // here.
                return new TdLockingDbConfig(((SqlKeyword)ctx.Read()), ((SqlName)ctx.Read()), 0);
            }
        }

        /// <summary>
        /// Only the name is an editable member; the Database keyword cannot be set through this
        /// builder.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdLockingDbConfig>
        {
            private Member<SqlName> dbName;

            /// <summary>
            /// With an origin, the name starts as the origin's name, so building without changes
            /// reproduces that node's children.
            /// </summary>
            public Builder(TdLockingDbConfig origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.dbName.Value = origin.DbName;
                }
            }

            public override int TypeId { get { return TdConstants.LockingDbConfig; } }

            /// <summary>
            /// Child node: DbName
            /// </summary>
            public SqlName DbName
            {
                get { return this.dbName.Value; }
                set
                {
                    // Null is rejected at assignment, so an absent name can only mean it was never
                    // set.
                    this.dbName.SetValue(
                        value ?? throw new global::System.ArgumentNullException("value", "DbName value can't be null."),
                        this);
                }
            }

            public TBuilder GetDbNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.dbName);
            }

            public void SetDbNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                ArgumentNullException.ThrowIfNull(builder);
                this.dbName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetDbNameSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's own dbName
                // field in place.
                return CreateMemberProxy(this, b => ref b.dbName);
            }

            protected override TdLockingDbConfig BuildImpl()
            {
                // With an origin, the result is a copy of it that carries the current name and the
                // builder's copy-tracking token.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(dbName.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // Without an origin, TdEmit creates the node from the name and the builder's
                    // comments. Any ArgumentNullException raised here is rethrown as the exception
                    // GetMissingMemberException builds from it.
                    return TdEmit.Instance.LockingDbConfig(dbName.GetValue(), this.Comments);
                }
                catch (global::System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
