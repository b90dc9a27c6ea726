/*
 * Represents an annotated assignment to a name, with required Name, Colon and Expr children and an
 * optional AssignAnnotatedRhs held in an Option. Construction, copying, rewriting and
 * serialization follow the same pattern as PyAssignAugAssign. The optional child is visited last
 * everywhere, through Option's own Fill, Serialize and Read. Builder keeps Name as a plain field
 * and Expr and the optional child as members. It has no Colon member, so Colon carries over only
 * from an origin node through Copy.
 */
namespace Miberia.Python.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;

    using System.Diagnostics.CodeAnalysis;

    [ExcludeFromCodeCoverage]
    public class PyAssignName: PyAssignment
    {
        #region Node Members

        public readonly PyName Name;
        public readonly PyPunctuator Colon;
        public readonly PyExpr Expr;
        /// <summary>
        /// This is the only child allowed to be empty; MemberValidation does not check it.
        /// </summary>
        public readonly Option<PyAssignAnnotatedRhs> AssignAnnotatedRhs;

        #endregion

        #region Internal Constructors

        /// <summary>
        /// Validates the three required children before forwarding; the option is passed on as it
        /// is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyAssignName(PyName name, PyPunctuator colon, PyExpr expr, Option<PyAssignAnnotatedRhs> assignAnnotatedRhs):
            this(MemberValidation(name, colon, expr) ? name : default, colon, expr, assignAnnotatedRhs, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyName name, PyPunctuator colon, PyExpr expr)
        {
            // Reports the first null in the order Name, Colon, Expr; a missing AssignAnnotatedRhs
            // is never an error here.
            var __missingMember =
                name is null ? "Name" :
                colon is null ? "Colon" :
                expr is null ? "Expr" :
                default(string);

            if (__missingMember is not null)
                throw new ArgumentNullException(
                    __missingMember,
                    "PyAssignName must not contain null members.");

            return true;
        }

        #pragma warning disable IDE1006 // Bypass filler parameter
        /// <summary>
        /// The filler int separates this unvalidated overload from the internal one that takes the
        /// same children; CreateObject in the serializer calls this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAssignName(
            PyName        name,
            PyPunctuator        colon,
            PyExpr        expr,
            Option<PyAssignAnnotatedRhs>        assignAnnotatedRhs,
            int __filler) : base(0)
        {
            this.Name = name;
            this.Colon = colon;
            this.Expr = expr;
            this.AssignAnnotatedRhs = assignAnnotatedRhs;
        }

        #pragma warning restore IDE1006

        #endregion
        #region Protected Constructors

        /// <summary>
        /// A validating overload that also records a location, through the protected constructor
        /// below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyAssignName(PyName name, PyPunctuator colon, PyExpr expr, Option<PyAssignAnnotatedRhs> assignAnnotatedRhs, ref LocationInfo locationInfo):
            this(ref locationInfo, MemberValidation(name, colon, expr) ? name : default, colon, expr, assignAnnotatedRhs)
        {
        }

        /// <summary>
        /// Passes isError false, which marks a node built from real children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyAssignName(ref LocationInfo locationInfo, PyName name, PyPunctuator colon, PyExpr expr, Option<PyAssignAnnotatedRhs> assignAnnotatedRhs):
            base(ref locationInfo, false)
        {
            this.Name = name;
            this.Colon = colon;
            this.Expr = expr;
            this.AssignAnnotatedRhs = assignAnnotatedRhs;
        }

        [ExcludeFromCodeCoverage]
        protected PyAssignName(ref LocationInfo locationInfo, bool isError):
            base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyAssignName(Sequence<PlainAtom> text)
            :base(text)
        {
        }

        /// <summary>
        /// Builds an error node for a location: isError is true, and all children, including the
        /// option, keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyAssignName(ref LocationInfo locationInfo)
            :base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyAssignName(PlainAtom node)
            :base(node)
        {
        }

        #endregion

        #region Overriden Members

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PyConstants.AssignName;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Name);
                case 1: return slot.Fill(this.Colon);
                case 2: return slot.Fill(this.Expr);
                // Slot 3 is filled through the Option itself rather than slot.Fill, so the empty
                // case is left to Option.Fill.
                case 3: return this.AssignAnnotatedRhs.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // The count includes the optional slot even when AssignAnnotatedRhs is empty.
            get { return 4; }
        }

        #endregion

        #region Factory

        public const string NodeName = "AssignName";

        [ExcludeFromCodeCoverage]
        public static Factory<PyAssignName, Builder> Factory
        {
            get
            {
                return PyAssignName.factory ??
                    (PyAssignName.factory = new NodeFactory());
            }
        }

        private static NodeFactory factory;

        #endregion

        #region Copy

        /// <summary>
        /// Colon is not a parameter, so every copy keeps this node's Colon. A null argument keeps
        /// the current child. For the option, only null means keep, so passing an empty Option
        /// clears the annotated right-hand side. For example, Copy(expr: e) keeps Name, Colon and
        /// the option and replaces only Expr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyAssignName Copy(PyName name = null, PyExpr expr = null, Option<PyAssignAnnotatedRhs>? assignAnnotatedRhs = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateAssignName(name ?? this.Name, this.Colon, expr ?? this.Expr, assignAnnotatedRhs ?? this.AssignAnnotatedRhs);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the context to all four children, including Colon and the option, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateAssignName(
                ctx.Apply(Name),
                ctx.Apply(Colon),
                ctx.Apply(Expr),
                ctx.Apply(AssignAnnotatedRhs));
        }

        #endregion

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyAssignName, Builder>
        {
            #region Create Error Node methods

            protected override PyAssignName CreateErrorNode(ref LocationInfo location)
            {
                return new PyAssignName(ref location);
            }

            protected override PyAssignName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyAssignName(text);
            }

            #endregion

            public override Builder CreateBuilder(PyAssignName node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported to MEF in the same way as PyAssignAugAssign's serializer; Key selects this node
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<PyAssignName>
        {
            public override long Key
            {
                get { return PyAssignName.uniqueKey; }
            }

            /// <summary>
            /// Option.Serialize writes the optional child last, so CreateObject must read it with
            /// Option.Read at the same position.
            /// </summary>
            protected override void WriteChildren(PyAssignName node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                ctx.Write(node.Colon);
                ctx.Write(node.Expr);
                node.AssignAnnotatedRhs.Serialize(ctx);
            }

            /// <summary>
            /// Reads the children in write order and uses the filler constructor, so the required
            /// children are not null-checked on load.
            /// </summary>
            protected override PyAssignName CreateObject(SerializerContext ctx)
            {
                var ret = new 
                    PyAssignName(
                        name: (PyName)ctx.Read(),
                        colon: (PyPunctuator)ctx.Read(),
                        expr: (PyExpr)ctx.Read(),
                        assignAnnotatedRhs: Option<PyAssignAnnotatedRhs>.Read(ctx),
                        __filler: 0);
                return ret;
            }
        }

        /// <summary>
        /// Returned as Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 637828686666924463L;
        #region Builder

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<PyAssignName>
        {
            /// <summary>
            /// Seeds the members from the origin. The optional child is copied only when the
            /// origin's Option has a value, so an empty option leaves the member at its default.
            /// Colon is not copied because the builder has no field for it.
            /// </summary>
            public Builder(PyAssignName origin = null)
                :base(origin)
            {
                if (origin is not null)
                {
                    this.name = origin.Name;
                    this.expr.Value = origin.Expr;
                    if (origin is { AssignAnnotatedRhs: { HasValue: true } assignAnnotatedRhsValue })
                    {
                        this.assignAnnotatedRhs.Value = assignAnnotatedRhsValue.Value;
                    }
                }
            }

            /// <summary>
            /// A plain field rather than a Member, so Name has no nested builder or slot proxy, and
            /// its setter calls SetModified directly.
            /// </summary>
            private PyName name;
            private Member<PyExpr> expr;
            private Member<PyAssignAnnotatedRhs> assignAnnotatedRhs;

            public override int TypeId
            {
                get
                {
                    return PyConstants.AssignName;
                }
            }

            public PyName Name
            {
                get
                {
                    return this.name;
                }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, null is
                    // stored, and the build falls back to the origin's Name because Copy receives
                    // null.
                    if(this.Origin is null && value is null) throw new ArgumentNullException("value", "Name value can't be null.");
                    this.name = value;
                    this.SetModified();
                }
            }

            public PyExpr Expr
            {
                get
                {
                    return this.expr.Value;
                }
                set
                {
                    this.expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
                }
            }

            ///<summary>
            /// Returns the current value or builder of the Expr member.
            /// If the value is null, the factory function is called in order to build it.
            ///</summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: PyExpr
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return 
                    this.GetBuilder(factory, ref this.expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: PyExpr
            {
                this.expr.SetBuilder(builder, this);
            }

            public MemberProxy<PyExpr> GetExprSlot()
            {
                return CreateMemberProxy<Builder, PyExpr>(this, builder => ref builder.expr);
            }

            public PyAssignAnnotatedRhs AssignAnnotatedRhs
            {
                get
                {
                    return this.assignAnnotatedRhs.Value;
                }
                set
                {
                    // Unlike the setters for the required members, this one accepts null, because
                    // the child is optional.
                    this.assignAnnotatedRhs.SetValue(value, this);
                }
            }

            ///<summary>
            /// Returns the current value or builder of the AssignAnnotatedRhs member.
            /// If the value is null, the factory function is called in order to build it.
            ///</summary>
            public TBuilder GetAssignAnnotatedRhsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: PyAssignAnnotatedRhs
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return 
                    this.GetBuilder(factory, ref this.assignAnnotatedRhs);
            }

            public void SetAssignAnnotatedRhsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: PyAssignAnnotatedRhs
            {
                this.assignAnnotatedRhs.SetBuilder(builder, this);
            }

            public MemberProxy<PyAssignAnnotatedRhs> GetAssignAnnotatedRhsSlot()
            {
                return CreateMemberProxy<Builder, PyAssignAnnotatedRhs>(this, builder => ref builder.assignAnnotatedRhs);
            }

            /// <summary>
            /// A nested builder, when present, is built and preferred over the stored value. With
            /// an origin, that result is wrapped by Option.New and always replaces the origin's
            /// option, because Copy falls back only when that argument is null. Without an origin,
            /// PyEmit.Instance.AssignName also receives the builder's Comments, and an
            /// ArgumentNullException is rethrown through GetMissingMemberException.
            /// </summary>
            protected override PyAssignName BuildImpl()
            {
                if (this.Origin is not null)
                    return this.Origin.Copy(
                        this.name,
                        this.expr.GetValue(),
                        Option.New(this.assignAnnotatedRhs.Builder?.Build() ?? this.assignAnnotatedRhs.Value),
                        this.CopyTrackerToken);
                else
                    try
                    {
                        return PyEmit.Instance.AssignName(this.name,this.expr.GetValue(),this.assignAnnotatedRhs.Builder?.Build() ?? this.assignAnnotatedRhs.Value,this.Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw this.GetMissingMemberException(ex);
                    }
            }
        }

        #endregion

        #endregion
    }
}
