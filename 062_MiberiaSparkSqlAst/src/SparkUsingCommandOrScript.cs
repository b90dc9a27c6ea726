using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using SqlKeyword = Miberia.AnsiSql.AST.SqlKeyword;
using SqlLiteral = Miberia.AnsiSql.AST.SqlLiteral;
using SqlComma = Miberia.AnsiSql.AST.SqlComma;
using SqlPunctuator = Miberia.AnsiSql.AST.SqlPunctuator;
using SqlName = Miberia.AnsiSql.AST.SqlName;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

namespace Miberia.Spark.Sql.Ast
{
    public class SparkUsingCommandOrScript : SparkCompound
    {
        // members
        public readonly SqlKeyword Using;
        public readonly SqlLiteral CommandOrScriptPath;
        public readonly Option<SparkAsColumnNameTypes> AsColumns;
#if !AST_NO_TEXT && !AST_NO_NODE_TEXT

		[Pure, ExcludeFromCodeCoverage]
        internal SparkUsingCommandOrScript(SqlKeyword @using, SqlLiteral commandOrScriptPath, Option<SparkAsColumnNameTypes> asColumns)
			: this(MemberValidation(@using, commandOrScriptPath) ? @using : default(SqlKeyword), commandOrScriptPath, asColumns, default(int))
		{}

		[Pure, ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @using, SqlLiteral commandOrScriptPath)
		{
			string member =
				(@using == null) ? nameof(Using) :
				(commandOrScriptPath == null) ? nameof(CommandOrScriptPath) :
				null;
			if (member != null)
				throw new ArgumentNullException(member, "SparkUsingCommandOrScript must not contain null members.");
			return true;
		}

		[Pure, ExcludeFromCodeCoverage]
        protected SparkUsingCommandOrScript(SqlKeyword @using, SqlLiteral commandOrScriptPath, Option<SparkAsColumnNameTypes> asColumns, int __filler)
            : base(0)
        {
            Using = @using;
            CommandOrScriptPath = commandOrScriptPath;
            AsColumns = asColumns;
        }
#else
Member validation omitted by conditional build option
#endif
#if !AST_NO_LOCATIONS && !AST_NO_CHILD_NODE_LOCATIONS

		[Pure, ExcludeFromCodeCoverage]
        internal SparkUsingCommandOrScript(SqlKeyword @using, SqlLiteral commandOrScriptPath, Option<SparkAsColumnNameTypes> asColumns, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@using, commandOrScriptPath) ? @using : default(SqlKeyword), commandOrScriptPath, asColumns)
			{}

		[ExcludeFromCodeCoverage]
        protected SparkUsingCommandOrScript(ref LocationInfo locationInfo, SqlKeyword @using, SqlLiteral commandOrScriptPath, Option<SparkAsColumnNameTypes> asColumns)
			: base(ref locationInfo, isError: false)
        {
            Using = @using;
            CommandOrScriptPath = commandOrScriptPath;
            AsColumns = asColumns;
        }

		[Pure, ExcludeFromCodeCoverage]
        protected SparkUsingCommandOrScript(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}
#else
Location constructors omitted by conditional build option
#endif
#if !AST_NO_TEXT

		[ExcludeFromCodeCoverage]
        protected internal SparkUsingCommandOrScript(Sequence<PlainAtom> text)
            : base(text)
        {}

