/*
 * Represents an if statement followed by an elif chain: the inherited if keyword, condition, colon
 * and block, plus a trailing elif statement node. Internal constructors reject any null child
 * before chaining to the PyIf field setters, and the error constructors leave every child null.
 * GetSlot exposes the five children in source order, and Copy and Replace rebuild the node through
 * PyEmit. The nested Builder lets the condition, block and elif part be swapped before emitting a
 * new node. The Serializer persists the five children in slot order and restores them without
 * validation.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    public class PyIfElif : PyIf
    {
        public readonly PyElifStat ElifStat;

        public const string NodeName = "IfElif";

        [ExcludeFromCodeCoverage]
        internal PyIfElif(PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, PyElifStat elifStat) : this(MemberValidation(@if, namedExpr, colon, block, elifStat)? @if : null, namedExpr, colon, block, elifStat, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, PyElifStat elifStat)
        {
            // Checks keyword, condition, colon, block, then elif part, and names only the first
            // null. A missing keyword is reported as If via PyIf.NodeName. Example: a null
            // condition together with a null elif part gives NamedExpr.
            string errorParameterName = @if == null? PyIf.NodeName : namedExpr == null? nameof(NamedExpr) : colon == null? nameof(Colon) : block == null? nameof(Block) : elifStat == null? nameof(ElifStat) : null;

            if(errorParameterName != null)
                throw new ArgumentNullException(errorParameterName, "PyIfElif must not contain null members.");

            return true;            
        }


        /// <summary>
        /// The trailing int only separates this overload from the validating constructor with the
        /// same children. It skips null checks and is the constructor the serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyIfElif(PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, PyElifStat elifStat, int __filler) : base(@if, namedExpr, colon, block, 0)
        {
            ElifStat = elifStat;
        }
        /// <summary>
        /// Applies the same validation as the location-free constructor, then passes the location
        /// by ref to the PyIf constructor that marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyIfElif(PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, PyElifStat elifStat, ref LocationInfo locationInfo) :  this(ref locationInfo, MemberValidation(@if, namedExpr, colon, block, elifStat)? @if : null, namedExpr, colon, block, elifStat) { }
        
        [ExcludeFromCodeCoverage]
        protected PyIfElif(ref LocationInfo locationInfo, PyKeyword @if, PyNamedExpr namedExpr, PyPunctuator colon, PyBlock block, PyElifStat elifStat) : base(ref locationInfo, @if, namedExpr, colon, block)
        {
            ElifStat = elifStat;
        }

        [ExcludeFromCodeCoverage]
        protected PyIfElif(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal PyIfElif(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Builds an error node at a location: the base gets isError true, and all five children,
        /// ElifStat included, stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyIfElif(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyIfElif(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType  => PyConstants.IfElif;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0 to 4 follow source order and must agree with a SlotCount of 5. Any other
            // index throws.
            switch(index)
            {
                case 0: return slot.Fill(If);
                case 1: return slot.Fill(NamedExpr);
                case 2: return slot.Fill(Colon);
                case 3: return slot.Fill(Block);
                case 4: return slot.Fill(ElifStat);
                default: throw new ArgumentException("Index out of bounds");
            }
        }


        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;


        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PyIfElif, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Passes null for the elif part, which Copy reads as keeping the current ElifStat, so a
        /// PyIf-level copy never changes it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override PyIf CopyIf(PyNamedExpr namedExpr, PyBlock block, ICopyTrackerTokenSource trackerTokenSource) => Copy(namedExpr, block, null, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public PyIfElif Copy(PyNamedExpr namedExpr = null, PyBlock block = null, PyElifStat elifStat = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each null argument keeps the current child, and If and Colon are always reused.
            // Example: Copy(block: b) yields a node with the same condition and elif part but with
            // block b.
            PyIfElif result = PyEmit.Instance.CreateIfElif(If, namedExpr ?? NamedExpr, Colon, block ?? Block, elifStat ?? ElifStat);
            TrackCopy(result, trackerTokenSource);

            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child passes through the replacer context before a new node is emitted,
            // including the keyword and colon that Copy never changes.
            return PyEmit.Instance.CreateIfElif(ctx.Apply(If), ctx.Apply(NamedExpr), ctx.Apply(Colon), ctx.Apply(Block), ctx.Apply(ElifStat));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyIfElif, Builder>
        {
            protected override PyIfElif CreateErrorNode(ref LocationInfo location) => new PyIfElif(ref location);
            protected override PyIfElif CreateErrorNode(Sequence<PlainAtom> text) => new PyIfElif(text);
            public override Builder CreateBuilder(PyIfElif node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyIfElif>
        {
            /// <summary>
            /// These are the editable members; the if keyword and colon are not held by the
            /// builder.
            /// </summary>
            private BaseBuilder.Member<PyNamedExpr> namedExpr;
            private BaseBuilder.Member<PyBlock> block;
            private BaseBuilder.Member<PyElifStat> elifStat;

            public Builder(PyIfElif origin = null) : base (origin)
            {
                if (origin != null)
                {
                    // Seeding from the origin makes the getters report the origin's children until
                    // a setter replaces them.
                    namedExpr.Value = origin.NamedExpr;
                    block.Value = origin.Block;
                    elifStat.Value = origin.ElifStat;
                }

            }

            public override int TypeId => PyConstants.IfElif;


            public PyNamedExpr NamedExpr
            {
                get { return namedExpr.Value; }
                // Null is rejected, so the condition can be replaced but not cleared through this
                // builder.
                set { namedExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(NamedExpr)} value can't be null."), this); }
            }
            public TBuilder GetNamedExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyNamedExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder<PyNamedExpr, TNode, TBuilder>(factory, ref namedExpr);

            public void SetNamedExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyNamedExpr
                => namedExpr.SetBuilder(builder, this);

            public MemberProxy<PyNamedExpr> GetNamedExprSlot()
                => CreateMemberProxy(this, b => ref b.namedExpr);
            public PyBlock Block
            {
                get { return block.Value; }
                set { block.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Block)} value can't be null."), this); }
            }
            public TBuilder GetBlockBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyBlock
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder<PyBlock, TNode, TBuilder>(factory, ref block);

            /// <summary>
            /// Shortcut that uses PyBlock's own factory. The condition and the elif part only have
            /// the generic, factory-taking form.
            /// </summary>
            public PyBlock.Builder GetBlockBuilder()
                => this.GetBlockBuilder<PyBlock, PyBlock.Builder>(PyBlock.Factory);

            public void SetBlockBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyBlock
                => block.SetBuilder(builder, this);

            public MemberProxy<PyBlock> GetBlockSlot()
                => CreateMemberProxy(this, b => ref b.block);

            public PyElifStat ElifStat
            {
                get { return elifStat.Value; }
                // Like the other setters, this rejects null, so the elif part cannot be removed
                // through this builder.
                set { elifStat.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ElifStat)} value can't be null."), this); }
            }
            public TBuilder GetElifStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyElifStat
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder<PyElifStat, TNode, TBuilder>(factory, ref elifStat);



            public void SetElifStatBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyElifStat
                => elifStat.SetBuilder(builder, this);

            public MemberProxy<PyElifStat> GetElifStatSlot()
                => CreateMemberProxy(this, b => ref b.elifStat);

            protected override PyIfElif BuildImpl()
            {
                // With an origin, null results fall back to the origin's children because Copy
                // treats null as keep. The block prefers a pending builder's output over the
                // stored value.
                if (Origin != null)
                    return Origin.Copy(namedExpr.GetValue(), block.Builder?.Build() ?? block.Value, elifStat.GetValue(), CopyTrackerToken);

                try
                {
                    // PyEmit.IfElif takes the condition, then the elif part, then the block and
                    // comments, an order unlike the fields'. An ArgumentNullException from a
                    // missing member is rewrapped by GetMissingMemberException.
                    return PyEmit.Instance.IfElif(namedExpr.GetValue(), elifStat.GetValue(), block.Builder?.Build() ?? block.Value, Comments);
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }
        }




        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyIfElif>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyIfElif node, SerializerContext ctx)
            {
                // Write order must match the cast sequence in CreateObject: keyword, condition,
                // colon, block, elif part.
                ctx.Write(node.If);
                ctx.Write(node.NamedExpr);
                ctx.Write(node.Colon);
                ctx.Write(node.Block);
                ctx.Write(node.ElifStat);
            }

            protected override PyIfElif CreateObject(SerializerContext ctx)
            {
                // Uses the constructor with the int parameter, so restored children are not
                // null-checked.
                var obj = new PyIfElif((PyKeyword)ctx.Read(), (PyNamedExpr)ctx.Read(), (PyPunctuator)ctx.Read(), (PyBlock)ctx.Read(), (PyElifStat)ctx.Read(), 0);
                return obj;
            }
        }

        private const long uniqueKey = 637832207397963681;
    }

}
