/*
 * Abstract base for T-SQL transaction statements, holding an optional transaction keyword and an
 * optional transaction name. Subclasses supply CopyTransaction so that Copy returns their own
 * concrete type. Each constructor reads the static InitToken. The static constructor fills it from
 * TSqlLanguageServices, which makes that type initialize before any transaction node is created.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
  public abstract class TSqlTransaction
    : SqlStat
    , ITSqlAst
    , ISqlTcl
    , IScriptTopLevelElement
  {
    public readonly Option<SqlWorkTransactionKeyword> Transaction;
    public readonly Option<SqlName> TransactionName;

    private static readonly Nil InitToken;

    public const string NodeName = "Transaction";

    /// <summary>
    /// Each subclass builds its own node type here. For both Options, null means "keep the current
    /// member".
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected abstract TSqlTransaction CopyTransaction(Option<SqlWorkTransactionKeyword>? transaction, Option<SqlName>? transactionName, ICopyTrackerTokenSource trackerTokenSource);

    [ExcludeFromCodeCoverage]
    public TSqlTransaction Copy(Option<SqlWorkTransactionKeyword>? transaction = null, Option<SqlName>? transactionName = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      return CopyTransaction(transaction, transactionName, trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    protected TSqlTransaction(Option<SqlWorkTransactionKeyword> transaction, Option<SqlName> transactionName, int __filler)
      : base(0)
    {
      // Touching the static field makes sure the static constructor, and so TSqlLanguageServices
      // initialization, has run.
      _ = InitToken;
      Transaction = transaction;
      TransactionName = transactionName;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlTransaction(ref LocationInfo locationInfo, Option<SqlWorkTransactionKeyword> transaction, Option<SqlName> transactionName)
      : base(ref locationInfo, false)
    {
      _ = InitToken;
      Transaction = transaction;
      TransactionName = transactionName;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlTransaction(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlTransaction(Sequence<PlainAtom> text)
      : base(text)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlTransaction(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlTransaction(PlainAtom node)
      : base(node)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get { return TSqlLanguageServices.Instance; }
    }

    static TSqlTransaction()
    {
      InitToken = TSqlLanguageServices.InitToken;
    }
  }
}
