#if !USE_MANUAL
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    public class SqlRegexFlag : SqlCompound
    {
        public readonly SqlKeyword Flag;

        public readonly SqlExpr OptionFlag;

        public const string NodeName = "RegexFlag";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlRegexFlag(SqlKeyword flag, SqlExpr optionFlag): this(MemberValidation(flag, optionFlag) ? flag : null, optionFlag, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword flag, SqlExpr optionFlag)
        {
            var emptyMember = (flag == null) ? "Flag" : 
                              (optionFlag == null) ? "OptionFlag" : 
                              default;
            if (emptyMember != default)
            {
                throw new System.ArgumentNullException(emptyMember, "SqlRegexFlag must not contain null members.");
            }
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlRegexFlag(SqlKeyword flag, SqlExpr optionFlag, System.Int32 __filler): base(0)
        {
            this.Flag = flag;
            this.OptionFlag = optionFlag;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlRegexFlag(SqlKeyword flag, SqlExpr optionFlag, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(flag, optionFlag) ? flag : null, optionFlag)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlRegexFlag(ref LocationInfo locationInfo, SqlKeyword flag, SqlExpr optionFlag): base(ref locationInfo, false)
        {
            this.Flag = flag;
            this.OptionFlag = optionFlag;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlRegexFlag(ref LocationInfo locationInfo, System.Boolean isError): base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlRegexFlag(Sequence<PlainAtom> text): base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlRegexFlag(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlRegexFlag(PlainAtom node): base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.RegexFlag;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Flag);
                case 1:
                    return slot.Fill(OptionFlag);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlRegexFlag, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlRegexFlag, Builder>
        {
            protected override SqlRegexFlag CreateErrorNode(ref LocationInfo location)
            {
                return new SqlRegexFlag(ref location);
            }

            protected override SqlRegexFlag CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlRegexFlag(text);
            }

            public override Builder CreateBuilder(SqlRegexFlag node)
            {
                return new Builder(node);
            }
        }

        [Export(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlRegexFlag>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            
            protected override void WriteChildren(SqlRegexFlag node, SerializerContext ctx)
            {
                ctx.Write(node.Flag);
                ctx.Write(node.OptionFlag);
            }

            
            protected override SqlRegexFlag CreateObject(SerializerContext ctx)
            {
                return new SqlRegexFlag((SqlKeyword)(object)ctx.Read(), (SqlExpr)(object)ctx.Read(), 0);
            }
        }

        const long uniqueKey = 639276723486142203L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlRegexFlag>
        {
            public Builder(SqlRegexFlag origin = null): base(origin)
            {
                if (origin != null)
                {
                    optionFlag.Value = origin.OptionFlag;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.RegexFlag;
                }
            }

            private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> optionFlag;

            public SqlExpr OptionFlag
            {
                get
                {
                    return optionFlag.Value;
                }

                set
                {
                    optionFlag.SetValue(value ?? throw new System.ArgumentNullException("value", "OptionFlag value can't be null."), this);
                }
            }

            public TBuilder GetOptionFlagBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SqlExpr
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref optionFlag);
            }

            public void SetOptionFlagBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode: SqlExpr
            {
                optionFlag.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlExpr> GetOptionFlagSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.optionFlag);
            }

            
            protected override SqlRegexFlag BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(optionFlag.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.RegexFlag(optionFlag.GetValue(), Comments);
                }
                catch (System.ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        
        public SqlRegexFlag Copy(SqlExpr optionFlag = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateRegexFlag(this.Flag, optionFlag ?? this.OptionFlag);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateRegexFlag(ctx.Apply(this.Flag), ctx.Apply(this.OptionFlag));
        }
    }
}
#endif
