/*
 * Represents a JavaScript arrow function as an immutable syntax-tree node: an optional async
 * keyword, an argument list, the arrow operator and a body that is either an expression or a
 * block. Public constructors check that arguments, arrow and body hold values before storing them,
 * while the serializer's read path skips that check. GetSlot, Replace and the serializer all walk
 * the four children in the same order: async, arguments, arrow, body. The nested Builder tracks
 * async as a nullable flag, arguments as a member that may carry its own sub-builder, and body as
 * a choice with an optional choice builder, then either copies the origin node or emits a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Zenletia.JavaScript.AST
{
    public class JSArrowFunction : JSExpr
    {
        public readonly Option<JSKeyword> Async;
        public readonly JSArgumentList Arguments;
        public readonly JSOperator Arrow;
        public readonly Choice<JSExpr, JSBlock> Body;
        public const string NodeName = "ArrowFunction";
        static NodeFactory factory;
        const long uniqueKey = 637375086704495103L;

        /// <summary>
        /// Arrow functions report assignment-level precedence rather than atomic, unlike array
        /// literals.
        /// </summary>
        public override Precedence Precedence => Precedence.Assignment;

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(JSArgumentList arguments, JSOperator arrow, Choice<JSExpr, JSBlock> body)
        {
            // Async is not checked because an empty option is valid; the body is checked through
            // the value it holds, not the choice itself.
            var isNull = arguments == null ? "Arguments" : arrow == null ? "Arrow" : body.Value == null ? "Body" : null;
            if (isNull != null) throw new ArgumentNullException(isNull, "JSArrowFunction must not contain null members.");
            return true;
        }

        /// <summary>
        /// The ternary only forces validation to run first; it always yields the given async value,
        /// since validation either throws or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSArrowFunction(Option<JSKeyword> async, JSArgumentList arguments, JSOperator arrow, Choice<JSExpr, JSBlock> body) : this(MemberValidation(arguments, arrow, body) ? async : default, arguments, arrow, body, 0) { }

        [ExcludeFromCodeCoverage]
        internal JSArrowFunction(Option<JSKeyword> async, JSArgumentList arguments, JSOperator arrow, Choice<JSExpr, JSBlock> body, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(arguments, arrow, body) ? async : default, arguments, arrow, body) { }

        /// <summary>
        /// The filler parameter selects this non-validating overload, used when deserializing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSArrowFunction(Option<JSKeyword> async, JSArgumentList arguments, JSOperator arrow, Choice<JSExpr, JSBlock> body, int __filler)
            : base (0)
        {
            Async = async;
            Arguments = arguments;
            Arrow = arrow;
            Body = body;
        }

        [ExcludeFromCodeCoverage]
        protected JSArrowFunction(ref LocationInfo locationInfo, Option<JSKeyword> async, JSArgumentList arguments, JSOperator arrow, Choice<JSExpr, JSBlock> body)
           : base (ref locationInfo, false)
        {
            Async = async;
            Arguments = arguments;
            Arrow = arrow;
            Body = body;
        }

        [ExcludeFromCodeCoverage]
        protected JSArrowFunction(ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal JSArrowFunction(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal JSArrowFunction(ref LocationInfo locationInfo)
           : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected JSArrowFunction(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => JSConstants.ArrowFunction;

        /// <summary>
        /// Optional and choice children fill the slot themselves; indices 0 to 3 must match
        /// SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Async.Fill(ref slot);
                case 1: return slot.Fill(Arguments);
                case 2: return slot.Fill(Arrow);
                case 3: return Body.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<JSArrowFunction, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Async is tri-state: null keeps the current keyword, true inserts the async keyword and
        /// false removes it. A body of kind None keeps the existing body, and the arrow operator is
        /// always kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSArrowFunction Copy(bool? async = null, JSArgumentList arguments = null, Choice<JSExpr, JSBlock> body = default(Choice<JSExpr, JSBlock>), ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // For example, Copy(async: false) on `async x => x` yields a node with an empty Async
            // option and the same arguments, arrow and body.
            var copy = JSEmit.Instance.CreateArrowFunction(
                async == null ? Async : async.Value ? (Option<JSKeyword>)(JSKeyword)Keyword.Async : (Option<JSKeyword>)Option.Empty,
                arguments ?? Arguments, 
                Arrow, 
                body.Kind == ChoiceKind.None ? Body : body);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateArrowFunction(
            ctx.Apply(Async), 
            ctx.Apply(Arguments), 
            ctx.Apply(Arrow), 
            ctx.Apply(Body));

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<JSArrowFunction, Builder>
        {
            protected override JSArrowFunction CreateErrorNode(ref LocationInfo location) => new JSArrowFunction(ref location);
            protected override JSArrowFunction CreateErrorNode(Sequence<PlainAtom> text) => new JSArrowFunction(text);

            public override Builder CreateBuilder(JSArrowFunction node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSArrowFunction>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(JSArrowFunction node, SerializerContext ctx)
            {
                node.Async.Serialize(ctx);
                ctx.Write(node.Arguments);
                ctx.Write(node.Arrow);
                node.Body.Serialize(ctx);
            }

            protected override JSArrowFunction CreateObject(SerializerContext ctx)
            {
                var node = new JSArrowFunction(
                    Option<JSKeyword>.Read(ctx), 
                    (JSArgumentList)ctx.Read(), 
                    (JSOperator)ctx.Read(), 
                    Choice<JSExpr,JSBlock>.Read(ctx), 0);
                return node;
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSArrowFunction>
        {
            /// <summary>
            /// The builder stores async as a nullable flag instead of the keyword token; null means
            /// leave it unchanged.
            /// </summary>
            bool? async;
            Member<JSArgumentList> arguments;
            Choice<JSExpr, JSBlock> body;
            ChoiceBuilder<JSExpr, JSBlock> bodyBuilder;
            public Builder(JSArrowFunction? origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // A non-async origin leaves the flag null, which Copy treats as keeping the
                    // existing empty option, so the result is the same.
                    if (origin.Async.HasValue) async = origin.Async.HasValue; // we only store the sign for builder purposes
                    arguments.Value = origin.Arguments;
                    body = origin.Body;
                }
            }
            public override int TypeId => AST.JSConstants.ArrowFunction;
            public bool? Async { get { return async; } set { async = value; SetModified(); } }
            public JSArgumentList Arguments
            {
                get { return arguments.Value; }
                // Arguments can never be cleared to null, whether or not the builder has an
                // origin.
                set { arguments.SetValue(value ?? throw new ArgumentNullException("value", "Arguments value can't be null."), this); }
            }
            /// <summary>
            /// Returns a typed sub-builder for the arguments member, created through the supplied
            /// factory.
            /// </summary>
            public TBuilder GetArgumentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSArgumentList where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<JSArgumentList, TNode, TBuilder>(factory, ref arguments);
            public void SetArgumentsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSArgumentList => arguments.SetBuilder(builder, this);
            /// <summary>
            /// The proxy reaches the arguments member by reference, so edits through it change this
            /// builder's own field.
            /// </summary>
            public MemberProxy<JSArgumentList> GetArgumentsSlot() => CreateMemberProxy(this, o => ref o.arguments);
            /// <summary>
            /// The choice builder is created once from the current body and reused until Body is
            /// reassigned.
            /// </summary>
            public ChoiceBuilder<JSExpr, JSBlock> BodyBuilder => bodyBuilder = bodyBuilder ?? CreateChoiceBuilder(body); //recycle
            public Choice<JSExpr, JSBlock> Body
            {
                get => body;
                set
                {
                    // A null body is rejected only when there is no origin, since Copy treats an
                    // empty choice as keeping the origin's body.
                    if (Origin == null && value.Value == null) throw new ArgumentNullException("value", "Body value can't be null.");
                    body = value;
                    SetModified();
                    bodyBuilder = null; // discard Builder
                }
            }
            /// <summary>
            /// When a body builder exists, its result is also stored back into the body field
            /// before use, so body reflects the built value afterwards.
            /// </summary>
            protected override JSArrowFunction BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        async, 
                        arguments.GetValue(), 
                        bodyBuilder != null ? body = bodyBuilder.Build() : body,
                        CopyTrackerToken
                    );

                try
                {
                    // Emission takes arguments and body before async, unlike Copy, which puts
                    // async first.
                    return JSEmit.Instance.ArrowFunction(
                        arguments.GetValue(), 
                        bodyBuilder != null ? body = bodyBuilder.Build() : body,
                        async, 
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null member reported during emission is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
