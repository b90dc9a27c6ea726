/*
 * Defines the AST node for a NOT-marked comparison: a left operand, a NOT marker held as a two-way
 * choice, an operator, an optional quantifier alias and a right operand. The internal constructors
 * check these members for null before chaining to protected constructors that store them. Slots,
 * serialization, Replace and Copy all handle the five members in the order Left, Not, Operator,
 * Alias, Right. Copy and Replace build new nodes through TdEmit instead of mutating this node. The
 * nested Builder gathers members and either copies its Origin or asks TdEmit for a fresh node.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Sql.Ast
{
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Tools;
    using Miberia.Assessment.AssessmentMode.Model;
    using Miberia.Assessment.AssessmentMode.Attributes;



    /// <summary>
	/// <para>Represents a NotEq within an ansi SQL recognised language AST.</para>
    /// <para>Compound type E</para>
    /// </summary>
    [Miberia.Assessment.AssessmentMode.Attributes.Category("Operator")]
    public class TdNotEq : TdComparisonOperation, Miberia.Assessment.AssessmentMode.Attributes.IDynamicGrammarElement
    {

        #region StaticNames

        /// <summary>
        /// Name for this node type.
        /// </summary>
        public const string NodeName = "NotEq";

        #endregion


        #region Children





        /// <summary>Indicates the NOT marker of this comparison.</summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        [Zenletia.Common.AST.Compound.After("Left")]
        public readonly Choice<Miberia.AnsiSql.AST.SqlOperator, TdOperator> Not;

        /// <summary>
        /// The operator that defines this <see cref="TdComparisonOperation">ComparisonOperation</see>.
        /// </summary>
        [Zenletia.Common.AST.Compound.After("Not")]
        public TdOperator EQExt { get { return Operator; } }


        /// <summary>
        /// Renders this node as a short grammar string built from the NOT marker, the operator and
        /// the alias. For example, a node whose Not holds its first alternative, with operator text
        /// "=" and no alias, gives "NOT =".
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            // With no alias this part is empty; otherwise a separating space comes before the
            // alias's own grammar element.
            var AliasElement = Alias.HasValue ? " " + Alias.Value.GetGrammarElement(elementsContext) : string.Empty;
            // "^" is used whenever the first alternative of Not is absent, including when the
            // second alternative is present.
            var LeftElement = Not.HasValue1 ? "NOT " : "^";
            // Any operator text other than exactly "=" collapses to "EQ".
            var EqElement = Operator.Text.Equals("=") ? "=" : "EQ";
            return LeftElement + EqElement + AliasElement;
        }
        #endregion


        #region Constructors

        // Only for Additions Rewriter, used for node reconstruction
        [ExcludeFromCodeCoverage]
        internal TdNotEq(SqlExpr left, Choice<SqlOperator, TdOperator> not, TdOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right) : this(MemberValidation(left, not, @operator, right) ? left : null, not, @operator, alias, right, 0) {}

        /// <summary>
        /// Returns true or throws, so callers can embed it in a constructor chain as
        /// MemberValidation(...) ? left : null; the null branch is never taken and left always
        /// passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlExpr left, Choice<SqlOperator, TdOperator> not, TdOperator @operator, SqlExpr right)
        {
            // Checks run in member order and only the first null is reported, so a node missing
            // both Left and Right reports "Left". Not counts as null when its held value is null.
            // Alias is not checked because it is optional.
            var memberError = left == null ? "Left"
                : not.Value == null ? "Not"
                : @operator == null ? "Operator"
                : right == null ? "Right"
                : null;
            if (memberError != null)
            {
                throw new System.ArgumentNullException(memberError, "TdNotEq must not contain null members.");
            }
            return true;
        }




        /// <summary>
        /// Does no validation and stores Not only after the base constructor has set Left,
        /// Operator, Alias and Right. The serializer's CreateObject reaches this constructor
        /// directly, so deserialized members are not null-checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdNotEq(SqlExpr left, Choice<SqlOperator, TdOperator> not, TdOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right, int unused) : base(left, @operator, alias, right, 0) { Not = not; }


        /// <summary>
        /// The location-aware counterpart of the reconstruction constructor: it validates first and
        /// then hands the location on to the protected constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdNotEq(SqlExpr left, Choice<SqlOperator, TdOperator> not, TdOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(left, not, @operator, right) ? left : null, not, @operator, alias, right) {}

        [ExcludeFromCodeCoverage]
        protected TdNotEq(ref LocationInfo locationInfo, SqlExpr left, Choice<SqlOperator, TdOperator> not, TdOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right) : base(ref locationInfo, left, @operator, alias, right) { Not = not; }

        /// <summary>
        /// Error-node constructors such as this one leave Not at its default, so code reading Not
        /// on an error node can meet an empty choice.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdNotEq(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        /// <summary>
        /// Used by NodeFactory to build an error node from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdNotEq(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// Always marks the node as an error; NodeFactory uses it for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdNotEq(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) {}

        [ExcludeFromCodeCoverage]
        protected TdNotEq(PlainAtom node) : base(node) {}

        /// <summary>
        /// Matches the Builder's TypeId, so nodes and builders of this kind share one type
        /// constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.NotEq; } }
        #endregion

        #region Slots

        /// <summary>
        /// Exposes the children by position in the same order the serializer writes them. Not and
        /// Alias fill the slot themselves because either can be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Left);
                case 1: return Not.Fill(ref slot);
                case 2: return slot.Fill(Operator);
                case 3: return Alias.Fill(ref slot);
                case 4: return slot.Fill(Right);
            }
            // Any index outside 0 to 4 lands here, which keeps GetSlot consistent with SlotCount.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }
        #endregion

        #region NodeFactory
        /// <summary>
        /// Left null until the Factory property is first read.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Builds error nodes from a location or from text, and wraps an existing node in a Builder
        /// so it can be edited.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdNotEq, Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override TdNotEq CreateErrorNode(ref LocationInfo location)
            {
                return new TdNotEq(ref location);
            }
            [ExcludeFromCodeCoverage]
            protected override TdNotEq CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdNotEq(text);
            }
            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(TdNotEq node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<TdNotEq, Builder> Factory
        {
            [ExcludeFromCodeCoverage]
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion



        #region Serialization

        #region Serializer
        /// <summary>
        /// The Export attribute lets MEF composition discover this serializer as an
        /// ISerializerDelegate, which is then identified by Key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdNotEq>
        {

            #region ISerializerDelegate Members

            [ExcludeFromCodeCoverage]
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order here must match the read order in CreateObject; swapping two lines
            /// would feed values into the wrong constructor parameters.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(TdNotEq node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Left);
                node.Not.Serialize(ctx);
                ctx.Write(node.Operator);
                node.Alias.Serialize(ctx);
                ctx.Write(node.Right);
            }

            [ExcludeFromCodeCoverage]
            protected override TdNotEq CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The trailing 0 selects the unvalidated protected constructor, so a stream
                // holding null members still produces a node.
                return new TdNotEq(
                    /*Left:*/(SqlExpr)ctx.Read(),
                    /*Not:*/global::Zenletia.Common.AST.Choice<SqlOperator,TdOperator>.Read(ctx),
                    /*Operator:*/(TdOperator)ctx.Read(),
                    /*Alias:*/Option<SqlQuantifierAlias>.Read(ctx),
                    /*Right:*/(SqlExpr)ctx.Read(),
                    0
                ) ;
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Returned by Serializer.Key to identify this node type's serializer.
        /// </summary>
        const long uniqueKey = 639276723623827187;
        #endregion

        #region Rewriting

        /// <summary>
        /// Passes the nullable alias through unchanged, so a null argument keeps the current alias.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdComparisonOperation CopyComparisonOperation(SqlExpr left, Option<SqlQuantifierAlias>? alias, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, alias: alias, right: right, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Base-level copies take no alias argument, so the copy keeps this node's Not, Operator
        /// and Alias.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdEvaluationOperation CopyEvaluationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, right: right, trackerTokenSource: trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override TdBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, right: right, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Each argument left at its default keeps this node's value; Operator is always taken from
        /// this node. A non-null alias, even one that is an empty Option, replaces the current
        /// alias. For example, Copy(right: x) yields this Left, Not, Operator and Alias together
        /// with x.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdNotEq Copy
        (
            SqlExpr left = null,
            Choice<SqlOperator, TdOperator> not = default(Choice<SqlOperator, TdOperator>),
            Option<SqlQuantifierAlias>? alias = null,
            SqlExpr right = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // A default Not is recognised by comparing its Kind with the Kind of a default Choice,
            // not by inspecting its value.
            var newNode = TdEmit.Instance.CreateNotEq(
                left ?? this.Left,
                not.Kind == default(Choice<SqlOperator,TdOperator>).Kind ? this.Not : not,
                this.Operator,
                alias != null ? alias.Value : this.Alias,
                right ?? this.Right
            );
            // Registers the new node against the tracker token source so the copy can be linked
            // back to this node.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }



        /// <summary>
        /// Applies the replacer to all five children, Operator included, and always builds a new
        /// node through TdEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateNotEq(
                ctx.Apply(this.Left),
                ctx.Apply(this.Not),
                ctx.Apply(this.Operator),
                ctx.Apply(this.Alias),
                ctx.Apply(this.Right)
            );
        }
        #endregion


        #region Builder
        /// <summary>
        /// This class implements the Builder Pattern for <see cref="TdNotEq">TdNotEq</see>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdNotEq>
        {
            /// <summary>
            /// Holds either a finished Left value or a nested builder for it, read back through
            /// GetValue when building.
            /// </summary>
            Member<SqlExpr> left;
            Choice<SqlOperator, TdOperator> not;
            /// <summary>
            /// Built lazily from not by NotBuilder; it is reset whenever Not is assigned so a stale
            /// sub-builder is not used.
            /// </summary>
            ChoiceBuilder<SqlOperator, TdOperator> notBuilder;
            /// <summary>
            /// Stays null unless an alias is assigned or the origin has one.
            /// </summary>
            SqlQuantifierAlias alias;
            Member<SqlExpr> right;

            /// <summary>
            /// This class represents the content of the nodes <see cref="TdNotEq">TdNotEq</see> as it is being prepared.
            /// In addition to the instances issues in the <see cref="Builder">Builder</see>, it does also keep track of modifications.
            /// </summary>
            public Builder(TdNotEq origin = null) : base(origin)
            {
                // Seeds every member from the origin so that untouched members survive when
                // BuildImpl copies the origin.
                if (origin != null)
                { 
                    left.Value = origin.Left;
                    not = origin.Not;
                    if (origin.Alias.HasValue)
                    {
                        alias = origin.Alias.Value;
                    }
                    right.Value = origin.Right;
                }
            }

            /// <summary>
            /// Indicates the type for this node.
            /// </summary>
            public override int TypeId { get { return TdConstants.NotEq; } }


            /// <summary>
            /// First inner element.
            /// </summary>
            public SqlExpr Left { get { return left.Value; } set { left.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Left value can't be null."), this); } }
            /// <summary>
            /// Gets a builder for <see cref="Left"/>.
            /// </summary>
            /// <param name="factory">Factory of desired element.</param>
            /// <returns>Builder for <see cref="Left"/>.</returns>
            /// <typeparam name="TNode">The type of <see cref="Left"/> element.</typeparam>
            /// <typeparam name="TBuilder">The associated builder type for <typeparamref name="TNode"/>.</typeparam>
            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SqlExpr
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                // Hands out a nested builder tied to the left member; BuildImpl later turns it
                // into a value through left.GetValue().
                return GetBuilder(factory, ref left);
            }
            /// <summary>
            /// Builds the AST from the specified builder.
            /// </summary>
            /// <param name="builder">A builder to be built.</param>
            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: SqlExpr
            {
                // The cast lets builders of any SqlExpr subtype be stored in the member.
                left.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }
            /// <summary>
            /// Gets a <see cref="MemberProxy{V}">proxy</see> for <see cref="Left"/>.
            /// This allows for indirect access to the member, bypassing C# accessibility constraints.
            /// </summary>
            /// <returns>The proxy instance for <see cref="Left"/>.</returns>
            public MemberProxy<SqlExpr> GetLeftSlot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes the
                // builder's own storage.
                return CreateMemberProxy(this, static builder => ref builder.left);
            }


            /// <summary>
            /// Second inner element.
            /// </summary>
            public ChoiceBuilder<SqlOperator, TdOperator> NotBuilder
            {
                // Created on first access from the current Not value.
                get { return notBuilder ?? (notBuilder = CreateChoiceBuilder(not)); }
            }
            /// <summary>
            /// The NOT marker of this node.
            /// </summary>
            public Choice<SqlOperator, TdOperator> Not { get { return not; } set { if (Origin == null && value.Value == null) throw new System.ArgumentNullException(nameof(value), "Not value can't be null."); not = value; SetModified(); notBuilder = null; } }
            /// <summary>
            /// Represents the alias of this element.
            /// </summary>
            /// <value>The alias.</value>
            public SqlQuantifierAlias Alias { get { return alias; } set { alias = value; SetModified(); } }
            /// <summary>
            /// Third inner element.
            /// </summary>
            public SqlExpr Right { get { return right.Value; } set { right.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Right value can't be null."), this); } }
            /// <summary>
            /// Gets a builder for <see cref="Right"/>.
            /// </summary>
            /// <param name="factory">Factory of desired element.</param>
            /// <returns>Builder for <see cref="Right"/>.</returns>
            /// <typeparam name="TNode">The type of <see cref="Right"/> element.</typeparam>
            /// <typeparam name="TBuilder">The associated builder type for <typeparamref name="TNode"/>.</typeparam>
            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SqlExpr
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                // Works the same way as GetLeftBuilder, but for the right member.
                return GetBuilder(factory, ref right);
            }
            /// <summary>
            /// Builds the AST from the specified builder.
            /// </summary>
            /// <param name="builder">A builder to be built.</param>
            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: SqlExpr
            {
                // The cast lets builders of any SqlExpr subtype be stored in the right member.
                right.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }
            /// <summary>
            /// Gets a <see cref="MemberProxy{V}">proxy</see> for <see cref="Right"/>.
            /// This allows for indirect access to the member, bypassing C# accessibility constraints.
            /// </summary>
            /// <returns>The proxy instance for <see cref="Right"/>.</returns>
            public MemberProxy<SqlExpr> GetRightSlot()
            {
                // Returns a proxy that reads and writes the right field through a ref.
                return CreateMemberProxy(this, static builder => ref builder.right);
            }

            /// <summary>
            /// Creates the node instance from this builder.
            /// </summary>
            protected override TdNotEq BuildImpl()
            {
                // When editing an existing node, the build goes through Origin.Copy so the copy is
                // tracked with CopyTrackerToken. A pending notBuilder is built and its result also
                // written back into not.
                if (Origin != null)
                {
                    return Origin.Copy(
                        /*Left:*/left.GetValue(),
                        not: notBuilder != null ? not = notBuilder.Build() : not,
                        alias: alias,
                        right: /*Right:*/right.GetValue(),
                        trackerTokenSource: CopyTrackerToken
                    );
                }
                // A fresh node goes through TdEmit.NotEq, which also receives the builder's
                // comments.
                try
                {
                    return TdEmit.Instance.NotEq(
                        /*Left:*/left.GetValue(),
                        /*Not:*/notBuilder != null ? not = notBuilder.Build() : not,
                        /*Right:*/right.GetValue(),
                        /*Alias:*/alias,
                        comments: Comments
                    );
                }
                catch (ArgumentNullException ex)
                {
                    // Converts a null-member failure from TdEmit into the builder's missing-member
                    // exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }


        #endregion
    }
}
