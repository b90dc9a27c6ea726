/*
 * Represents one except-star handler clause as a syntax node with five readonly children: the
 * except keyword, the star operator, the expression with its optional alias, the colon and the
 * body block. The validating constructors check every child for null before chaining to protected
 * constructors that only assign fields, while the error-node constructors leave the children
 * unset. Child order 0 to 4 is shared by GetSlot, the serializer and Replace, so these must change
 * together. Copy, Replace and the nested Builder all create nodes through PyEmit, and the Builder
 * can change only the alias expression and the body.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;


namespace Snowflake.SnowConvert.Python.AST
{
    [ExcludeFromCodeCoverage]
    public class PyExceptStarBlock : PyCompound
    {
        public readonly PyKeyword Except;

        public readonly PyOperator Star;

        public readonly PyExprAsName ExprAsName;

        public readonly PyPunctuator Colon;

        public readonly PyBlock Body;

        public const string NodeName = "ExceptStarBlock";

        /// <summary>
        /// Returned as Serializer.Key to identify this node type in serialized output.
        /// </summary>
        private const long uniqueKey = 638366809184102550L;

        /// <summary>
        /// Takes the name from the ExprAsName child, which is the alias name, or null when the
        /// expression has no alias.
        /// </summary>
        public override string GetName()
        {
            return ExprAsName.GetName();
        }

        #region Constructor

        /// <summary>
        /// A constructor initializer cannot run statements, so MemberValidation is called inside
        /// the argument list. Because it either throws or returns true, except is always passed on
        /// unchanged.
        /// </summary>
        internal PyExceptStarBlock(PyKeyword except, PyOperator star, PyExprAsName exprAsName, PyPunctuator colon, PyBlock body)
            : this(MemberValidation(except, star, exprAsName, colon, body) ? except : null, star, exprAsName, colon, body, 0)
        {
        }

        private static bool MemberValidation(PyKeyword except, PyOperator star, PyExprAsName exprAsName, PyPunctuator colon, PyBlock body)
        {
            // Reports the first null child in declaration order, so if both star and colon are
            // null, the exception names only Star.
            string nullMemberName = except == null ? nameof(Except) : star == null ? nameof(Star) : exprAsName == null ? nameof(ExprAsName) : colon == null ? nameof(Colon) : body == null ? nameof(Body) : null;
            if (nullMemberName is not null)
                throw new ArgumentNullException(nullMemberName, "PyExceptStarBlock must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused __filler parameter only gives this field-assigning constructor a different
        /// signature from the validating one. It performs no null checks, and the serializer calls
        /// it directly.
        /// </summary>
        protected PyExceptStarBlock(PyKeyword except, PyOperator star, PyExprAsName exprAsName, PyPunctuator colon, PyBlock body, int __filler)
            : base(0)
        {
            Except = except;
            Star = star;
            ExprAsName = exprAsName;
            Colon = colon;
            Body = body;
        }

        #endregion

        #region Position Constructor

        /// <summary>
        /// Uses the same validation approach as the plain constructor, but also keeps the source
        /// location and passes it to the base with isError false.
        /// </summary>
        internal PyExceptStarBlock(PyKeyword except, PyOperator star, PyExprAsName exprAsName, PyPunctuator colon, PyBlock body, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(except, star, exprAsName, colon, body) ? except : null, star, exprAsName, colon, body)
        {
        }

        protected PyExceptStarBlock(ref LocationInfo locationInfo, PyKeyword except, PyOperator star, PyExprAsName exprAsName, PyPunctuator colon, PyBlock body)
            : base(ref locationInfo, false)
        {
            Except = except;
            Star = star;
            ExprAsName = exprAsName;
            Colon = colon;
            Body = body;
        }

        /// <summary>
        /// The error-node constructors assign no children, so Except through Body stay null on
        /// these instances.
        /// </summary>
        protected PyExceptStarBlock(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        protected internal PyExceptStarBlock(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        protected internal PyExceptStarBlock(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        #endregion

        protected PyExceptStarBlock(PlainAtom node)
            : base(node)
        {
        }

        protected override int AstType => PyConstants.ExceptStarBlock;

        /// <summary>
        /// Maps each index to a child in fixed order, from 0 for Except to 4 for Body. SlotCount
        /// must match this order, and any index outside 0..4 throws ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Except);
                case 1: return slot.Fill(Star);
                case 2: return slot.Fill(ExprAsName);
                case 3: return slot.Fill(Colon);
                case 4: return slot.Fill(Body);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 5;


        /// <summary>
        /// Created on the first access of Factory and reused afterwards.
        /// </summary>
        private static Factory488 factory;

        public static new Factory<PyExceptStarBlock, PyExceptStarBlock.Builder> Factory { get { return factory ?? (factory = new Factory488()); } }

        /// <summary>
        /// Only ExprAsName and Body can be swapped; Except, Star and Colon are always taken from
        /// this node. A null argument means keep the current child, so a copy cannot remove either
        /// one. The new node is then handed to TrackCopy together with the token source.
        /// </summary>
        public PyExceptStarBlock Copy(PyExprAsName exprAsName = null, PyBlock body = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateExceptStarBlock(Except, Star, exprAsName ?? ExprAsName, Colon, body ?? Body);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Runs the replacer context over all five children in slot order and builds a new node
            // through PyEmit, leaving this node unchanged.
            return PyEmit.Instance.CreateExceptStarBlock(ctx.Apply(Except), ctx.Apply(Star), ctx.Apply(ExprAsName), ctx.Apply(Colon), ctx.Apply(Body));
        }

        [ExcludeFromCodeCoverage]
        private class Factory488 : Factory<PyExceptStarBlock, PyExceptStarBlock.Builder>
        {
            protected override PyExceptStarBlock CreateErrorNode(ref LocationInfo location)
            {
                return new PyExceptStarBlock(ref location);
            }

            protected override PyExceptStarBlock CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyExceptStarBlock(text);
            }

            public override PyExceptStarBlock.Builder CreateBuilder(PyExceptStarBlock node)
            {
                return new PyExceptStarBlock.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyExceptStarBlock>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the children in slot order. CreateObject must read them back in exactly this
            /// order, casting each one to its field type.
            /// </summary>
            protected override void WriteChildren(PyExceptStarBlock node, SerializerContext ctx)
            {
                ctx.Write(node.Except);
                ctx.Write(node.Star);
                ctx.Write(node.ExprAsName);
                ctx.Write(node.Colon);
                ctx.Write(node.Body);
            }

            protected override PyExceptStarBlock CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating filler constructor, so none of the children read here
                // are checked for null.
                return new PyExceptStarBlock((PyKeyword)ctx.Read(), (PyOperator)ctx.Read(), (PyExprAsName)ctx.Read(), (PyPunctuator)ctx.Read(), (PyBlock)ctx.Read(), 0);

            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PyExceptStarBlock>
        {
            /// <summary>
            /// Only these two children are editable. The keyword, star and colon come from Origin
            /// when copying; otherwise PyEmit supplies them.
            /// </summary>
            private Member<PyExprAsName> exprAsName;
            private Member<PyBlock> body;

            public Builder(PyExceptStarBlock origin = null)
                : base(origin)
            {
                // Seeds the editable members from the origin, so a builder that is left unchanged
                // rebuilds with the same children.
                if (origin != null)
                {
                    exprAsName.Value = origin.ExprAsName;
                    body.Value = origin.Body;
                }
            }

            public override int TypeId => PyConstants.ExceptStarBlock;

            public PyExprAsName ExprAsName
            {
                get { return exprAsName.Value; }
                // Null is rejected at assignment, not when Build runs.
                set { exprAsName.SetValue(value ?? throw new ArgumentNullException("value", "ExprAsName value can't be null."), this); }
            }

            public TBuilder GetExprAsNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyExprAsName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref exprAsName);
            }

            public void SetExprAsNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyExprAsName
            {
                exprAsName.SetBuilder(builder, this);
            }

            public MemberProxy<PyExprAsName> GetExprAsNameSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.exprAsName);
            }

            public PyBlock Body
            {
                get { return body.Value; }
                set { body.SetValue(value ?? throw new ArgumentNullException("value", "Body value can't be null."), this); }
            }

            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyBlock
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref body);
            }

            public PyBlock.Builder GetBodyBuilder()
            {
                return GetBodyBuilder(PyBlock.Factory);
            }

            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyBlock
            {
                body.SetBuilder(builder, this);
            }

            public MemberProxy<PyBlock> GetBodySlot()
            {
                return CreateMemberProxy(this, builder => ref builder.body);
            }

            protected override PyExceptStarBlock BuildImpl()
            {
                // With an origin, the result is a Copy that keeps the origin's tokens. For the
                // body, a nested builder, if one is set, takes priority over a directly assigned
                // value.
                if (Origin != null) return Origin.Copy(exprAsName: exprAsName.GetValue(), body: (body.Builder?.Build() ?? body.Value), trackerTokenSource: CopyTrackerToken);
                // Without an origin, PyEmit supplies all tokens and receives the Comments gathered
                // on the builder. An ArgumentNullException raised for a missing member is rethrown
                // as the builder's missing-member exception.
                try
                {
                    return PyEmit.Instance.ExceptStarBlock(exprAsName.GetValue(), (body.Builder?.Build() ?? body.Value), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
