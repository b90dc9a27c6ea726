/*
 * Models an ALTER JOIN INDEX statement as an immutable syntax-tree node with six children: the
 * ALTER, JOIN and INDEX keywords, a name, a comma and a map option. The internal constructors
 * check every child for null, then hand off to protected constructors that only assign fields,
 * while the other protected constructors make error nodes from a location or from raw atoms.
 * GetSlot, the serializer and Replace all visit the children in the same fixed order, 0 to 5.
 * Changes go through Builder or Copy, which swap only the name and the map option and keep the
 * original keywords and comma.
 */
#pragma warning disable
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;
    /// <summary>
    /// Represents a ALTER JOIN INDEX statement.
    /// </summary>
    
    public class TdAlterJoinIndex
    : SqlAlterStatement
    , IT12DataAst
    , IVisitable<IAst>
    {
        public const string NodeName = "AlterJoinIndex";
        public readonly SqlKeyword Alter;
        public readonly SqlKeyword Join;
        public readonly SqlKeyword Index;
        public readonly SqlName Name;
        public readonly SqlPunctuator Comma;
        public readonly TdMapOption MapOption;
    
        public string CodeUnitCategory => "JOIN INDEX";
        public override ElementKind GetElementKind()
        {
            return ElementKind.AlterJoinIndex;
        }

        [ExcludeFromCodeCoverage]
        internal TdAlterJoinIndex(SqlKeyword alter, SqlKeyword join, SqlKeyword index, SqlName name, SqlPunctuator comma, TdMapOption mapOption)
        : this(MemberValidation(alter,join,index,name,comma,mapOption) ? alter : default, join,index,name,comma,mapOption, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword alter, SqlKeyword join, SqlKeyword index, SqlName name, SqlPunctuator comma, TdMapOption mapOption)
        {
            // The first null in declaration order names the exception. For example, if both name
            // and comma are null, the ArgumentNullException carries "Name".
            var paramName = 
            alter == null ? "Alter"  : 
            join == null ? "Join"  : 
            index == null ? "Index"  : 
            name == null ? "Name"  : 
            comma == null ? "Comma"  : 
            mapOption == null ? "MapOption"  :
            (string)null;

            if (paramName != null)
                throw new System.ArgumentNullException(paramName, "TdAlterJoinIndex must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdAlterJoinIndex(SqlKeyword alter, SqlKeyword join, SqlKeyword index, SqlName name, SqlPunctuator comma, TdMapOption mapOption, int __filler)
        : base(0)
        {
            // Reading the static InitToken makes sure the static constructor has copied the token
            // from TdLanguageServices before this node is set up.
            _ = InitToken;
            this.Alter = alter;
            this.Join = join;
            this.Index = index;
            this.Name = name;
            this.Comma = comma;
            this.MapOption = mapOption;
        }

        [ExcludeFromCodeCoverage]
        internal TdAlterJoinIndex(SqlKeyword alter, SqlKeyword join, SqlKeyword index, SqlName name, SqlPunctuator comma, TdMapOption mapOption, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(alter,join,index,name,comma,mapOption) ? alter : default, join,index,name,comma,mapOption)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdAlterJoinIndex(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword join, SqlKeyword index, SqlName name, SqlPunctuator comma, TdMapOption mapOption)
        : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Alter = alter;
            this.Join = join;
            this.Index = index;
            this.Name = name;
            this.Comma = comma;
            this.MapOption = mapOption;
        }

        [ExcludeFromCodeCoverage]
        protected TdAlterJoinIndex(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdAlterJoinIndex(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdAlterJoinIndex(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdAlterJoinIndex(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.AlterJoinIndex;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow the field order Alter, Join, Index, Name, Comma, MapOption. Any
            // index from 6 up throws, which matches the SlotCount of 6.
            switch(index)
            {
                case 0: return slot.Fill(Alter);
                case 1: return slot.Fill(Join);
                case 2: return slot.Fill(Index);
                case 3: return slot.Fill(Name);
                case 4: return slot.Fill(Comma);
                case 5: return slot.Fill(MapOption);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        [ExcludeFromCodeCoverage]
        public static new Factory<TdAlterJoinIndex, Builder> Factory => factory ?? (factory = new NodeFactory());
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdAlterJoinIndex, Builder>
        {
            protected override TdAlterJoinIndex CreateErrorNode(ref LocationInfo location)
            {
                return new TdAlterJoinIndex(ref location);
            }

            protected override TdAlterJoinIndex CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdAlterJoinIndex(text);
            }

            public override Builder CreateBuilder(TdAlterJoinIndex node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdAlterJoinIndex>
        {
            /// <summary>
            /// The serializer reports this fixed constant as its Key.
            /// </summary>
            public override long Key => uniqueKey;
            const long uniqueKey = 639276723623923550;
            protected override void WriteChildren(TdAlterJoinIndex node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject, because children
                // are read back by position.
                ctx.Write(node.Alter);
                ctx.Write(node.Join);
                ctx.Write(node.Index);
                ctx.Write(node.Name);
                ctx.Write(node.Comma);
                ctx.Write(node.MapOption);
            }

            protected override TdAlterJoinIndex CreateObject(SerializerContext ctx)
            {
                // The six reads are cast in slot order and passed to the 0-filler constructor.
                // That path skips MemberValidation, so a null read from the stream is stored as it
                // is.
                return new TdAlterJoinIndex(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (TdMapOption)ctx.Read()
                    , 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdAlterJoinIndex>
        {
            /// <summary>
            /// Only Name and MapOption can be edited through the builder. The keywords and the
            /// comma come either from the origin in BuildImpl or from TdEmit.
            /// </summary>
            public Builder(TdAlterJoinIndex origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.name.Value = origin.Name;
                    this.mapOption.Value = origin.MapOption;
                }
            }

            public override int TypeId => TdConstants.AlterJoinIndex;


            BaseBuilder.Member<SqlName> name;

            public SqlName Name
            {
                get => this.name.Value;
                // The setter rejects null with an ArgumentNullException, so a null value can't be
                // set directly. The same rule holds for MapOption below.
                set => this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.name);

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
                => this.name.SetBuilder(builder, this);

            public MemberProxy<SqlName> GetNameSlot()
                => CreateMemberProxy(this, m => ref m.name);



            BaseBuilder.Member<TdMapOption> mapOption;

            public TdMapOption MapOption
            {
                get => this.mapOption.Value;
                set => this.mapOption.SetValue(value ?? throw new ArgumentNullException("value", "MapOption value can't be null."), this);
            }

            public TBuilder GetMapOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdMapOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.mapOption);

            public void SetMapOptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdMapOption
                => this.mapOption.SetBuilder(builder, this);

            public MemberProxy<TdMapOption> GetMapOptionSlot()
                => CreateMemberProxy(this, m => ref m.mapOption);


            protected override TdAlterJoinIndex BuildImpl()
            {
                // When an origin exists, the builder copies it and reuses its keywords and comma,
                // passing CopyTrackerToken so the copy is linked to the source.
                if (this.Origin != null)
                    return this.Origin.Copy(
                        name.GetValue(),
                        mapOption.GetValue(),
                        CopyTrackerToken);
                try
                {
                    // Without an origin, TdEmit builds a fresh node from the two members and the
                    // builder's Comments. An ArgumentNullException from a missing member is turned
                    // into the builder's missing-member exception.
                    return TdEmit.Instance.AlterJoinIndex(
                        name.GetValue(),
                        mapOption.GetValue(),
                        Comments
                        );
                }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public TdAlterJoinIndex Copy(SqlName name = default, TdMapOption mapOption = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = TdEmit.Instance
            .CreateAlterJoinIndex(Alter, Join, Index, name ?? Name, Comma, mapOption ?? MapOption)
            ;

            // TrackCopy records ret as a copy of this node, using the given token source, which
            // may be null.
            base.TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the six children goes through ctx.Apply in slot order, and the results are
            // rebuilt into a new node through TdEmit.
            return TdEmit.Instance
            .CreateAlterJoinIndex(ctx.Apply(Alter)
            ,ctx.Apply(Join)
            ,ctx.Apply(Index)
            ,ctx.Apply(Name)
            ,ctx.Apply(Comma)
            ,ctx.Apply(MapOption)
            )
            ;
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;
        static readonly Zenletia.Common.Nil InitToken;

        static TdAlterJoinIndex()
        {
            // The static constructor copies the language-services token once. Every instance
            // constructor reads InitToken, which makes sure this has run first.
            InitToken = TdLanguageServices.InitToken;
        }
    }
}
