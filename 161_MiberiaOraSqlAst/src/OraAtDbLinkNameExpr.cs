/*
 * Represents a name expression that reaches an object through a database link, wrapping one
 * OraAtDbLinkName child made of a left name, an at token and a right name. Name queries are
 * answered from that child: Names yields the left part's names and then the right part's simple
 * name, and GetName picks either the right name alone or the joined left-at-right text, depending
 * on the format flags. Nodes come from the checked internal constructors, the emitter (called from
 * Copy, Replace and the Builder), the serializer or the error-node factory.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
  public class OraAtDbLinkNameExpr : SqlExprName
  {
    #region const and readonly fields
    /// <summary>
    /// The static constructor reads OraLanguageServices.InitToken so that class is initialised
    /// before the first node of this type exists. Each instance constructor reads the field again.
    /// </summary>
    private static readonly Nil InitToken;

    static OraAtDbLinkNameExpr()
    {
      InitToken = OraLanguageServices.InitToken;
    }
    public readonly OraAtDbLinkName DbLinkName;
    #endregion // const and readonly fields
    public const string NodeName = "AtDbLinkNameExpr";
    public override IEnumerable<string> Names
    {
      get
      {
        // The left part may contribute several names. The right part always adds exactly one, in
        // simple form, as the last element.
        foreach (string s in DbLinkName.Left.Names)
          yield return s;
        yield return DbLinkName.Right.GetName(NameFormat.Simple);
      }
    }
    public override string GetName(NameFormat format)
    {
      // Without the Simple flag, only the right name is returned, with Simple added when Qualified
      // is set; for example, Qualified alone becomes Right.GetName(Qualified|Simple). With both
      // flags set, the left name, the at token's text and the right name are joined in that order,
      // each using the same format. With Simple but not Qualified, the right name is returned
      // unchanged.
      if ((format & NameFormat.Simple) == 0)
        return DbLinkName.Right.GetName((format & NameFormat.Qualified)!=0 ? format|NameFormat.Simple : format);
      else
      if ((format & NameFormat.Qualified)!=0)
      {
        return DbLinkName.Left.GetName(format) + DbLinkName.At.Text + DbLinkName.Right.GetName(format);
      }
      else
        return DbLinkName.Right.GetName(format);
    }
    /// <summary>
    /// Returns the wrapped link name itself as an ISqlName rather than as text.
    /// </summary>
    public ISqlName GetName()
    {
      return DbLinkName;
    }

    #region constructors
    /// <summary>
    /// Checked constructor: MemberValidation throws for a null child and otherwise returns true, so
    /// the ternary always passes dbLinkName on.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraAtDbLinkNameExpr(OraAtDbLinkName dbLinkName)
      :
        this(MemberValidation(dbLinkName) ? dbLinkName : null, 0)
    {}

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraAtDbLinkName dbLinkName)
    {
      string memberName =
      (dbLinkName == null) ? "DbLinkName" : null;
      if (memberName != null)
        throw new ArgumentNullException(memberName, "OraAtDbLinkNameExpr must not contain null members.");
      return true;
    }

    /// <summary>
    /// The unused int only distinguishes this unchecked overload. The serializer calls it directly,
    /// so restored nodes skip the null check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraAtDbLinkNameExpr(
        OraAtDbLinkName dbLinkName,
        int __filler) : base(0)
    {
      _ = InitToken;
      DbLinkName = dbLinkName;
    }

    [ExcludeFromCodeCoverage]
    internal OraAtDbLinkNameExpr(
        OraAtDbLinkName dbLinkName,
        ref LocationInfo locationInfo) 
      :
        this(ref locationInfo, MemberValidation(dbLinkName) ? dbLinkName : null)
    {}

    [ExcludeFromCodeCoverage]
    protected OraAtDbLinkNameExpr(
        ref LocationInfo locationInfo,
        OraAtDbLinkName dbLinkName) : base(ref locationInfo, false)
    {
      _ = InitToken;
      DbLinkName = dbLinkName;
    }

    /// <summary>
    /// This constructor and the ones after it build error or text-only nodes and never set
    /// DbLinkName, which therefore stays null on such nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraAtDbLinkNameExpr(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal OraAtDbLinkNameExpr(Sequence<PlainAtom> text) : base(text)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal OraAtDbLinkNameExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected OraAtDbLinkNameExpr(PlainAtom node) : base(node)
    {
      _ = InitToken;
    }
    #endregion // constructors
    #region Ast Implementation
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get {
          return OraConstants.AtDbLinkNameExpr;
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        // Index 0 is the only slot, matching SlotCount; any other index throws.
        case 0: return slot.Fill(DbLinkName);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 1; }
    }
    #endregion // AST Implementation

    #region Factory
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraAtDbLinkNameExpr, Builder>
    {
      protected override OraAtDbLinkNameExpr CreateErrorNode(ref LocationInfo location)
      {
        return new OraAtDbLinkNameExpr(ref location);
      }

      protected override OraAtDbLinkNameExpr CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraAtDbLinkNameExpr(text);
      }

      public override Builder CreateBuilder(OraAtDbLinkNameExpr node)
      {
        return new Builder(node);
      }
    }

    /// <summary>
    /// Created on first access through Factory and reused on later accesses.
    /// </summary>
    private static NodeFactory factory = null;
    public static Factory<OraAtDbLinkNameExpr, Builder> Factory
    {
      [ExcludeFromCodeCoverage]
      get {
        return factory != null ? factory : (factory = new NodeFactory());
      }
    }
    #endregion // Factory

    #region Copy()
    /// <summary>Creates a copy of this instance, replacing one or more of the members </summary>
    [ExcludeFromCodeCoverage]
    public OraAtDbLinkNameExpr Copy(
        SqlName left = null,
        SqlName right = null,
        ICopyTrackerTokenSource trackerTokenSource=null)
    {
      // Left and right replacements are handed to DbLinkName.Copy, and the result is rebuilt
      // through the emitter. The original-to-copy link is then recorded with the optional tracker
      // token source.
      OraAtDbLinkNameExpr copy = OraEmit.Instance.CreateAtDbLinkNameExpr(
        DbLinkName.Copy(left, right, trackerTokenSource)
      );
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }
    #endregion // Copy()

    #region BeginReplace/EndReplace
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return
      OraEmit.Instance.CreateAtDbLinkNameExpr(
          ctx.Apply(DbLinkName)
      );
    }
    #endregion // BeginReplace/EndReplace
    #region Services
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get { return OraLanguageServices.Instance; }
    }
    #endregion // Services

    #region Serialization
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraAtDbLinkNameExpr>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren(OraAtDbLinkNameExpr node, SerializerContext ctx)
      {
        // CreateObject reads the child back from the same position, so both methods must change
        // together.
        ctx.Write(node.DbLinkName);
      }

      protected override OraAtDbLinkNameExpr CreateObject(SerializerContext ctx)
      {
        return new OraAtDbLinkNameExpr((OraAtDbLinkName)ctx.Read(), 0);
      }
    }

    private const long uniqueKey = 639276723779731286L;
    #endregion // Serialization
    #region Builder
    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<OraAtDbLinkNameExpr>
    {
      public Builder (OraAtDbLinkNameExpr origin = null):
        base(origin)
      {
        // Preloading the origin's child lets an unchanged builder rebuild the same link name.
        Init(origin);
      }

      void Init(OraAtDbLinkNameExpr origin)
      {
        if (origin != null)
        {
          dbLinkName.Value = origin.DbLinkName;
        }
      }

      public override int TypeId
      {
        get { return OraConstants.AtDbLinkNameExpr; }
      }

      Member<OraAtDbLinkName> dbLinkName;
      public OraAtDbLinkName DbLinkName
      {
        set {
          // Null is rejected here; a member that was never set is caught only at build time.
          this.dbLinkName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DbLinkName value can't be null."), this);
        }
        get {
          return this.dbLinkName.Value;
        }
      }

      public TBuilder GetDbLinkNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                      where TNode : OraAtDbLinkName
                      where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref dbLinkName);
      }
      
      public void SetDbLinkNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraAtDbLinkName
      {
        dbLinkName.SetBuilder(builder, this);
      }
      
      public MemberProxy<OraAtDbLinkName> GetDbLinkNameSlot()
      {
        return CreateMemberProxy(this, (b)=>ref b.dbLinkName);
      }

      protected override OraAtDbLinkNameExpr BuildImpl()
      {
        try
        {
          // A fresh node is always emitted, even when an origin exists. An ArgumentNullException
          // raised here is rethrown as the builder's missing-member exception.
          return OraEmit.Instance.AtDbLinkNameExpr(dbLinkName.GetValue());
        }
        catch (ArgumentNullException ane)
        {
          throw GetMissingMemberException(ane);
        }
      }
    }
    #endregion
  };
}
