/*
 * Represents the optional OFFSET and FETCH parts of an Oracle query as an immutable node with two
 * option members, either of which may be empty. Every instance constructor reads the static
 * InitToken, which the static constructor takes from OraLanguageServices. As a result, the Oracle
 * language services are initialised before the first node is created or deserialized. The two
 * members are exposed as two slots and serialized in that same order. They change only through new
 * nodes made by Copy, Replace or the nested Builder, which keeps each member as either a value or
 * a nested builder and resolves it at build time.
 */
#pragma warning disable

using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Linq;
using System.Collections.Immutable;

using Zenletia.Common;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
  /// <summary>
  /// RowLimitingClause
  ///
  /// Grammar production:
  ///
  ///   rowLimitingClause :
  ///       [ [ OFFSET expr ( ROW | ROWS ) ] [ FETCH ( FIRST | NEXT ) ( expr [ PERCENT ] | PERCENT ) ( ROW | ROWS ) ( ONLY | WITH TIES ) ] ]
  ///
  /// </summary>
  public class OraRowLimitingClause: SqlSelectBodyClause, IOraAst
  {
    /// <summary>
    /// Empty when no OFFSET part is present; it is slot 0 and the first value in the serialized
    /// stream.
    /// </summary>
    public readonly Option<SqlResultOffsetClause> ResultOffset;
    /// <summary>
    /// Empty when no FETCH part is present; it is slot 1 and the second value in the serialized
    /// stream.
    /// </summary>
    public readonly Option<SqlFetchFirstClause> FetchFirst;

    public const string NodeName = "RowLimitingClause";

    /// <summary>
    /// Assigned once in the static constructor from OraLanguageServices.InitToken; the instance
    /// constructors read it into an unused local.
    /// </summary>
    private static readonly Nil InitToken;

    #region Constructors

    [ExcludeFromCodeCoverage]
    static bool MemberValidation()
    {
      // Both members are options, so there is nothing to check: param is always null and the
      // method always returns true.
      string param =
        null;

      if (param != null)
      {
        throw new ArgumentNullException(param, "OraRowLimitingClause must not contain null members.");
      }

      return true;
    }

    [ExcludeFromCodeCoverage]
    internal OraRowLimitingClause(Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirst) : this(MemberValidation() ? resultOffset : default, fetchFirst, 0) { }

    [ExcludeFromCodeCoverage]
    internal OraRowLimitingClause(Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirst, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? resultOffset : default, fetchFirst) { }

    [ExcludeFromCodeCoverage]
    protected OraRowLimitingClause(
      Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirst, int __filler
    ) : base(0)
    {
      var token = InitToken; // Initialize language services singleton (initializes this node type and serializer).
      ResultOffset = resultOffset;
      FetchFirst = fetchFirst;
    }


    ///<inheritdoc />
    [ExcludeFromCodeCoverage]
    protected OraRowLimitingClause(
      ref LocationInfo locationInfo, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirst
    ) : base(ref locationInfo, isError: false)
    {
      var token = InitToken; // Initialize language services singleton (initializes this node type and serializer).
      ResultOffset = resultOffset;
      FetchFirst = fetchFirst;
    }

    ///<inheritdoc />
    [ExcludeFromCodeCoverage]
    protected OraRowLimitingClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
      var token = InitToken; // Initialize language services singleton(initializes this node type and serializer).
    }

    ///<summary>
    ///Creates an Error node with the given <paramref name="text"/> as its content.
    ///</summary>
    [ExcludeFromCodeCoverage]
    protected internal OraRowLimitingClause(Sequence<PlainAtom> text) : base(text)
    {
      var token = InitToken; // Initialize language services singleton(initializes this node type and serializer).
    }

    ///<summary>
    ///Creates an Error node with the given <paramref name="locationInfo"/> as its content.
    ///</summary>
    [ExcludeFromCodeCoverage]
    protected internal OraRowLimitingClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
      var token = InitToken; // Initialize language services singleton(initializes this node type and serializer).
    }

    ///<summary>
    ///Creates an Error node from a single plain atom. If the node is not a plain atom, changes it for an Error node with <paramref name="text"/> as its content
    ///</summary>
    [ExcludeFromCodeCoverage]
    protected OraRowLimitingClause(PlainAtom node): base(node)
    {
      var token = InitToken; // Initialize language services singleton(initializes this node type and serializer).
    }

    /// <summary>
    /// Reading OraLanguageServices.InitToken forces that class to initialise before the first use
    /// of this type, because a static constructor runs before any instance is created or any static
    /// member is accessed.
    /// </summary>
    static OraRowLimitingClause()
    {
      InitToken = OraLanguageServices.InitToken;
    }
    #endregion

    #region Public and protected methods

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return OraConstants.RowLimitingClause; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch(index)
      {
        // Both members are options and fill the slot through their own Fill method.
        case 0: return ResultOffset.Fill(ref slot);
        case 1: return FetchFirst.Fill(ref slot);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    /// <summary>
    /// Must match the two cases handled in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 2; } }

    private const long uniqueKey = 639276723780745015;

    private static OraRowLimitingClause.NodeFactory factory = null;
    [ExcludeFromCodeCoverage]
    public new static Factory<OraRowLimitingClause, OraRowLimitingClause.Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<OraRowLimitingClause, OraRowLimitingClause.Builder>
    {
      [ExcludeFromCodeCoverage]
      protected override OraRowLimitingClause CreateErrorNode(ref LocationInfo location)
      {
        return new OraRowLimitingClause(ref location);
      }

      [ExcludeFromCodeCoverage]
      protected override OraRowLimitingClause CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new OraRowLimitingClause(text);
      }

      public override OraRowLimitingClause.Builder CreateBuilder(OraRowLimitingClause node)
      {
        return new OraRowLimitingClause.Builder(node);
      }
    }

    ///<summary>
    ///Creates a modified copy of the node.
    ///Null parameters will be replaced by their corresponding current value of the node.
    ///</summary>
    [ExcludeFromCodeCoverage]
    public OraRowLimitingClause Copy(
      Option<SqlResultOffsetClause>? resultOffset = null, Option<SqlFetchFirstClause>? fetchFirst = null, ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
      // A null nullable argument keeps the current member, while any supplied option, even an
      // empty one, replaces it. For example, passing an empty option for fetchFirst removes the
      // FETCH part and leaves ResultOffset as it was.
      var node = OraEmit.Instance.CreateRowLimitingClause(
        resultOffset != null ? resultOffset.Value : ResultOffset,
        fetchFirst != null ? fetchFirst.Value : FetchFirst);
      TrackCopy(node, trackerTokenSource);
      return node;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Both options pass through the replacer, and a new node is built from the results.
      return OraEmit.Instance.CreateRowLimitingClause(ctx.Apply(ResultOffset), ctx.Apply(FetchFirst));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
    #endregion

    #region Nested Types

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal new class Serializer : CompoundSerializer<OraRowLimitingClause>
    {
      [ExcludeFromCodeCoverage]
      public override long Key { get { return uniqueKey; } }

      [ExcludeFromCodeCoverage]
      protected override void WriteChildren(OraRowLimitingClause node, SerializerContext ctx)
      {
        node.ResultOffset.Serialize(ctx);
        node.FetchFirst.Serialize(ctx);
      }

      [ExcludeFromCodeCoverage]
      protected override OraRowLimitingClause CreateObject(SerializerContext ctx)
      {
        // Reads ResultOffset and then FetchFirst, matching WriteChildren, and uses the filler
        // overload.
        return new OraRowLimitingClause(Option<SqlResultOffsetClause>.Read(ctx), Option<SqlFetchFirstClause>.Read(ctx), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public new class Builder: CompoundBuilder<OraRowLimitingClause>
    {
      /// <summary>
      /// Each member holds either a direct value or a nested builder; BuildImpl uses the nested
      /// builder when one is set.
      /// </summary>
      BaseBuilder.Member<SqlResultOffsetClause> resultOffset;
      BaseBuilder.Member<SqlFetchFirstClause> fetchFirst;

      public Builder(OraRowLimitingClause origin = null) : base(origin)
      {
        if(origin != null)
        {
          // Only present options are copied, so an empty origin member leaves the builder member
          // at its default.
          if(origin.ResultOffset.HasValue)
            resultOffset.Value = origin.ResultOffset.Value;
          if(origin.FetchFirst.HasValue)
            fetchFirst.Value = origin.FetchFirst.Value;
        }
      }

      public override int TypeId { get { return OraConstants.RowLimitingClause; } }

      public SqlResultOffsetClause ResultOffset
      {
        get { return resultOffset.Value; }
        set { resultOffset.SetValue(value, this); }
      }
      public TBuilder GetResultOffsetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlResultOffsetClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // Gets the nested builder for the member from the supplied factory, working on the field
        // by reference.
        return GetBuilder(factory, ref resultOffset);
      }
      public void SetResultOffsetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlResultOffsetClause
      {
        resultOffset.SetBuilder(builder, this);
      }
      public MemberProxy<SqlResultOffsetClause> GetResultOffsetSlot()
      {
        // The lambda returns the field by reference, so the proxy reads and writes the builder's
        // own member, not a copy.
        return CreateMemberProxy(this, b => ref b.resultOffset);
      }

      public SqlFetchFirstClause FetchFirst
      {
        get { return fetchFirst.Value; }
        set { fetchFirst.SetValue(value, this); }
      }
      public TBuilder GetFetchFirstBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlFetchFirstClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref fetchFirst);
      }
      /// <summary>
      /// Shortcut that uses SqlFetchFirstClause.Factory; declared new to hide an inherited member
      /// of the same name.
      /// </summary>
      public new SqlFetchFirstClause.Builder GetFetchFirstBuilder()
      {
        return GetFetchFirstBuilder(SqlFetchFirstClause.Factory);
      }
      public void SetFetchFirstBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlFetchFirstClause
      {
        fetchFirst.SetBuilder(builder, this);
      }
      public MemberProxy<SqlFetchFirstClause> GetFetchFirstSlot()
      {
        return CreateMemberProxy(this, b => ref b.fetchFirst);
      }

      [ExcludeFromCodeCoverage]
      protected override OraRowLimitingClause BuildImpl()
      {
        if(Origin != null)
          return Origin.Copy(Option.New((resultOffset.Builder != null ? resultOffset.Builder.Build() : resultOffset.Value)), Option.New((fetchFirst.Builder != null ? fetchFirst.Builder.Build() : fetchFirst.Value)), CopyTrackerToken);

        try
        {
          // Without an origin, the two values, or the results of their nested builders, go to the
          // factory method.
          return OraEmit.Instance.RowLimitingClause(
            (resultOffset.Builder != null ? resultOffset.Builder.Build() : resultOffset.Value), (fetchFirst.Builder != null ? fetchFirst.Builder.Build() : fetchFirst.Value));
        }
        catch(ArgumentNullException ex)
        {
          // Converts any ArgumentNullException from the factory into the builder's missing-member
          // error.
          throw GetMissingMemberException(ex);
        }
      }
    }
    #endregion
  }
}
#pragma warning restore
#pragma warning restore 1591
