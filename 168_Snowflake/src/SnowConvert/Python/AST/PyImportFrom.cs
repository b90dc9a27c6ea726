/*
 * Abstract base for Python 'from ... import ...' statements, holding the import targets that every
 * concrete form shares. Copying goes through the abstract CopyImportFrom, so callers can copy
 * through this base type while each subclass returns its own concrete node. The constructors only
 * store the targets, and the error forms leave them unset.
 */
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST {
  /// <summary>
  /// Lex: 'from' (('.' | '...')* dotted_name | ('.' | '...')+) 'import' ('*' | '(' import_as_names ')' | import_as_names);
  /// </summary>
  public abstract class PyImportFrom : PyImport {
    /// <summary>
    /// Auxiliary class used from AST.
    /// </summary>
    [Compound.Last]
    public readonly PyImportFromTargets ImportFromTargets;

    public const string NodeName = "ImportFrom";

    [ExcludeFromCodeCoverage]
    protected abstract PyImportFrom CopyImportFrom(PyImportFromTargets importFromTargets, ICopyTrackerTokenSource trackerTokenSource);
    [ExcludeFromCodeCoverage]
    protected PyImportFrom(PyImportFromTargets importFromTargets, int __filler) : base(0) {
      this.ImportFromTargets = importFromTargets;
    }
    [ExcludeFromCodeCoverage]
    protected PyImportFrom(ref LocationInfo locationInfo, PyImportFromTargets importFromTargets) : base(ref locationInfo, false) {
      this.ImportFromTargets = importFromTargets;
    }
    [ExcludeFromCodeCoverage]
    protected PyImportFrom(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected PyImportFrom(Sequence<PlainAtom> text) : base(text) { }
    [ExcludeFromCodeCoverage]
    protected PyImportFrom(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
    [ExcludeFromCodeCoverage]
    protected PyImportFrom(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    /// <summary>
    /// Construct a <see cref="PyImportFrom"/>.
    /// </summary>
    /// <returns>A new <see cref="PyImportFrom"/> instance.</returns>
    public PyImportFrom Copy(PyImportFromTargets importFromTargets = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      // Whether the copy is tracked with trackerTokenSource is left to the subclass's
      // CopyImportFrom.
      return CopyImportFrom(importFromTargets, trackerTokenSource);
    }
  }
}
