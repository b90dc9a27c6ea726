/*
 * Holds a CLUSTER keyword as an immutable syntax node with one required member. The keyword is
 * checked against null at construction, exposed as the only slot, passed unchanged to SqlEmit by
 * Copy, mapped through ctx.Apply by Replace, and written and read by the serializer. The Builder
 * has no fields: with an origin it copies that node, and without one it asks SqlEmit for a node
 * given only the comments.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
  public class SqlCluster : SqlClusterStart
  {
    #region Accessor Fields
    public readonly SqlKeyword Cluster;
    #endregion // Accessor Fields

    #region Node Constraints

    /// <summary> For internal use only </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlCluster(
      SqlKeyword cluster) : this(
      MemberValidation(cluster) ? cluster : null, 0){}

    /// <summary>
    /// Returns true or throws, so it can run inside the this(...) argument list before chaining.
    /// The parameter name it reports is NodeName, "Cluster", not "cluster".
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(
      SqlKeyword cluster)
    {
      string nullParameterName =
        null == cluster ? NodeName :
        null;
      if (null != nullParameterName)
        throw new ArgumentNullException(
          nullParameterName, "SqlCluster must not contain null members.");

      return true;
    }
    #endregion // Node Constraints

    #region Construction

    /// <summary>
    /// Assigns the keyword without checks. The serializer calls this constructor directly, and the
    /// trailing int only selects this overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlCluster(
      SqlKeyword cluster, int __filler) : base(0)
    {
        Cluster = cluster;
    }

    /// <summary> For internal use only </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SqlCluster(SqlKeyword cluster, ref LocationInfo locationInfo):
      this(ref locationInfo, MemberValidation(cluster) ? cluster : null) {}

    /// <summary>
    /// The internal location constructor reaches this one after MemberValidation has run.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlCluster(
      ref LocationInfo locationInfo,
      SqlKeyword cluster) :
      base(ref locationInfo, false)
    {
        Cluster = cluster;
    }

    /// <summary>
    /// These error-node constructors leave Cluster null. NodeFactory uses the location and text
    /// forms.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlCluster(
      ref LocationInfo locationInfo, bool isError) :
      base(ref locationInfo, isError) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlCluster(
      Sequence<PlainAtom> text) : base(text) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SqlCluster(
      ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlCluster(PlainAtom node) : base(node) { }

    #endregion

    #region Expression Members

    #region AstType entry
    /// <inheritdoc/>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return SqlConstants.Cluster; }
    }
    #endregion // AstType entry
    #region Slots entry
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      // Index 0 is the only slot, which matches SlotCount 1. Every other index throws
      // ArgumentException.
      if (index == 0) return slot.Fill(Cluster);
      throw new ArgumentException("Index out of bounds");
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get { return 1; }
    }
    #endregion // Slots entry
    #region Factory entry

    /// <summary>
    /// Created on the first read of Factory and reused on later reads.
    /// </summary>
    private static NodeFactory factory;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SqlCluster, Builder> Factory {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class NodeFactory : 
      Factory<SqlCluster, Builder> {
      
      #region Error Node Creation
      /// <summary> Creates an error node with the specified location. </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override SqlCluster CreateErrorNode(
        ref LocationInfo location) {
        return new SqlCluster(ref location);
      }

      /// <summary> Creates an error node with the specified text. </summary>
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override SqlCluster CreateErrorNode(
        Sequence<PlainAtom> text) {
        return new SqlCluster(text);
      }
      #endregion // Error Node Creation
      #region CreateBuilder
      [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      public override Builder CreateBuilder(SqlCluster node) {
        return new Builder(node);
      }
      #endregion // CreateBuilder
    }
    #endregion // Factory entry
    #region Copy member
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SqlCluster Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {

      // Passes the same Cluster keyword to SqlEmit because the node has nothing that can change.
      // TrackCopy then links the copy through the optional token source.
      SqlCluster newNode = SqlEmit.Instance.CreateCluster(
        Cluster);
      TrackCopy(newNode, trackerTokenSource);
      return newNode;
    }
    #endregion // Copy member
    #region ReplaceImpl member
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
      // The keyword goes through ctx.Apply, so any replacement registered for it is picked up.
      return SqlEmit.Instance.CreateCluster(
          ctx.Apply(Cluster));
    }
    #endregion // ReplaceImpl member
    #endregion // Expression Members

    #region Serialization Members

    #region Serialize members

    public const string NodeName = "Cluster";

    /// <summary>
    /// Returned by Serializer.Key to tag this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723485391510L;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlCluster>
    {
      public override long Key
      {
        get { return SqlCluster.uniqueKey; }
      }

      protected override void WriteChildren(SqlCluster node, SerializerContext ctx)
      {
        // The single child is written here and read back by CreateObject in the same position.
        ctx.Write(node.Cluster);

      }

      protected override SqlCluster CreateObject(SerializerContext ctx)
      {
        // Uses the filler constructor, so MemberValidation does not run on deserialized nodes.
        return new SqlCluster(
        (SqlKeyword)ctx.Read(),
        0
        );
      }
    }

    #endregion

    #region Builder

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlCluster>
    {
      #region Constructor

      /// <summary>
      /// The builder has no fields, so the keyword cannot be edited through it.
      /// </summary>
      public Builder(SqlCluster origin = null) : base(origin)
      {
      }

      #endregion

      #region Properties

      public override int TypeId => SqlConstants.Cluster;

      #endregion

      #region Build
      protected override SqlCluster BuildImpl()
      {
        // With an origin, the result is a plain Copy that carries the tracker token.
        if (this.Origin != null)
        {
          return this.Origin.Copy(
            trackerTokenSource: this.CopyTrackerToken
            );
        }
        else
        {
          try
          {
            // Without an origin, only the comments are passed. An ArgumentNullException from
            // SqlEmit is rethrown as the exception from GetMissingMemberException.
            return SqlEmit.Instance.Cluster(
              this.Comments
              );
          }
          catch (ArgumentNullException ex)
          {
            throw GetMissingMemberException(ex);
          }
        }
      }
      #endregion
    }
    #endregion
    #endregion //Serialization
  }
}
