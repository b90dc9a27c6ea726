using System;
using System.CodeDom.Compiler;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;namespace Miberia.Transact.Sql.Ast
{
    [GeneratedCode( "Node", "1.0.0.0" )]
    public class TSqlTableOptionFileFormat : TSqlTableOption
    {
        public readonly TSqlKeyword File_Format;

        public readonly Miberia.AnsiSql.AST.SqlOperator Equals;

        public readonly Miberia.AnsiSql.AST.SqlName Value;

        public new const string NodeName = "TableOptionFileFormat";

        private static NodeFactory? factory;

        private const long uniqueKey = 639276723842134915L;

        [ExcludeFromCodeCoverage]
        internal TSqlTableOptionFileFormat(TSqlKeyword file_Format, Miberia.AnsiSql.AST.SqlOperator equals, Miberia.AnsiSql.AST.SqlName value) : this((MemberValidation(file_Format, equals, value)) ? file_Format : null, equals, value, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword file_Format, Miberia.AnsiSql.AST.SqlOperator equals, Miberia.AnsiSql.AST.SqlName value)
        {
            string? parameterName = ((file_Format == null) ? "File_Format" : ((equals == null) ? "Equals" : ((value == null) ? "Value" : null)));
            if (parameterName != null)
            {
                throw new System.ArgumentNullException(parameterName, "TSqlTableOptionFileFormat must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlTableOptionFileFormat(TSqlKeyword file_Format, Miberia.AnsiSql.AST.SqlOperator equals, Miberia.AnsiSql.AST.SqlName value, int __filler) : base(0)
        {
            File_Format = file_Format;
            Equals = equals;
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlTableOptionFileFormat(TSqlKeyword file_Format, Miberia.AnsiSql.AST.SqlOperator equals, Miberia.AnsiSql.AST.SqlName value, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(file_Format, equals, value)) ? file_Format : null, equals, value)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlTableOptionFileFormat(ref LocationInfo locationInfo, TSqlKeyword file_Format, Miberia.AnsiSql.AST.SqlOperator equals, Miberia.AnsiSql.AST.SqlName value) : base(ref locationInfo, isError: false)
        {
            File_Format = file_Format;
            Equals = equals;
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlTableOptionFileFormat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlTableOptionFileFormat(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlTableOptionFileFormat(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlTableOptionFileFormat(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.TableOptionFileFormat;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch
            {
                0 => slot.Fill(File_Format),
                1 => slot.Fill(Equals),
                2 => slot.Fill(Value),
                _ => throw new System.ArgumentException("Index out of bounds"),
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlTableOptionFileFormat, Builder> Factory => factory ??= new NodeFactory();

        [ExcludeFromCodeCoverage]
        public TSqlTableOptionFileFormat Copy(Miberia.AnsiSql.AST.SqlName value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlTableOptionFileFormat result = TSqlEmit.Instance.CreateTableOptionFileFormat(File_Format, Equals, value ?? Value);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateTableOptionFileFormat(ctx.Apply(File_Format), ctx.Apply(Equals), ctx.Apply(Value));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlTableOptionFileFormat>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TSqlTableOptionFileFormat node, SerializerContext ctx)
            {
                ctx.Write(node.File_Format);
                ctx.Write(node.Equals);
                ctx.Write(node.Value);
            }

            protected override TSqlTableOptionFileFormat CreateObject(SerializerContext ctx)
            {
                return new TSqlTableOptionFileFormat((TSqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlOperator)ctx.Read(), (Miberia.AnsiSql.AST.SqlName)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlTableOptionFileFormat, Builder>
        {
            protected override TSqlTableOptionFileFormat CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlTableOptionFileFormat(ref location);
            }

            protected override TSqlTableOptionFileFormat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlTableOptionFileFormat(text);
            }

            public override Builder CreateBuilder(TSqlTableOptionFileFormat node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlTableOptionFileFormat>
        {
            private Member<Miberia.AnsiSql.AST.SqlName> value;

            public Builder(TSqlTableOptionFileFormat origin = null) : base(origin)
            {
                if (origin != null)
                {
                    value.Value = origin.Value;
                }
            }

            public override int TypeId => TSqlConstants.TableOptionFileFormat;

            public Miberia.AnsiSql.AST.SqlName Value
            {
                get
                {
                    return value.Value;
                }

                set
                {
                    this.value.SetValue(value ?? throw new System.ArgumentNullException("value", "Value value can't be null."), this);
                }
            }

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
            {
                value.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetValueSlot()
            {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.value);
            }

            protected override TSqlTableOptionFileFormat BuildImpl()
            {
                if (base.Origin != null)
                {
                    return base.Origin.Copy(value.GetValue(), base.CopyTrackerToken);
                }

                try
                {
                    return TSqlEmit.Instance.TableOptionFileFormat(value.GetValue(), base.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
