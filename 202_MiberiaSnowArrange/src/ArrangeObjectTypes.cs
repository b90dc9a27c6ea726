/*
 * Object-type strings that several arrangers return from ObjectType, such as schema, user, role
 * and index.
 */
namespace Miberia.Snow.Arrange
{
    public static class ArrangeObjectTypes
    {
        public const string Schema = "schema";

        public const string Database = "database";

        public const string User = "user";

        public const string Role = "role";

        public const string Index = "index";
    }
}
