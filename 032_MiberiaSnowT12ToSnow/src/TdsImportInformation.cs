using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using System.Linq;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;

namespace Miberia.Snow.T12ToSnow
{
    public record TdsCopyIntoInfo(
        TdsImportInformation ImportInfo,
        Sequence<SqlFromElement, SqlComma> SourceFromElements,
        string Delimiter,
        string FromLiteral,
        TdsPathInformation PathInfo,
        TdsMLDmlLabel DmlLabel,
        SqlWhereClause.Builder WhereClauseBuilder);
    /// <summary>
    /// Class that represents a Layout definition plus all the Dml Labels referenced by an Import
    /// </summary>
    public sealed class TdsImportInformation
    {

        /// <summary>
        /// Reason displayed when a table type layout is being used. Table type
        /// layouts are not yet translated.
        /// </summary>
        private const string TableTypeLayoutReason = "TABLE TYPE LAYOUT IS PENDING TRANSLATION";
        /// <summary>
        /// Reason displayed when an InMod was utilized. INMOD option is not
        /// being translated
        /// </summary>
        private const string InmodReason = "INMOD OPTION IS PENDING TRANSLATION";
        /// <summary>
        /// Reason displayed when an AxsMod was utilized. AXSMOD option is not
        /// being translated
        /// </summary>
        private const string AxsmodReason = "AXSMOD OPTION IS PENDING TRANSLATION";
        /// <summary>
        /// Reason displayed when the layout definition could not be found.
        /// Without this, an import cannot be translated.
        /// </summary>
        private const string LayoutNotPresent = "LAYOUT DEFINITION WAS NOT FOUND IN THE SCRIPT";
        /// <summary>
        /// Reason displayed when the DML labels could not be found.
        /// Without this, an import cannot be translated.
        /// </summary>
        private const string DmlLabelNotPresent = "DML LABEL WAS NOT FOUND IN THE SCRIPT";
        /// <summary>
        /// Reason displayed when the DML statements are not supported. Without
        /// this, an import cannot be translated.
        /// </summary>
        private const string DmlStatementsNotSupported = "NON INSERT-VALUES DML STATEMENTS ARE PENDING TRANSLATION";


        /// <summary>
        /// Constructor for this class
        /// </summary>
        /// <param name="layout">The layout definition of the import</param>
        /// <param name="labels">The Dml labels referenced by the import</param>
        /// <param name="import">The import command</param>
        public TdsImportInformation(LayoutStatementInformation layout,
                                    IEnumerable<DmlLabelInformation<ISqlTopLevelStatement>> labels,
                                    TdsCommonImport import)
        {
            Layout = layout;
            // A null label list becomes empty, so DmlLabels.Any() and SelectMany below never see
            // null.
            DmlLabels = labels ?? Array.Empty<DmlLabelInformation<ISqlTopLevelStatement>>();
            Import = import;
        }

        /// <summary>
        /// The layout definition
        /// </summary>
        public LayoutStatementInformation Layout { get; }
        /// <summary>
        /// The Dml Labels
        /// </summary>
        public IEnumerable<DmlLabelInformation<ISqlTopLevelStatement>> DmlLabels { get; }
        /// <summary>
        /// Indicates if the translation could not be applied due to one or
        /// more elements found in the import. The <see cref="InvalidTranslationReason"/>
        /// property contains the reason.
        /// </summary>
        public bool TransformationCouldNotBeApplied => GetUnsupportedReasons().Count > 0;

        /// <summary>
        /// Indicates if the import has an InFileDelimiter.
        /// </summary>
        public bool HasDelimiter => Import.ImportFormat?.FormatSpecification.FormatSpecKeyword == Miberia.T12Data.Script.Ast.Keyword.Delimiter;

        /// <summary>
        /// The translated path of the INFILE source file.
        /// Null if the import has no INFILE clause.
        /// </summary>
        public TdsPathInformation ImportPath
        {
            get
            {
                // With no INFILE clause, Value is null and the conditional access yields null
                // instead of throwing.
                var rawPath = Import.InFileNode.Value?.InfileValue.FullOriginalPath;
                // An empty path counts as absent and is never passed to the translator.
                return string.IsNullOrEmpty(rawPath) ? null : TdsPathTranslator.Translate(rawPath);
            }
        }

