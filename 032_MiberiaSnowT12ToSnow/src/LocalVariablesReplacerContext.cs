/*
 * Extends the replacer context with start and end markers, in plain and quoted form, plus a
 * name-to-flag map; the constructor only forwards its three services to the base.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.T12ToSnow
{
    public class LocalVariablesReplacerContext:T12ToSnowReplacerContext
    {
        public string LocalVariableStart { get; set; } = string.Empty;
        public string LocalVariableEnd { get; set; } = string.Empty;
        public string LocalVariableStartQuoted { get; set; } = string.Empty;
        public string LocalVariableEndQuoted { get; set; } = string.Empty;

        /// <summary>
        /// Null until assigned, so callers must set it before reading entries.
        /// </summary>
        public Dictionary<string, bool> LocalVariablesNames { get; set; }

        public LocalVariablesReplacerContext(IEwiProcessor ewiProcessor,ILocationService locationService, ExceptionHandler exceptionHandler) : base(ewiProcessor,locationService, exceptionHandler)
        {
        }
    }
}
