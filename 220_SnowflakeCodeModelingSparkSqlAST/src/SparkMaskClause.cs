/*
 * Models a Spark SQL MASK column option as an immutable syntax node that holds a keyword, a name
 * literal and an optional USING columns part. Nodes come from the validating constructors, the
 * serializer, SparkEmit, Copy or Replace. The Builder gives a mutable view, and its BuildImpl
 * either copies its origin node or emits a fresh one. GetSlot, the serializer's WriteChildren and
 * CreateObject, and Replace all visit the children in the same order: Mask, Literal, then
 * SparkUsingColumns.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

using Option_SparkUsingColumns = Zenletia.Common.AST.Option<Snowflake.CodeModeling.Spark.Sql.AST.SparkUsingColumns>;
using SparkMaskClause_Builder = Snowflake.CodeModeling.Spark.Sql.AST.SparkMaskClause.Builder;
using SparkMaskClause_Factory = Zenletia.Common.AST.Factory<Snowflake.CodeModeling.Spark.Sql.AST.SparkMaskClause, Snowflake.CodeModeling.Spark.Sql.AST.SparkMaskClause.Builder>;

namespace Snowflake.CodeModeling.Spark.Sql.AST {
[Miberia.Assessment.AssessmentMode.Attributes.Category("DDL Content", true, false)]
[Miberia.Assessment.AssessmentMode.Attributes.GrammarElement("MASK", true, false)]
public class SparkMaskClause: SparkCompound , ISqlColumnDefinitionOption {
    /// <summary>
    /// Children of the node; the validating constructors guarantee Mask and Literal are non-null,
    /// while SparkUsingColumns may hold no value.
    /// </summary>
    public readonly SparkKeyword Mask;
    public readonly SqlName Literal;
    public readonly Option<SparkUsingColumns> SparkUsingColumns;

    public const string NodeName = "MaskClause";

    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so a null Mask or Literal throws
    /// before the base constructor runs; on success it returns true and Mask passes through
    /// unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SparkMaskClause(
                SparkKeyword Mask,
                 SqlName Literal,
                 Option<SparkUsingColumns> SparkUsingColumns
                 ) 
                : this(MemberValidation( Mask, Literal) ? Mask : null, Literal,SparkUsingColumns,0) {
    }

    /// <summary>
    /// Mask is checked first, so when both are null the exception names only Mask; the method never
    /// returns false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation( SparkKeyword Mask, SqlName Literal ) {
        string message = null;
        if ( Mask == null ) message = "Mask";
        else if ( Literal == null ) message = "Literal";
        if (message != null)
            throw new ArgumentNullException(message, "SparkMaskClause must not contain null members.");
        return true;
    }

    /// <summary>
    /// Unchecked constructor: the unused int only separates its signature from the validating one,
    /// and the serializer calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SparkMaskClause(
                SparkKeyword Mask,
                SqlName Literal,
                Option<SparkUsingColumns> SparkUsingColumns,
                int __filler): base(0) {
        this.Mask = Mask;
        this.Literal = Literal;
        this.SparkUsingColumns = SparkUsingColumns;
    }
    /// <summary>
    /// Applies the same validation as the first constructor but keeps the given source location and
    /// forwards to the located constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal SparkMaskClause(
                 SparkKeyword Mask,
                 SqlName Literal,
                 Option<SparkUsingColumns> SparkUsingColumns,
                 ref LocationInfo locationInfo
                ) : this( ref locationInfo, MemberValidation( Mask, Literal) ? Mask : null, Literal,SparkUsingColumns) {
    }

    [ExcludeFromCodeCoverage]
    protected SparkMaskClause(
                ref LocationInfo locationInfo,
                SparkKeyword Mask,
                SqlName Literal,
                Option<SparkUsingColumns> SparkUsingColumns): base( ref locationInfo, false) {
        this.Mask = Mask;
        this.Literal = Literal;
        this.SparkUsingColumns = SparkUsingColumns;
    }

    /// <summary>
    /// The constructors below set no child fields; the overload passing true and the raw-text
    /// overload serve Factory1151 as error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SparkMaskClause( ref LocationInfo locationInfo, bool isError ) : base(ref locationInfo, isError) {}
    
    [ExcludeFromCodeCoverage]
    protected internal SparkMaskClause( Sequence<PlainAtom> text ) : base( text ) {}

    [ExcludeFromCodeCoverage]
    protected internal SparkMaskClause( ref LocationInfo locationInfo ) : base( ref locationInfo, true ) {}

    [ExcludeFromCodeCoverage]
    protected SparkMaskClause( PlainAtom node ) : base( node ) {}

    [ExcludeFromCodeCoverage]
    protected override int AstType => SparkConstants.MaskClause;

    /// <summary>
    /// Maps a slot index to a child in the fixed order 0 Mask, 1 Literal, 2 SparkUsingColumns,
    /// matching SlotCount of 3; any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        switch (index) {
            case 0: return slot.Fill(this.Mask);
            case 1: return slot.Fill(this.Literal);
            // The option fills the slot through its own Fill, so an empty USING part is handled by
            // Option rather than by slot.Fill.
            case 2: return this.SparkUsingColumns.Fill(ref slot);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    [ExcludeFromCodeCoverage]
    private class Factory1151 : SparkMaskClause_Factory {
        protected override SparkMaskClause CreateErrorNode(ref LocationInfo location) => new SparkMaskClause(ref location);
        protected override SparkMaskClause CreateErrorNode(Sequence<PlainAtom> text) => new SparkMaskClause(text);
        public override SparkMaskClause_Builder CreateBuilder(SparkMaskClause node) => new SparkMaskClause_Builder(node);
    }
    /// <summary>
    /// Holds the factory once it has been created on the first read of Factory.
    /// </summary>
    private static SparkMaskClause_Factory factory;
    [ExcludeFromCodeCoverage]
    public static SparkMaskClause_Factory Factory => factory ?? (factory = new Factory1151());

    /// <summary>
    /// Registered through a MEF export; WriteChildren and CreateObject must keep the same order,
    /// Mask, Literal, then the option, or reading back assigns children to the wrong fields.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<SparkMaskClause> {
        public override long Key => uniqueKey;

        protected override void WriteChildren( SparkMaskClause node, SerializerContext ctx ) {
            ctx.Write<SparkKeyword>( node.Mask );
            ctx.Write( node.Literal );
            node.SparkUsingColumns.Serialize( ctx );
        }
        /// <summary>
        /// Rebuilds through the unchecked constructor, so the null checks of MemberValidation are
        /// not applied to deserialized children.
        /// </summary>
        protected override SparkMaskClause CreateObject( SerializerContext ctx ) {
            return new SparkMaskClause(
                (SparkKeyword)ctx.Read(),
                (SqlName)ctx.Read(),
                Option_SparkUsingColumns.Read(ctx),
                0);
        }
    }

    /// <summary>
    /// Value exposed through the serializer's Key.
    /// </summary>
    private const long uniqueKey = 638403941007012980;

#region CodeModel

    /// <summary>
    /// Mutable counterpart of the node. It tracks only Literal and SparkUsingColumns; Mask has no
    /// member here, and a build from an origin takes the origin's Mask through Copy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new class Builder : CompoundBuilder<SparkMaskClause> {
        #region Constructors
        public Builder( SparkMaskClause origin = null ): base( origin ) {
            if ( origin != null ) {
                literal.Value = origin.Literal;
                // An empty option on the origin leaves sparkUsingColumns unset rather than storing
                // an empty value.
                if ( origin.SparkUsingColumns.HasValue )
                    sparkUsingColumns.Value = origin.SparkUsingColumns.Value;
            }
        }
        #endregion Constructors
        public override int TypeId => SparkConstants.MaskClause;

        #region Child access
        private Member<SqlName> literal;
        public SqlName Literal {
            get { return literal.Value; }
            set {
                // Literal can't be cleared: a null value throws instead of being stored.
                literal.SetValue(value ?? throw new ArgumentNullException("value", "Literal value can't be null."), this);
            }
        }
        /// <summary>
        /// These helpers expose the child as a nested builder, or as a MemberProxy slot that
        /// reaches the private member by reference.
        /// </summary>
        public TBuilder GetLiteralBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
            where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName,TNode,TBuilder>(factory, ref literal);
        public void SetLiteralBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
            => literal.SetBuilder(builder,this);
        public MemberProxy<SqlName> GetLiteralSlot() => CreateMemberProxy(this, new MemberAccessor<SqlName,SparkMaskClause.Builder>(b=>ref b.literal));
        
        private Member<SparkUsingColumns> sparkUsingColumns;
        public SparkUsingColumns SparkUsingColumns {
            get { return sparkUsingColumns.Value; }
            // Unlike the Literal setter, this setter has no null check.
            set { sparkUsingColumns.SetValue(value,this); }
        }

        public TBuilder GetSparkUsingColumnsBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
            where TNode : SparkUsingColumns where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SparkUsingColumns,TNode,TBuilder>( factory, ref sparkUsingColumns );
        /// <summary>
        /// Uses SparkUsingColumns.Factory, so callers need not supply a factory of their own.
        /// </summary>
        public SparkUsingColumns.Builder GetSparkUsingColumnsBuilder()
            => GetSparkUsingColumnsBuilder(SparkUsingColumns.Factory);
        public void SetSparkUsingColumnsBuilder<TNode>( IAstBuilder<TNode> builder)
            where TNode : SparkUsingColumns
            => sparkUsingColumns.SetBuilder(builder,this);
        public MemberProxy<SparkUsingColumns> GetSparkUsingColumnsSlot() => CreateMemberProxy(this, new MemberAccessor<SparkUsingColumns,SparkMaskClause.Builder>(b=>ref b.sparkUsingColumns));
        #endregion Child access

        /// <summary>
        /// In both branches, a nested builder for the USING part takes precedence over the stored
        /// value when one was requested.
        /// </summary>
        protected override SparkMaskClause BuildImpl() {
            var node = Origin;
            // With an origin, Copy keeps the origin's Mask and records the copy against
            // CopyTrackerToken.
            if ( node != null )
                return node.Copy( 
                       literal.GetValue(),
                       ((IBuilder<SparkUsingColumns>)sparkUsingColumns.Builder)?.Build() ?? sparkUsingColumns.Value,
                       CopyTrackerToken
                    );
                
            // Without an origin, SparkEmit builds the node from the literal, the USING part and
            // the builder's Comments; no Mask is passed.
            try {
                return SparkEmit.Instance.MaskClause(
                    literal.GetValue(),
                    ((IBuilder<SparkUsingColumns>)sparkUsingColumns.Builder)?.Build() ?? sparkUsingColumns.Value,
                    Comments
                );
            }
            catch( ArgumentNullException ex ) {
                // An ArgumentNullException from SparkEmit is rethrown as the builder's
                // missing-member exception.
                throw GetMissingMemberException(ex);
            }
        }
    }
    #endregion CodeModel

    /// <summary>
    /// Returns a new node and leaves this one unchanged. A null literal keeps the current Literal,
    /// and the sparkUsingColumns argument replaces the current option only when its HasValue is
    /// true. With both left at their defaults, the copy repeats all three children. Mask always
    /// comes from this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SparkMaskClause Copy(
              SqlName literal = null,
              Option<SparkUsingColumns>? sparkUsingColumns = null,
              ICopyTrackerTokenSource trackerTokenSource = null) {
        var copy = SparkEmit.Instance.CreateMaskClause(
                this.Mask,
                literal ?? this.Literal,
                sparkUsingColumns.HasValue ? sparkUsingColumns.Value : 
                this.SparkUsingColumns);
        // Records the copy against the given token source; builders pass their CopyTrackerToken
        // here.
        TrackCopy( copy, trackerTokenSource );
        return copy;
    }

    /// <summary>
    /// Passes each child, Mask and the option included, through the replacer context and
    /// reassembles the results with SparkEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
        return SparkEmit.Instance.CreateMaskClause(
                ctx.Apply(this.Mask),
                ctx.Apply(this.Literal),
                ctx.Apply(this.SparkUsingColumns)
        );
    }
}
}
