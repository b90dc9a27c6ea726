/*
 * Represents a parsed Scala variable declaration as an immutable node with three children, Ids,
 * Colon and Type, which GetSlot exposes by index in that order. The internal constructors check
 * for null children before storing them, while the serializer rebuilds nodes through the unchecked
 * filler constructor. Copy and Replace produce new nodes through SclEmit rather than changing
 * fields. The nested Builder edits only Ids and Type. When it starts from an existing node it
 * builds by calling Copy on that node; otherwise it asks SclEmit.VarDcl to create a fresh
 * declaration carrying the builder's comments.
 */
namespace Snowflake.SnowConvert.Scala.AST;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using SclLocation = Zenletia.Common.AST.LocationInfo;

/// <summary>
/// A variable declaration: identifiers, a colon and a type.
/// </summary>
public class SclVarDcl : SclCompound
{
    public readonly SclIds Ids;
    public readonly SclPunctuator Colon;
    public readonly SclType Type;

    public const string NodeName = "VarDcl";

    /// <summary>
    /// Cached by the Factory property on its first read and reused afterwards.
    /// </summary>
    private static VarDclFactory factory;

    /// <summary>
    /// Returned as the Serializer's Key to identify this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 637648912718036561L;

    public string[] GetNames() => Ids.GetNames();

    public string GetTypeName() => Type.GetName();

    /// <summary>
    /// Returns the first identifier name: if Ids.GetNames() yields {"a", "b"}, the result is "a".
    /// An empty name list raises NotSupportedException instead of an index error.
    /// </summary>
    public override string GetName()
    {
        if (Ids.GetNames().Length == 0)
        {
            throw new NotSupportedException("Node of type SclVarDcl should have at least one Name or Id.");
        }

        return Ids.GetNames()[0];
    }

