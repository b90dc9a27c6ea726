/*
 * Models one node of the script syntax tree that holds two keyword children, Analytic and View.
 * The public construction path checks both children before any field is set and then hands them to
 * a protected constructor that stores them. GetSlot and SlotCount expose the children by index.
 * Copy and Replace rebuild the node through OrasEmit. The nested Serializer writes the children
 * and reads them back in the same order, and the Builder either copies an origin node or emits a
 * new one from its collected comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Script.Ast;
[ExcludeFromCodeCoverage]
public class OrasAnalyticViewOption: OrasShowErrorOptionArgument
{
    public readonly OrasKeyword Analytic;
    public readonly OrasKeyword View;
    public new const string NodeName = "AnalyticViewOption";
    static private NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key to identify this node type among the exported serializer
    /// delegates.
    /// </summary>
    private const long uniqueKey = 639276724018042377L;

    [ExcludeFromCodeCoverage]
    internal  OrasAnalyticViewOption(OrasKeyword analytic, OrasKeyword view) : this((MemberValidation(analytic, view) ? analytic : null), view, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OrasKeyword analytic, OrasKeyword view)
    {
        // Analytic is tested first, so when both are null the exception names Analytic.
        var nullMember = analytic is null ? "Analytic" : view is null ? "View" : null;
        if (nullMember != null)
        {
            throw new System.ArgumentNullException(nullMember, $"{nameof(OrasAnalyticViewOption)} must not contain null members.");
        }

        return true;
    }

    [ExcludeFromCodeCoverage]
    protected OrasAnalyticViewOption(OrasKeyword analytic, OrasKeyword view, int __filler): base(0)
    {

        Analytic = analytic;

        View = view;
    }

    [ExcludeFromCodeCoverage]
    internal  OrasAnalyticViewOption(OrasKeyword analytic, OrasKeyword view, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(analytic, view) ? analytic : null), view)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OrasAnalyticViewOption(ref LocationInfo locationInfo, OrasKeyword analytic, OrasKeyword view) : base(ref locationInfo, false)
    {

        Analytic = analytic;

        View = view;
    }

    [ExcludeFromCodeCoverage]
    protected OrasAnalyticViewOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Error node built from raw text atoms for NodeFactory; both children stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OrasAnalyticViewOption(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Error node for NodeFactory that only has a location; it passes isError true and leaves
    /// Analytic and View null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OrasAnalyticViewOption(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OrasAnalyticViewOption(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return OrasConstants.AnalyticViewOption;
        }
    }

    #region Children
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot 0 is Analytic and slot 1 is View, and SlotCount must match the number of cases
        // here.
        switch (index)
        {
            case 0:
                return slot.Fill(Analytic);
            case 1:
                return slot.Fill(View);
        }

        // Any other index, including a negative one, ends here.
        throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            return 2;
        }
    }
    #endregion


    [ExcludeFromCodeCoverage]
    public static Factory<OrasAnalyticViewOption, Builder> Factory
    {
        get
        {
            // The factory is created on first access and reused from the static field after that.
            return factory ?? (factory = new NodeFactory());
        }
    }

    [ExcludeFromCodeCoverage]
    public OrasAnalyticViewOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // The copy shares the same child references, and TrackCopy then links it to this node
        // through the optional token source.
        var copy = OrasEmit.Instance.CreateAnalyticViewOption(
            Analytic,
            View);

        this.TrackCopy(copy, trackerTokenSource);

        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each child is passed through ctx.Apply before the replacement node is emitted.
        return OrasEmit.Instance.CreateAnalyticViewOption(
            ctx.Apply(Analytic),
            ctx.Apply(View));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<OrasAnalyticViewOption, Builder>
    {
        protected override OrasAnalyticViewOption CreateErrorNode(ref LocationInfo location)
        {
            return new OrasAnalyticViewOption(ref location);
        }
        
        protected override OrasAnalyticViewOption CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OrasAnalyticViewOption(text);
        }

        public override Builder CreateBuilder(OrasAnalyticViewOption node)
        {
            return new Builder(node);
        }
    }
    
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OrasAnalyticViewOption>
    {
        public override long Key
        {
            get
            {
                return uniqueKey;
            }
        }
        protected override void WriteChildren(OrasAnalyticViewOption node, SerializerContext ctx)
        {
            // The write order must match the read order in CreateObject.
            ctx.Write(node.Analytic);
            ctx.Write(node.View);
        }

        protected override OrasAnalyticViewOption CreateObject(SerializerContext ctx)
        {
            // C# evaluates arguments left to right, so the first Read gives Analytic and the
            // second gives View.
            return new OrasAnalyticViewOption((OrasKeyword)ctx.Read(), (OrasKeyword)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public new class Builder: CompoundBuilder<OrasAnalyticViewOption>
    {
        public Builder(OrasAnalyticViewOption origin = null): base(origin)
        {
        }

        public override int TypeId
        {
            get
            {
                return OrasConstants.AnalyticViewOption;
            }
        }

        protected override OrasAnalyticViewOption BuildImpl()
        {
            // When the builder wraps an existing node, building returns a tracked copy of that
            // node.
            if (Origin != null)
            {
                return Origin.Copy(CopyTrackerToken);
            }

            try
            {
                // Without an origin, only the collected comments are passed to OrasEmit.
                return OrasEmit.Instance.AnalyticViewOption(base.Comments);
            }
            catch (System.ArgumentNullException e)
            {
                // An ArgumentNullException from emitting is turned into the builder's
                // missing-member exception.
                throw this.GetMissingMemberException(e);
            }
        }
    }
}
