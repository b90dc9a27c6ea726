/*
 * Supplies the serializer for MLLogMech nodes, exported as an ISerializerDelegate so MEF
 * composition can find it. It writes the optional point first and the keyword second. On reading,
 * it takes them back in that same order and passes them to the filler constructor, so no null
 * check runs on deserialization.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{
    [GrammarElement("LOGMECH"), Category("Multi Load")]
    public partial class TdsMLLogMech : TdsStatWithPoint, IMLoadAst, ITdsScriptTopLevelStatement
    {
      [Export(typeof(ISerializerDelegate))]
      internal class Serializer : CompoundSerializer<TdsMLLogMech>
      {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(TdsMLLogMech node, SerializerContext ctx)
        {
          node.Point.Serialize(ctx);
          ctx.Write(node.Logmech);
        }
        protected override TdsMLLogMech CreateObject(SerializerContext ctx)
        {
          return new TdsMLLogMech(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), 0);
        }
      }
    }
}
