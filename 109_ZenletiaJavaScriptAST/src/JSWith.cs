/*
 * Defines the syntax-tree node for a JavaScript `with` statement: the keyword, the two
 * parentheses, the scope expression and the body. The public constructors check that every member
 * is non-null before storing it. Other constructors skip that check, or create error nodes from a
 * location or raw text. GetSlot and SlotCount expose the children by index, and the nested
 * Serializer writes and reads them in that same order. Copy and Replace rebuild the node through
 * JSEmit. The nested Builder edits only the expression and body, and then either copies its origin
 * node or emits a fresh node.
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
    /// Represents the 'JSWith' language construct.
	/// </summary>
    public class JSWith : JSStat
    {
        /// <summary>
        /// Children in source order; GetSlot, the serializer and Replace all follow this same
        /// sequence.
        /// </summary>
        public readonly JSKeyword With;
        public readonly JSPunctuator Lpar;
        public readonly JSExpr Expr;
        public readonly JSPunctuator Rpar;
        public readonly JSStat Body;

		public const string NodeName = @"With";
        private static NodeFactory factory;
        
        /// <summary>
        /// A constructor initializer cannot run statements, so validation is placed inside the
        /// argument list; MemberValidation either throws or returns true, so the keyword passes
        /// through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSWith(JSKeyword @with, JSPunctuator lpar, JSExpr expr, 
            JSPunctuator rpar, JSStat body) :
            this(MemberValidation(@with, lpar, expr, rpar, body) ? @with : null, lpar, expr, rpar, body, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSKeyword @with, JSPunctuator lpar, JSExpr expr, 
            JSPunctuator rpar, JSStat body)
        {
            // Only the first null member is reported, checked in source order; if lpar and body
            // are both null, the exception names only "Lpar".
            string nullArg = @with == null ? NodeName : lpar == null ? "Lpar" : expr == null ? "Expr" : rpar == null ? "Rpar" : body == null ? "Body" : null;
            if (nullArg != null) throw new ArgumentNullException(nullArg, "JSWith must not contain null members.");
            return true;
        }

        // we need this extra parameter, to disambiguate the comparing with the null arg;  
        // an alternative to this would be to define a different factory method, something 
        // like JSWith(ref LocationInfo locationInfo,bool isError)
        [ExcludeFromCodeCoverage]
        protected JSWith(JSKeyword @with, JSPunctuator lpar, JSExpr expr, JSPunctuator rpar, JSStat body, int __filler) : base(0)
        {
            With = @with;
            Lpar = lpar;
            Expr = expr;
            Rpar = rpar;
            Body = body;
        }
        
        /// <summary>
        /// Same validation as the unlocated constructor, but the node records its source location
        /// and is marked as not being an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSWith(JSKeyword @with, JSPunctuator lpar, JSExpr expr, 
            JSPunctuator rpar, JSStat body, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(@with, lpar, expr, rpar, body) ? @with : null, lpar, expr, rpar, body)
        {}

        [ExcludeFromCodeCoverage]
        protected JSWith(ref LocationInfo locationInfo, JSKeyword @with, JSPunctuator lpar, JSExpr expr, 
            JSPunctuator rpar, JSStat body) : base(ref locationInfo, false)
        {
            With = @with;
            Lpar = lpar;
            Expr = expr;
            Rpar = rpar;
            Body = body;
        }

        /// <summary>
        /// Builds an empty node with the given error flag; none of the five member fields are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSWith(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node that keeps the raw text atoms it failed to parse; its member fields stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSWith(Sequence<PlainAtom> text) : base (text)
        {}

        /// <summary>
        /// Located error node: it passes true as the error flag and leaves every member null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JSWith(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }
                
        [ExcludeFromCodeCoverage]
        protected JSWith(PlainAtom node) : base(node)
        {}

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return JSConstants.With; }
        }

       
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index order must match SlotCount and the serializer order: 0 keyword, 1 '(', 2
            // expression, 3 ')', 4 body.
            switch (index)
            {
                case 0: return slot.Fill(With);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(Expr);
                case 3: return slot.Fill(Rpar);
                case 4: return slot.Fill(Body);
                default:
                    // Any index outside 0..4 throws, so callers must stay below SlotCount.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases handled by GetSlot.
            get { return 5; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<JSWith, Builder> Factory
        {
            // Created on first access and then cached in the static field for later calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }



        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSWith, Builder>
        {
            /// <summary>
            /// Both error-node overloads use constructors that leave every member null.
            /// </summary>
            protected override JSWith CreateErrorNode(ref LocationInfo location)
            {
                return new JSWith(ref location);
            }

            protected override JSWith CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JSWith(text);
            }

            public override Builder CreateBuilder(JSWith node)
            {
                return new Builder(node);
            }
        }


        [ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSWith>
        {
            /// <summary>
            /// Value returned by Key for this serializer; it is a fixed constant.
            /// </summary>
            const long uniqueKey = 635931956092446493;
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(JSWith node, SerializerContext ctx)
            {
                // Write order must match the Read order in CreateObject.
                ctx.Write(node.With);
                ctx.Write(node.Lpar);
                ctx.Write(node.Expr);
                ctx.Write(node.Rpar);
                ctx.Write(node.Body);              
            }

            protected override JSWith CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized children are stored without the
                // null check.
                JSWith result = new JSWith(
                    (JSKeyword)ctx.Read(),
                    (JSPunctuator)ctx.Read(),
                    (JSExpr)ctx.Read(),
                    (JSPunctuator)ctx.Read(),
                    (JSStat)ctx.Read(),
                    0);
                return result;
            }
        }

        [ExcludeFromCodeCoverage]
        public JSWith Copy(JSExpr expr = null, JSStat body = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current child, so Copy() with no arguments gives an equal
            // node; the keyword and parentheses are always reused from this node.
            var copy = JSEmit.Instance.CreateWith(With , Lpar , expr ?? Expr , Rpar , body ?? Body);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child is passed through the context first, and a new node is emitted from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateWith(ctx.Apply(With), ctx.Apply(Lpar), ctx.Apply(Expr), ctx.Apply(Rpar), ctx.Apply(Body));
        
          [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSWith>
        {
            /// <summary>
            /// With an origin, the builder starts from the origin's expression and body; without
            /// one, both stay unset until they are assigned.
            /// </summary>
            public Builder(JSWith origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.expr.Value = origin.Expr;
                    this.body.Value = origin.Body;
                }
            }
        
            public override int TypeId
            {
                get { return JSConstants.With; }
            }
            
            // node member for: IJSExpr
                
            // expr
            private BaseBuilder.Member<JSExpr> expr;

            public JSExpr Expr
            {
                get { return this.expr.Value; }
                set
                {
                    // Null is rejected here; an unset member is reported later, when the node is
                    // built.
                    this.expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the expression slot, created through the given factory.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : JSExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : JSExpr
            {
                this.expr.SetBuilder(builder, this);
            }

            public MemberProxy<JSExpr> GetExprSlot()
            {
                // The static lambda returns the field by reference, so the proxy reads and writes
                // this builder's member directly.
                return CreateMemberProxy(this, static (builder) => ref builder.expr);
            }

            // node member for: IJSStat
                
            // body
            private BaseBuilder.Member<JSStat> body;

            public JSStat Body
            {
                get { return this.body.Value; }
                set
                {
                    this.body.SetValue(value ?? throw new ArgumentNullException("value", "Body value can't be null."), this);
                }
            }

            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : JSStat
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.body);
            }

            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : JSStat
            {
                this.body.SetBuilder(builder, this);
            }

            public MemberProxy<JSStat> GetBodySlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.body);
            }
            /// <summary>
            /// With an origin, the result is a copy carrying the edited members plus the tracker
            /// token; otherwise a new node is emitted together with the collected comments.
            /// </summary>
            protected override JSWith BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy( expr.GetValue(),
                                        body.GetValue(),
                                        CopyTrackerToken);
                try
                {
                    // A member that was never set causes ArgumentNullException, which is turned
                    // into a missing-member exception.
                    return JSEmit.Instance.With(
                       expr.GetValue(),
                       body.GetValue(),
                      Comments);
                }
                catch (ArgumentNullException e)
                { throw GetMissingMemberException(e); }
            }
        }
    }
}
