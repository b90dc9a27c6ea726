/*
 * Holds one cursor declaration node of a syntax tree with eight ordered children. Six of them are
 * passed to the base class, and this class stores two more: an optional as-or-is keyword and an
 * optional expression. GetSlot, Replace, Copy, the Builder and both halves of the Serializer all
 * use the same child order: declare, name, properties, for, as-or-is, set-query-or-name,
 * expression, updatability. Adding or moving a child therefore means changing all of them
 * together. The node's own fields are readonly, so changes go through Copy, Replace or the nested
 * Builder, which keeps mutable state and builds either by copying its origin node or by calling
 * HvEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast;

public class HvCursorDeclare : SqlCursorDeclare
{
    public const string NodeName = "CursorDeclare";

    /// <summary>
    /// Every constructor reads this field, so the type's static initializer, and with it the read
    /// of HvLanguageServices.InitToken, has run before any node of this type exists.
    /// </summary>
    static readonly Nil
        InitToken = HvLanguageServices.InitToken;

    /// <summary>
    /// Used only as the Serializer's Key.
    /// </summary>
    private const long uniqueKey = 639276723729461095;

    /// <summary>
    /// Slot 4, right after the base class's For keyword and before SetQueryOrName.
    /// </summary>
    [AfterAttribute("For")] public readonly Option<SqlAsIsKeyword> AsOrIs;

    /// <summary>
    /// Slot 6, right after SetQueryOrName and before UpdatabilityClause.
    /// </summary>
    [AfterAttribute("SetQueryOrName")] public readonly Option<SqlExpr> Expr;

    /// <summary>
    /// Always returns true when it returns at all, so the caller's ternary always picks declare. It
    /// is a way to run the null check inside a this(...) initializer, before the base constructor
    /// sees the name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlName cursorName)
    {
        if (cursorName == null)
        {
            throw new ArgumentNullException(nameof(CursorName),
                $"{nameof(HvCursorDeclare)} must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Validates the name, then passes 0 as the filler. The extra int is the only thing that tells
    /// the protected overload apart from this one, whose parameter list is otherwise identical.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal HvCursorDeclare(Option<SqlKeyword> declare, SqlName cursorName, Option<SqlCursorProperties> cursorProperties, Option<SqlKeyword> @for, Option<SqlAsIsKeyword> asOrIs, Option<SqlCursorSetQueryOrName> setQueryOrName, Option<SqlExpr> expr, Option<SqlUpdatabilityClause> updatabilityClause) : this(MemberValidation(cursorName) ? declare : default, cursorName, cursorProperties, @for, asOrIs, setQueryOrName, expr, updatabilityClause, 0) { }

    /// <summary>
    /// Same check as the overload above, but forwards the location. Here the protected overload
    /// differs by taking the ref parameter first, so no filler is needed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal HvCursorDeclare(Option<SqlKeyword> declare, SqlName cursorName, Option<SqlCursorProperties> cursorProperties, Option<SqlKeyword> @for, Option<SqlAsIsKeyword> asOrIs, Option<SqlCursorSetQueryOrName> setQueryOrName, Option<SqlExpr> expr, Option<SqlUpdatabilityClause> updatabilityClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(cursorName) ? declare : default, cursorName, cursorProperties, @for, asOrIs, setQueryOrName, expr, updatabilityClause) { }

    /// <summary>
    /// Gives the base class its six children without asOrIs and expr, which are stored here. No
    /// null check runs on this path, so callers that come straight here must supply a name
    /// themselves.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected HvCursorDeclare
    (
        Option<SqlKeyword> declare,
        SqlName cursorName,
        Option<SqlCursorProperties> cursorProperties,
        Option<SqlKeyword> @for,
        Option<SqlAsIsKeyword> asOrIs,
        Option<SqlCursorSetQueryOrName> setQueryOrName,
        Option<SqlExpr> expr,
        Option<SqlUpdatabilityClause> updatabilityClause,
        int __filler
    ) : base(declare, cursorName, cursorProperties, @for, setQueryOrName, updatabilityClause, 0)
    {
        _ = InitToken;
        Expr = expr;
        AsOrIs = asOrIs;
    }

    [ExcludeFromCodeCoverage]
    protected HvCursorDeclare
    (
        ref LocationInfo locationInfo,
        Option<SqlKeyword> declare,
        SqlName cursorName,
        Option<SqlCursorProperties> cursorProperties,
        Option<SqlKeyword> @for,
        Option<SqlAsIsKeyword> asOrIs,
        Option<SqlCursorSetQueryOrName> setQueryOrName,
        Option<SqlExpr> expr,
        Option<SqlUpdatabilityClause> updatabilityClause
    ) : base(ref locationInfo, declare, cursorName, cursorProperties, @for, setQueryOrName, updatabilityClause)
    {
        _ = InitToken;
        Expr = expr;
        AsOrIs = asOrIs;
    }

    /// <summary>
    /// Builds a node from a location and an error flag only. Expr and AsOrIs stay at their default
    /// values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected HvCursorDeclare(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal HvCursorDeclare(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Always passes true as the error flag. The factory's CreateErrorNode uses this overload for
    /// location-based error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal HvCursorDeclare(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected HvCursorDeclare(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    #region PlainNode methods

    [ExcludeFromCodeCoverage]
    protected override int AstType => HvConstants.CursorDeclare;

    /// <summary>
    /// Maps a slot index from 0 to 7 onto the child order shared with SlotCount and the Serializer.
    /// Optional children fill the slot through their Option. CursorName is required, so it is given
    /// to slot.Fill directly. Any index outside 0 to 7 throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return Declare.Fill(ref slot);
            case 1:
                return slot.Fill(CursorName);
            case 2:
                return CursorProperties.Fill(ref slot);
            case 3:
                return For.Fill(ref slot);
            case 4:
                return AsOrIs.Fill(ref slot);
            case 5:
                return SetQueryOrName.Fill(ref slot);
            case 6:
                return Expr.Fill(ref slot);
            case 7:
                return UpdatabilityClause.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Must stay equal to the number of cases GetSlot answers.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 8;

    private static NodeFactory? factory;

    /// <summary>
    /// Created on first access and then reused. It shadows the base class's Factory so that it
    /// hands out this type's error nodes and Builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static new Factory<HvCursorDeclare, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Supplies error nodes from a location or from raw text, and a Builder seeded from an existing
    /// node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<HvCursorDeclare, Builder>
    {
        protected override HvCursorDeclare CreateErrorNode(ref LocationInfo location)
        {
            return new HvCursorDeclare(ref location);
        }

        protected override HvCursorDeclare CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new HvCursorDeclare(text);
        }

        public override Builder CreateBuilder(HvCursorDeclare node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    public new HvCursorDeclare Copy
    (
        bool? declare = null,
        SqlName? cursorName = null,
        Option<SqlCursorProperties>? cursorProperties = null,
        bool? @for = null,
        Option<SqlAsIsKeyword>? asOrIs = null,
        Option<SqlCursorSetQueryOrName>? setQueryOrName = null,
        Option<SqlExpr>? expr = null,
        Option<SqlUpdatabilityClause>? updatabilityClause = null,
        ICopyTrackerTokenSource? trackerTokenSource = null
    )
    {
        var result = HvEmit.Instance.CreateCursorDeclare
        (
            declare.HasValue ? declare.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Declare : Option.Empty : Declare,
            cursorName ?? CursorName,
            cursorProperties.HasValue ? cursorProperties.Value : CursorProperties,
            @for.HasValue ? @for.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.For : Option.Empty : For,
            asOrIs.HasValue ? asOrIs.Value : AsOrIs,
            setQueryOrName.HasValue ? setQueryOrName.Value : SetQueryOrName,
            expr.HasValue ? expr.Value : Expr,
            updatabilityClause.HasValue ? updatabilityClause.Value : UpdatabilityClause
        );
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Runs the replacer context over every child in slot order and rebuilds the node through
    /// HvEmit from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return HvEmit.Instance.CreateCursorDeclare
        (
            ctx.Apply<SqlKeyword>(Declare),
            ctx.Apply<SqlName>(CursorName),
            ctx.Apply<SqlCursorProperties>(CursorProperties),
            ctx.Apply<SqlKeyword>(For),
            ctx.Apply<SqlAsIsKeyword>(AsOrIs),
            ctx.Apply<SqlCursorSetQueryOrName>(SetQueryOrName),
            ctx.Apply<SqlExpr>(Expr),
            ctx.Apply<SqlUpdatabilityClause>(UpdatabilityClause)
        );
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => HvLanguageServices.Instance;

    /// <summary>
    /// Exported so that it can be picked up as an ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<HvCursorDeclare>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// CreateObject reads children back in exactly this order. The name is written as a plain
        /// object because it is never optional, while every other child is written as an Option.
        /// </summary>
        protected override void WriteChildren(HvCursorDeclare node, SerializerContext ctx)
        {
            node.Declare.Serialize(ctx);
            ctx.Write(node.CursorName);
            node.CursorProperties.Serialize(ctx);
            node.For.Serialize(ctx);
            node.AsOrIs.Serialize(ctx);
            node.SetQueryOrName.Serialize(ctx);
            node.Expr.Serialize(ctx);
            node.UpdatabilityClause.Serialize(ctx);
        }

        /// <summary>
        /// Reads in the same order that WriteChildren writes. It then calls the protected
        /// constructor through the 0 filler, so MemberValidation does not run on this path and the
        /// name is only cast.
        /// </summary>
        protected override HvCursorDeclare CreateObject(SerializerContext ctx)
        {
            return new HvCursorDeclare
                (
                    Option<SqlKeyword>.Read(ctx),
                    (SqlName) ctx.Read()!,
                    Option<SqlCursorProperties>.Read(ctx),
                    Option<SqlKeyword>.Read(ctx),
                    Option<SqlAsIsKeyword>.Read(ctx),
                    Option<SqlCursorSetQueryOrName>.Read(ctx),
                    Option<SqlExpr>.Read(ctx),
                    Option<SqlUpdatabilityClause>.Read(ctx),
                    0
                )
                ;
        }
    }
    #endregion

    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<HvCursorDeclare>
    {
        /// <summary>
        /// Null means no keyword, and true means the DECLARE keyword is present. Seeding from an
        /// origin never yields false.
        /// </summary>
        bool? declare;
        /// <summary>
        /// Each Member field holds either a finished child or a sub-builder. At build time a
        /// sub-builder that produces a value wins over the stored value.
        /// </summary>
        Member<SqlName> cursorName;
        Member<SqlCursorProperties> cursorProperties;
        bool? @for;
        /// <summary>
        /// A plain node rather than a Member, so it can't take a sub-builder. It stays null when
        /// the origin has no as-or-is keyword.
        /// </summary>
        SqlAsIsKeyword asOrIs;
        Member<SqlCursorSetQueryOrName> setQueryOrName;
        Member<SqlExpr> expr;
        Member<SqlUpdatabilityClause> updatabilityClause;

        /// <summary>
        /// Copies each present child of origin into the matching field. Absent optional children
        /// leave their fields at default, and a null origin leaves the builder empty.
        /// </summary>
        public Builder(HvCursorDeclare origin = null) : base(origin)
        {
            if (!ReferenceEquals(origin, null))
            {
                declare = origin.Declare.HasValue ? true : new bool?();
                cursorName.Value = origin.CursorName;
                if (origin.CursorProperties.HasValue)
                {
                    cursorProperties.Value = origin.CursorProperties.Value;
                }

                @for = origin.For.HasValue ? true : new bool?();
                if (origin.AsOrIs.HasValue)
                {
                    asOrIs = origin.AsOrIs.Value;
                }

                if (origin.SetQueryOrName.HasValue)
                {
                    setQueryOrName.Value = origin.SetQueryOrName.Value;
                }

                if (origin.Expr.HasValue)
                {
                    expr.Value = origin.Expr.Value;
                }

                if (origin.UpdatabilityClause.HasValue)
                {
                    updatabilityClause.Value = origin.UpdatabilityClause.Value;
                }
            }
        }

        public override int TypeId => HvConstants.CursorDeclare;

        /// <summary>
        /// Setting false removes the keyword from an origin-based build. Setting null there keeps
        /// whatever the origin had, because Copy treats null as "unchanged".
        /// </summary>
        public bool? Declare
        {
            get => declare;
            set
            {
                declare = value;
                SetModified();
            }
        }

        /// <summary>
        /// Rejects null with ArgumentNullException. This is the only child setter here that does
        /// so; the other setters accept null.
        /// </summary>
        public SqlName CursorName
        {
            get => cursorName.Value;
            set => cursorName.SetValue(
                value ?? throw (new ArgumentNullException(nameof(value), "CursorName value can't be null.")), this);
        }

        public TBuilder GetCursorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref cursorName);
        }

        public void SetCursorNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
        {
            cursorName.SetBuilder((IAstBuilder<SqlName>)builder, this);
        }

        /// <summary>
        /// The proxy reaches the cursorName field by reference, so writes through it change this
        /// builder's own state.
        /// </summary>
        public MemberProxy<SqlName> GetCursorNameSlot()
        {
            return CreateMemberProxy<Builder, SqlName>(this, b => ref b.cursorName);
        }

        public SqlCursorProperties CursorProperties
        {
            get => cursorProperties.Value;
            set => cursorProperties.SetValue(value, this);
        }

        public TBuilder GetCursorPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlCursorProperties
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref cursorProperties);
        }

        public SqlCursorProperties.Builder GetCursorPropertiesBuilder()
        {
            return GetCursorPropertiesBuilder(SqlCursorProperties.Factory);
        }

        public void SetCursorPropertiesBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlCursorProperties
        {
            cursorProperties.SetBuilder((IAstBuilder<SqlCursorProperties>)builder, this);
        }

        public MemberProxy<SqlCursorProperties> GetCursorPropertiesSlot()
        {
            return CreateMemberProxy<Builder, SqlCursorProperties>(this, b => ref b.cursorProperties);
        }

        /// <summary>
        /// Behaves like Declare: with an origin, null keeps the origin's FOR keyword and false
        /// removes it.
        /// </summary>
        public bool? For
        {
            get => @for;
            set
            {
                @for = value;
                SetModified();
            }
        }

        /// <summary>
        /// Marks the builder modified directly, because this child has no Member wrapper to do so.
        /// </summary>
        public SqlAsIsKeyword AsOrIs
        {
            get => asOrIs;
            set
            {
                asOrIs = value;
                SetModified();
            }
        }

        public SqlCursorSetQueryOrName SetQueryOrName
        {
            get => setQueryOrName.Value;
            set => setQueryOrName.SetValue(value, this);
        }

        public TBuilder GetSetQueryOrNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlCursorSetQueryOrName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref setQueryOrName);
        }

        public SqlCursorSetQueryOrName.Builder GetSetQueryOrNameBuilder()
        {
            return GetSetQueryOrNameBuilder(SqlCursorSetQueryOrName.Factory);
        }

        public void SetSetQueryOrNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlCursorSetQueryOrName
        {
            setQueryOrName.SetBuilder((IAstBuilder<SqlCursorSetQueryOrName>)builder, this);
        }

        public MemberProxy<SqlCursorSetQueryOrName> GetSetQueryOrNameSlot()
        {
            return CreateMemberProxy<Builder, SqlCursorSetQueryOrName>(this, b => ref b.setQueryOrName);
        }

        public SqlExpr Expr
        {
            get => expr.Value;
            set => expr.SetValue(value, this);
        }

        public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref expr);
        }

        public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
        {
            expr.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
        }

        public MemberProxy<SqlExpr> GetExprSlot()
        {
            return CreateMemberProxy<Builder, SqlExpr>(this, b => ref b.expr);
        }

        public SqlUpdatabilityClause UpdatabilityClause
        {
            get => updatabilityClause.Value;
            set => updatabilityClause.SetValue(value, this);
        }

        public TBuilder GetUpdatabilityClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlUpdatabilityClause
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref updatabilityClause);
        }

        public SqlUpdatabilityClause.Builder GetUpdatabilityClauseBuilder()
        {
            return GetUpdatabilityClauseBuilder(SqlUpdatabilityClause.Factory);
        }

        public void SetUpdatabilityClauseBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlUpdatabilityClause
        {
            updatabilityClause.SetBuilder((IAstBuilder<SqlUpdatabilityClause>)builder, this);
        }

        public MemberProxy<SqlUpdatabilityClause> GetUpdatabilityClauseSlot()
        {
            return CreateMemberProxy<Builder, SqlUpdatabilityClause>(this, b => ref b.updatabilityClause);
        }

        /// <summary>
        /// With an origin, the build goes through Origin.Copy with the copy-tracker token. Each
        /// optional child is wrapped by Option.New from its sub-builder's result, or from its
        /// stored value when there is no sub-builder or it builds null. Without an origin, HvEmit
        /// builds the node from the raw values, with the name passed first and the builder's
        /// comments passed last.
        /// </summary>
        protected override HvCursorDeclare BuildImpl()
        {
            if (Origin != null)
            {
                return Origin.Copy(declare, cursorName.GetValue(),
                    Option.New(cursorProperties.Builder?.Build() ?? cursorProperties.Value), @for, asOrIs,
                    Option.New(setQueryOrName.Builder?.Build() ?? setQueryOrName.Value),
                    Option.New(expr.Builder?.Build() ?? expr.Value),
                    Option.New(updatabilityClause.Builder?.Build() ?? updatabilityClause.Value), CopyTrackerToken);
            }

            try
            {
                return HvEmit.Instance.CursorDeclare
                (
                    cursorName.GetValue(),
                    declare,
                    cursorProperties.Builder?.Build() ?? cursorProperties.Value,
                    @for,
                    asOrIs,
                    setQueryOrName.Builder?.Build() ?? setQueryOrName.Value,
                    expr.Builder?.Build() ?? expr.Value,
                    updatabilityClause.Builder?.Build() ?? updatabilityClause.Value,
                    Comments
                );
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
