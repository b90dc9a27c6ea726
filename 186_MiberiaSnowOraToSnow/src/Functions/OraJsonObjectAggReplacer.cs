/*
 * Rewrites an Oracle JSON_OBJECTAGG node into a Snowflake OBJECT_AGG call over the entry's key and
 * value. The value is first wrapped in TO_VARIANT. Unless the ON NULL clause names ABSENT, that
 * result is wrapped again so a null value is replaced by PARSE_JSON('null').
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraJsonObjectAggReplacer : OraSingleReplaceAstDelegate<OraJsonObjectAggFunction, SqlExpr, OraToSnowContext>
    {
        private const string Absent = "ABSENT";
        private const string JsonNull = "null";

        protected override SqlExpr NewNode(OraJsonObjectAggFunction node, OraToSnowContext ctx)
        {
            var key = node.Entry.RegularEntry.GetKey();
            var value = node.Entry.RegularEntry.GetValue();

            var objectKeys = Sql.FunctionExpr(
                Sql.SingleNameExpr(Sql.Ident("TO_VARIANT")),
                Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(value) })
            );
            
            SqlFunctionExpr arrayValues = objectKeys;
            // A missing ON NULL clause gives a null keyword text, which fails this comparison, so
            // it also takes this branch. The comparison ignores case, so 'absent' skips it too.
            if (!Absent.Equals(node.OnNullClause.Value?.AbsentOrNullKeyword.Text, StringComparison.OrdinalIgnoreCase))
            {
                // NULL ON NULL (the default): keep null values as JSON null
                arrayValues = Sql.FunctionExpr(
                    Sql.SingleNameExpr(Sql.Ident("PARSE_JSON")), 
                    Sql.ArgumentList(
                        new List<SqlArgumentBase> { 
                            Sql.Argument(Sql.LiteralExpr(JsonNull))
                            }
                    )
                );
                
                // The PARSE_JSON call built above is only the fallback argument here, giving
                // NVL(TO_VARIANT(value), PARSE_JSON('null')).
                arrayValues = Sql.FunctionExpr(
                    Sql.SingleNameExpr(Sql.Ident("NVL")), 
                    Sql.ArgumentList(
                        new List<SqlArgumentBase> { 
                            Sql.Argument(objectKeys), 
                            Sql.Argument(arrayValues)
                        }
                    )
                );
            }

            // The key expression is passed through unchanged; only the value argument differs
            // between the two ON NULL modes.
            return Sql.FunctionExpr(
                Sql.SingleNameExpr(Sql.Ident("OBJECT_AGG")),
                Sql.ArgumentList(
                    new List<SqlArgumentBase> { Sql.Argument(key), Sql.Argument(arrayValues) })
            );
        }
    }
}
