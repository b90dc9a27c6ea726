/*
 * Models a CASE statement node with seven child members: the inherited CASE keyword, optional
 * value to match, WHEN cases, optional ELSE, END keyword and optional second CASE keyword, plus an
 * optional label name after them. GetSlot, the serializer's WriteChildren and CreateObject, and
 * Replace all walk these children in the same order (Case, ValueToMatch, WhenCases, ElseCase,
 * End_, Case2, LabelName), so that order must stay in step across them. Nodes are immutable.
 * Changes go either through Copy, which builds a new node with selected members replaced, or
 * through Builder. Builder either copies its origin node or emits a fresh node through OraEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Ora.Sql.Ast;

public class OraPlCaseStatement : SqlCaseStatement
{
    public const string NodeName = "PlCaseStatement";
    /// <summary>
    /// Set once in the static constructor from OraLanguageServices.InitToken. Each constructor
    /// reads it again through a discard.
    /// </summary>
    private static readonly Nil InitToken;

    /// <summary>
    /// The attribute places LabelName after Case2 among the node's members. An empty Option means
    /// the statement carries no label.
    /// </summary>
    [Zenletia.Common.AST.Compound.After("Case2")]
    public readonly Option<SqlName> LabelName;

    static OraPlCaseStatement()
    {
        InitToken = OraLanguageServices.InitToken;
    }

    /// <summary>
    /// MemberValidation runs inside the chained call's argument list, so a null Case, WhenCases or
    /// End_ throws before any base constructor code runs. The trailing 0 selects the protected
    /// overload, which does no validation of its own.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlCaseStatement(SqlKeyword @case, Option<SqlExpr> valueToMatch, Sequence<SqlCaseWhenStatement> whenCases, Option<SqlCaseElseStatement> elseCase, SqlKeyword end_, Option<SqlKeyword> case2, Option<SqlName> labelName)
        : this(MemberValidation(@case, whenCases, end_) ? @case : null, valueToMatch, whenCases, elseCase, end_, case2, labelName, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword @case, Sequence<SqlCaseWhenStatement> whenCases, SqlKeyword end_)
    {
        // Checks in the order Case, WhenCases, End_, and only the first null is reported. For
        // example, with both whenCases and end_ null, the exception names "WhenCases".
        var memberNull = @case is null ? "Case" : whenCases is null ? "WhenCases" : end_ is null ? "End_" : null;
        if (memberNull is not null)
            throw new System.ArgumentNullException(memberNull, $"{nameof(OraPlCaseStatement)} must not contain null members.");

        // Returns true whenever it returns at all, so the ternary in the callers always passes
        // @case through unchanged.
        return true;
    }


    /// <summary>
    /// The unused int parameter only gives this overload a signature distinct from the validating
    /// internal one. The serializer's CreateObject calls this overload, so deserialized nodes skip
    /// the null checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlCaseStatement(SqlKeyword @case, Option<SqlExpr> valueToMatch, Sequence<SqlCaseWhenStatement> whenCases, Option<SqlCaseElseStatement> elseCase, SqlKeyword end_, Option<SqlKeyword> case2, Option<SqlName> labelName, int __filler)
        : base(@case, valueToMatch, whenCases, elseCase, end_, case2, 0)
    {
        _ = InitToken;
        LabelName = labelName;
    }

    /// <summary>
    /// Same as the first internal constructor but also records source location; validation again
    /// happens before chaining.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlCaseStatement(SqlKeyword @case, Option<SqlExpr> valueToMatch, Sequence<SqlCaseWhenStatement> whenCases, Option<SqlCaseElseStatement> elseCase, SqlKeyword end_, Option<SqlKeyword> case2, Option<SqlName> labelName, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(@case, whenCases, end_) ? @case : null, valueToMatch, whenCases, elseCase, end_, case2, labelName)
    {
    }

    /// <summary>
    /// Location-carrying counterpart of the unvalidated protected constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlCaseStatement(ref LocationInfo locationInfo, SqlKeyword @case, Option<SqlExpr> valueToMatch, Sequence<SqlCaseWhenStatement> whenCases, Option<SqlCaseElseStatement> elseCase, SqlKeyword end_, Option<SqlKeyword> case2, Option<SqlName> labelName)
        : base(ref locationInfo, @case, valueToMatch, whenCases, elseCase, end_, case2)
    {
        _ = InitToken;
        LabelName = labelName;
    }

    /// <summary>
    /// Builds an error node flagged by isError; LabelName is left at its default value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlCaseStatement(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Used by the factory to make an error node from raw text atoms.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraPlCaseStatement(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Used by the factory to make an error node at a location; it always passes true as the error
    /// flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraPlCaseStatement(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected OraPlCaseStatement(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }


    /// <summary>
    /// Matches Builder.TypeId, so built nodes and builders report the same type constant.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.PlCaseStatement;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Required members are filled directly through slot.Fill, while optional and sequence
        // members fill themselves. Index 6 is LabelName, and any index outside 0 to 6 throws.
        switch (index)
        {
            case 0:
                return slot.Fill(Case);
            case 1:
                return ValueToMatch.Fill(ref slot);
            case 2:
                return WhenCases.Fill(ref slot);
            case 3:
                return ElseCase.Fill(ref slot);
            case 4:
                return slot.Fill(End_);
            case 5:
                return Case2.Fill(ref slot);
            case 6:
                return LabelName.Fill(ref slot);
            default:
                throw new System.ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Must equal the number of cases handled in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 7;

    [ExcludeFromCodeCoverage]
    public static Factory<OraPlCaseStatement, Builder> Factory
    {
        // The factory is created on first access and cached in the static field below.
        get { return factory ?? (factory = new NodeFactory()); }
    }
    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraPlCaseStatement, Builder>
    {
        /// <summary>
        /// Both CreateErrorNode overloads route to the error-node constructors above.
        /// </summary>
        protected override OraPlCaseStatement CreateErrorNode(ref LocationInfo location)
        {
            return new OraPlCaseStatement(ref location);
        }

        protected override OraPlCaseStatement CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraPlCaseStatement(text);
        }

        public override Builder CreateBuilder(OraPlCaseStatement node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Returned as the serializer's Key and used to identify this node type's serialized form.
    /// </summary>
    private const long uniqueKey = 639276723780264605L;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraPlCaseStatement>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        protected override void WriteChildren(OraPlCaseStatement node, SerializerContext ctx)
        {
            // Write order here must match the read order in CreateObject exactly.
            ctx.Write(node.Case);
            node.ValueToMatch.Serialize(ctx);
            node.WhenCases.Serialize(ctx);
            node.ElseCase.Serialize(ctx);
            ctx.Write(node.End_);
            node.Case2.Serialize(ctx);
            node.LabelName.Serialize(ctx);
        }

        protected override OraPlCaseStatement CreateObject(SerializerContext ctx)
        {
            // Reads the children back in the order WriteChildren wrote them, casting the two
            // required keywords directly.
            return new OraPlCaseStatement(
                (SqlKeyword)ctx.Read() /* case */,
                Option<SqlExpr>.Read(ctx) /* valueToMatch */,
                Sequence<SqlCaseWhenStatement>.Read(ctx) /* whenCases */,
                Option<SqlCaseElseStatement>.Read(ctx) /* elseCase */,
                (SqlKeyword)ctx.Read() /* end_ */,
                Option<SqlKeyword>.Read(ctx) /* case2 */,
                Option<SqlName>.Read(ctx) /* labelName */,
                0);
        }
    }


    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraPlCaseStatement>
    {
        /// <summary>
        /// Optional members are copied only when present, so an empty Option in the origin leaves
        /// the builder member unset. Case2 is stored only as a flag saying the keyword existed, and
        /// Case and End_ are not copied at all; a build from an origin takes them from the origin
        /// through Copy.
        /// </summary>
        public Builder(OraPlCaseStatement origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                if (origin.ValueToMatch.HasValue)
                    this.valueToMatch.Value = origin.ValueToMatch.Value;
                this.whenCases = origin.WhenCases;
                if (origin.ElseCase.HasValue)
                    this.elseCase.Value = origin.ElseCase.Value;
                if (origin.Case2.HasValue)
                    this.case2 = origin.Case2.HasValue;
                if (origin.LabelName.HasValue)
                    this.labelName.Value = origin.LabelName.Value;
            }
        }

        public override int TypeId
        {
            get
            {
                return OraConstants.PlCaseStatement;
            }
        }

        /// <summary>
        /// A Member can hold a plain value or a nested builder. BuildImpl builds the nested builder
        /// if there is one and falls back to the value otherwise.
        /// </summary>
        private Member<SqlExpr> valueToMatch;
        public SqlExpr ValueToMatch
        {
            get
            {
                return this.valueToMatch.Value;
            }
            set
            {
                this.valueToMatch.SetValue(value, this);
            }
        }

        public TBuilder GetValueToMatchBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref valueToMatch);
        }

        public void SetValueToMatchBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlExpr
        {
            this.valueToMatch.SetBuilder(builder, this);
        }

        /// <summary>
        /// The proxy reaches the field through a static ref-returning lambda, so reads and writes
        /// go straight to this builder's member.
        /// </summary>
        public MemberProxy<SqlExpr> GetValueToMatchSlot() => CreateMemberProxy(this, static builder => ref builder.valueToMatch);
        private SequenceBuilder<SqlCaseWhenStatement> whenCasesBuilder;
        /// <summary>
        /// Created lazily from the current whenCases. Assigning WhenCases discards it, so the next
        /// access starts from the new sequence instead of stale edits.
        /// </summary>
        public SequenceBuilder<SqlCaseWhenStatement> WhenCasesBuilder => whenCasesBuilder ??= CreateSequenceBuilder(whenCases);
        private Sequence<SqlCaseWhenStatement> whenCases;
        public Sequence<SqlCaseWhenStatement> WhenCases
        {
            get
            {
                return whenCases;
            }
            set
            {
                whenCases = value;
                SetModified();
                whenCasesBuilder = null;
            }
        }
        private Member<SqlCaseElseStatement> elseCase;
        public SqlCaseElseStatement ElseCase
        {
            get
            {
                return this.elseCase.Value;
            }
            set
            {
                this.elseCase.SetValue(value, this);
            }
        }

        public TBuilder GetElseCaseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlCaseElseStatement
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref elseCase);
        }

        public SqlCaseElseStatement.Builder GetElseCaseBuilder()
        {
            return GetElseCaseBuilder(SqlCaseElseStatement.Factory);
        }

        public void SetElseCaseBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlCaseElseStatement
        {
            this.elseCase.SetBuilder(builder, this);
        }

        public MemberProxy<SqlCaseElseStatement> GetElseCaseSlot() => CreateMemberProxy(this, static builder => ref builder.elseCase);
        /// <summary>
        /// Tri-state: null keeps the origin's Case2, true adds a CASE keyword and false removes it
        /// (see Copy). In a fresh build the value is passed straight to OraEmit.
        /// </summary>
        private bool? case2;
        public bool? Case2
        {
            get
            {
                return case2;
            }
            set
            {
                case2 = value;
                SetModified();
            }
        }

        private Member<SqlName> labelName;
        public SqlName LabelName
        {
            get
            {
                return this.labelName.Value;
            }
            set
            {
                this.labelName.SetValue(value, this);
            }
        }

        public TBuilder GetLabelNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref labelName);
        }

        public void SetLabelNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
        {
            this.labelName.SetBuilder(builder, this);
        }

        public MemberProxy<SqlName> GetLabelNameSlot() => CreateMemberProxy(this, static builder => ref builder.labelName);
        protected override OraPlCaseStatement BuildImpl()
        {
            // With an origin, every editable member is re-supplied to Copy, while Case and End_
            // come from the origin. The copy is tracked through CopyTrackerToken.
            if (Origin is not null)
            {
                return Origin.Copy(
                    valueToMatch: Option.New((valueToMatch.Builder as IBuilder<SqlExpr>)?.Build() ?? valueToMatch.Value),
                    whenCases: this.whenCasesBuilder?.Build() ?? whenCases,
                    elseCase: Option.New((elseCase.Builder as IBuilder<SqlCaseElseStatement>)?.Build() ?? elseCase.Value),
                    case2: case2,
                    labelName: Option.New((labelName.Builder as IBuilder<SqlName>)?.Build() ?? labelName.Value),
                    trackerTokenSource: CopyTrackerToken);
            }
            try
            {
                // Without an origin, the node is emitted fresh with the builder's comments
                // attached. A null required member surfaces as ArgumentNullException and is
                // rethrown as the builder's missing-member exception.
                return OraEmit.Instance.PlCaseStatement(
                    valueToMatch: (valueToMatch.Builder as IBuilder<SqlExpr>)?.Build() ?? valueToMatch.Value,
                    whenCases: this.whenCasesBuilder?.Build() ?? whenCases,
                    elseCase: (elseCase.Builder as IBuilder<SqlCaseElseStatement>)?.Build() ?? elseCase.Value,
                    case2: case2,
                    labelName: (labelName.Builder as IBuilder<SqlName>)?.Build() ?? labelName.Value,
                    comments: Comments
                );
            }
            catch (System.ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }

    /// <summary>
    /// A null argument keeps this node's current member. For example, Copy(case2: false) keeps
    /// everything else but gives the new node an empty Case2, while Copy(case2: true) gives it a
    /// fresh CASE keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlCaseStatement Copy(
        Option<SqlExpr>? valueToMatch = null,
        Sequence<SqlCaseWhenStatement> whenCases = null,
        Option<SqlCaseElseStatement>? elseCase = null,
        bool? case2 = null,
        Option<SqlName>? labelName = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Case and End_ are always taken from this node, since Copy has no parameters for them.
        var newNode = OraEmit.Instance.CreatePlCaseStatement(
            Case,
            valueToMatch.HasValue ? valueToMatch.Value : ValueToMatch,
            whenCases ?? WhenCases,
            elseCase.HasValue ? elseCase.Value : ElseCase,
            End_,
            case2.HasValue ? (case2.Value ? Option.New<SqlKeyword>((SqlKeyword)AnsiSql.AST.Keyword.Case) : Option.Empty) : Case2,
            labelName.HasValue ? labelName.Value : LabelName);
        // Registers the new node with the tracker source, if one is given, before returning it.
        TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Applies the replacer context to every child in slot order and assembles a new node from
        // the results.
        return OraEmit.Instance.CreatePlCaseStatement(
            ctx.Apply(Case),
            ctx.Apply(ValueToMatch),
            ctx.Apply(WhenCases),
            ctx.Apply(ElseCase),
            ctx.Apply(End_),
            ctx.Apply(Case2),
            ctx.Apply(LabelName));
    }

    /// <summary>
    /// Ties this node to the Ora language services, the same type whose InitToken the static
    /// constructor reads.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => OraLanguageServices.Instance;
}
