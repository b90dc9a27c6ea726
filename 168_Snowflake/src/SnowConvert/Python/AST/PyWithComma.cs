/*
 * Models a Python with statement whose items are separated by commas, holding an optional async
 * marker, the with keyword, the item sequence, the colon, an optional type comment and the body
 * block. Nodes are immutable once constructed. Changes come from Copy or Replace, both of which
 * create the new node through PyEmit, or from the nested Builder, which collects edits and then
 * either copies its origin or emits a fresh node. The nested Serializer writes and reads the six
 * children in one fixed order, and the nested factory supplies error nodes and builders.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Exception = System.Exception;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// This class implements an auto-generated AST node.
    /// </summary>
    /// <remarks>
    /// Implements the "WithComma" ast node.
    /// </remarks>
    [ExcludeFromCodeCoverage]
    public class PyWithComma : PyWith
    {
        /// <summary>
        /// Optional Async.
        /// </summary>
        public readonly Option<PyAsync> Async;

        /// <summary>
        /// Keyword With.
        /// </summary>
        public readonly PyKeyword With;

        /// <summary>
        /// Sequence WithItem.
        /// </summary>
        public readonly Sequence<PyWithItem, PyComma> WithItem;

        /// <summary>
        /// Punctuator Colon.
        /// </summary>
        public readonly PyPunctuator Colon;

        /// <summary>
        /// Optional TypeComment.
        /// </summary>
        public readonly Option<PyTypeComment> TypeComment;

        /// <summary>
        /// Block Block.
        /// </summary>
        public readonly PyBlock Block;

        /// <summary>
        /// The name of this node.
        /// </summary>
        public const string NodeName = "WithComma";

        /// <summary>
        /// Created on first read of the Factory property and then reused for every later access.
        /// </summary>
        private static Factory444 factory;

        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data, so it must
        /// stay unique among the serializer delegates.
        /// </summary>
        private const long uniqueKey = 638309936253315710L;

        /// <summary>
        /// Gets the name of the first with item.
        /// </summary>
        public override string GetName()
        {
            // Select is lazy, so only the first item's GetName runs; if the sequence is empty,
            // FirstOrDefault yields null.
            return WithItem.Select(x => x.GetName()).FirstOrDefault();
        }

        /// <summary>
        /// The null check runs inside the argument list, so it happens before the protected
        /// constructor runs. MemberValidation either throws or returns true, so the conditional
        /// always passes `with` through. Async and TypeComment are optional and are not checked.
        /// </summary>
        internal PyWithComma(Option<PyAsync> async, PyKeyword with, Sequence<PyWithItem, PyComma> withItem, PyPunctuator colon, Option<PyTypeComment> typeComment, PyBlock block) : this(async, MemberValidation(with, withItem, colon, block) ? with : null, withItem, colon, typeComment, block, 0)
        {

        }

        /// <summary>
        /// Checks only the four required members and returns true so it can sit inside a
        /// constructor argument expression.
        /// </summary>
        private static bool MemberValidation(PyKeyword with, Sequence<PyWithItem, PyComma> withItem, PyPunctuator colon, PyBlock block)
        {
            // Reports the first null member in the order With, WithItem, Colon, Block; for
            // example, if both colon and block are null, the parameter name is "Colon".
            String failedCheck = !(with is not null) ? "With" : !(withItem is not null) ? "WithItem" : !(colon is not null) ? "Colon" : !(block is not null) ? "Block" : null;
            if (failedCheck is not null) { throw new ArgumentNullException(failedCheck, "PyWithComma must not contain null members.");}
            
            return true;
        }

        #region Internal use

        /// <summary>
        /// FOR AST INTERNAL USE ONLY.
        /// </summary>
        protected PyWithComma(Option<PyAsync> async, PyKeyword with, Sequence<PyWithItem, PyComma> withItem, PyPunctuator colon, Option<PyTypeComment> typeComment, PyBlock block, int @__filler) : base(0)
        {
            // This overload assigns fields without validation; the serializer's CreateObject and
            // the validating internal constructor both reach it through the filler argument.
            Async = async;
            With = with;
            WithItem = withItem;
            Colon = colon;
            TypeComment = typeComment;
            Block = block;
        }

        /// <summary>
        /// FOR AST INTERNAL USE ONLY.
        /// </summary>
        protected PyWithComma(ref LocationInfo locationInfo, Option<PyAsync> async, PyKeyword with, Sequence<PyWithItem, PyComma> withItem, PyPunctuator colon, Option<PyTypeComment> typeComment, PyBlock block) : base(ref locationInfo, false)
        {
            // Same assignments as the filler overload, but also records source location and marks
            // the node as not being an error.
            Async = async;
            With = with;
            WithItem = withItem;
            Colon = colon;
            TypeComment = typeComment;
            Block = block;
        }

        /// <summary>
        /// FOR AST INTERNAL USE ONLY.
        /// </summary>
        protected PyWithComma(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// FOR AST INTERNAL USE ONLY.
        /// </summary>
        protected internal PyWithComma(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// FOR AST INTERNAL USE ONLY.
        /// </summary>
        protected internal PyWithComma(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// FOR AST INTERNAL USE ONLY.
        /// </summary>
        protected PyWithComma(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// FOR AST INTERNAL USE ONLY.
        /// </summary>
        protected override int AstType => PyConstants.WithComma;

        /// <summary>
        /// FOR AST INTERNAL USE ONLY.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow source order, and that order must agree with SlotCount and with
            // the serializer's child order. Any index outside 0 to 5 throws.
            switch (index)
            {
                // Option members fill the slot themselves, because they may be empty.
                case 0: return Async.Fill(ref slot);
                case 1: return slot.Fill(With);
                case 2: return WithItem.Fill(ref slot);
                case 3: return slot.Fill(Colon);
                case 4: return TypeComment.Fill(ref slot);
                case 5: return slot.Fill(Block);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// FOR AST INTERNAL USE ONLY.
        /// </summary>
        protected override int SlotCount => 6;

        /// <summary>
        /// FOR AST INTERNAL USE ONLY.
        /// </summary>
        public static Factory<PyWithComma, PyWithComma.Builder> Factory
        {
            get => factory ?? (factory = new Factory444());
        }

        /// <summary>
        /// Creates a new PyWithComma instance based on this one. For
        /// every parameter passed as null the method will use the original node.
        /// </summary>
        public PyWithComma Copy(bool? async = null, Sequence<PyWithItem, PyComma> withItem = null, Option<PyTypeComment >? typeComment = null, PyBlock block = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The nullable bool gives three cases: null keeps the original Async, true emits a new
            // async marker, and false clears it, turning `async with` into `with`. The With
            // keyword and the colon always come from this node because Copy has no parameters for
            // them.
            var result = PyEmit.Instance.CreateWithComma(async.HasValue ? async.Value ? (Option<PyAsync>) PyEmit.Instance.Async() : (Option<PyAsync>) Option.Empty : Async, With, withItem ?? WithItem, Colon, typeComment.HasValue ? typeComment.Value : TypeComment, block ?? Block);
            // Hands the new node and the optional token source to TrackCopy before it is returned.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// FOR AST INTERNAL USE ONLY.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs every child through the replacer context in slot order and rebuilds the node
            // through the emitter, so the node is rebuilt rather than mutated.
            return PyEmit.Instance.CreateWithComma(ctx.Apply(Async), ctx.Apply(With), ctx.Apply(WithItem), ctx.Apply(Colon), ctx.Apply(TypeComment), ctx.Apply(Block));
        }

        #endregion

        /// <summary>
        /// Factory for PyWithComma class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory444 : Factory<PyWithComma, PyWithComma.Builder>
        {
            protected override PyWithComma CreateErrorNode(ref LocationInfo location)
            {
                // Uses the location-only constructor, which passes true as the error flag to the
                // base class.
                return new PyWithComma(ref location);
            }

            protected override PyWithComma CreateErrorNode(Sequence<PlainAtom> text)
            {
                // Builds a node from raw text atoms with no structured children.
                return new PyWithComma(text);
            }

            public override PyWithComma.Builder CreateBuilder(PyWithComma node)
            {
                // Seeds the builder from the existing node so that editing starts from its current
                // members.
                return new PyWithComma.Builder(node);
            }
        }

        /// <summary>
        /// Implements the serialization for the PyWithComma class.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<PyWithComma>
        {
            /// <summary>
            /// Unique serialization id: 638309936253315710.
            /// </summary>
            public override long Key => PyWithComma.uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject exactly, or
            /// deserialization will assign children to the wrong fields.
            /// </summary>
            protected override void WriteChildren(PyWithComma node, SerializerContext ctx)
            {
                node.Async.Serialize(ctx);
                ctx.Write(node.With);
                node.WithItem.Serialize(ctx);
                ctx.Write(node.Colon);
                node.TypeComment.Serialize(ctx);
                ctx.Write(node.Block);
            }

            protected override PyWithComma CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized nodes skip MemberValidation.
                return new PyWithComma(Option<PyAsync>.Read(ctx), (PyKeyword) ctx.Read(), Sequence<PyWithItem, PyComma>.Read(ctx), (PyPunctuator) ctx.Read(), Option<PyTypeComment>.Read(ctx), (PyBlock) ctx.Read(), 0);
            }
        }

        /// <summary>
        /// A mutator for the PyWithComma class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyWithComma>
        {
            /// <summary>
            /// A null origin gives an empty builder whose BuildImpl emits a brand-new node instead
            /// of copying.
            /// </summary>
            public Builder(PyWithComma origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    if ((origin.Async.HasValue))
                    {
                        // Only reached when the origin has async, so the field becomes true;
                        // otherwise it stays null, which Copy treats as keep the original.
                        this.async = new bool?(origin.Async.HasValue);
                    }
                    // The sequence builder is not created here; it appears only when
                    // WithItemBuilder is first read.
                    this.withItem = origin.WithItem;
                    if ((origin.TypeComment.HasValue))
                    {
                        // Left unset when the origin has no type comment, so the member keeps its
                        // default.
                        this.typeComment.Value = origin.TypeComment.Value;
                    }
                    // Stores the origin block directly as the member value, with no block builder
                    // attached.
                    this.block.Value = origin.Block;
                }
            }

            /// <summary>
            /// Returns the node type id to build.
            /// </summary>
            public override int TypeId => PyConstants.WithComma;

            /// <summary>
            /// A nullable flag rather than a node, matching the three-way async parameter of Copy.
            /// </summary>
            private bool? async;

            /// <summary>
            /// Gets or sets the value for Async.
            /// </summary>
            public bool? Async
            {
                get { return this.async; }
                set
                {
                    this.async = value;
                    // Marks the builder as changed.
                    SetModified();
                }
            }

            /// <summary>
            /// When this builder exists, its built sequence takes precedence over the plain
            /// withItem field in BuildImpl.
            /// </summary>
            private SequenceBuilder<PyWithItem, PyComma> withItemBuilder;

            /// <summary>
            /// Gets the builder for WithItem sequence.
            /// </summary>
            public SequenceBuilder<PyWithItem, PyComma> WithItemBuilder
            {
                // Created lazily from whatever withItem holds at first access, so later edits
                // should go through this builder.
                get { return this.withItemBuilder = this.withItemBuilder ?? CreateSequenceBuilder(this.withItem); }
            }
            private Sequence<PyWithItem, PyComma> withItem;

            /// <summary>
            /// Gets or sets the WithItem sequence.
            /// </summary>
            public Sequence<PyWithItem, PyComma> WithItem
            {
                get { return this.withItem; }
                set
                {
                    this.withItem = value;
                    SetModified();
                    // Dropping the sequence builder is required: BuildImpl prefers the builder's
                    // output, so a stale builder would silently override the sequence just
                    // assigned.
                    this.withItemBuilder = null;
                }
            }

            /// <summary>
            /// Holds either a direct value or a nested builder; in BuildImpl the nested builder's
            /// output wins over the value.
            /// </summary>
            private BaseBuilder.Member<PyTypeComment> typeComment;

            /// <summary>
            /// Gets or sets the value for the TypeComment.
            /// </summary>
            public PyTypeComment TypeComment
            {
                get { return this.typeComment.Value; }
                set
                {
                    // Unlike Block, null is accepted here because the type comment is optional.
                    this.typeComment.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets or creates the typeComment builder.
            /// </summary>

            public TBuilder GetTypeCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyTypeComment where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Gets or creates a nested builder through the given factory and stores it in the
                // member, so its result is used at build time.
                return GetBuilder<PyTypeComment, TNode, TBuilder>(factory, ref typeComment);
            }
            public void SetTypeCommentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTypeComment
            {
                typeComment.SetBuilder(builder, this);
            }
            public MemberProxy<PyTypeComment> GetTypeCommentSlot()
            {
                // Exposes the member by reference so that outside code can read or replace the
                // slot in place.
                return CreateMemberProxy(this, b => ref b.typeComment);
            }

            private BaseBuilder.Member<PyBlock> block;

            /// <summary>
            /// Gets or sets the value for the Block.
            /// </summary>
            public PyBlock Block
            {
                get { return this.block.Value; }
                set
                {
                    // Block is required, so null is rejected immediately rather than at build
                    // time.
                    this.block.SetValue(value ?? throw new ArgumentNullException("value", "Block value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets or creates the block builder.
            /// </summary>

            public TBuilder GetBlockBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyBlock where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<PyBlock, TNode, TBuilder>(factory, ref block);
            }
            /// <summary>
            /// Shortcut that uses the standard PyBlock factory and builder types.
            /// </summary>
            public PyBlock.Builder GetBlockBuilder()
            {
                return GetBlockBuilder<PyBlock, PyBlock.Builder>(PyBlock.Factory);
            }

            public void SetBlockBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyBlock
            {
                block.SetBuilder(builder, this);
            }
            public MemberProxy<PyBlock> GetBlockSlot()
            {
                return CreateMemberProxy(this, b => ref b.block);
            }

            protected override PyWithComma BuildImpl()
            {
                // With an origin, the node is produced by Copy, so its With keyword and colon are
                // reused.
                if (Origin is not null)
                {
                    // The type comment is always wrapped in a non-null nullable, so Copy never
                    // falls back to the origin's type comment; the builder's current state decides
                    // it, even when that state is unset.
                    return Origin.Copy(async, ((BaseBuilder<Sequence<PyWithItem, PyComma>>)withItemBuilder)?.Build() ?? withItem, typeComment: new Option<PyTypeComment>?((Option<PyTypeComment>)(((IBuilder<PyTypeComment>)typeComment.Builder)?.Build() ?? typeComment.Value)), block: ((IBuilder<PyBlock>)block.Builder)?.Build() ?? block.Value, trackerTokenSource: CopyTrackerToken);
                }
                else
                {
                    // Without an origin, required members may never have been set, so null
                    // failures are expected here.
                    try
                    {
                        // Each member uses its nested builder's output when one exists, and
                        // otherwise its stored value; the builder's comments are passed along to
                        // the new node.
                        return PyEmit.Instance.WithComma(async, ((BaseBuilder<Sequence<PyWithItem, PyComma>>)withItemBuilder)?.Build() ?? withItem, ((IBuilder<PyTypeComment>)typeComment.Builder)?.Build() ?? typeComment.Value, ((IBuilder<PyBlock>)block.Builder)?.Build() ?? block.Value, this.Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        // Turns the emitter's null-argument failure into the builder's
                        // missing-member exception.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
