using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// <code>
    /// &lt;returns data type&gt; ::=
    ///    &lt;data type&gt; [ &lt;locator indication&gt; ]
    ///         [ &lt;character set phrase&gt; ]
    /// </code>
    /// </summary>
    public class TdReturnsDataType : SqlReturnsDataType
    {
        /// <summary>
        /// Presence
        /// </summary>
        public readonly Option<TdAbstractCharacterDataType> CharacterSetPhrase;
        /// <summary>
        /// Node name
        /// </summary>
        new public const string NodeName = "ReturnsDataType";
        /// <summary>
        /// The static constructor reads TdLanguageServices.InitToken once, and each instance
        /// constructor touches InitToken, so the static constructor is guaranteed to have run
        /// before any node of this type exists.
        /// </summary>
        static readonly Nil InitToken;
        static NodeFactory factory;
        /// <summary>
        /// Serializer key for this node class. Changing it makes this serializer no longer match
        /// data written with the old key.
        /// </summary>
        private const long uniqueKey = 639276723624254384L;

        static TdReturnsDataType()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Public-facing constructor: the DataType slot is required, while the locator indication
        /// and character set phrase may be empty Options.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdReturnsDataType(
                SqlDataType dataType,
                Option<SqlLocatorIndication> locatorIndication,
                Option<TdAbstractCharacterDataType> characterSetPhrase)
                : this(
                    MemberValidation(dataType) ? dataType : null,
                    locatorIndication,
                    characterSetPhrase,
                    0
                ) { }

        /// <summary>
        /// Throws ArgumentNullException naming "DataType" when it is null. Otherwise it returns
        /// true, so a call can be placed inside the constructor-chaining expression, where no
        /// statement is allowed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlDataType dataType)
        {
            string memberName = dataType == null ? "DataType" :   null;
            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "TdReturnsDataType must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int argument only tells this overload apart from the validating one, so the
        /// serializer and subclasses can skip validation. Its value is not used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdReturnsDataType(
                SqlDataType dataType,
                Option<SqlLocatorIndication> locatorIndication,
                Option<TdAbstractCharacterDataType> characterSetPhrase,
                int __filler
        ) : base(dataType, locatorIndication, 0)
        {
            // Touching InitToken forces the static constructor to run before the node is used.
            _ = InitToken;
            this.CharacterSetPhrase = characterSetPhrase;
        }

        /// <summary>
        /// Same validation as the plain overload, but the node also keeps source location
        /// information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdReturnsDataType(
            SqlDataType dataType,
            Option<SqlLocatorIndication> locatorIndication,
            Option<TdAbstractCharacterDataType> characterSetPhrase,
            ref LocationInfo locationInfo
        ) : this(
                ref locationInfo,
                MemberValidation(dataType) ? dataType : null,
                locatorIndication,
                characterSetPhrase
            )
        { }

        [ExcludeFromCodeCoverage]
        protected TdReturnsDataType(
            ref LocationInfo locationInfo,
            SqlDataType dataType,
            Option<SqlLocatorIndication> locatorIndication,
            Option<TdAbstractCharacterDataType> characterSetPhrase
        ) : base(ref locationInfo, dataType, locatorIndication)
        {
            _ = InitToken;
            this.CharacterSetPhrase = characterSetPhrase;
        }

        /// <summary>
        /// Error node: the base gets the error flag and no members are set, so CharacterSetPhrase
        /// keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdReturnsDataType(
            ref LocationInfo locationInfo,
            bool isError
        ) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text. The factory uses it when input could not be parsed into
        /// this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdReturnsDataType(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Location-only error node. isError is always true here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdReturnsDataType(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdReturnsDataType(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.ReturnsDataType; } }

        /// <summary>
        /// The slot order must match the order in WriteChildren and in the Replace arguments: 0
        /// data type, 1 locator indication, 2 character set phrase. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(DataType);
                case 1: return this.LocatorIndication.Fill(ref slot);
                case 2: return this.CharacterSetPhrase.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Created lazily on first use. Concurrent first calls may each create a factory, and the
        /// last assignment is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdReturnsDataType, Builder> Factory => factory ??= new NodeFactory();

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdReturnsDataType, Builder>
        {
            protected override TdReturnsDataType CreateErrorNode(ref LocationInfo location)
            {
                return new TdReturnsDataType(ref location);
            }
            protected override TdReturnsDataType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdReturnsDataType(text);
            }

            public override TdReturnsDataType.Builder CreateBuilder(TdReturnsDataType node)
            {
                return new TdReturnsDataType.Builder(node);
            }
        }

        /// <summary>
        /// Copies the node making possible to modify some members specifying the new values in the optional arguments
        /// </summary>
        /// <returns> The new copy of the node with the specified modifications</returns>
        [ExcludeFromCodeCoverage]
        public TdReturnsDataType Copy(
            SqlDataType dataType = null,
            Option<SqlLocatorIndication>? locatorIndication = null,
            Option<TdAbstractCharacterDataType>? characterSetPhrase = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // A null argument means "keep the current value". The Option parameters are nullable,
            // so passing an empty Option still clears that slot, which a plain null could not
            // express. For example, Copy(characterSetPhrase:
            // Option<TdAbstractCharacterDataType>.None) removes the phrase but keeps the data type
            // and locator.
            var result = TdEmit.Instance.CreateReturnsDataType(
                dataType: dataType ?? this.DataType,
                locatorIndication: locatorIndication.HasValue ? locatorIndication.Value : this.LocatorIndication,
                characterSetPhrase: characterSetPhrase.HasValue ? characterSetPhrase.Value : this.CharacterSetPhrase
            );
            // Links the copy to its source through the tracker token, if one is given.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Sruct used to generate a Builder for this node class
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdReturnsDataType>
        {
            /// <summary>
            /// Builder constructor
            /// </summary>
            /// <param name="origin">Node to which is expected to copy</param>
            public Builder(TdReturnsDataType origin = null) : base(origin)
            {
                // Optional members are copied only when present, so a builder made from a node
                // without a locator leaves that member unset.
                if (origin != null)
                {
                    dataType.Value = origin.DataType;
                    if (origin.LocatorIndication.HasValue)
                    {
                        this.locatorIndication.Value = origin.LocatorIndication.Value;
                    }
                    if (origin.CharacterSetPhrase.HasValue)
                    {
                        this.characterSetPhrase.Value = origin.CharacterSetPhrase.Value;
                    }
                }
            }

            /// <summary>The type id of the node starting this building process</summary>
            public override int TypeId => TdConstants.ReturnsDataType;

            private Member<SqlDataType> dataType;
            /// <summary>
            /// Accessor for the so named slot
            /// </summary>
            /// <exception cref="ArgumentNullException">Thrown when the provided value is null</exception>
            public SqlDataType DataType
            {
                get => dataType.Value;
                // DataType is required. Null is rejected here instead of failing later at build
                // time.
                set
                {
                    dataType.SetValue(value
                     ?? throw new ArgumentNullException(
                         nameof(value),
                         "DataType value can't be null."
                     ),
                    this);
                }
            }

            /// <summary>
            /// Gets the builder factory for the node stored in the the so named slot,
            /// making possible to modify that node. If the stored node was error, a new
            /// error node is emitted. If no node is stored uses the provided factory to
            /// create a new node.
            /// </summary>
            /// <typeparam name="TNode">Type of the node to manage</typeparam>
            /// <typeparam name="TBuilder">Type of the builder of the node</typeparam>
            /// <param name="factory">Factory that creates the new bulders woth new nodes</param>
            /// <returns></returns>
            /// <exception cref="InvalidOperationException">When the slot contains a node of different type than the specefied one</exception>
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataType
                where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                // Hands back a builder for the stored data type node so it can be edited in place.
                return ((IBaseBuilder)this).GetBuilder(factory, ref dataType);
            }

            /// <summary>
            /// Stores a node builder in the the so named slot.
            /// </summary>
            /// <typeparam name="TNode">Type of the node to store</typeparam>
            /// <param name="builder">Builder to store</param>
            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
            {
                dataType.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member proxy to manage the so named slot of the node
            /// </summary>
            /// <returns></returns>
            public MemberProxy<SqlDataType> GetDataTypeSlot()
            {
                return CreateMemberProxy(
                    this,
                     builder => ref builder.dataType
                );
            }
            private Member<SqlLocatorIndication> locatorIndication;
            /// <summary>
            /// Accessor for the so named slot
            /// </summary>
            public SqlLocatorIndication LocatorIndication
            {
                get => locatorIndication.Value;
                set
                {
                    // Optional slot: null is accepted and means the clause is absent.
                    locatorIndication.SetValue(value,
                    this);
                }
            }

            /// <summary>
            /// Gets the builder factory for the node stored in the the so named slot,
            /// making possible to modify that node. If the stored node was error, a new
            /// error node is emitted. If no node is stored uses the provided factory to
            /// create a new node.
            /// </summary>
            /// <typeparam name="TNode">Type of the node to manage</typeparam>
            /// <typeparam name="TBuilder">Type of the builder of the node</typeparam>
            /// <param name="factory">Factory that creates the new bulders woth new nodes</param>
            /// <returns></returns>
            /// <exception cref="InvalidOperationException">When the slot contains a node of different type than the specefied one</exception>
            public TBuilder GetLocatorIndicationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLocatorIndication
                where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref locatorIndication);
            }

            /// <summary>
            /// Stores a node builder in the the so named slot.
            /// </summary>
            /// <typeparam name="TNode">Type of the node to store</typeparam>
            /// <param name="builder">Builder to store</param>
            public void SetLocatorIndicationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLocatorIndication
            {
                locatorIndication.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member proxy to manage the so named slot of the node
            /// </summary>
            /// <returns></returns>
            public MemberProxy<SqlLocatorIndication> GetLocatorIndicationSlot()
            {
                return CreateMemberProxy(
                    this,
                     builder => ref builder.locatorIndication
                );
            }
            private Member<TdAbstractCharacterDataType> characterSetPhrase;
            /// <summary>
            /// Accessor for the so named slot
            /// </summary>
            public TdAbstractCharacterDataType CharacterSetPhrase
            {
                get => characterSetPhrase.Value;
                set
                {
                    // Optional slot: null is accepted and means no character set phrase.
                    characterSetPhrase.SetValue(value,
                    this);
                }
            }

            /// <summary>
            /// Gets the builder factory for the node stored in the the so named slot,
            /// making possible to modify that node. If the stored node was error, a new
            /// error node is emitted. If no node is stored uses the provided factory to
            /// create a new node.
            /// </summary>
            /// <typeparam name="TNode">Type of the node to manage</typeparam>
            /// <typeparam name="TBuilder">Type of the builder of the node</typeparam>
            /// <param name="factory">Factory that creates the new bulders woth new nodes</param>
            /// <returns></returns>
            /// <exception cref="InvalidOperationException">When the slot contains a node of different type than the specefied one</exception>
            public TBuilder GetCharacterSetPhraseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdAbstractCharacterDataType
                where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref characterSetPhrase);
            }

            /// <summary>
            /// Stores a node builder in the the so named slot.
            /// </summary>
            /// <typeparam name="TNode">Type of the node to store</typeparam>
            /// <param name="builder">Builder to store</param>
            public void SetCharacterSetPhraseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdAbstractCharacterDataType
            {
                characterSetPhrase.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the member proxy to manage the so named slot of the node
            /// </summary>
            /// <returns></returns>
            public MemberProxy<TdAbstractCharacterDataType> GetCharacterSetPhraseSlot()
            {
                return CreateMemberProxy(
                    this,
                     builder => ref builder.characterSetPhrase
                );
            }
            /// <summary>
            /// Method to build the node. Normally will be called externally from the Builder.Build property.
            /// </summary>
            /// <returns></returns>
            /// <exception cref="System.ArgumentNullException">Invoked when some non optional member has not been set.</exception>
            protected override TdReturnsDataType BuildImpl()
            {
                // When the builder started from an existing node, it rebuilds through Copy so the
                // copy stays tracked. A nested builder's result takes precedence over a plain
                // stored value. Option.New wraps the result, which keeps the slot empty when
                // neither is set.
                if (Origin != null)
                {
                    return Origin.Copy(
                        dataType: dataType.GetValue(),
                        locatorIndication: Option.New<SqlLocatorIndication>(
                            ((IBuilder<SqlLocatorIndication>)locatorIndication.Builder)?.Build()
                            ?? locatorIndication.Value),
                        characterSetPhrase: Option.New<TdAbstractCharacterDataType>(
                            ((IBuilder<TdAbstractCharacterDataType>)characterSetPhrase.Builder)?.Build()
                            ?? characterSetPhrase.Value),
                        trackerTokenSource: CopyTrackerToken
                    );
                }

                // Without an origin, a missing required DataType shows up as ArgumentNullException
                // from the emitter. It is then rethrown as a missing-member error.
                try
                {
                    return TdEmit.Instance.ReturnsDataType(
                        dataType: dataType.GetValue(),
                        locatorIndication: ((IBuilder<SqlLocatorIndication>)locatorIndication.Builder)?.Build()
                    ?? locatorIndication.Value,
                        characterSetPhrase: ((IBuilder<TdAbstractCharacterDataType>)characterSetPhrase.Builder)?.Build()
                    ?? characterSetPhrase.Value);
                }
                catch (System.ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }

        /// <summary>
        /// Serializer delegate for the node class
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdReturnsDataType>
        {
            /// <summary>
            /// The key that univeqrsally identifies the node class in the assembly.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Serialize the children of the node in the correct order
            /// </summary>
            /// <param name="node">Node to serialize</param>
            /// <param name="ctx">Serializatio context</param>
            protected override void WriteChildren(TdReturnsDataType node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject and the slot order in
                // GetSlot.
                ctx.Write(node.DataType);
                node.LocatorIndication.Serialize(ctx);
                node.CharacterSetPhrase.Serialize(ctx);
            }

            /// <summary>
            /// Creates the node from the children deserialized
            /// </summary>
            /// <param name="ctx">Serialization context</param>
            /// <returns></returns>
            protected override TdReturnsDataType CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor (filler 0): values come straight from the
                // stream in the written order.
                return new TdReturnsDataType(
                    (SqlDataType)ctx.Read(),
                    Option<SqlLocatorIndication>.Read(ctx),
                    Option<TdAbstractCharacterDataType>.Read(ctx),
                    0
                );
            }
        }

        [ExcludeFromCodeCoverage]
        /// <summary>
        /// Replacer delegate. Recreates the node swapping the slot values for  the
        /// replacers defined in the provided context, if any.
        /// </summary>
        /// <param name="ctx">Replacement context</param>
        /// <returns></returns>
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each slot is passed through the replacement context, and a new node is emitted in
            // slot order.
            return TdEmit.Instance.CreateReturnsDataType(ctx.Apply(DataType), ctx.Apply(LocatorIndication), ctx.Apply(CharacterSetPhrase));
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;
    }
}
