using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common.Utils;
using Zenletia.Common.Tools;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    /// <summary>
    /// Since CALL is ANSI Sql, it's shared between SqlServer and Teradata, however some parameters to this statement, 
    /// may contain SQL, for example dynamic SQL which will need to be parsed with the corresponding SQL parser:
    /// 
    /// Teradata, when the request is a SELECT, it stores the results in a background buffer that can then be processed by
    /// a subsequent fetch:
    /// http://www.info.teradata.com/HTMLPubs/DB_TTU_13_10/index.html#page/SQL_Reference/B035_1145_111A/CACDHCJC.html#ww1933411
    /// 
    /// An example of this functionality is the 'BTEQGetDDL' macro as defined by Teradata:
    /// http://developer.teradata.com/extensibility/articles/why-writing-stored-procedures-in-td-sql-might-be-a-bad-idea
    /// 
    /// The dynamic SQL usages of the call are marked through the ITdDynamicSqlUsagesHelper.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdCallPreprocess : BaseSearchAstDelegate<Miberia.AnsiSql.AST.SqlCall, T12PreProcessContext>
    {
        /// <summary>
        /// The ITdDynamicSqlUsagesHelper
        ///</summary>
        private readonly ITdDynamicSqlUsagesHelper TdDynamicSqlUsagesHelper;

        /// <summary>
        /// TdCallPreprocess constructor.
        ///</summary>
        /// <param name="tdDynamicSqlUsagesHelper">The ITdDynamicSqlUsagesHelper.</param>
        [ImportingConstructor]
        public TdCallPreprocess(
            [Import(AllowDefault = true)]
            ITdDynamicSqlUsagesHelper tdDynamicSqlUsagesHelper)

        {
            this.TdDynamicSqlUsagesHelper = tdDynamicSqlUsagesHelper;
        }

        protected override void Visit(SqlCall node, T12PreProcessContext ctx)
        {
            // All marking is delegated to the helper, which receives the whole CALL node and the
            // context.
            TdDynamicSqlUsagesHelper.MarkDynamicSqlUsage(node, ctx);
        }
    }
}
