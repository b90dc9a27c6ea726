/*
 * Abstract base for trace-option nodes that declares no members of its own. It only forwards its
 * constructor forms to TdCompound: normal through the filler, error with a location, raw text, and
 * a node.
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
public abstract class TdFunctionTraceOption : TdCompound {
    public const string NodeName = "FunctionTraceOption";

    #region Constructors

    /// <summary>
    /// The __filler argument selects the normal, non-error form of the base constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdFunctionTraceOption(int __filler): 
        base(0) {
    }

    [ExcludeFromCodeCoverage]
    protected TdFunctionTraceOption(ref LocationInfo locationInfo, bool isError): 
        base(ref locationInfo, isError) { 
    }

    [ExcludeFromCodeCoverage]
    protected TdFunctionTraceOption(Sequence<PlainAtom> text): 
        base(text) {
    }

    /// <summary>
    /// Always marks the node as an error, because isError is fixed to true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TdFunctionTraceOption(ref LocationInfo locationInfo): 
        base(ref locationInfo, isError: true) {
    }

    [ExcludeFromCodeCoverage]
    protected TdFunctionTraceOption(PlainAtom node): 
        base(node) { 
    }

    #endregion Constructors

}
