/*
 * Represents a parsed Scala do-while loop as an immutable syntax-tree node with seven children in
 * source order: the do keyword, the body expression, a separator, the while keyword, the
 * parentheses and the condition. The internal constructors check that no child is null before a
 * protected constructor assigns the fields, while the error, raw-text and atom constructors leave
 * the children unset. GetSlot exposes the children by index, and Copy and Replace rebuild the node
 * through the shared SclEmit emitter. An exported serializer round-trips the node, and a nested
 * Builder edits it while keeping only the body, the separator kind and the condition.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclDoExpr1 : SclExpr1
    {
        /// <summary>
        /// Each child is readonly and is set only by an assigning constructor, so on error nodes
        /// every child stays null.
        /// </summary>
        public readonly SclKeyword Do;
        public readonly SclExpr Expr;
        public readonly SclSemi Semi;
        public readonly SclKeyword While;
        public readonly SclPunctuator Lpar;
        public readonly SclExpr ConditionExpr;
        public readonly SclPunctuator Rpar;
        public const string NodeName = "DoExpr1";

        /// <summary>
        /// Cached factory instance, created on the first read of the Factory property and then
        /// reused.
        /// </summary>
        private static Factory113 factory;
        /// <summary>
        /// Fixed key returned by the serializer's Key property, tying serialized data to this node
        /// type.
        /// </summary>
        private const long uniqueKey = 637679770074308697L;

        [ExcludeFromCodeCoverage]
        internal SclDoExpr1(SclKeyword @do, SclExpr expr, SclSemi semi, SclKeyword @while, SclPunctuator lpar, SclExpr conditionExpr, SclPunctuator rpar)
            : this(MemberValidation(@do, expr, semi, @while, lpar, conditionExpr, rpar) ? @do : null, expr, semi, @while, lpar, conditionExpr, rpar, 0)
        {
        }

        /// <summary>
        /// Checks the children in declaration order and throws ArgumentNullException naming the
        /// first null one. For example, with both Semi and Rpar null, the reported parameter name
        /// is "Semi".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclKeyword @do, SclExpr expr, SclSemi semi, SclKeyword @while, SclPunctuator lpar, SclExpr conditionExpr, SclPunctuator rpar)
        {
            var pn =
                    @do == null ? "Do" :
                    expr == null ? "Expr" :
                    semi == null ? "Semi" :
                    @while == null ? "While" :
                    lpar == null ? "Lpar" :
                    conditionExpr == null ? "ConditionExpr" :
                    rpar == null ? "Rpar" :
                    null;
            if (pn != null)
            {
                throw new ArgumentNullException(pn, "SclDoExpr1 must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigning constructor without a location; the trailing __filler int only separates this
        /// signature from the validating one and is ignored. The serializer calls this constructor
        /// directly, which bypasses MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclDoExpr1(SclKeyword @do, SclExpr expr, SclSemi semi, SclKeyword @while, SclPunctuator lpar, SclExpr conditionExpr, SclPunctuator rpar, int __filler) :
            base(0)
        {
            Do = @do;
            Expr = expr;
            Semi = semi;
            While = @while;
            Lpar = lpar;
            ConditionExpr = conditionExpr;
            Rpar = rpar;
        }

        /// <summary>
        /// Applies the same validation as the first constructor, but the node also receives the
        /// caller's source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclDoExpr1(SclKeyword @do, SclExpr expr, SclSemi semi, SclKeyword @while, SclPunctuator lpar, SclExpr conditionExpr, SclPunctuator rpar, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(@do, expr, semi, @while, lpar, conditionExpr, rpar) ? @do : null, expr, semi, @while, lpar, conditionExpr, rpar)
        {
        }

        /// <summary>
        /// Assigns the children after the base constructor records the location with isError set to
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclDoExpr1(ref LocationInfo locationInfo, SclKeyword @do, SclExpr expr, SclSemi semi, SclKeyword @while, SclPunctuator lpar, SclExpr conditionExpr, SclPunctuator rpar) :
            base(ref locationInfo, false)
        {
            Do = @do;
            Expr = expr;
            Semi = semi;
            While = @while;
            Lpar = lpar;
            ConditionExpr = conditionExpr;
            Rpar = rpar;
        }

        /// <summary>
        /// Base construction with an explicit error flag; no children are assigned here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclDoExpr1(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, as produced by the factory's CreateErrorNode(text); its
        /// children remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclDoExpr1(Sequence<PlainAtom> text) :
            base(text)
        {
        }

        /// <summary>
        /// Error node at a given location, as produced by the factory's CreateErrorNode(location).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclDoExpr1(ref LocationInfo locationInfo) :
            base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclDoExpr1(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.DoExpr1;

        /// <summary>
        /// Exposes the children by position in source order, with index 0 for Do and 6 for Rpar;
        /// any index outside 0..6 throws. The case order must stay aligned with SlotCount, with
        /// Replace and with the serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Do);
                case 1: return slot.Fill(Expr);
                case 2: return slot.Fill(Semi);
                case 3: return slot.Fill(While);
                case 4: return slot.Fill(Lpar);
                case 5: return slot.Fill(ConditionExpr);
                case 6: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 7;

        /// <summary>
        /// Hides the base Factory with one typed for this node and its Builder; the instance is
        /// created lazily on first access.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SclDoExpr1, Builder> Factory
        {
            get { return factory ?? (factory = new Factory113()); }
        }

        /// <summary>
        /// Returns a new node in which each null argument keeps this node's own child, and Do,
        /// While, Lpar and Rpar are always reused. A semi argument is a kind rather than a token,
        /// so when one is given a fresh separator token is emitted for it instead of reusing Semi.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclDoExpr1 Copy(
                        SclExpr expr = null,
                        Semi? semi = null,
                        SclExpr conditionExpr = null,
                        ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SclEmit.Instance.CreateDoExpr1(
                                Do,
                                expr ?? Expr,
                                semi == null ? Semi : SclEmit.Instance.Semi(semi.Value),
                                While,
                                Lpar,
                                conditionExpr ?? ConditionExpr,
                                Rpar);
            // Passes the optional tracker source along so the relation between this node and its
            // copy can be recorded.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Builds the replacement node by passing every child through the replacer context, in
        /// constructor order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateDoExpr1(
                            ctx.Apply(Do),
                            ctx.Apply(Expr),
                            ctx.Apply(Semi),
                            ctx.Apply(While),
                            ctx.Apply(Lpar),
                            ctx.Apply(ConditionExpr),
                            ctx.Apply(Rpar));
        }

        /// <summary>
        /// Supplies the error-node and builder hooks that the generic factory uses for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class Factory113 : Factory<SclDoExpr1, Builder>
        {
            protected override SclDoExpr1 CreateErrorNode(ref LocationInfo location)
            {
                return new SclDoExpr1(ref location);
            }

            protected override SclDoExpr1 CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclDoExpr1(text);
            }

            public override Builder CreateBuilder(SclDoExpr1 node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization layer can discover
        /// it; Key links the stream to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclDoExpr1>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the seven children in slot order. CreateObject reads them back in the same
            /// order, so the two lists must change together.
            /// </summary>
            protected override void WriteChildren(SclDoExpr1 node, SerializerContext ctx)
            {
                ctx.Write(node.Do);
                ctx.Write(node.Expr);
                ctx.Write(node.Semi);
                ctx.Write(node.While);
                ctx.Write(node.Lpar);
                ctx.Write(node.ConditionExpr);
                ctx.Write(node.Rpar);
            }

            protected override SclDoExpr1 CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so a stream containing null children yields
                // a node here without throwing.
                return new SclDoExpr1(
                            (SclKeyword)ctx.Read(),
                            (SclExpr)ctx.Read(),
                            (SclSemi)ctx.Read(),
                            (SclKeyword)ctx.Read(),
                            (SclPunctuator)ctx.Read(),
                            (SclExpr)ctx.Read(),
                            (SclPunctuator)ctx.Read(),
                            0);
            }
        }

        /// <summary>
        /// Mutable editor for the node that stores only the body, the separator kind and the
        /// condition. The keywords and parentheses come from the origin or from the emitter when
        /// BuildImpl runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclDoExpr1>
        {
            Member<SclExpr> expr;
            Semi semi;
            Member<SclExpr> conditionExpr;

            /// <summary>
            /// With an origin, the builder starts from that node's values, and the separator is
            /// reduced to its kind by casting Semi.Kind. Without an origin, every member starts
            /// empty.
            /// </summary>
            public Builder(SclDoExpr1 origin = null) :
                base(origin)
            {
                if (origin != null)
                {
                    expr.Value = origin.Expr;
                    semi = (Semi)origin.Semi.Kind;
                    conditionExpr.Value = origin.ConditionExpr;
                }
            }

            public override int TypeId
            {
                get { return SclConstants.DoExpr1; }
            }

            public SclExpr Expr
            {
                get { return expr.Value; }
                set
                {
                    // Null is rejected, so a built node always has a body.
                    expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the body, created through the given factory and working
            /// on the expr member by reference.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SclExpr
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SclExpr, TNode, TBuilder>(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclExpr
            {
                expr.SetBuilder(builder, this);
            }

            public MemberProxy<SclExpr> GetExprSlot()
            {
                return CreateMemberProxy(this, v => ref v.expr);
            }

            public Semi Semi
            {
                get { return semi; }
                // Any Semi kind is accepted here; SetModified marks the builder as edited.
                set
                {
                    var origin = Origin;
                    semi = value;
                    SetModified();
                }
            }

            public SclExpr ConditionExpr
            {
                get { return conditionExpr.Value; }
                set
                {
                    conditionExpr.SetValue(value ?? throw new ArgumentNullException("value", "ConditionExpr value can't be null."), this);
                }
            }

            public TBuilder GetConditionExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SclExpr
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SclExpr, TNode, TBuilder>(factory, ref conditionExpr);
            }

            public void SetConditionExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclExpr
            {
                conditionExpr.SetBuilder(builder, this);
            }

            public MemberProxy<SclExpr> GetConditionExprSlot()
            {
                return CreateMemberProxy(this, v => ref v.conditionExpr);
            }
            /// <summary>
            /// With an origin, builds through Copy; because semi is always passed as a value, the
            /// result always gets a newly emitted separator of that kind, while Do, While and the
            /// parentheses come from the origin. Without an origin, the emitter creates the whole
            /// node from the body, the separator, the condition and Comments.
            /// </summary>
            protected override SclDoExpr1 BuildImpl()
            {
                var origin = Origin;

                if (origin != null)
                {
                    return origin.Copy(
                                        expr.GetValue(),
                                        semi,
                                        conditionExpr.GetValue(),
                                        CopyTrackerToken);
                }
                try
                {
                    return SclEmit.Instance.DoExpr1(
                                            expr.GetValue(),
                                            semi,
                                            conditionExpr.GetValue(),
                                            Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null member surfaces from the emitter as an ArgumentNullException, which
                    // is turned into the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
