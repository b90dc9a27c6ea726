/*
 * Represents a permission keyword value as an immutable syntax-tree node made of two keyword
 * tokens, Connect and then Sql. The internal constructors check that both tokens are non-null and
 * then delegate to protected constructors that store them, while the error-node constructors leave
 * both fields unset. Tree walkers see the tokens as slots 0 and 1. Copy, Replace, the Serializer
 * and the Builder all rebuild nodes in that same Connect-then-Sql order, with Copy, Replace and
 * the Builder going through TSqlEmit.Instance.
 */
using Sql = Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using static Miberia.Transact.Sql.Ast.TSqlConstants;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
namespace Miberia.Transact.Sql.Ast;

public class TSqlConnectSqlPermission : TSqlPermissionKeywordValue
{
  public readonly SqlKeyword Connect;
  public readonly SqlKeyword Sql;

  public const string NodeName = "ConnectSqlPermission";
  /// <summary>
  /// MemberValidation runs inside the this(...) argument list, so the null check happens before the
  /// storing constructor. It either throws or returns true, so the ternary always forwards connect
  /// unchanged, and the trailing 0 only selects the filler overload.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal TSqlConnectSqlPermission(SqlKeyword connect, SqlKeyword sql) :
      this(MemberValidation(connect, sql) ? connect : default,
              sql, 0)
  {
  }

  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(SqlKeyword connect, SqlKeyword sql)
  {
    // Members are checked in declaration order, so when both are null the exception names Connect.
    var __missingMemberName = connect == null ? "Connect" :
          sql == null ? "Sql" : null;
    if (__missingMemberName != null)
      throw new System.ArgumentNullException(__missingMemberName,
          "TSqlConnectSqlPermission must not contain null members.");
    return true;
  }


  [ExcludeFromCodeCoverage]
  protected TSqlConnectSqlPermission(SqlKeyword connect, SqlKeyword sql, int __filler) : base(__filler)
  {
    Connect = connect;
    this.Sql = sql;
  }

  [ExcludeFromCodeCoverage]
  internal TSqlConnectSqlPermission(SqlKeyword connect, SqlKeyword sql, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(connect, sql) ? connect : default, sql)
  {
  }

  [ExcludeFromCodeCoverage]
  protected TSqlConnectSqlPermission(ref LocationInfo locationInfo, SqlKeyword connect, SqlKeyword sql) : base(ref locationInfo, false)
  {
    Connect = connect;
    this.Sql = sql;
  }

  /// <summary>
  /// Error-node constructors leave Connect and Sql at null.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected TSqlConnectSqlPermission(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
  {
  }

  [ExcludeFromCodeCoverage]
  protected internal TSqlConnectSqlPermission(Sequence<PlainAtom> text) : base(text) { }

  [ExcludeFromCodeCoverage]
  protected internal TSqlConnectSqlPermission(ref LocationInfo locationInfo) : base(ref locationInfo, true)
  {
  }

  [ExcludeFromCodeCoverage]
  protected TSqlConnectSqlPermission(PlainAtom node) : base(node) { }

  [ExcludeFromCodeCoverage]
  protected override int AstType { get { return ConnectSqlPermission; } }

  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
    switch (index)
    {
      // Slot indexes follow declaration order and must stay in step with SlotCount and with the
      // serializer's write order.
      case 0: return slot.Fill(Connect);
      case 1: return slot.Fill(this.Sql);
      default: throw new System.ArgumentException("Index out of bounds");
    }
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount { get { return 2; } }

  private static NodeFactory factory;

  /// <summary>
  /// The factory is created on first access and then reused from the static field.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public new static Factory<TSqlConnectSqlPermission, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

  [ExcludeFromCodeCoverage]
  public TSqlConnectSqlPermission Copy(
      ICopyTrackerTokenSource trackerTokenSource = default)
  {
    // The existing Connect and Sql tokens are passed to the emitter, and the new node is then
    // handed to TrackCopy with the optional token source.
    var __result = TSqlEmit.Instance.CreateConnectSqlPermission(
        this.Connect,
        this.Sql);

    TrackCopy(__result, trackerTokenSource);
    return __result;
  }

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    // Each child goes through the replacer context first, so replacing either token yields a new
    // node that holds the replaced value.
    return TSqlEmit.Instance.CreateConnectSqlPermission(
        ctx.Apply<SqlKeyword>(Connect),
        ctx.Apply<SqlKeyword>(this.Sql));
  }

  [ExcludeFromCodeCoverage]
  class NodeFactory : Factory<TSqlConnectSqlPermission, Builder>
  {
    protected override TSqlConnectSqlPermission CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) { return new TSqlConnectSqlPermission(ref location); }

    protected override TSqlConnectSqlPermission CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) { return new TSqlConnectSqlPermission(text); }

    public override Builder CreateBuilder(TSqlConnectSqlPermission node) { return new Builder(node); }
  }

  [Export(typeof(ISerializerDelegate))]
  [ExcludeFromCodeCoverage]
  internal class Serializer : CompoundSerializer<TSqlConnectSqlPermission>
  {
    public override long Key { get { return uniqueKey; } }

    /// <summary>
    /// Connect is written before Sql, and CreateObject reads them back in that order because C#
    /// evaluates call arguments left to right.
    /// </summary>
    protected override void WriteChildren(TSqlConnectSqlPermission node, SerializerContext ctx)
    {
      ctx.Write(node.Connect);
      ctx.Write(node.Sql);
    }

    protected override TSqlConnectSqlPermission CreateObject(SerializerContext ctx)
    { return new TSqlConnectSqlPermission((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0); }
  }

  private const long uniqueKey = 639287308198831003L;

  [ExcludeFromCodeCoverage]
  public new class Builder : CompoundBuilder<TSqlConnectSqlPermission>
  {
    public Builder(TSqlConnectSqlPermission origin = default) : base(origin)
    {
    }

    public override int TypeId { get { return ConnectSqlPermission; } }

    protected override TSqlConnectSqlPermission BuildImpl()
    {
      // This builder holds no member values of its own, so a builder made from an existing node
      // just returns a copy of it.
      if (Origin != null)
        return Origin.Copy(trackerTokenSource: CopyTrackerToken);
      try
      {
        return TSqlEmit.Instance.ConnectSqlPermission(this.Comments);
      }
      catch (System.ArgumentNullException cause)
      {
        // A null-member failure from the emitter is rethrown through GetMissingMemberException.
        throw GetMissingMemberException(cause);
      }
    }
  }
}
