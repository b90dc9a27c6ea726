/*
 * Represents a class field declaration: an optional `static` keyword, a required property name, an
 * optional initializer and an optional trailing semicolon. The semicolon is stored by the base
 * class member type. The optional parts are `Option` values, so they occupy slots and serialized
 * entries even when empty. `Copy` and the `Builder` describe the `static` keyword and the
 * semicolon as nullable booleans: null keeps the existing token, true adds it and false removes
 * it. The serializer writes the four parts in slot order and reads them back through the
 * non-validating constructor.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Zenletia.JavaScript.AST
{
    public class JSField : JSClassMember
    {
        #region Fields

        public readonly Option<JSKeyword> Static;
        public readonly JSPropertyName Name;
        public readonly Option<JSVarInit> Init;

        #endregion

        #region Properties

        public const string NodeName = "Field";

        #endregion

        #region Constructors

        /// <summary>
        /// Only the name is required. The optional parts are `Option` values and are never checked
        /// for null.
        /// </summary>
        private static bool MemberValidation(JSPropertyName name)
        {
            string name1 = name == null ? "Name" : null;
            if (name1 != null)
                throw new ArgumentNullException(name1, "JSField must not contain null members.");
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JSField(Option<JSKeyword> @static, JSPropertyName name, Option<JSVarInit> init, Option<JSPunctuator> semicolon) : this(MemberValidation(name) ? @static : default, name, init, semicolon, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JSField(Option<JSKeyword> @static, JSPropertyName name, Option<JSVarInit> init, Option<JSPunctuator> semicolon, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name) ? @static : default, name, init, semicolon) { }

        /// <summary>
        /// The semicolon goes to the base constructor. This overload skips validation and is the
        /// one the serializer calls.
        /// </summary>
        protected JSField(Option<JSKeyword> @static, JSPropertyName name, Option<JSVarInit> init, Option<JSPunctuator> semicolon, int __filler)
            : base(semicolon, 0)
        {
            this.Static = @static;
            this.Name = name;
            this.Init = init;
        }

        protected JSField(ref LocationInfo locationInfo, Option<JSKeyword> @static, JSPropertyName name, Option<JSVarInit> init, Option<JSPunctuator> semicolon)
            : base(ref locationInfo, semicolon)
        {
            this.Static = @static;
            this.Name = name;
            this.Init = init;
        }

        /// <summary>
        /// These constructors set none of the field's own parts. The single-argument `ref
        /// LocationInfo` form marks the node as an error for NodeFactory.
        /// </summary>
        protected JSField(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        protected internal JSField(Sequence<PlainAtom> text)
            : base(text)
        { }

        protected internal JSField(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        protected JSField(PlainAtom node)
            : base(node)
        { }

        #endregion

        #region Properties

        protected override int AstType {
            get { return JSConstants.Field; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Slots 0 to 3 are `static`, name, initializer and semicolon. The three optional ones fill
        /// the slot through `Option.Fill`, even when they are empty.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.Static.Fill(ref slot);
                case 1:
                    return slot.Fill(this.Name);
                case 2:
                    return this.Init.Fill(ref slot);
                case 3:
                    return this.Semicolon.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get { return 4; }
        }

        /// <summary>
        /// The shared factory is created lazily on first access.
        /// </summary>
        public static Factory<JSField, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        static NodeFactory factory;

        /// <summary>
        /// This is the base class hook for changing only the semicolon. Every other argument is
        /// null, so all other parts are kept.
        /// </summary>
        protected override JSClassMember CopyClassMember(bool? semicolon, ICopyTrackerTokenSource trackerTokenSource) =>
            this.Copy(null, null, null, semicolon, trackerTokenSource);

        public JSField Copy(bool? @static = null,
                         JSPropertyName name = null,
                         Option<JSVarInit>? init = null,
                         bool? semicolon = null,
                         ICopyTrackerTokenSource trackerTokenSource = null)
        {
            JSField copy = JSEmit.Instance.CreateField(
            @static.HasValue ? @static.Value ? (JSKeyword)Keyword.Static : Option.Empty : this.Static,
            name == null ? Name : name,
            init.HasValue ? init.Value : Init,
            semicolon.HasValue ? semicolon.Value ? (JSPunctuator)Punctuator.Semicolon : Option.Empty : this.Semicolon);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// All four parts go through the replacer context, and a new field is emitted from them.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx) =>
            JSEmit.Instance.CreateField(
                ctx.Apply(this.Static),
                ctx.Apply(this.Name),
                ctx.Apply(this.Init),
                ctx.Apply(this.Semicolon));

        #endregion

        #region NodeFactory

        class NodeFactory : Factory<JSField, Builder>
        {
            protected override JSField CreateErrorNode(ref LocationInfo location)
            { return new JSField(ref location); }
            protected override JSField CreateErrorNode(Sequence<PlainAtom> text)
            { return new JSField(text); }

            public override Builder CreateBuilder(JSField node) => new Builder(node);
        }

        #endregion

        #region Builder

        public class Builder : CompoundBuilder<JSField>
        {
            private bool? @static;
            private JSPropertyName name;
            private Member<JSVarInit> init;
            private bool? semicolon;

            public Builder(JSField origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // When the origin has the token, this stores true. When it lacks the token,
                    // the flag stays null rather than false, so building from an unchanged origin
                    // keeps the original token.
                    if (origin.Static.HasValue)
                        this.@static = origin.Static.HasValue;
                    this.name = origin.Name;
                    if (origin.Init.HasValue)
                        this.init.Value = origin.Init.Value;
                    if (origin.Semicolon.HasValue)
                        this.semicolon = origin.Semicolon.HasValue;
                }
            }

            public override int TypeId {
                get { return JSConstants.Field; }
            }

            public bool? Static {
                get => @static;
                set
                {
                    this.@static = value;
                    SetModified();
                }
            }

            public JSPropertyName Name {
                get => this.name;
                set
                {
                    // With an origin, null is accepted because `Copy` then keeps the origin's
                    // name.
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException("value", "Name value can't be null.");
                    this.name = value;
                    SetModified();
                }
            }

            public JSVarInit Init {
                get => init.Value;
                // Null is accepted here, so the initializer can be cleared.
                set => this.init.SetValue(value, this);
            }

            public TBuilder GetInitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Zenletia.JavaScript.AST.JSVarInit where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                this.GetBuilder(factory, ref init);
            public void SetInitBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Zenletia.JavaScript.AST.JSVarInit =>
                this.init.SetBuilder(builder, this);
            public MemberProxy<JSVarInit> GetInitSlot() => CreateMemberProxy(this, builder => ref builder.init);

            public bool? Semicolon {
                get => semicolon;
                set
                {
                    this.semicolon = value;
                    SetModified();
                }
            }

            /// <summary>
            /// A nested initializer builder, if one was set, is built first; otherwise the stored
            /// value is used. With an origin, that result is wrapped with `Option.New` and passed
            /// to `Copy` together with the tri-state flags. Without an origin, the emitter receives
            /// the name, flags, initializer and comments. Any ArgumentNullException is rethrown as
            /// the builder's missing-member exception.
            /// </summary>
            protected override JSField BuildImpl()
            {
                if (this.Origin != null)
                    return Origin.Copy(@static, name, Option.New(((IBuilder<JSVarInit>)init.Builder)?.Build() ?? init.Value), semicolon, this.CopyTrackerToken);
                try { return JSEmit.Instance.Field(name, @static, ((IBuilder<JSVarInit>)init.Builder)?.Build() ?? init.Value, semicolon, Comments); }
                catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
            }
        }

        #endregion

        #region Serializer

        private const long uniqueKey = 637496680607555497;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<JSField>
        {
            /// <summary>
            /// The key identifies this serializer, which is exported as an `ISerializerDelegate`.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Each optional part serializes itself, including its presence. The order is `static`,
            /// name, initializer, semicolon, and `CreateObject` must read in that same order.
            /// </summary>
            protected override void WriteChildren(JSField node, SerializerContext ctx)
            {
                node.Static.Serialize(ctx);
                ctx.Write(node.Name);
                node.Init.Serialize(ctx);
                node.Semicolon.Serialize(ctx);
            }

            /// <summary>
            /// The non-validating constructor is used, and the semicolon is passed last so the base
            /// class receives it.
            /// </summary>
            protected override JSField CreateObject(SerializerContext ctx)
            {
                var obj = new JSField(Option<JSKeyword>.Read(ctx), (JSPropertyName)ctx.Read(),
                               Option<JSVarInit>.Read(ctx), Option<JSPunctuator>.Read(ctx), 0);
                return obj;
            }
        }

        #endregion
    }
}
