using System;
using System.Runtime.InteropServices;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Exception = System.Exception;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// This class implements an auto-generated AST node.
    /// </summary>
    /// <remarks>
    /// Implements the "WithItem" ast node.
    /// </remarks>
    [ExcludeFromCodeCoverage]
    public class PyWithItem : PyWith, IPyVariableDecl
    {
        /// <summary>
        /// Compound Expr.
        /// </summary>
        public readonly PyExpr Expr;

        /// <summary>
        /// Optional StarTarget.
        /// </summary>
        public readonly Option<PyAsStarTarget> StarTarget;

        /// <summary>
        /// The name of this node.
        /// </summary>
        public const string NodeName = "WithItem";

        private static Factory445 factory;

        private const long uniqueKey = 638309936253316680L;

        /// <summary>
        /// Gets the name of the expression.
        /// </summary>
        public override string GetName()
        {
            // The name is delegated to the expression, so an item's name does not depend on its
            // `as` target. The statement node reports the name of its first item through this
            // method.
            return Expr.GetName();
        }

        /// <summary>
        /// Validation runs before the protected constructor, so Expr is never null on nodes created
        /// this way. StarTarget is an Option, so it may be empty.
        /// </summary>
        internal PyWithItem(PyExpr expr, Option<PyAsStarTarget> starTarget) : this(MemberValidation(expr) ? expr : null, starTarget, 0)
        {

        }

        private static bool MemberValidation(PyExpr expr)
        {
            // Expr is the only required member, so it is the only name the exception can report.
            String failedCheck = !(expr is not null) ? "Expr" : null;
            if (failedCheck is not null) { throw new ArgumentNullException(failedCheck, "PyWithItem must not contain null members.");}
            
            return true;
        }

        #region Internal use

        /// <summary>
        /// FOR AST INTERNAL USE ONLY.
        /// </summary>
        protected PyWithItem(PyExpr expr, Option<PyAsStarTarget> starTarget, int @__filler) : base(0)
        {
            Expr = expr;
            StarTarget = starTarget;
        }

        /// <summary>
        /// FOR AST INTERNAL USE ONLY.
        /// </summary>

        internal PyWithItem(PyExpr expr, Option<PyAsStarTarget> starTarget, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expr) ? expr : null, starTarget)
        {
        }

        /// <summary>
        /// FOR AST INTERNAL USE ONLY.
        /// </summary>
        protected PyWithItem(ref LocationInfo locationInfo, PyExpr expr, Option<PyAsStarTarget> starTarget) : base(ref locationInfo, false)
        {
            Expr = expr;
            StarTarget = starTarget;
        }

        /// <summary>
        /// FOR AST INTERNAL USE ONLY.
        /// </summary>

        protected PyWithItem(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// FOR AST INTERNAL USE ONLY.
        /// </summary>
        protected internal PyWithItem(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// FOR AST INTERNAL USE ONLY.
        /// </summary>

        protected internal PyWithItem(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// FOR AST INTERNAL USE ONLY.
        /// </summary>
        protected PyWithItem(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// FOR AST INTERNAL USE ONLY.
        /// </summary>
        protected override int AstType => PyConstants.WithItem;

        /// <summary>
        /// FOR AST INTERNAL USE ONLY.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Expr and slot 1 is the optional target. This order must match
            // WriteChildren and CreateObject.
            switch (index)
            {
                case 0: return slot.Fill(Expr);
                case 1: return StarTarget.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// FOR AST INTERNAL USE ONLY.
        /// </summary>
        protected override int SlotCount => 2;

        /// <summary>
        /// FOR AST INTERNAL USE ONLY.
        /// </summary>
        public static Factory<PyWithItem, PyWithItem.Builder> Factory
        {
            // The factory is created lazily on first access. Without locking, the first concurrent
            // callers may each create an instance.
            get => factory ?? (factory = new Factory445());
        }

        /// <summary>
        /// Creates a new PyWithItem instance based on this one. For
        /// every parameter passed as null the method will use the original node.
        /// </summary>
        public PyWithItem Copy(PyExpr expr = null, Option<PyAsStarTarget >? starTarget = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null expr keeps the original expression. For starTarget, a null Nullable keeps the
            // original, and an empty Option removes the `as` target.
            var result = PyEmit.Instance.CreateWithItem(expr ?? Expr, starTarget.HasValue ? starTarget.Value : StarTarget);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// FOR AST INTERNAL USE ONLY.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer, so a replacement can substitute the
            // expression or the target independently.
            return PyEmit.Instance.CreateWithItem(ctx.Apply(Expr), ctx.Apply(StarTarget));
        }

        #endregion

        /// <summary>
        /// Factory for PyWithItem class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory445 : Factory<PyWithItem, PyWithItem.Builder>
        {
            protected override PyWithItem CreateErrorNode(ref LocationInfo location)
            {
                return new PyWithItem(ref location);
            }

            protected override PyWithItem CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyWithItem(text);
            }

            public override PyWithItem.Builder CreateBuilder(PyWithItem node)
            {
                return new PyWithItem.Builder(node);
            }
        }

        /// <summary>
        /// Implements the serialization for the PyWithItem class.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<PyWithItem>
        {
            /// <summary>
            /// Unique serialization id: 638309936253316680.
            /// </summary>
            public override long Key => PyWithItem.uniqueKey;

            protected override void WriteChildren(PyWithItem node, SerializerContext ctx)
            {
                // Expr is written before the Option, and CreateObject reads in the same order.
                ctx.Write(node.Expr);
                node.StarTarget.Serialize(ctx);
            }

            protected override PyWithItem CreateObject(SerializerContext ctx)
            {
                // The filler constructor bypasses the Expr null check, so a null read from the
                // stream is stored without throwing here.
                return new PyWithItem((PyExpr) ctx.Read(), Option<PyAsStarTarget>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// A mutator for the PyWithItem class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyWithItem>
        {
            public Builder(PyWithItem origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    // Expr is always copied because it is required. StarTarget is copied only when
                    // the origin has one.
                    this.expr.Value = origin.Expr;
                    if ((origin.StarTarget.HasValue))
                    {
                        this.starTarget.Value = origin.StarTarget.Value;
                    }
                }
            }

            /// <summary>
            /// Returns the node type id to build.
            /// </summary>
            public override int TypeId => PyConstants.WithItem;

            private BaseBuilder.Member<PyExpr> expr;

            /// <summary>
            /// Gets or sets the value for the Expr.
            /// </summary>
            public PyExpr Expr
            {
                get { return this.expr.Value; }
                set
                {
                    // Null is rejected because Expr is required on the node.
                    this.expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
                }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<PyExpr, TNode, TBuilder>(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr
            {
                expr.SetBuilder(builder, this);
            }
            public MemberProxy<PyExpr> GetExprSlot()
            {
                return CreateMemberProxy(this, b => ref b.expr);
            }

            private BaseBuilder.Member<PyAsStarTarget> starTarget;

            /// <summary>
            /// Gets or sets the value for the StarTarget.
            /// </summary>
            public PyAsStarTarget StarTarget
            {
                get { return this.starTarget.Value; }
                set
                {
                    // Null is accepted, since the target is optional. At build time a null value
                    // becomes the empty Option.
                    this.starTarget.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets or creates the starTarget builder.
            /// </summary>

            public TBuilder GetStarTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyAsStarTarget where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<PyAsStarTarget, TNode, TBuilder>(factory, ref starTarget);
            }
            public void SetStarTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyAsStarTarget
            {
                starTarget.SetBuilder(builder, this);
            }
            public MemberProxy<PyAsStarTarget> GetStarTargetSlot()
            {
                return CreateMemberProxy(this, b => ref b.starTarget);
            }


            /// <summary>
            /// With an origin, the item is rebuilt through Copy, which keeps tracking to the
            /// origin. Otherwise it is emitted fresh, and a missing Expr surfaces as a
            /// missing-member error.
            /// </summary>
            protected override PyWithItem BuildImpl()
            {
                if (Origin is not null)
                {
                    // A pending target builder's output takes precedence over the stored target
                    // value.
                    return Origin.Copy(expr: this.expr.GetValue(), starTarget: new Option<PyAsStarTarget>?((Option<PyAsStarTarget>)(((IBuilder<PyAsStarTarget>)starTarget.Builder)?.Build() ?? starTarget.Value)), trackerTokenSource: CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return PyEmit.Instance.WithItem(expr.GetValue(), ((IBuilder<PyAsStarTarget>)starTarget.Builder)?.Build() ?? starTarget.Value);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
