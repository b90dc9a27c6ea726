/*
 * Holds a fixed, case-insensitive set of Oracle XML function names, exposed through a property
 * that returns the shared mutable set itself.
 */
using System;
using System.Collections.Generic;

namespace Miberia.Snow.OraToSnow.Functions
{
    public static class OracleXmlFunctions
    {
        /// <summary>
        /// EXTRACT, EXTRACTVALUE, XMLSEQUENCE and XMLTABLE are also in OracleSupportedFunctions, so
        /// membership here does not rule out support there.
        /// </summary>
        private static readonly HashSet<string> s_validFunctions = new(StringComparer.OrdinalIgnoreCase)
        {
            "DEPTH",
            "EVALNAME",
            "EXISTSNODE",
            "EXTRACT",
            "EXTRACTVALUE",
            "PATH",
            "SYS_DBURIGEN",
            "SYS_XMLAGG",
            "SYS_XMLGEN",
            "XMLAGG",
            "XMLCAST",
            "XMLCDATA",
            "XMLCOLATTVAL",
            "XMLCOMMENT",
            "XMLCONCAT",
            "XMLDIFF",
            "XMLELEMENT",
            "XMLEXISTS",
            "XMLFOREST",
            "XMLISVALID",
            "XMLPARSE",
            "XMLPATCH",
            "XMLPI",
            "XMLQUERY",
            "XMLROOT",
            "XMLSEQUENCE",
            "XMLSERIALIZE",
            "XMLTABLE",
            "XMLTRANSFORM"
        };

        public static HashSet<string> XmlFunctions => s_validFunctions;
    }
}
