/*
 * Extends the date format provider for timestamps: %Z maps to TZD and %z to TZH:TZM, and both are
 * taken out of the base set of unsupported elements.
 */
using System.Collections.Generic;

namespace Miberia.Snow.BQToSnow
{
    public class BQToCharTimestampFormatInformationProvider : BQToCharDateFormatInformationProvider
    {
        public BQToCharTimestampFormatInformationProvider()
            : base()
        {
            // Runs after the base constructor, so these entries replace any mapping the base set
            // for the same keys.
            DirectFormatMappings["%Z"] = "TZD";
            DirectFormatMappings["%z"] = "TZH:TZM";
        }

        public override HashSet<string> UnsupportedFormatElements
        {
            get
            {
                var baseResult = base.UnsupportedFormatElements;
                baseResult.Remove("%Z");
                baseResult.Remove("%z");
                return baseResult;
            }
        }
    }
}
