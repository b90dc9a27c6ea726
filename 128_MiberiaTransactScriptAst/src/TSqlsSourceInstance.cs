/*
 * Builds TSqlsSource objects, starting either from a name and an encoding or from an existing
 * source, and returns a new TSqlsSource from CreateSource.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Store;

namespace Miberia.Transact.Script.Ast
{
    public class TSqlsSourceInstance : AstSourceBuilder
    {
        public TSqlsSourceInstance(string name, Encoding encoding) : base(name, encoding)
        {
        }

        protected internal TSqlsSourceInstance(TSqlsSource source) : base(source)
        {
        }

        protected override AstSource CreateSource() => new TSqlsSource(this);
    }
}
