/*
 * Defines the syntax-tree node for a match expression, made of a left operand, a keyword and a
 * pattern held as immutable fields. The validating constructors reject any null member, GetSlot
 * exposes the three children in source order, and Copy and Replace build new nodes through
 * DsBasicExprEmit instead of changing this one. The Serializer writes and reads the children in
 * that same fixed order. The Builder edits only the two expressions, each set either as a value or
 * through a child builder, and on build either copies an existing node or asks DsBasicExprEmit for
 * a new one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.Ds.DsBasicExpr.AST {
    public class DsBasicExprMatchExpr : DsBasicExprExpression {
        public readonly DsBasicExprExpression Left;
        public readonly DsBasicExprKeyword MatchKeyword;
        public readonly DsBasicExprExpression Pattern;
        public const string NodeName = "MatchExpr";

        [ExcludeFromCodeCoverage]
        internal DsBasicExprMatchExpr(DsBasicExprExpression left, DsBasicExprKeyword matchKeyword, DsBasicExprExpression pattern)
          : this(MemberValidation(left, matchKeyword, pattern) ? left : null, matchKeyword, pattern, 0) {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(DsBasicExprExpression left, DsBasicExprKeyword matchKeyword, DsBasicExprExpression pattern) {
            // Members are checked in slot order and the first null one is named; for example, a
            // non-null left with a null keyword and a null pattern reports MatchKeyword.
            string memberName = left is null ? "Left"
           : matchKeyword is null ? "MatchKeyword"
           : pattern is null ? "Pattern"
            : null;
            if (memberName is not null) {
                throw new ArgumentNullException(memberName, $"{nameof(DsBasicExprMatchExpr)} must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected DsBasicExprMatchExpr(DsBasicExprExpression left, DsBasicExprKeyword matchKeyword, DsBasicExprExpression pattern, int __filler)
          : base(0) {
            this.Left = left;
            this.MatchKeyword = matchKeyword;
            this.Pattern = pattern;
        }

        [ExcludeFromCodeCoverage]
        internal DsBasicExprMatchExpr(DsBasicExprExpression left, DsBasicExprKeyword matchKeyword, DsBasicExprExpression pattern, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, matchKeyword, pattern) ? left : null, matchKeyword, pattern) {
        }

        [ExcludeFromCodeCoverage]
        protected DsBasicExprMatchExpr(ref LocationInfo locationInfo, DsBasicExprExpression left, DsBasicExprKeyword matchKeyword, DsBasicExprExpression pattern)
          : base(ref locationInfo, false) {
            this.Left = left;
            this.MatchKeyword = matchKeyword;
            this.Pattern = pattern;
        }

        [ExcludeFromCodeCoverage]
        protected DsBasicExprMatchExpr(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) {
        }

        [ExcludeFromCodeCoverage]
        protected internal DsBasicExprMatchExpr(Sequence<PlainAtom> text)
          : base(text) {
        }

        [ExcludeFromCodeCoverage]
        protected internal DsBasicExprMatchExpr(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected DsBasicExprMatchExpr(PlainAtom node)
          : base(node) {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return DsBasicExprConstants.MatchExpr; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // The index order matches source order and the serializer's write order, and SlotCount
            // must equal the number of cases handled here.
            return (index) switch {
                0 => slot.Fill(this.Left),
                1 => slot.Fill(this.MatchKeyword),
                2 => slot.Fill(this.Pattern),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        private static Factory<DsBasicExprMatchExpr, Builder> factory;

        [ExcludeFromCodeCoverage]
        public static Factory<DsBasicExprMatchExpr, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public DsBasicExprMatchExpr Copy(DsBasicExprExpression left = null, DsBasicExprExpression pattern = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // Only the two expressions can be swapped, null keeps the current one, and
            // MatchKeyword is always carried over; for example, Copy(pattern: p) keeps Left and
            // the keyword and replaces only Pattern.
            var result = DsBasicExprEmit.Instance.CreateMatchExpr(left ?? Left, MatchKeyword, pattern ?? Pattern);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Unlike Copy, the replacer may also substitute the keyword, since every child passes
            // through ctx.Apply.
            return DsBasicExprEmit.Instance.CreateMatchExpr(ctx.Apply<DsBasicExprExpression>(Left), ctx.Apply<DsBasicExprKeyword>(MatchKeyword), ctx.Apply<DsBasicExprExpression>(Pattern));
        }

        private const long uniqueKey = 639276723401995109L;

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<DsBasicExprMatchExpr> {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(DsBasicExprMatchExpr node, SerializerContext ctx) {
                ctx.Write(node.Left);
                ctx.Write(node.MatchKeyword);
                ctx.Write(node.Pattern);
            }
            protected override DsBasicExprMatchExpr CreateObject(SerializerContext ctx) {
                // C# evaluates arguments left to right, so the three reads run in the order
                // WriteChildren wrote them; the filler constructor means nulls read back are not
                // rejected.
                return new DsBasicExprMatchExpr((DsBasicExprExpression)ctx.Read(), (DsBasicExprKeyword)ctx.Read(), (DsBasicExprExpression)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DsBasicExprMatchExpr, Builder> {
            protected override DsBasicExprMatchExpr CreateErrorNode(ref LocationInfo location) {
                return new DsBasicExprMatchExpr(ref location);
            }

            protected override DsBasicExprMatchExpr CreateErrorNode(Sequence<PlainAtom> text) {
                return new DsBasicExprMatchExpr(text);
            }

            public override Builder CreateBuilder(DsBasicExprMatchExpr node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DsBasicExprMatchExpr> {
            /// <summary>
            /// These members are passed by ref in the helpers below, so those helpers act on the
            /// fields themselves.
            /// </summary>
            private Member<DsBasicExprExpression> left;
            private Member<DsBasicExprExpression> pattern;
            public Builder(DsBasicExprMatchExpr origin = null)
              : base(origin) {
                // Starting from an existing node preloads both expressions, so members left
                // untouched survive the Copy in BuildImpl.
                if (origin is not null) {
                    this.left.Value = origin.Left;
                    this.pattern.Value = origin.Pattern;
                }
            }
            public override int TypeId { get { return DsBasicExprConstants.MatchExpr; } }

            public DsBasicExprExpression Left {
                get { return this.left.Value; }
                // Null is always refused here, whether or not the builder has an Origin.
                set { this.left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this); }
            }

            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DsBasicExprExpression where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                // Gets a child builder for Left through the factory and stores it in the left
                // member, which is passed by ref so the field itself is updated.
                return ((IBaseBuilder)this).GetBuilder<DsBasicExprExpression, TNode, TBuilder>(factory, ref this.left);
            }

            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DsBasicExprExpression {
                this.left.SetBuilder(builder, this);
            }

            public MemberProxy<DsBasicExprExpression> GetLeftSlot() {
                // The static lambda returns a ref to the field, so the proxy reads and writes the
                // member in place without capturing this builder.
                return CreateMemberProxy<Builder, DsBasicExprExpression>(this, static builder => ref builder.left);
            }

            /// <summary>
            /// The Pattern helpers mirror the Left ones, acting on the pattern member.
            /// </summary>
            public DsBasicExprExpression Pattern {
                get { return this.pattern.Value; }
                set { this.pattern.SetValue(value ?? throw new ArgumentNullException("value", "Pattern value can't be null."), this); }
            }

            public TBuilder GetPatternBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DsBasicExprExpression where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((IBaseBuilder)this).GetBuilder<DsBasicExprExpression, TNode, TBuilder>(factory, ref this.pattern);
            }

            public void SetPatternBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DsBasicExprExpression {
                this.pattern.SetBuilder(builder, this);
            }

            public MemberProxy<DsBasicExprExpression> GetPatternSlot() {
                return CreateMemberProxy<Builder, DsBasicExprExpression>(this, static builder => ref builder.pattern);
            }

            protected override DsBasicExprMatchExpr BuildImpl() {
                if (this.Origin is not null) {
                    // With an Origin, the edited expressions go through Copy, which keeps the
                    // origin's keyword and tracks the copy with CopyTrackerToken.
                    return this.Origin.Copy(left.GetValue(), pattern.GetValue(), CopyTrackerToken);
                }
                else {
                    try {
                        // Without an Origin, only the two expressions and the collected comments
                        // are passed, with no keyword; an ArgumentNullException from
                        // DsBasicExprEmit becomes the framework's missing-member error.
                        return DsBasicExprEmit.Instance.MatchExpr(left.GetValue(), pattern.GetValue(), this.Comments);
                    } catch (ArgumentNullException e) {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
