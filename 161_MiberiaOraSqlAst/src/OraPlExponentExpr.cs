/*
 * Holds an immutable syntax-tree node for a binary expression: two required operand expressions
 * around a required operator. Both validating constructors null-check all three members before
 * storing them. The serializer rebuilds nodes through an overload that skips that check. Copy,
 * Replace and the nested Builder produce new nodes through OraEmit. Copy and the Builder can
 * change only the two operands, and a Builder operand is assigned either as an expression or as a
 * child builder.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraPlExponentExpr : SqlExpr, IOraAst
    {
        /// <summary>
        /// All three members are required. Copy and the Builder offer no way to set Exponent; only
        /// Replace passes it through the replacer context.
        /// </summary>
        public readonly SqlExpr FirstExpr;
        public readonly OraOperator Exponent;
        public readonly SqlExpr SecondExpr;
        public const string NodeName = "PlExponentExpr";

        /// <summary>
        /// Set once by the static constructor from OraLanguageServices.InitToken and read by every
        /// instance constructor.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Returned by the nested Serializer as its Key.
        /// </summary>
        private const long uniqueKey = 639276723780376441L;

        protected override Precedence Precedence => Precedence.Primary;

        [ExcludeFromCodeCoverage]
        internal OraPlExponentExpr(SqlExpr firstExpr, OraOperator exponent, SqlExpr secondExpr) : this(MemberValidation(firstExpr, exponent, secondExpr) ? firstExpr : null, exponent, secondExpr, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr firstExpr, OraOperator exponent, SqlExpr secondExpr)
        {
            // Reports only the first null in the order FirstExpr, Exponent, SecondExpr. For
            // example, if both Exponent and SecondExpr are null, the exception names "Exponent".
            var __g__ = firstExpr == null ? "FirstExpr" : exponent == null ? "Exponent" : secondExpr == null ? "SecondExpr" : null;
            if (__g__ != null)
            {
                throw new System.ArgumentNullException(__g__, "OraPlExponentExpr must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlExponentExpr(SqlExpr firstExpr, OraOperator exponent, SqlExpr secondExpr, int __filler) : base(0)
        {
            _ = InitToken;
            FirstExpr = firstExpr;
            Exponent = exponent;
            SecondExpr = secondExpr;
        }

        [ExcludeFromCodeCoverage]
        internal OraPlExponentExpr(SqlExpr firstExpr, OraOperator exponent, SqlExpr secondExpr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(firstExpr, exponent, secondExpr) ? firstExpr : null, exponent, secondExpr) { }

        [ExcludeFromCodeCoverage]
        protected OraPlExponentExpr(ref LocationInfo locationInfo, SqlExpr firstExpr, OraOperator exponent, SqlExpr secondExpr) : base(ref locationInfo, false)
        {
            _ = InitToken;
            FirstExpr = firstExpr;
            Exponent = exponent;
            SecondExpr = secondExpr;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlExponentExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlExponentExpr(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlExponentExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlExponentExpr(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PlExponentExpr;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    {
                        return slot.Fill(FirstExpr);
                    }

                case 1:
                    {
                        return slot.Fill(Exponent);
                    }

                case 2:
                    {
                        return slot.Fill(SecondExpr);
                    }

                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<OraPlExponentExpr, OraPlExponentExpr.Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public OraPlExponentExpr Copy(SqlExpr firstExpr = null, SqlExpr secondExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __r__ = OraEmit.Instance.CreatePlExponentExpr(firstExpr ?? FirstExpr, Exponent, secondExpr ?? SecondExpr);
            this.TrackCopy(__r__, trackerTokenSource);
            return __r__;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePlExponentExpr(ctx.Apply(FirstExpr), ctx.Apply(Exponent), ctx.Apply(SecondExpr));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        static OraPlExponentExpr()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlExponentExpr, OraPlExponentExpr.Builder>
        {
            protected override OraPlExponentExpr CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlExponentExpr(ref location);
            }

            protected override OraPlExponentExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlExponentExpr(text);
            }

            public override OraPlExponentExpr.Builder CreateBuilder(OraPlExponentExpr node)
            {
                return new OraPlExponentExpr.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlExponentExpr>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraPlExponentExpr node, SerializerContext ctx)
            {
                ctx.Write<SqlExpr>(node.FirstExpr);
                ctx.Write<OraOperator>(node.Exponent);
                ctx.Write<SqlExpr>(node.SecondExpr);
            }

            protected override OraPlExponentExpr CreateObject(SerializerContext ctx)
            {
                return new OraPlExponentExpr((SqlExpr)ctx.Read(), (OraOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlExponentExpr>
        {
            /// <summary>
            /// Each Member can be given an expression through its property setter or a child
            /// builder through the SetFirstExprBuilder and SetSecondExprBuilder methods.
            /// </summary>
            private Member<SqlExpr> firstExpr;
            private Member<SqlExpr> secondExpr;

            /// <summary>
            /// Copies the origin's operands as values; the origin's operator is kept later by Copy
            /// in BuildImpl.
            /// </summary>
            public Builder(OraPlExponentExpr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.firstExpr.Value = origin.FirstExpr;
                    this.secondExpr.Value = origin.SecondExpr;
                }
            }

            public override int TypeId => OraConstants.PlExponentExpr;


            public SqlExpr FirstExpr
            {
                get
                {
                    return this.firstExpr.Value;
                }
                set
                {
                    // Null is refused even when the builder has an origin.
                    this.firstExpr.SetValue(value ?? throw new ArgumentNullException("value", "FirstExpr value can't be null."), this);
                }
            }

            /// <summary>
            /// Obtains a builder of the requested type for the first operand through GetBuilder,
            /// passing the field by ref so the result is tied to this member.
            /// </summary>
            public TBuilder GetFirstExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref firstExpr);
            }

            public void SetFirstExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.firstExpr.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a MemberProxy over the firstExpr field, reached through a ref-returning
            /// lambda on this builder.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SqlExpr> GetFirstExprSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, b => ref b.firstExpr);
            }

            public SqlExpr SecondExpr
            {
                get
                {
                    return this.secondExpr.Value;
                }
                set
                {
                    this.secondExpr.SetValue(value ?? throw new ArgumentNullException("value", "SecondExpr value can't be null."), this);
                }
            }

            /// <summary>
            /// Mirrors GetFirstExprBuilder for the second operand.
            /// </summary>
            public TBuilder GetSecondExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref secondExpr);
            }

            public void SetSecondExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.secondExpr.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlExpr> GetSecondExprSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, b => ref b.secondExpr);
            }

            protected override OraPlExponentExpr BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(firstExpr.GetValue(), secondExpr.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.PlExponentExpr(firstExpr.GetValue(), secondExpr.GetValue(), this.Comments);
                }
                catch (ArgumentNullException missingMember)
                {
                    throw this.GetMissingMemberException(missingMember);
                }
            }
        }
    }
}
