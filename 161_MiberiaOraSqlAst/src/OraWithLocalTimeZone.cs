/*
 * Oracle AST node for a WITH or WITHOUT [LOCAL] TIME ZONE clause. It extends the ANSI base with an
 * optional LOCAL keyword that sits between the with/without keyword and the time zone option. The
 * internal constructors check the two required members, then delegate to the protected ones.
 * GetSlot, SlotCount and the serializer all walk the children in the same three-step order. Copy,
 * Replace and Builder.BuildImpl rebuild nodes through OraEmit. The Builder keeps LOCAL only as a
 * Boolean? flag and turns it back into the keyword when it copies.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using SnowFlake.Common.Script.Ast;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
  public class OraWithLocalTimeZone : SqlWithWithoutTimeZone
  {
    /// <summary>
    /// Marks Local as coming after WithOrWithoutKeyword, matching slot index 1 in GetSlot.
    /// </summary>
    [After("WithOrWithoutKeyword")]
    public readonly Option<SqlKeyword> Local;
    public new const string NodeName = "WithLocalTimeZone";
    
    private static readonly Nil InitToken;
    /// <summary>
    /// Created lazily on the first read of the Factory property.
    /// </summary>
    private static NodeFactory factory;
    
    /// <summary>
    /// Returned as the Serializer's Key.
    /// </summary>
    const long uniqueKey = 639276723780904961L;
    
    static OraWithLocalTimeZone()
    {
      InitToken = OraLanguageServices.InitToken;
    }
    
    /// <summary>
    /// MemberValidation either throws or returns true, so the ternary always passes
    /// withOrWithoutKeyword on. It exists to run the null check inside the constructor initializer,
    /// before the base is built. Local is not checked because an empty Option is valid.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraWithLocalTimeZone(SqlWithOrWithoutKeyword withOrWithoutKeyword, Option<SqlKeyword> local, SqlTimeZoneOption timeZone) :
      this(
        MemberValidation(withOrWithoutKeyword, timeZone) ? withOrWithoutKeyword : null,
        local,
        timeZone,
        0
      )
    {
    }
    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlWithOrWithoutKeyword withOrWithoutKeyword, SqlTimeZoneOption timeZone)
    {
      // WithOrWithoutKeyword is tested first, so when both members are null the exception names
      // WithOrWithoutKeyword.
      string member = Object.ReferenceEquals(withOrWithoutKeyword, null) ? "WithOrWithoutKeyword" :
        Object.ReferenceEquals(timeZone, null) ? "TimeZone" :
        null;
      if (member != null)
      {
        throw new ArgumentNullException(member, "OraWithLocalTimeZone must not contain null members.");
      }
      return true;
    }
    
    /// <summary>
    /// Skips MemberValidation. Serializer.CreateObject uses it to rebuild nodes from
    /// already-written data.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraWithLocalTimeZone(SqlWithOrWithoutKeyword withOrWithoutKeyword, Option<SqlKeyword> local, SqlTimeZoneOption timeZone, int __filler) :
      base(withOrWithoutKeyword, timeZone, 0)
    {
      Debug.Assert(InitToken != null);
      this.Local = local;
    }

    [ExcludeFromCodeCoverage]
    internal OraWithLocalTimeZone(SqlWithOrWithoutKeyword withOrWithoutKeyword, Option<SqlKeyword> local, SqlTimeZoneOption timeZone, ref LocationInfo locationInfo) :
      this(
        ref locationInfo,
        MemberValidation(withOrWithoutKeyword, timeZone) ? withOrWithoutKeyword : null,
        local,
        timeZone
      )
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected OraWithLocalTimeZone(ref LocationInfo locationInfo, SqlWithOrWithoutKeyword withOrWithoutKeyword, Option<SqlKeyword> local, SqlTimeZoneOption timeZone) :
      base(ref locationInfo, withOrWithoutKeyword, timeZone)
    {
      Debug.Assert(InitToken != null);
      this.Local = local;
    }
    
    /// <summary>
    /// Error-node constructor: Local stays at its default Option value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraWithLocalTimeZone(ref LocationInfo locationInfo, bool isError) :
      base(ref locationInfo, isError)
    {
      Debug.Assert(InitToken != null);
    }
    
    [ExcludeFromCodeCoverage]
    protected internal OraWithLocalTimeZone(Sequence<PlainAtom> text) :
      base(text)
    {
      Debug.Assert(InitToken != null);
    }
    
    [ExcludeFromCodeCoverage]
    protected internal OraWithLocalTimeZone(ref LocationInfo locationInfo) :
      base(ref locationInfo, true)
    {
      Debug.Assert(InitToken != null);
    }

    [ExcludeFromCodeCoverage]
    protected OraWithLocalTimeZone(PlainAtom node) :
      base(node)
    {
      Debug.Assert(InitToken != null);
    }
    
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.WithLocalTimeZone; } }
    
    /// <summary>
    /// Index 0 is the with/without keyword, 1 is LOCAL and 2 is the time zone, which matches
    /// SlotCount 3 and the serializer's order. Option.Fill handles the case where LOCAL is absent.
    /// Any other index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          return slot.Fill(this.WithOrWithoutKeyword);
        case 1:
          return this.Local.Fill(ref slot);
        case 2:
          return slot.Fill(this.TimeZone);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }
    
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }
    
    [ExcludeFromCodeCoverage]
    public static new Factory<OraWithLocalTimeZone, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    
    /// <summary>
    /// A null node argument keeps this node's value, so Copy cannot clear a required member. The
    /// local flag is three-way: true builds the Local keyword, false gives Option.Empty, and null
    /// keeps this.Local. For example, Copy(local: false) on a node with LOCAL yields a node without
    /// it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraWithLocalTimeZone Copy(SqlWithOrWithoutKeyword withOrWithoutKeyword = null, Boolean? local = null, SqlTimeZoneOption timeZone = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
      OraWithLocalTimeZone instance = OraEmit.Instance.CreateWithLocalTimeZone(
        withOrWithoutKeyword ?? this.WithOrWithoutKeyword,
        local.HasValue ? local.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Local : Option.Empty : this.Local,
        timeZone ?? this.TimeZone
      );
      // Passes trackerTokenSource along with the new instance so the copy can be tied to this
      // node.
      this.TrackCopy(instance, trackerTokenSource);
      return instance;
    }
    
    /// <summary>
    /// Runs each child, including the Local Option, through ctx.Apply and builds a new node from
    /// the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      return OraEmit.Instance.CreateWithLocalTimeZone(
        ctx.Apply(this.WithOrWithoutKeyword),
        ctx.Apply(this.Local),
        ctx.Apply(this.TimeZone)
      );
    }
    
    [ExcludeFromCodeCoverage]
    public override Zenletia.Common.AST.LanguageServices Services { get { return OraLanguageServices.Instance; } }

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<OraWithLocalTimeZone, Builder>
    {
      protected override OraWithLocalTimeZone CreateErrorNode(ref LocationInfo location)
      {
        return new OraWithLocalTimeZone(ref location);
      }
      
      protected override OraWithLocalTimeZone CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraWithLocalTimeZone(text);
      }

      public override Builder CreateBuilder(OraWithLocalTimeZone node)
      {
        return new Builder(node);
      }
    }
    
    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraWithLocalTimeZone>
    {
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// This write order must stay identical to the read order in CreateObject.
      /// </summary>
      protected override void WriteChildren(OraWithLocalTimeZone node, Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.WithOrWithoutKeyword);
        node.Local.Serialize(ctx);
        ctx.Write(node.TimeZone);
      }

      /// <summary>
      /// Reads the children back in write order and uses the unvalidated constructor that takes the
      /// int.
      /// </summary>
      protected override OraWithLocalTimeZone CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
      {
        return new OraWithLocalTimeZone(
          (SqlWithOrWithoutKeyword)ctx.Read(),
          Option<SqlKeyword>.Read(ctx),
          (SqlTimeZoneOption)ctx.Read(),
          0
        );
      }
    }


    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<OraWithLocalTimeZone>
    {
      SqlWithOrWithoutKeyword withOrWithoutKeyword;
      /// <summary>
      /// A flag rather than a token: true means LOCAL is present, false means absent, and null
      /// means keep the origin's value on copy.
      /// </summary>
      Boolean? local;
      BaseBuilder.Member<SqlTimeZoneOption> timeZone;

      public Builder(OraWithLocalTimeZone origin = null) : base(origin)
      {
        if (origin != null)
        {
          this.withOrWithoutKeyword = origin.WithOrWithoutKeyword;
          // Set to true only when the origin has LOCAL. Otherwise it stays null, which Copy reads
          // as "keep the origin's Local", and that value is already empty.
          if (origin.Local.HasValue) { this.local = origin.Local.HasValue; }
          this.timeZone.Value = origin.TimeZone;
        }
      }

      public override int TypeId { get { return OraConstants.WithLocalTimeZone; } }

      /// <summary>
      /// Null is rejected only when there is no Origin. With an Origin, a null value makes Copy
      /// fall back to the origin's keyword.
      /// </summary>
      public SqlWithOrWithoutKeyword WithOrWithoutKeyword { get { return this.withOrWithoutKeyword; } set { if (null == this.Origin && null == value) { throw new ArgumentNullException("value", "WithOrWithoutKeyword value can't be null."); } this.withOrWithoutKeyword = value; this.SetModified(); } }
      public Boolean? Local { get { return this.local; } set { this.local = value; this.SetModified(); } }
      /// <summary>
      /// Unlike WithOrWithoutKeyword, this setter rejects null even when an Origin exists.
      /// </summary>
      public SqlTimeZoneOption TimeZone { get { return this.timeZone.Value; } set { this.timeZone.SetValue(value ?? throw new ArgumentNullException("value", "TimeZone value can't be null."), this); } }

      /// <summary>
      /// The timeZone member can hold either a finished node or a nested builder. It is passed by
      /// ref so GetBuilder can store the builder in this field.
      /// </summary>
      public TBuilder GetTimeZoneBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTimeZoneOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.timeZone);
      }
      
      public void SetTimeZoneBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTimeZoneOption
      {
        this.timeZone.SetBuilder(builder, this);
      }
      
      public MemberProxy<SqlTimeZoneOption> GetTimeZoneSlot()
      {
        return CreateMemberProxy<Builder, SqlTimeZoneOption>(this, builder => ref builder.timeZone);
      }
      
      /// <summary>
      /// With an Origin, unset members fall back to the origin through Copy. Without one, OraEmit
      /// builds the node from scratch and attaches the builder's comments. An ArgumentNullException
      /// for a missing member is turned into the builder's missing-member exception.
      /// </summary>
      protected override OraWithLocalTimeZone BuildImpl()
      {
        OraWithLocalTimeZone instance;
        if (this.Origin != null)
        {
          instance = this.Origin.Copy(withOrWithoutKeyword, this.local, this.timeZone.GetValue(), this.CopyTrackerToken);
        }
        else
        {
          try
          {
            // This OraEmit method takes the time zone before the local flag, which differs from
            // the constructor order.
            instance = OraEmit.Instance.WithLocalTimeZone(withOrWithoutKeyword, this.timeZone.GetValue(), local, this.Comments);
          }
          catch (ArgumentNullException anex)
          {
            throw this.GetMissingMemberException(anex);
          }
        }
        
        return instance;
      }
    }
  }
}
