/*
 * Represents a Snowflake `ALTER TABLE ... RENAME TO` statement as an immutable syntax node with
 * eight children: the ALTER and TABLE keywords, an optional if-exists clause, a comma-separated
 * table name sequence, an action sequence, the RENAME and TO keywords, and the new table name.
 * GetSlot, Serializer.WriteChildren, Serializer.CreateObject and Replace all walk these children
 * in that same fixed order, so a change to one must be mirrored in the others. Internal
 * constructors null-check the members before delegating to protected constructors, which store the
 * three rename-specific members and hand the shared ALTER TABLE parts to the SfAlterTableStatement
 * constructor. Copy and Replace produce new nodes through SfEmit.Instance.CreateAlterTableRename.
 * The nested Builder collects edits and turns them into a node through Copy when it started from
 * an existing node, or through SfEmit.Instance.AlterTableRename otherwise.
 */
using System;
using Zenletia.Common.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfAlterTableRename : SfAlterTableStatement
    {
        /// <summary>
        /// Set only by the two member-taking protected constructors; the error-node and text
        /// constructors leave Rename, To and NewTableName null.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Rename;
        public readonly Miberia.AnsiSql.AST.SqlKeyword To;
        public readonly Miberia.AnsiSql.AST.SqlName NewTableName;

        public const string NodeName = "AlterTableRename";
        /// <summary>
        /// Created lazily by the Factory property on first access.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type to the serialization layer through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276724022807522L;

        /// <summary>
        /// Calls MemberValidation inside the this(...) argument list so the null checks run before
        /// any base constructor. The ternary always yields alter, because MemberValidation either
        /// returns true or throws. The trailing 0 selects the protected overload. ifExists is not
        /// checked.
        /// </summary>
        internal SfAlterTableRename
        (
            Miberia.AnsiSql.AST.SqlKeyword alter,
            Miberia.AnsiSql.AST.SqlKeyword table,
            Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists,
            Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tableName,
            Sequence<Miberia.AnsiSql.AST.SqlAlterTableAction> alterTableAction,
            Miberia.AnsiSql.AST.SqlKeyword rename,
            Miberia.AnsiSql.AST.SqlKeyword to,
            Miberia.AnsiSql.AST.SqlName newTableName
            )
            : this
            (
                MemberValidation(alter, table, tableName, alterTableAction, rename, to, newTableName) ? alter : null,
                table, ifExists, tableName, alterTableAction,
                rename, to, newTableName, 0
            )
        { }

        /// <summary>
        /// Reports only the first null member in parameter order. For example, if both table and
        /// rename are null, the exception names "Table". ifExists is not a parameter here, so it is
        /// never checked.
        /// </summary>
        private static bool MemberValidation
        (
            Miberia.AnsiSql.AST.SqlKeyword alter,
            Miberia.AnsiSql.AST.SqlKeyword table,
            Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tableName,
            Sequence<Miberia.AnsiSql.AST.SqlAlterTableAction> alterTableAction,
            Miberia.AnsiSql.AST.SqlKeyword rename,
            Miberia.AnsiSql.AST.SqlKeyword to,
            Miberia.AnsiSql.AST.SqlName newTableName
            )
        {
            var n =
                alter == null ? "Alter" :
                table == null ? "Table" :
                tableName == null ? "TableName" :
                alterTableAction == null ? "AlterTableAction" :
                rename == null ? "Rename" :
                to == null ? "To" :
                newTableName == null ? "NewTableName" :
                null;

            if (n != null)
                throw new ArgumentNullException(n, "SfAlterTableRename must not contain null members.");

            return true;
        }

        /// <summary>
        /// The unused __filler parameter only gives this overload a signature distinct from the
        /// internal validating one. It performs no null checks, so callers reaching it directly,
        /// such as Serializer.CreateObject, must supply the members themselves.
        /// </summary>
        protected SfAlterTableRename
        (
            Miberia.AnsiSql.AST.SqlKeyword alter,
            Miberia.AnsiSql.AST.SqlKeyword table,
            Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists,
            Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tableName,
            Sequence<Miberia.AnsiSql.AST.SqlAlterTableAction> alterTableAction,
            Miberia.AnsiSql.AST.SqlKeyword rename,
            Miberia.AnsiSql.AST.SqlKeyword to,
            Miberia.AnsiSql.AST.SqlName newTableName,
            int __filler
            )
            :
            base
            (
                alter, table, ifExists, tableName, alterTableAction,
                0
            )
        {
            Rename = rename;
            To = to;
            NewTableName = newTableName;
        }

        /// <summary>
        /// Same validation-first pattern as the locationless internal constructor, but it forwards
        /// the caller's LocationInfo by ref to the protected overload.
        /// </summary>
        internal SfAlterTableRename
        (
            Miberia.AnsiSql.AST.SqlKeyword alter,
            Miberia.AnsiSql.AST.SqlKeyword table,
            Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists,
            Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tableName,
            Sequence<Miberia.AnsiSql.AST.SqlAlterTableAction> alterTableAction,
            Miberia.AnsiSql.AST.SqlKeyword rename,
            Miberia.AnsiSql.AST.SqlKeyword to,
            Miberia.AnsiSql.AST.SqlName newTableName,
            ref LocationInfo locationInfo
            )
            :
            this
            (
                ref locationInfo,
                MemberValidation(alter, table, tableName, alterTableAction, rename, to, newTableName) ? alter : null,
                table, ifExists, tableName, alterTableAction,
                rename, to, newTableName
            )
        { }

        /// <summary>
        /// Non-validating counterpart that carries location information; it stores the three
        /// rename-specific members after the base constructor runs.
        /// </summary>
        protected SfAlterTableRename
        (
            ref LocationInfo locationInfo,
            Miberia.AnsiSql.AST.SqlKeyword alter,
            Miberia.AnsiSql.AST.SqlKeyword table,
            Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists,
            Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tableName,
            Sequence<Miberia.AnsiSql.AST.SqlAlterTableAction> alterTableAction,
            Miberia.AnsiSql.AST.SqlKeyword rename,
            Miberia.AnsiSql.AST.SqlKeyword to,
            Miberia.AnsiSql.AST.SqlName newTableName
            )
            :
            base
            (
                ref locationInfo,
                alter, table, ifExists, tableName, alterTableAction
            )
        {
            Rename = rename;
            To = to;
            NewTableName = newTableName;
        }
        
        /// <summary>
        /// Builds an error node at the given location; isError is passed straight to the base. No
        /// child members are set.
        /// </summary>
        protected SfAlterTableRename(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;) to build an error node
        /// from raw text.
        /// </summary>
        protected internal SfAlterTableRename(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Always passes true for isError; NodeFactory.CreateErrorNode(ref LocationInfo) uses this
        /// overload.
        /// </summary>
        protected internal SfAlterTableRename(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        protected SfAlterTableRename(PlainAtom node) : base(node) { }
        
        protected override int AstType => SfConstants.AlterTableRename;

        /// <summary>
        /// Maps indexes 0–7 to the children in constructor and serialization order. The optional
        /// clause and the two sequences fill the slot through their own Fill methods, while single
        /// nodes go through slot.Fill. Any index outside 0–7 throws, and SlotCount must stay equal
        /// to the number of cases.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Alter);
                case 1: return slot.Fill(Table);
                case 2: return IfExists.Fill(ref slot);
                case 3: return TableName.Fill(ref slot);
                case 4: return AlterTableAction.Fill(ref slot);
                case 5: return slot.Fill(Rename);
                case 6: return slot.Fill(To);
                case 7: return slot.Fill(NewTableName);
            }
            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount => 8;

        /// <summary>
        /// Lazily creates the shared NodeFactory on first access and returns the same instance
        /// afterwards.
        /// </summary>
        public static Factory<SfAlterTableRename, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Supplies error nodes and builders for this node type to the generic factory machinery.
        /// </summary>
        private class NodeFactory : Factory<SfAlterTableRename, Builder>
        {
            protected override SfAlterTableRename CreateErrorNode(ref LocationInfo location)
            {
                return new SfAlterTableRename(ref location);
            }

            protected override SfAlterTableRename CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfAlterTableRename(text);
            }

            public override Builder CreateBuilder(SfAlterTableRename node)
            {
                return new Builder(node);
            }

        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization layer can discover
        /// it without a direct reference.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfAlterTableRename>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the children in slot order. CreateObject reads them back positionally, so the
            /// two sequences must match exactly.
            /// </summary>
            protected override void WriteChildren(SfAlterTableRename node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Table);
                node.IfExists.Serialize(ctx);
                node.TableName.Serialize(ctx);
                node.AlterTableAction.Serialize(ctx);
                ctx.Write(node.Rename);
                ctx.Write(node.To);
                ctx.Write(node.NewTableName);
            }

            /// <summary>
            /// Reads each child in the order WriteChildren wrote it. The final 0 selects the
            /// protected non-validating constructor, so null members are not rejected during
            /// deserialization.
            /// </summary>
            protected override SfAlterTableRename CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SfAlterTableRename
                (
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    Option<Miberia.AnsiSql.AST.SqlIfNotExists>.Read(ctx),
                    Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma>.Read(ctx),
                    Sequence<Miberia.AnsiSql.AST.SqlAlterTableAction>.Read(ctx),
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlName)ctx.Read(),
                    0
                );
            }
        }

        /// <summary>
        /// Forwards edits to the shared ALTER TABLE parts into Copy. It passes null for
        /// newTableName, so the current new name is kept.
        /// </summary>
        protected override SfAlterTableStatement CopyAlterTableStatement(Option<Miberia.AnsiSql.AST.SqlIfNotExists>? ifExists, Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tableName, Sequence<Miberia.AnsiSql.AST.SqlAlterTableAction> alterTableAction, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(ifExists, tableName, alterTableAction, null, trackerTokenSource);
        }

        /// <summary>
        /// A null argument means "keep the current value". ifExists is a nullable Option so that
        /// "not given" (no HasValue) differs from an explicitly supplied, possibly empty, Option.
        /// Alter, Table, Rename and To are always reused. For example, Copy(newTableName: x) keeps
        /// every other child and replaces only the name. The result is registered with the tracker
        /// token source through TrackCopy.
        /// </summary>
        public SfAlterTableRename Copy
            (
                Option<Miberia.AnsiSql.AST.SqlIfNotExists>? ifExists = null,
                Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tableName = null,
                Sequence<Miberia.AnsiSql.AST.SqlAlterTableAction> alterTableAction = null,
                Miberia.AnsiSql.AST.SqlName newTableName = null,
                Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            SfAlterTableRename n = SfEmit.Instance.CreateAlterTableRename
            (
                Alter, Table,
                ifExists.HasValue ? ifExists.Value : IfExists,
                tableName ?? TableName, alterTableAction ?? AlterTableAction,
                Rename, To, newTableName ?? NewTableName
            );
            TrackCopy(n, trackerTokenSource);
            return n;
        }

        /// <summary>
        /// Runs every child through ctx.Apply in slot order, including the keywords, and emits a
        /// new node from the results.
        /// </summary>
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateAlterTableRename
            (
                ctx.Apply(Alter), ctx.Apply(Table), ctx.Apply(IfExists), ctx.Apply(TableName), ctx.Apply(AlterTableAction),
                ctx.Apply(Rename), ctx.Apply(To), ctx.Apply(NewTableName)
            );
        }

        /// <summary>
        /// Exposes only IfExists, TableName, AlterTableAction and NewTableName for editing. The
        /// keywords come from the origin through Copy, or are left to SfEmit when there is no
        /// origin.
        /// </summary>
        public class Builder : CompoundBuilder<SfAlterTableRename>
        {
            #region Constructors
            /// <summary>
            /// Seeds the builder from origin. ifExists is copied only when origin has a value, so
            /// an empty origin clause leaves the member at its default.
            /// </summary>
            public Builder(SfAlterTableRename origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.IfExists.HasValue)
                        this.ifExists.Value = origin.IfExists.Value;
                    this.tableName = origin.TableName;
                    this.alterTableAction = origin.AlterTableAction;
                    this.newTableName.Value = origin.NewTableName;
                }
            }
            #endregion Constructors

            public override int TypeId => SfConstants.AlterTableRename;

            #region IfExists
                
            Member<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists;
            public Miberia.AnsiSql.AST.SqlIfNotExists IfExists
            {
                get => ifExists.Value;
                set => ifExists.SetValue(value, this);
            }

            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlIfNotExists
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlIfNotExists, TNode, TBuilder>(factory, ref ifExists);
            }

            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlIfNotExists
            {
                this.ifExists.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlIfNotExists> GetIfExistsSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.ifExists);
            }

            #endregion IfExists
                        
            #region TableName
                
            Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tableName;
            SequenceBuilder<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tableNameBuilder;
            /// <summary>
            /// Created on first access from the current tableName. Once it exists, BuildImpl
            /// prefers its output over the tableName field.
            /// </summary>
            public SequenceBuilder<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> TableNameBuilder =>
                tableNameBuilder ?? (tableNameBuilder = CreateSequenceBuilder(tableName));
            public Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> TableName
            {
                get => tableName;
                // Clearing tableNameBuilder after assignment keeps BuildImpl from using a stale
                // builder in place of the newly set sequence.
                set
                {
                    this.tableName = value;
                    SetModified();
                    this.tableNameBuilder = null;
                }
            }

            #endregion TableName
    
            #region AlterTableAction
                
            Sequence<Miberia.AnsiSql.AST.SqlAlterTableAction> alterTableAction;
            SequenceBuilder<Miberia.AnsiSql.AST.SqlAlterTableAction> alterTableActionBuilder;
            /// <summary>
            /// Lazily created from the current alterTableAction and, once it exists, takes
            /// precedence in BuildImpl, just like TableNameBuilder.
            /// </summary>
            public SequenceBuilder<Miberia.AnsiSql.AST.SqlAlterTableAction> AlterTableActionBuilder =>
                alterTableActionBuilder ?? (alterTableActionBuilder = CreateSequenceBuilder(alterTableAction));
            public Sequence<Miberia.AnsiSql.AST.SqlAlterTableAction> AlterTableAction
            {
                get => alterTableAction;
                // Dropping alterTableActionBuilder makes the assigned sequence the value BuildImpl
                // uses.
                set
                {
                    this.alterTableAction = value;
                    SetModified();
                    this.alterTableActionBuilder = null;
                }
            }

            #endregion AlterTableAction
            
            
            #region NewTableName
                
            Member<Miberia.AnsiSql.AST.SqlName> newTableName;
            public Miberia.AnsiSql.AST.SqlName NewTableName
            {
                get => newTableName.Value;
                // Rejects null, because the node requires a new table name.
                set => newTableName.SetValue(value ?? throw new ArgumentNullException("value", "NewTableName value can't be null."), this);
            }

            public TBuilder GetNewTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref newTableName);
            }

            public void SetNewTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
            {
                this.newTableName.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNewTableNameSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.newTableName);
            }

            #endregion NewTableName
            
            /// <summary>
            /// For each member, a nested builder's output wins over the stored value. With an
            /// origin, the result goes through Copy; Option.New always supplies ifExists, so Copy
            /// uses it instead of the origin's clause. Without an origin, the emitter builds the
            /// node and attaches Comments.
            /// </summary>
            protected override SfAlterTableRename BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy
                    (
                        Option.New(((IBuilder<Miberia.AnsiSql.AST.SqlIfNotExists>)ifExists.Builder)?.Build() ?? ifExists.Value),
                        tableNameBuilder?.Build() ?? tableName,
                        alterTableActionBuilder?.Build() ?? alterTableAction, newTableName.GetValue(),
                        CopyTrackerToken
                    );

                // An ArgumentNullException raised for an unset member is converted by
                // GetMissingMemberException into the builder's missing-member error.
                try
                {
                    return SfEmit.Instance.AlterTableRename
                    (
                        newTableName.GetValue(), ((IBuilder<Miberia.AnsiSql.AST.SqlIfNotExists>)ifExists.Builder)?.Build() ?? ifExists.Value,
                        tableNameBuilder?.Build() ?? tableName,
                        alterTableActionBuilder?.Build() ?? alterTableAction, Comments
                    );
                }
                catch (ArgumentNullException x) { throw GetMissingMemberException(x); }
            }
        }
    }
}
