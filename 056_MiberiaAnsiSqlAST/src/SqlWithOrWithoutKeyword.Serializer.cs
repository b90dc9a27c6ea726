/*
 * Serializer delegate for the WITH/WITHOUT keyword atom, exported under ISerializerDelegate and
 * also marked IWellKnownDelegate. It is keyed by the atom's uniqueKey and creates objects through
 * the protected parameterless constructor, which it can reach as a nested class.
 */
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Serialization;
    
    public partial class SqlWithOrWithoutKeyword
    {
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlWithOrWithoutKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override SqlWithOrWithoutKeyword CreateObject(SerializerContext ctx)
            {
                return new SqlWithOrWithoutKeyword();
            }
    
            public override long Key
            { 
                get { return uniqueKey; }
            }
        }
    }
}
