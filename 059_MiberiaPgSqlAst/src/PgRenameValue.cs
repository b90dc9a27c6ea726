/*
 * An immutable syntax-tree node for a rename-value action of an alter statement. It holds five
 * children in a fixed order: the rename keyword, the value keyword, the old expression, the to
 * keyword and the new expression. The internal constructors reject null children, while the
 * protected ones store what they are given or build error nodes that have no children. GetSlot,
 * the serializer's write and read methods, and Replace all walk the children in this same order.
 * New nodes are made through PgEmit, by Copy, Replace or the nested Builder, and the Builder
 * exposes only the two expressions.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Pg.Sql.Ast
{
    public class PgRenameValue : PgCompound, ISqlAlterStatementAction
    {
        public const string NodeName = "RenameValue";

        /// <summary>
        /// Declaration order here matches slot indices 0 to 4 in GetSlot and the serializer's write
        /// order.
        /// </summary>
        public readonly SqlKeyword Rename;
        public readonly SqlKeyword Value;
        public readonly SqlExpr OldExpression;
        public readonly SqlKeyword To;
        public readonly SqlExpr NewExpression;

        /// <summary>
        /// MemberValidation either throws or returns true, so the ternary always passes rename on.
        /// The trailing 0 selects the storing constructor that has the __filler parameter.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgRenameValue(SqlKeyword rename, SqlKeyword value, SqlExpr oldExpression, SqlKeyword to, SqlExpr newExpression)
            : this(MemberValidation(rename, value, oldExpression, to, newExpression) ? rename : null, value, oldExpression, to, newExpression, 0)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword rename, SqlKeyword value, SqlExpr oldExpression, SqlKeyword to, SqlExpr newExpression)
        {
            // Only the first null member in declaration order is reported; if both value and to
            // are null, the exception names "Value".
            var error = (
                rename == null ? "Rename" :
                value == null ? "Value" :
                oldExpression == null ? "OldExpression" :
                to == null ? "To" :
                newExpression == null ? "NewExpression" :
                null);
            if (error != null)
                throw new System.ArgumentNullException(error, $"{nameof(PgRenameValue)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the children without any null check. The serializer's CreateObject reaches this
        /// overload through the __filler argument.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgRenameValue(SqlKeyword rename, SqlKeyword value, SqlExpr oldExpression, SqlKeyword to, SqlExpr newExpression, int __filler)
            : base(0)
        {
            this.Rename = rename;
            this.Value = value;
            this.OldExpression = oldExpression;
            this.To = to;
            this.NewExpression = newExpression;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgRenameValue(SqlKeyword rename, SqlKeyword value, SqlExpr oldExpression, SqlKeyword to, SqlExpr newExpression, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(rename, value, oldExpression, to, newExpression) ? rename : null, value, oldExpression, to, newExpression)
        { }

        /// <summary>
        /// Same storing path as the __filler overload, but it carries a source location and marks
        /// the node as not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgRenameValue(ref LocationInfo locationInfo, SqlKeyword rename, SqlKeyword value, SqlExpr oldExpression, SqlKeyword to, SqlExpr newExpression)
            : base(ref locationInfo, isError: false)
        {
            this.Rename = rename;
            this.Value = value;
            this.OldExpression = oldExpression;
            this.To = to;
            this.NewExpression = newExpression;
        }

        /// <summary>
        /// Leaves all five child fields null, so GetSlot on such a node fills every slot with null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgRenameValue(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node built from raw text; no children are stored.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgRenameValue(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error node built from a location only; isError is fixed to true and the children stay
        /// null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgRenameValue(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgRenameValue(PlainAtom node) : base(node) { }

        /// <summary>
        /// Must match Builder.TypeId, which returns the same PgConstants value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.RenameValue;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Valid indices are 0 to 4; any other index, negative ones included, throws
            // ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(this.Rename);
                case 1: return slot.Fill(this.Value);
                case 2: return slot.Fill(this.OldExpression);
                case 3: return slot.Fill(this.To);
                case 4: return slot.Fill(this.NewExpression);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// Created lazily on first access with no locking, so concurrent first calls may each
        /// create one; NodeFactory has no fields of its own.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PgRenameValue, Builder> Factory => factory ?? (factory = new NodeFactory());

        private static NodeFactory factory = null;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgRenameValue, Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads use the error constructors, which leave every child
            /// null.
            /// </summary>
            protected override PgRenameValue CreateErrorNode(ref LocationInfo location)
            {
                return new PgRenameValue(ref location);
            }

            protected override PgRenameValue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgRenameValue(text);
            }

            public override Builder CreateBuilder(PgRenameValue node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PgRenameValue>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes the children in slot order. CreateObject reads them back positionally, so the
            /// two methods must change together.
            /// </summary>
            protected override void WriteChildren(PgRenameValue node, SerializerContext ctx)
            {
                ctx.Write(node.Rename);
                ctx.Write(node.Value);
                ctx.Write(node.OldExpression);
                ctx.Write(node.To);
                ctx.Write(node.NewExpression);
            }
            /// <summary>
            /// Casting through object lets a null read pass through, while a value of the wrong
            /// type throws InvalidCastException. The __filler overload skips MemberValidation, so
            /// deserialized nodes are not null-checked.
            /// </summary>
            protected override PgRenameValue CreateObject(SerializerContext ctx)
            {
                return new PgRenameValue(
                    (SqlKeyword)(object)ctx.Read(),
                    (SqlKeyword)(object)ctx.Read(),
                    (SqlExpr)(object)ctx.Read(),
                    (SqlKeyword)(object)ctx.Read(),
                    (SqlExpr)(object)ctx.Read(),
                    __filler: 0);
            }
        }

        const long uniqueKey = 639276723731521745L;

        /// <summary>
        /// Only the two expressions can be replaced, and the keywords are reused from this node. A
        /// null argument means "keep the current expression", so Copy can never clear one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PgRenameValue Copy(
            SqlExpr oldExpression = null,
            SqlExpr newExpression = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateRenameValue(
                this.Rename,
                this.Value,
                oldExpression ?? this.OldExpression,
                this.To,
                newExpression ?? this.NewExpression
            );
            // Records the new node as a copy of this one, using the optional token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override Compound Replace(ReplacerContext ctx)
            {
                // Passes each of the five children through the context in slot order, then
                // rebuilds the node through PgEmit.
                return PgEmit.Instance.CreateRenameValue(ctx.Apply(this.Rename), ctx.Apply(this.Value), ctx.Apply(this.OldExpression), ctx.Apply(this.To), ctx.Apply(this.NewExpression));
            }

        /// <summary>
        /// The keywords are not editable here. A builder with an origin reuses that origin's
        /// keywords, and one without an origin gets them from PgEmit.RenameValue.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgRenameValue>
        {
            private BaseBuilder.Member<SqlExpr> oldExpression;
            private BaseBuilder.Member<SqlExpr> newExpression;

            public Builder(PgRenameValue origin = null)
                : base(origin)
            {
                // Seeds both members from the origin so the getters return its current expressions
                // before any edit.
                if (origin != null)
                {
                    this.oldExpression.Value = origin.OldExpression;
                    this.newExpression.Value = origin.NewExpression;
                }
            }

            public override int TypeId => PgConstants.RenameValue;

            public SqlExpr OldExpression 
            { 
                get { return this.oldExpression.Value; }
                // A null value throws at once instead of being stored.
                set { this.oldExpression.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(OldExpression)} value can't be null."), this); }
            }

            public TBuilder GetOldExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Hands over a reference to the member field, so the returned child builder is
                // attached to this slot.
                return this.GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.oldExpression);
            }

            public void SetOldExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.oldExpression.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetOldExpressionSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's own field
                // rather than a copy of it.
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, (node) => ref node.oldExpression);
            }

            public SqlExpr NewExpression 
            { 
                get { return this.newExpression.Value; }
                set { this.newExpression.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(NewExpression)} value can't be null."), this); }
            }

            public TBuilder GetNewExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.newExpression);
            }

            public void SetNewExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.newExpression.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetNewExpressionSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, (node) => ref node.newExpression);
            }

            protected override PgRenameValue BuildImpl()
            {
                // With an origin, building goes through Copy. Any null from GetValue falls back to
                // the origin's expression, and this path does not pass Comments.
                if (this.Origin != null)
                    return this.Origin.Copy(
                        this.oldExpression.GetValue(),
                        this.newExpression.GetValue(),
                        this.CopyTrackerToken
                    );

                // Without an origin, a missing expression surfaces from PgEmit as
                // ArgumentNullException. The catch turns it into the builder's missing-member
                // exception. The origin path above is not wrapped this way.
                try
                {
                    return PgEmit.Instance.RenameValue(
                        this.oldExpression.GetValue(),
                        this.newExpression.GetValue(),
                        this.Comments
                    );
                }
                catch (System.ArgumentNullException thrown)
                {
                    throw this.GetMissingMemberException(thrown);
                }
            }
        }
    }
}
