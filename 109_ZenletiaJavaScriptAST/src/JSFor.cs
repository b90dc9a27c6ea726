/*
 * Represents a three-clause for statement whose Init, Condition and Increment clauses are optional
 * and whose keyword, punctuation and body are required. The internal constructors validate the
 * required members before delegating to the storing constructors, while the Serializer and the
 * error paths use constructors that skip validation. Serialization, GetSlot and Replace all walk
 * the nine children in the same source order: keyword, "(", Init, ";", Condition, ";", Increment,
 * ")", body. The nested Builder holds mutable child values, and BuildImpl either copies its origin
 * node or asks JSEmit to create a fresh one.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
#pragma warning disable 1591

namespace Zenletia.JavaScript.AST
{
    public class JSFor:JSBaseFor
    {
        public const string NodeName = "For";
        [After("Lpar")]
        public readonly Option<JSExpr> Init;
        public readonly JSPunctuator Semicolon1;
        public readonly Option<JSExpr> Condition;
        public readonly JSPunctuator Semicolon2;
        public readonly Option<JSExpr> Increment;
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        internal JSFor(JSKeyword @for, JSPunctuator lpar, Option<JSExpr> init, JSPunctuator semicolon1, Option<JSExpr> condition, JSPunctuator semicolon2, Option<JSExpr> increment, JSPunctuator rpar, JSStat body) : this( MemberValidation(@for, lpar, semicolon1, semicolon2, rpar, body) ? @for : null, lpar, init, semicolon1, condition, semicolon2, increment, rpar, body, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSKeyword @for, JSPunctuator lpar, JSPunctuator semicolon1, JSPunctuator semicolon2, JSPunctuator rpar, JSStat body)
        {
                    // Checks run in member order and report only the first null one; for example,
                    // if both lpar and body are null, the exception names "Lpar". A null keyword
                    // is reported under NodeName, which is "For". The Option clauses are not
                    // checked.
                    string nullComponent = null;
                    if(@for == null)
                        nullComponent = NodeName;
                    else
                        if(lpar == null)
                            nullComponent = "Lpar";
                        else
                            if(semicolon1 == null)
                                nullComponent = "Semicolon1";
                            else
                                if(semicolon2 == null)
                                    nullComponent = "Semicolon2";
                                else
                                    if(rpar == null)
                                        nullComponent = "Rpar";
                                    else
                                        if(body == null)
                                            nullComponent = "Body";
                    if(nullComponent != null)
                        throw new System.ArgumentNullException(nullComponent, "JSFor must not contain null members.");
                    return true;
        }

        [ExcludeFromCodeCoverage]
        protected JSFor(JSKeyword @for, JSPunctuator lpar, Option<JSExpr> init, JSPunctuator semicolon1, Option<JSExpr> condition, JSPunctuator semicolon2, Option<JSExpr> increment, JSPunctuator rpar, JSStat body, int __filler) : base(@for, lpar, rpar, body, 0)
        {
            Init = init;
            Semicolon1 = semicolon1;
            Condition = condition;
            Semicolon2 = semicolon2;
            Increment = increment;
        }

        [ExcludeFromCodeCoverage]
        internal JSFor(JSKeyword @for, JSPunctuator lpar, Option<JSExpr> init, JSPunctuator semicolon1, Option<JSExpr> condition, JSPunctuator semicolon2, Option<JSExpr> increment, JSPunctuator rpar, JSStat body, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@for, lpar, semicolon1, semicolon2, rpar, body) ? @for : null, lpar, init, semicolon1, condition, semicolon2, increment, rpar, body)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSFor(ref LocationInfo locationInfo, JSKeyword @for, JSPunctuator lpar, Option<JSExpr> init, JSPunctuator semicolon1, Option<JSExpr> condition, JSPunctuator semicolon2, Option<JSExpr> increment, JSPunctuator rpar, JSStat body) : base(ref locationInfo, @for, lpar, rpar, body)
        {
            Init = init;
            Semicolon1 = semicolon1;
            Condition = condition;
            Semicolon2 = semicolon2;
            Increment = increment;
        }

        /// <summary>
        /// This and the following constructors build error nodes, leaving every member at its
        /// default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSFor(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal JSFor(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal JSFor(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSFor(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 635931956085727752L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSFor>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(JSFor node, SerializerContext ctx)
            {
                ctx.Write(node.For);
                ctx.Write(node.Lpar);
                node.Init.Serialize(ctx);
                ctx.Write(node.Semicolon1);
                node.Condition.Serialize(ctx);
                ctx.Write(node.Semicolon2);
                node.Increment.Serialize(ctx);
                ctx.Write(node.Rpar);
                ctx.Write(node.Body);
            }

            protected override JSFor CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so each Read consumes the child written
                // at the same position. The __filler constructor is used, so MemberValidation is
                // not applied to deserialized data.
                var rvalue =  new JSFor((JSKeyword)ctx.Read(), (JSPunctuator)ctx.Read(), Option<JSExpr>.Read(ctx), (JSPunctuator)ctx.Read(), Option<JSExpr>.Read(ctx), (JSPunctuator)ctx.Read(), Option<JSExpr>.Read(ctx), (JSPunctuator)ctx.Read(), (JSStat)ctx.Read(), 0);
                #pragma warning disable 168
                return rvalue;
                #pragma warning restore 168
            }

        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => JSConstants.For;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: 
                    return slot.Fill(For);
                case 1: 
                    return slot.Fill(Lpar);
                case 2: 
                    return Init.Fill(ref slot);
                case 3: 
                    return slot.Fill(Semicolon1);
                case 4: 
                    return Condition.Fill(ref slot);
                case 5: 
                    return slot.Fill(Semicolon2);
                case 6: 
                    return Increment.Fill(ref slot);
                case 7: 
                    return slot.Fill(Rpar);
                case 8: 
                    return slot.Fill(Body);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 9;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSFor, Builder>
        {
            protected override JSFor CreateErrorNode(ref LocationInfo location)
            {
                return new JSFor(ref location);
            }

            protected override JSFor CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JSFor(text);
            }

            public override Builder CreateBuilder(JSFor node)
            {
                    return new Builder(node);
            }

        }

        [ExcludeFromCodeCoverage]
        public static Factory<JSFor, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        protected override JSBaseFor CopyBaseFor(JSStat body, ICopyTrackerTokenSource trackerTokenSource)
        {
			return Copy(body: body, trackerTokenSource: trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public JSFor Copy(Option<JSExpr>? init = null, Option<JSExpr>? condition = null, Option<JSExpr>? increment = null, JSStat body = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var rvalue  = JSEmit.Instance.CreateFor(For, Lpar, init.HasValue?init.Value:Init, Semicolon1, condition.HasValue?condition.Value:Condition, Semicolon2, increment.HasValue?increment.Value:Increment, Rpar, body ?? Body);
			// Records the copy using the optional tracker token source.
			TrackCopy(rvalue, trackerTokenSource);
			return rvalue;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
                // Applies the replacer to every member in slot order and builds a new node from
                // the results.
                return JSEmit.Instance.CreateFor(ctx.Apply(For), ctx.Apply(Lpar), ctx.Apply(Init), ctx.Apply(Semicolon1), ctx.Apply(Condition), ctx.Apply(Semicolon2), ctx.Apply(Increment), ctx.Apply(Rpar), ctx.Apply(Body));
        }

        [ExcludeFromCodeCoverage]
        public class Builder:CompoundBuilder<JSFor>
        {
            /// <summary>
            /// Only the four child nodes are held. The keyword and punctuation come from Origin
            /// when copying and are not supplied by this builder otherwise.
            /// </summary>
            private BaseBuilder.Member<JSExpr> init;
            private BaseBuilder.Member<JSExpr> condition;
            private BaseBuilder.Member<JSExpr> increment;
            private BaseBuilder.Member<JSStat> body;
            public Builder(JSFor origin = null):base(origin)
            {
                // A clause whose Option has no value leaves that member unset. Body is copied
                // unconditionally because it is required.
                if(origin != null)
                {
                    if(origin.Init.HasValue)
                        init.Value = origin.Init.Value;
                    if(origin.Condition.HasValue)
                        condition.Value = origin.Condition.Value;
                    if(origin.Increment.HasValue)
                        increment.Value = origin.Increment.Value;
                    body.Value = origin.Body;
                }
            }

            public override int TypeId => JSConstants.For;

            public JSExpr Init
            {
                get {
                    return init.Value;
                }
                set {
                    // Unlike Body, no null check is made here before handing the value to
                    // SetValue.
                    init.SetValue(value, this);
                }
            }

            public TBuilder GetInitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: JSExpr where TBuilder:BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref init);

            public void SetInitBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:JSExpr
                => init.SetBuilder(builder, this);

            public MemberProxy<JSExpr> GetInitSlot() => BaseBuilder.CreateMemberProxy(this, b => ref b.init);

            public JSExpr Condition
            {
                get {
                    return condition.Value;
                }
                set {
                    condition.SetValue(value, this);
                }
            }

            public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: JSExpr where TBuilder:BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref condition);

            public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:JSExpr
                => condition.SetBuilder(builder, this);

            public MemberProxy<JSExpr> GetConditionSlot() => BaseBuilder.CreateMemberProxy(this, b => ref b.condition);

            public JSExpr Increment
            {
                get {
                    return increment.Value;
                }
                set {
                    increment.SetValue(value, this);
                }
            }

            public TBuilder GetIncrementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: JSExpr where TBuilder:BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref increment);

            public void SetIncrementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:JSExpr
                => increment.SetBuilder(builder, this);

            public MemberProxy<JSExpr> GetIncrementSlot() => BaseBuilder.CreateMemberProxy(this, b => ref b.increment);

            public JSStat Body
            {
                get {
                    return body.Value;
                }
                set {
                    // The required Body rejects null immediately instead of failing later at build
                    // time.
                    body.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Body value can't be null."), this);
                }
            }

            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: JSStat where TBuilder:BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref body);

            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:JSStat
                => body.SetBuilder(builder, this);

            public MemberProxy<JSStat> GetBodySlot() => BaseBuilder.CreateMemberProxy(this, b => ref b.body);

            protected override JSFor BuildImpl()
            {
                // With an origin, each clause prefers a pending sub-builder's Build() result over
                // the stored value and is wrapped with Option.New. Because every clause argument
                // is supplied, all three clauses are replaced rather than kept from the origin.
                if(Origin != null)
                    return Origin.Copy(init:Option.New(init.Builder?.Build() ?? init.Value), condition:Option.New(condition.Builder?.Build() ?? condition.Value), increment:Option.New(increment.Builder?.Build() ?? increment.Value), body:body.GetValue(), trackerTokenSource:CopyTrackerToken);
                try
                {
                                // Without an origin, JSEmit.For receives the body first, then the
                                // three clauses and the builder's Comments.
                                return JSEmit.Instance.For(body.GetValue(), init.Builder?.Build() ?? init.Value, condition.Builder?.Build() ?? condition.Value, increment.Builder?.Build() ?? increment.Value, Comments);
                }
                catch(System.ArgumentNullException ex)
                {
                    // An ArgumentNullException raised during construction is converted into the
                    // builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }

    }

}
