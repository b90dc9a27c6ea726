/*
 * Models a table reference that names a table and then a version-or-timestamp clause: the table
 * name, a version-or-timestamp keyword, the keywords Aas and Of, a version expression, and the
 * table-factor options inherited from SqlTableOrQueryFactor. The internal constructors reject null
 * members through MemberValidation and then hand off to protected constructors that only assign
 * fields. GetSlot exposes the six children in a fixed order. The Serializer writes and reads them
 * in that same order. Copy, Replace and the Builder all create new nodes through DbxEmit rather
 * than changing an existing one. The nested NodeFactory supplies error nodes and builders.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Databricks.Sql.Ast
{
    public partial class DbxDeltaTableReference : SqlTableOrQueryFactor, IDbxCompound
    {
        public const string NodeName = "DeltaTableReference";

        /// <summary>
        /// Every constructor reads this field, so the static initializer that reads
        /// DbxLanguageServices.InitToken has run before any node of this type exists.
        /// </summary>
        private static readonly Nil InitToken = DbxLanguageServices.InitToken;

        /// <summary>
        /// Returned by Serializer.Key to tell this node type apart from others in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723787772740L;

        /// <summary>
        /// The AfterAttribute chain orders the members TableOrQuery, VersionOrTimestamp, Aas, Of,
        /// VersionExpression, which is the same order GetSlot uses for slots 0 to 4.
        /// </summary>
        [AfterAttribute("TableOrQuery")]
        public readonly DbxVersionOrTimestampKeyword VersionOrTimestamp;

        [AfterAttribute("VersionOrTimestamp")]
        public readonly SqlKeyword Aas;

        [AfterAttribute("Aas")]
        public readonly SqlKeyword Of;

        [AfterAttribute("Of")]
        public readonly SqlExpr VersionExpression;

        /// <summary>
        /// MemberValidation runs inside the constructor-initializer arguments because no statement
        /// can run before this(...). It either throws or returns true, so tableOrQuery passes
        /// through unchanged. The trailing 0 selects the protected overload that has the __filler
        /// parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DbxDeltaTableReference(
              SqlName tableOrQuery
            , DbxVersionOrTimestampKeyword versionOrTimestamp
            , SqlKeyword aas
            , SqlKeyword of
            , SqlExpr versionExpression
            , Sequence<ISqlTableFactorOption> options
        ) : this(
              MemberValidation(
                    tableOrQuery
                  , versionOrTimestamp
                  , aas
                  , of
                  , versionExpression
                  , options
                  ) ? tableOrQuery : null
            , versionOrTimestamp
            , aas
            , of
            , versionExpression
            , options
            , 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
              SqlName tableOrQuery
            , DbxVersionOrTimestampKeyword versionOrTimestamp
            , SqlKeyword aas
            , SqlKeyword of
            , SqlExpr versionExpression
            , Sequence<ISqlTableFactorOption> options
        )
        {
            // Members are checked in slot order, so the first null one decides the name. For
            // example, if aas and options are both null, the exception names "Aas".
            string name =
                (tableOrQuery == null) ? "TableOrQuery" :
                (versionOrTimestamp == null) ? "VersionOrTimestamp" :
                (aas == null) ? "Aas" :
                (of == null) ? "Of" :
                (versionExpression == null) ? "VersionExpression" :
                (options == null) ? "Options" :
                null;
            if (name != null)
            {
                throw new ArgumentNullException(name, "DbxDeltaTableReference must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The __filler argument only gives this overload a signature distinct from the internal
        /// one. It makes no null checks, so Serializer.CreateObject can rebuild a node here without
        /// validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DbxDeltaTableReference(
              SqlName tableOrQuery
            , DbxVersionOrTimestampKeyword versionOrTimestamp
            , SqlKeyword aas
            , SqlKeyword of
            , SqlExpr versionExpression
            , Sequence<ISqlTableFactorOption> options
            , int __filler
        ) : base(tableOrQuery, options, 0)
        {
            var _ = InitToken;
            this.VersionOrTimestamp = versionOrTimestamp;
            this.Aas = aas;
            this.Of = of;
            this.VersionExpression = versionExpression;
        }

        /// <summary>
        /// Works like the first internal constructor but also passes the source location, by ref,
        /// to the protected overload that takes it first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DbxDeltaTableReference(
              SqlName tableOrQuery
            , DbxVersionOrTimestampKeyword versionOrTimestamp
            , SqlKeyword aas
            , SqlKeyword of
            , SqlExpr versionExpression
            , Sequence<ISqlTableFactorOption> options
            , ref LocationInfo locationInfo
        ) : this(
              ref locationInfo
            , MemberValidation(
                    tableOrQuery
                  , versionOrTimestamp
                  , aas
                  , of
                  , versionExpression
                  , options
                  ) ? tableOrQuery : null
            , versionOrTimestamp
            , aas
            , of
            , versionExpression
            , options
        )
        {
        }

        /// <summary>
        /// Putting LocationInfo first keeps this signature apart from the internal overload; like
        /// the __filler variant, it assigns members without checking them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DbxDeltaTableReference(
              ref LocationInfo locationInfo
            , SqlName tableOrQuery
            , DbxVersionOrTimestampKeyword versionOrTimestamp
            , SqlKeyword aas
            , SqlKeyword of
            , SqlExpr versionExpression
            , Sequence<ISqlTableFactorOption> options
        ) : base(ref locationInfo, tableOrQuery, options)
        {
            var _ = InitToken;
            this.VersionOrTimestamp = versionOrTimestamp;
            this.Aas = aas;
            this.Of = of;
            this.VersionExpression = versionExpression;
        }

        /// <summary>
        /// Builds a node with no members: every own field stays null and only the base records the
        /// location and the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DbxDeltaTableReference(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text; NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;)
        /// calls this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DbxDeltaTableReference(Sequence<PlainAtom> text) : base(text)
        {
            var _ = InitToken;
        }

        /// <summary>
        /// Always marks the node as an error by passing true to the base;
        /// NodeFactory.CreateErrorNode(ref LocationInfo) uses this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DbxDeltaTableReference(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected DbxDeltaTableReference(PlainAtom node) : base(node)
        {
            var _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return DbxConstants.DeltaTableReference; }
        }

        /// <summary>
        /// Indexes 0 to 4 fill single children, and index 5 lets the options sequence fill the slot
        /// itself. Any other index throws ArgumentException, so this switch, SlotCount and the
        /// serializer order must change together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(TableOrQuery);
                case 1: return slot.Fill(VersionOrTimestamp);
                case 2: return slot.Fill(Aas);
                case 3: return slot.Fill(Of);
                case 4: return slot.Fill(VersionExpression);
                case 5: return Options.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 6; }
        }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        public static Factory<DbxDeltaTableReference, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DbxDeltaTableReference, Builder>
        {
            protected override DbxDeltaTableReference CreateErrorNode(ref LocationInfo location)
            {
                return new DbxDeltaTableReference(ref location);
            }

            protected override DbxDeltaTableReference CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DbxDeltaTableReference(text);
            }

            public override Builder CreateBuilder(DbxDeltaTableReference node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Both base copy hooks go through Copy, so only the options and the copy tracking differ
        /// from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlTableOrQueryFactorBase CopyTableOrQueryFactorBase(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(
                options: options,
                trackerTokenSource: trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(
                options: options,
                trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// A null argument keeps this node's value, so Copy can't clear a member. Aas and Of always
        /// come from this node. For example, Copy(versionExpression: e) returns a node with the
        /// same name, keyword, keywords and options but with e. TrackCopy then links the result to
        /// this node through trackerTokenSource.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DbxDeltaTableReference Copy(
              SqlName tableOrQuery = null
            , DbxVersionOrTimestampKeyword versionOrTimestamp = null
            , SqlExpr versionExpression = null
            , Sequence<ISqlTableFactorOption> options = null
            , ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var result = DbxEmit.Instance.CreateDeltaTableReference(
                 tableOrQuery ?? this.TableOrQuery
                , versionOrTimestamp ?? this.VersionOrTimestamp
                , this.Aas
                , this.Of
                , versionExpression ?? this.VersionExpression
                , options ?? this.Options
                );
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Runs ctx over every child in slot order, including Aas, Of and each option, and builds a
        /// new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return DbxEmit.Instance.CreateDeltaTableReference(
                 ctx.Apply<SqlName>(this.TableOrQuery)
                , ctx.Apply<DbxVersionOrTimestampKeyword>(this.VersionOrTimestamp)
                , ctx.Apply<SqlKeyword>(this.Aas)
                , ctx.Apply<SqlKeyword>(this.Of)
                , ctx.Apply<SqlExpr>(this.VersionExpression)
                , ctx.Apply<ISqlTableFactorOption>(this.Options)
                );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return DbxLanguageServices.Instance; }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so it can be found by composition; Key picks it for
        /// this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DbxDeltaTableReference>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            // Added: the writing half the serializer lacked; it writes the members in the slot
            // order CreateObject reads them.
            protected override void WriteChildren(DbxDeltaTableReference node, SerializerContext ctx)
            {
                ctx.Write(node.TableOrQuery);
                ctx.Write(node.VersionOrTimestamp);
                ctx.Write(node.Aas);
                ctx.Write(node.Of);
                ctx.Write(node.VersionExpression);
                node.Options.Serialize(ctx);
            }

            /// <summary>
            /// Reads children in exactly the order WriteChildren writes them; changing either order
            /// breaks round trips. The __filler constructor skips null validation.
            /// </summary>
            protected override DbxDeltaTableReference CreateObject(SerializerContext ctx)
            {
                return new DbxDeltaTableReference(
                      (SqlName)ctx.Read()
                    , (DbxVersionOrTimestampKeyword)ctx.Read()
                    , (SqlKeyword)ctx.Read()
                    , (SqlKeyword)ctx.Read()
                    , (SqlExpr)ctx.Read()
                    , Sequence<ISqlTableFactorOption>.Read(ctx)
                    , 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public partial class Builder : CompoundBuilder<DbxDeltaTableReference>
        {
            // Added: the constructor the builder lacked (NodeFactory.CreateBuilder calls it); it
            // starts from the origin's members.
            public Builder(DbxDeltaTableReference origin = null) : base(origin)
            {
                // The builder keeps no Aas or Of. With an origin, Copy takes them from the origin;
                // without one, DbxEmit.DeltaTableReference is not given them.
                if (origin != null)
                {
                    this.tableOrQuery.Value = origin.TableOrQuery;
                    this.versionOrTimestamp = origin.VersionOrTimestamp;
                    this.versionExpression.Value = origin.VersionExpression;
                    this.options = origin.Options;
                }
            }

            public override int TypeId
            {
                get { return DbxConstants.DeltaTableReference; }
            }

            private Member<SqlName> tableOrQuery;
            public SqlName TableOrQuery
            {
                get { return this.tableOrQuery.Value; }
                // Null is rejected at once, even when an origin exists.
                set { this.tableOrQuery.SetValue(value ?? throw new ArgumentNullException("value", "TableOrQuery value can't be null."), this); }
            }

            /// <summary>
            /// Returns a nested builder for this member, made by factory and kept in the
            /// tableOrQuery member slot.
            /// </summary>
            public TBuilder GetTableOrQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.tableOrQuery);
            }

            public void SetTableOrQueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.tableOrQuery.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetTableOrQuerySlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's own
                // tableOrQuery field.
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.tableOrQuery);
            }

            private DbxVersionOrTimestampKeyword versionOrTimestamp;
            public DbxVersionOrTimestampKeyword VersionOrTimestamp
            {
                get { return this.versionOrTimestamp; }
                // Null is allowed only when an origin exists, because Copy treats null as "keep
                // the origin's keyword". On a fresh builder a null would leave the member missing,
                // so it throws at once.
                set
                {
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "VersionOrTimestamp value can't be null.");
                    }

                    this.versionOrTimestamp = value;
                    this.SetModified();
                }
            }

            private Member<SqlExpr> versionExpression;
            public SqlExpr VersionExpression
            {
                get { return this.versionExpression.Value; }
                set { this.versionExpression.SetValue(value ?? throw new ArgumentNullException("value", "VersionExpression value can't be null."), this); }
            }

            /// <summary>
            /// Same pattern as GetTableOrQueryBuilder, for the versionExpression member.
            /// </summary>
            public TBuilder GetVersionExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.versionExpression);
            }

            public void SetVersionExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.versionExpression.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetVersionExpressionSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.versionExpression);
            }

            private Sequence<ISqlTableFactorOption> options;
            private SequenceBuilder<ISqlTableFactorOption> optionsBuilder;
            public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder
            {
                // Created on first use and seeded from the current options. Once it exists,
                // BuildImpl prefers its output over the options field.
                get { return this.optionsBuilder ?? (this.optionsBuilder = this.CreateSequenceBuilder(this.options)); }
            }

            public Sequence<ISqlTableFactorOption> Options
            {
                get { return this.options; }
                set
                {
                    // Dropping optionsBuilder makes BuildImpl use this new sequence instead of
                    // output from an older sequence builder.
                    this.options = value;
                    this.SetModified();
                    this.optionsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, Copy fills any member left null from the origin and records the copy
            /// with CopyTrackerToken. Without one, the node comes from DbxEmit.DeltaTableReference
            /// along with the builder's Comments.
            /// </summary>
            protected override DbxDeltaTableReference BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                          tableOrQuery: this.tableOrQuery.GetValue()
                        , versionOrTimestamp: this.versionOrTimestamp
                        , versionExpression: this.versionExpression.GetValue()
                        , options: this.optionsBuilder?.Build() ?? this.options
                        , trackerTokenSource: this.CopyTrackerToken);
                }

                try
                {
                    return DbxEmit.Instance.DeltaTableReference(
                          this.tableOrQuery.GetValue()
                        , this.versionOrTimestamp
                        , this.versionExpression.GetValue()
                        , this.optionsBuilder?.Build() ?? this.options
                        , this.Comments);

                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException for a missing member is turned into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
