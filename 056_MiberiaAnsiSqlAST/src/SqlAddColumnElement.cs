/*
 * Abstract base for add-column element nodes in the SQL syntax tree. It adds only a node-name
 * constant and passes each constructor form unchanged to SqlCompound: a filler int (always sent on
 * as 0), a location with an error flag, a sequence of text atoms, a location alone (sent with
 * error flag true), or one atom.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
 using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
  /// <summary>Declares an standard slot of type SqlAddColumnElement (ddl).</summary>
  public abstract class SqlAddColumnElement : SqlCompound
  {
    public const string NodeName = "AddColumnElement";

    [ExcludeFromCodeCoverage]
    protected SqlAddColumnElement(int __filler) : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlAddColumnElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlAddColumnElement(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlAddColumnElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SqlAddColumnElement(PlainAtom node) : base(node)
    {
    }
  }
 }
