using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST.Interfaces;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// Legacy Less Than or Equal to.
	/// </summary>
	/// <remarks>
	/// Although this operator shows up in database as <![CDATA[ <= ]]>, it should be
	/// parsed as a two different atoms, because it needs to be able to keep space blank.
	/// </remarks>
	[Assessment.AssessmentMode.Attributes.CategoryAttribute("Operator", true)]
	public class SqlLegacyLtEq
		: SqlLtEq, ISqlLegacyOperation, Assessment.AssessmentMode.Attributes.IDynamicGrammarElement
	{
		/// <summary>
		/// Legacy Less Than or Equal to node name.
		/// </summary>
		public new const string NodeName = "LegacyLtEq";

		/// <summary>
		/// Delimited equal operator member.
		/// </summary>
		[Compound.After("Operator")]
		public readonly SqlOperator Equal;

		/// <summary>
		/// Gets the less than operator from the legacy operator object.
		/// </summary>
		/// <value>The less than operator.</value>
		public SqlOperator LessThan { get { return Operator; } }

        public string GetGrammarElement(Assessment.AssessmentMode.Model.IElementsContext elementsContext)
        {
			// The text is always "<=" with no space, even though the two symbols are kept as
			// separate atoms. A present alias is appended after one space, so a rendered alias of
			// "ANY" gives "<= ANY".
			var aliasText = Alias.HasValue ? " " + Alias.Value.GetGrammarElement(elementsContext) : string.Empty;
			return "<=" + aliasText;
        }

		/// <summary>
		/// Constructor for <see cref="SqlLegacyLtEq"/>.
		/// </summary>
		/// <param name="left">The left member.</param>
		/// <param name="operator">The delimited operator.</param>
		/// <param name="equal">The delimited equal operator.</param>
		/// <param name="right">The right member.</param>
		[ExcludeFromCodeCoverage]
        internal SqlLegacyLtEq(SqlExpr left, SqlOperator @operator, SqlOperator equal, Option<SqlQuantifierAlias> alias, SqlExpr right)
            : this(MemberValidation(left, @operator, equal, right) ? left : null, @operator, equal, alias, right, 0)
        {
        }

        /// <summary>
        /// Checks the required members in order and throws for the first null one only, so with
        /// Left and Right both null the message names Left. The alias is optional and never
        /// checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlOperator equal, SqlExpr right)
        {
            string paramName = null;
            if (left == null)
                paramName = "Left";
            else if (@operator == null)
				paramName = "Operator";
			else if (equal == null)
				paramName = "Equal";
            else if (right == null)
                paramName = "Right";
            // Returns true only so it can sit in a constructor chain as a condition on the left
            // argument; a null member throws before the base constructor runs.
            if (paramName != null)
                throw new ArgumentNullException(paramName, "SqlLegacyLtEq must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only sets this overload apart from the public signature so that this
        /// path skips MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLegacyLtEq(SqlExpr left, SqlOperator @operator, SqlOperator equal, Option<SqlQuantifierAlias> alias, SqlExpr right, int __filler)
            : base(left, @operator, alias, right, 0)
        {
			Equal = equal;
        }

        /// <summary>
        /// Constructs a <see cref="SqlLegacyLtEq"/> without any predefined members,
        /// as well as a specific location. This constructor should only be used
        /// during parsing when information about the source is known at the
        /// time of node creation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlLegacyLtEq(SqlExpr left, SqlOperator @operator, SqlOperator equal, Option<SqlQuantifierAlias> alias, SqlExpr right,
            [NotNull] ref LocationInfo locationInfo)
            : this(ref locationInfo,
            MemberValidation(left, @operator, equal, right) ? left : null, @operator, equal, alias, right)
        {
        }


        /// <summary>
        /// Constructs a <see cref="SqlLegacyLtEq"/> without any predefined members,
        /// as well as a specific location. This constructor should only be used
        /// during parsing when information about the source is known at the
        /// time of node creation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLegacyLtEq([NotNull] ref LocationInfo locationInfo,
            SqlExpr left, SqlOperator @operator, SqlOperator equal, Option<SqlQuantifierAlias> alias, SqlExpr right)
            : base(ref locationInfo, left, @operator, alias, right)
        {
			Equal = equal;
        }

        /// <summary>
        /// Constructor for creating error child elements. Should not be used
        /// during any interaction external to <see cref="Parser.SqlParser"/>.
        /// </summary>
        /// <param name="locationInfo">The location of the node in the source file.</param>
        /// <param name="isError">Wether or not the node is an error node.</param>
        [ExcludeFromCodeCoverage]
        protected SqlLegacyLtEq([NotNull] ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Constructor for error node from text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlLegacyLtEq(Sequence<PlainAtom> text)
            : base(text)
        {
        }


        /// <summary>
        /// Constructor for error node at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlLegacyLtEq([NotNull] ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Constructor for node not constructed from source, but to be used in factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLegacyLtEq(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.LegacyLtEq; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order matches the source order, left, "<", "=", alias, right, so both operator
            // atoms and the gap between them are visited as separate children.
            switch (index)
            {
            case 0: return slot.Fill(Left);
            case 1: return slot.Fill(Operator);
            case 2: return slot.Fill(Equal);
            // The alias is optional, so the Option fills the slot itself instead of going through
            // slot.Fill.
            case 3: return Alias.Fill(ref slot);
            case 4: return slot.Fill(Right);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot; index 5 or above throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        /// <summary>
        /// The factory is created lazily without a lock. Two threads may each create a NodeFactory,
        /// but either one works the same.
        /// </summary>
        static Factory<SqlLegacyLtEq, Builder> factory = null;

        [ExcludeFromCodeCoverage]
        public new static Factory<SqlLegacyLtEq, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlLegacyLtEq, Builder>
        {
            protected override SqlLegacyLtEq CreateErrorNode(ref LocationInfo location)
            {
                return new SqlLegacyLtEq(ref location);
            }

            protected override SqlLegacyLtEq CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlLegacyLtEq(text);
            }

            public override Builder CreateBuilder(SqlLegacyLtEq node)
            {
                return new Builder(node);
            }
        }



        /// <summary>
        /// Written as the serializer key and read back to find this node type's serializer, so
        /// changing it would leave already serialized trees unreadable as this type.
        /// </summary>
        const long uniqueKey = 639276723486092987L;

        /// <summary>
        /// Internal serializer class, instantiate through factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlLegacyLtEq>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject exactly: Left,
            /// Operator, Equal, Alias, Right. Reordering, adding or removing a member on one side
            /// alone misreads every child that follows.
            /// </summary>
            protected override void WriteChildren(SqlLegacyLtEq node, SerializerContext ctx)
            {
                ctx.Write(node.Left);
				 ctx.Write(node.Operator);
				 ctx.Write(node.Equal);
				 node.Alias.Serialize(ctx);
				ctx.Write(node.Right);
            }

            /// <summary>
            /// Goes through the filler constructor, which skips the null checks, so a stream
            /// written from an error node can still be read back.
            /// </summary>
            protected override SqlLegacyLtEq CreateObject(SerializerContext ctx)
            {
                SqlExpr Left = (SqlExpr)ctx.Read();
				SqlOperator Operator = (SqlOperator)ctx.Read();
				SqlOperator Equal = (SqlOperator)ctx.Read();
				Option<SqlQuantifierAlias> Alias = Option<SqlQuantifierAlias>.Read(ctx);
				SqlExpr Right = (SqlExpr)ctx.Read();
				return new SqlLegacyLtEq(
                    Left, Operator, Equal, Alias, Right, 0);
            }
        }

        /// <summary>
        /// Every base class copy hook sends its call here, so a copy made through any base type is
        /// still a SqlLegacyLtEq and keeps the Equal atom.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlLtEq CopyLtEq(SqlExpr left, Option<SqlQuantifierAlias>? alias, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, alias, right, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override SqlComparisonOperation CopyComparisonOperation(SqlExpr left, Option<SqlQuantifierAlias>? alias, SqlExpr right,
            ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, alias, right, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override SqlEvaluationOperation CopyEvaluationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            // These two overloads have no alias parameter; the default value is null, which keeps
            // the current alias.
            return Copy(left, alias: default, right, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, alias: default, right, trackerTokenSource);
        }

        /// <summary>
        /// Creates a copy of this <see cref="SqlLegacyLtEq"/>.
        /// </summary>
        /// <param name="left">The left member.</param>
        /// <param name="alias">The quantifier alias.</param>
        /// <param name="right">The right member.</param>
        /// <param name="trackerTokenSource">  The Copy Tracker token source </param>
		[ExcludeFromCodeCoverage]
        public SqlLegacyLtEq Copy(SqlExpr left = null, Option<SqlQuantifierAlias>? alias = default, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only Left, Alias and Right can be swapped. The node reuses both operator atoms, so a
            // copy keeps the original spacing between "<" and "=".
            var copy = SqlEmit.Instance.CreateLegacyLtEq(
				left ?? Left,
				Operator,
				Equal,
				alias.HasValue ? alias.Value : Alias,
				right ?? Right);
			TrackCopy(copy, trackerTokenSource);
            return copy;
		}

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, the replacer also visits both operator atoms, so it can rewrite either
            // one.
            return SqlEmit.Instance.CreateLegacyLtEq(
				ctx.Apply(Left),
				ctx.Apply(Operator),
				ctx.Apply(Equal),
				ctx.Apply(Alias),
				ctx.Apply(Right));
        }

        /// <summary>
        /// Builder class used to build new or to replace instances of <see cref="SqlLegacyLtEq"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlLegacyLtEq>
        {
            /// <summary>
            /// The builder does not keep the operator atoms. A build from an origin goes through
            /// Copy, which reuses them, and a build without one lets SqlEmit create them.
            /// </summary>
            public Builder(SqlLegacyLtEq origin = null)
                : base(origin)
            {
                if (origin != null)
                {
					left.Value = origin.Left;
					// The builder holds the alias as a plain reference, where null means no alias.
					if (origin.Alias.HasValue)
						this.alias = origin.Alias.Value;
					right.Value = origin.Right;
                }
            }

            public override int TypeId { get { return SqlConstants.LegacyLtEq; } }

            BaseBuilder.Member<SqlExpr> left;

            /// <summary>
            /// Left getter/setter.
            /// </summary>
            public SqlExpr Left { get { return left.Value; } set { left.SetValue(value != null ? value : throw new ArgumentNullException("value", "Left value can't be null."), this); } }

            /// <summary>
            /// Left builder getter.
            /// </summary>
            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref left); }

            /// <summary>
            /// Left setter builder.
            /// </summary>
            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr { left.SetBuilder(builder, this); }

            /// <summary>
            /// Left slot accessor.
            /// </summary>
            public MemberProxy<SqlExpr> GetLeftSlot() { return CreateMemberProxy(this, (builder) => ref builder.left); }

            SqlQuantifierAlias alias;

            /// <summary>
            /// Null is accepted here and means no alias, unlike Left and Right, which throw on
            /// null.
            /// </summary>
            public SqlQuantifierAlias Alias { get { return alias; } set { alias = value; SetModified(); } }

            BaseBuilder.Member<SqlExpr> right;

            /// <summary>
            /// Right getter/setter.
            /// </summary>
            public SqlExpr Right { get { return right.Value; } set { right.SetValue(value != null ? value : throw new ArgumentNullException("value", "Right value can't be null."), this); } }

            /// <summary>
            /// Right builder getter.
            /// </summary>
            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref right); }

            /// <summary>
            /// Right setter builder.
            /// </summary>
            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr { right.SetBuilder(builder, this); }

            /// <summary>
            /// Right slot accessor.
            /// </summary>
            public MemberProxy<SqlExpr> GetRightSlot() { return CreateMemberProxy(this, (builder) => ref builder.right); }

            [ExcludeFromCodeCoverage]
            protected override SqlLegacyLtEq BuildImpl()
            {
                // With an origin, the build is a copy that keeps the origin's operator atoms and
                // records the copy tracker token.
                if (Origin != null)
                {
                    return Origin.Copy(left.GetValue(), alias, right.GetValue(), CopyTrackerToken);
                }
                else
                {
                    // A member left unset makes SqlEmit throw ArgumentNullException, which is
                    // turned into the builder's missing member error.
                    try
                    {
                        return SqlEmit.Instance.
                            LegacyLtEq(left.GetValue(), right.GetValue(), alias, Comments);
                    }
                    catch (ArgumentNullException exception)
                    {
                        throw GetMissingMemberException(exception);
                    }
                }
            }
        }
    }
}
