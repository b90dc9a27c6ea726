/*
 * Replaces a numeric data type with a plain FLOAT type, but only when it sits in procedural code
 * headed for JavaScript. IsApplicable first checks the type name as written against NumericTypes.
 * It then accepts the node if the procedural context targets JavaScript, or if IsFunctionTargetJs
 * finds that the enclosing PL/SQL function is set to become a JavaScript procedure. NewNode then
 * builds the replacement. The class is exported under the "Ora->Snow" contract, so it is found
 * through MEF composition rather than created directly.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.AnsiToSnow;

namespace Miberia.Snow.OraToSnow.DataTypes
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPlSqlNumericToFloatTypeReplacer: OraSingleReplaceAstDelegate<SqlDataType, SqlSimpleDataType, OraToSnowContext>
    {
        /// <summary>
        /// Type names that should be replaced with Float when used inside a procedural block.
        /// </summary>
        private static readonly HashSet<string> NumericTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "DOUBLE PRECISION",
            "REAL",
            "NUMBER",
            "NUMERIC",
            "DECIMAL",
            "DEC",
            "INTEGER",
            "SMALLINT",
            "BIGINT",
            "TINYINT",
            "NUMBER",
            "NATURAL",
            "PLS_INTEGER",
            "BINARY_INTEGER",
            "INT"
        };

        public override PriorityLevel SCPriority => PriorityLevel.Level10;

        protected override bool IsApplicable(SqlDataType node, OraToSnowContext context)
        {
            // Lookup is case-insensitive on the name as written, since the set uses an
            // ordinal ignore-case comparer.
            return NumericTypes.Contains(node.GetName(NameFormat.Original))
                && (context.ProceduralContext.To(Constants.TargetLanguages.JavaScript) || IsFunctionTargetJs(context));
        }

        /// <summary>
        /// The replacement is built from the FLOAT alias alone, so a declared size is dropped:
        /// NUMBER(10,2) and PLS_INTEGER both come out as FLOAT.
        /// </summary>
        protected override SqlSimpleDataType NewNode(SqlDataType node, OraToSnowContext ctx)
        {
            return Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Float));
        }

        /// <summary>
        /// Takes the first OraPlFunctionDefinition among the context's parents and returns false
        /// when there is none. Otherwise it looks up the function's original-format name in the
        /// context's user-defined function target map. It returns true only when an entry exists
        /// and that entry is ToJsProcedure.
        /// </summary>
        private bool IsFunctionTargetJs(OraToSnowContext ctx)
        {
            var functionDefinition = ctx.GetParents().FirstOfType<Ora.Sql.Ast.OraPlFunctionDefinition>(ctx);
            if (functionDefinition == null)
            {
                return false;
            }

            string functionName = functionDefinition.GetName().GetName(NameFormat.Original);
            return UdfToProcedureHelper.GetUserDefinedFunctionTargetTransformation(ctx.UserDefinedFunctionTargetTransformation, functionName, out FunctionTargetTransformation transformation)
                && transformation == FunctionTargetTransformation.ToJsProcedure;
        }
    }
}
