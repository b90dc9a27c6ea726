using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST;

/// <summary>
/// Indicates the body of a declare statement, containing the declarations.
/// </summary>
public abstract class SqlDeclareStatementBody : SqlCompound
{
    /// <summary>
    /// The name of this node.
    /// </summary>
    public const string NodeName = "DeclareStatementBody";

    /// <summary>
    /// Gets the declaration items contained in this body.
    /// </summary>
    public abstract IEnumerable<ISqlDeclarationItem> GetDeclarationItems();

    /// <summary>
    /// Used by deserializing subclasses; the int parameter only separates this overload from the
    /// others.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlDeclareStatementBody(int __filler) : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlDeclareStatementBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// These two constructors serve error nodes built from raw text or from a location, and they
    /// set no declarations.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlDeclareStatementBody(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlDeclareStatementBody(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlDeclareStatementBody(PlainAtom node) : base(node)
    {
    }
}
