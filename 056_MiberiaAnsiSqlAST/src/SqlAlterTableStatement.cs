/*
 * Represents an ALTER TABLE statement as a syntax-tree node with four children: the ALTER and
 * TABLE keywords, a comma-separated sequence of table names, and a sequence of alter actions. The
 * node reports its first table name as both its symbol name and its write target. It marks itself
 * out of scope when any action flags itself, and it extracts the foreign keys that ADD actions
 * introduce through referential table constraints. The internal constructors validate the children
 * and then chain to protected constructors that only assign fields. The error constructors leave
 * the children unset. Slot access and serialization walk the children in one shared order, and the
 * Copy, Replace and Builder paths produce new nodes through SqlEmit.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST.Interfaces;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    ///\u0020alter_table_statement
    /// </summary>
    [GrammarElement("ALTER TABLE", true, false)]
    [Category("DDL", true, false)]
    public class SqlAlterTableStatement : SqlAlterStatement, ISqlCodeUnit, ISqlReferencingElement, ISqlNamedElement,
        IDynamicCallerElement, ISqlCoverableElement, ISqlWriteTarget
    {
        public readonly SqlKeyword Alter;
        public readonly SqlKeyword Table;
        /// <summary>
        /// Only the first name in this sequence is used by GetName, and therefore also by
        /// GetWriteTarget.
        /// </summary>
        public readonly Sequence<SqlName, SqlComma> TableName;
        /// <summary>
        /// Both IsOutOfScope and GetAddedForeignKeys scan these actions.
        /// </summary>
        public readonly Sequence<SqlAlterTableAction> AlterTableAction;

        /// <summary>
        /// A single action that flags itself out of scope is enough to label the whole statement
        /// "OUT OF SCOPE" instead of "TABLE".
        /// </summary>
        public string CodeUnitCategory => IsOutOfScope()
            ? "OUT OF SCOPE"
            : "TABLE";

        /// <summary>
        /// Gets the element kind
        /// </summary>
        /// <returns></returns>
        public override ElementKind GetElementKind() => ElementKind.AlterTable;

        /// <summary>
        /// for resolving symbol references
        /// </summary>
        public ISqlName GetName() =>
                   TableName.FirstOrDefault(t => true);

        /// <summary>
        /// For an Alter relation, the returned caller is a CreateTable element that keeps the
        /// current caller's name, database, schema and full object name. For any other relation,
        /// only the current kind is kept and every identifying field is null.
        /// </summary>
        public CallerElement GetCallerElement(RelationKind relationKind, CallerElement currentCallerElement) {
            if (relationKind == RelationKind.Alter) {
                return new CallerElement(
                            ElementKind.CreateTable,
                            currentCallerElement.Name,
                            currentCallerElement.Database,
                            currentCallerElement.Schema,
                            currentCallerElement.FullObjectName);
            }
            return new CallerElement(currentCallerElement.Kind, null, null, null, null);
        }
        /// <summary>
        /// This is a lazy iterator, so the actions are re-scanned each time the result is
        /// enumerated. It looks at ADD actions only, and a constraint for which BuildForeignKeyInfo
        /// returns null is skipped silently.
        /// </summary>
        public IEnumerable<SqlOutOfLineForeignKeyInfo> GetAddedForeignKeys()
        {
            foreach (var action in AlterTableAction.OfType<SqlAddTableElement>())
            {
                foreach (var addColumn in action.Elements.OfType<SqlAddColumnTableElement>())
                {
                    // Added elements that are not table constraints contribute no foreign key.
                    if (addColumn.Element is not SqlTableConstraintDefinition tableConstraint)
                        continue;
                    // Table constraints other than referential ones, for example unique or check
                    // constraints, are skipped here.
                    if (tableConstraint.TableConstraint is not SqlReferentialConstraintDefinition foreignKey)
                        continue;

                    var foreignKeyInfo = BuildForeignKeyInfo(tableConstraint, foreignKey);
                    if (foreignKeyInfo != null)
                        yield return foreignKeyInfo;
                }
            }
        }

        /// <summary>
        /// Returns null when the constraint lists no referencing columns or when no referenced
        /// table name can be found at position 0.
        /// </summary>
        private static SqlOutOfLineForeignKeyInfo BuildForeignKeyInfo(
            SqlTableConstraintDefinition definition,
            SqlReferentialConstraintDefinition foreignKey)
        {
            // Referencing columns are taken in full-name format, in declaration order.
            List<string> referencingColumns = foreignKey.ReferencingColumnList.Names
                .Select(name => name.GetName(NameFormat.Fullname))
                .ToList();
            if (referencingColumns.Count == 0)
                return null;

            SqlReferencesSpecification references = foreignKey.ReferencesSpecification;
            (string ReferencedTableName, string FirstReferencedColumnName)? referencedTarget =
                references.GetReferencedTarget(0);
            if (referencedTarget == null || string.IsNullOrEmpty(referencedTarget.Value.ReferencedTableName))
                return null;

            // The capacity matches the referencing count because at most one referenced column is
            // collected per referencing column.
            List<string> referencedColumns = new(referencingColumns.Count);
            bool hasExplicitReferencedColumns = true;
            // For each referencing position, the referenced column at the same position is read.
            // At the first position without a column name, the loop stops and the list is dropped
            // entirely. For example, with referencing columns (a, b), if position 0 yields x but
            // position 1 has no column name, the info gets null referenced columns rather than the
            // partial list [x].
            for (int index = 0; index < referencingColumns.Count; index++)
            {
                (string tableName, string columnName)? target = references.GetReferencedTarget(index);
                string referencedColumnName = target?.columnName;
                if (string.IsNullOrEmpty(referencedColumnName))
                {
                    hasExplicitReferencedColumns = false;
                    break;
                }

                referencedColumns.Add(referencedColumnName);
            }

            // The constraint name may be null when no CONSTRAINT clause is present.
            return new SqlOutOfLineForeignKeyInfo(
                GetConstraintName(definition),
                referencingColumns,
                referencedTarget.Value.ReferencedTableName,
                hasExplicitReferencedColumns ? referencedColumns : null);
        }

        /// <summary>
        /// Yields null both when no constraint-name clause exists and when that clause carries no
        /// name.
        /// </summary>
        private static string GetConstraintName(SqlTableConstraintDefinition definition)
        {
            if (!definition.ConstraintNameDefinition.HasValue)
                return null;

            var constraintName = definition.ConstraintNameDefinition.Value.Name;
            return constraintName?.GetName(NameFormat.Fullname);
        }

        /// <summary>
        /// Error nodes are never reported as out of scope, even if their actions carry the flag.
        /// </summary>
        private bool IsOutOfScope()
        {
            return !IsError &&
                   AlterTableAction.Any(action => action is ISqlOutOfScopeFlagger flagger && flagger.IsOutOfScope);
        }

        public CoverageKind? CoverageKind
        {
            // The coverage kind is fixed and does not depend on the actions.
            get { return Miberia.AnsiSql.AST.CoverageKind.DDL_ALTER_TABLE; }
        }

        public CoverageTraits CoverageTraits => CoverageTraits.WritesTable;

        /// <summary>
        /// The write target is the same node that symbol resolution uses.
        /// </summary>
        public ISqlName GetWriteTarget() => GetName();

        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the chained constructor argument, so a null child throws
        /// before any field is assigned. Because validation either returns true or throws, the
        /// conditional always passes alter through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAlterTableStatement(
            SqlKeyword alter,
            SqlKeyword table,
            Sequence<SqlName,SqlComma> tableName,
            Sequence<SqlAlterTableAction> alterTableAction
            )
            : this(
                  MemberValidation(alter, table, tableName, alterTableAction) ? alter : null,
                  table,
                  tableName,
                  alterTableAction,
                  0
                  )
        {
        }

        /// <summary>
        /// Members are checked in declaration order, and the ArgumentNullException names only the
        /// first null member found.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword alter,
            SqlKeyword table,
            Sequence<SqlName,SqlComma> tableName,
            Sequence<SqlAlterTableAction> alterTableAction
            )
        {
            // For example, if both table and tableName are null, the reported member is "Table".
            string missingMemberName =
                alter == null ? "Alter" :
                table == null ? "Table" :
                tableName == null ? "TableName" :
                alterTableAction == null ? "AlterTableAction" :
                null;
            if (missingMemberName != null)
                throw new ArgumentNullException(
                    missingMemberName,
                    "SqlAlterTableStatement must not contain null members.");
            return true;
        }

        /// <summary>
        /// Constructs SqlAlterTableStatement
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterTableStatement(
            SqlKeyword alter,
            SqlKeyword table,
            Sequence<SqlName, SqlComma> tableName,
            Sequence<SqlAlterTableAction> alterTableAction,
            int __filler
            )
            : base(0)
        {
            // The int filler only separates this signature from the validating constructor. This
            // path performs no null check, and the serializer relies on it.
            Alter = alter;
            Table = table;
            TableName = tableName;
            AlterTableAction = alterTableAction;
        }

        /// <summary>
        /// Constructs SqlAlterTableStatement
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAlterTableStatement(
            SqlKeyword alter,
            SqlKeyword table,
            Sequence<SqlName, SqlComma> tableName,
            Sequence<SqlAlterTableAction> alterTableAction,
            ref LocationInfo locationInfo
            )
            : this(
                  ref locationInfo,
                  MemberValidation(alter, table, tableName, alterTableAction) ? alter : null,
                  table,
                  tableName,
                  alterTableAction
                  )
        {
        }

        /// <summary>
        /// Constructs SqlAlterTableStatement
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterTableStatement(
            ref LocationInfo locationInfo,
            SqlKeyword alter,
            SqlKeyword table,
            Sequence<SqlName, SqlComma> tableName,
            Sequence<SqlAlterTableAction> alterTableAction
            )
            : base(ref locationInfo, false)
        {
            // This is the located counterpart of the filler constructor. It builds a non-error
            // node and does not validate its children.
            Alter = alter;
            Table = table;
            TableName = tableName;
            AlterTableAction = alterTableAction;
        }

        /// <summary>
        /// Error constructors like this one leave all four children null, so code that reads them
        /// on error nodes must expect null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterTableStatement(
            ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Constructs SqlAlterTableStatement
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlAlterTableStatement(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Constructs SqlAlterTableStatement
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlAlterTableStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterTableStatement(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Compound Implementation

        /// <summary>
        /// This name is exposed as a constant for code that refers to the node by name.
        /// </summary>
        public const string NodeName = "AlterTableStatement";

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.AlterTableStatement;

        /// <summary>
        /// The index order 0 to 3 must match SlotCount and the serializer's write order. Keywords
        /// fill a single slot, while the sequences fill the slot themselves.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Alter);
                case 1: return slot.Fill(Table);
                case 2: return TableName.Fill(ref slot);
                case 3: return AlterTableAction.Fill(ref slot);
                // Any index outside 0 to 3 throws.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Returns the AST node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlAlterTableStatement, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// This field caches the factory instance, which is created on the first access to Factory.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Error nodes come from the location-based and text-based error constructors, and builders
        /// wrap an existing node as their origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlAlterTableStatement, Builder>
        {
            protected override SqlAlterTableStatement CreateErrorNode(
                ref LocationInfo location)
            {
                return new SqlAlterTableStatement(ref location);
            }

            protected override SqlAlterTableStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlAlterTableStatement(text);
            }

            public override Builder CreateBuilder(SqlAlterTableStatement node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlAlterTableStatement>
        {
            /// <summary>
            /// The serializer identifies itself through the constant uniqueKey.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// The children are written in slot order, and CreateObject must read them back in
            /// exactly this sequence.
            /// </summary>
            protected override void WriteChildren(
                SqlAlterTableStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Table);
                node.TableName.Serialize(ctx);
                node.AlterTableAction.Serialize(ctx);
            }

            protected override SqlAlterTableStatement CreateObject(
                SerializerContext ctx)
            {
                // Deserialization uses the filler constructor, so restored nodes skip member
                // validation.
                return new SqlAlterTableStatement(
                   (SqlKeyword)ctx.Read(),
                   (SqlKeyword)ctx.Read(),
                    Sequence<SqlName, SqlComma>.Read(ctx),
                    Sequence<SqlAlterTableAction>.Read(ctx),
                      0);
            }
        }

        private const long uniqueKey = 639276723485143781;
        #endregion

        #region Copy and Replace Implementation

        /// <summary>
        /// Creates a new node from an existing by replacing the specified
        /// (unenclosed, non-optional) children
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlAlterTableStatement Copy(
            Sequence<SqlName, SqlComma> tableName = null,
            Sequence<SqlAlterTableAction> alterTableAction = null,
            ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            // The ALTER and TABLE keywords are always reused from this node, and a null argument
            // keeps the current child.
            var replacement = SqlEmit.Instance.CreateAlterTableStatement(
                  Alter,
                  Table,
                  tableName ?? TableName,
                  alterTableAction ?? AlterTableAction
                  );
            // The copy is registered with the optional tracker token source before it is returned.
            TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }

        /// <summary>
        /// Called by Replacer to do the actual copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including both keywords, passes through the replacer context before the
            // new node is emitted.
            return SqlEmit.Instance.CreateAlterTableStatement(
                  ctx.Apply(Alter),
                  ctx.Apply(Table),
                  ctx.Apply(TableName),
                  ctx.Apply(AlterTableAction)
                  );
        }
        #endregion

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlAlterTableStatement>
        {
            /// <summary>
            /// Constructs a builder.
            /// </summary>
            public Builder(SqlAlterTableStatement origin = null)
                : base(origin)
            {
                // When an origin is given, the builder starts from that origin's children.
                // Otherwise both fields stay null until they are set.
                if (origin != null)
                {
                    tableName = origin.TableName;
                    alterTableAction = origin.AlterTableAction;
                }
            }

            public override int TypeId => SqlConstants.AlterTableStatement;

            /// <summary>
            /// Gets a builder for TableName for in-place mutation.
            /// </summary>
            public SequenceBuilder<SqlName,SqlComma> TableNameBuilder =>
                tableNameBuilder ?? (tableNameBuilder = CreateSequenceBuilder(tableName));
            /// <summary>
            /// This sequence builder is created on demand from the current tableName. Once created,
            /// its output takes precedence over the plain field in BuildImpl.
            /// </summary>
            private SequenceBuilder<SqlName,SqlComma> tableNameBuilder;

            public Sequence<SqlName,SqlComma> TableName
            {
                get { return tableName; }
                set
                {
                    // Assigning a new sequence marks the builder modified and discards any pending
                    // sequence builder, so earlier in-place edits are lost.
                    tableName = value;
                    SetModified();
                    tableNameBuilder = null;
                }
            }
            private Sequence<SqlName,SqlComma> tableName;

            /// <summary>
            /// Gets a builder for AlterTableAction for in-place mutation.
            /// </summary>
            public SequenceBuilder<SqlAlterTableAction> AlterTableActionBuilder =>
                alterTableActionBuilder
                ?? (alterTableActionBuilder = CreateSequenceBuilder(alterTableAction));
            /// <summary>
            /// This is created on demand from alterTableAction and, once present, overrides that
            /// field in BuildImpl.
            /// </summary>
            private SequenceBuilder<SqlAlterTableAction> alterTableActionBuilder;

            public Sequence<SqlAlterTableAction> AlterTableAction
            {
                get { return alterTableAction; }
                set
                {
                    // Assigning a new sequence marks the builder modified and drops the pending
                    // action builder.
                    alterTableAction = value;
                    SetModified();
                    alterTableActionBuilder = null;
                }
            }
            private Sequence<SqlAlterTableAction> alterTableAction;

            /// <summary>
            /// With an origin, the result is a Copy that keeps the origin's keywords and tracks the
            /// copy token. Without an origin, SqlEmit builds a fresh node that includes the
            /// builder's comments.
            /// </summary>
            protected override SqlAlterTableStatement BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        tableNameBuilder?.Build() ?? tableName,
                        alterTableActionBuilder?.Build() ?? alterTableAction,
                        CopyTrackerToken
                        );
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.AlterTableStatement(
                            tableNameBuilder?.Build() ?? tableName,
                            alterTableActionBuilder?.Build() ?? alterTableAction,
                            Comments
                            );
                    }
                    catch (ArgumentNullException e)
                    {
                        // The SqlEmit null-argument failure is converted into the builder's
                        // missing-member exception.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
