/*
 * Carries everything needed to emit one BTEQ export and stores it through a serializer delegate.
 * Serialize writes the thirteen record fields in a fixed order, and CreateObject reads them back
 * in that same order to build the complete record in one step. Deserialize therefore has nothing
 * left to fill in.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;

namespace Miberia.Snow.T12ToSnow;

public sealed record BteqExportInfo(
    TdsExportFile Export,
    TdsStatementSColon ExportWrapper,
    TdsStatementSColon BoundSelectWrapper,
    ISqlSelect BoundSelect,
    BteqExportFormatKind FormatKind,
    TdsPathInformation PathInfo,
    string SnowflakeFileName,
    string FieldDelimiter,
    bool EmitHeader,
    int? LimitRowCount,
    bool DefaultedToReport,
    IReadOnlyList<int> OmittedColumns,
    string NullString)
{
    /// <summary>
    /// The Export attribute makes this delegate discoverable through MEF as an ISerializerDelegate,
    /// so nothing registers it by hand.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private sealed class BteqExportInfoSerializer : SerializerDelegate<BteqExportInfo>
    {
        public override long Key => 639210262530000012L;

        /// <summary>
        /// Each read must match the position of the corresponding write in Serialize. Inserting,
        /// removing or reordering a field on one side only shifts every later read onto the wrong
        /// value, and the casts would then fail.
        /// </summary>
        protected override BteqExportInfo CreateObject(SerializerContext ctx)
        {
            var export = (TdsExportFile)ctx.Read();
            var exportWrapper = (TdsStatementSColon)ctx.Read();
            var boundSelectWrapper = (TdsStatementSColon)ctx.Read();
            var boundSelect = (ISqlSelect)ctx.Read();
            // FormatKind travels as a packed unsigned integer and is recovered by casting through
            // int back to the enum.
            var formatKind = (BteqExportFormatKind)(int)ctx.ReadPacked();
            var pathInfo = (TdsPathInformation)ctx.Read();
            var snowflakeFileName = (string)ctx.Read();
            var fieldDelimiter = (string)ctx.Read();
            var emitHeader = (bool)ctx.Read();
            var limitRowCount = (int?)ctx.Read();
            var defaultedToReport = (bool)ctx.Read();
            // Serialize converts OmittedColumns with ToList before writing, so a List<int> comes
            // back here and satisfies the IReadOnlyList<int> parameter.
            var omittedColumns = (System.Collections.Generic.List<int>)ctx.Read();
            var nullString = (string)ctx.Read();
            return new BteqExportInfo(
                export,
                exportWrapper,
                boundSelectWrapper,
                boundSelect,
                formatKind,
                pathInfo,
                snowflakeFileName,
                fieldDelimiter,
                emitHeader,
                limitRowCount,
                defaultedToReport,
                omittedColumns,
                nullString);
        }

        protected override void Serialize(BteqExportInfo node, SerializerContext ctx)
        {
            ctx.Write(node.Export);
            ctx.Write(node.ExportWrapper);
            ctx.Write(node.BoundSelectWrapper);
            ctx.Write(node.BoundSelect);
            // The enum is widened to uint for WritePacked, which pairs with ReadPacked on the
            // reading side.
            ctx.WritePacked((uint)node.FormatKind);
            ctx.Write(node.PathInfo);
            ctx.Write(node.SnowflakeFileName);
            ctx.Write(node.FieldDelimiter);
            ctx.Write(node.EmitHeader);
            ctx.Write(node.LimitRowCount);
            ctx.Write(node.DefaultedToReport);
            ctx.Write(node.OmittedColumns.ToList());
            ctx.Write(node.NullString);
        }

        protected override void Deserialize(BteqExportInfo node, SerializerContext ctx)
        {
            // Immutable — all data is set in CreateObject.
        }
    }
}
