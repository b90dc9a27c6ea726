/*
 * Supplies the Teradata variant of the ANSI symbol table. It is exported through MEF under the
 * "Teradata" contract name and plugs in Teradata type analysis, type solving, mappings, scope
 * loading and the Teradata symbol resolver. TdTypeAnalyzer turns Teradata data-type nodes for
 * JSON, LONG, PERIOD, ST_Geometry and XML into symbol types and passes all other nodes to the ANSI
 * analyzer. Length and inline length travel together in a SqlSymbolTypeSize, and
 * TdInlineLengthSymbolType reads the inline length back from that size's scale when printing.
 */
using System;
using System.ComponentModel.Composition;
using Miberia.Common.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Zenletia.Common.Store;
using System.ComponentModel.Design;
using Miberia.T12Data.SymbolTable.BuiltInSymbols;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.IO;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Microsoft.Extensions.Logging;

namespace Miberia.T12Data.SymbolTable
{
    [Export("Teradata", typeof(ISqlSymbolTable))]
    public class TdSymbolTable : AnsiSymbolTable
    {
        [ImportingConstructor]
        public TdSymbolTable(
            Repository repository, 
            TdBuiltInSymbolFactory factory, 
            TdUserProvidedSymbolFactory userProvidedLoader
        ) 
            : base(repository, factory, userProvidedLoader)
        {

        }
        public override string Language
        {
            get { return "Teradata"; }
        }
        protected override SqlTypeAnalyzer TypeAnalyzer => TdTypeAnalyzer.Instance;
        protected override AnsiTypeSolver TypeSolver => TdTypeSolver.Instance;

        /// <summary>
        /// A new mappings object is created on every access.
        /// </summary>
        protected override ILanguageMappings Mappings => new TdMappings();

        /// <summary>
        /// The loader and the resolver are handed this table's repository, root scope and key
        /// factory, so both work against the same root scope.
        /// </summary>
        public override IScopeLoader CreateScopeLoader()
        {
            return new TdScopeLoader(
                Repository,
                RootScope,
                KeyFactory
            );
        }

        public override ISymbolResolver CreateSymbolResolver()
        {
            return new TdSymbolResolver(RootScope, Repository, KeyFactory, logger);
        }

    }

    public class TdTypeAnalyzer : SqlTypeAnalyzer
    {
        private static TdTypeAnalyzer instance;

        private TdTypeAnalyzer() { }
        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static TdTypeAnalyzer Instance => instance ?? (instance = new TdTypeAnalyzer());

        /// <summary>
        /// LONG and PERIOD wrap the type analyzed recursively from their inner node, so a PERIOD
        /// over DATE becomes a period type around the DATE symbol type.
        /// </summary>
        protected override SqlSymbolType CreateType(SqlDataType node)
        {
            switch (node)
            {
                case TdJsonType jsonType:
                    return CreateJsonType(jsonType);

                case TdLongDataType longDataType:
                    return CreateLongType(longDataType.DataType);

                case TdPeriodType periodType:
                    return CreatePeriodType(periodType.DateTime);

                case TdSTGeometry stGeometry:
                    return CreateSTGeometryType(stGeometry);

                case TdXmlType xmlType:
                    return CreateXmlType(xmlType);

                default:
                    return base.CreateType(node);
            }
        }

        /// <summary>
        /// A missing length or inline length becomes -1. The character set or storage clause is
        /// pretty-printed with spaced options into a string that stays empty when the clause is
        /// absent.
        /// </summary>
        private TdJsonSymbolType CreateJsonType(TdJsonType node)
        {
            var length = ((ITypeSize)node.Length.Value)?.Precision ?? -1;
            var inlineLength = node.InLineLength.Value?.GetLength() ?? -1;

            var characterSetStringWriter = new StringWriter();
            
            if (node.CharacterSetOrStorage.HasValue)
            {
                node.Services.PrettyPrinter.Print(
                    node.CharacterSetOrStorage.Value,
                    characterSetStringWriter,
                    PrettyPrinterOptions.Spaced(),
                    null,
                    default(AstLocatorToken)
                );
            }

            // The inline length goes in the size's second slot, which TdInlineLengthSymbolType
            // reads as the scale.
            return new TdJsonSymbolType(characterSetStringWriter.ToString(), new SqlSymbolTypeSize(length, inlineLength));
        }

        private TdLongSymbolType CreateLongType(SqlDataType node)
        {
            var symbolType = CreateType(node);

            return new TdLongSymbolType(symbolType);
        }

        private TdPeriodSymbolType CreatePeriodType(SqlDateTimeType node)
        {
            var symbolType = CreateType(node);

            return new TdPeriodSymbolType(symbolType);
        }

        /// <summary>
        /// Uses the same -1 defaults as JSON but carries no character set text.
        /// </summary>
        private TdStGeometrySymbolType CreateSTGeometryType(TdSTGeometry node)
        {
            var length = ((ITypeSize)node.GeometryLength.Value)?.Precision ?? -1;
            var inlineLength = node.InLineLength.Value?.GetLength() ?? -1;

            return new TdStGeometrySymbolType(
                new SqlSymbolTypeSize(length, inlineLength)
            );
        }

        private TdXmlSymbolType CreateXmlType(TdXmlType node)
        {
            var length = ((ITypeSize)node.Length.Value)?.Precision ?? -1;
            var inlineLength = node.InLineLength.Value?.GetLength() ?? -1;

            return new TdXmlSymbolType(
                new SqlSymbolTypeSize(length, inlineLength)
            );
        }
    }

    public class TdInlineLengthSymbolType : SqlSymbolType
    {
        #region Constants

        private const string ExpectedInlineLengthFormat = "{0} INLINE LENGTH {1}";

        #endregion

        #region Constructors

        /// <summary>
        /// The type's string form becomes the type name.
        /// </summary>
        public TdInlineLengthSymbolType(TdType type, SqlSymbolTypeSize size) 
            : base((SqlType)type, type.ToString(), size) { }

        protected TdInlineLengthSymbolType() { }

        #endregion

        #region Properties

        /// <summary>
        /// The inline length is stored as the size's scale, so a size with a scale counts as having
        /// an inline length.
        /// </summary>
        public bool HasInlineLength
            => base.Size.HasScale;

        #endregion

        /// <summary>
        /// Example: with scale 64 the result is the base text followed by " INLINE LENGTH 64";
        /// without a scale it is the base text alone.
        /// </summary>
        public override string ToString()
        {
            if (!HasInlineLength)
                return base.ToString();

            return string.Format(ExpectedInlineLengthFormat, base.ToString(), base.Size.Scale);
        }
    }
}
