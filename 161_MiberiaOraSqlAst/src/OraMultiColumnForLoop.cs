/*
 * Holds an immutable syntax node with four children: the FOR keyword, a column name list, the IN
 * keyword and an expression. Nodes are made by the validating constructors, by the Serializer, or
 * by the nested Builder, whose BuildImpl either copies an origin node or emits a new one through
 * OraEmit. GetSlot, Replace, WriteChildren and CreateObject all use the same child order (For,
 * DimensionColumns, In, MultiColumnExpr), so they must change together. Copy and the Builder can
 * change only DimensionColumns and MultiColumnExpr, and Copy reuses this node's keyword children.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
    public class OraMultiColumnForLoop : OraCompound
    {
        public readonly SqlKeyword For;
        public readonly SqlColumnNameList DimensionColumns;
        public readonly SqlKeyword In;
        public readonly SqlExpr MultiColumnExpr;
        public const string NodeName = "MultiColumnForLoop";

        /// <summary>
        /// Cached factory, created on the first read of Factory and reused after that.
        /// </summary>
        static NodeFactory factory = null;
        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723780674797L;

        #region constructors
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraMultiColumnForLoop(SqlKeyword @for, SqlColumnNameList dimensionColumns, SqlKeyword @in, SqlExpr multiColumnExpr)
          : this(MemberValidation(@for, dimensionColumns, @in, multiColumnExpr) ? @for : default, dimensionColumns, @in, multiColumnExpr, 0)
        {
        }
        /// <summary>
        /// Checks members in declaration order and reports only the first null one. For example,
        /// with dimensionColumns and in both null, the exception's parameter name is
        /// "DimensionColumns".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @for, SqlColumnNameList dimensionColumns, SqlKeyword @in, SqlExpr multiColumnExpr)
        {
            var missing = 
                @for == null ? nameof(For) : 
                dimensionColumns == null ? nameof(DimensionColumns) : 
                @in == null ? nameof(In) : 
                multiColumnExpr == null ? nameof(MultiColumnExpr) : 
                default;
            if (missing != default)
            {
                throw new ArgumentNullException(missing, $"{nameof(OraMultiColumnForLoop)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores members without validation. The int parameter only gives this overload its own
        /// signature. The Serializer calls it with 0, so deserialized nodes skip MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMultiColumnForLoop(SqlKeyword @for, SqlColumnNameList dimensionColumns, SqlKeyword @in, SqlExpr multiColumnExpr, int _filler)
          : base(default(int))
        {
            this.For = @for;
            this.DimensionColumns = dimensionColumns;
            this.In = @in;
            this.MultiColumnExpr = multiColumnExpr;
        }

        /// <summary>
        /// Validates like the first constructor but also keeps a source location. Validation sits
        /// in an argument so that it runs before base(ref locationInfo, false).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraMultiColumnForLoop(SqlKeyword @for, SqlColumnNameList dimensionColumns, SqlKeyword @in, SqlExpr multiColumnExpr, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(@for, dimensionColumns, @in, multiColumnExpr) ? @for : default, dimensionColumns, @in, multiColumnExpr)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMultiColumnForLoop(ref LocationInfo locationInfo, SqlKeyword @for, SqlColumnNameList dimensionColumns, SqlKeyword @in, SqlExpr multiColumnExpr)
          : base(ref locationInfo, false)
        {
            this.For = @for;
            this.DimensionColumns = dimensionColumns;
            this.In = @in;
            this.MultiColumnExpr = multiColumnExpr;
        }

        /// <summary>
        /// Lets a derived type choose the error flag, leaving all four members null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMultiColumnForLoop(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; all four members stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraMultiColumnForLoop(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: passes true as the error flag and leaves every member null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraMultiColumnForLoop(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraMultiColumnForLoop(PlainAtom node)
          : base(node)
        {
        }
        #endregion
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.MultiColumnForLoop; } }
        /// <summary>
        /// Maps a child index to a member in the fixed order For, DimensionColumns, In,
        /// MultiColumnExpr. Valid indexes are 0 to SlotCount - 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.For);
                case 1: return slot.Fill(this.DimensionColumns);
                case 2: return slot.Fill(this.In);
                case 3: return slot.Fill(this.MultiColumnExpr);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraMultiColumnForLoop, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #region creators

        /// <summary>
        /// A null argument keeps the current value, so Copy() with no arguments gives a node with
        /// the same children, and a member cannot be cleared through Copy. For and In always come
        /// from this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraMultiColumnForLoop Copy(
          SqlColumnNameList dimensionColumns = default,
          SqlExpr multiColumnExpr = default,
          ICopyTrackerTokenSource? trackerTokenSource = null
      )
        {
          var result = OraEmit.Instance.CreateMultiColumnForLoop(this.For, dimensionColumns != null ? dimensionColumns : this.DimensionColumns, this.In, multiColumnExpr != null ? multiColumnExpr : this.MultiColumnExpr);
          // Links the new node to this one through the optional token source before returning it.
          this.TrackCopy(result, trackerTokenSource);
          return result;
        }
        #endregion creators
        /// <summary>
        /// Passes each child through ctx in slot order and builds a new node from the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
          return OraEmit.Instance.CreateMultiColumnForLoop(
              ctx.Apply(this.For),
              ctx.Apply(this.DimensionColumns),
              ctx.Apply(this.In),
              ctx.Apply(this.MultiColumnExpr)
          );
        }

        /// <summary>
        /// Makes error nodes from a location or from raw text, and wraps an existing node in a
        /// Builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraMultiColumnForLoop, Builder>
        {
          protected override OraMultiColumnForLoop CreateErrorNode(ref LocationInfo location)
          {
            return new OraMultiColumnForLoop(ref location);
          }
          protected override OraMultiColumnForLoop CreateErrorNode(Sequence<PlainAtom> text)
          {
            return new OraMultiColumnForLoop(text);
          }

          public override Builder CreateBuilder(OraMultiColumnForLoop node)
          {
            return new Builder(node);
          }
        }

        #region Serializer
        /// <summary>
        /// Found through the MEF Export as an ISerializerDelegate and selected by its Key.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraMultiColumnForLoop>
        {
          public override long Key
          {
            get { return uniqueKey; }
          }

          /// <summary>
          /// This write order must match the read order in CreateObject.
          /// </summary>
          protected override void WriteChildren(OraMultiColumnForLoop node, SerializerContext ctx)
          {
            ctx.Write(node.For);
            ctx.Write(node.DimensionColumns);
            ctx.Write(node.In);
            ctx.Write(node.MultiColumnExpr);
          }

          /// <summary>
          /// Reads the four children in write order and casts each one, so a stream whose types
          /// don't line up fails with InvalidCastException. The filler constructor adds no null
          /// checks.
          /// </summary>
          protected override OraMultiColumnForLoop CreateObject(SerializerContext ctx)
          {
            return new OraMultiColumnForLoop((SqlKeyword)ctx.Read(),
            (SqlColumnNameList)ctx.Read(),
            (SqlKeyword)ctx.Read(),
            (SqlExpr)ctx.Read(),
            0);
          }
        }
        #endregion Serializer
        /// <summary/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraMultiColumnForLoop>
        {
          /// <summary>
          /// Holds only the two non-keyword members; For and In have no builder state.
          /// </summary>
          Member<SqlColumnNameList> dimensionColumns;
          Member<SqlExpr> multiColumnExpr;
          /// <summary>
          /// With an origin, seeds both members from it, so properties that are never set keep the
          /// origin's values.
          /// </summary>
          public Builder(OraMultiColumnForLoop origin = null)
            : base(origin)
          {
            if (origin != null)
            {
              dimensionColumns.Value = origin.DimensionColumns;
              multiColumnExpr.Value = origin.MultiColumnExpr;
            }
          }

          public override int TypeId
          {
            get { return OraConstants.MultiColumnForLoop; }
          }

          public SqlColumnNameList DimensionColumns
          {
            get
            {
              return dimensionColumns.Value;
            }
            set
            {
              // Null is rejected; to keep a member as it is, leave the property unset.
              dimensionColumns.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(DimensionColumns)} value can't be null."), this);
            }
          }
          /// <summary>
          /// Gets or creates a nested builder for the column list from the given factory, through
          /// the shared GetBuilder helper.
          /// </summary>
          public TBuilder GetDimensionColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : SqlColumnNameList
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
          => GetBuilder(factory, ref dimensionColumns);
          /// <summary>
          /// Uses SqlColumnNameList.Factory as the factory.
          /// </summary>
          public SqlColumnNameList.Builder GetDimensionColumnsBuilder()
          { return GetDimensionColumnsBuilder(SqlColumnNameList.Factory); }
          /// <summary>
          /// Takes an external builder whose result becomes the column list at build time.
          /// </summary>
          public void SetDimensionColumnsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlColumnNameList
          {
            dimensionColumns.SetBuilder(builder, this);
          }

          /// <summary>
          /// Returns a proxy bound by reference to the dimensionColumns member, so edits made
          /// through it reach this builder.
          /// </summary>
          public MemberProxy<SqlColumnNameList> GetDimensionColumnsSlot() { return CreateMemberProxy(this, builder => ref builder.dimensionColumns); }
          public SqlExpr MultiColumnExpr
          {
            get
            {
              return multiColumnExpr.Value;
            }
            set
            {
              multiColumnExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(MultiColumnExpr)} value can't be null."), this);
            }
          }
          public TBuilder GetMultiColumnExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : SqlExpr
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
          => GetBuilder(factory, ref multiColumnExpr);
          public void SetMultiColumnExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
          {
            multiColumnExpr.SetBuilder(builder, this);
          }

          public MemberProxy<SqlExpr> GetMultiColumnExprSlot() { return CreateMemberProxy(this, builder => ref builder.multiColumnExpr); }

          /// <summary>
          /// Copies the origin when there is one; otherwise emits a new node.
          /// </summary>
          protected override OraMultiColumnForLoop BuildImpl()
          {
            if (Origin != null)
            {
              // A set column list wins, otherwise the nested builder is built; if both are null,
              // Copy keeps the origin's list.
              return Origin.Copy(DimensionColumns ?? dimensionColumns.Builder?.Build(), multiColumnExpr.GetValue(), CopyTrackerToken);
            }
            try
            {
              // Without an origin, only the two members and the builder's Comments are passed to
              // OraEmit, and no keyword nodes are supplied here.
              return OraEmit.Instance.MultiColumnForLoop(
                  multiColumnExpr.GetValue(), DimensionColumns ?? dimensionColumns.Builder?.Build(), Comments);
            }
            catch (ArgumentNullException ex)
            {
              // Turns a null-member failure from OraEmit into the builder's missing-member
              // exception.
              throw GetMissingMemberException(ex);
            }
          }
        }
    }
}
