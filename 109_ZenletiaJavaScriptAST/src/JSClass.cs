/*
 * Represents a JavaScript class declaration as a statement node with a class keyword, a name, an
 * optional extends clause, a body and an optional trailing semicolon. The keyword, name and body
 * are required and are checked by the internal constructors, while the two optional parts are held
 * as Option values that may be empty. Generic tree code sees the five parts as ordered slots, and
 * the serializer writes and reads them in that same order, using Option's own read and write for
 * the optional ones. The nested Builder edits an existing class through Copy or creates a new one
 * through JSEmit.
 */
using Zenletia.Common.AST;
#pragma warning disable

using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST
{
    /// <summary>
    /// Generated from: ECMAScript JSClass rule
    /// </summary>
    public class JSClass : JSStat
    {
        /// <summary>
        /// Node type name.
        /// </summary>
        public const string NodeName = "Class";

        /// <summary>
        /// Returned by the nested Serializer as its Key, so changing it changes the key under which
        /// this node type's serialized form is identified.
        /// </summary>
        private const long uniqueKey = 637496077867303568L;

        /// <summary>
        /// _Class member node.
        /// </summary>
        public readonly JSKeyword Class;

        /// <summary>
        /// _Name member node.
        /// </summary>
        public readonly JSIdent Name;

        /// <summary>
        /// _Extends member node.
        /// </summary>
        public readonly Option<JSExtends> Extends;

        /// <summary>
        /// _Body member node.
        /// </summary>
        public readonly JSClassBody Body;

        /// <summary>
        /// _Semicolon member node.
        /// </summary>
        public readonly Option<JSPunctuator> Semicolon;

        #region Node members
        /// <summary>
        /// Constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JSClass(JSKeyword @class, JSIdent name, Option<JSExtends> extends, JSClassBody body, Option<JSPunctuator> semicolon)
            : this(MemberValidation(@class, name, body) ? @class : null, name, extends, body, semicolon, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSKeyword @class, JSIdent name, JSClassBody body)
        {
            string paramName = @class == null ? nameof(Class) : name == null ? nameof(Name) : body == null ? nameof(Body) : null;

            if (paramName != null)
                throw new ArgumentNullException(paramName, $"{nameof(JSClass)} must not contain null members.");

            return true;
        }

        /// <summary>
        /// Main constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected JSClass(JSKeyword @class, JSIdent name, Option<JSExtends> extends, JSClassBody body, Option<JSPunctuator> semicolon, int __filler)
            : base(0)
        {
            // The int filler only distinguishes this unchecked overload from the validating
            // internal one; the serializer calls it directly, so deserialized nodes are not
            // null-checked.
            Class = @class;
            Name = name;
            Extends = extends;
            Body = body;
            Semicolon = semicolon;
        }
        #endregion
        #region Error support members
        /// <summary>
        /// Constructor for erroneous node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JSClass(JSKeyword @class, JSIdent name, Option<JSExtends> extends, JSClassBody body, Option<JSPunctuator> semicolon, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@class, name, body) ? @class : null, name, extends, body, semicolon)
        {
        }

        /// <summary>
        /// Prototype constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected JSClass(ref LocationInfo locationInfo, JSKeyword @class, JSIdent name, Option<JSExtends> extends, JSClassBody body, Option<JSPunctuator> semicolon)
            : base(ref locationInfo, false)
        {
            // Assigns like the main constructor, but the base gets a location and a non-error
            // flag; the internal location constructor validates before reaching here.
            Class = @class;
            Name = name;
            Extends = extends;
            Body = body;
            Semicolon = semicolon;
        }

        /// <summary>
        /// Main prototype constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected JSClass(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Erroneous list constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal JSClass(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Erroneous prototype list constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal JSClass(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Only the base receives the atom. None of the five members is set, so the required ones
        /// stay null and the Options keep their default value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected JSClass(PlainAtom node)
            : base(node)
        {
        }
        #endregion
        #region Non-terminal members.
        /// <summary>
        /// Numeric type id for this node kind; Builder.TypeId returns the same constant.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => JSConstants.Class;

        /// <summary>
        /// Slots follow declaration order. The optional parts fill their slot through Option.Fill,
        /// so an absent extends clause or semicolon still occupies a fixed position and Body is
        /// always slot 3.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Class);
                case 1: return slot.Fill(Name);
                case 2: return Extends.Fill(ref slot);
                case 3: return slot.Fill(Body);
                case 4: return Semicolon.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Counts all five slots, including the optional ones when they are empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;
        #endregion

        #region Factory support
        /// <summary>
        /// Created on the first read of Factory and reused by every later read.
        /// </summary>
        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<JSClass, JSClass.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        #endregion

        #region Primary operations support

        /// <summary>
        /// Class is always taken from this node and cannot be changed through Copy, while Name and
        /// Body keep this node's values when null. Extends is a nullable Option: null keeps the
        /// current clause, and any passed Option, even an empty one, replaces it. Semicolon is a
        /// bool?: null keeps the current one, true adds a new semicolon punctuator and false drops
        /// it, so Copy(semicolon: false) yields a class with no trailing semicolon.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new JSClass Copy(JSIdent name = null, Option<JSExtends>? extends = null, JSClassBody body = null, bool? semicolon = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = JSEmit.Instance.CreateClass(Class, name ?? Name, extends ?? Extends, body ?? Body, semicolon == null ? Semicolon : (semicolon.Value ? (Option<JSPunctuator>)(JSPunctuator)Punctuator.Semicolon : Option.Empty));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        #endregion

        #region Replacement support
        /// <summary>
        /// Passes all five parts through the replacer context in slot order, the optional ones as
        /// Options, and builds a new class from the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => JSEmit.Instance.CreateClass(ctx.Apply<JSKeyword>(Class), ctx.Apply<JSIdent>(Name), ctx.Apply<JSExtends>(Extends), ctx.Apply<JSClassBody>(Body), ctx.Apply<JSPunctuator>(Semicolon));
        #endregion


        #region NodeFactory class

        /// <summary>
        /// Supplies the shared Factory property with error nodes, made from a location or from raw
        /// text, and with builders seeded from an existing class node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSClass, JSClass.Builder>
        {
            #region Error support
            /// <summary>
            /// Creates error node
            /// </summary>
            protected override JSClass CreateErrorNode(ref LocationInfo location)
                => new JSClass(ref location);

            protected override JSClass CreateErrorNode(Sequence<PlainAtom> text)
                => new JSClass(text);

            #endregion 

            #region Builder

            /// <summary>
            /// Creates a builder from a node
            /// </summary>
            public override JSClass.Builder CreateBuilder(JSClass node) => new JSClass.Builder(node);
            #endregion
        }
        #endregion
        #region Serializer class

        /// <summary>
        /// Exported as a serializer delegate. The write order here must match the read order in
        /// CreateObject, because values are read back by position.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<JSClass>
        {
            /// <summary>
            /// Serializer unique key
            /// </summary>
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// Writes children members of a node to a stream
            /// </summary>
            protected override void WriteChildren(JSClass node, SerializerContext ctx)
            {
                ctx.Write<JSKeyword>(node.Class);
                ctx.Write<JSIdent>(node.Name);
                node.Extends.Serialize(ctx);
                ctx.Write<JSClassBody>(node.Body);
                node.Semicolon.Serialize(ctx);
            }

            /// <summary>
            /// Reads node from the a stream
            /// </summary>
            protected override JSClass CreateObject(SerializerContext ctx)
            {
                // Reads in the write order: keyword, name, Option-encoded extends, body, then
                // Option-encoded semicolon; the filler overload skips the null checks.
                var result = new JSClass((JSKeyword)ctx.Read(), (JSIdent)ctx.Read(), Option<JSExtends>.Read(ctx), (JSClassBody)ctx.Read(), Option<JSPunctuator>.Read(ctx), 0);
                return result;
            }
        }
        #endregion

        #region Builder class

        /// <summary>
        /// Holds the name as a plain value with no child builder, and holds the semicolon as a
        /// bool? that says whether to have one, not as a punctuator node. The class keyword cannot
        /// be edited: BuildImpl passes no keyword to JSEmit.Class, and Copy reuses the origin's.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSClass>
        {
            JSIdent name;
            Member<JSExtends> extends;
            Member<JSClassBody> body;
            bool? semicolon;

            /// <summary>
            /// Constructor.
            /// </summary>
            public Builder(JSClass origin = null)
                : base(origin)
            {
                // Copies values from an existing node; the extends member is set only when the
                // origin has a clause and is left unset otherwise.
                if (origin != null)
                {
                    name = origin.Name;
                    if (origin.Extends.HasValue)
                        extends.Value = origin.Extends.Value;
                    body.Value = origin.Body;
                    // semicolon becomes true only when the origin has one; otherwise it stays
                    // null, which Copy reads as keeping the origin's, here none.
                    if (origin.Semicolon.HasValue)
                        semicolon = origin.Semicolon.HasValue;
                }
            }

            public override int TypeId => JSConstants.Class;

            public JSIdent Name
            {
                get => name;
                set
                {
                    // Null is accepted only when editing an origin, because Copy then falls back
                    // to the origin's name; a new class must be given a name.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), $"Name value can't be null.");
                    name = value;
                    SetModified();
                }
            }

            public JSExtends Extends
            {
                get => extends.Value;
                // Null is allowed here, since the extends clause is optional.
                set => extends.SetValue(value, this);
            }

            public TBuilder GetExtendsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : JSExtends
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                    GetBuilder<JSExtends, TNode, TBuilder>(factory, ref extends);

            public void SetExtendsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : JSExtends =>
                    extends.SetBuilder(builder, this);

            public MemberProxy<JSExtends> GetExtendsSlot() =>
                CreateMemberProxy<Builder, JSExtends>(this, static (Builder builder) => ref builder.extends);

            public JSClassBody Body
            {
                get => body.Value;
                set => body.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"Body value can't be null."), this);
            }

            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : JSClassBody
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                    GetBuilder<JSClassBody, TNode, TBuilder>(factory, ref body);

            /// <summary>
            /// Shortcut that uses JSClassBody's own factory and builder types.
            /// </summary>
            public JSClassBody.Builder GetBodyBuilder() =>
                GetBodyBuilder<JSClassBody, JSClassBody.Builder>(JSClassBody.Factory);

            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : JSClassBody =>
                    body.SetBuilder(builder, this);

            public MemberProxy<JSClassBody> GetBodySlot() =>
                CreateMemberProxy<Builder, JSClassBody>(this, static (Builder builder) => ref builder.body);

            /// <summary>
            /// null means unspecified and, when copying, keeps the origin's semicolon; true and
            /// false ask for one or for none.
            /// </summary>
            public bool? Semicolon
            {
                get => semicolon;
                set
                {
                    semicolon = value;
                    SetModified();
                }
            }

            /// <summary>
            /// For extends and body, a child builder, when one is set, takes priority over a stored
            /// value and is built here first.
            /// </summary>
            protected override JSClass BuildImpl()
            {
                // Extends is passed wrapped by Option.New rather than as null, so Copy replaces
                // the origin's clause with the builder's current one instead of keeping it.
                if (Origin != null)
                    return Origin.Copy(name, Option.New(extends.Builder?.Build() ?? extends.Value), body.Builder?.Build() ?? body.Value, semicolon, CopyTrackerToken);
                try
                {
                    // Without an origin, JSEmit.Class builds the node and also receives the
                    // builder's Comments; an ArgumentNullException from an unset required member
                    // becomes the builder's missing-member exception.
                    return JSEmit.Instance.Class(name, extends.Builder?.Build() ?? extends.Value, body.Builder?.Build() ?? body.Value, semicolon, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

        }
        #endregion
    }
}
