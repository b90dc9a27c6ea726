/*
 * Defines the syntax-tree node for a text data type, made of a type keyword and an optional size.
 * It reports the SQL type as a string and takes its display name from the keyword text in upper
 * case. The constructors, slot accessors, Copy, Replace, factory, Serializer and Builder follow
 * the same pattern as the other node types: validated internal constructors pass values to
 * protected ones, new nodes come from SfEmit, and serialization writes and reads the members in
 * slot order.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
 public class SfTextType : SfDataType
 {
  public readonly Miberia.AnsiSql.AST.SqlKeyword Text;
  public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlDataTypeSize> Size;
  public const string NodeName = "TextType";
  override public Miberia.AnsiSql.AST.SqlType Value {
   get {
    return Miberia.AnsiSql.AST.SqlType.String;
   }
  }
  /// <summary>
  /// The format argument is ignored. The name is always the keyword text upper-cased with the
  /// current culture, so TEXT, Text and text all give TEXT.
  /// </summary>
  override public string GetName(Miberia.AnsiSql.AST.NameFormat format) {
   return Text.Text.ToUpper();
  }
  override public IEnumerable<string> Names {
   get {
    yield return "";
   }
  }


  /// <summary>
  /// Only Text is checked for null, because Size is an Option struct and an absent size is
  /// Option.Empty.
  /// </summary>
  [ExcludeFromCodeCoverage]
  [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Applying valid members first")]
  internal SfTextType(Miberia.AnsiSql.AST.SqlKeyword text, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlDataTypeSize> size)
   : this( MemberValidation(text)? text : null, size, 0)
  {
  }

  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword text)
  {
   string noNullFound = null;
   if(text == null) noNullFound = "Text";
   if(noNullFound != null)
    throw new ArgumentNullException(noNullFound, "SfTextType must not contain null members.");
   return true;
  }

  /// <summary>
  /// Stores members without checking them; the Serializer uses this overload.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected SfTextType(Miberia.AnsiSql.AST.SqlKeyword text, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlDataTypeSize> size, int __filler)
   : base(0)
  {
   Text = text;
   Size = size;
  }

  [ExcludeFromCodeCoverage]
  [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Applying valid members first")]
  internal SfTextType(Miberia.AnsiSql.AST.SqlKeyword text, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlDataTypeSize> size, ref LocationInfo locationInfo)
   : this(ref locationInfo, MemberValidation(text)? text : null, size)
  {
  }

  [ExcludeFromCodeCoverage]
  protected SfTextType(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword text, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlDataTypeSize> size)
   : base(ref locationInfo, false)
  {
   Text = text;
   Size = size;
  }

  [ExcludeFromCodeCoverage]
  protected SfTextType(ref LocationInfo locationInfo, bool isError)
   : base(ref locationInfo, isError)
  {
  }

  [ExcludeFromCodeCoverage]
  protected internal SfTextType(Sequence<PlainAtom> text)
   : base(text)
  {
  }

  [ExcludeFromCodeCoverage]
  protected internal SfTextType(ref LocationInfo locationInfo)
   : base(ref locationInfo, true)
  {
  }

  [ExcludeFromCodeCoverage]
  protected SfTextType(PlainAtom node)
   : base(node)
  {
  }

  [ExcludeFromCodeCoverage]
  protected override int AstType { get {
    return SfConstants.TextType;
  }}


  /// <summary>
  /// Slot 0 is Text and slot 1 is Size, which matches SlotCount of 2. Any other index throws.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
   switch(index)
   {
   case 0: return slot.Fill(Text);
   case 1: return Size.Fill(ref slot);
   default: throw new ArgumentException("Index out of bounds"); 
   }
  }
  
  [ExcludeFromCodeCoverage]
  protected override int SlotCount { get {
   return 2;
  }}

  private static NodeFactory factory;
  private const long uniqueKey = 639276724022692659L;


  [ExcludeFromCodeCoverage]
  public static Factory<SfTextType, Builder> Factory { get {
   return factory == null? factory = new NodeFactory() : factory;
  }}

  /// <summary>
  /// The Text keyword is always kept. A null size keeps the current Size, while any Option value,
  /// including an empty one, replaces it, so Copy(Option.Empty) removes the size.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public SfTextType Copy(Option<SqlDataTypeSize>? size = null, ICopyTrackerTokenSource trackerTokenSource = null)
  {
   SfTextType node = SfEmit.Instance.CreateTextType(this.Text, size.HasValue? size.Value : this.Size); 
   TrackCopy(node, trackerTokenSource);
   return node;
  }

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
   // Builds a new node from the replacer's results for both members.
   return SfEmit.Instance.CreateTextType(ctx.Apply(this.Text), ctx.Apply(this.Size));
  }

  [ExcludeFromCodeCoverage]
  private class NodeFactory : Zenletia.Common.AST.Factory<SfTextType, Builder>
  {
   protected override SfTextType CreateErrorNode(ref LocationInfo location)
   {
    return new SfTextType(ref location);
   }
   protected override SfTextType CreateErrorNode(Sequence<PlainAtom> text)
   {
    return new SfTextType(text);
   }
   public override Builder CreateBuilder(SfTextType node)
   {
    return new Builder(node);
   }
  }

  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer< SfTextType >
  {
   public override long Key { get {
    return SfTextType.uniqueKey;
   }}
   protected override void WriteChildren(SfTextType node, SerializerContext ctx)
   {
    ctx.Write(node.Text);
    node.Size.Serialize(ctx);
   }
   protected override SfTextType CreateObject(SerializerContext ctx)
   {
    // Reads Text and then Size, the order WriteChildren writes them.
    return new SfTextType((SqlKeyword) ctx.Read(), Zenletia.Common.AST.Option<SqlDataTypeSize>.Read(ctx), 0);
   }
  }
  [ExcludeFromCodeCoverage]
  public class Builder : Zenletia.Common.AST.CompoundBuilder<SfTextType>
  {
   public Builder(SfTextType origin = null)
    : base(origin)
   {
    if(origin != null)
    {
     // Copies the size only when present, so for an origin without a size the member stays unset.
     if(origin.Size.HasValue) { this.size.Value = origin.Size.Value; }
    }
   }
   override public int TypeId { get { return SfConstants.TextType; } }
   public Miberia.AnsiSql.AST.SqlDataTypeSize Size
   {
    get { return this.size.Value; }
    // Null is accepted here, unlike a name setter that rejects null.
    set { this.size.SetValue(value, this); }
   }
   public TBuilder GetSizeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
    where TNode : Miberia.AnsiSql.AST.SqlDataTypeSize
    where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
   {
    return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder) this).GetBuilder<Miberia.AnsiSql.AST.SqlDataTypeSize, TNode, TBuilder>(factory, ref this.size);
   }
   public void SetSizeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
    where TNode : Miberia.AnsiSql.AST.SqlDataTypeSize
   {
    this.size.SetBuilder(builder, this);
   }
   public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlDataTypeSize> GetSizeSlot()
   {
    return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlDataTypeSize>(this, b => ref b.size);
   }
   Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlDataTypeSize> size;
   /// <summary>
   /// A size built from a nested builder takes priority over the stored size value.
   /// </summary>
   protected override SfTextType BuildImpl()
   {
    if(Origin != null)
    {
     // With an origin, the size result is always wrapped in Option.New and passed to Copy, so the
     // origin's Size is always replaced by that result and never kept as it is.
     return Origin.Copy(Zenletia.Common.AST.Option.New((this.size.Builder == null? null : ((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlDataTypeSize>) this.size.Builder).Build()) ?? Size), this.CopyTrackerToken);
    }
    try
    {
     return SfEmit.Instance.TextType((this.size.Builder == null? null : ((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlDataTypeSize>) this.size.Builder).Build()) ?? Size, Comments);
    }
    catch(ArgumentNullException ex)
    {
     // Turns a null-argument failure from SfEmit into the base builder's missing-member exception.
     throw GetMissingMemberException(ex);
    }
   }
  }

 }
}
#pragma warning restore 1591
