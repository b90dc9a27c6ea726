/*
 * Replaces the integer type names BINARY_INTEGER, PLS_INTEGER and NATURAL with the Number type
 * alias. Applicability is decided by looking up the node's ANSI SQL name among the mapping's keys.
 * NewNode then returns the Number alias for every name that matched.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Common.Contracts;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using SelveDor.Lineage;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSToOtherDataTypeReplacer : OraToSSSingleReplaceAstDelegate<SqlSimpleDataType, SqlDataType, OraToSnowContext>
    {
        protected override bool CustomIsApplicable(SqlSimpleDataType node, OraToSnowContext context)
        {
            return DataTypesMapping.ContainsKey(node.GetName(NameFormat.AnsiSql));
        }

        protected override SqlDataType NewNode(SqlSimpleDataType node, OraToSnowContext ctx)
        {
            return Sql.SimpleDataType(Ora.TypeAliasKeyword(OraTypeAlias.Number));
        }

        /// <summary>
        /// Keys use OrdinalIgnoreCase, so pls_integer and PLS_INTEGER both match. Any name added
        /// here is also turned into the Number alias.
        /// </summary>
        private static Dictionary<string, SqlDataType> DataTypesMapping = new Dictionary<string, SqlDataType>(StringComparer.OrdinalIgnoreCase)
        {
            {"BINARY_INTEGER", Sql.SimpleDataType(Ora.TypeAliasKeyword(OraTypeAlias.Number))},
            {"PLS_INTEGER", Sql.SimpleDataType(Ora.TypeAliasKeyword(OraTypeAlias.Number))},
            {"NATURAL", Sql.SimpleDataType(Ora.TypeAliasKeyword(OraTypeAlias.Number))},
        };
    }

}
