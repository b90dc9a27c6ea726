using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Model;
using System;


namespace Miberia.Ora.Sql.Ast
{
  
  public class OraWrappedPackageHeading : OraCreateWrappedElement
  {
    [AfterAttribute("EditionableKeyword")]
    public readonly OraKeyword Package;
    new public const string NodeName = "WrappedPackageHeading";

    private static NodeFactory factory;

    private const long uniqueKey = 639276723780914908L;

    public override Miberia.AnsiSql.AST.Keyword GetKind()
    {
      return (Miberia.AnsiSql.AST.Keyword)this.Package.Kind;
    }

    public override string GetPartialGrammarElement(IElementsContext context)
    {
      return "CREATE PACKAGE";
    }

    public override Miberia.AnsiSql.AST.ElementKind GetElementKind()
    {
      return Miberia.AnsiSql.AST.ElementKind.CreatePackage;
    }

  protected override OraCreateWrappedElement CopyCreateWrappedElement(bool? or, bool? rEPLACE, Option<OraNonEditionableKeyword>? editionableKeyword, Miberia.AnsiSql.AST.SqlName? name, ICopyTrackerTokenSource trackerTokenSource)
    {
      return this.Copy( or, rEPLACE, editionableKeyword, name, trackerTokenSource);
    }

    public OraWrappedPackageHeading Copy(bool? or = default(bool?), bool? rEPLACE = default(bool?), Option<OraNonEditionableKeyword>? editionableKeyword = default(Option<OraNonEditionableKeyword>?), Miberia.AnsiSql.AST.SqlName? name = default(Miberia.AnsiSql.AST.SqlName?), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
    {
      return this.CopyWrappedPackageHeading( or, rEPLACE, editionableKeyword, name, trackerTokenSource);
    }

    protected virtual OraWrappedPackageHeading CopyWrappedPackageHeading(bool? or, bool? rEPLACE, Option<OraNonEditionableKeyword>? editionableKeyword, Miberia.AnsiSql.AST.SqlName? name, ICopyTrackerTokenSource trackerTokenSource)
    {
      OraWrappedPackageHeading copy = OraEmit.Instance.CreateWrappedPackageHeading(
        this.Create,
        or.HasValue ? or.Value ? (SqlOperator)AnsiSql.AST.Operator.Or : Option.Empty : this.Or,
        rEPLACE.HasValue ? rEPLACE.Value ? (SqlKeyword)Miberia.AnsiSql.AST.Keyword.REPLACE : Option.Empty : this.REPLACE,
        editionableKeyword.HasValue ? editionableKeyword.Value : this.EditionableKeyword,
        this.Package,
        name ?? this.Name);
      base.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    internal OraWrappedPackageHeading(SqlKeyword create, Option<SqlOperator> or, Option<SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, OraKeyword package, SqlName name)
      : this(MemberValidation(create, package, name) ? create : null, or, rEPLACE, editionableKeyword, package, name, 0)
    { }

    private static bool MemberValidation(SqlKeyword create, OraKeyword package, SqlName name)
    {
      string missing = create is null ? "Create" : package is null ? "Package" : name is null ? "Name" : null;
      if (missing != null)
      {
        throw new ArgumentNullException(missing, "OraWrappedPackageHeading must not contain null members.");
      }

      return true;
    }

    protected OraWrappedPackageHeading(SqlKeyword create, Option<SqlOperator> or, Option<SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, OraKeyword package, SqlName name, int __filler)
      : base(create, or, rEPLACE, editionableKeyword, name, 0)
    {
      this.Package = package;
    }

    internal OraWrappedPackageHeading(SqlKeyword create, Option<SqlOperator> or, Option<SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, OraKeyword package, SqlName name, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(create, package, name) ? create : null, or, rEPLACE, editionableKeyword, package, name)
    { }

    protected OraWrappedPackageHeading(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlOperator> or, Option<SqlKeyword> rEPLACE, Option<OraNonEditionableKeyword> editionableKeyword, OraKeyword package, SqlName name)
      : base(ref locationInfo, create, or, rEPLACE, editionableKeyword, name)
    {
      this.Package = package;
    }

    /// <summary> Constructor for error nodes </summary>
    protected OraWrappedPackageHeading(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    /// <summary> Constructor for the factory's CreateErrorNode </summary>
    protected internal OraWrappedPackageHeading(Sequence<PlainAtom> text) : base(text) { }

    protected internal OraWrappedPackageHeading(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    protected OraWrappedPackageHeading(PlainAtom node)
      : base(node)
    {
    }

    protected override int AstType
    {
      get
      {
        return OraConstants.WrappedPackageHeading;
      }
    }

    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          return slot.Fill(Create);
        case 1:
          return Or.Fill(ref slot);
        case 2:
          return REPLACE.Fill(ref slot);
        case 3:
          return EditionableKeyword.Fill(ref slot);
        case 4:
          return slot.Fill(Package);
        case 5:
          return slot.Fill(Name);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    protected override int SlotCount
    {
      get
      {
        return 6;
      }
    }

    public static Factory<OraWrappedPackageHeading, Builder> Factory
    {
      get
      {
        return factory ?? (factory = new NodeFactory());
      }
    }

    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      return OraEmit.Instance.CreateWrappedPackageHeading(
        ctx.Apply((SqlKeyword)this.Create),
        ctx.Apply<SqlOperator>(this.Or),
        ctx.Apply<SqlKeyword>(this.REPLACE),
        ctx.Apply<OraNonEditionableKeyword>(this.EditionableKeyword),
        ctx.Apply((OraKeyword)this.Package),
        ctx.Apply((SqlName)this.Name));
    }

    class NodeFactory : Factory<OraWrappedPackageHeading, Builder>
    {
      protected override OraWrappedPackageHeading CreateErrorNode(ref LocationInfo location)
      {
        return new OraWrappedPackageHeading(ref location);
      }

      protected override OraWrappedPackageHeading CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraWrappedPackageHeading(text);
      }

      public override Builder CreateBuilder(OraWrappedPackageHeading node)
      {
        return new Builder(node);
      }
    }

    #region Serializer
    
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraWrappedPackageHeading>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(OraWrappedPackageHeading node, SerializerContext ctx)
      {
        ctx.Write<SqlKeyword>((SqlKeyword)node.Create);
        node.Or.Serialize(ctx);
        node.REPLACE.Serialize(ctx);
        node.EditionableKeyword.Serialize(ctx);
        ctx.Write<OraKeyword>((OraKeyword)node.Package);
        ctx.Write<SqlName>((SqlName)node.Name);
      }

      protected override OraWrappedPackageHeading CreateObject(SerializerContext ctx)
      {
        return new OraWrappedPackageHeading(
          (SqlKeyword)ctx.Read(),
          Option<SqlOperator>.Read(ctx),
          Option<SqlKeyword>.Read(ctx),
          Option<OraNonEditionableKeyword>.Read(ctx),
          (OraKeyword)ctx.Read(),
          (SqlName)ctx.Read(),
          0);
      }
    }
    #endregion

    new public class Builder : CompoundBuilder<OraWrappedPackageHeading>
    {
      public Builder(OraWrappedPackageHeading origin = null) : base(origin)
      {
        if (origin != null)
        {
          if (origin.Or.HasValue)
          {
            this.@or = origin.Or.HasValue;
          }

          if (origin.REPLACE.HasValue)
          {
            this.rEPLACE = origin.REPLACE.HasValue;
          }

          if (origin.EditionableKeyword.HasValue)
          {
            this.editionableKeyword = origin.EditionableKeyword.Value;
          }

          this.name.Value = origin.Name;
        }
      }

      public override int TypeId { get { return OraConstants.WrappedPackageHeading; } }

      private bool? @or;

      public bool? Or
      {
        get
        {
          return this.@or;
        }
        set
        {
          this.@or = value;
          SetModified();
        }
      }

      private bool? rEPLACE;

      public bool? REPLACE
      {
        get
        {
          return this.rEPLACE;
        }
        set
        {
          this.rEPLACE = value;
          SetModified();
        }
      }

      private OraNonEditionableKeyword editionableKeyword;

      public OraNonEditionableKeyword EditionableKeyword
      {
        get
        {
          return this.editionableKeyword;
        }
        set
        {
          this.editionableKeyword = value;
          SetModified();
        }
      }

      private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> name;
      /// <summary>Gets or sets the Ora's node "Name". The value can't be null. </summary>
      /// <exception cref="ArgumentNullException">if trying to set a null value.</exception>
      public Miberia.AnsiSql.AST.SqlName Name
      {
        get { return this.name.Value; }
        set { this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
      }

      /// <summary>
      /// Gets a specific builder for Ora's node Name type's. 
      /// IMPORTANT: Don't use this builder as is, must assign this new value to the <see cref="Name"/> property.
      /// IMPORTANT: Can only use this method once per member.
      /// </summary>
      /// <typeparam name="TNode">The node type.</typeparam>
      /// <typeparam name="TBuilder">Specific type of node builder <see cref="Miberia.AnsiSql.AST.SqlName"/> node. </typeparam>
      /// <param name="factory">Builder's creators </param>
      /// <returns>New builder.</returns>
      /// <exception cref="System.ArgumentNullException">When the member value is null</exception>
      /// <exception cref="System.InvalidOperationException">When this method was already called.</exception>
      public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : Miberia.AnsiSql.AST.SqlName
        where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
        ((IBaseBuilder)this).GetBuilder(factory, ref this.name);

      /// <summary>Sets a builder for the Name value. </summary>
      public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : Miberia.AnsiSql.AST.SqlName =>
        this.name.SetBuilder(builder, this);

      /// <summary>
      /// Gets a Monad to used based on the value of the Name exists on this builder.
      /// </summary>
      /// <returns>Monad object that can check if exist and retieve the node.</returns>
      /// <see cref="MemberProxy{T}"/>
      public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameSlot() =>
        CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, static b => ref b.name);

      protected override OraWrappedPackageHeading BuildImpl()
      {
        if (Origin != null)
        {
          return this.Origin.Copy(this.@or, this.rEPLACE, this.editionableKeyword, this.name.GetValue(), this.CopyTrackerToken);
        }

        try
          {
            return OraEmit.Instance.WrappedPackageHeading(
              this.name.GetValue(),
              this.@or,
              this.rEPLACE,
              this.editionableKeyword,
              this.Comments);
          }
          catch (ArgumentNullException ex)
          {
            throw this.GetMissingMemberException(ex);
          }
      }
    }
  }

}
