/*
 * Registers a pre-conversion assessment collector for cursor declarations, reported under the key
 * "BasicCursor".
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.PreConversionAssessment;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Sql.Parser;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow.PreConversionAssessment.Cursors
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdBasicCursorCollector : TdBaseAssessmentCollector<SqlCursorDeclare>
    {
        /// <summary>
        /// With no IsApplicable override, every SqlCursorDeclare the base visits is taken.
        /// </summary>
        protected override string Key => "BasicCursor";
    }
}
