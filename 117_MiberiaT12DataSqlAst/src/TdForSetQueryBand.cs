/*
 * Abstract base for query-band nodes that begin with a FOR keyword. It stores For for its
 * subclasses and sends the public Copy to each subclass's CopyForSetQueryBand, so callers holding
 * the base type still get a copy of the concrete type.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using AmbiguousError = System.Object;
using FactoryError = System.Object;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast;
public abstract class TdForSetQueryBand : TdCompound {
    /// <summary>
    /// Set only by the two non-error constructors; the error and raw-text constructors leave it at
    /// its default.
    /// </summary>
    public readonly SqlKeyword For;

    public const string NodeName = "ForSetQueryBand";

    #region CopyNodes

    [ExcludeFromCodeCoverage]
    protected abstract TdForSetQueryBand CopyForSetQueryBand(ICopyTrackerTokenSource? trackerTokenSource);

    /// <summary>
    /// Returns the subclass copy, typed as the base class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdForSetQueryBand Copy(ICopyTrackerTokenSource? trackerTokenSource = null) {
        return this.CopyForSetQueryBand(trackerTokenSource: trackerTokenSource);
    }

    #endregion CopyNodes

    #region Constructors

    /// <summary>
    /// Performs no null check itself; the internal constructors of the subclasses validate before
    /// chaining here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdForSetQueryBand(SqlKeyword @for, int __filler): 
        base(0) {
        this.For = @for;
    }

    [ExcludeFromCodeCoverage]
    protected TdForSetQueryBand(ref LocationInfo locationInfo, SqlKeyword @for): 
        base(ref locationInfo, false) {
        this.For = @for;
    }

    [ExcludeFromCodeCoverage]
    protected TdForSetQueryBand(ref LocationInfo locationInfo, bool isError): 
        base(ref locationInfo, isError) { 
    }

    [ExcludeFromCodeCoverage]
    protected TdForSetQueryBand(Sequence<PlainAtom> text): 
        base(text) {
    }

    [ExcludeFromCodeCoverage]
    protected TdForSetQueryBand(ref LocationInfo locationInfo): 
        base(ref locationInfo, isError: true) {
    }

    [ExcludeFromCodeCoverage]
    protected TdForSetQueryBand(PlainAtom node): 
        base(node) { 
    }

    #endregion Constructors

}
