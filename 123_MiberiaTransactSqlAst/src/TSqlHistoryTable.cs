using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Represents 'HISTORY_TABLE' in history_retention_period
    /// </summary>
    public class TSqlHistoryTable : TSqlHistoryTableOption
    {
        /// <summary>
        /// Represent a node of type ..\..\..\Artinsoft.Common.AST\Atom.cs.
        /// </summary>
        public readonly TSqlKeyword History_Table;

        /// <summary>
        /// Represent a node of type ..\..\..\Artinsoft.Common.AST\Atom.cs.
        /// </summary>
        public readonly SqlOperator Equals;

        /// <summary>
        /// Represent a node of type ..\..\..\Artinsoft.Common.AST\ICompound.cs.
        /// </summary>
        public readonly SqlName SchemaName;

        /// <summary>Constructor for nodes without syntax errors.</summary>
        [ExcludeFromCodeCoverage]
        internal TSqlHistoryTable(TSqlKeyword history_Table, SqlOperator equals, SqlName schemaName)
            : this(MemberValidation(history_Table, equals, schemaName) ? history_Table : null, equals, schemaName, 0)
        {}

        /// <summary>
        /// Throws for the first null member in declaration order, so the exception names only one
        /// member even when several are missing. It returns true only so it can run inside a
        /// constructor initializer, before the chained constructor is called.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword history_Table, SqlOperator equals, SqlName schemaName)
        {
            // Stays null when all three members are present; any other value is the parameter name
            // passed to ArgumentNullException.
            string first = null;
            if (history_Table == null) first = "History_Table";
            else if (equals == null) first = "Equals";
            else if (schemaName == null) first = "SchemaName";
            if (first != null)
                throw new System.ArgumentNullException(first, "TSqlHistoryTable must not contain null members.");
            return true;
        }

        /// <summary>Common constructor for all nodes with members</summary>
        [ExcludeFromCodeCoverage]
        protected TSqlHistoryTable(TSqlKeyword history_Table, SqlOperator equals, SqlName schemaName, int __filler)
            : base(0)
        {
            this.History_Table = history_Table;
            this.Equals = equals;
            this.SchemaName = schemaName;
        }

        /// <summary>Constructor for nodes without syntax errors.</summary>
        [ExcludeFromCodeCoverage]
        internal TSqlHistoryTable(TSqlKeyword history_Table, SqlOperator equals, SqlName schemaName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(history_Table, equals, schemaName) ? history_Table : null, equals, schemaName)
        {}

        /// <summary>Constructor for nodes with at least one syntax error.</summary>
        [ExcludeFromCodeCoverage]
        protected TSqlHistoryTable(ref LocationInfo locationInfo, TSqlKeyword history_Table, SqlOperator equals, SqlName schemaName)
            : base(ref locationInfo, false)
        {
            this.History_Table = history_Table;
            this.Equals = equals;
            this.SchemaName = schemaName;
        }

        /// <summary>Constructor for error/continuation nodes.</summary>
        [ExcludeFromCodeCoverage]
        protected TSqlHistoryTable(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}

        /// <summary>Constructor for nodes from toString an terminal node. This constructor is for internal use only</summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlHistoryTable(Sequence<PlainAtom> text)
            : base(text)
        {}

        /// <summary>Constructor for error/continuation nodes. This constructor is for internal use only</summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlHistoryTable(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {}

        /// <summary>
        /// Wraps a single plain atom as this node and sets no members, so History_Table, Equals and
        /// SchemaName all stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlHistoryTable(PlainAtom node)
            : base(node)
        {}

        /// <summary>The type of this node.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.HistoryTable; } }

        /// <summary>Fills the Slot with the index-th child. Must return the last parameter</summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The case order must match SlotCount, WriteChildren and Replace. Child 0 is the
            // keyword, 1 is the operator and 2 is the name, as in source order.
            switch (index)
            {
                case 0: return slot.Fill(this.History_Table);
                case 1: return slot.Fill(this.Equals);
                case 2: return slot.Fill(this.SchemaName);
                // Valid indexes are 0 to SlotCount - 1, which is 0 to 2 here.
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>Count of logical childs.</summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>A instance of TSqlHistoryTable.NodeFactory to create TSqlHistoryTable nodes</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlHistoryTable, Builder> Factory
        {
            get
            {
                // The factory is created lazily on first read. Two threads reading at the same
                // time can each build one, and the last write wins; NodeFactory holds no state.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Creates error nodes and builders for this type. Both error overloads produce a node with
        /// no members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlHistoryTable, Builder>
        {
            protected override TSqlHistoryTable CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlHistoryTable(ref location);
            }

            protected override TSqlHistoryTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlHistoryTable(text);
            }

            public override Builder CreateBuilder(TSqlHistoryTable node)
            {
                return new Builder(node);
            }
        }
            /// <summary>
        /// Node creation function with all members.
        /// </summary>
        /// <param name="schemaName">Represent a node of type ..\..\..\Artinsoft.Common.AST\ICompound.cs.</param>
        /// <param name="trackerTokenSource">an object to track the origin of the nodes copied by this operation.</param>
            /// <returns>new TSqlHistoryTable node.</returns>
        [ExcludeFromCodeCoverage]
        public TSqlHistoryTable Copy(SqlName schemaName = null, ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // Only SchemaName can be replaced. The keyword and the operator are always reused from
            // this node, and a null argument keeps the current name.
            TSqlHistoryTable result = TSqlEmit.Instance.CreateHistoryTable(this.History_Table, this.Equals, schemaName ?? this.SchemaName);
            // Records the copy's origin after it is built, so tracking applies to the finished
            // node.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Passes every child through the replacer in slot order and rebuilds the node through the
        /// emitter, not by calling the constructor directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateHistoryTable(
            ctx.Apply(this.History_Table),
            ctx.Apply(this.Equals),
            ctx.Apply(this.SchemaName));
        }

        /// <summary>
        /// The name of this node type.
        /// Used as part of SqlConvert Resources (in a en-us.res file, located in this Nugets <see cref="TSqlConstants"/> class).
        /// </summary>
        public const string NodeName = "HistoryTable";
        private static NodeFactory factory;
        /// <summary>
        /// This key tags serialized data as this node type, so changing it breaks reading data
        /// written with the old value.
        /// </summary>
        private const long uniqueKey = 639276723842210399L;

        /// <summary>
        /// Found through MEF by its ISerializerDelegate export and not referenced directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlHistoryTable>
        {
            /// <summary>A unique value used as Key for serialize current node type.</summary>
            [ExcludeFromCodeCoverage]
            public override long Key { get { return uniqueKey; } }

            /// <summary>Write all children nodes of node using ctx</summary>
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(TSqlHistoryTable node, SerializerContext ctx)
            {
                // Children are written in slot order. CreateObject reads them back in the same
                // order, so the two methods must change together.
                ctx.Write(node.History_Table);
                ctx.Write(node.Equals);
                ctx.Write(node.SchemaName);
            }

            /// <summary>Creates a new object of node using ctx and returns it</summary>
            [ExcludeFromCodeCoverage]
            protected override TSqlHistoryTable CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, which skips MemberValidation, so stored data with
                // null children is read back without an exception.
                return new TSqlHistoryTable((TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }

                        /// <summary>An Zenletia.Common.AST.Builder to create TSqlHistoryTable nodes.</summary>
        [ExcludeFromCodeCoverage]
        public class Builder  : CompoundBuilder<TSqlHistoryTable>
        {
            /// <summary>
            /// Only SchemaName can be set. The keyword and the operator come from the emitter or
            /// are copied from Origin.
            /// </summary>
            BaseBuilder.Member<SqlName> schemaName;

            /// <summary>
            /// With an origin, the builder starts from that node's name, so an unchanged build
            /// gives an equivalent copy.
            /// </summary>
            public Builder(TSqlHistoryTable origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.schemaName.Value = origin.SchemaName;
                }
            }

            /// <summary>Gets the type id.</summary>
            public override int TypeId { get { return TSqlConstants.HistoryTable; } }

            /// <summary>Represent a node of type Zenletia.Common.AST/Compound.cs.</summary>
            public SqlName SchemaName
            {
                get
                {
                    return this.schemaName.Value;
                }
                set
                {
                    // Null is rejected here, so the name can only be cleared by never setting it
                    // on a builder that has no origin.
                    this.schemaName.SetValue(value ?? throw new ArgumentNullException("value", "SchemaName value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets the builder for the member SchemaName.
            /// </summary>
            /// <returns>A Builder for the member SchemaName</returns>
            public TBuilder GetSchemaNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Creates or reuses a nested builder for SchemaName. The member is passed by ref
                // so the builder is stored in this builder's slot.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref schemaName);
            }

            /// <summary>
            /// Sets a builder to create the member SchemaName.
            /// </summary>
            /// <param name="builder">A builder to compute the member SchemaName</param>
            public void SetSchemaNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.schemaName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            /// <summary>
            /// Creates a reference to the slot with member schemaName
            /// </summary>
            /// <returns>A <see cref="MemberProxy{SqlName}"/></returns>
            public MemberProxy<SqlName> GetSchemaNameSlot()
            {
                // The ref-returning lambda lets the proxy read and write the member stored in this
                // builder instead of a copy of it.
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.schemaName);
            }

            /// <summary>
            /// A builder that has an origin copies that node with the new name. A builder without
            /// one emits a fresh node that includes Comments.
            /// </summary>
            protected override TSqlHistoryTable BuildImpl()
            {
                // Keeps the origin's keyword and operator and tracks the copy with
                // CopyTrackerToken.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                   this.schemaName.GetValue(),
                    this.CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.HistoryTable(
                       this.schemaName.GetValue(),
                       this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // Turns a null-argument failure from the emitter into the base builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
