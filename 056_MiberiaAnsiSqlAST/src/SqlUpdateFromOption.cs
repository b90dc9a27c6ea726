/*
 * Defines an immutable syntax-tree node with exactly one child, a SqlFromClause, along with its
 * validated and unvalidated constructors, error-node constructors, indexed slot access, copying
 * and replacement through SqlEmit, a serializer exported through MEF, and a mutable Builder.
 * Validated construction goes through MemberValidation, which throws ArgumentNullException for a
 * null clause. The serializer and the error paths use protected constructors that skip that check.
 * The Builder holds a clause value or a nested builder, and BuildImpl turns the result into a node
 * through SqlEmit.Instance, converting a null member into the base class's missing-member
 * exception.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlUpdateFromOption : SqlUpdateOption
    {
        /// <summary>
        /// The single child; the constructors that take no clause leave it unassigned.
        /// </summary>
        public readonly SqlFromClause FromClause;

        public const string NodeName = "UpdateFromOption";

        private static NodeFactory factory;

        /// <summary>
        /// Calling MemberValidation inside the this(...) argument makes the null check run before
        /// any base constructor. It either throws or returns true, so the conditional forwards
        /// fromClause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlUpdateFromOption(SqlFromClause fromClause) : this(
            (MemberValidation(fromClause)) ? fromClause : default(SqlFromClause), 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlFromClause fromClause)
        {
            string missingArg =
                (fromClause == null ? "FromClause" : default(string));
            if (missingArg != null)
                throw new ArgumentNullException(missingArg,
                    "SqlUpdateFromOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unvalidated path: the int only separates this overload from the internal one, and the
        /// serializer uses it to rebuild nodes without repeating the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlUpdateFromOption(SqlFromClause fromClause, int __filler) : base(0)
        {
            FromClause = fromClause;
        }

        /// <summary>
        /// Same validation as the first constructor, but keeps the source location. The swapped
        /// parameter order selects the protected overload below, which passes isError false to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlUpdateFromOption(SqlFromClause fromClause, ref LocationInfo locationInfo) : this(
            ref locationInfo, (MemberValidation(fromClause)) ? fromClause : default(SqlFromClause)) { }

        [ExcludeFromCodeCoverage]
        protected SqlUpdateFromOption(ref LocationInfo locationInfo, SqlFromClause fromClause) : base(ref locationInfo,
            false)
        {
            FromClause = fromClause;
        }

        /// <summary>
        /// Error-node constructors: this one and the three below never assign FromClause. The
        /// location-only one marks the node as an error by passing true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlUpdateFromOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlUpdateFromOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlUpdateFromOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlUpdateFromOption(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType =>
            SqlConstants.UpdateFromOption;

        /// <summary>
        /// Generic traversal reads children by index; index 0 is the from clause and any other
        /// index throws, matching SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(FromClause);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Created on first access and cached in the static field; NodeFactory supplies error nodes
        /// and Builders for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<SqlUpdateFromOption, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Builds the new node through SqlEmit from a copy of FromClause, with from, tables and
        /// trackerTokenSource forwarded to SqlFromClause.Copy. TrackCopy then records the copy
        /// against the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new SqlUpdateFromOption Copy(bool? from = default(bool?),
            Sequence<SqlFromElement, SqlComma> tables = default(Sequence<SqlFromElement, SqlComma>),
            ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            var copy = SqlEmit.Instance.CreateUpdateFromOption(FromClause.Copy(from, tables, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Returns a new node built around whatever ctx.Apply yields for the child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateUpdateFromOption(ctx.Apply<SqlFromClause>(FromClause));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlUpdateFromOption, Builder>
        {
            protected override SqlUpdateFromOption CreateErrorNode(ref LocationInfo location)
            {
                return new SqlUpdateFromOption(ref location);
            }

            protected override SqlUpdateFromOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlUpdateFromOption(text);
            }

            public override Builder CreateBuilder(SqlUpdateFromOption node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlUpdateFromOption>
        {
            /// <summary>
            /// The serializer reports this constant as its Key, so serialized data can be matched
            /// back to this node type.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlUpdateFromOption node, SerializerContext ctx)
            {
                ctx.Write(node.FromClause);
            }

            /// <summary>
            /// Reads back the one child written by WriteChildren and passes it to the unvalidated
            /// constructor, so no null check runs on deserialization.
            /// </summary>
            protected override SqlUpdateFromOption
                CreateObject(SerializerContext ctx) => new SqlUpdateFromOption(
                (SqlFromClause) ctx.Read(), 0);
        }

        private const long uniqueKey = 639276723486580040;

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlUpdateFromOption>
        {
            /// <summary>
            /// When an existing node is given, its clause is copied in so edits start from that
            /// node; otherwise the member stays empty until set.
            /// </summary>
            public Builder(SqlUpdateFromOption origin = default(SqlUpdateFromOption)) : base(origin)
            {
                if (origin != null)
                {
                    fromClause.Value = origin.FromClause;
                }
            }

            public override int TypeId => SqlConstants.UpdateFromOption;

            public SqlFromClause FromClause
            {
                get { return fromClause.Value; }
                // Null is rejected at assignment, so the error points at the setter rather than
                // surfacing later in BuildImpl.
                set
                {
                    fromClause.SetValue(
                        value ?? throw new ArgumentNullException("value", "FromClause value can't be null."), this);
                }
            }

            /// <summary>
            /// Holds the clause value and, through SetFromClauseBuilder, may also hold a nested
            /// builder.
            /// </summary>
            Member<SqlFromClause> fromClause;

            public TBuilder GetFromClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlFromClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref fromClause);
            }

            /// <summary>
            /// Shortcut that uses SqlFromClause.Factory as the builder factory.
            /// </summary>
            public SqlFromClause.Builder GetFromClauseBuilder()
            {
                return GetFromClauseBuilder<SqlFromClause, SqlFromClause.Builder>(SqlFromClause.Factory);
            }

            public void SetFromClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlFromClause
            {
                fromClause.SetBuilder(builder, this);
            }

            /// <summary>
            /// The lambda returns the member field by reference, so reads and writes through the
            /// proxy act on this builder's field.
            /// </summary>
            public MemberProxy<SqlFromClause> GetFromClauseSlot()
            {
                return CreateMemberProxy(this, (ref Builder builder) => ref builder.fromClause);
            }

            /// <summary>
            /// A nested builder, if present, is built and takes precedence over the stored value.
            /// An ArgumentNullException raised for a missing clause is rethrown as the base class's
            /// missing-member exception.
            /// </summary>
            protected override SqlUpdateFromOption BuildImpl()
            {
                try
                {
                    return SqlEmit.Instance.UpdateFromOption(
                        fromClause.Builder?.Build() ?? fromClause.Value);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
