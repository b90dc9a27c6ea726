/*
 * Models one column in a table definition as an immutable syntax-tree node: a required name, an
 * optional data type and an ordered sequence of column options. The query methods all work from
 * that option sequence. GetDeclaredColumnConstraints flattens direct and wrapped constraints, and
 * the constraint-flag, enum-domain, foreign-key and CHECK lookups are built on top of it. The slot
 * accessors, Copy, Replace, the serializer and the Builder all handle the three children in the
 * same name, type, options order. New nodes are made either through the validating internal
 * constructors or through the Builder, whose BuildImpl copies from an origin node when it has one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Node that represents simple column definition. Typically used in create and alter table statements.
    /// </summary>
    public class SqlColumnDefinition : SqlTableElement, ISqlExplicitTypedNode
    {
        /// <summary>
        /// Required column name; the public constructors reject null for it before any field is
        /// assigned.
        /// </summary>
        public readonly SqlName ColumnName;
        /// <summary>
        /// The type is optional because a column definition may omit it, so an absent Option is a
        /// valid state and is not validated.
        /// </summary>
        public readonly Option<SqlDataType> ColumnType;
        /// <summary>
        /// Options in declaration order; the first matching option wins in every lookup below, so
        /// this order matters.
        /// </summary>
        public readonly Sequence<ISqlColumnDefinitionOption> ColumnOptions;

        public const string NodeName = "ColumnDefinition";
        /// <summary>
        /// Created lazily by the Factory property on first access and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key, identifying this node type's serialized form; it must
        /// stay stable so that previously serialized data can still be read.
        /// </summary>
        private const long uniqueKey = 639276723485395588L;
        
        /// <summary>
        /// Whether or not Snowflake supports DECFLOAT-typed columns.
        /// </summary>
        public bool AllowsDecFloatTypeInSF => true;
        
        /// <summary>
        /// Gets the constraint types present in this column definition
        /// </summary>
        public SqlConstraintType GetColumnConstraints()
        {
            // ORs every declared constraint's type together, starting from None, so a column with
            // no constraints yields None; for example, constraints of types A and B give A | B.
            var constraintType =  GetDeclaredColumnConstraints()
                .Select(node => node.GetConstraintType())
                .Aggregate(SqlConstraintType.None, (result, constraint) => result | constraint);
            
            // Uppercase is not a declared constraint, so it is detected from the option's
            // interface and merged in separately.
            if (this.ColumnOptions.OfType<IUppercaseColumnOption>().Any())
            {
                constraintType = constraintType | SqlConstraintType.Uppercase;
            }

            // Identity can come from either of two option shapes, which HasIdentityOption checks.
            if (HasIdentityOption())
            {
                constraintType = constraintType | SqlConstraintType.Identity;
            }

            return constraintType;
        }

        /// <summary>
        /// Gets the literal value list from an inline enum domain option, such as
        /// "ENUM('A', 'B')". Also detects a CHECK(column IN ('A', 'B')) constraint,
        /// which describes an equivalent enum domain.
        /// </summary>
        public IReadOnlyList<string> GetEnumDomainValues()
        {
            // An explicit enum option takes precedence over any CHECK constraint.
            foreach (var option in ColumnOptions)
            {
                if (option is ISqlEnumDomainColumnOption enumOption)
                {
                    var values = enumOption.GetEnumDomainValues();
                    // An enum option with an empty list ends the search with null; CHECK
                    // constraints are then not consulted at all.
                    return values.Count > 0 ? values : null;
                }
            }

            // Returns the value list of the first CHECK ... IN constraint that names this column;
            // a CHECK on another column or without IN is skipped, and the loop moves on to the
            // next one.
            foreach (var constraint in GetDeclaredColumnConstraints())
            {
                var checkValues = GetCheckInListDomain(constraint);
                if (checkValues != null)
                {
                    return checkValues;
                }
            }

            return null;
        }

        /// <summary>
        /// Extracts the value list from a CHECK constraint of the form
        /// "column IN ('A', 'B')". Unconstrained and inequality checks do not
        /// describe an exclusive domain, so they are ignored.
        /// </summary>
        private IReadOnlyList<string> GetCheckInListDomain(SqlColumnConstraint constraint)
        {
            // Every part of the chain must hold. The constraint must be a CHECK, its body must be
            // present, its condition must be an IN predicate, and the left-hand side must be this
            // column's name. Otherwise the result is null, which the caller reads as no domain.
            if (constraint is SqlCheckColumnConstraint checkConstraint
                && checkConstraint.Body.HasValue
                && checkConstraint.Body.Value.SeachCondition is SqlInPredicate inPredicate
                && PredicandTargetsThisColumn(inPredicate.RowValuePredicand))
            {
                // The predicate's result is returned as it is, so the caller's null check also
                // covers a list that this call could not produce.
                return inPredicate.GetLiteralInListDomain();
            }

            return null;
        }

        private bool PredicandTargetsThisColumn(SqlExpr predicand)
        {
            // Only a plain name counts as a match, and the comparison is on simple names, ordinal
            // and case-insensitive: "status" matches a column named STATUS, but an expression on
            // the left side gives false.
            return predicand is ISqlName predicandName
                && predicandName.GetName(NameFormat.Simple)
                    .Equals(ColumnName.GetName(NameFormat.Simple), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gets the column constraints declared inline on this column
        /// </summary>
        public IEnumerable<SqlColumnConstraint> GetDeclaredColumnConstraints()
        {
            // The iterator is lazy, so each caller re-walks ColumnOptions, and constraints come
            // out in option order.
            foreach (var option in this.ColumnOptions)
            {
                if (option is SqlColumnConstraint constraint)
                {
                    yield return constraint;
                    // The continue keeps an option that is itself a constraint from also being
                    // expanded as a wrapper, so it is yielded only once.
                    continue;
                }

                if (option is ISqlWrappedColumnConstraintOption wrappedConstraintOption)
                {
                    // Constraints nested inside a wrapping option are surfaced inline, in the
                    // order the wrapper gives them.
                    foreach (var wrappedConstraint in wrappedConstraintOption.GetWrappedColumnConstraints())
                    {
                        yield return wrappedConstraint;
                    }
                }
            }
        }

        /// <summary>
        /// Detects this column's foreign key target, declared through an
        /// inline REFERENCES column constraint.
        /// </summary>
        public (string TableName, string ColumnName)? GetForeignKeyTarget()
        {
            // Only the first REFERENCES constraint is used; any later ones are ignored.
            foreach (var constraint in GetDeclaredColumnConstraints())
            {
                if (constraint is SqlReferencesColumnConstraint referenceConstraint)
                {
                    // The result of GetReferencedTarget(0) on that constraint's specification is
                    // passed through unchanged.
                    return referenceConstraint
                        .ReferencesSpecification
                        .GetReferencedTarget(0);
                }
            }

            // Null means the column declares no inline REFERENCES constraint.
            return null;
        }

        /// <summary>
        /// Gets the predicate of a CHECK constraint declared inline on this column,
        /// when present. Returns null when no CHECK constraint is declared.
        /// </summary>
        public string GetCheckPredicate()
        {
            // Uses only the first CHECK constraint and returns its rendered text;
            // GetCheckCondition below applies the same first-match rule but returns the condition
            // node.
            foreach (var constraint in GetDeclaredColumnConstraints())
            {
                if (constraint is SqlCheckColumnConstraint checkConstraint)
                {
                    return checkConstraint.RenderPredicate();
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the search condition of a CHECK constraint declared inline on
        /// this column, when present. Unlike GetCheckPredicate, this keeps the
        /// condition as a typed AST.
        /// </summary>
        public SqlExpr GetCheckCondition()
        {
            foreach (var constraint in GetDeclaredColumnConstraints())
            {
                if (constraint is SqlCheckColumnConstraint checkConstraint)
                {
                    return checkConstraint.GetCondition();
                }
            }

            return null;
        }

        /// <summary>
        /// Whether or not a column has an identity option
        /// </summary>
        private bool HasIdentityOption()
        {
            // Covers options that are identity options by interface.
            if (this.ColumnOptions.OfType<ISqlIdentityColumnOption>().Any())
            {
                return true;
            }

            // Also covers GENERATED clauses, which count only when their value is the identity
            // form; other generated values do not make the column an identity column.
            foreach (var generatedClause in this.ColumnOptions.OfType<SqlGeneratedClause>())
            {
                if (generatedClause.Value is SqlGeneratedAsIdentity)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Calls MemberValidation inside the constructor initializer, so the null checks run before
        /// the protected constructor assigns any field; the int argument only selects that
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlColumnDefinition(SqlName columnName, Option<SqlDataType> columnType, Sequence<ISqlColumnDefinitionOption> columnOptions)
            : this(MemberValidation(columnName, columnOptions) ? columnName : null, columnType, columnOptions, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName columnName, Sequence<ISqlColumnDefinitionOption> columnOptions)
        {
            // ColumnName is checked before ColumnOptions, so when both are null the exception
            // names ColumnName. ColumnType is not checked because it is an Option.
            var missingMember = columnName == null ? "ColumnName" : columnOptions == null ? "ColumnOptions" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlColumnDefinition must not contain null members.");
            }

            // It either throws or returns true, which lets it be used inside the conditional
            // expression of a constructor initializer.
            return true;
        }

        /// <summary>
        /// Assigns the fields without validation; the serializer uses this overload directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlColumnDefinition(SqlName columnName, Option<SqlDataType> columnType, Sequence<ISqlColumnDefinitionOption> columnOptions, int __filler)
            : base(0)
        {
            ColumnName = columnName;
            ColumnType = columnType;
            ColumnOptions = columnOptions;
        }

        /// <summary>
        /// Validates in the same way as the overload above, then passes the source location on to
        /// the base node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlColumnDefinition(SqlName columnName, Option<SqlDataType> columnType, Sequence<ISqlColumnDefinitionOption> columnOptions, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(columnName, columnOptions) ? columnName : null, columnType, columnOptions)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlColumnDefinition(ref LocationInfo locationInfo, SqlName columnName, Option<SqlDataType> columnType, Sequence<ISqlColumnDefinitionOption> columnOptions)
            : base(ref locationInfo, false)
        {
            ColumnName = columnName;
            ColumnType = columnType;
            ColumnOptions = columnOptions;
        }

        /// <summary>
        /// Builds a node without children, for the error-node paths that follow.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlColumnDefinition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text atoms; the NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlColumnDefinition(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always passes true for isError, so every node made this way is an error node at the
        /// given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlColumnDefinition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlColumnDefinition(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.ColumnDefinition;

        /// <summary>
        /// Child slots are numbered 0 to 2, matching SlotCount; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // The name is always present and fills the slot directly, while the Option and
                    // the Sequence fill it through their own Fill methods.
                    return slot.Fill((ICompound)ColumnName);
                case 1:
                    return ColumnType.Fill(ref slot);
                case 2:
                    return ColumnOptions.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Builds the shared NodeFactory on first use and reuses it afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlColumnDefinition, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Each null or default argument keeps the current child. The type is a nullable Option, so
        /// passing an empty Option clears the type, while passing nothing keeps it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlColumnDefinition Copy(SqlName columnName = null, Option<SqlDataType>? columnType = default, Sequence<ISqlColumnDefinitionOption> columnOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateColumnDefinition(columnName ?? ColumnName, columnType.HasValue ? columnType.Value : ColumnType, columnOptions ?? ColumnOptions);
            // Records the copy against the token source so that copy tracking can relate it to
            // this node.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to each of the three children and builds a fresh node
            // from the results.
            return SqlEmit.Instance.CreateColumnDefinition(ctx.Apply<SqlName>(ColumnName), ctx.Apply<SqlDataType>(ColumnType), ctx.Apply<ISqlColumnDefinitionOption>(ColumnOptions));
        }

        /// <summary>
        /// Supplies error nodes and builders to the generic factory machinery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlColumnDefinition, Builder>
        {
            protected override SqlColumnDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new SqlColumnDefinition(ref location);
            }

            protected override SqlColumnDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlColumnDefinition(text);
            }

            public override Builder CreateBuilder(SqlColumnDefinition node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlColumnDefinition>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the children in slot order; CreateObject must read them back in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(SqlColumnDefinition node, SerializerContext ctx)
            {
                ctx.Write<SqlName>(node.ColumnName);
                node.ColumnType.Serialize(ctx);
                node.ColumnOptions.Serialize(ctx);
            }

            protected override SqlColumnDefinition CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated four-argument constructor, so deserialization does not
                // repeat the null checks.
                return new SqlColumnDefinition((SqlName)ctx.Read(), Option<SqlDataType>.Read(ctx), Sequence<ISqlColumnDefinitionOption>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlColumnDefinition>
        {
            /// <summary>
            /// The name and the type are held as members that can carry either a value or a child
            /// builder.
            /// </summary>
            private BaseBuilder.Member<SqlName> columnName;
            private BaseBuilder.Member<SqlDataType> columnType;
            /// <summary>
            /// Holds the plain options sequence until a sequence builder is requested.
            /// </summary>
            private Sequence<ISqlColumnDefinitionOption> columnOptions;
            private SequenceBuilder<ISqlColumnDefinitionOption> columnOptionsBuilder;

            public Builder(SqlColumnDefinition origin = null)
                : base(origin)
            {
                // When editing an existing node, the builder starts from its children; an absent
                // type leaves the type member unset.
                if (origin != null)
                {
                    columnName.Value = origin.ColumnName;
                    if (origin.ColumnType.HasValue)
                    {
                        columnType.Value = origin.ColumnType.Value;
                    }
                    columnOptions = origin.ColumnOptions;
                }
            }

            public override int TypeId => SqlConstants.ColumnDefinition;

            public SqlName ColumnName
            {
                get => columnName.Value;
                // Null is rejected at assignment time, unlike ColumnType, which accepts null.
                set => columnName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ColumnName value can't be null."), this);
            }

            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref columnName);
            }

            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                columnName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetColumnNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.columnName);
            }

            public SqlDataType ColumnType
            {
                get => columnType.Value;
                set => columnType.SetValue(value, this);
            }

            public TBuilder GetColumnTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref columnType);
            }

            public void SetColumnTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDataType
            {
                columnType.SetBuilder((IAstBuilder<SqlDataType>)builder, this);
            }

            public MemberProxy<SqlDataType> GetColumnTypeSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlDataType>(this, builder => ref builder.columnType);
            }

            /// <summary>
            /// The builder is created on demand from the current sequence, and its built result
            /// takes precedence over the plain sequence in BuildImpl.
            /// </summary>
            public SequenceBuilder<ISqlColumnDefinitionOption> ColumnOptionsBuilder =>
                columnOptionsBuilder ?? (columnOptionsBuilder = CreateSequenceBuilder<ISqlColumnDefinitionOption>(columnOptions));

            public Sequence<ISqlColumnDefinitionOption> ColumnOptions
            {
                get => columnOptions;
                set
                {
                    // Assigning a whole sequence drops any pending sequence builder, so edits made
                    // through the old builder cannot override the new value.
                    columnOptions = value;
                    SetModified();
                    columnOptionsBuilder = null;
                }
            }

            protected override SqlColumnDefinition BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the result is a tracked copy. Each child builder's output is
                    // preferred over its stored value. The type is always wrapped in an Option, so
                    // Copy replaces the type instead of keeping the origin's.
                    return Origin.Copy(
                        columnName.GetValue(),
                        Option.New<SqlDataType>(((IBuilder<SqlDataType>)columnType.Builder)?.Build() ?? columnType.Value),
                        columnOptionsBuilder?.Build() ?? columnOptions,
                        CopyTrackerToken);
                }

                // Without an origin, a missing required member surfaces as ArgumentNullException,
                // which is converted into the builder's missing-member exception.
                try
                {
                    return SqlEmit.Instance.ColumnDefinition(
                        columnName.GetValue(),
                        ((IBuilder<SqlDataType>)columnType.Builder)?.Build() ?? columnType.Value,
                        columnOptionsBuilder?.Build() ?? columnOptions);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }

    /// <summary>
    /// A node that represents an option for a column definition
    /// </summary>
    public abstract class SqlColumnDefinitionOption : SqlClause, ISqlColumnDefinitionOption
    {
        /// <summary>
        /// Serves as the abstract base for column options; its constructors only forward to the
        /// matching SqlClause constructors.
        /// </summary>
        public const string NodeName = "ColumnDefinitionOption";

        [ExcludeFromCodeCoverage]
        protected SqlColumnDefinitionOption(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlColumnDefinitionOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlColumnDefinitionOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always passes true for isError, so this overload produces error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlColumnDefinitionOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlColumnDefinitionOption(PlainAtom node)
            : base(node)
        {
        }
    }
}
