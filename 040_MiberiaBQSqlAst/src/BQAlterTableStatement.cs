/*
 * Defines the syntax-tree node for a BigQuery ALTER TABLE statement: the ALTER and TABLE keywords,
 * an optional existence clause, comma-separated table names and comma-separated alter actions.
 * Public constructors run MemberValidation before storing members, while the serializer and error
 * paths use protected constructors that skip it. GetSlot exposes the five members by index to
 * generic tree walkers, Copy and Replace rebuild the node through BQEmit, and the nested
 * Serializer writes and reads the same members in the same order. The mutable Builder holds the
 * changeable members and produces a new node either as a tracked copy of its origin or from
 * scratch.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.BQ.Sql.Ast
{
    /// <summary>
    /// Node kind ALTER TABLE in the DDL category; it implements IDynamicCallerElement so that
    /// caller context can be rewritten when this statement is visited.
    /// </summary>
    [Category("DDL")]
    [GrammarElement("ALTER TABLE")]
    public class BQAlterTableStatement : SqlAlterStatement, IBQAst, IDynamicCallerElement
    {
        public readonly SqlKeyword Alter;
        public readonly SqlKeyword Table;
        /// <summary>
        /// Held as an Option and left out of MemberValidation, so a statement without the existence
        /// clause is valid.
        /// </summary>
        public readonly Option<SqlIfNotExists> IfExists;
        public readonly Sequence<SqlName, SqlComma> TableName;
        public readonly Sequence<SqlAlterTableAction, SqlComma> AlterTableAction;

        public const string NodeName = "AlterTableStatement";

        /// <summary>
        /// Filled once by the static constructor from BQLanguageServices.InitToken; every instance
        /// constructor reads it with a discard so that each creation path references the language
        /// services token.
        /// </summary>
        private static readonly Nil InitToken;

        static BQAlterTableStatement()
        {
            InitToken = BQLanguageServices.InitToken;
        }

        public override ElementKind GetElementKind()
        {
            return ElementKind.AlterTable;
        }

        /// <summary>
        /// Takes the first entry of TableName, so for "ALTER TABLE a, b" the name is a; an empty
        /// sequence yields the element type's default.
        /// </summary>
        public override ISqlName GetName()
        {
            return TableName.FirstOrDefault(t => true);
        }

        /// <summary>
        /// For a Create relation, the caller is rewritten as a CreateTable element that keeps the
        /// current name, database, schema and full object name; any other relation keeps only the
        /// current kind, with every name part set to null.
        /// </summary>
        public CallerElement GetCallerElement(RelationKind relationKind, CallerElement currentCallerElement)
        {
            if (relationKind == RelationKind.Create)
            {
                return new CallerElement(ElementKind.CreateTable, currentCallerElement.Name, currentCallerElement.Database, currentCallerElement.Schema, currentCallerElement.FullObjectName);
            }
            return new CallerElement(currentCallerElement.Kind, null, null, null, null);
        }

        #region Constructors

        /// <summary>
        /// The ternary only runs MemberValidation before chaining: validation either throws or
        /// returns true, so alter is always passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQAlterTableStatement(SqlKeyword alter, SqlKeyword table, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> tableName, Sequence<SqlAlterTableAction, SqlComma> alterTableAction)
            : this(MemberValidation(alter, table, tableName, alterTableAction) ? alter : default(SqlKeyword), table, ifExists, tableName, alterTableAction, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword table, Sequence<SqlName, SqlComma> tableName, Sequence<SqlAlterTableAction, SqlComma> alterTableAction)
        {
            // Checks run in declaration order and the first null wins, so if both table and
            // tableName are null the exception names "Table"; ifExists is never checked.
            string nullParameter = alter == null ? "Alter" : table == null ? "Table" : tableName == null ? "TableName" : alterTableAction == null ? "AlterTableAction" :default(string);
            if (nullParameter != default(string))
            {
                 throw new ArgumentNullException(nullParameter, "BQAlterTableStatement must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The trailing int only gives this constructor a signature distinct from the internal one;
        /// its body never reads it, and it stores the members without validation, as used by the
        /// serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQAlterTableStatement(SqlKeyword alter, SqlKeyword table, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> tableName, Sequence<SqlAlterTableAction, SqlComma> alterTableAction, int __filler) : base(0)
        {
            _ = InitToken;
            Alter = alter;
            Table = table;
            IfExists = ifExists;
            TableName = tableName;
            AlterTableAction = alterTableAction;
        }

        [ExcludeFromCodeCoverage]
        internal BQAlterTableStatement(SqlKeyword alter, SqlKeyword table, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> tableName, Sequence<SqlAlterTableAction, SqlComma> alterTableAction, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, table, tableName, alterTableAction) ? alter : default(SqlKeyword), table, ifExists, tableName, alterTableAction)
        {
        }

        /// <summary>
        /// Location-aware counterpart of the filler constructor: stores members without validation
        /// and passes false as the error flag to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQAlterTableStatement(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword table, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> tableName, Sequence<SqlAlterTableAction, SqlComma> alterTableAction) : base(ref locationInfo, false)
        {
            _ = InitToken;
            Alter = alter;
            Table = table;
            IfExists = ifExists;
            TableName = tableName;
            AlterTableAction = alterTableAction;
        }

        /// <summary>
        /// Builds a node with no members set, marked with the given error flag; the derived error
        /// paths below use it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQAlterTableStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal BQAlterTableStatement(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a source location: the base receives true as the error flag and no members
        /// are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQAlterTableStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected BQAlterTableStatement(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return BQConstants.AlterTableStatement;
            }
        }

        /// <summary>
        /// Index order 0 to 4 follows field order and must stay in step with SlotCount and with the
        /// serializer's write order; keywords fill the slot directly while Option and Sequence
        /// members fill it themselves.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Alter);
                case 1:
                    return slot.Fill(Table);
                case 2:
                    return IfExists.Fill(ref slot);
                case 3:
                    return TableName.Fill(ref slot);
                case 4:
                    return AlterTableAction.Fill(ref slot);
            // Any index outside 0 to 4 is rejected, matching a SlotCount of 5.
            default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }

        #endregion Constructors

        #region NodeFactory

        /// <summary>
        /// Lets generic parsing code create error nodes for this type, either from a location or
        /// from raw text, and wrap an existing node in a Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<BQAlterTableStatement, Builder>
        {
            protected override BQAlterTableStatement CreateErrorNode(ref LocationInfo location)
            {
                return new BQAlterTableStatement(ref location);
            }
            protected override BQAlterTableStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new BQAlterTableStatement(text);
            }
            public override Builder CreateBuilder(BQAlterTableStatement node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<BQAlterTableStatement, Builder> Factory
        {
            // The factory is created on first access and the same instance is returned afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion NodeFactory

        #region Copy

        /// <summary>
        /// Alter and Table always come from this node; each null argument keeps the current member.
        /// ifExists is nullable so that "not given" can be told apart from an explicitly empty
        /// Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public BQAlterTableStatement Copy(Option<SqlIfNotExists>? ifExists = null, Sequence<SqlName, SqlComma> tableName = null, Sequence<SqlAlterTableAction, SqlComma> alterTableAction = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = BQEmit.Instance.CreateAlterTableStatement(this.Alter, this.Table, ifExists.HasValue ? ifExists.Value : this.IfExists, tableName ?? this.TableName, alterTableAction ?? this.AlterTableAction);
            // Registers the new node against this one using the optional tracker token source, so
            // later processing can relate the copy to its source.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member, keywords included, goes through the replacer context before the
            // emitter builds the new node, so replacements anywhere beneath this statement are
            // picked up.
            return BQEmit.Instance.CreateAlterTableStatement(ctx.Apply(this.Alter), ctx.Apply(this.Table), ctx.Apply(this.IfExists), ctx.Apply(this.TableName), ctx.Apply(this.AlterTableAction));
        }

        #endregion Copy

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return BQLanguageServices.Instance;
            }
        }

        #region CompoundSerializer

        /// <summary>
        /// Exported as an ISerializerDelegate so that MEF composition can discover it; Key
        /// identifies this node type in serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQAlterTableStatement>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// Write order here is the read order in CreateObject: two keywords, then the option,
            /// then the two sequences; changing one without the other corrupts deserialization.
            /// </summary>
            protected override void WriteChildren(BQAlterTableStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Table);
                node.IfExists.Serialize(ctx);
                node.TableName.Serialize(ctx);
                node.AlterTableAction.Serialize(ctx);
            }
            protected override BQAlterTableStatement CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized nodes bypass MemberValidation.
                return new BQAlterTableStatement((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), Sequence<SqlName, SqlComma>.Read(ctx), Sequence<SqlAlterTableAction, SqlComma>.Read(ctx), 0);
            }
        }

        private const Int64 uniqueKey = 639276723729950073L;

        #endregion CompoundSerializer
        #region Builder

        /// <summary>
        /// Holds only the three changeable members; the ALTER and TABLE keywords are taken from
        /// Origin on copy, or supplied by the emitter when building from scratch.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQAlterTableStatement>
        {
            #region Constructors

            #region Creation
            public Builder(BQAlterTableStatement origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // The existence clause is copied only when the origin has one, leaving the
                    // member empty otherwise.
                    if (origin.IfExists.HasValue)
                        this.ifExists.Value = origin.IfExists.Value;
                    this.tableName = origin.TableName;
                    this.alterTableAction = origin.AlterTableAction;
                }
            }
            #endregion
            #endregion Constructors

            #region BaseBuilderMembers

            public override int TypeId
            {
                get
                {
                    return BQConstants.AlterTableStatement;
                }
            }
            #endregion BaseBuilderMembers

            #region BuilderAccessors

            public SqlIfNotExists IfExists
            {
                get
                {
                    return this.ifExists.Value;
                }
                set
                {
                    this.ifExists.SetValue(value, this);
                }
            }

            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlIfNotExists, TNode, TBuilder>(factory, ref this.ifExists);
            }

            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
            {
                this.ifExists.SetBuilder(builder, this);
            }

            public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
            {
                return CreateMemberProxy<Builder, SqlIfNotExists>(this, builder => ref builder.ifExists);
            }

            /// <summary>
            /// Holds either a plain value or a child builder; BuildImpl prefers the child builder's
            /// result when one is set.
            /// </summary>
            private Member<SqlIfNotExists> ifExists;

            public SequenceBuilder<SqlName, SqlComma> TableNameBuilder
            {
                get
                {
                    // The sequence builder is created lazily from the current tableName and cached
                    // until TableName is assigned again.
                    return tableNameBuilder ?? (tableNameBuilder = CreateSequenceBuilder(tableName));
                }
            }

            public Sequence<SqlName, SqlComma> TableName
            {
                get
                {
                    return this.tableName;
                }
                set
                {
                    this.tableName = value;
                    SetModified();
                    // Dropping the cached builder makes the next TableNameBuilder access wrap the
                    // new value instead of the old sequence.
                    this.tableNameBuilder = null;
                }
            }

            private SequenceBuilder<SqlName, SqlComma> tableNameBuilder;

            private Sequence<SqlName, SqlComma> tableName;
            public SequenceBuilder<SqlAlterTableAction, SqlComma> AlterTableActionBuilder
            {
                get
                {
                    return alterTableActionBuilder ?? (alterTableActionBuilder = CreateSequenceBuilder(alterTableAction));
                }
            }

            public Sequence<SqlAlterTableAction, SqlComma> AlterTableAction
            {
                get
                {
                    return this.alterTableAction;
                }
                set
                {
                    this.alterTableAction = value;
                    SetModified();
                    // Same rule as TableName: the new sequence replaces any earlier builder edits,
                    // and the next builder access starts from it.
                    this.alterTableActionBuilder = null;
                }
            }

            private SequenceBuilder<SqlAlterTableAction, SqlComma> alterTableActionBuilder;

            private Sequence<SqlAlterTableAction, SqlComma> alterTableAction;
            #endregion BuilderAccessors

            #region Build
            /// <summary>
            /// Each member is resolved as its child builder's output if present, else the stored
            /// value.
            /// </summary>
            protected override BQAlterTableStatement BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin the result is a tracked copy; Option.New always yields a
                    // value here, so the copy's existence clause is always replaced by the
                    // builder's current one.
                    return Origin.Copy(ifExists: Option.New(((IBuilder<SqlIfNotExists>)ifExists.Builder)?.Build() ?? this.ifExists.Value), tableName: tableNameBuilder?.Build() ?? this.tableName, alterTableAction: alterTableActionBuilder?.Build() ?? this.alterTableAction, trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the emitter supplies the keywords and attaches the
                    // builder's comments.
                    return BQEmit.Instance.AlterTableStatement(ifExists: ((IBuilder<SqlIfNotExists>)ifExists.Builder)?.Build() ?? this.ifExists.Value, tableName: tableNameBuilder?.Build() ?? this.tableName, alterTableAction: alterTableActionBuilder?.Build() ?? this.alterTableAction, comments: Comments);
                }
                catch (ArgumentNullException x)
                {
                    // A null member reported by the emitter is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(x);
                }
            }
            #endregion Build
        }
        #endregion Builder
    }
}
