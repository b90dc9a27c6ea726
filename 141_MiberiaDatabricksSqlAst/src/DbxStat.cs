/*
 * Defines the Databricks flavour of a SQL statement node: a required statement child plus an
 * optional semicolon, layered on SparkStat. Nodes are made by the validating internal
 * constructors, by the serializer, or by the nested Builder, and Copy, Replace and BuildImpl all
 * create new nodes through DbxEmit.Instance.CreateStat or DbxEmit.Instance.Stat rather than
 * calling constructors directly. GetSlot, SlotCount, WriteChildren and CreateObject all walk the
 * two children in the same order: the statement first, then the semicolon. The static constructor
 * and every instance constructor touch InitToken, so DbxLanguageServices is initialized before any
 * node exists.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;
using Miberia.Spark.Sql.Ast;

namespace Miberia.Databricks.Sql.Ast
{
    /// <summary>Describes a SQL derived **Stat** AST.</summary>
    public class DbxStat: SparkStat, IDbxAst
    {
        /// <summary>The 'Stat' node type name.</summary>
        public new const string NodeName = "Stat";

        private static readonly Nil InitToken;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723787745018L;

        static DbxStat()
        {
            // Reading DbxLanguageServices.InitToken here makes that type's static initialization
            // happen no later than this type's.
            InitToken = DbxLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        internal DbxStat(ISqlStatement stat, Option<SqlPunctuator> semicolon)
            : this(MemberValidation(stat) ? stat : null, semicolon, 0)
        {
        }

        /// <summary>
        /// Returns true or throws, so it can run inside a constructor initializer, where statements
        /// are not allowed; the ternary in the caller therefore always passes stat through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(ISqlStatement stat)
        {
            if (stat == null)
            {
                // NodeName is passed as the parameter name, so the exception reports "Stat" rather
                // than the argument's own name.
                throw new ArgumentNullException(NodeName, "DbxStat must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected DbxStat(ISqlStatement stat, Option<SqlPunctuator> semicolon, int __filler)
            : base(stat, semicolon, 0)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        internal DbxStat(ISqlStatement stat, Option<SqlPunctuator> semicolon, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(stat) ? stat : null, semicolon)
        {
        }

        [ExcludeFromCodeCoverage]
        protected DbxStat(ref LocationInfo locationInfo, ISqlStatement stat, Option<SqlPunctuator> semicolon)
            : base(ref locationInfo, stat, semicolon)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected DbxStat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal DbxStat(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node: the base receives isError = true with only a location and no
        /// children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DbxStat(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected DbxStat(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => DbxConstants.Stat;

        /// <summary>
        /// Slot 0 is the statement and slot 1 the optional semicolon; any other index throws, and
        /// SlotCount must stay 2 to match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((ICompound)Stat);
            }
            if (index == 1)
            {
                Option<SqlPunctuator> semicolon = Semicolon;
                return semicolon.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<DbxStat, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public DbxStat Copy(ISqlStatement stat = null, bool? semicolon = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null keeps the current semicolon, true always adds a fresh Semicolon punctuator, and
            // false drops it. For example, Copy(semicolon: false) on "SELECT 1;" yields "SELECT 1"
            // with the same statement.
            Option<SqlPunctuator> newSemicolon = semicolon.HasValue
                ? (semicolon.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Semicolon : (Option<SqlPunctuator>)Option.Empty)
                : Semicolon;
            DbxStat copy = DbxEmit.Instance.CreateStat(stat ?? Stat, newSemicolon);
            // Links the new node to this one through the optional tracker token source.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context before the node is rebuilt, so
            // replacements reach both children.
            return DbxEmit.Instance.CreateStat(ctx.Apply<ISqlStatement>(Stat), ctx.Apply<SqlPunctuator>(Semicolon));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => DbxLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DbxStat, Builder>
        {
            /// <summary>
            /// Both overloads build error nodes, one from a location and one from raw text, using
            /// the constructors marked as error paths.
            /// </summary>
            protected override DbxStat CreateErrorNode(ref LocationInfo location)
            {
                return new DbxStat(ref location);
            }

            protected override DbxStat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DbxStat(text);
            }

            public override Builder CreateBuilder(DbxStat node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<DbxStat>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here, statement then semicolon, must match the read order in
            /// CreateObject, or deserialized children would swap.
            /// </summary>
            protected override void WriteChildren(DbxStat node, SerializerContext ctx)
            {
                ctx.Write<ISqlStatement>(node.Stat);
                Option<SqlPunctuator> semicolon = node.Semicolon;
                semicolon.Serialize(ctx);
            }

            protected override DbxStat CreateObject(SerializerContext ctx)
            {
                // The arguments are evaluated left to right, so the statement is read before the
                // semicolon.
                return new DbxStat((ISqlStatement)ctx.Read(), Option<SqlPunctuator>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DbxStat>
        {
            private BaseBuilder.Member<ISqlStatement> stat;
            private bool? semicolon;

            public Builder(DbxStat origin = null)
                : base(origin)
            {
                // The semicolon is stored only when the origin has one, and then it is always
                // true. Otherwise it stays null, which Copy treats as keeping the origin's missing
                // semicolon.
                if (origin != null)
                {
                    stat.Value = origin.Stat;
                    if (origin.Semicolon.HasValue)
                    {
                        semicolon = origin.Semicolon.HasValue;
                    }
                }
            }

            public override int TypeId => DbxConstants.Stat;

            public ISqlStatement Stat
            {
                get { return stat.Value; }
                // The setter rejects null, so a statement can be cleared only by never setting it.
                set { stat.SetValue(value ?? throw new ArgumentNullException("value", "Stat value can't be null."), this); }
            }

            public TBuilder GetStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlStatement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // GetStatBuilder, SetStatBuilder and GetStatSlot all work on the same stat member,
                // the two accessors by ref, so a value or sub-builder set through any of them is
                // the one BuildImpl reads.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<ISqlStatement, TNode, TBuilder>(factory, ref stat);
            }

            public void SetStatBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ISqlStatement
            {
                stat.SetBuilder((IAstBuilder<ISqlStatement>)builder, this);
            }

            public MemberProxy<ISqlStatement> GetStatSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, ISqlStatement>(
                    this,
                    new BaseBuilder.MemberAccessor<ISqlStatement, Builder>(builder => ref builder.stat));
            }

            public bool? Semicolon
            {
                get { return semicolon; }
                set
                {
                    semicolon = value;
                    // This marks the builder as changed; the Stat setter gets the same effect by
                    // passing this to SetValue.
                    SetModified();
                }
            }

            protected override DbxStat BuildImpl()
            {
                // With an origin, the build becomes a copy that keeps the origin's tracking and
                // any unset parts; without one, a fresh node is emitted with the builder's
                // comments.
                if (Origin != null)
                {
                    return Origin.Copy(stat.GetValue(), semicolon, CopyTrackerToken);
                }
                try
                {
                    return DbxEmit.Instance.Stat(stat.GetValue(), semicolon, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null required member surfaces from the emitter as ArgumentNullException
                    // and is turned into the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
