/*
 * Value type holding the result of reading one object attribute: a resolved flag, key literal,
 * attribute type, collection name and a refusal flag.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow
{
    public struct ObjectElementAttributeReadLocalContext
    {
        public bool Resolved { get; set; }
        public string AttributeKeyLiteral { get; set; }
        public SqlDataType AttributeType { get; set; }
        public string CollectionName { get; set; }
        public bool RefusedForUnprovenSubscript { get; set; }
    }
}
