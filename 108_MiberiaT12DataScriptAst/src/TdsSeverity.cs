/*
 * Represents a SEVERITY clause in the script tree as an immutable node with three ordered
 * children: an optional severity parameter, the required SEVERITY keyword and an optional literal
 * N. GetSlot, the nested Serializer and Replace all rely on this order. The nested Builder edits
 * an existing node or assembles a new one, producing its result through Copy when it has an origin
 * and through TdsEmit otherwise. The keyword itself has no builder member, so it cannot be set
 * through the builder. NodeFactory supplies builders and error nodes through the lazily created
 * Factory property.
 */
namespace Miberia.T12Data.Script.Ast;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

public class TdsSeverity :
    TdsCompound,
    IBteqAst
{
    /// <summary>
    /// Gets the severity parameter (optional).
    /// </summary>
    public readonly Option<TdsSeverityParameter> SeverityParameter;
    
    /// <summary>
    /// Gets the 'SEVERITY'-keyword.
    /// </summary>
    public readonly TdsKeyword Severity;
    
    /// <summary>
    /// Gets the specified number (optional).
    /// </summary>
    public readonly Option<TdsLiteral> N;

    /// <summary>
    /// Node name.
    /// </summary>
    public const string NodeName = "Severity";

    /// <summary>
    /// Called in the constructor chain before the base call. It throws when the keyword is missing
    /// and otherwise returns true, so the parameter is passed on unchanged. The two optional
    /// children are not checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(TdsKeyword severity)
    {
        string member = severity == null ? nameof(Severity) : null;

        if (member is not null)
        {
            throw new ArgumentNullException(member, $"{nameof(TdsSeverity)} must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// The 0 filler picks the protected overload, which stores the children without validation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TdsSeverity(Option<TdsSeverityParameter> severityParameter, TdsKeyword severity, Option<TdsLiteral> n) : this(MemberValidation(severity) ? severityParameter : default, severity, n, 0) { }

    [ExcludeFromCodeCoverage]
    internal TdsSeverity(Option<TdsSeverityParameter> severityParameter, TdsKeyword severity, Option<TdsLiteral> n, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(severity) ? severityParameter : default, severity, n) { }

    /// <summary>
    /// Called directly by the Serializer, so stored data bypasses the keyword check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsSeverity(
        Option<TdsSeverityParameter> severityParameter,
        TdsKeyword severity,
        Option<TdsLiteral> n,
        int __filler)
        : base(0)
    {
        this.SeverityParameter = severityParameter;
        this.Severity = severity;
        this.N = n;
    }

    /// <summary>
    /// Passes false as the error flag, marking a regular node that carries a source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsSeverity(
        ref LocationInfo locationInfo,
        Option<TdsSeverityParameter> severityParameter,
        TdsKeyword severity,
        Option<TdsLiteral> n)
        : base(ref locationInfo, false)
    {
        this.SeverityParameter = severityParameter;
        this.Severity = severity;
        this.N = n;
    }

    /// <summary>
    /// This and the following error-style constructors leave all three children unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsSeverity(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TdsSeverity(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Always marks the node as an error; NodeFactory uses it for the location form of
    /// CreateErrorNode.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdsSeverity(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdsSeverity(PlainAtom node)
        : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return TdsConstants.Severity;
        }
    }

    /// <summary>
    /// Slots 0 to 2 follow source order. Any other index throws, so SlotCount must stay at 3 to
    /// match.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0:
                return this.SeverityParameter.Fill(ref slot);
            case 1:
                return slot.Fill(this.Severity);
            case 2:
                return this.N.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            return 3;
        }
    }

    [ExcludeFromCodeCoverage]
    public static new Factory<TdsSeverity, Builder> Factory
    {
        get
        {
            return factory ?? (factory = new NodeFactory());
        }
    }

    /// <summary>
    /// A null argument keeps this node's child, while a supplied Option replaces it, so passing
    /// only severityParameter keeps this node's N. The SEVERITY keyword is always the current one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdsSeverity Copy(System.Nullable<Option<TdsSeverityParameter>> severityParameter = default, System.Nullable<Option<TdsLiteral>> n = default, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = TdsEmit.Instance.CreateSeverity(severityParameter ?? this.SeverityParameter, Severity, n ?? this.N);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Unlike Copy, ctx is applied to the keyword as well, so a replacement can change it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TdsEmit.Instance.CreateSeverity(ctx.Apply(this.SeverityParameter), ctx.Apply(this.Severity), ctx.Apply(this.N));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsSeverity, Builder>
    {
        protected override TdsSeverity CreateErrorNode(ref LocationInfo location)
        {
            return new TdsSeverity(ref location);
        }

        protected override TdsSeverity CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
        {
            return new TdsSeverity(text);
        }

        public override Builder CreateBuilder(TdsSeverity node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdsSeverity>
    {
        public override long Key
        {
            get
            {
                return TdsSeverity.uniqueKey; 
            }
        }
        
        /// <summary>
        /// Writes children in slot order; CreateObject reads them back in the same order.
        /// </summary>
        protected override void WriteChildren(TdsSeverity node, SerializerContext ctx)
        {
            node.SeverityParameter.Serialize(ctx);
            ctx.Write(node.Severity);
            node.N.Serialize(ctx);
        }

        protected override TdsSeverity CreateObject(SerializerContext ctx)
        {
            // Uses the filler overload, so a null keyword in stored data is not rejected here.
            return new TdsSeverity(
                Option<TdsSeverityParameter>.Read(ctx),
                (TdsKeyword)ctx.Read(),
                Option<TdsLiteral>.Read(ctx),
                0);
        }
    }

    private static NodeFactory factory;

    private const long uniqueKey = 639276723738770490L;

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsSeverity>
    {
        /// <summary>
        /// The parameter may be held either as a value or as a nested builder; N is held only as a
        /// plain literal.
        /// </summary>
        private Member<TdsSeverityParameter> severityParameter;
        private TdsLiteral n;

        /// <summary>
        /// Only children present on origin are copied; absent optional ones leave their fields
        /// null.
        /// </summary>
        public Builder(TdsSeverity origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                if (origin.SeverityParameter.HasValue)
                {
                    this.severityParameter.Value = origin.SeverityParameter.Value;
                }
                
                if (origin.N.HasValue)
                {
                    this.n = origin.N.Value;
                }
            }
        }

        public override int TypeId
        {
            get
            {
                return TdsConstants.Severity;
            }
        }

        /// <summary>
        /// The setter passes null through without any check.
        /// </summary>
        public TdsSeverityParameter SeverityParameter
        {
            get
            {
                return this.severityParameter.Value;
            }
            set
            {
                this.severityParameter.SetValue(value, this);
            }
        }

        public TBuilder GetSeverityParameterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdsSeverityParameter
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder<TdsSeverityParameter, TNode, TBuilder>(factory, ref this.severityParameter);
        }

        /// <summary>
        /// Shortcut that uses TdsSeverityParameter.Factory as the builder factory.
        /// </summary>
        public TdsSeverityParameter.Builder GetSeverityParameterBuilder()
        {
            return GetSeverityParameterBuilder<TdsSeverityParameter, TdsSeverityParameter.Builder>(TdsSeverityParameter.Factory);
        }

        public void SetSeverityParameterBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdsSeverityParameter
        {
            this.severityParameter.SetBuilder(builder, this);
        }

        public MemberProxy<TdsSeverityParameter> GetSeverityParameterSlot()
        {
            return CreateMemberProxy(this, static (builder) => ref builder.severityParameter);
        }

        /// <summary>
        /// Null is accepted; the setter only stores the literal and marks the builder modified.
        /// </summary>
        public TdsLiteral N
        {
            get { return this.n; }
            set
            {
                this.n = value;
                SetModified();
            }
        }

        protected override TdsSeverity BuildImpl()
        {
            // In both branches, a nested parameter builder, when present, takes precedence over a
            // stored parameter value.
            if (this.Origin != null)
            {
                return this.Origin
                    .Copy(Option.New<TdsSeverityParameter>(this.severityParameter.Builder?.Build() ?? this.severityParameter.Value), n, CopyTrackerToken);
            }

            try
            {
                // Without an origin the node comes from TdsEmit, and a null-argument failure there
                // is rethrown as a missing-member error for this builder.
                return TdsEmit.Instance.Severity(this.severityParameter.Builder?.Build() ?? this.severityParameter.Value, n, Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw this.GetMissingMemberException(ex);
            }
        }
    }
}
