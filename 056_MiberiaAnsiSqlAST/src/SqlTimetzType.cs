/*
 * Adds the node name constant and returns the wrapped value of the Precision option as this type's
 * size.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST {
  public partial class SqlTimetzType : SqlDateTime {

        public const string NodeName = "TimetzType";

        public override SqlDataTypeSize GetSize()
        {
            return this.Precision.Value;
        }

  }
}
