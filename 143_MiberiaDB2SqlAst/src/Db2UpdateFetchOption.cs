/*
 * Represents a DB2 UPDATE option node that wraps a single fetch-first clause in the syntax tree.
 * Nodes come from the validating internal constructors, the emitter (Db2Emit), the Builder, Copy
 * and Replace. The Serializer writes the one child and rebuilds the node through the unchecked
 * constructor. GetSlot and SlotCount expose the clause as slot 0 to generic tree walkers, and
 * NodeFactory supplies error nodes and builders through the lazily created Factory property.
 */
namespace Miberia.DB2.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    [ExcludeFromCodeCoverage]
    public class Db2UpdateFetchOption : SqlUpdateOption, IDb2Ast
    {
        /// <summary>
        /// The only child; it is set once by the constructors that take a clause and left null by
        /// the error-node constructors.
        /// </summary>
        public readonly SqlFetchFirstClause FetchClause;

        /// <summary>
        /// MemberValidation runs inside the initializer because a constructor initializer accepts
        /// only expressions; it either throws or returns true, so the null branch of the
        /// conditional is not reached.
        /// </summary>
        internal Db2UpdateFetchOption(SqlFetchFirstClause fetchClause)
            : this(MemberValidation(fetchClause) ? fetchClause : null, 0)
        {
        }

        /// <summary>
        /// Returns true or throws ArgumentNullException naming the member, here FetchClause when
        /// the clause is null.
        /// </summary>
        private static bool MemberValidation(SqlFetchFirstClause fetchClause)
        {
            string argMem = null;

            if (fetchClause == null) argMem = "FetchClause";

            if (argMem != null)
            {
                throw new ArgumentNullException(argMem, "Db2UpdateFetchOption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked overload; the unused int only separates its signature from the validating one,
        /// and the Serializer calls it, so deserialized children skip MemberValidation.
        /// </summary>
        protected Db2UpdateFetchOption(SqlFetchFirstClause fetchClause, int __filler)
            : base(0)
        {
#pragma warning disable
            // The empty block only reads InitToken, which the static constructor copies from
            // Db2LanguageServices.InitToken; it has no other effect.
            if (InitToken != null) { }
#pragma warning restore
            this.FetchClause = fetchClause;
        }

        /// <summary>
        /// Same validation as the first constructor, then the source location is recorded through
        /// the location-aware base constructor with isError false.
        /// </summary>
        internal Db2UpdateFetchOption(SqlFetchFirstClause fetchClause, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(fetchClause) ? fetchClause : null)
        {
        }

        protected Db2UpdateFetchOption(ref LocationInfo locationInfo, SqlFetchFirstClause fetchClause)
            : base(ref locationInfo, false)
        {
#pragma warning disable
            if (InitToken != null) { }
#pragma warning restore
            this.FetchClause = fetchClause;
        }

        protected Db2UpdateFetchOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
#pragma warning disable
            if (InitToken != null) { }
#pragma warning restore
        }

        protected internal Db2UpdateFetchOption(Sequence<PlainAtom> text)
            : base(text)
        {
#pragma warning disable
            if (InitToken != null) { }
#pragma warning restore
        }

        /// <summary>
        /// Error-node constructor: it passes isError true and leaves FetchClause null; NodeFactory
        /// uses it and the text overload to make error nodes.
        /// </summary>
        protected internal Db2UpdateFetchOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
#pragma warning disable
            if (InitToken != null) { }
#pragma warning restore
        }

        protected Db2UpdateFetchOption(PlainAtom node)
            : base(node)
        {
#pragma warning disable
            if (InitToken != null) { }
#pragma warning restore
        }

        static Db2UpdateFetchOption()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        public const string NodeName = "UpdateFetchOption";
        private static readonly Nil InitToken;

        protected override int AstType
        {
            get { return Db2Constants.UpdateFetchOption; }
        }

        /// <summary>
        /// Maps slot indexes to children; index 0 is FetchClause and any other index throws, which
        /// must stay in step with SlotCount.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
#pragma warning disable RS1024 //Symbols should be compared for equality
                case 0: return slot.Fill(FetchClause);
#pragma warning restore
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount { get { return 1; } }

        private class NodeFactory : Factory<Db2UpdateFetchOption, Builder>
        {
            protected override Db2UpdateFetchOption CreateErrorNode(ref LocationInfo location)
            {
                return new Db2UpdateFetchOption(ref location);
            }

            protected override Db2UpdateFetchOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2UpdateFetchOption(text);
            }

            public override Builder CreateBuilder(Db2UpdateFetchOption node)
            {
                return new Db2UpdateFetchOption.Builder(node);
            }
        }

        private static Db2UpdateFetchOption.NodeFactory factory;

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static Factory<Db2UpdateFetchOption, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

#pragma warning disable
        private const long uniqueKey = 639276723740831719L;
#pragma warning restore
        /// <summary>
        /// Exported to composition as an ISerializerDelegate and identified by the Key below;
        /// WriteChildren and CreateObject must handle children in the same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2UpdateFetchOption>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(Db2UpdateFetchOption node, SerializerContext ctx)
            {
                ctx.Write(node.FetchClause);
            }

            protected override Db2UpdateFetchOption CreateObject(SerializerContext ctx)
            {
                // Reads the single child written by WriteChildren and uses the filler constructor,
                // so no null check runs.
                return new Db2UpdateFetchOption((SqlFetchFirstClause)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builds the new node's clause by forwarding every argument to FetchClause.Copy, wraps it
        /// through the emitter, then TrackCopy links the copy to this node using
        /// trackerTokenSource.
        /// </summary>
        public Db2UpdateFetchOption Copy(FirstNextKeyword? firstNextKeyword = null, Option<SqlFetchFirstQuantity>? quantity = null, RowRowsKeyword? rowRowsKeyword = null, Choice<SqlKeyword, SqlWithTies> only = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Db2Emit.Instance.CreateUpdateFetchOption(FetchClause.Copy(firstNextKeyword: firstNextKeyword, quantity: quantity, rowRowsKeyword: rowRowsKeyword, only: only, trackerTokenSource: trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node with the replacer applied to its only child.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateUpdateFetchOption(fetchClause: ctx.Apply(FetchClause));
        }

        public override LanguageServices Services
        {
            get { return Db2LanguageServices.Instance; }
        }

        /// <summary>
        /// Mutable counterpart of the node; an origin seeds the fetchClause member, and BuildImpl
        /// creates the node through the emitter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2UpdateFetchOption>
        {
            public Builder(Db2UpdateFetchOption origin = null) : base(origin)
            { if (origin != null) { fetchClause.Value = origin.FetchClause; } }

            public override int TypeId
            {
                get { return Db2Constants.UpdateFetchOption; }
            }

            private Zenletia.Common.AST.BaseBuilder.Member<SqlFetchFirstClause> fetchClause;

            public SqlFetchFirstClause FetchClause
            {
                get { return fetchClause.Value; }
                // Null throws ArgumentNullException at assignment rather than at build time.
                set { fetchClause.SetValue(value ?? throw new System.ArgumentNullException("value", "FetchClause value can't be null."), this); }
            }

            /// <summary>
            /// Returns a child builder for the clause made by the given factory, passing the
            /// fetchClause member by ref to the base builder's GetBuilder.
            /// </summary>
            public TBuilder GetFetchClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlFetchFirstClause
                where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlFetchFirstClause, TNode, TBuilder>(factory, ref fetchClause);
            }

            /// <summary>
            /// Convenience form that uses SqlFetchFirstClause.Factory and its Builder type.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlFetchFirstClause.Builder GetFetchClauseBuilder() { return GetFetchClauseBuilder<SqlFetchFirstClause, Miberia.AnsiSql.AST.SqlFetchFirstClause.Builder>(Miberia.AnsiSql.AST.SqlFetchFirstClause.Factory); }

            public void SetFetchClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlFetchFirstClause
            {
                fetchClause.SetBuilder(builder, this);
            }

            public MemberProxy<SqlFetchFirstClause> GetFetchClauseSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's
                // fetchClause field in place.
                return CreateMemberProxy<Builder, SqlFetchFirstClause>(this, m => ref m.fetchClause);
            }

            /// <summary>
            /// Origin is not consulted here; each build goes through Db2Emit with the member's
            /// current value, and an ArgumentNullException from that call is turned into the
            /// builder's missing-member exception.
            /// </summary>
            protected override Db2UpdateFetchOption BuildImpl()
            {
                try
                {
                    return Db2Emit.Instance.UpdateFetchOption(
                        fetchClause: fetchClause.GetValue());
                }
                catch (System.ArgumentNullException exc)
                {
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
}
