using System;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
namespace Miberia.BQ.Sql.Ast
{

  [Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("Data Type", true, false)]
  [Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("RANGE", true, false)]
  public  class BQRangeType : Miberia.AnsiSql.AST.SqlDataType
  {
    public readonly Miberia.AnsiSql.AST.SqlKeyword Range;
    public readonly Miberia.AnsiSql.AST.SqlPunctuator Ltype;
    public readonly Miberia.AnsiSql.AST.SqlDateTimeType DataType;
    public readonly Miberia.AnsiSql.AST.SqlPunctuator Rtype;

    /// <summary>
    /// The serialization name of the BQRangeType node.
    /// </summary>
    public const string NodeName = "RangeType";

    /// <summary>
    /// Forces the initialization of this class fields.<br />
    /// <i style="color:gray">This member was automatically generated.</i>
    /// </summary>
    private static readonly Zenletia.Common.Nil InitToken;

    private static BQRangeType.NodeFactory factory;

    /// <summary>
    /// Serialized RangeType nodes are looked up by this key, so changing it makes data written
    /// earlier unreadable as this node.
    /// </summary>
    private const long uniqueKey = 639276723730087510L;

    public override Miberia.AnsiSql.AST.SqlType Value
    {
      get
      {
        return Miberia.AnsiSql.AST.SqlType.Range;
      }
    }

    public override string GetName(Miberia.AnsiSql.AST.NameFormat format)
    {
      return NodeName;
    }

    public override System.Collections.Generic.IEnumerable<string> Names
    {
      get
      {
        // Gives a single empty name instead of none, so code that takes the first name still gets
        // a value.
        yield return string.Empty;
      }
    }

    static BQRangeType()
    {
      InitToken = BQLanguageServices.InitToken;
    }

    /// <summary>
    /// Returns a factoy that creates BQRangeType nodes, along with their builder types.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<BQRangeType, BQRangeType.Builder> Factory
    {
      get
      {
        return BQRangeType.factory ?? (BQRangeType.factory = new BQRangeType.NodeFactory());
      }
    }

    #region Constructors

#nullable restore
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal BQRangeType(Miberia.AnsiSql.AST.SqlKeyword range,Miberia.AnsiSql.AST.SqlPunctuator ltype,Miberia.AnsiSql.AST.SqlDateTimeType dataType,Miberia.AnsiSql.AST.SqlPunctuator rtype)
        : this(MemberValidation(range, ltype, dataType, rtype) ? range : null, ltype, dataType, rtype, 0)
    {
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword range,Miberia.AnsiSql.AST.SqlPunctuator ltype,Miberia.AnsiSql.AST.SqlDateTimeType dataType,Miberia.AnsiSql.AST.SqlPunctuator rtype)
    {
      // For example, when Ltype and Rtype are both null, the exception names "Ltype" only.
      string memberName = range == null ? "Range" :ltype == null ? "Ltype" :dataType == null ? "DataType" :rtype == null ? "Rtype" :  null;
      if(memberName != null) throw new System.ArgumentNullException(memberName, $"BQRangeType must not contain null members.");
      return true;
    }

#nullable enable


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected BQRangeType(Miberia.AnsiSql.AST.SqlKeyword range,Miberia.AnsiSql.AST.SqlPunctuator ltype,Miberia.AnsiSql.AST.SqlDateTimeType dataType,Miberia.AnsiSql.AST.SqlPunctuator rtype, int __filler)
        : base(0)
    {
      var _ = InitToken;
      this.Range = range;
      this.Ltype = ltype;
      this.DataType = dataType;
      this.Rtype = rtype;
    }


