/*
 * Models a comma followed by an optional backslash and an expression, with GetName delegating to
 * the expression. Construction requires a non-null comma and expression, while the backslash may
 * be absent. GetSlot, the serializer and Replace all expose the three children in the fixed order
 * comma, backslash, expression, and WriteChildren and CreateObject must keep that order in step.
 * The builder records the backslash as a nullable flag and the expression as a member that can
 * also hold a nested builder, and it builds through Copy when an origin exists and through PyEmit
 * otherwise.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    [GenerateSerializer]
    public class PyCommaExpr : PyCompound
    {
        public readonly PyPunctuator Comma;
        /// <summary>
        /// An Option rather than a plain reference, so absence is an empty option and not null,
        /// which is why MemberValidation leaves it unchecked.
        /// </summary>
        public readonly Option<PyPunctuator> BackSlash;
        public readonly PyExpr Expr;

        public const string NodeName = "CommaExpr";

        public override string GetName()
        {
            return this.Expr.GetName();
        }

        [ExcludeFromCodeCoverage]
        internal PyCommaExpr(PyPunctuator comma, Option<PyPunctuator> backSlash, PyExpr expr)
            : this(MemberValidation(comma, expr) ? comma : null, backSlash, expr, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyPunctuator comma, PyExpr expr)
        {
            // The comma is tested first, so when both children are null the exception names Comma.
            string nullMember = comma == null ? "Comma" : expr == null ? "Expr" : null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "PyCommaExpr must not contain null members.");
            return true;
        }

        /// <summary>
        /// Storing constructor: the int parameter only tells it apart from the validating overload,
        /// and the values are kept as given, which is how the serializer builds nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyCommaExpr(PyPunctuator comma, Option<PyPunctuator> backSlash, PyExpr expr, int __filler) : base(0)
        {
            this.Comma = comma;
            this.BackSlash = backSlash;
            this.Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        internal PyCommaExpr(PyPunctuator comma, Option<PyPunctuator> backSlash, PyExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(comma, expr) ? comma : null, backSlash, expr)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyCommaExpr(ref LocationInfo locationInfo, PyPunctuator comma, Option<PyPunctuator> backSlash, PyExpr expr) : base(ref locationInfo, false)
        {
            this.Comma = comma;
            this.BackSlash = backSlash;
            this.Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        protected PyCommaExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal PyCommaExpr(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal PyCommaExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyCommaExpr(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.CommaExpr;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Comma);
                case 1:
                    // The optional child fills the slot through the option's own Fill instead of
                    // slot.Fill.
                    return this.BackSlash.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Expr);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static new Factory<PyCommaExpr, PyCommaExpr.Builder> Factory => factory ?? (factory = new Factory477());

        /// <summary>
        /// Only the backslash and the expression can change; the comma is always reused. backSlash
        /// true inserts a backslash punctuator, false empties the option and null keeps the current
        /// one, so Copy(backSlash: false) on a node that has a backslash returns one without it. A
        /// null expr keeps the current expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyCommaExpr Copy(
            bool? backSlash = null,
            PyExpr expr = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateCommaExpr(this.Comma,
                backSlash != null ? backSlash.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : (Option<PyPunctuator>)Option.Empty : this.BackSlash,
                expr ?? this.Expr);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateCommaExpr(
               ctx.Apply(this.Comma),
               ctx.Apply(this.BackSlash),
               ctx.Apply(this.Expr));
        }

        static Factory477 factory;

        [ExcludeFromCodeCoverage]
        class Factory477 : Factory<PyCommaExpr, PyCommaExpr.Builder>
        {
            protected override PyCommaExpr CreateErrorNode(ref LocationInfo location)
            {
                return new PyCommaExpr(ref location);
            }

            protected override PyCommaExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyCommaExpr(text);
            }

            public override PyCommaExpr.Builder CreateBuilder(PyCommaExpr node)
            {
                return new PyCommaExpr.Builder(node);
            }
        }

        /// <summary>
        /// Serializer returned by <see cref="PyCommaExpr.Factory"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        class Serializer : Compound.CompoundSerializer<PyCommaExpr>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(PyCommaExpr node, SerializerContext ctx)
            {
                ctx.Write<PyPunctuator>(node.Comma);
                // Written between the comma and the expression, the same position where
                // CreateObject reads it back with Option<PyPunctuator>.Read.
                node.BackSlash.Serialize(ctx);
                ctx.Write<PyExpr>(node.Expr);
            }

            protected override PyCommaExpr CreateObject(SerializerContext ctx)
            {
                return new PyCommaExpr((PyPunctuator)ctx.Read(), Option<PyPunctuator>.Read(ctx), (PyExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PyCommaExpr>
        {
            public Builder(PyCommaExpr origin = null): base(origin)
            {
                if (origin != null)
                {
                    // The flag is set only when the origin has a backslash; otherwise it stays
                    // null, which Copy treats as keeping the origin's empty option.
                    if (origin.BackSlash.HasValue)
                        this.backSlash = origin.BackSlash.HasValue;
                    this.expr.Value = origin.Expr;
                }
            }

            public override int TypeId => PyConstants.CommaExpr;

            bool? backSlash;
            public  bool? BackSlash
            {
                get { return backSlash; }
                set
                {
                    this.backSlash = value;
                    this.SetModified();
                }
            } 

            /// <summary>
            /// Can hold an expression node or a nested builder set through SetExprBuilder.
            /// </summary>
            BaseBuilder.Member<PyExpr> expr;
            public  PyExpr Expr
            {
                get { return expr.Value; }
                // Null is rejected here rather than at build time, because the expression is a
                // required child.
                set { expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
            } 

            /// <summary>
            /// Returns a builder for the expression, created through the given factory and tracked
            /// by the expr member.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                 where TNode : PyExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<PyExpr, TNode, TBuilder>(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                 where TNode : PyExpr
            {
                expr.SetBuilder(builder, this);
            }

            public MemberProxy<PyExpr> GetExprSlot()
            {
                // The static lambda returns a reference to this builder's own field, so the proxy
                // reads and writes the member in place.
                return CreateMemberProxy(this, static builder => ref builder.expr);
            }

            /// <summary>
            /// With an origin, Copy keeps the comma and reads the flag's null as keep. Without one,
            /// PyEmit receives the expression, the flag and the comments but no comma argument. A
            /// null-argument failure becomes the missing-member exception.
            /// </summary>
            protected override PyCommaExpr BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        backSlash: this.backSlash,
                        expr: this.expr.GetValue(),
                        trackerTokenSource: CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.CommaExpr(this.expr.GetValue(), this.backSlash, this.Comments);
                }
                catch(ArgumentNullException missingArgument)
                {
                    throw GetMissingMemberException(missingArgument);
                }
            }
        }

        /// <summary>
        /// Serializer key for this node type; it has to stay stable for data already serialized
        /// under it.
        /// </summary>
        private const long uniqueKey = 638309936253347140;
    }
}
