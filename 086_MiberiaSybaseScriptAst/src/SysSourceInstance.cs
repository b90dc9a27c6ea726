/*
 * Builder for SysSource documents: it starts either from a name and text encoding or from an
 * existing source. CreateSource then produces the SysSource.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Miberia.Transact.Script.Ast;
using System;
using System.Text;

namespace Miberia.Sybase.Script.Ast
{
    public class SysSourceInstance : TSqlsSourceInstance
    {
        public SysSourceInstance(String name, Encoding encoding) : base(name, encoding)
        {
        }

        public SysSourceInstance(SysSource source) : base(source)
        {
        }

        protected override AstSource CreateSource()
        {
            // The SysSource constructor receives this builder to take over its state.
            return new SysSource(this);
        }
    }
}
