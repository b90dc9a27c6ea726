/*
 * Defines an immutable syntax-tree node with two children, a period keyword and an
 * application-time period name, together with its factory, serializer and builder. Public
 * constructors check both children for null and then hand them to protected constructors that only
 * assign them. The factory and serializer reach the non-checking constructors directly. The
 * builder edits only the name: it copies an existing node through Copy, or builds a new one
 * through SqlEmit, turning a null-member error into a missing-member exception.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST;

public class SqlReferencePeriodSpecification : SqlCompound
{
    /// <summary>
    /// The keyword is kept as given. Copy, Replace and the builder pass it along or rebuild it, but
    /// never let a caller choose a new one.
    /// </summary>
    public readonly SqlKeyword Period;
    public readonly SqlName ApplicationTimePeriodName;

    public const string NodeName = "ReferencePeriodSpecification";

    /// <summary>
    /// Created on the first read of Factory through ??=, then shared by every later caller.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned as the serializer's Key, so it must stay unchanged for stored data to keep reading
    /// back as this node type.
    /// </summary>
    private const long uniqueKey = 639276723486489274L;

    /// <summary>
    /// The ternary runs MemberValidation before delegating, since a chained constructor call cannot
    /// run statements first. It either throws or returns true, so period passes through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlReferencePeriodSpecification(SqlKeyword period, SqlName applicationTimePeriodName)
        : this(MemberValidation(period, applicationTimePeriodName) ? period : null, applicationTimePeriodName, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword period, SqlName applicationTimePeriodName)
    {
        // Period is tested first, so when both are null the exception names Period.
        string memberName = period is null ? "Period" : applicationTimePeriodName is null ? "ApplicationTimePeriodName" : null;
        if (memberName != null)
            throw new ArgumentNullException(memberName, "SqlReferencePeriodSpecification must not contain null members.");
        return true;
    }

    /// <summary>
    /// The unused int only tells this overload apart from the checking one. It assigns without
    /// validation, and the serializer's CreateObject uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlReferencePeriodSpecification(SqlKeyword period, SqlName applicationTimePeriodName, int __filler) : base(0)
    {
        Period = period;
        ApplicationTimePeriodName = applicationTimePeriodName;
    }

    [ExcludeFromCodeCoverage]
    internal SqlReferencePeriodSpecification(SqlKeyword period, SqlName applicationTimePeriodName, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(period, applicationTimePeriodName) ? period : null, applicationTimePeriodName)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlReferencePeriodSpecification(ref LocationInfo locationInfo, SqlKeyword period, SqlName applicationTimePeriodName)
        : base(ref locationInfo, false)
    {
        Period = period;
        ApplicationTimePeriodName = applicationTimePeriodName;
    }

    [ExcludeFromCodeCoverage]
    protected SqlReferencePeriodSpecification(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlReferencePeriodSpecification(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Passes isError true to the base, making an error node with no children set.
    /// NodeFactory.CreateErrorNode uses this constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlReferencePeriodSpecification(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlReferencePeriodSpecification(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.ReferencePeriodSpecification;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot order is 0 for Period and 1 for the name, matching SlotCount 2. Any other index
        // throws.
        if (index == 0)
            return slot.Fill((Atom)Period);
        if (index == 1)
            return slot.Fill((ICompound)ApplicationTimePeriodName);
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    [ExcludeFromCodeCoverage]
    public static Factory<SqlReferencePeriodSpecification, Builder> Factory => factory ??= new NodeFactory();

    /// <summary>
    /// A null argument keeps the current name, so Copy() gives an equal node registered through
    /// TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlReferencePeriodSpecification Copy(SqlName applicationTimePeriodName = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = SqlEmit.Instance.CreateReferencePeriodSpecification(Period, applicationTimePeriodName ?? ApplicationTimePeriodName);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each child is passed through the context before the node is rebuilt, so replacements
        // inside either child carry into the new node.
        return SqlEmit.Instance.CreateReferencePeriodSpecification(ctx.Apply<SqlKeyword>(Period), ctx.Apply<SqlName>(ApplicationTimePeriodName));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlReferencePeriodSpecification, Builder>
    {
        protected override SqlReferencePeriodSpecification CreateErrorNode(ref LocationInfo location)
        {
            return new SqlReferencePeriodSpecification(ref location);
        }

        protected override SqlReferencePeriodSpecification CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlReferencePeriodSpecification(text);
        }

        public override Builder CreateBuilder(SqlReferencePeriodSpecification node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SqlReferencePeriodSpecification>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(SqlReferencePeriodSpecification node, SerializerContext ctx)
        {
            // Children are written in slot order. CreateObject reads them back in the same order,
            // so both methods must change together.
            ctx.Write<SqlKeyword>(node.Period);
            ctx.Write<SqlName>(node.ApplicationTimePeriodName);
        }

        protected override SqlReferencePeriodSpecification CreateObject(SerializerContext ctx)
        {
            return new SqlReferencePeriodSpecification((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlReferencePeriodSpecification>
    {
        /// <summary>
        /// Only the name is editable. The keyword comes from Origin or, for a new node, from
        /// SqlEmit.
        /// </summary>
        private BaseBuilder.Member<SqlName> applicationTimePeriodName;

        public Builder(SqlReferencePeriodSpecification origin = null) : base(origin)
        {
            if (origin is not null)
                applicationTimePeriodName.Value = origin.ApplicationTimePeriodName;
        }

        public override int TypeId => SqlConstants.ReferencePeriodSpecification;

        public SqlName ApplicationTimePeriodName
        {
            get => applicationTimePeriodName.Value;
            // Null is rejected here, so a missing name shows up only when nothing was ever
            // assigned.
            set => applicationTimePeriodName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ApplicationTimePeriodName value can't be null."), this);
        }

        public TBuilder GetApplicationTimePeriodNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref applicationTimePeriodName);
        }

        public void SetApplicationTimePeriodNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
        {
            applicationTimePeriodName.SetBuilder((IAstBuilder<SqlName>)builder, this);
        }

        public MemberProxy<SqlName> GetApplicationTimePeriodNameSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this,
                new BaseBuilder.MemberAccessor<SqlName, Builder>(builder => ref builder.applicationTimePeriodName));
        }

        protected override SqlReferencePeriodSpecification BuildImpl()
        {
            // With an origin, its Period is reused and only the name may differ. Without one, the
            // node is made from scratch together with the builder's Comments.
            if (Origin is not null)
                return Origin.Copy(applicationTimePeriodName.GetValue(), CopyTrackerToken);
            try
            {
                return SqlEmit.Instance.ReferencePeriodSpecification(applicationTimePeriodName.GetValue(), Comments);
            }
            catch (ArgumentNullException ex)
            {
                // An ArgumentNullException from creating the node is rethrown through
                // GetMissingMemberException instead of reaching the caller as is.
                throw GetMissingMemberException(ex);
            }
        }
    }
}
