/*
 * Supplies the serializer for MLLogOn nodes, exported as an ISerializerDelegate for MEF discovery.
 * It writes the single child. On reading, it casts the next object to TdsCommonLogOn and passes it
 * to the filler constructor, which skips validation.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{
    public partial class TdsMLLogOn : TdsStat, IMLoadAst, ITdsScriptTopLevelStatement, ITdsRemovableScriptStat
    {
      [Export(typeof(ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<TdsMLLogOn>
      {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(TdsMLLogOn node, SerializerContext ctx)
        {
          ctx.Write(node.LogOn);
        }
        protected override TdsMLLogOn CreateObject(SerializerContext ctx)
        {
          return new TdsMLLogOn((TdsCommonLogOn)ctx.Read(), 0);
        }
      }
    }
}
