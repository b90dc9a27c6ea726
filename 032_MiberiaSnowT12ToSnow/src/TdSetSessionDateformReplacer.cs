using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.T12ToSnow.PreProcess;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Replace Teradata SET SESSION DATEFORM statement AST node with a Snowflake ALTER SESSION statement AST node
    ///
    /// SET SESSION DATEFORM     => ALTER SESSION UNSET DATE_OUTPUT_FORMAT
    /// SET SESSION DATEFORM = AnsiDate  => ALTER SESSION SET DATE_OUTPUT_FORMAT = 'YYYY-MM-DD'
    /// SET SESSION DATEFORM = IntegerDate  => -- NOT SUPPORTED
    /// </summary>
    [Export(T12ToSnowChain.TdTransformations, typeof(IExtensibleAstDelegate))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S101:Types should be named in camel case", Justification = "Generated file")]
    public class TdSetSessionDateformReplacer : TdSingleReplaceAstDelegate<TdSetSessionDateform, SfAlterSession, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Snowflake session parameter name used for both the SET and the UNSET form.
        /// </summary>
        const string DateOutputFormat = "DATE_OUTPUT_FORMAT";
        /// <inheritdoc />
        protected override bool IsApplicable(TdSetSessionDateform node, T12ToSnowReplacerContext context)
        {
            // Unknown DATEFORM values are not replaced and keep the original statement.
            return TdSetSessionDateformValue.IsKnown(node);
        }

        /// <inheritdoc />
        protected override SfAlterSession NewNode(TdSetSessionDateform node, T12ToSnowReplacerContext ctx)
        {
            // Only assigned in the non-ANSI branch.
            List<SqlName> unsetLst;
            //NOTE Identifiers are always case sensitive and enclosed in double-quotes: https://docs.snowflake.com/en/user-guide/identifiers-syntax.html#label-identifier-casing
            
            if (TdSetSessionDateformValue.IsAnsiDate(node))
            {                
                // ANSIDATE maps to a fixed ISO layout, for example a date prints as 2024-01-31
                // style YYYY-MM-DD.
                var paramsLst = new List<SfAlterSessionSetParameter> { Sf.AlterSessionSetParameter(Sql.SimpleName(DateOutputFormat), Sql.LiteralExpr(Sql.Literal("YYYY-MM-DD"))) };

                return Sf.AlterSession(Sf.AlterSessionSet(paramsLst));
            }
            else
            {
                // Every other known value, including plain SET SESSION DATEFORM, resets the
                // parameter to the Snowflake default with UNSET.
                unsetLst = new List<SqlName>() { Sql.SimpleName(DateOutputFormat) };
                return Sf.AlterSession(Sf.AlterSessionUnset(unsetLst));
            }
        }
    }
}
