using System.ComponentModel.Composition;
using Miberia.Snow.Arrange.Interfaces;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System;
using System.Text.RegularExpressions;

namespace Miberia.Snow.Arrange
{
    /// <summary>
    /// Matches ProcedureStatementBody, so both CREATE and ALTER procedure statements arrive here.
    /// </summary>
    [Export(typeof(IObjectArranger))]
    public class TSqlProcedureArranger : TSqlArrangerDelegate<ProcedureStatementBody>
    {
        protected override string ObjectType => "procedure";

        protected override string Arrange(ProcedureStatementBody node, out string name, out string schema, out string database, string fileName = null)
        {
          database = node.ProcedureReference.Name.GetDatabaseName();
          schema = node.ProcedureReference.Name.GetName();
          // Only the base identifier is used, so any procedure number suffix is left out of the
          // name.
          name = node.ProcedureReference.Name.BaseIdentifier.Value;
          return NormalizeProcedureStart(node.Print());
        }

        /// <summary>
        /// Rewrites a leading ALTER PROC or ALTER PROCEDURE as CREATE OR ALTER PROCEDURE and strips
        /// the whitespace before it. The lookbehind stops "CREATE OR ALTER" from being rewritten a
        /// second time.
        /// </summary>
        private static string NormalizeProcedureStart(string sql)
          => Regex.Replace(sql, @"[\n\r\s]*((?<!CREATE OR )ALTER[\n\r\s]*(PROCEDURE|PROC))", "CREATE OR ALTER PROCEDURE",
            RegexOptions.IgnoreCase);
    }
}
