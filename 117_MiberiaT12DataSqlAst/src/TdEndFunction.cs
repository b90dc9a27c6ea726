/*
 * Defines the syntax-tree node for an END call, that is the END keyword, a parenthesised period
 * expression and an optional trailing IS function. Nodes are immutable. The internal constructors
 * reject null required members, while the protected ones assign without checks and also produce
 * error nodes. The five children are exposed in source order through GetSlot, written and read in
 * that same order by the serializer, and rebuilt in that order by Replace. The nested Builder can
 * change only the period expression and the IS function, and it produces a node either by copying
 * its origin or through TdEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast;

public class TdEndFunction : SqlExpr, IT12DataAst
{
    public readonly SqlKeyword End_;
    public readonly SqlPunctuator Lpar;
    public readonly SqlExpr PeriodExpression;
    public readonly SqlPunctuator Rpar;
    public readonly Option<TdEndIsFunction> IsFunction;

    public const string NodeName = "EndFunction";

    private static readonly Nil InitToken;
    private static NodeFactory factory;
    private const long uniqueKey = 639276723624027982L;

    static TdEndFunction()
    {
        // Reading TdLanguageServices.InitToken here makes that type initialise before the first
        // node of this type exists, and each instance constructor touches InitToken so the static
        // constructor has run by then.
        InitToken = TdLanguageServices.InitToken;
    }

    protected override Precedence Precedence => Precedence.Primary;

    [ExcludeFromCodeCoverage]
    internal TdEndFunction(SqlKeyword end_, SqlPunctuator lpar, SqlExpr periodExpression, SqlPunctuator rpar, Option<TdEndIsFunction> isFunction)
        : this(MemberValidation(end_, lpar, periodExpression, rpar) ? end_ : null, lpar, periodExpression, rpar, isFunction, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword end_, SqlPunctuator lpar, SqlExpr periodExpression, SqlPunctuator rpar)
    {
        // The members are checked in declaration order, so only the first null one is named; for
        // example, if both Lpar and Rpar are null, "Lpar" is reported.
        string missing = end_ is null ? "End_"
            : lpar is null ? "Lpar"
            : periodExpression is null ? "PeriodExpression"
            : rpar is null ? "Rpar"
            : null;
        if (missing != null)
        {
            throw new ArgumentNullException(missing, "TdEndFunction must not contain null members.");
        }
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected TdEndFunction(SqlKeyword end_, SqlPunctuator lpar, SqlExpr periodExpression, SqlPunctuator rpar, Option<TdEndIsFunction> isFunction, int __filler)
        : base(0)
    {
        _ = InitToken;
        End_ = end_;
        Lpar = lpar;
        PeriodExpression = periodExpression;
        Rpar = rpar;
        IsFunction = isFunction;
    }

    [ExcludeFromCodeCoverage]
    internal TdEndFunction(SqlKeyword end_, SqlPunctuator lpar, SqlExpr periodExpression, SqlPunctuator rpar, Option<TdEndIsFunction> isFunction, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(end_, lpar, periodExpression, rpar) ? end_ : null, lpar, periodExpression, rpar, isFunction)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdEndFunction(ref LocationInfo locationInfo, SqlKeyword end_, SqlPunctuator lpar, SqlExpr periodExpression, SqlPunctuator rpar, Option<TdEndIsFunction> isFunction)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        End_ = end_;
        Lpar = lpar;
        PeriodExpression = periodExpression;
        Rpar = rpar;
        IsFunction = isFunction;
    }

    [ExcludeFromCodeCoverage]
    protected TdEndFunction(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TdEndFunction(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TdEndFunction(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdEndFunction(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.EndFunction;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return slot.Fill((Atom)End_);
            case 1:
                return slot.Fill((Atom)Lpar);
            case 2:
                return slot.Fill((ICompound)PeriodExpression);
            case 3:
                return slot.Fill((Atom)Rpar);
            case 4:
                return IsFunction.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 5;

    /// <summary>
    /// The factory is created on first access and cached in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdEndFunction, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Only the period expression and the IS function can be replaced, and the keyword and
    /// parentheses are always reused. A null argument keeps the current value, so this method
    /// cannot clear PeriodExpression, and for isFunction any non-null Option replaces the existing
    /// one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdEndFunction Copy(SqlExpr periodExpression = null, Option<TdEndIsFunction>? isFunction = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        TdEndFunction copy = TdEmit.Instance.CreateEndFunction(End_, Lpar, periodExpression ?? PeriodExpression, Rpar, isFunction ?? IsFunction);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Unlike Copy, Replace runs every child through the context, including the keyword and
        // punctuation tokens.
        return TdEmit.Instance.CreateEndFunction(
            ctx.Apply<SqlKeyword>(End_),
            ctx.Apply<SqlPunctuator>(Lpar),
            ctx.Apply<SqlExpr>(PeriodExpression),
            ctx.Apply<SqlPunctuator>(Rpar),
            ctx.Apply<TdEndIsFunction>(IsFunction));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdEndFunction, Builder>
    {
        protected override TdEndFunction CreateErrorNode(ref LocationInfo location)
        {
            return new TdEndFunction(ref location);
        }

        protected override TdEndFunction CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdEndFunction(text);
        }

        public override Builder CreateBuilder(TdEndFunction node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdEndFunction>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The children are written in slot order, and CreateObject must read them back in exactly
        /// this order: keyword, left parenthesis, expression, right parenthesis, optional IS
        /// function.
        /// </summary>
        protected override void WriteChildren(TdEndFunction node, SerializerContext ctx)
        {
            ctx.Write<SqlKeyword>(node.End_);
            ctx.Write<SqlPunctuator>(node.Lpar);
            ctx.Write<SqlExpr>(node.PeriodExpression);
            ctx.Write<SqlPunctuator>(node.Rpar);
            node.IsFunction.Serialize(ctx);
        }

        protected override TdEndFunction CreateObject(SerializerContext ctx)
        {
            // The trailing 0 picks the unchecked constructor, so deserialised members are not
            // validated again.
            return new TdEndFunction(
                (SqlKeyword)ctx.Read(),
                (SqlPunctuator)ctx.Read(),
                (SqlExpr)ctx.Read(),
                (SqlPunctuator)ctx.Read(),
                Option<TdEndIsFunction>.Read(ctx),
                0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdEndFunction>
    {
        private BaseBuilder.Member<SqlExpr> periodExpression;
        private BaseBuilder.Member<TdEndIsFunction> isFunction;

        /// <summary>
        /// When an origin is given, its expression and IS function are loaded; isFunction stays
        /// unset if the origin has none.
        /// </summary>
        public Builder(TdEndFunction origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                periodExpression.Value = origin.PeriodExpression;
                if (origin.IsFunction.HasValue)
                {
                    isFunction.Value = origin.IsFunction.Value;
                }
            }
        }

        public override int TypeId => TdConstants.EndFunction;

        public SqlExpr PeriodExpression
        {
            get => periodExpression.Value;
            // PeriodExpression is required and rejects null, whereas the IsFunction setter accepts
            // null.
            set => periodExpression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PeriodExpression value can't be null."), this);
        }

        public TBuilder GetPeriodExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // This returns a nested builder bound to the periodExpression member and creates it
            // through the supplied factory.
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref periodExpression);
        }

        public void SetPeriodExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
        {
            periodExpression.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
        }

        public MemberProxy<SqlExpr> GetPeriodExpressionSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.periodExpression);
        }

        public TdEndIsFunction IsFunction
        {
            get => isFunction.Value;
            set => isFunction.SetValue(value, this);
        }

        public TBuilder GetIsFunctionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdEndIsFunction
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdEndIsFunction, TNode, TBuilder>(factory, ref isFunction);
        }

        public void SetIsFunctionBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdEndIsFunction
        {
            isFunction.SetBuilder((IAstBuilder<TdEndIsFunction>)builder, this);
        }

        public MemberProxy<TdEndIsFunction> GetIsFunctionSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, TdEndIsFunction>(this, builder => ref builder.isFunction);
        }

        protected override TdEndFunction BuildImpl()
        {
            // With an origin, the node is rebuilt through Copy. A nested IS-function builder, when
            // set, takes precedence over the stored value. Because an Option is always passed,
            // Copy takes the builder's IS function instead of keeping the origin's.
            if (Origin is not null)
            {
                return Origin.Copy(
                    periodExpression.GetValue(),
                    Option.New<TdEndIsFunction>(((IBuilder<TdEndIsFunction>)isFunction.Builder)?.Build() ?? isFunction.Value),
                    CopyTrackerToken);
            }
            // Without an origin, the node is built from scratch with the builder's comments. An
            // ArgumentNullException, for example from a PeriodExpression that was never set, is
            // turned into a missing-member exception.
            try
            {
                return TdEmit.Instance.EndFunction(
                    periodExpression.GetValue(),
                    ((IBuilder<TdEndIsFunction>)isFunction.Builder)?.Build() ?? isFunction.Value,
                    Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
