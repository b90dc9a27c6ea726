/*
 * Represents a parenthesized, comma-separated list of table elements, such as columns and
 * constraints, as an immutable syntax node, and answers constraint and index queries over that
 * list. Public constructors reject null members. Deserialization uses a separate path: it reads
 * the three members in the order they were written and calls the unchecked constructor. The
 * Builder either copies an origin node or asks SqlEmit for a new one. Every query method builds on
 * GetDeclaredTableConstraints, which uses DeclaredTableConstraint to pick constraints out of the
 * element sequence in source order.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Collections.Generic;
using System.Collections;

namespace Miberia.AnsiSql.AST {

    /// <summary>
    /// Reports RelationKind.TableColumn through IScriptLineageRelation. The three public fields are
    /// set once by a member constructor and stay null on error nodes, because those constructors
    /// only call the base.
    /// </summary>
    public class SqlTableElementList : SqlTableContentsSource, IScriptLineageRelation {
        #region Node members definitions

        public readonly SqlPunctuator Lpar;
        public readonly Sequence<ISqlTableElement, SqlComma> TableElements;
        public readonly SqlPunctuator Rpar;

        #endregion

        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the constructor-initializer argument, so a null member
        /// throws ArgumentNullException before any field is set. The conditional always passes lpar
        /// through, since validation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTableElementList(SqlPunctuator lpar, Sequence<ISqlTableElement, SqlComma> tableElements, SqlPunctuator rpar)
            : this(MemberValidation(lpar, tableElements, rpar) ? lpar : null, tableElements, rpar, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, Sequence<ISqlTableElement, SqlComma> tableElements, SqlPunctuator rpar) {
            string argName = null;
            if (lpar == null) {
                argName = "Lpar";
            }
 else if (tableElements == null) {
                argName = "TableElements";
            }
 else if (rpar == null) {
                argName = "Rpar";
            }
            if (argName != null) {
                throw new ArgumentNullException(argName, "SqlTableElementList must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns members without checks. The int parameter only separates this overload from the
        /// internal three-argument one, and its value is never read; the serializer's CreateObject
        /// calls this constructor directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTableElementList(SqlPunctuator lpar, Sequence<ISqlTableElement, SqlComma> tableElements, SqlPunctuator rpar, int __filler)
            : base(0) {
            this.Lpar = lpar;
            this.TableElements = tableElements;
            this.Rpar = rpar;
        }

        #endregion

        #region Production constructors

        /// <summary>
        /// Validates the same way as the plain constructor, then passes the location to the base
        /// for nodes produced with source positions.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTableElementList(SqlPunctuator lpar, Sequence<ISqlTableElement, SqlComma> tableElements, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, tableElements, rpar) ? lpar : null, tableElements, rpar) { }

        [ExcludeFromCodeCoverage]
        protected SqlTableElementList(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<ISqlTableElement, SqlComma> tableElements, SqlPunctuator rpar)
            : base(ref locationInfo, false) {
            this.Lpar = lpar;
            this.TableElements = tableElements;
            this.Rpar = rpar;
        }

        #endregion

        #region Error constructors

        /// <summary>
        /// None of these error-node constructors assigns Lpar, TableElements or Rpar, so those
        /// fields remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTableElementList(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlTableElementList(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlTableElementList(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlTableElementList(PlainAtom node)
            : base(node) { }

        #endregion

        #region Overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.TableElementList;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(this.Lpar);
                case 1: return this.TableElements.Fill(ref slot);
                case 2: return slot.Fill(this.Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        #endregion

        #region Node Factory

        /// <summary>
        /// The NodeFactory is created on first access and cached in the static field. It builds
        /// error nodes through the error constructors and Builders from existing nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlTableElementList, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        public const string NodeName = "TableElementList";
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlTableElementList, Builder> {
            protected override SqlTableElementList CreateErrorNode(ref LocationInfo location) {
                return new SqlTableElementList(ref location);
            }

            protected override SqlTableElementList CreateErrorNode(Sequence<PlainAtom> text) {
                return new SqlTableElementList(text);
            }

            public override Builder CreateBuilder(SqlTableElementList node) {
                return new Builder(node);
            }
        }
        #endregion

        #region Copy

        [ExcludeFromCodeCoverage]
        public SqlTableElementList Copy(Sequence<ISqlTableElement, SqlComma> tableElements = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            SqlTableElementList copy = SqlEmit.Instance.CreateTableElementList(this.Lpar, tableElements ?? this.TableElements, this.Rpar);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SqlEmit.Instance.CreateTableElementList(ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<ISqlTableElement, SqlComma>(this.TableElements), ctx.Apply<SqlPunctuator>(this.Rpar));
        }

        #endregion
        #region Serialization

        /// <summary>
        /// Serializes and de-serializes instances of this type.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SqlTableElementList> {

            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the members of <paramref name="node"/>
            /// </summary>
            protected override void WriteChildren(SqlTableElementList node, SerializerContext ctx) {
                ctx.Write<SqlPunctuator>(node.Lpar);
                node.TableElements.Serialize(ctx);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            /// <summary>
            /// Reads the members and creates a new object of <see cref="SqlTableElementList"/>
            /// </summary>
            protected override SqlTableElementList CreateObject(SerializerContext ctx) {
                // Reads Lpar, TableElements and Rpar in the same order WriteChildren wrote them.
                // It uses the unchecked constructor, so no null check runs on the values read.
                var res = new SqlTableElementList((SqlPunctuator)ctx.Read(), Sequence<ISqlTableElement, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
                return res;
            }
        }
        private const long uniqueKey = 639276723485417371L;
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlTableElementList> {
            /// <summary>
            /// Only TableElements is editable here; with an origin it starts from the origin's
            /// list, and the parentheses are left to Copy or SqlEmit at build time.
            /// </summary>
            public Builder(SqlTableElementList origin = null)
                : base(origin) {
                if (origin != null) {
                    this.tableElements = origin.TableElements;
                }
            }

            public override int TypeId => SqlConstants.TableElementList;

            private Sequence<ISqlTableElement, SqlComma> tableElements;
            private SequenceBuilder<ISqlTableElement, SqlComma> tableElementsBuilder;

            /// <summary>
            /// Created lazily from the current tableElements value. Once it exists, BuildImpl
            /// prefers its result over the plain field.
            /// </summary>
            public SequenceBuilder<ISqlTableElement, SqlComma> TableElementsBuilder => tableElementsBuilder ?? (tableElementsBuilder = this.CreateSequenceBuilder(this.tableElements));
            public Sequence<ISqlTableElement, SqlComma> TableElements {
                get {
                    return tableElements;
                }
                // Assigning a new sequence marks the builder modified and drops any sequence
                // builder, so later builds use the assigned value rather than stale edits.
                set {
                    this.tableElements = value;
                    this.SetModified();
                    tableElementsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the node is copied and keeps its parentheses. Otherwise SqlEmit
            /// creates it with the builder's comments, and an ArgumentNullException for a missing
            /// member is replaced by the exception from GetMissingMemberException.
            /// </summary>
            protected override SqlTableElementList BuildImpl() {
                if (this.Origin != null) {
                    return this.Origin.Copy(this.tableElementsBuilder?.Build() ?? tableElements, this.CopyTrackerToken);
                }

                try {
                    var res = SqlEmit.Instance.TableElementList(this.tableElementsBuilder?.Build() ?? tableElements, this.Comments);
                    return res;
                }
                catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion

        public RelationKind RelationKind => RelationKind.TableColumn;
        /// <summary>
        /// Lazily maps each declared constraint to its constraint type and column names, in element
        /// order.
        /// </summary>
        public IEnumerable<(SqlConstraintType constraintType, IEnumerable<string> columns)> GetTableConstraintsByColumn() {
            foreach (var element in GetDeclaredTableConstraints()) {
                yield return element.GetConstraintInfo();
            }
        }

        /// <summary>
        /// Yields constraints in the order their elements appear and skips elements that are not
        /// constraints. Nothing runs until the caller iterates.
        /// </summary>
        public IEnumerable<SqlTableConstraint> GetDeclaredTableConstraints() {
            foreach (var element in this.TableElements) {
                var tableConstraint = DeclaredTableConstraint(element);
                if (tableConstraint != null) {
                    yield return tableConstraint;
                }
            }
        }

        /// <summary>
        /// Direct constraint definitions are checked before wrapped ones. Any other element, or a
        /// wrapper that returns null, gives null, which callers skip.
        /// </summary>
        private static SqlTableConstraint DeclaredTableConstraint(ISqlTableElement element) {
            if (element is SqlTableConstraintDefinition tableConstraintDefinition) {
                return tableConstraintDefinition.TableConstraint;
            }

            if (element is ISqlWrappedTableConstraintElement wrappedTableConstraintElement) {
                return wrappedTableConstraintElement.GetWrappedTableConstraint();
            }

            return null;
        }

        /// <summary>
        /// Emits one entry per referencing column of each referential constraint: the column's
        /// full-format name, the constraint's ReferencesSpecification and a zero-based position.
        /// For example, a foreign key on (a, b) yields (a, spec, 0) and then (b, spec, 1), both
        /// sharing the same spec.
        /// </summary>
        public IEnumerable<(string columnName, SqlReferencesSpecification references, int columnPosition)> GetForeignKeyReferencesByColumn() {
            foreach (var tableConstraint in GetDeclaredTableConstraints()) {
                if (tableConstraint is SqlReferentialConstraintDefinition foreignKey) {
                    var referencingColumns = foreignKey.ReferencingColumnList.Names.ToList();

                    for (var position = 0; position < referencingColumns.Count; position += 1) {
                        yield return (
                            referencingColumns[position].GetName(NameFormat.Fullname),
                            foreignKey.ReferencesSpecification,
                            position
                        );
                    }
                }
            }
        }

        /// <summary>
        /// Eagerly collects the rendered predicates of check constraints in element order. A null
        /// rendering is dropped, so the list can be shorter than the number of checks, and it is
        /// empty when there are none.
        /// </summary>
        public IReadOnlyList<string> GetCheckPredicates() {
            var result = new List<string>();

            foreach (var tableConstraint in GetDeclaredTableConstraints()) {
                if (tableConstraint is SqlCheckConstraintDefinition checkConstraintDefinition) {
                    var predicate = checkConstraintDefinition.RenderPredicate();
                    if (predicate != null) {
                        result.Add(predicate);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Walks the constraints the same way as GetCheckPredicates but returns the condition
        /// expressions, again dropping nulls.
        /// </summary>
        public IReadOnlyList<SqlExpr> GetCheckConditions() {
            var result = new List<SqlExpr>();

            foreach (var tableConstraint in GetDeclaredTableConstraints()) {
                if (tableConstraint is SqlCheckConstraintDefinition checkConstraintDefinition) {
                    var condition = checkConstraintDefinition.GetCondition();
                    if (condition != null) {
                        result.Add(condition);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the columns of the first primary-key constraint among the declared constraints
        /// and ignores any later one. Column options are not examined, and an empty list means no
        /// such constraint was found.
        /// </summary>
        public IReadOnlyList<string> GetPrimaryKeyColumns() {
            foreach (var tableConstraint in this.GetDeclaredTableConstraints()) {
                var (constraintType, columns) = tableConstraint.GetConstraintInfo();
                if (constraintType == SqlConstraintType.PrimaryKey) {
                    return columns.ToList();
                }
            }

            return new List<string>();
        }

        /// <summary>
        /// Each element is handled by the first case that matches. A declared constraint yields an
        /// entry, with no name, only when it is Unique. An ISqlInlineIndexElement is asked for its
        /// index with a null column name. A column definition asks each inline-index option,
        /// passing the column's name. Null results are skipped, and the continue statements ensure
        /// a constraint element is never also treated as an inline-index element.
        /// </summary>
        public IEnumerable<SqlInlineIndexInfo> GetInlineIndexDefinitions() {
            foreach (var element in this.TableElements) {
                var tableConstraint = DeclaredTableConstraint(element);
                if (tableConstraint != null) {
                    var (constraintType, columns) = tableConstraint.GetConstraintInfo();
                    if (constraintType == SqlConstraintType.Unique) {
                        yield return new SqlInlineIndexInfo(null, columns.ToList(), true, false);
                    }

                    continue;
                }

                if (element is ISqlInlineIndexElement inlineIndexElement) {
                    var inlineIndex = inlineIndexElement.GetInlineIndexDefinition(null);
                    if (inlineIndex != null) {
                        yield return inlineIndex;
                    }

                    continue;
                }

                if (element is SqlColumnDefinition column && column.ColumnOptions != null) {
                    foreach (var option in column.ColumnOptions.OfType<ISqlInlineIndexElement>()) {
                        var inlineIndex = option.GetInlineIndexDefinition(column.ColumnName);
                        if (inlineIndex != null) {
                            yield return inlineIndex;
                        }
                    }
                }
            }
        }
    }
}
