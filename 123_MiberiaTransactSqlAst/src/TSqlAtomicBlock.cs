namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// T-SQL: AtomicBlock AST Type
    /// </summary>
    public class TSqlAtomicBlock : SqlCompound, ITSqlAst
    {
        public readonly Option<SqlKeyword> Atomic;
        public readonly Option<TSqlAtomicBlockWith> Settings;
        public const string NodeName = "AtomicBlock";        
        private static readonly Zenletia.Common.Nil InitToken;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723842437317L;

        #region Constructors

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation()
        {
            string arg_nullText
                = null;
            if (arg_nullText != null) {
                throw new ArgumentNullException(arg_nullText, "TSqlAtomicBlock must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlAtomicBlock(Option<SqlKeyword> atomic, Option<TSqlAtomicBlockWith> settings) : this(MemberValidation() ? atomic : default, settings, 0) { }

        [ExcludeFromCodeCoverage]
        internal TSqlAtomicBlock(Option<SqlKeyword> atomic, Option<TSqlAtomicBlockWith> settings, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? atomic : default, settings) { }

        [ExcludeFromCodeCoverage]
        protected TSqlAtomicBlock(Option<SqlKeyword> atomic, Option<TSqlAtomicBlockWith> settings, int __filler) : base(0)
        {
            _ = InitToken;
            this.Atomic = atomic;
            this.Settings = settings;
        }

        /// <summary>
        /// Full initialization constructor
        /// </summary>
#if CONTRACTS_FULL
        ///<param name="atomic">Cannot be null.</param>
        ///<param name="settings">May be null.</param>
#endif
        [ExcludeFromCodeCoverage]
        protected TSqlAtomicBlock(ref LocationInfo locationInfo, Option<SqlKeyword> atomic, Option<TSqlAtomicBlockWith> settings) :
                base(ref  locationInfo, false)
        {
            _ = InitToken;
            this.Atomic = atomic;
            this.Settings = settings;
        }

        /// <summary>
        /// Error constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAtomicBlock(ref LocationInfo locationInfo, bool isError) : base(ref  locationInfo, isError)
        {_ = InitToken;}

        /// <summary>
        /// Error constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAtomicBlock(Sequence<PlainAtom> text) : base(text)
        {_ = InitToken;}

        /// <summary>
        /// Error constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAtomicBlock(ref LocationInfo locationInfo) : base(ref  locationInfo, true)
        {_ = InitToken;}

        /// <summary>
        /// Error constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAtomicBlock(PlainAtom node) : base(node)
        {_ = InitToken;}
        #endregion Constructors

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.AtomicBlock; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.Atomic.Fill(ref slot);
                case 1: return this.Settings.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlAtomicBlock, TSqlAtomicBlock.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public TSqlAtomicBlock Copy(
            bool? atomic = default,
            Option<TSqlAtomicBlockWith>? settings = default,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var nodeCopy = TSqlEmit.Instance.CreateAtomicBlock(
                !atomic.HasValue
                    ? this.Atomic 
                    : atomic.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Atomic : Option.Empty,
                !settings.HasValue
                    ? this.Settings 
                    : settings.Value
            );
            TrackCopy(nodeCopy, trackerTokenSource);
            return nodeCopy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateAtomicBlock(
                ctx.Apply<SqlKeyword>(this.Atomic),
                ctx.Apply<TSqlAtomicBlockWith>(this.Settings)
            );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        static TSqlAtomicBlock()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TSqlAtomicBlock, TSqlAtomicBlock.Builder>
        {
            protected override TSqlAtomicBlock CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlAtomicBlock(ref location);
            }

            protected override TSqlAtomicBlock CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlAtomicBlock(text);
            }

            public override Builder CreateBuilder(TSqlAtomicBlock node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(
            typeof(Zenletia.Common.Serialization.ISerializerDelegate)
        )]
        internal class Serializer : CompoundSerializer<TSqlAtomicBlock>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(
                TSqlAtomicBlock node, Zenletia.Common.Serialization.SerializerContext ctx
            )
            {
                node.Atomic.Serialize(ctx);
                node.Settings.Serialize(ctx);
            }
            protected override TSqlAtomicBlock CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TSqlAtomicBlock(
                    Option<SqlKeyword>.Read(ctx),
                    Option<TSqlAtomicBlockWith>.Read(ctx),
                    0
                );
            }
        }

        /// <summary>
        /// Builder for AST node TSqlAtomicBlock
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlAtomicBlock>
        {
            private bool? atomic;
            private BaseBuilder.Member<TSqlAtomicBlockWith> settings;

            public Builder(TSqlAtomicBlock origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Atomic.HasValue)
                    {
                        this.atomic = origin.Atomic.HasValue;
                    }
                    if (origin.Settings.HasValue)
                    {
                        this.settings.Value = origin.Settings.Value;
                    }
                }
            }

            public override int TypeId { get { return TSqlConstants.AtomicBlock; } }


            /// <summary>
            /// Gets or sets the value.
            /// Cannot be null when built
            /// </summary>
            /// <value>
                /// Required : True
            /// </value>
            public bool? Atomic
            {
                get { return this.atomic; }
                set
                {
                    this.atomic = value;
                    this.SetModified();
                }
            }
            /// <summary>
            /// Gets or sets the value.
            /// May be null when built
            /// </summary>
            /// <value>
                /// Required : False
            /// </value>
            public TSqlAtomicBlockWith Settings
            {
                get { return this.settings.Value; }
                set { this.settings.SetValue(value, this); }
            }
            /// <summary>
            /// Returns the builder for the <see cref="Settings"/> member node created by the given factory.
            /// </summary>
            public TBuilder GetSettingsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlAtomicBlockWith
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<TSqlAtomicBlockWith, TNode, TBuilder>(factory, ref this.settings);
            }

            /// <summary>
            /// Gets the default builder for the <see cref="Settings"/> member node.
            /// </summary>
            /// <returns>An instance of the <see cref="TSqlAtomicBlockWith.Builder"/>
            ///  class.</returns>
            public TSqlAtomicBlockWith.Builder GetSettingsBuilder()
            {
                return GetSettingsBuilder(TSqlAtomicBlockWith.Factory);
            }

            public void SetSettingsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlAtomicBlockWith
            {
                this.settings.SetBuilder<TSqlAtomicBlockWith>(builder, this);
            }

            public MemberProxy<TSqlAtomicBlockWith> GetSettingsSlot()
            {
                return CreateMemberProxy<TSqlAtomicBlock.Builder, TSqlAtomicBlockWith>(this, static builder => ref builder.settings);
            }

            protected override TSqlAtomicBlock BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.atomic,
                        Option.New(this.settings.GetValue()),
                        trackerTokenSource: this.CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        return TSqlEmit.Instance.AtomicBlock(
                            this.atomic, 
                            this.settings.GetValue(), 
                            this.Comments
                        );
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
