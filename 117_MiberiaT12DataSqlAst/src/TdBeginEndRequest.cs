/*
 * Syntax-tree node for a block whose five children are, in order, the Begin keyword, the Request
 * keyword, a sequence of statements, the End_ keyword and the Request2 keyword. The internal
 * constructors reject a null child before storing anything. The protected constructors store the
 * children unchecked or build error nodes that have no children. Slots, the serializer and Replace
 * all walk the children in that same order. Copy and the builder can only swap the statement
 * sequence; the four keywords are carried over from the origin node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
  public class TdBeginEndRequest : SqlStat, IT12DataAst
  {
    public readonly SqlKeyword Begin;

    public readonly TdKeyword Request;

    /// <summary>
    /// A null sequence is rejected by the checked constructors, but an empty sequence passes the
    /// check.
    /// </summary>
    public readonly Sequence<ISqlStatement> Statements;

    public readonly SqlKeyword End_;

    public readonly TdKeyword Request2;

    public const string NodeName = "BeginEndRequest";

    private static readonly Nil InitToken;

    private static TdBeginEndRequest.NodeFactory factory;

    private const long uniqueKey = 639276723623941381L;

    [ExcludeFromCodeCoverage]
    internal TdBeginEndRequest(SqlKeyword begin, TdKeyword request, Sequence<ISqlStatement> statements, SqlKeyword end_, TdKeyword request2) : this(TdBeginEndRequest.MemberValidation(begin, request, statements, end_, request2) ? begin : null, request, statements, end_, request2, 0)
    {
    }

    /// <summary>
    /// Tests the members in declaration order and reports only the first null one: with Begin set
    /// but Request and End_ both null, the exception's ParamName is "Request".
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword begin, TdKeyword request, Sequence<ISqlStatement> statements, SqlKeyword end_, TdKeyword request2)
    {
      string message = begin == null ? "Begin" : (request == null ? "Request" : (statements == null ? "Statements" : (end_ == null ? "End_" : (request2 == null ? "Request2" : null))));
      if (message != null)
        throw new ArgumentNullException(message, "TdBeginEndRequest must not contain null members.");
      return true;
    }

    /// <summary>
    /// Unchecked constructor; the int only separates its signature from the validating one, and the
    /// serializer relies on it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdBeginEndRequest(SqlKeyword begin, TdKeyword request, Sequence<ISqlStatement> statements, SqlKeyword end_, TdKeyword request2, int __filler)
      : base(0)
    {
      _ = TdBeginEndRequest.InitToken;
      this.Begin = begin;
      this.Request = request;
      this.Statements = statements;
      this.End_ = end_;
      this.Request2 = request2;
    }

    [ExcludeFromCodeCoverage]
    internal TdBeginEndRequest(SqlKeyword begin, TdKeyword request, Sequence<ISqlStatement> statements, SqlKeyword end_, TdKeyword request2, ref LocationInfo locationInfo) : this(ref locationInfo, TdBeginEndRequest.MemberValidation(begin, request, statements, end_, request2) ? begin : null, request, statements, end_, request2)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TdBeginEndRequest(ref LocationInfo locationInfo, SqlKeyword begin, TdKeyword request, Sequence<ISqlStatement> statements, SqlKeyword end_, TdKeyword request2)
      : base(ref locationInfo, false)
    {
      _ = TdBeginEndRequest.InitToken;
      this.Begin = begin;
      this.Request = request;
      this.Statements = statements;
      this.End_ = end_;
      this.Request2 = request2;
    }

    [ExcludeFromCodeCoverage]
    protected TdBeginEndRequest(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      _ = TdBeginEndRequest.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TdBeginEndRequest(Sequence<PlainAtom> text)
      : base(text)
    {
      _ = TdBeginEndRequest.InitToken;
    }

    /// <summary>
    /// Error-node constructor used by NodeFactory: it passes isError true and leaves every child
    /// null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TdBeginEndRequest(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      _ = TdBeginEndRequest.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdBeginEndRequest(PlainAtom node)
      : base(node)
    {
      _ = TdBeginEndRequest.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TdConstants.BeginEndRequest;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Slot 2 hands the whole statement sequence to its Fill extension instead of filling a
      // single atom; indexes outside 0 to 4 throw.
      switch (index)
      {
        case 0:
          return slot.Fill((Atom) this.Begin);
        case 1:
          return slot.Fill((Atom) this.Request);
        case 2:
          return this.Statements.Fill<Sequence<ISqlStatement>, ISqlStatement>(ref slot);
        case 3:
          return slot.Fill((Atom) this.End_);
        case 4:
          return slot.Fill((Atom) this.Request2);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 5;

    /// <summary>
    /// The factory is created on first access and then cached.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TdBeginEndRequest, TdBeginEndRequest.Builder> Factory => TdBeginEndRequest.factory ?? (TdBeginEndRequest.factory = new TdBeginEndRequest.NodeFactory());

    /// <summary>
    /// A null statements argument keeps the current sequence, so null cannot be used to clear it;
    /// the keywords are always reused from this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdBeginEndRequest Copy(
      Sequence<ISqlStatement> statements = null,
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      TdBeginEndRequest copy = TdEmit.Instance.CreateBeginEndRequest(this.Begin, this.Request, statements ?? this.Statements, this.End_, this.Request2);
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    /// <summary>
    /// Each child, including the statement sequence, goes through the replacer context before a new
    /// node is built from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateBeginEndRequest(ctx.Apply<SqlKeyword>(this.Begin), ctx.Apply<TdKeyword>(this.Request), ctx.Apply<ISqlStatement>(this.Statements), ctx.Apply<SqlKeyword>(this.End_), ctx.Apply<TdKeyword>(this.Request2));

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TdLanguageServices.Instance;

    /// <summary>
    /// Copies TdLanguageServices.InitToken, so TdLanguageServices is initialized before the first
    /// instance is constructed.
    /// </summary>
    static TdBeginEndRequest()
    {
      TdBeginEndRequest.InitToken = TdLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TdBeginEndRequest, TdBeginEndRequest.Builder>
    {
      protected override TdBeginEndRequest CreateErrorNode(ref LocationInfo location) => new TdBeginEndRequest(ref location);

      protected override TdBeginEndRequest CreateErrorNode(Sequence<PlainAtom> text) => new TdBeginEndRequest(text);

      public override TdBeginEndRequest.Builder CreateBuilder(TdBeginEndRequest node) => new TdBeginEndRequest.Builder(node);
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof (ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TdBeginEndRequest>
    {
      public override long Key => TdBeginEndRequest.uniqueKey;

      /// <summary>
      /// The write order defines the stream layout; CreateObject must read the five children in
      /// exactly this order, and the sequence uses its own Serialize and Read helpers.
      /// </summary>
      protected override void WriteChildren(TdBeginEndRequest node, SerializerContext ctx)
      {
        ctx.Write(node.Begin);
        ctx.Write(node.Request);
        node.Statements.Serialize<ISqlStatement>(ctx);
        ctx.Write(node.End_);
        ctx.Write(node.Request2);
      }

      /// <summary>
      /// C# evaluates arguments left to right, so the reads follow the written order; the unchecked
      /// constructor means no null check runs here.
      /// </summary>
      protected override TdBeginEndRequest CreateObject(SerializerContext ctx) => new TdBeginEndRequest((SqlKeyword) ctx.Read(), (TdKeyword) ctx.Read(), Sequence<ISqlStatement>.Read(ctx), (SqlKeyword) ctx.Read(), (TdKeyword) ctx.Read(), 0);
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdBeginEndRequest>
    {
      /// <summary>
      /// Plain statement value; if statementsBuilder has been created, its result takes precedence
      /// at build time.
      /// </summary>
      private Sequence<ISqlStatement> statements;
      private SequenceBuilder<ISqlStatement> statementsBuilder;

      public Builder(TdBeginEndRequest origin = null)
        : base(origin)
      {
        // Without an origin, statements stays null until it is assigned.
        if (origin == null)
          return;
        this.statements = origin.Statements;
      }

      public override int TypeId => TdConstants.BeginEndRequest;

      /// <summary>
      /// Created lazily from the current statements value and then reused on later calls.
      /// </summary>
      public SequenceBuilder<ISqlStatement> StatementsBuilder => this.statementsBuilder ?? (this.statementsBuilder = this.CreateSequenceBuilder<ISqlStatement>(this.statements));

      public Sequence<ISqlStatement> Statements
      {
        get => this.statements;
        // Assigning a value marks the builder modified and drops any sequence builder, so edits
        // made earlier through StatementsBuilder are discarded in favour of this value.
        set
        {
          this.statements = value;
          this.SetModified();
          this.statementsBuilder = null;
        }
      }

      /// <summary>
      /// The statements come from the sequence builder if one exists, else from the stored value.
      /// With an origin, the keywords are copied and the copy is tracked. Otherwise
      /// TdEmit.Instance.BeginEndRequest builds the node, and an ArgumentNullException becomes the
      /// builder's missing-member exception.
      /// </summary>
      protected override TdBeginEndRequest BuildImpl()
      {
        if (this.Origin != null)
          return this.Origin.Copy(this.statementsBuilder?.Build() ?? this.statements, this.CopyTrackerToken);
        try
        {
          return TdEmit.Instance.BeginEndRequest(this.statementsBuilder?.Build() ?? this.statements, this.Comments);
        }
        catch (ArgumentNullException ex)
        {
          throw this.GetMissingMemberException(ex);
        }
      }
    }
  }
}
