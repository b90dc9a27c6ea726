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
    [GrammarElementAttribute("LIKE")]
    public class SparkLikeSqlNameOrRegex : SqlStat, ISparkAst, Miberia.Hv.Sql.Ast.IHvAst
    {
        public readonly Option<SqlKeyword> Like;
        public readonly Choice<SqlName, SqlLiteralExpr> Name;

        public const String NodeName = "LikeSqlNameOrRegex";

        private static readonly Nil InitToken;

        public SparkLikeSqlNameOrRegex(
            Option<SqlKeyword> like,
            Choice<SqlName, SqlLiteralExpr> name) : this(
            MemberValidation(name) ? like : default, 
            name, 
            0
          )
	    {
            
        }

        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(
            Choice<SqlName, SqlLiteralExpr> name)
        {
            String errorMember =
                  name.Value == null ? "Name" : null;
            if (errorMember != null)
                throw new ArgumentNullException(
                    errorMember, 
                    "SparkLikeSqlNameOrRegex must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SparkLikeSqlNameOrRegex(
            Option<SqlKeyword> like,
            Choice<SqlName, SqlLiteralExpr> name, 
            int __filler) : base(0)
        {
            InitToken.GetHashCode();
            
            this.Like = like;
            
            this.Name = name;
        }

        [ExcludeFromCodeCoverage]
        protected SparkLikeSqlNameOrRegex(
            ref LocationInfo locationInfo,
            Option<SqlKeyword> like,
            Choice<SqlName, SqlLiteralExpr> name) : base(ref locationInfo, false)
        {
            InitToken.GetHashCode();
            
            this.Like = like;
            
            this.Name = name;
        }

        [ExcludeFromCodeCoverage]
        protected SparkLikeSqlNameOrRegex(
            ref LocationInfo locationInfo, 
            bool isError) : base(ref locationInfo, isError)
        {
            InitToken.GetHashCode();
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkLikeSqlNameOrRegex(
            Sequence<PlainAtom> text) : base(text)
        { 
            InitToken.GetHashCode();
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkLikeSqlNameOrRegex(
            ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { 
            InitToken.GetHashCode();
        }

        [ExcludeFromCodeCoverage]
        protected SparkLikeSqlNameOrRegex(PlainAtom node) : base(node)
        { 
            InitToken.GetHashCode();
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SparkConstants.LikeSqlNameOrRegex; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
             switch (index)
            {
                case 0: return Like.Fill(ref slot);
                case 1: return Name.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        private const long uniqueKey = 639276723765260617L;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SparkLikeSqlNameOrRegex, Builder>
        {
            protected override SparkLikeSqlNameOrRegex CreateErrorNode(
                ref LocationInfo location) 
            {
                return new SparkLikeSqlNameOrRegex(ref location);
            }

            protected override SparkLikeSqlNameOrRegex CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new SparkLikeSqlNameOrRegex(text);
            }

            public override Builder CreateBuilder(SparkLikeSqlNameOrRegex node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SparkLikeSqlNameOrRegex, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<SparkLikeSqlNameOrRegex>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(
                SparkLikeSqlNameOrRegex node,
                SerializerContext ctx)
            {
                node.Like.Serialize(ctx);
                
                node.Name.Serialize(ctx);
            }

            protected override SparkLikeSqlNameOrRegex CreateObject(SerializerContext ctx)
            {
                return new SparkLikeSqlNameOrRegex(
                    Option<SqlKeyword>.Read(ctx),
                    Choice<SqlName, SqlLiteralExpr>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public SparkLikeSqlNameOrRegex Copy(
            bool? like = null,
            Choice<SqlName, SqlLiteralExpr> name = new Choice<SqlName, SqlLiteralExpr>(),
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SparkLikeSqlNameOrRegex newNode = SparkEmit.Instance.CreateLikeSqlNameOrRegex(
                like: like == null ? Like : 
                      (bool)like ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Like : 
                      (Option<SqlKeyword>)Option.Empty, 
                name: name.Kind == ChoiceKind.Empty ? Name : name);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateLikeSqlNameOrRegex(
                ctx.Apply<SqlKeyword>(this.Like),
                ctx.Apply<SqlName, SqlLiteralExpr>(this.Name));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return SparkLanguageServices.Instance; }
        }

        static SparkLikeSqlNameOrRegex()
        {
            InitToken = SparkLanguageServices.InitToken;
        }

		[ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkLikeSqlNameOrRegex>
        {
	        private bool? like;
	        private Choice<SqlName, SqlLiteralExpr> name = new Choice<SqlName, SqlLiteralExpr>();
	        private ChoiceBuilder<SqlName, SqlLiteralExpr> nameBuilder;

            public Builder(SparkLikeSqlNameOrRegex origin = null): base(origin)
            {
                if (origin == null)
					return;
                if (origin.Like.HasValue)
                    this.like = origin.Like.HasValue;
                this.name = origin.Name;
            }

            public override Int32 TypeId
            {
                get { return SparkConstants.LikeSqlNameOrRegex; }
            }

			public bool? Like
            {
                get { return this.like; }
                set { this.like = value; SetModified(); }
            }

            public ChoiceBuilder<SqlName, SqlLiteralExpr> NameBuilder
            {
                get
                {
                    return this.nameBuilder ??
                            (this.nameBuilder = CreateChoiceBuilder(name));
                }
            }

            public Choice<SqlName, SqlLiteralExpr> Name
            {
                get { return this.name; }
                set { if(this.Origin == null && value.Value == null){throw new ArgumentNullException("value", "Name value can't be null.");} this.name = value; SetModified();this.nameBuilder = null;}
            }

            protected override SparkLikeSqlNameOrRegex BuildImpl()
            {
                if(this.Origin != null)
                    return this.Origin.Copy(
                        like: this.like,
                        name: this.nameBuilder != null ? (name = this.nameBuilder.Build()) : this.name,
                        trackerTokenSource: CopyTrackerToken);
                try 
                {
                    return SparkEmit.Instance.LikeSqlNameOrRegex(
                        name: this.nameBuilder != null ? (name = this.nameBuilder.Build()) : this.name,
                        like: this.like,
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
