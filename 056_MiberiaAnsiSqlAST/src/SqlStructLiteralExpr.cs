/*
 * Models a struct literal expression as an immutable tree node with two children, a struct type
 * and a parenthesized tuple of values. Generic walkers see these children as slots 0 and 1, and
 * the node reports unary precedence. Internal constructors require both children, while the
 * protected ones and the serializer store values unchecked, and error-node constructors leave both
 * children null. Copy and Replace build new nodes through SqlEmit.Instance. The nested Builder
 * keeps each child either as a finished value or as a nested builder, and when it builds, it
 * prefers the nested builder's result.
 */
namespace Miberia.AnsiSql.AST
{
    using Miberia.Assessment.AssessmentMode.Attributes;
    
    /// <summary>
    /// Represents a STRUCT literal: a type name followed by a parenthesized tuple of values.
    /// </summary>
    [GrammarElement("STRUCT LITERAL", true, false)]
    [Category("Functions & Expressions", true, false)]
    public class SqlStructLiteralExpr : SqlExpr
    {
        public readonly SqlStructType StructType;
        public readonly SqlParenthesizedExpr StructTuple;

        public const string NodeName = "StructLiteralExpr";

        private static SqlStructLiteralExpr.NodeFactory factory;

        /// <summary>
        /// Returned as Key by the nested Serializer.
        /// </summary>
        private const long uniqueKey = 639276723486553528L;
        
        protected internal override Precedence Precedence
        {
            get
            {
                return Precedence.Unary;
            }
        }

        /// <summary>
        /// Validation runs inside the this(...) argument because no statement may precede a chained
        /// constructor call. MemberValidation throws or returns true, so structType always passes
        /// through unchanged, and the 0 merely picks the assigning overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlStructLiteralExpr(SqlStructType structType, SqlParenthesizedExpr structTuple)
            : this(MemberValidation(structType, structTuple) ? structType : null, structTuple, 0)
        {
        }

