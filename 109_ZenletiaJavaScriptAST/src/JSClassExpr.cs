/*
 * Defines the immutable syntax-tree node for a JavaScript class expression, made of a 'class'
 * keyword, an optional name, an optional extends clause and a class body. The constructors reject
 * a null keyword or body, while the name and extends clause are Options and may be absent. The
 * serializer writes the four children in order and reads them back in the same order, and GetSlot
 * exposes them at indices 0 to 3. The nested Builder keeps the name as a plain field and keeps
 * extends and body in member holders that carry either a value or a sub-builder; BuildImpl
 * resolves those sub-builders before it copies an origin or emits a new node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST
{
    /// <summary>
    ///Represents a class expression
    /// </summary>
    public class JSClassExpr : JSExpr
    {
        /// <summary>
        /// The 'class' keyword
        /// </summary>
        public readonly JSKeyword Class;

        /// <summary>
        /// The optional class name
        /// </summary>
        public readonly Option<JSIdent> Name;

        /// <summary>
        /// The optional extends clause
        /// </summary>
        public readonly Option<JSExtends> Extends;

        /// <summary>
        /// The class body
        /// </summary>
        public readonly JSClassBody Body;

        /// <summary>
        /// The XML node name for the node 'ClassExpr'
        /// </summary>
        public const string NodeName = "ClassExpr";

        /// <summary>
        /// Filled by the Factory property on its first read and reused by every later read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Gets the factory for "JSClassExpr" nodes.
        /// </summary>                
        [ExcludeFromCodeCoverage]
        public static new Factory<JSClassExpr, Builder> Factory => factory ?? (factory = new NodeFactory());

        #region Serializable
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<JSClassExpr, Builder>
        {
            protected override JSClassExpr CreateErrorNode(ref LocationInfo location)
                => new JSClassExpr(ref location);

            protected override JSClassExpr CreateErrorNode(Sequence<PlainAtom> text)
                => new JSClassExpr(text);

            public override Builder CreateBuilder(JSClassExpr node)
                => new Builder(node);
        }

        /// <summary>
        /// Returned as the serializer's Key for this node type; JSClassBody uses a different value.
        /// </summary>
        private const long uniqueKey = 637496631140128643L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSClassExpr>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The two optional children are written through their Option, so an absent name or
            /// extends clause is still written in its position and the four reads in CreateObject
            /// stay aligned.
            /// </summary>
            protected override void WriteChildren(JSClassExpr node, SerializerContext ctx)
            {
                ctx.Write(node.Class);
                node.Name.Serialize(ctx);
                node.Extends.Serialize(ctx);
                ctx.Write(node.Body);
            }
            protected override JSClassExpr CreateObject(SerializerContext ctx)
            {
                // Reads the keyword, name, extends clause and body in write order, then uses the
                // filler overload, which skips null validation.
                JSClassExpr result = new JSClassExpr(
                   (JSKeyword)ctx.Read(),
                   Option<JSIdent>.Read(ctx),
                   Option<JSExtends>.Read(ctx),
                   (JSClassBody)ctx.Read(),
                   0
                );

                return result;
            }
        }
        #endregion Serializable

        #region Constructors

        /// <summary>
        /// Only the keyword and the body are validated here, because the name and extends clause
        /// are Options whose absence is legal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSClassExpr(JSKeyword @class, Option<JSIdent> name, Option<JSExtends> extends, JSClassBody body)
           : this(MemberValidation(@class, body) ? @class : default, name, extends, body, 0) //First parameter will always be returned
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSKeyword @class, JSClassBody body)
        {
            // The keyword is checked before the body, so a node with both null reports only
            // "Class".
            if (@class == null) throw new ArgumentNullException("Class", "JSClassExpr must not contain null members.");
            else if (body == null) throw new ArgumentNullException("Body", "JSClassExpr must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns all four children with no checks; the int parameter only separates this overload
        /// from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSClassExpr(JSKeyword @class, Option<JSIdent> name, Option<JSExtends> extends, JSClassBody body, int __filler)
           : base(0) //Independent Parameter __filler is just a garbage parameter for overload resolution
        {
            this.Class = @class;
            this.Name = name;
            this.Extends = extends;
            this.Body = body;
        }

        [ExcludeFromCodeCoverage]
        internal JSClassExpr(JSKeyword @class, Option<JSIdent> name, Option<JSExtends> extends, JSClassBody body, ref LocationInfo locationInfo)
           : this(ref locationInfo, MemberValidation(@class, body) ? @class : default, name, extends, body)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSClassExpr(ref LocationInfo locationInfo, JSKeyword @class, Option<JSIdent> name, Option<JSExtends> extends, JSClassBody body)
           : base(ref locationInfo, false)
        {
            this.Class = @class;
            this.Name = name;
            this.Extends = extends;
            this.Body = body;
        }

        [ExcludeFromCodeCoverage]
        protected JSClassExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal JSClassExpr(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal JSClassExpr(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }

        [ExcludeFromCodeCoverage]
        protected JSClassExpr(PlainAtom node) : base(node) { }
        #endregion Constructors

        [ExcludeFromCodeCoverage]
        protected override int AstType => JSConstants.ClassExpr;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the keyword, 1 the name, 2 the extends clause and 3 the body; the two
            // Options fill their own slots.
            switch (index)
            {
                case 0: return slot.Fill(Class);
                case 1: return Name.Fill(ref slot);
                case 2: return Extends.Fill(ref slot);
                case 3: return slot.Fill(Body);

                // Any index outside 0 to 3 throws ArgumentException.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Reports Atomic whatever the children are.
        /// </summary>
        public override Precedence Precedence
        {
            get
            {
                return Precedence.Atomic;
            }
        }

        #region Producers
        /// <summary>
        /// The nullable Option parameters tell "not supplied" (null, so the current child is kept)
        /// apart from a supplied Option, which replaces the current child even when it holds no
        /// value. A null body keeps the current body, and the keyword is always kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSClassExpr Copy(
      Option<JSIdent>? name = default(Option<JSIdent>?),
      Option<JSExtends>? extends = default(Option<JSExtends>?),
      JSClassBody body = default(JSClassBody),
      ICopyTrackerTokenSource trackerTokenSource = null)
        {
            JSClassExpr result = JSEmit.Instance.CreateClassExpr(
               this.Class,
               name != null ? name.Value : this.Name,
               extends != null ? extends.Value : this.Extends,
               body ?? this.Body
            );
            this.TrackCopy(result, trackerTokenSource);

            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
              => JSEmit.Instance.CreateClassExpr(
                   ctx.Apply(Class),
                   ctx.Apply(Name),
                   ctx.Apply(Extends),
                   ctx.Apply(Body)
                );
        #endregion

        #region Builder
        /// <summary>
        /// Builds or edits "JSClassExpr" nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSClassExpr>
        {
            /// <summary>
            /// The name is kept as a plain JSIdent and cast to Option&lt;JSIdent&gt; at build time;
            /// it has no sub-builder, unlike extends and body.
            /// </summary>
            private JSIdent name;
            /// <summary>
            /// Each member holder stores either a direct value or a sub-builder, and a
            /// sub-builder's result takes priority at build time.
            /// </summary>
            private BaseBuilder.Member<JSExtends> extends;
            private BaseBuilder.Member<JSClassBody> body;

            public Builder(JSClassExpr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Optional children are copied only when present; the body is always copied
                    // because the node cannot lack one.
                    if (origin.Name.HasValue) name = origin.Name.Value;
                    if (origin.Extends.HasValue) extends.Value = origin.Extends.Value;
                    body.Value = origin.Body;
                }
            }

            public override int TypeId => JSConstants.ClassExpr;

            public JSIdent Name
            {
                get => name;
                // No null check is made, so assigning null clears the name. The builder is marked
                // modified.
                set
                {
                    name = value;
                    SetModified();
                }
            }

            public JSExtends Extends
            {
                get => extends.Value;
                // Unlike Body, this setter accepts null, which leaves the class with no extends
                // clause.
                set => extends.SetValue(value, this);
            }

            /// <summary>
            /// Gets or creates a sub-builder for the extends clause through the given factory and
            /// stores it in the extends holder.
            /// </summary>
            public TBuilder GetExtendsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : JSExtends
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder<JSExtends, TNode, TBuilder>(factory, ref extends);

            /// <summary>
            /// The cast lets a builder for any JSExtends subtype be stored in the holder typed for
            /// JSExtends.
            /// </summary>
            public void SetExtendsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExtends
                => extends.SetBuilder((IAstBuilder<JSExtends>)builder, this);

            /// <summary>
            /// The proxy reaches the extends holder by reference, so changes made through it land
            /// in this builder.
            /// </summary>
            public MemberProxy<JSExtends> GetExtendsSlot()
                => CreateMemberProxy<Builder, JSExtends>(this, builder => ref builder.extends);

            public JSClassBody Body
            {
                get => body.Value;
                // A null body throws at assignment time instead of failing later in BuildImpl.
                set => body.SetValue(value ?? throw new ArgumentNullException("value", "Body value can't be null."), this);
            }

            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : JSClassBody
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder<JSClassBody, TNode, TBuilder>(factory, ref body);

            /// <summary>
            /// Shortcut that uses JSClassBody's own factory and builder type.
            /// </summary>
            public JSClassBody.Builder GetBodyBuilder()
                => GetBodyBuilder<JSClassBody, JSClassBody.Builder>(JSClassBody.Factory);

            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSClassBody
                => body.SetBuilder((IAstBuilder<JSClassBody>)builder, this);

            public MemberProxy<JSClassBody> GetBodySlot()
                => CreateMemberProxy<Builder, JSClassBody>(this, builder => ref builder.body);

            /// <summary>
            /// With an origin, all three editable children are always passed to Copy. Because
            /// extends is wrapped with Option.New, the Option argument is never null, so the
            /// builder's state decides the clause rather than Copy's keep-current path. Without an
            /// origin, any ArgumentNullException raised by JSEmit.ClassExpr, such as one caused by
            /// a missing body, is rethrown as a missing-member exception.
            /// </summary>
            protected override JSClassExpr BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        (Option<JSIdent>)name,
                        Option.New(extends.Builder?.Build() ?? extends.Value),
                        body.Builder?.Build() ?? body.Value,
                        CopyTrackerToken);

                try
                {
                    return JSEmit.Instance.ClassExpr(
                        name,
                        extends.Builder?.Build() ?? extends.Value,
                        body.Builder?.Build() ?? body.Value,
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion Builder
    }
}
