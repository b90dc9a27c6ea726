/*
 * Models a Python walrus assignment as an immutable tree node with three children: a name, the
 * operator token and the assigned expression. The internal constructors check that no member is
 * null, then chain to protected constructors that only store the fields; error nodes are built
 * without members. GetSlot exposes the children by index for generic traversal, and Replace and
 * Copy rebuild the node through PyEmit. The Serializer writes and reads the three children in one
 * fixed order. The nested Builder edits the name and expression of an existing node or assembles a
 * new one, and the cached Factory hands out builders and error nodes.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Represents an assignment expression using walrus operator e.g x := y
    /// </summary>
    public class PyAssignmentExpr : PyCompound
    {
        /// <summary>
        /// gets the variable name
        /// </summary>
        public readonly PyName Name;

        /// <summary>
        /// gets the operator
        /// </summary>
        public readonly PyOperator Walrus;

        /// <summary>
        /// gets the expression associated to the variable
        /// </summary>
        public readonly PyExpr Expr;

        /// <summary>
        /// Cached factory instance, created on the first read of the Factory property and reused
        /// after that.
        /// </summary>
        private static PyAssignmentExpr.Factory340 factory;

        /// <summary>
        /// Key the Serializer reports to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 638309936253206620L;

        /// <inheritdoc/>
        public override string GetName() => this.Name.GetName();

        public const string NodeName = "AssignmentExpr";

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.AssignmentExpr;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null member throws before
        /// any field is set. The ternary never yields null, because validation either returns true
        /// or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyAssignmentExpr(PyName name, PyOperator walrus, PyExpr expr)
          : this(MemberValidation(name, walrus, expr) ? name : null, walrus, expr, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyName name, PyOperator walrus, PyExpr expr)
        {
            // Reports only the first null member, checked in the order Name, Walrus, Expr. For
            // example, with both name and expr null, the exception names Name.
            string str = name == null ? "Name" : (walrus == null ? "Walrus" : (expr == null ? "Expr" : null));
            if (str != null)
                throw new ArgumentNullException(str, "PyAssignmentExpr must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the members without validation or location info; the int parameter only tells
        /// this overload apart. The Serializer's CreateObject builds nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAssignmentExpr(PyName name, PyOperator walrus, PyExpr expr, int __filler)
          : base(0)
        {
            this.Name = name;
            this.Walrus = walrus;
            this.Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        internal PyAssignmentExpr(
          PyName name,
          PyOperator walrus,
          PyExpr expr,
          ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(name, walrus, expr) ? name : null, walrus, expr)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyAssignmentExpr(ref LocationInfo locationInfo, PyName name, PyOperator walrus, PyExpr expr)
          : base(ref locationInfo, false)
        {
            this.Name = name;
            this.Walrus = walrus;
            this.Expr = expr;
        }

        /// <summary>
        /// The constructors from here on set no members, so Name, Walrus and Expr stay null on
        /// nodes built this way, including the factory's error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAssignmentExpr(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyAssignmentExpr(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyAssignmentExpr(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyAssignmentExpr(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Slot order is Name, Walrus, Expr, matching the SlotCount of 3; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom) this.Name);
                case 1:
                    return slot.Fill((Atom) this.Walrus);
                case 2:
                    return slot.Fill((ICompound) this.Expr);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<PyAssignmentExpr, PyAssignmentExpr.Builder> Factory
        {
            get
            {
                return PyAssignmentExpr.factory ?? (PyAssignmentExpr.factory = new PyAssignmentExpr.Factory340());
            }
        }

        /// <summary>
        /// A null argument keeps this node's current Name or Expr, so Copy cannot clear a member,
        /// and Walrus is always reused. The new node is registered through TrackCopy with the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyAssignmentExpr Copy(
          PyName name = null,
          PyExpr expr = null,
          ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyAssignmentExpr node = PyEmit.Instance.CreateAssignmentExpr(name ?? this.Name, this.Walrus, expr ?? this.Expr);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, the operator included, is passed through the replacer context, and the
            // node is rebuilt in the same child order as the fields.
            return PyEmit.Instance.CreateAssignmentExpr(ctx.Apply<PyName>(this.Name), ctx.Apply<PyOperator>(this.Walrus), ctx.Apply<PyExpr>(this.Expr));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyAssignmentExpr>
        {
            public override long Key => PyAssignmentExpr.uniqueKey;

            /// <summary>
            /// The write order Name, Walrus, Expr must match the read order in CreateObject;
            /// reordering either side would cast children to the wrong types.
            /// </summary>
            protected override void WriteChildren(PyAssignmentExpr node, SerializerContext ctx)
            {
                ctx.Write<PyName>(node.Name);
                ctx.Write<PyOperator>(node.Walrus);
                ctx.Write<PyExpr>(node.Expr);
            }

            protected override PyAssignmentExpr CreateObject(SerializerContext ctx)
            {
                return new PyAssignmentExpr((PyName) ctx.Read(), (PyOperator) ctx.Read(), (PyExpr) ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyAssignmentExpr>
        {
            /// <summary>
            /// Name is held directly, while Expr uses a Member wrapper that can also hold a child
            /// builder. The builder has no Walrus field, so the operator cannot be changed through
            /// it.
            /// </summary>
            private PyName name;
            private BaseBuilder.Member<PyExpr> expr;

            public Builder(PyAssignmentExpr origin = null)
              : base(origin)
            {
                if (origin == null)
                    return;
                this.name = origin.Name;
                this.expr.Value = origin.Expr;
            }

            public override int TypeId => PyConstants.AssignmentExpr;

            public PyName Name
            {
                get => this.name;
                set
                {
                    // Null is rejected only when building a new node. With an origin, null is
                    // accepted, and BuildImpl's Copy then falls back to the origin's Name.
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException(nameof (value), "Name value can't be null.");
                    this.name = value;
                    this.SetModified();
                }
            }

            public PyExpr Expr
            {
                get => this.expr.Value;
                // Unlike Name, Expr rejects null even when editing an existing node.
                set => this.expr.SetValue(value ?? throw new ArgumentNullException(nameof (value), "Expr value can't be null."), this);
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(
              IBuilderFactory<TNode, TBuilder> factory)
              where TNode : PyExpr
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder) this).GetBuilder<PyExpr, TNode, TBuilder>(factory, ref this.expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr
            {
                this.expr.SetBuilder<TNode>(builder, this);
            }

            public MemberProxy<PyExpr> GetExprSlot()
            {
                // The lambda returns a ref to the expr field, so the proxy reads and writes this
                // builder's slot directly.
                return BaseBuilder.CreateMemberProxy<Builder, PyExpr>(this, (PyAssignmentExpr.Builder builder) => ref builder.expr);
            }

            protected override PyAssignmentExpr BuildImpl()
            {
                // An existing node is rebuilt by Copy with the builder's name and current
                // expression value; Comments are not passed on this path.
                if (this.Origin != null)
                    return this.Origin.Copy(this.name, this.expr.GetValue(), this.CopyTrackerToken);
                try
                {
                    // A new node is made from name, expression and comments only; the builder
                    // supplies no operator here.
                    return PyEmit.Instance.AssignmentExpr(this.name, this.expr.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null member surfaces as ArgumentNullException from the emit call and is
                    // rethrown as the builder's missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        private class Factory340 : Factory<PyAssignmentExpr, PyAssignmentExpr.Builder>
        {
            /// <summary>
            /// Error nodes go through the constructors that set no members.
            /// </summary>
            protected override PyAssignmentExpr CreateErrorNode(ref LocationInfo location)
            {
                return new PyAssignmentExpr(ref location);
            }

            protected override PyAssignmentExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyAssignmentExpr(text);
            }

            public override PyAssignmentExpr.Builder CreateBuilder(PyAssignmentExpr node)
            {
                return new PyAssignmentExpr.Builder(node);
            }
        }
    }
}
