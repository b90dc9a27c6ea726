/*
 * Declares the node name and the serializer key; the nested Serializer in the companion file
 * returns this key.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdJsonArrayStepPointer
    {
        public const string NodeName = "JsonArrayStepPointer";

        private const long uniqueKey = 639276723623722470;

    }
}
