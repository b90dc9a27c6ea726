/*
 * Defines an immutable binary expression node holding a left SqlExpr, a PgOperator and a right
 * SqlExpr, with its builder, error-node factory and serializer. Callers outside the class use
 * constructors that reject null children, and the serializer rebuilds nodes through a
 * non-validating overload. Copy and Replace both produce new nodes through PgEmit.Instance instead
 * of modifying the current one. The Builder builds either a tracked copy of an origin node or a
 * fresh node from PgEmit. Child order is fixed as Left, Operator, Right in GetSlot, WriteChildren
 * and CreateObject, so a change to one must be mirrored in the others.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Class representation of PgAnyTopKeyOperator. This node derives from <see cref="PgBinaryOperatorBase"/>.
    /// </summary>
    public class PgAnyTopKeyOperator : PgBinaryOperatorBase
    {
        /// <summary>
        /// Constant that represents this class name.
        /// </summary>
        public const string NodeName = "AnyTopKeyOperator";
        /// <summary>
        /// Static factory cache, filled on the first Factory access.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Key that Serializer.Key hands to the serializer to tie stored data to this node type.
        /// </summary>
        const long uniqueKey = 639276723731911058L;

        #region Members

        /// <summary>
        /// Gets PgOperator. It's an alias to the BinaryOperator member (A=>B=>C, B is the binary operator).
        /// </summary>
        /// <value>PgOperator.</value>
        public PgOperator AnyTopKey => Operator;


        /// <summary>
        /// Gets precedence of this operator. 
        /// </summary>
        protected override Precedence Precedence => (Precedence)5;
        #endregion
        #region Constructors

        /// <summary>Constructor.</summary>
        [ExcludeFromCodeCoverage]
        internal PgAnyTopKeyOperator(SqlExpr left, PgOperator @operator, SqlExpr right)
            : this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0) { }
        /// <summary>
        /// Called from the constructor initializer, so the checks run before the base constructor.
        /// It throws or returns true, which means the caller's ternary always forwards left as
        /// given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlExpr left, PgOperator @operator, SqlExpr right)
        {
            // Checks stop at the first null in the order Left, Operator, Right. For example, if
            // only Right and Left are null, the exception names Left.
            string nullMember = left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" : null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, $"PgAnyTopKeyOperator must not contain null members.");
            return true;
        }
        /// <summary>Constructor.</summary>
        [ExcludeFromCodeCoverage]
        protected PgAnyTopKeyOperator(SqlExpr left, PgOperator @operator, SqlExpr right, int __filler)
            : base(left, @operator, right, 0) { }

        /// <summary>Constructor.</summary>
        [ExcludeFromCodeCoverage]
        internal PgAnyTopKeyOperator(SqlExpr left, PgOperator @operator, SqlExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right) { }

        /// <summary>Constructor.</summary>
        [ExcludeFromCodeCoverage]
        protected PgAnyTopKeyOperator(ref LocationInfo locationInfo, SqlExpr left, PgOperator @operator, SqlExpr right)
            : base(ref locationInfo, left, @operator, right) { }

        /// <summary>Constructor.</summary>
        [ExcludeFromCodeCoverage]
        protected PgAnyTopKeyOperator(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>Constructor.</summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAnyTopKeyOperator(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>Constructor.</summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAnyTopKeyOperator(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        /// <summary>Constructor.</summary>
        [ExcludeFromCodeCoverage]
        protected PgAnyTopKeyOperator(PlainAtom node)
            : base(node) { }

        /// <summary>
        /// Same PgConstants value that the Builder reports as its TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.AnyTopKeyOperator; } }
        #endregion
        #region Compound

        /// <summary>Method to get a child from its slot number.</summary>
        /// <param name="index">The slot number.</param>
        /// <param name="slot">The child element.</param>
        /// <returns>Count of all slots.</returns>
        /// <exception cref="ArgumentException">If the slot number is not a valid member index.</exception>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Left, 1 is Operator and 2 is Right, consistent with SlotCount of 3 and
            // the serializer's child order.
            switch (index)
            {
                case 0: return slot.Fill(Left);
                case 1: return slot.Fill(Operator);
                case 2: return slot.Fill(Right);
                // Indices below 0 or above 2 throw.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>Gets the number of members on this class.</summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        /// <summary>
        /// The node builder factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<PgAnyTopKeyOperator, Builder> Factory
        {
            // Builds the NodeFactory on first use and keeps it in the static field afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Copy operation through the base type.
        /// </summary>
        /// <param name="left">If specified, will replace default.</param>
        /// <param name="right">If specified, will replace default.</param>
        /// <param name="trackerTokenSource">Tracker token to store declaration mappings. </param>
        /// <returns>Specifically typed node.</returns>    
        [ExcludeFromCodeCoverage]
        protected override PgBinaryOperatorBase CopyBinaryOperatorBase(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Routes the base-type copy to the typed Copy below, so the result is still this
            // concrete class.
            return Copy(left, right, trackerTokenSource);
        }

        /// <summary>
        /// Copy data. Can replace its members.
        /// </summary>
        /// <param name="left">If specified, will replace default.</param>
        /// <param name="right">If specified, will replace default.</param>
        /// <param name="trackerTokenSource">Tracker token to store declaration mappings. </param>
        /// <returns>Specifically typed node.</returns>        
        [ExcludeFromCodeCoverage]
        public PgAnyTopKeyOperator Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null arguments keep the existing children, so a child cannot be cleared through
            // Copy. The operator is always reused. For example, Copy(left: y) returns y, the same
            // Operator and the current Right.
            var result = PgEmit.Instance.CreateAnyTopKeyOperator(
                left: left ?? Left,
                anyTopKey: Operator,
                right: right ?? Right
                );
            // Registers the newly created node against this one through the tracker token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>Replace function used when visiting the children.</summary>
        /// <param name="ctx">The replacer context.</param>
        /// <returns>Replaced node with its children.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All three children, the operator included, pass through the replacer, whereas Copy
            // never changes the operator. The result is not copy-tracked here.
            var nodeReplaced = PgEmit.Instance.CreateAnyTopKeyOperator(
                left: ctx.Apply(Left),
                anyTopKey: ctx.Apply(Operator),
                right: ctx.Apply(Right)
                );
            return nodeReplaced;
        }
        #endregion
        #region NodeFactory
        /// <summary>
        /// Backs the Factory property. It creates error nodes from a source location or from
        /// PlainAtom text, and creates builders for existing nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PgAnyTopKeyOperator, Builder>
        {
            protected override PgAnyTopKeyOperator CreateErrorNode(ref LocationInfo location)
            {
                // The chosen constructor passes isError true to the base, flagging the node as an
                // error node.
                return new PgAnyTopKeyOperator(ref location);
            }
            protected override PgAnyTopKeyOperator CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAnyTopKeyOperator(text);
            }
            public override Builder CreateBuilder(PgAnyTopKeyOperator node)
            {
                // Passing the node as origin means building this builder yields a tracked copy of
                // that node.
                return new Builder(node);
            }
        }
        #endregion
        #region Serialization
        /// <summary>
        /// Exported as an ISerializerDelegate so a composition container can locate it among those
        /// exports.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAnyTopKeyOperator>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(PgAnyTopKeyOperator node, SerializerContext ctx)
            {
                // Children are written as Left, Operator, Right; CreateObject reads them back in
                // exactly this order.
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }
            protected override PgAnyTopKeyOperator CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right in C#, so each Read matches the child
                // written in that position. The filler overload used here does not run the
                // null-member validation.
                return new PgAnyTopKeyOperator((SqlExpr)ctx.Read(), (PgOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Mutable builder for this node. It holds only Left and Right; the operator is taken from
        /// the origin when copying.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgAnyTopKeyOperator>
        {
            Member<SqlExpr> left;
            Member<SqlExpr> right;
            /// <summary>
            /// When an origin is given, both members start from its children, so any member not
            /// reassigned is kept by the copy in BuildImpl.
            /// </summary>
            public Builder(PgAnyTopKeyOperator origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Sets Value directly instead of calling SetValue, so the setter's null check
                    // is not applied on this path.
                    left.Value = origin.Left;
                    right.Value = origin.Right;
                }
            }
            public override int TypeId { get { return PgConstants.AnyTopKeyOperator; } }
            public SqlExpr Left
            {
                get
                {
                    return left.Value;
                }
                set
                {
                    // A null value throws ArgumentNullException before SetValue is reached.
                    left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
                }
            }
            /// <summary>
            /// Gets a nested builder for the left child from the factory, operating on the left
            /// field by reference so the stored member changes.
            /// </summary>
            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref left);
            }
            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                // Stores a child builder as the left member instead of a finished node.
                left.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetLeftSlot()
            {
                // The static lambda yields a reference to the field, letting the proxy read and
                // write left on the builder it is given without captured state.
                return CreateMemberProxy(this, static builder => ref builder.left);
            }
            public SqlExpr Right
            {
                get
                {
                    return right.Value;
                }
                set
                {
                    // Rejects null the same way as the Left setter.
                    right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this);
                }
            }
            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Right-child counterpart of GetLeftBuilder, working on the field by reference.
                return GetBuilder(factory, ref right);
            }
            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                right.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetRightSlot()
            {
                // Right-child counterpart of GetLeftSlot.
                return CreateMemberProxy(this, static builder => ref builder.right);
            }
            protected override PgAnyTopKeyOperator BuildImpl()
            {
                // With an origin, the result is a copy that keeps the origin's operator and is
                // registered with CopyTrackerToken; Comments are not forwarded here.
                if (Origin != null)
                    return Origin.Copy(
                        left: left.GetValue(),
                        right: right.GetValue(),
                        trackerTokenSource: CopyTrackerToken);
                try
                {
                    // Without an origin, the operator is not supplied here, and the builder's
                    // Comments are passed to PgEmit.
                    return PgEmit.Instance.AnyTopKeyOperator(left: left.GetValue(),
                        right: right.GetValue(), comments: Comments);
                }
                catch (ArgumentNullException _former)
                {
                    // Any ArgumentNullException from PgEmit is exchanged for the exception
                    // GetMissingMemberException builds from it, reported in terms of this builder.
                    throw this.GetMissingMemberException(_former);
                }
            }
        }
        #endregion
    }
}
