/*
 * Adds the node name constant and a text form. That text is the Time and Zone keyword texts joined
 * by a space, or the base text when Time is unset.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST {
  public partial class SqlTimeZone : SqlTimeZoneOption {
        public const string NodeName = "TimeZone";
      public override string ToString()
      {
          return this.Time is null ? base.ToString() : $"{this.Time.Text} {this.Zone.Text}";
      }

  }
}
