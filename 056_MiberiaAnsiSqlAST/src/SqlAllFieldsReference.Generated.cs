/*
 * Represents an all-fields reference node in the SQL syntax tree. The node holds a primary value
 * expression, a dot operator, a pointer punctuator and an optional column-name list. New nodes
 * come from the validating internal constructors or from the Builder, which edits only the
 * expression and the optional list. The Serializer writes the four children in order and reads
 * them back into the unvalidated filler constructor. GetSlot exposes the same four children by
 * index for tree walks, and every member is readonly, so Copy and Replace return new nodes from
 * SqlEmit instead of changing this one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Miberia.AnsiSql.AST
{
    public class SqlAllFieldsReference : SqlCompound
    {
    
        #region Members
        
        public readonly SqlExpr ValueExpressionPrimary;
        public readonly SqlOperator Dot;
        public readonly SqlPunctuator Pointer;
        /// <summary>
        /// Optional member: the option may be empty, and unlike the other three members it is never
        /// checked by MemberValidation.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<SqlAsAllFieldColumnNameList> AsAllFieldColumn;
        public const string NodeName = "AllFieldsReference";
        /// <summary>
        /// Returned as Key by the nested Serializer, which is exported as an ISerializerDelegate.
        /// </summary>
        private const long uniqueKey = 639276723486200028L;
        #endregion

        #region Constructors
        
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, before the chained constructor
        /// assigns anything. It either throws or returns true, so valueExpressionPrimary passes
        /// through unchanged, and the trailing 0 selects the assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAllFieldsReference(SqlExpr valueExpressionPrimary, SqlOperator dot, SqlPunctuator pointer, Zenletia.Common.AST.Option<SqlAsAllFieldColumnNameList> asAllFieldColumn)
            : this(MemberValidation(valueExpressionPrimary, dot, pointer) ? valueExpressionPrimary : null, dot, pointer, asAllFieldColumn, 0)
        {
        }



        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr valueExpressionPrimary, SqlOperator dot, SqlPunctuator pointer)
        {
            // Only the first null member in declaration order is reported. For example, with both
            // dot and pointer null, the exception names Dot.
            var nullMemberName = valueExpressionPrimary == null ? "ValueExpressionPrimary" : dot == null ? "Dot" : pointer == null ? "Pointer" : null;
            if(nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, "SqlAllFieldsReference" + " must not contain null members.");

            return true;
        }

        /// <summary>
        /// The unused __filler argument only separates this overload from the internal one with the
        /// same member parameters. It assigns without any null check, which is why CreateObject can
        /// call it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAllFieldsReference(SqlExpr valueExpressionPrimary, SqlOperator dot, SqlPunctuator pointer, Zenletia.Common.AST.Option<SqlAsAllFieldColumnNameList> asAllFieldColumn, int __filler)
            : base(0)
        {
            this.ValueExpressionPrimary = valueExpressionPrimary;
            this.Dot = dot;
            this.Pointer = pointer;
            this.AsAllFieldColumn = asAllFieldColumn;
        }



        /// <summary>
        /// Same validation as the other internal constructor, but it also hands the source location
        /// to the base constructor, with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAllFieldsReference(SqlExpr valueExpressionPrimary, SqlOperator dot, SqlPunctuator pointer, Zenletia.Common.AST.Option<SqlAsAllFieldColumnNameList> asAllFieldColumn, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(valueExpressionPrimary, dot, pointer) ? valueExpressionPrimary : null, dot, pointer, asAllFieldColumn)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlAllFieldsReference(ref LocationInfo locationInfo, SqlExpr valueExpressionPrimary, SqlOperator dot, SqlPunctuator pointer, Zenletia.Common.AST.Option<SqlAsAllFieldColumnNameList> asAllFieldColumn)
            : base(ref locationInfo, false)
        {
            this.ValueExpressionPrimary = valueExpressionPrimary;
            this.Dot = dot;
            this.Pointer = pointer;
            this.AsAllFieldColumn = asAllFieldColumn;
        }

        [ExcludeFromCodeCoverage]
        protected SqlAllFieldsReference(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node constructor that NodeFactory uses for unparsed text; every member field stays
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlAllFieldsReference(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor for a location: it passes isError true and leaves all members
        /// null, so code that walks error nodes must expect null children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlAllFieldsReference(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlAllFieldsReference(PlainAtom node)
            : base(node)
        {
        }

        #endregion
        
        #region AstNode Implementation

        [ExcludeFromCodeCoverage]protected override int AstType { get { return SqlConstants.AllFieldsReference; } }

        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indices 0 to 3 follow the same child order as WriteChildren and CreateObject, and
            // SlotCount must stay at 4 to match; any other index throws.
            switch(index)
            {
                case 0: return slot.Fill(this.ValueExpressionPrimary);
                case 1: return slot.Fill(this.Dot);
                case 2: return slot.Fill(this.Pointer);
                // The optional member fills the slot itself, so its empty case is left to the
                // option rather than to slot.Fill.
                case 3: return this.AsAllFieldColumn.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]protected override int SlotCount { get { return 4; } }
        
        #endregion
        
        #region Factory

        private static NodeFactory factory;
        /// <summary>
        /// The factory is created on first access and cached in the static field. It hides the base
        /// Factory with one typed to this node and its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Zenletia.Common.AST.Factory<SqlAllFieldsReference, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlAllFieldsReference, Builder>
        {
            
            protected override SqlAllFieldsReference CreateErrorNode(ref LocationInfo location)
            {
                return new SqlAllFieldsReference(ref location);
            }
        
            protected override SqlAllFieldsReference CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlAllFieldsReference(text);
            }
        
            public override Builder CreateBuilder(SqlAllFieldsReference node)
            {
                return new Builder(node);
            }
        }
        
        #endregion
        
        #region Programmatically generating

        /// <summary>
        /// A null valueExpressionPrimary keeps the current expression. Leaving asAllFieldColumn at
        /// default keeps the current option, while passing any Option, even an empty one, replaces
        /// it. Dot and Pointer are always reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlAllFieldsReference Copy(SqlExpr valueExpressionPrimary = null, Zenletia.Common.AST.Option<SqlAsAllFieldColumnNameList>? asAllFieldColumn = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateAllFieldsReference(valueExpressionPrimary ?? this.ValueExpressionPrimary, this.Dot, this.Pointer, asAllFieldColumn.HasValue ? asAllFieldColumn.Value : this.AsAllFieldColumn);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Every child, including the Dot and Pointer tokens, goes through ctx.Apply, so a
            // replacement can change tokens that Copy cannot.
            return SqlEmit.Instance.CreateAllFieldsReference(ctx.Apply(this.ValueExpressionPrimary), ctx.Apply(this.Dot), ctx.Apply(this.Pointer), ctx.Apply(this.AsAllFieldColumn));
        }


        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlAllFieldsReference>
        {
            public override long Key { get { return uniqueKey; } }

            
            /// <summary>
            /// The write order must match the read order in CreateObject: expression, dot, pointer,
            /// then the optional list.
            /// </summary>
            protected override void WriteChildren(SqlAllFieldsReference node, SerializerContext ctx)
            {
                ctx.Write(node.ValueExpressionPrimary);
                ctx.Write(node.Dot);
                ctx.Write(node.Pointer);
                node.AsAllFieldColumn.Serialize(ctx);
            }

            
            protected override SqlAllFieldsReference CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the ctx.Read calls consume children in
                // the order they were written. The filler constructor means deserialized nodes
                // skip MemberValidation.
                return new SqlAllFieldsReference((SqlExpr)ctx.Read(), (SqlOperator)ctx.Read(), (SqlPunctuator)ctx.Read(), Zenletia.Common.AST.Option<SqlAsAllFieldColumnNameList>.Read(ctx), 0);
            }
        }
        #endregion
        
    
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlAllFieldsReference>
        {
            /// <summary>
            /// The builder holds no Dot or Pointer member; only the expression and the optional
            /// list can be edited.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> valueExpressionPrimary;
            private BaseBuilder.Member<SqlAsAllFieldColumnNameList> asAllFieldColumn;

            public Builder(SqlAllFieldsReference origin = null)
                : base(origin)
            {
            
                if (origin != null) {
                    this.valueExpressionPrimary.Value = origin.ValueExpressionPrimary;
                    // The list is copied only when the origin's option has a value, and an empty
                    // option leaves the member unset.
                    if (origin.AsAllFieldColumn.HasValue)
                        this.asAllFieldColumn.Value = origin.AsAllFieldColumn.Value;
                }
            }

            public override int TypeId { get { return SqlConstants.AllFieldsReference; } }



            public SqlExpr ValueExpressionPrimary
            {
                get { return this.valueExpressionPrimary.Value; }
                // The setter rejects null because the expression is required; the optional list's
                // setter below accepts null.
                set { this.valueExpressionPrimary.SetValue(value ?? throw new ArgumentNullException("value", "ValueExpressionPrimary value can't be null."), this); }
            }
            public TBuilder GetValueExpressionPrimaryBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> { return this.GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.valueExpressionPrimary); }

            public void SetValueExpressionPrimaryBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.valueExpressionPrimary.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<SqlExpr> GetValueExpressionPrimarySlot() { return CreateMemberProxy<Builder, SqlExpr>(this, m=>ref m.valueExpressionPrimary); }
            public SqlAsAllFieldColumnNameList AsAllFieldColumn
            {
                get { return this.asAllFieldColumn.Value; }
                set { this.asAllFieldColumn.SetValue(value, this); }
            }
            public TBuilder GetAsAllFieldColumnBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlAsAllFieldColumnNameList where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> { return this.GetBuilder<SqlAsAllFieldColumnNameList, TNode, TBuilder>(factory, ref this.asAllFieldColumn); }
            /// <summary>
            /// A shortcut that obtains a child builder from SqlAsAllFieldColumnNameList's own
            /// factory.
            /// </summary>
            public SqlAsAllFieldColumnNameList.Builder GetAsAllFieldColumnBuilder() { return this.GetAsAllFieldColumnBuilder(SqlAsAllFieldColumnNameList.Factory); }
            public void SetAsAllFieldColumnBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlAsAllFieldColumnNameList
            {
                this.asAllFieldColumn.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<SqlAsAllFieldColumnNameList> GetAsAllFieldColumnSlot() { return CreateMemberProxy<Builder, SqlAsAllFieldColumnNameList>(this, m=>ref m.asAllFieldColumn); }

            protected override SqlAllFieldsReference BuildImpl()
            {
                // With an Origin, the result is a Copy. A builder attached to the list wins over a
                // directly set value, and a null expression from GetValue falls back to the
                // origin's expression through Copy's null check.
                if (this.Origin != null)
                    return this.Origin.Copy(this.valueExpressionPrimary.GetValue(), Zenletia.Common.AST.Option.New((this.asAllFieldColumn.Builder?.Build()) ?? this.asAllFieldColumn.Value), this.CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.AllFieldsReference(this.valueExpressionPrimary.GetValue(), (this.asAllFieldColumn.Builder?.Build()) ?? this.asAllFieldColumn.Value, this.Comments);
                }
                catch(ArgumentNullException e)
                {
                    // An ArgumentNullException raised while emitting a node without an origin is
                    // rethrown as the exception that GetMissingMemberException builds from it.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    
    }
}
