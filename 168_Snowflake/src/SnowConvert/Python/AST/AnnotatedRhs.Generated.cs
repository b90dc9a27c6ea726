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
  /// Abstract base for the right-hand side of an annotated assignment. Its constructors only pass
  /// values to the compound base, either for normal nodes or for error nodes built from a location
  /// or raw text.
  /// </summary>
  public abstract class PyAnnotatedRhs: PyCompound
  {
    /// <summary/>
    public const string NodeName = "AnnotatedRhs";
    /// <summary>
    /// Auxiliary constructor to set constant members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyAnnotatedRhs(int __filler)
        : base(0)
    {
    }

    /// <summary>
    /// Auxiliary constructor for error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyAnnotatedRhs(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Auxiliary constructor for error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyAnnotatedRhs(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Auxiliary constructor for error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyAnnotatedRhs(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    /// <summary>
    /// Auxiliary constructor for error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyAnnotatedRhs(PlainAtom node)
        : base(node)
    {
    }
  }
}
