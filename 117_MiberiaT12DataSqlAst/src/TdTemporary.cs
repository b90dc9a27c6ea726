using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Sql.Ast
{
  // PLEASE don't change the class member declaration nor delete this comments.
  //
  // DATABASE/AST MAPPING
  // BaseType: TdCompound
  // Category: Option
  // Children:
  //  [member | column name                    | type                               | attributes                                                                                      ]
  //   1 Temporary                                 SqlKeyword                           Keyword,Optional
  //   2 TableOrIndexName                          SqlName                              Node
  // 
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  public class TdTemporary : TdCompound
  {
    /// <summary>
    /// Key that identifies this node type in serialized data. It must be unique among serializers
    /// and stable across runs that share data.
    /// </summary>
    const long uniqueKey = 639276723624307969;

    public readonly Option<SqlKeyword>
      Temporary;

    public readonly SqlName
      TableOrIndexName;

    public const string NodeName = "Temporary";

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlName tableOrIndexName)
    {
      // TableOrIndexName is the only required child. The TEMPORARY keyword may be absent.
      var memberWithNull = tableOrIndexName == null? "TableOrIndexName" : null;

      if (memberWithNull != null)
      {
        throw new ArgumentNullException(
          memberWithNull,
          "TdTemporary must not contain null members."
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
    internal TdTemporary(Option<SqlKeyword> temporary, SqlName tableOrIndexName) : this(MemberValidation(tableOrIndexName) ? temporary : default, tableOrIndexName, 0) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TdTemporary(Option<SqlKeyword> temporary, SqlName tableOrIndexName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tableOrIndexName) ? temporary : default, tableOrIndexName) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdTemporary(
        Option<SqlKeyword> temporary, SqlName tableOrIndexName, int __filler)
      : base(0)
    {
      Temporary = temporary;
      TableOrIndexName = tableOrIndexName;
    }

    /// <summary>
    /// Constructor for a non error node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdTemporary(
        ref LocationInfo locationInfo,
        Option<SqlKeyword> temporary, SqlName tableOrIndexName)
      : base(ref locationInfo, false)
    {
      Temporary = temporary;
      TableOrIndexName = tableOrIndexName;
    }

    /// <summary>
    /// Constructor for the error factory method.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdTemporary(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Constructor for the deserializer.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdTemporary(Sequence<PlainAtom> text)
      : base(text)
    {
    }
    
    /// <summary>
    /// Constructor for the empty collection factory method.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TdTemporary(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    /// <summary>
    /// Constructor for transforming a <see cref="PlainAtom" /> node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TdTemporary(PlainAtom node)
      : base(node)
    {
    }

    #region IAST

    /// <summary>
    /// Mandatory override that gives information about the type of the node so that
    /// they can be implemented uniformly for all node types in a generic fashion.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return TdConstants.Temporary; }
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
      // Index 0 is the optional keyword and index 1 is the name. This must stay in step with
      // SlotCount and the mapping table.
      if (index == 0)
      {
        return Temporary.Fill(ref slot);
      }

      if (index == 1)
      {
        return slot.Fill(TableOrIndexName);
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
    public static Factory<TdTemporary, TdTemporary.Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    static NodeFactory factory;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TdTemporary, TdTemporary.Builder>
    {
      protected override TdTemporary CreateErrorNode(ref LocationInfo location)
      {
        return new TdTemporary(ref location);
      }

      protected override TdTemporary CreateErrorNode(
          Sequence<PlainAtom> text)
      {
        return new TdTemporary(text);
      }

      public override TdTemporary.Builder CreateBuilder(TdTemporary node)
      {
        return new TdTemporary.Builder(node);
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
    /// <param name="temporary">Used to set <see cref="Temporary" /> on the copied node.</param>
    /// <param name="tableOrIndexName">Used to set <see cref="TableOrIndexName" /> on the copied node.</param>
    /// <param name="trackerTokenSource">Used to propagate the copy tracker token source. If null is passed, the copy tracker will be on automatically if it is currently on, creating a new token source.</param>
    /// <returns>A valid node copy.</returns>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TdTemporary Copy(
      bool? temporary = default(bool?),
      SqlName tableOrIndexName = null,
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A null temporary keeps the existing keyword Option. True inserts a freshly created
      // TEMPORARY keyword, and false drops it. For example, Copy(false) yields the same name with
      // no keyword.
      var res = TdEmit.Instance.CreateTemporary(
        temporary.HasValue ? (
          temporary.Value? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Temporary : (Option<SqlKeyword>)Option.Empty
          ) : Temporary,
        tableOrIndexName ?? TableOrIndexName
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
      return TdEmit.Instance.CreateTemporary(
          ctx.Apply(Temporary),
          ctx.Apply(TableOrIndexName));
    }
    #endregion

    [Export(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal class Serializer : CompoundSerializer<TdTemporary>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren(
        TdTemporary node, SerializerContext ctx)
      {
        // The write order (Temporary, then TableOrIndexName) must match the read order in
        // CreateObject below.
        node.Temporary.Serialize(ctx);
        ctx.Write(node.TableOrIndexName);
      }

      protected override TdTemporary CreateObject (
        SerializerContext ctx)
      {
        // Uses the zero-length constructor, so the result has no location info. The 0 only picks
        // that overload.
        return new TdTemporary(
          Option<SqlKeyword>.Read(ctx),
          (SqlName)ctx.Read(),
          0
          );
      }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdTemporary>
    {
      public Builder(TdTemporary origin = null) : base(origin)
      {
        if (origin != null)
        {
          if (origin.Temporary.HasValue)
          {
            // The builder keeps only whether the keyword is present, not the keyword atom itself.
            // When the origin has no keyword, the field stays null so that Copy keeps the origin's
            // empty Option.
            temporary = origin.Temporary.HasValue;
          }
  
          tableOrIndexName.Value = origin.TableOrIndexName;
        }
      }

      public override int TypeId
      {
        get { return TdConstants.Temporary; }
      }

      bool? temporary;

      // Temporary (OptionalKeyword)
      public bool? Temporary
      {
        get { return temporary; }
        set 
        {
          temporary = value;
          // A plain bool? does not track changes the way Member<T> does, so the builder must be
          // marked modified by hand.
          SetModified();
        }
      }

      Member<SqlName> tableOrIndexName;

      // TableOrIndexName (Node)
      public SqlName TableOrIndexName
      {
        get { return tableOrIndexName.Value; }
        // The name is required, so null is rejected immediately.
        set 
        {
          tableOrIndexName.SetValue(
            value ?? throw new System.ArgumentNullException(nameof(value), "TableOrIndexName value can't be null."),
            this
            );
        }
      }

      public TBuilder GetTableOrIndexNameBuilder<TNode, TBuilder>(
        IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlName
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<
          SqlName, TNode, TBuilder>(
          factory,
          ref tableOrIndexName
          );
      }

      public void SetTableOrIndexNameBuilder<TNode>(
        IAstBuilder<TNode> builder)
          where TNode : SqlName
      {
        tableOrIndexName.SetBuilder(builder, this);
      }

      public MemberProxy<SqlName> GetTableOrIndexNameSlot()
      {
        return CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.tableOrIndexName);
      }

      protected override TdTemporary BuildImpl()
      {
        if (Origin != null)
        {
          // Passing the tri-state flag straight to Copy means an untouched flag (null) leaves the
          // origin's keyword as it was. A flag of true creates a new keyword atom.
          return Origin.Copy(
            temporary,
            tableOrIndexName.GetValue(),
CopyTrackerToken
            );
        }
      
        try
        {
          // The emitter takes the name before the keyword flag, which differs from the slot order.
          return TdEmit.Instance.Temporary(
            tableOrIndexName.GetValue(),
            temporary,
Comments
            );
        }
        catch(ArgumentNullException e)
        {
          // A missing required name surfaces as ArgumentNullException and is reported as a
          // missing-member error.
          throw GetMissingMemberException(e);
        }
      }
    }
  }
}
