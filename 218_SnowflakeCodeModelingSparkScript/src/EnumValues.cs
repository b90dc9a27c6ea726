/*
 * Supplies the operator text that a SparksOperator built from atom metadata receives as its
 * initial text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Snowflake.CodeModeling.Spark.Script.AST
{
    internal static class EnumValues
    {
        public static string GetText(Operator op)
        {
        	return string.Empty;
        }
    }
}
