/*
 * Represents a return-code parameter as a syntax-tree node with two required children: an RC
 * keyword and a Parameters choice that holds either a literal or a status-code keyword. The
 * validating constructors reject a null keyword or a choice with a null value. GetSlot and the
 * nested serializer both handle the children in the order RC, then Parameters. New nodes come from
 * TdsEmit through Copy, Replace or the Builder, which keeps either a plain choice or a lazily
 * created choice builder and resolves them when it builds.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast;

[ExcludeFromCodeCoverage]
public class TdsRCParameter : TdsCompound, IBteqAst
{


    public const string NodeName = "RCParameter";
    /// <summary>
    /// Filled on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;
    private const long uniqueKey = 639276723738692439L;
    public TdsKeyword RC; // Is never missing, so can never be error node
    public Choice<TdsLiteral, TdsStatusCodeKeyWord> Parameters; // Is never missing, so can never be error node

    /// <summary>
    /// Runs MemberValidation before chaining; when it returns, the ternary yields rC, and the
    /// trailing 0 selects the non-validating filler constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsRCParameter(TdsKeyword rC, Choice<TdsLiteral, TdsStatusCodeKeyWord> parameters) : this(MemberValidation(rC,parameters) ? rC : null, parameters, 0)
    {
    }

    /// <summary>
    /// Checks RC first and Parameters only when RC is present, so when both are missing the
    /// exception names RC alone; a choice whose Value is null counts as missing. Returns true or
    /// throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation
        (TdsKeyword rC, Choice<TdsLiteral, TdsStatusCodeKeyWord> parameters)
    {
        string missingParameterName = null;
        if (rC is null) missingParameterName = $"{nameof(RC)}";
        else if (parameters.Value is null) missingParameterName = $"{nameof(Parameters)}";

        if (!(missingParameterName is null))
            throw new ArgumentNullException(missingParameterName, $"{nameof(TdsRCParameter)} must not contain null members.");

        return true;
    }

    /// <summary>
    /// Assigns both members without checks; the int only tells this overload apart, CreateObject
    /// uses it, and 0 is passed to the base as well.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsRCParameter
    (TdsKeyword rC
        , Choice<TdsLiteral, TdsStatusCodeKeyWord> parameters, int __filler) : base(0)
    {
        this.RC = rC;
        this.Parameters = parameters;
    }

    [ExcludeFromCodeCoverage]
    internal TdsRCParameter
    (TdsKeyword rC
        , Choice<TdsLiteral, TdsStatusCodeKeyWord> parameters, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(rC, parameters) ? rC : null, parameters)
    {
    }

    /// <summary>
    /// Location-carrying variant that always marks the node as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsRCParameter
    (
        ref LocationInfo locationInfo
        , TdsKeyword rC
        , Choice<TdsLiteral, TdsStatusCodeKeyWord> parameters) : base(ref locationInfo, false)
    {
        this.RC = rC;
        this.Parameters = parameters;
    }

    [ExcludeFromCodeCoverage]
    protected TdsRCParameter(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// The error-node constructors here and below are used by NodeFactory and leave RC and
    /// Parameters unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsRCParameter(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdsRCParameter(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }


    [ExcludeFromCodeCoverage]
    protected TdsRCParameter(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return TdsConstants.RCParameter; }
    }

    /// <summary>
    /// Slot 0 is RC and slot 1 is Parameters; any other index throws, which matches the SlotCount
    /// of 2.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(RC);
            case 1: return Parameters.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    public static Factory<TdsRCParameter, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsRCParameter, Builder>
    {
        protected override TdsRCParameter CreateErrorNode(ref LocationInfo location)
        {
            return new TdsRCParameter(ref location);
        }

        protected override TdsRCParameter CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdsRCParameter(text);
        }

        public override Builder CreateBuilder(TdsRCParameter node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsRCParameter>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order, RC then Parameters, must match the read order in CreateObject.
        /// </summary>
        protected override void WriteChildren(TdsRCParameter node, SerializerContext ctx)
        {
            ctx.Write(node.RC);
            node.Parameters.Serialize(ctx);
        }

        protected override TdsRCParameter CreateObject(SerializerContext ctx)
        {
            // Reads both children and uses the filler constructor, which bypasses
            // MemberValidation.
            return new TdsRCParameter((TdsKeyword)ctx.Read(), Choice<TdsLiteral, TdsStatusCodeKeyWord>.Read(ctx), 0);
        }
    }

    /// <summary>
    /// RC is always kept. A default choice has Kind None and keeps the current Parameters, while
    /// any other choice replaces it. The result is registered with TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsRCParameter Copy
        (Choice<TdsLiteral, TdsStatusCodeKeyWord> parameters = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var node = TdsEmit.Instance.CreateRCParameter
            (RC, parameters.Kind == ChoiceKind.None ? Parameters : parameters);
        TrackCopy(node, trackerTokenSource);
        return node;
    }

    /// <summary>
    /// Rebuilds the node from RC and Parameters after the replacer context has been applied to
    /// each.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TdsEmit.Instance.
            CreateRCParameter
            (ctx.Apply(RC), ctx.Apply(Parameters));
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsRCParameter>
    {
        /// <summary>
        /// With an origin, parameters starts as the origin's choice, so Copy reproduces it unless
        /// it is changed.
        /// </summary>
        public Builder(TdsRCParameter origin = null) : base(origin)
        {
            if (!(origin is null))
            {
                this.parameters = origin.Parameters;
            }
        }

        private Choice<TdsLiteral, TdsStatusCodeKeyWord> parameters;

        /// <summary>
        /// Created on demand from the current parameters by ParametersBuilder; when it is non-null,
        /// BuildImpl uses its output instead of parameters.
        /// </summary>
        private ChoiceBuilder<TdsLiteral, TdsStatusCodeKeyWord> parametersBuilder;

        public override int TypeId
        {
            get { return TdsConstants.RCParameter; }
        }

        public ChoiceBuilder<TdsLiteral, TdsStatusCodeKeyWord> ParametersBuilder
        {
            get { return this.parametersBuilder ?? (this.parametersBuilder = this.CreateChoiceBuilder(parameters)); }
        }

        public Choice<TdsLiteral, TdsStatusCodeKeyWord> Parameters
        {
            get { return this.parameters; }
            // A null choice value is rejected only when there is no origin. Setting a value
            // discards any choice builder, so the next ParametersBuilder read starts from the new
            // value.
            set
            {
                if (Origin is null && value.Value is null)
                {
                    throw new ArgumentNullException(nameof(value), "Parameters value can't be null.");
                }

                this.parameters = value;
                SetModified();
                this.parametersBuilder = null;
            }
        }

        /// <summary>
        /// When a choice builder exists, its result is built and stored back into parameters before
        /// use. With an origin, that value goes through Copy; without one, TdsEmit.RCParameter
        /// builds the node with Comments, and an ArgumentNullException is rethrown as the builder's
        /// missing-member exception.
        /// </summary>
        protected override TdsRCParameter BuildImpl()
        {
            if (!(Origin is null))
            {
                return Origin
                    .Copy(parametersBuilder != null ? parameters = this.parametersBuilder.Build() : parameters, this.CopyTrackerToken);
            }

            try
            {
                return TdsEmit.Instance.RCParameter( (parametersBuilder != null ? parameters = this.parametersBuilder.Build() : parameters), Comments);
            }
            catch (ArgumentNullException nullEx)
            {
                throw GetMissingMemberException(nullEx);
            }
        }
    }
}
