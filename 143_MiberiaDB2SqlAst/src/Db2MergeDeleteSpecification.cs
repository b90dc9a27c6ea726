/*
 * Extends the ANSI merge delete specification with an optional DB2 period clause. The base class
 * holds the required Delete keyword, and this class holds PeriodClause as an Option. The
 * validating internal constructors check only Delete, then chain to protected constructors that
 * pass Delete to the base and store the option. Every instance constructor touches the static
 * InitToken, which the static constructor fills from Db2LanguageServices.InitToken. Copy, Replace
 * and the Builder create new nodes through Db2Emit.Instance. The Serializer writes Delete followed
 * by the period clause, and CreateObject reads them back in that order.
 */
namespace Miberia.DB2.Sql.Ast
{
  using System;
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Visitor;
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;
  using Miberia.AnsiSql.AST;

  #region Node

  /// <summary>
  /// Represents the ast MergeDeleteSpecification compund.
  /// </summary>
  /// <remarks>
  /// The class is the syntax node for MergeDeleteSpecification ast.
  /// It is used to maintain the DB2 application
  /// object model.
  /// </remarks>
  ///
  /// <remarks>The following are the non-optional children:
  /// <li><see cref="SqlMergeDeleteSpecification.Delete" /> - This is the SqlKeyword in SqlMergeDeleteSpecification.</li>
  /// </remarks>
  public class Db2MergeDeleteSpecification : SqlMergeDeleteSpecification, IDb2Ast
  {
    #region Children Definitions

    /// <summary>
    /// This is the Db2ForPeriodClause in MergeDeleteSpecification.
    /// </summary>
    public readonly Option<Db2ForPeriodClause> PeriodClause;

    #endregion
    #region Initialization

    /// <summary>
    /// Assigned once by the static constructor. Instance constructors only read it through a
    /// discard, so it adds no per-node state.
    /// </summary>
    private static readonly Nil InitToken;

    /// <summary>
    /// Creates an instance of the Db2MergeDeleteSpecification class.
    /// </summary>
    ///
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="delete" /> is null.</para>
    /// </exception>
    [ExcludeFromCodeCoverage]
    internal Db2MergeDeleteSpecification(SqlKeyword delete, Option<Db2ForPeriodClause> periodClause) : this(
      MemberValidation(delete) ? delete : default, periodClause, 0)
    { }

    /// <summary>
    /// Only Delete is checked; periodClause is an Option and may legitimately be empty. A null
    /// Delete throws with parameter name "Delete".
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword delete)
    {
      var invalidMemberName
        = delete is null ? "Delete"
        : default;
      if (invalidMemberName != null)
      {
        throw new ArgumentNullException(invalidMemberName,
          $"Db2MergeDeleteSpecification must not contain null members.");
      }
      return true;
    }

    static Db2MergeDeleteSpecification()
    {
      // This forces the execution of the Nil's 
      // static ctor which will initialize
      // in order the other classes static members
      // InitTokens and then Nil.Token
      InitToken = Db2LanguageServices.InitToken;
    }

