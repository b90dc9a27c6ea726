/*
 * Represents the DELETE grant as a syntax-tree node with a single keyword child, Delete. The
 * validating constructors throw when that child is null. The filler and location overloads store
 * it as given, and the error constructors leave it null. Copy, Replace and the builder create new
 * nodes through SqlEmit.Instance. The nested serializer writes and reads the one child.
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
  public class SqlDeleteGrant : SqlCompound, ISqlGrant
  {
    /// <summary>
    /// The only slot, index 0. It is assigned only in constructors and stays null in error nodes.
    /// </summary>
    public readonly SqlKeyword Delete;

    #region Constructor
    /// <summary>
    /// Constructor for this type
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SqlDeleteGrant(SqlKeyword delete)
      : this(MemberValidation(delete) ? delete : null, 0)
    { }

    /// <summary>
    /// Called from the constructor initializers so that a null Delete throws ArgumentNullException
    /// before the chained constructor runs. It returns true when the argument is present, so the
    /// conditional passes delete unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword delete)
    {
      string nullArg =
        null == delete ? "Delete" :
        null;
      if (null != nullArg)
        throw new ArgumentNullException(nullArg, "SqlDeleteGrant must not contain null members.");
      return true;
    }

    /// <summary>
    /// The int argument only keeps this signature apart from the validating constructor. No null
    /// check happens here, and deserialization relies on this overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlDeleteGrant(SqlKeyword delete, int __filler)
      : base(0)
    {
      Delete = delete;
    }
    #endregion

    #region Constructor (error using location info)
    ///<summary>Constructor that accepts a location</summary>
    [ExcludeFromCodeCoverage]
    internal SqlDeleteGrant(SqlKeyword delete, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(delete) ? delete : null) { }

    ///<summary>Constructor that accepts a location</summary>
    [ExcludeFromCodeCoverage]
    protected SqlDeleteGrant(ref LocationInfo locationInfo, SqlKeyword delete)
      : base(ref locationInfo, false)
    {
      Delete = delete;
    }

    /// <summary>Special constructor to create an inconsistent instance</summary>
    [ExcludeFromCodeCoverage]
    protected SqlDeleteGrant(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) { }

    #endregion

    #region Constructor (error using location)
    /// <summary>
    /// Error node from raw text. Delete is never assigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlDeleteGrant(Sequence<PlainAtom> text)
      : base(text) { }
    /// <summary>
    /// Error node for a location. It sets the base error flag to true, and Delete stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal SqlDeleteGrant(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { }
    #endregion

    #region Constructor (single PlainAtom child)
    [ExcludeFromCodeCoverage]
    protected SqlDeleteGrant(PlainAtom node)
      : base(node) { }
    #endregion

    #region Inherited members
    /// <summary>
    /// Node name
    /// </summary>
    public const string NodeName = "DeleteGrant";

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return SqlConstants.DeleteGrant; } }

    /// <summary>
    /// Only index 0 is valid and yields Delete. Every other index throws, in line with SlotCount
    /// returning 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (0 == index) return slot.Fill(Delete);
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 1; }
    }
    #endregion

    #region Factory
    /// <summary>
    /// Filled lazily by the Factory getter on first use, then returned on every later read.
    /// </summary>
    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<SqlDeleteGrant, SqlDeleteGrant.Builder> Factory
    {
      get { return null != factory ? factory : factory = new NodeFactory(); }
    }

    /// <summary>
    /// Maps the factory hooks onto this type's error constructors and Builder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<SqlDeleteGrant, SqlDeleteGrant.Builder>
    {
      protected override SqlDeleteGrant CreateErrorNode(ref LocationInfo location) { return new SqlDeleteGrant(ref location); }
      protected override SqlDeleteGrant CreateErrorNode(Sequence<PlainAtom> text) { return new SqlDeleteGrant(text); }
      public override SqlDeleteGrant.Builder CreateBuilder(SqlDeleteGrant node) { return new SqlDeleteGrant.Builder(node); }
    }
    #endregion

    #region User provided code
    #endregion

    #region Copy
    /// <summary>
    /// Emits a new node from the current Delete through SqlEmit.Instance. It then passes that node
    /// and the optional token source to TrackCopy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlDeleteGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
      SqlDeleteGrant copyNode = SqlEmit.Instance.CreateDeleteGrant(Delete);
      TrackCopy(copyNode, trackerTokenSource);
      return copyNode;
    }
    #endregion

    #region Replace
    /// <summary>
    /// Builds a new node from whatever the context returns for Delete. The current node is not
    /// changed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return SqlEmit.Instance.CreateDeleteGrant(
        ctx.Apply(Delete));
    }
    #endregion

    #region Serialization/Deserialization
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlDeleteGrant>
    {
      private const long uniqueKey = 639276723485895724L;

      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// Writes the single child. CreateObject reads exactly one value back.
      /// </summary>
      protected override void WriteChildren(SqlDeleteGrant node, SerializerContext ctx)
      {
        ctx.Write(node.Delete);
      }

      protected override SqlDeleteGrant CreateObject(SerializerContext ctx)
      {
        // Casts the read value to SqlKeyword and uses the filler overload, so a null child read
        // here does not throw.
        return new SqlDeleteGrant((SqlKeyword)ctx.Read(), 0);
      }
    }
    #endregion Serialization/Deserialization

    #region Builder
    [ExcludeFromCodeCoverage]
    public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlDeleteGrant>
    {
      public Builder(SqlDeleteGrant origin = null)
        : base(origin) { }
      public override int TypeId
      {
        get { return SqlConstants.DeleteGrant; }
      }
      protected override SqlDeleteGrant BuildImpl()
      {
        // An existing origin is copied, with the builder's tracking token, instead of emitting
        // from Comments.
        if (null != Origin)
        { return Origin.Copy(CopyTrackerToken); }
        try
        {
          // Without an origin, the node comes from SqlEmit.Instance using only Comments.
          return SqlEmit.Instance.DeleteGrant(Comments);
        }
        catch (ArgumentNullException exc) // Probably generated by SqlEmit method
        {
          // A null-argument failure from the emit call is turned into the exception from
          // GetMissingMemberException.
          throw GetMissingMemberException(exc);
        }
      }
    }
    #endregion Builder
  }
}
