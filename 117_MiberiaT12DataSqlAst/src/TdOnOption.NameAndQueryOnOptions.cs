/*
 * Defines two ON-option syntax tree nodes: one holds a single SQL name and the other holds a
 * single nested query. Each node is built through validating constructors or through its nested
 * Builder, exposes its one child through slot index 0, and rebuilds itself through TdEmit when
 * copied or rewritten. Each also has a lazily created factory that makes error nodes and builders,
 * plus a serializer that writes and reads the one child. The serializer restores a node through
 * the filler constructor, which skips the null check.
 */
using System;



using Zenletia.Common.AST;

using System.ComponentModel.Composition;

using Zenletia.Common.Serialization;

using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;



namespace Miberia.T12Data.Sql.Ast
{
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class TdNameOnOption : Miberia.T12Data.Sql.Ast.TdOnOption
	{
        /// <summary>
        /// The only child of this node; the checked constructors make it non-null unless the node
        /// is an error node.
        /// </summary>
        public readonly SqlName Name;

        public const string NodeName = "NameOnOption";

        /// <summary>
        /// The static check runs inside the constructor initializer, before the base constructor,
        /// so a null name throws before any base state is set up. Because it returns true, the
        /// conditional always forwards the name unchanged.
        /// </summary>
        internal TdNameOnOption(SqlName name)
            : this(MemberValidation(name) ? name : null, 0)
        {
        }

        static bool MemberValidation(SqlName name)
        {
            // Gives the parameter name to ArgumentNullException, so a caller sees "Name" as the
            // missing member.
            var missing = (name == null) ? "Name" : null;
            if (missing != null)
                throw new System.ArgumentNullException(missing, "TdNameOnOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only sets this overload apart from the checking constructor with the same
        /// first parameter. It stores the name without a null check, as the serializer does when
        /// restoring a node.
        /// </summary>
        protected TdNameOnOption(SqlName name, int __filler) : base(0)
        {
            this.Name = name;
        }

        internal TdNameOnOption(SqlName name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name) ? name : null)
        {
        }

        /// <summary>
        /// Passes false as the error flag, so this is a normal node with a source location; the
        /// error-node constructors below pass true.
        /// </summary>
        protected TdNameOnOption(ref LocationInfo locationInfo, SqlName name)
            : base(ref locationInfo, false)
        {
            Name = name;
        }

        protected TdNameOnOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        protected internal TdNameOnOption(Sequence<PlainAtom> text) : base(text) { }

        protected internal TdNameOnOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        protected TdNameOnOption(PlainAtom node) : base(node) { }

        protected override int AstType { get { return TdConstants.NameOnOption; } }
        
		/// <summary>
		/// Index 0 is the only valid slot, matching SlotCount of 1; any other index throws instead
		/// of returning an empty slot.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
            if (index == 0)
			    return slot.Fill(Name);

			throw new ArgumentException("Index out of bounds");
		}

        protected override int SlotCount { get { return 1; } }
        

        #region Factory/Builder
        static NodeFactory factory = null;
        /// <summary>
        /// The new modifier hides the inherited Factory member so callers get a factory typed to
        /// this node and its Builder. It is created on first access and then reused.
        /// </summary>
        public static new Factory<TdNameOnOption, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

        /// <summary>
        /// A null argument keeps the current name, because of the ?? below, so Copy() with no
        /// arguments makes a copy with the same child.
        /// </summary>
        public TdNameOnOption Copy(
            SqlName name = null,
                Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TdEmit.Instance.CreateNameOnOption(name ?? this.Name);
            // Records the new node as a copy of this one, using the caller's token source when one
            // is given.
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Builds a new node from the child after the replacer context has been applied to it,
            // rather than changing this node, since Name is readonly.
            return TdEmit.Instance.CreateNameOnOption(ctx.Apply(Name));
        }

        class NodeFactory : Factory<TdNameOnOption, Builder>
        {
            protected override TdNameOnOption CreateErrorNode(ref LocationInfo location)
            {
                return new TdNameOnOption(ref location);
            }

            protected override TdNameOnOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdNameOnOption(text);
            }

            public override Builder CreateBuilder(TdNameOnOption node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region serialization
        /// <summary>
        /// Serializer key for this node type; it differs from the key used for TdQueryOnOption
        /// below.
        /// </summary>
        const long uniqueKey = 639276723623650542;

        /// <summary>
        /// Exported as ISerializerDelegate so MEF composition can find this serializer without
        /// explicit registration.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdNameOnOption>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdNameOnOption node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
            }

            protected override TdNameOnOption CreateObject(SerializerContext ctx)
            {
                // Reads the child in the same order WriteChildren wrote it; the cast throws
                // InvalidCastException if the stream holds another node type there.
                return new TdNameOnOption((SqlName)ctx.Read(), 0);
            }
        }
        #endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdNameOnOption>
		{
            /// <summary>
            /// Holds either a finished SqlName or a child builder, through SetValue and SetBuilder.
            /// </summary>
            private Member<SqlName> name = new Member<SqlName>();

            public Builder(TdNameOnOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the builder from an existing node, so building with no changes gives
                    // an equivalent node.
                    name.Value = origin.Name;
                }
            }

