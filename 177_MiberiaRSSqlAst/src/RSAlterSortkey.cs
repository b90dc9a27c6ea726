/*
 * Models an ALTER TABLE action that changes a sort key: a required ALTER keyword, an optional
 * COMPOUND-style keyword held as an Option, the sort-key keyword, and a Choice between an AUTO or
 * NONE keyword and a column-name list. The validating constructors reject null required members,
 * but the Option may be empty. The slot methods, the serializer and Replace all visit Alter,
 * Compound_, Sortkey and Value in that order, and the Option and Choice fill slots and serialize
 * themselves. The Builder edits only the compound flag and the Value choice, then either copies
 * its origin or creates a fresh node through RSEmit.
 */
namespace Miberia.RS.Sql.Ast;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


public class RSAlterSortkey : SqlAlterTableAction, IRSAst
{
    static readonly Nil InitToken;

    static RSAlterSortkey()
    {
        InitToken = RSLanguageServices.InitToken;
    }

    /// <summary>
    /// compound_ is not passed to MemberValidation, because an empty Option is a valid value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSAlterSortkey(
        SqlKeyword alter,
        Option<RSKeyword> compound_,
        RSKeyword sortkey,
        Choice<RSAutoNoneKeyword, SqlColumnNameList> value)
        : this(
            MemberValidation(alter, sortkey, value) ? alter : null!,
            compound_,
            sortkey,
            value,
            0)
    {
    }

    /// <summary>
    /// For value, the check is on the inner Value, so a Choice that holds nothing, such as a
    /// default one, is rejected.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(
        SqlKeyword alter,
        RSKeyword sortkey,
        Choice<RSAutoNoneKeyword, SqlColumnNameList> value)
    {
        if (alter == null!)
            throw new ArgumentNullException(nameof(Alter),
                $"{nameof(RSAlterSortkey)} must not contain null members.");
        if (sortkey == null!)
            throw new ArgumentNullException(nameof(Sortkey),
                $"{nameof(RSAlterSortkey)} must not contain null members.");
        if (value.Value == null!)
            throw new ArgumentNullException(nameof(Value),
                $"{nameof(RSAlterSortkey)} must not contain null members.");
        return true;
    }

    /// <summary>
    /// Assigns without checks; the int only selects this overload, and Serializer.CreateObject
    /// passes 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSAlterSortkey(
        SqlKeyword alter,
        Option<RSKeyword> compound_,
        RSKeyword sortkey,
        Choice<RSAutoNoneKeyword, SqlColumnNameList> value, int __filler)
        : base(0)
    {
        _ = InitToken;
        Alter = alter;
        Compound_ = compound_;
        Sortkey = sortkey;
        Value = value;
    }

    [ExcludeFromCodeCoverage]
    internal RSAlterSortkey(
        SqlKeyword alter,
        Option<RSKeyword> compound_,
        RSKeyword sortkey,
        Choice<RSAutoNoneKeyword, SqlColumnNameList> value,
        ref LocationInfo locationInfo)
        : this(
            ref locationInfo,
            MemberValidation(alter, sortkey, value) ? alter : null!,
            compound_,
            sortkey,
            value)
    {
    }

    [ExcludeFromCodeCoverage]
    protected RSAlterSortkey(ref LocationInfo locationInfo,
        SqlKeyword alter,
        Option<RSKeyword> compound_,
        RSKeyword sortkey,
        Choice<RSAutoNoneKeyword, SqlColumnNameList> value)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        Alter = alter;
        Compound_ = compound_;
        Sortkey = sortkey;
        Value = value;
    }

    [ExcludeFromCodeCoverage]
    protected RSAlterSortkey(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Creates a childless node from text for NodeFactory's text error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal RSAlterSortkey(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Always marks the node as an error and leaves the members unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal RSAlterSortkey(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected RSAlterSortkey(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => RSConstants.AlterSortkey;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Alter);
            // Slots 1 and 3 are filled by the Option and the Choice themselves, which also covers
            // the empty Option case.
            case 1: return Compound_.Fill(ref slot);
            case 2: return slot.Fill(Sortkey);
            case 3: return Value.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    [ExcludeFromCodeCoverage]
    public static Factory<RSAlterSortkey, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// compound_ works in three states: null keeps the current Option, true sets Keyword.Compound_,
    /// and false sets it empty. A value whose Kind equals the default keeps the current Value. For
    /// example, Copy(false) on a node that has the compound keyword returns a node without it that
    /// has the same Value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSAlterSortkey Copy(
        bool? compound_ = default,
        Choice<RSAutoNoneKeyword, SqlColumnNameList> value = default,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = RSEmit.Instance.CreateAlterSortkey(Alter, compound_.HasValue ? (compound_.Value ? Keyword.Compound_ : Option.Empty) : this.Compound_, Sortkey, value.Kind != default ? value : this.Value);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Applies the context to all four members, including the Option and the Choice, and
        // rebuilds the node.
        return RSEmit.Instance.CreateAlterSortkey(ctx.Apply(Alter), ctx.Apply(Compound_), ctx.Apply(Sortkey), ctx.Apply(Value));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => RSLanguageServices.Instance;

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<RSAlterSortkey, Builder>
    {
        protected override RSAlterSortkey CreateErrorNode(ref LocationInfo location)
        {
            return new RSAlterSortkey(ref location);
        }

        protected override RSAlterSortkey CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new RSAlterSortkey(text);
        }

        public override Builder CreateBuilder(RSAlterSortkey node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer
        : CompoundSerializer<RSAlterSortkey>
    {
        public override long Key => uniqueKey;

        protected override
        void WriteChildren(RSAlterSortkey node, SerializerContext ctx)
        {
            ctx.Write(node.Alter);
            // The Option and the Choice write themselves, and CreateObject reads them back in the
            // same position through their own Read methods.
            node.Compound_.Serialize(ctx);
            ctx.Write(node.Sortkey);
            node.Value.Serialize(ctx);
        }

        protected override
        RSAlterSortkey CreateObject(SerializerContext ctx)
        {
            return new RSAlterSortkey(
                (SqlKeyword)ctx.Read(),
                Option<RSKeyword>.Read(ctx),
                (RSKeyword)ctx.Read(),
                Choice<RSAutoNoneKeyword, SqlColumnNameList>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<RSAlterSortkey>
    {
        /// <summary>
        /// Null means no change when building from an origin; the setter marks the builder as
        /// modified.
        /// </summary>
        bool? compound_;
        public bool? Compound_
        {
            get => compound_;
            set { compound_ = value; SetModified(); }
        }

        Choice<RSAutoNoneKeyword, SqlColumnNameList> value;
        ChoiceBuilder<RSAutoNoneKeyword, SqlColumnNameList> valueBuilder;

        public Builder(RSAlterSortkey origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                // Only a present keyword sets compound_ to true; an absent one leaves it null,
                // which Copy treats as keeping the origin's empty Option.
                if (origin.Compound_.HasValue)
                {
                    compound_ = origin.Compound_.HasValue;
                }
                value = origin.Value;
            }
        }

        public override int TypeId => RSConstants.AlterSortkey;

        /// <summary>
        /// Created on first access from the current value; once it exists, BuildImpl builds Value
        /// from it and writes the result back into value.
        /// </summary>
        public ChoiceBuilder<RSAutoNoneKeyword, SqlColumnNameList> ValueBuilder => valueBuilder ?? (valueBuilder = CreateChoiceBuilder(value));

        public Choice<RSAutoNoneKeyword, SqlColumnNameList> Value
        {
            get => value;
            set
            {
                // A null inner value is rejected only when there is no origin. Setting a value
                // discards any ValueBuilder so that the new value is what gets built.
                if (Origin == null && value.Value == null)
                    throw new ArgumentNullException(nameof(value), $"{nameof(Value)} value can't be null.");
                this.value = value; SetModified();
                valueBuilder = null;
            }
        }

        /// <summary>
        /// With an origin, the node is copied with the compound flag, the resulting Value and the
        /// copy-tracking token. Without one, RSEmit creates the node with the builder's comments,
        /// and an ArgumentNullException is turned into the missing-member exception.
        /// </summary>
        protected override RSAlterSortkey BuildImpl()
        {
            if (Origin != null)
            {
                return Origin.Copy(compound_, valueBuilder != null ? (value = valueBuilder.Build()) : value, CopyTrackerToken);
            }
            else
            {
                try
                {
                    return RSEmit.Instance.AlterSortkey((valueBuilder != null ? (value = valueBuilder.Build()) : value), compound_, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    public new const string NodeName = "AlterSortkey";

    public readonly SqlKeyword Alter;
    /// <summary>
    /// Empty when the statement has no compound keyword.
    /// </summary>
    public readonly Option<RSKeyword> Compound_;
    public readonly RSKeyword Sortkey;
    public readonly Choice<RSAutoNoneKeyword, SqlColumnNameList> Value;
    /// <summary>
    /// Returned as Serializer.Key for this node type.
    /// </summary>
    const long uniqueKey = 639276723832726955L;
    static NodeFactory factory;
}
