using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization.Formatters.Binary;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// AST Node ThrowExpr1
    /// </summary>
[SuppressMessage("Microsoft.Naming", "CA1704", Justification = "the default name for the factory is Factory.")]
[SuppressMessage("Microsoft.Naming", "CA1724", Justification = "the ThrowExpr1 node is symmetric with the ThrowExpr abstract class.")]
[SuppressMessage("Microsoft.Design", "CA1054", Justification = "URIs may be absolute or certain relative strings.")]
    public class SclThrowExpr1 : SclExpr1
    {
        ///<summary>The throw keyword.</summary>
        public readonly SclKeyword Throw;
        ///<summary>The thrown expression.</summary>
        public readonly SclExpr Expr;
        ///<summary>The node name.</summary>
        public const string NodeName = "ThrowExpr1";

        /// <summary>
        /// Creates a node as with the given children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal  SclThrowExpr1(SclKeyword @throw, SclExpr expr)
            : this(MemberValidation(@throw, expr) ? @throw : null, expr, 0)
        {
        }

        /// <summary>
        /// Checks the keyword first, so when both are null the exception names "Throw".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclKeyword @throw, SclExpr expr)
        {
            // Unlike the return node, Expr is required here, because a throw always needs a value.
            string nullMember = @throw == null ? "Throw" : expr == null ? "Expr" : null;

            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "SclThrowExpr1 must not contain null members.");
            return true;
        }

        /// <summary>
        /// Creates a node as with the given children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclThrowExpr1(SclKeyword @throw, SclExpr expr, int __filler)
            : base(0)
        {
            // Reached unchecked by the serializer, so Throw and Expr are taken exactly as read.
            this.Throw = @throw;
            Expr = expr;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclThrowExpr1"/> class setting its location and children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclThrowExpr1(SclKeyword @throw, SclExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@throw, expr) ? @throw : null, expr)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclThrowExpr1"/> class setting its location and children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclThrowExpr1(ref LocationInfo locationInfo, SclKeyword @throw, SclExpr expr)
            : base(ref locationInfo, false)
        {
            this.Throw = @throw;
            Expr = expr;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclThrowExpr1"/> class with an error flag and source information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclThrowExpr1(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }


        /// <summary>
        /// Creates an error node from the given text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclThrowExpr1(Sequence<PlainAtom> text)
            : base(text)
        {
        }


        /// <summary>
        /// Creates an error node from position information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclThrowExpr1(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }


        /// <summary>
        /// Creates a terminal from the given text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclThrowExpr1(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get {return SclConstants.ThrowExpr1;}
        }

        /// <summary>
        /// Slot 0 is the keyword and slot 1 the expression; this must agree with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {

            if (index == 0)
                return slot.Fill(Throw);

            if (index == 1)
                return slot.Fill(Expr);

            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get {return 2;}
        }

        [ExcludeFromCodeCoverage]
        private class Factory116 : Factory<SclThrowExpr1, SclThrowExpr1.Builder>
        {
            protected override SclThrowExpr1 CreateErrorNode(ref LocationInfo location)
            {
                return new SclThrowExpr1(ref location);
            }

            protected override SclThrowExpr1 CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclThrowExpr1(text);
            }

            public override Builder CreateBuilder(SclThrowExpr1 node) { return new Builder(node); }
        }

        /// <summary>
        /// The factory for the node <see cref="SclThrowExpr1"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SclThrowExpr1, SclThrowExpr1.Builder> Factory
        {
            get
            {
                // Lazy and unlocked; a race may build two factories, and which one is kept does
                // not matter.
                if (factory == null)
                    factory = new Factory116();
                return factory;
            }
        }
        private static Factory116 factory;

        /// <summary>
        /// Create a copy of the SclThrowExpr1 with possible modifications.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclThrowExpr1 Copy(SclExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Here null means "keep the current Expr", so a copy can never remove the expression.
            var node = SclEmit.Instance.CreateThrowExpr1(Throw, expr ?? Expr);
            TrackCopy(node,trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
        // Replacing either child with null makes CreateThrowExpr1 fail if it validates the same
        // way the constructors do.
        return SclEmit.Instance.CreateThrowExpr1(ctx.Apply<SclKeyword>(Throw), ctx.Apply<SclExpr>(Expr));
        }

        /// <summary>
        /// Serialization key for this type; it must stay stable and distinct from the return node's
        /// key.
        /// </summary>
        private const long uniqueKey = 637673212411724213;

        /// <summary>
        /// Serializer for <see cref="SclThrowExpr1"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclThrowExpr1>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The keyword is written before the expression; CreateObject reads them back in that
            /// order.
            /// </summary>
            protected override void WriteChildren(SclThrowExpr1 node, SerializerContext ctx)
            {
                ctx.Write(node.Throw);
                ctx.Write(node.Expr);
            }

            protected override SclThrowExpr1 CreateObject
                (SerializerContext ctx)
            {
                return new SclThrowExpr1((SclKeyword)ctx.Read(), (SclExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builder for <see cref="SclThrowExpr1"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclThrowExpr1>
        {
            Member<SclExpr> expr;

            public Builder(SclThrowExpr1 origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Only the expression is taken over; the keyword comes back from the origin
                    // through Copy.
                    this.expr.Value = origin.Expr;
                }
            }

            /// <summary>
            /// Gets the unique identifier of this node
            /// </summary>
            public override int TypeId { get { return SclConstants.ThrowExpr1; } }
            /// <exception cref="ArgumentNullException">Expr is null.</exception>

            public SclExpr Expr
            {
                get { return this.expr.Value; }
                // Setting null throws at once rather than at build time.
                set { this.expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
            }

            /// <summary>
            /// Gets the Expr member builder.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SclExpr, TNode, TBuilder>(factory, ref this.expr);
            }

            /// <summary>
            /// Sets the Expr member builder.
            /// </summary>
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclExpr
            {
                this.expr.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a slot that allows modifying the member Expr.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<SclExpr> GetExprSlot()
            {
                return CreateMemberProxy<SclThrowExpr1.Builder, SclExpr>(this, b => ref b.expr);
            }

            /// <summary>
            /// When implemented in a derived class, builds a node of type <see cref="SclThrowExpr1"/> with the collected information.
            /// <exception cref="MemberValidationException">A required member was not defined.</exception>
            /// </summary>
            protected override SclThrowExpr1 BuildImpl()
            {
                // With an origin, a missing value falls back to the origin's Expr through Copy's
                // null default.
                if (Origin != null)
                    return Origin.Copy(this.expr.GetValue(), CopyTrackerToken);

                try {
                    // A missing expression raises ArgumentNullException, which is rethrown as a
                    // missing-member error.
                    return SclEmit.Instance.ThrowExpr1(expr.GetValue(), Comments);
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
