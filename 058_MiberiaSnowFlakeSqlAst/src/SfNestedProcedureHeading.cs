/*
 * An immutable syntax-tree node with three children: a name, the procedure keyword and a parameter
 * list. Public constructors validate the children and then chain to protected constructors that
 * assign the fields. GetSlot walks the children for traversal, while Copy and Replace produce
 * changed nodes. The nested Serializer writes and reads the children in one fixed order. The
 * nested Builder edits Name and ParametersList and turns them back into a node in BuildImpl.
 */
#nullable enable
#pragma warning disable
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

/// <remarks>
/// class NestedProcedureHeading is Compound implements ISqlStartRoutineDefinition =
///    Name(Name -&gt; SqlName) Procedure ParametersList(ParametersList -&gt; SqlParameterList) ;
/// </remarks>
public class SfNestedProcedureHeading : SfCompound, ISqlStartRoutineDefinition
{
    /// <summary>
    /// The children appear in the same order in GetSlot, WriteChildren and CreateObject, and the
    /// validating constructors reject null for each of them.
    /// </summary>
    public readonly SqlName Name;
    public readonly SqlKeyword Procedure;
    public readonly SqlParameterList ParametersList;
    /// <summary>AST node name: <c>NestedProcedureHeading</c>.</summary>
    public const string NodeName = "NestedProcedureHeading";

    /// <summary>
    /// Created on the first read of Factory and reused on every later read.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Returned as Serializer.Key.
    /// </summary>
    private const long uniqueKey = 639276724022930738L;

    // Constructors

    [ExcludeFromCodeCoverage]
    internal SfNestedProcedureHeading(SqlName name, SqlKeyword procedure, SqlParameterList parametersList)
        : this(MemberValidation(name, procedure, parametersList) ? name : default(SqlName), procedure, parametersList, 0)
    { }

    /// <summary>
    /// Checks Name, then Procedure, then ParametersList, and throws for the first null it finds.
    /// For example, if both procedure and parametersList are null, the exception names "Procedure".
    /// It returns true so it can sit inside the constructor-initializer ternary, which makes the
    /// check run before any chained constructor assigns fields.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlName name, SqlKeyword procedure, SqlParameterList parametersList)
    {
        var paramName =
            name == null ? "Name"
            : procedure == null ? "Procedure"
            : parametersList == null ? "ParametersList"
            : null;
        if (paramName != null) { throw new ArgumentNullException(paramName, "SfNestedProcedureHeading must not contain null members."); }
        return true;
    }

    /// <summary>
    /// The unused int only selects this overload. It assigns the fields without validation, and
    /// Serializer.CreateObject relies on this by passing 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfNestedProcedureHeading(SqlName name, SqlKeyword procedure, SqlParameterList parametersList, int __filler)
        : base(0)
    {
        Name = name;
        Procedure = procedure;
        ParametersList = parametersList;
    }

    /// <summary>
    /// Validates the children like the other internal constructor, then keeps the source location
    /// by passing it on by ref.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfNestedProcedureHeading(SqlName name, SqlKeyword procedure, SqlParameterList parametersList, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(name, procedure, parametersList) ? name : default(SqlName), procedure, parametersList)
    { }

    /// <summary>
    /// Passes isError false, so the node counts as a normal parsed node at that location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfNestedProcedureHeading(ref LocationInfo locationInfo, SqlName name, SqlKeyword procedure, SqlParameterList parametersList)
    : base(ref locationInfo, false)
    {
        Name = name;
        Procedure = procedure;
        ParametersList = parametersList;
    }

    /// <summary>
    /// Leaves every child null, with the error flag set by the caller.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfNestedProcedureHeading(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { }

    /// <summary>
    /// Error node built from raw text; Name, Procedure and ParametersList stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfNestedProcedureHeading(Sequence<PlainAtom> text)
        : base(text) { }

    /// <summary>
    /// Error node with a location; its children stay null. NodeFactory.CreateErrorNode uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfNestedProcedureHeading(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    { }

