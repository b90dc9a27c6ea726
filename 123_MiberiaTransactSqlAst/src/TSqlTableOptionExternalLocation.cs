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
    public class TSqlTableOptionExternalLocation : TSqlTableOption
    {
        public readonly SqlKeyword Location;

        public readonly SqlOperator Equals;

        public readonly SqlExpr Value;

        public new const string NodeName = "TableOptionExternalLocation";

        private static NodeFactory? factory;

        private const long uniqueKey = 639276723842133725L;

        [ExcludeFromCodeCoverage]
        internal TSqlTableOptionExternalLocation(SqlKeyword location, SqlOperator equals, SqlExpr value) : this((MemberValidation(location, equals, value)) ? location : null, equals, value, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword location, SqlOperator equals, SqlExpr value)
        {
            string? parameterName = ((location == null) ? "Location" : ((equals == null) ? "Equals" : ((value == null) ? "Value" : null)));
            if (parameterName != null)
            {
                throw new System.ArgumentNullException(parameterName, "TSqlTableOptionExternalLocation must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlTableOptionExternalLocation(SqlKeyword location, SqlOperator equals, SqlExpr value, int __filler) : base(0)
        {
            Location = location;
            Equals = equals;
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlTableOptionExternalLocation(SqlKeyword location, SqlOperator equals, SqlExpr value, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(location, equals, value)) ? location : null, equals, value)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlTableOptionExternalLocation(ref LocationInfo locationInfo, SqlKeyword location, SqlOperator equals, SqlExpr value) : base(ref locationInfo, isError: false)
        {
            Location = location;
            Equals = equals;
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlTableOptionExternalLocation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlTableOptionExternalLocation(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlTableOptionExternalLocation(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlTableOptionExternalLocation(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.TableOptionExternalLocation;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch
            {
                0 => slot.Fill(Location),
                1 => slot.Fill(Equals),
                2 => slot.Fill(Value),
                _ => throw new System.ArgumentException("Index out of bounds"),
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlTableOptionExternalLocation, Builder> Factory => factory ??= new NodeFactory();

        [ExcludeFromCodeCoverage]
        public TSqlTableOptionExternalLocation Copy(SqlExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlTableOptionExternalLocation result = TSqlEmit.Instance.CreateTableOptionExternalLocation(Location, Equals, value ?? Value);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateTableOptionExternalLocation(ctx.Apply(Location), ctx.Apply(Equals), ctx.Apply(Value));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlTableOptionExternalLocation>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TSqlTableOptionExternalLocation node, SerializerContext ctx)
            {
                ctx.Write(node.Location);
                ctx.Write(node.Equals);
                ctx.Write(node.Value);
            }

            protected override TSqlTableOptionExternalLocation CreateObject(SerializerContext ctx)
            {
                return new TSqlTableOptionExternalLocation((SqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlTableOptionExternalLocation, Builder>
        {
            protected override TSqlTableOptionExternalLocation CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlTableOptionExternalLocation(ref location);
            }

            protected override TSqlTableOptionExternalLocation CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlTableOptionExternalLocation(text);
            }

            public override Builder CreateBuilder(TSqlTableOptionExternalLocation node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlTableOptionExternalLocation>
        {
            private Member<SqlExpr> value;

            public Builder(TSqlTableOptionExternalLocation origin = null) : base(origin)
            {
                if (origin != null)
                {
                    value.Value = origin.Value;
                }
            }

            public override int TypeId => TSqlConstants.TableOptionExternalLocation;

            public SqlExpr Value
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

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                value.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetValueSlot()
            {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.value);
            }

            protected override TSqlTableOptionExternalLocation BuildImpl()
            {
                if (base.Origin != null)
                {
                    return base.Origin.Copy(value.GetValue(), base.CopyTrackerToken);
                }

                try
                {
                    return TSqlEmit.Instance.TableOptionExternalLocation(value.GetValue(), base.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
