/*
 * For a terminated statement whose body is a compound block, scans that block's statements before
 * its children are visited and records declaration markers in the shared ToSnowContext list
 * LastDeclareStatementId. Each marker is the hash code of the most recent DECLARE seen before a
 * nested compound block. Derived classes fix the node types.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow;
/// <summary>
/// Replaces invalid Begin Statements
/// </summary>
public abstract class SqlBeginStatReplacer<TDelegator, TResult> : SingleReplaceAstDelegate<TDelegator, TResult, ToSnowContext>
        where TDelegator : class, ISqlStatement
        where TResult : class, ISqlStatement
{
    private const int MinRequiredStatements = 2;

    protected override bool IsApplicable(TDelegator node, ToSnowContext context)
    {
        return node is ISqlStatementWithTermination termination
            && termination.GetStatement() is SqlCompoundStat;
    }
    protected override void BeforeChildren(TDelegator node, ToSnowContext ctx)
    {
        var compoundStat = (SqlCompoundStat)((ISqlStatementWithTermination)node).GetStatement();
        Sequence<ISqlStatement> statements = compoundStat.Statements;
        var declareID = 0;

        if (statements.Count < MinRequiredStatements) 
        {
            // A block with zero or one statement returns here without touching the context list.
            return;
        }

        foreach (var stat in statements)
        {
            if ((stat as ISqlStatementWithTermination)?.GetStatement() is SqlDeclareStatement)
            {
                // declareID holds the last declaration seen so far. For example, DECLARE a;
                // BEGIN..END; DECLARE b; BEGIN..END adds a's hash and then b's hash.
                declareID = stat.GetHashCode();
            }

            if ((stat as ISqlStatementWithTermination)?.GetStatement() is SqlCompoundStat)
            {
                ctx.LastDeclareStatementId.Add(declareID);
            }
        }

        // The count covers the whole context list, so entries added by earlier calls also suppress
        // this fallback.
        if (ctx.LastDeclareStatementId.Count == 0 && declareID != 0)
        {
            // if not found annonymous block add the declarations at the end
            ctx.LastDeclareStatementId.Add(declareID);
        }
    }
}
