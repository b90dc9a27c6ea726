using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utils.WithQuery
{
    /// <summary>Tells whether a WITH ... INSERT is the T-SQL form <see cref="WithInsertIntoReplacer"/> rewrites.</summary>
    public interface IWithInsertIntoDetector
    {
        bool IsApplicable(SqlWithCte node);
        bool IsInsertUsingQuery(ISqlStatement query);
    }

    /// <summary>Rewrites a WITH ... INSERT into an INSERT whose query carries the WITH (<see cref="WithInsertIntoReplacer"/>).</summary>
    public interface IWithInsertIntoRewriter : IWithInsertIntoDetector
    {
        SqlInsertStatement GetNewInsertStatement(SqlWithCte withQuery);
    }
}
