/*
 * Defines an immutable syntax-tree node for an UPDATE statement. It extends the ANSI update node
 * with two optional trailing members, a returning clause and an error-logging clause, and adds the
 * factory, serializer and mutable builder that produce it. The internal constructors check the
 * four inherited required members for null and then chain to protected constructors that store all
 * six. Other constructors make error or raw-text placeholder nodes. Children are exposed by slot
 * index 0 to 5, and the serializer writes and reads them in that same order; the Builder ends
 * either by copying its origin node or by emitting a new node through OraEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
public class OraUpdateStatement : SqlUpdateStatement
{
    /// <summary>
    /// Places this member right after the inherited UpdateOptions, and ErrorLogging right after it,
    /// matching slots 4 and 5 in GetSlot and the serializer's write order.
    /// </summary>
    [Compound.After("UpdateOptions")]
    public readonly Option<OraReturningClause> ReturningClause;

    [Compound.After("ReturningClause")]
    public readonly Option<OraErrorLoggingClause> ErrorLogging;

    public const string NodeName = "UpdateStatement";

    /// <summary>
    /// Set in the static constructor from OraLanguageServices.InitToken, so this type's
    /// initialization first triggers the initialization of OraLanguageServices; every instance
    /// constructor reads it only for that effect.
    /// </summary>
    private static readonly Nil InitToken;

    /// <summary>
    /// Created on the first read of Factory and reused afterwards.
    /// </summary>
    private static NodeFactory factory;

    /// <summary>
    /// Reported by Serializer.Key.
    /// </summary>
    private const long uniqueKey = 639276723780849150L;

    /// <summary>
    /// MemberValidation runs while the chained constructor's arguments are evaluated, so a null
    /// member throws before any base constructor executes. The conditional always yields
    /// updateStart, because validation either throws or returns true. The trailing 0 selects the
    /// storing overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraUpdateStatement(SqlUpdateStart updateStart, Sequence<ISqlUpdateTarget> targetTable, SqlUpdateSetClause setClause, Sequence<SqlUpdateOption> updateOptions, Option<OraReturningClause> returningClause, Option<OraErrorLoggingClause> errorLogging)
        : this(MemberValidation(updateStart, targetTable, setClause, updateOptions) ? updateStart : null, targetTable, setClause, updateOptions, returningClause, errorLogging, 0)
    {
    }

    /// <summary>
    /// Checks the members in declaration order and reports only the first null one; with both
    /// targetTable and setClause null, the exception's parameter name is "TargetTable". The
    /// optional members are not checked. It never returns false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlUpdateStart updateStart, Sequence<ISqlUpdateTarget> targetTable, SqlUpdateSetClause setClause, Sequence<SqlUpdateOption> updateOptions)
    {
        string? argumentNullMessage = null;
        if (updateStart == null)
        {
            argumentNullMessage = "UpdateStart";
        }
        else if (targetTable == null)
        {
            argumentNullMessage = "TargetTable";
        }
        else if (setClause == null)
        {
            argumentNullMessage = "SetClause";
        }
        else if (updateOptions == null)
        {
            argumentNullMessage = "UpdateOptions";
        }
        if (argumentNullMessage != null)
        {
            throw new ArgumentNullException(argumentNullMessage, "OraUpdateStatement must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// The unused int only gives this overload a distinct signature. It skips validation, and it is
    /// the target of the validating constructor and of the serializer's CreateObject.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraUpdateStatement(SqlUpdateStart updateStart, Sequence<ISqlUpdateTarget> targetTable, SqlUpdateSetClause setClause, Sequence<SqlUpdateOption> updateOptions, Option<OraReturningClause> returningClause, Option<OraErrorLoggingClause> errorLogging, int __filler)
        : base(updateStart, targetTable, setClause, updateOptions, 0)
    {
        _ = InitToken;
        ReturningClause = returningClause;
        ErrorLogging = errorLogging;
    }

    /// <summary>
    /// Same validation as the other internal constructor, with source location information passed
    /// by reference to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraUpdateStatement(SqlUpdateStart updateStart, Sequence<ISqlUpdateTarget> targetTable, SqlUpdateSetClause setClause, Sequence<SqlUpdateOption> updateOptions, Option<OraReturningClause> returningClause, Option<OraErrorLoggingClause> errorLogging, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(updateStart, targetTable, setClause, updateOptions) ? updateStart : null, targetTable, setClause, updateOptions, returningClause, errorLogging)
    {
    }

    /// <summary>
    /// Non-validating, location-carrying counterpart that stores the two optional members after the
    /// base stores the required ones.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraUpdateStatement(ref LocationInfo locationInfo, SqlUpdateStart updateStart, Sequence<ISqlUpdateTarget> targetTable, SqlUpdateSetClause setClause, Sequence<SqlUpdateOption> updateOptions, Option<OraReturningClause> returningClause, Option<OraErrorLoggingClause> errorLogging)
        : base(ref locationInfo, updateStart, targetTable, setClause, updateOptions)
    {
        _ = InitToken;
        ReturningClause = returningClause;
        ErrorLogging = errorLogging;
    }

    /// <summary>
    /// Error-node constructor; ReturningClause and ErrorLogging keep their default values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraUpdateStatement(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Builds a node from raw text atoms; NodeFactory uses it for text-based error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraUpdateStatement(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Always passes isError true to the base; NodeFactory uses it for location-based error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraUpdateStatement(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected OraUpdateStatement(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Same constant the Builder reports as TypeId.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.UpdateStatement;

    /// <summary>
    /// Index 0 to 3 are the inherited members and 4 to 5 the added ones. Single nodes go through
    /// slot.Fill, while sequences and options fill the slot themselves. Any index outside 0 to 5,
    /// for example 6, throws ArgumentException, so this switch must stay in step with SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        return index switch
        {
            0 => slot.Fill(UpdateStart),
            1 => TargetTable.Fill(ref slot),
            2 => slot.Fill(SetClause),
            3 => UpdateOptions.Fill(ref slot),
            4 => ReturningClause.Fill(ref slot),
            5 => ErrorLogging.Fill(ref slot),
            _ => throw new ArgumentException("Index out of bounds"),
        };
    }

    /// <summary>
    /// Four inherited members plus ReturningClause and ErrorLogging.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 6;

    [ExcludeFromCodeCoverage]
    public static Factory<OraUpdateStatement, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Each argument left null keeps this node's current member, so a member cannot be cleared
    /// through Copy. The new node comes from OraEmit.CreateUpdateStatement, and TrackCopy then
    /// relates it to this node through the optional tracker token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraUpdateStatement Copy(SqlUpdateStart updateStart = null, Sequence<ISqlUpdateTarget> targetTable = null, SqlUpdateSetClause setClause = null, Sequence<SqlUpdateOption> updateOptions = null, Option<OraReturningClause>? returningClause = null, Option<OraErrorLoggingClause>? errorLogging = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        OraUpdateStatement result = OraEmit.Instance.CreateUpdateStatement(updateStart ?? UpdateStart, targetTable ?? TargetTable, setClause ?? SetClause, updateOptions ?? UpdateOptions, returningClause ?? ReturningClause, errorLogging ?? ErrorLogging);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    /// <summary>
    /// Passes every member through the context in slot order and rebuilds the node through OraEmit;
    /// unlike Copy, it does not call TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return OraEmit.Instance.CreateUpdateStatement(ctx.Apply(UpdateStart), ctx.Apply(TargetTable), ctx.Apply(SetClause), ctx.Apply(UpdateOptions), ctx.Apply(ReturningClause), ctx.Apply(ErrorLogging));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => OraLanguageServices.Instance;

    /// <summary>
    /// Runs before any instance is created, so InitToken is set before the constructors read it.
    /// </summary>
    static OraUpdateStatement()
    {
        InitToken = OraLanguageServices.InitToken;
    }

    /// <summary>
    /// Supplies error nodes, built either from a location or from raw text, and builders seeded
    /// from an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraUpdateStatement, Builder>
    {
        protected override OraUpdateStatement CreateErrorNode(ref LocationInfo location)
        {
            return new OraUpdateStatement(ref location);
        }

        protected override OraUpdateStatement CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraUpdateStatement(text);
        }

        public override Builder CreateBuilder(OraUpdateStatement node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// The MEF Export lets composition find this serializer among the ISerializerDelegate
    /// implementations.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraUpdateStatement>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// Write order must match the read order in CreateObject; single nodes go through
        /// ctx.Write, while sequences and options serialize themselves.
        /// </summary>
        protected override void WriteChildren(OraUpdateStatement node, SerializerContext ctx)
        {
            ctx.Write(node.UpdateStart);
            node.TargetTable.Serialize(ctx);
            ctx.Write(node.SetClause);
            node.UpdateOptions.Serialize(ctx);
            node.ReturningClause.Serialize(ctx);
            node.ErrorLogging.Serialize(ctx);
        }

        /// <summary>
        /// Reads members in the order WriteChildren wrote them and uses the non-validating
        /// constructor, so deserialized members are not checked for null.
        /// </summary>
        protected override OraUpdateStatement CreateObject(SerializerContext ctx)
        {
            return new OraUpdateStatement((SqlUpdateStart)ctx.Read(), Sequence<ISqlUpdateTarget>.Read(ctx), (SqlUpdateSetClause)ctx.Read(), Sequence<SqlUpdateOption>.Read(ctx), Option<OraReturningClause>.Read(ctx), Option<OraErrorLoggingClause>.Read(ctx), 0);
        }
    }

    /// <summary>
    /// A mutable counterpart of the node. Required and optional single members are held in Member
    /// wrappers that carry either a value or a nested builder. Each sequence keeps both a plain
    /// value and a lazily created SequenceBuilder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraUpdateStatement>
    {
        private BaseBuilder.Member<SqlUpdateStart> updateStart;

        private Sequence<ISqlUpdateTarget> targetTable;

        private SequenceBuilder<ISqlUpdateTarget> targetTableBuilder;

        private BaseBuilder.Member<SqlUpdateSetClause> setClause;

        private Sequence<SqlUpdateOption> updateOptions;

        private SequenceBuilder<SqlUpdateOption> updateOptionsBuilder;

        private BaseBuilder.Member<OraReturningClause> returningClause;

        private BaseBuilder.Member<OraErrorLoggingClause> errorLogging;

        public override int TypeId => OraConstants.UpdateStatement;

        public SqlUpdateStart UpdateStart
        {
            get
            {
                return updateStart.Value;
            }
            set
            {
                // Required members reject null as soon as they are set; the ReturningClause and
                // ErrorLogging setters pass their value through without this check.
                updateStart.SetValue(value ?? throw new ArgumentNullException("value", "UpdateStart value can't be null."), this);
            }
        }

        public TBuilder GetUpdateStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlUpdateStart where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Returns the nested builder for this member, created with the given factory and
            // stored in the member.
            return GetBuilder(factory, ref updateStart);
        }

        public void SetUpdateStartBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUpdateStart
        {
            updateStart.SetBuilder(builder, this);
        }

        public MemberProxy<SqlUpdateStart> GetUpdateStartSlot()
        {
            return CreateMemberProxy(this, (Builder builder) => ref builder.updateStart);
        }

        /// <summary>
        /// Created on first access from the current targetTable. Once it exists, BuildImpl uses its
        /// Build() result instead of targetTable.
        /// </summary>
        public SequenceBuilder<ISqlUpdateTarget> TargetTableBuilder => targetTableBuilder ?? (targetTableBuilder = CreateSequenceBuilder(targetTable));

        public Sequence<ISqlUpdateTarget> TargetTable
        {
            get
            {
                return targetTable;
            }
            set
            {
                // Dropping the sequence builder makes the assigned sequence win; otherwise
                // BuildImpl would still prefer the old builder's output.
                targetTable = value;
                SetModified();
                targetTableBuilder = null;
            }
        }

        public SqlUpdateSetClause SetClause
        {
            get
            {
                return setClause.Value;
            }
            set
            {
                setClause.SetValue(value ?? throw new ArgumentNullException("value", "SetClause value can't be null."), this);
            }
        }

        public TBuilder GetSetClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlUpdateSetClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref setClause);
        }

        /// <summary>
        /// Convenience overload that uses the set clause type's own factory.
        /// </summary>
        public SqlUpdateSetClause.Builder GetSetClauseBuilder()
        {
            return GetSetClauseBuilder(SqlUpdateSetClause.Factory);
        }

        public void SetSetClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUpdateSetClause
        {
            setClause.SetBuilder(builder, this);
        }

        public MemberProxy<SqlUpdateSetClause> GetSetClauseSlot()
        {
            return CreateMemberProxy(this, (Builder builder) => ref builder.setClause);
        }

        /// <summary>
        /// Same lazy pattern as TargetTableBuilder, and it is reset by the UpdateOptions setter.
        /// </summary>
        public SequenceBuilder<SqlUpdateOption> UpdateOptionsBuilder => updateOptionsBuilder ?? (updateOptionsBuilder = CreateSequenceBuilder(updateOptions));

        public Sequence<SqlUpdateOption> UpdateOptions
        {
            get
            {
                return updateOptions;
            }
            set
            {
                updateOptions = value;
                SetModified();
                updateOptionsBuilder = null;
            }
        }

        public OraReturningClause ReturningClause
        {
            get
            {
                return returningClause.Value;
            }
            set
            {
                returningClause.SetValue(value, this);
            }
        }

        public TBuilder GetReturningClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraReturningClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref returningClause);
        }

        public OraReturningClause.Builder GetReturningClauseBuilder()
        {
            return GetReturningClauseBuilder(OraReturningClause.Factory);
        }

        public void SetReturningClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraReturningClause
        {
            returningClause.SetBuilder(builder, this);
        }

        public MemberProxy<OraReturningClause> GetReturningClauseSlot()
        {
            return CreateMemberProxy(this, (Builder builder) => ref builder.returningClause);
        }

        public OraErrorLoggingClause ErrorLogging
        {
            get
            {
                return errorLogging.Value;
            }
            set
            {
                errorLogging.SetValue(value, this);
            }
        }

        public TBuilder GetErrorLoggingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraErrorLoggingClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref errorLogging);
        }

        public void SetErrorLoggingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraErrorLoggingClause
        {
            errorLogging.SetBuilder(builder, this);
        }

        public MemberProxy<OraErrorLoggingClause> GetErrorLoggingSlot()
        {
            return CreateMemberProxy(this, (Builder builder) => ref builder.errorLogging);
        }

        /// <summary>
        /// Seeds every member from the origin. Optional members are copied only when the origin's
        /// option has a value; otherwise the Member wrapper stays at its default.
        /// </summary>
        public Builder(OraUpdateStatement origin = null)
            : base(origin)
        {
            if (origin != null)
            {
                updateStart.Value = origin.UpdateStart;
                targetTable = origin.TargetTable;
                setClause.Value = origin.SetClause;
                updateOptions = origin.UpdateOptions;
                if (origin.ReturningClause.HasValue)
                {
                    returningClause.Value = origin.ReturningClause!.Value;
                }
                if (origin.ErrorLogging.HasValue)
                {
                    errorLogging.Value = origin.ErrorLogging!.Value;
                }
            }
        }

        /// <summary>
        /// For each member, a nested builder's Build() result takes priority over the stored value.
        /// </summary>
        protected override OraUpdateStatement BuildImpl()
        {
            // With an origin, the build goes through Copy so the new node is tracked against it
            // with CopyTrackerToken. A null required member here falls back to the origin's member
            // instead of failing.
            if (base.Origin != null)
            {
                // The optional members are wrapped back into options with Option.New before being
                // passed to Copy.
                return base.Origin.Copy(updateStart.GetValue(), targetTableBuilder?.Build() ?? targetTable, setClause.Builder?.Build() ?? setClause.Value, updateOptionsBuilder?.Build() ?? updateOptions, Option.New(returningClause.Builder?.Build() ?? returningClause.Value), Option.New(errorLogging.Builder?.Build() ?? errorLogging.Value), base.CopyTrackerToken);
            }
            try
            {
                // Without an origin there is no fallback. A null required member makes OraEmit
                // throw ArgumentNullException, and GetMissingMemberException converts that into
                // the builder's missing-member error.
                return OraEmit.Instance.UpdateStatement(updateStart.GetValue(), targetTableBuilder?.Build() ?? targetTable, setClause.Builder?.Build() ?? setClause.Value, updateOptionsBuilder?.Build() ?? updateOptions, returningClause.Builder?.Build() ?? returningClause.Value, errorLogging.Builder?.Build() ?? errorLogging.Value);
            }
            catch (ArgumentNullException nullException)
            {
                throw GetMissingMemberException(nullException);
            }
        }
    }
}
}
