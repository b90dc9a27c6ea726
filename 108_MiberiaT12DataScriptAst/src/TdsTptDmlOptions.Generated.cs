/*
 * Defines a read-only tree node that holds a required list of TdsTptDmlOptionsChoice items and
 * three optional children: TdsTptArraySupport, TdsTptSerializeOn and TdsTptUseColumnNames. The
 * constructors build either a normal node, with or without LocationInfo, or an error node that
 * keeps only location or raw text. The base tree machinery reaches the four children through
 * numbered slots, in the same order that Replace and the serializer use. New versions come from
 * Copy, Replace, the exported Serializer or the nested Builder. Copy, Replace and Builder create
 * their results through TdsEmit.Instance.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Its public fields are readonly, so a changed node is always a new instance made through
    /// Copy, Replace or Builder.
    /// </summary>
    public class TdsTptDmlOptions : TdsCompound, ITptAst
    {
        /// <summary>
        /// Required child. The internal constructors reject null here, but the protected
        /// constructors store whatever they are given.
        /// </summary>
        public readonly Sequence<TdsTptDmlOptionsChoice> MarkIgnoreOrInsertFor;
        public readonly Option<TdsTptArraySupport> ArraySupport;
        public readonly Option<TdsTptSerializeOn> SerializeOn;
        public readonly Option<TdsTptUseColumnNames> UseColumnNames;

        /// <summary>
        /// The check runs inside the constructor initializer, so a null list throws before any
        /// field is set. The conditional never passes null because MemberValidation either throws
        /// or returns true. default(int) picks the protected overload that takes a filler
        /// parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptDmlOptions(Sequence<TdsTptDmlOptionsChoice> markIgnoreOrInsertFor, Option<TdsTptArraySupport> arraySupport, Option<TdsTptSerializeOn> serializeOn, Option<TdsTptUseColumnNames> useColumnNames) : this(MemberValidation(markIgnoreOrInsertFor) ? markIgnoreOrInsertFor : null, arraySupport, serializeOn, useColumnNames, default(int))
        {
        }

        /// <summary>
        /// Only the sequence is checked, and the message names it as "MarkIgnoreOrInsertFor".
        /// Otherwise the method returns true so it can sit inside a conditional expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Sequence<TdsTptDmlOptionsChoice> markIgnoreOrInsertFor)
        {
            String argumentName;
            if (markIgnoreOrInsertFor == null)
                argumentName = "MarkIgnoreOrInsertFor";
            else
                argumentName = null;
            if (argumentName != null)
                throw new ArgumentNullException(argumentName, "TdsTptDmlOptions must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the arguments without validation and calls base(default(int)), so the node has no
        /// location. The Serializer also calls this overload, with 0 as the filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptDmlOptions(Sequence<TdsTptDmlOptionsChoice> markIgnoreOrInsertFor, Option<TdsTptArraySupport> arraySupport, Option<TdsTptSerializeOn> serializeOn, Option<TdsTptUseColumnNames> useColumnNames, int __filler) : base(default(int))
        {
            this.MarkIgnoreOrInsertFor = markIgnoreOrInsertFor;
            this.ArraySupport = arraySupport;
            this.SerializeOn = serializeOn;
            this.UseColumnNames = useColumnNames;
        }

        /// <summary>
        /// Same validation as the first internal constructor, but it forwards the location by ref
        /// to the located protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptDmlOptions(Sequence<TdsTptDmlOptionsChoice> markIgnoreOrInsertFor, Option<TdsTptArraySupport> arraySupport, Option<TdsTptSerializeOn> serializeOn, Option<TdsTptUseColumnNames> useColumnNames, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(markIgnoreOrInsertFor) ? markIgnoreOrInsertFor : null, arraySupport, serializeOn, useColumnNames)
        {
        }

        /// <summary>
        /// Passes false as the base isError flag, which marks this as a normal node that carries
        /// the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptDmlOptions(ref LocationInfo locationInfo, Sequence<TdsTptDmlOptionsChoice> markIgnoreOrInsertFor, Option<TdsTptArraySupport> arraySupport, Option<TdsTptSerializeOn> serializeOn, Option<TdsTptUseColumnNames> useColumnNames) : base(ref locationInfo, false)
        {
            this.MarkIgnoreOrInsertFor = markIgnoreOrInsertFor;
            this.ArraySupport = arraySupport;
            this.SerializeOn = serializeOn;
            this.UseColumnNames = useColumnNames;
        }

        /// <summary>
        /// Sets only the base state. All four children stay at their default values, so the
        /// sequence field is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptDmlOptions(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms. The children are left at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptDmlOptions(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location. It passes true as isError and leaves the children unset.
        /// NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptDmlOptions(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptDmlOptions(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Type id for this node. It matches Builder.TypeId, so a node and its builder report the
        /// same TdsConstants value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 AstType
        {
            get
            {
                return TdsConstants.TptDmlOptions;
            }
        }

        /// <summary>
        /// Maps slot index to child in declaration order and returns whatever that child's Fill
        /// returns after it fills the slot. For example, index 2 fills the slot from SerializeOn.
        /// Any index outside 0 to 3 throws. This order must stay in step with SlotCount, Replace
        /// and the serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.MarkIgnoreOrInsertFor.Fill(ref slot);
                case 1:
                    return this.ArraySupport.Fill(ref slot);
                case 2:
                    return this.SerializeOn.Fill(ref slot);
                case 3:
                    return this.UseColumnNames.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases that GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// Gives the shared factory machinery its way to make error nodes, from a location or from
        /// text, and to wrap an existing node in a Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptDmlOptions, TdsTptDmlOptions.Builder>
        {
            protected override TdsTptDmlOptions CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptDmlOptions(ref location);
            }

            protected override TdsTptDmlOptions CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptDmlOptions(text);
            }

            public override TdsTptDmlOptions.Builder CreateBuilder(TdsTptDmlOptions node)
            {
                return new TdsTptDmlOptions.Builder(node);
            }
        }

        public const String NodeName = "TptDmlOptions";
        /// <summary>
        /// Stays null until the Factory property is first read. After that the same instance is
        /// returned.
        /// </summary>
        private static TdsTptDmlOptions.NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsTptDmlOptions, TdsTptDmlOptions.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new TdsTptDmlOptions.NodeFactory());
            }
        }

        /// <summary>
        /// Any argument left at null keeps this node's current child, and any argument given
        /// replaces it. Because of the ?? on the sequence, Copy can never set it to null. The
        /// result comes from TdsEmit.Instance.CreateTptDmlOptions. TrackCopy then links the new
        /// node to this one, using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTptDmlOptions Copy
        (
            Sequence<TdsTptDmlOptionsChoice> markIgnoreOrInsertFor = null,
            Option<TdsTptArraySupport>? arraySupport = null,
            Option<TdsTptSerializeOn>? serializeOn = null,
            Option<TdsTptUseColumnNames>? useColumnNames = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var ret = TdsEmit.Instance.CreateTptDmlOptions(markIgnoreOrInsertFor ?? MarkIgnoreOrInsertFor, arraySupport.HasValue ? arraySupport.Value : ArraySupport, serializeOn.HasValue ? serializeOn.Value : SerializeOn, useColumnNames.HasValue ? useColumnNames.Value : UseColumnNames);
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the context over each child in slot order and builds a fresh node from the
            // results through TdsEmit.Instance.
            return TdsEmit.Instance.CreateTptDmlOptions(ctx.Apply<TdsTptDmlOptionsChoice>(this.MarkIgnoreOrInsertFor), ctx.Apply<TdsTptArraySupport>(this.ArraySupport), ctx.Apply<TdsTptSerializeOn>(this.SerializeOn), ctx.Apply<TdsTptUseColumnNames>(this.UseColumnNames));
        }
        /// <summary>
        /// Returned as the Serializer's Key, which ties serialized data to this node type.
        /// </summary>
        const Int64 uniqueKey = 639276723739182312L;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so composition can discover it.
        /// WriteChildren and CreateObject must use the same child order: the sequence first, then
        /// the three options.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTptDmlOptions>
        {
            public override Int64 Key
            {
                get
                {
                    return TdsTptDmlOptions.uniqueKey;
                }
            }

            protected override void WriteChildren(TdsTptDmlOptions node, SerializerContext ctx)
            {
                // The sequence is written with its element type given explicitly. The options
                // serialize themselves.
                node.MarkIgnoreOrInsertFor.Serialize<TdsTptDmlOptionsChoice>(ctx);
                node.ArraySupport.Serialize(ctx);
                node.SerializeOn.Serialize(ctx);
                node.UseColumnNames.Serialize(ctx);
            }

            protected override TdsTptDmlOptions CreateObject(SerializerContext ctx)
            {
                // Reads the children back in written order and calls the filler constructor. That
                // means the deserialized sequence is not null-checked and the node gets no
                // location.
                return new TdsTptDmlOptions(Sequence<TdsTptDmlOptionsChoice>.Read(ctx), Option<TdsTptArraySupport>.Read(ctx), Option<TdsTptSerializeOn>.Read(ctx), Option<TdsTptUseColumnNames>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptDmlOptions>
        {
            /// <summary>
            /// With an origin, it copies the sequence reference and only those options that hold a
            /// value. Empty options leave their member at its default. Without an origin, every
            /// member starts at its default.
            /// </summary>
            public Builder(TdsTptDmlOptions origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.markIgnoreOrInsertFor = origin.MarkIgnoreOrInsertFor;
                    if (origin.ArraySupport.HasValue)
                    {
                        this.arraySupport.Value = origin.ArraySupport.Value;
                    }
                    if (origin.SerializeOn.HasValue)
                    {
                        this.serializeOn.Value = origin.SerializeOn.Value;
                    }
                    if (origin.UseColumnNames.HasValue)
                    {
                        this.useColumnNames.Value = origin.UseColumnNames.Value;
                    }
                }
            }

            public override Int32 TypeId
            {
                get
                {
                    return TdsConstants.TptDmlOptions;
                }
            }

            /// <summary>
            /// The sequence is kept either as this plain value or as a builder created on demand
            /// from it. BuildImpl uses the builder's result whenever the builder exists.
            /// </summary>
            private Sequence<TdsTptDmlOptionsChoice> markIgnoreOrInsertFor;
            private SequenceBuilder<TdsTptDmlOptionsChoice> markIgnoreOrInsertForBuilder;

            public SequenceBuilder<TdsTptDmlOptionsChoice> MarkIgnoreOrInsertForBuilder
            {
                get
                {
                    // The first call seeds the builder from the current sequence. Later calls
                    // return the same builder.
                    return this.markIgnoreOrInsertForBuilder ?? (this.markIgnoreOrInsertForBuilder = CreateSequenceBuilder<TdsTptDmlOptionsChoice>(this.markIgnoreOrInsertFor));
                }
            }

            public Sequence<TdsTptDmlOptionsChoice> MarkIgnoreOrInsertFor
            {
                get
                {
                    return this.markIgnoreOrInsertFor;
                }
                set
                {
                    // Clearing the builder after the assignment keeps a stale builder from
                    // overriding the new value when BuildImpl runs. SetModified marks the builder
                    // as changed.
                    this.markIgnoreOrInsertFor = value;
                    this.SetModified();
                    this.markIgnoreOrInsertForBuilder = default(SequenceBuilder<TdsTptDmlOptionsChoice>);
                }
            }

            /// <summary>
            /// Holds either a plain child value or a child builder. BuildImpl prefers the builder's
            /// output.
            /// </summary>
            private BaseBuilder.Member<TdsTptArraySupport> arraySupport;

            public TdsTptArraySupport ArraySupport
            {
                get
                {
                    return this.arraySupport.Value;
                }
                set
                {
                    // Sets through the member rather than assigning the field, so the builder is
                    // passed in and can be notified of the change.
                    this.arraySupport.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets or creates a typed child builder for this member through the given factory,
            /// working on the member field by ref.
            /// </summary>
            public TBuilder GetArraySupportBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptArraySupport where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<TdsTptArraySupport, TNode, TBuilder>(factory, ref this.arraySupport);
            }

            public void SetArraySupportBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptArraySupport
            {
                this.arraySupport.SetBuilder((IAstBuilder<TdsTptArraySupport>)builder, this);
            }

            /// <summary>
            /// Shared by all Builder instances and created on the first call to
            /// GetArraySupportSlot.
            /// </summary>
            private static BaseBuilder.MemberAccessor<TdsTptArraySupport, Builder> arraySupportAccessor;

            public MemberProxy<TdsTptArraySupport> GetArraySupportSlot()
            {
                return CreateMemberProxy(this, Builder.arraySupportAccessor ?? (Builder.arraySupportAccessor = new BaseBuilder.MemberAccessor<TdsTptArraySupport, Builder>(static (builder) =>
                {
                    // Returns a ref to the given builder's own field, so the proxy reads and
                    // writes the field itself rather than a copy of it.
                    return ref builder.arraySupport;
                })));
            }

            private BaseBuilder.Member<TdsTptSerializeOn> serializeOn;

            public TdsTptSerializeOn SerializeOn
            {
                get
                {
                    return this.serializeOn.Value;
                }
                set
                {
                    this.serializeOn.SetValue(value, this);
                }
            }

            public TBuilder GetSerializeOnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptSerializeOn where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<TdsTptSerializeOn, TNode, TBuilder>(factory, ref this.serializeOn);
            }

            /// <summary>
            /// Shortcut that uses TdsTptSerializeOn's own Factory and builder types.
            /// </summary>
            public TdsTptSerializeOn.Builder GetSerializeOnBuilder()
            {
                return GetSerializeOnBuilder<TdsTptSerializeOn, TdsTptSerializeOn.Builder>(TdsTptSerializeOn.Factory);
            }

            public void SetSerializeOnBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptSerializeOn
            {
                this.serializeOn.SetBuilder((IAstBuilder<TdsTptSerializeOn>)builder, this);
            }

            private static BaseBuilder.MemberAccessor<TdsTptSerializeOn, Builder> serializeOnAccessor;

            public MemberProxy<TdsTptSerializeOn> GetSerializeOnSlot()
            {
                return CreateMemberProxy(this, Builder.serializeOnAccessor ?? (Builder.serializeOnAccessor = new BaseBuilder.MemberAccessor<TdsTptSerializeOn, Builder>(static (builder) =>
                {
                    return ref builder.serializeOn;
                })));
            }

            private BaseBuilder.Member<TdsTptUseColumnNames> useColumnNames;

            public TdsTptUseColumnNames UseColumnNames
            {
                get
                {
                    return this.useColumnNames.Value;
                }
                set
                {
                    this.useColumnNames.SetValue(value, this);
                }
            }

            public TBuilder GetUseColumnNamesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptUseColumnNames where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<TdsTptUseColumnNames, TNode, TBuilder>(factory, ref this.useColumnNames);
            }

            /// <summary>
            /// Shortcut that uses TdsTptUseColumnNames's own Factory and builder types.
            /// </summary>
            public TdsTptUseColumnNames.Builder GetUseColumnNamesBuilder()
            {
                return GetUseColumnNamesBuilder<TdsTptUseColumnNames, TdsTptUseColumnNames.Builder>(TdsTptUseColumnNames.Factory);
            }

            public void SetUseColumnNamesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptUseColumnNames
            {
                this.useColumnNames.SetBuilder((IAstBuilder<TdsTptUseColumnNames>)builder, this);
            }

            private static BaseBuilder.MemberAccessor<TdsTptUseColumnNames, Builder> useColumnNamesAccessor;

            public MemberProxy<TdsTptUseColumnNames> GetUseColumnNamesSlot()
            {
                return CreateMemberProxy(this, Builder.useColumnNamesAccessor ?? (Builder.useColumnNamesAccessor = new BaseBuilder.MemberAccessor<TdsTptUseColumnNames, Builder>(static (builder) =>
                {
                    return ref builder.useColumnNames;
                })));
            }

            /// <summary>
            /// For every child, a built child builder wins over the stored value.
            /// </summary>
            protected override TdsTptDmlOptions BuildImpl()
            {
                // With an origin, each option is wrapped with Option.New and passed to Copy, so
                // the builder's current value replaces the origin's. The sequence, however, falls
                // back through Copy's ?? to the origin's list when the builder has neither a value
                // nor a sequence builder.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.markIgnoreOrInsertForBuilder?.Build() ?? this.markIgnoreOrInsertFor, Option.New(arraySupport.Builder?.Build() ?? arraySupport.Value), Option.New(serializeOn.Builder?.Build() ?? serializeOn.Value), Option.New(useColumnNames.Builder?.Build() ?? useColumnNames.Value), this.CopyTrackerToken);
                }
                // Without an origin, the raw values go to TdsEmit.Instance.TptDmlOptions. Any
                // ArgumentNullException from that call is passed to GetMissingMemberException, and
                // the exception it returns is thrown instead.
                try
                {
                    return TdsEmit.Instance.TptDmlOptions(this.markIgnoreOrInsertForBuilder?.Build() ?? this.markIgnoreOrInsertFor, arraySupport.Builder?.Build() ?? arraySupport.Value, serializeOn.Builder?.Build() ?? serializeOn.Value, useColumnNames.Builder?.Build() ?? useColumnNames.Value);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