            public override int TypeId { get { return TdConstants.NameOnOption; } }

            public SqlName Name
            {
                get { return name.Value; }
                set
                {
                    // Null is rejected here; a name that was never set is reported only when the
                    // node is built.
                    if (value == null)
                        throw new System.ArgumentNullException("value", "Name value can't be null.");
                    name.SetValue(value, this);
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
			}

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlName> GetNameSlot() 
            { 
                // The ref-returning lambda lets the proxy read and write the name member field
                // itself, not a copy of it.
                return CreateMemberProxy(this, m => ref m.name); 
            }

            protected override TdNameOnOption BuildImpl()
            {
                // With an origin the builder goes through Copy, so the result is tracked as a copy
                // of that node and carries the builder's copy tracker token.
                if (Origin != null)
                    return Origin.Copy(this.name.GetValue(), this.CopyTrackerToken);
                
                try
                {
                    return TdEmit.Instance.NameOnOption(this.name.GetValue());
                }
                catch (System.ArgumentNullException ane)
                {
                    throw this.GetMissingMemberException(ane);
                }
            }
		}
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class TdQueryOnOption : Miberia.T12Data.Sql.Ast.TdOnOption
	{
        /// <summary>
        /// The only child of this node; the checked constructors make it non-null unless the node
        /// is an error node.
        /// </summary>
        public readonly SqlNestedQuery Query;

        public const string NodeName = "QueryOnOption";

        /// <summary>
        /// The static check runs before the base constructor and returns true, so a null query
        /// throws ArgumentNullException naming "Query" and a non-null one passes through.
        /// </summary>
        internal TdQueryOnOption(SqlNestedQuery query)
            : this(MemberValidation(query) ? query : null, 0)
        {
        }

        static bool MemberValidation(SqlNestedQuery query)
        {
            var missing = (query == null) ? "Query" : null;
            if (missing != null)
                throw new System.ArgumentNullException(missing, "TdQueryOnOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int only sets this overload apart from the checking one; the serializer uses it to
        /// store the query without a null check.
        /// </summary>
        protected TdQueryOnOption(SqlNestedQuery query, int __filler) : base(0)
        {
            this.Query = query;
        }

        internal TdQueryOnOption(SqlNestedQuery query, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(query) ? query : null)
        {
        }

        protected TdQueryOnOption(ref LocationInfo locationInfo, SqlNestedQuery query)
            : base(ref locationInfo, false)
        {
            Query = query;
        }

        protected TdQueryOnOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        protected internal TdQueryOnOption(Sequence<PlainAtom> text) : base(text) { }

        protected internal TdQueryOnOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        protected TdQueryOnOption(PlainAtom node) : base(node) { }

        protected override int AstType { get { return TdConstants.QueryOnOption; } }
        
		protected override int GetSlot(int index, ref Slot slot)
		{
            if (index == 0)
			    return slot.Fill(Query);

			throw new ArgumentException("Index out of bounds");
		}

        protected override int SlotCount { get { return 1; } }
        

        #region Factory/Builder
        static NodeFactory factory = null;
        public static new Factory<TdQueryOnOption, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

        /// <summary>
        /// Unlike the name node's Copy, the arguments are parts of the nested query, not a whole
        /// query. They are all passed on to Query.Copy, so that method decides which parts change,
        /// and the result is wrapped in a new node.
        /// </summary>
        public TdQueryOnOption Copy(
            ISqlQuery select = null,
                Option<SqlOrderBy>? orderBy = null,
                Option<SqlResultOffsetClause>? resultOffset = null,
                Option<SqlFetchFirstClause>? fetchFirstClause = null,
                Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The same token source goes to both the nested copy and this node's copy tracking, so
            // both copies are recorded against it.
            var newNode = TdEmit.Instance.CreateQueryOnOption(this.Query.Copy(select, orderBy, resultOffset, fetchFirstClause, trackerTokenSource));
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to the nested query and wraps the result in a new node, since
            // Query is readonly.
            return TdEmit.Instance.CreateQueryOnOption(ctx.Apply(Query));
        }

        class NodeFactory : Factory<TdQueryOnOption, Builder>
        {
            protected override TdQueryOnOption CreateErrorNode(ref LocationInfo location)
            {
                return new TdQueryOnOption(ref location);
            }

            protected override TdQueryOnOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdQueryOnOption(text);
            }

            public override Builder CreateBuilder(TdQueryOnOption node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region serialization
        /// <summary>
        /// Serializer key for this node type, distinct from TdNameOnOption's key above.
        /// </summary>
        const long uniqueKey = 639276723623651983;

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdQueryOnOption>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdQueryOnOption node, SerializerContext ctx)
            {
                // Writes the single child; CreateObject must read exactly this one value back in
                // the same position.
                ctx.Write(node.Query);
            }

            protected override TdQueryOnOption CreateObject(SerializerContext ctx)
            {
                // Restores through the filler constructor, so the value read is stored without the
                // null check.
                return new TdQueryOnOption((SqlNestedQuery)ctx.Read(), 0);
            }
        }
        #endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdQueryOnOption>
		{
            private Member<SqlNestedQuery> query = new Member<SqlNestedQuery>();

            public Builder(TdQueryOnOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Starts from the origin's query, so building without changes gives a node
                    // with the same child.
                    query.Value = origin.Query;
                }
            }

            public override int TypeId { get { return TdConstants.QueryOnOption; } }

            public SqlNestedQuery Query
            {
                get { return query.Value; }
                set
                {
                    // Null is rejected on set; a query that was never set surfaces as a
                    // missing-member error at build time.
                    if (value == null)
                        throw new System.ArgumentNullException("value", "Query value can't be null.");
                    query.SetValue(value, this);
                }
            }

            public TBuilder GetQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNestedQuery
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
                return GetBuilder<SqlNestedQuery, TNode, TBuilder>(factory, ref this.query);
			}

            public void SetQueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNestedQuery
            {
                this.query.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlNestedQuery> GetQuerySlot() 
            { 
                // The ref lambda gives the proxy direct access to the query member field.
                return CreateMemberProxy(this, m => ref m.query); 
            }

            /// <summary>
            /// With no Origin branch here, building always makes a new node through TdEmit and does
            /// not record it as a copy of the origin.
            /// </summary>
            protected override TdQueryOnOption BuildImpl()
            {
                try
                {
                    return TdEmit.Instance.QueryOnOption(this.query.GetValue());
                }
                catch (System.ArgumentNullException ane)
                {
                    throw this.GetMissingMemberException(ane);
                }
            }
		}
	}
}
