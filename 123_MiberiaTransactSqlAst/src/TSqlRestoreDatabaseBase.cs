// ReSharper disable All

using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// RESTORE DATABASE statement node with four children: the RESTORE keyword, the DATABASE
    /// keyword, the database name and an optional restore body. They are exposed by index through
    /// GetSlot, rebuilt through Copy, Replace or the nested Builder, and written or read by the
    /// nested Serializer.
    /// </summary>
    [CategoryAttribute("Statement", false)]
    [GrammarElement("RESTORE", true, false)]
    public class TSqlRestoreDatabaseBase : SqlStat, ITSqlAst
    {
        /// <summary>
        /// All four fields are readonly, so changing a node means producing a new one through Copy,
        /// Replace or Builder.
        /// </summary>
        public readonly TSqlKeyword Restore;
        public readonly SqlKeyword Database;
        public readonly SqlName DatabaseName;
        /// <summary>
        /// The body is optional, so GetSlot, Serializer and Copy go through Option's own Fill,
        /// Serialize and HasValue members instead of a null check.
        /// </summary>
        public readonly Option<TSqlRestoreBody> RestoreDatabaseBody;

        public const string NodeName = "RestoreDatabaseBase";

        /// <summary>
        /// Returned by Serializer.Key to tag the serialized data written for this node type.
        /// </summary>
        private const long uniqueKey = 639276723842377366L;

        #region Constructors

        /// <summary>
        /// MemberValidation either throws or returns true, so the ternary always passes restore
        /// through unchanged. It exists so the null checks run inside the this(...) chain before
        /// the protected constructor, which the trailing 0 selects and which does no checking of
        /// its own.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlRestoreDatabaseBase(
            TSqlKeyword restore
            , SqlKeyword database
            , SqlName databaseName
            , Option<TSqlRestoreBody> restoreDatabaseBody
            )
            : this(MemberValidation(restore, database, databaseName) ? restore : null, database, databaseName, restoreDatabaseBody, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
        TSqlKeyword restore
        , SqlKeyword database
        , SqlName databaseName
        )
        {
            // Checks run in declaration order and only the first null is reported. For example,
            // with Database and DatabaseName both null, the exception names "Database".
            // RestoreDatabaseBody is not checked because an empty Option is allowed.
            String failingMember = restore == null ? "Restore"
            : (database == null ? "Database"
            : (databaseName == null ? "DatabaseName"
            : null));

            if(failingMember != null)
            {
                throw new System.ArgumentNullException(failingMember, "TSqlRestoreDatabaseBase must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// This constructor is used by Serialization.NET to create hollow ASTs.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlRestoreDatabaseBase(
            TSqlKeyword restore
            , SqlKeyword database
            , SqlName databaseName
            , Option<TSqlRestoreBody> restoreDatabaseBody
            , int __filler): base(0)
        {
            // Reading the static field makes sure the static constructor has run before any member
            // is assigned. Every constructor opens with this same line.
            _ = InitToken;
            this.Restore = restore;
            this.Database = database;
            this.DatabaseName = databaseName;
            this.RestoreDatabaseBody = restoreDatabaseBody;
        }

        /// <summary>
        /// Same validate-then-delegate pattern as the constructor above, except locationInfo moves
        /// to the front so the protected location-aware constructor is chosen.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlRestoreDatabaseBase(
            TSqlKeyword restore
            , SqlKeyword database
            , SqlName databaseName
            , Option<TSqlRestoreBody> restoreDatabaseBody
            , ref LocationInfo locationInfo
            )
            : this(
                  ref locationInfo
                  , MemberValidation(restore, database, databaseName) ? restore : null
                  , database
                  , databaseName
                  , restoreDatabaseBody)
        {
        }

        /// <summary>
        /// Does no null checks; isError false marks this as a normal node with source location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlRestoreDatabaseBase(
            ref LocationInfo locationInfo
            , TSqlKeyword restore
            , SqlKeyword database
            , SqlName databaseName
            , Option<TSqlRestoreBody> restoreDatabaseBody
            )
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Restore = restore;
            this.Database = database;
            this.DatabaseName = databaseName;
            this.RestoreDatabaseBody = restoreDatabaseBody;
        }

        /// <summary>
        /// Leaves every child field null, so only the location and the caller's isError flag
        /// describe the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlRestoreDatabaseBase(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node around raw text with no children set;
        /// NodeFactory.CreateErrorNode(text) reaches this path.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlRestoreDatabaseBase(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always an error node with no children; NodeFactory.CreateErrorNode(location) uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlRestoreDatabaseBase(ref LocationInfo locationInfo) :
            base (ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlRestoreDatabaseBase(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion // Constructors

        /// <summary>
        /// This node's type id. Used mostly during (de)serialization.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.RestoreDatabaseBase; } }

        /// <summary>
        /// Fills the given slot depending on the given index.
        /// </summary>
        /// <param name="index">The slot index. It must be an integer between 0 and (<see cref="SlotCount"/> - 1).</param>
        /// <param name="slot">The slot to fill.</param>
        /// <returns>The number of filled slots (1, on this class); 0 if <paramref name="slot"/> was NULL.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0 to 3 follow field order and match SlotCount of 4. Index 3 delegates to the
            // Option, so filling the optional body depends on Option.Fill rather than slot.Fill.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Restore);
                case 1:
                    return slot.Fill(Database);
                case 2:
                    return slot.Fill(DatabaseName);
                case 3:
                    return RestoreDatabaseBody.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        /// <summary>
        /// Supplies the error-node constructors and builders that the shared Factory base needs for
        /// this node type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TSqlRestoreDatabaseBase, Builder>
        {
            /// <summary>
            /// Creates an error node with the given location info.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override TSqlRestoreDatabaseBase CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlRestoreDatabaseBase(ref location);
            }

            /// <summary>
            /// Creates an error node with the content given.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override TSqlRestoreDatabaseBase CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlRestoreDatabaseBase(text);
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(TSqlRestoreDatabaseBase node)
            {
                return new Builder(node);
            }
        }

        #region Copy type methods
        /// <summary>
        /// Exposes a factory object used internally to create new nodes
        /// using a builder (typically an instance of <see cref="BaseBuilder"/>).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TSqlRestoreDatabaseBase, TSqlRestoreDatabaseBase.Builder> Factory
        {
            // The factory is created lazily on first access and reused afterwards.
            get { return factory ?? (factory = new NodeFactory()); } 
        }

        private static NodeFactory factory;

        /// <summary>
        /// Only the name and body can be replaced; the Restore and Database keywords always carry
        /// over. The nullable Option separates "keep current" (null) from "set": passing an empty
        /// Option clears the body, while omitting the argument keeps it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlRestoreDatabaseBase Copy(
            SqlName databaseName = null
            , Option<TSqlRestoreBody>? restoreDatabaseBody = null
            , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyRestoreDatabaseBase(databaseName, restoreDatabaseBody, trackerTokenSource);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected virtual TSqlRestoreDatabaseBase CopyRestoreDatabaseBase(
            SqlName databaseName
            , Option<TSqlRestoreBody>? restoreDatabaseBody
            , ICopyTrackerTokenSource trackerTokenSource)
        {
            // A null databaseName falls back to the current name, so Copy() with no arguments
            // yields an equal node.
            var result = TSqlEmit.Instance.CreateRestoreDatabaseBase(
                this.Restore
                , this.Database
                , databaseName ?? this.DatabaseName
                , restoreDatabaseBody.HasValue ? restoreDatabaseBody.Value : this.RestoreDatabaseBody
                );
            // Records the new node as a copy of this one through the given token source before
            // returning it.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, Replace passes every child, the keywords included, through the replacer
            // context, so any of them can be swapped.
            return
                TSqlEmit.Instance.CreateRestoreDatabaseBase(
                ctx.Apply(this.Restore)
                , ctx.Apply(this.Database)
                , ctx.Apply(this.DatabaseName)
                , ctx.Apply(this.RestoreDatabaseBody)
                );
        }
        #endregion // Copy type methods

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        /// <summary>
        /// Used internally to force type constructors initialization.
        /// </summary>
        private static readonly Nil InitToken;
        static TSqlRestoreDatabaseBase()
        {
            // Ties this type's initialization to TSqlLanguageServices, so its static setup is in
            // place before any node of this type exists.
            InitToken = TSqlLanguageServices.InitToken;
        }

        #region Serialization support
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlRestoreDatabaseBase>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Write order must match the read order in CreateObject: Restore, Database,
            /// DatabaseName, then the body. Reordering either side would cast the wrong value.
            /// </summary>
            protected override void WriteChildren(TSqlRestoreDatabaseBase node, SerializerContext ctx)
            {
                ctx.Write(node.Restore);
                ctx.Write(node.Database);
                ctx.Write(node.DatabaseName);
                node.RestoreDatabaseBody.Serialize(ctx);
            }

            protected override TSqlRestoreDatabaseBase CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized nodes skip MemberValidation and may
                // hold null children.
                return new TSqlRestoreDatabaseBase(
                    (TSqlKeyword)ctx.Read()
                    , (SqlKeyword)ctx.Read()
                    , (SqlName)ctx.Read()
                    , Option<TSqlRestoreBody>.Read(ctx)
                    ,0);
            }
        }
        #endregion // Serialization support

        /// <summary>
        /// Provides a way to edit an already created node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlRestoreDatabaseBase>
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Builder(TSqlRestoreDatabaseBase origin = null)
                : base(origin)
            {
                // The builder tracks only DatabaseName and the body. The keywords stay with origin
                // and come back through Copy in BuildImpl.
                if (origin != null)
                {
                    this.databaseName.Value = origin.DatabaseName;
                    if (origin.RestoreDatabaseBody.HasValue)
                    {
                        this.restoreDatabaseBody.Value = origin.RestoreDatabaseBody.Value;
                    }
                }
            }

            public override int TypeId { [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]get { return TSqlConstants.RestoreDatabaseBase; } }

            #region Members
            private BaseBuilder.Member<SqlName> databaseName;
            public SqlName DatabaseName
			{
				get { return databaseName.Value; }
				set
				{
					// A null name is rejected at assignment, whereas the body setter below accepts
					// null.
					databaseName.SetValue(value ?? throw new ArgumentNullException("value", "DatabaseName value can't be null."), this);
				}
			}
			public TBuilder GetDatabaseNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlName, TNode, TBuilder>(factory, ref databaseName);
			}
			public void SetDatabaseNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				databaseName.SetBuilder(builder, this);
			}
			public MemberProxy<SqlName> GetDatabaseNameSlot()
			{
				return CreateMemberProxy(this, b => ref b.databaseName);
			}

            private BaseBuilder.Member<TSqlRestoreBody> restoreDatabaseBody;
            public TSqlRestoreBody RestoreDatabaseBody
			{
				get { return restoreDatabaseBody.Value; }
				set
				{
					restoreDatabaseBody.SetValue(value, this);
				}
			}
			public TBuilder GetRestoreDatabaseBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: TSqlRestoreBody where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<TSqlRestoreBody, TNode, TBuilder>(factory, ref restoreDatabaseBody);
			}
			public void SetRestoreDatabaseBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlRestoreBody
			{
				restoreDatabaseBody.SetBuilder(builder, this);
			}
			public MemberProxy<TSqlRestoreBody> GetRestoreDatabaseBodySlot()
			{
				return CreateMemberProxy(this, b => ref b.restoreDatabaseBody);
			}
            #endregion // Members

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override TSqlRestoreDatabaseBase BuildImpl()
            {
                // With an origin, building is a Copy. A nested body builder, if set, takes
                // precedence over a stored body value, and base.CopyTrackerToken records the
                // result as a copy of origin.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                    databaseName.GetValue()
                    , Zenletia.Common.AST.Option.New<TSqlRestoreBody>(this.restoreDatabaseBody.Builder?.Build() ?? restoreDatabaseBody.Value)
                    , base.CopyTrackerToken);
                }

                // Without an origin there are no keywords to carry over. Any ArgumentNullException
                // raised while building is rethrown through GetMissingMemberException so it
                // reports the missing member.
                try
                {
                    return TSqlEmit.Instance.RestoreDatabaseBase(
                    databaseName.GetValue()
                    , this.restoreDatabaseBody.Builder?.Build() ?? restoreDatabaseBody.Value
                    , base.Comments);
                }
                catch(ArgumentNullException e)
                {
                    throw base.GetMissingMemberException(e);
                }
            }
        }// Builder
    }// TSqlRestoreDatabaseBase
}
