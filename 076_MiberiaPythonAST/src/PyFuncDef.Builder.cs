/*
 * Mutable builder for a function-definition node. Each child that can hold a subtree sits in a
 * Member slot, which keeps either a finished value or a nested builder. The Get…Builder,
 * Set…Builder and Get…Slot methods expose that slot. When built from an existing node (the
 * origin), the builder preloads its members, and BuildImpl returns a copy of the origin with any
 * changes. Otherwise it emits a new node through PyEmit, and an ArgumentNullException from that
 * call is reported as a missing-member error.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System;
using System.Collections.Immutable;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    public partial class PyFuncDef
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyFuncDef>
        {
            private BaseBuilder.Member<PyDecorators> decorators;
            private bool? async;
            private PyName name;
            private BaseBuilder.Member<PyParams> params_;
            private BaseBuilder.Member<PyArrowExpr> arrowExpr;
            private BaseBuilder.Member<PyFuncTypeComment> funcTypeComment;
            private BaseBuilder.Member<PyBlock> block;
            public Builder(PyFuncDef origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Decorators.HasValue) decorators.Value = origin.Decorators.Value;
                    // Stores true when the origin has an async marker and otherwise leaves the
                    // field null. In Copy, null keeps the origin's Async unchanged.
                    if (origin.Async.HasValue) async = origin.Async.HasValue;
                    name = origin.Name;
                    if (origin.Params.HasValue) params_.Value = origin.Params.Value;
                    if (origin.ArrowExpr.HasValue) arrowExpr.Value = origin.ArrowExpr.Value;
                    if (origin.FuncTypeComment.HasValue) funcTypeComment.Value = origin.FuncTypeComment.Value;
                    // Block is required rather than an Option, so it is copied without a presence
                    // check.
                    block.Value = origin.Block;
                }
            }
            public override int TypeId => PyConstants.FuncDef;
            public PyDecorators Decorators { get => decorators.Value; set => decorators.SetValue(value, this); }
            public TBuilder GetDecoratorsBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : PyDecorators where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The slot is passed by ref so the helper works on this builder's own field rather
                // than on a copy of it.
                return GetBuilder(factory, ref decorators);
            }
            public PyDecorators.Builder GetDecoratorsBuilder ()
            {
                return GetDecoratorsBuilder<PyDecorators, PyDecorators.Builder> (PyDecorators.Factory);
            }
            public void SetDecoratorsBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : PyDecorators => decorators.SetBuilder(builder, this);
            /// <summary>
            /// The static lambda returns a ref to the field, so the proxy reads and writes the
            /// builder's slot itself.
            /// </summary>
            public MemberProxy<PyDecorators> GetDecoratorsSlot() => CreateMemberProxy(this, static builder => ref builder.decorators);
            public bool? Async { get => async; set { async = value; SetModified(); } }
            /// <summary>
            /// A null name is rejected only when there is no origin. With an origin, a null reaches
            /// Copy, where "name ?? Name" keeps the origin's name.
            /// </summary>
            public PyName Name { get => name; set { if (Origin == null && value == null) throw new ArgumentNullException("value", "Name value can't be null."); name = value; SetModified(); } }
            public PyParams Params { get => params_.Value; set => params_.SetValue(value, this); }
            public TBuilder GetParamsBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : PyParams where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref params_);
            }
            public void SetParamsBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : PyParams => params_.SetBuilder(builder, this);
            public MemberProxy<PyParams> GetParamsSlot() => CreateMemberProxy(this, static builder => ref builder.params_);
            public PyArrowExpr ArrowExpr { get => arrowExpr.Value; set => arrowExpr.SetValue(value, this); }
            public TBuilder GetArrowExprBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : PyArrowExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref arrowExpr);
            }
            public void SetArrowExprBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : PyArrowExpr => arrowExpr.SetBuilder(builder, this);
            public MemberProxy<PyArrowExpr> GetArrowExprSlot() => CreateMemberProxy(this, static builder => ref builder.arrowExpr);
            public PyFuncTypeComment FuncTypeComment { get => funcTypeComment.Value; set => funcTypeComment.SetValue(value, this); }
            public TBuilder GetFuncTypeCommentBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : PyFuncTypeComment where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref funcTypeComment);
            }
            public void SetFuncTypeCommentBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : PyFuncTypeComment => funcTypeComment.SetBuilder(builder, this);
            public MemberProxy<PyFuncTypeComment> GetFuncTypeCommentSlot() => CreateMemberProxy(this, static builder => ref builder.funcTypeComment);
            /// <summary>
            /// Unlike Name, this rejects null even when an origin exists.
            /// </summary>
            public PyBlock Block { get => block.Value; set => block.SetValue(value ?? throw new ArgumentNullException("value", "Block value can't be null."), this); }
            public TBuilder GetBlockBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : PyBlock where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref block);
            }
            public PyBlock.Builder GetBlockBuilder ()
            {
                return GetBlockBuilder<PyBlock, PyBlock.Builder> (PyBlock.Factory);
            }
            public void SetBlockBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : PyBlock => block.SetBuilder(builder, this);
            public MemberProxy<PyBlock> GetBlockSlot() => CreateMemberProxy(this, static builder => ref builder.block);
            protected override PyFuncDef BuildImpl()
            {
                // For each slot, a nested builder's output wins over the stored value, and the
                // result is wrapped with Option.New for the origin's Copy. Def, Lpar, Rpar and
                // Colon always come from the origin.
                if (Origin != null)
                    return Origin.Copy(Option.New<PyDecorators>(decorators.Builder?.Build() ?? decorators.Value), async, name, Option.New<PyParams>(params_.Builder?.Build() ?? params_.Value), Option.New<PyArrowExpr>(arrowExpr.Builder?.Build() ?? arrowExpr.Value), Option.New<PyFuncTypeComment>(funcTypeComment.Builder?.Build() ?? funcTypeComment.Value), block.Builder?.Build() ?? block.Value, CopyTrackerToken);
                // Without an origin the node is built from scratch and takes the builder's
                // Comments.
                try { return PyEmit.Instance.FuncDef(name, decorators.Builder?.Build() ?? decorators.Value, async, params_.Builder?.Build() ?? params_.Value, arrowExpr.Builder?.Build() ?? arrowExpr.Value, funcTypeComment.Builder?.Build() ?? funcTypeComment.Value, block.Builder?.Build() ?? block.Value, Comments); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
