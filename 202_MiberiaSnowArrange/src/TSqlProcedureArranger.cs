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
        /// the whitespace before it. Only the statement start, after the comments Print puts above
        /// it, is rewritten; the same words later in the body are left alone.
        /// </summary>
        private static string NormalizeProcedureStart(string sql)
          => Regex.Replace(sql, @"\A((?:\s*(?:--[^\r\n]*|/\*[\s\S]*?\*/))*)[\n\r\s]*ALTER[\n\r\s]*(PROCEDURE|PROC)\b",
            match => (match.Groups[1].Length > 0 ? match.Groups[1].Value + "\n" : string.Empty) + "CREATE OR ALTER PROCEDURE",
            RegexOptions.IgnoreCase);
    }
}
