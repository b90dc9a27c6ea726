using Zenletia.Common.AST;


using System;


using System.Linq.Expressions;



using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;



using Zenletia.Common;

using Zenletia.Common.Tools;

using System.Diagnostics.CodeAnalysis;


namespace Zenletia.JavaScript.AST
{
    /// <summary>
    /// Syntax node for a try statement: the keyword, the body block, and an optional catch and an
    /// optional finally clause. The node itself does not require either clause to be present.
    /// </summary>
    public class JSTry : JSStat
    {
        /// <summary>
        /// Stores node 'Try'.
        /// </summary>
        public readonly JSKeyword Try;

        /// <summary>
        /// Stores node 'Body'.
        /// </summary>
        public readonly JSBlock Body;

        /// <summary>
        /// Stores node 'Catch'.
        /// </summary>
        public readonly Option<JSCatch> Catch;

        /// <summary>
        /// Stores node 'Finally'.
        /// </summary>
        public readonly Option<JSFinally> Finally;

        /// <summary>
        /// Name of the node.
        /// </summary>
        public const string NodeName = "Try";

        private static NodeFactory factory;

        /// <summary>
        /// Identifies this node type in serialized data. It must stay stable and differ from the
        /// keys of other node types.
        /// </summary>
        private const long uniqueKey = 635931956088227754L;

        /// <summary>
        /// Constructor which can initialize all members.
        /// </summary>
        /// <param name="try">node of type 'JSKeyword' initializing member 'Try'.</param>
        /// <param name="body">node of type 'JSBlock' initializing member 'Body'.</param>
        /// <param name="catch">node of type 'Option&lt;JSCatch&gt;' initializing member 'Catch'.</param>
        /// <param name="finally">node of type 'Option&lt;JSFinally&gt;' initializing member 'Finally'.</param>
        [ExcludeFromCodeCoverage]
        internal JSTry(JSKeyword @try, JSBlock body, Option<JSCatch> @catch, Option<JSFinally> @finally)
            : this(MemberValidation(@try, body) ? @try : default, body, @catch, @finally, 0)
        {
        }

        /// <summary>
        /// Runs inside the constructor initializer so null members are rejected before the base
        /// constructor runs. It never returns false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(JSKeyword @try, JSBlock body)
        {
            // A null keyword is reported under the node name rather than a member name. The
            // keyword is checked before the body.
            var __name = @try == null ? NodeName : body == null ? "Body" : null;
            if (__name != null) throw new ArgumentNullException(__name, "JSTry must not contain null members.");
            return true;
        }

        /// <summary>
        /// Constructor which can initialize all members.
        /// </summary>
        /// <param name="try">node of type 'JSKeyword' initializing member 'Try'.</param>
        /// <param name="body">node of type 'JSBlock' initializing member 'Body'.</param>
        /// <param name="catch">node of type 'Option&lt;JSCatch&gt;' initializing member 'Catch'.</param>
        /// <param name="finally">node of type 'Option&lt;JSFinally&gt;' initializing member 'Finally'.</param>
        [ExcludeFromCodeCoverage]
        protected JSTry(
            JSKeyword @try,
            JSBlock body,
            Option<JSCatch> @catch,
            Option<JSFinally> @finally,
            int __filler)
            : base(0)
        {
            Try = @try;
            Body = body;
            Catch = @catch;
            Finally = @finally;
        }

        /// <summary>
        /// Constructor with <paramref name="locationInfo"/> that can initialize all members.
        /// </summary>
        /// <param name="try">node of type 'JSKeyword' initializing member 'Try'.</param>
        /// <param name="body">node of type 'JSBlock' initializing member 'Body'.</param>
        /// <param name="catch">node of type 'Option&lt;JSCatch&gt;' initializing member 'Catch'.</param>
        /// <param name="finally">node of type 'Option&lt;JSFinally&gt;' initializing member 'Finally'.</param>
        /// <param name="locationInfo">Location information.</param>
        [ExcludeFromCodeCoverage]
        internal JSTry(
            JSKeyword @try,
            JSBlock body,
            Option<JSCatch> @catch,
            Option<JSFinally> @finally,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@try, body) ? @try : default, body, @catch, @finally)
        {
        }

        /// <summary>
        /// Constructor with <paramref name="locationInfo"/> that can initialize all members.
        /// </summary>
        /// <param name="try">node of type 'JSKeyword' initializing member 'Try'.</param>
        /// <param name="body">node of type 'JSBlock' initializing member 'Body'.</param>
        /// <param name="catch">node of type 'Option&lt;JSCatch&gt;' initializing member 'Catch'.</param>
        /// <param name="finally">node of type 'Option&lt;JSFinally&gt;' initializing member 'Finally'.</param>
        /// <param name="locationInfo">Location information.</param>
        [ExcludeFromCodeCoverage]
        protected JSTry(ref LocationInfo locationInfo, JSKeyword @try, JSBlock body, Option<JSCatch> @catch, Option<JSFinally> @finally) : base(ref locationInfo, false)
        {
            Try = @try;
            Body = body;
            Catch = @catch;
            Finally = @finally;
        }

        /// <summary>
        /// Used for error nodes. Every member stays null, so children must not be assumed to be
        /// present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSTry(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal JSTry(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor that always passes true for the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSTry(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected JSTry(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get => JSConstants.Try; }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The slot order of keyword, body, catch and finally must match the serializer order
            // and SlotCount.
            switch (index)
            {
                case 0:
                    return slot.Fill(Try);
                case 1:
                    return slot.Fill(Body);
                case 2:
                    return Catch.Fill(ref slot);
                case 3:
                    return Finally.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 4; }

