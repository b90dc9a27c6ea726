/*
 * Models an EXECUTE statement as an AST node with two children, a start part and a body part, and
 * defines the abstract body type whose option sequence holds its INTO, USING, descriptor and
 * argument-list clauses. The node reports itself as a DML code unit with dynamic-SQL coverage. It
 * answers dynamic-SQL queries by asking the start part first and the body part second. Nodes come
 * from SqlEmit, the lazily built NodeFactory, the Builder or the Serializer. The internal
 * constructors reject null children, while the protected ones used for error nodes and
 * deserialization do not check them.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Linq;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
  #region SqlExecute
  [CategoryAttribute("Statement", true, false)]
  [GrammarElementAttribute("EXECUTE", true, false)]

  public class SqlExecute : SqlQuery, ISqlCodeUnit, IScriptTopLevelElement, ISqlDynamicSqlExecution    {

    #region Members

    /// <summary>
    /// Child in slot 0. It is non-null when the node is built through the internal validating
    /// constructors, and it stays null on error nodes.
    /// </summary>
    public readonly SqlExecuteStart ExecuteStart;
    public readonly SqlExecuteBody ExecuteBody;
    public const string NodeName = "Execute";
    static NodeFactory factory;
    /// <summary>
    /// Key that the Serializer reports, tying serialized data back to this node type.
    /// </summary>
    private const long uniqueKey = 639276723485678948L;
    public string CodeUnitCategory => "DML";
    public SnowFlake.Common.Script.Ast.RelationKind RelationKind => 
                SnowFlake.Common.Script.Ast.RelationKind.Execute;

    public ElementKind GetElementKind()
    {
      return ElementKind.Execute;
    }

    /// <summary>
    /// The start part is consulted first. The body part is asked only when the start part is not an
    /// ISqlDynamicSqlPart or returns null, and the result is null when neither supplies an
    /// expression.
    /// </summary>
    ISqlDynamicSqlExpr ISqlDynamicSqlExecution.GetDynamicSqlExpression()
      => ((ExecuteStart as ISqlDynamicSqlPart)?.GetDynamicSqlExpression()
         ?? (ExecuteBody as ISqlDynamicSqlPart)?.GetDynamicSqlExpression());

    /// <summary>
    /// Uses the same start-then-body order, but falls back to an empty array so callers can always
    /// enumerate the result. A non-null but empty sequence from the start part still wins over the
    /// body.
    /// </summary>
    System.Collections.Generic.IEnumerable<DynamicSqlParameterBinding> ISqlDynamicSqlExecution.GetParameterBindings()
      => (ExecuteStart as ISqlDynamicSqlPart)?.GetParameterBindings()
         ?? (ExecuteBody as ISqlDynamicSqlPart)?.GetParameterBindings()
         ?? System.Array.Empty<DynamicSqlParameterBinding>();

    /// <summary>
    /// Fixed for every EXECUTE node, whatever its children contain.
    /// </summary>
    public CoverageKind? CoverageKind => Miberia.AnsiSql.AST.CoverageKind.DYNAMIC_SQL;
    public CoverageTraits CoverageTraits =>
        CoverageTraits.Opaque;


    #endregion
    #region NodeFactory
    /// <summary>
    /// Factory class for the node SqlExecute
    /// </summary>
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<SqlExecute, SqlExecute.Builder>
    {
      /// <summary>
      /// Creates a node from the given location
      /// </summary>
      /// <param name="location">The location of the element</param>
      /// <returns>A new SqlExecute</returns>
      protected override SqlExecute CreateErrorNode(ref LocationInfo location)
      {
        return new SqlExecute(ref location);
      }

      protected override SqlExecute CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SqlExecute(text);
      }

      /// <summary>
      /// Creates a builder for the given node
      /// </summary>
      /// <param name="node">A SqlExecute node</param>
      /// <returns>A new SqlExecute.Builder</returns>
      public override SqlExecute.Builder CreateBuilder(SqlExecute node)
      {
        return new SqlExecute.Builder(node);
      }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// MemberValidation runs inside the constructor-chaining expression, so a null child throws
    /// before any field is assigned. The trailing 0 selects the protected overload that skips
    /// validation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlExecute(SqlExecuteStart executeStart, SqlExecuteBody executeBody) : this(MemberValidation(executeStart, executeBody) ? executeStart : null, executeBody, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlExecuteStart executeStart, SqlExecuteBody executeBody)
    {
      // The start part is checked first, so when both children are null the exception names
      // ExecuteStart.
      string missingMemberName = executeStart == null ? "ExecuteStart" : executeBody == null ? "ExecuteBody" : null;
      if(missingMemberName != null)
      {
        throw new ArgumentNullException(missingMemberName, "SqlExecute must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The int argument only gives this overload a distinct signature. The Serializer calls it
    /// directly, so deserialized nodes bypass MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlExecute(SqlExecuteStart executeStart, SqlExecuteBody executeBody, int __filler) : base (0)
    {
      this.ExecuteStart = executeStart;
      this.ExecuteBody = executeBody;
    }
    /// <summary>
    /// Validates like the location-free constructor, then records the location with isError false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlExecute(SqlExecuteStart executeStart, SqlExecuteBody executeBody, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(executeStart, executeBody) ? executeStart : null, executeBody)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlExecute(ref LocationInfo locationInfo, SqlExecuteStart executeStart, SqlExecuteBody executeBody) : base(ref locationInfo, false)
    {
        this.ExecuteStart = executeStart;
        this.ExecuteBody = executeBody;
    }
    /// <summary>
    /// Error-node constructors leave both children null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlExecute(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
    {
    }
    [ExcludeFromCodeCoverage]
    protected internal SqlExecute (Sequence<PlainAtom> text) : base (text)
    {
    }

    /// <summary>
    /// Passes isError true. NodeFactory.CreateErrorNode uses it to build placeholder nodes for a
    /// failed location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlExecute(ref LocationInfo locationInfo) : base (ref locationInfo, true)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SqlExecute(PlainAtom node) : base (node)
    {
    }
    #endregion

    #region Methods

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SqlConstants.Execute; }}
    /// <summary>
    /// Slot indexes follow the field order, start at 0 and body at 1, which matches SlotCount 2.
    /// Any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if(index == 0)
      {
        return slot.Fill(this.ExecuteStart);
      }
      else if(index == 1)
      {
        return slot.Fill(this.ExecuteBody);
      }
      throw new ArgumentException ("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }
    [ExcludeFromCodeCoverage]
    public static Factory<SqlExecute, SqlExecute.Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    /// <summary>
    /// A null argument means "keep this node's child", so Copy cannot clear a child. For example,
    /// Copy(executeBody: b) yields a node with the old ExecuteStart and b, and TrackCopy then
    /// records it against the token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlExecute Copy(SqlExecuteStart executeStart = null, SqlExecuteBody executeBody = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      SqlExecute copy = SqlEmit.Instance.CreateExecute(executeStart ?? this.ExecuteStart, executeBody ?? this.ExecuteBody);
      TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Rebuilds through SqlEmit with the replacer applied to each child, start before body.
      return SqlEmit.Instance.CreateExecute(ctx.Apply(this.ExecuteStart), ctx.Apply(this.ExecuteBody));
    }

    #endregion
    #region Serialization
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SqlExecute>
    {
      #region Methods
      public override long Key { get { return SqlExecute.uniqueKey; } }

      /// <summary>
      /// Write children nodes.
      /// </summary>
      /// <param name="node">Node to be written.</param>
      /// <param name="ctx">Serialization context.</param>
      protected override void WriteChildren(SqlExecute node, SerializerContext ctx)
      {
        // Write order must match the read order in CreateObject.
        ctx.Write(node.ExecuteStart);
        ctx.Write(node.ExecuteBody);
      }


      /// <summary>
      /// Creates node instance.
      /// </summary>
      /// <param name="ctx">Serialization context.</param>
      /// <returns>Node instance.</returns>
      protected override SqlExecute CreateObject(SerializerContext ctx)
      {
        // Reads the children in the order WriteChildren wrote them and uses the unvalidated filler
        // constructor.
        return new SqlExecute((SqlExecuteStart)ctx.Read(), (SqlExecuteBody)ctx.Read(), 0);
      }
      #endregion
    }

    #endregion

    #region Builder
    /// <summary>
    /// Holds one member per child. Each member carries either a finished node or a nested builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlExecute>
    {
      #region Members
      BaseBuilder.Member<SqlExecuteStart> executeStart;
      BaseBuilder.Member<SqlExecuteBody> executeBody;
      #endregion

      #region Constructors
      /// <summary>
      /// Seeding from origin lets BuildImpl produce a copy that differs only in the members changed
      /// afterwards.
      /// </summary>
      public Builder(SqlExecute origin = null) : base (origin)
      {
        if(origin != null)
        {
          this.executeStart.Value = origin.ExecuteStart;
          this.executeBody.Value = origin.ExecuteBody;
        }
      }
      #endregion

      #region Members
      public override int TypeId { get { return SqlConstants.Execute; } }
      public SqlExecuteStart ExecuteStart
      {
        get {return this.executeStart.Value; }
        // Null is rejected here, so a member can only be left unset, never set to null.
        set { this.executeStart.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ExecuteStart value can't be null."), this); }
      }
      public TBuilder GetExecuteStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode: SqlExecuteStart
        where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.executeStart);
      }
      public void SetExecuteStartBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExecuteStart
      {
        this.executeStart.SetBuilder(builder, this);
      }
      public MemberProxy<SqlExecuteStart> GetExecuteStartSlot()
      {
          return BaseBuilder.CreateMemberProxy(this, builder => ref builder.executeStart);
      }
      public SqlExecuteBody ExecuteBody
      {
        get {return this.executeBody.Value; }
        set { this.executeBody.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "ExecuteBody value can't be null."), this); }
      }
      public TBuilder GetExecuteBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode: SqlExecuteBody
        where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.executeBody);
      }
      public void SetExecuteBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExecuteBody
      {
        this.executeBody.SetBuilder(builder, this);
      }
      public MemberProxy<SqlExecuteBody> GetExecuteBodySlot()
      {
          return BaseBuilder.CreateMemberProxy(this, builder => ref builder.executeBody);
      }
      #endregion

      #region Methods
      /// <summary>
      /// With an origin, the current member values go to Origin.Copy, which substitutes the
      /// origin's children for any that are null. Without an origin, SqlEmit.Execute builds a fresh
      /// node, and a null-child ArgumentNullException is turned into the base missing-member
      /// exception. Only the second path converts that exception.
      /// </summary>
      protected override SqlExecute BuildImpl()
      {
          if(this.Origin != null)
        {
            return this.Origin.Copy(this.executeStart.GetValue(), this.executeBody.GetValue(), this.CopyTrackerToken);
        }
          try
          {
            return SqlEmit.Instance.Execute(this.executeStart.GetValue(), this.executeBody.GetValue());
          }
          catch(ArgumentNullException ex)
          {
            throw base.GetMissingMemberException(ex);
          }
      }
      #endregion
    }
    #endregion
  }
  #endregion

  #region SqlExecuteBody
  /// <summary>
  /// Subclasses provide CopyExecuteBody; the shared ExecuteOptions sequence and the clause
  /// accessors live here.
  /// </summary>
  public abstract class SqlExecuteBody : SqlCompound
  {

    #region Members

    /// <summary>
    /// Ordered options of the body; each accessor below searches this sequence.
    /// </summary>
    [LastAttribute]
    public readonly Sequence<SqlExecuteBodyOption> ExecuteOptions;
    public const string NodeName = "ExecuteBody";

    #endregion
    [ExcludeFromCodeCoverage]
        protected abstract SqlExecuteBody CopyExecuteBody(Sequence<SqlExecuteBodyOption> executeOptions, ICopyTrackerTokenSource trackerTokenSource);
      
        /// <summary>
        /// Each accessor returns the first option of its type, or null when none is present. A
        /// second clause of the same type cannot be reached through these properties.
        /// </summary>
        public SqlExecuteBodyInto IntoClause => ExecuteOptions.FirstOrDefault(clause => clause is SqlExecuteBodyInto) as SqlExecuteBodyInto;
        public SqlExecuteBodyUsing UsingClause => ExecuteOptions.FirstOrDefault(clause => clause is SqlExecuteBodyUsing) as SqlExecuteBodyUsing;
        public SqlExecuteBodyDescriptor DescriptorClause => ExecuteOptions.FirstOrDefault(clause => clause is SqlExecuteBodyDescriptor) as SqlExecuteBodyDescriptor;
        public SqlExecuteBodyArgumentList ArgumentList => ExecuteOptions.FirstOrDefault(clause => clause is SqlExecuteBodyArgumentList) as SqlExecuteBodyArgumentList;
    #region Constructors
    [ExcludeFromCodeCoverage]
    protected SqlExecuteBody(Sequence<SqlExecuteBodyOption> executeOptions, int __filler) : base(0)
    {
        this.ExecuteOptions = executeOptions;
    }

    [ExcludeFromCodeCoverage]
    protected SqlExecuteBody(ref LocationInfo locationInfo, Sequence<SqlExecuteBodyOption> executeOptions) : base(ref locationInfo, false)
    {
        this.ExecuteOptions = executeOptions;
    }
    [ExcludeFromCodeCoverage]
    protected SqlExecuteBody (ref LocationInfo locationInfo, bool isError): base (ref locationInfo, isError)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SqlExecuteBody (Sequence<PlainAtom> text): base (text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlExecuteBody(ref LocationInfo locationInfo) : base (ref locationInfo, true)
    {
    }
    [ExcludeFromCodeCoverage]
    protected SqlExecuteBody(PlainAtom node) : base (node)
    {
    }
    #endregion

    #region Methods
    /// <summary>
    /// Delegates to the subclass's CopyExecuteBody, passing the arguments through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlExecuteBody Copy(Sequence<SqlExecuteBodyOption> executeOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      return CopyExecuteBody(executeOptions, trackerTokenSource);
    }
    #endregion
  }
  #endregion
}
