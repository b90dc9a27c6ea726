/*
 * Represents a trigger's triggered statement that wraps one procedure statement as its only child.
 * Nodes come from the internal constructors, which null-check Procedure, or from Builder, whose
 * BuildImpl either copies an origin node or calls SqlEmit.Instance. The serializer writes and
 * reads the single child and rebuilds the node through the unchecked protected constructor.
 * GetSlot, Copy and Replace all expose or rebuild that same child. NodeFactory produces error
 * nodes, whose Procedure stays null.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST;

public class SqlProcedureTriggeredStatement : SqlTriggeredStatement
{
    /// <summary>
    /// Runs MemberValidation inside the constructor initializer, so a null procedure throws
    /// ArgumentNullException before the chained constructor runs. When validation returns true, the
    /// procedure passes through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlProcedureTriggeredStatement(
        ISqlTopLevelStatement procedure) 
        : this(MemberValidation(procedure) ? procedure : default, 0) {}

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(ISqlTopLevelStatement procedure)
    {
        const string message = "SqlProcedureTriggeredStatement must not contain null members.";
        if (procedure is null) throw new System.ArgumentNullException("Procedure", message);
        return true;
    }

    /// <summary>
    /// The int parameter only separates this overload from the validating one. It stores procedure
    /// without a null check, and the serializer's CreateObject calls it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlProcedureTriggeredStatement(
        ISqlTopLevelStatement procedure, 
        int __filler) 
        : base(0)
    {
        Procedure = procedure;
    }

    [ExcludeFromCodeCoverage]
    internal SqlProcedureTriggeredStatement(
        ISqlTopLevelStatement procedure, 
        ref LocationInfo locationInfo) 
        : this(ref locationInfo, MemberValidation(procedure) ? procedure : default) {}

    /// <summary>
    /// Same as the int overload, but it records the source location and passes isError false,
    /// marking a well-formed node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlProcedureTriggeredStatement(
        ref LocationInfo locationInfo, 
        ISqlTopLevelStatement procedure) 
        : base(ref locationInfo, false)
    {
        Procedure = procedure;
    }

    [ExcludeFromCodeCoverage]
    protected SqlProcedureTriggeredStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

    /// <summary>
    /// The error-node constructors below leave Procedure null. The LocationInfo-only overload
    /// passes isError true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlProcedureTriggeredStatement(Sequence<PlainAtom> text) : base(text) {}
    [ExcludeFromCodeCoverage]
    protected internal SqlProcedureTriggeredStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    [ExcludeFromCodeCoverage]
    protected SqlProcedureTriggeredStatement(PlainAtom node) : base(node) {}

    /// <summary>
    /// The Procedure that can only be one of the following node types:
    /// - <see cref="SqlCreateProcedureStatement"/> | <see cref="SqlAlterProcedureStatement"/>
    /// </summary>
    public readonly ISqlTopLevelStatement Procedure;
    public const string NodeName = "ProcedureTriggeredStatement";
    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.ProcedureTriggeredStatement;
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Procedure);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    /// <summary>
    /// Created on first access to Factory, then cached.
    /// </summary>
    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<SqlProcedureTriggeredStatement, Builder> Factory => factory ?? (factory = new NodeFactory());
    /// <summary>
    /// A null argument keeps the current Procedure, so Copy() with no arguments gives a node with
    /// the same child. TrackCopy then links the result through the given token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlProcedureTriggeredStatement Copy(ISqlTopLevelStatement? procedure = default, ICopyTrackerTokenSource? trackerTokenSource = default)
    {
        var result = SqlEmit.Instance.CreateProcedureTriggeredStatement(procedure ?? Procedure);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Rebuilds the node from Procedure after the context's replacement has been applied to it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
        SqlEmit.Instance.CreateProcedureTriggeredStatement(
            ctx.Apply(Procedure));

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlProcedureTriggeredStatement, Builder>
    {
        protected override SqlProcedureTriggeredStatement CreateErrorNode(ref LocationInfo location)
        {
            return new SqlProcedureTriggeredStatement(ref location);
        }

        protected override SqlProcedureTriggeredStatement CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlProcedureTriggeredStatement(text);
        }

        public override Builder CreateBuilder(SqlProcedureTriggeredStatement node) =>
            new Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlProcedureTriggeredStatement>
    {
        private const long uniqueKey = 639276723486512626;

        public override long Key
        {
            get { return uniqueKey; }
        }

        /// <summary>
        /// Writes the one child. CreateObject must read children back in this same order.
        /// </summary>
        protected override void WriteChildren(SqlProcedureTriggeredStatement node, SerializerContext ctx)
        {
            ctx.Write((ISqlTopLevelStatement)node.Procedure);
        }

        /// <summary>
        /// Uses the non-validating constructor, so a null read from the stream is stored as it is.
        /// </summary>
        protected override SqlProcedureTriggeredStatement CreateObject(SerializerContext ctx)
        {
            var child0 =  (ISqlTopLevelStatement)ctx.Read();
            return new SqlProcedureTriggeredStatement(child0, 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlProcedureTriggeredStatement>
    {
        private BaseBuilder.Member<ISqlTopLevelStatement> procedure;

        /// <summary>
        /// Seeds the procedure member from origin, so an unchanged builder reproduces the same
        /// child.
        /// </summary>
        public Builder(SqlProcedureTriggeredStatement origin = default(SqlProcedureTriggeredStatement)) : base(origin)
        {
            if (origin is not null)
            {
                this.procedure.Value = origin.Procedure;
            }
        }

        public override int TypeId => SqlConstants.ProcedureTriggeredStatement;

        /// <summary>
        /// The setter rejects null at assignment time instead of waiting for BuildImpl.
        /// </summary>
        public ISqlTopLevelStatement Procedure
        {
            get => this.procedure.Value;
            set => this.procedure.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Procedure value can't be null."), this);
        }
        public TBuilder GetProcedureBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlTopLevelStatement where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.procedure);
        public void SetProcedureBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlTopLevelStatement => this.procedure.SetBuilder(builder, this);

        public MemberProxy<ISqlTopLevelStatement> GetProcedureSlot()
        {
            return CreateMemberProxy<Builder, ISqlTopLevelStatement>(this, builder => ref builder.procedure);
        }
        /// <summary>
        /// With an origin, it copies that node using the current procedure member and the builder's
        /// CopyTrackerToken. Otherwise it creates a fresh node through SqlEmit.Instance and
        /// rethrows any ArgumentNullException as the exception from GetMissingMemberException.
        /// </summary>
        protected override SqlProcedureTriggeredStatement BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(
                    procedure.GetValue(), 
                    CopyTrackerToken);
            }

            try
            {
                return SqlEmit.Instance.ProcedureTriggeredStatement(
                    procedure.GetValue());
            }
            catch (System.ArgumentNullException ouch)
            {
                throw GetMissingMemberException(ouch);
            }
        }
    }
}
