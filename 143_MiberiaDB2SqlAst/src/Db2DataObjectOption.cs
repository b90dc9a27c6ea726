/*
 * Defines a DB2 import option node made of the DATAOBJECT keyword followed by a name expression.
 * Validating internal constructors reject null members, while the filler and error constructors
 * skip the checks. GetSlot, the serializer and Replace all visit the keyword before the name. The
 * nested Builder exposes only the name: when copying, the keyword comes from the origin node,
 * while a fresh build passes only the name and comments to Db2Emit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
  public class Db2DataObjectOption: Db2ImportingOption
  {
    /// <summary>
    /// Keyword token: slot 0 and the first serialized child. Copy always reuses it.
    /// </summary>
    public readonly Db2Keyword DATAOBJECT;
    public readonly SqlExpr Name;
    /// <summary>
    /// The name of this AST node (DataObjectOption).
    /// To be used with GetChildByName.
    /// </summary>
    public const string NodeName = "DataObjectOption";
    #region Factory
    private static NodeFactory factory;
    /// <summary>
    /// MemberValidation is evaluated as an argument before the chained constructor, so a null
    /// keyword or name throws before any base construction.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2DataObjectOption(Db2Keyword dATAOBJECT, SqlExpr name) : this(MemberValidation(dATAOBJECT, name)? dATAOBJECT : null, name, 0)
    {
    }

    /// <summary>
    /// Checks the keyword before the name, so when both are null only "DATAOBJECT" is reported.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(Db2Keyword dATAOBJECT, SqlExpr name)
    {
      string nullMember = null;
      if (dATAOBJECT == null) nullMember = "DATAOBJECT";
      else if (name == null) nullMember = "Name";
      if (nullMember != null) throw new ArgumentNullException(nullMember, "Db2DataObjectOption must not contain null members.");

      return true;
    }

    /// <summary>
    /// The filler parameter selects this non-validating overload, which the serializer uses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2DataObjectOption(Db2Keyword dATAOBJECT, SqlExpr name, int __filler): base(0)
    {
      
      this.DATAOBJECT = dATAOBJECT;
      this.Name = name;
    }

    [ExcludeFromCodeCoverage]
    internal Db2DataObjectOption(Db2Keyword dATAOBJECT, SqlExpr name, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dATAOBJECT, name)? dATAOBJECT : null, name)
    {
    }

    /// <summary>
    /// Location-aware variant. It passes isError false to the base, unlike the error-node
    /// constructor further down, which passes true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2DataObjectOption(ref LocationInfo locationInfo, Db2Keyword dATAOBJECT, SqlExpr name): base(ref locationInfo, false)
    {
      
      this.DATAOBJECT = dATAOBJECT;
      this.Name = name;
    }

    [ExcludeFromCodeCoverage]
    protected Db2DataObjectOption(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
    {
      
    }

    [ExcludeFromCodeCoverage]
    protected internal Db2DataObjectOption(Sequence<PlainAtom> text): base(text)
    {
      
    }

    /// <summary>
    /// Error node created by NodeFactory; both members stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2DataObjectOption(ref LocationInfo locationInfo): base(ref locationInfo, true)
    {
      
    }

    [ExcludeFromCodeCoverage]
    protected Db2DataObjectOption(PlainAtom node) : base(node)
    {
      
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return Db2Constants.DataObjectOption; } }
    /// <summary>
    /// Index 0 is the keyword and 1 is the name. Any other index throws, consistent with SlotCount
    /// of 2.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0) return slot.Fill(this.DATAOBJECT);
      if (index == 1) return slot.Fill(this.Name);

      throw new ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }
    [ExcludeFromCodeCoverage]
    public static Factory<Db2DataObjectOption, Builder> Factory {get { return factory ?? (factory = new NodeFactory()); }}
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2DataObjectOption, Builder>
    {
      protected override Db2DataObjectOption CreateErrorNode(ref LocationInfo location) { return new Db2DataObjectOption(ref location); }
      protected override Db2DataObjectOption CreateErrorNode(Sequence<PlainAtom> text) { return new Db2DataObjectOption(text); }
      public override Builder CreateBuilder(Db2DataObjectOption node) { return new Builder(node); }
    }

    /// <summary>
    /// MEF-exported serializer. Write and read order must match (keyword, then name). Loading uses
    /// the filler constructor, so no null check happens on load.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<Db2DataObjectOption>
    {
      public override long Key { get { return uniqueKey; } }
      protected override void WriteChildren(Db2DataObjectOption node, SerializerContext ctx)
      {
         ctx.Write(node.DATAOBJECT);
         ctx.Write(node.Name);
      }

      protected override Db2DataObjectOption CreateObject(SerializerContext ctx)
      {
         return new Db2DataObjectOption((Db2Keyword) ctx.Read(), (SqlExpr) ctx.Read(), 0);
      }
    }
    #endregion Factory

    [ExcludeFromCodeCoverage]
    public new class Builder: CompoundBuilder<Db2DataObjectOption>
    {
      [ExcludeFromCodeCoverage]
      public Builder(Db2DataObjectOption origin = null): base(origin)
      {
        // Only the name is seeded, since the builder has no keyword member.
        if (origin != null)
        {
          this.name.Value = origin.Name;
        }

      }
      [ExcludeFromCodeCoverage]
      public override int TypeId { get { return Db2Constants.DataObjectOption; } }
      private BaseBuilder.Member<SqlExpr> name;
      private static MemberAccessor<SqlExpr, Builder> nameAccessor;
      [ExcludeFromCodeCoverage]
      public SqlExpr Name
      {
        get { return name.Value; }
        // Name is required, so null is rejected at assignment.
        set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
      }
      [ExcludeFromCodeCoverage]
      public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder: BaseBuilder, IAstBuilder<TNode> where TNode: SqlExpr
      {
        return GetBuilder(factory, ref this.name);
      }

      [ExcludeFromCodeCoverage]
      public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlExpr
      {
        this.name.SetBuilder(builder, this);
      }

      [ExcludeFromCodeCoverage]
      public MemberProxy<SqlExpr> GetNameSlot()
      {
        return CreateMemberProxy(this, nameAccessor ?? (nameAccessor = new MemberAccessor<SqlExpr, Builder>(builder => ref builder.name)));
      }


      /// <summary>
      /// With an origin, Copy keeps the origin's DATAOBJECT keyword and replaces only the name.
      /// Without one, Db2Emit receives the name and the builder's Comments, and an
      /// ArgumentNullException from a missing name becomes the missing-member exception.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected override Db2DataObjectOption BuildImpl()
      {
        if (this.Origin != null) return this.Origin.Copy(this.name.GetValue(), this.CopyTrackerToken);
        try
        {
          return Db2Emit.Instance.DataObjectOption(this.name.GetValue(), this.Comments);
      }

        catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
      }
    }
    /// <summary>
    /// Key reported by Serializer.Key for this node type.
    /// </summary>
    private const long uniqueKey = 639276723740342097L;

    /// <summary>
    /// A null name keeps the current one, and the keyword is never replaced. TrackCopy then records
    /// the copy through the optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2DataObjectOption Copy(SqlExpr name = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = Db2Emit.Instance.CreateDataObjectOption(this.DATAOBJECT, name ?? this.Name);

      this.TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Applies ctx to the keyword and the name and builds the replacement through Db2Emit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return Db2Emit.Instance.CreateDataObjectOption(ctx.Apply(DATAOBJECT), ctx.Apply(Name));
    }
  }
}
