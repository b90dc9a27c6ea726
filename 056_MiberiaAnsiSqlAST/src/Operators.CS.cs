/*
 * Defines an abstract calculation-operation base and two SQL syntax-tree node types: a name made
 * of a single identifier, and a concatenation binary operation built on that base. Each concrete
 * node has the same parts. Internal constructors check members for null before chaining, while
 * protected ones skip the check for deserialization and error nodes. GetSlot and SlotCount expose
 * children by index, and a lazily created factory makes error nodes and builders. Copy and Replace
 * build new nodes through SqlEmit.Instance, a nested serializer writes and reads the children in a
 * fixed order, and a Builder gathers member changes before producing either a copy of its origin
 * or a new node. Warning 1591 for missing XML doc comments is turned off for the rest of the file.
 */
#pragma warning disable 1591
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Snowflake.SnowConvert.Testbed.Contracts;


    /// <summary>
    /// Represents a component in format like: SimpleName
    /// </summary>
    public class SqlSimpleName : SqlName
    {
        /// <summary>
        /// The name
        /// </summary>
        public readonly SqlIdent Name;

        /// <summary>
        /// Node class name.
        /// </summary>
        public const string NodeName = "SimpleName";

        /// <summary>
        /// Shared factory instance, created on first read of the Factory property and reused after
        /// that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type in the serialized stream; the nested Serializer returns it as
        /// its Key.
        /// </summary>
        private const long uniqueKey = 639276723486062437L;

        /// <inheritdoc/>
		public override string GetName(NameFormat format)
		{
			// A format without the Simple flag, or a node with no identifier (as in error nodes),
			// gives an empty string rather than null.
			if ((format & NameFormat.Simple) == 0 || this.Name == null)
                return string.Empty;

			return this.Name.Text;
		}

        /// <inheritdoc/>
        public override IEnumerable<string> Names
        {
            get 
            {
				// Yields nothing for a node without an identifier and exactly one string
				// otherwise, so callers see zero or one names.
				if (this.Name == null)
					yield break;

				yield return this.Name.Text;
			}
        }

        /// <inheritdoc/>
        public override SqlExprName ToNameExpr()
		{
			// Wraps the single identifier in a name expression, so the name can be used where an
			// expression is expected.
			return SqlEmit.Instance.SingleNameExpr(this.Name);
		}

        #region Constructors

        /// <summary>
        /// Creates a new instance of the node SimpleName.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlSimpleName(SqlIdent name) 
			: this(MemberValidation(name) ? name : default, 0)
        {
        }

		/// <summary>
		/// Runs inside the constructor argument list, so the null check happens before the base
		/// constructor. It returns true, which lets the ternary pass the name through unchanged. A
		/// null name throws ArgumentNullException whose parameter name is taken from
		/// SqlName.NodeName.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		private static bool MemberValidation(SqlIdent name)
		{
			string message =
				name == null ? SqlName.NodeName :
				null;

			if (message != null)
				throw new ArgumentNullException(message, "SqlSimpleName must not contain null members.");

			return true;
		}

		/// <summary>
		/// The unused int parameter separates this unvalidated overload from the internal one with
		/// the same SqlIdent parameter. The serializer uses it, so rebuilding a node from a stream
		/// does not run MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected SqlSimpleName(SqlIdent name, int __filler) 
			: base(0)
		{
			this.Name = name;
		}

		/// <summary>
        /// Creates a new instance of the node SimpleName.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlSimpleName(SqlIdent name, ref LocationInfo locationInfo) 
			: this(ref locationInfo, MemberValidation(name) ? name : default)
        {}

		/// <summary>
		/// Validated location-aware path: the internal overload checks the name first and then
		/// chains here with the arguments reordered, passing isError as false.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected SqlSimpleName(ref LocationInfo locationInfo, SqlIdent name)
            : base(ref locationInfo, false)
        {
			this.Name = name;
        }

		/// <summary>
		/// Builds a node with location but no identifier; Name stays null and the isError flag goes
		/// to the base.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected SqlSimpleName(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node made from raw text atoms; Name stays null, which GetName and Names handle by
		/// returning empty.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected internal SqlSimpleName(Sequence<PlainAtom> text)
			: base(text)
		{
		}
				   		
        /// <summary>
        /// Error node with only a location; the base receives isError set to true. The factory's
        /// CreateErrorNode uses this overload.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SqlSimpleName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

		[ExcludeFromCodeCoverage()]
		protected SqlSimpleName(PlainAtom node) 
			: base(node)
		{
		}

		#endregion

		#region Overrides

		[ExcludeFromCodeCoverage()]
		protected override int AstType
		{
			get { return SqlConstants.SimpleName; }
		}

		/// <summary>
		/// Slot 0 is the only child, matching SlotCount of 1. Any other index throws, so the two
		/// members must change together.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Name);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage()]
		protected override int SlotCount
		{
			get { return 1; }
		}

		#endregion

		#region Factory

		/// <summary>
		/// Gets a reference to the Node factory.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public static Factory<SqlSimpleName, Builder> Factory
		{
			// Lazy creation with the null-coalescing assignment; every later read returns the same
			// instance.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage()]
		private class NodeFactory : Factory<SqlSimpleName, Builder>
		{
			/// <summary>
			/// Error nodes made here have no identifier, so they carry a null Name.
			/// </summary>
			protected override SqlSimpleName CreateErrorNode(ref LocationInfo location)
			{
				return new SqlSimpleName(ref location);
			}

			protected override SqlSimpleName CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlSimpleName(text);
			}

            public override Builder CreateBuilder(SqlSimpleName node)
			{
				return new Builder(node);
			}
		}

		#endregion

		#region Visitor support

		[ExcludeFromCodeCoverage()]
		public SqlSimpleName Copy(SqlIdent name = default, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			// A null argument means keep the current identifier, so Copy can never clear the name.
			// TrackCopy then links the new node to this one through the optional token source.
			var result = SqlEmit.Instance.CreateSimpleName(name == null ? this.Name : name);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage()]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node from whatever the replacer context returns for the identifier,
			// giving a new node rather than changing this one.
			return SqlEmit.Instance.CreateSimpleName(ctx.Apply(this.Name));
		}

        #endregion

		#region Serializer

		/// <summary>
		/// The Export attribute makes this serializer discoverable through MEF composition as an
		/// ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlSimpleName>
        {
            public override long Key
            {
                get
                {
					return SqlSimpleName.uniqueKey;
                }
            }

			protected override void WriteChildren(SqlSimpleName node, SerializerContext ctx)
            {
				// Writes the single child. CreateObject reads it back in the same position, so
				// both must change together.
				ctx.Write(node.Name);
			}

			protected override SqlSimpleName CreateObject(SerializerContext ctx)
			{
				// Uses the unvalidated protected constructor, so the value read from the stream is
				// stored as is.
				return new SqlSimpleName((SqlIdent)ctx.Read(), 0);
			}
        }

        #endregion

		#region Builder

		/// <summary>
		/// A base builder class that provides the interface to build mutations of 
		/// existing nodes.
		/// </summary>
		[ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<SqlSimpleName>
        {
            /// <summary>
            /// Starts as the origin's identifier when there is one, otherwise null until Name is
            /// set.
            /// </summary>
            private SqlIdent name;

			public Builder(SqlSimpleName origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.name = origin.Name;
				}
			}

		    public override int TypeId
            {
                get { return SqlConstants.SimpleName; }
            }

            public SqlIdent Name
            {
                get { return this.name; }
                set
                {
					// Null is refused only for a builder with no origin. With an origin, null
					// falls through to Copy, which keeps the origin's identifier. For example,
					// setting Name to null on a builder of an existing node still builds a node
					// with the old name.
					if (this.Origin == null && value == null)
						throw new ArgumentNullException("value", "Name value can't be null.");

					this.name = value;
					// Marks the builder as changed even when the same value is assigned again.
					this.SetModified();
                }
            }

			protected override SqlSimpleName BuildImpl()
			{
				if (this.Origin != null)
				{
					// With an origin, the build is a tracked copy that passes the builder's
					// current name and copy-tracker token.
					return this.Origin.Copy(this.name, this.CopyTrackerToken);
				}
				else
				{
					try
					{
						// Without an origin, an ArgumentNullException from SqlEmit.SimpleName is
						// rethrown as the builder's missing-member exception, so callers see which
						// member was not supplied.
						return SqlEmit.Instance.SimpleName(this.name);
					}
					catch (ArgumentNullException ex)
					{
						throw this.GetMissingMemberException(ex);
					}
				}
			}
		}

        #endregion
    }

    /// <summary>
    /// Represents a component in format like: CalculationOperation
    /// </summary>
    public abstract class SqlCalculationOperation : SqlBinaryOperation
    {
        /// <summary>
        /// Node class name.
        /// </summary>
        public const string NodeName = "CalculationOperation";

		#region Overrides

		/// <summary>
		/// Each concrete subclass implements this so that Copy, declared on this base, returns a
		/// node of the caller's real type.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected abstract SqlCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource);

		#endregion

		public override ValueNode Accept(IValueExpressionVisitor visitor)
		{
			// Hands the operator text (null when there is no operator) and both operands to the
			// visitor. Each operand is cast to IValueExpressionShape, so an operand that does not
			// implement it raises InvalidCastException here.
			return visitor.Binary(this.Operator?.Text, (IValueExpressionShape)Left, (IValueExpressionShape)Right);
		}

		#region Constructors

		[ExcludeFromCodeCoverage()]
		protected SqlCalculationOperation(SqlExpr left, SqlOperator @operator, SqlExpr right, int __filler) 
			: base(left, @operator, right, 0)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected SqlCalculationOperation(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, SqlExpr right) 
			: base(ref locationInfo, left, @operator, right)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected SqlCalculationOperation(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected SqlCalculationOperation(Sequence<PlainAtom> text)
			: base(text)
		{
		}
				   		
        [ExcludeFromCodeCoverage()]
        protected SqlCalculationOperation(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

		[ExcludeFromCodeCoverage()]
		protected SqlCalculationOperation(PlainAtom node) 
			: base(node)
		{
		}

		#endregion

		#region Operations

		[ExcludeFromCodeCoverage()]
		public SqlCalculationOperation Copy(SqlExpr left = default, SqlExpr right = default, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			// Callers holding only the base type get a copy of the concrete operation. Null
			// arguments are forwarded to the subclass, which in SqlConcatenation keeps the current
			// operand.
			return this.CopyCalculationOperation(left, right, trackerTokenSource);
		}

		#endregion
	}

    /// <summary>
    /// Node for the || operator, with slots for its left operand, operator token and right operand.
    /// </summary>
    [CategoryAttribute("Operator", true, false)]
	[GrammarElement("||", true, false)]
    public class SqlConcatenation : SqlCalculationOperation, ISqlEvaluableExpression
    {
        /// <summary>
        /// Node class name.
        /// </summary>
        public const string NodeName = "Concatenation";

        private static NodeFactory factory;
        private const long uniqueKey = 639276723486064497L;

		#region Members

		/// <summary>
		/// Returns the same token as Operator under a name specific to this node.
		/// </summary>
		public SqlOperator Concatenation
		{
			get { return Operator; }
		}

		#endregion
		
		#region Properties

		protected internal override Precedence Precedence
		{
			get
			{
				// Concatenation is grouped at additive precedence, which places it at the same
				// level as the additive operators when operations are ordered.
				return Precedence.Additive;
			}
		}

		#endregion

		#region ISqlEvaluableExpression Members

		public IExpressionEvalResult Eval(IExpressionEvaluationContext context)
		{
			// An operand that cannot evaluate itself becomes context.Unresolvable() instead of
			// stopping evaluation. For example, a literal on the left and a non-evaluable operand
			// on the right give Concat(literal result, unresolvable).
			IExpressionEvalResult left = this.Left is ISqlEvaluableExpression ? ((ISqlEvaluableExpression)this.Left).Eval(context) : context.Unresolvable();
			IExpressionEvalResult right = this.Right is ISqlEvaluableExpression ? ((ISqlEvaluableExpression)this.Right).Eval(context) : context.Unresolvable();

			// The context decides how to combine the two results, including when either of them is
			// unresolvable.
			return context.Concat(left, right);
		}

		#endregion

		#region Constructors

		[ExcludeFromCodeCoverage()]
		internal SqlConcatenation(SqlExpr left, SqlOperator @operator, SqlExpr right) 
			: this(MemberValidation(left, @operator, right) ? left : default, @operator, right, 0)
        {
        }

		[ExcludeFromCodeCoverage()]
		private static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlExpr right)
		{
			// Checks Left, then Operator, then Right, and reports the first null by name. For
			// example, a non-null left with a null operator throws with parameter name "Operator"
			// without looking at Right.
			string message =
				left == null ? "Left" :
				@operator == null ? "Operator" :
				right == null ? "Right" :
				null;

			if (message != null)
				throw new ArgumentNullException(message, "SqlConcatenation must not contain null members.");

			return true;
		}

		/// <summary>
		/// Unvalidated overload, told apart by the filler int. The serializer uses it to rebuild
		/// nodes from a stream.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected SqlConcatenation(SqlExpr left, SqlOperator @operator, SqlExpr right, int __filler) 
			: base(left, @operator, right, 0)
		{
		}

		/// <summary>
		/// Validates all three members first, then chains to the protected constructor with the
		/// location moved to the front.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		internal SqlConcatenation(SqlExpr left, SqlOperator @operator, SqlExpr right, ref LocationInfo locationInfo) 
			: this(ref locationInfo, MemberValidation(left, @operator, right) ? left : default, @operator, right)
        {}

		[ExcludeFromCodeCoverage()]
		protected SqlConcatenation(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, SqlExpr right)
            : base(ref locationInfo, left, @operator, right)
        {
        }

		[ExcludeFromCodeCoverage()]
		protected SqlConcatenation(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected internal SqlConcatenation(Sequence<PlainAtom> text)
			: base(text)
		{
		}
				   		
        [ExcludeFromCodeCoverage()]
        protected internal SqlConcatenation(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

		[ExcludeFromCodeCoverage()]
		protected SqlConcatenation(PlainAtom node) 
			: base(node)
		{
		}

		#endregion

		#region Overrides

		[ExcludeFromCodeCoverage()]
		protected override int AstType
		{
			get { return SqlConstants.Concatenation; }
		}

		[ExcludeFromCodeCoverage()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slots are ordered left, operator, right; this order must match SlotCount of 3 and
			// the serializer's write order.
			switch (index)
			{
				case 0: return slot.Fill(this.Left);
				case 1: return slot.Fill(this.Operator);
				case 2: return slot.Fill(this.Right);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage()]
		protected override int SlotCount
		{
			get { return 3; }
		}

		#endregion

		#region Factory

		/// <summary>
		/// Gets a reference to the Node factory.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public static Factory<SqlConcatenation, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage()]
		private class NodeFactory : Factory<SqlConcatenation, Builder>
		{
			protected override SqlConcatenation CreateErrorNode(ref LocationInfo location)
			{
				return new SqlConcatenation(ref location);
			}

			protected override SqlConcatenation CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlConcatenation(text);
			}

            public override Builder CreateBuilder(SqlConcatenation node)
			{
				return new Builder(node);
			}
		}

		#endregion

		#region Visitor support

		[ExcludeFromCodeCoverage()]
		protected override SqlCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
		{
			// Both abstract copy hooks route to the single Copy method, so copying through
			// SqlCalculationOperation or SqlBinaryOperation gives the same result.
			return this.Copy(left, right, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage()]
		protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(left, right, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage()]
		public SqlConcatenation Copy(SqlExpr left = default, SqlExpr right = default, ICopyTrackerTokenSource trackerTokenSource = default)
		{
			// Null operands keep the current ones, and the operator is always reused, so Copy
			// cannot change the operator. Replace and a new build are the ways to get a different
			// one.
			var result = SqlEmit.Instance.CreateConcatenation(left ?? this.Left, this.Operator, right ?? this.Right);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage()]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, the replacer is applied to the operator as well as to both operands.
			return SqlEmit.Instance.CreateConcatenation(ctx.Apply(this.Left), ctx.Apply(this.Operator), ctx.Apply(this.Right));
		}

        #endregion

		#region Serializer

		[ExcludeFromCodeCoverage()]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlConcatenation>
        {
            public override long Key
            {
                get
                {
					return SqlConcatenation.uniqueKey;
                }
            }

			protected override void WriteChildren(SqlConcatenation node, SerializerContext ctx)
            {
				// Order is left, operator, right. CreateObject depends on it because C# evaluates
				// the three Read calls from left to right.
				ctx.Write(node.Left);
				ctx.Write(node.Operator);
				ctx.Write(node.Right);
			}

			protected override SqlConcatenation CreateObject(SerializerContext ctx)
			{
				// Goes through the unvalidated constructor, so operands read back from the stream
				// are not null-checked.
				return new SqlConcatenation((SqlExpr)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
			}
        }

        #endregion

		#region Builder

		/// <summary>
		/// A base builder class that provides the interface to build mutations of 
		/// existing nodes.
		/// </summary>
		[ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<SqlConcatenation>
        {
			/// <summary>
			/// Each operand slot can hold either a finished expression or a child builder, which
			/// GetValue resolves when building.
			/// </summary>
			private Member<SqlExpr> left;
			private Member<SqlExpr> right;

			public Builder(SqlConcatenation origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// A builder made from an existing node starts with that node's operands. The
					// operator is not held here; it comes from the origin, or from SqlEmit when
					// there is no origin.
					this.left.Value = origin.Left;
					this.right.Value = origin.Right;
				}
			}

		    public override int TypeId
            {
                get { return SqlConstants.Concatenation; }
            }

            public SqlExpr Left
            {
                get { return this.left.Value; }
                // Null is always refused, whether or not there is an origin, which differs from
                // the SqlSimpleName builder.
                set { this.left.SetValue((value ?? throw new ArgumentNullException("value", "Left value can't be null.")), this); }
            }

			/// <summary> 
			/// Returns the current value of the Left property. If the value is null, 
			/// the method will use the factory object passed as parameter to create 
			/// and return a Builder object.	
            /// </summary>
			public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Passes the left slot by reference so the shared helper can read or put a builder
				// directly in this builder's field.
				return GetBuilder(factory, ref left);
			}

			/// <summary>
			/// Assigns a builder object to the Left property. If a previous builder will be replaced
			/// the method will invalidate the previous one.				
			/// </summary>
            /// <remarks>
            /// This methd also marks the builder as Modified so the framework could automatically 
            /// know that the child node has changed.
            /// </remarks>
            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				this.left.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlExpr> GetLeftSlot()
			{
				// The ref-returning lambda lets the proxy read and write the left field in place
				// rather than a copy of it.
				return CreateMemberProxy(this, builder => ref builder.left);
			}

            public SqlExpr Right
            {
                get { return this.right.Value; }
                // Same rule as Left: a null right operand is refused immediately.
                set { this.right.SetValue((value ?? throw new ArgumentNullException("value", "Right value can't be null.")), this); }
            }

			/// <summary> 
			/// Returns the current value of the Right property. If the value is null, 
			/// the method will use the factory object passed as parameter to create 
			/// and return a Builder object.	
            /// </summary>
			public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref right);
			}

			/// <summary>
			/// Assigns a builder object to the Right property. If a previous builder will be replaced
			/// the method will invalidate the previous one.				
			/// </summary>
            /// <remarks>
            /// This methd also marks the builder as Modified so the framework could automatically 
            /// know that the child node has changed.
            /// </remarks>
            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				this.right.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlExpr> GetRightSlot()
			{
				// Proxy over the right operand's field, accessed through the same ref-returning
				// pattern as GetLeftSlot.
				return CreateMemberProxy(this, builder => ref builder.right);
			}

			protected override SqlConcatenation BuildImpl()
			{
				if (this.Origin != null)
				{
					// With an origin, the result is a tracked copy that takes the resolved
					// operands and keeps the origin's operator.
					return this.Origin.Copy(this.left.GetValue(), this.right.GetValue(), this.CopyTrackerToken);
				}
				else
				{
					try
					{
						// Only this path passes the builder's Comments to the new node. An
						// ArgumentNullException from SqlEmit, for example from an operand that was
						// never set, is rethrown as a missing-member exception.
						return SqlEmit.Instance.Concatenation(this.left.GetValue(), this.right.GetValue(), base.Comments);
					}
					catch (ArgumentNullException ex)
					{
						throw this.GetMissingMemberException(ex);
					}
				}
			}
		}

        #endregion
    }
}