        /// <summary>
        /// Gets the node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<JSTry, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the existing child. A non-null Option, even an empty one, replaces
        /// it, so passing an empty Option removes the clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSTry Copy(JSBlock body = null, Option<JSCatch>? @catch = null, Option<JSFinally>? @finally = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            JSTry result = JSEmit.Instance.CreateTry(Try, body ?? Body, @catch.HasValue ? @catch.Value : Catch, @finally.HasValue ? @finally.Value : Finally);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateTry(ctx.Apply(Try), ctx.Apply(Body), ctx.Apply(Catch), ctx.Apply(Finally));



        /// <summary>
        /// Factory object for <see cref="JSTry"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSTry, Builder>
        {
            protected override JSTry CreateErrorNode(ref LocationInfo location) => new JSTry(ref location);
            protected override JSTry CreateErrorNode(Sequence<PlainAtom> text) => new JSTry(text);


            public override Builder CreateBuilder(JSTry node) => new Builder(node);
        }

        /// <summary>
        /// Serializer object for <see cref="JSTry"/> nodes.
        /// </summary>
        [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<JSTry>
        {
            public override long Key { get => uniqueKey; }


            /// <summary>
            /// Children are written in slot order. CreateObject reads them back in the same order,
            /// so both methods must change together.
            /// </summary>
            protected override void WriteChildren(JSTry node, SerializerContext ctx)
            {
                ctx.Write(node.Try);
                ctx.Write(node.Body);
                node.Catch.Serialize(ctx);
                node.Finally.Serialize(ctx);
            }

            protected override JSTry CreateObject(SerializerContext ctx)
            {
                // Goes through the non-validating constructor, so stored members are taken without
                // the null checks.
                var result = new JSTry(
                (JSKeyword)ctx.Read(),
                (JSBlock)ctx.Read(),
                Option < JSCatch >.Read(ctx),
                Option < JSFinally >.Read(ctx)
            , 0);
                return result;
            }
        }


        /// <summary>
        /// Builder for <see cref="JSTry"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSTry>
        {
            public Builder(JSTry origin = null) : base(origin)
            {
                if (origin != null)
                {
                    body.Value = origin.Body;
                    // Optional clauses are copied only when present, so an absent clause leaves
                    // the member unset.
                    if (origin.Catch.HasValue) @catch.Value = origin.Catch.Value;
                    if (origin.Finally.HasValue) @finally.Value = origin.Finally.Value;
                }
            }

            public override int TypeId { get => JSConstants.Try; }

            #region Properties

            private BaseBuilder.Member<JSBlock> body;

            public JSBlock Body
            {
                get => body.Value;
                // Body is required, so null is rejected here. Catch and Finally accept null to
                // mean the clause is absent.
                set => body.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Body value can't be null."), this);
            }

            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                where TNode : JSBlock => GetBuilder(factory, ref body);

            /// <summary>
            /// Get the builder for the <see cref="JSTry"/>'s 'Body' child.
            /// </summary>
            public JSBlock.Builder GetBodyBuilder() => GetBodyBuilder(JSBlock.Factory);

            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSBlock => body.SetBuilder(builder, this);

            public MemberProxy<JSBlock> GetBodySlot() => CreateMemberProxy<Builder, JSBlock>(this, static (builder) => ref builder.body);

            private BaseBuilder.Member<JSCatch> @catch;

            public JSCatch Catch
            {
                get => @catch.Value;
                set => @catch.SetValue(value, this);
            }

            public TBuilder GetCatchBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                where TNode : JSCatch => GetBuilder(factory, ref @catch);

            /// <summary>
            /// Get the builder for the <see cref="JSTry"/>'s 'Catch' child.
            /// </summary>
            public JSCatch.Builder GetCatchBuilder() => GetCatchBuilder(JSCatch.Factory);

            public void SetCatchBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSCatch => @catch.SetBuilder(builder, this);

            public MemberProxy<JSCatch> GetCatchSlot() => CreateMemberProxy<Builder, JSCatch>(this, static (builder) => ref builder.@catch);

            private BaseBuilder.Member<JSFinally> @finally;

            public JSFinally Finally
            {
                get => @finally.Value;
                set => @finally.SetValue(value, this);
            }

            public TBuilder GetFinallyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                where TNode : JSFinally => GetBuilder(factory, ref @finally);

            /// <summary>
            /// Get the builder for the <see cref="JSTry"/>'s 'Finally' child.
            /// </summary>
            public JSFinally.Builder GetFinallyBuilder() => GetFinallyBuilder(JSFinally.Factory);

            public void SetFinallyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSFinally => @finally.SetBuilder(builder, this);

            public MemberProxy<JSFinally> GetFinallySlot() => CreateMemberProxy<Builder, JSFinally>(this, static (builder) => ref builder.@finally);
            #endregion

            protected override JSTry BuildImpl()
            {
                // A child builder, when present, takes priority over the stored value. Each
                // optional clause is wrapped in an Option so Copy always replaces it; a clause
                // cleared in the builder is therefore removed from the copy.
                if (Origin != null) return Origin.Copy(body.Builder?.Build() ?? body.Value, Option.New(@catch.Builder?.Build() ?? @catch.Value), Option.New(@finally.Builder?.Build() ?? @finally.Value), CopyTrackerToken);

                try
                {
                    // Without an origin, the node is built through the emitter, which supplies the
                    // keyword. A missing body then shows up as an ArgumentNullException.
                    return JSEmit.Instance.
                        Try(body.Builder?.Build() ?? body.Value, @catch.Builder?.Build() ?? @catch.Value, @finally.Builder?.Build() ?? @finally.Value
                        , Comments
                        );
                }
                catch (ArgumentNullException err)
                {
                    // The emitter's ArgumentNullException is converted into this builder's
                    // missing-member exception.
                    throw GetMissingMemberException(err);
                }
            }
        }
    }
}
