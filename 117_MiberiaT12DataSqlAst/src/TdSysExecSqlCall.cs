/*
 * Defines a syntax-tree node for a call statement and lets dynamic-SQL analysis treat it as a
 * dynamic SQL execution. Its two members, the call keyword and a routine invocation, are stored by
 * the SqlCall base type. The internal constructors validate both members through MemberValidation
 * before chaining, and every constructor reads InitToken so the shared static initialization has
 * run first. GetSlot, Serializer and Replace all take the members in the same order, Call then
 * RoutineInvocation. The nested Builder tracks only the routine invocation, so Call is never
 * supplied by the builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Sql.Ast
{
/// <summary>
/// Represents a <see cref="TdSysExecSqlCall"/> node.
/// </summary>
public class TdSysExecSqlCall : Miberia.AnsiSql.AST.SqlCall, Miberia.T12Data.Sql.Ast.IT12DataAst, Miberia.AnsiSql.AST.ISqlDynamicSqlExecution
{
    /// <summary>
    /// The <see cref="Element"/> id for this <see cref="IAst"/>.
    /// </summary>
    new public const string NodeName = "SysExecSqlCall";

    #region Constructor members
        
    /// <summary>
    /// Creates a new <see cref="TdSysExecSqlCall"/>.
    /// </summary>
    /// <param name="routineInvocation">The <see cref="TdSysExecSqlCall"/> <see cref="RoutineInvocation"/> member.</param>
    /// <exception cref="System.ArgumentNullException">
    /// Some of the members is null.
    /// </exception>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdSysExecSqlCall(
        Miberia.AnsiSql.AST.SqlKeyword call,
        Miberia.AnsiSql.AST.SqlRoutineInvocation routineInvocation)
        : this(
            MemberValidation(call, routineInvocation) ? call : default,
            routineInvocation,
            0) { }

    /// <summary>
    /// Perform validation for constructor members.
    /// </summary>
    /// <param name="call">Parameter <see cref="Call"/>.</param>
    /// <param name="routineInvocation">Parameter <see cref="RoutineInvocation"/>.</param>
    /// <exception cref="System.ArgumentNullException">Thrown when some validation fail.</exception>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword call, Miberia.AnsiSql.AST.SqlRoutineInvocation routineInvocation)
    {
        // Checks Call first, so when both members are null the exception names Call.
        var nullMember =
            call is null ? "Call" :
            routineInvocation is null ? "RoutineInvocation" :
            default;
        if (!(nullMember is null))
            throw new System.ArgumentNullException(nullMember, "TdSysExecSqlCall must not contain null members.");
        // Returning true lets the constructor initializers run this check inside a conditional
        // before chaining to the base.
        return true;
    }


    /// <summary>
    /// Assigns the members through the base constructor without validation; the int parameter only
    /// separates this overload from the others. Serializer.CreateObject calls this constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdSysExecSqlCall(
        Miberia.AnsiSql.AST.SqlKeyword call,
        Miberia.AnsiSql.AST.SqlRoutineInvocation routineInvocation,
        int __filler)
        : base(call, routineInvocation, 0)
    {
        // Reading InitToken makes sure this type's static field, which is taken from
        // TdLanguageServices.InitToken, is initialized. The discard keeps the read without storing
        // the value.
        _ = InitToken;
    }
        
    /// <summary>
    /// Validates both members, then records the source location.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdSysExecSqlCall(
        Miberia.AnsiSql.AST.SqlKeyword call,
        Miberia.AnsiSql.AST.SqlRoutineInvocation routineInvocation,
        ref LocationInfo locationInfo)
        : this(
            ref locationInfo,
            MemberValidation(call, routineInvocation) ? call : default,
            routineInvocation) { }
            
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdSysExecSqlCall(
        ref LocationInfo locationInfo,
        Miberia.AnsiSql.AST.SqlKeyword call,
        Miberia.AnsiSql.AST.SqlRoutineInvocation routineInvocation) 
        : base(ref locationInfo, call, routineInvocation)
    {
        var _ = TdSysExecSqlCall.InitToken;
    }

    /// <summary>
    /// The error-node constructors pass the error flag or the error text to the base and set no
    /// members.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdSysExecSqlCall(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdSysExecSqlCall(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Used by NodeFactory for location-based error nodes; the base receives true as the error
    /// flag.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdSysExecSqlCall(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }
    #endregion

    #region Constructors
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdSysExecSqlCall(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }
    #endregion

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType { get { return TdConstants.SysExecSqlCall; } }

    /// <summary>
    /// Index 0 is Call and index 1 is RoutineInvocation; the ICompound cast selects that Fill
    /// overload for the invocation. Any other index throws ArgumentException.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(this.Call);
            case 1: return slot.Fill((ICompound)this.RoutineInvocation);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Must match the number of indexes GetSlot accepts.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    /// <summary>
    /// Overrides the inherited services with TdLanguageServices.Instance.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

    #region Serializer
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TdSysExecSqlCall>
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override long Key { get { return uniqueKey; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override void WriteChildren(TdSysExecSqlCall node, SerializerContext ctx)
        {
            // Call is written before RoutineInvocation. CreateObject reads the values in the same
            // order and casts each one back to its member type.
            ctx.Write(node.Call);
            ctx.Write(node.RoutineInvocation);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdSysExecSqlCall CreateObject(SerializerContext ctx)
        {
            var call = (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read();
            var routineInvocation = (Miberia.AnsiSql.AST.SqlRoutineInvocation)ctx.Read();
            // Uses the unvalidated constructor, so deserialized members are not null-checked.
            return new TdSysExecSqlCall(
                call,
                routineInvocation,
                0);
        }
    }
    #endregion
        
    /// <summary>
    /// Value reported by Serializer.Key.
    /// </summary>
    private const long uniqueKey = 639276723624297292;

    /// <summary>
    /// Initialization token, force type initializer to be executed before any instance of this type is created.
    /// </summary>
    static readonly Zenletia.Common.Nil InitToken = TdLanguageServices.InitToken;
    /// <summary>
    /// Returns the expression of the routine invocation's first argument as the dynamic SQL
    /// expression. It returns null when there is no invocation, no argument list, an empty list, or
    /// a first argument that is not a SqlArgument. For example, with the arguments ('SELECT 1', x)
    /// it returns the expression for 'SELECT 1' and ignores x.
    /// </summary>
    Miberia.AnsiSql.AST.ISqlDynamicSqlExpr Miberia.AnsiSql.AST.ISqlDynamicSqlExecution.GetDynamicSqlExpression()
    {
        var invocation = this.RoutineInvocation;
        if (invocation == null || !invocation.ArgumentList.HasValue)
            return null;
        // Arguments after the first are never examined.
        var args = invocation.ArgumentList.Value.Arguments;
        if (args.Count <= 0)
            return null;
        return (args[0] as Miberia.AnsiSql.AST.SqlArgument)?.Expr;
    }

    /// <summary>
    /// Always yields an empty sequence, so no argument is reported as a parameter binding.
    /// </summary>
    System.Collections.Generic.IEnumerable<Miberia.AnsiSql.AST.DynamicSqlParameterBinding> Miberia.AnsiSql.AST.ISqlDynamicSqlExecution.GetParameterBindings()
    {
        return System.Array.Empty<Miberia.AnsiSql.AST.DynamicSqlParameterBinding>();
    }

    #region Factory Registration
    private static NodeFactory? factory;

    /// <summary>
    /// Factory for <see cref="TdSysExecSqlCall"/>.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TdSysExecSqlCall, Builder> Factory { get {
        // Creates the factory on first access and returns the cached instance after that.
        return factory ?? (factory = new NodeFactory());
    } }

    /// <summary>
    /// Error nodes come from the two error constructors, and each builder this factory creates
    /// takes an existing node as its origin.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private sealed class NodeFactory : Factory<TdSysExecSqlCall, Builder>
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdSysExecSqlCall CreateErrorNode(ref LocationInfo location)
        {
            return new TdSysExecSqlCall(ref location);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdSysExecSqlCall CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdSysExecSqlCall(text);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override TdSysExecSqlCall.Builder CreateBuilder(TdSysExecSqlCall node)
        {
            return new TdSysExecSqlCall.Builder(node);
        }
    }
    #endregion

    /// <summary>
    /// Call is always kept from this node, and a null routineInvocation keeps the current one. The
    /// new node comes from TdEmit and goes through TrackCopy with trackerTokenSource before it is
    /// returned.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdSysExecSqlCall Copy(
        Miberia.AnsiSql.AST.SqlRoutineInvocation routineInvocation = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var newNode = TdEmit.Instance.CreateSysExecSqlCall(
            this.Call,
            routineInvocation ?? this.RoutineInvocation);
        this.TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }
    /// <summary>
    /// Passes both members through ctx.Apply and rebuilds the node through TdEmit.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TdEmit.Instance.CreateSysExecSqlCall(
            ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Call),
            ctx.Apply<Miberia.AnsiSql.AST.SqlRoutineInvocation>(this.RoutineInvocation));
    }

    #region Builder
    /// <summary>
    /// Used for creating and modifying <see cref="TdSysExecSqlCall"/> instances.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<TdSysExecSqlCall>
    {
        /// <summary>
        /// Holds either a value or a builder for RoutineInvocation, set through the property or
        /// SetRoutineInvocationBuilder; BuildImpl resolves it with GetValue.
        /// </summary>
        private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlRoutineInvocation> routineInvocation;

        public Builder(TdSysExecSqlCall origin = null) : base(origin)
        {
            if (origin != null)
            {
                // Only RoutineInvocation is loaded here; Call comes from the origin when BuildImpl
                // copies it.
                routineInvocation.Value = origin.RoutineInvocation;
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override int TypeId { get { return TdConstants.SysExecSqlCall; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Miberia.AnsiSql.AST.SqlRoutineInvocation RoutineInvocation
        {
            get { return this.routineInvocation.Value; }
            // Null is rejected here with ArgumentNullException, before any build.
            set { this.routineInvocation.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "RoutineInvocation value can't be null."), this); }
        }

        /// <summary>
        /// Gets a builder of type <typeparamref name="TBuilder"/> that allows specific changes in the <see cref="RoutineInvocation"/> member.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TBuilder GetRoutineInvocationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : Miberia.AnsiSql.AST.SqlRoutineInvocation
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // GetBuilder receives the field by reference, so the builder it returns can replace
            // the stored member.
            return this.GetBuilder<Miberia.AnsiSql.AST.SqlRoutineInvocation, TNode, TBuilder>(factory, ref routineInvocation);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public void SetRoutineInvocationBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : Miberia.AnsiSql.AST.SqlRoutineInvocation
        {
            // Stores a builder in place of a value for the member.
            this.routineInvocation.SetBuilder(builder, this);
        }

        /// <summary>
        /// Gets a <see cref="MemberProxy{TNode}"/> of type <see cref="Miberia.AnsiSql.AST.SqlRoutineInvocation"/> used for navigating and modifying the <see cref="RoutineInvocation"/>.
        /// </summary> 
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public MemberProxy<Miberia.AnsiSql.AST.SqlRoutineInvocation> GetRoutineInvocationSlot()
        {
            // The static lambda returns a reference to the builder's field, so the proxy reads and
            // writes the member in place.
            return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlRoutineInvocation>(this, static (builder) => ref builder.routineInvocation);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdSysExecSqlCall BuildImpl()
        {
            // With an origin, the build copies it with the resolved invocation and keeps the
            // origin's Call. Without one, the emitter builds the node from the invocation and
            // Comments. An ArgumentNullException from the emitter becomes the builder's
            // missing-member exception.
            if (this.Origin != null) return this.Origin.Copy(this.routineInvocation.GetValue(), this.CopyTrackerToken);
            try
            {
                return TdEmit.Instance.SysExecSqlCall(
                    this.routineInvocation.GetValue(),
                    this.Comments);
            }
            catch(System.ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }
    #endregion
}

}
