using System;
using System.Collections.Immutable;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
namespace Miberia.SnowFlake.Sql.Ast {
    partial class SfComputedColumnDefinition : ISfAst {
        public readonly SqlName ColumnName;
        public readonly SqlDataType ColumnType;
        public readonly SqlKeyword Aas;
        public readonly SqlExpr ComputedColumnExpr;
        public readonly Sequence<ISqlColumnDefinitionOption> ColumnOption;
        public const string NodeName = "ComputedColumnDefinition";
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        private const long uniqueKey = 639276724022984533L;
        static SfComputedColumnDefinition() {
            InitToken = SfLanguageServices.InitToken;
        }
        [ExcludeFromCodeCoverage]
        internal SfComputedColumnDefinition(
                SqlName columnName,
                SqlDataType columnType,
                SqlKeyword aas,
                SqlExpr computedColumnExpr,
                Sequence<ISqlColumnDefinitionOption> columnOption) 
            : this(
                MemberValidation(
                    columnName,
                    columnType,
                    aas,
                    computedColumnExpr,
                    columnOption) ? columnName : null,
                    columnType,
                    aas,
                    computedColumnExpr,
                    columnOption,
                0) {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlName columnName,
            SqlDataType columnType,
            SqlKeyword aas,
            SqlExpr computedColumnExpr,
            Sequence<ISqlColumnDefinitionOption> columnOption) {
            String emptyMember = null;
            if (columnName == null)  {
                emptyMember = "ColumnName";
            } else if (columnType == null)  {
                emptyMember = "ColumnType";
            } else if (aas == null)  {
                emptyMember = "Aas";
            } else if (computedColumnExpr == null)  {
                emptyMember = "ComputedColumnExpr";
            } else if (columnOption == null)  {
                emptyMember = "ColumnOption";
            }
            if (emptyMember != null) {
                throw new ArgumentNullException(emptyMember, "SfComputedColumnDefinition must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected SfComputedColumnDefinition(
                SqlName columnName,
                SqlDataType columnType,
                SqlKeyword aas,
                SqlExpr computedColumnExpr,
                Sequence<ISqlColumnDefinitionOption> columnOption, int __filler) 
            : base(0) {
            _ = InitToken;
            ColumnName = columnName;
            ColumnType = columnType;
            Aas = aas;
            ComputedColumnExpr = computedColumnExpr;
            ColumnOption = columnOption;
        }
        [ExcludeFromCodeCoverage]
        internal SfComputedColumnDefinition(
                SqlName columnName,
                SqlDataType columnType,
                SqlKeyword aas,
                SqlExpr computedColumnExpr,
                Sequence<ISqlColumnDefinitionOption> columnOption,
                ref LocationInfo locationInfo) 
            : this(
                ref locationInfo,
                MemberValidation(
                    columnName,
                    columnType,
                    aas,
                    computedColumnExpr,
                    columnOption) ? columnName : null,
                    columnType,
                    aas,
                    computedColumnExpr,
                    columnOption) {
        }
        [ExcludeFromCodeCoverage]
        protected SfComputedColumnDefinition(ref LocationInfo locationInfo, 
                SqlName columnName,
                SqlDataType columnType,
                SqlKeyword aas,
                SqlExpr computedColumnExpr,
                Sequence<ISqlColumnDefinitionOption> columnOption) 
            : base(ref locationInfo, false) {
            _ = InitToken;
            ColumnName = columnName;
            ColumnType = columnType;
            Aas = aas;
            ComputedColumnExpr = computedColumnExpr;
            ColumnOption = columnOption;
        }
        [ExcludeFromCodeCoverage]
        protected SfComputedColumnDefinition(ref LocationInfo locationInfo, 
        bool isError) 
            : base(ref locationInfo, isError) {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal SfComputedColumnDefinition(Sequence<PlainAtom> text) 
            : base(text) {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal SfComputedColumnDefinition(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true) {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected SfComputedColumnDefinition(PlainAtom node) 
            : base(node) {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.ComputedColumnDefinition; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(ColumnName);
                case 1: return slot.Fill(ColumnType);
                case 2: return slot.Fill(Aas);
                case 3: return slot.Fill(ComputedColumnExpr);
                case 4:
                    return ColumnOption.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }
        [ExcludeFromCodeCoverage]
        public static Factory<SfComputedColumnDefinition, Builder> Factory { get { return factory ??= new NodeFactory(); } }
        [ExcludeFromCodeCoverage]
        public SfComputedColumnDefinition Copy(
                        SqlName? columnName = null,
                        SqlDataType? columnType = null,
                        SqlExpr? computedColumnExpr = null,
                        Sequence<ISqlColumnDefinitionOption>? columnOption = null,
                        ICopyTrackerTokenSource? trackerTokenSource = null) {
            var copy = SfEmit.Instance.CreateComputedColumnDefinition(columnName ?? ColumnName, columnType ?? ColumnType, Aas, computedColumnExpr ?? ComputedColumnExpr, columnOption ?? ColumnOption);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SfEmit.Instance.CreateComputedColumnDefinition(ctx.Apply(ColumnName), ctx.Apply(ColumnType), ctx.Apply(Aas), ctx.Apply(ComputedColumnExpr), ctx.Apply(ColumnOption));
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SfLanguageServices.Instance; } }
    }
}