    /// <summary>
    /// Passes Delete to the base without validation and stores the period clause.
    /// Serializer.CreateObject uses it with the __filler value 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2MergeDeleteSpecification(
      SqlKeyword delete,
      Option<Db2ForPeriodClause> periodClause,
      int __filler) : base(
      delete, 0)
   {
      _ = InitToken;
      PeriodClause = periodClause;
    }

    [ExcludeFromCodeCoverage]
    internal Db2MergeDeleteSpecification(SqlKeyword delete, Option<Db2ForPeriodClause> periodClause,
      ref LocationInfo locationInfo) : this(
      ref locationInfo, MemberValidation(delete) ? delete : default, periodClause)
    { }

    [ExcludeFromCodeCoverage]
    protected Db2MergeDeleteSpecification(ref LocationInfo locationInfo,
      SqlKeyword delete, Option<Db2ForPeriodClause> periodClause) : base(ref locationInfo,
      delete)
   {
      _ = InitToken;
      PeriodClause = periodClause;
    }

    [ExcludeFromCodeCoverage]
    protected Db2MergeDeleteSpecification(ref LocationInfo locationInfo,
      bool isError) : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal Db2MergeDeleteSpecification(Sequence<PlainAtom> text) : base(text)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal Db2MergeDeleteSpecification(ref LocationInfo locationInfo) : base(
      ref locationInfo, true)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected Db2MergeDeleteSpecification(PlainAtom node) : base(node)
    {
      _ = InitToken;
    }

    #endregion
    #region Overrides and implementation

    [ExcludeFromCodeCoverage]
    protected override int AstType => Db2Constants.MergeDeleteSpecification;

    /// <summary>
    /// Slot 0 is the Delete keyword and slot 1 is the optional period clause, which fills the slot
    /// itself through Option.Fill. Indexes outside 0..1 throw.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      if (index == 0) { return slot.Fill(Delete); }
      if (index == 1) { return PeriodClause.Fill(ref slot); }
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    private static Factory<Db2MergeDeleteSpecification, Builder> factory;

    [ExcludeFromCodeCoverage]
    public static Factory<Db2MergeDeleteSpecification, Builder> Factory =>
      factory ?? (factory = new NodeFactory());

    public new const string NodeName = "MergeDeleteSpecification";

    private const long uniqueKey = 639276723740417051L;

    /// <summary>
    /// periodClause is a nullable Option. Null keeps the current PeriodClause, and any supplied
    /// Option, including an empty one, replaces it. For example, Copy() keeps the clause and
    /// Copy(periodClause: someOption) uses someOption. Delete is always carried over unchanged from
    /// this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2MergeDeleteSpecification Copy(
      Option<Db2ForPeriodClause>? periodClause = default,
      ICopyTrackerTokenSource trackerTokenSource = default)
    {
      var result = Db2Emit.Instance.
        CreateMergeDeleteSpecification(Delete,
          periodClause is null ?
          PeriodClause : periodClause.Value);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    /// <summary>
    /// Applies the replacer to both children, Delete and then PeriodClause, and rebuilds the node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return Db2Emit.Instance.
        CreateMergeDeleteSpecification(ctx.Apply(Delete),
          ctx.Apply(PeriodClause));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services =>
      Db2LanguageServices.Instance;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2MergeDeleteSpecification, Builder>
    {

      protected override Db2MergeDeleteSpecification CreateErrorNode(
        ref LocationInfo location)
      {
        return new Db2MergeDeleteSpecification(ref location);
      }

      protected override Db2MergeDeleteSpecification CreateErrorNode(
        Sequence<PlainAtom> text)
      {
        return new Db2MergeDeleteSpecification(text);
      }

      public override Builder CreateBuilder(Db2MergeDeleteSpecification node)
      {
        return new Builder(node);
      }
    }
    #endregion

    #region Serialization

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2MergeDeleteSpecification>
    {
      public override long Key => uniqueKey;

      /// <summary>
      /// The write order, Delete then the option, must match the read order in CreateObject. The
      /// option serializes itself so that its presence or absence is recorded.
      /// </summary>
      protected override void WriteChildren(Db2MergeDeleteSpecification node,
        SerializerContext ctx)
      {
        ctx.Write(node.Delete);
        node.PeriodClause.Serialize(ctx);
      }

      protected override Db2MergeDeleteSpecification CreateObject(SerializerContext ctx)
      {
        return new Db2MergeDeleteSpecification(
          (SqlKeyword)ctx.Read(), Option<Db2ForPeriodClause>.Read(ctx), 0);
      }
    }

    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<Db2MergeDeleteSpecification>
    {
      /// <summary>
      /// Seeds the builder's period clause only when the origin has one. Delete is not kept in the
      /// builder and comes from the origin in BuildImpl.
      /// </summary>
      public Builder(Db2MergeDeleteSpecification origin = default) : base(origin)
      {
        if (origin is object)
        {
          if (origin.PeriodClause.HasValue)
          {
            periodClause.Value = origin.PeriodClause.Value;
          }
        }
      }

      public override int TypeId => Db2Constants.MergeDeleteSpecification;

      /// <summary>
      /// Holds either a plain child value or a child builder; the accessors and builder methods
      /// below all work on this field.
      /// </summary>
      private Member<Db2ForPeriodClause> periodClause;
      public Db2ForPeriodClause PeriodClause
      {
        get => periodClause.Value;
        set { periodClause.SetValue(value, this); }
      }
      /// <summary>
      /// Gets a child builder for the period clause from the given factory, keeping it in
      /// periodClause so BuildImpl builds it later.
      /// </summary>
      public TBuilder GetPeriodClauseBuilder<TNode, TBuilder>(
        IBuilderFactory<TNode, TBuilder> factory)
        where TNode : Db2ForPeriodClause
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref periodClause);
      }
      public void SetPeriodClauseBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : Db2ForPeriodClause
      {
        periodClause.SetBuilder(builder, this);
      }
      /// <summary>
      /// The lambda returns a ref to the field, so the proxy reads and writes this builder's member
      /// directly.
      /// </summary>
      public MemberProxy<Db2ForPeriodClause> GetPeriodClauseSlot()
      {
        return CreateMemberProxy(this, b => ref b.periodClause);
      }

      /// <summary>
      /// A pending child builder takes precedence over the stored value. With an origin, the result
      /// is wrapped in Option.New and passed to Copy, so the origin's clause is replaced by the
      /// builder's state; because the constructor seeded that state from the origin, it stays the
      /// same unless it was edited. Without an origin, Db2Emit.Instance builds from the period
      /// clause and the builder's Comments, and an ArgumentNullException becomes a missing-member
      /// exception.
      /// </summary>
      protected override Db2MergeDeleteSpecification BuildImpl()
      {
        if (Origin is object)
        {
          return Origin.Copy(
            periodClause: Option.New(periodClause.Builder?.Build() ?? periodClause.Value),
            trackerTokenSource: CopyTrackerToken);
        }
        try
        {
          return Db2Emit.Instance.
            MergeDeleteSpecification(
            (periodClause.Builder?.Build() ?? periodClause.Value),
            Comments);
        }
        catch (ArgumentNullException anex)
        {
          throw GetMissingMemberException(anex);
        }
      }
    }
    #endregion
  }

  #endregion
}
