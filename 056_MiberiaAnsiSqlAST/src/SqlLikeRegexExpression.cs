using System;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Represents a [NOT] Like_Regex expression.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506: Avoid excessive class coupling", Justification = "Required by visitor pattern")]
    public class SqlLikeRegexExpression : SqlCalculationOperation
    {
        /// <summary>
        /// Attribute orders the optional NOT keyword directly after Left, so NOT falls between the
        /// left operand and the operator.
        /// </summary>
        [After("Left")]
		public readonly Option<SqlNotKeywordBase> Not;

        /// <summary>
        /// Attribute orders the optional regex flag after Right, making it the last member of the
        /// expression.
        /// </summary>
        [After("Right")]
        public readonly Option<SqlRegexFlag> RegexFlag;

        /// <summary>
        /// The name of this node type.
        /// </summary>
        public const string NodeName = "LikeRegexExpression";

        /// <summary>
        /// Exposes the inherited Operator under the keyword's name; the attribute places it after
        /// Not, giving the order Left, Not, operator, Right, flag.
        /// </summary>
        [After("Not")]
        public SqlOperator Like_Regex { get { return Operator; } }

        /// <summary>
        /// Gets the precedence of this SQL expression.
        /// </summary>
        protected internal override Precedence Precedence { get { return Precedence.RelationalAndTypeTesting; } }

        #region Constructor
        /// <summary>
        /// Initializes the node.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2119:SealMethodsThatSatisfyPrivateInterfaces", Justification = "Required by visitor pattern")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "bool", Justification = "Common unit of information")]
        [ExcludeFromCodeCoverage]
        internal SqlLikeRegexExpression(SqlExpr left, Option<SqlNotKeywordBase> not, SqlOperator @operator, SqlExpr right, Option<SqlRegexFlag> regexFlag)
            : this(
                  MemberValidation(left, @operator, right) ? left : null,
                  not,
                  @operator,
                  right,
                  regexFlag,
                  0)
        {
        }

        /// <summary>
        /// The bool result only lets the check run inside a constructor initializer; it is true
        /// whenever it returns at all.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Miberia.AnsiSql.AST.SqlMemberValidation.ValidateNotNull<T>(System.String,T)", Justification = "Required by constructor")]
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlExpr right)
        {
            // Reports the first null member in the order Left, Operator, Right, so with Left and
            // Right both null only "Left" is named.
            var variable = left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" : null;

            if (variable != null)
            {
                // Not and RegexFlag are Option values and are not checked, so an absent NOT or
                // flag is valid.
                throw new ArgumentNullException(variable, "SqlLikeRegexExpression must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The trailing int only tells this overload apart from the validating one; it skips
        /// MemberValidation, so serialization and subclasses can build a node without the null
        /// checks.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2119:SealMethodsThatSatisfyPrivateInterfaces", Justification = "Required by visitor pattern")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "bool", Justification = "Common unit of information")]
        [ExcludeFromCodeCoverage]
        protected SqlLikeRegexExpression(SqlExpr left, Option<SqlNotKeywordBase> not, SqlOperator @operator, SqlExpr right, Option<SqlRegexFlag> regexFlag, int __filler) : base(left, @operator, right, 0)
        {
            // Not and RegexFlag are readonly, so they can only be set in constructors; copies and
            // rewrites make new nodes instead.
            Not = not;
            RegexFlag = regexFlag;
        }

		/// <summary>
		/// Validates before chaining, so a null member throws ArgumentNullException before the base
		/// constructor records the location.
		/// </summary>
		[SuppressMessage("Microsoft.Security", "CA2119:SealMethodsThatSatisfyPrivateInterfaces", Justification = "Required by visitor pattern")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "bool", Justification = "Common unit of information")]
		[ExcludeFromCodeCoverage]
		internal SqlLikeRegexExpression(SqlExpr left, Option<SqlNotKeywordBase> not, SqlOperator @operator, SqlExpr right, Option<SqlRegexFlag> regexFlag, ref LocationInfo locationInfo)
			: this(ref locationInfo,
			       MemberValidation(left, @operator, right) ? left : null,
			       not,
			       @operator,
			       right,
			       regexFlag)
		{
		}

        /// <summary>
        /// Unvalidated location-aware form; callers that reach it directly must pass non-null Left,
        /// Operator and Right themselves.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2119:SealMethodsThatSatisfyPrivateInterfaces", Justification = "Required by visitor pattern")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "bool", Justification = "Common unit of information")]
        [ExcludeFromCodeCoverage]
        protected SqlLikeRegexExpression(ref LocationInfo locationInfo, SqlExpr left, Option<SqlNotKeywordBase> not, SqlOperator @operator, SqlExpr right, Option<SqlRegexFlag> regexFlag) : base(ref locationInfo, left, @operator, right)
        {
            Not = not;
            RegexFlag = regexFlag;
        }
		
		/// <summary>
		/// Error-node form: Not and RegexFlag keep their default values.
		/// </summary>
		[SuppressMessage("Microsoft.Security", "CA2119:SealMethodsThatSatisfyPrivateInterfaces", Justification = "Required by visitor pattern")]
		[ExcludeFromCodeCoverage]
		protected SqlLikeRegexExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{	
		}

        /// <summary>
        /// Builds a node from raw text; Not and RegexFlag stay at their defaults.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2119:SealMethodsThatSatisfyPrivateInterfaces", Justification = "Required by visitor pattern")]
        [ExcludeFromCodeCoverage]
        protected internal SqlLikeRegexExpression(Sequence<PlainAtom> text) : base(text)
        {
        }

		/// <summary>
		/// Always passes true as the error flag, so the factory's location-based error node goes
		/// through this constructor.
		/// </summary>
		[SuppressMessage("Microsoft.Security", "CA2119:SealMethodsThatSatisfyPrivateInterfaces", Justification = "Required by visitor pattern")]
		[ExcludeFromCodeCoverage]
		protected internal SqlLikeRegexExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		#endregion Constructor

		[ExcludeFromCodeCoverage]
		protected SqlLikeRegexExpression(PlainAtom node) : base(node)
		{
		}

		#region IAst Support
		/// <summary>
		/// Gets the language-independent version of the node type of this instance.
		/// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Compiler generated property not part of the constructor")]
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.LikeRegexExpression; } }
		#endregion IAst Support

		#region Atom Implementations
		/// <summary>
		/// Returns the slot at the specified index.
		/// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Compiler generated method not part of the constructor")]
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order must match WriteChildren, CreateObject and the After attributes;
			// reordering any one of them breaks the rest.
			switch (index)
			{
			case 0: return slot.Fill(Left);
			// The optional members fill the slot through Option, so an absent NOT or flag still
			// takes its index and the count stays fixed at five.
			case 1: return Not.Fill(ref slot);
			case 2: return slot.Fill(Operator);
			case 3: return slot.Fill(Right);
			case 4: return RegexFlag.Fill(ref slot);
			// Valid indices are 0 to 4, matching SlotCount.
			default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Gets the number of slots of this node.
		/// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Compiler generated method not part of the constructor")]
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }
		#endregion Atom Implementations

		#region Node Factory
        /// <summary>
        /// The node factory instance.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The factory is created lazily on first access without locking, so concurrent first calls
        /// can each create one; every instance behaves the same.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Required to differentiate between nodes and implement factory behavior")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "File Position validated in thrown exception")]
		[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Allows access to different overloads of node creation")]
        [ExcludeFromCodeCoverage]
		public static Factory<SqlLikeRegexExpression, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

        /// <summary>
        /// Node factory implementation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlLikeRegexExpression, Builder>
        {
            /// <summary>
            /// Creates an error node for this factory type.
            /// </summary>
            /// <param name="location">The location of this node.</param>
            /// <returns>The created node.</returns>
           	protected override SqlLikeRegexExpression CreateErrorNode(ref LocationInfo location)
            {
                // Goes through the constructor that marks the node as an error.
                return new SqlLikeRegexExpression(ref location);
            }

            /// <summary>
            /// Creates an non-terminal error node.
            /// </summary>
            /// <param name="text">The text of the node.</param>
            /// <returns>The created node.</returns> 
            protected override SqlLikeRegexExpression CreateErrorNode(Sequence<PlainAtom> text)
            {   
                return new SqlLikeRegexExpression(text);
            }
            
            /// <summary>
            /// Creates a builder with the contents of this instance.
            /// </summary>
            /// <param name="node">The node to evaluate.</param>
            /// <returns>A builder representing the node.</returns>
            public override Builder CreateBuilder(SqlLikeRegexExpression node) 
            { 
                return new Builder(node); 
            }
        }
        #endregion Node Factory

		#region Serialization
		/// <summary>
		/// Serializes instances of SqlLikeRegexExpression.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Required to differentiate between nodes and implement factory behavior")]
        [SuppressMessage("Microsoft.Security", "CA2119:SealMethodsThatSatisfyPrivateInterfaces", Justification = "Required by visitor pattern")]
		[Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer 
			: CompoundSerializer<SqlLikeRegexExpression>
        {
			/// <summary>
			/// Returns a universally addressable index.
			/// </summary>
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// Implements child serialization logic for SqlLikeRegexExpression.
			/// </summary>
			protected override void WriteChildren(SqlLikeRegexExpression node, SerializerContext ctx)
			{
                // Write order must match the read order in CreateObject: Left, Not, Operator,
                // Right, RegexFlag.
                ctx.Write<SqlExpr>(node.Left);
                // The optional members serialize through Option so an absent value is encoded too
                // and Option.Read can restore it.
                node.Not.Serialize(ctx);
                ctx.Write<SqlOperator>(node.Operator);
                ctx.Write<SqlExpr>(node.Right);
                node.RegexFlag.Serialize(ctx);
			}

			/// <summary>
			/// Implements SqlLikeRegexExpression object serialization logic.
			/// </summary>
			protected override SqlLikeRegexExpression CreateObject(SerializerContext ctx)
			{
                // C# evaluates arguments left to right, so the reads follow the write order. The
                // filler 0 picks the unvalidated constructor, so stored data is restored without
                // null checks.
                return new SqlLikeRegexExpression((SqlExpr) ctx.Read(), Option<SqlNotKeywordBase>.Read(ctx), (SqlOperator) ctx.Read(), (SqlExpr) ctx.Read(), Option<SqlRegexFlag>.Read(ctx), 0);
			}
        }
        #endregion Serialization

        #region CopyCalculationBase Support
        /// <summary>
        /// Overloads the copy emission behavior to optimize the copy of this exact calculation expression.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Copy tracking token source will be disposed automatically")]
        [ExcludeFromCodeCoverage]
        protected override SqlCalculationOperation CopyCalculationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Null for Not and RegexFlag means "keep current", so only the operands change.
            return Copy(left, null, right, null, trackerTokenSource);
        }
        #endregion CopyCalculationBase Support

        #region CopyBinaryOperation Support
        /// <summary>
        /// Overloads the copy emission behavior to optimize the copy of this exact binary expression.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Copy tracking token source will be disposed automatically")]
        [ExcludeFromCodeCoverage]
        protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Same as the calculation copy: only the operands are replaced; Not and RegexFlag are
            // kept.
            return Copy(left, null, right, null, trackerTokenSource);
        }
        #endregion CopyBinaryOperation Support

		#region Visitors Support
		/// <summary>
		/// Creates a copy of this node with the specified members replaced.
		/// </summary>
        [ExcludeFromCodeCoverage]
		public SqlLikeRegexExpression Copy(SqlExpr left                = null,
		                                   Option<SqlNotKeywordBase>? not = null,
		                                   SqlExpr right                = null,
		                                   Option<SqlRegexFlag>? regexFlag = null,
		                                   ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null operand keeps the current one. The Options are nullable wrappers, so a
			// present empty Option can clear NOT or the flag, while null keeps it. The operator is
			// never replaced.
			var result =
                SqlEmit.Instance.CreateLikeRegexExpression(left ?? Left,
                                                           not.HasValue ? not.Value : Not,
                                                           Operator,
                                                           right ?? Right,
                                                           regexFlag.HasValue ? regexFlag.Value : RegexFlag);
			// Records the copy against the token source so copy tracking can link the new node to
			// this one.
			TrackCopy(result, trackerTokenSource);
			// The result is a new node; this instance is left unchanged.
			return result;
		}

        /// <summary>
        /// Creates a new node with the members replaced by the specified context.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object", Justification = "Visitor represents any SQL type")]
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, this lets the replacer context change the operator too.
            return SqlEmit.Instance.CreateLikeRegexExpression(ctx.Apply<SqlExpr>(Left),
                                                              ctx.Apply<SqlNotKeywordBase>(Not),
                                                              ctx.Apply<SqlOperator>(Operator),
                                                              ctx.Apply<SqlExpr>(Right),
                                                              ctx.Apply<SqlRegexFlag>(RegexFlag));
        }
		#endregion Visitors Support

		#region Builder
		/// <summary>
		/// Builds SqlLikeRegexExpression instances.
		/// </summary>
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Required to differentiate between nodes and implement factory behavior")]
        [ExcludeFromCodeCoverage]
        public class Builder
			: CompoundBuilder<SqlLikeRegexExpression>
        {
            #region left Member Support
            /// <summary>
            /// The left value of this builder.
            /// </summary>
            private Member<SqlExpr> left;
            
            /// <summary>
            /// Gets or sets the left of this builder.
            /// </summary>
            public SqlExpr Left
            {
                // Left is required by the node, so null is rejected at assignment time rather than
                // at build time.
                set { left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this); }
                get { return left.Value; }
            }

            /// <summary>	
            /// Gets a builder for the left of this builder.
            /// </summary>
            /// <typeparam name="TNode">The type of the node.</typeparam>
            /// <typeparam name="TBuilder">The type of the abstract node builder.</typeparam>
            /// <param name="factory">The factory for the abstract node builder.</param>
            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { 
                // Returns a nested builder for Left through the shared member, so a builder set
                // here takes over from a plain value in BuildImpl.
                return ((IBaseBuilder)this).GetBuilder(factory, ref left); 
            }

            /// <summary>
            /// Sets the builder for the left of this builder.
            /// </summary>
            /// <typeparam name="TNode">The type of the node.</typeparam>
            /// <param name="builder">The builder for the abstract node instance.</param>
            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            { 
                left.SetBuilder(builder, this); 
            }

            /// <summary>
            /// Gets a slot builder which exposes a precise API for this node member.
            /// </summary>
            public MemberProxy<SqlExpr> GetLeftSlot()
            {
                // The static lambda returns the field by ref, so the proxy edits this builder's
                // member and not a copy.
                return CreateMemberProxy(this, static builder => ref builder.left);
            }
            #endregion left Member Support

            #region not Member Support
            /// <summary>
            /// The not value of this builder.
            /// </summary>
            private Member<SqlNotKeywordBase> not;
            
            /// <summary>
            /// Gets or sets the not of this builder.
            /// </summary>
            public SqlNotKeywordBase Not
            {
                // Null is accepted: an absent NOT is valid.
                set { not.SetValue(value, this); }
                get { return not.Value; }
            }

            /// <summary>	
            /// Gets a builder for the not of this builder.
            /// </summary>
            /// <typeparam name="TNode">The type of the node.</typeparam>
            /// <typeparam name="TBuilder">The type of the abstract node builder.</typeparam>
            /// <param name="factory">The factory for the abstract node builder.</param>
            public TBuilder GetNotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlNotKeywordBase
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { 
                return ((IBaseBuilder)this).GetBuilder(factory, ref not); 
            }

            /// <summary>
            /// Sets the builder for the not of this builder.
            /// </summary>
            /// <typeparam name="TNode">The type of the node.</typeparam>
            /// <param name="builder">The builder for the abstract node instance.</param>
            public void SetNotBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlNotKeywordBase
            { 
                not.SetBuilder(builder, this); 
            }

            /// <summary>
            /// Gets a slot builder which exposes a precise API for this node member.
            /// </summary>
            public MemberProxy<SqlNotKeywordBase> GetNotSlot()
            {
                // Returns the field by ref so the proxy changes this builder's NOT member
                // directly.
                return CreateMemberProxy(this, static builder => ref builder.not);
            }
            #endregion not Member Support

            #region right Member Support
            /// <summary>
            /// The right value of this builder.
            /// </summary>
            private Member<SqlExpr> right;
            
            /// <summary>
            /// Gets or sets the right of this builder.
            /// </summary>
            public SqlExpr Right
            {
                // Right is required, so null is rejected at once, the same as for Left.
                set { right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this); }
                get { return right.Value; }
            }

            /// <summary>	
            /// Gets a builder for the right of this builder.
            /// </summary>
            /// <typeparam name="TNode">The type of the node.</typeparam>
            /// <typeparam name="TBuilder">The type of the abstract node builder.</typeparam>
            /// <param name="factory">The factory for the abstract node builder.</param>
            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { 
                return ((IBaseBuilder)this).GetBuilder(factory, ref right); 
            }

            /// <summary>
            /// Sets the builder for the right of this builder.
            /// </summary>
            /// <typeparam name="TNode">The type of the node.</typeparam>
            /// <param name="builder">The builder for the abstract node instance.</param>
            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            { 
                right.SetBuilder(builder, this); 
            }

            /// <summary>
            /// Gets a slot builder which exposes a precise API for this node member.
            /// </summary>
            public MemberProxy<SqlExpr> GetRightSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.right);
            }
            #endregion right Member Support

            #region regexFlag Member Support
            /// <summary>
            /// The regexFlag value of this builder.
            /// </summary>
            private Member<SqlRegexFlag> regexFlag;
            
            /// <summary>
            /// Gets or sets the regexFlag of this builder.
            /// </summary>
            public SqlRegexFlag RegexFlag
            {
                // Null is accepted because the regex flag is optional.
                set { regexFlag.SetValue(value, this); }
                get { return regexFlag.Value; }
            }

            /// <summary>	
            /// Gets a builder for the regexFlag of this builder.
            /// </summary>
            /// <typeparam name="TNode">The type of the node.</typeparam>
            /// <typeparam name="TBuilder">The type of the abstract node builder.</typeparam>
            /// <param name="factory">The factory for the abstract node builder.</param>
            public TBuilder GetRegexFlagBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlRegexFlag
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { 
                return ((IBaseBuilder)this).GetBuilder(factory, ref regexFlag); 
            }

            /// <summary>
            /// Sets the builder for the regexFlag of this builder.
            /// </summary>
            /// <typeparam name="TNode">The type of the node.</typeparam>
            /// <param name="builder">The builder for the abstract node instance.</param>
            public void SetRegexFlagBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlRegexFlag
            { 
                regexFlag.SetBuilder(builder, this); 
            }

            /// <summary>
            /// Gets a slot builder which exposes a precise API for this node member.
            /// </summary>
            public MemberProxy<SqlRegexFlag> GetRegexFlagSlot()
            {
                // Returns the field by ref so the proxy changes this builder's flag member
                // directly.
                return CreateMemberProxy(this, static builder => ref builder.regexFlag);
            }
            #endregion regexFlag Member Support

			/// <summary> 
			/// Initializes a new builder for the SqlLikeRegexExpression class.
			/// </summary>
			/// <param name="origin">The original value of the builder (optional).</param>
			public Builder(SqlLikeRegexExpression origin = null)
				: base(origin)
			{
				// With no origin every member starts empty; BuildImpl then makes a fresh node and
				// reports missing required members.
				if (origin != null)
				{
				    left.Value = origin.Left;
				    // Members are copied only when the Option holds a value, so an absent NOT
				    // stays unset and builds as absent.
				    if (origin.Not.HasValue)
				    {
				        not.Value = origin.Not.Value;
				    }
				    right.Value = origin.Right;
				    if (origin.RegexFlag.HasValue)
				    {
				        regexFlag.Value = origin.RegexFlag.Value;
				    }
				}
			}
            
            /// <summary>
            /// Gets the unique identifier of the node type to build.
            /// </summary>
            public override int TypeId { get { return SqlConstants.LikeRegexExpression; } }

			/// <summary>
			/// Builds a new instance.
			/// </summary>
			protected override SqlLikeRegexExpression BuildImpl()
			{
                // With an origin, building goes through Copy so the result is tracked as a copy of
                // the origin and keeps its operator.
                if (Origin != null)
                {
                    // A nested builder, if present, takes precedence over a stored value for Not
                    // and the flag. Option.New always passes a present Option, so an unset member
                    // overrides the origin's value.
                    return Origin.Copy(
					    left.GetValue(),
					    Option.New(not.Builder?.Build() ?? not.Value),
					    right.GetValue(),
					    Option.New(regexFlag.Builder?.Build() ?? regexFlag.Value),
                        CopyTrackerToken);
                }
                else
                {
                    // Fresh builds get no null checks beforehand; the factory's
                    // ArgumentNullException shows that a required member was missing.
                    try
                    {
                        return SqlEmit.Instance.LikeRegexExpression(left.GetValue(),
                                                                    right.GetValue(),
                                                                    not.Builder?.Build() ?? not.Value,
                                                                    regexFlag.Builder?.Build() ?? regexFlag.Value,
                                                                    base.Comments);
                    }
                    catch (ArgumentNullException exception)
                    {
                        // Turns the null-argument failure into the builder's missing-member error
                        // so the caller learns which member was not set.
                        throw GetMissingMemberException(exception);
                    }
                }
			}
        }
        #endregion Builder

        #region Globals
        /// <summary>
        /// Provides a universally addressable index.
        /// </summary>
        private const long uniqueKey = 639276723486118670L;
        #endregion Globals
    }
}
