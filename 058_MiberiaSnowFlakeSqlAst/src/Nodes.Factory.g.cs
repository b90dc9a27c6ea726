using System;
using System.Collections.Immutable;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.SnowFlake.Sql.Ast {
    partial class SfComputedColumnDefinition {
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SfComputedColumnDefinition, Builder> {
            protected override SfComputedColumnDefinition CreateErrorNode(ref LocationInfo location) {
                return new SfComputedColumnDefinition(ref location);
            }
            protected override SfComputedColumnDefinition CreateErrorNode(Sequence<PlainAtom> text) {
                return new SfComputedColumnDefinition(text);
            }
            public override Builder CreateBuilder(SfComputedColumnDefinition node) {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : Zenletia.Common.AST.Compound.CompoundSerializer<SfComputedColumnDefinition> {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SfComputedColumnDefinition node, SerializerContext ctx) {
                ctx.Write(node.ColumnName);
                ctx.Write(node.ColumnType);
                ctx.Write(node.Aas);
                ctx.Write(node.ComputedColumnExpr);
                node.ColumnOption.Serialize(ctx);
            }
            protected override SfComputedColumnDefinition CreateObject(SerializerContext ctx) {
                return new SfComputedColumnDefinition(
                    (SqlName) ctx.Read()!,
                    (SqlDataType) ctx.Read()!,
                    (SqlKeyword) ctx.Read()!,
                    (SqlExpr) ctx.Read()!,
                    Sequence<ISqlColumnDefinitionOption>.Read(ctx),
                    0);
            }
        }
        
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfComputedColumnDefinition> {
            private BaseBuilder.Member<SqlName> columnName;
            private BaseBuilder.Member<SqlDataType> columnType;
            private BaseBuilder.Member<SqlExpr> computedColumnExpr;
            private Sequence<ISqlColumnDefinitionOption> columnOption;
            private SequenceBuilder<ISqlColumnDefinitionOption> columnOptionBuilder;
            public Builder(SfComputedColumnDefinition origin = null)
                : base(origin) {
                if (origin != null) {
                    this.columnName.Value = origin.ColumnName;
                    this.columnType.Value = origin.ColumnType;
                    this.computedColumnExpr.Value = origin.ComputedColumnExpr;
                    this.columnOption = origin.ColumnOption;
                }
            }
            public override int TypeId { get { return SfConstants.ComputedColumnDefinition; } }
            public SqlName ColumnName {
                get { return this.columnName.Value!; }
                set {
                    this.columnName.SetValue(
                        value ?? throw new ArgumentNullException("value", "ColumnName value can't be null."), this);
                }
            }
            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.columnName);
            }
            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
                this.columnName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName>GetColumnNameSlot() {
                return CreateMemberProxy(
                    this,   static builder => ref builder.columnName);
            }
            public SqlDataType ColumnType {
                get { return this.columnType.Value!; }
                set {
                    this.columnType.SetValue(
                        value ?? throw new ArgumentNullException("value", "ColumnType value can't be null."), this);
                }
            }
            public TBuilder GetColumnTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder: BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref this.columnType);
            }
            public void SetColumnTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType {
                this.columnType.SetBuilder(builder, this);
            }
            public MemberProxy<SqlDataType>GetColumnTypeSlot() {
                return CreateMemberProxy(
                    this,   static builder => ref builder.columnType);
            }
            public SqlExpr ComputedColumnExpr {
                get { return this.computedColumnExpr.Value!; }
                set {
                    this.computedColumnExpr.SetValue(
                        value ?? throw new ArgumentNullException("value", "ComputedColumnExpr value can't be null."), this);
                }
            }
            public TBuilder GetComputedColumnExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder: BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.computedColumnExpr);
            }
            public void SetComputedColumnExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr {
                this.computedColumnExpr.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr>GetComputedColumnExprSlot() {
                return CreateMemberProxy(
                    this,   static builder => ref builder.computedColumnExpr);
            }
            public SequenceBuilder<ISqlColumnDefinitionOption> ColumnOptionBuilder {
                get { return this.columnOptionBuilder ?? (this.columnOptionBuilder = CreateSequenceBuilder(this.columnOption)); }
            }
            public Sequence<ISqlColumnDefinitionOption> ColumnOption {
                get { return this.columnOption; }
                set {
                    this.columnOption = value;
                    SetModified();
                    this.columnOptionBuilder = null;
                }
            }
            protected override SfComputedColumnDefinition BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(
                        this.columnName.GetValue(), this.columnType.GetValue(), this.computedColumnExpr.GetValue(), this.columnOptionBuilder?.Build() ?? this.columnOption, CopyTrackerToken);
                }
                try {
                    return SfEmit.Instance.ComputedColumnDefinition(
                        this.columnName.GetValue(), this.columnType.GetValue(), this.computedColumnExpr.GetValue(), this.columnOptionBuilder?.Build() ?? this.columnOption, Comments);
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
