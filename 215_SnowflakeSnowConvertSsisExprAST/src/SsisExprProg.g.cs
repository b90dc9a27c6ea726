using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
namespace Snowflake.SnowConvert.SsisExpr.AST;
/// <summary>
/// Root node of a parsed expression file: a compound whose single child slot holds the sequence of
/// top-level expressions.
/// </summary>
public class SsisExprProg : SsisExprCompound, Zenletia.Common.AST.Interfaces.ICompilationUnit
{
    private static NodeFactory? factory;

    public readonly Sequence<SsisExprExpression> Exprs;

    public const string NodeName = "Prog";

    /// <summary>
    /// Validation runs before chaining so a null sequence throws ArgumentNullException naming
    /// "Exprs" instead of producing a node with a null child.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SsisExprProg(Sequence<SsisExprExpression> exprs) : this (MemberValidation(exprs) ? exprs : null,0) {}

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Sequence<SsisExprExpression> exprs)
    {
        {if (exprs is null)
            throw new System.ArgumentNullException("Exprs", "SsisExprProg must not contain null members.");};
        return true;
    }

    /// <summary>
    /// The unused Int32 parameter only separates this unchecked constructor from the validating
    /// one; the deserializer uses it to skip validation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SsisExprProg(Sequence<SsisExprExpression> exprs, Int32 __filler) : base (0)
    {
        {Exprs = exprs;};
    }

    [ExcludeFromCodeCoverage]
    internal SsisExprProg(Sequence<SsisExprExpression> exprs, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(exprs) ? exprs : null) {}

    /// <summary>
    /// Location-tracking variant; passes isError false to the base because the members were
    /// validated by the caller.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SsisExprProg(ref Zenletia.Common.AST.LocationInfo locationInfo, Sequence<SsisExprExpression> exprs) : base(ref locationInfo, false)
    {
        {Exprs = exprs;};
    }

    [ExcludeFromCodeCoverage]
    protected SsisExprProg(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SsisExprProg(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Error-node constructor: flags the base as an error node and leaves Exprs unset (null).
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SsisExprProg(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SsisExprProg(PlainAtom node) : base(node)
    {
    }
    [ExcludeFromCodeCoverage]
    protected override Int32 AstType => SsisExprConstants.Prog;

    /// <summary>
    /// Slot 0 is the only slot, matching SlotCount of 1; any other index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Int32 GetSlot(Int32 index, ref Slot slot)
    {
        {if (index == 0)
        {
            return Exprs.Fill(ref slot);
        }
        throw new System.ArgumentException("Index out of bounds");};
    }

    [ExcludeFromCodeCoverage]
    protected override Int32 SlotCount => 1;

    [ExcludeFromCodeCoverage]
    public static Factory<SsisExprProg, Builder> Factory => factory ??= new NodeFactory();
    
    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<SsisExprProg, Builder>
    {
        protected override SsisExprProg CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new SsisExprProg(ref location);
        }

        protected override SsisExprProg CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SsisExprProg(text);
        }
        public override Builder CreateBuilder(SsisExprProg node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Exported through MEF so the serialization layer can discover it; Key must stay unique among
    /// all serializer delegates.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<SsisExprProg>
    {

        public override long Key => uniqueKey;

        protected override void WriteChildren(SsisExprProg node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            SequenceExt.Serialize(node.Exprs, ctx);;
        }
        protected override SsisExprProg CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // Reads the children in the same order WriteChildren wrote them, and uses the
            // non-validating constructor.
            return new SsisExprProg(Sequence<SsisExprExpression>.Read(ctx), 0);
        }

    }

    /// <summary>
    /// Identifies this node type in serialized data; changing it makes previously serialized trees
    /// unreadable as SsisExprProg.
    /// </summary>
    private const long uniqueKey = 639276723397388075L;

    /// <summary>
    /// A null argument keeps the current Exprs, so passing null cannot clear the sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SsisExprProg Copy(Sequence<SsisExprExpression>? exprs = null, Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        SsisExprProg copy = SsisExprEmit.Instance.CreateProg(exprs??Exprs);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        return SsisExprEmit.Instance.CreateProg(ctx.Apply(Exprs));
    }

    [ExcludeFromCodeCoverage]
    public new class Builder: Zenletia.Common.AST.CompoundBuilder<SsisExprProg>
    {

        private Sequence<SsisExprExpression> exprs;

        private Zenletia.Common.AST.SequenceBuilder<SsisExprExpression>? exprsBuilder;

        public Builder(SsisExprProg? origin=null) : base(origin)
        {
            if (origin is not null)
            {
                exprs = origin.Exprs;
            }
        }

        public override int TypeId => SsisExprConstants.Prog;

        /// <summary>
        /// Created from the current exprs on first use; edits made through it take precedence over
        /// exprs at build time.
        /// </summary>
        public Zenletia.Common.AST.SequenceBuilder<SsisExprExpression> ExprsBuilder => exprsBuilder ??= CreateSequenceBuilder(exprs);

        public Sequence<SsisExprExpression> Exprs
        {
            get => exprs;
            set
            {
                exprs = value;
                SetModified();
                // Dropping the sequence builder makes the assigned value win; otherwise edits made
                // earlier through ExprsBuilder would overwrite it at build time.
                exprsBuilder = null;
            }
        }

        protected override SsisExprProg BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(exprsBuilder?.Build() ?? exprs, CopyTrackerToken);
            }
            try
            {
                // With no origin and no exprs set, the null reaches validation, and the
                // ArgumentNullException is turned into a missing-member error.
                return SsisExprEmit.Instance.Prog(exprsBuilder?.Build()??exprs);
            } catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }

}