		[ExcludeFromCodeCoverage]
        protected internal SparkUsingCommandOrScript(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {}

		[ExcludeFromCodeCoverage]
        protected SparkUsingCommandOrScript(PlainAtom node)
            : base(node)
        {}
#else
Text constructors omitted by conditional build options
#endif // !AST_NO_TEXT
        [ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.UsingCommandOrScript;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
            => index switch
            {
                0 => slot.Fill(Using),
                1 => slot.Fill(CommandOrScriptPath),
                2 => AsColumns.Fill(ref slot),
                _ => throw new ArgumentException("Index out of bounds"),
            };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        public const string NodeName = "UsingCommandOrScript";
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SparkUsingCommandOrScript, Builder> Factory => factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        public SparkUsingCommandOrScript Copy(SqlLiteral commandOrScriptPath = null, Option<SparkAsColumnNameTypes>? asColumns = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SparkEmit.Instance.CreateUsingCommandOrScript(Using, commandOrScriptPath ?? CommandOrScriptPath, asColumns ?? AsColumns);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateUsingCommandOrScript(ctx.Apply(Using), ctx.Apply(CommandOrScriptPath), ctx.Apply(AsColumns));
        }
        private sealed class NodeFactory : Factory<SparkUsingCommandOrScript, Builder>
        {
            protected override SparkUsingCommandOrScript CreateErrorNode(ref LocationInfo location)
            {
                return new SparkUsingCommandOrScript(ref location);
            }

            protected override SparkUsingCommandOrScript CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkUsingCommandOrScript(text);
            }

            public override Builder CreateBuilder(SparkUsingCommandOrScript node)
            {
                return new Builder(node);
            }
        }
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        new internal class Serializer : CompoundSerializer<SparkUsingCommandOrScript>
        {
            override public long Key => SparkUsingCommandOrScript.uniqueKey;

            protected override void WriteChildren(SparkUsingCommandOrScript node, SerializerContext ctx)
            {
                ctx.Write(node.Using);
                ctx.Write(node.CommandOrScriptPath);
                node.AsColumns.Serialize(ctx);
            }

            protected override SparkUsingCommandOrScript CreateObject(SerializerContext ctx)
            {
                return new SparkUsingCommandOrScript((SqlKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), Option<SparkAsColumnNameTypes>.Read(ctx), 0);
            }

        }

        private const long uniqueKey = 639276723765334949L;
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkUsingCommandOrScript>
        {
            public Builder(SparkUsingCommandOrScript origin = null)
                : base (origin)
            {
                if (origin != null)
                {
                    this.commandOrScriptPath = origin.CommandOrScriptPath;
                    if (origin.AsColumns.HasValue) this.asColumns.Value = origin.AsColumns.Value;
                }
            }

            public override int TypeId { get { return SparkConstants.UsingCommandOrScript; } }

            // members
            private SqlLiteral commandOrScriptPath;
            public SqlLiteral CommandOrScriptPath
            {
                get { return commandOrScriptPath; }
                set
                {
                    if (Origin==null && value == null) throw new ArgumentNullException("value", "CommandOrScriptPath value can't be null.");
                    this.commandOrScriptPath = value;
                    SetModified();
                }
            }

            private Member<SparkAsColumnNameTypes> asColumns;
            public SparkAsColumnNameTypes AsColumns
            {
                get { return asColumns.Value; }
                set { asColumns.SetValue(value, this); }
            }
            public TBuilder GetAsColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SparkAsColumnNameTypes
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.asColumns);
            public SparkAsColumnNameTypes.Builder GetAsColumnsBuilder()
                => GetAsColumnsBuilder(SparkAsColumnNameTypes.Factory);
            public void SetAsColumnsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SparkAsColumnNameTypes
                => asColumns.SetBuilder(builder, this);
            public MemberProxy<SparkAsColumnNameTypes> GetAsColumnsSlot()
                => CreateMemberProxy(this, b=> ref b.asColumns);

            protected override SparkUsingCommandOrScript BuildImpl()
            {
                if (this.Origin!=null)
                {
                    return this.Origin.Copy(commandOrScriptPath, Option.New(this.asColumns.Builder?.Build() ?? this.asColumns.Value), this.CopyTrackerToken);
                }

                try {
                    return SparkEmit.Instance.UsingCommandOrScript(commandOrScriptPath, this.asColumns.Builder?.Build() ?? this.asColumns.Value, this.Comments);
                } catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
    }
}
