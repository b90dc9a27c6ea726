/*
 * Represents a Snowflake ALTER TABLE statement as a node: the ANSI SQL ALTER TABLE node plus an
 * optional IfExists clause placed after the TABLE keyword. New nodes come from SfEmit through
 * Copy, Replace or the nested Builder. The validating internal constructors reject null required
 * members before chaining to the protected constructors that store state. GetSlot exposes five
 * children in source order, and the nested Serializer writes and reads them in that same order, so
 * the two must change together. The error constructors build placeholder nodes for NodeFactory and
 * leave IfExists at its default.
 */
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// Adds only IfExists. Alter, Table, TableName and AlterTableAction are held by the base ANSI
    /// node, which receives them from every constructor that takes them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SfAlterTableStatement : Miberia.AnsiSql.AST.SqlAlterTableStatement, ISfAst
    {
        /// <summary>
        /// The After attribute places this optional clause right after Table, which matches slot 2
        /// in GetSlot and the serialization order. MemberValidation does not check IfExists, so an
        /// empty Option is a legal value.
        /// </summary>
        [global::Zenletia.Common.AST.Compound.After(nameof(Table))]
        public readonly Option<Miberia.AnsiSql.AST.SqlIfNotExists> IfExists;
        /// <summary>
        /// Arguments left null keep the current node's value, so Copy(tableName: names) changes
        /// only the table names. Alter and Table cannot be changed here. The work goes through the
        /// virtual CopyAlterTableStatement, which a subclass may override.
        /// </summary>
        public SfAlterTableStatement Copy(Option<Miberia.AnsiSql.AST.SqlIfNotExists>? ifExists = null,
                                          Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tableName = null,
                                          Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlAlterTableAction> alterTableAction = null,
                                          ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return this.CopyAlterTableStatement(ifExists: ifExists,
                                                tableName: tableName,
                                                alterTableAction: alterTableAction,
                                                trackerTokenSource: trackerTokenSource);
        }

        protected virtual SfAlterTableStatement CopyAlterTableStatement(Option<Miberia.AnsiSql.AST.SqlIfNotExists>? ifExists,
                                                                        Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tableName,
                                                                        Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlAlterTableAction> alterTableAction,
                                                                        ICopyTrackerTokenSource trackerTokenSource)
        {
            // Every copy is a new node built by SfEmit. Because of the ?? fallbacks, passing only
            // alterTableAction gives a node that reuses this node's Alter, Table, IfExists and
            // TableName values.
            SfAlterTableStatement n = SfEmit.Instance.CreateAlterTableStatement(alter: this.Alter,
                                                                                table: this.Table,
                                                                                ifExists: ifExists ?? this.IfExists,
                                                                                tableName: tableName ?? this.TableName,
                                                                                alterTableAction: alterTableAction ?? this.AlterTableAction);
            // Registers n as a copy of this node, using the token source passed to Copy, which may
            // be null.
            this.TrackCopy(n, trackerTokenSource);
            return n;
        }

        /// <summary>
        /// The ternary only runs MemberValidation inside the constructor initializer, before any
        /// base constructor runs. MemberValidation returns true or throws, so alter passes through
        /// unchanged. The trailing 0 selects the protected overload that stores the members.
        /// </summary>
        internal SfAlterTableStatement(Miberia.AnsiSql.AST.SqlKeyword alter,
                                       Miberia.AnsiSql.AST.SqlKeyword table,
                                       Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists,
                                       Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tableName,
                                       Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlAlterTableAction> alterTableAction)
            : this(MemberValidation(alter, table, tableName, alterTableAction) ? alter : null, table, ifExists, tableName, alterTableAction, 0)
        {
        }

        /// <summary>
        /// Checks the required members in the order Alter, Table, TableName, AlterTableAction and
        /// throws ArgumentNullException naming the first null one. For example, if both table and
        /// tableName are null, the exception names Table. IfExists is optional and is not checked.
        /// </summary>
        static private bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword alter, Miberia.AnsiSql.AST.SqlKeyword table, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tableName, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlAlterTableAction> alterTableAction)
        {
            String memberName = alter == null ? nameof(Alter) :
                                table == null ? nameof(Table) :
                                tableName == null ? nameof(TableName) :
                                alterTableAction == null ? nameof(AlterTableAction) :
                                null;
            if (memberName != null) throw new ArgumentNullException(memberName, "SfAlterTableStatement must not contain null members.");
            return true;
        }

        /// <summary>
        /// Storage constructor with no validation and no location. The int parameter only separates
        /// its signature from the validating internal overload. The Serializer calls it directly
        /// with members it has already read.
        /// </summary>
        protected SfAlterTableStatement(Miberia.AnsiSql.AST.SqlKeyword alter,
                                        Miberia.AnsiSql.AST.SqlKeyword table,
                                        Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists,
                                        Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tableName,
                                        Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlAlterTableAction> alterTableAction,
                                        int __filler)
            : base(alter, table, tableName, alterTableAction, 0)

        {
          // Reads InitToken, which the static constructor copies from SfLanguageServices. The same
          // read appears in every constructor of this class.
          _ = InitToken;

          this.IfExists = ifExists;
        }

        /// <summary>
        /// Validating overload that also records a source location. It validates, then forwards to
        /// the protected constructor that takes the location first.
        /// </summary>
        internal SfAlterTableStatement(Miberia.AnsiSql.AST.SqlKeyword alter,
                                       Miberia.AnsiSql.AST.SqlKeyword table,
                                       Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists,
                                       Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tableName,
                                       Sequence<Miberia.AnsiSql.AST.SqlAlterTableAction> alterTableAction,
                                       ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, table, tableName, alterTableAction) ? alter : null, table, ifExists, tableName, alterTableAction)
        {
        }

        /// <summary>
        /// Hands the location and the required members to the base. Only IfExists is stored at this
        /// level.
        /// </summary>
        protected SfAlterTableStatement(ref LocationInfo locationInfo,
                                        Miberia.AnsiSql.AST.SqlKeyword alter,
                                        Miberia.AnsiSql.AST.SqlKeyword table,
                                        Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists,
                                        Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tableName,
                                        Sequence<Miberia.AnsiSql.AST.SqlAlterTableAction> alterTableAction)
            : base(ref locationInfo, alter, table, tableName, alterTableAction)
        {
          _ = InitToken;

          this.IfExists = ifExists;
        }

        /// <summary>
        /// Error-node constructor. No members are assigned, so IfExists keeps its default value.
        /// </summary>
        protected SfAlterTableStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
          _ = InitToken;

        }

        /// <summary>
        /// Builds an error node from raw text atoms. NodeFactory's text-based CreateErrorNode uses
        /// this overload.
        /// </summary>
        protected internal SfAlterTableStatement(Sequence<PlainAtom> text)
            : base(text)
        {
          _ = InitToken;

        }

        /// <summary>
        /// Always marks the node as an error by passing true to the base. NodeFactory uses this
        /// overload for location-only error nodes.
        /// </summary>
        protected internal SfAlterTableStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
          _ = InitToken;

        }

        protected SfAlterTableStatement(PlainAtom node)
            : base(node)
        {
          _ = InitToken;

        }



        protected override int AstType
        {
            get { return SfConstants.AlterTableStatement; }
        }
        /// <summary>
        /// Maps child indexes to members in source order: 0 Alter, 1 Table, 2 IfExists, 3
        /// TableName, 4 AlterTableAction. Any other index throws. The keywords fill the slot
        /// directly, while the Option and Sequence members fill it through their own Fill.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Alter);
                case 1:
                    return slot.Fill(this.Table);
                case 2:
                    return this.IfExists.Fill(ref slot);
                case 3:
                    return this.TableName.Fill(ref slot);
                case 4:
                    return this.AlterTableAction.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of indexes GetSlot handles.
        /// </summary>
        protected override int SlotCount { get { return 5; } }
        /// <summary>
        /// The factory is created on first access and then reused.
        /// </summary>
        public static Factory<SfAlterTableStatement, SfAlterTableStatement.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        public const string NodeName = "AlterTableStatement";
        static NodeFactory factory = null;
        private class NodeFactory: Factory<SfAlterTableStatement, SfAlterTableStatement.Builder>
        {
          protected override SfAlterTableStatement CreateErrorNode(ref LocationInfo location)
          {
            return new SfAlterTableStatement(ref location);
          }
          protected override SfAlterTableStatement CreateErrorNode(Sequence<PlainAtom> text)
          {
            return new SfAlterTableStatement(text);
          }
          public override SfAlterTableStatement.Builder CreateBuilder(SfAlterTableStatement node)
          {
            return new SfAlterTableStatement.Builder(node);
          }
        }
        /// <summary>
        /// Passes every child, keywords included, through ctx.Apply and emits a new statement from
        /// the results, so a replacement anywhere below this node yields a new parent node.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateAlterTableStatement(alter: ctx.Apply(this.Alter),
                                                             table: ctx.Apply(this.Table),
                                                             ifExists: ctx.Apply(this.IfExists),
                                                             tableName: ctx.Apply(this.TableName),
                                                             alterTableAction: ctx.Apply(this.AlterTableAction));

        }
        public override LanguageServices Services { get { return SfLanguageServices.Instance; } }

        /// <summary>
        /// Set once by the static constructor from SfLanguageServices.InitToken, so the first use
        /// of this type also reads that class's InitToken.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        static SfAlterTableStatement()
        {
          InitToken = SfLanguageServices.InitToken;
        }

        /// <summary>
        /// Tags this node type in serialized data through Serializer.Key. It differs from the key
        /// used by SfAlterTableSwapAction.
        /// </summary>
        const long uniqueKey = 639276724022809061L;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so the serialization infrastructure can
        /// find it by composition.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfAlterTableStatement>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes the children in slot order. CreateObject reads them in the same order, so
            /// reordering either side breaks round trips.
            /// </summary>
            protected override void WriteChildren(SfAlterTableStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Table);
                node.IfExists.Serialize(ctx);
                node.TableName.Serialize(ctx);
                node.AlterTableAction.Serialize(ctx);
            }
            protected override SfAlterTableStatement CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the five ctx.Read calls consume values
                // in the order WriteChildren wrote them. The trailing 0 selects the non-validating
                // storage constructor.
                return new SfAlterTableStatement((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Option<Miberia.AnsiSql.AST.SqlIfNotExists>.Read(ctx), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlAlterTableAction>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Mutable builder that holds only IfExists, TableName and AlterTableAction. Alter and
        /// Table come from Origin when copying and are not passed when building from scratch.
        /// </summary>
        public class Builder : CompoundBuilder<SfAlterTableStatement>
        {
            public Builder(SfAlterTableStatement origin = null)
              : base(origin)
            {
                if (origin != null)
                {
					// IfExists is copied only when the origin has one, so an absent clause stays
					// unset in the builder.
					if (origin.IfExists.HasValue) this.ifExists.Value = origin.IfExists.Value;
					this.tableName = origin.TableName;
					this.alterTableAction = origin.AlterTableAction;
				}
			}
            public override int TypeId { get { return SfConstants.AlterTableStatement; } }
            /// <summary>
            /// Setting IfExists goes through SetValue with this builder as owner. Unlike
            /// OtherTableName in the swap action's builder, null is not rejected here.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlIfNotExists IfExists { get { return this.ifExists.Value; } set { this.ifExists.SetValue(value, this); } }
            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder<Miberia.AnsiSql.AST.SqlIfNotExists, TNode, TBuilder>(factory, ref this.ifExists); }
            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlIfNotExists { this.ifExists.SetBuilder(builder, this); }
            public MemberProxy<Miberia.AnsiSql.AST.SqlIfNotExists> GetIfExistsSlot() { return BaseBuilder.CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlIfNotExists>(this, b => ref b.ifExists); }
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlIfNotExists> ifExists;
            public SequenceBuilder<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> TableNameBuilder
            {
                get
                {
                    // The sequence builder is created on first access, seeded with the current
                    // tableName. From then on, BuildImpl uses its output instead of the stored
                    // sequence.
                    return this.tableNameBuilder ?? (this.tableNameBuilder = this.CreateSequenceBuilder<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma>(this.tableName));
                }
            }
            private SequenceBuilder<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tableNameBuilder;
            private Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> tableName;
            public Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> TableName
            {
                get { return this.tableName; }
                // Assigning a sequence marks the builder modified and drops any sequence builder.
                // Earlier TableNameBuilder edits are discarded, and the next access starts from
                // the new value.
                set
                {
                    tableName = value;
                    this.SetModified();
                    tableNameBuilder = null;
                }
            }
            public SequenceBuilder<Miberia.AnsiSql.AST.SqlAlterTableAction> AlterTableActionBuilder
            {
                get
                {
                    return this.alterTableActionBuilder ?? (this.alterTableActionBuilder = this.CreateSequenceBuilder<Miberia.AnsiSql.AST.SqlAlterTableAction>(this.alterTableAction));
                }
            }
            private SequenceBuilder<Miberia.AnsiSql.AST.SqlAlterTableAction> alterTableActionBuilder;
            private Sequence<Miberia.AnsiSql.AST.SqlAlterTableAction> alterTableAction;
            public Sequence<Miberia.AnsiSql.AST.SqlAlterTableAction> AlterTableAction
            {
                get { return this.alterTableAction; }
                // Same rule as TableName: the assignment replaces any pending
                // AlterTableActionBuilder edits.
                set
                {
                    alterTableAction = value;
                    this.SetModified();
                    alterTableActionBuilder = null;
                }
            }

            /// <summary>
            /// With an Origin, builds a copy and takes each member from its nested builder when one
            /// exists, otherwise from the stored value. For example, after appending to
            /// TableNameBuilder, the copy gets the built sequence while AlterTableAction stays the
            /// origin's. Without an Origin, a new statement is emitted with the builder's comments.
            /// </summary>
            protected override SfAlterTableStatement BuildImpl()
            {
                if (this.Origin != null) return this.Origin.Copy(ifExists: this.ifExists.Builder?.Build() ?? this.ifExists.Value,
                                                                 tableName: this.tableNameBuilder?.Build() ?? this.tableName,
                                                                 alterTableAction: this.alterTableActionBuilder?.Build() ?? this.alterTableAction,
                                                                 trackerTokenSource: this.CopyTrackerToken);

                try
                {
					return SfEmit.Instance.AlterTableStatement(ifExists: this.ifExists.Builder?.Build() ?? this.ifExists.Value,
					                                           tableName: this.tableNameBuilder?.Build() ?? this.tableName,
					                                           alterTableAction: this.alterTableActionBuilder?.Build() ?? this.alterTableAction,
					                                           comments: this.Comments);
                }
                catch (ArgumentNullException ae)
                {
                    // A null required member reported by SfEmit is turned into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ae);
                }
            }
        }
    }
} // end of root namespace
