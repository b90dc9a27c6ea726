/*
 * Holds an Evaluate keyword, a Using keyword and an OraEvaluationEditionOption as one AST node,
 * always in that order. The implemented interfaces let the node appear wherever the ANSI SQL AST
 * accepts column-definition, DDL, order-sensitive or view-specification options. Construction
 * validates all three children, and GetSlot, the Serializer and Replace all walk them in the same
 * order. Copy and the Builder can change only the option; the Builder has no keyword members.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

public class OraEvaluationEditionClause : OraCompound, ISqlColumnDefinitionOption, ISqlCompound, ISql, ISqlOrderSensitiveOption, ISqlViewSpecification, ISqlDdlOption
{
    /// <summary>
    /// The declaration order of these three fields is also the validation, slot and serialization
    /// order.
    /// </summary>
    public readonly OraKeyword Evaluate;
    public readonly SqlKeyword Using;
    public readonly OraEvaluationEditionOption EvaluationEditionOption;

    public const string NodeName = "EvaluationEditionClause";

    private static NodeFactory? factory;
    /// <summary>
    /// This constant is exposed to the serialization framework through Serializer.Key.
    /// </summary>
    private const long uniqueKey = 639276723780018170L;

    [ExcludeFromCodeCoverage]
    internal OraEvaluationEditionClause(OraKeyword evaluate, SqlKeyword @using, OraEvaluationEditionOption evaluationEditionOption)
        : this(MemberValidation(evaluate, @using, evaluationEditionOption) ? evaluate : null!, @using, evaluationEditionOption, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraKeyword evaluate, SqlKeyword @using, OraEvaluationEditionOption evaluationEditionOption)
    {
        // The checks run in field order and report only the first null member. For example, a null
        // Using with a non-null Evaluate reports "Using", even if the option is also null.
        string? missing = evaluate is null ? "Evaluate" : @using is null ? "Using" : evaluationEditionOption is null ? "EvaluationEditionOption" : null;
        if (missing != null)
        {
            throw new ArgumentNullException(missing, "OraEvaluationEditionClause must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The int parameter is unused and only separates this unchecked overload from the validating
    /// one. The Serializer calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraEvaluationEditionClause(OraKeyword evaluate, SqlKeyword @using, OraEvaluationEditionOption evaluationEditionOption, int __filler)
        : base(0)
    {
        Evaluate = evaluate;
        Using = @using;
        EvaluationEditionOption = evaluationEditionOption;
    }

    /// <summary>
    /// This overload does the same three null checks and also records the source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraEvaluationEditionClause(OraKeyword evaluate, SqlKeyword @using, OraEvaluationEditionOption evaluationEditionOption, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(evaluate, @using, evaluationEditionOption) ? evaluate : null!, @using, evaluationEditionOption)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraEvaluationEditionClause(ref LocationInfo locationInfo, OraKeyword evaluate, SqlKeyword @using, OraEvaluationEditionOption evaluationEditionOption)
        : base(ref locationInfo, false)
    {
        Evaluate = evaluate;
        Using = @using;
        EvaluationEditionOption = evaluationEditionOption;
    }

    /// <summary>
    /// The error-node constructors here and below assign no fields, so all three children stay
    /// null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraEvaluationEditionClause(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraEvaluationEditionClause(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraEvaluationEditionClause(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraEvaluationEditionClause(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.EvaluationEditionClause;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Indexes 0 to 2 follow field order, which matches SlotCount of 3. Any other index throws.
        switch (index)
        {
            case 0:
                return slot.Fill(Evaluate);
            case 1:
                return slot.Fill(Using);
            case 2:
                return slot.Fill(EvaluationEditionOption);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    /// <summary>
    /// The factory is created on first access and then kept in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<OraEvaluationEditionClause, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// Passing an option replaces the current one in the copy; passing null keeps this node's
    /// option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraEvaluationEditionClause Copy(OraEvaluationEditionOption? evaluationEditionOption = null, ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        // No child's Copy is called here. The existing Evaluate and Using references, and the
        // chosen option, go to OraEmit as they are.
        OraEvaluationEditionClause copy = OraEmit.Instance.CreateEvaluationEditionClause(Evaluate, Using, evaluationEditionOption ?? EvaluationEditionOption);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each child goes through the replacer context in slot order before the clause is rebuilt.
        return OraEmit.Instance.CreateEvaluationEditionClause(ctx.Apply<OraKeyword>(Evaluate), ctx.Apply<SqlKeyword>(Using), ctx.Apply<OraEvaluationEditionOption>(EvaluationEditionOption));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraEvaluationEditionClause, Builder>
    {
        protected override OraEvaluationEditionClause CreateErrorNode(ref LocationInfo location)
        {
            return new OraEvaluationEditionClause(ref location);
        }

        protected override OraEvaluationEditionClause CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraEvaluationEditionClause(text);
        }

        public override Builder CreateBuilder(OraEvaluationEditionClause node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// The MEF export lets a composition container discover this class as an ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OraEvaluationEditionClause>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(OraEvaluationEditionClause node, SerializerContext ctx)
        {
            // This write order must match the read order in CreateObject.
            ctx.Write<OraKeyword>(node.Evaluate);
            ctx.Write<SqlKeyword>(node.Using);
            ctx.Write<OraEvaluationEditionOption>(node.EvaluationEditionOption);
        }

        protected override OraEvaluationEditionClause CreateObject(SerializerContext ctx)
        {
            // C# evaluates arguments left to right, so the three Read calls consume Evaluate,
            // Using and the option in the order WriteChildren wrote them.
            return new OraEvaluationEditionClause((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraEvaluationEditionOption)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraEvaluationEditionClause>
    {
        /// <summary>
        /// This is the only member the builder tracks, because the keywords have no builder slot.
        /// </summary>
        private BaseBuilder.Member<OraEvaluationEditionOption> evaluationEditionOption;

        public Builder(OraEvaluationEditionClause? origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                // Only the option is seeded from origin. The keywords remain on Origin and reach
                // the result through the copy path in BuildImpl.
                evaluationEditionOption.Value = origin.EvaluationEditionOption;
            }
        }

        public override int TypeId => OraConstants.EvaluationEditionClause;

        public OraEvaluationEditionOption EvaluationEditionOption
        {
            get => evaluationEditionOption.Value;
            // A null value is rejected at assignment time.
            set => evaluationEditionOption.SetValue(value ?? throw new ArgumentNullException(nameof(value), "EvaluationEditionOption value can't be null."), this);
        }

        public TBuilder GetEvaluationEditionOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : OraEvaluationEditionOption
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // The slot is passed by ref so GetBuilder can store the builder it obtains in this
            // field.
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraEvaluationEditionOption, TNode, TBuilder>(factory, ref evaluationEditionOption);
        }

        public void SetEvaluationEditionOptionBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : OraEvaluationEditionOption
        {
            evaluationEditionOption.SetBuilder((IAstBuilder<OraEvaluationEditionOption>)builder, this);
        }

        public MemberProxy<OraEvaluationEditionOption> GetEvaluationEditionOptionSlot()
        {
            // The lambda returns the field by reference, which gives the proxy access to the slot.
            return CreateMemberProxy<Builder, OraEvaluationEditionOption>(this, (Builder builder) => ref builder.evaluationEditionOption);
        }

        protected override OraEvaluationEditionClause BuildImpl()
        {
            // With an origin, the result is Origin.Copy with the built or stored option. It keeps
            // Origin's keywords and passes the builder's CopyTrackerToken for tracking.
            if (Origin is not null)
            {
                return Origin.Copy(evaluationEditionOption.Builder?.Build() ?? evaluationEditionOption.Value, CopyTrackerToken);
            }
            try
            {
                // Without an origin, only the option and the builder's Comments reach OraEmit. A
                // pending option builder again takes precedence over the stored value.
                return OraEmit.Instance.EvaluationEditionClause(evaluationEditionOption.Builder?.Build() ?? evaluationEditionOption.Value, Comments);
            }
            catch (ArgumentNullException ex)
            {
                // An ArgumentNullException raised while building is rethrown as the builder's
                // missing-member exception.
                throw GetMissingMemberException(ex);
            }
        }
    }
}
