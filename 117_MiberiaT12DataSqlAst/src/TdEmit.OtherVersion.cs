/*
 * Adds to the shared node cache a creation method for JSON publish nodes, backed by its own
 * concurrent dictionary. The method hands the node factory, the cache field and all seven children
 * to GetNode, with the children also forming the dictionary key.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using System.Collections.Concurrent;

namespace Miberia.T12Data.Sql.Ast
{

    partial class TdEmit
    {
        partial class Cache : Miberia.AnsiSql.AST.AstCache
        {
            public TdJsonPublish CreateJsonPublish(
                TdKeyword json_Publish,
                SqlPunctuator lpar,
                Option<TdOnExpression> onExpression,
                Option<TdUsingNameValues> usingNameValues,
                SqlPunctuator rpar,
                SqlAsClause asClause,
                Option<SqlColumnNameList> columnNameList)
            {
                // The cache field is passed by ref so GetNode can fill in the dictionary it refers
                // to. The same seven values form both the InstanceKey and the constructor
                // arguments, so keep the two lists in step when changing members.
                return GetNode(
                    factory: TdJsonPublish.Factory,
                    cache: ref m_TdJsonPublish,
                    index: new InstanceKey(json_Publish, lpar, onExpression, usingNameValues, rpar, asClause, columnNameList),
                    arg1: json_Publish,
                    arg2: lpar,
                    arg3: onExpression,
                    arg4: usingNameValues,
                    arg5: rpar,
                    arg6: asClause,
                    arg7: columnNameList
                );
            }

            ConcurrentDictionary<InstanceKey, TdJsonPublish> m_TdJsonPublish;
        }
    }
}
