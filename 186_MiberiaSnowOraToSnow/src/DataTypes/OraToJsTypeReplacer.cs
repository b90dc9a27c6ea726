/*
 * In procedural code that targets JavaScript, VARCHAR, VARCHAR2 and NVARCHAR2 simple types are
 * turned into the Snowflake string type. IsApplicable checks both the name and the target
 * language. NewNode always builds a new string type, so any declared length is dropped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow.DataTypes
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToJsTypeReplacer : OraSingleReplaceAstDelegate<SqlSimpleDataType, SfStringType, OraToSnowContext>
    {
        /// <summary>
        /// Keys are compared ignoring case, so "varchar2(20)" written in lower case still matches
        /// by its name; only the keys are consulted by IsApplicable.
        /// </summary>
        static Dictionary<string, SfStringType> datatypesNames = new Dictionary<string, SfStringType>(StringComparer.OrdinalIgnoreCase)
        {
            { "VARCHAR" , Sf.StringType() },
            { "VARCHAR2" , Sf.StringType() },
            { "NVARCHAR2" , Sf.StringType() }
        };

        public override PriorityLevel SCPriority { get; } = PriorityLevel.VeryHigh;

        protected override bool IsApplicable(SqlSimpleDataType node, OraToSnowContext context)
        {
            return datatypesNames.ContainsKey(node.GetName(NameFormat.Original)) && context.ProceduralContext.To(Constants.TargetLanguages.JavaScript);
        }

        protected override SfStringType NewNode(SqlSimpleDataType node, OraToSnowContext ctx)
        {
            return Sf.StringType();
        }
    }
}
