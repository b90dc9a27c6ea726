/*
 * Defines syntax-tree nodes for two T-SQL option clauses: AUTO_CREATE_STATISTICS with an optional
 * INCREMENTAL part, and AUTOMATIC_TUNING with FORCE_LAST_GOOD_PLAN. Both classes follow the same
 * pattern. A node comes from a validating internal constructor, an error constructor, the
 * serializer's unvalidated constructor, or its nested Builder. The Builder either copies an origin
 * node with changed members or asks the TSqlEmit singleton for a new node. Children are exposed by
 * position through GetSlot and SlotCount, and the serializer writes and reads them in that same
 * order. Member fields are readonly, so Copy and Replace produce a new node through the emitter
 * instead of changing this one.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using SequenceType = Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom>;
using System.ComponentModel.Composition;
using System;
using static Zenletia.Common.AST.Compound;
using Miberia.AnsiSql.AST;


namespace Miberia.Transact.Sql.Ast;

/*
https://learn.microsoft.com/en-us/sql/t-sql/statements/alter-database-transact-sql-set-options#syntax
AUTO_CREATE_STATISTICS 
{ ON [ ( INCREMENTAL = { ON | OFF } ) ] | OFF }
*/
public class TSqlAutoCreateStatistics : TSqlCompound, ITSqlOptionSpec
{
    /// <summary>
    /// The leading keyword token, which Copy passes through unchanged.
    /// </summary>
    public readonly TSqlKeyword Auto_Create_Statistics;
    /// <summary>
    /// The ON or OFF token; Copy can swap it for a newly emitted token of another kind.
    /// </summary>
    public readonly SqlOnOffKeyword OnOff;
    /// <summary>
    /// The optional INCREMENTAL clause; GetSlot and the serializer delegate to the Option itself
    /// instead of handling the node directly.
    /// </summary>
    public readonly Option<TSqlIncrementalOnOff> Incremental;

    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so the null checks happen before
    /// any field is set. It throws on a null keyword or on/off token and otherwise returns true, so
    /// the ternary always passes the keyword through unchanged. Incremental is not checked because
    /// an empty Option is allowed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlAutoCreateStatistics(
        TSqlKeyword auto_Create_Statistics,
        SqlOnOffKeyword onOff,
        Option<TSqlIncrementalOnOff> incremental
    ) : this(
        MemberValidation(auto_Create_Statistics, onOff) ? auto_Create_Statistics : null!,
        onOff,
        incremental,
        0
    )
    { }

    /// <summary>
    /// Checks members in field order, so when several are null the first one decides the reported
    /// parameter name, which is the field name rather than the argument name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(
        TSqlKeyword auto_Create_Statistics,
        SqlOnOffKeyword onOff
    )
    {
        if (auto_Create_Statistics == null!)
            throw new ArgumentNullException(nameof(Auto_Create_Statistics), $"TSqlAutoCreateStatistics must not contain null members.");
        if (onOff == null!)
            throw new ArgumentNullException(nameof(OnOff), $"TSqlAutoCreateStatistics must not contain null members.");
        return true;
    }

    /// <summary>
    /// Skips validation; the extra int parameter only gives it a signature distinct from the
    /// internal overload. The serializer calls it with __filler: 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAutoCreateStatistics(
        TSqlKeyword auto_Create_Statistics,
        SqlOnOffKeyword onOff,
        Option<TSqlIncrementalOnOff> incremental,
        int __filler
    ) : base(0)
    {
        Auto_Create_Statistics = auto_Create_Statistics;
        OnOff = onOff;
        Incremental = incremental;
    }

    /// <summary>
    /// Same validation as the first constructor, but also records the source location. The node is
    /// marked as not in error by the overload it delegates to.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlAutoCreateStatistics(
        TSqlKeyword auto_Create_Statistics,
        SqlOnOffKeyword onOff,
        Option<TSqlIncrementalOnOff> incremental,
        ref LocationInfo locationInfo
    ) : this(
        ref locationInfo,
        MemberValidation(auto_Create_Statistics, onOff) ? auto_Create_Statistics : null!,
        onOff,
        incremental
    )
    { }

    /// <summary>
    /// Passes false as the error flag to the base, unlike the location-only error constructor
    /// below, which passes true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAutoCreateStatistics(
        ref LocationInfo locationInfo,
        TSqlKeyword auto_Create_Statistics,
        SqlOnOffKeyword onOff,
        Option<TSqlIncrementalOnOff> incremental
    ) : base(ref locationInfo, false)
    {
        Auto_Create_Statistics = auto_Create_Statistics;
        OnOff = onOff;
        Incremental = incremental;
    }

    /// <summary>
    /// Takes the error flag from the caller; members are left at their defaults whichever flag is
    /// passed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAutoCreateStatistics(
        ref LocationInfo locationInfo,
        bool isError
    ) : base(ref locationInfo, isError) { }

    /// <summary>
    /// Error node holding raw text and no children; NodeFactory.CreateErrorNode(text) uses it, and
    /// all three members stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlAutoCreateStatistics(
        SequenceType text
    ) : base(text) { }

    /// <summary>
    /// Error node with only a location; members stay null, so readers must check the error state
    /// before using them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlAutoCreateStatistics(
        ref LocationInfo locationInfo
    ) : base(ref locationInfo, true) { }

    /// <summary>
    /// Wraps a plain atom without setting any member.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAutoCreateStatistics(
        PlainAtom node
    ) : base(node) { }

    public const string NodeName = "AutoCreateStatistics";

    /// <summary>
    /// Returns the same id as Builder.TypeId, linking a node and its builder to one type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TSqlConstants.AutoCreateStatistics; } }

    /// <summary>
    /// Slot order follows the syntax: keyword, ON/OFF, INCREMENTAL. It must agree with SlotCount
    /// and with the serializer's write order. Example: index 1 fills the slot with OnOff, and index
    /// 3 throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        return index switch
        {
            0 => slot.Fill(Auto_Create_Statistics),
            1 => slot.Fill(OnOff),
            2 => Incremental.Fill(ref slot),
            _ => throw new ArgumentException("Index out of bounds"),
        };
    }

    /// <summary>
    /// Must equal the number of indexes handled by GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    /// <summary>
    /// Created on the first read of Factory and reused afterwards.
    /// </summary>
    static NodeFactory? factory;

    [ExcludeFromCodeCoverage]
    public static Factory<TSqlAutoCreateStatistics, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    /// <summary>
    /// Supplies error nodes and builders to the generic factory; CreateBuilder seeds the new
    /// builder from the given node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlAutoCreateStatistics, Builder>
    {
        protected override TSqlAutoCreateStatistics CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlAutoCreateStatistics(ref location);
        }

        protected override TSqlAutoCreateStatistics CreateErrorNode(SequenceType text)
        {
            return new TSqlAutoCreateStatistics(text);
        }

        public override Builder CreateBuilder(TSqlAutoCreateStatistics node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// A null argument keeps the current member. A supplied onOff makes a new on/off token through
    /// SqlEmit with empty comments. A supplied Option replaces Incremental, so an Option with no
    /// value drops the clause. Example: on AUTO_CREATE_STATISTICS ON (INCREMENTAL = ON),
    /// Copy(incremental: an empty Option) keeps ON and drops the INCREMENTAL part. TrackCopy then
    /// links the copy to this node through the token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlAutoCreateStatistics Copy(
        OnOffKeyword? onOff = default,
        Option<TSqlIncrementalOnOff>? incremental = default,
        ICopyTrackerTokenSource? trackerTokenSource = default
    )
    {
        var copy = TSqlEmit.Instance.CreateAutoCreateStatistics(
            Auto_Create_Statistics,
            onOff.HasValue ? SqlEmit.Instance.OnOffKeyword(onOff.Value, default(Comments)) : OnOff,
            incremental.HasValue ? incremental.Value : Incremental
        );
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Builds the result through the emitter from each child after ctx.Apply, in slot order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TSqlEmit.Instance.CreateAutoCreateStatistics(
            ctx.Apply(Auto_Create_Statistics),
            ctx.Apply(OnOff),
            ctx.Apply(Incremental)
        );
    }

    /// <summary>
    /// Exported to MEF as an ISerializerDelegate; Key tells this node type apart from the others in
    /// a serialized stream.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<TSqlAutoCreateStatistics>
    {
        public override long Key { get { return uniqueKey; } }

        /// <summary>
        /// The write order must match CreateObject's read order: keyword, on/off token, then the
        /// Option, which serializes itself and is read back by Option.Read.
        /// </summary>
        protected override void WriteChildren(TSqlAutoCreateStatistics node, SerializerContext ctx)
        {
            ctx.Write(node.Auto_Create_Statistics);
            ctx.Write(node.OnOff);
            node.Incremental.Serialize(ctx);
        }

        /// <summary>
        /// Reads the children in the order they were written and uses the unvalidated constructor.
        /// A child of the wrong type fails at its cast with InvalidCastException.
        /// </summary>
        protected override TSqlAutoCreateStatistics CreateObject(SerializerContext ctx)
        {
            return new TSqlAutoCreateStatistics(
                (TSqlKeyword)ctx.Read()!,
                (SqlOnOffKeyword)ctx.Read()!,
                Option<TSqlIncrementalOnOff>.Read(ctx),
                __filler: 0
            );
        }
    }

    /// <summary>
    /// Value returned as this serializer's Key.
    /// </summary>
    private const long uniqueKey = 639276723841929427;

    /// <summary>
    /// Mutable editor for the node that exposes only OnOff and Incremental. The leading keyword
    /// comes from the origin or from the emitter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlAutoCreateStatistics>
    {
        public Builder(
            TSqlAutoCreateStatistics? origin = null
        ) : base(origin)
        {
            if (origin is not null)
            {
                // Stores only the token's kind, cast to OnOffKeyword, so BuildImpl later recreates
                // the token instead of reusing the original.
                onOff = (OnOffKeyword)origin.OnOff.Kind;
                // Copied only when present; otherwise the member stays empty.
                if (origin.Incremental.HasValue)
                    incremental.Value = origin.Incremental.Value;
            }
        }

        public override int TypeId { get { return TSqlConstants.AutoCreateStatistics; } }

        /// <summary>
        /// Without an origin, this holds the enum default until OnOff is set.
        /// </summary>
        private OnOffKeyword onOff;
        /// <summary>
        /// Holds either a value or a nested builder; BuildImpl uses the builder's output when a
        /// builder is set.
        /// </summary>
        private Member<TSqlIncrementalOnOff?> incremental;

        public OnOffKeyword OnOff
        {
            get { return onOff; }
            // Calls SetModified on every assignment, even when the value is unchanged.
            set
            {
                onOff = value;
                SetModified();
            }
        }
        public TSqlIncrementalOnOff? Incremental
        {
            get { return incremental.Value; }
            set { incremental.SetValue(value, this); }
        }

        /// <summary>
        /// Returns a nested builder for the INCREMENTAL clause, passing the member by ref so
        /// GetBuilder can store the builder in it.
        /// </summary>
        public TBuilder GetIncrementalBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlIncrementalOnOff where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder<TSqlIncrementalOnOff, TNode, TBuilder>(factory, ref incremental);
        }

        public void SetIncrementalBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlIncrementalOnOff
        {
            incremental.SetBuilder(builder, this);
        }

        /// <summary>
        /// The static lambda returns a ref to the field, so the proxy reads and writes the member
        /// in place without capturing a builder instance.
        /// </summary>
        public MemberProxy<TSqlIncrementalOnOff?> GetIncrementalSlot()
        {
            return CreateMemberProxy(this, static (Builder builder) => ref builder.incremental);
        }

        /// <summary>
        /// With an origin, Copy produces the node. Because onOff is a plain enum here, it always
        /// converts to a nullable that has a value, so Copy always emits a new on/off token. A
        /// nested incremental builder, when present, is built and takes precedence over the stored
        /// value.
        /// </summary>
        protected override TSqlAutoCreateStatistics BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(
                    onOff,
                    Option.New<TSqlIncrementalOnOff>(incremental.Builder?.Build() ?? incremental.Value),
                    CopyTrackerToken
                );
            }
            else
            {
                // Without an origin, the emitter builds the node from scratch. An
                // ArgumentNullException it throws is rethrown as the exception from
                // GetMissingMemberException.
                try
                {
                    return TSqlEmit.Instance.AutoCreateStatistics(
                        onOff,
                        incremental.Builder?.Build() ?? incremental.Value,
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
}

/*
Web: https://learn.microsoft.com/en-us/sql/t-sql/statements/alter-database-scoped-configuration-transact-sql#force_last_good_plan----on--off-
Docs:
SET AUTOMATIC_TUNING (  
    FORCE_LAST_GOOD_PLAN = ON | OFF
  )  
*/
public class TSqlAutomaticTuning : TSqlCompound, ITSqlOptionSpec
{
    /// <summary>
    /// The keyword and punctuation tokens are passed through unchanged by Copy; only KeywordValue
    /// can differ in a copy.
    /// </summary>
    public readonly TSqlKeyword Automatic_Tuning;
    public readonly SqlPunctuator Lpar;
    public readonly TSqlKeyword Force_Last_Good_Plan;
    public readonly SqlOperator Equal;
    /// <summary>
    /// The value after the equals sign, held as a Choice between a plain keyword and an ON/OFF
    /// token.
    /// </summary>
    public readonly Choice<SqlKeyword, SqlOnOffKeyword> KeywordValue;
    public readonly SqlPunctuator Rpar;

    /// <summary>
    /// Validates all six members before delegating, with the same initializer pattern as the
    /// AutoCreateStatistics constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlAutomaticTuning(
        TSqlKeyword automatic_Tuning,
        SqlPunctuator lpar,
        TSqlKeyword force_Last_Good_Plan,
        SqlOperator equal,
        Choice<SqlKeyword, SqlOnOffKeyword> keywordValue,
        SqlPunctuator rpar
    ) : this(
        MemberValidation(automatic_Tuning, lpar, force_Last_Good_Plan, equal, keywordValue, rpar) ? automatic_Tuning : null!,
        lpar,
        force_Last_Good_Plan,
        equal,
        keywordValue,
        rpar,
        0
    )
    { }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(
        TSqlKeyword automatic_Tuning,
        SqlPunctuator lpar,
        TSqlKeyword force_Last_Good_Plan,
        SqlOperator equal,
        Choice<SqlKeyword, SqlOnOffKeyword> keywordValue,
        SqlPunctuator rpar
    )
    {
        if (automatic_Tuning == null!)
            throw new ArgumentNullException(nameof(Automatic_Tuning), $"TSqlAutomaticTuning must not contain null members.");
        if (lpar == null!)
            throw new ArgumentNullException(nameof(Lpar), $"TSqlAutomaticTuning must not contain null members.");
        if (force_Last_Good_Plan == null!)
            throw new ArgumentNullException(nameof(Force_Last_Good_Plan), $"TSqlAutomaticTuning must not contain null members.");
        if (equal == null!)
            throw new ArgumentNullException(nameof(Equal), $"TSqlAutomaticTuning must not contain null members.");
        // Only the Choice's contained Value is tested, so a Choice wrapping null is rejected.
        if (keywordValue.Value == null!)
            throw new ArgumentNullException(nameof(KeywordValue), $"TSqlAutomaticTuning must not contain null members.");
        if (rpar == null!)
            throw new ArgumentNullException(nameof(Rpar), $"TSqlAutomaticTuning must not contain null members.");
        return true;
    }

    /// <summary>
    /// Unvalidated overload used by the serializer, told apart by the unused int parameter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAutomaticTuning(
        TSqlKeyword automatic_Tuning,
        SqlPunctuator lpar,
        TSqlKeyword force_Last_Good_Plan,
        SqlOperator equal,
        Choice<SqlKeyword, SqlOnOffKeyword> keywordValue,
        SqlPunctuator rpar,
        int __filler
    ) : base(0)
    {
        Automatic_Tuning = automatic_Tuning;
        Lpar = lpar;
        Force_Last_Good_Plan = force_Last_Good_Plan;
        Equal = equal;
        KeywordValue = keywordValue;
        Rpar = rpar;
    }

    [ExcludeFromCodeCoverage]
    internal TSqlAutomaticTuning(
        TSqlKeyword automatic_Tuning,
        SqlPunctuator lpar,
        TSqlKeyword force_Last_Good_Plan,
        SqlOperator equal,
        Choice<SqlKeyword, SqlOnOffKeyword> keywordValue,
        SqlPunctuator rpar,
        ref LocationInfo locationInfo
    ) : this(
        ref locationInfo,
        MemberValidation(automatic_Tuning, lpar, force_Last_Good_Plan, equal, keywordValue, rpar) ? automatic_Tuning : null!,
        lpar,
        force_Last_Good_Plan,
        equal,
        keywordValue,
        rpar
    )
    { }

    /// <summary>
    /// Records the location and passes false as the error flag; the public-facing overload above
    /// validates first.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAutomaticTuning(
        ref LocationInfo locationInfo,
        TSqlKeyword automatic_Tuning,
        SqlPunctuator lpar,
        TSqlKeyword force_Last_Good_Plan,
        SqlOperator equal,
        Choice<SqlKeyword, SqlOnOffKeyword> keywordValue,
        SqlPunctuator rpar
    ) : base(ref locationInfo, false)
    {
        Automatic_Tuning = automatic_Tuning;
        Lpar = lpar;
        Force_Last_Good_Plan = force_Last_Good_Plan;
        Equal = equal;
        KeywordValue = keywordValue;
        Rpar = rpar;
    }

    /// <summary>
    /// Error-flag overload; none of the six members is assigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlAutomaticTuning(
        ref LocationInfo locationInfo,
        bool isError
    ) : base(ref locationInfo, isError) { }

    /// <summary>
    /// Error node holding raw text, used by NodeFactory; all members stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlAutomaticTuning(
        SequenceType text
    ) : base(text) { }

    /// <summary>
    /// Location-only error node with every member left null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlAutomaticTuning(
        ref LocationInfo locationInfo
    ) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected TSqlAutomaticTuning(
        PlainAtom node
    ) : base(node) { }

    public const string NodeName = "AutomaticTuning";

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TSqlConstants.AutomaticTuning; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slots follow the text order AUTOMATIC_TUNING ( FORCE_LAST_GOOD_PLAN = value ). Index 4
        // lets the Choice fill the slot itself; any index outside 0 to 5 throws.
        return index switch
        {
            0 => slot.Fill(Automatic_Tuning),
            1 => slot.Fill(Lpar),
            2 => slot.Fill(Force_Last_Good_Plan),
            3 => slot.Fill(Equal),
            4 => KeywordValue.Fill(ref slot),
            5 => slot.Fill(Rpar),
            _ => throw new ArgumentException("Index out of bounds"),
        };
    }

    /// <summary>
    /// Must equal the six indexes handled in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 6; } }

    /// <summary>
    /// Created on the first read of Factory and then reused.
    /// </summary>
    static NodeFactory? factory;

    [ExcludeFromCodeCoverage]
    public static Factory<TSqlAutomaticTuning, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlAutomaticTuning, Builder>
    {
        protected override TSqlAutomaticTuning CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlAutomaticTuning(ref location);
        }

        protected override TSqlAutomaticTuning CreateErrorNode(SequenceType text)
        {
            return new TSqlAutomaticTuning(text);
        }

        public override Builder CreateBuilder(TSqlAutomaticTuning node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// A Choice whose Kind equals the default counts as not supplied. So Copy() with no arguments
    /// keeps KeywordValue, and any Choice with a set Kind replaces it. The surrounding tokens are
    /// taken from this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlAutomaticTuning Copy(
        Choice<SqlKeyword, SqlOnOffKeyword> keywordValue = default,
        ICopyTrackerTokenSource? trackerTokenSource = default
    )
    {
        var copy = TSqlEmit.Instance.CreateAutomaticTuning(
            Automatic_Tuning,
            Lpar,
            Force_Last_Good_Plan,
            Equal,
            keywordValue.Kind == default ? KeywordValue : keywordValue,
            Rpar
        );
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Builds the result through the emitter from each of the six children after ctx.Apply, in slot
    /// order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TSqlEmit.Instance.CreateAutomaticTuning(
            ctx.Apply(Automatic_Tuning),
            ctx.Apply(Lpar),
            ctx.Apply(Force_Last_Good_Plan),
            ctx.Apply(Equal),
            ctx.Apply(KeywordValue),
            ctx.Apply(Rpar)
        );
    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<TSqlAutomaticTuning>
    {
        public override long Key { get { return uniqueKey; } }

        /// <summary>
        /// The write order must match the six reads in CreateObject. The Choice serializes itself
        /// and is read back by Choice.Read.
        /// </summary>
        protected override void WriteChildren(TSqlAutomaticTuning node, SerializerContext ctx)
        {
            ctx.Write(node.Automatic_Tuning);
            ctx.Write(node.Lpar);
            ctx.Write(node.Force_Last_Good_Plan);
            ctx.Write(node.Equal);
            node.KeywordValue.Serialize(ctx);
            ctx.Write(node.Rpar);
        }

        /// <summary>
        /// Reads the six members in the written order and uses the unvalidated constructor; a child
        /// of the wrong type fails at its cast.
        /// </summary>
        protected override TSqlAutomaticTuning CreateObject(SerializerContext ctx)
        {
            return new TSqlAutomaticTuning(
                (TSqlKeyword)ctx.Read()!,
                (SqlPunctuator)ctx.Read()!,
                (TSqlKeyword)ctx.Read()!,
                (SqlOperator)ctx.Read()!,
                Choice<SqlKeyword, SqlOnOffKeyword>.Read(ctx),
                (SqlPunctuator)ctx.Read()!,
                __filler: 0
            );
        }
    }

    private const long uniqueKey = 639276723841931226;

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlAutomaticTuning>
    {
        /// <summary>
        /// Copies only KeywordValue from the origin; the tokens around it come from the origin when
        /// Copy is called.
        /// </summary>
        public Builder(
            TSqlAutomaticTuning? origin = null
        ) : base(origin)
        {
            if (origin is not null)
            {
                keywordValue = origin.KeywordValue;
            }
        }

        public override int TypeId { get { return TSqlConstants.AutomaticTuning; } }

        private Choice<SqlKeyword, SqlOnOffKeyword> keywordValue;
        /// <summary>
        /// Created on demand from the current keywordValue. When present, its output replaces
        /// keywordValue at build time.
        /// </summary>
        private ChoiceBuilder<SqlKeyword, SqlOnOffKeyword>? keywordValueBuilder;
        public ChoiceBuilder<SqlKeyword, SqlOnOffKeyword> KeywordValueBuilder
        {
            get { return keywordValueBuilder ?? (keywordValueBuilder = CreateChoiceBuilder(keywordValue)); }
        }

        public Choice<SqlKeyword, SqlOnOffKeyword> KeywordValue
        {
            get { return keywordValue; }
            // A Choice with a null inner value is rejected only when there is no origin. Each
            // assignment discards the nested builder, so older builder content cannot overwrite
            // the new value at build time.
            set
            {
                if (Origin is null && value.Value is null)
                    throw new ArgumentNullException(nameof(value), "KeywordValue value can't be null.");
                keywordValue = value;
                SetModified();
                keywordValueBuilder = null;
            }
        }

        /// <summary>
        /// If a nested Choice builder exists, its result is built and written back into
        /// keywordValue before use, so the KeywordValue getter then returns what was built.
        /// </summary>
        protected override TSqlAutomaticTuning BuildImpl()
        {
            if (Origin is not null)
            {
                TSqlAutomaticTuning original = Origin;
                Choice<SqlKeyword, SqlOnOffKeyword> value_keywordValue = keywordValueBuilder is not null ? (keywordValue = keywordValueBuilder.Build()) : keywordValue;
                // The builder started from the origin's KeywordValue, so an untouched builder
                // yields a copy with the same value.
                return original.Copy(
                    value_keywordValue,
                    CopyTrackerToken
                );
            }
            else
            {
                // An ArgumentNullException from the emitter is rethrown as the exception produced
                // by GetMissingMemberException.
                try
                {
                    TSqlEmit emitter = TSqlEmit.Instance;
                    Choice<SqlKeyword, SqlOnOffKeyword> value_keywordValue = keywordValueBuilder is not null ? (keywordValue = keywordValueBuilder.Build()) : keywordValue;
                    return emitter.AutomaticTuning(
                        value_keywordValue,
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
}
