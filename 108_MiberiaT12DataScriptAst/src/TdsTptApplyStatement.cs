/*
 * Represents an apply statement as an immutable syntax tree node with three parts: a
 * comma-separated sequence of apply-to operators, an optional query specification and a closing
 * semicolon. The public constructors run a null check on the two required members before the
 * protected constructors assign the fields. The error constructors build nodes from a location or
 * from raw text instead. Tree walking reads the three children by slot index, the serializer
 * writes and reads them in that same order, and Copy and Replace rebuild nodes through the shared
 * emitter. The nested Builder keeps, for each member, either a finished value or a child builder,
 * and BuildImpl prefers the built child.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast;

public class TdsTptApplyStatement : TdsStat, ITptAst
{
    //
    // Fields
    //
    public readonly Sequence<TdsTptApplyToOperator, TdsComma> ApplyToOperatorStatements;
    /// <summary>
    /// Absence is a legal state here because the value is an Option, so MemberValidation does not
    /// check it.
    /// </summary>
    public readonly Option<TdsTptApplyQuerySpec> ApplyQuerySpecification;
    public readonly TdsPunctuator Semicolon;
    //
    // Constructors
    //
    [ExcludeFromCodeCoverage]
    internal TdsTptApplyStatement(Sequence<TdsTptApplyToOperator, TdsComma> applyToOperatorStatements, Option<TdsTptApplyQuerySpec> applyQuerySpecification, TdsPunctuator semicolon) : this(MemberValidation(applyToOperatorStatements, semicolon) ? applyToOperatorStatements : null, applyQuerySpecification, semicolon, 0)
    {
    }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(Sequence<TdsTptApplyToOperator, TdsComma> applyToOperatorStatements, TdsPunctuator semicolon)
    {
        // The operator sequence is tested first, so when both members are null the exception names
        // ApplyToOperatorStatements rather than Semicolon.
        string n = applyToOperatorStatements == null ? nameof(ApplyToOperatorStatements) : semicolon == null ? nameof(Semicolon) : null;
        if (n != null)
        {
            throw new ArgumentNullException(n, "TdsTptApplyStatement must not contain null members.");
        }
        // Returns true whenever it returns at all, so it can sit inside the constructor-chaining
        // conditional and run before any field is assigned.
        return true;
    }
    [ExcludeFromCodeCoverage]
    protected TdsTptApplyStatement(Sequence<TdsTptApplyToOperator, TdsComma> applyToOperatorStatements, Option<TdsTptApplyQuerySpec> applyQuerySpecification, TdsPunctuator semicolon, int __filler) : base(0)
    {
        ApplyToOperatorStatements = applyToOperatorStatements;
        ApplyQuerySpecification = applyQuerySpecification;
        Semicolon = semicolon;
    }
    [ExcludeFromCodeCoverage]
    internal TdsTptApplyStatement(Sequence<TdsTptApplyToOperator, TdsComma> applyToOperatorStatements, Option<TdsTptApplyQuerySpec> applyQuerySpecification, TdsPunctuator semicolon, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(applyToOperatorStatements, semicolon) ? applyToOperatorStatements : null, applyQuerySpecification, semicolon)
    {
    }
    [ExcludeFromCodeCoverage]
    protected TdsTptApplyStatement(ref LocationInfo locationInfo, Sequence<TdsTptApplyToOperator, TdsComma> applyToOperatorStatements, Option<TdsTptApplyQuerySpec> applyQuerySpecification, TdsPunctuator semicolon) : base(ref locationInfo, isError: false)
    {
        ApplyToOperatorStatements = applyToOperatorStatements;
        ApplyQuerySpecification = applyQuerySpecification;
        Semicolon = semicolon;
    }
    /// <summary>
    /// Error-node constructors leave all three fields at their default values and only pass
    /// location, text or node data to the base class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdsTptApplyStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }
    [ExcludeFromCodeCoverage]
    protected internal TdsTptApplyStatement(Sequence<PlainAtom> text) : base(text)
    {
    }
    [ExcludeFromCodeCoverage]
    protected internal TdsTptApplyStatement(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
    {
    }
    [ExcludeFromCodeCoverage]
    protected TdsTptApplyStatement(PlainAtom node) : base(node)
    {
    }
    //
    // Properties
    //
    [ExcludeFromCodeCoverage]
    protected override int AstType => TdsConstants.TptApplyStatement;
    public const string NodeName = "TptApplyStatement";
    //
    // Methods
    //
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // The indices 0, 1 and 2 must stay in step with SlotCount and with the child order used by
        // Replace and the serializer; any other index throws.
        switch (index)
        {
            case 0:
                return ApplyToOperatorStatements.Fill(ref slot);
            case 1:
                return ApplyQuerySpecification.Fill(ref slot);
            case 2:
                return slot.Fill(Semicolon);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdsTptApplyStatement, Builder>
    {
        /// <summary>
        /// Used for error recovery, these overloads build error nodes from a location or from a run
        /// of raw atoms.
        /// </summary>
        protected override TdsTptApplyStatement CreateErrorNode(ref LocationInfo location)
        {
            return new TdsTptApplyStatement(ref location);
        }
        protected override TdsTptApplyStatement CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdsTptApplyStatement(text);
        }
        public override Builder CreateBuilder(TdsTptApplyStatement node)
        {
            return new Builder(node);
        }
    }
    /// <summary>
    /// Created on the first read of Factory. The check is not synchronized, so two threads reading
    /// it for the first time may each create an instance; NodeFactory holds no fields of its own.
    /// </summary>
    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<TdsTptApplyStatement, Builder> Factory => factory ?? (factory = new NodeFactory());
    [ExcludeFromCodeCoverage]
    public TdsTptApplyStatement Copy(Sequence<TdsTptApplyToOperator, TdsComma> applyToOperatorStatements = null, Nullable<Option<TdsTptApplyQuerySpec>> applyQuerySpecification = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Passing null for an argument keeps the current value. Because the spec argument is a
        // Nullable of Option, passing an empty Option clears the spec, while passing null keeps
        // it. The semicolon is always carried over unchanged.
        TdsTptApplyStatement tdsTptApplyStatement = TdsEmit.Instance.CreateTptApplyStatement(applyToOperatorStatements ?? ApplyToOperatorStatements, applyQuerySpecification.HasValue ? applyQuerySpecification.Value : ApplyQuerySpecification, Semicolon);
        // Records the new node as a copy of this one, using the optional tracker token source.
        TrackCopy(tdsTptApplyStatement, trackerTokenSource);
        return tdsTptApplyStatement;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Runs the replacer context over each child in slot order and builds a fresh node from the
        // results.
        return TdsEmit.Instance.CreateTptApplyStatement(ctx.Apply(ApplyToOperatorStatements), ctx.Apply(ApplyQuerySpecification), ctx.Apply(Semicolon));
    }
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<TdsTptApplyStatement>
    {
        public override long Key => uniqueKey;
        protected override void WriteChildren(TdsTptApplyStatement node, SerializerContext ctx)
        {
            // Children are written in slot order, and CreateObject must read them back in exactly
            // this order.
            SequenceExt.Serialize(node.ApplyToOperatorStatements, ctx);
            node.ApplyQuerySpecification.Serialize(ctx);
            ctx.Write(node.Semicolon);
        }
        protected override TdsTptApplyStatement CreateObject(SerializerContext ctx)
        {
            return new TdsTptApplyStatement(Sequence<TdsTptApplyToOperator, TdsComma>.Read(ctx), Option<TdsTptApplyQuerySpec>.Read(ctx), (TdsPunctuator)ctx.Read(), 0);
        }
    }
    /// <summary>
    /// Returned by the serializer as its Key to identify this node type, so it must not change or
    /// collide with other serializers' keys.
    /// </summary>
    private const long uniqueKey = 639276723739118892L;
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdsTptApplyStatement>
    {
        /// <summary>
        /// A finished sequence and a lazily made sequence builder can coexist; once the builder
        /// exists, BuildImpl uses its output instead of this field.
        /// </summary>
        private Sequence<TdsTptApplyToOperator, TdsComma> applyToOperatorStatements;
        private SequenceBuilder<TdsTptApplyToOperator, TdsComma> applyToOperatorStatementsBuilder;
        private BaseBuilder.Member<TdsTptApplyQuerySpec> applyQuerySpecification;
        public Builder(TdsTptApplyStatement origin = null) : base(origin)
        {
            if (origin != null)
            {
                applyToOperatorStatements = origin.ApplyToOperatorStatements;
                if (origin.ApplyQuerySpecification.HasValue)
                {
                    applyQuerySpecification.Value = origin.ApplyQuerySpecification.Value;
                }
            }
        }
        public override int TypeId => TdsConstants.TptApplyStatement;
        /// <summary>
        /// Created on first access and seeded with the current sequence, so edits made through it
        /// start from the origin's operators.
        /// </summary>
        public SequenceBuilder<TdsTptApplyToOperator, TdsComma> ApplyToOperatorStatementsBuilder => applyToOperatorStatementsBuilder ?? (applyToOperatorStatementsBuilder = CreateSequenceBuilder(applyToOperatorStatements));
        public Sequence<TdsTptApplyToOperator, TdsComma> ApplyToOperatorStatements
        {
            get
            {
                return applyToOperatorStatements;
            }
            set
            {
                applyToOperatorStatements = value;
                SetModified();
                // Discards any pending sequence builder so that BuildImpl does not overwrite the
                // newly assigned sequence with stale builder output.
                applyToOperatorStatementsBuilder = null;
            }
        }
        public TdsTptApplyQuerySpec ApplyQuerySpecification
        {
            get
            {
                return applyQuerySpecification.Value;
            }
            set
            {
                applyQuerySpecification.SetValue(value, this);
            }
        }
        public TBuilder GetApplyQuerySpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptApplyQuerySpec where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref applyQuerySpecification);
        }
        public TdsTptApplyQuerySpec.Builder GetApplyQuerySpecificationBuilder()
        {
            return GetApplyQuerySpecificationBuilder(TdsTptApplyQuerySpec.Factory);
        }
        public void SetApplyQuerySpecificationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptApplyQuerySpec
        {
            applyQuerySpecification.SetBuilder(builder, this);
        }
        public MemberProxy<TdsTptApplyQuerySpec> GetApplyQuerySpecificationSlot()
        {
            // The lambda returns the field by reference, so the proxy reads and writes this
            // builder's own member slot.
            return CreateMemberProxy<Builder, TdsTptApplyQuerySpec>(this, (builder) => ref builder.applyQuerySpecification);
        }
        protected override TdsTptApplyStatement BuildImpl()
        {
            if (Origin != null)
            {
                // With an origin, the node is built through Copy, which keeps the origin's
                // semicolon and links the result to the builder's copy tracker token.
                return base.Origin.Copy(applyToOperatorStatementsBuilder?.Build() ?? applyToOperatorStatements, Option.New(applyQuerySpecification.Builder?.Build() ?? applyQuerySpecification.Value), base.CopyTrackerToken);
            }
            try
            {
                // Without an origin, the emitter creates the node from the builder's members and
                // comments, and no semicolon is supplied from the builder here.
                return TdsEmit.Instance.TptApplyStatement(applyToOperatorStatementsBuilder?.Build() ?? applyToOperatorStatements, applyQuerySpecification.Builder?.Build() ?? applyQuerySpecification.Value, base.Comments);
            }
            catch (ArgumentNullException exception)
            {
                // A null required member surfaces as an ArgumentNullException, which is converted
                // into the builder's missing-member exception.
                throw GetMissingMemberException(exception);
            }
        }
    }
}