    /// <summary>
    /// MemberValidation either throws or returns true, so the conditional always forwards ids
    /// unchanged. It is there to run the null checks before the chained constructor stores the
    /// fields.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclVarDcl(SclIds ids, SclPunctuator colon, SclType type)
        : this(MemberValidation(ids, colon, type) ? ids : null, colon, type, 0)
    {}

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SclIds ids, SclPunctuator colon, SclType type)
    {
        // Checks in the order Ids, Colon, Type and reports only the first null one. With colon and
        // type both null, the exception's parameter name is "Colon".
        string missing = ids is null ? "Ids" : colon is null ? "Colon" : type is null ? "Type" : null;
        if (missing != null)
        {
            throw new ArgumentNullException(missing, "SclVarDcl must not contain null members.");
        }

        return true;
    }

    [ExcludeFromCodeCoverage]
    protected SclVarDcl(SclIds ids, SclPunctuator colon, SclType type, int __filler)
        : base(0)
    {
        Ids = ids;
        Colon = colon;
        Type = type;
    }

    /// <summary>
    /// Applies the same null checks, then records the given location with the error flag set to
    /// false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SclVarDcl(SclIds ids, SclPunctuator colon, SclType type, ref SclLocation locationInfo)
        : this(ref locationInfo, MemberValidation(ids, colon, type) ? ids : null, colon, type)
    {}

    [ExcludeFromCodeCoverage]
    protected SclVarDcl(ref SclLocation locationInfo, SclIds ids, SclPunctuator colon, SclType type)
        : base(ref locationInfo, false)
    {
        Ids = ids;
        Colon = colon;
        Type = type;
    }

    [ExcludeFromCodeCoverage]
    protected SclVarDcl(ref SclLocation locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {}

    /// <summary>
    /// Error-node constructors, used by VarDclFactory, that leave Ids, Colon and Type unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SclVarDcl(Sequence<PlainAtom> text)
        : base(text)
    {}

    [ExcludeFromCodeCoverage]
    protected internal SclVarDcl(ref SclLocation locationInfo)
        : base(ref locationInfo, true)
    {}

    [ExcludeFromCodeCoverage]
    protected SclVarDcl(PlainAtom node)
        : base(node)
    {}

    [ExcludeFromCodeCoverage]
    protected override int AstType => SclConstants.VarDcl;

    /// <summary>
    /// Index 0 yields Ids, 1 yields the Colon atom and 2 yields Type, matching SlotCount of 3. Any
    /// other index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill((ICompound)Ids);
            case 1:
                return slot.Fill((Atom)Colon);
            case 2:
                return slot.Fill((ICompound)Type);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    [ExcludeFromCodeCoverage]
    public static Factory<SclVarDcl, Builder> Factory => factory ??= new VarDclFactory();

    /// <summary>
    /// A null argument keeps the current child, so Copy cannot clear Ids or Type, and Colon is
    /// always carried over. The copy is registered through TrackCopy with the given token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SclVarDcl Copy(SclIds ids = null, SclType type = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        SclVarDcl copy = SclEmit.Instance.CreateVarDcl(ids ?? Ids, Colon, type ?? Type);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Unlike Copy, every child, including Colon, passes through the replacer context before the
    /// new node is created.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return SclEmit.Instance.CreateVarDcl(ctx.Apply<SclIds>(Ids), ctx.Apply<SclPunctuator>(Colon), ctx.Apply<SclType>(Type));
    }

    [ExcludeFromCodeCoverage]
    private class VarDclFactory : Factory<SclVarDcl, Builder>
    {
        protected override SclVarDcl CreateErrorNode(ref SclLocation location) => new SclVarDcl(ref location);

        protected override SclVarDcl CreateErrorNode(Sequence<PlainAtom> text) => new SclVarDcl(text);

        public override Builder CreateBuilder(SclVarDcl node) => new Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SclVarDcl>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order Ids, Colon, Type must stay in step with CreateObject, which reads the
        /// next three values by position.
        /// </summary>
        protected override void WriteChildren(SclVarDcl node, SerializerContext ctx)
        {
            ctx.Write<SclIds>(node.Ids);
            ctx.Write<SclPunctuator>(node.Colon);
            ctx.Write<SclType>(node.Type);
        }

        protected override SclVarDcl CreateObject(SerializerContext ctx)
        {
            return new SclVarDcl((SclIds)ctx.Read(), (SclPunctuator)ctx.Read(), (SclType)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// Tracks Ids and Type only. The colon cannot be set here; it comes from the origin node when
    /// there is one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SclVarDcl>
    {
        private BaseBuilder.Member<SclIds> ids;
        private BaseBuilder.Member<SclType> type;

        public Builder(SclVarDcl origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                ids.Value = origin.Ids;
                type.Value = origin.Type;
            }
        }

        public override int TypeId => SclConstants.VarDcl;

        public SclIds Ids
        {
            get => ids.Value;
            // Null is rejected, so a member can be replaced but not cleared.
            set => ids.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Ids value can't be null."), this);
        }

        public TBuilder GetIdsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclIds
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclIds, TNode, TBuilder>(factory, ref ids);
        }

        public SclIds.Builder GetIdsBuilder() => GetIdsBuilder<SclIds, SclIds.Builder>(SclIds.Factory);

        public void SetIdsBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SclIds
        {
            ids.SetBuilder((IAstBuilder<SclIds>)builder, this);
        }

        public MemberProxy<SclIds> GetIdsSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, SclIds>(this, builder => ref builder.ids);
        }

        public SclType Type
        {
            get => type.Value;
            set => type.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Type value can't be null."), this);
        }

        public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SclType
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclType, TNode, TBuilder>(factory, ref type);
        }

        public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SclType
        {
            type.SetBuilder((IAstBuilder<SclType>)builder, this);
        }

        public MemberProxy<SclType> GetTypeSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, SclType>(this, builder => ref builder.type);
        }

        /// <summary>
        /// For Ids, a nested builder set through SetIdsBuilder or GetIdsBuilder wins and is built
        /// here; otherwise the stored value is used. Note that SclEmit.VarDcl takes type before
        /// ids. An ArgumentNullException raised while creating a fresh node is rethrown through
        /// GetMissingMemberException.
        /// </summary>
        protected override SclVarDcl BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(((IBuilder<SclIds>)ids.Builder)?.Build() ?? ids.Value, type.GetValue(), CopyTrackerToken);
            }

            try
            {
                return SclEmit.Instance.VarDcl(type.GetValue(), ((IBuilder<SclIds>)ids.Builder)?.Build() ?? ids.Value, Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
