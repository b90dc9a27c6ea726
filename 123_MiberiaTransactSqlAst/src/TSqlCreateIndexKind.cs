/*
 * Represents the optional PRIMARY, XML and SPATIAL keywords of a CREATE INDEX statement as an
 * immutable tree node that holds one Option per keyword. New nodes come from TSqlEmit, the nested
 * Builder, Copy, Replace or the Serializer, and the slot accessors expose the three options in the
 * fixed order Primary, Xml, Spatial. The Builder keeps each keyword as a three-state flag and
 * turns it back into Option values through Copy: true means present, false means absent and null
 * means keep the original.
 */
#pragma warning disable
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
  public class TSqlCreateIndexKind : Miberia.AnsiSql.AST.SqlCreateIndexProperties, ITSqlAst
  {
    public const String NodeName = "CreateIndexKind";
    public readonly Option<Miberia.AnsiSql.AST.SqlKeyword> Primary;
    public readonly Option<Miberia.AnsiSql.AST.SqlKeyword> Xml;
    public readonly Option<TSqlKeyword> Spatial;
    /// <summary>
    /// Each constructor reads this field, so the static initializer, and with it
    /// TSqlLanguageServices.InitToken, has run before any instance exists.
    /// </summary>
    static readonly Nil InitToken = TSqlLanguageServices.InitToken;
    [ExcludeFromCodeCoverage]
    static Boolean MemberValidation()
    {
      String nullMemberName = null;
      if(nullMemberName!=null)
      {
        throw new ArgumentNullException(nullMemberName,
            "TSqlCreateIndexKind must not contain null members.");
      }
      return true;
    }
    
    [ExcludeFromCodeCoverage]
    internal TSqlCreateIndexKind(Option<Miberia.AnsiSql.AST.SqlKeyword> primary, Option<Miberia.AnsiSql.AST.SqlKeyword> xml, Option<TSqlKeyword> spatial) : this(primary, xml, spatial, 0) { }

    [ExcludeFromCodeCoverage]
    internal TSqlCreateIndexKind(Option<Miberia.AnsiSql.AST.SqlKeyword> primary, Option<Miberia.AnsiSql.AST.SqlKeyword> xml, Option<TSqlKeyword> spatial, ref LocationInfo locationInfo) : this(ref locationInfo, primary, xml, spatial) { }

    /// <summary>
    /// Used by the internal location-free constructor and by the serializer. It passes 0 to the
    /// base instead of a LocationInfo, and the Int32 parameter only sets this overload apart from
    /// the others.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlCreateIndexKind(Option<Miberia.AnsiSql.AST.SqlKeyword> primary,Option<Miberia.AnsiSql.AST.SqlKeyword> xml,Option<TSqlKeyword> spatial,Int32 __filler) : base(0)
    {
      var _= InitToken;
      this.Primary = primary;
      this.Xml = xml;
      this.Spatial = spatial;
    }
    
    [ExcludeFromCodeCoverage]
    protected TSqlCreateIndexKind(ref LocationInfo locationInfo,Option<Miberia.AnsiSql.AST.SqlKeyword> primary,Option<Miberia.AnsiSql.AST.SqlKeyword> xml,Option<TSqlKeyword> spatial) : base(ref locationInfo,false)
    {
      var _= InitToken;
      this.Primary = primary;
      this.Xml = xml;
      this.Spatial = spatial;
    }

    /// <summary>
    /// Error-node constructor: the three options keep their default values, and the base records
    /// whether the node is an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlCreateIndexKind(ref LocationInfo locationInfo,bool isError) : base(ref locationInfo,isError)
    {
      var _= InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected internal TSqlCreateIndexKind(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
    {
      var _= InitToken;
    }
    
    /// <summary>
    /// NodeFactory uses this to build an error node from a location alone, with the options left at
    /// their defaults.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlCreateIndexKind(ref LocationInfo locationInfo) : base(ref locationInfo,true)
    {
      var _= InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected TSqlCreateIndexKind(PlainAtom node):base(node)
    {
      var _= InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected override Int32 AstType { get { return TSqlConstants.CreateIndexKind; } }

    /// <summary>
    /// Maps index 0 to Primary, 1 to Xml and 2 to Spatial, each filled through its Option. Any
    /// other index throws, so SlotCount must stay in step whenever a member is added or removed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Int32 GetSlot(Int32 index, ref Slot slot)
    {
      switch(index)
      {
        case 0:
        {
          return Primary.Fill(ref slot);
        }
        case 1:
        {
          return Xml.Fill(ref slot);
        }
        case 2:
        {
          return Spatial.Fill(ref slot);
        }
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    /// <summary>Number of non-null properties in this class.</summary>
    [ExcludeFromCodeCoverage]
    protected override Int32 SlotCount { get { return 3; } }
    
    /// <summary>
    /// The factory is created on first access and then reused from the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlCreateIndexKind, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

    /// <summary>
    /// Each flag controls one keyword: null keeps this node's current Option, true puts in the
    /// fixed keyword and false leaves it empty. For example, Copy(xml: false) on a node with
    /// PRIMARY and XML gives a node with PRIMARY only and Spatial unchanged. The result is then
    /// linked to this node through TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlCreateIndexKind Copy(Nullable<Boolean> primary = default(Nullable<Boolean>),Nullable<Boolean> xml = default(Nullable<Boolean>),Nullable<Boolean> spatial = default(Nullable<Boolean>),ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var copy = TSqlEmit.Instance.CreateCreateIndexKind(primary.HasValue?primary.Value?(Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Primary:(Option<SqlKeyword>)Option.Empty:this.Primary,xml.HasValue?xml.Value?(Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Xml:(Option<SqlKeyword>)Option.Empty:this.Xml,spatial.HasValue?spatial.Value?(Option<TSqlKeyword>)(TSqlKeyword)Keyword.Spatial:(Option<TSqlKeyword>)Option.Empty:this.Spatial);
      this.TrackCopy(copy,trackerTokenSource);
      return copy;
    }
    
    /// <summary>
    /// Rebuilds the node with each option passed through the replacer context, in the Primary, Xml,
    /// Spatial order the emitter takes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TSqlEmit.Instance.CreateCreateIndexKind(ctx.Apply(this.Primary),ctx.Apply(this.Xml),ctx.Apply(this.Spatial));
    }
    
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get
      {
        return TSqlLanguageServices.Instance;
      }
    }

    /// <summary>Factory to create <see cref="TSqlCreateIndexKind"/> instances.</summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlCreateIndexKind, Builder>
    {
      protected override TSqlCreateIndexKind CreateErrorNode(ref LocationInfo location)
      { return new TSqlCreateIndexKind(ref location); }
      
      protected override TSqlCreateIndexKind CreateErrorNode(Sequence<PlainAtom> text)
      { return new TSqlCreateIndexKind(text); }

      public override Builder CreateBuilder(TSqlCreateIndexKind node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer:Compound.CompoundSerializer<TSqlCreateIndexKind>
    {
      public override Int64 Key { get {return uniqueKey; } }

      /// <summary>
      /// Writes the options in slot order. CreateObject reads them back by position in the same
      /// order, so the two methods must change together.
      /// </summary>
      protected override void WriteChildren(TSqlCreateIndexKind node,SerializerContext ctx)
      {
        node.Primary.Serialize(ctx);
        node.Xml.Serialize(ctx);
        node.Spatial.Serialize(ctx);
      }

      /// <summary>
      /// Rebuilds through the constructor that passes 0 to the base instead of a LocationInfo.
      /// </summary>
      protected override TSqlCreateIndexKind CreateObject(SerializerContext ctx)
      {
        return new TSqlCreateIndexKind(Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),Option<TSqlKeyword>.Read(ctx),0);
      }
    }

    /// <summary>Builder used to create <see cref="TSqlCreateIndexKind"/> instances.</summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlCreateIndexKind>
    {

      /// <summary>
      /// Three-state flags: null means unset, true means the keyword is present and false means it
      /// is removed.
      /// </summary>
      Nullable<Boolean> primary;
      Nullable<Boolean> xml;
      Nullable<Boolean> spatial;

      /// <summary>
      /// Copies in only the keywords the origin has, each as true. Absent ones stay null, which
      /// Copy reads as keeping the origin's empty Option, so the builder reproduces the origin
      /// until a setter changes a flag.
      /// </summary>
      public Builder(TSqlCreateIndexKind origin = null):base(origin)
      {
        if(origin!=null)
        {
          if(origin.Primary.HasValue)
            this.primary = new Nullable<Boolean>(origin.Primary.HasValue);
          if(origin.Xml.HasValue)
            this.xml = new Nullable<Boolean>(origin.Xml.HasValue);
          if(origin.Spatial.HasValue)
            this.spatial = new Nullable<Boolean>(origin.Spatial.HasValue);
        }
      }

      public override Int32 TypeId { get { return TSqlConstants.CreateIndexKind; } }

      /// <summary>
      /// Every setter marks the builder modified, even when the value does not change.
      /// </summary>
      public Nullable<Boolean> Primary { get { return primary; } set { this.primary = value; SetModified(); } }

      public Nullable<Boolean> Xml { get { return xml; } set { this.xml = value; SetModified(); } }

      public Nullable<Boolean> Spatial { get { return spatial; } set { this.spatial = value; SetModified(); } }

      /// <summary>
      /// With an origin, the flags go through Copy, and CopyTrackerToken ties the result to that
      /// origin. Without one, the emitter builds a fresh node that carries the builder's comments,
      /// and an ArgumentNullException from it is rethrown as the builder's missing-member error.
      /// </summary>
      protected override TSqlCreateIndexKind BuildImpl()
      {
          if (Origin != null)
            return Origin.Copy(primary, xml, spatial, CopyTrackerToken);
          else
          {
              try
                {                    
                    return TSqlEmit.Instance.CreateIndexKind(primary, xml, spatial, Comments); 
                }
                catch
                (ArgumentNullException ex)
                { throw GetMissingMemberException(ex); }
          }
      }
    }
    /// <summary>
    /// Identifies this node type to the serializer through Serializer.Key.
    /// </summary>
    private const Int64 uniqueKey = 639283858058594732L;
    private static NodeFactory factory;
  }

}
