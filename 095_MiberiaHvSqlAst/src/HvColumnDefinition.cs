/*
 * Defines the column-definition node of the Hv SQL tree, which extends the ANSI column definition
 * with an optional colon after the column name. Nodes are created through HvEmit, validated
 * constructors, the serializer or the nested Builder, and every path keeps the same child order:
 * name, colon, type, options. GetSlot, WriteChildren, CreateObject and Replace all follow that
 * order, so a new member must be added to each of them at the same position. The Builder either
 * creates a fresh node through HvEmit or, when it started from an existing node, calls that node's
 * Copy with the values it collected. Error nodes come from the lazily created NodeFactory.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using static Zenletia.Common.AST.Compound;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
    /// <summary>
    /// AST node that represents a column definition.
    /// </summary>
    public class HvColumnDefinition : SqlColumnDefinition
    {
        #region Members
        /// <summary>
        /// Gets the optional colon punctuator placed after the column name.
        /// </summary>
        [Compound.After("ColumnName")]
        public readonly Option<SqlPunctuator> Colon;

        /// <summary> Node name </summary>
        public const string NodeName = "ColumnDefinition";

        /// <summary>
        /// Filled by the static constructor from HvLanguageServices.InitToken, and that access
        /// makes HvLanguageServices initialize before any instance of this class is created.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Created on first access to Factory and then reused for every later access.
        /// </summary>
        private static NodeFactory factory;

        #endregion

        #region Constructors
        /// <summary>
        /// Validation has to happen inside the constructor initializer because no statement can run
        /// before the chained constructor; the trailing 0 picks the protected overload, which would
        /// otherwise have the same signature as this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvColumnDefinition(
                 SqlName columnName,
                 Option<SqlPunctuator> colon,
                 Option<SqlDataType> columnType,
                 Sequence<ISqlColumnDefinitionOption> columnOptions)
            : this(MemberValidation(columnName, columnOptions) ? columnName : null, colon, columnType, columnOptions, 0)
        {
        }

        /// <summary>
        /// Checks ColumnName before ColumnOptions, so when both are null the exception names
        /// ColumnName. Colon and ColumnType are Option values and are not checked. The method
        /// returns true only so that it can sit inside a conditional expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName columnName, Sequence<ISqlColumnDefinitionOption> columnOptions)
        {
            string argName = null;
            if ((columnName == null))
            {
                argName = "ColumnName";
            }
            else if ((columnOptions == null))
            {
                argName = "ColumnOptions";
            }
            if ((argName != null))
            {
                throw new ArgumentNullException(argName, "HvColumnDefinition must not contain null members.");
            }
            else
            {
                return true;
            }
        }

        [ExcludeFromCodeCoverage]
        protected HvColumnDefinition(
                 SqlName columnName,
                 Option<SqlPunctuator> colon,
                 Option<SqlDataType> columnType,
                 Sequence<ISqlColumnDefinitionOption> columnOptions,
                 int __filler)
          : base(columnName, columnType, columnOptions, 0)
        {
            _ = InitToken;
            this.Colon = colon;
        }

        [ExcludeFromCodeCoverage]
        internal HvColumnDefinition(
                     SqlName columnName,
                     Option<SqlPunctuator> colon,
                     Option<SqlDataType> columnType,
                     Sequence<ISqlColumnDefinitionOption> columnOptions,
                     ref LocationInfo locationInfo
                     ) : this(ref locationInfo, MemberValidation(columnName, columnOptions) ? columnName : null, colon, columnType, columnOptions)
        {
        }

        [ExcludeFromCodeCoverage]
        protected HvColumnDefinition(
         ref LocationInfo locationInfo,
         SqlName columnName,
         Option<SqlPunctuator> colon,
         Option<SqlDataType> columnType,
         Sequence<ISqlColumnDefinitionOption> columnOptions)
          : base(ref locationInfo, columnName, columnType, columnOptions)
        {
            _ = InitToken;
            this.Colon = colon;
        }

        [ExcludeFromCodeCoverage]
        protected HvColumnDefinition(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal HvColumnDefinition(Sequence<PlainAtom> text)
          : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal HvColumnDefinition(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected HvColumnDefinition(PlainAtom node)
          : base(node)
        {
            _ = InitToken;
        }

        static HvColumnDefinition()
        {
            InitToken = HvLanguageServices.InitToken;
        }

        #endregion

        #region Overriden
        /// <summary>
        /// Must equal the Builder's TypeId, because both identify this node kind through
        /// HvConstants.ColumnDefinition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return HvConstants.ColumnDefinition;
            }
        }

        /// <summary>
        /// The slot index follows child order, so 0 is the name, 1 the colon, 2 the type and 3 the
        /// options, which matches SlotCount's 4; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {

                case 0:
                    return slot.Fill(ColumnName);
                case 1:
                    {
                        return this.Colon.Fill(ref slot);
                    }

                case 2:
                    {
                        return this.ColumnType.Fill(ref slot);
                    }

                case 3:
                    {
                        return this.ColumnOptions.Fill(ref slot);
                    }

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<HvColumnDefinition, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument keeps this node's value. For the colon, true inserts a colon punctuator
        /// and false removes it. For columnType, any value supplied replaces the current type, so
        /// passing an empty Option clears it. Example: Copy(colon: false) on a node with a colon
        /// yields the same name, type and options without the colon.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public HvColumnDefinition Copy(
        SqlName columnName = null,
        bool? colon = null,
        Option<SqlDataType>? columnType = null,
        Sequence<ISqlColumnDefinitionOption> columnOptions = null
        , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = HvEmit.Instance.CreateColumnDefinition(
          columnName ?? this.ColumnName,
          (colon != null ? (colon.Value ? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Colon : Option.Empty) : this.Colon),
          columnType != null ? columnType.Value : this.ColumnType,
          columnOptions ?? this.ColumnOptions
          );
            // Records the new node as a copy of this one, using the given token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node through HvEmit after the context has been applied to each child,
        /// keeping the same child order as GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return HvEmit.Instance.CreateColumnDefinition(
                ctx.Apply(this.ColumnName),
                ctx.Apply(this.Colon),
                ctx.Apply(this.ColumnType),
                ctx.Apply(this.ColumnOptions)
                );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return HvLanguageServices.Instance;
            }
        }

        #endregion

        #region Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvColumnDefinition, HvColumnDefinition.Builder>
        {
            protected override HvColumnDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new HvColumnDefinition(ref location);
            }

            protected override HvColumnDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvColumnDefinition(text);
            }

            public override Builder CreateBuilder(HvColumnDefinition node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Serializer
        /// <summary>
        /// Exported as an ISerializerDelegate, and Key links its records to uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<HvColumnDefinition>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(HvColumnDefinition node, SerializerContext ctx)
            {
                ctx.Write(node.ColumnName);
                // The colon is written immediately after the name, so CreateObject must read it
                // second.
                node.Colon.Serialize(ctx);
                {
                    node.ColumnType.Serialize(ctx);
                    node.ColumnOptions.Serialize(ctx);
                }
            }

            /// <summary>
            /// Reads children in the order WriteChildren writes them. It uses the protected
            /// constructor whose trailing 0 skips MemberValidation.
            /// </summary>
            protected override HvColumnDefinition CreateObject(SerializerContext ctx)
            {
                return new HvColumnDefinition((SqlName)(ctx.Read()),
                                                  Option<SqlPunctuator>.Read(ctx),
                                                  Option<SqlDataType>.Read(ctx),
                                                  Sequence<ISqlColumnDefinitionOption>.Read(ctx),
                                                  0);
            }
        }

        #endregion

        #region Builder
        /// <summary>
        /// Serializer key returned by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723729525414L;

        /// <summary>
        /// Builder class for the HvColumnDefinition node
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvColumnDefinition>
        {
            #region Members
            private BaseBuilder.Member<SqlName> columnName;

            /// <summary>
            /// Null means no colon has been chosen. When the builder starts from an origin, this is
            /// null if the origin has no colon and true if it has one.
            /// </summary>
            private bool? colon;

            /// <summary>
            /// Set from the origin only when the origin has a type, so otherwise it starts without
            /// a value.
            /// </summary>
            private BaseBuilder.Member<SqlDataType> columnType;

            private Sequence<ISqlColumnDefinitionOption> columnOptions;

            /// <summary>
            /// Created lazily from columnOptions. While it exists, BuildImpl prefers its result
            /// over columnOptions.
            /// </summary>
            private SequenceBuilder<ISqlColumnDefinitionOption> columnOptionsBuilder;

            #endregion

            #region Constructors
            public Builder(HvColumnDefinition origin = null) : base(origin)
            {
                // Copies the origin's members so that BuildImpl can later pass them to
                // Origin.Copy.
                if (origin != null)
                {
                    columnName.Value = origin.ColumnName;
                    if (origin.Colon.HasValue)
                    {
                        colon = origin.Colon.HasValue;
                    }
                    if (origin.ColumnType.HasValue)
                    {
                        columnType.Value = origin.ColumnType.Value;
                    }
                    columnOptions = origin.ColumnOptions;
                }
            }

            #endregion

            #region Overriden
            public override int TypeId
            {
                get { return HvConstants.ColumnDefinition; }
            }

            #endregion

            #region Properties
            /// <exclude />
            public SqlName ColumnName
            {
                get
                {
                    return columnName.Value;
                }
                set
                {
                    // Rejects null at assignment time rather than when the node is built.
                    columnName.SetValue(value ?? throw new ArgumentNullException("value", "ColumnName value can't be null."), this);
                }
            }

            /// <exclude />
            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref columnName);
            }

            /// <exclude />
            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                columnName.SetBuilder(builder, this);
            }

            /// <exclude />
            public MemberProxy<SqlName> GetColumnNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.columnName);
            }

            /// <exclude />
            public bool? Colon
            {
                get
                {
                    return colon;
                }
                set
                {
                    colon = value;
                    SetModified();
                }
            }

            /// <exclude />
            public SqlDataType ColumnType
            {
                get
                {
                    return columnType.Value;
                }
                set
                {
                    columnType.SetValue(value, this);
                }
            }

            /// <exclude />
            public TBuilder GetColumnTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlDataType
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref columnType);
            }

            /// <exclude />
            public void SetColumnTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
            {
                columnType.SetBuilder(builder, this);
            }

            /// <exclude />
            public MemberProxy<SqlDataType> GetColumnTypeSlot()
            {
                return CreateMemberProxy<Builder, SqlDataType>(this, static builder => ref builder.columnType);
            }

            /// <exclude />
            public SequenceBuilder<ISqlColumnDefinitionOption> ColumnOptionsBuilder
            {
                get
                {
                    // Starts from the current columnOptions sequence, so edits made through this
                    // builder begin with the existing options.
                    return columnOptionsBuilder ?? (columnOptionsBuilder = CreateSequenceBuilder(columnOptions));
                }
            }

            /// <exclude />
            public Sequence<ISqlColumnDefinitionOption> ColumnOptions
            {
                get
                {
                    return columnOptions;
                }
                set
                {
                    // Dropping the builder afterwards makes BuildImpl use the sequence just
                    // assigned instead of edits made to the old sequence.
                    columnOptions = value;
                    SetModified();
                    columnOptionsBuilder = null;
                }
            }

            #endregion
            /// <summary>
            /// With no origin, a fresh node is emitted from the stored values; results of nested
            /// builders take precedence over directly set values. With an origin, the same values
            /// go to Origin.Copy, where a null name or options keeps the origin's value and a null
            /// colon keeps the origin's colon.
            /// </summary>
            protected override HvColumnDefinition BuildImpl()
            {
                if (Origin == null)
                {
                    try
                    {
                        return HvEmit.Instance.ColumnDefinition(
                                         columnName.GetValue(),
                                         colon,
                                         ((columnType.Builder?.Build())) ?? columnType.Value,
                                         ((columnOptionsBuilder?.Build())) ?? columnOptions,
                                         Comments);
                    }
                    catch (ArgumentNullException err)
                    {
                        // Turns a null member reported by the emitter into the builder's
                        // missing-member exception.
                        throw this.GetMissingMemberException(err);
                    }
                }
                else
                {
                    // The type is always wrapped in Option.New, so this branch always supplies a
                    // type argument to Copy.
                    return this.Origin.Copy(
                                  columnName.GetValue(),
                                  colon,
                                  Option.New(((columnType.Builder?.Build())) ?? columnType.Value),
                                  ((columnOptionsBuilder?.Build())) ?? columnOptions,
                                  this.CopyTrackerToken);
                }
            }
        }

        #endregion
    }
}
