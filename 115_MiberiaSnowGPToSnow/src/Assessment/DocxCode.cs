/*
 * Holds six compile-time string constants, each beginning with "@PCA"; because they are const,
 * their values are copied into every caller at build time, so editing one requires rebuilding
 * those callers.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.GPToSnow.Assessment
{
    public static class DocxCode
    {
        public const string MultiStatUDF = "@PCAMultiStatUDFCount";
        public const string MultiStatUDTF = "@PCAMultiStatUDTFCount";
        public const string SingleStatUDF = "@PCASingleStatUDFCount";
        public const string SingleStatUDTF = "@PCASingleStatUDTFCount";
        public const string ScalarFunctiontLOC = "@PCAScalarFunctionLOC";
        public const string TableValuedFunctionLOC = "@PCATableValuedFunctionLOC";
    }

}
