/*
 * Represents a Python else clause as an immutable syntax node holding the else keyword, its colon
 * and the indented block. Internal constructors reject null children, while the protected
 * overloads assign fields directly and the error constructors leave them unset. GetSlot and
 * SlotCount expose the children in source order. Copy and Replace rebuild the node through PyEmit,
 * and the nested Builder edits only the block before emitting a new node. The Serializer writes
 * the three children and reads them back in the same order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    public class PyElse : PyCompound
    {
        public readonly PyKeyword Else;
        public readonly PyPunctuator Colon;
        public readonly PyBlock Block;

        public const string NodeName = "Else";

        [ExcludeFromCodeCoverage]
        internal PyElse(PyKeyword @else, PyPunctuator colon, PyBlock block) : this(MemberValidation(@else, colon, block)? @else : null, colon, block, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword @else, PyPunctuator colon, PyBlock block)
        {
            // Reports only the first null member, checked in the order keyword, colon, block. For
            // example, with both colon and block null, the exception names Colon.
            string errorParameterName = @else == null? NodeName : colon == null? nameof(Colon) : block == null? nameof(Block) : null;

            if(errorParameterName != null)
                throw new ArgumentNullException(errorParameterName, "PyElse must not contain null members.");

            return true;            
        }


        /// <summary>
        /// The unused int parameter gives this overload a signature distinct from the validating
        /// internal constructor with the same three children. This lets callers such as the
        /// serializer set fields without null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyElse(PyKeyword @else, PyPunctuator colon, PyBlock block, int __filler) : base(0)
        {
            Else = @else;
            Colon = colon;
            Block = block;
        }

        [ExcludeFromCodeCoverage]
        internal PyElse(PyKeyword @else, PyPunctuator colon, PyBlock block, ref LocationInfo locationInfo) :  this(ref locationInfo, MemberValidation(@else, colon, block)? @else : null, colon, block) { }
        
        [ExcludeFromCodeCoverage]
        protected PyElse(ref LocationInfo locationInfo, PyKeyword @else, PyPunctuator colon, PyBlock block) : base(ref locationInfo, false)
        {
            Else = @else;
            Colon = colon;
            Block = block;
        }

        [ExcludeFromCodeCoverage]
        protected PyElse(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal PyElse(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Builds an error node at a location: the base receives isError true, and Else, Colon and
        /// Block stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyElse(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyElse(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType  => PyConstants.Else;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow source order and must stay in step with SlotCount. Any index
            // outside 0 to 2 throws.
            switch(index)
            {
                case 0: return slot.Fill(Else);
                case 1: return slot.Fill(Colon);
                case 2: return slot.Fill(Block);
                default: throw new ArgumentException("Index out of bounds");
            }
        }


        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;


        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PyElse, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null block argument keeps the current block, and the keyword and colon tokens are
        /// always reused. So the copy differs from this node in at most its block.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyElse Copy(PyBlock block = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyElse result = PyEmit.Instance.CreateElse(Else, Colon, block ?? Block);
            TrackCopy(result, trackerTokenSource);

            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through the replacer context, and a new node is emitted from the
            // results, leaving this node unchanged.
            return PyEmit.Instance.CreateElse(ctx.Apply(Else), ctx.Apply(Colon), ctx.Apply(Block));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyElse, Builder>
        {
            protected override PyElse CreateErrorNode(ref LocationInfo location) => new PyElse(ref location);
            protected override PyElse CreateErrorNode(Sequence<PlainAtom> text) => new PyElse(text);
            public override Builder CreateBuilder(PyElse node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyElse>
        {
            private BaseBuilder.Member<PyBlock> block;

            public Builder(PyElse origin = null) : base (origin)
            {
                if (origin != null)
                {
                    block.Value = origin.Block;
                }

            }

            public override int TypeId => PyConstants.Else;


            public PyBlock Block
            {
                get { return block.Value; }
                // Null is rejected here, so a builder cannot clear the block once it is set.
                set { block.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Block)} value can't be null."), this); }
            }
            public TBuilder GetBlockBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyBlock
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder<PyBlock, TNode, TBuilder>(factory, ref block);

            public PyBlock.Builder GetBlockBuilder()
                => this.GetBlockBuilder<PyBlock, PyBlock.Builder>(PyBlock.Factory);

            public void SetBlockBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyBlock
                => block.SetBuilder(builder, this);

            public MemberProxy<PyBlock> GetBlockSlot()
                => CreateMemberProxy(this, b => ref b.block);

            protected override PyElse BuildImpl()
            {
                // With an origin, a pending block builder takes precedence over the stored block
                // value, and Copy keeps the origin's keyword and colon.
                if (Origin != null)
                    return Origin.Copy(block.Builder?.Build() ?? block.Value, CopyTrackerToken);

                try
                {
                    // Without an origin, the block and the collected comments go to PyEmit.Else. A
                    // null-argument failure there is converted into the builder's missing-member
                    // exception.
                    return PyEmit.Instance.Else(block.Builder?.Build() ?? block.Value, Comments);
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }
        }




        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyElse>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyElse node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject: keyword, colon, block.
                ctx.Write(node.Else);
                ctx.Write(node.Colon);
                ctx.Write(node.Block);
            }

            protected override PyElse CreateObject(SerializerContext ctx)
            {
                // Uses the constructor with the int parameter, which skips the null checks that
                // the internal constructors perform.
                var obj = new PyElse((PyKeyword)ctx.Read(), (PyPunctuator)ctx.Read(), (PyBlock)ctx.Read(), 0);
                return obj;
            }
        }

        private const long uniqueKey = 636625024530419242;
    }

}
