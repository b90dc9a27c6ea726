/*
 * Maps the pretty-printer template's category names (Stat, Punctuator, Atom and Compound) to the
 * node-kind constants that each category covers, so templates can refer to groups of node kinds by
 * name.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools.PrettyPrinter;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Ansi.Script.Ast
{
    [ExcludeFromCodeCoverage ]
    public class AnsisTemplateReader : TemplateReader
    {
        /// <summary>
        /// Each category name maps to the node kinds it covers; for example, "Stat" covers both
        /// EmptyStat and StatWithTermination.
        /// </summary>
        protected override Dictionary<String, Int32[]> Setup()
        {
            Dictionary<String, Int32[]> res = new Dictionary<String, Int32[]>
            {
                { "Stat", new Int32[] { AnsisConstants.EmptyStat, AnsisConstants.StatWithTermination } },
                { "Punctuator", new Int32[] { AnsisConstants.Comma } },
                { "Atom", new Int32[] { AnsisConstants.Punctuator, AnsisConstants.Comma, AnsisConstants.Ident, AnsisConstants.Keyword, AnsisConstants.Literal, AnsisConstants.Operator } },
                { "Compound", new Int32[] { AnsisConstants.EmptyStat, AnsisConstants.StatWithTermination, AnsisConstants.Unit } }
            };
            
            
            return res;
        }
    }
}