        /// <summary>
        /// StructType is checked before StructTuple, so when both are null the exception names
        /// "StructType".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlStructType structType, SqlParenthesizedExpr structTuple)
        {
            string missing = structType is null ? "StructType" : structTuple is null ? "StructTuple" : null;
            if (missing != null)
            {
                throw new System.ArgumentNullException(missing, "SqlStructLiteralExpr must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns without a null check; Serializer.CreateObject calls this overload, so
        /// deserialized nodes skip MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlStructLiteralExpr(SqlStructType structType, SqlParenthesizedExpr structTuple, int __filler)
            : base(0)
        {
            StructType = structType;
            StructTuple = structTuple;
        }

        /// <summary>
        /// Validates both children first, then stores them along with the source location, passing
        /// isError false to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlStructLiteralExpr(SqlStructType structType, SqlParenthesizedExpr structTuple, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(structType, structTuple) ? structType : null, structTuple)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlStructLiteralExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlStructType structType, SqlParenthesizedExpr structTuple)
            : base(ref locationInfo, false)
        {
            StructType = structType;
            StructTuple = structTuple;
        }

        /// <summary>
        /// Lets a derived type set the error flag; StructType and StructTuple are not assigned and
        /// stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlStructLiteralExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node made from raw text atoms for NodeFactory.CreateErrorNode; both children stay
        /// null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlStructLiteralExpr(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for a failed parse at a location, passing isError true; both children stay
        /// null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlStructLiteralExpr(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlStructLiteralExpr(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.StructLiteralExpr;
            }
        }

        /// <summary>
        /// Slot 0 is StructType and slot 1 is StructTuple, each filled as a compound child. Any
        /// other index throws, in line with SlotCount returning 2.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Zenletia.Common.AST.ICompound)StructType);
            }
            if (index == 1)
            {
                return slot.Fill((Zenletia.Common.AST.ICompound)StructTuple);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlStructLiteralExpr, SqlStructLiteralExpr.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new SqlStructLiteralExpr.NodeFactory());
            }
        }

        /// <summary>
        /// A null argument keeps the current child, so Copy() with no arguments yields a new node
        /// with the same children. A child can be replaced here but never cleared. TrackCopy links
        /// the copy to this node using the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlStructLiteralExpr Copy(SqlStructType structType = null, SqlParenthesizedExpr structTuple = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlStructLiteralExpr copy = SqlEmit.Instance.CreateStructLiteralExpr(structType ?? StructType, structTuple ?? StructTuple);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child goes through ctx.Apply and the results form a new node; this node is left
        /// unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateStructLiteralExpr(ctx.Apply<SqlStructType>(StructType), ctx.Apply<SqlParenthesizedExpr>(StructTuple));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlStructLiteralExpr, SqlStructLiteralExpr.Builder>
        {
            protected override SqlStructLiteralExpr CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlStructLiteralExpr(ref location);
            }

            protected override SqlStructLiteralExpr CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SqlStructLiteralExpr(text);
            }

            public override SqlStructLiteralExpr.Builder CreateBuilder(SqlStructLiteralExpr node)
            {
                return new SqlStructLiteralExpr.Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlStructLiteralExpr>
        {
            public override long Key
            {
                get
                {
                    return SqlStructLiteralExpr.uniqueKey;
                }
            }

            /// <summary>
            /// Writes StructType, then StructTuple; CreateObject reads the two values back in that
            /// order, so both methods must be changed together.
            /// </summary>
            protected override void WriteChildren(SqlStructLiteralExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<SqlStructType>(node.StructType);
                ctx.Write<SqlParenthesizedExpr>(node.StructTuple);
            }

            protected override SqlStructLiteralExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlStructLiteralExpr((SqlStructType)ctx.Read(), (SqlParenthesizedExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Each member field holds either a finished node in Value or a nested builder in Builder,
        /// and BuildImpl resolves each field separately.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlStructLiteralExpr>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<SqlStructType> structType;
            private Zenletia.Common.AST.BaseBuilder.Member<SqlParenthesizedExpr> structTuple;

            /// <summary>
            /// Members are seeded directly through Value, which bypasses the public setters and
            /// their null checks.
            /// </summary>
            public Builder(SqlStructLiteralExpr origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    structType.Value = origin.StructType;
                    structTuple.Value = origin.StructTuple;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.StructLiteralExpr;
                }
            }

            public SqlStructType StructType
            {
                get
                {
                    return structType.Value;
                }
                set
                {
                    // Null is rejected here with ArgumentNullException before SetValue runs, and
                    // this builder is passed along with the new value.
                    structType.SetValue(value ?? throw new System.ArgumentNullException("value", "StructType value can't be null."), this);
                }
            }

            /// <summary>
            /// Obtains a nested builder for the struct type through the given factory, passing the
            /// member by ref so the result is recorded in this builder's own field.
            /// </summary>
            public TBuilder GetStructTypeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlStructType
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlStructType, TNode, TBuilder>(factory, ref structType);
            }

            /// <summary>
            /// Attaches an externally made builder to the member.
            /// </summary>
            public void SetStructTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SqlStructType
            {
                structType.SetBuilder((Zenletia.Common.AST.IAstBuilder<SqlStructType>)builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlStructType> GetStructTypeSlot()
            {
                // The accessor lambda returns a ref to the field, so the proxy reaches the
                // builder's member itself rather than a value read from it.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<SqlStructLiteralExpr.Builder, SqlStructType>(
                    this,
                    new Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlStructType, SqlStructLiteralExpr.Builder>(builder => ref builder.structType));
            }

            public SqlParenthesizedExpr StructTuple
            {
                get
                {
                    return structTuple.Value;
                }
                set
                {
                    structTuple.SetValue(value ?? throw new System.ArgumentNullException("value", "StructTuple value can't be null."), this);
                }
            }

            public TBuilder GetStructTupleBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlParenthesizedExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<SqlParenthesizedExpr, TNode, TBuilder>(factory, ref structTuple);
            }

            /// <summary>
            /// Convenience overload that uses SqlParenthesizedExpr.Factory; StructType has no such
            /// shortcut and always needs an explicit factory.
            /// </summary>
            public SqlParenthesizedExpr.Builder GetStructTupleBuilder()
            {
                return GetStructTupleBuilder<SqlParenthesizedExpr, SqlParenthesizedExpr.Builder>(SqlParenthesizedExpr.Factory);
            }

            public void SetStructTupleBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : SqlParenthesizedExpr
            {
                structTuple.SetBuilder((Zenletia.Common.AST.IAstBuilder<SqlParenthesizedExpr>)builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SqlParenthesizedExpr> GetStructTupleSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<SqlStructLiteralExpr.Builder, SqlParenthesizedExpr>(
                    this,
                    new Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlParenthesizedExpr, SqlStructLiteralExpr.Builder>(builder => ref builder.structTuple));
            }

            /// <summary>
            /// For each member, a non-null Builder wins: its Build() result is used and Value is
            /// ignored, and Value is used only when no builder is attached. With an origin, both
            /// resolved children and CopyTrackerToken go to Origin.Copy. Without one,
            /// SqlEmit.Instance.StructLiteralExpr receives them, and an ArgumentNullException it
            /// raises is rethrown through GetMissingMemberException.
            /// </summary>
            protected override SqlStructLiteralExpr BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(
                        ((Zenletia.Common.AST.IBuilder<SqlStructType>)structType.Builder)?.Build() ?? structType.Value,
                        ((Zenletia.Common.AST.IBuilder<SqlParenthesizedExpr>)structTuple.Builder)?.Build() ?? structTuple.Value,
                        CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.StructLiteralExpr(
                        ((Zenletia.Common.AST.IBuilder<SqlStructType>)structType.Builder)?.Build() ?? structType.Value,
                        ((Zenletia.Common.AST.IBuilder<SqlParenthesizedExpr>)structTuple.Builder)?.Build() ?? structTuple.Value);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
