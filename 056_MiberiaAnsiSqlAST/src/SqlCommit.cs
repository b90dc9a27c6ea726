/*
 * Represents a COMMIT statement node with a required COMMIT keyword, an optional
 * SqlWorkTransactionKeyword and an optional nested SqlAndNoChain clause. Only the COMMIT keyword
 * is validated as non-null, while both optional parts are held in Option wrappers. GetSlot, the
 * serializer and Replace all handle the children as COMMIT, then the work/transaction keyword,
 * then the chain clause. The builder keeps the keyword as a plain field and the chain clause as
 * either a value or a child builder. When built, it copies its origin or asks SqlEmit for a new
 * node.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using SnowFlake.Common.Script.Ast;

    [Category("Statement - Transaction")]
    [GrammarElement("COMMIT")]
    public class SqlCommit : SqlTransactionControlLanguage, ISqlCodeUnit, ISqlCommit
    {
        public readonly SqlKeyword Commit;
        /// <summary>
        /// An empty Option means the statement has no such keyword.
        /// </summary>
        public readonly Option<SqlWorkTransactionKeyword> WorkTransaction;
        /// <summary>
        /// Optional nested clause node, built separately and attached here as a whole.
        /// </summary>
        public readonly Option<SqlAndNoChain> AndChain;

        public const string NodeName = "Commit";

        /// <summary>
        /// Fixed labels that classify every COMMIT node as transaction code with the Commit element
        /// kind.
        /// </summary>
        public string CodeUnitCategory => "TRANSACTION";

        public ElementKind GetElementKind()
        {
            return ElementKind.Commit;
        }

        /// <summary>
        /// Only the COMMIT keyword is validated, because both other members are Options and may be
        /// empty. The 0 selects the assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCommit(SqlKeyword commit, Option<SqlWorkTransactionKeyword> workTransaction, Option<SqlAndNoChain> andChain)
            : this(MemberValidation(commit) ? commit : null, workTransaction, andChain, 0) {}

        /// <summary>
        /// Throws with NodeName as the parameter name when the keyword is null, and otherwise
        /// returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword commit)
        {
            var culprit = (commit == null)
                ? NodeName
                : null;
            if (culprit != null)
                throw new System.ArgumentNullException(
                    culprit, "SqlCommit must not contain null members.");

            return true;
        }

        /// <summary>
        /// Assigns all three members without checks. The int only separates this overload, and the
        /// serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCommit(SqlKeyword commit, Option<SqlWorkTransactionKeyword> workTransaction, Option<SqlAndNoChain> andChain, int __filler)
            : base(0)
        {
            this.Commit = commit;
            this.WorkTransaction = workTransaction;
            this.AndChain = andChain;
        }

        /// <summary>
        /// Validates the keyword, then passes the location to the base through the assigning
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCommit(SqlKeyword commit, Option<SqlWorkTransactionKeyword> workTransaction, Option<SqlAndNoChain> andChain, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(commit) ? commit : null, workTransaction, andChain) {}

        [ExcludeFromCodeCoverage]
        protected SqlCommit(ref LocationInfo locationInfo, SqlKeyword commit, Option<SqlWorkTransactionKeyword> workTransaction, Option<SqlAndNoChain> andChain)
            : base(ref locationInfo)
        {
            this.Commit = commit;
            this.WorkTransaction = workTransaction;
            this.AndChain = andChain;
        }

        /// <summary>
        /// Error-node constructors leave all three members unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCommit(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected internal SqlCommit(Sequence<PlainAtom> text)
            : base(text) {}
            
        [ExcludeFromCodeCoverage]
        protected internal SqlCommit(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected SqlCommit(PlainAtom node)
            : base(node) {}

        [ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.Commit; } }

        /// <summary>
        /// Slot 0 is COMMIT, slot 1 the work/transaction keyword and slot 2 the chain clause,
        /// matching SlotCount of 3. Both optional members fill their slots through Option.Fill, and
        /// any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Commit);
                case 1: return this.WorkTransaction.Fill(ref slot);
                case 2: return AndChain.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

        private static NodeFactory factory;
        /// <summary>
        /// Created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlCommit, SqlCommit.Builder> Factory { get {
            return factory ?? (factory = new NodeFactory());
        } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCommit, SqlCommit.Builder>
        {
            protected override SqlCommit CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCommit(ref location);
            }
            protected override SqlCommit CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCommit(text);
            }

            public override SqlCommit.Builder CreateBuilder(SqlCommit node) {
                return new SqlCommit.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. The two Options are serialized and read
        /// by their own methods, in the same order on both sides. CreateObject uses the
        /// non-validating constructor, so nulls are not checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCommit>
        {
            public override long Key { get { return 639276723485199677; } }
            protected override void WriteChildren(SqlCommit node, SerializerContext ctx)
            {
                ctx.Write(node.Commit);
                node.WorkTransaction.Serialize(ctx);
                node.AndChain.Serialize(ctx);
            }

            protected override SqlCommit CreateObject(SerializerContext ctx)
            {
                return new SqlCommit(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlWorkTransactionKeyword>.Read(ctx),
                    Option<SqlAndNoChain>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCommit>
        {
            /// <summary>
            /// Copies only the optional parts that the origin actually has. An absent part leaves
            /// the builder field at its default.
            /// </summary>
            public Builder(SqlCommit origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.WorkTransaction.HasValue)
                        this.workTransaction = origin.WorkTransaction.Value;
                    if (origin.AndChain.HasValue)
                        this.andChain.Value = origin.AndChain.Value;
                }
            }

            public override int TypeId { get { 
                return SqlConstants.Commit;
            } }

            /// <summary>
            /// Stored as a plain value, since no child builder is offered for this keyword.
            /// </summary>
            private SqlWorkTransactionKeyword workTransaction;

			/// <summary>
			/// The setter marks the builder as modified.
			/// </summary>
			public SqlWorkTransactionKeyword WorkTransaction 	 {
				get { 
					return this.workTransaction;
				}
				set { 
					this.workTransaction = value;
					this.SetModified();
				}
			}

            /// <summary>
            /// Holds either a plain SqlAndNoChain value or an attached child builder, and the
            /// builder takes precedence when the node is built.
            /// </summary>
            private BaseBuilder.Member<SqlAndNoChain> andChain;
            public SqlAndNoChain AndChain {
                get { return this.andChain.Value; }
                // Unlike the invocation setter on a CALL builder, null is accepted here because
                // the clause is optional.
                set { this.andChain.SetValue(value, (BaseBuilder)this); }
            }
            /// <summary>
            /// Returns a child builder from the given factory and ties it to the chain-clause
            /// member.
            /// </summary>
            public TBuilder GetAndChainBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAndNoChain where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return
                    this.GetBuilder(factory,
                            ref this.andChain);
            }
            public void SetAndChainBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlAndNoChain
            {
                this.andChain.SetBuilder(
                        (IAstBuilder<SqlAndNoChain>)builder,
                        (BaseBuilder)this);
            }
            /// <summary>
            /// The static ref lambda gives the proxy direct access to the member field without
            /// capturing this builder.
            /// </summary>
            public MemberProxy<SqlAndNoChain> GetAndChainSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.andChain);
            }

            /// <summary>
            /// A child builder for the chain clause is built first, and its result is used if
            /// present, otherwise the stored value. With an origin, both parts are wrapped in
            /// Option.New and passed to Copy. Without one, SqlEmit creates the node.
            /// </summary>
            protected override SqlCommit BuildImpl()
            {
                if (this.Origin != null) return this.Origin.Copy(
                    Option.New(this.workTransaction),
                    Option.New(((IBuilder<SqlAndNoChain>)this.andChain.Builder)?.Build() ?? this.andChain.Value),
                    this.CopyTrackerToken);

                try
                {
                    return SqlEmit.Instance.Commit(
                        this.workTransaction,
                        ((IBuilder<SqlAndNoChain>)this.andChain.Builder)?.Build() ?? this.andChain.Value,
                        this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        
        /// <summary>
        /// Each Option argument is nullable. Omitting it keeps the current member, while passing
        /// any Option, even an empty one, replaces it. The COMMIT keyword is always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCommit Copy(
            Option<SqlWorkTransactionKeyword>? workTransaction = default(Option<SqlWorkTransactionKeyword>?),
            Option<SqlAndNoChain>? andChain = default(Option<SqlAndNoChain>?),
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateCommit(
                this.Commit,
                workTransaction.HasValue ? workTransaction.Value : this.WorkTransaction,
                andChain.HasValue ? andChain.Value : this.AndChain);
			// Links the copy to this node through the tracker token source before returning it.
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
        }
        
        /// <summary>
        /// Rebuilds the node from the replacer's result for each child, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateCommit(
                ctx.Apply(this.Commit),
                ctx.Apply(this.WorkTransaction),
                ctx.Apply(this.AndChain));
        }
    }
}
