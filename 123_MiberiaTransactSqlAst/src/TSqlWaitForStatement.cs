using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

/// <summary>
/// Base for WAITFOR items that may be wrapped in optional parentheses. It stores the opening and
/// closing punctuators and leaves copying to each subclass.
/// </summary>
public abstract class TSqlWaitForStatement : TSqlWaitForItem
{
    [First]
    public readonly Option<SqlPunctuator> Lpar;
    [Last]
    public readonly Option<SqlPunctuator> Rpar;

    public const string NodeName = "WaitForStatement";

    protected abstract TSqlWaitForStatement CopyWaitForStatement(bool? lpar, bool? rpar, ICopyTrackerTokenSource? trackerTokenSource);


    protected TSqlWaitForStatement(Option<SqlPunctuator> lpar, Option<SqlPunctuator> rpar, int __filler) : base(0)
    {
        Lpar = lpar;
        Rpar = rpar;
    }

    protected TSqlWaitForStatement(ref LocationInfo locationInfo, Option<SqlPunctuator> lpar, Option<SqlPunctuator> rpar)
        : base(ref locationInfo, false)
    {
        Lpar = lpar;
        Rpar = rpar;

    }

    /// <summary>
    /// Error constructors leave Lpar and Rpar at their defaults.
    /// </summary>
    protected TSqlWaitForStatement(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    protected TSqlWaitForStatement(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    protected TSqlWaitForStatement(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    protected TSqlWaitForStatement(PlainAtom node)
        : base(node)
    {
    }

    /// <summary>
    /// A public, non-virtual entry point that calls the abstract hook, so each subclass produces a
    /// copy of its own concrete type.
    /// </summary>
    public TSqlWaitForStatement Copy(bool? lpar = null, bool? rpar = null, ICopyTrackerTokenSource? trackerTokenSource = null)
        => CopyWaitForStatement(lpar, rpar, trackerTokenSource);
}
