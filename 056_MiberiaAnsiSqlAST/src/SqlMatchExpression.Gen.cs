/*
 * Defines the syntax node for a match predicate: a left and right expression joined by an
 * operator, with an optional UNIQUE keyword and an optional match option. New nodes come from
 * SqlEmit, through Copy, Replace or the nested Builder, while the serializer and the error factory
 * call constructors directly. The five children keep one fixed order (Left, Operator, Unique,
 * MatchOption, Right), and GetSlot, the constructors and the serializer's write and read sequences
 * all depend on it, so a change to that order must be made in every one of them. The Builder holds
 * mutable member values and calls Copy when it was seeded from an existing node.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    /// <summary> Node class for SqlConstants.MatchExpression.
    /// </summary>
    public class SqlMatchExpression : SqlCalculationOperation
    {
        #region Custom code
        /// <summary>
        /// Exposes the inherited operator under the node's own name; it is the same object as
        /// Operator.
        /// </summary>
        public SqlOperator Match
        {
            get { return Operator; }
        }

        /// <summary>
        /// Places the match predicate at relational level when the node is ranked against
        /// surrounding operators.
        /// </summary>
        protected internal override Precedence Precedence { get { return Precedence.RelationalAndTypeTesting; } }
        #endregion

        #region Constructors
        
        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always passes left
        /// through unchanged; it only exists to run the null check before the base constructor
        /// runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlMatchExpression(SqlExpr left, SqlOperator @operator, Option<SqlKeyword> unique, Option<SqlMatchAlias> matchOption, SqlExpr right)
            : this((MemberValidation(left, @operator, right)) ? left : null, @operator, unique, matchOption, right, 0) { }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlExpr right)
        {
            // Checks in order Left, Operator, Right and reports only the first missing member; the
            // cast to object makes the operator test a reference comparison that ignores any
            // overloaded equality.
            var missingMember = left == null ? "Left" : (object)@operator == null ? "Operator" : right == null ? "Right" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlMatchExpression must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The extra int argument only selects this overload, which skips validation; the
        /// serializer uses it to rebuild nodes from stored data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMatchExpression(SqlExpr left, SqlOperator @operator, Option<SqlKeyword> unique, Option<SqlMatchAlias> matchOption, SqlExpr right, int __filler)
            : base(left, @operator, right, 0)
        {
            
            Unique = unique;
            MatchOption = matchOption;
        }
        
        /// <summary>
        /// Same validation as the plain public path, but the node also records the given source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlMatchExpression(SqlExpr left, SqlOperator @operator, Option<SqlKeyword> unique, Option<SqlMatchAlias> matchOption, SqlExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(left, @operator, right)) ? left : null, @operator, unique, matchOption, right) { }

        [ExcludeFromCodeCoverage]
        protected SqlMatchExpression(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, Option<SqlKeyword> unique, Option<SqlMatchAlias> matchOption, SqlExpr right)
            : base(ref locationInfo, left, @operator, right)
        {
            
            Unique = unique;
            MatchOption = matchOption;
        }
        
        /// <summary>
        /// Creates an error node for a location without setting any of the members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlMatchExpression(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node constructors used by NodeFactory, one from raw text and one from a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlMatchExpression(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal SqlMatchExpression(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
        [ExcludeFromCodeCoverage]
        protected SqlMatchExpression(PlainAtom node) : base(node) { }

        #endregion

        #region Node Properties

        
        /// <summary>
        /// The After names place Unique directly after Operator and MatchOption after Unique, the
        /// same order GetSlot uses.
        /// </summary>
        [After("Operator")]
        public readonly Option<SqlKeyword> Unique;
        [After("Unique")]
        public readonly Option<SqlMatchAlias> MatchOption;
        
        #endregion

        public const string NodeName = "MatchExpression";

        #region AST and serialization internals

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.MatchExpression; } }

        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow the child order 0 to 4; the two options fill the slot through
            // their own Fill method, and any other index throws.
            if (index == 0)
                return slot.Fill(Left);
            if (index == 1)
                return slot.Fill(Operator);
            if (index == 2)
                return Unique.Fill(ref slot);
            if (index == 3)
                return MatchOption.Fill(ref slot);
            if (index == 4)
                return slot.Fill(Right);
            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of indexes GetSlot accepts.
                return 5;
            }
        }

        /// <summary>
        /// Created on first access to Factory and then reused.
        /// </summary>
        private static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static Factory<SqlMatchExpression, Builder> Factory
        {
            get
            {
                if(factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlMatchExpression, Builder>
        {
            /// <summary>
            /// Error nodes built from a location or from text both go through the error
            /// constructors and carry no Left or Right.
            /// </summary>
            protected override SqlMatchExpression CreateErrorNode(ref LocationInfo location)
            {
                return new SqlMatchExpression(ref location);
            }
            protected override SqlMatchExpression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlMatchExpression(text);
            }
            public override Builder CreateBuilder(SqlMatchExpression node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Copy and Replace methods

        /// <summary>
        /// Both base copy hooks change only the operands; default leaves unique and matchOption
        /// null, which Copy reads as keep the current value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left: left, unique: default, matchOption: default, right: right, trackerTokenSource: trackerTokenSource);
        }
        
        [ExcludeFromCodeCoverage]
        protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left: left, unique: default, matchOption: default, right: right, trackerTokenSource: trackerTokenSource);
        }
        /// <summary>
        /// Creates a new instance of <see cref="SqlMatchExpression"/> while changing the value of the specified arguments, other arguments keep their value in the copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlMatchExpression Copy(SqlExpr left = null, bool? unique = null, Option<SqlMatchAlias>? matchOption = null, SqlExpr right = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current value, so Copy cannot clear Left or Right; for
            // unique, true adds the keyword and false removes it, e.g. Copy(unique: false) on a
            // node with UNIQUE gives a copy without it. The operator is always kept.
            var newNode = SqlEmit.Instance.CreateMatchExpression(left ?? Left, Operator,
                unique == null ? Unique : unique.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Unique : Option.Empty,
                matchOption == null ? MatchOption : matchOption.Value,
                right ?? Right);
            // Links the new node to this one through the tracker token source.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Unlike Copy, every member passes through the replacer context, including the
            // operator and both options.
            return SqlEmit.Instance.CreateMatchExpression(ctx.Apply(Left), ctx.Apply(Operator), ctx.Apply(Unique), ctx.Apply(MatchOption), ctx.Apply(Right));
        }

        #endregion
        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlMatchExpression>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject exactly, or members
            /// would be read into the wrong positions.
            /// </summary>
            protected override void WriteChildren(SqlMatchExpression node, SerializerContext ctx)
            {
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                node.Unique.Serialize(ctx);
                node.MatchOption.Serialize(ctx);
                ctx.Write(node.Right);
            }

            /// <summary>
            /// Uses the unvalidated constructor, so a stored node with a missing member is rebuilt
            /// without the null check.
            /// </summary>
            protected override SqlMatchExpression CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, which keeps the reads in the same order
                // as the writes.
                return new SqlMatchExpression(
                (SqlExpr)ctx.Read(),
                (SqlOperator)ctx.Read(),
                Option<SqlKeyword>.Read(ctx),
                Option<SqlMatchAlias>.Read(ctx),
                (SqlExpr)ctx.Read(),
                0);
            }
        }
        
        /// <summary>
        /// Key returned by the serializer to identify this node type.
        /// </summary>
        private const long uniqueKey = 639276723486120272L;
         
        #endregion

        #region Builder type

        /// <summary>
        /// Provides a builder implementation for <see cref="SqlMatchExpression"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlMatchExpression>
        {
            /// <summary>
            /// Creates a new empty builder instance.
            /// </summary>
            public Builder(SqlMatchExpression origin = null)
                : base(origin)
            {
                
                // A missing Unique leaves unique as null rather than false, so a later Copy keeps
                // the origin's value; when Unique is present only true is stored, not the keyword
                // itself.
                if (origin != null)
                {
                    left.Value = origin.Left;
                    if (origin.Unique.HasValue)
                    {
                        unique = origin.Unique.HasValue;
                    }
                    // When MatchOption is absent, matchOption stays null.
                    if (origin.MatchOption.HasValue)
                    {
                        matchOption = origin.MatchOption.Value;
                    }
                    right.Value = origin.Right;
                } 
            }
            
            public override int TypeId
            {
                get { return SqlConstants.MatchExpression; }
            }

            Member<SqlExpr> left;
            /// <summary>
            /// Gets or sets the value of <see cref="SqlMatchExpression.Left"/> property.
            /// </summary>
            public SqlExpr Left
            {
                get { return left.Value; }
                // Rejects null at once, so an unset Left can only appear when the value was never
                // assigned.
                set { left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this); }
            }
            /// <summary>
            /// Gets the current <see cref="IAstBuilder{T}"/> assigned to <see cref="SqlMatchExpression.Left"/>.
            /// </summary>
            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref left);
            }
            /// <summary>
            /// Sets the <see cref="IAstBuilder{T}"/> responsible for creating the value for <see cref="SqlMatchExpression.Left"/>.
            /// </summary>
            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                left.SetBuilder(builder, this);
            }
            /// <summary>
            /// Gets a <see cref="MemberProxy{T}"/> object that represents the <see cref="SqlMatchExpression.Left"/> member of the built node.
            /// </summary>
            public MemberProxy<SqlExpr> GetLeftSlot()
            {
                // The static lambda captures nothing and returns a reference to the field, so the
                // proxy reads and writes the builder's own left member.
                return CreateMemberProxy(this, static builder => ref builder.left);
            }
            bool? unique;
            /// <summary>
            /// Gets or sets the value of <see cref="SqlMatchExpression.Unique"/> property.
            /// </summary>
            public bool? Unique
            {
                get { return unique; }
                // Marks the builder as changed along with the new value.
                set { unique = value; SetModified(); }
            }
            SqlMatchAlias matchOption;
            /// <summary>
            /// Gets or sets the value of <see cref="SqlMatchExpression.MatchOption"/> property.
            /// </summary>
            public SqlMatchAlias MatchOption
            {
                get { return matchOption; }
                // Like Unique, a set also marks the builder as changed.
                set { matchOption = value; SetModified(); }
            }

            Member<SqlExpr> right;
            /// <summary>
            /// Gets or sets the value of <see cref="SqlMatchExpression.Right"/> property.
            /// </summary>
            public SqlExpr Right
            {
                get { return right.Value; }
                // Same null rule as Left.
                set { right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this); }
            }
            /// <summary>
            /// Gets the current <see cref="IAstBuilder{T}"/> assigned to <see cref="SqlMatchExpression.Right"/>.
            /// </summary>
            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref right);
            }
            /// <summary>
            /// Sets the <see cref="IAstBuilder{T}"/> responsible for creating the value for <see cref="SqlMatchExpression.Right"/>.
            /// </summary>
            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                right.SetBuilder(builder, this);
            }
            /// <summary>
            /// Gets a <see cref="MemberProxy{T}"/> object that represents the <see cref="SqlMatchExpression.Right"/> member of the built node.
            /// </summary>
            public MemberProxy<SqlExpr> GetRightSlot()
            {
                // Gives a reference-based proxy for right, like GetLeftSlot.
                return CreateMemberProxy(this, static builder => ref builder.right);
            }
            /// <summary>
            /// Performs the actual <see cref="SqlMatchExpression"/> node creation.
            /// </summary>
            protected override SqlMatchExpression BuildImpl()
            {
                // A builder seeded from a node builds by copying it, so a null unique keeps the
                // origin's keyword, and the copy is linked through CopyTrackerToken.
                if (Origin != null)
                    return Origin.Copy(
                left.GetValue(),
                unique,
                (Option<SqlMatchAlias>)matchOption,
                right.GetValue(), CopyTrackerToken);
                // Without an origin the node is built fresh, and the builder's comments are
                // attached to it.
                try
                {
                    return SqlEmit.Instance.MatchExpression(
                left.GetValue(),
                right.GetValue(),
                unique,
                matchOption, Comments);
                }
                catch(ArgumentNullException e)
                {
                    // The null-member exception from validation names the missing member, and
                    // GetMissingMemberException turns it into the builder's own error.
                    throw GetMissingMemberException(e);
                }
                
            }
        }
        #endregion
    }
}
