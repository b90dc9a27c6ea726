/*
 * Represents the `extends` clause of a JavaScript class, made of the `extends` keyword and the
 * parent expression. The internal constructors reject null children, and the protected and
 * internal overloads build error nodes. `GetSlot` exposes both children in order: keyword first,
 * then parent. `Copy`, `Replace` and the nested `Builder` all produce new nodes through the JSEmit
 * singleton. Only the parent expression can be changed through `Copy` or the builder. The keyword
 * is always carried over from the existing node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Zenletia.JavaScript.AST
{
    public class JSExtends : JSCompound
    {
        #region Fields

        public readonly JSKeyword Extends;
        public readonly JSExpr Parent;

        #endregion

        #region Properties

        public const string NodeName = "Extends";

        #endregion

        #region Constructors

        /// <summary>
        /// Validation runs in the constructor initializer, before the chained constructor. It
        /// always yields true, so `extends` is passed through unchanged.
        /// </summary>
        internal JSExtends(JSKeyword extends, JSExpr parent)
            : this(MemberValidation(extends, parent) ? extends : null, parent, 0)
        { }

        private static bool MemberValidation(JSKeyword extends, JSExpr parent)
        {
            // A null keyword is reported under the parameter name held in `NodeName`. A null
            // parent is reported as `Parent`. The keyword is checked first.
            string name = extends == null ? NodeName : parent == null ? "Parent" : null;
            if (name != null)
                throw new ArgumentNullException(name, "JSExtends must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only keeps this overload apart from the validating one. No null checks
        /// happen here, and the serializer builds nodes through it.
        /// </summary>
        protected JSExtends(JSKeyword extends, JSExpr parent, int __filler)
            : base(0)
        {
            this.Extends = extends;
            this.Parent = parent;
        }

        internal JSExtends(JSKeyword extends, JSExpr parent, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(extends, parent) ? extends : null, parent)
        { }

        protected JSExtends(ref LocationInfo locationInfo, JSKeyword extends, JSExpr parent)
            : base(ref locationInfo, false)
        {
            this.Extends = extends;
            this.Parent = parent;
        }

        /// <summary>
        /// The constructors from here to the end of the region leave `Extends` and `Parent` null.
        /// The single-argument `ref LocationInfo` form always sets the error flag, and the factory
        /// uses it for error nodes.
        /// </summary>
        protected JSExtends(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        protected internal JSExtends(Sequence<PlainAtom> text)
            : base(text)
        { }

        protected internal JSExtends(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        protected JSExtends(PlainAtom node)
            : base(node)
        { }

        #endregion

        #region Properties

        protected override int AstType {
            get { return JSConstants.Extends; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Slot 0 is the keyword and slot 1 is the parent. Any other index throws, which matches
        /// `SlotCount` of 2.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.Extends);
            else if (index == 1)
                return slot.Fill(this.Parent);
            else throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// The shared factory is created lazily on first access.
        /// </summary>
        public static Factory<JSExtends, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        static NodeFactory factory;

        /// <summary>
        /// A null parent keeps the current one. The keyword is copied as is because `Copy` takes no
        /// parameter for it.
        /// </summary>
        public JSExtends Copy(JSExpr parent = null,
                         ICopyTrackerTokenSource trackerTokenSource = null)
        {
            JSExtends copy = JSEmit.Instance.CreateExtends(Extends, parent ?? Parent);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Both children go through the replacer context, and a new node is emitted from the
        /// results.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx) =>
            JSEmit.Instance.CreateExtends(
                ctx.Apply(this.Extends),
                ctx.Apply(this.Parent));

        #endregion

        #region NodeFactory

        class NodeFactory : Factory<JSExtends, Builder>
        {
            protected override JSExtends CreateErrorNode(ref LocationInfo location)
            { return new JSExtends(ref location); }
            protected override JSExtends CreateErrorNode(Sequence<PlainAtom> text)
            { return new JSExtends(text); }

            public override Builder CreateBuilder(JSExtends node) => new Builder(node);
        }

        #endregion

        #region Builder

        public class Builder : CompoundBuilder<JSExtends>
        {
            /// <summary>
            /// Only the parent is tracked. It can hold either a finished expression or a nested
            /// builder, and the keyword has no builder field.
            /// </summary>
            private Member<JSExpr> parent;

            public Builder(JSExtends origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.parent.Value = origin.Parent;
                }
            }

            public override int TypeId {
                get { return JSConstants.Extends; }
            }

            public JSExpr Parent {
                get => this.parent.Value;
                // Null is rejected even when the builder was created from an existing node.
                set => this.parent.SetValue(value ?? throw new ArgumentNullException("value", "Parent value can't be null."), this);
            }

            public TBuilder GetParentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Zenletia.JavaScript.AST.JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                this.GetBuilder(factory, ref parent);
            public void SetParentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Zenletia.JavaScript.AST.JSExpr =>
                this.parent.SetBuilder(builder, this);
            public MemberProxy<JSExpr> GetParentSlot() => CreateMemberProxy(this, builder => ref builder.parent);

            /// <summary>
            /// With an origin, the builder copies that node so the keyword is kept and the copy is
            /// tracked. Otherwise the emitter receives only the parent and comments. A resulting
            /// ArgumentNullException is turned into the builder's missing-member exception.
            /// </summary>
            protected override JSExtends BuildImpl()
            {
                if (this.Origin != null)
                    return Origin.Copy(parent.GetValue(), this.CopyTrackerToken);
                try { return JSEmit.Instance.Extends(parent.GetValue(), Comments); }
                catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
            }
        }

        #endregion

        #region Serializer

        private const long uniqueKey = 637496084268266817;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<JSExtends>
        {
            /// <summary>
            /// The key identifies this serializer, which is exported as an `ISerializerDelegate`.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(JSExtends node, SerializerContext ctx)
            {
                ctx.Write(node.Extends);
                ctx.Write(node.Parent);
            }

            /// <summary>
            /// Children are read in write order, keyword then parent. The node is built with the
            /// non-validating constructor.
            /// </summary>
            protected override JSExtends CreateObject(SerializerContext ctx)
            {
                var obj = new JSExtends((JSKeyword)ctx.Read(), (JSExpr)ctx.Read(), 0);
                return obj;
            }
        }

        #endregion
    }
}
