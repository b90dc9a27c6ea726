/*
 * Builds the Python replacement for a script compound that failed to parse: an empty statement
 * that carries only comments.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;

using T12 = Miberia.T12Data.Script.Ast;
using Py = Miberia.Python.AST;
using IR = Zenletia.Common.AST;
using Zenletia.Common.AST;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdsToPythonParsingErrorTransformer : TdBaseParsingErrorTransformer<T12.TdsCompound, T12ToPythonContext>
    {
        /// <summary>
        /// A fixed priority value of 10000, cast directly to PriorityLevel.
        /// </summary>
        public override PriorityLevel SCPriority => (PriorityLevel)10000;

        protected override Compound GetResultCompound(string ewiMessage, string commentedNode)
        {
            // The issue message comes first as a single line comment, followed by the unparsed
            // source as a multiline comment.
            var commentList = new List<IComment>()
            {
                Py.LineComment(ewiMessage),
            };
            commentList.AddRange(Py.MultilineComment(commentedNode));

            var comments = Py.Comments(commentList);

            var emptyPyStatement = Py.EmptyStat(comments);
            return emptyPyStatement;
        }
    }
}
