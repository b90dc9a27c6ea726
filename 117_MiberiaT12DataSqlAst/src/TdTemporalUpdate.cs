using System;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Tools;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

// NOTE This is generated code!
//      All changes could be overwritten...

namespace Miberia.T12Data.Sql.Ast
{
  // PLEASE don't change the class member declaration nor delete this comments.
  //
  // DATABASE/AST MAPPING
  // BaseType: SqlStat
  // Category: LanguageElement
  // Children:
  //  [member | column name                    | type                               | attributes                                                                                      ]
  //   1 ValidTime                                 TdTimeOptionValidTime                Node,Optional
  //   2 Update                                    SqlDataManipulationLanguage          Node
  // 
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public class TdTemporalUpdate : SqlStat, IT12DataAst
  {
    /// <summary>
    /// Key that identifies this node type in serialized data. It must stay unique among node
    /// serializers and must not change, or data written earlier can no longer be read back.
    /// </summary>
    const long uniqueKey = 639276723624306876;

    public readonly Option<TdTimeOptionValidTime>
      ValidTime;

    public readonly SqlDataManipulationLanguage
      Update;

    public const string NodeName = "TemporalUpdate";

    static readonly Nil InitToken = TdLanguageServices.InitToken;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlDataManipulationLanguage update)
    {
      // Only Update is checked because ValidTime is optional and may be an empty Option.
      var memberWithNull = update == null? "Update" : null;

      if (memberWithNull != null)
      {
        throw new ArgumentNullException(
          memberWithNull,
          "TdTemporalUpdate must not contain null members."
          );
      }

      return true;
    }

    // The constructors do not perform any verification logic
    // After/Before interceptors should be used to preserve node consistency.

