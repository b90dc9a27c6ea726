/*
 * Represents a DB2 nested table expression as an immutable syntax-tree node holding a keyword, a
 * subquery and the table-factor options kept by the SqlTableFactor base. Nodes come from the
 * validating internal constructors, from Copy and Replace, which emit a fresh node through
 * Db2Emit, or from the nested Builder, whose BuildImpl either copies its origin or emits a new
 * node. The Serializer writes the three children in slot order and reads them back in that same
 * order through the non-validating constructor. NodeFactory supplies error nodes and builders for
 * this type.
 */
namespace Miberia.DB2.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    /// Node type NestedTableExpression.
    /// <code>
    /// Grammar:
    ///   | NestedTableExpression ( QueryID->SqlSubQuery, options->*SqlTableFactorOption )
    /// </code>
    public class Db2NestedTableExpression : SqlTableFactor, IDb2Ast
    {
        /// <summary>
        /// The First and After("Table") attributes fix the member order: Table comes before Query,
        /// the same order GetSlot uses for slots 0 and 1.
        /// </summary>
        [Zenletia.Common.AST.Compound.First]
        public readonly SqlKeyword Table;

        [Zenletia.Common.AST.Compound.After("Table")]
        public readonly SqlSubQuery Query;

        /// <summary>The name of this node type.</summary>
        public const String NodeName = "NestedTableExpression";
        /// <summary>
        /// Set once by the static constructor; the instance constructors only read it.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        static Db2NestedTableExpression()
        {
            // Reading Db2LanguageServices.InitToken here makes that type's static state load
            // before the first node of this type is constructed.
            InitToken = Db2LanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so null members are rejected
        /// before the base constructor receives the options. It either returns true or throws, so
        /// the conditional always passes table through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2NestedTableExpression(SqlKeyword table, SqlSubQuery query, Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options)
        : this(MemberValidation(table, query, options)? table: default, query, options, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(SqlKeyword table, SqlSubQuery query, Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options)
        {
            // Checks Table, then Query, then Options, and reports only the first null one: with
            // table set and query null, ParamName is "Query" even if options is also null.
            string message = (table == null? "Table": query == null? "Query": options == null? "Options": default);
            if (message != null)
            {
                throw new System.ArgumentNullException(message, "Db2NestedTableExpression must not contain null members."); 
            }

            return true;
        }

        /// <summary>
        /// Assigns the members with no null check. The int parameter only tells this overload apart
        /// from the validating one, and the Serializer uses it to rebuild nodes from stored data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2NestedTableExpression(SqlKeyword table, SqlSubQuery query, Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options, int __filler)
        : base(options, 0)
        {
            _ = InitToken;
            this.Table = table;
            this.Query = query;
        }

        /// <summary>
        /// Applies the same null validation, then forwards the source location to the
        /// location-aware constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2NestedTableExpression(SqlKeyword table, SqlSubQuery query, Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(table, query, options)? table: default, query, options)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2NestedTableExpression(ref LocationInfo locationInfo, SqlKeyword table, SqlSubQuery query, Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options)
        : base(ref locationInfo, options)
        {
            _ = InitToken;
            this.Table = table;
            this.Query = query;
        }

        /// <summary>
        /// The error-node constructors never assign Table or Query, so both stay null on error
        /// nodes and code reading them cannot assume they are present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2NestedTableExpression(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// NodeFactory uses this to wrap a run of plain atoms as an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2NestedTableExpression(Zenletia.Common.AST.Sequence<PlainAtom> text)
        : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2NestedTableExpression(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected  Db2NestedTableExpression(PlainAtom node)
        : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.NestedTableExpression;

        /// <summary>
        /// Slot indexes follow member order: 0 is Table, 1 is Query and 2 is the options sequence,
        /// which fills the slot itself. Any other index throws, so callers must stay below
        /// SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(this.Table),
            1 => slot.Fill(this.Query),
            2 => this.Options.Fill(ref slot),
            _ => throw new System.ArgumentException("Index out of bounds"),
        };

        /// <summary>
        /// Must equal the number of indexes GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<Db2NestedTableExpression, Builder> Factory
        {
            get
            {
                // The factory is created on first access and reused afterwards.
                return factory ??= new NodeFactory();
            }
        }
        private static NodeFactory factory;

        /// <summary>
        /// Passing a null query makes Copy keep this node's Query, so only the options change;
        /// Table is kept as well.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlTableFactor CopyTableFactor(Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(query: null, options, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public Db2NestedTableExpression Copy(
              SqlSubQuery query = null
            , Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Table is always taken from this node. A null query or options argument keeps the
            // current value, so Copy cannot clear either one.
            var newNode = Db2Emit.Instance.CreateNestedTableExpression(this.Table, query ?? this.Query, options ?? this.Options);
            // Records newNode as a copy of this node, using the optional token source.
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context, and a new node is emitted even when no
            // child changed.
            return Db2Emit.Instance.CreateNestedTableExpression(ctx.Apply(this.Table), ctx.Apply(this.Query), ctx.Apply(this.Options));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => Db2LanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<Db2NestedTableExpression, Builder>
        {

            protected override Db2NestedTableExpression CreateErrorNode(ref LocationInfo location)
            {
                return new Db2NestedTableExpression(ref location);
            }

            protected override Db2NestedTableExpression CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new Db2NestedTableExpression(text);
            }

            public override Builder CreateBuilder(Db2NestedTableExpression node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<Db2NestedTableExpression>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(Db2NestedTableExpression node, SerializerContext ctx)
            {
                // The write order Table, Query, Options must match the read order in CreateObject.
                ctx.Write(node.Table);
                ctx.Write(node.Query);
                node.Options.Serialize(ctx);
            }

            protected override Db2NestedTableExpression CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so stored data is not checked again for
                // null members.
                return new Db2NestedTableExpression((SqlKeyword)ctx.Read(), (SqlSubQuery)ctx.Read(), Zenletia.Common.AST.Sequence<ISqlTableFactorOption>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// Returned as Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723740430392L;

        /// <summary>
        /// Mutable counterpart of the node. It holds Query and Options but not Table; when copying,
        /// Table comes from the origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2NestedTableExpression>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<SqlSubQuery> query;
            private Zenletia.Common.AST.Sequence<ISqlTableFactorOption> options;
            private Zenletia.Common.AST.SequenceBuilder<ISqlTableFactorOption> optionsBuilder;

            /// <summary>
            /// With an origin, the builder starts from that node's Query and Options; without one,
            /// both stay unset until they are assigned.
            /// </summary>
            public Builder(Db2NestedTableExpression origin = null): base(origin) 
            {
                if (origin != null)
                {
                    this.query.Value = origin.Query;
                    this.options = origin.Options;
                }
            }

            public override Int32 TypeId {
                get { return Db2Constants.NestedTableExpression; }
            }

            public SqlSubQuery Query
            {
                get { return this.query.Value; }
                set
                {
                    // Null is refused here, so an unset query can only come from never assigning
                    // one.
                    this.query.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Query value can't be null."), this);
                }
            }
            

            public TBuilder GetQueryBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlSubQuery
            where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.query);
            }

            public void SetQueryBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlSubQuery
            {
                this.query.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlSubQuery> GetQuerySlot()
            {
                return CreateMemberProxy(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlSubQuery, Builder>(
                obj => ref obj.query
                ));
            }

            /// <summary>
            /// Created lazily from the options held at that moment. Once it exists, BuildImpl uses
            /// its Build result in place of the options field.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<ISqlTableFactorOption> OptionsBuilder => optionsBuilder ?? (optionsBuilder = this.CreateSequenceBuilder(this.options)); 

            public Zenletia.Common.AST.Sequence<ISqlTableFactorOption> Options
            {
                get { return this.options; }
                set 
                {
                    this.options = value;
                    this.SetModified();
                    // Dropping the sequence builder lets the new value take effect, and any edits
                    // made through an earlier OptionsBuilder are discarded.
                    this.optionsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the node is rebuilt through Copy, so Table stays the origin's and a
            /// null query or options keeps the origin's value. Without one, Db2Emit builds the node
            /// from query, options and Comments, and an ArgumentNullException for a missing member
            /// becomes the builder's missing-member exception.
            /// </summary>
            protected override Db2NestedTableExpression BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(query.GetValue(), optionsBuilder?.Build() ?? options, this.CopyTrackerToken);
                }

                try
                {
                    return Db2Emit.Instance.NestedTableExpression(query.GetValue(), optionsBuilder?.Build() ?? options, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
