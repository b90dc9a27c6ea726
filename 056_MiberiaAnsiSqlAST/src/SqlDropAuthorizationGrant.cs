/*
 * Represents the DROP AUTHORIZATION grant as a syntax-tree node with two keyword children, Drop
 * then Authorization. The validating constructors throw on a null child. The filler and location
 * overloads store the values directly, and the error constructors leave both null. GetSlot,
 * Replace and the serializer keep the Drop-then-Authorization order. New nodes from Copy, Replace
 * and the builder come from SqlEmit.Instance.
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
  public class SqlDropAuthorizationGrant : SqlCompound, ISqlGrant
  {
    /// <summary>
    /// Slot 0. It is assigned only in constructors and is null in error nodes.
    /// </summary>
    public readonly SqlKeyword Drop;
    /// <summary>
    /// Slot 1. It has the same lifetime and null rules as Drop.
    /// </summary>
    public readonly SqlKeyword Authorization;

    #region Constructor
    /// <summary>
    /// Constructor for this type
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlDropAuthorizationGrant(SqlKeyword drop, SqlKeyword authorization)
      : this(MemberValidation(drop, authorization) ? drop : null, authorization, 0)
    { }

    /// <summary>
    /// Checks both children from inside the constructor initializers, Drop first. For example, when
    /// both are null the exception names Drop. When neither is null it returns true, so the
    /// conditional forwards drop unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword drop, SqlKeyword authorization)
    {
      string nullArg =
        null == drop ? "Drop" :
        null == authorization ? "Authorization" :
        null;
      if (null != nullArg)
        throw new ArgumentNullException(nullArg, "SqlDropAuthorizationGrant must not contain null members.");
      return true;
    }

    /// <summary>
    /// The trailing int exists only to tell this overload apart from the validating one. It stores
    /// the children unchecked and is what CreateObject calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlDropAuthorizationGrant(SqlKeyword drop, SqlKeyword authorization, int __filler)
      : base(0)
    {
      Drop = drop;
      Authorization = authorization;
    }
    #endregion

    #region Constructor (error using location info)
    ///<summary>Constructor that accepts a location</summary>
    [ExcludeFromCodeCoverage]
    internal SqlDropAuthorizationGrant(SqlKeyword drop, SqlKeyword authorization, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(drop, authorization) ? drop : null, authorization) { }

    ///<summary>Constructor that accepts a location</summary>
    [ExcludeFromCodeCoverage]
    protected SqlDropAuthorizationGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword authorization)
      : base(ref locationInfo, false)
    {
      Drop = drop;
      Authorization = authorization;
    }

    /// <summary>Special constructor to create an inconsistent instance</summary>
    [ExcludeFromCodeCoverage]
    protected SqlDropAuthorizationGrant(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) { }

    #endregion

    #region Constructor (error using location)
    /// <summary>
    /// Error node from raw text. Drop and Authorization stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlDropAuthorizationGrant(Sequence<PlainAtom> text)
      : base(text) { }
    /// <summary>
    /// Error node for a location. It passes true as the error flag, and both children stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlDropAuthorizationGrant(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { }
    #endregion

    #region Constructor (single PlainAtom child)
    [ExcludeFromCodeCoverage]
    protected SqlDropAuthorizationGrant(PlainAtom node)
      : base(node) { }
    #endregion

    #region Inherited members
    /// <summary>
    /// Node name
    /// </summary>
    public const string NodeName = "DropAuthorizationGrant";

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SqlConstants.DropAuthorizationGrant; } }

    /// <summary>
    /// Index 0 is Drop and index 1 is Authorization. Any other index throws, matching the count of
    /// 2 from SlotCount.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (0 == index) return slot.Fill(Drop);
      if (1 == index) return slot.Fill(Authorization);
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
    /// Holds the factory once the Factory getter has created it on first access.
    /// </summary>
    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<SqlDropAuthorizationGrant, SqlDropAuthorizationGrant.Builder> Factory
    {
      get { return null != factory ? factory : factory = new NodeFactory(); }
    }

    /// <summary>
    /// Implements the factory hooks by calling this type's error constructors, and wraps a given
    /// node in a Builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<SqlDropAuthorizationGrant, SqlDropAuthorizationGrant.Builder>
    {
      protected override SqlDropAuthorizationGrant CreateErrorNode(ref LocationInfo location) { return new SqlDropAuthorizationGrant(ref location); }
      protected override SqlDropAuthorizationGrant CreateErrorNode(Sequence<PlainAtom> text) { return new SqlDropAuthorizationGrant(text); }
      public override SqlDropAuthorizationGrant.Builder CreateBuilder(SqlDropAuthorizationGrant node) { return new SqlDropAuthorizationGrant.Builder(node); }
    }
    #endregion

    #region User provided code
    #endregion

    #region Copy
    /// <summary>
    /// Hands the current Drop and Authorization to SqlEmit.Instance for a new node. It then passes
    /// that node and the optional token source to TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlDropAuthorizationGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      SqlDropAuthorizationGrant copyNode = SqlEmit.Instance.CreateDropAuthorizationGrant(Drop, Authorization);
      TrackCopy(copyNode, trackerTokenSource);
      return copyNode;
    }
    #endregion

    #region Replace
    /// <summary>
    /// Runs the context over Drop, then Authorization, and emits a new node from the two results.
    /// This node is not modified.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return SqlEmit.Instance.CreateDropAuthorizationGrant(
        ctx.Apply(Drop),
        ctx.Apply(Authorization));
    }
    #endregion

    #region Serialization/Deserialization
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlDropAuthorizationGrant>
    {
      private const long uniqueKey = 639276723485896865L;

      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// Write order is Drop then Authorization. CreateObject depends on reading them back in that
      /// order.
      /// </summary>
      protected override void WriteChildren(SqlDropAuthorizationGrant node, SerializerContext ctx)
      {
        ctx.Write(node.Drop);
        ctx.Write(node.Authorization);
      }

      protected override SqlDropAuthorizationGrant CreateObject(SerializerContext ctx)
      {
        // Arguments are evaluated left to right, so the first Read fills Drop and the second fills
        // Authorization. The filler overload means no null check runs.
        return new SqlDropAuthorizationGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
      }
    }
    #endregion Serialization/Deserialization

    #region Builder
    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlDropAuthorizationGrant>
    {
      public Builder(SqlDropAuthorizationGrant origin = null)
        : base(origin) { }
      public override int TypeId
      {
        get { return SqlConstants.DropAuthorizationGrant; }
      }
      protected override SqlDropAuthorizationGrant BuildImpl()
      {
        // If the builder was created from an existing node, it returns a tracked copy of that
        // node.
        if (null != Origin)
        { return Origin.Copy(CopyTrackerToken); }
        try
        {
          // Otherwise it emits a node through SqlEmit.Instance from Comments alone.
          return SqlEmit.Instance.DropAuthorizationGrant(Comments);
        }
        catch (ArgumentNullException exc) // Probably generated by SqlEmit method
        {
          // Converts an ArgumentNullException from the emit call into the exception built by
          // GetMissingMemberException.
          throw GetMissingMemberException(exc);
        }
      }
    }
    #endregion Builder
  }
}
