/*
 * Maps token enum values to their text. Each lookup casts the value to int, uses it as an index
 * into the matching table in EnumValues, and throws InvalidOperationException when that slot is
 * null. Callers use the shared Instance. The protected constructor allows a subclass to override
 * the virtual lookups.
 */
namespace Miberia.AnsiSql.AST.Enums
{
    public class EnumValuesUtils
    {
        protected EnumValuesUtils() { }
        public static readonly EnumValuesUtils Instance = new();

        public virtual string GetText(LiteralKind kw)
        {
            // LiteralKind reads the keyword table as well, so a LiteralKind number selects
            // whatever keyword text is stored at that same index.
            string result = EnumValues.keywordValues[(int)kw];
            if (result == null)
                throw new System.InvalidOperationException("Missing Keyword");
            return result;
        }

        public virtual string GetText(Keyword kw)
        {
            string result = EnumValues.keywordValues[(int)kw];
            if (result == null)
                throw new System.InvalidOperationException("Missing Keyword");
            return result;
        }

        public virtual string GetText(Punctuator kw)
        {
            string result = EnumValues.punctuatorValues[(int)kw];
            if (result == null)
                throw new System.InvalidOperationException("Missing Punctuator");
            return result;
        }

        public virtual string GetText(Operator kw)
        {
            string result = EnumValues.operatorValues[(int)kw];
            if (result == null)
                throw new System.InvalidOperationException("Missing Operator");
            return result;
        }

        public virtual string GetText(SetOperator kw)
        {
            string result = EnumValues.setoperatorValues[(int)kw];
            if (result == null)
                throw new System.InvalidOperationException("Missing SetOperator");
            return result;
        }
    }
}
