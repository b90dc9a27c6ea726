#pragma warning disable

using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using os = System;
using ot = System.Text;
using oct = System.Collections.Generic;
using oio = System.IO;
using oc = System.Collections;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert;

namespace Snowflake.SnowConvert.Python.AST
{
  /// <summary>
  /// Abstract base for starred slice items. Its constructors only pass values to the compound base,
  /// either for normal nodes or for error nodes built from a location or raw text.
  /// </summary>
  public abstract class PySliceStarredExpr: PyCompound
  {
    /// <summary/>
    public const string NodeName = "SliceStarredExpr";
    /// <summary>
    /// Auxiliary constructor to set constant members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PySliceStarredExpr(int __filler)
        : base(0)
    {
    }

    /// <summary>
    /// Auxiliary constructor for error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PySliceStarredExpr(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Auxiliary constructor for error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PySliceStarredExpr(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Auxiliary constructor for error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PySliceStarredExpr(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    /// <summary>
    /// Auxiliary constructor for error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PySliceStarredExpr(PlainAtom node)
        : base(node)
    {
    }
  }
}
