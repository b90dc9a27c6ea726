/*
 * Represents an execute body whose target is a dynamic SQL name expression, together with a
 * sequence of execute options kept in the SqlExecuteBody base. Parameter expressions come from the
 * base's ArgumentList, GetName narrows Name to ISqlName, and as a dynamic SQL part the node yields
 * Name only when no argument list is present. Internal constructors reject a null name or null
 * options, while the filler and location overloads skip that check. Copy, Replace and the nested
 * Builder all produce new nodes through SqlEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
#nullable enable
namespace Miberia.AnsiSql.AST
{
  public class SqlExecuteBodyName : SqlExecuteBody, ISqlNodeWithSignatureCall, ISqlNodeWithSignature, ISqlNamedElement, ICompound, IAst, IVisitable<IAst>, ILocatable, ISqlReferencedElement, ISqlDynamicSqlPart, ISqlCompound, ISql
  {
    public readonly ISqlDynamicSqlExpr Name;
    /// <summary> The node's name. </summary>
    public new const string NodeName = @"ExecuteBodyName";
    private static NodeFactory factory;
    public virtual IEnumerable<IParameterExpression> GetParameterExpressions()
    {
      // Returns null, rather than an empty sequence, when ArgumentList is null.
      return ArgumentList?.ArgumentList.Arguments;
    }
    public ISqlName GetName()
     => Name as ISqlName;
    /// <inheritdoc/>
    ISqlDynamicSqlExpr ISqlDynamicSqlPart.GetDynamicSqlExpression()
    {
      // With an argument list present, the body reports no dynamic SQL expression; only a bare
      // name is returned.
      if (ArgumentList != null)
      {
        return null;
      }
      return Name;
    }
    /// <inheritdoc/>
    IEnumerable<DynamicSqlParameterBinding> ISqlDynamicSqlPart.GetParameterBindings()
    {
      // This node never contributes parameter bindings, so an empty array is returned every time.
      return Array.Empty<DynamicSqlParameterBinding>();
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    internal SqlExecuteBodyName(ISqlDynamicSqlExpr name, Sequence<SqlExecuteBodyOption> executeOptions) : this(MemberValidation(name, executeOptions) ? name : default, executeOptions, 0) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    static bool MemberValidation(ISqlDynamicSqlExpr name, Sequence<SqlExecuteBodyOption> executeOptions)
    {
      // Name is checked before ExecuteOptions, so when both are null the exception names "Name".
      string emptyMember =       name == null ? "Name" :
      executeOptions == null ? "ExecuteOptions" :
      null;
      if (emptyMember != null)
      {
        throw new ArgumentNullException(emptyMember, "SqlExecuteBodyName must not contain null members.");
      }
      return true;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlExecuteBodyName(ISqlDynamicSqlExpr name, Sequence<SqlExecuteBodyOption> executeOptions, int __filler) : base(executeOptions, 0)
    {
      Name = name;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    internal SqlExecuteBodyName(ISqlDynamicSqlExpr name, Sequence<SqlExecuteBodyOption> executeOptions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name, executeOptions) ? name : default, executeOptions) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlExecuteBodyName(ref LocationInfo locationInfo, ISqlDynamicSqlExpr name, Sequence<SqlExecuteBodyOption> executeOptions) : base(ref locationInfo, executeOptions)
    {
      Name = name;
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlExecuteBodyName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
    /// <summary>
    /// Builds an error node.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected internal SqlExecuteBodyName(Sequence<PlainAtom> text) : base(text) {}
    /// <summary>
    /// Builds an error node.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected internal SqlExecuteBodyName(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected SqlExecuteBodyName(PlainAtom node) : base(node) {}
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override int AstType
    {
      get
      {
        return SqlConstants.ExecuteBodyName;
      }
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot 0 is Name, and slot 1 holds the options sequence, which fills the slot itself.
      // SlotCount is 2 to match, and any other index throws.
      if (index == 0)
      {
        return slot.Fill(Name);
      }
      if (index == 1)
      {
        return ExecuteOptions.Fill(ref slot);
      }
      throw new ArgumentException("Index out of bounds");
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override int SlotCount
    {
      get
      {
        return 2;
      }
    }
    /// <summary>
    /// Gets a <see cref="Factory"/> instance that makes SqlExecuteBodyName nodes.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public static Factory<SqlExecuteBodyName, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override SqlExecuteBody CopyExecuteBody(Sequence<SqlExecuteBodyOption> executeOptions, ICopyTrackerTokenSource? trackerTokenSource)
    {
      // Passing null for the name makes Copy keep the current Name while taking the given options.
      return Copy(null, executeOptions, trackerTokenSource);
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public SqlExecuteBodyName Copy(ISqlDynamicSqlExpr name = default(ISqlDynamicSqlExpr), Sequence<SqlExecuteBodyOption> executeOptions = default(Sequence<SqlExecuteBodyOption>), ICopyTrackerTokenSource? trackerTokenSource = null)
    {
      // Each null argument falls back to this node's own value, so Copy cannot clear a member. For
      // example, Copy(executeOptions: opts) gives a node with the same Name and opts. Unlike
      // SqlExecuteBodyInto.Copy, Name is reused as it is rather than copied.
      SqlExecuteBodyName copy = SqlEmit.Instance.CreateExecuteBodyName(name ?? Name, executeOptions ?? ExecuteOptions);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    /// <summary>
    /// Replace internal nodes according to the specified context.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Both Name and ExecuteOptions go through ctx.Apply, and a new node is always built from the
      // results.
      return SqlEmit.Instance.CreateExecuteBodyName(ctx.Apply(Name), ctx.Apply(ExecuteOptions));
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    private class NodeFactory : Factory<SqlExecuteBodyName, Builder>
    {
      /// <summary>
      /// Both error forms map to the error constructors, and CreateBuilder seeds a Builder from an
      /// existing node.
      /// </summary>
      protected override SqlExecuteBodyName CreateErrorNode(ref LocationInfo location)
      {
        return new SqlExecuteBodyName(ref location);
      }
      protected override SqlExecuteBodyName CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SqlExecuteBodyName(text);
      }
      public override Builder CreateBuilder(SqlExecuteBodyName node)
      {
        return new Builder(node);
      }
    }
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    [global::System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SqlExecuteBodyName>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }
      protected override void WriteChildren(SqlExecuteBodyName node, SerializerContext ctx)
      {
        // Name is written before ExecuteOptions, and CreateObject reads them back in that same
        // order.
        ctx.Write(node.Name);
        SequenceExt.Serialize(node.ExecuteOptions, ctx);
      }
      protected override SqlExecuteBodyName CreateObject(SerializerContext ctx)
      {
        // This uses the filler constructor, so the values read back get no null check; the cast
        // throws if the first value is not an ISqlDynamicSqlExpr.
        return new SqlExecuteBodyName((ISqlDynamicSqlExpr)ctx.Read(), Sequence<SqlExecuteBodyOption>.Read(ctx), 0);
      }
    }
    /// <summary>
    /// Returned as the Serializer's Key.
    /// </summary>
    private const long uniqueKey = 639276723485688999L;
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
    public class Builder : CompoundBuilder<SqlExecuteBodyName>
    {
      private Member<ISqlDynamicSqlExpr> name;
      private Sequence<SqlExecuteBodyOption> executeOptions;
      /// <summary>
      /// Made lazily from executeOptions by ExecuteOptionsBuilder, and dropped whenever
      /// ExecuteOptions is assigned.
      /// </summary>
      private SequenceBuilder<SqlExecuteBodyOption> executeOptionsBuilder;
      public Builder(SqlExecuteBodyName? origin = null) : base(origin)
      {
        // Starting from a node copies its Name and ExecuteOptions, so members that are never
        // changed carry over into the build.
        if (Origin != null)
        {
          name.Value = Origin.Name;
          executeOptions = Origin.ExecuteOptions;
        }
      }
      public override int TypeId
      {
        get { return SqlConstants.ExecuteBodyName; }
      }
      public ISqlDynamicSqlExpr Name
      {
        set
        {
          this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
        }
        get
        {
          return name.Value;
        }
      }
      public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlDynamicSqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<ISqlDynamicSqlExpr, TNode, TBuilder>(factory, ref name);
      }
      public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlDynamicSqlExpr
      {
        name.SetBuilder(builder, this);
      }
      public MemberProxy<ISqlDynamicSqlExpr> GetNameSlot()
      {
        return CreateMemberProxy<Builder, ISqlDynamicSqlExpr>(this, static builder => ref builder.name);
      }
      public SequenceBuilder<SqlExecuteBodyOption> ExecuteOptionsBuilder
      {
        get
        {
          // The first access wraps the current executeOptions; a later assignment to
          // ExecuteOptions resets it, so the next access starts from the new value.
          return executeOptionsBuilder ?? (executeOptionsBuilder = CreateSequenceBuilder(executeOptions));
        }
      }
      public Sequence<SqlExecuteBodyOption> ExecuteOptions
      {
        get
        {
          return executeOptions;
        }
        set
        {
          executeOptions = value;
          SetModified();
          // Clearing the builder keeps BuildImpl from preferring an older builder's contents over
          // the value just set.
          executeOptionsBuilder = null;
        }
      }
      protected override SqlExecuteBodyName BuildImpl()
      {
        if (Origin != null)
        {
          // With an origin, the node is produced by Origin.Copy, so a null name or options value
          // falls back to the origin's own member instead of throwing. The CopyTrackerToken is
          // handed on for tracking.
          return Origin.Copy(name.GetValue(), executeOptionsBuilder?.Build() ?? executeOptions, CopyTrackerToken);
        }
        try
        {
          // Without an origin, all members must be present, and a pending options builder wins
          // over the stored sequence. A missing member surfaces as ArgumentNullException and is
          // rethrown through GetMissingMemberException.
          return SqlEmit.Instance.ExecuteBodyName(name.GetValue(), executeOptionsBuilder?.Build() ?? executeOptions);
        }
        catch (ArgumentNullException nullException)
        {
          throw GetMissingMemberException(nullException);
        }
      }
    }
  }
}
