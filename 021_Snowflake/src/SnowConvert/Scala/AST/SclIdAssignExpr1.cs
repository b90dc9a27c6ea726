/*
 * Represents a Scala assignment of an expression to an identifier, optionally preceded by a dotted
 * simple expression, as an immutable syntax-tree node with four slots. The internal constructors
 * check that the identifier, the operator and the expression are non-null before a protected
 * constructor assigns them; the Option prefix is not checked. GetSlot and Replace walk the
 * children in source order, while Copy and the nested Builder rebuild nodes through the shared
 * SclEmit emitter. An exported serializer round-trips the node, with the prefix written through
 * its Option.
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
    public class SclIdAssignExpr1 : SclExpr1
    {
        /// <summary>
        /// Optional prefix before Id; it may be empty and is not checked by MemberValidation.
        /// </summary>
        public readonly Option<SclSimpleExprDot> SimpleExpr;
        public readonly SclIdent Id;
        public readonly SclOperator Assign;
        public readonly SclExpr Expr;
        public const string NodeName = "IdAssignExpr1";
        /// <summary>
        /// Overrides the base empty-string result with the text of the assigned identifier.
        /// </summary>
        public override string GetId()
        {
            return Id.Text;
        }


        private static Factory114 factory;
        private const long uniqueKey = 637648329587038716L;

        /// <summary>
        /// Throws for the first null among Id, Assign and Expr, in that order. For example, with
        /// Assign and Expr both null, the reported name is "Assign".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclIdent id, SclOperator assign, SclExpr expr)
        {
            var pn =
                    id == null ? "Id" :
                    assign == null ? "Assign" :
                    expr == null ? "Expr" :
                    null;
            if (pn != null)
            {
                throw new ArgumentNullException(pn, "SclIdAssignExpr1 must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigning constructor in which __filler only distinguishes the signature. The serializer
        /// calls it directly, so deserialization bypasses validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclIdAssignExpr1(Option<SclSimpleExprDot> simpleExpr, SclIdent id, SclOperator assign, SclExpr expr, int __filler) :
            base(0)
        {
            SimpleExpr = simpleExpr;
            Id = id;
            Assign = assign;
            Expr = expr;
        }

        /// <summary>
        /// Validates before chaining; MemberValidation throws or returns true, so id is always
        /// passed through and default is never used.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclIdAssignExpr1(Option<SclSimpleExprDot> simpleExpr, SclIdent id, SclOperator assign, SclExpr expr)
            : this(simpleExpr, MemberValidation(id, assign, expr) ? id : default, assign, expr, 0)
        {
        }

        /// <summary>
        /// Same as the constructor above, but the node also records the caller's source location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SclIdAssignExpr1(Option<SclSimpleExprDot> simpleExpr, SclIdent id, SclOperator assign, SclExpr expr, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, simpleExpr, MemberValidation(id, assign, expr) ? id : default, assign, expr)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclIdAssignExpr1(ref LocationInfo locationInfo, Option<SclSimpleExprDot> simpleExpr, SclIdent id, SclOperator assign, SclExpr expr) :
            base(ref locationInfo, false)
        {
            SimpleExpr = simpleExpr;
            Id = id;
            Assign = assign;
            Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        protected SclIdAssignExpr1(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Raw-text error node produced by the factory; its children stay unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclIdAssignExpr1(Sequence<PlainAtom> text) :
            base(text)
        {
        }

        /// <summary>
        /// Located error node produced by the factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclIdAssignExpr1(ref LocationInfo locationInfo) :
            base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclIdAssignExpr1(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.IdAssignExpr1;

        /// <summary>
        /// Slot 0 delegates to the Option, so an absent prefix is filled by the Option itself, and
        /// slots 1 to 3 hold Id, Assign and Expr. This order must match SlotCount, Replace and the
        /// serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return SimpleExpr.Fill(ref slot);
                case 1: return slot.Fill(Id);
                case 2: return slot.Fill(Assign);
                case 3: return slot.Fill(Expr);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Typed factory, created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SclIdAssignExpr1, Builder> Factory
        {
            get { return factory ?? (factory = new Factory114()); }
        }



        /// <summary>
        /// Null arguments keep this node's values, and Assign is always reused. Because simpleExpr
        /// is a nullable Option, passing an empty Option rather than null gives the copy no prefix.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclIdAssignExpr1 Copy(
                        Option<SclSimpleExprDot>? simpleExpr = null, SclIdent id = null, SclExpr expr = null,
                        ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SclEmit.Instance.CreateIdAssignExpr1(
                            simpleExpr != null ? simpleExpr.Value : SimpleExpr,
                            id == null ? Id : id,
                            Assign,
                            expr ?? Expr);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer to every child in slot order, including the Option prefix.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateIdAssignExpr1(
                            ctx.Apply(SimpleExpr),
                            ctx.Apply(Id),
                            ctx.Apply(Assign),
                            ctx.Apply(Expr));
        }

        [ExcludeFromCodeCoverage]
        class Factory114 : Factory<SclIdAssignExpr1, Builder>
        {
            protected override SclIdAssignExpr1 CreateErrorNode(ref LocationInfo location)
            {
                return new SclIdAssignExpr1(ref location);
            }

            protected override SclIdAssignExpr1 CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclIdAssignExpr1(text);
            }

            public override Builder CreateBuilder(SclIdAssignExpr1 node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF so the serialization layer can find this serializer by its Key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclIdAssignExpr1>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The Option writes the prefix itself, followed by the three required children;
            /// CreateObject must read them in exactly this order.
            /// </summary>
            protected override void WriteChildren(SclIdAssignExpr1 node, SerializerContext ctx)
            {
                node.SimpleExpr.Serialize(ctx);
                ctx.Write(node.Id);
                ctx.Write(node.Assign);
                ctx.Write(node.Expr);
            }

            protected override SclIdAssignExpr1 CreateObject(SerializerContext ctx)
            {
                return new SclIdAssignExpr1(
                            Option<SclSimpleExprDot>.Read(ctx),
                            (SclIdent)ctx.Read(),
                            (SclOperator)ctx.Read(),
                            (SclExpr)ctx.Read(),
                            0);
            }
        }

        /// <summary>
        /// Stores the prefix and the expression as members that can carry nested builders, and the
        /// identifier as a plain field. Assign is never stored and comes from the origin or the
        /// emitter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclIdAssignExpr1>
        {
            Member<SclSimpleExprDot> simpleExpr;
            SclIdent id;
            Member<SclExpr> expr;

            /// <summary>
            /// With an origin, copies the prefix only when it is present, leaving the member empty
            /// otherwise, and takes Id and Expr as they are.
            /// </summary>
            public Builder(SclIdAssignExpr1 origin = null) :
                base(origin)
            {
                if (origin != null)
                {
                    if (origin.SimpleExpr.HasValue)
                    {
                        simpleExpr.Value = origin.SimpleExpr.Value;
                    }
                    id = origin.Id;
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId
            {
                get { return SclConstants.IdAssignExpr1; }
            }

            public SclSimpleExprDot SimpleExpr
            {
                get { return simpleExpr.Value; }
                // Unlike Expr, this setter accepts null because the prefix is optional.
                set { simpleExpr.SetValue(value, this); }
            }

            public TBuilder GetSimpleExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SclSimpleExprDot
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SclSimpleExprDot, TNode, TBuilder>(factory, ref simpleExpr);
            }

            /// <summary>
            /// Convenience overload that uses SclSimpleExprDot's own factory.
            /// </summary>
            public SclSimpleExprDot.Builder GetSimpleExprBuilder()
            {
                return GetSimpleExprBuilder<SclSimpleExprDot, SclSimpleExprDot.Builder>(SclSimpleExprDot.Factory);
            }

            public void SetSimpleExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclSimpleExprDot
            {
                simpleExpr.SetBuilder(builder, this);
            }

            public MemberProxy<SclSimpleExprDot> GetSimpleExprSlot()
            {
                return CreateMemberProxy(this, v => ref v.simpleExpr);
            }

            /// <summary>
            /// Null is refused only when there is no origin. With an origin, a null id reaches
            /// Copy, which then keeps the origin's Id.
            /// </summary>
            public SclIdent Id
            {
                get { return id; }
                set
                {
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Id value can't be null.");
                    }
                    id = value;
                    SetModified();
                }
            }

            public SclExpr Expr
            {
                get { return expr.Value; }
                set
                {
                    expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
                }
            }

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
            /// <summary>
            /// With an origin, the prefix argument is the nested builder's result when one was set,
            /// otherwise the stored value, so the copy takes its prefix from the builder rather
            /// than from the origin. Without an origin, the emitter receives id first, then the
            /// expression, the prefix and Comments, an order that differs from the node's slots.
            /// </summary>
            protected override SclIdAssignExpr1 BuildImpl()
            {
                var origin = Origin;

                if (origin != null)
                {
                    return origin.Copy(
                                        simpleExpr.Builder != null
                                        ? simpleExpr.Builder.Build()
                                        : simpleExpr.Value,
                                        id,
                                        expr.GetValue(),
                                        CopyTrackerToken);
                }
                try
                {
                    return SclEmit.Instance.IdAssignExpr1(
                                            id,
                                            expr.GetValue(),
                                            simpleExpr.Builder != null
                                            ? simpleExpr.Builder.Build()
                                            : simpleExpr.Value,
                                            Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Converts the emitter's ArgumentNullException, such as one for a missing id
                    // or expression, into the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
