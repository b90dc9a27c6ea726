/*
 * Represents the CREATE VIEW grant as a syntax-tree node with two keyword children, Create then
 * View. The validating constructors reject null children. The filler and location constructors
 * assign the fields without checking them, and the error constructors leave both fields null. Slot
 * access, Replace and the serializer all walk the children in the same Create-then-View order.
 * Copy, Replace and the builder make new nodes through SqlEmit.Instance rather than through the
 * constructors here.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization; 

namespace Miberia.AnsiSql.AST
{
  /// <summary>
  /// Part of an SQL syntax tree
  /// </summary>
  public class SqlCreateViewGrant : SqlCompound, ISqlGrant
  {
    /// <summary>
    /// Slot 0 of this node. Only the constructors assign it, so it is never reassigned after
    /// construction.
    /// </summary>
    public readonly SqlKeyword Create;
    /// <summary>
    /// Slot 1 of this node. It is null in error nodes built from text or from a location alone.
    /// </summary>
    public readonly SqlKeyword View;

    #region Constructor
    /// <summary>
    /// Constructor for this type
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlCreateViewGrant(SqlKeyword create, SqlKeyword view)
      : this(MemberValidation(create, view) ? create : null, view, 0)
    { }

    /// <summary>
    /// Runs inside the constructor initializers, so the check happens before any chained
    /// constructor body. It throws ArgumentNullException naming the first null member, testing
    /// Create before View. Otherwise it returns true, so the conditional passes create through
    /// unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword create, SqlKeyword view)
    {
      string nullArg =
        null == create ? "Create" :
        null == view ? "View" :
        null;
      if (null != nullArg)
        throw new ArgumentNullException(nullArg, "SqlCreateViewGrant must not contain null members.");
      return true;
    }

    /// <summary>
    /// The int argument only gives this overload a signature distinct from the validating one. It
    /// does no null check, and it is the constructor the serializer calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlCreateViewGrant(SqlKeyword create, SqlKeyword view, int __filler)
      : base(0)
    {
      Create = create;
      View = view;
    }
    #endregion

    #region Constructor (error using location info)
    ///<summary>Constructor that accepts a location</summary>
    [ExcludeFromCodeCoverage]
    internal SqlCreateViewGrant(SqlKeyword create, SqlKeyword view, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(create, view) ? create : null, view) { }

    ///<summary>Constructor that accepts a location</summary>
    [ExcludeFromCodeCoverage]
    protected SqlCreateViewGrant(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword view)
      : base(ref locationInfo, false)
    {
      Create = create;
      View = view;
    }

    /// <summary>Special constructor to create an inconsistent instance</summary>
    [ExcludeFromCodeCoverage]
    protected SqlCreateViewGrant(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) { }

    #endregion

    #region Constructor (error using location)
    /// <summary>
    /// Error node built from raw text. Create and View are never assigned, so both stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlCreateViewGrant(Sequence<PlainAtom> text)
      : base(text) { }
    /// <summary>
    /// Error node for a location. It passes true as the error flag to the base, and both children
    /// stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlCreateViewGrant(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { }
    #endregion

    #region Constructor (single PlainAtom child)
    [ExcludeFromCodeCoverage]
    protected SqlCreateViewGrant(PlainAtom node)
      : base(node) { }
    #endregion

    #region Inherited members
    /// <summary>
    /// Node name
    /// </summary>
    public const string NodeName = "CreateViewGrant";

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SqlConstants.CreateViewGrant; } }

    /// <summary>
    /// Index 0 yields Create and index 1 yields View. Any other index, including a negative one,
    /// throws. SlotCount must change together with this method.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (0 == index) return slot.Fill(Create);
      if (1 == index) return slot.Fill(View);
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 2; }
    }
    #endregion

    #region Factory
    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<SqlCreateViewGrant, SqlCreateViewGrant.Builder> Factory
    {
      get { return null != factory ? factory : factory = new NodeFactory(); }
    }

    /// <summary>
    /// Supplies error nodes for a location or for text, and a Builder wrapping an existing node. It
    /// does this through this type's error constructors.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<SqlCreateViewGrant, SqlCreateViewGrant.Builder>
    {
      protected override SqlCreateViewGrant CreateErrorNode(ref LocationInfo location) { return new SqlCreateViewGrant(ref location); }
      protected override SqlCreateViewGrant CreateErrorNode(Sequence<PlainAtom> text) { return new SqlCreateViewGrant(text); }
      public override SqlCreateViewGrant.Builder CreateBuilder(SqlCreateViewGrant node) { return new SqlCreateViewGrant.Builder(node); }
    }
    #endregion

    #region User provided code
    #endregion

    #region Copy
    /// <summary>
    /// Passes the current Create and View to SqlEmit.Instance. It then hands the new node and the
    /// optional token source to TrackCopy before returning it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlCreateViewGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      SqlCreateViewGrant copyNode = SqlEmit.Instance.CreateCreateViewGrant(Create, View);
      TrackCopy(copyNode, trackerTokenSource);
      return copyNode;
    }
    #endregion

    #region Replace
    /// <summary>
    /// Applies the context to each child in slot order and builds a fresh node from the results.
    /// This node's fields are left as they are.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return SqlEmit.Instance.CreateCreateViewGrant(
        ctx.Apply(Create),
        ctx.Apply(View));
    }
    #endregion

    #region Serialization/Deserialization
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlCreateViewGrant>
    {
      private const long uniqueKey = 639276723485894713L;

      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// Writes Create before View. CreateObject must read them back in the same order.
      /// </summary>
      protected override void WriteChildren(SqlCreateViewGrant node, SerializerContext ctx)
      {
        ctx.Write(node.Create);
        ctx.Write(node.View);
      }

      protected override SqlCreateViewGrant CreateObject(SerializerContext ctx)
      {
        // C# evaluates arguments left to right, so the first Read supplies Create and the second
        // supplies View, matching WriteChildren. The filler overload skips the null check.
        return new SqlCreateViewGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
      }
    }
    #endregion Serialization/Deserialization

    #region Builder
    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlCreateViewGrant>
    {
      public Builder(SqlCreateViewGrant origin = null)
        : base(origin) { }
      public override int TypeId
      {
        get { return SqlConstants.CreateViewGrant; }
      }
      protected override SqlCreateViewGrant BuildImpl()
      {
        // With an origin node, the builder returns a tracked copy of it instead of emitting a new
        // node.
        if (null != Origin)
        { return Origin.Copy(CopyTrackerToken); }
        try
        {
          // Without an origin, the builder asks SqlEmit.Instance for a node, passing only
          // Comments.
          return SqlEmit.Instance.CreateViewGrant(Comments);
        }
        catch (ArgumentNullException exc) // Probably generated by SqlEmit method
        {
          // An ArgumentNullException from the emit call is rethrown as the exception
          // GetMissingMemberException builds from it.
          throw GetMissingMemberException(exc);
        }
      }
    }
    #endregion Builder
  }
}
