/*
 * Defines an immutable syntax-tree node for an execute-as clause with three children: Execute, Aas
 * and CallerOrOwner. The node can be used as a routine characteristic and as an order-sensitive
 * DDL option. The validating internal constructors reject a null child, the filler constructor
 * serves deserialization, and the location and text constructors build error nodes for
 * NodeFactory. GetSlot, SlotCount and the nested Serializer all keep the same child order.
 * CallerOrOwner is the only child that Copy and the nested Builder let callers replace; Execute
 * and Aas are reused from the node being copied.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Visitor;

namespace Miberia.SnowFlake.Sql.Ast
{
public class SfExecuteAsClause : SqlCompound, ISqlRoutineCharacteristic, ISqlDdlOption, ISqlOrderSensitiveOption
{
    /// <summary>
    /// These children are readonly and are set only in constructors; the error-node constructors
    /// leave all three null.
    /// </summary>
    public readonly SqlKeyword Execute;
    public readonly SqlKeyword Aas;
    public readonly SfCallerOrOwner CallerOrOwner;

    public const string NodeName = "ExecuteAsClause";
    static readonly Nil InitToken;
    static NodeFactory factory;
    /// <summary>
    /// This value is returned as Serializer.Key and is the only identity the nested Serializer
    /// reports for this node type.
    /// </summary>
    const long uniqueKey = 639276724022712029L;

    /// <summary>
    /// Validation runs in the initializer before the base constructor. Because MemberValidation
    /// throws or returns true, execute is always passed on unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SfExecuteAsClause(SqlKeyword execute, SqlKeyword aas, SfCallerOrOwner callerOrOwner)
        : this(MemberValidation(execute, aas, callerOrOwner) ? execute : default, aas, callerOrOwner, default(int))
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword execute, SqlKeyword aas, SfCallerOrOwner callerOrOwner)
    {
        // Children are checked in declaration order and only the first null is reported. For
        // example, with both execute and callerOrOwner null, the exception names Execute.
        var exceptionMsg =
            execute == null ? "Execute" :
            aas == null ? "Aas" :
            callerOrOwner == null ? "CallerOrOwner" :
            null;
        if (exceptionMsg != null)
            throw new ArgumentNullException(exceptionMsg, "SfExecuteAsClause must not contain null members.");
        return true;
    }

    /// <summary>
    /// The unused __filler argument only separates this unvalidated overload from the validating
    /// one; deserialization relies on it to skip the null check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfExecuteAsClause(SqlKeyword execute, SqlKeyword aas, SfCallerOrOwner callerOrOwner, int __filler)
        : base(default(int))
    {
        // The value read here is discarded; InitToken is already set by the static constructor
        // before any instance constructor runs.
        var dummy = InitToken;
        Execute = execute;
        Aas = aas;
        CallerOrOwner = callerOrOwner;
    }

    [ExcludeFromCodeCoverage]
    internal SfExecuteAsClause(SqlKeyword execute, SqlKeyword aas, SfCallerOrOwner callerOrOwner, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(execute, aas, callerOrOwner) ? execute : default, aas, callerOrOwner)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SfExecuteAsClause(ref LocationInfo locationInfo, SqlKeyword execute, SqlKeyword aas, SfCallerOrOwner callerOrOwner)
        : base(ref locationInfo, false)
    {
        var dummy = InitToken;
        Execute = execute;
        Aas = aas;
        CallerOrOwner = callerOrOwner;
    }

    [ExcludeFromCodeCoverage]
    protected SfExecuteAsClause(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        var dummy = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal SfExecuteAsClause(Sequence<PlainAtom> text)
        : base(text)
    {
        var dummy = InitToken;
    }

    /// <summary>
    /// Passes isError true, which gives an error node whose three children stay null; NodeFactory
    /// creates location-based error nodes this way.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SfExecuteAsClause(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        var dummy = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SfExecuteAsClause(PlainAtom node)
        : base(node)
    {
        var dummy = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return SfConstants.ExecuteAsClause;
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slots 0, 1 and 2 map to Execute, Aas and CallerOrOwner, and any other index throws.
        // SlotCount and the Serializer depend on this same order.
        if (index == 0)
            return slot.Fill(Execute);
        else if (index == 1)
            return slot.Fill(Aas);
        else if (index == 2)
            return slot.Fill(CallerOrOwner);
        else
            throw new ArgumentException("Index out of bounds");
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
    public static Factory<SfExecuteAsClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SfExecuteAsClause, Builder>
    {
        protected override SfExecuteAsClause CreateErrorNode(ref LocationInfo location)
        {
            return new SfExecuteAsClause(ref location);
        }

        protected override SfExecuteAsClause CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SfExecuteAsClause(text);
        }

        public override Builder CreateBuilder(SfExecuteAsClause node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SfExecuteAsClause>
    {
        public override long Key { get { return SfExecuteAsClause.uniqueKey; } }

        protected override void WriteChildren(SfExecuteAsClause node, SerializerContext ctx)
        {
            // The write order here must match the cast order in CreateObject, because children are
            // read back positionally.
            ctx.Write(node.Execute);
            ctx.Write(node.Aas);
            ctx.Write(node.CallerOrOwner);
        }

        protected override SfExecuteAsClause CreateObject(SerializerContext ctx)
        {
            return new SfExecuteAsClause(
                (SqlKeyword)ctx.Read()
                , (SqlKeyword)ctx.Read()
                , (SfCallerOrOwner)ctx.Read()
                , default(int)
            );
        }
    }

    /// <summary>
    /// A null callerOrOwner keeps the current child. Copy() duplicates the node, while Copy(x)
    /// swaps in x and keeps Execute and Aas; TrackCopy then links the result to this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SfExecuteAsClause Copy(SfCallerOrOwner callerOrOwner = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var replca = SfEmit.Instance.CreateExecuteAsClause(
            Execute
            , Aas
            , callerOrOwner ?? CallerOrOwner
        );
        TrackCopy(replca, trackerTokenSource);
        return replca;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Every child passes through ctx.Apply and a new node is emitted, so this node is left
        // unchanged.
        return SfEmit.Instance.CreateExecuteAsClause(
            ctx.Apply(Execute)
            , ctx.Apply(Aas)
            , ctx.Apply(CallerOrOwner)
        );
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
        get { return SfLanguageServices.Instance; }
    }

    static SfExecuteAsClause()
    {
        InitToken = SfLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SfExecuteAsClause>
    {
        /// <summary>
        /// Holds either a CallerOrOwner value or a nested builder for it. The constructor seeds it
        /// from origin, so an untouched builder rebuilds the same child.
        /// </summary>
        BaseBuilder.Member<SfCallerOrOwner> callerOrOwner;

        public Builder(SfExecuteAsClause origin = null) : base(origin)
        {
            if (origin != null)
            {
                callerOrOwner.Value = origin.CallerOrOwner;
            }
        }

        public override int TypeId
        {
            get { return SfConstants.ExecuteAsClause; }
        }

        /// <summary>
        /// The setter rejects null with an ArgumentNullException and passes this builder along with
        /// the value to the member.
        /// </summary>
        public SfCallerOrOwner CallerOrOwner { get { return callerOrOwner.Value; } set { callerOrOwner.SetValue(value ?? throw new ArgumentNullException("value", "CallerOrOwner value can't be null."), this); } }
        public TBuilder GetCallerOrOwnerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SfCallerOrOwner where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref callerOrOwner); }
        public void SetCallerOrOwnerBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SfCallerOrOwner { callerOrOwner.SetBuilder(builder, this); }
        /// <summary>
        /// The lambda returns the field by reference, so the proxy works on this builder's own
        /// member rather than on a copy.
        /// </summary>
        public MemberProxy<SfCallerOrOwner> GetCallerOrOwnerSlot() { return CreateMemberProxy<Builder, SfCallerOrOwner>(this, builder => ref builder.callerOrOwner); }

        protected override SfExecuteAsClause BuildImpl()
        {
            // With an origin, the current CallerOrOwner value is passed into Copy. An edit made
            // through the builder therefore replaces the origin's child, while Execute and Aas are
            // reused.
            if (Origin != null)
                return Origin.Copy(callerOrOwner.GetValue(), CopyTrackerToken);
            try
            {
                // Without an origin, only CallerOrOwner and Comments are supplied. An
                // ArgumentNullException raised while emitting is rethrown as a missing-member
                // error.
                return SfEmit.Instance.ExecuteAsClause(
                    callerOrOwner.GetValue()
                    , Comments
                );
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
}
}
