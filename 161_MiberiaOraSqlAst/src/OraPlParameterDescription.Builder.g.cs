using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using static Zenletia.Common.AST.BaseBuilder;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraPlParameterDescription
    {
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<OraPlParameterDescription>
        {
            private bool? @in;
            private bool? @out;
            private bool? nocopy;
            private Member<SqlTypeAttribute> dataType;
            private Member<OraPlDefaultExprAssign> defaultExpression;

            public Builder(OraPlParameterDescription origin = default) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.In.HasValue)
                    {
                        this.@in = origin.In.HasValue;
                    }
                    if (origin.Out.HasValue)
                    {
                        this.@out = origin.Out.HasValue;
                    }
                    if (origin.Nocopy.HasValue)
                    {
                        this.nocopy = origin.Nocopy.HasValue;
                    }
                    this.dataType.Value = origin.DataType;
                    if (origin.DefaultExpression.HasValue)
                    {
                        this.defaultExpression.Value = origin.DefaultExpression.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.PlParameterDescription;
                }
            }

            public bool? In
            {
                get
                {
                    return this.@in;
                }
                set
                {
                    this.@in = value;
                    SetModified();
                }
            }

            public bool? Out
            {
                get
                {
                    return this.@out;
                }
                set
                {
                    this.@out = value;
                    SetModified();
                }
            }

            public bool? Nocopy
            {
                get
                {
                    return this.nocopy;
                }
                set
                {
                    this.nocopy = value;
                    SetModified();
                }
            }

            public SqlTypeAttribute DataType
            {
                get
                {
                    return dataType.Value;
                }
                set
                {
                    dataType.SetValue(value ?? throw new ArgumentNullException("value", "DataType value can't be null."), this);
                }
            }
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTypeAttribute where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder<SqlTypeAttribute, TNode, TBuilder>(factory, ref dataType);
            }
            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTypeAttribute
            {
                dataType.SetBuilder(builder, this);
            }
            public MemberProxy<SqlTypeAttribute> GetDataTypeSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, SqlTypeAttribute>(this, (Builder builder) => ref builder.dataType);
            }
            public OraPlDefaultExprAssign DefaultExpression
            {
                get
                {
                    return defaultExpression.Value;
                }
                set
                {
                    defaultExpression.SetValue(value, this);
                }
            }
            public TBuilder GetDefaultExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPlDefaultExprAssign where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return GetBuilder<OraPlDefaultExprAssign, TNode, TBuilder>(factory, ref defaultExpression);
            }
            public void SetDefaultExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlDefaultExprAssign
            {
                defaultExpression.SetBuilder(builder, this);
            }
            public MemberProxy<OraPlDefaultExprAssign> GetDefaultExpressionSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, OraPlDefaultExprAssign>(this, (Builder builder) => ref builder.defaultExpression);
            }
            protected override OraPlParameterDescription BuildImpl()
            {
                if (this.Origin != null)
                {
                    return Origin.Copy(@in, @out, nocopy, dataType.GetValue(),
                        Option.New(defaultExpression.Builder?.Build() ?? defaultExpression.Value)
                        , base.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.PlParameterDescription(dataType.GetValue(), @in, @out, nocopy, defaultExpression.Builder?.Build() ?? defaultExpression.Value, base.Comments);
                }
                catch (ArgumentNullException exn)
                {
                    throw GetMissingMemberException(exn);
                }
            }
        }
    }
}