    // <param name="locationInfo"> The source location of this node. </param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal BQRangeType(Miberia.AnsiSql.AST.SqlKeyword range,Miberia.AnsiSql.AST.SqlPunctuator ltype,Miberia.AnsiSql.AST.SqlDateTimeType dataType,Miberia.AnsiSql.AST.SqlPunctuator rtype, ref Zenletia.Common.AST.LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(range, ltype, dataType, rtype) ? range : null, ltype, dataType, rtype)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected BQRangeType(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword range,Miberia.AnsiSql.AST.SqlPunctuator ltype,Miberia.AnsiSql.AST.SqlDateTimeType dataType,Miberia.AnsiSql.AST.SqlPunctuator rtype)
        : base(ref locationInfo, false)
    {
      var _ = InitToken;
      this.Range = range;
      this.Ltype = ltype;
      this.DataType = dataType;
      this.Rtype = rtype;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected BQRangeType(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
      var _ = InitToken;
    }


    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal BQRangeType(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        : base(text)
    {
      var _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal BQRangeType(ref Zenletia.Common.AST.LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
      var _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected BQRangeType(Zenletia.Common.AST.PlainAtom node)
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
        return BQConstants.RangeType;
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
    {
      switch (index)
      {
        // Slot order Range, Ltype, DataType, Rtype has to stay in line with WriteChildren,
        // CreateObject and Replace.
        case 0: return slot.Fill(this.Range);
        case 1: return slot.Fill(this.Ltype);
        // DataType is cast to ICompound so that the Fill overload for compound nodes is chosen
        // rather than the one for atoms.
        case 2: return slot.Fill((Zenletia.Common.AST.ICompound)this.DataType);
        case 3: return slot.Fill(this.Rtype);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        return 4;
      }
    }

    #region Public methods

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public BQRangeType Copy(Miberia.AnsiSql.AST.SqlDateTimeType dataType=default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // The keyword and both punctuators are reused as they are, and only the data type may
      // differ.
      var copy = BQEmit.Instance.CreateRangeType(this.Range, this.Ltype, dataType ?? this.DataType, this.Rtype);
      base.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      // Every child goes through the replacer, so rewriting the inner date/time type gives a new
      // RangeType node.
      return BQEmit.Instance.CreateRangeType(ctx.Apply(this.Range), ctx.Apply(this.Ltype), ctx.Apply(this.DataType), ctx.Apply(this.Rtype));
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
  /// A factory for BQRangeType nodes
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  private class NodeFactory : Zenletia.Common.AST.Factory<BQRangeType, BQRangeType.Builder>
  {
    protected override BQRangeType CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
    {
      return new BQRangeType(ref location);
    }

    protected override BQRangeType CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
    {
      return new BQRangeType(text);
    }

    public override BQRangeType.Builder CreateBuilder(BQRangeType node)
    {
      return new BQRangeType.Builder(node);
    }
  }

  /// <summary>
  /// Provides serialization for the BQRangeType nodes.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
  internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<BQRangeType>
  {
    /// <summary>
    /// The unique key for BQRangeType nodes, it should not be changed.
    /// </summary>
    public override long Key
    {
      get
      {
        return BQRangeType.uniqueKey;
      }
    }

    protected override void WriteChildren(BQRangeType node, Zenletia.Common.Serialization.SerializerContext ctx)
    {
      ctx.Write(node.Range);
      ctx.Write(node.Ltype);
      // Write order must match the read order in CreateObject, which casts each value to its
      // member type.
      ctx.Write(node.DataType);
      ctx.Write(node.Rtype);
    }

    protected override BQRangeType CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
    {
      // Reads the children in write order and uses the non-validating constructor; a child of the
      // wrong type fails at the cast with InvalidCastException.
      return new BQRangeType((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),(Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),(Miberia.AnsiSql.AST.SqlDateTimeType)ctx.Read(),(Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 0);
    }
  }

  /// <summary>
  /// A builder class to initialize new BQRangeType nodes, or to rebuild existing ones.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public class Builder : Zenletia.Common.AST.CompoundBuilder<BQRangeType>
  {
    public Builder(BQRangeType origin = null)
        : base(origin)
    {
      // The origin's DataType is copied into the builder so that BuildImpl can pass it to Copy,
      // and a DataType set later replaces it.
      if (origin != null)
      {
this.dataType.Value = origin.DataType;
      }
    }

    /// <summary>
    /// The unique AST type Id of BQRangeType nodes.
    /// </summary>
    public override int TypeId
    {
      get
      {
        return BQConstants.RangeType;
      }
    }

#nullable restore
    private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlDateTimeType> dataType;

    public Miberia.AnsiSql.AST.SqlDateTimeType DataType
    {
      get
      {
        return this.dataType.Value;
      }
      set
      {        this.dataType.SetValue(value ?? throw new System.ArgumentNullException("value", $"DataType value can't be null."), this);
      }
    }

    /// <summary>
    /// Gets the DataType member builder.
    /// </summary>
    /// <param name="factory">The factory used to retireved the builder from the member.</param>
    public TBuilder GetDataTypeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
        where TNode : Miberia.AnsiSql.AST.SqlDateTimeType
        where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
    {
      // Hands out a builder for the inner data type, tied to this member so that changes made
      // through it are seen when this node is built.
      return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.dataType);
    }

    /// <summary>
    /// Sets the DataType member using the corresponding node builder.
    /// </summary>
    /// <param name="builder">The node builder to be assigned to the member.</param>
    public void SetDataTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
        where TNode : Miberia.AnsiSql.AST.SqlDateTimeType
    {
      this.dataType.SetBuilder(builder, this);
    }

    /// <summary>
    /// Gets a proxy object to set the DataType member.
    /// </summary>
    public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlDateTimeType> GetDataTypeSlot()
    {
      // The proxy works on the dataType field by reference, so writes through it change this
      // builder's member and not a copy of it.
      return CreateMemberProxy(this, s => ref s.dataType);
    }


    protected override BQRangeType BuildImpl()
    {
      // If this builder was initialized with an origin instance of this node ...
      if (this.Origin != null)
      {
        // ... it implies no change has been made and we can return a copy of the origin one.
        return this.Origin.Copy(this.dataType.GetValue(), this.CopyTrackerToken);
      }

      // ... if there is not an origin node to copy, but a new node is created and asked to be build
      // a new instance of this node is created instead, and all members are taken from the builder members.

      try
      {
          // Without an origin, only DataType and comments come from the builder; a missing
          // DataType shows up as ArgumentNullException and is reported as a missing member.
          return BQEmit.Instance.RangeType(this.dataType.GetValue(), this.Comments);
      }
      catch(System.ArgumentNullException e)
      {
        throw this.GetMissingMemberException(e);
      }
    }
  }
  }
}
