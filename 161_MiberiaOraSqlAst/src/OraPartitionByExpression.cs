/*
 * Holds an immutable syntax node with three children: the PARTITION keyword, the BY keyword and an
 * expression. Nodes are made by the validating constructors, by the Serializer, or by the nested
 * Builder, which either copies an origin node or emits a new one through OraEmit. GetSlot,
 * Replace, WriteChildren and CreateObject share the child order Partition, By, ParenthesizedExpr,
 * so a change to one must be made in all four. ParenthesizedExpr is the only child that Copy or
 * the Builder can change; the two keywords are reused from the origin.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
    public class OraPartitionByExpression : OraCompound
    {
        public readonly SqlKeyword Partition;
        public readonly SqlKeyword By;
        public readonly SqlExpr ParenthesizedExpr;
        public const string NodeName = "PartitionByExpression";

        /// <summary>
        /// Cached factory, created on the first read of Factory and reused after that.
        /// </summary>
        static NodeFactory factory = null;
        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723780676742L;

        #region constructors
        /// <summary>
        /// Validation runs as a constructor-chain argument, so a null member throws before the base
        /// constructor runs. Since MemberValidation returns true or throws, partition is always
        /// passed through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPartitionByExpression(SqlKeyword partition, SqlKeyword by, SqlExpr parenthesizedExpr)
          : this(MemberValidation(partition, by, parenthesizedExpr) ? partition : default, by, parenthesizedExpr, 0)
        {
        }
        /// <summary>
        /// Checks in declaration order and names only the first null member. For example, with by
        /// and parenthesizedExpr both null, the parameter name is "By".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword partition, SqlKeyword by, SqlExpr parenthesizedExpr)
        {
            var missing = 
                partition == null ? nameof(Partition) : 
                by == null ? nameof(By) : 
                parenthesizedExpr == null ? nameof(ParenthesizedExpr) : 
                default;
            if (missing != default)
            {
                throw new ArgumentNullException(missing, $"{nameof(OraPartitionByExpression)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores members unchecked. The int only gives this overload its own signature. The
        /// Serializer calls it with 0, so deserialized nodes skip MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPartitionByExpression(SqlKeyword partition, SqlKeyword by, SqlExpr parenthesizedExpr, int _filler)
          : base(default(int))
        {
            this.Partition = partition;
            this.By = by;
            this.ParenthesizedExpr = parenthesizedExpr;
        }

        /// <summary>
        /// Same checks as the first constructor, plus a source location. Validation runs before
        /// base(ref locationInfo, false) because it sits in an argument.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPartitionByExpression(SqlKeyword partition, SqlKeyword by, SqlExpr parenthesizedExpr, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(partition, by, parenthesizedExpr) ? partition : default, by, parenthesizedExpr)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPartitionByExpression(ref LocationInfo locationInfo, SqlKeyword partition, SqlKeyword by, SqlExpr parenthesizedExpr)
          : base(ref locationInfo, false)
        {
            this.Partition = partition;
            this.By = by;
            this.ParenthesizedExpr = parenthesizedExpr;
        }

        /// <summary>
        /// Lets a derived type pick the error flag, with every member left null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPartitionByExpression(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; the three members stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraPartitionByExpression(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: passes true as the error flag and leaves the members null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraPartitionByExpression(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPartitionByExpression(PlainAtom node)
          : base(node)
        {
        }
        #endregion
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.PartitionByExpression; } }
        /// <summary>
        /// Maps index 0 to Partition, 1 to By and 2 to ParenthesizedExpr. Any index outside 0 to
        /// SlotCount - 1 throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Partition);
                case 1: return slot.Fill(this.By);
                case 2: return slot.Fill(this.ParenthesizedExpr);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraPartitionByExpression, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #region creators

        /// <summary>
        /// A null argument keeps the current expression, so the expression cannot be cleared
        /// through Copy. Partition and By always come from this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPartitionByExpression Copy(
          SqlExpr parenthesizedExpr = default,
          ICopyTrackerTokenSource? trackerTokenSource = null
      )
        {
          var result = OraEmit.Instance.CreatePartitionByExpression(this.Partition, this.By, parenthesizedExpr != null ? parenthesizedExpr : this.ParenthesizedExpr);
          // Links the new node to this one through the optional token source.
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
          return OraEmit.Instance.CreatePartitionByExpression(
              ctx.Apply(this.Partition),
              ctx.Apply(this.By),
              ctx.Apply(this.ParenthesizedExpr)
          );
        }

        /// <summary>
        /// Makes error nodes from a location or from raw text, and wraps an existing node in a
        /// Builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraPartitionByExpression, Builder>
        {
          protected override OraPartitionByExpression CreateErrorNode(ref LocationInfo location)
          {
            return new OraPartitionByExpression(ref location);
          }
          protected override OraPartitionByExpression CreateErrorNode(Sequence<PlainAtom> text)
          {
            return new OraPartitionByExpression(text);
          }

          public override Builder CreateBuilder(OraPartitionByExpression node)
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
        internal class Serializer : Compound.CompoundSerializer<OraPartitionByExpression>
        {
          public override long Key
          {
            get { return uniqueKey; }
          }

          /// <summary>
          /// This write order must match the read order in CreateObject.
          /// </summary>
          protected override void WriteChildren(OraPartitionByExpression node, SerializerContext ctx)
          {
            ctx.Write(node.Partition);
            ctx.Write(node.By);
            ctx.Write(node.ParenthesizedExpr);
          }

          /// <summary>
          /// Reads the three children in write order and casts them, so a stream whose types don't
          /// line up fails with InvalidCastException. The filler constructor adds no null checks.
          /// </summary>
          protected override OraPartitionByExpression CreateObject(SerializerContext ctx)
          {
            return new OraPartitionByExpression((SqlKeyword)ctx.Read(),
            (SqlKeyword)ctx.Read(),
            (SqlExpr)ctx.Read(),
            0);
          }
        }
        #endregion Serializer
        /// <summary/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPartitionByExpression>
        {
          /// <summary>
          /// Holds only the expression; the keywords have no builder state.
          /// </summary>
          Member<SqlExpr> parenthesizedExpr;
          /// <summary>
          /// With an origin, seeds the expression from it, so the expression stays as it was unless
          /// it is set.
          /// </summary>
          public Builder(OraPartitionByExpression origin = null)
            : base(origin)
          {
            if (origin != null)
            {
              parenthesizedExpr.Value = origin.ParenthesizedExpr;
            }
          }

          public override int TypeId
          {
            get { return OraConstants.PartitionByExpression; }
          }

          public SqlExpr ParenthesizedExpr
          {
            get
            {
              return parenthesizedExpr.Value;
            }
            set
            {
              // Null is rejected; to keep the expression as it is, leave the property unset.
              parenthesizedExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ParenthesizedExpr)} value can't be null."), this);
            }
          }
          /// <summary>
          /// Gets or creates a nested expression builder from the given factory, through the shared
          /// GetBuilder helper.
          /// </summary>
          public TBuilder GetParenthesizedExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : SqlExpr
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
          => GetBuilder(factory, ref parenthesizedExpr);
          /// <summary>
          /// Takes an external builder whose result becomes the expression at build time.
          /// </summary>
          public void SetParenthesizedExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
          {
            parenthesizedExpr.SetBuilder(builder, this);
          }

          /// <summary>
          /// Returns a proxy bound by reference to the parenthesizedExpr member, so edits made
          /// through it reach this builder.
          /// </summary>
          public MemberProxy<SqlExpr> GetParenthesizedExprSlot() { return CreateMemberProxy(this, builder => ref builder.parenthesizedExpr); }

          /// <summary>
          /// Copies the origin when there is one; otherwise emits a new node.
          /// </summary>
          protected override OraPartitionByExpression BuildImpl()
          {
            if (Origin != null)
            {
              // Copy keeps the origin's expression if GetValue yields null.
              return Origin.Copy(parenthesizedExpr.GetValue(), CopyTrackerToken);
            }
            try
            {
              // Without an origin, only the expression and the builder's Comments are passed to
              // OraEmit, and no keyword nodes are supplied here.
              return OraEmit.Instance.PartitionByExpression(
                  parenthesizedExpr.GetValue(), Comments);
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
