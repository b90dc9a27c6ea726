/*
 * Defines the syntax-tree node for a database-definition statement. The node holds a leading
 * keyword, an optional transient marker, the database keyword, a name and a sequence of DDL
 * options. Nodes are immutable: the internal constructors check for null members and then pass the
 * values to protected constructors that store them. The slot accessors expose the five members in
 * a fixed order to the base tree code. Copy, Replace and the nested Builder all make new nodes
 * through SfEmit, and the nested Serializer writes and reads the same members in that same order.
 */
#pragma warning disable 1591
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
 public class SfDefineDatabase : SqlDataDefinitionLanguage
 {
  public readonly SfKeyword Define;
  public readonly Zenletia.Common.AST.Option<SfKeyword> Transient;
  public readonly Miberia.AnsiSql.AST.SqlKeyword Database;
  public readonly Miberia.AnsiSql.AST.SqlName Name;
  public readonly Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlDdlOption> Options;
  public const string NodeName = "DefineDatabase";

  /// <summary>
  /// Runs the null check inside the constructor initializer, before any base constructor runs.
  /// MemberValidation either throws or returns true, so the ternary always passes define through
  /// unchanged.
  /// </summary>
  [ExcludeFromCodeCoverage]
  [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Applying valid members first")]
  internal SfDefineDatabase(SfKeyword define, Zenletia.Common.AST.Option<SfKeyword> transient, Miberia.AnsiSql.AST.SqlKeyword database, Miberia.AnsiSql.AST.SqlName name, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlDdlOption> options)
   : this( MemberValidation(define, database, name, options)? define : null, transient, database, name, options, 0)
  {
  }

  /// <summary>
  /// Reports only the first null member, in the order Define, Database, Name, Options. Transient is
  /// not checked because Option is a struct, as the nullable Option&lt;...&gt;? in SfTextType.Copy
  /// shows, so it cannot be null.
  /// </summary>
  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(SfKeyword define, Miberia.AnsiSql.AST.SqlKeyword database, Miberia.AnsiSql.AST.SqlName name, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlDdlOption> options)
  {
   string noNullFound = null;
   if(define == null) noNullFound = "Define";
   else if(database == null) noNullFound = "Database";
   else if(name == null) noNullFound = "Name";
   else if(options == null) noNullFound = "Options";
   if(noNullFound != null)
    throw new ArgumentNullException(noNullFound, "SfDefineDatabase must not contain null members.");
   return true;
  }
  /// <summary>
  /// Stores members without validation; the int parameter only tells this overload apart from the
  /// validating one. The Serializer calls this overload directly.
  /// </summary>
  [ExcludeFromCodeCoverage]
  [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Applying valid members first")]
  protected SfDefineDatabase(SfKeyword define, Zenletia.Common.AST.Option<SfKeyword> transient, Miberia.AnsiSql.AST.SqlKeyword database, Miberia.AnsiSql.AST.SqlName name, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlDdlOption> options, int __filler)
   : base(0)
  {
   #pragma warning disable 612, 618
   // Reads InitToken so that the static constructor, and through it SfLanguageServices, has run
   // before the node is used.
   _ = InitToken;
   #pragma warning restore 612, 618
   this.Define = define;
   this.Transient = transient;
   this.Database = database;
   this.Name = name;
   this.Options = options;
  }

  [ExcludeFromCodeCoverage]
  [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Applying valid members first")]
  internal SfDefineDatabase(SfKeyword define, Zenletia.Common.AST.Option<SfKeyword> transient, Miberia.AnsiSql.AST.SqlKeyword database, Miberia.AnsiSql.AST.SqlName name, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlDdlOption> options, ref LocationInfo locationInfo)
   : this(ref locationInfo, MemberValidation(define, database, name, options)? define : null, transient, database, name, options)
  {
  }

  [ExcludeFromCodeCoverage]
  protected SfDefineDatabase(ref LocationInfo locationInfo, SfKeyword define, Zenletia.Common.AST.Option<SfKeyword> transient, Miberia.AnsiSql.AST.SqlKeyword database, Miberia.AnsiSql.AST.SqlName name, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlDdlOption> options)
   : base(ref locationInfo, false)
  {
   #pragma warning disable 612, 618
   _ = InitToken;
   #pragma warning restore 612, 618
   this.Define = define;
   this.Transient = transient;
   this.Database = database;
   this.Name = name;
   this.Options = options;
  }

  /// <summary>
  /// The isError flag goes straight to the base constructor, and no members are set. Every member
  /// field therefore keeps its default of null.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected SfDefineDatabase(ref LocationInfo locationInfo, bool isError)
   : base(ref locationInfo, isError)
  {
   #pragma warning disable 612, 618
   _ = InitToken;
   #pragma warning restore 612, 618
  }

  [ExcludeFromCodeCoverage]
  protected internal SfDefineDatabase(Sequence<PlainAtom> text)
   : base(text)
  {
   #pragma warning disable 612, 618
   _ = InitToken;
   #pragma warning restore 612, 618
  }

  [ExcludeFromCodeCoverage]
  protected internal SfDefineDatabase(ref LocationInfo locationInfo)
   : base(ref locationInfo, true)
  {
   #pragma warning disable 612, 618
   _ = InitToken;
   #pragma warning restore 612, 618
  }

  [ExcludeFromCodeCoverage]
  protected SfDefineDatabase(PlainAtom node)
   : base(node)
  {
   #pragma warning disable 612, 618
   _ = InitToken;
   #pragma warning restore 612, 618
  }

  [ExcludeFromCodeCoverage]
  protected override int AstType { get {
   return SfConstants.DefineDatabase;
  }}


  /// <summary>
  /// Maps slot indexes 0 to 4 onto Define, Transient, Database, Name and Options in declaration
  /// order. This order must match SlotCount and the Serializer. Option and Sequence fill the slot
  /// themselves, and any other index throws.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
   switch(index)
   {
   case 0: return slot.Fill(Define);
   case 1: return Transient.Fill(ref slot);
   case 2: return slot.Fill(Database);
   case 3: return slot.Fill(Name);
   case 4: return Options.Fill(ref slot);
   default: throw new ArgumentException("Index out of bounds"); 
   }
  }
  
  [ExcludeFromCodeCoverage]
  protected override int SlotCount { get {
   return 5;
  }}

  /// <summary>
  /// Created on first access to Factory and reused after that.
  /// </summary>
  private static NodeFactory factory;
  private const long uniqueKey = 639314067891444502L;


  [ExcludeFromCodeCoverage]
  public static Factory<SfDefineDatabase, Builder> Factory { get {
   return factory == null? factory = new NodeFactory() : factory;
  }}

  /// <summary>
  /// Define and Database always come from this node. For transient, null keeps the current value,
  /// true sets the Transient keyword and false clears it. For example, Copy(transient: false) on a
  /// transient node gives one with Option.Empty.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public SfDefineDatabase Copy(bool? transient = null, Miberia.AnsiSql.AST.SqlName name = null, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlDdlOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
  {
   // A null name or null options falls back to the current member through the ?? operator, so Copy
   // cannot clear those members.
   SfDefineDatabase node = SfEmit.Instance.CreateDefineDatabase(this.Define, transient.HasValue? transient.Value? (Zenletia.Common.AST.Option<SfKeyword>) (SfKeyword) Keyword.Transient : Zenletia.Common.AST.Option.Empty : this.Transient, this.Database, name?? this.Name, options?? this.Options); 
   TrackCopy(node, trackerTokenSource);
   return node;
  }

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
   // Passes every member through the replacer context and builds a new node from the results.
   return SfEmit.Instance.CreateDefineDatabase(ctx.Apply(this.Define), ctx.Apply(this.Transient), ctx.Apply(this.Database), ctx.Apply(this.Name), ctx.Apply(this.Options));
  }
  #pragma warning disable 612, 618
  [ExcludeFromCodeCoverage]
  public override Zenletia.Common.AST.LanguageServices Services {
   get {
    return SfLanguageServices.Instance;
   }
  }
  #pragma warning restore 612, 618

  #pragma warning disable 612, 414, 618
  private static readonly Zenletia.Common.Nil InitToken;
  #pragma warning restore 612, 414, 618
  static SfDefineDatabase()
  {
   InitToken = SfLanguageServices.InitToken;
  }

  [ExcludeFromCodeCoverage]
  private class NodeFactory : Zenletia.Common.AST.Factory<SfDefineDatabase, Builder>
  {
   protected override SfDefineDatabase CreateErrorNode(ref LocationInfo location)
   {
    return new SfDefineDatabase(ref location);
   }
   protected override SfDefineDatabase CreateErrorNode(Sequence<PlainAtom> text)
   {
    return new SfDefineDatabase(text);
   }
   public override Builder CreateBuilder(SfDefineDatabase node)
   {
    return new Builder(node);
   }
  }

  /// <summary>
  /// WriteChildren and CreateObject must handle the members in the same order, because the reader
  /// takes values back in the order they were written.
  /// </summary>
  [ExcludeFromCodeCoverage]
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer< SfDefineDatabase >
  {
   public override long Key { get {
    return SfDefineDatabase.uniqueKey;
   }}
   protected override void WriteChildren(SfDefineDatabase node, SerializerContext ctx)
   {
    ctx.Write(node.Define);
    node.Transient.Serialize(ctx);
    ctx.Write(node.Database);
    ctx.Write(node.Name);
    node.Options.Serialize(ctx);
   }
   protected override SfDefineDatabase CreateObject(SerializerContext ctx)
   {
    // Uses the non-validating constructor, so a null member read from the stream is stored as it
    // is.
    return new SfDefineDatabase((SfKeyword) ctx.Read(), Zenletia.Common.AST.Option<SfKeyword>.Read(ctx), (Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), (Miberia.AnsiSql.AST.SqlName) ctx.Read(), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlDdlOption>.Read(ctx), 0);
   }
  }
  [ExcludeFromCodeCoverage]
  public class Builder : Zenletia.Common.AST.CompoundBuilder<SfDefineDatabase>
  {
   /// <summary>
   /// Only Transient, Name and Options can be edited. Define and Database are taken from Origin
   /// when building.
   /// </summary>
   public Builder(SfDefineDatabase origin = null)
    : base(origin)
   {
    if(origin != null)
    {
     // Sets transient to true only when the origin has the marker. Otherwise it stays null, and
     // Copy then keeps the origin's empty value.
     if(origin.Transient.HasValue) { this.transient = origin.Transient.HasValue; }
     this.name.Value = origin.Name;
     this.options = origin.Options;
    }
   }
   override public int TypeId { get { return SfConstants.DefineDatabase; } }
   public bool? Transient
   {
    get { return this.transient; }
    set { this.transient = value; SetModified(); }
   }
   public Miberia.AnsiSql.AST.SqlName Name
   {
    get { return this.name.Value; }
    // Null is rejected here, so Name can only be changed to another node or builder.
    set { this.name.SetValue(value?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
   }
   public TBuilder GetNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
    where TNode : Miberia.AnsiSql.AST.SqlName
    where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
   {
    return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder) this).GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.name);
   }
   public void SetNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
    where TNode : Miberia.AnsiSql.AST.SqlName
   {
    this.name.SetBuilder(builder, this);
   }
   public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameSlot()
   {
    return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, b => ref b.name);
   }
   Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.ISqlDdlOption> optionsBuilder;
   public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.ISqlDdlOption> OptionsBuilder
   {
    // Created on first access from the current options, so later edits go through this builder
    // instead of the stored sequence.
    get { return this.optionsBuilder?? (this.optionsBuilder = CreateSequenceBuilder(this.options)); }
   }
   public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlDdlOption> Options
   {
    get { return this.options; }
    // Drops any sequence builder so that BuildImpl uses the newly assigned sequence.
    set { this.options = value; SetModified(); this.optionsBuilder = null; }
   }
   bool? transient;
   Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> name;
   Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlDdlOption> options;
   protected override SfDefineDatabase BuildImpl()
   {
    if(Origin != null)
    {
     // A sequence built from OptionsBuilder takes priority over the stored options when both
     // exist.
     return Origin.Copy(transient, this.name.GetValue(), (this.optionsBuilder == null? null : this.optionsBuilder.Build()) ?? this.options, this.CopyTrackerToken);
    }
    try
    {
     return SfEmit.Instance.DefineDatabase(this.name.GetValue(), transient, (this.optionsBuilder == null? null : this.optionsBuilder.Build()) ?? this.options, Comments);
    }
    catch(ArgumentNullException ex)
    {
     // Turns a null-argument failure from SfEmit, such as an unset Name, into the base builder's
     // missing-member exception.
     throw GetMissingMemberException(ex);
    }
   }
  }

 }
}
#pragma warning restore 1591
