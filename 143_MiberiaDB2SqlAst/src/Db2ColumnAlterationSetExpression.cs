/*
 * Represents a DB2 SET EXPRESSION column alteration as an immutable tree node with two keyword
 * tokens and a generated-expression clause. The validating internal constructors throw
 * ArgumentNullException before any field is set, then chain to protected constructors that assign
 * the fields. Error nodes from a location or text are made by NodeFactory and carry no members.
 * Slot access, serialization, Copy and Replace all handle the children in the order Set,
 * Expression, Clause. The nested Builder tracks only the clause, either as a value or as a
 * sub-builder.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast {
    public class Db2ColumnAlterationSetExpression : SqlAlterColumnAction, IDb2Ast {

        #region Constructors

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional only serves to run
        /// the check before chaining. The 0 argument selects the field-assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2ColumnAlterationSetExpression(
            SqlKeyword set,
            SqlKeyword expression,
            Db2AsGeneratedExpressionClause clause
        ) : this(
            MemberValidation(set, expression, clause) ? set : null,
            expression,
            clause,
            0
        ) {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            SqlKeyword set,
            SqlKeyword expression,
            Db2AsGeneratedExpressionClause clause
        ) {
            // Checks run in the order Set, Expression, Clause. For example, with set and clause
            // both null, only "Set" is reported.
            string argumentNull =
                set is null ? "Set" :
                expression is null ? "Expression" :
                clause is null ? "Clause" :
                null;
            if (argumentNull is null) return true;
            throw new ArgumentNullException(argumentNull, "Db2ColumnAlterationSetExpression must not contain null members.");
        }

        /// <summary>
        /// __filler only separates this signature from the validating one and is never read. No
        /// validation happens here, so the Serializer can rebuild nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ColumnAlterationSetExpression(
          SqlKeyword set,
          SqlKeyword expression,
          Db2AsGeneratedExpressionClause clause,
          int __filler
        ) : base(0) {
            _ = InitToken;
            this.Set = set;
            this.Expression = expression;
            this.Clause = clause;
        }

        [ExcludeFromCodeCoverage]
        internal Db2ColumnAlterationSetExpression(
            SqlKeyword set,
            SqlKeyword expression,
            Db2AsGeneratedExpressionClause clause,
            ref LocationInfo locationInfo
        ) : this(
            ref locationInfo,
            MemberValidation(set, expression, clause) ? set : null,
            expression,
            clause
        ) {
        }

        /// <summary>
        /// Assumes its caller has validated the members, and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ColumnAlterationSetExpression(
            ref LocationInfo locationInfo,
            SqlKeyword set,
            SqlKeyword expression,
            Db2AsGeneratedExpressionClause clause
        ) : base(ref locationInfo, isError: false) {
            _ = InitToken;
            this.Set = set;
            this.Expression = expression;
            this.Clause = clause;
        }

        /// <summary>
        /// Leaves Set, Expression and Clause null and passes the caller's error flag to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ColumnAlterationSetExpression(
            ref LocationInfo locationInfo,
            bool isError
        ) : base(ref locationInfo, isError) {
            _ = InitToken;
        }

        /// <summary>
        /// Makes a node from raw text with all three members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2ColumnAlterationSetExpression(
            Sequence<PlainAtom> text
        ) : base(text) {
            _ = InitToken;
        }

        /// <summary>
        /// The error flag is fixed to true; NodeFactory uses this for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2ColumnAlterationSetExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected Db2ColumnAlterationSetExpression(PlainAtom node) : base(node) {
            _ = InitToken;
        }

        #endregion

        #region NodeFactory

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<Db2ColumnAlterationSetExpression, Builder> {

            protected override Db2ColumnAlterationSetExpression CreateErrorNode(ref LocationInfo location) {
                return new Db2ColumnAlterationSetExpression(ref location);
            }
            protected override Db2ColumnAlterationSetExpression CreateErrorNode(Sequence<PlainAtom> text) {
                return new Db2ColumnAlterationSetExpression(text);
            }

            public override Builder CreateBuilder(Db2ColumnAlterationSetExpression node) {
                return new Builder(node);
            }

        }

        #endregion

        #region Tree methods

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.ColumnAlterationSetExpression;

        /// <summary>
        /// Slots 0, 1 and 2 map to Set, Expression and Clause; any other index throws
        /// ArgumentException. The count must match SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            return index switch {
                0 => slot.Fill(Set),
                1 => slot.Fill(Expression),
                2 => slot.Fill(Clause),
                _ => throw new ArgumentException("Index out of bounds")
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        #endregion

        #region Properties

        public readonly SqlKeyword Set;
        public readonly SqlKeyword Expression;
        public readonly Db2AsGeneratedExpressionClause Clause;

        /// <summary>
        /// Lazily created on first read and then cached in the static factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2ColumnAlterationSetExpression, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Set and Expression are carried over unchanged. Passing null for clause keeps the
        /// existing Clause, and TrackCopy links the result to this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2ColumnAlterationSetExpression Copy(
            Db2AsGeneratedExpressionClause clause = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        ) {
            var result = Db2Emit.Instance.CreateColumnAlterationSetExpression(Set, Expression, clause ?? Clause);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child goes through ctx.Apply, and the node is always rebuilt from the results
        /// through Db2Emit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return Db2Emit.Instance.CreateColumnAlterationSetExpression(
                ctx.Apply(Set),
                ctx.Apply(Expression),
                ctx.Apply(Clause)
            );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => Db2LanguageServices.Instance;

        #endregion

        #region Factory handling

        public const string NodeName = "ColumnAlterationSetExpression";
        /// <summary>
        /// Used as the Serializer Key to tag this node type in serialized data, so its value must
        /// stay stable.
        /// </summary>
        const long uniqueKey = 639276723739927766L;

        static readonly Nil InitToken;

        static NodeFactory factory;

        /// <summary>
        /// Copies the shared token from Db2LanguageServices, which makes that type initialize
        /// before any node of this type is created.
        /// </summary>
        static Db2ColumnAlterationSetExpression() {
            InitToken = Db2LanguageServices.InitToken;
        }

        #endregion

        #region Serialization

        /// <summary>
        /// MEF discovers this class through its ISerializerDelegate export; WriteChildren and
        /// CreateObject must use the same order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2ColumnAlterationSetExpression> {

            public override long Key => uniqueKey;

            protected override void WriteChildren(
                Db2ColumnAlterationSetExpression node,
                SerializerContext ctx
            ) {
                ctx.Write(node.Set);
                ctx.Write(node.Expression);
                ctx.Write(node.Clause);
            }

            /// <summary>
            /// Casts each read value to the type expected at that position, so data written in
            /// another order would fail with an invalid cast. The __filler overload skips
            /// validation.
            /// </summary>
            protected override Db2ColumnAlterationSetExpression CreateObject(SerializerContext ctx) {
                return new Db2ColumnAlterationSetExpression(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (Db2AsGeneratedExpressionClause)ctx.Read(),
                    0
                );
            }

        }

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2ColumnAlterationSetExpression> {

            #region Constructors

            /// <summary>
            /// Copies only Clause from the origin; BuildImpl gets Set and Expression through
            /// Origin.Copy.
            /// </summary>
            public Builder(Db2ColumnAlterationSetExpression origin = null) : base(origin) {
                if (origin is not null) {
                    clause.Value = origin.Clause;
                }
            }

            #endregion

            #region Properties

            public override int TypeId => Db2Constants.ColumnAlterationSetExpression;

            BaseBuilder.Member<Db2AsGeneratedExpressionClause> clause;
            public Db2AsGeneratedExpressionClause Clause {
                get => clause.Value;
                // A null value throws immediately, so Clause can be empty only if it was never
                // assigned.
                set => clause.SetValue(value ?? throw new ArgumentNullException("value", "Clause value can't be null."), this);
            }

            public TBuilder GetClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Db2AsGeneratedExpressionClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<Db2AsGeneratedExpressionClause, TNode, TBuilder>(factory, ref clause);
            }
            /// <summary>
            /// Shortcut that uses the clause type's own Factory to make or fetch a sub-builder for
            /// the clause slot.
            /// </summary>
            public Db2AsGeneratedExpressionClause.Builder GetClauseBuilder() {
                return GetClauseBuilder(Db2AsGeneratedExpressionClause.Factory);
            }
            public void SetClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Db2AsGeneratedExpressionClause {
                clause.SetBuilder(builder, this);
            }
            public MemberProxy<Db2AsGeneratedExpressionClause> GetClauseSlot() {
                // The ref-returning static lambda lets the proxy work on the builder's clause
                // field in place, with no captured state.
                return CreateMemberProxy(this, static(Builder builder) => ref builder.clause);
            }

            #endregion

            #region BuildImpl

            /// <summary>
            /// A pending clause sub-builder is built first; otherwise the stored value is used.
            /// With an origin, a null result keeps the origin's Clause. Without one, a null clause
            /// makes Db2Emit throw, and that exception is rethrown as a missing-member error.
            /// </summary>
            protected override Db2ColumnAlterationSetExpression BuildImpl() {
                if (Origin is not null) {
                    return Origin.Copy(
                        clause.Builder?.Build() ?? clause.Value,
                        CopyTrackerToken);
                }
                try {
                    return Db2Emit.Instance.ColumnAlterationSetExpression(
                        clause.Builder?.Build() ?? clause.Value,
                        Comments
                    );
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }

            #endregion

        }

        #endregion

    }

}
