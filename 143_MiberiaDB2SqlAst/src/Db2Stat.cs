/*
 * Wraps one SQL statement with an optional trailing semicolon as an immutable DB2 syntax-tree
 * node, and exposes it to script lineage through GetStatement and a fixed RelationKind.
 * Construction, copying, replacement, serialization and building follow one pattern: validating
 * constructors forward to unvalidated ones, Copy and Replace go through Db2Emit, and the
 * Serializer writes and reads the two children in GetSlot order. Every constructor reads
 * InitToken, so the language-services token is fetched before any node exists.
 */
namespace Miberia.DB2.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    using SnowFlake.Common.Script.Ast;

    public class Db2Stat : SqlStat, ISqlStatementWithTermination, ISqlStatement, IStatement, IAst, IVisitable<IAst>, ILocatable, ISqlCompound, ICompound, ISql, IScriptLineageRelation
    {
        public readonly ISqlStatement Stat;
        public readonly Option<SqlPunctuator> Semicolon;
        public const string NodeName = "Stat";
        /// <summary>
        /// Copied from Db2LanguageServices when this type's statics are initialized. The discarded
        /// reads in the constructors reference it so this has happened before any node is created.
        /// </summary>
        private static readonly Nil InitToken = Db2LanguageServices.InitToken;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723740479125L;

        /// <summary>
        /// Returns Drop for every node, whatever statement it wraps.
        /// </summary>
        public SnowFlake.Common.Script.Ast.RelationKind RelationKind => SnowFlake.Common.Script.Ast.RelationKind.Drop;

        /// <summary>
        /// Returns the wrapped statement itself, not this wrapper node.
        /// </summary>
        public ISqlStatement GetStatement() => this.Stat;

        [ExcludeFromCodeCoverage]
        internal Db2Stat(ISqlStatement stat, Option<SqlPunctuator> semicolon)
            : this(MemberValidation(stat) ? stat : null, semicolon, 0)
        {
        }

        /// <summary>
        /// Only Stat is required; the semicolon option may be empty and is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(ISqlStatement stat)
        {
            string missingMember = stat is null ? "Stat" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "Db2Stat must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unvalidated constructor; the int __filler parameter only separates its signature from
        /// the internal overload, and the Serializer reaches it with 0, so read-back nodes skip
        /// validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2Stat(ISqlStatement stat, Option<SqlPunctuator> semicolon, int __filler)
            : base(0)
        {
            _ = InitToken;
            Stat = stat;
            Semicolon = semicolon;
        }

        [ExcludeFromCodeCoverage]
        internal Db2Stat(ISqlStatement stat, Option<SqlPunctuator> semicolon, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(stat) ? stat : null, semicolon)
        {
        }

        /// <summary>
        /// Forwards the location to the base and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2Stat(ref LocationInfo locationInfo, ISqlStatement stat, Option<SqlPunctuator> semicolon)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Stat = stat;
            Semicolon = semicolon;
        }

        [ExcludeFromCodeCoverage]
        protected Db2Stat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2Stat(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Location-only error node: isError is true and neither child is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2Stat(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected Db2Stat(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.Stat;

        /// <summary>
        /// Slot 0 is the statement cast to ICompound and slot 1 is the optional semicolon, which
        /// fills the slot itself. Any other index throws, consistent with SlotCount of 2.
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
                return Semicolon.Fill(ref slot);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<Db2Stat, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null stat keeps the current statement. For semicolon, null keeps the current option,
        /// true adds the semicolon punctuator and false removes it. For example, Copy(semicolon:
        /// true) on a node without a terminator yields the same statement followed by a semicolon.
        /// The copy is then recorded by TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2Stat Copy(ISqlStatement stat = null, bool? semicolon = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2Stat copy = Db2Emit.Instance.CreateStat(
                stat ?? Stat,
                semicolon.HasValue
                    ? semicolon.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Semicolon : Option.Empty
                    : Semicolon);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node with both children passed through the replacer context.
            return Db2Emit.Instance.CreateStat(ctx.Apply<ISqlStatement>(Stat), ctx.Apply<SqlPunctuator>(Semicolon));
        }

        /// <summary>
        /// Ties every node of this type to the DB2 language services singleton.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => Db2LanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2Stat, Builder>
        {
            protected override Db2Stat CreateErrorNode(ref LocationInfo location)
            {
                return new Db2Stat(ref location);
            }

            protected override Db2Stat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2Stat(text);
            }

            public override Builder CreateBuilder(Db2Stat node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<Db2Stat>
        {
            public override long Key => Db2Stat.uniqueKey;

            /// <summary>
            /// The statement is written before the semicolon option, matching the read order in
            /// CreateObject.
            /// </summary>
            protected override void WriteChildren(Db2Stat node, SerializerContext ctx)
            {
                ctx.Write<ISqlStatement>(node.Stat);
                node.Semicolon.Serialize(ctx);
            }

            protected override Db2Stat CreateObject(SerializerContext ctx)
            {
                // Reads the children in write order and passes 0 to reach the unvalidated
                // constructor.
                return new Db2Stat((ISqlStatement)ctx.Read(), Option<SqlPunctuator>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart: the statement is a member that may hold a value or a nested
        /// builder, and the semicolon is a bool? flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2Stat>
        {
            private BaseBuilder.Member<ISqlStatement> stat;
            private bool? semicolon;

            public Builder(Db2Stat origin = null)
                : base(origin)
            {
                // A missing semicolon leaves the flag null, which Copy reads as "keep the origin's
                // option"; a present one sets the flag to true.
                if (origin is not null)
                {
                    stat.Value = origin.Stat;
                    if (origin.Semicolon.HasValue)
                    {
                        semicolon = origin.Semicolon.HasValue;
                    }
                }
            }

            public override int TypeId => Db2Constants.Stat;

            public ISqlStatement Stat
            {
                get => stat.Value;
                // Null is rejected because Stat is the one required child.
                set => stat.SetValue(value ?? throw new ArgumentNullException("value", "Stat value can't be null."), this);
            }

            /// <summary>
            /// Returns a nested builder for the statement, made with the given factory, so the
            /// wrapped statement can be edited in place.
            /// </summary>
            public TBuilder GetStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlStatement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<ISqlStatement, TNode, TBuilder>(factory, ref stat);
            }

            public void SetStatBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ISqlStatement
            {
                stat.SetBuilder((IAstBuilder<ISqlStatement>)builder, this);
            }

            public MemberProxy<ISqlStatement> GetStatSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, ISqlStatement>(this, builder => ref builder.stat);
            }

            public bool? Semicolon
            {
                get => semicolon;
                set
                {
                    semicolon = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the node is built through Copy, so a null flag keeps the origin's
            /// semicolon. Without an origin, Db2Emit builds the node from the statement, the flag
            /// and Comments. A missing statement surfaces as ArgumentNullException and is rethrown
            /// as the builder's missing-member exception.
            /// </summary>
            protected override Db2Stat BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(stat.GetValue(), semicolon, CopyTrackerToken);
                }

                try
                {
                    return Db2Emit.Instance.Stat(stat.GetValue(), semicolon, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
