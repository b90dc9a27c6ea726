/*
 * Builds the syntax-tree node for an explain clause: an Explain keyword followed by the statement
 * it applies to. Both children are stored by the SqlExplain base class. This class adds null
 * checks on its internal constructors, Teradata-side copy and replace through TdEmit, binary
 * serialization and a Builder. The Builder edits only the statement; the Explain keyword is always
 * carried over from an existing node or supplied by TdEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Explain and Statement are inherited members; every constructor here hands them, or the
    /// error-node data, to the base class.
    /// </summary>
    public class TdExplainClause : SqlExplain, IT12DataAst
    {
        /// <summary>
        /// Read by every constructor, so the static constructor, which copies
        /// TdLanguageServices.InitToken, has run before any node exists.
        /// </summary>
        static readonly Nil InitToken;

        /// <summary>
        /// The name of this node class.
        /// </summary>
        public const string NodeName = "ExplainClause";

        /// <summary>
        /// Created on the first read of the Factory property and reused after that.
        /// </summary>
        static T12Data.Sql.Ast.TdExplainClause.NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to tell this node's exported serializer apart from other
        /// ISerializerDelegate exports.
        /// </summary>
        const long uniqueKey = 639276723624040164L;

        static TdExplainClause()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Use <see cref="Copy"/> instead
        /// </summary>
        internal TdExplainClause(SqlKeyword explain, ISqlStatement statement)
            : this(
                  MemberValidation(explain, statement) ? explain : default(SqlKeyword),
                  statement,
                0)
        {
        }

        /// <summary>
        /// Called in the constructor-initializer argument list, so it throws before the base
        /// constructor runs. It checks Explain first, so if both are null the parameter name is
        /// "Explain". It returns true, so explain passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword explain, ISqlStatement statement)
        {
            string missing = explain is null ? "Explain"
                : statement is null ? "Statement"
                : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdExplainClause must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Used by generated subclasses.
        /// </summary>
        protected TdExplainClause(SqlKeyword explain, ISqlStatement statement, int __filler)
            : base(explain, statement, 0)
        {
            // The filler overload skips MemberValidation; the serializer and subclasses use it.
            _ = InitToken;
        }

        /// <summary>
        /// Use <see cref="Copy"/> instead
        /// </summary>
        internal TdExplainClause(SqlKeyword explain, ISqlStatement statement, ref LocationInfo locationInfo)
            : this(
            ref locationInfo,
            MemberValidation(explain, statement) ? explain : default(SqlKeyword),
            statement)
        {
        }

        /// <summary>
        /// Used by generated subclasses.
        /// </summary>
        protected TdExplainClause(ref LocationInfo locationInfo, SqlKeyword explain, ISqlStatement statement)
            : base(ref locationInfo, explain, statement)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by generated subclasses.
        /// </summary>
        protected TdExplainClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by generated subclasses.
        /// </summary>
        protected internal TdExplainClause(Sequence<PlainAtom> text)
            : base(text) { _ = InitToken; }

        /// <summary>
        /// Used by generated subclasses.
        /// </summary>
        protected internal TdExplainClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// (Internal use only.)
        /// </summary>
        protected TdExplainClause(PlainAtom node)
            : base(node) { _ = InitToken; }

        /// <summary>
        /// (Internal use only.)
        /// </summary>
        protected override int AstType { get { return TdConstants.ExplainClause; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the keyword and slot 1 the statement, which matches SlotCount and the
            // serializer order.
            switch (index)
            {
                case 0:
                    return slot.Fill(Explain);
                case 1:
                    return slot.Fill(Statement);
                default:
                    break;
            }

            // Any index other than 0 or 1 lands here.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Allows the creation of instances of this language element without
        /// direct dependency on this concrete class definition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<T12Data.Sql.Ast.TdExplainClause, T12Data.Sql.Ast.TdExplainClause.Builder> Factory { get { return factory ?? (factory = new T12Data.Sql.Ast.TdExplainClause.NodeFactory()); } }

        /// <summary>
        /// Only the statement can be swapped; a null argument keeps the current one, and the
        /// Explain keyword is always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public T12Data.Sql.Ast.TdExplainClause Copy(ISqlStatement statement = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            T12Data.Sql.Ast.TdExplainClause result = TdEmit.Instance.CreateExplainClause(explain: Explain, statement: statement ?? Statement);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer context before TdEmit builds the new node.
            return TdEmit.Instance.CreateExplainClause(explain: ctx.Apply(Explain), statement: ctx.Apply(Statement));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

        /// <summary>
        /// Creates the factory for this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        sealed class NodeFactory : Factory<T12Data.Sql.Ast.TdExplainClause, T12Data.Sql.Ast.TdExplainClause.Builder>
        {

            protected override T12Data.Sql.Ast.TdExplainClause CreateErrorNode(ref LocationInfo location)
            {
                return new T12Data.Sql.Ast.TdExplainClause(ref location);
            }

            protected override T12Data.Sql.Ast.TdExplainClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new T12Data.Sql.Ast.TdExplainClause(text);
            }

            public override T12Data.Sql.Ast.TdExplainClause.Builder CreateBuilder(T12Data.Sql.Ast.TdExplainClause node)
            {
                return new T12Data.Sql.Ast.TdExplainClause.Builder(node);
            }
        }

        /// <summary>
        /// (Internal use only.)
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal sealed class Serializer : CompoundSerializer<T12Data.Sql.Ast.TdExplainClause>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes in the same order CreateObject reads, because children are read back by
            /// position.
            /// </summary>
            protected override void WriteChildren(T12Data.Sql.Ast.TdExplainClause node, SerializerContext ctx)
            {
                ctx.Write(node.Explain);
                ctx.Write(node.Statement);
            }

            protected override T12Data.Sql.Ast.TdExplainClause CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so no null check is made on deserialized children.
                return new T12Data.Sql.Ast.TdExplainClause((SqlKeyword)ctx.Read(), (ISqlStatement)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Represents an individual instance of the syntactic class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<T12Data.Sql.Ast.TdExplainClause>
        {
            /// <summary>
            /// The only editable child; the Explain keyword is never held by the builder.
            /// </summary>
            Member<ISqlStatement> statement;

            public Builder(T12Data.Sql.Ast.TdExplainClause origin = null) : base(origin)
            {
                if (origin is object)
                {
                    statement.Value = origin.Statement;
                }
            }

            public override int TypeId { get { return TdConstants.ExplainClause; } }
            public ISqlStatement Statement
            {
                get { return statement.Value; }
                // Rejects null at assignment, so the required statement cannot be cleared through
                // the builder.
                set { statement.SetValue(value ?? throw new ArgumentNullException("value", "Statement value can't be null."), this); }
            }

            public TBuilder GetStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : class, ISqlStatement
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref statement);
            }

            public void SetStatementBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : class, ISqlStatement
            {
                statement.SetBuilder(builder, this);
            }

            public MemberProxy<ISqlStatement> GetStatementSlot()
            {
                // The proxy reaches the field by reference, so edits through it change this
                // builder's member.
                return CreateMemberProxy(this, (builder) => ref builder.statement);
            }

            /// <summary>
            /// With an origin, the node is rebuilt with Copy and keeps the origin's Explain
            /// keyword. Without one, TdEmit.ExplainClause creates it and receives the builder's
            /// comments.
            /// </summary>
            protected override T12Data.Sql.Ast.TdExplainClause BuildImpl()
            {
                if (Origin is object)
                {
                    return Origin.Copy(statement: statement.GetValue(), trackerTokenSource: CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.ExplainClause(statement: statement.GetValue(), comments: Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // A null statement from an unset member comes back from TdEmit as
                        // ArgumentNullException and is rethrown as the builder's missing-member
                        // exception.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
