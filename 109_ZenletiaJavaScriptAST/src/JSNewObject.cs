/*
 * Represents a JavaScript new expression as an immutable syntax node made of the new keyword, the
 * expression being constructed and an optional argument list. Only the keyword and the constructed
 * expression are required. The argument list is an Option, and the slot lookup and serializer hand
 * it to the Option's own Fill, Serialize and Read members rather than treating it as a plain
 * child. Internal constructors validate, protected ones store unchecked or build error nodes, and
 * Copy, Replace and the nested Builder produce modified nodes.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST
{
    public class JSNewObject : JSExpr
    {
        #region Node Definition

        public readonly JSKeyword New;
        public readonly JSExpr NewExpression;
        /// <summary>
        /// Optional member: MemberValidation does not check it, unlike New and NewExpression.
        /// </summary>
        public readonly Option<JSArgumentList> Args;

        #endregion

        public const string NodeName = "NewObject";

        public override Precedence Precedence
        {
            get { return Precedence.Primary; }
        }

        [ExcludeFromCodeCoverage]
        internal JSNewObject(JSKeyword @new, JSExpr newExpression, Option<JSArgumentList> args) : this(MemberValidation(@new, newExpression) ? @new : null, newExpression, args, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JSKeyword @new, JSExpr newExpression)
        {
            // The first null member wins. For example, if both @new and newExpression are null,
            // the exception names New.
            string emptyMember = @new == null ? nameof(New) : null;
            emptyMember = emptyMember ?? (newExpression == null ? nameof(NewExpression) : null);

            if (emptyMember != null) throw new ArgumentNullException(emptyMember, "JSNewObject must not contain null members.");

            return true;
        }

        /// <summary>
        /// Stores members unchecked; the int only selects this overload. CreateObject in the
        /// serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSNewObject(JSKeyword @new, JSExpr newExpression, Option<JSArgumentList> args, int __filler)
            : base(0)
        {
            this.New = @new;
            this.NewExpression = newExpression;
            this.Args = args;
        }

        [ExcludeFromCodeCoverage]
        internal JSNewObject(JSKeyword @new, JSExpr newExpression, Option<JSArgumentList> args, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@new, newExpression) ? @new : null, newExpression, args) { }

        [ExcludeFromCodeCoverage]
        protected JSNewObject(ref LocationInfo locationInfo, JSKeyword @new, JSExpr newExpression, Option<JSArgumentList> args)
            : base(ref locationInfo, false)
        {
            this.New = @new;
            this.NewExpression = newExpression;
            this.Args = args;
        }

        /// <summary>
        /// This and the following constructors set no members, so New and NewExpression stay null
        /// and Args keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSNewObject(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal JSNewObject(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal JSNewObject(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JSNewObject(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return JSConstants.NewObject; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.New);
                case 1: return slot.Fill(this.NewExpression);
                // Slot 2 is filled by the Option itself rather than by slot.Fill, so the Option
                // decides how the empty case is handled.
                case 2: return Args.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        #region Node Factory

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<JSNewObject, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSNewObject, Builder>
        {
            protected override JSNewObject CreateErrorNode(ref LocationInfo location)
            {
                return new JSNewObject(ref location);
            }

            protected override JSNewObject CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JSNewObject(text);
            }

            public override Builder CreateBuilder(JSNewObject node)
            {
                return new Builder(node);
            }
        }

        #endregion
        #region Serialization

        private const long uniqueKey = 635931956089477747;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSNewObject>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(JSNewObject node, SerializerContext ctx)
            {
                ctx.Write<JSKeyword>(node.New);
                ctx.Write<JSExpr>(node.NewExpression);
                // Args serializes itself here, and CreateObject reads it back with Option.Read.
                // Keyword, expression and arguments must keep the same order on both sides.
                node.Args.Serialize(ctx);
            }

            protected override JSNewObject CreateObject(SerializerContext ctx)
            {
                var node = new JSNewObject(
                    (JSKeyword)ctx.Read()
                    , (JSExpr)ctx.Read()
                    , Option<JSArgumentList>.Read(ctx)
                    , 0);
                return node;
            }
        }

        #endregion
        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSNewObject>
        {
            /// <summary>
            /// Each member can hold either a node value or a child builder, and both are consulted
            /// in BuildImpl.
            /// </summary>
            private BaseBuilder.Member<JSExpr> newExpression;
			private BaseBuilder.Member<JSArgumentList> args;
			
            public Builder(JSNewObject origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.newExpression.Value = origin.NewExpression;
					// Args is copied only when the origin has one; otherwise the args member stays
					// unset.
					if (origin.Args.HasValue) this.args.Value = origin.Args.Value;
                }
            }

            public override int TypeId { get { return JSConstants.NewObject; } }

            #region Member: NewExpression

            public JSExpr NewExpression
            {
                get { return this.newExpression.Value; }
                set
                {
                    // Null is rejected because the node requires a constructed expression.
                    if (value == null) throw new ArgumentNullException("value", "NewExpression value can't be null.");
                    newExpression.SetValue(value, this);
                }
            }

            public TBuilder GetNewExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<JSExpr, TNode, TBuilder>(factory, ref newExpression);
            }

            public void SetNewExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr
            {
                this.newExpression.SetBuilder(builder, this);
            }

            public MemberProxy<JSExpr> GetNewExpressionSlot()
            {
                return CreateMemberProxy(this, m => ref m.newExpression);
            }
			#endregion
			#region Member: Args

            public JSArgumentList Args
            {
                get { return this.args.Value; }
                // Unlike NewExpression, there is no null check here, which matches Args being
                // optional on the node.
                set { args.SetValue(value, this); }
            }

            public TBuilder GetArgsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSArgumentList where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<JSArgumentList, TNode, TBuilder>(factory, ref args);
            }

            public void SetArgsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSArgumentList
            {
                this.args.SetBuilder(builder, this);
            }

            public MemberProxy<JSArgumentList> GetArgsSlot()
            {
                return CreateMemberProxy(this, m => ref m.args);
            }
			#endregion
			
            /// <summary>
            /// For args, a child builder set via SetArgsBuilder is built now and takes priority
            /// over the stored value. On the origin path, the result is wrapped with Option.New and
            /// handed to Copy in place of its default, so Args follows the builder's state. Without
            /// an origin, the plain list and Comments go to JSEmit, and an ArgumentNullException is
            /// turned into the exception built by GetMissingMemberException.
            /// </summary>
            protected override JSNewObject BuildImpl()
            {
                if (Origin != null) return Origin.Copy(
					newExpression.GetValue()										, Option.New(((IBuilder<JSArgumentList>)args.Builder)?.Build() ?? args.Value)					, CopyTrackerToken);

                try
                {
                    return JSEmit.Instance.NewObject(
						newExpression.GetValue()										, ((IBuilder<JSArgumentList>)args.Builder)?.Build() ?? args.Value					, Comments);
                }
                catch (ArgumentNullException exn)
                {
                    throw GetMissingMemberException(exn);
                }
            }
        }

        #endregion
        #region Copy Methods

        /// <summary>
        /// args is a nullable Option. Null keeps this node's Args, while any supplied Option
        /// replaces it, including an empty one. A null newExpression keeps the current expression,
        /// and New always comes from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSNewObject Copy(
            JSExpr newExpression = null
            , Option<JSArgumentList>? args = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = JSEmit.Instance.CreateNewObject(
                this.New
                , newExpression ?? this.NewExpression
                , args ?? this.Args);

            TrackCopy(newNode, trackerTokenSource);

            return newNode;
        }

        /// <summary>
        /// The Option for Args is given to ctx.Apply as a whole, alongside the keyword and the
        /// expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        => JSEmit.Instance.CreateNewObject(
            ctx.Apply(this.New)
            , ctx.Apply(this.NewExpression)
            , ctx.Apply(this.Args));
        #endregion
    }

}
