/*
 * Serves as the abstract base of GPFormatNames. It holds no data and only forwards each
 * constructor form to GPCompound, so derived nodes share its normal, error and text-based
 * construction paths.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.GP.Sql.Ast {
  using Sng = SnowFlake.Common.Script.Ast;

public abstract class GPFormatNamesOrAsterisk : GPCompound {

    [ExcludeFromCodeCoverage]
    protected GPFormatNamesOrAsterisk(int __filler) : base(0) {
    }

    [ExcludeFromCodeCoverage]
    protected GPFormatNamesOrAsterisk(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected GPFormatNamesOrAsterisk(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
    }

    /// <summary>
    /// Forwards with isError set to true, for error nodes that carry only a location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected GPFormatNamesOrAsterisk(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected GPFormatNamesOrAsterisk(Zenletia.Common.AST.PlainAtom node) : base(node) {
    }

    public const string NodeName = "FormatNamesOrAsterisk";

}

}
