/*
 * Represents a quantified LIKE expression as an immutable syntax node: a left expression, an
 * optional NOT, the LIKE operator, a quantifier alias, a right expression and an optional escape
 * specifier. The internal constructors check the four required members through MemberValidation
 * and then hand off to protected constructors, which store Alias themselves and pass everything
 * else to the base class. GetSlot, Serializer, Replace and the Builder all walk the children in
 * the same six-position order, so any new member must be added to each of them. New instances come
 * only from BQEmit.Instance, through Copy, Replace or Builder.BuildImpl.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.Testbed.Contracts;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.BQ.Sql.Ast
{
    /*<Grammar>
    BQLikeQuantifiedNonNot : LikeQuantified
        [Category("Operator")]
        LikeQuantified = Left Operator:LikeToken Alias Right EscapeSpecifier?

    BQLikeQuantifiedNot : LikeQuantified
        [NotCategory("Operator")]
        [Category("Operator")]
        [JunctionGrammar("{NodeName}: {Left} {Not} {Operator} {Alias} {Right} {EscapeSpecifier}", "{NodeName}: {Left} {Operator} {Alias} {Right} {EscapeSpecifier}")]
        LikeQuantified = Left NotWrapper:NotRule Operator:LikeToken Alias Right EscapeSpecifier?
    </Grammar>*/
    [Category("Operator")]
    public partial class BQLikeQuantified : SqlLikeExpression, IBQAst, IDynamicGrammarElement
    {
        /// <summary>
        /// Renders as "LIKE " followed by the alias's own grammar element, so an alias that renders
        /// as X yields "LIKE X"; the NOT keyword and the operands are not part of this text.
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            var quantifier = Alias.GetGrammarElement(elementsContext);
            return "LIKE " + quantifier;
        }


        /// <summary>
        /// The quantifier comes only from Alias, so two nodes that differ only in Alias report
        /// different quantifiers.
        /// </summary>
        public override LikeQuantifier GetQuantifier()
        {
            return Alias.GetLikeQuantifier();
        }
    }

    [ExcludeFromCodeCoverage]
    public partial class BQLikeQuantified
    {
        public const string NodeName = "LikeQuantified";

        /// <summary>
        /// The After attribute places Alias right after Operator, matching slot index 3 in GetSlot
        /// and the write order in Serializer.
        /// </summary>
        [After("Operator")]
        public readonly SqlQuantifierAlias Alias;

        #region Constructors

        /// <summary>
        /// The conditional in the chained call runs MemberValidation before the protected
        /// constructor body, so a null required member throws ArgumentNullException instead of
        /// producing a half-built node. Its false branch is never reached, because MemberValidation
        /// either returns true or throws. Not and EscapeSpecifier are Options and are not checked.
        /// </summary>
        internal BQLikeQuantified(
            SqlExpr left,
            Option<SqlNotKeywordBase> not,
            SqlOperator @operator,
            SqlQuantifierAlias alias,
            SqlExpr right,
            Option<SqlEscapeSpecifier> escapeSpecifier)
            : this(
            MemberValidation(left, @operator, alias, right)
                ? left
                : default(SqlExpr),
            not,
            @operator,
            alias,
            right,
            escapeSpecifier,
            0)
        {

        }

        /// <summary>
        /// Checks Left, Operator, Alias and Right in that order and reports only the first null one
        /// as the parameter name. For example, if both Alias and Right are null, the exception
        /// names "Alias".
        /// </summary>
        static bool MemberValidation(
            SqlExpr left,
            SqlOperator @operator,
            SqlQuantifierAlias alias,
            SqlExpr right)
        {
            string nullableProperty = left == null
                ? "Left"
                : @operator == null
                    ? "Operator"
                    : alias == null
                        ? "Alias"
                        : right == null
                            ? "Right"
                            : default(string);


            if (nullableProperty != null)
            {
                throw new ArgumentNullException(nullableProperty, $"BQLikeQuantified must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused __filler parameter only gives this constructor a signature distinct from the
        /// internal one. It is called without MemberValidation, as Serializer.CreateObject does
        /// when rebuilding from stored data.
        /// </summary>
        protected BQLikeQuantified(
            SqlExpr left,
            Option<SqlNotKeywordBase> not,
            SqlOperator @operator,
            SqlQuantifierAlias alias,
            SqlExpr right,
            Option<SqlEscapeSpecifier> escapeSpecifier,
            int __filler)
            : base(left, not, @operator, right, escapeSpecifier, 0)
        {
            // Reads the static InitToken so its initializer, which takes
            // BQLanguageServices.InitToken, has run before any instance exists. Every constructor
            // repeats this line.
            _ = InitToken;
            // Alias is assigned here because the base constructor has no parameter for it.
            Alias = alias;
        }

        /// <summary>
        /// Same validation as the constructor above, but it also carries source location
        /// information by reference into the protected constructor.
        /// </summary>
        internal BQLikeQuantified(
            SqlExpr left,
            Option<SqlNotKeywordBase> not,
            SqlOperator @operator,
            SqlQuantifierAlias alias,
            SqlExpr right,
            Option<SqlEscapeSpecifier> escapeSpecifier,
            ref LocationInfo locationInfo)
            : this(
            ref locationInfo,
            MemberValidation(left, @operator, alias, right)
                ? left
                : default(SqlExpr),
            not,
            @operator,
            alias,
            right,
            escapeSpecifier)
        {

        }

        protected BQLikeQuantified(
            ref LocationInfo locationInfo,
            SqlExpr left,
            Option<SqlNotKeywordBase> not,
            SqlOperator @operator,
            SqlQuantifierAlias alias,
            SqlExpr right,
            Option<SqlEscapeSpecifier> escapeSpecifier)
            : base(ref locationInfo, left, not, @operator, right, escapeSpecifier)
        {
            _ = InitToken;
            Alias = alias;
        }

        /// <summary>
        /// Builds an error node with no members, so Alias stays null.
        /// </summary>
        protected BQLikeQuantified(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text; no children are set, including Alias.
        /// </summary>
        protected internal BQLikeQuantified(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always marks the node as an error, passing true for isError.
        /// </summary>
        protected internal BQLikeQuantified(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        protected BQLikeQuantified(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion

        /// <summary>
        /// The same constant is returned by Builder.TypeId, which ties the builder to this node
        /// type.
        /// </summary>
        protected override int AstType => BQConstants.LikeQuantified;

        /// <summary>
        /// Fixed child order 0 through 5, kept in step with SlotCount and the serializer. The
        /// Option members Not and EscapeSpecifier fill the slot themselves, so an absent NOT or
        /// escape still occupies its index. Any index outside 0 to 5 throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Left);
                case 1: return Not.Fill(ref slot);
                case 2: return slot.Fill(Operator);
                case 3: return slot.Fill(Alias);
                case 4: return slot.Fill(Right);
                case 5: return EscapeSpecifier.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 6;

        /// <summary>
        /// Created on first access and cached in the static factory field.
        /// </summary>
        public static Factory<BQLikeQuantified, Builder> Factory => factory
            ?? (factory = new NodeFactory());

        #region Copy with replacements

        /// <summary>
        /// Only the operands change; passing null for the other members makes Copy keep the current
        /// Not, Alias and escape specifier.
        /// </summary>
        protected override SqlCalculationOperation CopyCalculationOperation(
            SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, null, null, right, null, trackerTokenSource);
        }

        protected override SqlBinaryOperation CopyBinaryOperation(
            SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, null, null, right, null, trackerTokenSource);
        }

        /// <summary>
        /// A null argument means "keep the current value", so a null Not or escapeSpecifier cannot
        /// clear an existing one; pass an empty Option value for that. Operator is never replaced
        /// here. The new node comes from BQEmit.Instance.CreateLikeQuantified, and TrackCopy then
        /// links it to trackerTokenSource.
        /// </summary>
        public BQLikeQuantified Copy(
            SqlExpr left = null,
            Option<SqlNotKeywordBase>? not = null,
            SqlQuantifierAlias alias = null,
            SqlExpr right = null,
            Option<SqlEscapeSpecifier>? escapeSpecifier = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            BQLikeQuantified result = BQEmit.Instance.CreateLikeQuantified(
                left ?? Left,
                not.HasValue ? not.Value : Not,
                Operator,
                alias == null ? Alias : alias,
                right ?? Right,
                escapeSpecifier.HasValue ? escapeSpecifier.Value : EscapeSpecifier);

            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Unlike Copy, this runs every child through the replacer context, Operator included, and
        /// rebuilds the node from the results.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return BQEmit.Instance.CreateLikeQuantified(
                left: ctx.Apply(Left),
                not: ctx.Apply(Not),
                like: ctx.Apply(Operator),
                alias: ctx.Apply(Alias),
                right: ctx.Apply(Right),
                escapeSpecifier: ctx.Apply(EscapeSpecifier)
            );
        }
        #endregion

        public override LanguageServices Services => BQLanguageServices.Instance;

        #region Node factory class

        /// <summary>
        /// Supplies error nodes through the location and text constructors, and builders seeded
        /// from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<BQLikeQuantified, Builder>
        {
            protected override BQLikeQuantified CreateErrorNode(ref LocationInfo location)
            {
                return new BQLikeQuantified(ref location);
            }

            protected override BQLikeQuantified CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new BQLikeQuantified(text);
            }
            public override Builder CreateBuilder(BQLikeQuantified node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region CompoundSerializer class

        /// <summary>
        /// Exported through MEF as a serializer delegate. The Key returns the fixed uniqueKey,
        /// which identifies this node type in serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQLikeQuantified>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(BQLikeQuantified node, SerializerContext ctx)
            {
                // Written in the order CreateObject reads them back.
                ctx.Write(node.Left);
                node.Not.Serialize(ctx);
                ctx.Write(node.Operator);
                ctx.Write(node.Alias);
                ctx.Write(node.Right);
                node.EscapeSpecifier.Serialize(ctx);
            }

            /// <summary>
            /// Reads children in exactly the order WriteChildren wrote them and uses the __filler
            /// constructor, so MemberValidation is not run on deserialized data.
            /// </summary>
            protected override BQLikeQuantified CreateObject(SerializerContext ctx)
            {
                return new BQLikeQuantified(
                    left: (SqlExpr)ctx.Read(),
                    not: Option<SqlNotKeywordBase>.Read(ctx),
                    @operator: (SqlOperator)ctx.Read(),
                    alias: (SqlQuantifierAlias)ctx.Read(),
                    right: (SqlExpr)ctx.Read(),
                    escapeSpecifier: Option<SqlEscapeSpecifier>.Read(ctx),
                    __filler: 0);
            }
        }
        #endregion

        #region Builder class
        /// <summary>
        /// Mutable counterpart of the node. Left, Not, Right and EscapeSpecifier are Member slots
        /// that can hold either a finished value or a nested builder, while Alias is a plain field
        /// without builder support.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<BQLikeQuantified>
        {
            BaseBuilder.Member<SqlExpr> left;
            BaseBuilder.Member<SqlNotKeywordBase> not;
            SqlQuantifierAlias alias;
            BaseBuilder.Member<SqlExpr> right;
            BaseBuilder.Member<SqlEscapeSpecifier> escapeSpecifier;

            /// <summary>
            /// When seeded from an existing node, the Option members are copied only if present, so
            /// an absent NOT or escape stays empty in the builder.
            /// </summary>
            public Builder(BQLikeQuantified origin = null) : base(origin)
            {
                if (origin != null)
                {
                    left.Value = origin.Left;
                    if (origin.Not.HasValue)
                    {
                        not.Value = origin.Not.Value;
                    }
                    alias = origin.Alias;
                    right.Value = origin.Right;
                    if (origin.EscapeSpecifier.HasValue)
                    {
                        escapeSpecifier.Value = origin.EscapeSpecifier.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return BQConstants.LikeQuantified; }
            }

            public SqlExpr Left
            {
                get { return left.Value; }
                set
                {
                    // Left must not be null; a nested builder can be attached through
                    // SetLeftBuilder instead.
                    left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
                }
            }
            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref left);
            }

            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                left.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetLeftSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.left);
            }

            public SqlNotKeywordBase Not
            {
                get { return not.Value; }
                set
                {
                    // Unlike Left and Right, no null check is made here, because NOT is optional.
                    not.SetValue(value, this);
                }
            }
            public TBuilder GetNotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlNotKeywordBase
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref not);
            }

            public void SetNotBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNotKeywordBase
            {
                not.SetBuilder(builder, this);
            }

            public MemberProxy<SqlNotKeywordBase> GetNotSlot()
            {
                return CreateMemberProxy<Builder, SqlNotKeywordBase>(this, builder => ref builder.not);
            }

            public SqlQuantifierAlias Alias
            {
                get
                {
                    return alias;
                }
                set
                {
                    // A null Alias is rejected only when there is no Origin. With an Origin,
                    // BuildImpl goes through Copy, which treats a null alias as "keep
                    // Origin.Alias".
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "Alias value can't be null.");
                    alias = value;
                    SetModified();
                }
            }
            public SqlExpr Right
            {
                get { return right.Value; }
                set
                {
                    right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this);
                }
            }
            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref right);
            }

            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                right.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetRightSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.right);
            }

            public SqlEscapeSpecifier EscapeSpecifier
            {
                get { return escapeSpecifier.Value; }
                set
                {
                    // No null check, because the escape specifier is optional.
                    escapeSpecifier.SetValue(value, this);
                }
            }
            public TBuilder GetEscapeSpecifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlEscapeSpecifier
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref escapeSpecifier);
            }

            public void SetEscapeSpecifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlEscapeSpecifier
            {
                escapeSpecifier.SetBuilder(builder, this);
            }

            public MemberProxy<SqlEscapeSpecifier> GetEscapeSpecifierSlot()
            {
                return CreateMemberProxy<Builder, SqlEscapeSpecifier>(this, builder => ref builder.escapeSpecifier);
            }


            /// <summary>
            /// With an Origin, the node is rebuilt through Copy so unchanged members are kept and
            /// the copy is tracked. Without one, it is built from scratch through
            /// BQEmit.Instance.LikeQuantified.
            /// </summary>
            protected override BQLikeQuantified BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        left: left.GetValue(),
                        not: Option.New<SqlNotKeywordBase>(not.Builder?.Build() ?? not.Value),
                        alias: alias,
                        right: right.GetValue(),
                        escapeSpecifier: Option.New<SqlEscapeSpecifier>(escapeSpecifier.Builder?.Build() ?? escapeSpecifier.Value),
                        trackerTokenSource: CopyTrackerToken);

                // No operator is passed on this path. An ArgumentNullException from the emitter is
                // turned into the builder's missing-member exception.
                try
                {
                    return BQEmit.Instance.LikeQuantified(
                        left: left.GetValue(),
                        alias: alias,
                        right: right.GetValue(),
                        not: not.Builder?.Build() ?? not.Value,
                        escapeSpecifier: escapeSpecifier.Builder?.Build() ?? escapeSpecifier.Value,
                        comments: Comments);
                        
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion

        private static readonly Nil InitToken = BQLanguageServices.InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type in serialized output; changing it would stop earlier
        /// serialized data from matching this serializer.
        /// </summary>
        private const long uniqueKey = 639276723730177005L;
    }

}
