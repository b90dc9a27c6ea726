/*
 * Supplies the serializer for MLLogOff nodes, exported as an ISerializerDelegate for MEF
 * discovery. It writes the single child. On reading, it casts the next object to TdsCommonLogOff
 * and passes it to the filler constructor, which skips the null validation.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{
    [Category("Multi Load")]
    [GrammarElement("LOGOFF")]
    public partial class TdsMLLogOff : TdsStat, IMLoadAst, ITdsScriptTopLevelStatement, ITdsRemovableScriptStat
    {
      [Export(typeof(ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<TdsMLLogOff>
      {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(TdsMLLogOff node, SerializerContext ctx)
        {
          ctx.Write(node.LogOff);
        }
        protected override TdsMLLogOff CreateObject(SerializerContext ctx)
        {
          return new TdsMLLogOff((TdsCommonLogOff)ctx.Read(), 0);
        }
      }
    }
}
