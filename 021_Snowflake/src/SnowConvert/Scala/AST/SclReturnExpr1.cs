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
    /// AST Node ReturnExpr1
    /// </summary>
[SuppressMessage("Microsoft.Naming", "CA1704", Justification = "the default name for the factory is Factory.")]
[SuppressMessage("Microsoft.Naming", "CA1724", Justification = "the ReturnExpr1 node is symmetric with the ReturnExpr abstract class.")]
[SuppressMessage("Microsoft.Design", "CA1054", Justification = "URIs may be absolute or certain relative strings.")]
    public class SclReturnExpr1 : SclExpr1
    {
        ///<summary>The return keyword.</summary>
        public readonly SclKeyword Return;
        ///<summary>The optional returned expression.</summary>
        public readonly Option<SclExpr> Expr;
        ///<summary>The node name.</summary>
        public const string NodeName = "ReturnExpr1";

        /// <summary>
        /// Creates a node as with the given children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal  SclReturnExpr1(SclKeyword @return, Option<SclExpr> expr)
            : this(MemberValidation(@return) ? @return : null, expr, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclKeyword @return)
        {
            // Only the keyword is checked, because Expr is an Option and its absence is a legal
            // "return" with no value.
            string nullMember = @return == null ? "Return" : null;

            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "SclReturnExpr1 must not contain null members.");
            return true;
        }

        /// <summary>
        /// Creates a node as with the given children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclReturnExpr1(SclKeyword @return, Option<SclExpr> expr, int __filler)
            : base(0)
        {
            // Both public constructors pass through here or through the location overload, so
            // Return is set only after validation on those paths; the serializer calls this
            // overload directly and skips the null check.
            this.Return = @return;
            Expr = expr;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclReturnExpr1"/> class setting its location and children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclReturnExpr1(SclKeyword @return, Option<SclExpr> expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@return) ? @return : null, expr)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclReturnExpr1"/> class setting its location and children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclReturnExpr1(ref LocationInfo locationInfo, SclKeyword @return, Option<SclExpr> expr)
            : base(ref locationInfo, false)
        {
            this.Return = @return;
            Expr = expr;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SclReturnExpr1"/> class with an error flag and source information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclReturnExpr1(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }


        /// <summary>
        /// Creates an error node from the given text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclReturnExpr1(Sequence<PlainAtom> text)
            : base(text)
        {
        }


        /// <summary>
        /// Creates an error node from position information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclReturnExpr1(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }


        /// <summary>
        /// Creates a terminal from the given text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclReturnExpr1(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get {return SclConstants.ReturnExpr1;}
        }

        /// <summary>
        /// Slot 0 is the keyword and slot 1 the optional expression; the count must stay in step
        /// with SlotCount, which is 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {

            if (index == 0)
                return slot.Fill(Return);

            // An absent Expr still takes slot 1, and the Option fills it, so slot positions stay
            // fixed whether or not a value is returned.
            if (index == 1)
                return Expr.Fill(ref slot);

            // Any index other than 0 or 1 is rejected, including negative ones.
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get {return 2;}
        }

        /// <summary>
        /// Error nodes made here carry no children, so Return and Expr stay at their default values
        /// on them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory115 : Factory<SclReturnExpr1, SclReturnExpr1.Builder>
        {
            protected override SclReturnExpr1 CreateErrorNode(ref LocationInfo location)
            {
                return new SclReturnExpr1(ref location);
            }

            protected override SclReturnExpr1 CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclReturnExpr1(text);
            }

            public override Builder CreateBuilder(SclReturnExpr1 node) { return new Builder(node); }
        }

        /// <summary>
        /// The factory for the node <see cref="SclReturnExpr1"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SclReturnExpr1, SclReturnExpr1.Builder> Factory
        {
            get
            {
                // Lazy creation without a lock; two threads racing here may each build a factory,
                // and the last write wins.
                if (factory == null)
                    factory = new Factory115();
                return factory;
            }
        }
        private static Factory115 factory;

        /// <summary>
        /// Create a copy of the SclReturnExpr1 with possible modifications.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclReturnExpr1 Copy(Nullable<Option<SclExpr>> expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The keyword is always reused from this node. Nullable<Option> tells "no argument"
            // apart from an explicit empty Option: passing an empty Option drops the expression,
            // while passing null keeps the current Expr.
            var node = SclEmit.Instance.CreateReturnExpr1(Return, expr.HasValue ? expr.Value : Expr);
            TrackCopy(node,trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
        // Both children go through the replacer so a replacement of the keyword itself also takes
        // effect.
        return SclEmit.Instance.CreateReturnExpr1(ctx.Apply<SclKeyword>(Return), ctx.Apply<SclExpr>(Expr));
        }

        /// <summary>
        /// Identifies this node type in serialized data; changing it leaves earlier serialized
        /// trees unreadable as this type.
        /// </summary>
        private const long uniqueKey = 637653888145619278;

        /// <summary>
        /// Serializer for <see cref="SclReturnExpr1"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclReturnExpr1>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Write order is keyword, then the Option; CreateObject must read in the same order.
            /// </summary>
            protected override void WriteChildren(SclReturnExpr1 node, SerializerContext ctx)
            {
                ctx.Write(node.Return);
                node.Expr.Serialize(ctx);
            }

            protected override SclReturnExpr1 CreateObject
                (SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so the data is trusted to hold a keyword.
                return new SclReturnExpr1((SclKeyword)ctx.Read(), Option<SclExpr>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Builder for <see cref="SclReturnExpr1"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclReturnExpr1>
        {
            Member<SclExpr> expr;

            public Builder(SclReturnExpr1 origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // An empty Option leaves the member unset, so Build passes no expression on.
                    if (origin.Expr.HasValue)
                        this.expr.Value = origin.Expr.Value;
                }
            }

            /// <summary>
            /// Gets the unique identifier of this node
            /// </summary>
            public override int TypeId { get { return SclConstants.ReturnExpr1; } }

            public SclExpr Expr
            {
                get { return this.expr.Value; }
                // Null is accepted here, unlike the throw builder, since the returned expression
                // is optional.
                set { this.expr.SetValue(value, this); }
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
                return CreateMemberProxy<SclReturnExpr1.Builder, SclExpr>(this, b => ref b.expr);
            }

            /// <summary>
            /// When implemented in a derived class, builds a node of type <see cref="SclReturnExpr1"/> with the collected information.
            /// <exception cref="MemberValidationException">A required member was not defined.</exception>
            /// </summary>
            protected override SclReturnExpr1 BuildImpl()
            {
                // A builder started from an existing node copies it, keeping its keyword; a nested
                // builder wins over a plain value. The cast turns a null SclExpr into an Option,
                // which the Option type determines.
                if (Origin != null)
                    return Origin.Copy((Option<SclExpr>)(((IBuilder<SclExpr>)this.expr.Builder)?.Build() ?? this.expr.Value), CopyTrackerToken);

                // Without an origin the keyword comes from SclEmit; a null argument from there is
                // turned into a missing-member error naming the builder field.
                try {
                    return SclEmit.Instance.ReturnExpr1(((IBuilder<SclExpr>)this.expr.Builder)?.Build() ?? this.expr.Value, Comments);
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
