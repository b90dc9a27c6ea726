/*
 * Tags each of the two export node kinds with a format kind and a short native format name, both
 * fixed per class.
 */
namespace Miberia.T12Data.Script.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    public partial class TdsExportDif
    {
        /// <summary>
        /// A DIF export reports itself as structured output.
        /// </summary>
        public override ScriptIoFormatKind Format => ScriptIoFormatKind.Structured;
        public override String FormatNative => "dif";
    }

    public partial class TdsExportData
    {
        /// <summary>
        /// A data export reports itself as binary, unlike DIF.
        /// </summary>
        public override ScriptIoFormatKind Format => ScriptIoFormatKind.Binary;
        public override String FormatNative => "data";
    }
}
