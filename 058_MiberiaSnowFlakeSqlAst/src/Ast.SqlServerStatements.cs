/*
 * Defines two Snowflake SQL syntax-tree nodes: a USE statement with a keyword, a storage-kind
 * keyword and a name, and a USING clause that adds an optional trailing correlation alias to the
 * ANSI SqlUsing node. Both follow one pattern: internal constructors check that required members
 * are non-null and then chain to protected constructors, which store the members without checking.
 * GetSlot and SlotCount expose the children in a fixed order, and each nested Serializer writes
 * and reads the children in that same order. Copy and Replace rebuild nodes through
 * SfEmit.Instance. The nested Builder classes collect member changes, and BuildImpl either copies
 * an origin node or emits a fresh one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using PlainAtom = Zenletia.Common.AST.PlainAtom;
using Sequence = Zenletia.Common.AST.Sequence;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
	#region Statements

    /// <summary>
    /// USE statement node whose children are, in order, Use, StorageKind and Name; through ISqlUse
    /// it reports Name as its context name.
    /// </summary>
    public class SfUseStatement : SqlStat, ISfAst, ISqlUse
    {
        public readonly SfKeyword Use;
        public readonly SfStorageKindKeyword StorageKind;

        public readonly SqlName Name;

        public const string NodeName = "UseStatement";

        /// <summary>
        /// Set once in the static constructor from SfLanguageServices.InitToken; every instance
        /// constructor reads it through a discard, and the value itself is never used.
        /// </summary>
        private static readonly Nil InitToken;

        #region ISqlContextBase
        
        /// <summary>
        /// True only when the storage-kind keyword's Kind equals Keyword.Schema; any other kind
        /// gives false.
        /// </summary>
        public bool BehavesAsSchema => StorageKind.Kind == Keyword.Schema;

        public ISqlName GetContextName()
        {
            return Name;
        }

        #endregion

        #region Internal API

        #region Construction

        static SfUseStatement()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        /// <summary>
        /// C# cannot run statements before a constructor chain, so MemberValidation is called
        /// inside the argument list. It either throws or returns true, which means the conditional
        /// always passes use through unchanged; the trailing 0 only selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfUseStatement(
            SfKeyword use,
            SfStorageKindKeyword storageKind,
            SqlName name)
            : this(
                MemberValidation(use, storageKind, name) ? use : null,
                storageKind,
                name,
                0 /* filler */)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            SfKeyword use,
            SfStorageKindKeyword storageKind,
            SqlName name)
        {
            // Checks run in the order Use, StorageKind, Name, and the first null one names the
            // exception's parameter; if use and name are both null, only "Use" is reported.
            string argument =
                use == null ? "Use" :
                storageKind == null ? "StorageKind" :
                name == null ? "Name" : null;
            if (argument != null)
                throw new ArgumentNullException(argument, "SfUseStatement must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores members without any null check; Serializer.CreateObject calls this overload
        /// directly, so deserialized children are not validated again.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfUseStatement(
            SfKeyword use,
            SfStorageKindKeyword storageKind,
            SqlName name,
            int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Use = use;
            this.StorageKind = storageKind;
            this.Name = name;
        }

        /// <summary>
        /// Same validation as the other internal constructor, but the source location is passed on
        /// to the base class through the location-aware overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfUseStatement(
            SfKeyword use,
            SfStorageKindKeyword storageKind,
            SqlName name,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(use, storageKind, name) ? use : null,
                storageKind,
                name)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfUseStatement(
            ref LocationInfo locationInfo,
            SfKeyword use,
            SfStorageKindKeyword storageKind,
            SqlName name)
            : base(ref locationInfo, isError: false)
        {
            _ = InitToken;
            this.Use = use;
            this.StorageKind = storageKind;
            this.Name = name;
        }

        /// <summary>
        /// Error and text constructors assign none of Use, StorageKind or Name, so on those nodes
        /// the three fields stay null and code reading them must allow for that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfUseStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SfUseStatement(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes isError true to the base; NodeFactory.CreateErrorNode(ref location) builds error
        /// nodes through this constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected internal SfUseStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SfUseStatement(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.UseStatement;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Use);
                case 1: return slot.Fill(StorageKind);
                case 2: return slot.Fill(Name);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SfLanguageServices.Instance;

        #endregion
        #region Factory Implementation

        /// <summary>
        /// Created lazily on the first read of Factory and reused after that.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Key that the Serializer reports for this node type; SfUsing uses a different value, so
        /// the two types keep distinct keys.
        /// </summary>
        const long uniqueKey = 639276724023081218L;

        [ExcludeFromCodeCoverage]
        public static Factory<SfUseStatement, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SfUseStatement, Builder>
        {
            protected override SfUseStatement CreateErrorNode(ref LocationInfo location)
            {
                return new SfUseStatement(ref location);
            }

            protected override SfUseStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfUseStatement(text);
            }

            public override Builder CreateBuilder(SfUseStatement node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as ISerializerDelegate so that composition can discover it. WriteChildren and
        /// CreateObject must use the same child order, because reading is purely positional.
        /// </summary>
        [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SfUseStatement>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SfUseStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Use);
                ctx.Write(node.StorageKind);
                ctx.Write(node.Name);
            }

            protected override SfUseStatement CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so the null checks in MemberValidation are skipped
                // on read.
                return new SfUseStatement(
                    (SfKeyword)ctx.Read(),
                    (SfStorageKindKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    0 /* filler */
                );
            }
        }
        #endregion
        #region Factory Method Implementation

        /// <summary>
        /// Use is always taken from this node, and a null argument keeps the current value, so Copy
        /// can replace members but never clear them. For example, Copy(name: n) keeps Use and
        /// StorageKind and sets Name to n. TrackCopy then links the copy to the optional tracker
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfUseStatement Copy(
            SfStorageKindKeyword storageKind = null,
            SqlName name = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var copy = SfEmit.Instance.CreateUseStatement(
                Use,
                storageKind == null ? StorageKind : storageKind,
                name ?? Name
            );
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateUseStatement(
                ctx.Apply(Use),
                ctx.Apply(StorageKind),
                ctx.Apply(Name)
            );
        }

        #endregion
        #region Builder Implementation
        /// <summary>
        /// Holds StorageKind directly and Name as a Member that can carry either a node or a nested
        /// builder; Use cannot be set here and comes from the origin or from SfEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfUseStatement>
        {
            SfStorageKindKeyword storageKind;
            BaseBuilder.Member<SqlName> name;

            public Builder(SfUseStatement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.storageKind = origin.StorageKind;
                    this.name.Value = origin.Name;
                }
            }

            public override int TypeId => SfConstants.UseStatement;

            public SfStorageKindKeyword StorageKind
            {
                get { return storageKind; }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, a null
                    // storageKind reaches Copy, which keeps the origin's StorageKind.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "StorageKind value can't be null.");
                    }

                    storageKind = value;
                    SetModified();
                }
            }

            public SqlName Name
            {
                get { return name.Value; }
                set 
                {
                    // Unlike StorageKind, Name rejects null whether or not there is an origin.
                    name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                // The ref-returning lambda lets the proxy work directly on this builder's name
                // member instead of on a copy.
                return CreateMemberProxy(this, b => ref b.name);
            }

            /// <summary>
            /// With an origin, the build goes through Copy, so unset members fall back to the
            /// origin's values. Without one, SfEmit builds a new node that carries the builder's
            /// Comments, and any ArgumentNullException is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override SfUseStatement BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        storageKind,
                        name.GetValue()
                        , CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        return SfEmit.Instance.UseStatement(
                            storageKind,
                            name.GetValue()
                            , Comments
                        );
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// USING clause node that extends SqlUsing (keyword, optional parentheses, comma-separated
    /// arguments) with an optional alias; its slots are Using, Lpar, Arguments, Rpar and Alias.
    /// </summary>
    public class SfUsing : SqlUsing
    {
        #region Members

        /// <summary>
        /// The attribute places Alias after Rpar, which matches its slot index 4 following Rpar at
        /// 3.
        /// </summary>
        [Compound.After(nameof(Rpar))]
        public readonly Option<SqlAsCorrelationName> Alias;

        public const string NodeName = "Using";

        private static readonly Nil InitToken;

        #endregion

        #region Internal API

        #region Construction

        static SfUsing()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        internal SfUsing
        (
            SqlKeyword @using,
            Option<SqlPunctuator> lpar,
            Sequence<ISqlUsingItem, SqlComma> arguments,
            Option<SqlPunctuator> rpar,
            Option<SqlAsCorrelationName> alias
        )
            : this
            (
                MemberValidation(@using, arguments) ? @using : null,
                lpar,
                arguments,
                rpar,
                alias,
                0 /* filler */
            )
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation
        (
            SqlKeyword @using,
            Sequence<ISqlUsingItem, SqlComma> arguments
        )
        {
            // Only @using and arguments are checked, because the Option members are value types
            // (Copy takes them as nullable) and cannot be null. A null @using is reported under
            // the name SfUsing.NodeName.
            string argument =
                @using == null ? SfUsing.NodeName :
                arguments == null ? "Arguments" : null;
            if (argument != null)
                throw new ArgumentNullException(argument, "SfUsing must not contain null members.");
            return true;
        }

        /// <summary>
        /// Passes the members to the base filler overload without validation; the Serializer's
        /// CreateObject takes this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfUsing
        (
            SqlKeyword @using,
            Option<SqlPunctuator> lpar,
            Sequence<ISqlUsingItem, SqlComma> arguments,
            Option<SqlPunctuator> rpar,
            Option<SqlAsCorrelationName> alias,
            int __filler
        )
            : base(@using, lpar, arguments, rpar, 0)
        {
            _ = InitToken;
            this.Alias = alias;
        }

        [ExcludeFromCodeCoverage]
        internal SfUsing
        (
            SqlKeyword @using,
            Option<SqlPunctuator> lpar,
            Sequence<ISqlUsingItem, SqlComma> arguments,
            Option<SqlPunctuator> rpar,
            Option<SqlAsCorrelationName> alias,
            ref LocationInfo locationInfo
        )
            : this
            (
                ref locationInfo,
                MemberValidation(@using, arguments) ? @using : null,
                lpar,
                arguments,
                rpar,
                alias
            )
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfUsing
        (
            ref LocationInfo locationInfo,
            SqlKeyword @using,
            Option<SqlPunctuator> lpar,
            Sequence<ISqlUsingItem, SqlComma> arguments,
            Option<SqlPunctuator> rpar,
            Option<SqlAsCorrelationName> alias
        )
            : base(ref locationInfo, @using, lpar, arguments, rpar)
        {
            _ = InitToken;
            this.Alias = alias;
        }

        [ExcludeFromCodeCoverage]
        protected SfUsing(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SfUsing(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        protected internal SfUsing(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SfUsing(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.Using;

        /// <summary>
        /// The keyword fills the slot directly, while the Option and Sequence members fill it
        /// through their own Fill methods.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Using);
                case 1: return Lpar.Fill(ref slot);
                case 2: return Arguments.Fill(ref slot);
                case 3: return Rpar.Fill(ref slot);
                case 4: return Alias.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SfLanguageServices.Instance;

        #endregion
        #region Factory Implementation

        static NodeFactory factory;
        const long uniqueKey = 639276724023083350L;

        [ExcludeFromCodeCoverage]
        public static Factory<SfUsing, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SfUsing, Builder>
        {
            protected override SfUsing CreateErrorNode(ref LocationInfo location)
            {
                return new SfUsing(ref location);
            }

            protected override SfUsing CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfUsing(text);
            }

            public override Builder CreateBuilder(SfUsing node)
            {
                return new Builder(node);
            }
        }

        [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SfUsing>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Written order is Using, Lpar, Arguments, Rpar, Alias; CreateObject reads them back
            /// in exactly that order.
            /// </summary>
            protected override void WriteChildren(SfUsing node, SerializerContext ctx)
            {
                ctx.Write(node.Using);
                node.Lpar.Serialize(ctx);
                node.Arguments.Serialize(ctx);
                node.Rpar.Serialize(ctx);
                node.Alias.Serialize(ctx);
            }

            protected override SfUsing CreateObject(SerializerContext ctx)
            {
                return new SfUsing(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlPunctuator>.Read(ctx),
                    Sequence<ISqlUsingItem, SqlComma>.Read(ctx),
                    Option<SqlPunctuator>.Read(ctx),
                    Option<SqlAsCorrelationName>.Read(ctx),
                    0 /* filler */
                );
            }
        }
        #endregion
        #region Factory Method Implementation
        /// <summary>
        /// For the parentheses, null keeps the current value, true adds a new punctuator and false
        /// removes it; for example, Copy(lpar: false, rpar: false) drops both parentheses and keeps
        /// the arguments and alias. A null alias keeps Alias, while passing an empty Option removes
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfUsing Copy
        (
            bool? lpar = null,
            Sequence<ISqlUsingItem, SqlComma> arguments = null,
            bool? rpar = null,
            Option<SqlAsCorrelationName>? alias = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var copy = SfEmit.Instance.CreateUsing
            (
                Using,
                lpar.HasValue ? (lpar.Value ? Option.New<SqlPunctuator>(global::Miberia.AnsiSql.AST.Punctuator.Lpar) : Option<SqlPunctuator>.Empty) : Lpar,
                arguments ?? Arguments,
                rpar.HasValue ? (rpar.Value ? Option.New<SqlPunctuator>(global::Miberia.AnsiSql.AST.Punctuator.Rpar) : Option<SqlPunctuator>.Empty) : Rpar,
                alias.HasValue ? alias.Value : Alias
            );
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateUsing
            (
                ctx.Apply(Using),
                ctx.Apply(Lpar),
                ctx.Apply(Arguments),
                ctx.Apply(Rpar),
                ctx.Apply(Alias)
            );
        }

        #endregion
        #region Builder Implementation
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfUsing>
        {
            /// <summary>
            /// lpar and rpar stay null unless the origin had them or they are set, and null makes
            /// Copy keep the origin's parentheses. argumentsBuilder is created only on demand.
            /// </summary>
            bool? lpar;
            Sequence<ISqlUsingItem, SqlComma> arguments;
            SequenceBuilder<ISqlUsingItem, SqlComma> argumentsBuilder;
            bool? rpar;
            BaseBuilder.Member<SqlAsCorrelationName> alias;

            public Builder(SfUsing origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Set only when the origin has the parenthesis, and then always to true;
                    // otherwise the field stays null.
                    if (origin.Lpar.HasValue)
                    {
                        this.lpar = origin.Lpar.HasValue;
                    }
                    this.arguments = origin.Arguments;
                    if (origin.Rpar.HasValue)
                    {
                        this.rpar = origin.Rpar.HasValue;
                    }
                    if (origin.Alias.HasValue)
                    {
                        this.alias.Value = origin.Alias.Value;
                    }
                }
            }

            public override int TypeId => SfConstants.Using;

            public bool? Lpar
            {
                get { return lpar; }
                set { lpar = value; SetModified(); }
            }

            /// <summary>
            /// Created on first access from the current arguments. Setting Arguments discards it,
            /// so that a value assigned later is not overridden by a stale builder; BuildImpl
            /// prefers the builder's output when one exists.
            /// </summary>
            public SequenceBuilder<ISqlUsingItem, SqlComma> ArgumentsBuilder => argumentsBuilder ?? (argumentsBuilder = CreateSequenceBuilder(arguments));

            public Sequence<ISqlUsingItem, SqlComma> Arguments
            {
                get { return arguments; }
                set { arguments = value; SetModified(); argumentsBuilder = null; }
            }

            public bool? Rpar
            {
                get { return rpar; }
                set { rpar = value; SetModified(); }
            }

            public SqlAsCorrelationName Alias
            {
                get { return alias.Value; }
                set
                {
                    alias.SetValue(value, this);
                }
            }

            public TBuilder GetAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAsCorrelationName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref alias);
            }

            public void SetAliasBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsCorrelationName
            {
                alias.SetBuilder(builder, this);
            }

            public MemberProxy<SqlAsCorrelationName> GetAliasSlot()
            {
                return CreateMemberProxy(this, b => ref b.alias);
            }

            /// <summary>
            /// With an origin, alias is always wrapped by Option.New, so Copy's keep-current branch
            /// for alias is never taken and the builder's alias, or the output of its nested
            /// builder, decides the result. Without an origin, the nullable lpar and rpar flags go
            /// to SfEmit.Using unchanged.
            /// </summary>
            protected override SfUsing BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        lpar,
                        argumentsBuilder?.Build() ?? arguments,
                        rpar,
                        Option.New<SqlAsCorrelationName>(alias.Builder?.Build() ?? alias.Value)
                        , CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        return SfEmit.Instance.Using(
                            lpar,
                            argumentsBuilder?.Build() ?? arguments,
                            rpar,
                            alias.Builder?.Build() ?? alias.Value
                            , Comments
                        );
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
        #endregion
    }

	#endregion
}
