/*
 * Models a local variable assignment such as '@var = expression' as a node with two required
 * children: an Assignment part and a Value. The internal constructors run MemberValidation so that
 * neither child can be null, and the Builder's setters also reject null. Copy and Replace produce
 * new nodes through SqlEmit.Instance. The children are exposed as slot 0 (Assignment) and slot 1
 * (Value), and the nested Serializer writes and reads them in that order. The Builder starts from
 * both children of its origin, if it has one, and builds through Copy; without an origin it asks
 * SqlEmit for a new node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST;

/// <summary>
/// Indicates a local variable assignment expression like '@var = expression'
/// </summary>
[Category("Statement")]
[GrammarElement("ASSIGNMENT EXPR")]
public class SqlLocalVariableAssignExpression : SqlCompound
{
    /// <summary>
    /// Both children are required: the validating constructors and the Builder setters refuse null.
    /// </summary>
    public readonly ISqlColumnDefinitionOption Assignment;
    public readonly ISqlVariableValue Value;

    /// <summary>
    /// The name of this node.
    /// </summary>
    public const string NodeName = "LocalVariableAssignExpression";

    private static NodeFactory factory;

    /// <summary>
    /// Returned as the Serializer's Key.
    /// </summary>
    private const long uniqueKey = 639276723485574273L;

    /// <summary>
    /// MemberValidation either returns true or throws, so the conditional always forwards
    /// assignment. Its purpose is to run the null check before the chained constructor is entered.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlLocalVariableAssignExpression(ISqlColumnDefinitionOption assignment, ISqlVariableValue value)
        : this(MemberValidation(assignment, value) ? assignment : null, value, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(ISqlColumnDefinitionOption assignment, ISqlVariableValue value)
    {
        // Assignment is checked first, so if both children are null the exception names only
        // Assignment.
        string missingMember = assignment == null ? "Assignment" : value == null ? "Value" : null;
        if (missingMember != null)
        {
            throw new ArgumentNullException(missingMember, "SqlLocalVariableAssignExpression must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Stores the children without validation. The int only tells this overload apart from the
    /// others, and base(0) gives the node no location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlLocalVariableAssignExpression(ISqlColumnDefinitionOption assignment, ISqlVariableValue value, int __filler) : base(0)
    {
        Assignment = assignment;
        Value = value;
    }

    /// <summary>
    /// Validating constructor that also records the location; the arguments, including the null
    /// check, are evaluated before the chained constructor runs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlLocalVariableAssignExpression(ISqlColumnDefinitionOption assignment, ISqlVariableValue value, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(assignment, value) ? assignment : null, value)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlLocalVariableAssignExpression(ref LocationInfo locationInfo, ISqlColumnDefinitionOption assignment, ISqlVariableValue value) : base(ref locationInfo, false)
    {
        Assignment = assignment;
        Value = value;
    }

    /// <summary>
    /// Error-node constructor: both children stay null, and MemberValidation is never run.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlLocalVariableAssignExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlLocalVariableAssignExpression(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal SqlLocalVariableAssignExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlLocalVariableAssignExpression(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.LocalVariableAssignExpression;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if (index == 0)
        {
            // The children are handed to the slot as ICompound: index 0 is Assignment, 1 is Value,
            // and any other index throws.
            return slot.Fill((ICompound)Assignment);
        }
        if (index == 1)
        {
            return slot.Fill((ICompound)Value);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    /// <summary>
    /// Created on first access and then cached in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlLocalVariableAssignExpression, Builder> Factory => factory ??= new NodeFactory();

    [ExcludeFromCodeCoverage]
    public SqlLocalVariableAssignExpression Copy(ISqlColumnDefinitionOption assignment = null, ISqlVariableValue value = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument means keep the current child, so Copy can replace a child but can never
        // clear one.
        SqlLocalVariableAssignExpression copy = SqlEmit.Instance.CreateLocalVariableAssignExpression(assignment ?? Assignment, value ?? Value);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Applies the replacer to each child and emits a new node from the results.
        return SqlEmit.Instance.CreateLocalVariableAssignExpression(ctx.Apply<ISqlColumnDefinitionOption>(Assignment), ctx.Apply<ISqlVariableValue>(Value));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlLocalVariableAssignExpression, Builder>
    {
        protected override SqlLocalVariableAssignExpression CreateErrorNode(ref LocationInfo location)
        {
            return new SqlLocalVariableAssignExpression(ref location);
        }

        protected override SqlLocalVariableAssignExpression CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlLocalVariableAssignExpression(text);
        }

        public override Builder CreateBuilder(SqlLocalVariableAssignExpression node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SqlLocalVariableAssignExpression>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(SqlLocalVariableAssignExpression node, SerializerContext ctx)
        {
            // Written in slot order; CreateObject reads the children back in this same order and
            // casts each one to its interface type.
            ctx.Write<ISqlColumnDefinitionOption>(node.Assignment);
            ctx.Write<ISqlVariableValue>(node.Value);
        }

        protected override SqlLocalVariableAssignExpression CreateObject(SerializerContext ctx)
        {
            // Goes through the filler constructor, which stores the children without
            // MemberValidation and without a location.
            return new SqlLocalVariableAssignExpression((ISqlColumnDefinitionOption)ctx.Read(), (ISqlVariableValue)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlLocalVariableAssignExpression>
    {
        private BaseBuilder.Member<ISqlColumnDefinitionOption> assignment;
        private BaseBuilder.Member<ISqlVariableValue> value;

        public Builder(SqlLocalVariableAssignExpression origin = null) : base(origin)
        {
            if (origin is not null)
            {
                // Both children are taken from the origin, so changing one of them before building
                // still carries the other one into the copy.
                assignment.Value = origin.Assignment;
                value.Value = origin.Value;
            }
        }

        public override int TypeId => SqlConstants.LocalVariableAssignExpression;

        public ISqlColumnDefinitionOption Assignment
        {
            get => assignment.Value;
            // A null value throws here, as soon as it is set, rather than when the node is built.
            set => assignment.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Assignment value can't be null."), this);
        }

        public TBuilder GetAssignmentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : class, ISqlColumnDefinitionOption
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<ISqlColumnDefinitionOption, TNode, TBuilder>(factory, ref assignment);
        }

        public void SetAssignmentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlColumnDefinitionOption
        {
            assignment.SetBuilder((IAstBuilder<ISqlColumnDefinitionOption>)builder, this);
        }

        public MemberProxy<ISqlColumnDefinitionOption> GetAssignmentSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, ISqlColumnDefinitionOption>(this, builder => ref builder.assignment);
        }

        public ISqlVariableValue Value
        {
            get => value.Value;
            // Same rule as Assignment: a null value is rejected as soon as it is set.
            set => this.value.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Value value can't be null."), this);
        }

        public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : class, ISqlVariableValue
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<ISqlVariableValue, TNode, TBuilder>(factory, ref value);
        }

        public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlVariableValue
        {
            value.SetBuilder((IAstBuilder<ISqlVariableValue>)builder, this);
        }

        public MemberProxy<ISqlVariableValue> GetValueSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, ISqlVariableValue>(this, builder => ref builder.value);
        }

        protected override SqlLocalVariableAssignExpression BuildImpl()
        {
            if (Origin is not null)
            {
                // With an origin, the current members are passed to Copy. Because Copy treats null
                // as keep, a member that yields null falls back to the origin's child.
                return Origin.Copy(assignment.GetValue(), value.GetValue(), CopyTrackerToken);
            }
            try
            {
                // Without an origin, any ArgumentNullException raised by SqlEmit is turned into
                // the builder's missing-member exception.
                return SqlEmit.Instance.LocalVariableAssignExpression(assignment.GetValue(), value.GetValue());
            }
            catch (ArgumentNullException exception)
            {
                throw GetMissingMemberException(exception);
            }
        }
    }
}
