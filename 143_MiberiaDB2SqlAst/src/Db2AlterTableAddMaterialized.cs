/*
 * Models a DB2 ALTER TABLE action as an immutable syntax node with five children: an ADD keyword,
 * optional MATERIALIZED and QUERY keywords, a subquery and a refreshable-table part. GetSlot,
 * Replace, Copy and the serializer all handle the children in the same order, 0 to 4. Internal
 * constructors reject null required children and then hand off to protected constructors that only
 * assign, while the factory makes error nodes from a location or raw text. The nested Builder
 * collects edits and, in BuildImpl, either copies its origin node through Copy or emits a new node
 * through Db2Emit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using ReplacerContext = Zenletia.Common.Tools.ReplacerContext;
namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Children are read-only after construction, so every change produces a new node, through
    /// Copy, Replace or a Builder.
    /// </summary>
    public class  Db2AlterTableAddMaterialized : SqlAlterTableAction, IDb2Ast
    {
        public readonly  SqlKeyword Add;
        /// <summary>
        /// Materialized and Query are Option values, so a missing keyword is an empty Option rather
        /// than null and is never checked by MemberValidation.
        /// </summary>
        public readonly  Option<SqlKeyword> Materialized;
        public readonly  Option<SqlKeyword> Query;
        public readonly  SqlSubQuery SubQuery;
        public readonly  Db2RefreshableTable RefreshableTable;
        public const string NodeName = "AlterTableAddMaterialized";
        
        /// <summary>
        /// Returned as the Serializer's Key, so it must stay the same for previously serialized
        /// data to be read back.
        /// </summary>
        private const long uniqueKey = 639276723739963098L;
        
        /// <summary>
        /// Every constructor reads this field, and its initializer reads
        /// Db2LanguageServices.InitToken, so Db2LanguageServices is initialized before any instance
        /// of this node exists.
        /// </summary>
        static readonly Nil InitToken = Db2LanguageServices.InitToken;
        
        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes add
        /// through; the trailing 0 selects the protected overload that does the assignment.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2AlterTableAddMaterialized(SqlKeyword add, Option<SqlKeyword> materialized, Option<SqlKeyword> query, SqlSubQuery subQuery, Db2RefreshableTable refreshableTable)
    :
            this(
                MemberValidation(add, subQuery, refreshableTable)?add:null,
                materialized,
                query,
                subQuery,
                refreshableTable
            , 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlKeyword add, SqlSubQuery subQuery, Db2RefreshableTable refreshableTable)
        {
            // Checks Add, SubQuery and RefreshableTable in that order and reports only the first
            // null one; with add set and both subQuery and refreshableTable null, the exception
            // names "SubQuery".
            var name =
                add==null?"Add":
                subQuery==null?"SubQuery":
                refreshableTable==null?"RefreshableTable":
                null;
            if(name!=null)
            {
                throw new ArgumentNullException(name, "Db2AlterTableAddMaterialized must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Assigns without null checks; the filler argument only tells this overload apart from the
        /// validating internal one, and the Serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterTableAddMaterialized(SqlKeyword add, Option<SqlKeyword> materialized, Option<SqlKeyword> query, SqlSubQuery subQuery, Db2RefreshableTable refreshableTable, int __filler) : base(0)
        {
            _ = InitToken;
            Add=add;
            Materialized=materialized;
            Query=query;
            SubQuery=subQuery;
            RefreshableTable=refreshableTable;
        }
        
        /// <summary>
        /// Same validation as the first constructor, but it also keeps source location information
        /// for nodes made by the parser.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2AlterTableAddMaterialized(SqlKeyword add, Option<SqlKeyword> materialized, Option<SqlKeyword> query, SqlSubQuery subQuery, Db2RefreshableTable refreshableTable, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(add, subQuery, refreshableTable)?add:null, materialized, query, subQuery, refreshableTable)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected Db2AlterTableAddMaterialized(ref LocationInfo locationInfo, SqlKeyword add, Option<SqlKeyword> materialized, Option<SqlKeyword> query, SqlSubQuery subQuery, Db2RefreshableTable refreshableTable)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Add=add;
            Materialized=materialized;
            Query=query;
            SubQuery=subQuery;
            RefreshableTable=refreshableTable;
        }
        
        /// <summary>
        /// Leaves all children unassigned; the isError flag is passed straight to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterTableAddMaterialized(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Used by NodeFactory to make an error node from raw text; no children are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2AlterTableAddMaterialized(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
        
        
        /// <summary>
        /// Used by NodeFactory to make an error node at a location, passing true as the base error
        /// flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2AlterTableAddMaterialized(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected Db2AlterTableAddMaterialized(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return Db2Constants.AlterTableAddMaterialized;
            }
        }
        
        /// <summary>
        /// Index order must match SlotCount and the serializer order. Option slots fill through
        /// Option.Fill so that an absent keyword is handled by the Option, and any index outside 0
        /// to 4 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(Add);
                case 1:
                    return Materialized.Fill(ref slot);
                case 2:
                    return Query.Fill(ref slot);
                case 3:
                    return slot.Fill(SubQuery);
                case 4:
                    return slot.Fill(RefreshableTable);
            }
            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }
        
        /// <summary>
        /// Created on first use of Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        public static Factory<Db2AlterTableAddMaterialized, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// The bool? arguments are tri-state: true puts in the MATERIALIZED or QUERY keyword, false
        /// removes it (empty Option), and null keeps the current value. For example, Copy(query:
        /// false) keeps Materialized, Add, SubQuery and RefreshableTable and drops QUERY. Add is
        /// always carried over, and null node arguments keep the existing child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2AlterTableAddMaterialized Copy(bool? materialized = null, bool? query = null, SqlSubQuery subQuery = null, Db2RefreshableTable refreshableTable = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = Db2Emit.Instance.CreateAlterTableAddMaterialized(
                Add,
                materialized==true? (SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Materialized: materialized==false?Option.Empty:Materialized,
                query==true? (SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Query: query==false?Option.Empty:Query,
                subQuery ?? SubQuery,
                refreshableTable ?? RefreshableTable
            );
            // Records the new node against the tracker token source, so the copy can be linked
            // back to this node.
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        /// <summary>
        /// Passes each child through ctx in slot order and emits a new node. This method does not
        /// check whether ctx changed anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return (Db2Emit.Instance.CreateAlterTableAddMaterialized(
                ctx.Apply(Add),
                ctx.Apply(Materialized),
                ctx.Apply(Query),
                ctx.Apply(SubQuery),
                ctx.Apply(RefreshableTable)
            ));
        }
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => Db2LanguageServices.Instance;
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2AlterTableAddMaterialized, Builder>
        {
            protected override Db2AlterTableAddMaterialized CreateErrorNode(ref LocationInfo location)
            {
                return new Db2AlterTableAddMaterialized(ref location);
            }
            
            protected override Db2AlterTableAddMaterialized CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2AlterTableAddMaterialized(text);
            }
            
            public override Builder CreateBuilder(Db2AlterTableAddMaterialized node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization framework can find
        /// it, and identified by the Key value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2AlterTableAddMaterialized>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            
            /// <summary>
            /// The write order here must match the read order in CreateObject, or the fields would
            /// be read back into the wrong children.
            /// </summary>
            protected override void WriteChildren(Db2AlterTableAddMaterialized node, SerializerContext ctx)
            {
                ctx.Write(node.Add);
                node.Materialized.Serialize(ctx);
                node.Query.Serialize(ctx);
                ctx.Write(node.SubQuery);
                ctx.Write(node.RefreshableTable);
            }
            
            /// <summary>
            /// Uses the protected filler constructor, so deserialized children are not passed
            /// through MemberValidation.
            /// </summary>
            protected override Db2AlterTableAddMaterialized CreateObject(SerializerContext ctx)
            {
                return new  Db2AlterTableAddMaterialized(
                    ctx.Read<SqlKeyword>(),
                    Option<SqlKeyword>.Read(ctx),
                    Option<SqlKeyword>.Read(ctx),
                    ctx.Read<SqlSubQuery>(),
                    ctx.Read<Db2RefreshableTable>(),
                    0
                );
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2AlterTableAddMaterialized>
        {
            /// <summary>
            /// Keyword flags are set to true only when the origin has the keyword, and are
            /// otherwise left null, which Copy reads as "keep current". Add is not copied into the
            /// builder, because BuildImpl reuses it from the origin through Copy.
            /// </summary>
            public Builder(Db2AlterTableAddMaterialized origin = null)
                : base(origin)
            {
                if(origin != null)
                {
                    if(origin.Materialized.HasValue)
                    {
                        this.materialized = origin.Materialized.HasValue;
                    }
                    if(origin.Query.HasValue)
                    {
                        this.query = origin.Query.HasValue;
                    }
                    this.subQuery.Value = origin.SubQuery;
                    this.refreshableTable.Value = origin.RefreshableTable;
                }
            }
            
            public override int TypeId
            {
                get { return Db2Constants.AlterTableAddMaterialized; }
            }
            
            /// <summary>
            /// null leaves the keyword as it is when copying from an origin, true adds it and false
            /// removes it.
            /// </summary>
            bool? materialized;
            
            public bool? Materialized
            {
                get
                {
                    return materialized;
                }
                set
                {
                    materialized = value;
                    // Every setter marks the builder modified, even when the same value is
                    // assigned again.
                    SetModified();
                }
            }
            bool? query;
            
            public bool? Query
            {
                get
                {
                    return query;
                }
                set
                {
                    query = value;
                    SetModified();
                }
            }
            
            BaseBuilder.Member<SqlSubQuery> subQuery;
            
            public SqlSubQuery SubQuery
            {
                get
                {
                    return subQuery.Value;
                }
                set
                {
                    // Rejects null at once, because SubQuery is a required child of the node.
                    subQuery.SetValue(value??throw new System.ArgumentNullException("value", "SubQuery value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Gets a nested builder for the subquery from the given factory through the shared
            /// member slot, so edits made to it are picked up when this builder builds.
            /// </summary>
            public TBuilder GetSubQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SqlSubQuery
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref subQuery);
            }
            
            public void SetSubQueryBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: SqlSubQuery
            {
                subQuery.SetBuilder(builder, this);
            }
            /// <summary>
            /// The accessor returns the field by reference, so the proxy reads and writes this
            /// builder's own member rather than a copy.
            /// </summary>
            public MemberProxy<SqlSubQuery> GetSubQuerySlot()
            {
                return CreateMemberProxy(this, new MemberAccessor<SqlSubQuery, Db2AlterTableAddMaterialized.Builder>(delegate (Db2AlterTableAddMaterialized.Builder builder)
                {
                    return ref builder.subQuery;
                }));
            }
            
            BaseBuilder.Member<Db2RefreshableTable> refreshableTable;
            
            public Db2RefreshableTable RefreshableTable
            {
                get
                {
                    return refreshableTable.Value;
                }
                set
                {
                    // RefreshableTable is required, so null is rejected the same way as for
                    // SubQuery.
                    refreshableTable.SetValue(value??throw new System.ArgumentNullException("value", "RefreshableTable value can't be null."), this);
                }
            }
            
            public TBuilder GetRefreshableTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: Db2RefreshableTable
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref refreshableTable);
            }
            /// <summary>
            /// Convenience overload that uses the default Db2RefreshableTable factory.
            /// </summary>
            public Db2RefreshableTable.Builder GetRefreshableTableBuilder()
            {
                return GetRefreshableTableBuilder<Db2RefreshableTable, Db2RefreshableTable.Builder>(Db2RefreshableTable.Factory);
            }
            
            public void SetRefreshableTableBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: Db2RefreshableTable
            {
                refreshableTable.SetBuilder(builder, this);
            }
            public MemberProxy<Db2RefreshableTable> GetRefreshableTableSlot()
            {
                return CreateMemberProxy(this, new MemberAccessor<Db2RefreshableTable, Db2AlterTableAddMaterialized.Builder>(delegate (Db2AlterTableAddMaterialized.Builder builder)
                {
                    return ref builder.refreshableTable;
                }));
            }
            
            /// <summary>
            /// With an origin, the node is rebuilt through Copy with the tri-state flags, and a
            /// nested RefreshableTable builder is built if one is set, otherwise its plain value is
            /// used. Without an origin, Db2Emit builds a new node from the collected values.
            /// </summary>
            protected override Db2AlterTableAddMaterialized BuildImpl()
            {
                if(this.Origin != null)
                {
                    return this.Origin.Copy(
                        materialized,
                        query,
                        subQuery.GetValue(),
                        ((IBuilder<Db2RefreshableTable>)refreshableTable.Builder)?.Build() ?? refreshableTable.Value,
                        CopyTrackerToken);
                }
                try
                {
                    return Db2Emit.Instance.AlterTableAddMaterialized(
                        subQuery.GetValue(),
                        materialized,
                        query,
                        ((IBuilder<Db2RefreshableTable>)refreshableTable.Builder)?.Build() ?? refreshableTable.Value,
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Turns a null-argument failure from Db2Emit into the builder's missing-member
                    // exception, so the caller learns which required child was never set.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
