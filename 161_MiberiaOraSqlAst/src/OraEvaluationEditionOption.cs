/*
 * Wraps a single Edition keyword as an AST node, which OraEvaluationEditionClause uses as its
 * option child. Copy goes through a protected virtual method, so a subclass can change how copies
 * are made. Replace rebuilds the node through OraEmit after the keyword has passed through the
 * replacer context. The Serializer writes and reads the one keyword, and NodeFactory makes error
 * nodes and builders. The Builder has no members: it either copies its origin or asks OraEmit for
 * a new option carrying its Comments.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast;

public class OraEvaluationEditionOption : OraCompound
{
    public readonly OraKeyword Edition;

    public const string NodeName = "EvaluationEditionOption";

    private static NodeFactory? factory;
    private const long uniqueKey = 639276723780019301L;

    [ExcludeFromCodeCoverage]
    public OraEvaluationEditionOption Copy(ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        // The public Copy is non-virtual and forwards to the virtual method, so overriding
        // CopyEvaluationEditionOption changes what Copy returns.
        return CopyEvaluationEditionOption(trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    protected virtual OraEvaluationEditionOption CopyEvaluationEditionOption(ICopyTrackerTokenSource? trackerTokenSource)
    {
        // Edition is passed to OraEmit without calling its Copy. TrackCopy then registers the new
        // node against this one.
        OraEvaluationEditionOption copy = OraEmit.Instance.CreateEvaluationEditionOption(Edition);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    internal OraEvaluationEditionOption(OraKeyword edition)
        : this(MemberValidation(edition) ? edition : null!, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraKeyword edition)
    {
        // A null edition is reported as "Edition", and construction stops before any constructor
        // body runs.
        string? missing = edition is null ? "Edition" : null;
        if (missing != null)
        {
            throw new ArgumentNullException(missing, "OraEvaluationEditionOption must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The int parameter is unused and only separates this unchecked overload from the validating
    /// one. The Serializer calls it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraEvaluationEditionOption(OraKeyword edition, int __filler)
        : base(0)
    {
        Edition = edition;
    }

    [ExcludeFromCodeCoverage]
    internal OraEvaluationEditionOption(OraKeyword edition, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(edition) ? edition : null!)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraEvaluationEditionOption(ref LocationInfo locationInfo, OraKeyword edition)
        : base(ref locationInfo, false)
    {
        Edition = edition;
    }

    /// <summary>
    /// The error-node constructors here and below leave Edition null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraEvaluationEditionOption(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraEvaluationEditionOption(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraEvaluationEditionOption(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OraEvaluationEditionOption(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.EvaluationEditionOption;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is the only valid slot, which matches SlotCount of 1.
        if (index == 0)
        {
            return slot.Fill(Edition);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    /// <summary>
    /// The factory is created on first access and then reused.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<OraEvaluationEditionOption, Builder> Factory => factory ??= new NodeFactory();

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // The Edition keyword may be swapped by the replacer context before the option is rebuilt.
        return OraEmit.Instance.CreateEvaluationEditionOption(ctx.Apply<OraKeyword>(Edition));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraEvaluationEditionOption, Builder>
    {
        protected override OraEvaluationEditionOption CreateErrorNode(ref LocationInfo location)
        {
            return new OraEvaluationEditionOption(ref location);
        }

        protected override OraEvaluationEditionOption CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraEvaluationEditionOption(text);
        }

        public override Builder CreateBuilder(OraEvaluationEditionOption node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// The MEF export lets a composition container discover this class as an ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OraEvaluationEditionOption>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(OraEvaluationEditionOption node, SerializerContext ctx)
        {
            ctx.Write<OraKeyword>(node.Edition);
        }

        protected override OraEvaluationEditionOption CreateObject(SerializerContext ctx)
        {
            // This reads back the single keyword that WriteChildren wrote, using the unvalidated
            // constructor.
            return new OraEvaluationEditionOption((OraKeyword)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraEvaluationEditionOption>
    {
        public Builder(OraEvaluationEditionOption? origin = null)
            : base(origin)
        {
        }

        public override int TypeId => OraConstants.EvaluationEditionOption;

        protected override OraEvaluationEditionOption BuildImpl()
        {
            if (Origin is not null)
            {
                // With an origin, the result is a copy of it that keeps its Edition and is tracked
                // with the builder's CopyTrackerToken.
                return Origin.Copy(CopyTrackerToken);
            }
            try
            {
                // Without an origin, only the builder's Comments are passed, since the builder has
                // no Edition member.
                return OraEmit.Instance.EvaluationEditionOption(Comments);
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
