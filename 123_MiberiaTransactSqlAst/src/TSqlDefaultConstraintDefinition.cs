/*
 * Represents a T-SQL DEFAULT constraint definition as an immutable table-constraint node with
 * three members: the default clause, the FOR keyword and the column name. The internal
 * constructors check that no member is null before delegating to protected constructors that
 * assign the fields directly, while other overloads build error nodes for NodeFactory. GetSlot,
 * the Serializer's WriteChildren and its CreateObject all use the order DefaultClause, For,
 * ColumnName, so they must change together. The nested Builder edits the clause and the column
 * name and then builds either a copy of its origin node or a new node through TSqlEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Design;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Builder = Miberia.Transact.Sql.Ast.TSqlDefaultConstraintDefinition.Builder;
using Constants = Miberia.Transact.Sql.Ast.TSqlConstants;
using NodeSerializer = Miberia.Transact.Sql.Ast.TSqlDefaultConstraintDefinition.Serializer;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Unlike the trigger node, this class stores all of its members itself; the base constructor
    /// receives only a location, an error flag, the text or the filler value.
    /// </summary>
    public class TSqlDefaultConstraintDefinition : SqlTableConstraint
    {
        #region Node structure definition

        public readonly SqlDefaultClause DefaultClause;
        public readonly SqlKeyword For;
        public readonly SqlName ColumnName;
        public const string NodeName = "DefaultConstraintDefinition";
        /// <summary>
        /// Reading this field in each constructor makes sure the static initializer, which reads
        /// TSqlLanguageServices.InitToken, has run.
        /// </summary>
        static readonly Nil InitToken = TSqlLanguageServices.InitToken;
        static NodeFactory factory;
        /// <summary>
        /// This is the constant that Serializer.Key reports for this node type.
        /// </summary>
        const long uniqueKey = 639276723842423501L;

        /// <summary>
        /// MemberValidation runs as part of the first argument because no statement can come before
        /// a constructor chain call. It returns true or throws, so defaultClause is always
        /// forwarded unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlDefaultConstraintDefinition(SqlDefaultClause defaultClause, SqlKeyword @for, SqlName columnName) : this(
            MemberValidation(defaultClause, @for, columnName) ? defaultClause : null, @for, columnName, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlDefaultClause defaultClause, SqlKeyword @for, SqlName columnName)
        {
            string paramName = defaultClause == null ? "DefaultClause" :
                (@for == null ? "For" : columnName == null ? "ColumnName" : null);
            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "" + "TSqlDefaultConstraintDefinition" + " must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only separates this unvalidated overload from the internal
        /// three-argument one; CreateObject calls it with 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlDefaultConstraintDefinition(SqlDefaultClause defaultClause, SqlKeyword @for, SqlName columnName, int __filler) : base(0)
        {
            _ = TSqlDefaultConstraintDefinition.InitToken;
            this.DefaultClause = defaultClause;
            this.For = @for;
            this.ColumnName = columnName;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlDefaultConstraintDefinition(SqlDefaultClause defaultClause, SqlKeyword @for, SqlName columnName, ref LocationInfo locationInfo) : this(ref locationInfo,
            MemberValidation(defaultClause, @for, columnName) ? defaultClause : null,
            @for,
            columnName)
        {
        }

        /// <summary>
        /// Passes false to the base, so a node built from valid members is never flagged as an
        /// error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlDefaultConstraintDefinition(ref LocationInfo locationInfo, SqlDefaultClause defaultClause, SqlKeyword @for, SqlName columnName) : base(ref locationInfo, false)
        {
            _ = TSqlDefaultConstraintDefinition.InitToken;
            this.DefaultClause = defaultClause;
            this.For = @for;
            this.ColumnName = columnName;
        }

        /// <summary>
        /// Sets no members, so all three fields stay null; this is the general error-node path.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlDefaultConstraintDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = TSqlDefaultConstraintDefinition.InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlDefaultConstraintDefinition(Sequence<PlainAtom> text) : base(text)
        {
            _ = TSqlDefaultConstraintDefinition.InitToken;
        }

        /// <summary>
        /// Error node at a location, always flagged by passing true; NodeFactory.CreateErrorNode
        /// uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlDefaultConstraintDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = TSqlDefaultConstraintDefinition.InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlDefaultConstraintDefinition(PlainAtom node) : base(node)
        {
            _ = TSqlDefaultConstraintDefinition.InitToken;
        }

        /// <summary>
        /// Must match the cases in GetSlot, which are indexes 0 to 2.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return Constants.DefaultConstraintDefinition;
            }
        }

        /// <summary>
        /// Index 0 gives DefaultClause, 1 gives For and 2 gives ColumnName; index 3 or a negative
        /// index throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                {
                    return slot.Fill(this.DefaultClause);
                }
                case 1:
                {
                    return slot.Fill(this.For);
                }
                case 2:
                {
                    return slot.Fill(this.ColumnName);
                }
                default:
                {
                    throw new System.ArgumentException("Index out of bounds");
                }
            }
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Built on first access and cached in the static factory field; later calls return the
        /// same instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TSqlDefaultConstraintDefinition, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Null arguments keep the current values: Copy(columnName: x) keeps the clause and For and
        /// replaces only the column. The FOR keyword is always reused.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlDefaultConstraintDefinition Copy(SqlDefaultClause defaultClause = null,
            SqlName columnName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlDefaultConstraintDefinition newNode = TSqlEmit.Instance.
                CreateDefaultConstraintDefinition(defaultClause ?? this.DefaultClause,
                this.For,
                columnName ?? this.ColumnName
                );
            // Records the new node as a copy of this one through trackerTokenSource.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Rebuilds the node from the replacer's result for each of the three members and leaves
        /// this node as it was.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateDefaultConstraintDefinition(ctx.Apply(this.DefaultClause), ctx.Apply(this.For), ctx.Apply(this.ColumnName));
        }

        #endregion

        #region Node services

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TSqlLanguageServices.Instance;
            }
        }
        #endregion

        #region NodeFactory

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlDefaultConstraintDefinition, Builder>
        {
            protected override TSqlDefaultConstraintDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlDefaultConstraintDefinition(ref location);
            }

            protected override TSqlDefaultConstraintDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlDefaultConstraintDefinition(text);
            }

            public override Builder CreateBuilder(TSqlDefaultConstraintDefinition node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region NodeSerializer

        /// <summary>
        /// Exported as an ISerializerDelegate so MEF composition can find it alongside the other
        /// node serializers.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlDefaultConstraintDefinition>
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override long Key
            {
                get
                {
                    return TSqlDefaultConstraintDefinition.uniqueKey;
                }
            }

            /// <summary>
            /// The write order must match CreateObject's read order and the slot order in GetSlot.
            /// </summary>
            protected override void WriteChildren(TSqlDefaultConstraintDefinition node, SerializerContext ctx)
            {
                ctx.Write(node.DefaultClause);
                ctx.Write(node.For);
                ctx.Write(node.ColumnName);
            }

            protected override TSqlDefaultConstraintDefinition CreateObject(SerializerContext ctx)
            {
                // The arguments are evaluated left to right, so the reads return the clause, For
                // and the column name in the order they were written. The filler constructor skips
                // the null check.
                return new TSqlDefaultConstraintDefinition((SqlDefaultClause)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builders

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlDefaultConstraintDefinition>
        {
            /// <summary>
            /// The builder can edit the clause and the column name; For always comes from the
            /// origin node or from TSqlEmit.
            /// </summary>
            Member<SqlDefaultClause> defaultClause;
            Member<SqlName> columnName;

            /// <summary>
            /// With an origin, both editable members start from the origin's values; otherwise they
            /// start unset.
            /// </summary>
            public Builder(TSqlDefaultConstraintDefinition origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.defaultClause.Value = origin.DefaultClause;
                    this.columnName.Value = origin.ColumnName;
                }
            }

            public override int TypeId
            {
                get
                {
                    return Constants.DefaultConstraintDefinition;
                }
            }

            public SqlDefaultClause DefaultClause
            {
                get
                {
                    return this.defaultClause.Value;
                }

                set
                {
                    // A null clause throws ArgumentNullException naming "value" and leaves the
                    // stored value unchanged.
                    this.defaultClause.SetValue(value ?? throw new ArgumentNullException("value", "DefaultClause value can't be null."), this);
                }
            }

            /// <summary>
            /// Hands the clause member by reference to the base GetBuilder, which returns a child
            /// builder for that member.
            /// </summary>
            public TBuilder GetDefaultClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDefaultClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.defaultClause);
            }

            public void SetDefaultClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDefaultClause
            {
                this.defaultClause.SetBuilder(builder, this);
            }

            public MemberProxy<SqlDefaultClause> GetDefaultClauseSlot()
            {
                // The static lambda returns a ref to the field, so the proxy edits the builder's
                // field directly without a closure.
                return CreateMemberProxy<Builder, SqlDefaultClause>(this, static builder => ref builder.defaultClause);
            }

            public SqlName ColumnName
            {
                get
                {
                    return this.columnName.Value;
                }

                set
                {
                    // A null column name is rejected in the same way as a null clause.
                    this.columnName.SetValue(value ?? throw new ArgumentNullException("value", "ColumnName value can't be null."), this);
                }
            }

            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref this.columnName);
            }

            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.columnName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetColumnNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.columnName);
            }

            /// <summary>
            /// The clause is taken from an attached child builder when one exists, otherwise from
            /// the stored value; the column name comes from GetValue.
            /// </summary>
            protected override TSqlDefaultConstraintDefinition BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Origin path: a copy of the origin node with the builder's current clause and
                    // column name, linked through CopyTrackerToken.
                    return this.Origin.Copy(
                        this.defaultClause.Builder?.Build() ?? this.defaultClause.Value, this.columnName.GetValue(),
                        this.CopyTrackerToken
                        );
                }
                try
                {
                    // Without an origin, TSqlEmit receives the column name first, then the clause,
                    // then the builder's comments.
                    return TSqlEmit.Instance.
                        DefaultConstraintDefinition(
                            this.columnName.GetValue(), this.defaultClause.Builder?.Build() ?? this.defaultClause.Value,
                            this.Comments
                        );
                }
                catch (ArgumentNullException exc)
                {
                    // An ArgumentNullException raised while building is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(exc);
                }
            }
        }
        #endregion
    }
}
