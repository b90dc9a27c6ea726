using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Spark.Sql.Ast
{
    using Nil = Zenletia.Common.Nil;

    [CategoryAttribute("Statement")]
    [GrammarElementAttribute("SHOW")]
    public class SparkShowFunctions : SqlStat, ISparkAst, Miberia.Hv.Sql.Ast.IHvAst
    {
        public readonly SqlKeyword Show;
        public readonly Option<SparkFunctionKindKeyword> FunctionKind;
        public readonly SparkKeyword Functions;
        public readonly Option<SparkFromInSchema> FromInSchema;
        public readonly Option<SparkLikeSqlNameOrRegex> SqlNameOrRegex;

        public const String NodeName = "ShowFunctions";

        private static readonly Nil InitToken;

        [ExcludeFromCodeCoverage]
        internal SparkShowFunctions(
            SqlKeyword show,
            Option<SparkFunctionKindKeyword> functionKind,
            SparkKeyword functions,
            Option<SparkFromInSchema> fromInSchema,
            Option<SparkLikeSqlNameOrRegex> sqlNameOrRegex
        ) : this(
            MemberValidation(show, functions) ? show : null,
            functionKind,
            functions,
            fromInSchema,
            sqlNameOrRegex,
            0)
	    {
            
        }

        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(
            SqlKeyword show,
            SparkKeyword functions)
        {
            String errorMember =
                  show == null ? "Show" :
                  functions == null ? "Functions" : null;
            if (errorMember != null)
                throw new ArgumentNullException(
                    errorMember, 
                    "SparkShowFunctions must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SparkShowFunctions(
            SqlKeyword show,
            Option<SparkFunctionKindKeyword> functionKind,
            SparkKeyword functions,
            Option<SparkFromInSchema> fromInSchema,
            Option<SparkLikeSqlNameOrRegex> sqlNameOrRegex, 
            int __filler) : base(0)
        {
            InitToken.GetHashCode();
            
            this.Show = show;
            
            this.FunctionKind = functionKind;
            
            this.Functions = functions;
            
            this.FromInSchema = fromInSchema;
            
            this.SqlNameOrRegex = sqlNameOrRegex;
        }

        [ExcludeFromCodeCoverage]
        internal SparkShowFunctions(
            SqlKeyword show,
            Option<SparkFunctionKindKeyword> functionKind,
            SparkKeyword functions,
            Option<SparkFromInSchema> fromInSchema,
            Option<SparkLikeSqlNameOrRegex> sqlNameOrRegex,
            ref LocationInfo locationInfo
        ) : this(
            ref locationInfo,
            MemberValidation(show, functions) ? show : null,
            functionKind,
            functions,
            fromInSchema,
            sqlNameOrRegex)
	    {
            
        }


        [ExcludeFromCodeCoverage]
        protected SparkShowFunctions(
            ref LocationInfo locationInfo,
            SqlKeyword show,
            Option<SparkFunctionKindKeyword> functionKind,
            SparkKeyword functions,
            Option<SparkFromInSchema> fromInSchema,
            Option<SparkLikeSqlNameOrRegex> sqlNameOrRegex) : base(ref locationInfo, false)
        {
            InitToken.GetHashCode();
            
            this.Show = show;
            
            this.FunctionKind = functionKind;
            
            this.Functions = functions;
            
            this.FromInSchema = fromInSchema;
            
            this.SqlNameOrRegex = sqlNameOrRegex;
        }

        [ExcludeFromCodeCoverage]
        protected SparkShowFunctions(
            ref LocationInfo locationInfo, 
            bool isError) : base(ref locationInfo, isError)
        {
            InitToken.GetHashCode();
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkShowFunctions(
            Sequence<PlainAtom> text) : base(text)
        { 
            InitToken.GetHashCode();
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkShowFunctions(
            ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { 
            InitToken.GetHashCode();
        }

        [ExcludeFromCodeCoverage]
        protected SparkShowFunctions(PlainAtom node) : base(node)
        { 
            InitToken.GetHashCode();
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SparkConstants.ShowFunctions; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
             switch (index)
            {
                case 0: return slot.Fill(Show);
                case 1: return FunctionKind.Fill(ref slot);
                case 2: return slot.Fill(Functions);
                case 3: return FromInSchema.Fill(ref slot);
                case 4: return SqlNameOrRegex.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 5; }
        }

        private const long uniqueKey = 639276723765262355L;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SparkShowFunctions, Builder>
        {
            protected override SparkShowFunctions CreateErrorNode(
                ref LocationInfo location) 
            {
                return new SparkShowFunctions(ref location);
            }

            protected override SparkShowFunctions CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new SparkShowFunctions(text);
            }

            public override Builder CreateBuilder(SparkShowFunctions node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SparkShowFunctions, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<SparkShowFunctions>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(
                SparkShowFunctions node,
                SerializerContext ctx)
            {
                ctx.Write(node.Show); 
                
                node.FunctionKind.Serialize(ctx);
                
                ctx.Write(node.Functions); 
                
                node.FromInSchema.Serialize(ctx);
                
                node.SqlNameOrRegex.Serialize(ctx);
            }

            protected override SparkShowFunctions CreateObject(SerializerContext ctx)
            {
                return new SparkShowFunctions(
                    (SqlKeyword)ctx.Read(),
                    Option<SparkFunctionKindKeyword>.Read(ctx),
                    (SparkKeyword)ctx.Read(),
                    Option<SparkFromInSchema>.Read(ctx),
                    Option<SparkLikeSqlNameOrRegex>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public SparkShowFunctions Copy(
            Option<SparkFunctionKindKeyword>? functionKind = null,
            Option<SparkFromInSchema>? fromInSchema = null,
            Option<SparkLikeSqlNameOrRegex>? sqlNameOrRegex = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SparkShowFunctions newNode = SparkEmit.Instance.CreateShowFunctions(
                show: Show,
                functionKind: functionKind != null ? (Option<SparkFunctionKindKeyword>)functionKind : FunctionKind,
                functions: Functions,
                fromInSchema: fromInSchema != null ? (Option<SparkFromInSchema>)fromInSchema : FromInSchema,
                sqlNameOrRegex: sqlNameOrRegex != null ? (Option<SparkLikeSqlNameOrRegex>)sqlNameOrRegex : SqlNameOrRegex);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateShowFunctions(
                ctx.Apply<SqlKeyword>(this.Show),
                ctx.Apply<SparkFunctionKindKeyword>(this.FunctionKind),
                ctx.Apply<SparkKeyword>(this.Functions),
                ctx.Apply<SparkFromInSchema>(this.FromInSchema),
                ctx.Apply<SparkLikeSqlNameOrRegex>(this.SqlNameOrRegex));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return SparkLanguageServices.Instance; }
        }

        static SparkShowFunctions()
        {
            InitToken = SparkLanguageServices.InitToken;
        }

		[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkShowFunctions>
        {
	        private SparkFunctionKindKeyword functionKind = default(SparkFunctionKindKeyword);
	        private BaseBuilder.Member<SparkFromInSchema> fromInSchema;
	        private BaseBuilder.Member<SparkLikeSqlNameOrRegex> sqlNameOrRegex;

            public Builder(SparkShowFunctions origin = null): base(origin)
            {
                if (origin == null)
					return;
                if (origin.FunctionKind.HasValue)
                    this.functionKind = origin.FunctionKind.Value;
                if (origin.FromInSchema.HasValue)
                    this.fromInSchema.Value = origin.FromInSchema.Value;
                if (origin.SqlNameOrRegex.HasValue)
                    this.sqlNameOrRegex.Value = origin.SqlNameOrRegex.Value;
            }

            public override Int32 TypeId
            {
                get { return SparkConstants.ShowFunctions; }
            }

			public SparkFunctionKindKeyword FunctionKind
            {
                get { return this.functionKind; }
                set { this.functionKind = value; SetModified(); }
            }

            public SparkFromInSchema FromInSchema
            {
                get { return this.fromInSchema.Value; }
                set { this.fromInSchema.SetValue(value, this); }
            }

            public TBuilder GetFromInSchemaBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SparkFromInSchema 
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.fromInSchema);
            }

            public void SetFromInSchemaBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SparkFromInSchema
            {
                this.fromInSchema.SetBuilder((IAstBuilder<SparkFromInSchema>)builder, this);
            }

            public MemberProxy<SparkFromInSchema> GetFromInSchemaSlot()
            {
                return CreateMemberProxy(
                    this,
                    static (Builder builder) => ref builder.fromInSchema);
            }

            public SparkLikeSqlNameOrRegex SqlNameOrRegex
            {
                get { return this.sqlNameOrRegex.Value; }
                set { this.sqlNameOrRegex.SetValue(value, this); }
            }

            public TBuilder GetSqlNameOrRegexBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SparkLikeSqlNameOrRegex 
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.sqlNameOrRegex);
            }

            public SparkLikeSqlNameOrRegex.Builder GetSqlNameOrRegexBuilder()
            {
                return GetSqlNameOrRegexBuilder(SparkLikeSqlNameOrRegex.Factory);
            }

            public void SetSqlNameOrRegexBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SparkLikeSqlNameOrRegex
            {
                this.sqlNameOrRegex.SetBuilder((IAstBuilder<SparkLikeSqlNameOrRegex>)builder, this);
            }

            public MemberProxy<SparkLikeSqlNameOrRegex> GetSqlNameOrRegexSlot()
            {
                return CreateMemberProxy(
                    this,
                    static (Builder builder) => ref builder.sqlNameOrRegex);
            }

            protected override SparkShowFunctions BuildImpl()
            {
                if(this.Origin != null)
                    return this.Origin.Copy(
                        functionKind: this.functionKind,
                        fromInSchema: Option.New(this.fromInSchema.Builder?.Build() ?? this.fromInSchema.Value),
                        sqlNameOrRegex: Option.New(this.sqlNameOrRegex.Builder?.Build() ?? this.sqlNameOrRegex.Value),
                        trackerTokenSource: CopyTrackerToken);
                try 
                {
                    return SparkEmit.Instance.ShowFunctions(
                        functionKind: this.functionKind,
                        fromInSchema: this.fromInSchema.Builder?.Build() ?? this.fromInSchema.Value,
                        sqlNameOrRegex: this.sqlNameOrRegex.Builder?.Build() ?? this.sqlNameOrRegex.Value,
                        comments: Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
