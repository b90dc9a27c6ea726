/*
 * Models a T-SQL unique index constraint as an immutable syntax node: it extends the ANSI SQL
 * unique constraint with two keywords named Hash and Nonclustered, a With keyword and a bucket
 * clause. The internal constructors check for nulls first and then chain to protected
 * constructors, which pass the shared members to the base class and assign the new ones. GetSlot,
 * the Serializer and Replace all walk the same nine children in the same fixed order. Copy and the
 * nested Builder create changed instances through TSqlEmit, while NodeFactory supplies error nodes
 * and builders.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.Transact.Sql.Ast;
public class TSqlUniqueIndexConstraintDefinition : SqlUniqueConstraintDefinition, ITSqlAst
{
    /// <summary>
    /// Nonclustered and Hash carry the same After marker, but GetSlot and the Serializer both place
    /// Hash before Nonclustered.
    /// </summary>
    [After(nameof(Unique))]
    public readonly TSqlKeyword Nonclustered;
    [After(nameof(Unique))]
    public readonly TSqlKeyword Hash;

    [After(nameof(Rpar))]
    public readonly SqlKeyword With;

    [After(nameof(With))]
    public readonly TSqlBucketClause BucketClause;
    public const string NodeName = "UniqueIndexConstraintDefinition";
    /// <summary>
    /// The static constructor reads TSqlLanguageServices.InitToken into this field, so
    /// TSqlLanguageServices is initialized before any instance of this class exists; each
    /// constructor also reads the field and discards it.
    /// </summary>
    private static readonly Nil InitToken;

    static TSqlUniqueIndexConstraintDefinition()
    {
        InitToken = TSqlLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlUniqueSpecification unique, TSqlKeyword hash, TSqlKeyword nonclustered, Sequence<SqlColumnNameElement, SqlComma> columnList, SqlKeyword with, TSqlBucketClause bucketClause)
    {
        // Returns the name of the first null member, checked in the order Unique, Hash,
        // Nonclustered, ColumnList, With, BucketClause; with hash and with both null the exception
        // names "Hash". Lpar, Rpar and OverlapsSpecification are Option values and are not
        // checked.
        var param = unique is null ? "Unique" : hash == null ? "Hash" : nonclustered == null ? "Nonclustered" : columnList == null ? "ColumnList" : with == null ? "With" : bucketClause == null ? "BucketClause" : null;
        if (param is not null) throw new ArgumentNullException(param, $"TSqlUniqueIndexConstraintDefinition must not contain null members.");
        return true;
    }

    /// <summary>
    /// MemberValidation runs in the constructor initializer, so a null member throws before the
    /// base constructor runs. The conditional always yields unique, because validation either
    /// returns true or throws; the trailing 0 selects the non-validating protected overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlUniqueIndexConstraintDefinition(SqlUniqueSpecification unique, TSqlKeyword hash, TSqlKeyword nonclustered, Option<SqlPunctuator> lpar, Sequence<SqlColumnNameElement, SqlComma> columnList, Option<SqlWithoutOverlapSpecification> overlapsSpecification, Option<SqlPunctuator> rpar, SqlKeyword with, TSqlBucketClause bucketClause) 
        : this(MemberValidation(unique, hash, nonclustered, columnList, with, bucketClause) ? unique : default, hash, nonclustered, lpar, columnList, overlapsSpecification, rpar, with, bucketClause, 0)
    {
    }

    /// <summary>
    /// The unused __filler argument gives this overload a signature distinct from the internal one
    /// with the same members. The overload does no null checks, and Serializer.CreateObject calls
    /// it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlUniqueIndexConstraintDefinition(SqlUniqueSpecification unique, TSqlKeyword hash, TSqlKeyword nonclustered, Option<SqlPunctuator> lpar, Sequence<SqlColumnNameElement, SqlComma> columnList, Option<SqlWithoutOverlapSpecification> overlapsSpecification, Option<SqlPunctuator> rpar, SqlKeyword with, TSqlBucketClause bucketClause, int __filler)
        : base(unique, lpar, columnList, overlapsSpecification, rpar, 0)
    {
        _ = InitToken;
        Hash = hash;
        Nonclustered = nonclustered;
        With = with;
        BucketClause = bucketClause;
    }

    /// <summary>
    /// Takes the same validating path as the constructor above but also carries source location
    /// information, passed by reference to the base class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlUniqueIndexConstraintDefinition(SqlUniqueSpecification unique, TSqlKeyword hash, TSqlKeyword nonclustered, Option<SqlPunctuator> lpar, Sequence<SqlColumnNameElement, SqlComma> columnList, Option<SqlWithoutOverlapSpecification> overlapsSpecification, Option<SqlPunctuator> rpar, SqlKeyword with, TSqlBucketClause bucketClause, ref LocationInfo locationInfo) 
        : this(ref locationInfo, MemberValidation(unique, hash, nonclustered, columnList, with, bucketClause) ? unique : default, hash, nonclustered, lpar, columnList, overlapsSpecification, rpar, with, bucketClause)
    {
    }

    /// <summary>
    /// Putting locationInfo first keeps this signature distinct from the internal overload that
    /// takes it last.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlUniqueIndexConstraintDefinition(ref LocationInfo locationInfo, SqlUniqueSpecification unique, TSqlKeyword hash, TSqlKeyword nonclustered, Option<SqlPunctuator> lpar, Sequence<SqlColumnNameElement, SqlComma> columnList, Option<SqlWithoutOverlapSpecification> overlapsSpecification, Option<SqlPunctuator> rpar, SqlKeyword with, TSqlBucketClause bucketClause)
        : base(ref locationInfo, unique, lpar, columnList, overlapsSpecification, rpar)
    {
        _ = InitToken;
        Hash = hash;
        Nonclustered = nonclustered;
        With = with;
        BucketClause = bucketClause;
    }

    /// <summary>
    /// Creates an error or non-error node that holds only a location; the T-SQL members stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlUniqueIndexConstraintDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
    {
        _ = InitToken;
    }
        
    /// <summary>
    /// Initializes a new error node using the given location union from the children nodes.
    /// </summary>
    /// <param name="text">The text belonging to unrecognized language constructs.</param>
    [ExcludeFromCodeCoverage]
    protected internal TSqlUniqueIndexConstraintDefinition(Sequence<PlainAtom> text) : base(text) 
    {
        _ = InitToken;
    }

    /// <summary>
    /// Initializes a new error node using the given location union from the children nodes.
    /// </summary>
    /// <param name="locationInfo">The location union of the children nodes.</param>
    [ExcludeFromCodeCoverage]
    protected internal TSqlUniqueIndexConstraintDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
    {
        _ = InitToken;
    }

    /// <summary>
    /// Protected constructor used during copy process.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlUniqueIndexConstraintDefinition(PlainAtom node) : base(node) 
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => TSqlConstants.UniqueIndexConstraintDefinition;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
        => index switch
        {
                0 => slot.Fill(Unique),
                1 => slot.Fill(Hash),
                2 => slot.Fill(Nonclustered),
                3 => Lpar.Fill(ref slot),
                4 => ColumnList.Fill(ref slot),
                5 => OverlapsSpecification.Fill(ref slot),
                6 => Rpar.Fill(ref slot),
                7 => slot.Fill(With),
                8 => slot.Fill(BucketClause),
                _ => throw new ArgumentException("Index out of bounds"),
        };

    /// <summary>
    /// Must equal the number of non-throwing cases in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 9;

    /// <summary>
    /// Each argument left null or unset keeps this node's current value. Hash, Nonclustered and
    /// With are not parameters and are always carried over unchanged. For lpar and rpar, true
    /// inserts the standard punctuator, false removes it and null keeps it, so Copy(lpar: false)
    /// drops the opening parenthesis. overlapsSpecification is a nullable Option, so passing an
    /// empty Option clears it rather than keeping it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlUniqueIndexConstraintDefinition Copy(
        SqlUniqueSpecification unique = null,
        bool? lpar = default,
        Sequence<SqlColumnNameElement, SqlComma> columnList = null,
        Option<SqlWithoutOverlapSpecification>? overlapsSpecification = default,
        bool? rpar = default,
        TSqlBucketClause bucketClause = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = TSqlEmit.Instance.CreateUniqueIndexConstraintDefinition(
            unique ?? Unique,
            Hash,
            Nonclustered,
            lpar.HasValue
                ? (lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar : (Option<SqlPunctuator>)Option.Empty)
                : Lpar,
            columnList ?? ColumnList,
            overlapsSpecification.HasValue ? overlapsSpecification.Value : OverlapsSpecification,
            rpar.HasValue
                ? (rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar : (Option<SqlPunctuator>)Option.Empty)
                : Rpar,
            With,
            bucketClause ?? BucketClause);
        // Records the new node against this one through the optional tracker source before
        // returning it.
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    /// <summary>
    /// Rebuilds the node with every child, the keywords included, passed through the replacer
    /// context in slot order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        => TSqlEmit.Instance.CreateUniqueIndexConstraintDefinition(
            ctx.Apply<SqlUniqueSpecification>(Unique),
            ctx.Apply<TSqlKeyword>(Hash),
            ctx.Apply<TSqlKeyword>(Nonclustered),
            ctx.Apply<SqlPunctuator>(Lpar),
            ctx.Apply<SqlColumnNameElement, SqlComma>(ColumnList),
            ctx.Apply<SqlWithoutOverlapSpecification>(OverlapsSpecification),
            ctx.Apply<SqlPunctuator>(Rpar),
            ctx.Apply<SqlKeyword>(With),
            ctx.Apply<TSqlBucketClause>(BucketClause));

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TSqlLanguageServices.Instance;

    /// <summary>
    /// Supplies the base Factory with the two error-node constructors and a Builder seeded from an
    /// existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlUniqueIndexConstraintDefinition, Builder>
    {
        protected override TSqlUniqueIndexConstraintDefinition CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlUniqueIndexConstraintDefinition(ref location);
        }

        protected override TSqlUniqueIndexConstraintDefinition CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlUniqueIndexConstraintDefinition(text);
        }

        public override Builder CreateBuilder(TSqlUniqueIndexConstraintDefinition node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Filled on the first read of Factory and reused after that.
    /// </summary>
    private static Factory<TSqlUniqueIndexConstraintDefinition, Builder> factory;

    [ExcludeFromCodeCoverage]
    public static Factory<TSqlUniqueIndexConstraintDefinition, Builder> Factory
        => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Exported as an ISerializerDelegate, so a composition container that scans this assembly can
    /// discover it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer 
            : CompoundSerializer<TSqlUniqueIndexConstraintDefinition>
    {
        /// <summary>
        /// Returned through Key to identify this serializer.
        /// </summary>
        const long uniqueKey = 639276723842238085L;
    
        [ExcludeFromCodeCoverage]
        public override long Key => uniqueKey;
    
        /// <summary>
        /// The write order here must match the read order in CreateObject exactly, or
        /// deserialization will cast children to the wrong types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override void WriteChildren(
            TSqlUniqueIndexConstraintDefinition node,
            SerializerContext ctx)
        {
            ctx.Write<SqlUniqueSpecification>(node.Unique);
            ctx.Write<TSqlKeyword>(node.Hash);
            ctx.Write<TSqlKeyword>(node.Nonclustered);
            node.Lpar.Serialize(ctx);
            node.ColumnList.Serialize(ctx);
            node.OverlapsSpecification.Serialize(ctx);
            node.Rpar.Serialize(ctx);
            ctx.Write<SqlKeyword>(node.With);
            ctx.Write<TSqlBucketClause>(node.BucketClause);
        }
    
        [ExcludeFromCodeCoverage]
        protected override TSqlUniqueIndexConstraintDefinition CreateObject(SerializerContext ctx)
        {
            // Reads children back in the order WriteChildren wrote them. Because it uses the
            // constructor that takes the filler argument, deserialized nodes skip the null checks.
            return new TSqlUniqueIndexConstraintDefinition(
                (SqlUniqueSpecification)ctx.Read(),
                (TSqlKeyword)ctx.Read(),
                (TSqlKeyword)ctx.Read(),
                Option<SqlPunctuator>.Read(ctx),
                Sequence<SqlColumnNameElement, SqlComma>.Read(ctx),
                Option<SqlWithoutOverlapSpecification>.Read(ctx),
                Option<SqlPunctuator>.Read(ctx),
                (SqlKeyword)ctx.Read(),
                (TSqlBucketClause)ctx.Read(),
                0);
        }
    }

    /// <summary>
    /// A mutable builder that either edits an existing node (Origin) or assembles a new one. Hash,
    /// Nonclustered and With have no builder members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlUniqueIndexConstraintDefinition>
    {
        public Builder(TSqlUniqueIndexConstraintDefinition origin = default)
            : base(origin)
        {
            if (origin is not null)
            {
                unique.Value = origin.Unique;
                // Only a present parenthesis is copied, so from an origin lpar becomes true or
                // stays null, never false; null makes Copy keep the origin's value anyway.
                if (origin.Lpar.HasValue)
                    lpar = origin.Lpar.HasValue;
                columnList = origin.ColumnList;
                if (origin.OverlapsSpecification.HasValue)
                    overlapsSpecification.Value = origin.OverlapsSpecification.Value;
                if (origin.Rpar.HasValue)
                    rpar = origin.Rpar.HasValue;
                bucketClause.Value = origin.BucketClause;
            }
        }
    
        [ExcludeFromCodeCoverage]
        public override int TypeId => TSqlConstants.UniqueIndexConstraintDefinition;
    
        /// <summary>
        /// Holds either a finished value or a nested builder for the Unique child.
        /// </summary>
        Member<SqlUniqueSpecification> unique;
        [ExcludeFromCodeCoverage]
        public SqlUniqueSpecification Unique
        {
            get { return unique.Value; }
            // Unique is required, so null is rejected here rather than at build time.
            set { unique.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Unique value can't be null."), this); }
        }

        [ExcludeFromCodeCoverage]
        public TBuilder GetUniqueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlUniqueSpecification
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref unique);
        }
    
        [ExcludeFromCodeCoverage]
        public void SetUniqueBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlUniqueSpecification
        {
            unique.SetBuilder(builder, this);
        }
    
        [ExcludeFromCodeCoverage]
        public MemberProxy<SqlUniqueSpecification> GetUniqueSlot()
        {
            // The ref-returning lambda lets the proxy read and write this builder's unique field
            // in place.
            return BaseBuilder.CreateMemberProxy<Builder, SqlUniqueSpecification>(
                this, l => ref l.unique);
        }
    
        /// <summary>
        /// Three states: null leaves the origin unchanged, true adds the parenthesis and false
        /// removes it, following Copy's rules.
        /// </summary>
        bool? lpar;
    
        [ExcludeFromCodeCoverage]
        public bool? Lpar
        {
            get { return lpar; }
            set { lpar = value; this.SetModified(); }
        }
    
        /// <summary>
        /// Created on first access from whatever columnList holds at that moment; BuildImpl prefers
        /// this builder's result over columnList.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public global::Zenletia.Common.AST.SequenceBuilder<global::Miberia.AnsiSql.AST.SqlColumnNameElement, global::Miberia.AnsiSql.AST.SqlComma> ColumnListBuilder
            => columnListBuilder ?? (columnListBuilder = base.CreateSequenceBuilder<global::Miberia.AnsiSql.AST.SqlColumnNameElement, global::Miberia.AnsiSql.AST.SqlComma>(columnList));
    
        [ExcludeFromCodeCoverage]
        public global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlColumnNameElement, global::Miberia.AnsiSql.AST.SqlComma> ColumnList
        {
            get => columnList;
            // Clearing columnListBuilder makes sure an assigned list is not overwritten at build
            // time by edits made to an older sequence builder.
            set { columnList = value; this.SetModified(); columnListBuilder = null; }
        }
        Sequence<SqlColumnNameElement, SqlComma> columnList;
        
        SequenceBuilder<SqlColumnNameElement, SqlComma> columnListBuilder;
    
        Member<SqlWithoutOverlapSpecification> overlapsSpecification;
        [ExcludeFromCodeCoverage]
        public SqlWithoutOverlapSpecification OverlapsSpecification
        {
            get { return overlapsSpecification.Value; }
            // Unlike Unique and BucketClause, null is accepted here because the overlaps
            // specification is optional.
            set { overlapsSpecification.SetValue(value, this); }
        }

        [ExcludeFromCodeCoverage]
        public TBuilder GetOverlapsSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlWithoutOverlapSpecification
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref overlapsSpecification);
        }
    
        [ExcludeFromCodeCoverage]
        public void SetOverlapsSpecificationBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlWithoutOverlapSpecification
        {
            overlapsSpecification.SetBuilder(builder, this);
        }
    
        [ExcludeFromCodeCoverage]
        public MemberProxy<SqlWithoutOverlapSpecification> GetOverlapsSpecificationSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, SqlWithoutOverlapSpecification>(
                this, l => ref l.overlapsSpecification);
        }
    
        bool? rpar;
    
        [ExcludeFromCodeCoverage]
        public bool? Rpar
        {
            get { return rpar; }
            set { rpar = value; this.SetModified(); }
        }
    
        Member<TSqlBucketClause> bucketClause;
        [ExcludeFromCodeCoverage]
        public TSqlBucketClause BucketClause
        {
            get { return bucketClause.Value; }
            // BucketClause is required, so null is rejected immediately.
            set { bucketClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "BucketClause value can't be null."), this); }
        }

        [ExcludeFromCodeCoverage]
        public TBuilder GetBucketClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TSqlBucketClause
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref bucketClause);
        }
    
        [ExcludeFromCodeCoverage]
        public void SetBucketClauseBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TSqlBucketClause
        {
            bucketClause.SetBuilder(builder, this);
        }
    
        [ExcludeFromCodeCoverage]
        public MemberProxy<TSqlBucketClause> GetBucketClauseSlot()
        {
            return BaseBuilder.CreateMemberProxy<Builder, TSqlBucketClause>(
                this, l => ref l.bucketClause);
        }
    
        /// <summary>
        /// When an origin exists, the builder's values are passed to Origin.Copy, which keeps the
        /// origin's Hash, Nonclustered and With. A nested builder's result takes precedence over a
        /// stored value; if no overlaps builder is set, the null-conditional Build yields null and
        /// the stored Value is used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TSqlUniqueIndexConstraintDefinition BuildImpl()
        {
            if (Origin is not null)
            {
                return Origin.Copy(
                    unique.GetValue(),
                    lpar,
                    columnListBuilder?.Build() ?? columnList,
                    ((IBuilder<SqlWithoutOverlapSpecification>)overlapsSpecification.Builder)?.Build() ?? overlapsSpecification.Value,
                    rpar,
                    bucketClause.GetValue(),
                    CopyTrackerToken);
            }
            // Only the path without an origin is wrapped. It calls the TSqlEmit factory, which
            // takes no Hash, Nonclustered or With arguments but does receive the builder's
            // Comments.
            try
            {
                return TSqlEmit.Instance.UniqueIndexConstraintDefinition(
                    /* unique */ unique.GetValue(),
                    /* bucketClause */ bucketClause.GetValue(),
                    /* lpar */ lpar,
                    /* columnList */ columnListBuilder?.Build() ?? columnList,
                    /* overlapsSpecification */ ((IBuilder<SqlWithoutOverlapSpecification>)overlapsSpecification.Builder)?.Build() ?? overlapsSpecification.Value,
                    /* rpar */ rpar,
                    /* comments */ Comments);
            }
            catch (ArgumentNullException ex)
            {
                // Converts a null-argument failure from the factory into the builder's
                // missing-member exception.
                throw GetMissingMemberException(ex);
            }
        }
    }
}
