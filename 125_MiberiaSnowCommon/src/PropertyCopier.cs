using System.Linq;
using System.Reflection;

namespace Miberia.Snow.Common
{
    public static class PropertyCopier
    {
        /// <summary> Copies the properties to. </summary>
        /// <typeparam name="sourceType"></typeparam>
        /// <typeparam name="targetType"></typeparam>
        /// <param name="source">The source.</param>
        /// <param name="target">The target.</param>
        public static void CopyPropertiesTo<sourceType, targetType>(this sourceType source, targetType target)
        {
            // Only public instance properties are read, based on the static generic types rather
            // than the runtime types.
            var sourceProps = typeof(sourceType).GetProperties().Where(x => x.CanRead).ToList();
            var targetProps = typeof(targetType).GetProperties().Where(x => x.CanWrite).ToList();

            foreach (PropertyInfo sourceProperty in sourceProps)
            {
                // Matched by exact, case-sensitive name; a differing property type makes SetValue
                // throw.
                PropertyInfo targetProperty = targetProps.FirstOrDefault(x => x.Name == sourceProperty.Name);

                //Skip if matching set property is not found
                if (targetProperty == null || targetProperty.CanWrite == false)
                    continue;

                // Indexer properties would throw here, because null index arguments are passed.
                targetProperty.SetValue(target, sourceProperty.GetValue(source, null), null);
            }
        }
    }
}
