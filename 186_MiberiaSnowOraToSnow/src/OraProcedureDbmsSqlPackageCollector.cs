/*
 * Keeps procedure calls whose schema-qualified, unquoted name is one of a fixed set of DBMS_SQL
 * subprograms, for the DbmsSqlPackageInProcedures key. Visiting and recording come from the
 * inherited procedure-element collector.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraProcedureDbmsSqlPackageCollector : OraBaseProcedureElementCollector<OraPlProcedureCall>
    {
        protected override string Key
            => "DbmsSqlPackageInProcedures";


        protected override bool IsApplicable(OraPlProcedureCall node, OraPreConversionAssessmentContext ctx)
            => DbmsSqlSubPrograms.Contains(node.Name.GetName(NameFormat.WithSchemaAndNoQuotes));


        /// <summary>
        /// Although it is declared after IsApplicable, this initializer runs at construction, so
        /// the set is filled before any call; comparison is ordinal and ignores case.
        /// </summary>
        private HashSet<string> DbmsSqlSubPrograms { get; }
            = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "DBMS_SQL.BIND_ARRAY",
                "DBMS_SQL.BIND_VARIABLE",
                "DBMS_SQL.CLOSE_CURSOR",
                "DBMS_SQL.COLUMN_VALUE",
                "DBMS_SQL.COLUMN_VALUE_LONG",
                "DBMS_SQL.DEFINE_ARRAY",
                "DBMS_SQL.DEFINE_COLUMN",
                "DBMS_SQL.DEFINE_COLUMN_LONG",
                "DBMS_SQL.DESCRIBE_COLUMNS",
                "DBMS_SQL.DESCRIBE_COLUMNS2",
                "DBMS_SQL.DESCRIBE_COLUMNS3",
                "DBMS_SQL.EXECUTE",
                "DBMS_SQL.EXECUTE_AND_FETCH",
                "DBMS_SQL.FETCH_ROWS",
                "DBMS_SQL.GET_NEXT_RESULT",
                "DBMS_SQL.IS_OPEN",
                "DBMS_SQL.LAST_ERROR_POSITION",
                "DBMS_SQL.LAST_ROW_COUNT",
                "DBMS_SQL.LAST_ROW_ID",
                "DBMS_SQL.LAST_SQL_FUNCTION_CODE",
                "DBMS_SQL.OPEN_CURSOR",
                "DBMS_SQL.PARSE",
                "DBMS_SQL.RETURN_RESULT",
                "DBMS_SQL.TO_CURSOR_NUMBER",
                "DBMS_SQL.TO_REFCURSOR",
                "DBMS_SQL.VARIABLE_VALUE",
            };
    }
}
