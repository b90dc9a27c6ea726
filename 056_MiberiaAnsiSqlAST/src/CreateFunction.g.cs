using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
    public class SqlCreateFunctionStart : SqlFunctionDefinitionStart
    {
        #region Members

        [First]
        public readonly SqlKeyword Create;

        [After("Options")]
        public readonly SqlKeyword Function;

        public readonly Option<SqlIfNotExists> IfNotExists;

        private static NodeFactory factory;

        private const long uniqueKey = 639276723485593469L;
        public const string NodeName = "CreateFunctionStart";

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.CreateFunctionStart;
        
        #endregion

        #region ctors

        [ExcludeFromCodeCoverage]
        internal SqlCreateFunctionStart(SqlKeyword create, Sequence<SqlStartOption> options, 
            SqlKeyword function, Option<SqlIfNotExists> ifNotExists)
                     : this(MemberValidation(create,options,function) ? create : default,
                            options, function, ifNotExists, default(int))
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, Sequence<SqlStartOption> options, SqlKeyword function)
        {
            string member = create is null ? "Create" : options is null ? "Options" : function is null ? "Function" : null;
            if (member != null)
                throw new ArgumentNullException(member, "SqlCreateFunctionStart must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateFunctionStart(SqlKeyword create, Sequence<SqlStartOption> options, 
            SqlKeyword function, Option<SqlIfNotExists> ifNotExists, int __filler)
                     : base(options, default(int))
        {
            Create = create;
            Function = function;
            IfNotExists = ifNotExists;
        }

        [ExcludeFromCodeCoverage]
        internal SqlCreateFunctionStart(SqlKeyword create, Sequence<SqlStartOption> options, 
            SqlKeyword function, Option<SqlIfNotExists> ifNotExists, ref LocationInfo locationInfo)
                     : this(ref locationInfo, MemberValidation(create,options,function) ? create : default,
                             options, function, ifNotExists)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateFunctionStart(ref LocationInfo locationInfo,
            SqlKeyword create, Sequence<SqlStartOption> options, 
            SqlKeyword function, Option<SqlIfNotExists> ifNotExists)
                     : base(ref locationInfo, options)
        {
            Create = create;
            Function = function;
            IfNotExists = ifNotExists;
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateFunctionStart(ref LocationInfo locationInfo, bool isError)
                     : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlCreateFunctionStart(Sequence<PlainAtom> text)
                     :base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlCreateFunctionStart(ref LocationInfo locationInfo) 
                     : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateFunctionStart(PlainAtom node) : base(node)
        {
        }
        #endregion

        #region RawConstructors

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Create);
                case 1: return Options.Fill(ref slot);
                case 2: return slot.Fill(Function);
                case 3: return IfNotExists.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlCreateFunctionStart, Builder> Factory => factory ?? (factory = new NodeFactory());
        
        [ExcludeFromCodeCoverage]
        protected override SqlFunctionDefinitionStart CopyFunctionDefinitionStart(Sequence<SqlStartOption> options, 
                                                                    ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(options, null, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public SqlCreateFunctionStart Copy(Sequence<SqlStartOption> options = default, Option<SqlIfNotExists>? ifNotExists = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var result = SqlEmit.Instance.CreateCreateFunctionStart(Create, options ?? Options, Function, ifNotExists ?? IfNotExists);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        #region Visitors
        

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateCreateFunctionStart(ctx.Apply(Create), ctx.Apply(Options), ctx.Apply(Function), ctx.Apply(IfNotExists));
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SqlCreateFunctionStart>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlCreateFunctionStart node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                node.Options.Serialize(ctx);
                ctx.Write(node.Function);
                node.IfNotExists.Serialize(ctx);
            }

            protected override SqlCreateFunctionStart CreateObject(SerializerContext ctx)
            {
                return new SqlCreateFunctionStart((SqlKeyword)ctx.Read(), Sequence<SqlStartOption>.Read(ctx), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx),  default(int));
            }
        }
        
        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCreateFunctionStart, Builder>
        {
            protected override SqlCreateFunctionStart CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCreateFunctionStart(ref location);
            }

            protected override SqlCreateFunctionStart CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCreateFunctionStart(text);
            }

            public override Builder CreateBuilder(SqlCreateFunctionStart node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCreateFunctionStart>
        {
            /// <summary>Create function builder.</summary>
            /// <param name="origin">Create function</param>
            public Builder(SqlCreateFunctionStart origin = default(SqlCreateFunctionStart))
                     : base(origin)
            {
                if (origin != null)
                {
                    options = origin.Options;
                    if (origin.IfNotExists.HasValue)
                        ifNotExists.Value = origin.IfNotExists.Value;
                }
            }

            public override int TypeId => SqlConstants.CreateFunctionStart;

            private Sequence<SqlStartOption> options;

            private SequenceBuilder<SqlStartOption> optionsBuilder;

            public SequenceBuilder<SqlStartOption> OptionsBuilder => optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));
            public Sequence<SqlStartOption> Options { get => options;
                set { options = value; SetModified(); optionsBuilder = null; } }

            private BaseBuilder.Member<SqlIfNotExists> ifNotExists;
            public SqlIfNotExists IfNotExists { get => ifNotExists.Value;
                set { ifNotExists.SetValue(value, this); } }

            public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref ifNotExists);
            }
            public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
            {
                ifNotExists.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot() => CreateMemberProxy<Builder, SqlIfNotExists>(this,
                                    static (Builder builder) => ref builder.ifNotExists);

            protected override SqlCreateFunctionStart BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(optionsBuilder?.Build() ?? options, Option.New(ifNotExists.Builder?.Build() ?? ifNotExists.Value), CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.CreateFunctionStart(optionsBuilder?.Build() ?? options, ifNotExists.Builder?.Build() ?? ifNotExists.Value, Comments);
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }   
            }
        }
        #endregion
    }
}
