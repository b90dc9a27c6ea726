
/*
 * Wraps a choice between a SqlWhereClause and a SqlKeyword as the single child of a syntax-tree
 * node derived from SqlUpdateOption. Internal constructors reject a choice whose Value is null and
 * forward to protected ones that store it, while other protected constructors make nodes without a
 * choice, such as error nodes for NodeFactory. The choice fills the node's one slot, is passed
 * through TdEmit by Copy and Replace, and serializes itself through the nested Serializer. The
 * nested Builder keeps the choice either as a plain value or as a lazily created ChoiceBuilder,
 * and on build it resolves the two into one value before copying the origin or emitting a new
 * node.
 */
namespace Miberia.T12Data.Sql.Ast;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using UpdateWhereOrAll = Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlWhereClause, Miberia.AnsiSql.AST.SqlKeyword>;

/// <summary>
/// Update option holding either a WHERE clause or the ALL keyword.
/// </summary>
public class TdUpdateWhereOrAllOption : SqlUpdateOption, IT12DataAst, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable
{
    /// <summary>
    /// Both the validating constructors and the Builder setter test this choice's Value for null,
    /// not the choice itself.
    /// </summary>
    public readonly UpdateWhereOrAll WhereOrAll;

    public const string NodeName = "UpdateWhereOrAllOption";

    private static readonly Nil InitToken;

    private static NodeFactory factory;

    private const long uniqueKey = 639276723623910698L;

    static TdUpdateWhereOrAllOption()
    {
        InitToken = TdLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(UpdateWhereOrAll whereOrAll)
    {
        // The choice is tested through its Value; a null Value throws, so the default branch in
        // the calling constructor initializers is never taken.
        var errorMessage = whereOrAll.Value is null ? nameof(WhereOrAll) : null;

        if (errorMessage != null)
        {
            throw new ArgumentNullException(errorMessage, $"{nameof(TdUpdateWhereOrAllOption)} must not contain null members.");
        }

        return true;
    }

    [ExcludeFromCodeCoverage]
    internal TdUpdateWhereOrAllOption(UpdateWhereOrAll whereOrAll) : this(MemberValidation(whereOrAll) ? whereOrAll : default, 0) { }

    [ExcludeFromCodeCoverage]
    internal TdUpdateWhereOrAllOption(UpdateWhereOrAll whereOrAll, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(whereOrAll) ? whereOrAll : default) { }

    /// <summary>
    /// Stores the choice unchecked; the Serializer calls this with 0 and the choice returned by
    /// UpdateWhereOrAll.Read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdUpdateWhereOrAllOption(UpdateWhereOrAll whereOrAll, int __filler)
        : base(0)
    {
        _ = InitToken;
        WhereOrAll = whereOrAll;
    }

    [ExcludeFromCodeCoverage]
    protected TdUpdateWhereOrAllOption(ref LocationInfo locationInfo, UpdateWhereOrAll whereOrAll)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        WhereOrAll = whereOrAll;
    }

    /// <summary>
    /// This and the following constructors leave WhereOrAll at its default value; NodeFactory uses
    /// the location-only and text forms for error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdUpdateWhereOrAllOption(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TdUpdateWhereOrAllOption(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TdUpdateWhereOrAllOption(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdUpdateWhereOrAllOption(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.UpdateWhereOrAllOption;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0)
        {
            // The choice fills slot 0 itself; any other index throws, matching SlotCount of 1.
            return WhereOrAll.Fill(ref slot);
        }

        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<TdUpdateWhereOrAllOption, Builder> Factory =>
        factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    public TdUpdateWhereOrAllOption Copy(UpdateWhereOrAll whereOrAll = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A choice with Kind 0 keeps this node's current WhereOrAll and any other kind replaces
        // it: Copy() reproduces the node, while Copy(c) with c.Kind of 1 uses c. TrackCopy then
        // links the copy to this node.
        var copy = TdEmit.Instance.CreateUpdateWhereOrAllOption(whereOrAll.Kind == 0 ? WhereOrAll : whereOrAll);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
        TdEmit.Instance.CreateUpdateWhereOrAllOption(ctx.Apply<SqlWhereClause, SqlKeyword>(WhereOrAll));

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<TdUpdateWhereOrAllOption, Builder>
    {
        protected override TdUpdateWhereOrAllOption CreateErrorNode(ref LocationInfo location) =>
            new TdUpdateWhereOrAllOption(ref location);

        protected override TdUpdateWhereOrAllOption CreateErrorNode(Sequence<PlainAtom> text) =>
            new TdUpdateWhereOrAllOption(text);

        public override Builder CreateBuilder(TdUpdateWhereOrAllOption node) =>
            new Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdUpdateWhereOrAllOption>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(TdUpdateWhereOrAllOption node, SerializerContext ctx)
        {
            // UpdateWhereOrAll.Read in CreateObject must consume exactly what Serialize writes
            // here.
            node.WhereOrAll.Serialize(ctx);
        }

        protected override TdUpdateWhereOrAllOption CreateObject(SerializerContext ctx) =>
            new TdUpdateWhereOrAllOption(UpdateWhereOrAll.Read(ctx), 0);
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdUpdateWhereOrAllOption>
    {
        /// <summary>
        /// Starts as the origin's choice, so the getter shows the current value before anything is
        /// set.
        /// </summary>
        private UpdateWhereOrAll whereOrAll;

        private ChoiceBuilder<SqlWhereClause, SqlKeyword> whereOrAllBuilder;

        public Builder(TdUpdateWhereOrAllOption origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                whereOrAll = origin.WhereOrAll;
            }
        }

        public override int TypeId => TdConstants.UpdateWhereOrAllOption;

        public ChoiceBuilder<SqlWhereClause, SqlKeyword> WhereOrAllBuilder =>
            whereOrAllBuilder ?? (whereOrAllBuilder = CreateChoiceBuilder<SqlWhereClause, SqlKeyword>(whereOrAll));

        public UpdateWhereOrAll WhereOrAll
        {
            get => whereOrAll;
            set
            {
                // A null Value is rejected only when there is no origin; a builder with an origin
                // accepts it.
                if (Origin is null && value.Value is null)
                {
                    throw new ArgumentNullException(nameof(value), "WhereOrAll value can't be null.");
                }

                whereOrAll = value;
                SetModified();
                // Dropping the nested builder makes BuildImpl use the value just assigned instead
                // of an older nested builder's result.
                whereOrAllBuilder = null;
            }
        }

        protected override TdUpdateWhereOrAllOption BuildImpl()
        {
            if (Origin is not null)
            {
                var origin = Origin;
                // When a nested builder exists, its result is also written back into whereOrAll,
                // so the builder's own state matches the built node.
                var builtWhereOrAll = whereOrAllBuilder is not null
                    ? whereOrAll = whereOrAllBuilder.Build()
                    : whereOrAll;
                return origin.Copy(builtWhereOrAll, CopyTrackerToken);
            }

            try
            {
                // Without an origin the emitter builds a fresh node, and an ArgumentNullException
                // it raises becomes a missing-member exception.
                var emit = TdEmit.Instance;
                var builtWhereOrAll = whereOrAllBuilder is not null
                    ? whereOrAll = whereOrAllBuilder.Build()
                    : whereOrAll;
                return emit.UpdateWhereOrAllOption(builtWhereOrAll);
            }
            catch (ArgumentNullException exception)
            {
                throw GetMissingMemberException(exception);
            }
        }
    }
}
