/*
 * Defines the syntax-tree node for a create-table option. The option is made of an optional
 * leading keyword, two required keywords, and a comma-separated name list between two punctuators.
 * The internal constructors check every required member for null before chaining to protected
 * constructors that store the six fields; the optional With is not checked. GetSlot exposes the
 * members in source order as slots 0 to 5. Copy and Replace both rebuild the node through SfEmit
 * rather than mutating it.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

public partial class SfWithPriorNames : SfCompound
    , ISqlCreateTableOption
{
    public readonly Option<SqlKeyword> With;
    public readonly SqlKeyword Prior;
    public readonly SqlKeyword Names;
    public readonly SqlPunctuator Lpar;
    public readonly Sequence<SqlName, SqlComma> ObjectNames;
    public readonly SqlPunctuator Rpar;
    public const string NodeName = "WithPriorNames";

    private static bool MemberValidation(SqlKeyword prior, SqlKeyword names, SqlPunctuator lpar, Sequence<SqlName, SqlComma> objectNames, SqlPunctuator rpar)
    {
        // The checks run in field order and report only the first null. For example, with both
        // Names and Rpar null, the exception names Names.
        var nullArg = prior is null ? nameof(Prior)
            : names is null ? nameof(Names)
            : lpar is null ? nameof(Lpar)
            : objectNames is null ? nameof(ObjectNames)
            : rpar is null ? nameof(Rpar)
            : null;
        if (nullArg is not null)
            throw new ArgumentNullException(nullArg, "SfWithPriorNames must not contain null members.");
        return true;
    }

    [ExcludeFromCodeCoverage]
    internal SfWithPriorNames(Option<SqlKeyword> @with, SqlKeyword prior, SqlKeyword names, SqlPunctuator lpar, Sequence<SqlName, SqlComma> objectNames, SqlPunctuator rpar) : this(MemberValidation(prior, names, lpar, objectNames, rpar) ? @with : default, prior, names, lpar, objectNames, rpar, 0) { }

    [ExcludeFromCodeCoverage]
    internal SfWithPriorNames(Option<SqlKeyword> @with, SqlKeyword prior, SqlKeyword names, SqlPunctuator lpar, Sequence<SqlName, SqlComma> objectNames, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(prior, names, lpar, objectNames, rpar) ? @with : default, prior, names, lpar, objectNames, rpar) { }

    protected SfWithPriorNames(Option<SqlKeyword> @with, SqlKeyword prior, SqlKeyword names, SqlPunctuator lpar, Sequence<SqlName, SqlComma> objectNames, SqlPunctuator rpar, int __filler)
        : base(0)
    {

        With = @with;
        Prior = prior;
        Names = names;
        Lpar = lpar;
        ObjectNames = objectNames;
        Rpar = rpar;
    }

    protected SfWithPriorNames(ref LocationInfo locationInfo, Option<SqlKeyword> @with, SqlKeyword prior, SqlKeyword names, SqlPunctuator lpar, Sequence<SqlName, SqlComma> objectNames, SqlPunctuator rpar)
        : base(ref locationInfo, false)
    {


        With = @with;
        Prior = prior;
        Names = names;
        Lpar = lpar;
        ObjectNames = objectNames;
        Rpar = rpar;
    }

    /// <summary>
    /// The error and text-based constructors set none of the six fields.
    /// </summary>
    protected SfWithPriorNames(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    protected internal SfWithPriorNames(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    protected internal SfWithPriorNames(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
    }

    protected SfWithPriorNames(PlainAtom node)
        : base(node)
    {
    }

    protected override int AstType => SfConstants.WithPriorNames;

    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            // Option and Sequence members fill the slot through their own Fill method instead of
            // slot.Fill.
            case 0: return With.Fill(ref slot);
            case 1: return slot.Fill(Prior);
            case 2: return slot.Fill(Names);
            case 3: return slot.Fill(Lpar);
            case 4: return ObjectNames.Fill(ref slot);
            case 5: return slot.Fill(Rpar);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    protected override int SlotCount => 6;

    private static NodeFactory? factory;
    public static Factory<SfWithPriorNames, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SfWithPriorNames, Builder>
    {
        protected override SfWithPriorNames CreateErrorNode(ref LocationInfo location)
            => new SfWithPriorNames(ref location);

        protected override SfWithPriorNames CreateErrorNode(Sequence<PlainAtom> text)
            => new SfWithPriorNames(text);

        public override Builder CreateBuilder(SfWithPriorNames node)
            => new Builder(node);
    }

    //Copy
    public SfWithPriorNames Copy(
        bool? with = default,
        Sequence<SqlName, SqlComma> objectNames = default,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
        // A null with keeps the current With, true builds a fresh With keyword, and false empties
        // it. A null objectNames keeps this.ObjectNames. Prior, Names, Lpar and Rpar are always
        // reused from this node.
        var copy = SfEmit.Instance.CreateWithPriorNames(
            with.HasValue ? (with.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.With : Option.Empty) : this.With,
            this.Prior,
            this.Names,
            this.Lpar,
            objectNames ?? this.ObjectNames,
            this.Rpar);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Every member, including the optional one and the list, passes through the context before
        // the node is rebuilt.
        return SfEmit.Instance.CreateWithPriorNames(
            ctx.Apply(this.With),
            ctx.Apply(this.Prior),
            ctx.Apply(this.Names),
            ctx.Apply(this.Lpar),
            ctx.Apply(this.ObjectNames),
            ctx.Apply(this.Rpar));
    }
}
