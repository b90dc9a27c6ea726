/*
 * Represents a default-value clause made of an optional NOT keyword, an optional NULL keyword, a
 * keyword-or-operator choice and an expression, and exposes that expression as a parameter default
 * value. Nodes come from three places: the internal constructors validate members before storing
 * them, the serializer rebuilds them through the unvalidated filler constructor, and the nested
 * Builder either copies an origin node or asks OraEmit for a new one. GetSlot and SlotCount show
 * the four members to generic tree code in a fixed order that the serializer mirrors. Because
 * every member is readonly, Copy and Replace return new nodes and never change this one.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;


namespace Miberia.Ora.Sql.Ast
{
    public class OraPlDefaultExprAssign : OraCompound,
        ISqlParameterDefaultValue
    {
        public readonly Option<SqlKeyword> Not;
        public readonly Option<SqlKeyword> Null;
        public readonly Choice<SqlKeyword, SqlOperator> AssingOrDefault;
        public readonly SqlExpr Expression;
        public const string NodeName = "PlDefaultExprAssign";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723780362522L;

        /// <summary>
        /// Satisfies ISqlParameterDefaultValue by returning Expression itself; nothing is evaluated
        /// here.
        /// </summary>
        public Miberia.AnsiSql.AST.SqlExpr GetExpressionValue() { return this.Expression; }

        /// <summary>
        /// Throws ArgumentNullException naming the first missing required member, checking
        /// AssingOrDefault before Expression. Otherwise it returns true, so it can stand as a
        /// condition inside a constructor initializer. Not and Null are optional and are not
        /// checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<SqlKeyword, SqlOperator> assingOrDefault, SqlExpr expression)
        {
            string missingMember = assingOrDefault.Value is null ? "AssingOrDefault" : expression is null ? "Expression" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "OraPlDefaultExprAssign must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        internal OraPlDefaultExprAssign(Option<SqlKeyword> @not, Option<SqlKeyword> @null, Choice<SqlKeyword, SqlOperator> assingOrDefault, SqlExpr expression) : this(MemberValidation(assingOrDefault, expression) ? @not : default, @null, assingOrDefault, expression, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraPlDefaultExprAssign(Option<SqlKeyword> @not, Option<SqlKeyword> @null, Choice<SqlKeyword, SqlOperator> assingOrDefault, SqlExpr expression, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(assingOrDefault, expression) ? @not : default, @null, assingOrDefault, expression) { }

        /// <summary>
        /// Stores members with no null check and is used by the serializer, so deserialized nodes
        /// skip validation. The int argument only keeps this signature apart from the validating
        /// internal constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlDefaultExprAssign(Option<SqlKeyword> @not, Option<SqlKeyword> @null, Choice<SqlKeyword, SqlOperator> assingOrDefault, SqlExpr expression, int __filler) : base(0)
        {
            Not = @not;
            Null = @null;
            AssingOrDefault = assingOrDefault;
            Expression = expression;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlDefaultExprAssign(ref LocationInfo locationInfo, Option<SqlKeyword> @not, Option<SqlKeyword> @null, Choice<SqlKeyword, SqlOperator> assingOrDefault, SqlExpr expression) : base(ref locationInfo, false)
        {
            Not = @not;
            Null = @null;
            AssingOrDefault = assingOrDefault;
            Expression = expression;
        }

        /// <summary>
        /// The error-node constructors below leave every member at its default, so Expression may
        /// be null and the options empty. The variant taking only a location passes isError as
        /// true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlDefaultExprAssign(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlDefaultExprAssign(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlDefaultExprAssign(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlDefaultExprAssign(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.PlDefaultExprAssign; }
        }

        /// <summary>
        /// Maps index 0 to Not, 1 to Null, 2 to AssingOrDefault and 3 to Expression. This order
        /// must stay in step with SlotCount, which reports 4, and any index outside 0..3 throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return Not.Fill(ref slot);
                case 1:
                    return Null.Fill(ref slot);
                case 2:
                    return AssingOrDefault.Fill(ref slot);
                case 3:
                    return slot.Fill((ICompound)Expression);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        /// <summary>
        /// Created on first access and cached in the static field, so later reads return the same
        /// NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlDefaultExprAssign, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public OraPlDefaultExprAssign Copy(bool? @not = null, bool? @null = null, Choice<SqlKeyword, SqlOperator> assingOrDefault = default, SqlExpr expression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Option<SqlKeyword> notOption = @not.HasValue
                ? (@not.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Not : (Option<SqlKeyword>)Option.Empty)
                : Not;
            Option<SqlKeyword> nullOption = @null.HasValue
                ? (@null.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Null : (Option<SqlKeyword>)Option.Empty)
                : Null;
            OraPlDefaultExprAssign result = OraEmit.Instance.CreatePlDefaultExprAssign(notOption, nullOption, assingOrDefault.Kind == 0 ? AssingOrDefault : assingOrDefault, expression ?? Expression);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePlDefaultExprAssign(ctx.Apply<SqlKeyword>(Not), ctx.Apply<SqlKeyword>(Null), ctx.Apply<SqlKeyword, SqlOperator>(AssingOrDefault), ctx.Apply<SqlExpr>(Expression));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlDefaultExprAssign, Builder>
        {
            protected override OraPlDefaultExprAssign CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlDefaultExprAssign(ref location);
            }

            protected override OraPlDefaultExprAssign CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlDefaultExprAssign(text);
            }

            public override Builder CreateBuilder(OraPlDefaultExprAssign node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraPlDefaultExprAssign>
        {
            public override long Key
            {
                get { return OraPlDefaultExprAssign.uniqueKey; }
            }

            /// <summary>
            /// Writes members in the order Not, Null, AssingOrDefault, Expression. CreateObject
            /// reads them back in exactly this order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(OraPlDefaultExprAssign node, SerializerContext ctx)
            {
                node.Not.Serialize(ctx);
                node.Null.Serialize(ctx);
                node.AssingOrDefault.Serialize(ctx);
                ctx.Write<SqlExpr>(node.Expression);
            }

            /// <summary>
            /// Goes through the filler constructor, so a deserialized node never passes
            /// MemberValidation.
            /// </summary>
            protected override OraPlDefaultExprAssign CreateObject(SerializerContext ctx)
            {
                return new OraPlDefaultExprAssign(Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Choice<SqlKeyword, SqlOperator>.Read(ctx), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlDefaultExprAssign>
        {
            /// <summary>
            /// Null means no choice was made, which Copy treats as keeping the origin's keyword;
            /// true and false are passed on as set.
            /// </summary>
            private bool? @not;
            private bool? @null;
            private Choice<SqlKeyword, SqlOperator> assingOrDefault;
            private ChoiceBuilder<SqlKeyword, SqlOperator> assingOrDefaultBuilder;
            private BaseBuilder.Member<SqlExpr> expression;

            /// <summary>
            /// An origin that has a NOT or NULL keyword sets the matching flag to true. A missing
            /// keyword leaves the flag null rather than false, and Copy then keeps the origin's
            /// empty option.
            /// </summary>
            public Builder(OraPlDefaultExprAssign origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.Not.HasValue)
                    {
                        @not = true;
                    }
                    if (origin.Null.HasValue)
                    {
                        @null = true;
                    }
                    assingOrDefault = origin.AssingOrDefault;
                    expression.Value = origin.Expression;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.PlDefaultExprAssign; }
            }

            public bool? Not
            {
                get { return @not; }
                set
                {
                    @not = value;
                    SetModified();
                }
            }

            public bool? Null
            {
                get { return @null; }
                set
                {
                    @null = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Created lazily from the current choice and kept until AssingOrDefault is set again.
            /// While it exists, BuildImpl builds the choice from it instead of reading the plain
            /// field.
            /// </summary>
            public ChoiceBuilder<SqlKeyword, SqlOperator> AssingOrDefaultBuilder
            {
                get { return assingOrDefaultBuilder ?? (assingOrDefaultBuilder = CreateChoiceBuilder<SqlKeyword, SqlOperator>(assingOrDefault)); }
            }

            public Choice<SqlKeyword, SqlOperator> AssingOrDefault
            {
                get { return assingOrDefault; }
                // Only a builder without an origin rejects a choice with a null value. With an
                // origin, Copy keeps the origin's choice when the given one has Kind 0. Setting a
                // value drops any pending choice builder, so it can't override the new value at
                // build time.
                set
                {
                    if (Origin is null && value.Value is null)
                    {
                        throw new ArgumentNullException("value", "AssingOrDefault value can't be null.");
                    }
                    assingOrDefault = value;
                    SetModified();
                    assingOrDefaultBuilder = null;
                }
            }

            public SqlExpr Expression
            {
                get { return expression.Value; }
                // Null is rejected here whether or not an origin is present.
                set { expression.SetValue(value ?? throw new ArgumentNullException("value", "Expression value can't be null."), this); }
            }

            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expression);
            }

            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                expression.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            /// <summary>
            /// The proxy reaches the field through a ref-returning lambda, so it works on this
            /// builder's own expression member.
            /// </summary>
            public MemberProxy<SqlExpr> GetExpressionSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.expression);
            }

            /// <summary>
            /// With an origin, the node is rebuilt through Copy, so every member the builder left
            /// unchanged comes from the origin. Without an origin, OraEmit creates the node from
            /// the collected values and Comments. In both paths a pending choice builder is built
            /// first and its result stored back into assingOrDefault. An ArgumentNullException for
            /// a missing member becomes the builder's missing-member exception.
            /// </summary>
            protected override OraPlDefaultExprAssign BuildImpl()
            {
                if (Origin is not null)
                {
                    OraPlDefaultExprAssign origin = Origin;
                    bool? notValue = @not;
                    bool? nullValue = @null;
                    Choice<SqlKeyword, SqlOperator> choice = assingOrDefaultBuilder is not null
                        ? (assingOrDefault = assingOrDefaultBuilder.Build())
                        : assingOrDefault;
                    return origin.Copy(notValue, nullValue, choice, expression.GetValue(), CopyTrackerToken);
                }
                try
                {
                    OraEmit emit = OraEmit.Instance;
                    Choice<SqlKeyword, SqlOperator> choice = assingOrDefaultBuilder is not null
                        ? (assingOrDefault = assingOrDefaultBuilder.Build())
                        : assingOrDefault;
                    return emit.PlDefaultExprAssign(choice, expression.GetValue(), @not, @null, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
