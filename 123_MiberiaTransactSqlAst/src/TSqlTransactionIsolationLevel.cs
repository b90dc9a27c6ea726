/*
 * Defines the syntax-tree node for a transaction isolation level setting made of three keyword
 * members: a transaction keyword, then an isolation keyword, then a level keyword. All three are
 * required. The public constructors check them in that order before handing off to protected
 * constructors that only assign fields. Copy and the nested Builder can change only the
 * Transaction keyword, while Replace passes all three through the replacer context. The slot
 * accessors and the serializer use the same member order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Transact.Sql.Ast
{
  public class TSqlTransactionIsolationLevel
    : TSqlRequiredAtomicBlockSetting
  {
    public readonly SqlWorkTransactionKeyword Transaction;
    public readonly SqlKeyword Isolation;
    public readonly SqlKeyword Level;

    public const string NodeName = "TransactionIsolationLevel";

    private static NodeFactory factory;
    private const long uniqueKey = 639276723842608652L;

    [ExcludeFromCodeCoverage]
    internal TSqlTransactionIsolationLevel(SqlWorkTransactionKeyword transaction, SqlKeyword isolation, SqlKeyword level)
      : this(MemberValidation(transaction, isolation, level) ? transaction : null, isolation, level, 0)
    {
    }

    /// <summary>
    /// Returns true or throws, so it can run inside a constructor initializer. The first null
    /// found, in the order Transaction, Isolation, Level, gives the parameter name of the
    /// exception.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlWorkTransactionKeyword transaction, SqlKeyword isolation, SqlKeyword level)
    {
      string missing = transaction == null ? "Transaction"
        : isolation == null ? "Isolation"
        : level == null ? "Level"
        : null;
      if (missing != null)
      {
        throw new ArgumentNullException(missing, "TSqlTransactionIsolationLevel must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The int only separates this overload from the internal constructor with the same members. It
    /// skips validation and is used by the serializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlTransactionIsolationLevel(SqlWorkTransactionKeyword transaction, SqlKeyword isolation, SqlKeyword level, int __filler)
      : base(0)
    {
      Transaction = transaction;
      Isolation = isolation;
      Level = level;
    }

    [ExcludeFromCodeCoverage]
    internal TSqlTransactionIsolationLevel(SqlWorkTransactionKeyword transaction, SqlKeyword isolation, SqlKeyword level, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(transaction, isolation, level) ? transaction : null, isolation, level)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlTransactionIsolationLevel(ref LocationInfo locationInfo, SqlWorkTransactionKeyword transaction, SqlKeyword isolation, SqlKeyword level)
      : base(ref locationInfo, false)
    {
      Transaction = transaction;
      Isolation = isolation;
      Level = level;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlTransactionIsolationLevel(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlTransactionIsolationLevel(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlTransactionIsolationLevel(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlTransactionIsolationLevel(PlainAtom node)
      : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return TSqlConstants.TransactionIsolationLevel; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // Three slots in member order, matching SlotCount; any other index throws.
      switch (index)
      {
        case 0:
          return slot.Fill((Atom)Transaction);
        case 1:
          return slot.Fill((Atom)Isolation);
        case 2:
          return slot.Fill((Atom)Level);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 3; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<TSqlTransactionIsolationLevel, Builder> Factory
    {
      get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// Only Transaction can be swapped, and null keeps the current one. Isolation and Level are
    /// always taken from this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlTransactionIsolationLevel Copy(SqlWorkTransactionKeyword transaction = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      TSqlTransactionIsolationLevel copy = TSqlEmit.Instance.CreateTransactionIsolationLevel(transaction ?? Transaction, Isolation, Level);
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return TSqlEmit.Instance.CreateTransactionIsolationLevel(
        ctx.Apply<SqlWorkTransactionKeyword>(Transaction),
        ctx.Apply<SqlKeyword>(Isolation),
        ctx.Apply<SqlKeyword>(Level));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlTransactionIsolationLevel, Builder>
    {
      protected override TSqlTransactionIsolationLevel CreateErrorNode(ref LocationInfo location)
      {
        return new TSqlTransactionIsolationLevel(ref location);
      }

      protected override TSqlTransactionIsolationLevel CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new TSqlTransactionIsolationLevel(text);
      }

      public override Builder CreateBuilder(TSqlTransactionIsolationLevel node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TSqlTransactionIsolationLevel>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      /// <summary>
      /// Must be written in the same order that CreateObject reads.
      /// </summary>
      protected override void WriteChildren(TSqlTransactionIsolationLevel node, SerializerContext ctx)
      {
        ctx.Write<SqlWorkTransactionKeyword>(node.Transaction);
        ctx.Write<SqlKeyword>(node.Isolation);
        ctx.Write<SqlKeyword>(node.Level);
      }

      protected override TSqlTransactionIsolationLevel CreateObject(SerializerContext ctx)
      {
        return new TSqlTransactionIsolationLevel(
          (SqlWorkTransactionKeyword)ctx.Read(),
          (SqlKeyword)ctx.Read(),
          (SqlKeyword)ctx.Read(),
          0);
      }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlTransactionIsolationLevel>
    {
      /// <summary>
      /// The only member the builder tracks, matching what Copy can change.
      /// </summary>
      private SqlWorkTransactionKeyword transaction;

      public Builder(TSqlTransactionIsolationLevel origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          transaction = origin.Transaction;
        }
      }

      public override int TypeId
      {
        get { return TSqlConstants.TransactionIsolationLevel; }
      }

      public SqlWorkTransactionKeyword Transaction
      {
        get { return transaction; }
        set
        {
          // Null is allowed when there is an Origin, because Copy then keeps the origin's keyword.
          // Without an Origin it is rejected, since a new node needs this member.
          if (Origin == null && value == null)
          {
            throw new ArgumentNullException("value", "Transaction value can't be null.");
          }
          transaction = value;
          SetModified();
        }
      }

      /// <summary>
      /// With an Origin the result is a copy with only Transaction changed. Otherwise TSqlEmit
      /// builds the node from the transaction keyword and the comments, and a missing member there
      /// becomes the builder's missing-member error.
      /// </summary>
      protected override TSqlTransactionIsolationLevel BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(transaction, CopyTrackerToken);
        }
        try
        {
          return TSqlEmit.Instance.TransactionIsolationLevel(transaction, Comments);
        }
        catch (ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
