/*
 * Extends the inherited built-in function replacer with Sybase-specific function names, each
 * mapped to a Snowflake function, and adds IFNULL to the inherited list of names treated as
 * invalid mappings. The class is exported under the "Sy->Snow" contract, the same contract that
 * SyTransformationTask uses and that SyAssessmentConfig imports as translation rules.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Functions;

namespace Miberia.Snow.SyToSnow.Rules
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyBuiltInFunctionsReplacer : TSqlBuiltInFunctionsReplacer
    {
        [ImportingConstructor]
        public SyBuiltInFunctionsReplacer([Import] TSqlBuiltInFunctionMappings mappings)
            : base(mappings) { }

        /// <summary>
        /// Both properties are expression-bodied, so the dictionary is rebuilt each time it is
        /// read. ImmutableDictionary.Add throws when a key is already present with a different
        /// value, so a name that the base mappings already hold cannot be remapped this way;
        /// SetItem would be needed for that.
        /// </summary>
        protected override ImmutableDictionary<string, FunctionMapping> NewMappings =>
            base.NewMappings
            .Add("CHAR_LENGTH64", new FunctionMapping("LENGTH"))
            .Add("DATETIME", new FunctionMapping("TO_TIMESTAMP"))
            .Add("DOW", new FunctionMapping("DAYOFWEEK"))
            .Add("MONTHNAME", new FunctionMapping("MONTHNAME_UDF"))
            .Add("REGR_R2", new FunctionMapping("REGR_R2"))
            .Add("REMAINDER", new FunctionMapping("MOD"))
            .Add("TODAY", new FunctionMapping("CURRENT_DATE"))
            .Add("TRUNCNUM", new FunctionMapping("TRUNC"))
            .Add("SUBSTR64", new FunctionMapping("SUBSTR"))
            .Add("STR_REPLACE", new FunctionMapping("REPLACE"))
            .Add("YMD", new FunctionMapping("DATE_FROM_PARTS"))
            ;

        /// <summary>
        /// IFNULL is appended to whatever the base lists, so any earlier entries are kept.
        /// </summary>
        protected override IEnumerable<string> InvalidMappings =>
            base.InvalidMappings
            .Concat(new []{"IFNULL"});
    }
}
