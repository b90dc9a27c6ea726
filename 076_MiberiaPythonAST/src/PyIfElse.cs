/*
 * Models a Python if statement with an optional else branch by extending PyIf with a single
 * Option<PyElse> field. Constructors validate the if keyword, condition, colon and block, then
 * chain to the matching PyIf constructor, so this class only assigns Else. Slots expose the four
 * inherited children followed by Else, and the serializer writes and reads in that same order. The
 * CopyIf override lets the base copy path return a PyIfElse that keeps its Else, and the nested
 * Builder edits the condition, block and else branch.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
    public class PyIfElse : PyIf
    {
        public readonly Option<PyElse> Else;

        public new const string NodeName = "IfElse";

        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        const long uniqueKey = 637832194613400102L;

        /// <summary>
        /// Validation runs inside the conditional before chaining, so a null required child throws
        /// before any field is set; the trailing 0 picks the non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyIfElse(PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, Option<PyElse> @else) :
            this(MemberValidation(@if, namedExpr, colon, block) ? @if : null, namedExpr, colon, block, @else, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block)
        {
            // A missing keyword is reported under PyIf.NodeName as the parameter name; the rest
            // use literal member names, and only the first null one is reported.
            var missing = @if == null ? PyIf.NodeName : namedExpr == null ? "NamedExpr" : colon == null ? "Colon" : block == null ? "Block" : null;
            if (missing != null) throw new ArgumentNullException(missing, "PyIfElse must not contain null members.");

            return true;
        }

        /// <summary>
        /// The filler argument separates this from the validating internal constructor; the base
        /// call passes 0 to reach PyIf's matching non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyIfElse(PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, Option<PyElse> @else, int __filler) :
            base(@if, namedExpr, colon, block, 0)
        {
            this.Else = @else;
        }

        /// <summary>
        /// Location-aware variant with the same validation, chained to the protected constructor
        /// below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyIfElse(PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, Option<PyElse> @else, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(@if, namedExpr, colon, block) ? @if : null, namedExpr, colon, block, @else)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyIfElse(ref LocationInfo locationInfo, PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, Option<PyElse> @else) :
            base(ref locationInfo, @if, namedExpr, colon, block)
        {
            this.Else = @else;
        }

        /// <summary>
        /// Error-node constructor; Else is left as an empty Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyIfElse(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyIfElse(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyIfElse(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyIfElse(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.IfElse;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Slots 0 to 3 repeat the inherited children in order and Else is slot 4, filled
                // through its Option; SlotCount is 5 to match.
                case 0: return slot.Fill(this.If);
                case 1: return slot.Fill(this.NamedExpr);
                case 2: return slot.Fill(this.Colon);
                case 3: return slot.Fill(this.Block);
                case 4: return this.Else.Fill(ref slot);

                // Any index outside 0..4 throws.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public new static Factory<PyIfElse, Builder> Factory => factory ?? (factory = new NodeFactory());
        
        [ExcludeFromCodeCoverage]
        protected override PyIf CopyIf(PyNamedExpr namedExpr, PyBlock block, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            // Passing a null nullable Option for Else makes Copy keep this node's Else, so copying
            // through the PyIf path does not drop the else branch.
            return Copy((namedExpr), (block), default(Option<PyElse>?), (trackerTokenSource));
        }

        [ExcludeFromCodeCoverage]
        public new PyIfElse Copy(
            PyNamedExpr namedExpr = null,
            PyBlock block = null,
            Option<PyElse>? @else = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // If and Colon are always reused; null namedExpr or block keeps the current one. For
            // example, Copy(block: b) keeps the condition and Else and swaps only the body.
            var node = PyEmit.Instance.CreateIfElse(this.If, namedExpr ?? this.NamedExpr, this.Colon, block ?? this.Block, @else.HasValue ? @else.Value : this.Else);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Applies the context to all five children in slot order and rebuilds through PyEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => PyEmit.Instance.CreateIfElse(ctx.Apply(this.If), ctx.Apply(this.NamedExpr), ctx.Apply(this.Colon), ctx.Apply(this.Block), ctx.Apply(this.Else));

        [ExcludeFromCodeCoverage]
        sealed class NodeFactory : Factory<PyIfElse, Builder>
        {
            protected override PyIfElse CreateErrorNode(ref LocationInfo location) => new PyIfElse(ref location);
            protected override PyIfElse CreateErrorNode(Sequence<PlainAtom> text) => new PyIfElse(text);
            public override Builder CreateBuilder(PyIfElse node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyIfElse>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(PyIfElse node, SerializerContext ctx)
            {
                // Order must match CreateObject: if, named expression, colon, block, else.
                ctx.Write<PyKeyword>(node.If);
                ctx.Write<PyNamedExpr>(node.NamedExpr);
                ctx.Write<PyPunctuator>(node.Colon);
                ctx.Write<PyBlock>(node.Block);
                node.Else.Serialize(ctx);
            }
            protected override PyIfElse CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized nodes skip MemberValidation.
                var node = new PyIfElse((PyKeyword)ctx.Read(), (PyNamedExpr)ctx.Read(), (PyPunctuator)ctx.Read(), (PyBlock)ctx.Read(), Option<PyElse>.Read(ctx), 0);
                return node;
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PyIfElse>
        {
            /// <summary>
            /// The builder holds only the condition, block and else branch; If and Colon come from
            /// Origin in Copy or from PyEmit.IfElse.
            /// </summary>
            Member<PyNamedExpr> namedExpr;
            Member<PyBlock> block;
            Member<PyElse> @else;

            public Builder(PyIfElse origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.namedExpr.Value = origin.NamedExpr;
                    this.block.Value = origin.Block;
                    if (origin.Else.HasValue) this.@else.Value = origin.Else.Value;
                }
            }

            public override int TypeId => PyConstants.IfElse;

            /// <summary>
            /// Unlike the class-definition name, NamedExpr rejects null even when editing an
            /// existing node.
            /// </summary>
            public PyNamedExpr NamedExpr { get => this.namedExpr.Value; set { this.namedExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "NamedExpr value can't be null."), this); } }

            public TBuilder GetNamedExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyNamedExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.namedExpr);
            public void SetNamedExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyNamedExpr => this.namedExpr.SetBuilder(builder, this);
            public MemberProxy<PyNamedExpr> GetNamedExprSlot()
            {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.namedExpr);
            }
            public PyBlock Block { get => this.block.Value; set { this.block.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Block value can't be null."), this); } }

            public TBuilder GetBlockBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyBlock where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.block);
            public PyBlock.Builder GetBlockBuilder() => GetBlockBuilder<PyBlock, PyBlock.Builder>(PyBlock.Factory);
            public void SetBlockBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyBlock => this.block.SetBuilder(builder, this);
            public MemberProxy<PyBlock> GetBlockSlot()
            {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.block);
            }
            /// <summary>
            /// Else accepts null, since the branch is optional.
            /// </summary>
            public PyElse Else { get => this.@else.Value; set { this.@else.SetValue(value, this); } }

            public TBuilder GetElseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyElse where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.@else);
            public PyElse.Builder GetElseBuilder() => GetElseBuilder<PyElse, PyElse.Builder>(PyElse.Factory);
            public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyElse => this.@else.SetBuilder(builder, this);
            public MemberProxy<PyElse> GetElseSlot()
            {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.@else);
            }

            protected override PyIfElse BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(this.namedExpr.GetValue(), this.block.Builder?.Build() ?? this.block.Value, Option.New(this.@else.Builder?.Build() ?? this.@else.Value), this.CopyTrackerToken);
                else
                    try
                    {
                        // A missing required member surfaces from PyEmit.IfElse as
                        // ArgumentNullException and is converted into the builder's missing-member
                        // exception.
                        return PyEmit.Instance.IfElse(this.namedExpr.GetValue(), this.block.Builder?.Build() ?? this.block.Value, this.@else.Builder?.Build() ?? this.@else.Value, this.Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
            }
        }
    }
}
