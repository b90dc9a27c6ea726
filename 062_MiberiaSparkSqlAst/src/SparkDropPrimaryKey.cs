/*
 * Defines the syntax tree node for the Spark ALTER TABLE DROP PRIMARY KEY action: the required
 * PRIMARY and KEY keywords, the IF EXISTS option inherited from SparkDropAction, and an optional
 * CASCADE or RESTRICT keyword. Internal constructors reject null keywords, while Builder, Copy and
 * Replace create nodes through SparkEmit. Tree walkers see four ordered slots, and the nested
 * Serializer writes and reads the same four children under a fixed key. The builder holds the
 * cascade choice as a nullable enum, so BuildImpl must treat a cleared choice differently from an
 * unchanged one.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;


namespace Miberia.Spark.Sql.Ast {
  using SqlChar = System.Char;
  using SqlStatement = Zenletia.Common.AST.Compound;
  using SqlString = Zenletia.Common.AST.Atom;

  
  /// <summary>
  /// <para>Represents the evaluation of binds that implement the ASTType of [SparkConstants].DropPrimaryKey.</para>
  /// <para>Serializable objects are encoded and decoded using a unique key: 639276723765196956.</para>
  /// <para>This type defines the next members: </para>
  /// <para>    Primary :[ComplexObject]</para>
  /// <para>    Key :[ComplexObject]</para>
  /// <para>    CascadeOrRestrict :[ComplexObject]</para>
  /// </summary>
  [GrammarElement("ALTER TABLE DROP PRIMARY KEY", true, false)]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Eliminar el par√°metro no utilizado.")]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "CA2201:Do not raise reserved exception types")]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Eliminar el par√°metro no utilizado.")]
  public class SparkDropPrimaryKey
         : SparkDropAction
         {
    /// <summary>
    /// <para>Represents the following child within the current production:</para>
    /// <para>  PRIMARY:PRIMARY</para>
    /// </summary>
    [First]
    public readonly SqlKeyword Primary;

    /// <summary>
    /// <para>Represents the following child within the current production:</para>
    /// <para>  KEY:KEY</para>
    /// </summary>
    [After("Primary")]
    public readonly SqlKeyword Key;

    /// <summary>
    /// <para>Represents the following child within the current production:</para>
    /// <para>  CascadeOrRestrict:CascadeRestrictOpt</para>
    /// </summary>
    [After("IfExist")]
    public readonly Option<SqlCascadeRestrictKeyword> CascadeOrRestrict;

    /// <summary>
    /// <para>Name of the node associated to the current Bind [SparkConstants].DropPrimaryKey.</para>
    /// </summary>
    public const string NodeName = "DropPrimaryKey";

    /// <summary>
    /// The ternary always yields primary, because MemberValidation returns true or throws. This
    /// runs the null checks before the chained constructor, and the trailing 0 picks the overload
    /// that does no checks.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SparkDropPrimaryKey(SqlKeyword primary, SqlKeyword key, Option<SqlIfNotExists> ifExist, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict)
      : this(MemberValidation(primary, key) ? primary : null, key, ifExist, cascadeOrRestrict, 0) {
    }
   
    /// <summary>
    /// Checks Primary before Key, so when both are null the exception names Primary. IfExist and
    /// CascadeOrRestrict are optional and are not checked.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword primary, SqlKeyword key) {
      if(primary == null) throw new System.ArgumentNullException("Primary", "SparkDropPrimaryKey must not contain null members.");
      if(key == null) throw new System.ArgumentNullException("Key", "SparkDropPrimaryKey must not contain null members.");

      return true;
    }

    /// <summary>
    /// The filler int only separates this signature from the internal validating one with the same
    /// member types. Nothing here checks for null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkDropPrimaryKey(SqlKeyword primary, SqlKeyword key, Option<SqlIfNotExists> ifExist, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict, int __filler) : base(ifExist, 0)
    {
      Primary = primary;
      Key = key;
      CascadeOrRestrict = cascadeOrRestrict;
    }

    /// <summary>
    /// This validating overload also passes location info to the base by reference.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SparkDropPrimaryKey(SqlKeyword primary, SqlKeyword key, Option<SqlIfNotExists> ifExist, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict, ref LocationInfo locationInfo)
                   : this(ref locationInfo, MemberValidation(primary, key) ? primary : null, key, ifExist, cascadeOrRestrict)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkDropPrimaryKey(ref LocationInfo locationInfo, SqlKeyword primary, SqlKeyword key, Option<SqlIfNotExists> ifExist, Option<SqlCascadeRestrictKeyword> cascadeOrRestrict) 
      : base(ref locationInfo, ifExist)
    {
      Primary = primary;
      Key = key;
      CascadeOrRestrict = cascadeOrRestrict;
    }

    /// <summary>
    /// This constructor and the three error-node constructors below never assign Primary, Key or
    /// CascadeOrRestrict, so code handling error nodes cannot rely on them.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkDropPrimaryKey(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SparkDropPrimaryKey(Sequence<PlainAtom> text) : base(text) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SparkDropPrimaryKey(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkDropPrimaryKey(PlainAtom node): base(node) {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType {
      get {return SparkConstants.DropPrimaryKey;}
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slots follow the textual order PRIMARY, KEY, IF EXISTS, CASCADE/RESTRICT, which the First
      // and After attributes on the fields also express. Indexes outside 0 to 3 throw, in line
      // with SlotCount. Primary and Key are plain nodes filled through the slot, while the two
      // Options fill the slot themselves.
      switch (index)
      {
        case 0: return slot.Fill(Primary);
        case 1: return slot.Fill(Key);
        case 2: return IfExist.Fill(ref slot);
        case 3: return CascadeOrRestrict.Fill(ref slot);
      }
      throw new System.ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get{ return 4;}
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SparkDropPrimaryKey, Builder> Factory
    {
      get {
        // The factory is created on first access and then reused from the static field.
        return factory ?? (factory = new NodeFactory());
      }
    }
    
    private static NodeFactory factory = null;

    /// <summary>
    /// Supplies error nodes from a location or from raw text, and builders seeded from an existing
    /// node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SparkDropPrimaryKey, Builder>
    {
      protected override SparkDropPrimaryKey CreateErrorNode(ref LocationInfo location) {
        return new SparkDropPrimaryKey(ref location);
      }

      protected override SparkDropPrimaryKey CreateErrorNode(Sequence<PlainAtom> text) {
        return new SparkDropPrimaryKey(text);
      }

      public override Builder CreateBuilder(SparkDropPrimaryKey node) {
        return new Builder(node);
      }
    }
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<SparkDropPrimaryKey>
    {
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// The write order here must match the read order in CreateObject. The plain keywords go
      /// through ctx.Write and are cast back to SqlKeyword when read.
      /// </summary>
      protected override void WriteChildren(SparkDropPrimaryKey node, SerializerContext ctx)
      {
        ctx.Write(node.Primary);
        ctx.Write(node.Key);
        node.IfExist.Serialize(ctx);
        node.CascadeOrRestrict.Serialize(ctx);
      }

      /// <summary>
      /// The 0 filler selects the constructor without null checks, so deserialized keywords are not
      /// validated here.
      /// </summary>
      protected override SparkDropPrimaryKey CreateObject(SerializerContext ctx)
      {
        return new SparkDropPrimaryKey(
        (SqlKeyword)ctx.Read(), // Primary
        (SqlKeyword)ctx.Read(), // Key
        Option<SqlIfNotExists>.Read(ctx), // IfExist
        Option<SqlCascadeRestrictKeyword>.Read(ctx), // CascadeOrRestrict
        0
        );
      }
    }
    
    /// <summary>
    /// Serializer.Key returns this value to identify this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723765196956L;
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0044:Agregar modificador de solo lectura")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Eliminar el par√°metro no utilizado.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Eliminar el par√°metro no utilizado.")]
    public class Builder : CompoundBuilder<SparkDropPrimaryKey>
    {
      public override int TypeId { get { return SparkConstants.DropPrimaryKey; } }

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
      /// The cascade choice is held as a nullable enum rather than as a node. Null means no choice,
      /// and BuildImpl handles it differently depending on whether the origin had a clause.
      /// </summary>
      private System.Nullable<CascadeRestrictKeyword> cascadeOrRestrict;
      public System.Nullable<CascadeRestrictKeyword> CascadeOrRestrict
      {
        get {return cascadeOrRestrict;}
        set {
          cascadeOrRestrict = value;
          SetModified();
        }
      }

      public Builder(SparkDropPrimaryKey origin = null) : base(origin)
      {
        if (origin != null)
        {
          if (origin.IfExist.HasValue) { ifExist.Value = origin.IfExist.Value; }
          // Converts the stored keyword node to the enum by casting its Kind.
          if (origin.CascadeOrRestrict.HasValue) { cascadeOrRestrict = (CascadeRestrictKeyword)((SqlKeyword)origin.CascadeOrRestrict.Value).Kind;}
        }
      }

      protected override SparkDropPrimaryKey BuildImpl()
      {
        if (Origin != null)
        {
          // This branch runs only when the origin had CASCADE or RESTRICT and the builder's value
          // is null. The constructor copies any origin value, so a null here means the caller
          // cleared it. Primary and Key come from the origin, and TrackCopy then links the result
          // to the origin just as Copy would.
          if (!cascadeOrRestrict.HasValue && Origin.CascadeOrRestrict.HasValue)
          {
            // Copy keeps the clause when given null, so a cleared clause is emitted directly.
            SparkDropPrimaryKey result = SparkEmit.Instance.CreateDropPrimaryKey(Origin.Primary, Origin.Key, Option.New(ifExist.Builder?.Build() ?? ifExist.Value), Option.New((SqlCascadeRestrictKeyword)null));
            Origin.TrackCopy(result, CopyTrackerToken);
            return result;
          }
          // Otherwise Copy is used. Here a null cascadeOrRestrict means the origin had none, so
          // keeping the origin's value yields the same empty clause.
          return Origin.Copy(
            Option.New(ifExist.Builder?.Build() ?? ifExist.Value),
            cascadeOrRestrict,
            CopyTrackerToken);
        }

        // Without an origin, the emitter receives only IfExist, the cascade choice and the
        // collected comments. Any ArgumentNullException it raises is rethrown as the exception
        // that GetMissingMemberException returns.
        try
        {
          return SparkEmit.Instance.DropPrimaryKey(
            ifExist.Builder?.Build() ?? ifExist.Value,
            cascadeOrRestrict,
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
      // Passing null for the cascade choice keeps this node's CascadeOrRestrict, so only IfExist
      // is replaced.
      return Copy(ifExist, null, trackerTokenSource);
    }

    /// <summary>
    /// <para>Creates a copy of this node, replacing the members that are given; the others keep their current value.</para>
    /// </summary>
    /// <returns>
    /// <para>A [SparkConstants].DropPrimaryKey node. </para>
    /// </returns>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SparkDropPrimaryKey Copy(Option<SqlIfNotExists>? ifExist = null, CascadeRestrictKeyword? cascadeOrRestrict = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Primary and Key are always reused from this node. A given enum value is cast to a keyword
      // node and wrapped in an Option, while null keeps the current clause. Copy therefore cannot
      // remove an existing clause, which is why BuildImpl has its own path for a cleared one.
      SparkDropPrimaryKey result = SparkEmit.Instance.CreateDropPrimaryKey(Primary, Key, ifExist.HasValue ? ifExist.Value : IfExist, cascadeOrRestrict.HasValue ? (Option<SqlCascadeRestrictKeyword>)(SqlCascadeRestrictKeyword)cascadeOrRestrict.Value : CascadeOrRestrict);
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
      // All four children, the required keywords included, are passed through the replacer
      // context, and a new node is created from the results.
      return SparkEmit.Instance.CreateDropPrimaryKey(ctx.Apply(Primary), ctx.Apply(Key), ctx.Apply(IfExist), ctx.Apply(CascadeOrRestrict));
    }
  }

}
