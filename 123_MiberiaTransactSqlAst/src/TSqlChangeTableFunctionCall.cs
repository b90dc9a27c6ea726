/*
 * Defines a syntax tree node for a CHANGETABLE table factor: a keyword, an opening parenthesis,
 * either changes-style or version-style arguments, a closing parenthesis, and table factor
 * options, which are handed to the base class. The internal constructors reject null members and
 * then delegate to protected constructors that only store fields; other constructors build error
 * nodes or nodes from raw text. GetSlot and SlotCount expose the five children in source order,
 * and the nested Serializer writes and reads them in that same order. Copy and Replace rebuild the
 * node through TSqlEmit.Instance, and the nested Builder gathers edits to Arguments and Options
 * before building.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlChangeTableFunctionCall : SqlTableFactor, ITSqlAst
    {
    public const string NodeName = "ChangeTableFunctionCall";

    /// <summary>
    /// The validation call sits inside the this(...) argument list, so it runs before any field is
    /// stored. MemberValidation either throws or returns true, so the conditional always forwards
    /// changetable; the trailing 0 selects the storing overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlChangeTableFunctionCall(
        TSqlKeyword changetable,
        SqlPunctuator lpar,
        Choice<TSqlChangeTableChangesArguments, TSqlChangeTableVersionArguments> arguments,
        SqlPunctuator rpar,
        Sequence<ISqlTableFactorOption> options
    ) : this(
        MemberValidation(changetable, lpar, arguments, rpar, options)
            ? changetable
            : null,
        lpar,
        arguments,
        rpar,
        options,
        0
    )
{}

[ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword changetable,
            SqlPunctuator lpar,
            Choice<TSqlChangeTableChangesArguments, TSqlChangeTableVersionArguments> arguments,
            SqlPunctuator rpar,
            Sequence<ISqlTableFactorOption> options)
        {
            // Checks members in declaration order and reports only the first null one; with both
            // lpar and rpar null, the exception names "Lpar". For arguments the wrapped Value is
            // tested, not the choice itself.
            var argumentName = changetable == null
                ? "Changetable"
                : lpar == null
                ? "Lpar"
                : arguments.Value == null
                ? "Arguments"
                : rpar == null
                ? "Rpar"
                : options == null
                ? "Options"
                : null;
            if (argumentName is not null)
            {
                throw new System.ArgumentNullException(argumentName, "TSqlChangeTableFunctionCall must not contain null members.");
            }
            return true;
        }

    /// <summary>
    /// The unused int parameter only gives this signature a shape distinct from the internal one,
    /// so callers such as the serializer can store members without validation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlChangeTableFunctionCall(
        TSqlKeyword changetable,
        SqlPunctuator lpar,
        Choice<TSqlChangeTableChangesArguments, TSqlChangeTableVersionArguments> arguments,
        SqlPunctuator rpar,
        Sequence<ISqlTableFactorOption> options,
        int __filler
    )
    : base(options, 0)
{
        _ = InitToken;
        this.Changetable = changetable;
        this.Lpar = lpar;
        this.Arguments = arguments;
        this.Rpar = rpar;
}

    /// <summary>
    /// Same validate-then-delegate pattern as the first constructor, with the source location
    /// passed on to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlChangeTableFunctionCall(
        TSqlKeyword changetable,
        SqlPunctuator lpar,
        Choice<TSqlChangeTableChangesArguments, TSqlChangeTableVersionArguments> arguments,
        SqlPunctuator rpar,
        Sequence<ISqlTableFactorOption> options,
        ref LocationInfo locationInfo
    ) : this(
        ref locationInfo,
        MemberValidation(changetable, lpar, arguments, rpar, options)
            ? changetable
            : null,
        lpar,
        arguments,
        rpar,
        options
    )
{}

    [ExcludeFromCodeCoverage]
    protected TSqlChangeTableFunctionCall(
        ref LocationInfo locationInfo,
        TSqlKeyword changetable,
        SqlPunctuator lpar,
        Choice<TSqlChangeTableChangesArguments, TSqlChangeTableVersionArguments> arguments,
        SqlPunctuator rpar,
        Sequence<ISqlTableFactorOption> options
    )
    : base(ref locationInfo, options)
{
        _ = InitToken;
        this.Changetable = changetable;
        this.Lpar = lpar;
        this.Arguments = arguments;
        this.Rpar = rpar;
}

    /// <summary>
    /// Builds a member-less node whose error state is decided by the caller's flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlChangeTableFunctionCall(
        ref LocationInfo locationInfo,
        bool isError
    )
    : base(ref locationInfo, isError)
{
        _ = InitToken;
}

    /// <summary>
    /// Wraps raw text in a node with no parsed members; the node factory uses it for error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlChangeTableFunctionCall(Sequence<PlainAtom> text)
    : base(text)
{
        _ = InitToken;
}

    /// <summary>
    /// Always passes true to the base, so the node is marked as an error at the given location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlChangeTableFunctionCall(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
{
        _ = InitToken;
}

    [ExcludeFromCodeCoverage]
    protected TSqlChangeTableFunctionCall(PlainAtom node)
    : base(node)
{
        _ = InitToken;
}

    static TSqlChangeTableFunctionCall()
{
        InitToken = TSqlLanguageServices.InitToken;
}

    [ExcludeFromCodeCoverage]
    protected override int AstType
        {
            get { return TSqlConstants.ChangeTableFunctionCall; }
        }

    /// <summary>
    /// Indexes 0 to 4 follow source order. Arguments and Options are containers, so they fill the
    /// slot themselves instead of being passed to slot.Fill. Any other index throws, which keeps
    /// this consistent with SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Changetable);
case 1: return slot.Fill(Lpar);
case 2: return Arguments.Fill(ref slot);
case 3: return slot.Fill(Rpar);
case 4: return Options.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

    /// <summary>
    /// Must stay equal to the number of cases handled in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
        {
            get { return 5; }
        }

    /// <summary>
    /// The First and After attributes chain the members in source order: keyword, opening
    /// parenthesis, arguments, closing parenthesis.
    /// </summary>
    [Compound.First]
    public readonly TSqlKeyword Changetable;
[Compound.After("Changetable")]
public readonly SqlPunctuator Lpar;
[Compound.After("Lpar")]
public readonly Choice<TSqlChangeTableChangesArguments, TSqlChangeTableVersionArguments> Arguments;
[Compound.After("Arguments")]
public readonly SqlPunctuator Rpar;

    private static readonly Nil InitToken;

    /// <summary>
    /// Stays null until the Factory property first reads it.
    /// </summary>
    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    public static Factory<TSqlChangeTableFunctionCall, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlChangeTableFunctionCall, Builder>
        {
            protected override TSqlChangeTableFunctionCall CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlChangeTableFunctionCall(ref location);
            }

            protected override TSqlChangeTableFunctionCall CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlChangeTableFunctionCall(text);
            }

            public override Builder CreateBuilder(TSqlChangeTableFunctionCall node)
            {
                return new Builder(node);
            }
        }

    /// <summary>
    /// Passes a default choice, whose Kind is None, so Copy keeps the current Arguments and
    /// replaces only the options.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
    {
        var options_ = options;
        var trackerTokenSource_ = trackerTokenSource;
        Choice<TSqlChangeTableChangesArguments, TSqlChangeTableVersionArguments> noChoice = default;
        return Copy(noChoice, options_, trackerTokenSource_);
    }

    [ExcludeFromCodeCoverage]
    public TSqlChangeTableFunctionCall Copy(
        Choice<TSqlChangeTableChangesArguments, TSqlChangeTableVersionArguments> arguments = default,
        Sequence<ISqlTableFactorOption> options = default,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default
    )
    {
        // The keyword and both parentheses are always reused. Arguments are replaced only when the
        // caller's choice has a Kind other than None, and options only when the caller passes a
        // non-null sequence.
        var result = TSqlEmit.Instance.CreateChangeTableFunctionCall(Changetable, Lpar, arguments.Kind == ChoiceKind.None ? Arguments : arguments, Rpar, options ?? Options);
        // Records the new node as a copy of this one under the given tracker token source.
        TrackCopy(result, trackerTokenSource);
        return result;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Every child, including the keyword and punctuators, goes through ctx.Apply, so a
        // replacement anywhere in the subtree produces a rebuilt node.
        return TSqlEmit.Instance.CreateChangeTableFunctionCall(
            ctx.Apply<TSqlKeyword>(Changetable),
            ctx.Apply<SqlPunctuator>(Lpar),
            ctx.Apply<TSqlChangeTableChangesArguments, TSqlChangeTableVersionArguments>(Arguments),
            ctx.Apply<SqlPunctuator>(Rpar),
            ctx.Apply<ISqlTableFactorOption>(Options)
        );
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
        {
            get { return TSqlLanguageServices.Instance; }
        }

    /// <summary>
    /// Returned by the serializer's Key to identify this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639287572652309612L;

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlChangeTableFunctionCall>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        /// <summary>
        /// The write order here must match the read order in CreateObject, or children are read
        /// into the wrong members.
        /// </summary>
        protected override void WriteChildren(TSqlChangeTableFunctionCall node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
ctx.Write(node.Changetable);
ctx.Write(node.Lpar);
node.Arguments.Serialize(ctx);
ctx.Write(node.Rpar);
SequenceExt.Serialize(node.Options, ctx);

        }

        protected override TSqlChangeTableFunctionCall CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // The trailing 0 selects the storing constructor, so deserialized members skip the
            // null checks.
            return new TSqlChangeTableFunctionCall(
    (TSqlKeyword)ctx.Read(),
(SqlPunctuator)ctx.Read(),
Choice<TSqlChangeTableChangesArguments, TSqlChangeTableVersionArguments>.Read(ctx),
(SqlPunctuator)ctx.Read(),
Sequence<ISqlTableFactorOption>.Read(ctx),
0
);
        }
    }

    [ExcludeFromCodeCoverage]
public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlChangeTableFunctionCall>
{
    /// <summary>
    /// Holds the explicitly set arguments; argumentsBuilder, when present, holds pending edits that
    /// take precedence at build time.
    /// </summary>
    private Choice<TSqlChangeTableChangesArguments, TSqlChangeTableVersionArguments> arguments;
private Zenletia.Common.AST.ChoiceBuilder<TSqlChangeTableChangesArguments, TSqlChangeTableVersionArguments> argumentsBuilder;
/// <summary>
/// Created on first access from the current arguments value.
/// </summary>
public Zenletia.Common.AST.ChoiceBuilder<TSqlChangeTableChangesArguments, TSqlChangeTableVersionArguments> ArgumentsBuilder => argumentsBuilder ?? (argumentsBuilder = base.CreateChoiceBuilder(arguments));
public Choice<TSqlChangeTableChangesArguments, TSqlChangeTableVersionArguments> Arguments
    {
        get 
        { 
            return arguments; 
        }
        set
        {
            // A null choice value is refused only when building from scratch; with an origin, Copy
            // falls back to the origin's arguments when the choice is empty.
            if (base.Origin is null && value.Value is null)
            {
                throw new System.ArgumentNullException(nameof(value), "Arguments value can't be null.");
            }

            arguments = value; 
            base.SetModified();
            // Clearing the builder makes this value win over any earlier builder edits.
            argumentsBuilder = null;
        }
    }
    private Sequence<ISqlTableFactorOption> options;
private Zenletia.Common.AST.SequenceBuilder<ISqlTableFactorOption> optionsBuilder;
/// <summary>
/// Created on first access from the current options.
/// </summary>
public Zenletia.Common.AST.SequenceBuilder<ISqlTableFactorOption> OptionsBuilder => optionsBuilder ?? (optionsBuilder = base.CreateSequenceBuilder(options));
public Sequence<ISqlTableFactorOption> Options
    {
        get 
        { 
            return options; 
        }
        set
        {

            // Unlike Arguments, a null value is accepted; with an origin, Copy then keeps the
            // origin's options.
            options = value; 
            base.SetModified();
            optionsBuilder = null;
        }
    }

    
    public Builder(TSqlChangeTableFunctionCall origin = null) : base(origin)
    {
        // Seeds the editable members from the origin; the keyword and parentheses are taken from
        // the origin later by Copy.
        if (origin is { })
    {
        this.arguments = origin.Arguments;
this.options = origin.Options;

    }

    }
    

    public override int TypeId => TSqlConstants.ChangeTableFunctionCall;

    protected override TSqlChangeTableFunctionCall BuildImpl()
    {
        // With an origin, pending builder output is written back into arguments before Copy runs,
        // so the field matches what was built.
        if (base.Origin is { } origin)
        {
            return origin.Copy(
    argumentsBuilder is not null ? arguments = argumentsBuilder.Build() : arguments,
optionsBuilder?.Build() ?? options,
base.CopyTrackerToken

            );
        }
        try
        {
            var constructor = TSqlEmit.Instance;
            // Without an origin, the node is created from arguments, options and comments. A null
            // member surfaces as ArgumentNullException and is converted into the builder's
            // missing-member exception.
            return constructor.ChangeTableFunctionCall(
    argumentsBuilder is not null ? arguments = argumentsBuilder.Build() : arguments,
optionsBuilder?.Build() ?? options,
base.Comments

            );
        }
        catch (System.ArgumentNullException e) 
        {
            throw base.GetMissingMemberException(e);
        }
    }
    }

}
}
