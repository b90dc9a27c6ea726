/*
 * Represents a Snowflake ALTER DATABASE statement as an immutable syntax-tree node holding the
 * ALTER and DATABASE keywords, an optional if-exists clause, the database name and the alter
 * action. The internal constructors check for null members first, then hand off to protected
 * constructors that pass the shared members to SfAlterStatement and store Database themselves.
 * Children are exposed in a fixed slot order from 0 to 4, and the serializer writes and reads them
 * in that same order, so the slot order and the serializer must change together. Copy and Replace
 * rebuild the node through SfEmit.Instance, and the nested Builder either copies an origin node or
 * emits a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    using static SfConstants;

    public class SfAlterDatabase : SfAlterStatement
    {
        /// <summary>
        /// Database sits in slot 1, right after Alter, which matches both GetSlot and the order in
        /// which the serializer writes children.
        /// </summary>
        [After(nameof(Alter))]
        public readonly SqlKeyword Database;
        public const string NodeName = "AlterDatabase";
        /// <summary>
        /// Returned as the serializer's Key, so it ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276724022633022L;

        [ExcludeFromCodeCoverage]
        internal SfAlterDatabase(SqlKeyword alter, SqlKeyword database, Option<SqlIfNotExists> ifExists, SqlName name, ISfAlterAction alterAction)
        : this(MemberValidation(alter, database, name, alterAction) ? alter : null, database, ifExists, name, alterAction, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword database, SqlName name, ISfAlterAction alterAction)
        {
            // Reports only the first null member, checked in the order Alter, Database, Name,
            // AlterAction. For example, a null database together with a null name reports
            // "Database". ifExists is not checked because its absence is expressed through the
            // Option itself.
            string nullMember = alter is null ? nameof(Alter) :
                database is null ? nameof(Database) :
                name is null ? nameof(Name) :
                alterAction is null ? nameof(AlterAction) : null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, $"{nameof(SfAlterDatabase)} must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SfAlterDatabase(SqlKeyword alter, SqlKeyword database, Option<SqlIfNotExists> ifExists, SqlName name, ISfAlterAction alterAction, int __filler)
        : base(alter, ifExists, name, alterAction, 0)
        {
            Database = database;
        }

        [ExcludeFromCodeCoverage]
        internal SfAlterDatabase(SqlKeyword alter, SqlKeyword database, Option<SqlIfNotExists> ifExists, SqlName name, ISfAlterAction alterAction, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(alter, database, name, alterAction) ? alter : null, database, ifExists, name, alterAction)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfAlterDatabase(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword database, Option<SqlIfNotExists> ifExists, SqlName name, ISfAlterAction alterAction)
        : base(ref locationInfo, alter, ifExists, name, alterAction)
        {
            Database = database;
        }

        [ExcludeFromCodeCoverage]
        protected SfAlterDatabase(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SfAlterDatabase(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SfAlterDatabase(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfAlterDatabase(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => AlterDatabase;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 2 is filled by the Option rather than by slot.Fill, so an absent if-exists
            // clause is handled by Option. Any index outside 0 to 4 throws, in line with SlotCount
            // being 5.
            switch (index)
            {
                case 0: return slot.Fill(Alter);
                case 1: return slot.Fill(Database);
                case 2: return IfExists.Fill(ref slot);
                case 3: return slot.Fill(Name);
                case 4: return slot.Fill(AlterAction);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfAlterDatabase, SfAlterDatabase.Builder>
        {
            protected override SfAlterDatabase CreateErrorNode(ref LocationInfo location)
            {
                return new SfAlterDatabase(ref location);
            }

            protected override SfAlterDatabase CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfAlterDatabase(text);
            }

            public override SfAlterDatabase.Builder CreateBuilder(SfAlterDatabase node)
            {
                return new SfAlterDatabase.Builder(node);
            }
        }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SfAlterDatabase, SfAlterDatabase.Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        protected override SfAlterStatement CopyAlterStatement(Option<SqlIfNotExists>? ifExists, SqlName name, ISfAlterAction alterAction, ICopyTrackerTokenSource trackerTokenSource) => Copy(ifExists, name, alterAction, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public SfAlterDatabase Copy(Option<SqlIfNotExists>? ifExists = null,
                                    SqlName name = null,
                                    ISfAlterAction alterAction = null,
                                    ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current value, and Alter and Database are always reused.
            // ifExists is a nullable Option so that passing an empty Option, which removes the
            // clause, differs from passing null, which keeps it. For example, Copy(name: n)
            // replaces only Name. TrackCopy then links the copy to this node through the tracker
            // token.
            var copy = SfEmit.Instance.CreateAlterDatabase(Alter, Database,
                                                           ifExists is null ? this.IfExists : ifExists.Value,
                                                           name ?? Name,
                                                           alterAction ?? AlterAction);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child goes through ctx.Apply, including both keywords, before a new node is
            // created.
            return SfEmit.Instance.CreateAlterDatabase(ctx.Apply(Alter),
                                                       ctx.Apply(Database),
                                                       ctx.Apply(IfExists),
                                                       ctx.Apply(Name),
                                                       ctx.Apply(AlterAction));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfAlterDatabase>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SfAlterDatabase node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject and the slot order in
                // GetSlot.
                ctx.Write(node.Alter);
                ctx.Write(node.Database);
                node.IfExists.Serialize(ctx);
                ctx.Write(node.Name);
                ctx.Write(node.AlterAction);
            }

            protected override SfAlterDatabase CreateObject(SerializerContext ctx)
            {
                // Rebuilds the node through the non-validating constructor, reading children in
                // the order WriteChildren wrote them.
                return new SfAlterDatabase((SqlKeyword)ctx.Read(), // alter
                                        (SqlKeyword)ctx.Read(), // database
                                        Option<SqlIfNotExists>.Read(ctx), // ifExists
                                        (SqlName)ctx.Read(), // name
                                        (ISfAlterAction)ctx.Read(), // alterAction
                                        0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfAlterDatabase>
        {
            public Builder(SfAlterDatabase origin = null) : base(origin)
            {
                // The Builder keeps only the members that can be edited: Alter and Database are
                // not stored here and come from the origin or from SfEmit. IfExists is copied only
                // when the origin actually has the clause.
                if (origin != null)
                {
                    if (origin.IfExists.HasValue)
                        ifExists.Value = origin.IfExists.Value;
                    name.Value = origin.Name;
                    alterAction.Value = origin.AlterAction;
                }
            }

            public override int TypeId => SfConstants.AlterDatabase;

            Member<SqlIfNotExists> ifExists;
            /// <summary>
            /// Unlike Name and AlterAction, this setter accepts null, since the clause is optional.
            /// </summary>
            public SqlIfNotExists IfExists { get => ifExists.Value; set => ifExists.SetValue(value, this); }
            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlIfNotExists
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref ifExists);
            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists => ifExists.SetBuilder(builder, this);
            public MemberProxy<SqlIfNotExists> GetIfExistsSlot() => CreateMemberProxy(this, static builder => ref builder.ifExists);

            Member<SqlName> name;
            /// <summary>
            /// Name and AlterAction reject null as soon as they are set.
            /// </summary>
            public SqlName Name { get => name.Value; set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref name);
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => name.SetBuilder(builder, this);
            public MemberProxy<SqlName> GetNameSlot() => CreateMemberProxy(this, static builder => ref builder.name);

            Member<ISfAlterAction> alterAction;
            public ISfAlterAction AlterAction { get => alterAction.Value; set => alterAction.SetValue(value ?? throw new ArgumentNullException(nameof(value), "AlterAction value can't be null."), this); }
            public TBuilder GetAlterActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISfAlterAction
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref alterAction);
            public void SetAlterActionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISfAlterAction => alterAction.SetBuilder(builder, this);
            public MemberProxy<ISfAlterAction> GetAlterActionSlot() => CreateMemberProxy(this, static builder => ref builder.alterAction);

            protected override SfAlterDatabase BuildImpl()
            {
                // When the builder has an origin, it copies that origin; a pending ifExists
                // builder takes priority over a stored value. If name or alterAction yields null
                // here, Copy keeps the origin's member.
                if (Origin != null)
                {
                    return Origin.Copy(ifExists.Builder?.Build() ?? ifExists.Value,
                                       name.GetValue(),
                                       alterAction.GetValue(),
                                       CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the node is emitted from scratch along with any collected
                    // comments; note the argument order differs from CreateAlterDatabase.
                    return SfEmit.Instance.AlterDatabase(
                                       name.GetValue(),
                                       alterAction.GetValue(),
                                       ifExists.Builder?.Build() ?? ifExists.Value,
                                       comments: Comments);
                }
                catch (ArgumentNullException x)
                {
                    // An ArgumentNullException from emitting, caused by a required member never
                    // being set, is turned into the builder's missing-member exception.
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
