/*
 * Wraps a stored-as keyword made by StoredAsKeyword in an HvStoredAsFileType. No tokens are
 * created and no comments are taken, so the public method only forwards the keyword to
 * CreateStoredAsFileType, which calls the constructor.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvStoredAsFileType StoredAsFileType
        (
            HvStoredAsKeyword storedAsKeyword
        )
        {
            return CreateStoredAsFileType
            (
                storedAsKeyword: storedAsKeyword
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvStoredAsFileType CreateStoredAsFileType(HvStoredAsKeyword storedAsKeyword)
        {
            return new HvStoredAsFileType
            (
                storedAsKeyword: storedAsKeyword
            );
        }
    }
}
