/*
 * Holds a call argument made of a plain expression and an optional trailing backslash punctuator,
 * built the same way as PyArgAssigExpr but with a PyExpr child. Nodes are made by the validating
 * constructors, the serializer, Copy, Replace, or the nested Builder. BuildImpl either copies its
 * origin or creates a new node through PyEmit. Children are exposed through GetSlot in the same
 * order the serializer writes them.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyArgExprExpr : PyArgExpr
    {
        public const string NodeName = "ArgExprExpr";

        /// <summary>
        /// Returned as Serializer.Key, registering the serializer under this value.
        /// </summary>
        private const long uniqueKey = 638309936253092710L;

        public readonly PyExpr Expr;
        /// <summary>
        /// Empty when no backslash follows the expression; Copy puts Punctuator.BackSlash here when
        /// requested.
        /// </summary>
        public readonly Option<PyPunctuator> BackSlash;

        public override string GetName() =>
            Expr.GetName();

        [ExcludeFromCodeCoverage]
        internal PyArgExprExpr(PyExpr expr, Option<PyPunctuator> backSlash) : this(MemberValidation(expr) ? expr : null, backSlash, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyExpr expr)
        {
            var argumentName = null == expr ? "Expr" : null;

            if (argumentName != null)
            {
                throw new System.ArgumentNullException(argumentName, "PyArgExprExpr must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PyArgExprExpr(PyExpr expr, Option<PyPunctuator> backSlash, int __filler) : base(0)
        {
            Expr = expr;
            BackSlash = backSlash;
        }

        #region Begin Generated code

        [ExcludeFromCodeCoverage]
        internal PyArgExprExpr(PyExpr expr, Option<PyPunctuator> backSlash, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expr) ? expr : null, backSlash)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyArgExprExpr(ref LocationInfo locationInfo, PyExpr expr, Option<PyPunctuator> backSlash) : base(ref locationInfo, false)
        {
            Expr = expr;
            BackSlash = backSlash;
        }

        [ExcludeFromCodeCoverage]
        protected PyArgExprExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyArgExprExpr(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Location-only error node: isError is true and Expr and BackSlash stay unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyArgExprExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PyArgExprExpr(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.ArgExprExpr;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 yields the expression and index 1 the optional backslash, in line with
            // SlotCount of 2; other indexes throw.
            switch(index)
            {
                case 0: return slot.Fill(Expr);
                case 1: return BackSlash.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #endregion

        #region Factory definition 

        private static Factory256 factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PyArgExprExpr, Builder> Factory
        {
            // Lazily created on the first read and cached in the static field.
            get => factory ?? (factory = new Factory256());
        }

        [ExcludeFromCodeCoverage]
        private class Factory256 : Factory<PyArgExprExpr, Builder>
        {
            protected override PyArgExprExpr CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PyArgExprExpr(ref location);
            }

            protected override PyArgExprExpr CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PyArgExprExpr(text);
            }

            public override Builder CreateBuilder(PyArgExprExpr node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Serializer

        /// <summary>
        /// Exported through MEF so composition registers it as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyArgExprExpr>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyArgExprExpr node, SerializerContext ctx)
            {
                // Write order is expression then backslash, and CreateObject reads in the same
                // order; changing one without the other breaks round-tripping.
                ctx.Write(node.Expr);
                node.BackSlash.Serialize(ctx);
            }

            protected override PyArgExprExpr CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so deserialized nodes are not null-checked.
                return new PyArgExprExpr((PyExpr)ctx.Read(), Option<PyPunctuator>.Read(ctx), 0);
            }
        }
        
        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyArgExprExpr>
        {
            private Builder.Member<PyExpr> expr;
            /// <summary>
            /// Three states: null keeps the current punctuator on copy, true sets a backslash,
            /// false clears it.
            /// </summary>
            private bool? backSlash;

            public Builder(PyArgExprExpr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    expr.Value = origin.Expr;
                    // An existing backslash becomes true; a missing one leaves null, so copying
                    // keeps the empty option.
                    if (origin.BackSlash.HasValue)
                        backSlash = origin.BackSlash.HasValue;
                }
            }

            public override int TypeId => PyConstants.ArgExprExpr;

            public PyExpr Expr
            {
                get => expr.Value;
                set => expr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Expr value can't be null."), this);
            }
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyExpr, TNode, TBuilder>(factory, ref expr);
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr => SetBuilder(builder, ref expr);

            public MemberProxy<PyExpr> GetExprSlot() => CreateMemberProxy(this, b => ref b.expr);

            public bool? BackSlash
            {
                get => this.backSlash;
                set 
                {
                     this.backSlash = value;
                     // Any assignment marks the builder modified, even with the same value.
                     SetModified();
                 }
            }

            protected override PyArgExprExpr BuildImpl()
            {
                // When built from an existing node, Copy is used so null members fall back to the
                // origin and the copy is tracked.
                if(Origin != null)
                    return Origin.Copy(expr.GetValue(), backSlash, CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.ArgExprExpr(expr.GetValue(), backSlash, Comments);
                }
                catch(System.ArgumentNullException ex)
                {
                    // Converts PyEmit's null-argument failure into the builder's missing-member
                    // error.
                    throw GetMissingMemberException(ex);
                }
            }
            
        }

        #endregion


        #region End Generated code

        [ExcludeFromCodeCoverage]
        public PyArgExprExpr Copy(PyExpr expr = null, bool? backSlash = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Example: Copy(backSlash: true) keeps Expr and adds Punctuator.BackSlash;
            // Copy(backSlash: false) keeps Expr and drops the backslash; Copy() reuses both
            // current values.
            var res = PyEmit.Instance.CreateArgExprExpr(expr ?? Expr, backSlash.HasValue ? backSlash.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : (Option<PyPunctuator>)Option.Empty : BackSlash);
            TrackCopy(res, trackerTokenSource);
            return res;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds a replacement from the replacer's result for each child.
            return PyEmit.Instance.CreateArgExprExpr(ctx.Apply(Expr), ctx.Apply(BackSlash));
        }
        #endregion
    }
}
