/*
 * Groups the mutable state used while generating JavaScript statements for a compound statement:
 * handler-related collections and the sequence that receives the output.
 */
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Because this is a struct, a copy shares the same list and dictionary instances, but
    /// assigning a property on the copy leaves the original unchanged.
    /// </summary>
    public struct CompoundStatementContextStruct
    {
        #region Handler support

        public List<JSBlock.Builder> BlocksExithandlers { get; set; }
        public Dictionary<string, string> HandlersWithCodeValue { get; set; }
        public List<string> HandlersToGenerate { get; set; }
        public List<string> DefaultHandler { get; set; }
        #endregion
        //The target of the generated statements
        public SequenceBuilder<JSStat> Target { get; set; }
    }
}
