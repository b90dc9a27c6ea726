/*
 * Represents a triggered statement made of a single update SET clause, as an immutable compound
 * node with one child slot. Internal constructors reject a null clause and then delegate to
 * protected storing constructors, while the error constructors leave the clause null. Every
 * constructor reads the static InitToken, which the static constructor copies from
 * TdLanguageServices, and Services returns that same language-services instance. The nested
 * Builder holds the clause either as a value or as a nested builder and builds it on demand,
 * whereas Copy, Replace and the Serializer work from the stored clause.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// TdSetTriggeredStatement class.
    /// </summary>
    public class TdSetTriggeredStatement : SqlTriggeredStatement, IT12DataAst
    {
        public readonly SqlUpdateSetClause SetClause;

        public const string NodeName = "SetTriggeredStatement";
        /// <summary>
        /// Set once by the static constructor from TdLanguageServices.InitToken; instances only
        /// read it and never use its value.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723624369354L;


        [ExcludeFromCodeCoverage]
        internal TdSetTriggeredStatement(SqlUpdateSetClause setClause)
            : this(MemberValidation(setClause) ? setClause : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlUpdateSetClause setClause)
        {
            // A null clause is reported under the member name "SetClause".
            var msg = setClause == null ? "SetClause" : null;

            if (msg != null)
            {
                throw new ArgumentNullException(msg, "TdSetTriggeredStatement must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only selects this non-validating overload; the Serializer calls it, so
        /// a deserialized node gets no null check here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSetTriggeredStatement(SqlUpdateSetClause setClause, int __filler)
            : base(0)
        {
            // The discarded read only references the static field and leaves the instance
            // untouched.
            var _ = InitToken;

            this.SetClause = setClause;
        }

        [ExcludeFromCodeCoverage]
        internal TdSetTriggeredStatement(SqlUpdateSetClause setClause, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(setClause) ? setClause : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdSetTriggeredStatement(ref LocationInfo locationInfo, SqlUpdateSetClause setClause)
            : base(ref locationInfo, false)
        {
            var _ = InitToken;

            this.SetClause = setClause;
        }

        [ExcludeFromCodeCoverage]
        protected TdSetTriggeredStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var _ = InitToken;

        }

        [ExcludeFromCodeCoverage]
        protected internal TdSetTriggeredStatement(Sequence<PlainAtom> text) : base(text)
        {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdSetTriggeredStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdSetTriggeredStatement(PlainAtom node) : base(node)
        {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.SetTriggeredStatement; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The only valid index is 0, matching SlotCount of 1; any other index throws
            // ArgumentException.
            switch (index)
            {
                    case 0: return slot.Fill(this.SetClause);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        public new static Factory<TdSetTriggeredStatement, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// The clause itself is copied through SetClause.Copy, which receives the optional list and
        /// the same token source. The new statement is then emitted around that copy, and TrackCopy
        /// links it to this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSetTriggeredStatement Copy(
            Sequence<SqlUpdateSetElement, SqlComma> setClauseList = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var clone = TdEmit.Instance.CreateSetTriggeredStatement(SetClause.Copy(setClauseList, trackerTokenSource));
            this.TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateSetTriggeredStatement(ctx.Apply<SqlUpdateSetClause>(SetClause));
        }



        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }

        /// <summary>
        /// Reading TdLanguageServices.InitToken makes that type's static initialization run no
        /// later than the first use of this class.
        /// </summary>
        static TdSetTriggeredStatement()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdSetTriggeredStatement, Builder>
        {
            protected override TdSetTriggeredStatement CreateErrorNode(ref LocationInfo location)
            {
                return new TdSetTriggeredStatement(ref location);
            }

            protected override TdSetTriggeredStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdSetTriggeredStatement(text);
            }

            public override Builder CreateBuilder(TdSetTriggeredStatement node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdSetTriggeredStatement>
        {
            public override long Key
            {
                get
                {
                    return TdSetTriggeredStatement.uniqueKey;
                }
            }

            protected override void WriteChildren(TdSetTriggeredStatement node, SerializerContext ctx)
            {
                // The single child is written here and read back as the first value in
                // CreateObject.
                ctx.Write<SqlUpdateSetClause>(node.SetClause);
            }

            protected override TdSetTriggeredStatement CreateObject(SerializerContext ctx)
            {
                return new TdSetTriggeredStatement((SqlUpdateSetClause)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Special builder for the node TdSetTriggeredStatement
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdSetTriggeredStatement>
        {
            /// <summary>
            /// When the builder starts from an existing node, that node's clause becomes the
            /// initial member value, so BuildImpl can rebuild from it without the caller setting
            /// SetClause again.
            /// </summary>
            public Builder(TdSetTriggeredStatement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.setClause.Value = origin.SetClause;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.SetTriggeredStatement;
                }
            }

            /// <summary>
            /// Holds either a finished clause or a nested builder for it; BuildImpl prefers the
            /// builder when one is attached.
            /// </summary>
            private BaseBuilder.Member<SqlUpdateSetClause> setClause;

            public SqlUpdateSetClause SetClause
            {
                get { return this.setClause.Value; }
                set
                {
                    // Null is rejected here with ArgumentNullException; SetValue also receives
                    // this builder as the owner.
                    this.setClause.SetValue(value ?? throw new ArgumentNullException("value", "SetClause value can't be null."), this);
                }
            }

            /// <summary>
            /// Passes the member by reference to the base GetBuilder, which produces the clause
            /// builder through the given factory.
            /// </summary>
            public TBuilder GetSetClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlUpdateSetClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlUpdateSetClause, TNode, TBuilder>(factory, ref setClause);
            }

            /// <summary>
            /// Uses SqlUpdateSetClause.Factory, so callers get the standard clause builder without
            /// naming a factory.
            /// </summary>
            public SqlUpdateSetClause.Builder GetSetClauseBuilder()
            {
                return GetSetClauseBuilder(SqlUpdateSetClause.Factory);
            }

            public void SetSetClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlUpdateSetClause
            {
                this.setClause.SetBuilder<TNode>(builder, this);
            }

            /// <summary>
            /// The lambda returns the member by reference, so the proxy reads and writes the
            /// builder's own field rather than a copy.
            /// </summary>
            public MemberProxy<SqlUpdateSetClause> GetSetClauseSlot()
            {
                return CreateMemberProxy(this, member => ref member.setClause);
            }

            /// <summary>
            /// No Origin shortcut is taken here, so even a builder made from an existing node
            /// rebuilds the statement from its member. An attached builder that implements
            /// IBuilder&lt;SqlUpdateSetClause&gt; is built first; otherwise the stored Value is
            /// used. Any ArgumentNullException is rethrown as a missing-member exception.
            /// </summary>
            protected override TdSetTriggeredStatement BuildImpl()
            {
                try
                {
                    return TdEmit.Instance.SetTriggeredStatement((this.setClause.Builder as IBuilder<SqlUpdateSetClause>)?.Build() ?? this.setClause.Value);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
