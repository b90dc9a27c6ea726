/*
 * Models one derived period column definition in a SQL syntax tree as an immutable node. Its
 * members are two required keywords, a required name, a required begin/end expression, an optional
 * keyword held as Aas, and an optional valid-or-transaction-time part. The internal constructors
 * check the required members and then chain to protected constructors that only assign fields;
 * other constructors build error nodes from a location or raw text. GetSlot, the Serializer and
 * the Builder all use the same six-member order (Period, For, PeriodName, BeginEndColumns, Aas,
 * ValidOrTransaction). Changes never mutate a node: Copy, Replace and Builder.BuildImpl produce a
 * new node through TdEmit.Instance.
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

public class TdDerivedPeriodColumn : Miberia.AnsiSql.AST.SqlTableElement
{
    public const string NodeName = "DerivedPeriodColumn";

    public readonly SqlKeyword Period;

    public readonly SqlKeyword For;

    public readonly SqlName PeriodName;

    public readonly SqlExpr BeginEndColumns;

    public readonly Option<SqlKeyword> Aas;

    public readonly Option<TdValidOrTransactionTime> ValidOrTransaction;

    /// <summary>
    /// Each constructor reads this field. Reading it forces the class's static field initializers,
    /// including the read of TdLanguageServices.InitToken, to run before any node exists.
    /// </summary>
    private static readonly Nil InitToken = TdLanguageServices.InitToken;

    /// <summary>
    /// The Factory getter creates this on its first read and returns the same instance after that.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Returned as the Serializer's Key to identify this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723624011228L;

    /// <summary>
    /// MemberValidation runs inside the chained call because arguments must be checked before
    /// this(...) executes. It returns true or throws, so the conditional always passes period
    /// through. The trailing 0 picks the overload that only assigns fields.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdDerivedPeriodColumn(SqlKeyword period, SqlKeyword @for, SqlName periodName, SqlExpr beginEndColumns, Option<SqlKeyword> aas, Option<TdValidOrTransactionTime> validOrTransaction)
        : this(MemberValidation(period, @for, periodName, beginEndColumns) ? period : null, @for, periodName, beginEndColumns, aas, validOrTransaction, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword period, SqlKeyword @for, SqlName periodName, SqlExpr beginEndColumns)
    {
        // Checks the members in order and reports only the first null one. If For and PeriodName
        // are both null, the name given is "For". Aas and ValidOrTransaction are Options and are
        // not checked.
        string text = ((period == null) ? "Period" : ((@for == null) ? "For" : ((periodName == null) ? "PeriodName" : ((beginEndColumns != null) ? null : "BeginEndColumns"))));
        if (text != null)
        {
            throw new ArgumentNullException(text, "TdDerivedPeriodColumn must not contain null members.");
        }
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected TdDerivedPeriodColumn(SqlKeyword period, SqlKeyword @for, SqlName periodName, SqlExpr beginEndColumns, Option<SqlKeyword> aas, Option<TdValidOrTransactionTime> validOrTransaction, int __filler)
        : base(0)
    {
        _ = InitToken;
        Period = period;
        For = @for;
        PeriodName = periodName;
        BeginEndColumns = beginEndColumns;
        Aas = aas;
        ValidOrTransaction = validOrTransaction;
    }

    [ExcludeFromCodeCoverage]
    internal TdDerivedPeriodColumn(SqlKeyword period, SqlKeyword @for, SqlName periodName, SqlExpr beginEndColumns, Option<SqlKeyword> aas, Option<TdValidOrTransactionTime> validOrTransaction, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(period, @for, periodName, beginEndColumns) ? period : null, @for, periodName, beginEndColumns, aas, validOrTransaction)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdDerivedPeriodColumn(ref LocationInfo locationInfo, SqlKeyword period, SqlKeyword @for, SqlName periodName, SqlExpr beginEndColumns, Option<SqlKeyword> aas, Option<TdValidOrTransactionTime> validOrTransaction)
        : base(ref locationInfo, isError: false)
    {
        _ = InitToken;
        Period = period;
        For = @for;
        PeriodName = periodName;
        BeginEndColumns = beginEndColumns;
        Aas = aas;
        ValidOrTransaction = validOrTransaction;
    }

    [ExcludeFromCodeCoverage]
    protected TdDerivedPeriodColumn(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TdDerivedPeriodColumn(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TdDerivedPeriodColumn(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdDerivedPeriodColumn(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.DerivedPeriodColumn;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        return index switch
        {
            0 => slot.Fill(Period), 
            1 => slot.Fill(For), 
            2 => slot.Fill(PeriodName), 
            3 => slot.Fill(BeginEndColumns), 
            4 => Aas.Fill(ref slot), 
            5 => ValidOrTransaction.Fill(ref slot), 
            _ => throw new ArgumentException("Index out of bounds"), 
        };
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 6;

    [ExcludeFromCodeCoverage]
    public static Factory<TdDerivedPeriodColumn, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Period and For are always kept from this node. A null argument keeps the current value. For
    /// aas, true sets Keyword.Aas, false clears it, and null keeps Aas. Because validOrTransaction
    /// is a nullable Option, passing Option.Empty clears it while null keeps it. TrackCopy then
    /// links the copy to the optional tracker token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdDerivedPeriodColumn Copy(SqlName periodName = null, SqlExpr beginEndColumns = null, bool? aas = null, Option<TdValidOrTransactionTime>? validOrTransaction = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        TdDerivedPeriodColumn tdDerivedPeriodColumn = TdEmit.Instance.CreateDerivedPeriodColumn(Period, For, periodName ?? PeriodName, beginEndColumns ?? BeginEndColumns, aas.HasValue ? (aas.Value ? ((Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Aas) : Option.Empty) : Aas, validOrTransaction ?? ValidOrTransaction);
        TrackCopy(tdDerivedPeriodColumn, trackerTokenSource);
        return tdDerivedPeriodColumn;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Passes all six members, including the keywords, through the replacer and rebuilds the
        // node from the results.
        return TdEmit.Instance.CreateDerivedPeriodColumn(ctx.Apply(Period), ctx.Apply(For), ctx.Apply(PeriodName), ctx.Apply(BeginEndColumns), ctx.Apply(Aas), ctx.Apply(ValidOrTransaction));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdDerivedPeriodColumn, Builder>
    {
        protected override TdDerivedPeriodColumn CreateErrorNode(ref LocationInfo location)
        {
            return new TdDerivedPeriodColumn(ref location);
        }

        protected override TdDerivedPeriodColumn CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdDerivedPeriodColumn(text);
        }

        public override Builder CreateBuilder(TdDerivedPeriodColumn node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdDerivedPeriodColumn>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order must match the read order in CreateObject, or members would be read into
        /// the wrong positions.
        /// </summary>
        protected override void WriteChildren(TdDerivedPeriodColumn node, SerializerContext ctx)
        {
            ctx.Write(node.Period);
            ctx.Write(node.For);
            ctx.Write(node.PeriodName);
            ctx.Write(node.BeginEndColumns);
            node.Aas.Serialize(ctx);
            node.ValidOrTransaction.Serialize(ctx);
        }

        protected override TdDerivedPeriodColumn CreateObject(SerializerContext ctx)
        {
            // Uses the unvalidated constructor, so deserialized data is not checked for null
            // required members.
            return new TdDerivedPeriodColumn((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlExpr)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<TdValidOrTransactionTime>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdDerivedPeriodColumn>
    {
        /// <summary>
        /// The Builder has no fields for Period and For. When building from an origin, BuildImpl
        /// goes through Copy, which keeps those keywords from the origin.
        /// </summary>
        private BaseBuilder.Member<SqlName> periodName;

        private BaseBuilder.Member<SqlExpr> beginEndColumns;

        private bool? aas;

        private BaseBuilder.Member<TdValidOrTransactionTime> validOrTransaction;

        public Builder(TdDerivedPeriodColumn origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                periodName.Value = origin.PeriodName;
                beginEndColumns.Value = origin.BeginEndColumns;
                // aas becomes true only when the origin has the keyword; otherwise it stays null.
                // In Copy, null keeps the origin's empty Aas, so the result is the same.
                if (origin.Aas.HasValue)
                {
                    aas = origin.Aas.HasValue;
                }
                if (origin.ValidOrTransaction.HasValue)
                {
                    validOrTransaction.Value = origin.ValidOrTransaction.Value;
                }
            }
        }

        public override int TypeId => TdConstants.DerivedPeriodColumn;

        public SqlName PeriodName
        {
            get
            {
                return periodName.Value;
            }
            set
            {
                // Required members reject null here. The ValidOrTransaction setter below accepts
                // null because that member is optional.
                periodName.SetValue(value ?? throw new ArgumentNullException("value", "PeriodName value can't be null."), this);
            }
        }

        public TBuilder GetPeriodNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref periodName);
        }

        public void SetPeriodNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
        {
            periodName.SetBuilder(builder, this);
        }

        public MemberProxy<SqlName> GetPeriodNameSlot()
        {
            return CreateMemberProxy(this, (Builder builder) => ref builder.periodName);
        }

        public SqlExpr BeginEndColumns
        {
            get
            {
                return beginEndColumns.Value;
            }
            set
            {
                beginEndColumns.SetValue(value ?? throw new ArgumentNullException("value", "BeginEndColumns value can't be null."), this);
            }
        }

        public TBuilder GetBeginEndColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref beginEndColumns);
        }

        public void SetBeginEndColumnsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
        {
            beginEndColumns.SetBuilder(builder, this);
        }

        public MemberProxy<SqlExpr> GetBeginEndColumnsSlot()
        {
            return CreateMemberProxy(this, (Builder builder) => ref builder.beginEndColumns);
        }

        public bool? Aas
        {
            get
            {
                return aas;
            }
            set
            {
                // aas is a plain nullable bool, not a tracked Member, so the builder must be
                // marked modified by hand.
                aas = value;
                SetModified();
            }
        }

        public TdValidOrTransactionTime ValidOrTransaction
        {
            get
            {
                return validOrTransaction.Value;
            }
            set
            {
                validOrTransaction.SetValue(value, this);
            }
        }

        public TBuilder GetValidOrTransactionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdValidOrTransactionTime where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref validOrTransaction);
        }

        public void SetValidOrTransactionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdValidOrTransactionTime
        {
            validOrTransaction.SetBuilder(builder, this);
        }

        public MemberProxy<TdValidOrTransactionTime> GetValidOrTransactionSlot()
        {
            return CreateMemberProxy(this, (Builder builder) => ref builder.validOrTransaction);
        }

        protected override TdDerivedPeriodColumn BuildImpl()
        {
            if (base.Origin != null)
            {
                // ValidOrTransaction is always wrapped in an Option here. Its nested builder's
                // result takes precedence over the stored value.
                return base.Origin.Copy(periodName.GetValue(), beginEndColumns.GetValue(), aas, Option.New(validOrTransaction.Builder?.Build() ?? validOrTransaction.Value), base.CopyTrackerToken);
            }
            try
            {
                // Without an origin, a required member that was never set can cause an
                // ArgumentNullException. The catch turns that into the builder's missing-member
                // exception.
                return TdEmit.Instance.DerivedPeriodColumn(periodName.GetValue(), beginEndColumns.GetValue(), aas, validOrTransaction.Builder?.Build() ?? validOrTransaction.Value, base.Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
