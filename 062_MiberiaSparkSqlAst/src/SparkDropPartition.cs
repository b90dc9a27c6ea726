/*
 * Defines the syntax tree node for a Spark DROP PARTITION action: an optional IF EXISTS clause
 * inherited from SparkDropAction, a comma-separated list of partition clauses and an optional
 * PURGE keyword. Nodes come from internal constructors that reject a null partition list, from the
 * nested Builder, or from Copy and Replace, and the last three create them through SparkEmit. Tree
 * walkers see the children as three ordered slots, and the nested Serializer writes and reads them
 * in that same order under a fixed key. Error nodes, holding only a location or raw text, come
 * from the lazily created NodeFactory.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;


namespace Miberia.Spark.Sql.Ast {
  using SqlChar = System.Char;
  using SqlStatement = Zenletia.Common.AST.Compound;
  using SqlString = Zenletia.Common.AST.Atom;

  
  /// <summary>
  /// <para>Represents the evaluation of binds that implement the ASTType of [SparkConstants].DropPartition.</para>
  /// <para>Serializable objects are encoded and decoded using a unique key: 639276723765195414.</para>
  /// <para>This type defines the next members: </para>
  /// <para>    PartitionClauses :[ComplexObject]</para>
  /// <para>    Purge :[ComplexObject]</para>
  /// </summary>
  [GrammarElement("DROP PARTITION", true, false)]
  [Category("DDL Content", true, false)]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Eliminar el par√°metro no utilizado.")]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "CA2201:Do not raise reserved exception types")]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Eliminar el par√°metro no utilizado.")]
  public class SparkDropPartition
         : SparkDropAction
         {
    /// <summary>
    /// <para>Represents the following child within the current production:</para>
    /// <para>  PartitionClauses:(paren-comma-list[HvPartitionClause])</para>
    /// </summary>
    public readonly Sequence<HvPartitionClause, SqlComma> PartitionClauses;

    /// <summary>
    /// <para>Represents the optional PURGE keyword of the current production.</para>
    /// </summary>
    public readonly Option<SqlKeyword> Purge;

    /// <summary>
    /// <para>Name of the node associated to the current Bind [SparkConstants].DropPartition.</para>
    /// </summary>
    public const string NodeName = "DropPartition";

    /// <summary>
    /// Returns true whenever it returns at all, so callers place it inside a
    /// constructor-initializer expression to reject a null partition list before any chained
    /// constructor runs. The thrown ArgumentNullException names the member PartitionClauses.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(Sequence<HvPartitionClause, SqlComma> partitionClauses) {
      if(partitionClauses == null) throw new System.ArgumentNullException("PartitionClauses", "SparkDropPartition must not contain null members.");

      return true;
    }

    /// <summary>
    /// The ternary always yields ifExist because MemberValidation either returns true or throws,
    /// and the trailing 0 selects the protected overload without location info. Purge is not
    /// checked, so an empty Option is accepted.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SparkDropPartition(Option<SqlIfNotExists> ifExist, Sequence<HvPartitionClause, SqlComma> partitionClauses, Option<SqlKeyword> purge) : this(MemberValidation(partitionClauses) ? ifExist : default, partitionClauses, purge, 0) { }

    /// <summary>
    /// Runs the same validation as the overload above, but forwards the caller's location info to
    /// the base by reference.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SparkDropPartition(Option<SqlIfNotExists> ifExist, Sequence<HvPartitionClause, SqlComma> partitionClauses, Option<SqlKeyword> purge, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(partitionClauses) ? ifExist : default, partitionClauses, purge) { }

    /// <summary>
    /// The unused int parameter only separates this signature from the internal validating
    /// constructor with the same member types. Nothing here checks for null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkDropPartition(Option<SqlIfNotExists> ifExist, Sequence<HvPartitionClause, SqlComma> partitionClauses, Option<SqlKeyword> purge, int __filler) : base(ifExist, 0)
    {
      PartitionClauses = partitionClauses;
      Purge = purge;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkDropPartition(ref LocationInfo locationInfo, Option<SqlIfNotExists> ifExist, Sequence<HvPartitionClause, SqlComma> partitionClauses, Option<SqlKeyword> purge) 
      : base(ref locationInfo, ifExist)
    {
      PartitionClauses = partitionClauses;
      Purge = purge;
    }

    /// <summary>
    /// This constructor and the three error-node constructors below never assign PartitionClauses
    /// or Purge, so code handling such nodes cannot rely on those members.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkDropPartition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SparkDropPartition(Sequence<PlainAtom> text) : base(text) {
    }

    /// <summary>
    /// NodeFactory.CreateErrorNode uses this constructor, and it passes true as the base error
    /// flag.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SparkDropPartition(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkDropPartition(PlainAtom node): base(node) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType {
      get {return SparkConstants.DropPartition;}
    }

    /// <summary>
    /// The slot order is IfExist, PartitionClauses, Purge, and index 0 maps to the inherited
    /// IfExist. Any index outside 0 to 2 throws, in line with a SlotCount of 3. Keep this order in
    /// step with Serializer.WriteChildren and CreateObject.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return IfExist.Fill(ref slot);
        case 1: return PartitionClauses.Fill(ref slot);
        case 2: return Purge.Fill(ref slot);
      }
      throw new System.ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get{ return 3;}
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SparkDropPartition, Builder> Factory
    {
      get {
        // The factory is created on first access and kept in the static field for later calls.
        return factory ?? (factory = new NodeFactory());
      }
    }
    
    private static NodeFactory factory = null;

    /// <summary>
    /// Supplies error nodes for a location or for raw text, and builders seeded from an existing
    /// node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SparkDropPartition, Builder>
    {
      protected override SparkDropPartition CreateErrorNode(ref LocationInfo location) {
        return new SparkDropPartition(ref location);
      }

      protected override SparkDropPartition CreateErrorNode(Sequence<PlainAtom> text) {
        return new SparkDropPartition(text);
      }

      public override Builder CreateBuilder(SparkDropPartition node) {
        return new Builder(node);
      }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<SparkDropPartition>
    {
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// Writes IfExist, PartitionClauses and Purge in that order. CreateObject reads them back in
      /// the same sequence, so changing one side requires changing the other.
      /// </summary>
      protected override void WriteChildren(SparkDropPartition node, SerializerContext ctx)
      {
        node.IfExist.Serialize(ctx);
        node.PartitionClauses.Serialize(ctx);
        node.Purge.Serialize(ctx);
      }

      /// <summary>
      /// The 0 filler argument selects the constructor without the null check, so a deserialized
      /// null partition list is not rejected here.
      /// </summary>
      protected override SparkDropPartition CreateObject(SerializerContext ctx)
      {
        return new SparkDropPartition(
        Option<SqlIfNotExists>.Read(ctx), // IfExist
        Sequence<HvPartitionClause, SqlComma>.Read(ctx), // PartitionClauses
        Option<SqlKeyword>.Read(ctx), // Purge
        0
        );
      }
    }
    
    /// <summary>
    /// Serializer.Key returns this value to identify the node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723765195414L;
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0044:Agregar modificador de solo lectura")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Eliminar el par√°metro no utilizado.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Eliminar el par√°metro no utilizado.")]
    public class Builder : CompoundBuilder<SparkDropPartition>
    {
      public override int TypeId { get { return SparkConstants.DropPartition; } }

      private BaseBuilder.Member<SqlIfNotExists> ifExist;
      public SqlIfNotExists IfExist
      {
        get { return ifExist.Value; }
        set { ifExist.SetValue(value, this); }
      }

      public TBuilder GetIfExistBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref ifExist);
      }

      public void SetIfExistBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
      {
        ifExist.SetBuilder(builder, this);
      }

      public MemberProxy<SqlIfNotExists> GetIfExistSlot()
      {
        return CreateMemberProxy(this, b => ref b.ifExist);
      }

      /// <summary>
      /// The builder keeps a plain sequence and, once one is requested, a sequence builder.
      /// BuildImpl prefers the sequence builder's result when one exists.
      /// </summary>
      private Sequence<HvPartitionClause, SqlComma> partitionClauses;
      private SequenceBuilder<HvPartitionClause, SqlComma> partitionClausesBuilder;
      public SequenceBuilder<HvPartitionClause, SqlComma> PartitionClausesBuilder
      {
        get {return
          partitionClausesBuilder ?? (partitionClausesBuilder = CreateSequenceBuilder(partitionClauses));
        }
      }

      public Sequence<HvPartitionClause, SqlComma> PartitionClauses
      {
        get {return partitionClauses;}
        // The sequence builder must be dropped because BuildImpl uses partitionClausesBuilder
        // ahead of partitionClauses. Without the reset, a builder requested earlier would override
        // the sequence just assigned.
        set { partitionClauses = value; SetModified(); partitionClausesBuilder = null; }
      }

      /// <summary>
      /// Copy reads this value as follows: null keeps the origin's PURGE as it is, true adds the
      /// PURGE keyword and false removes it.
      /// </summary>
      private bool? purge;
      public bool? Purge
      {
        get {return purge;}
        set {
          purge = value;
          SetModified();
        }
      }

      public Builder(SparkDropPartition origin = null) : base(origin)
      {
        if (origin != null)
        {
          if (origin.IfExist.HasValue) { ifExist.Value = origin.IfExist.Value; }
          partitionClauses = origin.PartitionClauses;
          // Purge becomes true when the origin has PURGE, and stays null otherwise.
          if (origin.Purge.HasValue) { purge = origin.Purge.HasValue;}
        }
      }

      protected override SparkDropPartition BuildImpl()
      {
        // With an origin, Copy produces the node, so unchanged members carry over and the copy is
        // tracked through CopyTrackerToken. For IfExist and PartitionClauses, the output of a
        // nested builder takes precedence over the stored value.
        if (Origin != null)
        {
          return Origin.Copy(
            Option.New(ifExist.Builder?.Build() ?? ifExist.Value),
            partitionClausesBuilder?.Build() ?? partitionClauses,
            purge,
            CopyTrackerToken);
        }

        // Without an origin, SparkEmit builds the node from scratch along with the collected
        // comments. Any ArgumentNullException it raises is rethrown as the exception that
        // GetMissingMemberException returns.
        try
        {
          return SparkEmit.Instance.DropPartition(
            ifExist.Builder?.Build() ?? ifExist.Value,
            partitionClausesBuilder?.Build() ?? partitionClauses,
            purge,
            Comments);
        }
        catch (System.ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
    
    /// <summary>
    /// <para>Copies current node performing a replacement on IfExist member value.</para>
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override SparkDropAction CopyDropAction(Option<SqlIfNotExists>? ifExist, ICopyTrackerTokenSource trackerTokenSource)
    {
      // Passing null for partitionClauses and purge keeps this node's current values, so only
      // IfExist can change.
      return Copy(ifExist, null, null, trackerTokenSource);
    }

    /// <summary>
    /// <para>Creates a copy of this node, replacing the members that are given; the others keep their current value.</para>
    /// </summary>
    /// <returns>
    /// <para>A [SparkConstants].DropPartition node. </para>
    /// </returns>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SparkDropPartition Copy(Option<SqlIfNotExists>? ifExist = null, Sequence<HvPartitionClause, SqlComma> partitionClauses = null, bool? purge = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Each argument falls back to the current member when it is not given. For purge, true
      // yields the Purge keyword, false an empty Option and null the current Purge. For example,
      // Copy(purge: false) on DROP PARTITION (p=1) PURGE gives the same clauses without PURGE.
      SparkDropPartition result = SparkEmit.Instance.CreateDropPartition(ifExist.HasValue ? ifExist.Value : IfExist, partitionClauses ?? PartitionClauses, purge.HasValue ? purge.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Purge : (Option<SqlKeyword>)Option.Empty : Purge);
      // Links the new node to this one as its copy, using the given token source.
      TrackCopy(result
        , trackerTokenSource 
      );
      return result;
    }

    /// <summary>
    /// <para>Replaces children with Replacer's current value.</para>
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Each child is passed through the replacer context, and a fresh node is created from
      // whatever it returns.
      return SparkEmit.Instance.CreateDropPartition(ctx.Apply(IfExist), ctx.Apply(PartitionClauses), ctx.Apply(Purge));
    }
  }

}
