/*
 * TdLocking is an immutable syntax-tree node for a locking clause. It holds a keyword, a config,
 * an optional preposition, a lock type and optional comma, MODE and NOWAIT tokens. The internal
 * constructors check that the three required members are non-null and then hand off to protected
 * constructors that assign the fields; the error-node constructors leave every member unset.
 * GetSlot, Replace and Serializer all walk the seven children in one fixed order. Builder either
 * rebuilds from an origin node through Copy or creates a new node through TdEmit, and Serializer
 * writes children in slot order and reads them back in that same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.T12Data.Sql.Ast
{
    [Category("DML", true, false)]
    public class TdLocking : TdCompound, IDynamicGrammarElement
    {
        /// <summary>
        /// Required. GetGrammarElement checks whether this is a TdLockingKeyword to choose between
        /// the LOCKING and LOCK spellings.
        /// </summary>
        public readonly TdLockOrLocking Keyword;

        /// <summary>
        /// Optional preposition. GetGrammarElement reads it only after finding a LOCKING keyword
        /// with a row config.
        /// </summary>
        public readonly Option<TdLockingPreposition> LockingPlace;

        public readonly TdLockingType LockingType;

        public readonly Option<SqlPunctuator> Comma;

        public readonly Option<TdKeyword> Mode;

        public readonly Option<TdKeyword> NoWait;

        /// <summary>
        /// Unlike the other members this field is not readonly, so it can be reassigned after
        /// construction; GetSlot, Copy and serialization all read its current value.
        /// </summary>
        public TdLockingConfig Config;

        public const string NodeName = "Locking";

        /// <summary>
        /// Maps the node to a grammar label. A table config wins first whatever the keyword, so
        /// LOCK with a table config gives "LOCK TABLE". LOCKING with a row config, a FOR
        /// preposition and an ACCESS type gives "LOCKING ROW FOR ACCESS". Every other combination
        /// gives "IGNORE_GRAMMAR_ELEMENT".
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            if (Config is TdLockingTableConfig)
            {
                return (Keyword is TdLockingKeyword ? "LOCKING" : "LOCK") + " TABLE";
            }
            if (Keyword is TdLockingKeyword && Config is TdLockingRowConfig)
            {
                if (LockingPlace.Value is TdLockingForPreposition && LockingType is TdLockingAccessType) return "LOCKING ROW FOR ACCESS";
            }
            return "IGNORE_GRAMMAR_ELEMENT";
        }
        /// <summary>
        /// The check runs inside the constructor initializer, so a null required member throws
        /// before any base construction. The trailing 0 only selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdLocking(TdLockOrLocking keyword, TdLockingConfig config, Option<TdLockingPreposition> lockingPlace, TdLockingType lockingType, Option<SqlPunctuator> comma, Option<TdKeyword> mode, Option<TdKeyword> noWait)
    :this(MemberValidation(keyword, config, lockingType) ? keyword : null, config, lockingPlace, lockingType, comma, mode, noWait, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdLockOrLocking keyword, TdLockingConfig config, TdLockingType lockingType)
        {
            // Checks Keyword, Config and LockingType in that order and names the first null one.
            // Option members are not checked because absence is expressed by an empty Option.
            var nullParam = keyword == null ? "Keyword" : config == null ? "Config" : lockingType == null ? "LockingType" : null;
            if (nullParam != null) throw new ArgumentNullException(nullParam, "TdLocking must not contain null members.");
    // Returning true lets the conditional in the calling initializer pass keyword through
    // unchanged.
    return true;
    }
    /// <summary>
    /// Assigns members without validation. Callers inside this file reach it only after
    /// MemberValidation or from deserialization.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdLocking(TdLockOrLocking keyword, TdLockingConfig config, Option<TdLockingPreposition> lockingPlace, TdLockingType lockingType, Option<SqlPunctuator> comma, Option<TdKeyword> mode, Option<TdKeyword> noWait, int __filler)
    :base((0))
    {
        this.Keyword = keyword;
        this.Config=config;
        LockingPlace=lockingPlace;
        LockingType=lockingType;
        Comma=comma;
        Mode=mode;
        NoWait=noWait;
    }
    [ExcludeFromCodeCoverage]
        internal TdLocking(TdLockOrLocking keyword, TdLockingConfig config, Option<TdLockingPreposition> lockingPlace, TdLockingType lockingType, Option<SqlPunctuator> comma, Option<TdKeyword> mode, Option<TdKeyword> noWait, ref LocationInfo locationInfo)
    :this(ref locationInfo, MemberValidation(keyword, config, lockingType) ? keyword : null, config, lockingPlace, lockingType, comma, mode, noWait)
        {
        }
        /// <summary>
        /// Passes false to the base, so a node built this way with a location is not marked as an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLocking(ref LocationInfo locationInfo, TdLockOrLocking keyword, TdLockingConfig config, Option<TdLockingPreposition> lockingPlace, TdLockingType lockingType, Option<SqlPunctuator> comma, Option<TdKeyword> mode, Option<TdKeyword> noWait)
    :base(ref locationInfo, false)
    {
        this.Keyword = keyword;
        this.Config=config;
        LockingPlace=lockingPlace;
        LockingType=lockingType;
        Comma=comma;
        Mode=mode;
        NoWait=noWait;
    }
    [ExcludeFromCodeCoverage]
    protected TdLocking(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal TdLocking(Sequence<PlainAtom> text)
    : base(text) { }

    /// <summary>
    /// Error-node constructor: the base is told true for the error flag, and all members keep their
    /// default values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdLocking(ref LocationInfo locationInfo)
    : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected TdLocking(PlainAtom node)
    : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return TdConstants.Locking; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index order 0 to 6 must match SlotCount, Replace's argument order and the serializer's
        // write order. Option members fill the slot through their own Fill.
        switch (index)
        {
            case 0: return slot.Fill(Keyword);
            case 1: return slot.Fill(Config);
            case 2: return LockingPlace.Fill(ref slot);
            case 3: return slot.Fill(LockingType);
            case 4: return Comma.Fill(ref slot);
            case 5: return Mode.Fill(ref slot);
            case 6: return NoWait.Fill(ref slot);
            // Any index outside 0 to 6, negative included, throws.
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 7; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<TdLocking, Builder> Factory
    {
        // The factory is created on first access and cached in the static field.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Arguments left null keep this node's value. For comma, mode and noWait, true creates a fresh
    /// token, false removes it and null keeps the current one. For example, Copy(noWait: false)
    /// returns the same clause without NOWAIT. lockingPlace is a nullable Option, so passing an
    /// empty Option clears the preposition, whereas the required members can only be replaced.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdLocking Copy(TdLockOrLocking keyword = null, TdLockingConfig config = null, Option<TdLockingPreposition>? lockingPlace = null, TdLockingType lockingType = null,
        bool? comma = null, bool? mode = null, bool? noWait = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = TdEmit.Instance.CreateLocking(keyword ?? this.Keyword, config ?? Config, lockingPlace.HasValue ? lockingPlace.Value : LockingPlace, lockingType ?? LockingType,
        comma.HasValue ? comma.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Comma : Option.Empty : Comma, mode.HasValue ? mode.Value ? (Option<TdKeyword>)(TdKeyword)Miberia.T12Data.Sql.Ast.Keyword.Mode : Option.Empty : Mode,
        noWait.HasValue ? noWait.Value ? (Option<TdKeyword>)(TdKeyword)Miberia.T12Data.Sql.Ast.Keyword.NoWait : Option.Empty : NoWait);
        // Registers the new node as a copy of this one using the given tracker token source.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Rebuilds the node from each child after the context is applied, in slot order.
        return TdEmit.Instance.CreateLocking(ctx.Apply(this.Keyword), ctx.Apply(Config), ctx.Apply(LockingPlace), ctx.Apply(LockingType), ctx.Apply(Comma), ctx.Apply(Mode), ctx.Apply(NoWait));
    }

    private static NodeFactory factory;

    /// <summary>
    /// Returned by Serializer.Key to identify this node type's serializer.
    /// </summary>
    private const long uniqueKey = 639276723624100470;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdLocking, Builder>
    {
        /// <summary>
        /// Both CreateErrorNode overloads produce nodes through the error-marking constructors.
        /// </summary>
        protected override TdLocking CreateErrorNode(ref LocationInfo location)
        {
            return new TdLocking(ref location);
        }
        protected override TdLocking CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdLocking(text);
        }
        public override Builder CreateBuilder(TdLocking node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdLocking>
    {
        /// <summary>
        /// Each Member holds either a plain value or a nested builder for that child.
        /// </summary>
        private Member<TdLockOrLocking> keyword;
        private Member<TdLockingConfig> config;
        private Member<TdLockingPreposition> lockingPlace;
        private Member<TdLockingType> lockingType;
        /// <summary>
        /// Tri-state flags with the same meaning as Copy's bool? parameters.
        /// </summary>
        private bool? comma;
        private bool? mode;
        private bool? noWait;

        public Builder(TdLocking origin = null) : base(origin)
        {
            // Preloads the members from the origin. A flag is set to true only when the token
            // exists; otherwise it stays null, which Copy treats as "keep the origin's (absent)
            // token".
            if (origin != null)
            {
                keyword.Value = origin.Keyword;
                config.Value = origin.Config;
                if (origin.LockingPlace.HasValue)
                {
                    lockingPlace.Value = origin.LockingPlace.Value;
                }
                lockingType.Value = origin.LockingType;
                if (origin.Comma.HasValue)
                {
                    comma = origin.Comma.HasValue;
                }
                if (origin.Mode.HasValue)
                {
                    mode = origin.Mode.HasValue;
                }
                if (origin.NoWait.HasValue)
                {
                    noWait = origin.NoWait.HasValue;
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public override int TypeId
        {
            get { return TdConstants.Locking; }
        }

        [ExcludeFromCodeCoverage]
        public TdLockOrLocking Keyword
        {
            get { return keyword.Value; }
            set
            {
                // Required members reject null here, so a builder cannot clear them.
                keyword.SetValue(value ?? throw new ArgumentNullException("value", "Keyword value can't be null."), this);
            }
        }

        [ExcludeFromCodeCoverage]
        public TBuilder GetKeywordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdLockOrLocking
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Passes the keyword member by ref so the base builder can read and update it in
            // place.
            return ((IBaseBuilder)this).GetBuilder(factory, ref keyword);
        }

        [ExcludeFromCodeCoverage]
        public void SetKeywordBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdLockOrLocking
        {
            keyword.SetBuilder(builder, this);
        }

        [ExcludeFromCodeCoverage]
        public MemberProxy<TdLockOrLocking> GetKeywordSlot()
        {
            return CreateMemberProxy<Builder, TdLockOrLocking>(this, builder => ref builder.keyword);
        }

        [ExcludeFromCodeCoverage]
        public TdLockingConfig Config
        {
            get { return config.Value; }
            set
            {
                config.SetValue(value ?? throw new ArgumentNullException("value", "Config value can't be null."), this);
            }
        }

        [ExcludeFromCodeCoverage]
        public TBuilder GetConfigBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdLockingConfig
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref config);
        }

        [ExcludeFromCodeCoverage]
        public void SetConfigBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdLockingConfig
        {
            config.SetBuilder(builder, this);
        }

        [ExcludeFromCodeCoverage]
        public MemberProxy<TdLockingConfig> GetConfigSlot()
        {
            return CreateMemberProxy<Builder, TdLockingConfig>(this, builder => ref builder.config);
        }

        [ExcludeFromCodeCoverage]
        public TdLockingPreposition LockingPlace
        {
            get { return lockingPlace.Value; }
            set
            {
                // No null check here, unlike the required members, because the preposition is
                // optional.
                lockingPlace.SetValue(value, this);
            }
        }

        [ExcludeFromCodeCoverage]
        public TBuilder GetLockingPlaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdLockingPreposition
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref lockingPlace);
        }

        [ExcludeFromCodeCoverage]
        public void SetLockingPlaceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdLockingPreposition
        {
            lockingPlace.SetBuilder(builder, this);
        }

        [ExcludeFromCodeCoverage]
        public MemberProxy<TdLockingPreposition> GetLockingPlaceSlot()
        {
            return CreateMemberProxy<Builder, TdLockingPreposition>(this, builder => ref builder.lockingPlace);
        }

        [ExcludeFromCodeCoverage]
        public TdLockingType LockingType
        {
            get { return lockingType.Value; }
            set
            {
                lockingType.SetValue(value ?? throw new ArgumentNullException("value", "LockingType value can't be null."), this);
            }
        }

        [ExcludeFromCodeCoverage]
        public TBuilder GetLockingTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdLockingType
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref lockingType);
        }

        [ExcludeFromCodeCoverage]
        public void SetLockingTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdLockingType
        {
            lockingType.SetBuilder(builder, this);
        }

        [ExcludeFromCodeCoverage]
        public MemberProxy<TdLockingType> GetLockingTypeSlot()
        {
            return CreateMemberProxy<Builder, TdLockingType>(this, builder => ref builder.lockingType);
        }

        [ExcludeFromCodeCoverage]
        public bool? Comma
        {
            get { return comma; }
            set
            {
                comma = value;
                // Marks the builder as changed so the change is reflected when it builds.
                SetModified();
            }
        }

        [ExcludeFromCodeCoverage]
        public bool? Mode
        {
            get { return mode; }
            set
            {
                mode = value;
                SetModified();
            }
        }

        [ExcludeFromCodeCoverage]
        public bool? NoWait
        {
            get { return noWait; }
            set
            {
                noWait = value;
                SetModified();
            }
        }

        [ExcludeFromCodeCoverage]
        protected override TdLocking BuildImpl()
        {
            // With an origin, the node is rebuilt through Copy so that unset flags keep the
            // origin's tokens. A nested preposition builder's output takes precedence over the
            // stored value.
            if (Origin != null)
            {
                return Origin.Copy(keyword.GetValue(), config.GetValue(), Option.New(((IBuilder<TdLockingPreposition>)lockingPlace.Builder)?.Build() ?? lockingPlace.Value),
                lockingType.GetValue(), comma, mode, noWait, CopyTrackerToken);
            }
            // Without an origin, a fresh node is emitted. Note that TdEmit.Locking takes
            // lockingType before the preposition.
            try
            {
                return TdEmit.Instance.Locking(keyword.GetValue(), config.GetValue(), lockingType.GetValue(), ((IBuilder<TdLockingPreposition>)lockingPlace.Builder)?.Build() ?? lockingPlace.Value,
                comma, mode, noWait, Comments);
            }
            catch (ArgumentNullException e)
            {
                // Turns a null required member into the builder's missing-member exception.
                throw GetMissingMemberException(e);
            }
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof (ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdLocking>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        /// <summary>
        /// Write order must match the read order in CreateObject and the slot order in GetSlot.
        /// </summary>
        protected override void WriteChildren(TdLocking node, SerializerContext ctx)
        {
            ctx.Write<TdLockOrLocking>(node.Keyword);
            ctx.Write<TdLockingConfig>(node.Config);
            node.LockingPlace.Serialize(ctx);
            ctx.Write<TdLockingType>(node.LockingType);
            node.Comma.Serialize(ctx);
            node.Mode.Serialize(ctx);
            node.NoWait.Serialize(ctx);
        }

        protected override TdLocking CreateObject(SerializerContext ctx)
        {
            // Reads children back in write order and uses the filler overload, which assigns the
            // read values without MemberValidation.
            return new TdLocking((TdLockOrLocking)ctx.Read(), (TdLockingConfig)ctx.Read(), Option<TdLockingPreposition>.Read(ctx), (TdLockingType)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Option<TdKeyword>.Read(ctx), Option<TdKeyword>.Read(ctx), 0);
        }
    }
}
}
