/*
 * Abstract base for routine-body nodes, with no children of its own. It forwards each constructor
 * form to SqlCompound and implements ISqlTriggerClause. Any subclass can therefore be used where a
 * trigger clause is expected.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlRoutineBody : SqlCompound, ISqlTriggerClause, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable
    {
      public new const string NodeName = "RoutineBody";

      [ExcludeFromCodeCoverage]
      protected SqlRoutineBody(int __filler)
        : base(0)
      {
      }

      [ExcludeFromCodeCoverage]
      protected SqlRoutineBody(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
      {
      }

      [ExcludeFromCodeCoverage]
      protected SqlRoutineBody(Sequence<PlainAtom> text)
        : base(text)
      {
      }

      /// <summary>
      /// This location-only form always marks the node as an error, unlike the two-argument form
      /// that takes the flag.
      /// </summary>
      [ExcludeFromCodeCoverage]
      protected SqlRoutineBody(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
      {
      }

      [ExcludeFromCodeCoverage]
      protected SqlRoutineBody(PlainAtom node)
        : base(node)
      {
      }
    }
}
