/*
 * Represents an expression that may be followed by an alias, as a node with two readonly children.
 * The expression is required and is checked for null by the validating constructors. The alias is
 * an Option value, so it can be absent without a null field. GetTypeName reads the expression's
 * name and GetName reads the alias, which lets the node serve as a variable declaration. Slot
 * order, serialization and Replace all handle Expr first and AsName second, and Copy, Replace and
 * the nested Builder create new nodes through PyEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyExprAsName : PyCompound, IPyVariableDecl
    {
        public readonly PyExpr Expr;

        /// <summary>
        /// Option is a value type (Copy takes it as a nullable Option), so this field itself is
        /// never null; HasValue tells whether an alias exists.
        /// </summary>
        public readonly Option<PyAsName> AsName;

        public const string NodeName = "ExprAsName";

        private const long uniqueKey = 638309936253360090L;

        /// <summary>
        /// Reports the expression's name as the type name, whether or not an alias exists.
        /// </summary>
        public string GetTypeName() => Expr.GetName();

        /// <summary>
        /// Without an alias this returns default, which is null for a string, so
        /// PyExceptStarBlock.GetName also yields null in that case.
        /// </summary>
        public override string GetName()
        {
            if (!AsName.HasValue) return default;
            return AsName.Value.GetName();
        }

        #region Constructor

        /// <summary>
        /// Only Expr is validated, because the Option alias cannot be null. The check sits in the
        /// argument list because a constructor initializer cannot run statements.
        /// </summary>
        internal PyExprAsName(PyExpr expr, Option<PyAsName> asName)
            : this(MemberValidation(expr) ? expr : null, asName, 0)
        {
        }

        private static bool MemberValidation(PyExpr expr)
        {
            string nullMemberName = expr == null ? nameof(Expr) : null;
            if (nullMemberName is not null)
                throw new ArgumentNullException(nullMemberName, "PyExprAsName must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns both fields without checks. The filler parameter only separates this
        /// constructor's signature, and the serializer calls it directly.
        /// </summary>
        protected PyExprAsName(PyExpr expr, Option<PyAsName> asName, int __filler)
            : base(0)
        {
            Expr = expr;
            AsName = asName;
        }

        #endregion

        #region Position Constructor

        internal PyExprAsName(PyExpr expr, Option<PyAsName> asName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(expr) ? expr : null, asName)
        {
        }

        protected PyExprAsName(ref LocationInfo locationInfo, PyExpr expr, Option<PyAsName> asName)
            : base(ref locationInfo, false)
        {
            Expr = expr;
            AsName = asName;
        }

        /// <summary>
        /// The error-node constructors leave both fields at their default values.
        /// </summary>
        protected PyExprAsName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        protected internal PyExprAsName(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        protected internal PyExprAsName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        #endregion

        protected PyExprAsName(PlainAtom node)
            : base(node)
        {
        }

        protected override int AstType => PyConstants.ExprAsName;

        /// <summary>
        /// Slot 0 holds the expression. Slot 1 is filled by the Option itself rather than by
        /// slot.Fill, so the Option must handle the case with no alias. Any other index throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Expr);
                case 1: return AsName.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 2;


        private static Factory489 factory;

        public static new Factory<PyExprAsName, PyExprAsName.Builder> Factory { get { return factory ?? (factory = new Factory489()); } }

        /// <summary>
        /// asName is a nullable Option. Passing null keeps the current alias, while passing an
        /// Option whose HasValue is false replaces it with no alias, giving a copy whose GetName
        /// returns null.
        /// </summary>
        public PyExprAsName Copy(PyExpr expr = null, Option<PyAsName>? asName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateExprAsName(expr ?? Expr, asName ?? AsName);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the replacer to the expression and to the whole Option, then builds a new
            // node through PyEmit.
            return PyEmit.Instance.CreateExprAsName(ctx.Apply(Expr), ctx.Apply(AsName));
        }

        [ExcludeFromCodeCoverage]
        private class Factory489 : Factory<PyExprAsName, PyExprAsName.Builder>
        {
            protected override PyExprAsName CreateErrorNode(ref LocationInfo location)
            {
                return new PyExprAsName(ref location);
            }

            protected override PyExprAsName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyExprAsName(text);
            }

            public override PyExprAsName.Builder CreateBuilder(PyExprAsName node)
            {
                return new PyExprAsName.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyExprAsName>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes Expr as a node and the alias through the Option's own Serialize. CreateObject
            /// reads them back in the same order, using Option&lt;PyAsName&gt;.Read.
            /// </summary>
            protected override void WriteChildren(PyExprAsName node, SerializerContext ctx)
            {
                ctx.Write(node.Expr);
                node.AsName.Serialize(ctx);
            }

            protected override PyExprAsName CreateObject(SerializerContext ctx)
            {
                // Skips MemberValidation by using the filler constructor.
                return new PyExprAsName((PyExpr)ctx.Read(), Option<PyAsName>.Read(ctx), 0);

            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PyExprAsName>
        {
            private Member<PyExpr> expr;
            /// <summary>
            /// Holds the alias as a plain member rather than an Option.
            /// </summary>
            private Member<PyAsName> asName;

            public Builder(PyExprAsName origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    expr.Value = origin.Expr;
                    // Copies the alias only when the origin has one, so a builder made from a node
                    // without an alias starts with asName unset.
                    if (origin.AsName.HasValue) asName.Value = origin.AsName.Value;
                }
            }

            public override int TypeId => PyConstants.ExprAsName;

            public PyExpr Expr
            {
                get { return expr.Value; }
                set { expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyExpr
            {
                expr.SetBuilder(builder, this);
            }

            public MemberProxy<PyExpr> GetExprSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.expr);
            }

            public PyAsName AsName
            {
                get { return asName.Value; }
                // Unlike the Expr setter, this setter does not reject null.
                set { asName.SetValue(value, this); }
            }

            public TBuilder GetAsNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyAsName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref asName);
            }

            public void SetAsNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyAsName
            {
                asName.SetBuilder(builder, this);
            }

            public MemberProxy<PyAsName> GetAsNameSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.asName);
            }

            protected override PyExprAsName BuildImpl()
            {
                // With an origin, builds through Copy, keeping the origin for tracking. For the
                // alias, a nested builder, if one is set, takes priority over a directly set
                // value.
                if (Origin != null) return Origin.Copy(expr: expr.GetValue(), asName: ((asName.Builder?.Build() ?? asName.Value)), trackerTokenSource: CopyTrackerToken);
                // Without an origin, PyEmit builds the node. An ArgumentNullException, such as one
                // caused by a missing Expr, is rethrown as the builder's missing-member exception.
                try
                {
                    return PyEmit.Instance.ExprAsName(expr.GetValue(), (asName.Builder?.Build() ?? asName.Value));
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
