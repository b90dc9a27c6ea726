/*
 * Represents a Python class definition as a syntax-tree node with readonly fields: optional
 * decorators, the class keyword, a name, optional tail arguments, a colon and a body block. The
 * internal constructors run MemberValidation on the four required children, then chain to
 * protected constructors that only assign fields. GetSlot, Replace and the Serializer all walk the
 * six children in the same fixed order. Edits never mutate a node: Copy, Replace and the nested
 * Builder each produce a new node through PyEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
    public class PyClassDef : PyCompoundStat
    {
        /// <summary>
        /// Decorators and TailArguments are Option-wrapped because they may be absent, so
        /// MemberValidation checks only the other four.
        /// </summary>
        public readonly Option<PyDecorators> Decorators;
        public readonly PyKeyword Class;
        public readonly PyName Name;
        public readonly Option<PyTailArguments> TailArguments;
        public readonly PyPunctuator Colon;
        public readonly PyBlock Block;

        public const string NodeName = "ClassDef";

        /// <summary>
        /// Returned by Serializer.Key so that serialized data can be matched back to this node
        /// type.
        /// </summary>
        const long uniqueKey = 637835505215337893L;

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyKeyword @class, PyName name, PyPunctuator colon, PyBlock block)
        {
            // Reports only the first null member, checked in order Class, Name, Colon, Block; for
            // example, if both name and block are null, the exception names "Name".
            var missing = @class == null ? "Class" : name == null ? "Name" : colon == null ? "Colon" : block == null ? "Block" : null;
            if (missing != null) throw new ArgumentNullException(missing, "PyClassDef must not contain null members.");

            // It either throws or returns true, so callers can embed it in a
            // constructor-initializer conditional; the false branch of that conditional is never
            // taken.
            return true;
        }

        /// <summary>
        /// The conditional forces validation to run before chaining, and decorators pass through
        /// unchanged; the trailing 0 selects the protected overload that calls base(0).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyClassDef(Option<PyDecorators> decorators, PyKeyword @class, PyName name, Option<PyTailArguments> tailArguments, PyPunctuator colon, PyBlock block) : this(MemberValidation(@class, name, colon, block) ? decorators : default, @class, name, tailArguments, colon, block, 0) { }

        /// <summary>
        /// Same validation, routed to the location-aware overload, which passes isError false to
        /// the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyClassDef(Option<PyDecorators> decorators, PyKeyword @class, PyName name, Option<PyTailArguments> tailArguments, PyPunctuator colon, PyBlock block, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@class, name, colon, block) ? decorators : default, @class, name, tailArguments, colon, block) { }

        /// <summary>
        /// __filler only gives this constructor a signature distinct from the validating internal
        /// one; it assigns fields without checks and is what deserialization uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyClassDef(Option<PyDecorators> decorators, PyKeyword @class, PyName name, Option<PyTailArguments> tailArguments, PyPunctuator colon, PyBlock block, int __filler) :
            base(0)
        {
            this.Decorators = decorators;
            this.Class = @class;
            this.Name = name;
            this.TailArguments = tailArguments;
            this.Colon = colon;
            this.Block = block;
        }

        [ExcludeFromCodeCoverage]
        protected PyClassDef(
            ref LocationInfo locationInfo,
            Option<PyDecorators> decorators,
            PyKeyword @class,
            PyName name,
            Option<PyTailArguments> tailArguments,
            PyPunctuator colon,
            PyBlock block) :
            base(ref locationInfo, false)
        {
            this.Decorators = decorators;
            this.Class = @class;
            this.Name = name;
            this.TailArguments = tailArguments;
            this.Colon = colon;
            this.Block = block;
        }

        /// <summary>
        /// Fields stay at their defaults (null references, empty Options) for nodes built this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyClassDef(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; NodeFactory uses it for CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyClassDef(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes true for isError, producing an error node with no children set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyClassDef(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyClassDef(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.ClassDef;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0 to 5 follow field declaration order; the optional children fill the slot
            // through their Option, the required ones directly. SlotCount, Replace and the
            // serializer rely on this same order.
            switch (index)
            {
                case 0: return this.Decorators.Fill(ref slot);
                case 1: return slot.Fill(this.Class);
                case 2: return slot.Fill(this.Name);
                case 3: return this.TailArguments.Fill(ref slot);
                case 4: return slot.Fill(this.Colon);
                case 5: return slot.Fill(this.Block);

                // Any index outside 0..5 throws.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static new Factory<PyClassDef, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current value; the nullable Option parameters let a caller
        /// tell "keep" (null) apart from an explicitly empty Option. Class and Colon are always
        /// reused. For example, Copy(name: n) yields a node with this node's decorators, tail
        /// arguments and block and the new name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new PyClassDef Copy(
            Option<PyDecorators>? decorators = default,
            PyName name = null,
            Option<PyTailArguments>? tailArguments = default,
            PyBlock block = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = PyEmit.Instance.CreateClassDef(decorators.HasValue ? decorators.Value : this.Decorators, this.Class, (name == null ? this.Name : name), tailArguments.HasValue ? tailArguments.Value : this.TailArguments, this.Colon, (block ?? this.Block));
            // Links the new node to this one through the optional token source.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Applies the context to all six children in slot order and rebuilds through PyEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => PyEmit.Instance.CreateClassDef(ctx.Apply(this.Decorators), ctx.Apply(this.Class), ctx.Apply(this.Name), ctx.Apply(this.TailArguments), ctx.Apply(this.Colon), ctx.Apply(this.Block));

        [ExcludeFromCodeCoverage]
        sealed class NodeFactory : Factory<PyClassDef, Builder>
        {
            /// <summary>
            /// Factory error nodes use the constructors that mark the node as an error.
            /// </summary>
            protected override PyClassDef CreateErrorNode(ref LocationInfo location) => new PyClassDef(ref location);
            protected override PyClassDef CreateErrorNode(Sequence<PlainAtom> text) => new PyClassDef(text);
            public override Builder CreateBuilder(PyClassDef node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyClassDef>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(PyClassDef node, SerializerContext ctx)
            {
                // Write order must mirror CreateObject's read order: decorators, class, name, tail
                // arguments, colon, block.
                node.Decorators.Serialize(ctx);
                ctx.Write<PyKeyword>(node.Class);
                ctx.Write<PyName>(node.Name);
                node.TailArguments.Serialize(ctx);
                ctx.Write<PyPunctuator>(node.Colon);
                ctx.Write<PyBlock>(node.Block);
            }
            protected override PyClassDef CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized nodes skip MemberValidation.
                var node = new PyClassDef(Option<PyDecorators>.Read(ctx), (PyKeyword)ctx.Read(), (PyName)ctx.Read(), Option<PyTailArguments>.Read(ctx), (PyPunctuator)ctx.Read(), (PyBlock)ctx.Read(), 0);
                return node;
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PyClassDef>
        {
            /// <summary>
            /// Only decorators, name, tail arguments and block are editable; Class and Colon come
            /// from Origin in Copy or are supplied by PyEmit.ClassDef for new nodes.
            /// </summary>
            Member<PyDecorators> decorators;
            PyName name;
            Member<PyTailArguments> tailArguments;
            Member<PyBlock> block;

            public Builder(PyClassDef origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Optional members are copied only when present, leaving the Member unset
                    // otherwise.
                    if (origin.Decorators.HasValue)
                        this.decorators.Value = origin.Decorators.Value;
                    this.name = origin.Name;
                    if (origin.TailArguments.HasValue)
                        this.tailArguments.Value = origin.TailArguments.Value;
                    this.block.Value = origin.Block;
                }
            }

            public override int TypeId => PyConstants.ClassDef;

            public PyDecorators Decorators { get => this.decorators.Value; set { this.decorators.SetValue(value, this); } }

            public TBuilder GetDecoratorsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyDecorators where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.decorators);
            public PyDecorators.Builder GetDecoratorsBuilder() => GetDecoratorsBuilder<PyDecorators, PyDecorators.Builder>(PyDecorators.Factory);
            public void SetDecoratorsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyDecorators => this.decorators.SetBuilder(builder, this);
            public MemberProxy<PyDecorators> GetDecoratorsSlot()
            {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.decorators);
            }
            public PyName Name
            {
                get => this.name;
                set
                {
                    // A null name is rejected only for new builds; when editing an Origin, null
                    // passes through to Copy, which then keeps the origin's name.
                    if (this.Origin == null && value == null) throw new ArgumentNullException(nameof(value), "Name value can't be null.");
                    this.name = value;
                    base.SetModified();
                }
            }

            public PyTailArguments TailArguments { get => this.tailArguments.Value; set { this.tailArguments.SetValue(value, this); } }

            public TBuilder GetTailArgumentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyTailArguments where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.tailArguments);
            public void SetTailArgumentsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTailArguments => this.tailArguments.SetBuilder(builder, this);
            public MemberProxy<PyTailArguments> GetTailArgumentsSlot()
            {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.tailArguments);
            }
            /// <summary>
            /// Block can never be set to null, with or without an Origin.
            /// </summary>
            public PyBlock Block { get => this.block.Value; set { this.block.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Block value can't be null."), this); } }

            public TBuilder GetBlockBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyBlock where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.block);
            public PyBlock.Builder GetBlockBuilder() => GetBlockBuilder<PyBlock, PyBlock.Builder>(PyBlock.Factory);
            public void SetBlockBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyBlock => this.block.SetBuilder(builder, this);
            public MemberProxy<PyBlock> GetBlockSlot()
            {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.block);
            }

            protected override PyClassDef BuildImpl()
            {
                // A pending sub-builder takes precedence over the stored value, so after
                // GetBlockBuilder the block is rebuilt from it. The Option.New results are
                // non-null nullables, so Copy uses the builder's decorators and tail arguments
                // rather than falling back to the origin's.
                if (Origin != null)
                    return Origin.Copy(Option.New(this.decorators.Builder?.Build() ?? this.decorators.Value), this.name, Option.New(this.tailArguments.Builder?.Build() ?? this.tailArguments.Value), this.block.Builder?.Build() ?? this.block.Value, this.CopyTrackerToken);
                else
                    try
                    {
                        // Without an Origin, PyEmit.ClassDef creates the node along with the
                        // builder's comments; an ArgumentNullException for a missing required
                        // member is turned into the builder's missing-member exception.
                        return PyEmit.Instance.ClassDef(this.name, this.decorators.Builder?.Build() ?? this.decorators.Value, this.tailArguments.Builder?.Build() ?? this.tailArguments.Value, this.block.Builder?.Build() ?? this.block.Value, this.Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
            }
        }
    }
}