        /// <summary>
        /// Gets the reason why the import could not be translated (if
        /// <see cref="TransformationCouldNotBeApplied"/> is true)
        /// </summary>
        public string InvalidTranslationReason => string.Join(", ", GetUnsupportedReasons());

        TdsCommonImport Import { get; }
        /// <summary>
        /// Build the list of reasons why this import cannot be translated.
        ///
        /// Missing layout / label are listed first, ahead of the
        /// format-specific reasons.
        /// </summary>
        private List<string> GetUnsupportedReasons()
        {
            var ret = new List<string>();

            // The table-layout reason can only be added when a layout exists. A missing layout
            // reports one reason, not two.
            if (Layout == null)
            {
                ret.Add(LayoutNotPresent);
            }
            else if (Layout.TableLayout != null)
            {
                ret.Add(TableTypeLayoutReason);
            }
            // Reasons are not exclusive. With no labels, the DML reason below is added as well,
            // because no insert statement can be found.
            if (!DmlLabels.Any())
            {
                ret.Add(DmlLabelNotPresent);
            }

            // INMOD/HOLD FREE
            if (Import.InModOrHoldFreeNode.HasValue)
            {
                ret.Add(InmodReason);
            }
            if (Import.InFileNode.HasValue && Import.InFileNode.Value.Axsmod.HasValue)
            {
                ret.Add(AxsmodReason);
            }

            // Format-specific reasons
            var formatKeyword = Import.ImportFormat?.FormatSpecification.FormatSpecKeyword;
            if (formatKeyword is Miberia.T12Data.Script.Ast.Keyword.Binary)
            {
                // The reason text uses the enum member's name in upper case, such as "BINARYFILE
                // FORMAT IS PENDING TRANSLATION".
                ret.Add($"{formatKeyword.ToString().ToUpperInvariant()} FORMAT IS PENDING TRANSLATION");
            }

            // DML statements
            if (!HasSupportedInsertStatement())
            {
                ret.Add(DmlStatementsNotSupported);
            }

            return ret;
        }

        private bool HasSupportedInsertStatement()
        {
            // True when at least one INSERT across all labels is not an INSERT INTO whose body is
            // a columns-select. Other statement kinds are ignored.
            return DmlLabels
                .SelectMany(label => label.Statements)
                .OfType<SqlInsertStatement>()
                .Any(insert => insert.Body is not SqlInsertIntoBody { InsertBody.Value: TdInsertColumnsSelect });
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        sealed class TdsImportInformationSerializer : SerializerDelegate<TdsImportInformation>
        {
            /// <summary>
            /// This key identifies the serializer for stored data. Changing it would leave data
            /// written earlier unreadable by this delegate.
            /// </summary>
            public override long Key => 639210262530000006L;

            protected override void Serialize(TdsImportInformation node, SerializerContext ctx)
            {
                // A presence flag comes before the layout so that a null layout can be written.
                // The field order here must match CreateObject exactly.
                ctx.Write(node.Layout != null);
                if (node.Layout != null)
                {
                    ctx.Write(node.Layout);
                }

                // The labels are enumerated once, so the count written matches the number of
                // labels that follow.
                var labels = node.DmlLabels.ToList();
                ctx.Write(labels.Count);
                foreach (var label in labels)
                {
                    ctx.Write(label);
                }

                ctx.Write(node.Import);
            }

            protected override TdsImportInformation CreateObject(SerializerContext ctx)
            {
                // The flag is read back as a boxed bool. The layout is read only when the flag is
                // true.
                LayoutStatementInformation layout = ctx.Read() is true
                    ? (LayoutStatementInformation)ctx.Read()
                    : null;

                // The count written during serialization says how many label reads follow, before
                // the import is read.
                var labelCount = (int)ctx.Read();
                var labels = new List<DmlLabelInformation<ISqlTopLevelStatement>>(labelCount);
                for (var i = 0; i < labelCount; i++)
                {
                    labels.Add((DmlLabelInformation<ISqlTopLevelStatement>)ctx.Read());
                }

                var import = (TdsCommonImport)ctx.Read();
                return new TdsImportInformation(layout, labels, import);
            }
        }
    }
}
