/*
 * Context handed to lineage handlers and calculators while a file is processed. It carries the
 * file, the symbol resolver, the position locator, the tracker that owns the current caller and
 * reference lists, and a bag for reported errors.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using System.Collections.Concurrent;

namespace SelveDor.Lineage;

public interface ILineageContext : IExtensibleAstDelegateContext
{
    public string File { get; }

    public IAnsiSymbolResolver SymbolResolver { get; }

    public AstLocatorToken Locator { get; }

    public IDecorable ItemInstance { get; }

    public bool ShouldReportMemberAccessAsReference { get; }

    public ILineageTracker Tracker { get; }

    /// <summary>
    /// A concurrent bag, so handlers running in parallel can add error entries without extra
    /// locking.
    /// </summary>
    public ConcurrentBag<(string ErrorCode, string AdditionalMessage, string AdditionalLogData)> Exceptions { get; }

    public SqlUseScopeHandler UseScopeHandler { get; }
    public int NestedOraProcedureCalls { get; }

    public int LineOffset { get; }

    public int? CellId { get; }

    public string SourceLanguage { get; }

}
