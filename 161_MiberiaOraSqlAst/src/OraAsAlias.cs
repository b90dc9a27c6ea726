/*
 * Holds an optional AS keyword followed by a required alias name as one immutable node. The
 * internal constructors check that the alias is not null, then pass to protected ones that store
 * the fields; the error constructors build a node from a location or from raw text. The keyword
 * and the alias are exposed as two slots in that order, and the serializer writes and reads them
 * in the same order. Copy and Replace rebuild the node through OraEmit, and the nested Builder
 * tracks a keyword flag plus the alias.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
  /// <summary>
  /// Represents AS ALIAS.
  /// </summary>
  public class OraAsAlias: OraCompound
	{
    public const string NodeName = "AsAlias";

    private static NodeFactory factory;

    /// <summary>
    /// Returned as the serializer's Key for this node type.
    /// </summary>
    private const long uniqueKey = 639276723779958920L;
    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlName alias)
    {
      // Only Alias is checked, because Aas is an Option and may hold no keyword.
      var parameterName = alias == null ? "Alias" : null;
      
      if (parameterName != null)
      {
        throw new ArgumentNullException(parameterName, "OraAsAlias must not contain null members.");
      }
      return true;
    }
    
    [ExcludeFromCodeCoverage]
    internal OraAsAlias(Option<SqlKeyword> aas, SqlName alias) : this(MemberValidation(alias) ? aas : default, alias, 0) { }

    [ExcludeFromCodeCoverage]
    internal OraAsAlias(Option<SqlKeyword> aas, SqlName alias, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(alias) ? aas : default, alias) { }

    [ExcludeFromCodeCoverage]
    protected OraAsAlias(Option<SqlKeyword> aas, SqlName alias, int __filler) : base(0)
    {
      
      this.Aas = aas;
      this.Alias = alias;
    }
    
    /// <summary>
    /// Represents AS clause.
    /// </summary>
    public readonly Option<SqlKeyword> Aas;
    
    /// <summary>
    /// Represents the value that will be used as a column or table name.
    /// </summary>
    public readonly SqlName Alias;
    
    [ExcludeFromCodeCoverage]
    protected OraAsAlias(ref LocationInfo locationInfo, Option<SqlKeyword> aas, SqlName alias) : base(ref locationInfo, false)
    {
      
      this.Aas = aas;
      this.Alias = alias;
    }

    [ExcludeFromCodeCoverage]
    protected OraAsAlias(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

    [ExcludeFromCodeCoverage]
    protected internal OraAsAlias(Sequence<PlainAtom> text) : base(text) {}

    [ExcludeFromCodeCoverage]
    protected internal OraAsAlias(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
    
    [ExcludeFromCodeCoverage]
    protected OraAsAlias(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return OraConstants.AsAlias;
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        // Slot 0 is the optional keyword, filled from the Option; slot 1 is the alias, matching
        // SlotCount of 2.
        case 0: return Aas.Fill(ref slot);
        case 1: return slot.Fill(Alias);
        // Any index other than 0 or 1 is rejected.
        default: throw new ArgumentException("Index out of bounds");
      }
    }
    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2; }
    }
    
    [ExcludeFromCodeCoverage]
    public static Factory<OraAsAlias, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }
    
    [ExcludeFromCodeCoverage]
    public OraAsAlias Copy(Nullable<bool> aas = null, SqlName alias = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null aas keeps the current keyword, true puts in a fresh AS keyword, and false leaves it
      // empty; a null alias keeps Alias. For example, Copy(aas: false) on "x AS y" gives the same
      // alias with no keyword.
      var __result = OraEmit.Instance.CreateAsAlias(aas.HasValue ?
          (aas.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Aas : Option.Empty)
          : Aas, alias ?? Alias);
      TrackCopy(__result, trackerTokenSource);
      return __result;
    }
    
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each child goes through the replacer context before the node is rebuilt, so replacements
      // inside either child are picked up.
      return OraEmit.Instance.CreateAsAlias(
          ctx.Apply<SqlKeyword>(Aas),
          ctx.Apply<SqlName>(Alias)
      );
    }
    
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<OraAsAlias, Builder>
    {
      protected override OraAsAlias CreateErrorNode(ref LocationInfo location)
      {
        return new OraAsAlias(ref location);
      }

      protected override OraAsAlias CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraAsAlias(text);
      }
    
      public override Builder CreateBuilder(OraAsAlias node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: Compound.CompoundSerializer<OraAsAlias>
    {
      public override long Key { get { return uniqueKey; } }

      protected override void WriteChildren(OraAsAlias node, SerializerContext ctx)
      {
        // The write order, keyword then alias, must match the read order in CreateObject.
        node.Aas.Serialize(ctx);
        ctx.Write(node.Alias);
      }

      protected override OraAsAlias CreateObject(SerializerContext ctx)
      {
        // Uses the filler constructor, so a deserialized alias is not checked for null.
        return new OraAsAlias(Option<SqlKeyword>.Read(ctx), (SqlName)ctx.Read(), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<OraAsAlias>
    {
      /// <summary>
      /// A null value means the builder has no keyword choice of its own.
      /// </summary>
      private bool? aas;
      private Member<SqlName> alias;
      
      public Builder(OraAsAlias origin = null): base(origin)
      {
        if (origin != null)
        {
          // The flag is set to true only when the origin has the keyword; otherwise it stays null.
          if (origin.Aas.HasValue)
          {
            aas = origin.Aas.HasValue;
          }
          alias.Value = origin.Alias;
        }
      }
      
      public override int TypeId
      {
        get { return OraConstants.AsAlias; }
      }
      
      public bool? Aas
      {
        get { return aas; }
        
        set
        {
          aas = value;
          SetModified();
        }
      }
      
      public SqlName Alias
      {
        get { return alias.Value; }
        
        // A null alias is rejected at assignment rather than at build time.
        set { alias.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Alias value can't be null."), this); }
      }
      
      public TBuilder GetAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
          where TNode: SqlName
          where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref alias);
      }

      public void SetAliasBuilder<TNode>(IAstBuilder<TNode> builder)
          where TNode: SqlName
      {
        alias.SetBuilder(builder, this);
      }
      
      public MemberProxy<SqlName> GetAliasSlot()
      {
        // The proxy takes a ref to the alias field, so reads and writes through the slot act on
        // this builder's member.
        return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.alias);
      }
      
      protected override OraAsAlias BuildImpl()
      {
        if (Origin != null)
        {
          // Passing null when the flag equals the origin's state keeps the original keyword node.
          // Origin with AS and flag true gives null, so Aas is kept; flag set to false gives false
          // != true, so the keyword is dropped; flag null on an origin without AS compares unequal
          // and passes null, so Aas is kept.
          return Origin.Copy(aas == Origin.Aas.HasValue ? null : aas, alias.GetValue(), CopyTrackerToken);
        }

        try
        {
          return OraEmit.Instance.AsAlias(alias.GetValue(), aas, Comments);
        }
        catch (ArgumentNullException exception)
        {
          throw GetMissingMemberException(exception);
        }
      }
    }
  }
}