    /// <summary>
    /// Constructor for "zero" length node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdTemporalUpdate(Option<TdTimeOptionValidTime> validTime, SqlDataManipulationLanguage update) : this(MemberValidation(update) ? validTime : default, update, 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdTemporalUpdate(Option<TdTimeOptionValidTime> validTime, SqlDataManipulationLanguage update, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(update) ? validTime : default, update) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdTemporalUpdate(
        Option<TdTimeOptionValidTime> validTime, SqlDataManipulationLanguage update, int __filler)
      : base(0)
    {
      // Reading the static field forces TdLanguageServices' init token to be set up before any
      // node of this type exists. Every constructor repeats it for that reason.
      _ = InitToken;

      ValidTime = validTime;
      Update = update;
    }

    /// <summary>
    /// Constructor for a non error node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdTemporalUpdate(
        ref LocationInfo locationInfo,
        Option<TdTimeOptionValidTime> validTime, SqlDataManipulationLanguage update)
      : base(ref locationInfo, false)
    {
      _ = InitToken;

      ValidTime = validTime;
      Update = update;
    }

    /// <summary>
    /// Constructor for the error factory method.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdTemporalUpdate(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Constructor for the deserializer.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdTemporalUpdate(Sequence<PlainAtom> text)
      : base(text)
    {
      _ = InitToken;
    }
    
    /// <summary>
    /// Constructor for the empty collection factory method.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdTemporalUpdate(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Constructor for transforming a <see cref="PlainAtom" /> node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdTemporalUpdate(PlainAtom node)
      : base(node)
    {
      _ = InitToken;
    }

    #region IAST

    /// <summary>
    /// Mandatory override that gives information about the type of the node so that
    /// they can be implemented uniformly for all node types in a generic fashion.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return TdConstants.TemporalUpdate; }
    }
    #endregion

    #region Slot Management

    /// <summary>
    /// Return the node's child and keywords through a slot abstraction
    /// that tries to minimize memory consumption at the same time that
    /// prevent type checks at run time.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot indexes follow the member order in the mapping table: 0 is ValidTime and 1 is Update.
      // SlotCount must stay equal to the number of indexes handled here.
      if (index == 0)
      {
        // Filling from the Option lets an absent ValidTime occupy slot 0 as an empty slot instead
        // of shifting Update down.
        return ValidTime.Fill(ref slot);
      }

      if (index == 1)
      {
        return slot.Fill(Update);
      }


      throw new ArgumentException("Index out of bounds");
    }

    /// <summary>
    /// Return the number of childs this node has.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2; }
    }
    #endregion

    #region Globals

    /// <summary>
    /// Get the node's factory.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<TdTemporalUpdate, TdTemporalUpdate.Builder> Factory
    {
      // The factory is created on first access. Concurrent first calls can each create an
      // instance, and the last assignment wins.
      get { return factory ?? (factory = new NodeFactory()); }
    }

    static NodeFactory factory;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdTemporalUpdate, TdTemporalUpdate.Builder>
    {
      protected override TdTemporalUpdate CreateErrorNode(ref LocationInfo location)
      {
        return new TdTemporalUpdate(ref location);
      }

      protected override TdTemporalUpdate CreateErrorNode(
          Sequence<PlainAtom> text)
      {
        return new TdTemporalUpdate(text);
      }

      public override TdTemporalUpdate.Builder CreateBuilder(TdTemporalUpdate node)
      {
        return new TdTemporalUpdate.Builder(node);
      }
    }

    #endregion

    #region Copy Methods

    /// <summary>
    /// Copies the current node.
    /// </summary>
    /// <remarks>
    /// The child members can be set with the corresponding
    /// parameters after cloning the original node.
    /// </remarks>
    /// <param name="validTime">Used to set <see cref="ValidTime" /> on the copied node.</param>
    /// <param name="update">Used to set <see cref="Update" /> on the copied node.</param>
    /// <param name="trackerTokenSource">Used to propagate the copy tracker token source. If null is passed, the copy tracker will be on automatically if it is currently on, creating a new token source.</param>
    /// <returns>A valid node copy.</returns>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdTemporalUpdate Copy(
      Option<TdTimeOptionValidTime>? validTime = default(Option<TdTimeOptionValidTime>?),
      SqlDataManipulationLanguage update = null,
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // An omitted argument keeps the current value. Because validTime is a nullable Option,
      // passing an empty Option clears ValidTime, which is different from passing nothing.
      var res = TdEmit.Instance.CreateTemporalUpdate(
        validTime.HasValue ? validTime.Value : ValidTime,
        update ?? Update
        );

      TrackCopy(res, trackerTokenSource);

      return res;
    }
    #endregion

    #region ICompound Interface

    /// <summary>
    /// Return a copy of the node after performing the specified
    /// replacement or substitution rule implicit on ctx.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Children are rewritten in slot order, and a new node is always returned, leaving this one
      // unchanged.
      return TdEmit.Instance.CreateTemporalUpdate(
          ctx.Apply(ValidTime),
          ctx.Apply(Update));
    }
    #endregion

    #region Services
    
    /// <summary>
    /// Return a language service specific of the laguage construct represented by the node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get
      {
        return TdLanguageServices.Instance;
      }
    }

    #endregion

    [Export(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<TdTemporalUpdate>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren(
        TdTemporalUpdate node, SerializerContext ctx)
      {
        // The write order (ValidTime, then Update) must match the read order in CreateObject.
        // Changing one without the other misreads the stream.
        node.ValidTime.Serialize(ctx);
        ctx.Write(node.Update);
      }

      protected override TdTemporalUpdate CreateObject (
        SerializerContext ctx)
      {
        // Rebuilds the node through the zero-length constructor, so a deserialized node carries no
        // location info. The trailing 0 only selects that overload.
        return new TdTemporalUpdate(
          Option<TdTimeOptionValidTime>.Read(ctx),
          (SqlDataManipulationLanguage)ctx.Read(),
          0
          );
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdTemporalUpdate>
    {
      public Builder(TdTemporalUpdate origin = null) : base(origin)
      {
        if (origin != null)
        {
          // An empty ValidTime leaves the builder member unset, so BuildImpl later sees no value
          // and no child builder.
          if (origin.ValidTime.HasValue)
          {
            validTime.Value = origin.ValidTime.Value;
          }
  
          update.Value = origin.Update;
        }
      }

      public override int TypeId
      {
        get { return TdConstants.TemporalUpdate; }
      }

      Member<TdTimeOptionValidTime> validTime;

      // ValidTime (OptionalNode)
      public TdTimeOptionValidTime ValidTime
      {
        get { return validTime.Value; }
        set { validTime.SetValue(value, this); }
      }

      public TBuilder GetValidTimeBuilder<TNode, TBuilder>(
        IBuilderFactory<TNode, TBuilder> factory)
        where TNode : TdTimeOptionValidTime
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<
          TdTimeOptionValidTime, TNode, TBuilder>(
          factory,
          ref validTime
          );
      }

      public void SetValidTimeBuilder<TNode>(
        IAstBuilder<TNode> builder)
          where TNode : TdTimeOptionValidTime
      {
        validTime.SetBuilder(builder, this);
      }

      public MemberProxy<TdTimeOptionValidTime> GetValidTimeSlot()
      {
        return CreateMemberProxy<Builder, TdTimeOptionValidTime>(this, (Builder builder) => ref builder.validTime);
      }

      Member<SqlDataManipulationLanguage> update;

      // Update (Node)
      public SqlDataManipulationLanguage Update
      {
        get { return update.Value; }
        set 
        {
          // Update is a required child, so null is rejected here rather than surfacing later at
          // build time.
          update.SetValue(
            value ?? throw new System.ArgumentNullException(nameof(value), "Update value can't be null."),
            this
            );
        }
      }

      public TBuilder GetUpdateBuilder<TNode, TBuilder>(
        IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlDataManipulationLanguage
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<
          SqlDataManipulationLanguage, TNode, TBuilder>(
          factory,
          ref update
          );
      }

      public void SetUpdateBuilder<TNode>(
        IAstBuilder<TNode> builder)
          where TNode : SqlDataManipulationLanguage
      {
        update.SetBuilder(builder, this);
      }

      public MemberProxy<SqlDataManipulationLanguage> GetUpdateSlot()
      {
        return CreateMemberProxy<Builder, SqlDataManipulationLanguage>(this, (Builder builder) => ref builder.update);
      }

      protected override TdTemporalUpdate BuildImpl()
      {
        // With an origin, building goes through Copy, so members not touched on the builder keep
        // the origin's values. A child builder, when one is set, takes precedence over a stored
        // ValidTime value.
        if (Origin != null)
        {
          return Origin.Copy(
            Option.New<TdTimeOptionValidTime>(validTime.Builder?.Build() ?? validTime.Value),
            update.GetValue(),
CopyTrackerToken
            );
        }
      
        try
        {
          // The emitter takes Update first and ValidTime second, which is the reverse of the slot
          // order.
          return TdEmit.Instance.TemporalUpdate(
            update.GetValue(),
            validTime.Builder?.Build() ?? validTime.Value
            );
        }
        catch(ArgumentNullException e)
        {
          // An ArgumentNullException here means a required member was never set. It is rethrown as
          // a missing-member error for the builder.
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}
