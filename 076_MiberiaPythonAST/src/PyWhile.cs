using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using AST = Zenletia.Common.AST;

namespace Miberia.Python.AST {
    /// <summary>
    /// ```ebnf
    ///  while_stmt ::=  "while" <expression> ":" <suite> ["else" ":" <suite>]
    /// ```
    /// </summary>
    public class PyWhile : PyCompoundStat {
        /// <summary>
        /// Fields are listed in source order, which is also the order used by GetSlot, the
        /// serializer and the constructors; keep all of them in step when adding or reordering a
        /// member.
        /// </summary>
        public readonly PyKeyword While;
        public readonly PyNamedExpr Condition;
        public readonly PyPunctuator Colon;
        public readonly PyBlock Body;
        /// <summary>
        /// Else is the only optional member; Option lets an absent else clause be stored, copied
        /// and serialized without a null.
        /// </summary>
        public readonly Option<PyElse> Else;

        public const string NodeName = "While";

        static NodeFactory factory;

        /// <summary>
        /// Serializer key that identifies this node type in saved data; changing it stops earlier
        /// saved trees from loading as PyWhile.
        /// </summary>
        const long uniqueKey = 637834726578768162;
        [ExcludeFromCodeCoverage]
        internal PyWhile(PyKeyword @while, PyNamedExpr condition, PyPunctuator colon, PyBlock body, Option<PyElse> @else)
            : this(MemberValidation(@while, condition, colon, body) ? @while : null, condition, colon, body, @else, 0) { }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyKeyword @while, PyNamedExpr condition, PyPunctuator colon, PyBlock body) {
            // Reports the first null member in declaration order; a null keyword is reported under
            // the node name rather than a member name. Else is never checked because it is
            // optional.
            var argName = (@while == null ? NodeName : null) ?? (condition == null ? "Condition" : null) ?? (colon == null ? "Colon" : null) ?? (body == null ? "Body" : null);
            if (argName != null) throw new ArgumentNullException(argName, "PyWhile must not contain null members.");
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected PyWhile(PyKeyword @while, PyNamedExpr condition, PyPunctuator colon, PyBlock body, Option<PyElse> @else, int __filler)
            : base(default(int)) {
            this.While = @while;
            this.Condition = condition;
            this.Colon = colon;
            this.Body = body;
            this.Else = @else;
        }

        [ExcludeFromCodeCoverage]
        internal PyWhile(PyKeyword @while, PyNamedExpr condition, PyPunctuator colon, PyBlock body, Option<PyElse> @else, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@while, condition, colon, body) ? @while : null, condition, colon, body, @else) { }
        [ExcludeFromCodeCoverage]
        protected PyWhile(ref LocationInfo locationInfo, PyKeyword @while, PyNamedExpr condition, PyPunctuator colon, PyBlock body, Option<PyElse> @else)
            : base(ref locationInfo, false) {
            this.While = @while;
            this.Condition = condition;
            this.Colon = colon;
            this.Body = body;
            this.Else = @else;
        }
        /// <summary>
        /// With isError set, every member stays null, so code reading an error node must not assume
        /// its members exist.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyWhile(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal PyWhile(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Error-node constructor used by the factory; it always passes isError true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyWhile(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected PyWhile(PlainAtom node)
            : base(node) { }


        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get 
            {
                return PyConstants.While;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(this.While);
                case 1:
                    return slot.Fill(this.Condition);
                case 2:
                    return slot.Fill(this.Colon);
                case 3:
                    return slot.Fill(this.Body);
                case 4:
                    return this.Else.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 5; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<PyWhile, Builder> Factory
        {
            // Created lazily without locking, so two threads may each build a factory; the later
            // assignment wins, and both factories behave the same.
            get { return PyWhile.factory ?? (PyWhile.factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PyWhile, PyWhile.Builder> {
            protected override PyWhile CreateErrorNode(ref LocationInfo location) { return new PyWhile(ref location); }
            protected override PyWhile CreateErrorNode(Sequence<PlainAtom> text) { return new PyWhile(text); }
            public override PyWhile.Builder CreateBuilder(PyWhile node) {
                return new PyWhile.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public PyWhile Copy(PyNamedExpr condition = null, PyBlock body = null, Option<PyElse>? @else = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var res = PyEmit.Instance.CreateWhile(this.While, condition ?? this.Condition, this.Colon, body ?? this.Body, @else.HasValue ? @else.Value : this.Else);
            this.TrackCopy(res, trackerTokenSource);
            return res;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) 
            => PyEmit.Instance.CreateWhile(ctx.Apply(this.While), ctx.Apply(this.Condition), ctx.Apply(this.Colon), ctx.Apply(this.Body), ctx.Apply(this.Else));

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyWhile> {
            public override long Key
            {
                get{ return PyWhile.uniqueKey;}
            }
            /// <summary>
            /// Write order must match the read order in CreateObject exactly; the stream has no
            /// field names.
            /// </summary>
            protected override void WriteChildren(PyWhile node, SerializerContext ctx) {
                ctx.Write(node.While);
                ctx.Write(node.Condition);
                ctx.Write(node.Colon);
                ctx.Write(node.Body);
                node.Else.Serialize(ctx);
            }
            protected override PyWhile CreateObject(SerializerContext ctx) {
                // The arguments are evaluated left to right, so the reads happen in the same order
                // as WriteChildren. The filler overload skips null validation on stored data.
                var res = new PyWhile((PyKeyword)ctx.Read(), (PyNamedExpr)ctx.Read(), (PyPunctuator)ctx.Read(), (PyBlock)ctx.Read(), Option<PyElse>.Read(ctx), default(int));
                return res;
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyWhile> {
            Member<PyNamedExpr> condition;
            Member<PyBlock> body;
            Member<PyElse> @else;

            /// <summary>
            /// Only the members that can be replaced are copied from origin; the keyword and colon
            /// come from Origin.Copy when the node is built. An absent Else leaves the member
            /// unset.
            /// </summary>
            public Builder(PyWhile origin = null) : base(origin) {
                if (origin != null) {
                    this.condition.Value = origin.Condition;
                    this.body.Value = origin.Body;
                    if (origin.Else.HasValue) @else.Value = origin.Else.Value;
                }
            }

            public override int TypeId
            {
                get { return PyConstants.While; }
            }

            public PyNamedExpr Condition { get { return this.condition.Value; } set { this.condition.SetValue(value ?? throw new ArgumentNullException("value", "Condition value can't be null."), this); } }
            ///<summary>
            /// Returns an instance of <see cref="ICompoundFactory{TNode,TBuilder}">AST factory</see> that produces an
            /// <see cref="ICompoundBuilder{TNode}">AST builder</see> that quivalent to Condition.
            /// </summary>
            /// <typeparam name="TNode">The type of node that the <paramref name="factory"/> will produce.</typeparam>
            /// <typeparam name="TBuilder">The builder type that the <paramref name="factory"/> will produce.</typeparam>
            /// <param name="factory">The factory that will be use to construct the node member if it isn't.</param>
            /// <returns>The builder that represents the Condition member.</returns>
            public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : PyNamedExpr { return ((IBaseBuilder)this).GetBuilder(factory, ref this.condition); }
            public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyNamedExpr { this.condition.SetBuilder(builder, this); }
            static readonly MemberAccessor<PyNamedExpr, Builder> conditionAccessor = delegate(Builder builder) { return ref builder.condition; };
            /// <summary>
            /// Returns a builder proxy that wrapps a reference to Condition member.
            /// </summary>
            public MemberProxy<PyNamedExpr> GetConditionSlot() { return CreateMemberProxy(this, conditionAccessor); }
            public PyBlock Body { get { return this.body.Value; } set { this.body.SetValue(value ?? throw new ArgumentNullException("value", "Body value can't be null."), this); } }
            ///<summary>
            /// Returns an instance of <see cref="ICompoundFactory{TNode,TBuilder}">AST factory</see> that produces an
            /// <see cref="ICompoundBuilder{TNode}">AST builder</see> that quivalent to Body.
            /// </summary>
            /// <typeparam name="TNode">The type of node that the <paramref name="factory"/> will produce.</typeparam>
            /// <typeparam name="TBuilder">The builder type that the <paramref name="factory"/> will produce.</typeparam>
            /// <param name="factory">The factory that will be use to construct the node member if it isn't.</param>
            /// <returns>The builder that represents the Body member.</returns>
            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : PyBlock { return ((IBaseBuilder)this).GetBuilder(factory, ref this.body); }
            public new PyBlock.Builder GetBodyBuilder() {
                return GetBodyBuilder(PyBlock.Factory);
            }
 
            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyBlock { this.body.SetBuilder(builder, this); }
            static readonly MemberAccessor<PyBlock, Builder> bodyAccessor = delegate(Builder builder) { return ref builder.body; };
            /// <summary>
            /// Returns a builder proxy that wrapps a reference to Body member.
            /// </summary>
            public MemberProxy<PyBlock> GetBodySlot() { return CreateMemberProxy(this, bodyAccessor); }
            /// <summary>
            /// Unlike Condition and Body, null is accepted here and means the node has no else
            /// clause.
            /// </summary>
            public PyElse Else { get { return this.@else.Value; } set { this.@else.SetValue(value, this); } }
            ///<summary>
            /// Returns an instance of <see cref="ICompoundFactory{TNode,TBuilder}">AST factory</see> that produces an
            /// <see cref="ICompoundBuilder{TNode}">AST builder</see> that quivalent to Else.
            /// </summary>
            /// <typeparam name="TNode">The type of node that the <paramref name="factory"/> will produce.</typeparam>
            /// <typeparam name="TBuilder">The builder type that the <paramref name="factory"/> will produce.</typeparam>
            /// <param name="factory">The factory that will be use to construct the node member if it isn't.</param>
            /// <returns>The builder that represents the Else member.</returns>
            public TBuilder GetElseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : PyElse { return ((IBaseBuilder)this).GetBuilder(factory, ref this.@else); }
            public new PyElse.Builder GetElseBuilder() {
                return GetElseBuilder(PyElse.Factory);
            }
 
            public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyElse { this.@else.SetBuilder(builder, this); }
            static readonly MemberAccessor<PyElse, Builder> elseAccessor = delegate(Builder builder) { return ref builder.@else; };
            /// <summary>
            /// Returns a builder proxy that wrapps a reference to Else member.
            /// </summary>
            public MemberProxy<PyElse> GetElseSlot() { return CreateMemberProxy(this, elseAccessor); }

            protected override PyWhile BuildImpl() {
                // A pending child builder takes precedence over a stored value. Option.New over a
                // null else is expected to give an empty Option, so the copy drops the else
                // clause.
                if (this.Origin != null) return Origin.Copy(condition.GetValue(), this.body.Builder?.Build() ?? body.Value, Option.New(this.@else.Builder?.Build() ?? @else.Value), this.CopyTrackerToken);

                else {
                    try{
                        // A missing required member makes the factory throw ArgumentNullException,
                        // which is rethrown as the builder's missing-member error.
                        return PyEmit.Instance.While(condition.GetValue(), this.body.Builder?.Build() ?? body.Value, this.@else.Builder?.Build() ?? @else.Value, this.Comments);
                    } catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
                }
            }
        }
    }
}
