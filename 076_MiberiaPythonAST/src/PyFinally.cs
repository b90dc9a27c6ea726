/*
 * Models a finally clause as an immutable syntax node with three children: the keyword token, the
 * colon token and the block. The internal constructors reject null children and then hand off to
 * protected constructors that only assign fields, while the error-node constructors leave every
 * child unset. GetSlot, the serializer and Replace all visit the children in the same order:
 * keyword, colon, block. The nested Builder edits only the block and produces a node either by
 * copying an origin node or by asking PyEmit to create a new one.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using AST = Zenletia.Common.AST;

namespace Miberia.Python.AST {
    public class PyFinally : PyCompound {
        public readonly PyKeyword Finally;
        public readonly PyPunctuator Colon;
        public readonly PyBlock Block;

        public const string NodeName = "Finally";

        static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key, tying serialized data to this node type.
        /// </summary>
        const long uniqueKey = 636625024530499244;
        [ExcludeFromCodeCoverage]
        internal PyFinally(PyKeyword @finally, PyPunctuator colon, PyBlock block)
            : this(MemberValidation(@finally, colon, block) ? @finally : null, colon, block, default(int)) { }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyKeyword @finally, PyPunctuator colon, PyBlock block) {
            // The coalescing chain reports the first null member in declaration order. A null
            // keyword is reported under NodeName rather than a parameter name. For example, a
            // keyword with a null colon and a null block yields "Colon".
            var argName = (@finally == null ? NodeName : null) ?? (colon == null ? "Colon" : null) ?? (block == null ? "Block" : null);
            if (argName != null) throw new ArgumentNullException(argName, "PyFinally must not contain null members.");
            return true;
        }
        /// <summary>
        /// Assigns fields without checking for null. Serializer.CreateObject calls this overload
        /// directly, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyFinally(PyKeyword @finally, PyPunctuator colon, PyBlock block, int __filler)
            : base(default(int)) {
            this.Finally = @finally;
            this.Colon = colon;
            this.Block = block;
        }

        /// <summary>
        /// Same validation as the first constructor, but it keeps the source location and passes
        /// isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyFinally(PyKeyword @finally, PyPunctuator colon, PyBlock block, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@finally, colon, block) ? @finally : null, colon, block) { }
        [ExcludeFromCodeCoverage]
        protected PyFinally(ref LocationInfo locationInfo, PyKeyword @finally, PyPunctuator colon, PyBlock block)
            : base(ref locationInfo, false) {
            this.Finally = @finally;
            this.Colon = colon;
            this.Block = block;
        }
        /// <summary>
        /// Leaves Finally, Colon and Block null, so callers must not assume the children exist on
        /// nodes built here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyFinally(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal PyFinally(Sequence<PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Always marks the node as an error. NodeFactory uses this for located error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyFinally(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected PyFinally(PlainAtom node)
            : base(node) { }


        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get 
            {
                return PyConstants.Finally;
            }
        }
        /// <summary>
        /// Indices 0 to 2 match SlotCount 3. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(this.Finally);
                case 1:
                    return slot.Fill(this.Colon);
                case 2:
                    return slot.Fill(this.Block);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 3; }
        }

        /// <summary>
        /// Created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyFinally, Builder> Factory
        {
            get { return PyFinally.factory ?? (PyFinally.factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PyFinally, PyFinally.Builder> {
            protected override PyFinally CreateErrorNode(ref LocationInfo location) { return new PyFinally(ref location); }
            protected override PyFinally CreateErrorNode(Sequence<PlainAtom> text) { return new PyFinally(text); }
            public override PyFinally.Builder CreateBuilder(PyFinally node) {
                return new PyFinally.Builder(node);
            }
        }

        /// <summary>
        /// Only the block can be replaced; the keyword and colon are reused from this node. A null
        /// block argument keeps the current block, and TrackCopy links the result to this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyFinally Copy(PyBlock block = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var res = PyEmit.Instance.CreateFinally(this.Finally, this.Colon, block ?? this.Block);
            this.TrackCopy(res, trackerTokenSource);
            return res;
        }
        /// <summary>
        /// Each child is passed through ctx.Apply, and a new node is always built through PyEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) 
            => PyEmit.Instance.CreateFinally(ctx.Apply(this.Finally), ctx.Apply(this.Colon), ctx.Apply(this.Block));

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyFinally> {
            public override long Key
            {
                get{ return PyFinally.uniqueKey;}
            }
            /// <summary>
            /// Write order must stay in step with the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(PyFinally node, SerializerContext ctx) {
                ctx.Write(node.Finally);
                ctx.Write(node.Colon);
                ctx.Write(node.Block);
            }
            protected override PyFinally CreateObject(SerializerContext ctx) {
                var res = new PyFinally((PyKeyword)ctx.Read(), (PyPunctuator)ctx.Read(), (PyBlock)ctx.Read(), default(int));
                return res;
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyFinally> {
            /// <summary>
            /// Only the block is held here. The keyword and colon come from the origin, or from
            /// PyEmit.Finally when there is no origin.
            /// </summary>
            Member<PyBlock> block;

            public Builder(PyFinally origin = null) : base(origin) {
                if (origin != null) {
                    this.block.Value = origin.Block;
                }
            }

            public override int TypeId
            {
                get { return PyConstants.Finally; }
            }

            /// <summary>
            /// The setter rejects null. An unset block is detected only at build time.
            /// </summary>
            public PyBlock Block { get { return this.block.Value; } set { this.block.SetValue(value ?? throw new ArgumentNullException("value", "Block value can't be null."), this); } }
            ///<summary>
            /// Returns an instance of <see cref="ICompoundFactory{TNode,TBuilder}">AST factory</see> that produces an
            /// <see cref="ICompoundBuilder{TNode}">AST builder</see> that quivalent to Block.
            /// </summary>
            /// <typeparam name="TNode">The type of node that the <paramref name="factory"/> will produce.</typeparam>
            /// <typeparam name="TBuilder">The builder type that the <paramref name="factory"/> will produce.</typeparam>
            /// <param name="factory">The factory that will be use to construct the node member if it isn't.</param>
            /// <returns>The builder that represents the Block member.</returns>
            public TBuilder GetBlockBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : PyBlock { return ((IBaseBuilder)this).GetBuilder(factory, ref this.block); }
            public new PyBlock.Builder GetBlockBuilder() {
                return GetBlockBuilder(PyBlock.Factory);
            }
 
            public void SetBlockBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyBlock { this.block.SetBuilder(builder, this); }
            /// <summary>
            /// Returns a reference to the builder's block field, so a member proxy can read and
            /// write it in place.
            /// </summary>
            static readonly MemberAccessor<PyBlock, Builder> blockAccessor = delegate(Builder builder) { return ref builder.block; };
            /// <summary>
            /// Returns a builder proxy that wrapps a reference to Block member.
            /// </summary>
            public MemberProxy<PyBlock> GetBlockSlot() { return CreateMemberProxy(this, blockAccessor); }

            protected override PyFinally BuildImpl() {
                // A pending block builder takes precedence over a stored block value. The result
                // is a tracked copy of the origin.
                if (this.Origin != null) return Origin.Copy(this.block.Builder?.Build() ?? block.Value, this.CopyTrackerToken);

                else {
                    try{
                        // Only the block and comments are passed. An ArgumentNullException caused
                        // by an unset block is turned into the builder's missing-member exception.
                        return PyEmit.Instance.Finally(this.block.Builder?.Build() ?? block.Value, this.Comments);
                    } catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
                }
            }
        }
    }
}
