using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST {
/// <summary>
/// Common base for ALTER TABLE actions; it declares no members, only constructors for valid, error
/// and raw-text nodes that subclasses chain to.
/// </summary>
public abstract class SqlAlterTableAction : SqlCompound, ISqlAlterStatementAction {
    public const string NodeName = "AlterTableAction";

 #region Constructors
    /// <summary>
    /// Constructs a new instance of <see cref="SqlAlterTableAction"/>.
    /// </summary>
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected SqlAlterTableAction(int __filler) : base(0) {
   }

   /// <summary>
   /// Constructs a new instance of <see cref="SqlAlterTableAction"/>.
   /// </summary>
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected SqlAlterTableAction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
   }


   /// <summary>
   /// Constructs a new instance of <see cref="SqlAlterTableAction"/>.
   /// </summary>
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected SqlAlterTableAction(Sequence<PlainAtom> text) : base(text) {
   }

   /// <summary>
   /// Constructs a new instance of <see cref="SqlAlterTableAction"/>.
   /// </summary> 
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected SqlAlterTableAction(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
   }

   /// <summary>
   /// Constructs a new instance of <see cref="SqlAlterTableAction"/>.
   /// </summary>
   [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
   protected SqlAlterTableAction(PlainAtom node) : base(node) {
   }


#endregion

    }
}
