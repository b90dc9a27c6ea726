/*
 * Models a parenthesized with node as eight ordered children: an optional async marker, the with
 * keyword, an opening parenthesis, comma-separated items, an optional comma, the closing
 * parenthesis, a colon and a block. Nodes are immutable. The validating constructors reject null
 * for every required child, while Async and Comma are Options that may be empty. GetSlot, the
 * serializer and the rebuilding overload all use the same child order. The Builder keeps the
 * optional members as nullable flags, the items as either a sequence or a lazily made sequence
 * builder, and the block as a member that can hold a nested builder. BuildImpl merges these into a
 * copy of the origin or into a newly emitted node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyWithPar : PyWith
    {
        public const string NodeName = "WithPar";
        
/// <summary>
/// Empty when the node has no async marker; MemberValidation does not check it.
/// </summary>
public readonly Option<PyAsync> Async;
public readonly PyKeyword With;
public readonly PyPunctuator Lpar;
/// <summary>
/// Holds the items together with their separating commas; it must not be null, but an empty
/// sequence passes validation.
/// </summary>
public readonly Sequence<PyWithItem
       , PyComma
   > WithItem;
/// <summary>
/// Sits between the items and Rpar in slot and serialization order.
/// </summary>
public readonly Option<PyComma> Comma;
public readonly PyPunctuator Rpar;
public readonly PyPunctuator Colon;
public readonly PyBlock Block;

        public override string GetName()
        {
            // Computes every item's name, then returns the first, or null when the sequence yields
            // no items.
            return WithItem.Select(a => a.GetName()).ToArray().FirstOrDefault();
        }

        private static NodeFactory factory;

        /// <exclude />
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword with, PyPunctuator lpar, Sequence<PyWithItem
       , PyComma
   > withItem, PyPunctuator rpar, PyPunctuator colon, PyBlock block)
        {
            // Checks the required children in declaration order and names the first null one;
            // Async and Comma are skipped.
            var __string__ = with == null ? PyWith.NodeName : lpar == null ? "Lpar" : withItem == null ? "WithItem" : rpar == null ? "Rpar" : colon == null ? "Colon" : block == null ? "Block" : null;
            if(__string__ != null)
                throw new ArgumentNullException(__string__, $"PyWithPar must not contain null members.");
            // Returning true lets the check run inside the constructor-chain argument before
            // delegation.
            return true;
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        internal PyWithPar(Option<PyAsync> async, PyKeyword with, PyPunctuator lpar, Sequence<PyWithItem
       , PyComma
   > withItem, Option<PyComma> comma, PyPunctuator rpar, PyPunctuator colon, PyBlock block) : this(MemberValidation(with, lpar, withItem, rpar, colon, block) ? async : default, with, lpar, withItem, comma, rpar, colon, block, 0) { }

        /// <summary>
        /// Same validation as the overload above, but it also passes the location info on to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyWithPar(Option<PyAsync> async, PyKeyword with, PyPunctuator lpar, Sequence<PyWithItem
       , PyComma
   > withItem, Option<PyComma> comma, PyPunctuator rpar, PyPunctuator colon, PyBlock block, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(with, lpar, withItem, rpar, colon, block) ? async : default, with, lpar, withItem, comma, rpar, colon, block) { }

        /// <summary>
        /// Skips validation; the trailing int only separates this overload from the validating one,
        /// and the serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyWithPar(Option<PyAsync> async, PyKeyword with, PyPunctuator lpar, Sequence<PyWithItem
       , PyComma
   > withItem, Option<PyComma> comma, PyPunctuator rpar, PyPunctuator colon, PyBlock block, int __filler) : base(0)
        {
            this.Async = async;
this.With = with;
this.Lpar = lpar;
this.WithItem = withItem;
this.Comma = comma;
this.Rpar = rpar;
this.Colon = colon;
this.Block = block;
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected PyWithPar(ref LocationInfo locationInfo, Option<PyAsync> async, PyKeyword with, PyPunctuator lpar, Sequence<PyWithItem
       , PyComma
   > withItem, Option<PyComma> comma, PyPunctuator rpar, PyPunctuator colon, PyBlock block) : base(ref locationInfo, false)
        {
            this.Async = async;
this.With = with;
this.Lpar = lpar;
this.WithItem = withItem;
this.Comma = comma;
this.Rpar = rpar;
this.Colon = colon;
this.Block = block;
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected PyWithPar(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected internal PyWithPar(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected internal PyWithPar(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected PyWithPar(PlainAtom node) : base(node)
        {
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.WithPar; } }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0 to 7 follow the field order to match SlotCount 8; the Option and Sequence
            // members fill the slot through their own Fill method.
            switch (index)
            {
case 0: return Async.Fill(ref slot); 
case 1: return slot.Fill(this.With);
case 2: return slot.Fill(this.Lpar);
case 3: return WithItem.Fill(ref slot); 
case 4: return Comma.Fill(ref slot); 
case 5: return slot.Fill(this.Rpar);
case 6: return slot.Fill(this.Colon);
case 7: return slot.Fill(this.Block);

                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 8; } }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        public static Factory<PyWithPar, PyWithPar.Builder> Factory
        {
            // Builds the factory on first access and reuses that instance afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyWithPar, PyWithPar.Builder>
        {
            /// <summary>
            /// Error nodes assign no members, so the references stay null and Async and Comma keep
            /// default Option values.
            /// </summary>
            protected override PyWithPar CreateErrorNode(ref LocationInfo location)
            {
                return new PyWithPar(ref location);
            }

            protected override PyWithPar CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyWithPar(text);
            }

            public override PyWithPar.Builder CreateBuilder(PyWithPar node)
            {
                return new PyWithPar.Builder(node);
            }
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyWithPar>
        {
            /// <summary>
            /// Returned as Key to tell this serializer apart; Export lets MEF discover it as an
            /// ISerializerDelegate.
            /// </summary>
            const long uniqueKey = 638309936253318150;
            public override long Key => uniqueKey;

            /// <exclude />
            protected override void WriteChildren(PyWithPar node, SerializerContext ctx)
            {
                // Writes the children in slot order; Options and Sequences serialize through their
                // own methods.
                node.Async.Serialize(ctx);
ctx.Write(node.With);
ctx.Write(node.Lpar);
node.WithItem.Serialize(ctx);
node.Comma.Serialize(ctx);
ctx.Write(node.Rpar);
ctx.Write(node.Colon);
ctx.Write(node.Block);
            }

            /// <exclude />
            protected override PyWithPar CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so each Read consumes what WriteChildren
                // wrote in the same position; changing only one of the two orders would mismatch
                // the children.
                return new PyWithPar(Option<PyAsync>.Read(ctx), (PyKeyword)ctx.Read(), (PyPunctuator)ctx.Read(), Sequence<PyWithItem
       , PyComma
   >.Read(ctx), Option<PyComma>.Read(ctx), (PyPunctuator)ctx.Read(), (PyPunctuator)ctx.Read(), (PyBlock)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// The builder for the compound node <see cref="PyWithPar"/>.
        /// </summary>
        /// <exclude />
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyWithPar>
        {
            /// <exclude />
            public Builder(PyWithPar origin = null) : base(origin)
            {
                if(!ReferenceEquals(origin, null))
                {
                    // The flag becomes true only when the origin has the member; otherwise it
                    // stays null, which Copy treats as keeping the origin's absent member.
                    if(origin.Async.HasValue)
                {
                    @async = origin.Async.HasValue;
                }
// The items are taken as they are; a sequence builder is made only when WithItemBuilder is read.
withItem = origin.WithItem;
if(origin.Comma.HasValue)
                {
                    comma = origin.Comma.HasValue;
                }
block.Value = origin.Block;
                }
            }

            /// <exclude />
            public override int TypeId
            {
                get { return PyConstants.WithPar; }
            }

/// <summary>
/// Null means no change requested; true adds the async marker and false removes it.
/// </summary>
private bool? @async;
/// <summary>
/// Whether the optional member is present.
/// </summary>
public bool? Async
{
    get { return @async; }
    set { @async = value; SetModified(); }
}
private SequenceBuilder<PyWithItem, PyComma> withItemBuilder;
/// <exclude />
public SequenceBuilder<PyWithItem, PyComma> WithItemBuilder
{
    // Made from the current sequence on first access; once it exists, BuildImpl uses its output
    // instead of withItem.
    get {return withItemBuilder ?? (withItemBuilder = CreateSequenceBuilder<PyWithItem, PyComma>(withItem));}
}
private Sequence<PyWithItem, PyComma> withItem;
/// <exclude />
public Sequence<PyWithItem, PyComma> WithItem
{
    get { return withItem; }
    // Dropping the sequence builder lets the new sequence take effect; otherwise BuildImpl would
    // still prefer the older builder's output.
    set { withItem = value; SetModified(); withItemBuilder = null; }
}
private bool? comma;
/// <summary>
/// Whether the optional member is present.
/// </summary>
public bool? Comma
{
    get { return comma; }
    set { comma = value; SetModified(); }
}
private Member<PyBlock> block;
/// <exclude />
public PyBlock Block
{
    get { return block.Value; }
    set
    {
        // A null assignment throws here at once, instead of failing later in BuildImpl.
        block.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"Block value can't be null."), this);
    }
}
/// <exclude />
public TBuilder GetBlockBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : PyBlock
{
    // Returns a nested builder for the block, made by the given factory and linked into the block
    // member by ref.
    return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyBlock, TNode, TBuilder>(factory, ref block);
}

/// <exclude />
public PyBlock.Builder GetBlockBuilder()
{
    // Convenience overload that uses PyBlock's own factory.
    return this.GetBlockBuilder<PyBlock, PyBlock.Builder>(PyBlock.Factory);
}

/// <exclude />
public void SetBlockBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyBlock
{
    block.SetBuilder(builder, this);
}

/// <exclude />
public MemberProxy<PyBlock> GetBlockSlot()
{
    // The ref-returning lambda lets the proxy read and write this builder's block field in place.
    return CreateMemberProxy<PyWithPar.Builder, PyBlock>(this, builder => ref builder.block);
}

            /// <exclude />
            protected override PyWithPar BuildImpl()
            {
                // With an origin, With, Lpar, Rpar and Colon are kept unchanged; a nested
                // builder's output wins over the stored items or block.
                if (!ReferenceEquals(this.Origin, null))
                    return Origin.Copy(async: Async, withItem: withItemBuilder?.Build() ?? withItem, comma: Comma, block: block.Builder?.Build() ?? block.Value, CopyTrackerToken);
                try
                {
                    // Without an origin, the node is emitted from the collected parts and
                    // comments.
                    return PyEmit.Instance.WithPar(async: Async, withItem: withItemBuilder?.Build() ?? withItem, comma: Comma, block: block.Builder?.Build() ?? block.Value, Comments);
                }
                catch(ArgumentNullException exception)
                {
                    // Turns the null-argument failure into the builder's missing-member exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }

        /// <summary>
        /// Copies the old node with updated values/children.
        /// </summary>
        /// <param name="async">
        /// <value>True</value> to add member Async, <value>False</value> to remove it, or <value>null</value> to use the old one.
        /// </param>
        /// <param name="withItem">New value for member WithItem, or <value>null</value> to use a the old one.</param>
        /// <param name="comma">
        /// <value>True</value> to add member Comma, <value>False</value> to remove it, or <value>null</value> to use the old one.
        /// </param>
        /// <param name="block">New value for member Block, or <value>null</value> to use a the old one.</param>
        /// <param name="trackerTokenSource"><see cref="ICopyTrackerTokenSource"/> for tracking the creation of new nodes.</param>
        /// <exclude />
        [ExcludeFromCodeCoverage]
        public PyWithPar Copy(bool? async = null, Sequence<PyWithItem
       , PyComma
   > withItem = null, bool? comma = null, PyBlock block = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each flag works the same way: null keeps the current Option, true emits a new token
            // and false empties it. For example, Copy(comma: false) on a node with a trailing
            // comma drops that comma and keeps the items and block. A null withItem or block keeps
            // the current one.
            var result = PyEmit.Instance.CreateWithPar(async: async.HasValue ? async.Value ? (Option<PyAsync>)PyEmit.Instance.Async() : (Option<PyAsync>)Option.Empty : Async, with: With, lpar: Lpar, withItem: withItem ?? WithItem, comma: comma.HasValue ? comma.Value ? (Option<PyComma>)PyEmit.Instance.Comma() : (Option<PyComma>)Option.Empty : Comma, rpar: Rpar, colon: Colon, block: block ?? Block);
            // Records the new node with the token source, when one is given.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Runs all eight children through the replacer context and emits a new node from the
            // results.
            return PyEmit.Instance.CreateWithPar(async: ctx.Apply<PyAsync>(Async), with: ctx.Apply<PyKeyword>(With), lpar: ctx.Apply<PyPunctuator>(Lpar), withItem: ctx.Apply(WithItem), comma: ctx.Apply<PyComma>(Comma), rpar: ctx.Apply<PyPunctuator>(Rpar), colon: ctx.Apply<PyPunctuator>(Colon), block: ctx.Apply<PyBlock>(Block));
        }
    }
}
