/*
 * Represents a RESTORE statement with an optional pages clause and a comma-separated list of files
 * or filegroups, as an immutable syntax-tree node built on the shared restore-database base. The
 * internal constructors check the required members, then hand off to protected constructors that
 * only store fields; the error-node constructors make placeholder nodes. Tree walkers read the six
 * children through GetSlot, and the serializer writes and reads them, all in the same source
 * order. Copy and Replace build new nodes through TSqlEmit. The nested Builder holds mutable
 * member values, and BuildImpl either copies its origin node or emits a fresh one.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Adds Pages and FileOrFilegroups to the members inherited from TSqlRestoreDatabaseBase, which
    /// supplies Restore, Database, DatabaseName and RestoreDatabaseBody.
    /// </summary>
    [GrammarElement("RESTORE", true, false)]
    [Category("Statement", true, false)]
    public class TSqlRestoreDatabasePages : TSqlRestoreDatabaseBase
    {
        /// <summary>
        /// Optional, so a missing pages clause is an empty Option rather than a null field, and
        /// validation does not check it.
        /// </summary>
        [After("DatabaseName")]
        public readonly Option<TSqlKeywordEqualsExpr> Pages;
        /// <summary>
        /// Required: the validating constructors reject a null sequence. Items are separated by
        /// SqlComma tokens.
        /// </summary>
        public readonly Sequence<TSqlFileOrFilegroups, SqlComma> FileOrFilegroups;

        public const string NodeName = "RestoreDatabasePages";
        /// <summary>
        /// Returned as the serializer Key, which links serialized records to this node type.
        /// </summary>
        private const long uniqueKey = 639276723842378918L;
        /// <summary>
        /// The validation call sits in the constructor initializer because that runs before any
        /// body. MemberValidation either throws or returns true, so restore always reaches the
        /// storing overload unchanged. The trailing 0 only picks the protected overload by its
        /// signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlRestoreDatabasePages(TSqlKeyword restore, SqlKeyword database, SqlName databaseName,
            Option<TSqlKeywordEqualsExpr> pages, Sequence<TSqlFileOrFilegroups, SqlComma>
            fileOrFilegroups, Option<TSqlRestoreBody> restoreDatabaseBody) 
        : this(MemberValidation(restore, database, databaseName, fileOrFilegroups) ? restore : null,
            database, databaseName, pages, fileOrFilegroups, restoreDatabaseBody, 0)
        {
        }
        /// <summary>
        /// Reports only the first null required member, checked in the order Restore, Database,
        /// DatabaseName, FileOrFilegroups. Pages and the restore body are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword restore, SqlKeyword database, 
            SqlName databaseName, Sequence<TSqlFileOrFilegroups, SqlComma> fileOrFilegroups)
        {
            // Example: restore set, database null, databaseName null gives "Database", because the
            // nested conditionals stop at the first null.
            string paramter = restore == null ? "Restore" : (database == null ? "Database" :
                         (databaseName == null ? "DatabaseName" : (fileOrFilegroups == null ?
                        "FileOrFilegroups" : null)));
            if (paramter != null)
            {
                throw new ArgumentNullException(paramter, "TSqlRestoreDatabasePages must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Stores members without any null checks. Both the validating constructor and
        /// Serializer.CreateObject reach nodes through this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlRestoreDatabasePages(TSqlKeyword restore, SqlKeyword database, SqlName databaseName,
            Option<TSqlKeywordEqualsExpr> pages, Sequence<TSqlFileOrFilegroups, SqlComma> fileOrFilegroups,
            Option<TSqlRestoreBody> restoreDatabaseBody, int __filler)
        : base(restore, database, databaseName, restoreDatabaseBody, 0)
        {
            this.Pages = pages;
            this.FileOrFilegroups = fileOrFilegroups;
        }
        /// <summary>
        /// Same validation as the first constructor, but the location info is passed by reference
        /// to the location-aware protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlRestoreDatabasePages(TSqlKeyword restore, SqlKeyword database, SqlName databaseName,
            Option<TSqlKeywordEqualsExpr> pages, Sequence<TSqlFileOrFilegroups, SqlComma> fileOrFilegroups,
            Option<TSqlRestoreBody> restoreDatabaseBody, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(restore, database, databaseName, fileOrFilegroups) ?
            restore : null, database, databaseName, pages, fileOrFilegroups, restoreDatabaseBody)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TSqlRestoreDatabasePages(ref LocationInfo locationInfo, TSqlKeyword restore, SqlKeyword database,
            SqlName databaseName, Option<TSqlKeywordEqualsExpr> pages,
            Sequence<TSqlFileOrFilegroups, SqlComma> fileOrFilegroups, Option<TSqlRestoreBody> restoreDatabaseBody)
        : base(ref locationInfo, restore, database, databaseName, restoreDatabaseBody)
        {
            this.Pages = pages;
            this.FileOrFilegroups = fileOrFilegroups;
        }
        /// <summary>
        /// Builds a node with no members set, marked as an error or not by the flag given to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlRestoreDatabasePages(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TSqlRestoreDatabasePages(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Always marks the node as an error. NodeFactory.CreateErrorNode uses this for a location
        /// with no parsed members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlRestoreDatabasePages(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TSqlRestoreDatabasePages(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlConstants.RestoreDatabasePages; }
        }
        /// <summary>
        /// Indexes 0 to 5 follow source order and match SlotCount and the serializer order; any
        /// other index throws. Options and the sequence fill the slot themselves, so an empty Pages
        /// is handled by Option.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Restore);
                case 1:
                    return slot.Fill(Database);
                case 2:
                    return slot.Fill(DatabaseName);
                case 3:
                    return this.Pages.Fill(ref slot);
                case 4:
                    return this.FileOrFilegroups.Fill(ref slot);
                case 5:
                    return this.RestoreDatabaseBody.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases in GetSlot, or walkers would ask for an index that
            // throws.
            get { return 6; }
        }
        /// <summary>
        /// Supplies error nodes and builders for this node type through the shared Factory base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlRestoreDatabasePages, TSqlRestoreDatabasePages.Builder>
        {
            protected override TSqlRestoreDatabasePages CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlRestoreDatabasePages(ref location);
            }

            protected override TSqlRestoreDatabasePages CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlRestoreDatabasePages(text);
            }

            public override TSqlRestoreDatabasePages.Builder CreateBuilder(TSqlRestoreDatabasePages node)
            {
                return new TSqlRestoreDatabasePages.Builder(node);
            }
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlRestoreDatabasePages, TSqlRestoreDatabasePages.Builder> Factory
        {
            // Created on first access and reused after that; the check is not synchronized.
            get { return factory ?? (factory = new NodeFactory()); }
        }        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlRestoreDatabasePages>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the three required members directly and lets the Option and Sequence wrappers
            /// serialize themselves. The order must match CreateObject.
            /// </summary>
            protected override void WriteChildren(TSqlRestoreDatabasePages node, SerializerContext ctx)
            {
                ctx.Write(node.Restore);
                ctx.Write(node.Database);
                ctx.Write(node.DatabaseName);
                node.Pages.Serialize(ctx);
                node.FileOrFilegroups.Serialize<TSqlFileOrFilegroups, SqlComma>(ctx);
                node.RestoreDatabaseBody.Serialize(ctx);
            }

            protected override TSqlRestoreDatabasePages CreateObject(SerializerContext ctx)
            {
                // Reads in the same order WriteChildren wrote and uses the non-validating
                // constructor, so nulls in the stream are not rejected here.
                return new TSqlRestoreDatabasePages((TSqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 
                    (SqlName)ctx.Read(), Option<TSqlKeywordEqualsExpr>.Read(ctx),
                    Sequence<TSqlFileOrFilegroups, SqlComma>.Read(ctx), 
                    Option<TSqlRestoreBody>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// Base-level copy hook. Passing null for pages and fileOrFilegroups makes Copy keep this
        /// node's current values for them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TSqlRestoreDatabaseBase CopyRestoreDatabaseBase(SqlName databaseName, Option<TSqlRestoreBody>? restoreDatabaseBody, ICopyTrackerTokenSource trackerTokenSource)
        {
            SqlName databaseName1 = databaseName;
            Option<TSqlRestoreBody>? restoreDatabaseBody1 = restoreDatabaseBody;
            ICopyTrackerTokenSource trackerTokenSource1 = trackerTokenSource;
            return Copy(databaseName1, null, null, restoreDatabaseBody1, trackerTokenSource1);
        }
        /// <summary>
        /// Any argument left null keeps this node's value. The nullable Option parameters let a
        /// caller tell "keep" (null) apart from "set to an empty Option". Restore and Database are
        /// always reused. Example: Copy(databaseName: n) returns a node with n and every other
        /// member taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRestoreDatabasePages Copy(SqlName? databaseName = default, Option<TSqlKeywordEqualsExpr>? 
            pages = default, Sequence<TSqlFileOrFilegroups, SqlComma>? fileOrFilegroups = default, Option<TSqlRestoreBody>?
            restoreDatabaseBody = default, ICopyTrackerTokenSource? trackerTokenSource = default)
        {
            TSqlRestoreDatabasePages copy = TSqlEmit.Instance.CreateRestoreDatabasePages(this.Restore, this.Database,
                databaseName != null ? databaseName : this.DatabaseName,
                pages != null ? pages.Value : this.Pages,
                fileOrFilegroups != null ? fileOrFilegroups : this.FileOrFilegroups,
                restoreDatabaseBody != null ? restoreDatabaseBody.Value : this.RestoreDatabaseBody);

            // Records the copy against the token source so tracked copies can be related back to
            // this node.
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from all six children after the replacer has been applied to each,
            // so any replaced descendant gives a new node.
            return TSqlEmit.Instance.CreateRestoreDatabasePages(ctx.Apply(this.Restore), ctx.Apply(this.Database),
                 ctx.Apply(this.DatabaseName), ctx.Apply(this.Pages), ctx.Apply(this.FileOrFilegroups), ctx.Apply(this.RestoreDatabaseBody));
        }
        /// <summary>
        /// Mutable counterpart of the node. It holds only DatabaseName, Pages, FileOrFilegroups and
        /// the restore body; Restore and Database come from the origin or from TSqlEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlRestoreDatabasePages>
        {
            BaseBuilder.Member<SqlName> databaseName;
            BaseBuilder.Member<TSqlKeywordEqualsExpr> pages;
            Sequence<TSqlFileOrFilegroups, SqlComma> fileOrFilegroups;
            SequenceBuilder<TSqlFileOrFilegroups, SqlComma> fileOrFilegroupsBuilder;
            BaseBuilder.Member<TSqlRestoreBody> restoreDatabaseBody;
            /// <summary>
            /// Seeds members from an origin node. Pages and the body are copied only when present,
            /// so empty Options leave those members unset.
            /// </summary>
            public Builder(TSqlRestoreDatabasePages origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.databaseName.Value = origin.DatabaseName;
                    if (origin.Pages.HasValue)
                    {
                        this.pages.Value = origin.Pages.Value;
                    }
                    this.fileOrFilegroups = origin.FileOrFilegroups;
                    if (origin.RestoreDatabaseBody.HasValue)
                    {
                        this.restoreDatabaseBody.Value = origin.RestoreDatabaseBody.Value;
                    }
                }
            }
            public override int TypeId
            {
                get { return TSqlConstants.RestoreDatabasePages; }
            }
            public SqlName DatabaseName
            {
                get
                {
                    return this.databaseName.Value;
                }
                set
                {
                    // DatabaseName is required, so null is rejected here at once. The Pages and
                    // body setters accept null.
                    this.databaseName.SetValue(value != null ? value : throw new ArgumentNullException("value", "DatabaseName value can't be null."), this);

                }
            }
            /// <summary>
            /// Returns a nested builder for the member, created through the given factory; its
            /// output takes precedence over the stored value in BuildImpl.
            /// </summary>
            public TBuilder GetDatabaseNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.databaseName);
            }
            public void SetDatabaseNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.databaseName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetDatabaseNameSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's member
                // field in place rather than a copy of it.
                return CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.databaseName);
            }
            public TSqlKeywordEqualsExpr Pages
            {
                get
                {
                    return this.pages.Value;
                }
                set
                {
                    this.pages.SetValue(value, this);
                }
            }
            /// <summary>
            /// Same nested-builder mechanism as for DatabaseName, applied to the pages clause.
            /// </summary>
            public TBuilder GetPagesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : TSqlKeywordEqualsExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.pages);
            }
            public void SetPagesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlKeywordEqualsExpr
            {
                this.pages.SetBuilder(builder, this);
            }
            public MemberProxy<TSqlKeywordEqualsExpr> GetPagesSlot()
            {
                return CreateMemberProxy<Builder, TSqlKeywordEqualsExpr>(this, (Builder builder) => ref builder.pages);
            }
            public SequenceBuilder<TSqlFileOrFilegroups, SqlComma> FileOrFilegroupsBuilder
            {
                get
                {
                    // Created lazily and seeded from the current sequence. Once it exists,
                    // BuildImpl uses its output instead of the fileOrFilegroups field.
                    return this.fileOrFilegroupsBuilder ?? (this.fileOrFilegroupsBuilder = this.CreateSequenceBuilder<TSqlFileOrFilegroups, SqlComma>(this.fileOrFilegroups));
                }
            }
            public Sequence<TSqlFileOrFilegroups, SqlComma> FileOrFilegroups
            {
                get { return this.fileOrFilegroups; }
                set
                {
                    // Assigning a sequence marks the builder modified and drops any sequence
                    // builder, so an earlier builder cannot override the new value at build time.
                    this.fileOrFilegroups = value;
                    this.SetModified();
                    this.fileOrFilegroupsBuilder = null;
                }
            }
            public TSqlRestoreBody RestoreDatabaseBody
            {
                get
                {
                    return this.restoreDatabaseBody.Value;
                }
                set
                {
                    this.restoreDatabaseBody.SetValue(value, this);
                }
            }
            /// <summary>
            /// Same nested-builder mechanism as for DatabaseName, applied to the restore body.
            /// </summary>
            public TBuilder GetRestoreDatabaseBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
               where TNode : TSqlRestoreBody where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.restoreDatabaseBody);
            }
            public void SetRestoreDatabaseBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlRestoreBody
            {
                this.restoreDatabaseBody.SetBuilder(builder, this);
            }
            public MemberProxy<TSqlRestoreBody> GetRestoreDatabaseBodySlot()
            {
                return CreateMemberProxy<Builder, TSqlRestoreBody>(this, (Builder builder) => ref builder.restoreDatabaseBody);
            }
           
            /// <summary>
            /// For each member, a nested builder's output wins over the stored value. With an
            /// origin, the result goes through Copy, which reuses the origin's Restore and Database
            /// and records the copy with CopyTrackerToken.
            /// </summary>
            protected override TSqlRestoreDatabasePages BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.databaseName.GetValue(), Option.New<TSqlKeywordEqualsExpr>(this.pages.Builder?.Build() ?? this.pages.Value), this.fileOrFilegroupsBuilder?.Build() ?? this.fileOrFilegroups, Option.New<TSqlRestoreBody>(this.restoreDatabaseBody.Builder?.Build() ?? this.restoreDatabaseBody.Value), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a fresh node is emitted together with the builder's
                    // comments. A null required member surfaces as ArgumentNullException, which is
                    // converted to a missing-member exception for the caller.
                    return TSqlEmit.Instance.RestoreDatabasePages(this.databaseName.GetValue(), this.pages.Builder?.Build() ?? this.pages.Value, this.fileOrFilegroupsBuilder?.Build() ?? this.fileOrFilegroups, this.restoreDatabaseBody.Builder?.Build() ?? this.restoreDatabaseBody.Value, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
