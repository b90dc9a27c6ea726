/*
 * Defines the syntax-tree node for a parenthesised expression: an opening punctuator, an inner
 * expression and a closing punctuator, stored as immutable fields. The validating constructors
 * reject null members, GetSlot lists the children left to right, and Copy and Replace produce new
 * nodes through DsBasicExprEmit. The nested Serializer persists the three children in that order.
 * The Builder edits only the inner expression; Copy keeps the original parentheses, and a fresh
 * build passes DsBasicExprEmit just the expression and the comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.Ds.DsBasicExpr.AST {
    public class DsBasicExprNestedExpr : DsBasicExprExpression {
        public readonly DsBasicExprPunctuator Lpar;
        public readonly DsBasicExprExpression Expr;
        public readonly DsBasicExprPunctuator Rpar;
        public const string NodeName = "NestedExpr";

        [ExcludeFromCodeCoverage]
        internal DsBasicExprNestedExpr(DsBasicExprPunctuator lpar, DsBasicExprExpression expr, DsBasicExprPunctuator rpar)
          : this(MemberValidation(lpar, expr, rpar) ? lpar : null, expr, rpar, 0) {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(DsBasicExprPunctuator lpar, DsBasicExprExpression expr, DsBasicExprPunctuator rpar) {
            // Members are checked left to right and the first null one is named; for example, a
            // missing inner expression with both parentheses present reports Expr.
            string memberName = lpar is null ? "Lpar"
           : expr is null ? "Expr"
           : rpar is null ? "Rpar"
            : null;
            if (memberName is not null) {
                throw new ArgumentNullException(memberName, $"{nameof(DsBasicExprNestedExpr)} must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected DsBasicExprNestedExpr(DsBasicExprPunctuator lpar, DsBasicExprExpression expr, DsBasicExprPunctuator rpar, int __filler)
          : base(0) {
            this.Lpar = lpar;
            this.Expr = expr;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal DsBasicExprNestedExpr(DsBasicExprPunctuator lpar, DsBasicExprExpression expr, DsBasicExprPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, expr, rpar) ? lpar : null, expr, rpar) {
        }

        [ExcludeFromCodeCoverage]
        protected DsBasicExprNestedExpr(ref LocationInfo locationInfo, DsBasicExprPunctuator lpar, DsBasicExprExpression expr, DsBasicExprPunctuator rpar)
          : base(ref locationInfo, false) {
            this.Lpar = lpar;
            this.Expr = expr;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected DsBasicExprNestedExpr(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) {
        }

        [ExcludeFromCodeCoverage]
        protected internal DsBasicExprNestedExpr(Sequence<PlainAtom> text)
          : base(text) {
        }

        [ExcludeFromCodeCoverage]
        protected internal DsBasicExprNestedExpr(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected DsBasicExprNestedExpr(PlainAtom node)
          : base(node) {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return DsBasicExprConstants.NestedExpr; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Indexes follow source order, matching WriteChildren, and SlotCount must equal the
            // number of cases handled here.
            return (index) switch {
                0 => slot.Fill(this.Lpar),
                1 => slot.Fill(this.Expr),
                2 => slot.Fill(this.Rpar),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        private static Factory<DsBasicExprNestedExpr, Builder> factory;

        [ExcludeFromCodeCoverage]
        public static Factory<DsBasicExprNestedExpr, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public DsBasicExprNestedExpr Copy(DsBasicExprExpression expr = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // Only the inner expression can change, null keeps Expr, and both punctuators are
            // reused; for example, Copy(e) gives the same parentheses around e.
            var result = DsBasicExprEmit.Instance.CreateNestedExpr(Lpar, expr ?? Expr, Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // The replacer may also substitute either parenthesis, since all three children pass
            // through ctx.Apply.
            return DsBasicExprEmit.Instance.CreateNestedExpr(ctx.Apply<DsBasicExprPunctuator>(Lpar), ctx.Apply<DsBasicExprExpression>(Expr), ctx.Apply<DsBasicExprPunctuator>(Rpar));
        }

        private const long uniqueKey = 639276723401996958L;

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<DsBasicExprNestedExpr> {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(DsBasicExprNestedExpr node, SerializerContext ctx) {
                ctx.Write(node.Lpar);
                ctx.Write(node.Expr);
                ctx.Write(node.Rpar);
            }
            protected override DsBasicExprNestedExpr CreateObject(SerializerContext ctx) {
                // Arguments are evaluated left to right, so the reads follow the write order of
                // WriteChildren.
                return new DsBasicExprNestedExpr((DsBasicExprPunctuator)ctx.Read(), (DsBasicExprExpression)ctx.Read(), (DsBasicExprPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DsBasicExprNestedExpr, Builder> {
            protected override DsBasicExprNestedExpr CreateErrorNode(ref LocationInfo location) {
                return new DsBasicExprNestedExpr(ref location);
            }

            protected override DsBasicExprNestedExpr CreateErrorNode(Sequence<PlainAtom> text) {
                return new DsBasicExprNestedExpr(text);
            }

            public override Builder CreateBuilder(DsBasicExprNestedExpr node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DsBasicExprNestedExpr> {
            /// <summary>
            /// This member is passed by ref in the helpers below, so they update the field itself.
            /// </summary>
            private Member<DsBasicExprExpression> expr;
            public Builder(DsBasicExprNestedExpr origin = null)
              : base(origin) {
                if (origin is not null) {
                    // Preloads the inner expression, so a build with no edits copies the origin's
                    // Expr.
                    this.expr.Value = origin.Expr;
                }
            }
            public override int TypeId { get { return DsBasicExprConstants.NestedExpr; } }

            public DsBasicExprExpression Expr {
                get { return this.expr.Value; }
                // Null is rejected whether or not the builder has an Origin.
                set { this.expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DsBasicExprExpression where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                // Gets a child builder for the inner expression through the factory and stores it
                // in the expr member through the ref.
                return ((IBaseBuilder)this).GetBuilder<DsBasicExprExpression, TNode, TBuilder>(factory, ref this.expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DsBasicExprExpression {
                this.expr.SetBuilder(builder, this);
            }

            public MemberProxy<DsBasicExprExpression> GetExprSlot() {
                // The static lambda returns a ref to the field, so the proxy works on the member
                // in place without capturing this builder.
                return CreateMemberProxy<Builder, DsBasicExprExpression>(this, static builder => ref builder.expr);
            }

            protected override DsBasicExprNestedExpr BuildImpl() {
                if (this.Origin is not null) {
                    // With an Origin, Copy keeps the origin's parentheses and records the copy
                    // through CopyTrackerToken.
                    return this.Origin.Copy(expr.GetValue(), CopyTrackerToken);
                }
                else {
                    try {
                        // A fresh node gets only the expression and the comments; an
                        // ArgumentNullException from DsBasicExprEmit becomes the framework's
                        // missing-member error.
                        return DsBasicExprEmit.Instance.NestedExpr(expr.GetValue(), this.Comments);
                    } catch (ArgumentNullException e) {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
