/*
 * Abstract base for Python import statements, either a plain import or a from-import, which adds
 * nothing beyond the shared constructor forms and a default for reporting bound names.
 */
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST {
  /// <summary>
  /// Import_stmt: Import_name | Import_from;
  /// </summary>
  public abstract class PyImport : PySmallStat {

    public const string NodeName = "Import";
    [ExcludeFromCodeCoverage]
    protected PyImport(int __filler) : base(0) {
    }
    [ExcludeFromCodeCoverage]
    protected PyImport(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected PyImport(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage]
    protected PyImport(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
    [ExcludeFromCodeCoverage]
    protected PyImport(PlainAtom node) : base(node) { }

    /// <summary>
    /// Returns a new empty array, so a subclass that does not override it reports no bound names.
    /// </summary>
    public virtual string[] GetAliasNames() { return new string[0]; }
  }
}
