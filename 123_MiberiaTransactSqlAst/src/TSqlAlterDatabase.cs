/*
 * Defines the syntax tree node for an ALTER DATABASE statement, holding the ALTER and DATABASE
 * keywords, a choice between a database name and a keyword, and an options node. Public
 * constructors validate that no member is null, and protected ones assign fields without checks
 * for serializer and error-node use. GetSlot and SlotCount expose the four children by fixed
 * index. Copy and Replace rebuild the node through TSqlEmit. The nested Builder collects changes
 * to the name and options and produces a new node on build, either by copying its origin or by
 * emitting a fresh statement.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Immutable node: all four members are readonly and are set only in constructors, so edits go
    /// through Copy, Replace or Builder.
    /// </summary>
    public class TSqlAlterDatabase : SqlDataDefinitionLanguage, ITSqlAst, IAst, IVisitable<IAst>, ILocatable
    {
        public readonly SqlKeyword Alter;

        public readonly SqlKeyword Database;

        /// <summary>
        /// Holds either a SqlName or a SqlKeyword; validation treats a choice whose Value is null
        /// as missing.
        /// </summary>
        public readonly Choice<SqlName, SqlKeyword> DatabaseNameOrCurrent;

        public readonly ITSqlAlterDatabaseOptions DatabaseOptions;

        public const string NodeName = "AlterDatabase";

        private static readonly Nil InitToken;

        /// <summary>
        /// Created on first access to the Factory property and reused after that.
        /// </summary>
        private static TSqlAlterDatabase.NodeFactory factory;

        /// <summary>
        /// The Serializer's Key returns this same value, and that key must stay distinct from every
        /// other node type's key.
        /// </summary>
        private const long uniqueKey = 639276723841986438L;

        [ExcludeFromCodeCoverage]
        internal TSqlAlterDatabase(SqlKeyword alter, SqlKeyword database, Choice<SqlName, SqlKeyword> databaseNameOrCurrent, ITSqlAlterDatabaseOptions databaseOptions)
            : this(MemberValidation(alter, database, databaseNameOrCurrent, databaseOptions) ? alter : null, database, databaseNameOrCurrent, databaseOptions, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlAlterDatabase(SqlKeyword alter, SqlKeyword database, Choice<SqlName, SqlKeyword> databaseNameOrCurrent, ITSqlAlterDatabaseOptions databaseOptions, int __filler)
            : base(0)
        {
            // Reads InitToken so that the static constructor has run, copying
            // TSqlLanguageServices.InitToken, before any node exists.
            _ = InitToken;
            Alter = alter;
            Database = database;
            DatabaseNameOrCurrent = databaseNameOrCurrent;
            DatabaseOptions = databaseOptions;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlAlterDatabase(SqlKeyword alter, SqlKeyword database, Choice<SqlName, SqlKeyword> databaseNameOrCurrent, ITSqlAlterDatabaseOptions databaseOptions, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, database, databaseNameOrCurrent, databaseOptions) ? alter : null, database, databaseNameOrCurrent, databaseOptions)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlAlterDatabase(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword database, Choice<SqlName, SqlKeyword> databaseNameOrCurrent, ITSqlAlterDatabaseOptions databaseOptions)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Alter = alter;
            Database = database;
            DatabaseNameOrCurrent = databaseNameOrCurrent;
            DatabaseOptions = databaseOptions;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlAlterDatabase(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlAlterDatabase(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlAlterDatabase(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlAlterDatabase(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.AlterDatabase;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Alter);
                case 1:
                    return slot.Fill(this.Database);
                case 2:
                    return this.DatabaseNameOrCurrent.Fill(ref slot);
                case 3:
                    return slot.Fill(DatabaseOptions);
            }
            // Any index outside 0 to 3, negative ones included, lands here.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword database, Choice<SqlName, SqlKeyword> databaseNameOrCurrent, ITSqlAlterDatabaseOptions databaseOptions)
        {
            // Checks members in declaration order and reports only the first null one; for
            // example, if both database and databaseOptions are null, the exception names
            // "Database".
            string memberName = (alter == null ? "Alter" : ((database == null) ? "Database" : ((databaseNameOrCurrent.Value == null) ? "DatabaseNameOrCurrent" : ((databaseOptions == null) ? "DatabaseOptions" : null))));
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "TSqlAlterDatabase must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlAlterDatabase, TSqlAlterDatabase.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new TSqlAlterDatabase.NodeFactory());
            }
        }

        /// <summary>
        /// Callers pass only the members to change; Alter and Database always come from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAlterDatabase Copy(Choice<SqlName, SqlKeyword> databaseNameOrCurrent = default(Choice<SqlName, SqlKeyword>), ITSqlAlterDatabaseOptions databaseOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A default Choice argument is detected by comparing its Kind with the default Kind
            // and keeps the current name; a null databaseOptions keeps the current options.
            TSqlAlterDatabase result = TSqlEmit.Instance.CreateAlterDatabase(this.Alter, this.Database, (databaseNameOrCurrent.Kind == default(Choice<SqlName, SqlKeyword>).Kind) ? this.DatabaseNameOrCurrent : databaseNameOrCurrent, databaseOptions ?? DatabaseOptions);
            // Registers the new node as a copy of this one with the tracker source, if one is
            // given.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through the replacer context and a new node is emitted from the
            // results.
            return TSqlEmit.Instance.CreateAlterDatabase(ctx.Apply(this.Alter), ctx.Apply(this.Database), ctx.Apply(this.DatabaseNameOrCurrent), ctx.Apply(DatabaseOptions));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TSqlLanguageServices.Instance;
            }
        }

        static TSqlAlterDatabase()
        {
            TSqlAlterDatabase.InitToken = TSqlLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlAlterDatabase, TSqlAlterDatabase.Builder>
        {
            protected override TSqlAlterDatabase CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlAlterDatabase(ref location);
            }

            protected override TSqlAlterDatabase CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlAlterDatabase(text);
            }

            public override TSqlAlterDatabase.Builder CreateBuilder(TSqlAlterDatabase node)
            {
                return new TSqlAlterDatabase.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlAlterDatabase>
        {
            public override long Key
            {
                get
                {
                    return 639276723841986438L;
                }
            }

            protected override void WriteChildren(TSqlAlterDatabase node, SerializerContext ctx)
            {
                // Write order is Alter, Database, name choice, options; CreateObject must read in
                // exactly this order.
                ctx.Write<SqlKeyword>(node.Alter);
                ctx.Write<SqlKeyword>(node.Database);
                node.DatabaseNameOrCurrent.Serialize(ctx);
                ctx.Write<ITSqlAlterDatabaseOptions>(node.DatabaseOptions);
            }

            protected override TSqlAlterDatabase CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, which matches the write order; the filler
                // overload skips null validation on read.
                return new TSqlAlterDatabase((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Choice<SqlName, SqlKeyword>.Read(ctx), (ITSqlAlterDatabaseOptions)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlAlterDatabase>
        {
            public Builder(TSqlAlterDatabase origin = null)
                : base(origin)
            {
                // Without an origin, both fields start empty, and BuildImpl fails on the missing
                // members.
                if (origin != null)
                {
                    databaseNameOrCurrent = origin.DatabaseNameOrCurrent;
                    databaseOptions.Value = origin.DatabaseOptions;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.AlterDatabase;
                }
            }

            public ChoiceBuilder<SqlName, SqlKeyword> DatabaseNameOrCurrentBuilder
            {
                get
                {
                    // Created lazily from the current choice; once it exists, BuildImpl uses its
                    // result instead of the stored value.
                    return databaseNameOrCurrentBuilder ?? (databaseNameOrCurrentBuilder = CreateChoiceBuilder(databaseNameOrCurrent));
                }
            }

            public Choice<SqlName, SqlKeyword> DatabaseNameOrCurrent
            {
                get
                {
                    return this.databaseNameOrCurrent;
                }
                set
                {
                    // The null check applies only to builders without an origin.
                    if (Origin == null && value.Value == null)
                        throw new ArgumentNullException("value", $"{nameof(DatabaseNameOrCurrent)} value can't be null.");
                    this.databaseNameOrCurrent = value;
                    this.SetModified();
                    // Discards any choice builder so that a stale one does not override the value
                    // just assigned in BuildImpl.
                    this.databaseNameOrCurrentBuilder = null;
                }
            }

            public ITSqlAlterDatabaseOptions DatabaseOptions
            {
                get
                {
                    return this.databaseOptions.Value;
                }
                set
                {
                    // Null is rejected whether or not the builder has an origin.
                    this.databaseOptions.SetValue(value ?? throw new ArgumentNullException("value", $"{nameof(DatabaseOptions)} value can't be null."), this);
                }
            }

            public TBuilder GetDatabaseOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ITSqlAlterDatabaseOptions where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a typed builder for the options slot, created through the given factory
                // and stored in the databaseOptions member.
                return this.GetBuilder<ITSqlAlterDatabaseOptions, TNode, TBuilder>(factory, ref this.databaseOptions);
            }

            public void SetDatabaseOptionsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ITSqlAlterDatabaseOptions
            {
                this.databaseOptions.SetBuilder(builder, this);
            }

            public MemberProxy<ITSqlAlterDatabaseOptions> GetDatabaseOptionsSlot()
            {
                // Gives outside code by-ref access to the databaseOptions member through a proxy.
                return CreateMemberProxy<TSqlAlterDatabase.Builder, ITSqlAlterDatabaseOptions>(this, new MemberAccessor<ITSqlAlterDatabaseOptions, TSqlAlterDatabase.Builder>((TSqlAlterDatabase.Builder builder) => ref builder.databaseOptions));
            }

            protected override TSqlAlterDatabase BuildImpl()
            {
                // With an origin, the result is a Copy of it, so its Alter and Database keywords
                // are kept.
                if (base.Origin != null)
                {
                    TSqlAlterDatabase origin = base.Origin;
                    Choice<SqlName, SqlKeyword> databaseNameOrCurrent;
                    if (this.databaseNameOrCurrentBuilder == null)
                    {
                        databaseNameOrCurrent = this.databaseNameOrCurrent;
                    }
                    else
                    {
                        // Stores the built choice back in the field, so DatabaseNameOrCurrent then
                        // returns what was used.
                        databaseNameOrCurrent = (this.databaseNameOrCurrent = this.databaseNameOrCurrentBuilder.Build());
                    }
                    return origin.Copy(databaseNameOrCurrent, this.databaseOptions.GetValue(), CopyTrackerToken);
                }
                try
                {
                    TSqlEmit instance = TSqlEmit.Instance;
                    Choice<SqlName, SqlKeyword> databaseNameOrCurrent2;
                    if (this.databaseNameOrCurrentBuilder == null)
                    {
                        databaseNameOrCurrent2 = this.databaseNameOrCurrent;
                    }
                    else
                    {
                        databaseNameOrCurrent2 = (this.databaseNameOrCurrent = this.databaseNameOrCurrentBuilder.Build());
                    }
                    // Without an origin, only the name, options and comments are passed to
                    // TSqlEmit.AlterDatabase.
                    return instance.AlterDatabase(databaseNameOrCurrent2, this.databaseOptions.GetValue(), base.Comments);
                }
                catch(ArgumentNullException ex)
                {
                    // Converts a null-argument failure from emitting into the base builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }

            private Choice<SqlName, SqlKeyword> databaseNameOrCurrent;

            private ChoiceBuilder<SqlName, SqlKeyword> databaseNameOrCurrentBuilder;

            private BaseBuilder.Member<ITSqlAlterDatabaseOptions> databaseOptions;
        }
    }
}
