/*
 * Defines two SQL syntax tree node types and an abstract base. Each node keeps its children in
 * readonly fields and comes with validating and unvalidated constructors, error-node constructors,
 * slot access by index, copying, replacement, serialization and a mutable Builder. A node is made
 * by SqlEmit.Instance, by Copy, by Replace, by a Builder's BuildImpl, or by a Serializer reading
 * children back in the order it wrote them. GetSlot, WriteChildren and CreateObject all walk the
 * children in declaration order, so the three must change together. SqlQualifiedNameExpr adds name
 * rendering that recurses into its left and right parts, joined by its dot token or by a plain
 * dot.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Node with six children in a fixed order: a keyword, an opening punctuator, one required
    /// expression, an optional keyword, an optional expression and a closing punctuator. Precedence
    /// reports it as unary.
    /// </summary>
    public class SqlPositionExpression : SqlExpr
    {
        public readonly SqlKeyword Position;
        public readonly SqlPunctuator Lpar;
        public readonly SqlExpr Expr1;
        /// <summary>
        /// Optional children are Option values rather than null fields, and GetSlot and the
        /// Serializer hand them to the Option itself.
        /// </summary>
        public readonly Option<SqlKeyword> Using;
        public readonly Option<SqlExpr> CharLenghtUnit;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "PositionExpression";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key; each node type's serializer here has its own constant.
        /// </summary>
        private const long uniqueKey = 639276723485784497L;

        protected internal override Precedence Precedence => Precedence.Unary;

        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so it throws before any field
        /// is assigned. It returns true, so position is passed through unchanged to the unvalidated
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlPositionExpression(SqlKeyword position, SqlPunctuator lpar, SqlExpr expr1, Option<SqlKeyword> @using, Option<SqlExpr> charLenghtUnit, SqlPunctuator rpar)
            : this(MemberValidation(position, lpar, expr1, rpar) ? position : null, lpar, expr1, @using, charLenghtUnit, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword position, SqlPunctuator lpar, SqlExpr expr1, SqlPunctuator rpar)
        {
            // Checks Position, Lpar, Expr1 and Rpar in that order and names only the first null
            // one. For example, a non-null Position with null Lpar and null Rpar throws with
            // parameter name Lpar. Using and CharLenghtUnit are optional and are not checked.
            string missing = position is null ? "Position" : lpar is null ? "Lpar" : expr1 is null ? "Expr1" : rpar is null ? "Rpar" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "SqlPositionExpression must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated constructor; the unused int only separates its signature from the validating
        /// one. The Serializer calls it with 0, so nodes read back skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlPositionExpression(SqlKeyword position, SqlPunctuator lpar, SqlExpr expr1, Option<SqlKeyword> @using, Option<SqlExpr> charLenghtUnit, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            Position = position;
            Lpar = lpar;
            Expr1 = expr1;
            Using = @using;
            CharLenghtUnit = charLenghtUnit;
            Rpar = rpar;
        }

        /// <summary>
        /// Same validation as the constructor above, but keeps the caller's LocationInfo and passes
        /// isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlPositionExpression(SqlKeyword position, SqlPunctuator lpar, SqlExpr expr1, Option<SqlKeyword> @using, Option<SqlExpr> charLenghtUnit, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(position, lpar, expr1, rpar) ? position : null, lpar, expr1, @using, charLenghtUnit, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlPositionExpression(ref LocationInfo locationInfo, SqlKeyword position, SqlPunctuator lpar, SqlExpr expr1, Option<SqlKeyword> @using, Option<SqlExpr> charLenghtUnit, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            Position = position;
            Lpar = lpar;
            Expr1 = expr1;
            Using = @using;
            CharLenghtUnit = charLenghtUnit;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected SqlPositionExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlPositionExpression(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor: it passes isError true and leaves every child field unset.
        /// NodeFactory.CreateErrorNode uses it for the LocationInfo case.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlPositionExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlPositionExpression(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.PositionExpression;

        /// <summary>
        /// Maps indexes 0 to 5 onto the children in declaration order, matching SlotCount 6, and
        /// the two optional children fill the slot through Option.Fill. Any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Position);
                case 1:
                    return slot.Fill((Atom)Lpar);
                case 2:
                    return slot.Fill((ICompound)Expr1);
                case 3:
                    return Using.Fill(ref slot);
                case 4:
                    return CharLenghtUnit.Fill(ref slot);
                case 5:
                    return slot.Fill((Atom)Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        /// <summary>
        /// Created on first access and then cached in the static factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlPositionExpression, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public SqlPositionExpression Copy(SqlExpr expr1 = null, bool? @using = null, Option<SqlExpr>? charLenghtUnit = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Option<SqlKeyword> usingKeyword = @using.HasValue
                ? (@using.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Using : Option.Empty)
                : Using;
            SqlPositionExpression copy = SqlEmit.Instance.CreatePositionExpression(Position, Lpar, expr1 ?? Expr1, usingKeyword, charLenghtUnit ?? CharLenghtUnit, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the context over every child, the optional ones included, and builds a new node
            // from the results through SqlEmit. The readonly fields of this node stay as they
            // were.
            return SqlEmit.Instance.CreatePositionExpression(ctx.Apply<SqlKeyword>(Position), ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<SqlExpr>(Expr1), ctx.Apply<SqlKeyword>(Using), ctx.Apply<SqlExpr>(CharLenghtUnit), ctx.Apply<SqlPunctuator>(Rpar));
        }

        /// <summary>
        /// Supplies error nodes and builders to the generic Factory; the LocationInfo path uses the
        /// constructor that passes isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlPositionExpression, Builder>
        {
            protected override SqlPositionExpression CreateErrorNode(ref LocationInfo location)
            {
                return new SqlPositionExpression(ref location);
            }

            protected override SqlPositionExpression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlPositionExpression(text);
            }

            public override Builder CreateBuilder(SqlPositionExpression node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that a composition container can
        /// discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlPositionExpression>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the six children in slot order, and the optional ones serialize themselves.
            /// CreateObject must read them back in exactly this order.
            /// </summary>
            protected override void WriteChildren(SqlPositionExpression node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Position);
                ctx.Write<SqlPunctuator>(node.Lpar);
                ctx.Write<SqlExpr>(node.Expr1);
                node.Using.Serialize(ctx);
                node.CharLenghtUnit.Serialize(ctx);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            protected override SqlPositionExpression CreateObject(SerializerContext ctx)
            {
                // Reads the children back in the order WriteChildren wrote them; the trailing 0
                // selects the constructor that skips MemberValidation.
                return new SqlPositionExpression((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlExpr>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable staging for a new node. It holds only the parts a caller may change, each as a
        /// value or as a nested builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlPositionExpression>
        {
            private BaseBuilder.Member<SqlExpr> expr1;
            /// <summary>
            /// Null means the USING choice is not set. When building from an origin, Copy then
            /// keeps the origin's Using.
            /// </summary>
            private bool? @using;
            private BaseBuilder.Member<SqlExpr> charLenghtUnit;

            public Builder(SqlPositionExpression origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    expr1.Value = origin.Expr1;
                    // Only a present USING keyword is recorded, as true. An origin without one
                    // leaves the flag null rather than false.
                    if (origin.Using.HasValue)
                    {
                        @using = origin.Using.HasValue;
                    }
                    if (origin.CharLenghtUnit.HasValue)
                    {
                        charLenghtUnit.Value = origin.CharLenghtUnit.Value;
                    }
                }
            }

            public override int TypeId => SqlConstants.PositionExpression;

            public SqlExpr Expr1
            {
                get => expr1.Value;
                // Rejects null because Expr1 is a required child.
                set => expr1.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr1 value can't be null."), this);
            }

            public TBuilder GetExpr1Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr1);
            }

            public void SetExpr1Builder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                expr1.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetExpr1Slot()
            {
                // Member is held by value in the field, so the lambda returns it by ref. That lets
                // the proxy work on the builder's own expr1 rather than a copy.
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.expr1);
            }

            public bool? Using
            {
                get => @using;
                set
                {
                    @using = value;
                    // Using is a plain field rather than a Member, so SetModified is called here
                    // directly.
                    SetModified();
                }
            }

            public SqlExpr CharLenghtUnit
            {
                get => charLenghtUnit.Value;
                // No null check, because the unit is optional.
                set => charLenghtUnit.SetValue(value, this);
            }

            public TBuilder GetCharLenghtUnitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref charLenghtUnit);
            }

            public void SetCharLenghtUnitBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                charLenghtUnit.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetCharLenghtUnitSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.charLenghtUnit);
            }

            protected override SqlPositionExpression BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(expr1.GetValue(), @using, Option.New<SqlExpr>(((IBuilder<SqlExpr>)charLenghtUnit.Builder)?.Build() ?? charLenghtUnit.Value), CopyTrackerToken);
                }
                // Without an origin, SqlEmit assembles the node from these parts and Comments. An
                // ArgumentNullException raised here becomes the base builder's missing-member
                // exception; the origin path above is not wrapped this way.
                try
                {
                    return SqlEmit.Instance.PositionExpression(expr1.GetValue(), @using, ((IBuilder<SqlExpr>)charLenghtUnit.Builder)?.Build() ?? charLenghtUnit.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Node for a dot-qualified name: two name children around an operator token. It follows the
    /// same construction, slot, copy and serialization pattern as the node above and adds name
    /// rendering and part access.
    /// </summary>
    [Category("Operator", true, false)]
    [GrammarElement("FIELD ACCESS", true, false)]
    public class SqlQualifiedNameExpr : SqlQualifiedNameExprBase
    {
        public readonly SqlExprName Left;
        public readonly SqlOperator Dot;
        public readonly SqlExprName Right;
        public const string NodeName = "QualifiedNameExpr";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723485786670L;

        /// <summary>
        /// Without the Simple flag, only Right is rendered, with Simple added when Qualified is
        /// set. With Simple and Qualified, Left and Right are joined by the separator, recursing
        /// with the same format; with Simple alone, only Right is rendered. For example, Left
        /// rendering "s" and Right rendering "t" under Simple, Qualified and OverrideSeparator give
        /// "s.t".
        /// </summary>
        public override string GetName(NameFormat format)
        {
            if((format & NameFormat.Simple) == 0)
            {
                return Right.GetName(
                    (format & NameFormat.Qualified) != 0 ? format | NameFormat.Simple : format);
            }
            else
            {
                // OverrideSeparator forces a plain dot in place of the text of this node's own Dot
                // token.
                var dot = (format & NameFormat.OverrideSeparator) != 0 ? "." : Dot.Text;
                if((format & NameFormat.Qualified) != 0)
                {
                    return Left.GetName(format) + dot + Right.GetName(format);
                }
                else
                {
                    return Right.GetName(format);
                }
            }
        }

        /// <summary>
        /// Yields Left's names first and then Right's simple name. For example, Left yielding s and
        /// t and Right named c give s, t, c.
        /// </summary>
        public override IEnumerable<string> Names
        {
            get
            {
                foreach(var name in Left.Names) yield return name;
                yield return Right.GetName(NameFormat.Simple);
            }
        }

        public override ISqlName GetLeftPart()
        {
            return this.Left;
        }

        public override ISqlName GetRightPart()
        {
            return this.Right;
        }

        /// <summary>
        /// Validating constructor: it checks Left, Dot and Right in that order before any field is
        /// set, and it throws naming the first null one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlQualifiedNameExpr(SqlExprName left, SqlOperator dot, SqlExprName right)
            : this(MemberValidation(left, dot, right) ? left : null, dot, right, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExprName left, SqlOperator dot, SqlExprName right)
        {
            string missing = left is null ? "Left" : dot is null ? "Dot" : right is null ? "Right" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "SqlQualifiedNameExpr must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated constructor; the Serializer reaches it by passing 0 as the filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlQualifiedNameExpr(SqlExprName left, SqlOperator dot, SqlExprName right, int __filler) : base(0)
        {
            Left = left;
            Dot = dot;
            Right = right;
        }

        [ExcludeFromCodeCoverage]
        internal SqlQualifiedNameExpr(SqlExprName left, SqlOperator dot, SqlExprName right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, dot, right) ? left : null, dot, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlQualifiedNameExpr(ref LocationInfo locationInfo, SqlExprName left, SqlOperator dot, SqlExprName right)
            : base(ref locationInfo, false)
        {
            Left = left;
            Dot = dot;
            Right = right;
        }

        [ExcludeFromCodeCoverage]
        protected SqlQualifiedNameExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlQualifiedNameExpr(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlQualifiedNameExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlQualifiedNameExpr(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.QualifiedNameExpr;

        /// <summary>
        /// Slots 0 to 2 are Left, Dot and Right, matching SlotCount 3; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((ICompound)Left);
                case 1:
                    return slot.Fill((Atom)Dot);
                case 2:
                    return slot.Fill((ICompound)Right);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlQualifiedNameExpr, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Null arguments keep the current parts, and Dot is reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlQualifiedNameExpr Copy(SqlExprName left = null, SqlExprName right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlQualifiedNameExpr copy = SqlEmit.Instance.CreateQualifiedNameExpr(left ?? Left, Dot, right ?? Right);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to all three children and builds a new node from the results.
            return SqlEmit.Instance.CreateQualifiedNameExpr(ctx.Apply<SqlExprName>(Left), ctx.Apply<SqlOperator>(Dot), ctx.Apply<SqlExprName>(Right));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlQualifiedNameExpr, Builder>
        {
            protected override SqlQualifiedNameExpr CreateErrorNode(ref LocationInfo location)
            {
                return new SqlQualifiedNameExpr(ref location);
            }

            protected override SqlQualifiedNameExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlQualifiedNameExpr(text);
            }

            public override Builder CreateBuilder(SqlQualifiedNameExpr node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlQualifiedNameExpr>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// This write order must match CreateObject and GetSlot.
            /// </summary>
            protected override void WriteChildren(SqlQualifiedNameExpr node, SerializerContext ctx)
            {
                ctx.Write<SqlExprName>(node.Left);
                ctx.Write<SqlOperator>(node.Dot);
                ctx.Write<SqlExprName>(node.Right);
            }

            protected override SqlQualifiedNameExpr CreateObject(SerializerContext ctx)
            {
                return new SqlQualifiedNameExpr((SqlExprName)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExprName)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlQualifiedNameExpr>
        {
            /// <summary>
            /// The builder keeps no Dot member. With an origin, Copy supplies the origin's Dot.
            /// </summary>
            private BaseBuilder.Member<SqlExprName> left;
            private BaseBuilder.Member<SqlExprName> right;

            /// <summary>
            /// An origin fills both parts, so parts the caller does not change are carried into the
            /// copy.
            /// </summary>
            public Builder(SqlQualifiedNameExpr origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    left.Value = origin.Left;
                    right.Value = origin.Right;
                }
            }

            public override int TypeId => SqlConstants.QualifiedNameExpr;

            public SqlExprName Left
            {
                get => left.Value;
                // Rejects null because Left is a required child.
                set => left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this);
            }

            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExprName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExprName, TNode, TBuilder>(factory, ref left);
            }

            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExprName
            {
                left.SetBuilder((IAstBuilder<SqlExprName>)builder, this);
            }

            public MemberProxy<SqlExprName> GetLeftSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlExprName>(this, builder => ref builder.left);
            }

            public SqlExprName Right
            {
                get => right.Value;
                // Rejects null because Right is a required child.
                set => right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this);
            }

            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExprName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExprName, TNode, TBuilder>(factory, ref right);
            }

            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExprName
            {
                right.SetBuilder((IAstBuilder<SqlExprName>)builder, this);
            }

            public MemberProxy<SqlExprName> GetRightSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlExprName>(this, builder => ref builder.right);
            }

            /// <summary>
            /// The origin path copies and keeps the origin's Dot. Otherwise SqlEmit builds from the
            /// two parts and Comments, and an ArgumentNullException becomes the missing-member
            /// exception.
            /// </summary>
            protected override SqlQualifiedNameExpr BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.QualifiedNameExpr(left.GetValue(), right.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Abstract base with no children of its own. Its constructors only forward to SqlCompound, and
    /// the one taking only LocationInfo passes isError true.
    /// </summary>
    public abstract class SqlRowValueExpression : SqlCompound
    {
        public const string NodeName = "RowValueExpression";

        /// <summary>
        /// The int is ignored; it gives unvalidated derived constructors a distinct overload to
        /// chain to with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlRowValueExpression(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlRowValueExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlRowValueExpression(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlRowValueExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlRowValueExpression(PlainAtom node) : base(node)
        {
        }
    }
}
