using System;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
namespace Miberia.BQ.Sql.Ast
{
  [Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("Data Type", true, false)]
  [Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("ANY TYPE", true, false)]
  public  class BQAnyType : Miberia.AnsiSql.AST.SqlDataType
  {
    public readonly Miberia.AnsiSql.AST.SqlKeyword Any;
    public readonly Miberia.AnsiSql.AST.SqlKeyword Type;

    /// <summary>
    /// The serialization name of the BQAnyType node.
    /// </summary>
    public const string NodeName = "AnyType";

    /// <summary>
    /// Forces the initialization of this class fields.<br />
    /// <i style="color:gray">This member was automatically generated.</i>
    /// </summary>
    private static readonly Zenletia.Common.Nil InitToken;

    private static BQAnyType.NodeFactory factory;

    /// <summary>
    /// Serialized nodes are matched to this serializer by this key, so changing it would stop data
    /// written earlier from being read back as this node.
    /// </summary>
    private const long uniqueKey = 639276723730084638L;

    public override Miberia.AnsiSql.AST.SqlType Value
    {
      get
      {
        return Miberia.AnsiSql.AST.SqlType.AnyType;
      }
    }

    public override string GetName(Miberia.AnsiSql.AST.NameFormat format)
    {
      return NodeName;
    }

    static BQAnyType()
    {
      // Pulling the token from the language services ties this type's static setup to theirs, so
      // the shared services are ready before any node of this type exists.
      InitToken = BQLanguageServices.InitToken;
    }

    /// <summary>
    /// Returns a factoy that creates BQAnyType nodes, along with their builder types.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<BQAnyType, BQAnyType.Builder> Factory
    {
      get
      {
        // Lazy creation without a lock: two threads may each create a factory and one of them is
        // kept, which is harmless because the factories hold no state.
        return BQAnyType.factory ?? (BQAnyType.factory = new BQAnyType.NodeFactory());
      }
    }

    #region Constructors

#nullable restore
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal BQAnyType(Miberia.AnsiSql.AST.SqlKeyword any,Miberia.AnsiSql.AST.SqlKeyword type)
        : this(MemberValidation(any, type) ? any : null, type, 0)
    {
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword any,Miberia.AnsiSql.AST.SqlKeyword type)
    {
      // Members are checked in declaration order, so when several are null the exception names the
      // first one, Any before Type.
      string memberName = any == null ? "Any" :type == null ? "Type" :  null;
      if(memberName != null) throw new System.ArgumentNullException(memberName, $"BQAnyType must not contain null members.");
      return true;
    }

#nullable enable


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected BQAnyType(Miberia.AnsiSql.AST.SqlKeyword any,Miberia.AnsiSql.AST.SqlKeyword type, int __filler)
        : base(0)
    {
      // Reading InitToken makes sure the static constructor, and with it the language services
      // initialization, has run before the node is used.
      var _ = InitToken;
      this.Any = any;
      this.Type = type;
    }


    // <param name="locationInfo"> The source location of this node. </param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal BQAnyType(Miberia.AnsiSql.AST.SqlKeyword any,Miberia.AnsiSql.AST.SqlKeyword type, ref Zenletia.Common.AST.LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(any, type) ? any : null, type)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected BQAnyType(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword any,Miberia.AnsiSql.AST.SqlKeyword type)
        : base(ref locationInfo, false)
    {
      var _ = InitToken;
      this.Any = any;
      this.Type = type;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected BQAnyType(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
      var _ = InitToken;
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal BQAnyType(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        : base(text)
    {
      var _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal BQAnyType(ref Zenletia.Common.AST.LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
      var _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected BQAnyType(Zenletia.Common.AST.PlainAtom node)
        : base(node)
    {
      var _ = InitToken;
    }

    #endregion

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return BQConstants.AnyType;
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      switch (index)
      {
        // Slot order has to match the member order used by the serializer and Replace; changing
        // one without the others would pair children with the wrong members.
        case 0: return slot.Fill(this.Any);
        case 1: return slot.Fill(this.Type);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 2;
      }
    }

    #region Public methods

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public BQAnyType Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // The copy is created through the emitter with the same keyword instances, and TrackCopy
      // then records that the copy came from this node.
      var copy = BQEmit.Instance.CreateAnyType(this.Any, this.Type);
      base.TrackCopy(copy, trackerTokenSource);
      return copy;

    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Each child is passed through the replacer context, so a rewrite of either keyword gives a
      // new node instead of changing this one.
      return BQEmit.Instance.CreateAnyType(ctx.Apply(this.Any), ctx.Apply(this.Type));
    }

    /// <summary>
    /// The language related services connected to the compound node.<br/>
    /// The title BQ category refers to the Data Type category from assessments.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override Zenletia.Common.AST.LanguageServices Services
    {
      get
      {
        return BQLanguageServices.Instance;
      }
    }

    #endregion

       /// <summary>
  /// A factory for BQAnyType nodes
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  private class NodeFactory : Zenletia.Common.AST.Factory<BQAnyType, BQAnyType.Builder>
  {
    protected override BQAnyType CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
    {
      return new BQAnyType(ref location);
    }

    protected override BQAnyType CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
    {
      return new BQAnyType(text);
    }

    public override BQAnyType.Builder CreateBuilder(BQAnyType node)
    {
      return new BQAnyType.Builder(node);
    }
  }

  /// <summary>
  /// Provides serialization for the BQAnyType nodes.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
  internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<BQAnyType>
  {
    /// <summary>
    /// The unique key for BQAnyType nodes, it should not be changed.
    /// </summary>
    public override long Key
    {
      get
      {
        return BQAnyType.uniqueKey;
      }
    }

    protected override void WriteChildren(BQAnyType node, Zenletia.Common.Serialization.SerializerContext ctx)
    {
      // Children are written in slot order, and CreateObject reads them back in that same order.
      ctx.Write(node.Any);
      ctx.Write(node.Type);
    }

    protected override BQAnyType CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
    {
      // Uses the non-validating constructor, so a stream holding null children gives a node with
      // null members instead of an exception.
      return new BQAnyType((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
    }
  }

  /// <summary>
  /// A builder class to initialize new BQAnyType nodes, or to rebuild existing ones.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public class Builder : Zenletia.Common.AST.CompoundBuilder<BQAnyType>
  {
    public Builder(BQAnyType origin = null)
        : base(origin)
    {
    }

    /// <summary>
    /// The unique AST type Id of BQAnyType nodes.
    /// </summary>
    public override int TypeId
    {
      get
      {
        return BQConstants.AnyType;
      }
    }

    protected override BQAnyType BuildImpl()
    {
      // If this builder was initialized with an origin instance of this node ...
      if (this.Origin != null)
      {
        // ... it implies no change has been made and we can return a copy of the origin one.
        return this.Origin.Copy(this.CopyTrackerToken);
      }

      // ... if there is not an origin node to copy, but a new node is created and asked to be build
      // a new instance of this node is created instead, and all members are taken from the builder members.

      try
      {
          // With no origin, the node is built from comments alone; the emitter supplies the ANY
          // and TYPE keywords.
          return BQEmit.Instance.AnyType(this.Comments);
      }
      catch(System.ArgumentNullException e)
      {
        // A missing member reported by the emitter as ArgumentNullException is turned into the
        // builder's missing-member error.
        throw this.GetMissingMemberException(e);
      }
    }
  }
  }
}