    [ExcludeFromCodeCoverage]
    protected SfNestedProcedureHeading(PlainAtom node)
        : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SfConstants.NestedProcedureHeading; } }

    // Children
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is Name, 1 is Procedure and 2 is ParametersList. Any other index throws, so this
        // switch must stay in step with SlotCount.
        switch (index) {
            case 0: return slot.Fill(Name);
            case 1: return slot.Fill(Procedure);
            case 2: return slot.Fill(ParametersList);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    [ExcludeFromCodeCoverage]
    public static Factory<SfNestedProcedureHeading, Builder> Factory => factory ?? (factory = new NodeFactory());

    // Copy

    [ExcludeFromCodeCoverage]
    public SfNestedProcedureHeading Copy(
        SqlName? name = null,
        SqlParameterList? parametersList = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument keeps the current child, so Copy cannot clear a member. Procedure is
        // always reused from this node.
        var result = SfEmit.Instance.CreateNestedProcedureHeading(
            (name == null) ? Name : name,
            Procedure,
            (parametersList == null) ? ParametersList : parametersList);
        // Links the new node to this one through the optional token source.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Unlike Copy, this also passes Procedure through the context, so every child may be
        // swapped.
        return SfEmit.Instance.CreateNestedProcedureHeading(
            ctx.Apply(Name),
            ctx.Apply(Procedure),
            ctx.Apply(ParametersList));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SfNestedProcedureHeading, Builder>
    {
        /// <summary>
        /// Both overloads build error nodes whose children are null.
        /// </summary>
        protected override SfNestedProcedureHeading CreateErrorNode(ref LocationInfo location) { return new SfNestedProcedureHeading(ref location); }

        protected override SfNestedProcedureHeading CreateErrorNode(Sequence<PlainAtom> text) { return new SfNestedProcedureHeading(text); }

        public override Builder CreateBuilder(SfNestedProcedureHeading node) { return new Builder(node); }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfNestedProcedureHeading>
    {
        /// <summary>
        /// Ties this serializer to the node type through the constant key.
        /// </summary>
        public override long Key { get { return uniqueKey; } }

        protected override void WriteChildren(SfNestedProcedureHeading node, SerializerContext ctx)
        {
            // The write order must match the read order in CreateObject, or the casts there will
            // fail or mix up the children.
            ctx.Write(node.Name);
            ctx.Write(node.Procedure);
            ctx.Write(node.ParametersList);
        }

        protected override SfNestedProcedureHeading CreateObject(SerializerContext ctx)
        {
            // Reads in write order and passes 0 to reach the non-validating constructor, so null
            // children are not rejected here.
            return new SfNestedProcedureHeading(
                (SqlName)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                (SqlParameterList)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfNestedProcedureHeading>
    {
        /// <summary>
        /// There is no member for Procedure. When the builder has an origin, Procedure comes from
        /// Origin.Copy, which reuses it.
        /// </summary>
        private Member<SqlName> name;
        private Member<SqlParameterList> parametersList;

        public Builder(SfNestedProcedureHeading origin = null) : base(origin)
        {
            // Seeds both members from the origin so that unchanged values survive BuildImpl.
            if (origin != null) {
                name.Value = origin.Name;
                parametersList.Value = origin.ParametersList;
            }
        }

        public override int TypeId { get { return SfConstants.NestedProcedureHeading; } }

        /// <value> Can't be <c>null</c>.</value>
        /// <exception cref="ArgumentNullException"> Setting value to <c>null</c>.</exception>
        public SqlName Name { get { return name.Value; } set {
            // A null value is rejected at once, before the member is changed.
            name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
        } }

        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
        { return ((IBaseBuilder)this).GetBuilder(factory, ref name); }

        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
        { name.SetBuilder(builder, this); }

        /// <summary>
        /// Gives a proxy bound to the name field by ref, so edits through it reach this builder.
        /// </summary>
        public MemberProxy<SqlName> GetNameSlot()
        { return BaseBuilder.CreateMemberProxy(this, member => ref member.name); }

        /// <value> Can't be <c>null</c>.</value>
        /// <exception cref="ArgumentNullException"> Setting value to <c>null</c>.</exception>
        public SqlParameterList ParametersList { get { return parametersList.Value; } set {
            parametersList.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ParametersList value can't be null."), this);
        } }

        public TBuilder GetParametersListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlParameterList where TBuilder : BaseBuilder, IAstBuilder<TNode>
        { return ((IBaseBuilder)this).GetBuilder(factory, ref parametersList); }

        public SqlParameterList.Builder GetParametersListBuilder()
        { return GetParametersListBuilder((IBuilderFactory<SqlParameterList, SqlParameterList.Builder>)SqlParameterList.Factory); }

        public void SetParametersListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParameterList
        { parametersList.SetBuilder(builder, this); }

        public MemberProxy<SqlParameterList> GetParametersListSlot()
        { return BaseBuilder.CreateMemberProxy(this, member => ref member.parametersList); }

        protected override SfNestedProcedureHeading BuildImpl()
        {
            // With an origin, the node is rebuilt through Copy. A pending ParametersList
            // sub-builder is built and takes precedence over the stored value, and null results
            // fall back to the origin's children inside Copy.
            if (Origin != null) {
                return Origin.Copy(
                    name: name.GetValue(),
                    parametersList: ((IBuilder<SqlParameterList>)parametersList.Builder)?.Build() ?? parametersList.Value,
                    trackerTokenSource: CopyTrackerToken);
            }
            try {
                // Without an origin, a new node is emitted with the builder's comments attached.
                return SfEmit.Instance.NestedProcedureHeading(
                    name.GetValue(),
                    ((IBuilder<SqlParameterList>)parametersList.Builder)?.Build() ?? parametersList.Value,
                    Comments);
            }
            catch (ArgumentNullException x) {
                // An ArgumentNullException from an unset member is turned into the builder's
                // missing-member exception.
                throw GetMissingMemberException(x);
            }
        }
    }
}
